// Example: the part of DeviceCommon's caller (the configuration program, not in this repository) that opens the
// bus socket and calls the device classes, run against stubs/BusDevice; then the remote link, through the broker
// that the cloud (stubs/CloudServer) names and the remote gateway of stubs/BusDevice there.
// Usage: DeviceCommonExample.exe [bus ip:port] [gateway ip] [project file] [cloud url] [remote gateway id] [AES key]
//   (defaults 127.0.0.2:6000, the bus ip, DeviceCommonExample.project in the current folder, http://127.0.0.1:8090,
//   and the stand-in's 4242 and 0123456789abcdef)
using System;
using System.IO;
using System.Threading;
using CommonUserControl;
using DeviceCommon;

namespace DeviceCommonExample
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string[] bus = (args.Length > 0 ? args[0] : "127.0.0.2:6000").Split(':');
            string gatewayIP = args.Length > 1 ? args[1] : bus[0];
            string projectFile = Path.GetFullPath(args.Length > 2 ? args[2] : "DeviceCommonExample.project");
            string cloudUrl = args.Length > 3 ? args[3] : "http://127.0.0.1:8090";
            CsConst.myDestIP = bus[0];
            CsConst.myDesPort = int.Parse(bus[1]);
            HDLUDP.IniTheSocket();

            var project = new ProjectStruct { ProjectGuid = Guid.NewGuid(), ProjectName = "Example" };
            // Two families whose configuration read uses only commands the code shows: a curtain module
            // (type 700, two channels) and a doorbell panel (type 239, one key-delay for the whole panel).
            var curtain = new CurtainModule { SubnetID = 1, DeviceID = 10, DeviceType = 700, intMaxValue = 2 };
            var doorbell = new Doorbell { SubnetID = 1, DeviceID = 20, DeviceType = 239 };
            foreach (DeviceBasic device in new DeviceBasic[] { curtain, doorbell })
            {
                device.DeviceGuid = Guid.NewGuid();
                device.ProjectGuid = project.ProjectGuid;
                device.DeviceAddType = CommonEnum.DeviceAddType.OnlineSearch;
                Check(device.ReadDeviceConfig(DeviceBasic.DeviceReadPageDefine.AllInfo), "read " + device.GetType().Name);
                Console.WriteLine(Describe(device) + " read: remark \"" + device.Remark + "\", " + Configuration(device));
                device.Remark = "Example " + DateTime.Now.ToString("HH:mm:ss");
                if (device is CurtainModule) curtain.myCurtainChannel[0].ForwardRunTime += 10;
                else doorbell.MechaniSwitchOFFDelay += 100;
                Check(device.SaveDeviceConfig(DeviceBasic.DeviceReadPageDefine.AllInfo), "save " + device.GetType().Name);
                Check(device.ReadDeviceConfig(DeviceBasic.DeviceReadPageDefine.AllInfo), "read back " + device.GetType().Name);
                Console.WriteLine(Describe(device) + " read back: remark \"" + device.Remark + "\", " + Configuration(device));
                project.myDeviceList.Add(device);
            }

            // The link gateway's network settings over TCP (port 8586 of gatewayIP).
            var gateway = new GateWayCommon { DeviceGuid = Guid.NewGuid(), ProjectGuid = project.ProjectGuid, IPAddressForConnectTmp = gatewayIP };
            gateway.objects.device_mac = "AABBCCDDEEFF0011"; // a gateway MAC has 8 bytes (GateWayCommon.SysMAC)
            Check(gateway.GetGateWayInfoP2P(), "read the gateway");
            Console.WriteLine("Gateway " + gateway.objects.device_mac + " read: " + Network(gateway));
            gateway.Remark = gateway.objects.device_name = "Link gateway";
            gateway.objects.netmask = "255.255.255.0";
            gateway.objects.ip_gateway = gatewayIP;
            gateway.objects.dns1 = gatewayIP;
            gateway.SaveGatewayNetWorkInfo(DeviceBasic.DeviceReadPageDefine.LinkGatewayBasic);
            Check(!gateway.isNeedSearchGatewayAfterChangeIP, "save the gateway's network settings");
            Check(gateway.GetGateWayInfoP2P(), "read the gateway back");
            Console.WriteLine("Gateway " + gateway.objects.device_mac + " read back: " + Network(gateway));
            gateway.closeClient();
            project.myDeviceList.Add(gateway);

            var company = new CompanyProject { CompanyProjectGuid = Guid.NewGuid() };
            company.ProjectStructList.Add(project);
            Check(CommonFunction.SaveAsCompanyProject(company, projectFile), "save " + projectFile);
            CompanyProject opened = CommonFunction.GetCompanyProject(projectFile);
            Check(opened != null, "open " + projectFile);
            Console.WriteLine("Project " + projectFile + " opened again with:");
            foreach (DeviceBasic device in opened.ProjectStructList[0].myDeviceList)
                Console.WriteLine("  " + Describe(device) + " \"" + device.Remark + "\"");

            // The remote link: the cloud's MQTT connect info, the remote gateway's id and key, the bus over the broker.
            ControlCommonCscont.DefaultIni.IniWriteValue("Clound", "BaseUrl", cloudUrl);
            Check(AccountInfo.GetSignObject("user@example.com", "<PASSWORD>").code == 0, "sign in to the cloud at " + cloudUrl);
            var account = new AccountInfo { Account = "user@example.com", accessToken = CommonHelper.SignResponeDataTm.headerPrefix + CommonHelper.SignResponeDataTm.accessToken };
            Check(UploadProjectInfoToClound.GetMQTTConnectInfo(account) == 0, "get the MQTT connect info");
            CsConst.CurrentRemoteGateway.gatewayId = long.Parse(args.Length > 4 ? args[4] : "4242");
            CsConst.CurrentRemoteGateway.aesKey = args.Length > 5 ? args[5] : "0123456789abcdef";
            Console.WriteLine("Cloud connect info: broker " + CsConst.CurrentRemoteGateway.url + ", client id " + CsConst.CurrentRemoteGateway.clientId);
            HDLUDP.SignMqttServer();
            for (int i = 0; i < 100 && CsConst.myRemoteConnecType != CsConst.RemoteConnecType.MQTT; i++) Thread.Sleep(50);
            Check(CsConst.myRemoteConnecType == CsConst.RemoteConnecType.MQTT, "connect to the broker");
            var remote = new DeviceBasic { SubnetID = curtain.SubnetID, DeviceID = curtain.DeviceID };
            Check(remote.ReadDeviceRemark(), "read the remark over MQTT");
            Console.WriteLine(Describe(remote) + " read over MQTT through gateway " + CsConst.CurrentRemoteGateway.gatewayId + ": remark \"" + remote.Remark + "\"");
            HDLUDP.CloaseMqtt();
            return 0;
        }

        private static void Check(bool ok, string what)
        {
            if (ok) return;
            Console.WriteLine("Failed: " + what);
            Environment.Exit(1);
        }

        private static string Describe(DeviceBasic device)
        {
            return device.GetType().Name + " " + device.SubnetID + "/" + device.DeviceID + (device is GateWayCommon ? " " + ((GateWayCommon)device).IPAddressForConnectTmp : "");
        }

        private static string Configuration(DeviceBasic device)
        {
            if (device is Doorbell) return "key off-delay " + ((Doorbell)device).MechaniSwitchOFFDelay;
            string text = "";
            foreach (CurtainChannel channel in ((CurtainModule)device).myCurtainChannel)
                text += "channel " + channel.LoopID + " run " + channel.ForwardRunTime + "/" + channel.BackwardRunTime + " ";
            return text.Trim();
        }

        private static string Network(GateWayCommon gateway)
        {
            GateWayCommon.gateWayOid o = gateway.objects;
            return "name \"" + o.device_name + "\", ip " + o.ip_address + ", mask " + o.netmask + ", router " + o.ip_gateway + ", dns " + o.dns1;
        }
    }
}
