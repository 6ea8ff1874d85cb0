using System.IO;
using System.Runtime.CompilerServices;
using EvtaLia._5;

// The tests share the simulated KNX line, the SQLite device database and the program's static state.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute { }
}

namespace EvtaLia5.Tests
{
    internal static class TestSetup
    {
        // Application.StartupPath is the test host's folder: the program's database files sit beside
        // this assembly.
        [ModuleInitializer]
        internal static void UseTheDatabasesBesideTheTests()
        {
            string dir = Path.Combine(Path.GetDirectoryName(typeof(TestSetup).Assembly.Location), "DataBase");
            OledbHelper.DbConnString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Path.Combine(dir, "Catalogue.mdb");
            OledbHelper.DbDataConnString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Path.Combine(dir, "DeviceData.mdb");
            OledbHelper.DbHomeDataConnString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Path.Combine(dir, "HomeData.mdb");
        }
    }
}
