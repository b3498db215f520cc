using System.Windows.Forms;

namespace CyroLia
{
    public partial class OpenMenu : System.Windows.Forms.UserControl
    {
    }
}
