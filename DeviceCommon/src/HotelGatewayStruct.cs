/*
 * Keeps a gateway's sensor list and runs a timed sensor search. SearchSensor restarts a two-second
 * timer, and each tick sends a broadcast packet through HDLUDP to DeviceIP. On the fifth tick
 * isSearchedSensor is set and the timer stops.
 */
using System.Collections.ObjectModel;
using System.Timers;
using Newtonsoft.Json;
namespace DeviceCommon
{
    //房间型网关 - 设备模块
    public class HotelGatewayStruct : HotelHost
    {
        public ObservableCollection<UpgradeSensor> SensorList = new ObservableCollection<UpgradeSensor>();

        /// <summary>
        /// 搜索次数
        /// </summary>
        [JsonIgnore]
        private int SearchRecentCount = 0;
        /// <summary>
        /// 搜索定时器
        /// </summary>
        [JsonIgnore]
        private Timer timer = new Timer();
        /// <summary>
        /// 已经搜索到传感器
        /// </summary>
        public bool isSearchedSensor
        {
            get;
            set;
        }
        [JsonIgnore]
        /// <summary>
        /// 通讯是否正常
        /// </summary>
        public bool isConnected
        {
            get;
            set;
        }
        public HotelGatewayStruct() : base()
        {
        }
        /// <summary>
        /// 每2秒广播一次传感器搜索包，共5次
        /// </summary>
        public void SearchSensor()
        {
            // Resetting the count lets a repeated call run a fresh search. Removing the handler
            // before adding it keeps a single subscription however often this is called.
            SearchRecentCount = 0;
            timer.Interval = 2000;
            timer.Enabled = true;
            timer.Elapsed -= new ElapsedEventHandler(Timer_Elapsed);
            timer.Elapsed += new ElapsedEventHandler(Timer_Elapsed);
            timer.Start();
        }
        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Elapsed runs on a thread-pool thread, not the UI thread.
            SearchRecentCount++;
            if (SearchRecentCount >= 5)
            {
                isSearchedSensor = true;
                timer.Enabled = false;
            }
            // A packet is sent on every tick, including the fifth one that stops the timer, so one
            // search sends five packets two seconds apart.
            HDLUDP.AddBufToSndList(null, 0x0E, 255, 255, false, DeviceIP, true);
        }
    }
}
