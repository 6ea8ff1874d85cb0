using System.ComponentModel;

namespace DeviceCommon
{
    public class HDLSSDPProtocal
    {
        /// <summary>
        /// 总线操作码（回复为操作码+1）。代码中只给出了E000公共读目标命令（ButtonBasic）；
        /// 其余的数值代码中没有出现，暂为0（未知），需按协议文档填写。
        /// </summary>
        public enum UDPCmd
        {
            SetQueryButtonLogic = 0xE000,//读按键目标（E000公共命令）
            QueryOutputButtonLogic = 0,
            QueryOutputButton20Logic = 0,
            SetOutputButtonLogic = 0,
            SetOutputButton20Logic = 0,
            SetQueryProductRemark = 0,
            SetQueryKeyDownDelay = 0,
            KeyNameReadCMD = 0,
            ModuleSoundAndLightWhenDoorbellCallCountMinRange = 0,
            ModuleDryContactSetMode = 0,
        }
    }

    /// <summary>
    /// 按键的时钟设置，变化通知所属按键
    /// </summary>
    public class ClockInfo : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
