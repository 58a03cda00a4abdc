// Stand-in for Microsoft.WindowsCE.Forms, a part of Windows Mobile that no machine here has:
// the screen orientation and the soft keyboard (input panel). The phone is not rebuilt; this
// only lets the program's forms run on a desktop, where a real keyboard types.
using System.ComponentModel;
using System.Windows.Forms;

namespace Microsoft.WindowsCE.Forms
{
    public enum ScreenOrientation
    {
        Angle0,
        Angle90,
        Angle180,
        Angle270
    }

    public static class SystemSettings
    {
        /// <summary>
        /// Portrait (Angle0) when the primary screen is taller than wide, landscape otherwise.
        /// </summary>
        public static ScreenOrientation ScreenOrientation
        {
            get
            {
                System.Drawing.Rectangle screen = Screen.PrimaryScreen.Bounds;
                return screen.Height > screen.Width ? ScreenOrientation.Angle0 : ScreenOrientation.Angle90;
            }
        }
    }

    /// <summary>
    /// The soft keyboard. The stand-in only keeps the flag that the text boxes switch.
    /// </summary>
    public class InputPanel : Component
    {
        public InputPanel(IContainer container)
        {
            container.Add(this);
        }

        public bool Enabled { get; set; }
    }
}
