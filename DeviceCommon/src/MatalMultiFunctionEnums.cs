namespace DeviceCommon
{
    // The mode, fan, play-source, panel-mode and display codes MatalMultiFunction writes into the
    // choice lists it reads. Only the names are in the code; their device values are not shown, so
    // they are numbered in order of declaration.
    public enum ModeChoose : byte { Cool, Heat, Fan, Auto, Dry, Off }
    public enum FanSpeedChoose : byte { Auto, High, Medium, Low }
    public enum PlaySourceChoose : byte { RetainedChannels, Off }
    public enum MetalPanelModeList : byte { One, Undefined }
    public enum DisplayType : byte { SetupList }
}
