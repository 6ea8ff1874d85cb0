namespace EvtaLia._5
{
    /// <summary>
    /// DALI颜色类型（DT8）
    /// </summary>
    public enum ColorTypeCommon : byte
    {
        ColorType_xy = 0x10,
        ColorType_RGBWAF = 0x80
    }

    /// <summary>
    /// DALI设备类型分界：从DALI4起为DALI4图元设备，大于DALI4widePersent的可带颜色
    /// </summary>
    public enum DeviceDistinguish
    {
        DALI4 = 19,
        DALI4widePersent = 21
    }
}
