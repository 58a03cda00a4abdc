using System.IO;
using System.Reflection;
using System.Windows.Forms;
using WindowlessControls;
using WindowlessControls.CommonControls;

namespace ShoppingList.Tests
{
    /// <summary>
    /// Starts the program on a clean state and reaches its main screen the way a user does.
    /// </summary>
    public static class App
    {
        public static string PathOf(string file)
        {
            return Path.Combine(Ui.BaseDir, file);
        }

        /// <summary>
        /// No saved file, outbox or phone book beside the program, and empty lists.
        /// </summary>
        public static void Reset()
        {
            foreach (string file in new[] { "ShoppingList.xml", "sms-outbox.txt", "contacts.txt", "export.txt" })
                File.Delete(PathOf(file));
            Restart();
        }

        /// <summary>
        /// Forgets what the last start loaded, as a new start of the program would.
        /// </summary>
        public static void Restart()
        {
            ShopingData.categoryList.Clear();
            ShopingData.smsTargetList.Clear();
            ShopingData.savedLists.Clear();
        }

        public static MainWin Start()
        {
            Reset();
            return Show();
        }

        public static MainWin Show()
        {
            MainWin main = new MainWin();
            main.Show();
            Application.DoEvents();
            return main;
        }

        /// <summary>
        /// Runs the program's entry point; it returns when the main window is closed.
        /// </summary>
        public static void RunMain()
        {
            typeof(MainWin).Assembly.GetType("ShoppingList.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
        }

        public static ImageButton Button(MainWin main, string field)
        {
            return Ui.Get<ImageButton>(main, field);
        }

        /// <summary>
        /// Taps one of the five buttons of the main screen.
        /// </summary>
        public static void Press(MainWin main, string field)
        {
            VerticalStackPanelHost host = Ui.Get<VerticalStackPanelHost>(main, "myHost");
            host.Refresh();
            ImageButton button = Button(main, field);
            Ui.Press(host, button.Bounds.X + button.Bounds.Width / 2, button.Bounds.Y + button.Bounds.Height / 2);
        }

        /// <summary>
        /// A skin made from the Green one's images with its own settings; deleted on Dispose.
        /// </summary>
        public sealed class Skin : System.IDisposable
        {
            private readonly string _dir;

            public Skin(string name, string fontStyle, string transparency, string bgColor)
            {
                string green = PathOf(Path.Combine("skins", "Green"));
                _dir = PathOf(Path.Combine("skins", name));
                Directory.CreateDirectory(_dir);
                foreach (string image in Directory.GetFiles(green, "*.png"))
                    File.Copy(image, Path.Combine(_dir, Path.GetFileName(image).Replace("Green", name)), true);
                File.WriteAllText(Path.Combine(_dir, name + "-skin.ini"),
                    "[general]\nNAME=" + name + "\nAUTHOR=Tester\n[main_view]\nSHOW_LOGO=0\nSHOW_BG_IMAGE=0\n" +
                    "USE_TRANSPARENCY=" + transparency + "\nUSE_FONT_SHADOW=0\nBG_COLOR=" + bgColor +
                    "\nFONT_COLOR=FF102030\nFONT_SHADOW_COLOR=80FFFFFF\nFONT_STYLE=" + fontStyle + "\n");
            }

            public void Dispose()
            {
                Directory.Delete(_dir, true);
            }
        }
    }
}
