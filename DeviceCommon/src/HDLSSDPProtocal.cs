/*
 * Holds bus command codes for button and panel work in UDPCmd, and declares ClockInfo, which has a
 * PropertyChanged event for a button's clock settings.
 */
using System.ComponentModel;

namespace DeviceCommon
{
    public class HDLSSDPProtocal
    {
        /// <summary>
        /// 总线操作码（回复为操作码+1）。代码中给出了E000公共读目标命令（ButtonBasic）；两个读命令由代码中的写命令
        /// 按 读 = 写 - 2 得出：按键备注（写 0xE006，ButtonBasic.SaveRemark）和机械按键延时（写 0xDA47，
        /// Doorbell 也用 0xDA45 读同一延时）。其余的数值代码中没有出现：为 UnknownBusCommand.NotShown，
        /// 发送时抛出 NotSupportedException，而不发送猜测的命令。
        /// </summary>
        public static class UDPCmd
        {
            /// <summary>
            /// Known codes are const and fit in switch case labels; the rest are static properties
            /// that call UnknownBusCommand.Named on every read, so they cannot be used where a
            /// constant is required.
            /// </summary>
            public const int SetQueryButtonLogic = 0xE000;//读按键目标（E000公共命令）
            public static int QueryOutputButtonLogic => UnknownBusCommand.Named("UDPCmd.QueryOutputButtonLogic");
            public static int QueryOutputButton20Logic => UnknownBusCommand.Named("UDPCmd.QueryOutputButton20Logic");
            public static int SetOutputButtonLogic => UnknownBusCommand.Named("UDPCmd.SetOutputButtonLogic");
            public static int SetOutputButton20Logic => UnknownBusCommand.Named("UDPCmd.SetOutputButton20Logic");
            /// <summary>
            /// Worked from the rule above: 0xE006 - 2 = 0xE004 and 0xDA47 - 2 = 0xDA45, so the
            /// replies come back as 0xE005 and 0xDA46.
            /// </summary>
            public const int SetQueryProductRemark = 0xE004;//读按键备注 (写 0xE006)
            public const int SetQueryKeyDownDelay = 0xDA45;//读机械按键延时 (写 0xDA47)
            public static int KeyNameReadCMD => UnknownBusCommand.Named("UDPCmd.KeyNameReadCMD");
            public static int ModuleSoundAndLightWhenDoorbellCallCountMinRange => UnknownBusCommand.Named("UDPCmd.ModuleSoundAndLightWhenDoorbellCallCountMinRange");
            public static int ModuleDryContactSetMode => UnknownBusCommand.Named("UDPCmd.ModuleDryContactSetMode");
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
