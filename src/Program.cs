/*
 * Loads a named skin's settings and images into static fields that the UI reads, and starts the
 * application by running MainWin. LoadSkin reads <skin>-skin.ini from
 * MainWin._baseDir\skins\<skin> and parses its on/off flags, hex colors and font style from the
 * "main_view" section. It then disposes each earlier bitmap before loading the new one, using
 * "-qvga.png" button images on small screens. The background and logo images are loaded only when
 * their flags are on and are otherwise left null.
 */
using System;
using System.Windows.Forms;

namespace ShoppingList
{
	/// <summary>
	/// The fields start with the defaults set here and keep them until LoadSkin first runs. Every
	/// later call of LoadSkin overwrites them all for the whole process.
	/// </summary>
	class SkinSupport
	{
		public static WindowlessControls.PlatformBitmap _btn1Up = null;
		public static WindowlessControls.PlatformBitmap _btn1Down = null;
		public static WindowlessControls.PlatformBitmap _btn2Up = null;
		public static WindowlessControls.PlatformBitmap _btn2Down = null;
		public static WindowlessControls.PlatformBitmap _backgroundBmp = null;
		public static WindowlessControls.PlatformBitmap _backgroundLogo = null;

		public static bool _showLogo = false;
		public static bool _showBGImage = false;
		public static bool _useTransparency = false;
		public static bool _useFontShadow = false;

		public static System.Drawing.Color _bgColor;
		public static System.Drawing.Color _fontColor;
		public static System.Drawing.Color _fontShadowColor;
		public static System.Drawing.FontStyle _fontStyle = System.Drawing.FontStyle.Bold;

		public static bool _tinyFont = false;
		public static System.Drawing.Color _tinyFontColor = System.Drawing.Color.DimGray;

		public static System.Drawing.Color _regularFontColor = System.Drawing.Color.Black;

		//Private constructor
		private SkinSupport()
		{
			_useFontShadow = true;
			_tinyFont = false;
			_fontStyle = System.Drawing.FontStyle.Bold;
			_tinyFontColor = System.Drawing.Color.DimGray;
			_regularFontColor = System.Drawing.Color.Black;
		}

		public static void LoadSkin(string skinName)
		{
			// Choose Portrait or Landscape images - check for pocket pc normal mode (240x320)
			Ini.IniFile skinIni;
            string imageSuffix = ".png";

            // A 240x320 or 320x240 screen takes the "-qvga.png" button images, while a 480x640
            // screen takes the plain ".png" ones.
            if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width <= 240 ||
                System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height <= 240)
			{
                imageSuffix = "-qvga.png";
			}

			// For skin "Blue" this reads <base>\skins\Blue\Blue-skin.ini and images such as
			// <base>\skins\Blue\Blue-btn1-up.png.
			string skinsDir = MainWin._baseDir + "\\skins\\" + skinName;
			skinIni = new Ini.IniFile(skinsDir + "\\" + skinName + "-skin.ini");
			skinIni.Load();
			// Each flag is on only when its value is exactly "1". Any other text, such as "true"
			// or "yes", turns it off.
			_showLogo = skinIni["main_view"]["SHOW_LOGO"].Equals("1");
			_showBGImage = skinIni["main_view"]["SHOW_BG_IMAGE"].Equals("1");
			_useTransparency = skinIni["main_view"]["USE_TRANSPARENCY"].Equals("1");
			_useFontShadow = skinIni["main_view"]["USE_FONT_SHADOW"].Equals("1");

			// Colors are hex text read as a 32-bit ARGB value. For example, "FF0000FF" gives
			// opaque blue, while "0000FF" has alpha 0 and so gives fully transparent blue.
			_bgColor = System.Drawing.Color.FromArgb(Convert.ToInt32(skinIni["main_view"]["BG_COLOR"], 16));
			_fontColor = System.Drawing.Color.FromArgb(Convert.ToInt32(skinIni["main_view"]["FONT_COLOR"], 16));
			_fontShadowColor = System.Drawing.Color.FromArgb(Convert.ToInt32(skinIni["main_view"]["FONT_SHADOW_COLOR"], 16));

			// The tiny flag is reset first so it does not carry over from an earlier skin. Only
			// "tiny" sets it, and any style not listed here falls back to Bold.
			_tinyFont = false;
			if (skinIni["main_view"]["FONT_STYLE"].Equals("normal"))
			{
				_fontStyle = System.Drawing.FontStyle.Regular;
			}
			else if (skinIni["main_view"]["FONT_STYLE"].Equals("italic"))
			{
				_fontStyle = System.Drawing.FontStyle.Italic;
			}
			else if (skinIni["main_view"]["FONT_STYLE"].Equals("bold-italic"))
			{
				_fontStyle = System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic;
			}
			else if (skinIni["main_view"]["FONT_STYLE"].Equals("tiny"))
			{
				_fontStyle = System.Drawing.FontStyle.Regular;
				_tinyFont = true;
			}
			else
			{
				_fontStyle = System.Drawing.FontStyle.Bold;
			}

			skinIni.Clear();

			// Each earlier bitmap is disposed before its field is replaced, so reloading a skin
			// releases the images of the skin it replaces.
			if (_btn1Up != null) _btn1Up.Dispose();
            _btn1Up = WindowlessControls.PlatformBitmap.From(skinsDir + "\\" + skinName + "-btn1-up" + imageSuffix);

			if (_btn1Down != null) _btn1Down.Dispose();
            _btn1Down = WindowlessControls.PlatformBitmap.From(skinsDir + "\\" + skinName + "-btn1-down" + imageSuffix);

			if (_btn2Up != null) _btn2Up.Dispose();
            _btn2Up = WindowlessControls.PlatformBitmap.From(skinsDir + "\\" + skinName + "-btn2-up" + imageSuffix);

			if (_btn2Down != null) _btn2Down.Dispose();
            _btn2Down = WindowlessControls.PlatformBitmap.From(skinsDir + "\\" + skinName + "-btn2-down" + imageSuffix);

			// The field is set to null after disposal because it is reloaded only when the flag is
			// on. When a skin turns the image off, drawing code finds null rather than a disposed
			// bitmap.
			if (_backgroundBmp != null)
			{
				_backgroundBmp.Dispose();
				_backgroundBmp = null;
			}
			if (_showBGImage)
			{
				// The background and logo always use plain ".png" files, whatever the screen size,
				// unlike the button images.
				_backgroundBmp = WindowlessControls.PlatformBitmap.From(skinsDir + "\\" + skinName + "-ApplicationBG.png");
			}

			if (_backgroundLogo != null)
			{
				_backgroundLogo.Dispose();
				_backgroundLogo = null;
			}
			if (_showLogo)
			{
				_backgroundLogo = WindowlessControls.PlatformBitmap.From(skinsDir + "\\" + skinName + "-FormBG.png");
			}
		}
	}

	static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[MTAThread]
		static void Main()
		{			
			// Application.Run blocks until MainWin closes, so the process ends when the main
			// window does.
			Application.Run(new MainWin());
		}
	}
}
