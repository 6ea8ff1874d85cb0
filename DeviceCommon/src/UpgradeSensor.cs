using Newtonsoft.Json;

namespace DeviceCommon
{
    public class UpgradeSensor: DeviceBasic
    {
        public UpgradeSensor() { }

        /// <summary>
        /// Two independent flags rather than one state; neither is set here, so both start false.
        /// </summary>
        public bool UpgradeSucceed { get; set; }
        public bool UpgradeFailed { get; set; }

        /// <summary>
        /// Indicate whther the equipment is added in DMC_upg_task
        /// </summary>
        [JsonIgnore()]
        public bool isAddedInTask { get; set; } 
    }
}
