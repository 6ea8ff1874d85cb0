using System.ComponentModel;

namespace DeviceCommon
{
    public class HDLSSDPProtocal
    {
        /// <summary>
        /// 总线操作码（回复为操作码+1）。代码中只给出了E000公共读目标命令（ButtonBasic）；
        /// 其余的数值代码中没有出现：取用时抛出 NotSupportedException，而不发送猜测的命令。
        /// </summary>
        public static class UDPCmd
        {
            public const int SetQueryButtonLogic = 0xE000;//读按键目标（E000公共命令）
            public static int QueryOutputButtonLogic => throw UnknownBusCommand.For("UDPCmd.QueryOutputButtonLogic");
            public static int QueryOutputButton20Logic => throw UnknownBusCommand.For("UDPCmd.QueryOutputButton20Logic");
            public static int SetOutputButtonLogic => throw UnknownBusCommand.For("UDPCmd.SetOutputButtonLogic");
            public static int SetOutputButton20Logic => throw UnknownBusCommand.For("UDPCmd.SetOutputButton20Logic");
            public static int SetQueryProductRemark => throw UnknownBusCommand.For("UDPCmd.SetQueryProductRemark");
            public static int SetQueryKeyDownDelay => throw UnknownBusCommand.For("UDPCmd.SetQueryKeyDownDelay");
            public static int KeyNameReadCMD => throw UnknownBusCommand.For("UDPCmd.KeyNameReadCMD");
            public static int ModuleSoundAndLightWhenDoorbellCallCountMinRange => throw UnknownBusCommand.For("UDPCmd.ModuleSoundAndLightWhenDoorbellCallCountMinRange");
            public static int ModuleDryContactSetMode => throw UnknownBusCommand.For("UDPCmd.ModuleDryContactSetMode");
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
