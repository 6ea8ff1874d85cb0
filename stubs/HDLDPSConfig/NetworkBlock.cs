// Stand-in for the filter block class (HDLDPSConfig.Networks.NetworkBlock) of the maker's separate
// configuration tool, which GatewayStruct reads and writes sixteen of. Compiled into DeviceCommon
// as source, since its methods take the gateway device. No line of this code base shows the bus
// commands or the layout of a block, so reading and writing one throw NotSupportedException
// rather than send a guessed command.
using System;
using System.ComponentModel;
using DeviceCommon;

namespace HDLDPSConfig.Networks
{
    public class NetworkBlock : INotifyPropertyChanged
    {
        private byte _BlockID;
        public byte BlockID { get { return _BlockID; } set { _BlockID = value; NotifyPropertyChanged("BlockID"); } }

        private bool _isNeedSaveNetworkBlock;
        public bool isNeedSaveNetworkBlock { get { return _isNeedSaveNetworkBlock; } set { _isNeedSaveNetworkBlock = value; NotifyPropertyChanged("isNeedSaveNetworkBlock"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        public bool ReadRfBlockSetupInformation(byte subnetID, byte deviceID, string deviceIP, DeviceBasic gateway)
        {
            throw new NotSupportedException("The filter block read command is not known.");
        }

        public bool ModifyfBlockSetupInformation(byte subnetID, byte deviceID, string deviceIP, DeviceBasic gateway)
        {
            throw new NotSupportedException("The filter block write command is not known.");
        }
    }
}
