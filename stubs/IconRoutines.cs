// Stand-in for Cliver.IconRoutines, outside icon code that no package registry serves.
// Only the member that this program calls: the icon of the running executable.
using System.Drawing;
using System.Windows.Forms;

namespace Cliver
{
    public static class IconRoutines
    {
        public static Icon HostIcon
        {
            get
            {
                return Icon.ExtractAssociatedIcon(Application.ExecutablePath);
            }
        }
    }
}
