/*
 * Holds one device's hotel room settings (name, building, floor, room number, enable flag) and
 * reads or writes them through HDLUDP.AddBufToSndList. The device type picks the command code and
 * the buffer layout: special door locks use only a two-byte room number, and all other devices use
 * an 8-byte name plus the other fields. Each property setter raises PropertyChanged. After a
 * successful exchange, isSaveInfo is cleared and CommonFunction.TimeBetwnNext is called with the
 * device.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Newtonsoft.Json;

namespace DeviceCommon
{
    public class HotelConfigBasicInfo : INotifyPropertyChanged
    {
        private String _HotelName = "";
        public String HotelName { get { return _HotelName; } set { _HotelName = value; NotifyPropertyChanged(); } }

        private Byte _BuildingID = 0;
        public Byte BuildingID { get { return _BuildingID; } set { _BuildingID = value; NotifyPropertyChanged(); } }

        private Byte _FloorID = 0;
        public Byte FloorID { get { return _FloorID; } set { _FloorID = value; NotifyPropertyChanged(); } }

        private Int32 _RoomID = 0;
        public Int32 RoomID { get { return _RoomID; } set { _RoomID = value; NotifyPropertyChanged(); } }

        /// <summary>
        /// The attribute makes Newtonsoft serialize this private backing field as well as the
        /// public property.
        /// </summary>
        [JsonProperty]
        private Boolean _Enable = false;
        public Boolean Enable { get { return _Enable; } set { _Enable = value; NotifyPropertyChanged(); } }
        public Boolean isSaveInfo { get; set; }
        public Boolean ReadHotelConfigBasicInfo(DeviceBasic device)
        {
            Byte[] SendBuf = null;
            // The default code is 0x2014. The doorbell list is checked first, so a type found in
            // both lists gets 0x2000.
            int sendCode=(int)0x2014;
            if (DoorbellDeviceTypeList.minDoorBellDeviceTypeSpecial3073.Contains(device.DeviceType))
            {
                sendCode = 0x2000;
            }
            else if (HotelCardReaderDeviceTypeList.DoorLockSpecialDeviceType.Contains(device.DeviceType))
            {
                sendCode = 0x6300;
            }
            // SendBuf starts as null and is read after this call, so the reply must come back
            // through the ref parameter.
            if (HDLUDP.AddBufToSndList(ref SendBuf, sendCode, device.SubnetID, device.DeviceID, false, true, true,
            CsConst.minAllWirelessDeviceType.Contains(device.DeviceType), device.DeviceIP, device))
            {
                if (HotelCardReaderDeviceTypeList.DoorLockSpecialDeviceType.Contains(device.DeviceType))
                {
                    // The room number is big-endian: bytes 0x01, 0x2C give 1*256+44 = 300.
                    RoomID = SendBuf[25] * 256 + SendBuf[26];
                }
                else
                {
                    // The name takes bytes 25 to 32. Building, floor, the big-endian room number
                    // and the enable flag follow at bytes 33 to 37.
                    Byte[] TmpNameBuf = new Byte[8];
                    Array.Copy(SendBuf, 25, TmpNameBuf, 0, 8);
                    HotelName = CommonFunction.Byte2String(TmpNameBuf);
                    BuildingID = SendBuf[33];
                    FloorID = SendBuf[34];
                    RoomID = SendBuf[35] * 256 + SendBuf[36];
                    Enable = SendBuf[37] == 0x01;
                }
                CommonFunction.TimeBetwnNext(10, device);
                isSaveInfo = false;
            }
            else return false;
            return true;
        }
        public Boolean SaveHotelConfigBasicInfo(DeviceBasic device)
        {
            // Payload layout: the name in bytes 0 to 7 (cut to 8 bytes, zero-padded if shorter),
            // building, floor, room high byte, room low byte, and the enable flag at byte 12.
            Byte[] SendBuf = new Byte[13];
            Byte[] TmpByte = CommonFunction.StringToByte(HotelName);
            if (TmpByte.Length > 8)
                Array.Copy(TmpByte, 0, SendBuf, 0, 8);
            else
                Array.Copy(TmpByte, 0, SendBuf, 0, TmpByte.Length);
            SendBuf[8] = (Byte)BuildingID;
            SendBuf[9] = (Byte)FloorID;
            // RoomID must be between 0 and 65535, or Convert.ToByte throws OverflowException. For
            // example, 300 gives bytes 1 and 44.
            SendBuf[10] = Convert.ToByte(RoomID / 256);
            SendBuf[11] = Convert.ToByte(RoomID % 256);
            if (Enable) SendBuf[12] = 0x01;

            Int32 sendCode = 0x2016;
            if (DoorbellDeviceTypeList.minDoorBellDeviceTypeSpecial3073.Contains(device.DeviceType))
            {
                sendCode = 0x2002;
            }
            else if (HotelCardReaderDeviceTypeList.DoorLockSpecialDeviceType.Contains(device.DeviceType))
            {
                // Door locks get a new buffer holding only the room number.
                SendBuf = new Byte[2];
                SendBuf[0] = Convert.ToByte(RoomID / 256);
                SendBuf[1] = Convert.ToByte(RoomID % 256);
                sendCode = 0x6302;
            }
            if (HDLUDP.AddBufToSndList(ref SendBuf, sendCode, device.SubnetID, device.DeviceID, false, true, true,
            CsConst.minAllWirelessDeviceType.Contains(device.DeviceType), device.DeviceIP, device))
            {
                isSaveInfo = false;
                CommonFunction.TimeBetwnNext(20, device);
            }
            else return false;
            return true;
        }
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void NotifyPropertyChanged()
        {
            if (PropertyChanged != null)
            {
                // Every property reports the same name, "Config", so listeners cannot tell which
                // field changed.
                PropertyChanged(this, new PropertyChangedEventArgs("Config"));
            }
        }
    }
}
