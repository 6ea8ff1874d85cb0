/*
 * Derives a light device from LightDeviceBasic without adding members; construction defers
 * entirely to the base constructor.
 */
namespace DeviceCommon
{
    public class LightDeviceWithZoneScene : LightDeviceBasic
    {
        public LightDeviceWithZoneScene() : base()
        {
        }
    }
}
