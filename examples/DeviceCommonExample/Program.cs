// Example: the part of DeviceCommon's caller (the configuration program, not in this repository) that opens the
// bus socket and calls the device classes, run against stubs/BusDevice.
// Usage: DeviceCommonExample.exe [bus ip:port] [gateway ip] [project file]
//   (defaults 127.0.0.2:6000, the bus ip, DeviceCommonExample.project in the current folder)
using System;
using System.IO;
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
