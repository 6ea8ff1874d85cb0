// Stand-in for Sunisoft.IrisSkin.SkinEngine (commercial skin library). There is no skin engine here: the
// properties are kept, and forms keep the default Windows Forms look.
using System.ComponentModel;

namespace Sunisoft.IrisSkin
{
    public class SkinEngine : Component
    {
        /// <summary>The owner form passes itself (FrmMain: new SkinEngine((Component)this)).</summary>
        public SkinEngine(Component owner)
        {
            owner?.Container?.Add(this);
        }

        public string SkinFile { get; set; }
        public bool Active { get; set; } = true;
        public string SerialNumber { get; set; }
        public string ResSysMenuClose { get; set; }
        public string ResSysMenuMax { get; set; }
        public string ResSysMenuMin { get; set; }
    }
}
