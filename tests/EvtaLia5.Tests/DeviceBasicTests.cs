/*
 * Checks device-level behaviour on concrete device types: the four-argument PropertyChanged event
 * and the change flag, per-page read bookkeeping, and progress reporting. It also checks the bit
 * layout of the sensor logic enable flags and the Contains extension on type lists. The devices
 * are created in code, with the read and save tests using the offline add type.
 */
using System.Collections.Generic;
using DeviceCommon;
using Xunit;

namespace EvtaLia5.Tests
{
    public class DeviceBasicTests
    {
        [Fact]
        public void SettingAddressRaisesFourArgEventAndMarksDeviceChanged()
        {
            var dev = new EnergyModule();
            var names = new List<string>();
            object sender = null;
            // The sender comes first and the property name last, after two value arguments.
            dev.PropertyChanged += (d, f, v, n) => { sender = d; names.Add(n); };
            dev.SubnetID = 3;
            Assert.Contains("SubnetID", names);
            Assert.Same(dev, sender);
            Assert.True(dev.isDeviceInfoChanged);
        }

        [Fact]
        public void ReadOfOnePageRecordsOnlyThatPage()
        {
            var dev = new AirkitSensor { DeviceAddType = CommonEnum.DeviceAddType.OffLineAdd };
            Assert.True(dev.ReadDeviceConfig(DeviceBasic.DeviceReadPageDefine.SensorLogic));
            // ReadedPages holds page numbers as ints, and only the one page that was read.
            Assert.Equal(new List<int> { (int)DeviceBasic.DeviceReadPageDefine.SensorLogic }, dev.ReadedPages);
        }

        [Fact]
        public void ProgressIsReportedToSubscribers()
        {
            var dev = new AirkitSensor { DeviceAddType = CommonEnum.DeviceAddType.OffLineAdd };
            var seen = new List<int>();
            dev.ProcessChanged += (d, p) => seen.Add(p);
            dev.SaveDeviceConfig(DeviceBasic.DeviceReadPageDefine.AllInfo);
            // Only the last report is checked: a finished save ends at 100.
            Assert.Equal(100, seen[seen.Count - 1]);
        }

        [Fact]
        public void SensorLogicEnableFlagsAreBitsOfTheConditionMask()
        {
            var logic = new SensorBasic.SensorLogic(System.Guid.NewGuid(), System.Guid.NewGuid());
            logic.UV1SensorEnable = true;
            logic.LuxSensorEnable = true;
            // UV1 is bit 1 (0x002) and Lux is bit 8 (0x100), so setting both gives 0x102.
            Assert.Equal(0x102, logic.LogicConditionEnable);
            // Writing the whole mask replaces the old bits: 0x800 sets only bit 11, which reads as
            // ULSensorEnable, and UV1 is cleared.
            logic.LogicConditionEnable = 0x800;
            Assert.True(logic.ULSensorEnable);
            Assert.False(logic.UV1SensorEnable);
        }

        [Fact]
        public void TypeListContainsExtension()
        {
            // Contains is an extension on int that tests the type number against the list: 3076 is
            // in it, 3077 is not.
            Assert.True(3076.Contains(HotelCardReaderDeviceTypeList.CardReaderSpecialDevice3076));
            Assert.False(3077.Contains(HotelCardReaderDeviceTypeList.CardReaderSpecialDevice3076));
        }
    }
}
