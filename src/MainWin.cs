/*
 * Builds and runs the start screen of a shopping-list app for Windows CE. The constructor picks
 * normal or low-resolution images from the screen size and loads them into static bitmaps that
 * other forms share. It also creates the shared ShopingData, fills the static _ini text table from
 * a language file and loads a skin. MainWin_Load then lays out a windowless screen of five image
 * buttons, each of which opens a modal form. initForm copies the texts from _ini onto the buttons
 * and menu items, so it needs both InitializeComponent and MainWin_Load to have run first. The
 * menu handlers save, switch language or skin, set options, and import or export lists as text,
 * where a "Database: name" line is followed by "category,count,name" lines.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.Globalization;
using Ini;
using Microsoft.WindowsCE.Forms;
using WindowlessControls;
using WindowlessControls.CommonControls;
using System.IO;
using System.Linq;
using HorizontalAlignment = WindowlessControls.HorizontalAlignment;

namespace ShoppingList
{
    public class MainWin : Form
    {
        /// <summary>
        /// Folder of the running assembly, set in the constructor; language files are looked up in
        /// its "lang" subfolder.
        /// </summary>
        public static string _baseDir;

        /// <summary>
        /// Static text table, indexed by section and then key, such as _ini["menu"]["EXIT"].
        /// loadLanguage replaces it, and every screen text on this form is read from it.
        /// </summary>
        public static Ini.IniFile _ini = null;

        /// <summary>
        /// loadLanguage calls ShopingData.updateLang only once this is set. The constructor sets it
        /// before it loads any language, and the stored language and skin names are read only after
        /// that.
        /// </summary>
        static public ShopingData _data;

        public CultureInfo culture;

        /// <summary>
        /// 1 normally and 2 on a screen that has a side of at most 240 pixels; initForm treats any
        /// value above 1 as low resolution and pins the logo to the top.
        /// </summary>
        public static int _qvgaDevider = 1;

        /// <summary>
        /// Last orientation seen, so MainWin_Resize reacts only to a rotation and not to every
        /// resize.
        /// </summary>
        ScreenOrientation _orientation;

        /// <summary>
        /// Suffix added to every image resource name; for example "CheckOff" becomes
        /// "CheckOff.png", or "CheckOff-qvga.png" on a low-resolution screen.
        /// </summary>
        string _imagePosfix = ".png";

        #region Background Images

        /// <summary>
        /// Shared images for list rows, groups, check boxes, radio buttons and toggles; each is
        /// loaded again whenever a MainWin is constructed.
        /// </summary>
        public static Bitmap _checkOff;
        public static Bitmap _checkOn;
        public static Bitmap _itemBG;
        public static Bitmap _groupBG;
        public static Bitmap _groupExpand;
        public static Bitmap _groupCollapse;
        public static Bitmap _manilaHeader;
        public static Bitmap _radioOn;
        public static Bitmap _radioOff;
        public static Bitmap _toggleOn;
        public static Bitmap _toggleOff;
        public static Bitmap _editList;

        /// <summary>
        /// Button and text-field images, taken from the same resource set as the ones above.
        /// </summary>
        public static Bitmap _btnMinusUp;
        public static Bitmap _btnMinusDown;
        public static Bitmap _btnPlusUp;
        public static Bitmap _btnPlusDown;
        public static Bitmap _btnAddUp;
        public static Bitmap _btnAddDown;
        public static Bitmap _manilaBtnBGUp;
        public static Bitmap _manilaBtnBGDown;
        public static Bitmap _manilaBtnSide;
        public static Bitmap _textLeft;
        public static Bitmap _textMiddle;
        public static Bitmap _textRight;

        /// <summary>
        /// Built at the end of the constructor from the form font, so they are null until a MainWin
        /// exists.
        /// </summary>
        public static Font _headerFont;
        public static Font _tinyFont;

        #endregion

        /// <summary>
        /// Created on the first MainWin_Load and kept; later loads only clear and refill its panel.
        /// </summary>
        private VerticalStackPanelHost myHost;
        private MyImageButton editShoppingBtn;
        private MyImageButton savedListsBtn;
        private MyImageButton categoriesBtn;
        private MyImageButton smsPeopleBtn;
        private MyImageButton goShoppingBtn;
        /// <summary>
        /// Set only when the skin shows a logo; initForm uses it under that same
        /// SkinSupport._showLogo test.
        /// </summary>
        private WindowlessImage logo;

        /// <summary>
        /// Released by Dispose when it is set.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuExit;
        private System.Windows.Forms.MenuItem menuOptions;
        private System.Windows.Forms.MenuItem menuAbout;
        private System.Windows.Forms.MenuItem menuSave;
        private System.Windows.Forms.MenuItem menuLanguage;
        private System.Windows.Forms.MenuItem menuImport;
        private System.Windows.Forms.MenuItem menuExport;
        private System.Windows.Forms.MenuItem menuSelectSkin;
        private System.Windows.Forms.MenuItem menuOption;

        /// <summary>
        /// The steps run in a fixed order: images first, then data, then language and skin, then
        /// the menu items, and finally the fonts derived from the form font.
        /// </summary>
        public MainWin()
        {
            Rectangle rcScreen = Screen.PrimaryScreen.Bounds;
            // Either side counts, so a 240x320 portrait screen and a 320x240 landscape screen both
            // get the -qvga images and a divider of 2.
            if (rcScreen.Width <= 240 || rcScreen.Height <= 240)
            {
                _qvgaDevider = 2;
                _imagePosfix = "-qvga.png";
            }

            Assembly asm = Assembly.GetExecutingAssembly();
            Stream imageStream;

            // Resource names are "ShoppingList.Resources." plus the image name and suffix, and
            // each one must exist as an embedded resource for the bitmap to load.
            imageStream = asm.GetManifestResourceStream("ShoppingList.Resources.CheckOff" + _imagePosfix);
            _checkOff = new Bitmap(imageStream);

            imageStream = asm.GetManifestResourceStream("ShoppingList.Resources.CheckOn" + _imagePosfix);
            _checkOn = new Bitmap(imageStream);

            imageStream = asm.GetManifestResourceStream("ShoppingList.Resources.Item" + _imagePosfix);
            _itemBG = new Bitmap(imageStream);

            imageStream = asm.GetManifestResourceStream("ShoppingList.Resources.Group" + _imagePosfix);
            _groupBG = new Bitmap(imageStream);

            imageStream = asm.GetManifestResourceStream("ShoppingList.Resources.Expand" + _imagePosfix);
            _groupExpand = new Bitmap(imageStream);

            imageStream = asm.GetManifestResourceStream("ShoppingList.Resources.Collapse" + _imagePosfix);
            _groupCollapse = new Bitmap(imageStream);

            imageStream = asm.GetManifestResourceStream("ShoppingList.Resources.ManilaHeaderBG" + _imagePosfix);
            _manilaHeader = new Bitmap(imageStream);

            imageStream = asm.GetManifestResourceStream("ShoppingList.Resources.TextLeft" + _imagePosfix);
            _textLeft = new Bitmap(imageStream);

            imageStream = asm.GetManifestResourceStream("ShoppingList.Resources.TextRight" + _imagePosfix);
            _textRight = new Bitmap(imageStream);

            imageStream = asm.GetManifestResourceStream("ShoppingList.Resources.TextMiddle" + _imagePosfix);
            _textMiddle = new Bitmap(imageStream);

            imageStream = asm.GetManifestResourceStream("ShoppingList.Resources.btnMinus-up" + _imagePosfix);
            _btnMinusUp = new Bitmap(imageStream);

            imageStream = asm.GetManifestResourceStream("ShoppingList.Resources.btnMinus-down" + _imagePosfix);
            _btnMinusDown = new Bitmap(imageStream);

            imageStream = asm.GetManifestResourceStream("ShoppingList.Resources.btnPlus-up" + _imagePosfix);
            _btnPlusUp = new Bitmap(imageStream);

            imageStream = asm.GetManifestResourceStream("ShoppingList.Resources.btnPlus-down" + _imagePosfix);
            _btnPlusDown = new Bitmap(imageStream);

            // The add buttons use the OK images.
            imageStream = asm.GetManifestResourceStream("ShoppingList.Resources.btnOK-up" + _imagePosfix);
            _btnAddUp = new Bitmap(imageStream);

            imageStream = asm.GetManifestResourceStream("ShoppingList.Resources.btnOK-down" + _imagePosfix);
            _btnAddDown = new Bitmap(imageStream);

            imageStream = asm.GetManifestResourceStream("ShoppingList.Resources.ManilaButtonBG-up" + _imagePosfix);
            _manilaBtnBGUp = new Bitmap(imageStream);

            imageStream = asm.GetManifestResourceStream("ShoppingList.Resources.ManilaButtonBG-down" + _imagePosfix);
            _manilaBtnBGDown = new Bitmap(imageStream);

            imageStream = asm.GetManifestResourceStream("ShoppingList.Resources.ManilaButtonSide-up" + _imagePosfix);
            _manilaBtnSide = new Bitmap(imageStream);

            imageStream = asm.GetManifestResourceStream("ShoppingList.Resources.RadioOn" + _imagePosfix);
            _radioOn = new Bitmap(imageStream);

            imageStream = asm.GetManifestResourceStream("ShoppingList.Resources.RadioOff" + _imagePosfix);
            _radioOff = new Bitmap(imageStream);

            imageStream = asm.GetManifestResourceStream("ShoppingList.Resources.ToggleOn" + _imagePosfix);
            _toggleOn = new Bitmap(imageStream);

            imageStream = asm.GetManifestResourceStream("ShoppingList.Resources.ToggleOff" + _imagePosfix);
            _toggleOff = new Bitmap(imageStream);

            imageStream = asm.GetManifestResourceStream("ShoppingList.Resources.EditList" + _imagePosfix);
            _editList = new Bitmap(imageStream);

            _baseDir = Path.GetDirectoryName(asm.ManifestModule.FullyQualifiedName);

            _orientation = SystemSettings.ScreenOrientation;
            // The first orientation is stored before the handler is attached, so the first resize
            // alone does not rebuild the texts.
            this.Resize += new EventHandler(MainWin_Resize);

            _data = new ShopingData();

            String tmpPath;
            // A language the user chose is stored as a bare file name and looked up under
            // base\lang. Otherwise the name comes from the current culture; a German culture, for
            // example, gives "lang\language.de.ini".
            if (ShopingData._userSetLanguage.Length > 0)
            {
                tmpPath = _baseDir + "\\lang\\" + ShopingData._userSetLanguage;
                loadLanguage(tmpPath);
            }
            else
            {
                culture = CultureInfo.CurrentCulture;
                tmpPath = _baseDir + "\\lang\\language." + culture.TwoLetterISOLanguageName + ".ini";
            }
            // Both branches end by loading tmpPath.
            loadLanguage(tmpPath);

            // A skin name saved in the data wins; with none saved, the "Green" skin is used.
            if (ShopingData._skinName.Length > 0)
            {
                SkinSupport.LoadSkin(ShopingData._skinName);
            }
            else
            {
                SkinSupport.LoadSkin("Green");
            }

            // Creates the menu items whose texts initForm later replaces with the loaded language.
            InitializeComponent();

            // With a 9-point form font, the header font is 11 points and the tiny font 7.
            _headerFont = new Font(this.Font.Name, this.Font.Size + 2f, FontStyle.Regular);
            _tinyFont = new Font(this.Font.Name, this.Font.Size - 2f, FontStyle.Regular);
        }

        /// <summary>
        /// The previous table is cleared before it is dropped. The chosen file is loaded first and
        /// the base language.ini is merged into it, so IniFile.Merge decides which file wins when
        /// both hold the same key. Errors are not caught here; menuLanguage_Click wraps its call in
        /// a try block.
        /// </summary>
        void loadLanguage(string path)
        {
            if (_ini != null)
            {
                _ini.Clear();
                _ini = null;
            }

            _ini = new IniFile(path);
            _ini.Load();

            path = _baseDir + "\\lang\\language.ini";

            _ini.Merge(path);

            if (_data != null)
            {
                // Lets the shared data refresh the texts it takes from the new table.
                ShopingData.updateLang();
            }
        }

        void MainWin_Resize(object sender, EventArgs e)
        {
            // Only a real rotation gets through, and it refreshes the texts and logo alignment
            // rather than rebuilding the whole layout.
            if (SystemSettings.ScreenOrientation != _orientation)
            {
                _orientation = SystemSettings.ScreenOrientation;

                initForm();
            }
        }

        private void menuExit_Click(object sender, EventArgs e)
        {
            // checkAutoSave runs first, so the _changed test below sees the state it leaves
            // behind.
            ShopingData.checkAutoSave();

            if (ShopingData._changed == true)
            {
                MyMessageBox.Result result = MyMessageBox.MessageBoxShow(_ini["messages"]["SAVE_CHNGE_HDR"], "\r\n" + _ini["messages"]["SAVE_CHNGE"], _ini["messages"]["SAVE_CHNGE_BTN_SAVE"], _ini["messages"]["SAVE_CHNGE_BTN_NO"]);
                // The left button means save. Any other answer closes without saving.
                if (result == MyMessageBox.Result.LeftButton)
                {
                    ShopingData.Save();
                }
            }

            Dispose();
            Close();
        }

        /// <summary>
        /// Shared by this form and may be used by others. It removes the caption and border and,
        /// when the full-screen option is on, gives the form the whole primary screen; with the
        /// option off, the form is set to Normal. The caption text is cleared in both cases.
        /// </summary>
        public static void fullScreen(Form form)
        {
            form.ControlBox = false;
            form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            if (ShopingData._fullScreen == true)
            {
                // A desktop window manager maximizes only after the form is shown, so the form
                // takes the whole screen here, at its top left, before its Load lays out the controls.
                form.Bounds = Screen.PrimaryScreen.Bounds;
                form.StartPosition = FormStartPosition.Manual;
                form.WindowState = FormWindowState.Maximized;
            }
            else
            {
                form.WindowState = FormWindowState.Normal;
            }
            form.Text = String.Empty;
        }

        /// <summary>
        /// Runs when the form loads and again from menuSelectSkin_Click, so it is written to
        /// rebuild. The host is created once, its panel is emptied, and all five buttons are
        /// disposed and made again from the current skin bitmaps.
        /// </summary>
        private void MainWin_Load(object sender, EventArgs e)
        {
            fullScreen(this);

            this.Text = "My Shopping List";

            if (myHost == null)
            {
                myHost = new VerticalStackPanelHost();
                myHost.Dock = DockStyle.Fill;
                myHost.Location = new System.Drawing.Point(0, 0);
                myHost.Name = "myHost";
                myHost.Size = new System.Drawing.Size(this.Width, this.Height);
                myHost.Parent = this;
                this.Controls.Add(myHost);
            }

            // Clearing the panel drops the previous overlay, background, logo and button stack
            // before new ones are added.
            myHost.Control.Controls.Clear();

            OverlayPanel overlayPanel;
            WindowlessImage background;
            StackPanel sp;

            StackPanel parent = myHost.Control;
            parent.HorizontalAlignment = HorizontalAlignment.Center;

            // The overlay panel layers its children in the order they are added: background image,
            // then logo, then the button stack on top.
            overlayPanel = new OverlayPanel();
            parent.Controls.Add(overlayPanel);

            parent.HorizontalAlignment = HorizontalAlignment.Stretch;

            if (SkinSupport._showBGImage)
            {
                background = new WindowlessImage(SkinSupport._backgroundBmp);
                background.Stretch = Stretch.Fill;
                overlayPanel.Controls.Add(background);
            }

            // The previous logo is dropped; a new one is made below only if the current skin shows
            // one.
            if (logo != null)
            {
                logo = null;
            }

            if (SkinSupport._showLogo)
            {
                logo = new WindowlessImage(SkinSupport._backgroundLogo);
                logo.HorizontalAlignment = HorizontalAlignment.Center;
                logo.VerticalAlignment = VerticalAlignment.Center;
                logo.Stretch = Stretch.Uniform;
                overlayPanel.Controls.Add(logo);
            }

            sp = new StackPanel();
            overlayPanel.Controls.Add(sp);

            sp.HorizontalAlignment = HorizontalAlignment.Stretch;

            if (editShoppingBtn != null)
            {
                editShoppingBtn.Dispose();
                editShoppingBtn = null;
            }
            // The four editing buttons use the skin's second button images, and the go-shopping
            // button uses the first.
            editShoppingBtn = new MyImageButton(SkinSupport._btn2Up, Stretch.None, SkinSupport._btn2Down);

            if (savedListsBtn != null)
            {
                savedListsBtn.Dispose();
                savedListsBtn = null;
            }
            savedListsBtn = new MyImageButton(SkinSupport._btn2Up, Stretch.None, SkinSupport._btn2Down);

            if (categoriesBtn != null)
            {
                categoriesBtn.Dispose();
                categoriesBtn = null;
            }
            categoriesBtn = new MyImageButton(SkinSupport._btn2Up, Stretch.None, SkinSupport._btn2Down);

            if (smsPeopleBtn != null)
            {
                smsPeopleBtn.Dispose();
                smsPeopleBtn = null;
            }
            smsPeopleBtn = new MyImageButton(SkinSupport._btn2Up, Stretch.None, SkinSupport._btn2Down);

            if (goShoppingBtn != null)
            {
                goShoppingBtn.Dispose();
                goShoppingBtn = null;
            }
            goShoppingBtn = new MyImageButton(SkinSupport._btn1Up, Stretch.None, SkinSupport._btn1Down);

            // Button text is 2 points larger than the default font unless the skin asks for tiny
            // fonts; a 9-point default becomes 11, or stays 9.
            int addonFontSize = 2;
            if (SkinSupport._tinyFont == true)
            {
                addonFontSize = 0;
            }

            editShoppingBtn.Font = new Font(editShoppingBtn.Font.Name, editShoppingBtn.Font.Size + addonFontSize, SkinSupport._fontStyle);
            savedListsBtn.Font = new Font(savedListsBtn.Font.Name, savedListsBtn.Font.Size + addonFontSize, SkinSupport._fontStyle);
            categoriesBtn.Font = new Font(categoriesBtn.Font.Name, categoriesBtn.Font.Size + addonFontSize, SkinSupport._fontStyle);
            smsPeopleBtn.Font = new Font(smsPeopleBtn.Font.Name, smsPeopleBtn.Font.Size + addonFontSize, SkinSupport._fontStyle);
            goShoppingBtn.Font = new Font(goShoppingBtn.Font.Name, goShoppingBtn.Font.Size + addonFontSize, SkinSupport._fontStyle);

            this.BackColor = SkinSupport._bgColor;
            myHost.BackColor = SkinSupport._bgColor;
            editShoppingBtn.ForeColor = SkinSupport._fontColor;
            categoriesBtn.ForeColor = SkinSupport._fontColor;
            smsPeopleBtn.ForeColor = SkinSupport._fontColor;
            savedListsBtn.ForeColor = SkinSupport._fontColor;
            goShoppingBtn.ForeColor = SkinSupport._fontColor;

            // Only skins that ask for transparency get see-through buttons; otherwise the buttons
            // keep their default back color.
            if (SkinSupport._useTransparency == true)
            {
                editShoppingBtn.BackColor = System.Drawing.Color.Transparent;
                savedListsBtn.BackColor = System.Drawing.Color.Transparent;
                categoriesBtn.BackColor = System.Drawing.Color.Transparent;
                smsPeopleBtn.BackColor = System.Drawing.Color.Transparent;
                goShoppingBtn.BackColor = System.Drawing.Color.Transparent;
            }

            editShoppingBtn.HorizontalAlignment = HorizontalAlignment.Center;
            savedListsBtn.HorizontalAlignment = HorizontalAlignment.Center;
            categoriesBtn.HorizontalAlignment = HorizontalAlignment.Center;
            smsPeopleBtn.HorizontalAlignment = HorizontalAlignment.Center;
            goShoppingBtn.HorizontalAlignment = HorizontalAlignment.Center;

            sp.Controls.Add(editShoppingBtn);
            sp.Controls.Add(savedListsBtn);
            sp.Controls.Add(categoriesBtn);
            sp.Controls.Add(smsPeopleBtn);
            sp.Controls.Add(goShoppingBtn);

            // Fills the button and menu texts now, since the buttons were just created with none.
            initForm();

            // The handlers are attached to buttons made on this load, so a rebuild after a skin
            // change does not stack up duplicate handlers. Each one opens a modal form and
            // disposes it once the form closes.
            editShoppingBtn.WindowlessClick += new WindowlessMouseEvent(
                delegate(WindowlessControlHost s, WindowlessMouseEventArgs e1)
                {
                    ShopingList shlForm = new ShopingList(0);
                    shlForm._title = _ini["common"]["EDIT_SHOPPING_LIST"];
                    shlForm.Activate();
                    shlForm.ShowDialog();
                    shlForm.Dispose();
                }
                );

            savedListsBtn.WindowlessClick += new WindowlessMouseEvent(
                delegate(WindowlessControlHost s, WindowlessMouseEventArgs e1)
                {
                    SelectNamedList namedForm = new SelectNamedList(true);
                    namedForm.hide_item_idx = 0;
                    namedForm.Activate();
                    namedForm.ShowDialog();
                    namedForm.Dispose();
                }
                );

            categoriesBtn.WindowlessClick += new WindowlessMouseEvent(
                delegate(WindowlessControlHost s, WindowlessMouseEventArgs e1)
                {
                    Categories cForm = new Categories(true);
                    cForm._title = _ini["common"]["EDIT_CATEGORY_LIST"];
                    cForm.Activate();
                    cForm.ShowDialog();
                    cForm.Dispose();
                }
                );

            smsPeopleBtn.WindowlessClick += new WindowlessMouseEvent(
                delegate(WindowlessControlHost s, WindowlessMouseEventArgs e1)
                {
                    SMSTarget smsForm = new SMSTarget(true);
                    smsForm._title = _ini["common"]["EDIT_SMS_LIST"];
                    smsForm.Activate();
                    smsForm.ShowDialog();
                    smsForm.Dispose();
                }
                );

            goShoppingBtn.WindowlessClick += new WindowlessMouseEvent(
                delegate(WindowlessControlHost s, WindowlessMouseEventArgs e1)
                {
                    DoShopping dForm = new DoShopping(0);
                    dForm.Activate();
                    dForm.ShowDialog();
                    dForm.Dispose();
                }
                );
        }

        private void initForm()
        {
            // Every screen text is looked up again here, which is why one call is enough after a
            // language change or a rotation.
            editShoppingBtn.Text = _ini["common"]["EDIT_SHOPPING_LIST"];
            savedListsBtn.Text = _ini["common"]["SAVED_LISTS"];
            categoriesBtn.Text = _ini["common"]["EDIT_CATEGORY_LIST"];
            smsPeopleBtn.Text = _ini["common"]["EDIT_SMS_LIST"];
            goShoppingBtn.Text = _ini["common"]["GO_SHOPPING"];

            if (SkinSupport._showLogo)
            {
                logo.Remeasure();
                // A landscape form, such as 320x240, or any low-resolution screen puts the logo at
                // the top; only a portrait form on a larger screen centres it.
                if (this.Width > this.Height || _qvgaDevider > 1)
                {
                    logo.VerticalAlignment = VerticalAlignment.Top;
                }
                else
                {
                    logo.VerticalAlignment = VerticalAlignment.Center;
                }
                logo.InitializeControls();
            }

            editShoppingBtn.Invalidate();
            savedListsBtn.Invalidate();
            categoriesBtn.Invalidate();
            smsPeopleBtn.Invalidate();
            goShoppingBtn.Invalidate();

            // The menu keys come from the "menu" section, except Options, which comes from the
            // "options" section.
            menuExit.Text = _ini["menu"]["EXIT"];
            menuOptions.Text = _ini["menu"]["MENU"];
            menuAbout.Text = _ini["menu"]["ABOUT"];
            menuSave.Text = _ini["menu"]["SAVE"];
            menuLanguage.Text = _ini["menu"]["LANGUAGE"];
            menuExport.Text = _ini["menu"]["EXPORT"];
            menuImport.Text = _ini["menu"]["IMPORT"];
            menuSelectSkin.Text = _ini["menu"]["SELECT_SKIN"];
            menuOption.Text = _ini["options"]["OPTIONS"];
        }

        /// <summary>
        /// Opens the same list editor as the edit-shopping button handler in MainWin_Load.
        /// </summary>
        private void btnShoppingListEdit_Click(object sender, EventArgs e)
        {
            ShopingList shlForm = new ShopingList(0);
            shlForm._title = _ini["common"]["EDIT_SHOPPING_LIST"];
            shlForm.Activate();
            shlForm.ShowDialog();
            shlForm.Dispose();
        }

        /// <summary>
        /// Same steps as the saved-lists button handler in MainWin_Load.
        /// </summary>
        private void btnSavedLists_Click(object sender, EventArgs e)
        {
            SelectNamedList namedForm = new SelectNamedList(true);
            namedForm.hide_item_idx = 0;
            namedForm.Activate();
            namedForm.ShowDialog();
            namedForm.Dispose();
        }

        /// <summary>
        /// Same steps as the go-shopping button handler in MainWin_Load.
        /// </summary>
        private void btnGoShopping_Click(object sender, EventArgs e)
        {
            DoShopping dForm = new DoShopping(0);
            dForm.Activate();
            dForm.ShowDialog();
            dForm.Dispose();
        }

        /// <summary>
        /// Same steps as the categories button handler in MainWin_Load.
        /// </summary>
        private void btnCategories_Click(object sender, EventArgs e)
        {
            Categories cForm = new Categories(true);
            cForm._title = _ini["common"]["EDIT_CATEGORY_LIST"];
            cForm.Activate();
            cForm.ShowDialog();
            cForm.Dispose();
        }

        /// <summary>
        /// Same steps as the SMS button handler in MainWin_Load.
        /// </summary>
        private void btnSMSTarget_Click(object sender, EventArgs e)
        {
            SMSTarget smsForm = new SMSTarget(true);
            smsForm._title = _ini["common"]["EDIT_SMS_LIST"];
            smsForm.Activate();
            smsForm.ShowDialog();
            smsForm.Dispose();
        }

        private void menuSave_Click(object sender, EventArgs e)
        {
            // Writes the current shared data right away, whatever the _changed flag says.
            ShopingData.Save();
        }

        private void menuAbout_Click(object sender, EventArgs e)
        {
            ShopingData.About();
        }

        /// <summary>
        /// The dialog result is stored as a file name only. On the next start the constructor
        /// rebuilds the full path under "lang". Leaving without a choice changes nothing.
        /// Load errors are swallowed, so the previous texts can stay on screen.
        /// </summary>
        private void menuLanguage_Click(object sender, EventArgs e)
        {
            Settings settForm = new Settings();
            settForm.Activate();
            settForm.ShowDialog();

            // The choice is read before the dialog is disposed.
            string hLang = settForm._selectedLang;

            settForm.Dispose();

            if (hLang.Length > 0)
            {
                ShopingData._userSetLanguage = Path.GetFileName(hLang);
                ShopingData._changed = true;
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    loadLanguage(hLang);
                    initForm();
                }
                catch
                {

                }
                Cursor.Current = Cursors.Default;
            }
        }

        private void manilaHeader1_GotFocus(object sender, EventArgs e)
        {

        }

        private void menuImport_Click(object sender, EventArgs e)
        {
            // numimport counts "Database:" lines, repeated names included, and numitems counts the
            // item lines that were added.
            int numimport = 0;
            int numitems = 0;

            OpenFileDialog saveFileDialog = new OpenFileDialog();

            saveFileDialog.Filter = _ini["common"]["TEXT_FILES"] + " (*.txt)|*.txt|" + _ini["common"]["ALL_FILES"] + " (*.*)|*.*";
            if (saveFileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // An empty name or a file that does not exist ends the import quietly.
            if (saveFileDialog.FileName.Length <= 0 || !File.Exists(saveFileDialog.FileName))
            {
                return;
            }

            Cursor.Current = Cursors.WaitCursor;

            // Index into ShopingData.savedLists of the list that is receiving items; -1 until a
            // "Database:" line has been read.
            int currentSList = -1;

            try
            {
                StreamReader sr = new StreamReader(saveFileDialog.FileName);
                while (sr.Peek() != -1)
                {
                    String hText = sr.ReadLine();
                    // Lines that begin with "#" are skipped, as are blank lines. The "#" test uses
                    // the untrimmed text, so an indented "#" line is not skipped.
                    if (hText.StartsWith("#"))
                    {
                        continue;
                    }
                    if (hText.Trim().Length == 0)
                    {
                        continue;
                    }

                    if (hText.StartsWith("Database:"))
                    {
                        currentSList = -1;

                        char[] charsToTrim = { ',', ' ' };
                        // Drops the 9-character prefix, then trims commas and spaces at both ends;
                        // "Database: Weekly," becomes "Weekly".
                        hText = hText.Remove(0, 9).Trim(charsToTrim);

                        // Names must match exactly. A name that matches an existing list sends
                        // items to that list, and a new name adds a list at the end.
                        for (int j = 0; j < ShopingData.savedLists.Count; j++)
                        {
                            if (hText.Equals(ShopingData.savedLists[j].name))
                            {
                                currentSList = j;
                                break;
                            }
                        }

                        if (currentSList == -1)
                        {
                            ShopingData.addList(hText);
                            currentSList = ShopingData.savedLists.Count - 1;
                        }

                        numimport++;
                    }
                    else
                    {
                        // Removes a leading bullet and a space when present.
                        if (hText.StartsWith("• "))
                        {
                            hText = hText.Remove(0, 2).Trim();
                        }

                        if (hText.Length == 0)
                        {
                            continue;
                        }

                        // An item before any "Database:" line stops the import with an error.
                        // Items from earlier lines stay in their lists, and the sorting below does
                        // not run.
                        if (currentSList == -1)
                        {
                            Cursor.Current = System.Windows.Forms.Cursors.Default;
                            MyMessageBox.MessageBoxShow(_ini["messages"]["IMPORT_ERROR_HDR"], "\r\n" + _ini["messages"]["IMPORT_START_ERROR"], _ini["messages"]["INPUT_BTN_OK"]);
                            sr.Close();
                            return;
                        }

                        String itemText = "";
                        String itemCategory;
                        String itemCount = "";

                        string[] substrs = hText.Split(',');

                        // With fewer than three comma-separated fields, the whole line is the item
                        // name, with an empty count and the GENERAL category, so "Milk,2" becomes
                        // an item named "Milk,2".
                        if (substrs.Count() < 3)
                        {
                            itemCount = "";
                            itemCategory = _ini["common"]["GENERAL"];
                            itemText = hText;
                        }
                        else
                        {
                            itemCategory = substrs[0];
                            itemCount = substrs[1];
                            // Fields after the second are joined again with commas, so
                            // "Dairy,2,Milk, full fat" gives category "Dairy", count "2" and name
                            // "Milk, full fat".
                            for (int j = 2; j < substrs.Count(); j++)
                            {
                                if (j > 2)
                                {
                                    itemText += ",";
                                }
                                itemText += substrs[j];
                            }
                        }

                        ShopingData.addItem(ShopingData.savedLists[currentSList].itemsList, itemText, itemCategory, itemCount);
                        numitems++;

                        // A category that is not in the category list yet is added, so each
                        // imported item has a matching category.
                        Boolean bFound = false;
                        for (int j = 0; j < ShopingData.categoryList.Count; j++)
                        {
                            if (ShopingData.categoryList[j].name.Equals(itemCategory))
                            {
                                bFound = true;
                                break;
                            }
                        }

                        if (bFound == false)
                        {
                            ShopingData.addCategory(itemCategory);
                        }
                    }
                }

                sr.Close();
            }
            catch
            {
                Cursor.Current = System.Windows.Forms.Cursors.Default;
                MyMessageBox.MessageBoxShow(_ini["messages"]["IMPORT_ERROR_HDR"], "\r\n" + _ini["messages"]["IMPORT_FAILED"], _ini["messages"]["INPUT_BTN_OK"]);
                return;
            }

            // Every saved list is sorted and deduplicated, not only the lists the import touched.
            for (int j = 0; j < ShopingData.savedLists.Count; j++)
            {
                ShopingData.savedLists[j].itemsList.Sort();
                ShopingData.removeDuplicateItems(ShopingData.savedLists[j].itemsList);
            }

            Cursor.Current = Cursors.Default;
            MyMessageBox.MessageBoxShow(_ini["messages"]["IMPORT_HEADER"], "\r\n" + _ini["messages"]["IMPORT_SUCCEEDED"] + "\r\n" +
                                        _ini["messages"]["IMPORT_NUM_LIST"] + " " + numimport + "\r\n" + _ini["messages"]["IMPORT_NUM_ITEMS"] + " " + numitems, _ini["messages"]["INPUT_BTN_OK"]);
        }

        /// <summary>
        /// Writes every saved list to the configured export file and overwrites any earlier
        /// content. The output uses the format menuImport_Click reads: the space after "Database:"
        /// is trimmed on import, and names that contain commas are rejoined.
        /// </summary>
        private void menuExport_Click(object sender, EventArgs e)
        {
            StreamWriter wrtr;

            string file = ShopingData._exportFile;
            try
            {
                wrtr = new StreamWriter(file);

                for (int i = 0; i < ShopingData.savedLists.Count; i++)
                {
                    wrtr.WriteLine("Database: " + ShopingData.savedLists[i].name);
                    for (int j = 0; j < ShopingData.savedLists[i].itemsList.Count; j++)
                    {
                        wrtr.WriteLine(ShopingData.savedLists[i].itemsList[j].category + "," + ShopingData.savedLists[i].itemsList[j].count + "," + ShopingData.savedLists[i].itemsList[j].name);
                    }
                }
                
                wrtr.Flush();
                wrtr.Close();
            }
            catch
            {
                MyMessageBox.MessageBoxShow(_ini["messages"]["EXPORT_ERROR_HDR"], "\r\n" + _ini["messages"]["EXPORT_FAILED"] + "\n" + file, _ini["messages"]["INPUT_BTN_OK"]);
                return;
            }

            MyMessageBox.MessageBoxShow(_ini["menu"]["EXPORT"], "\r\n" + _ini["messages"]["EXPORT_OK"] + "\n" + file, _ini["messages"]["INPUT_BTN_OK"]);
        }

        /// <summary>
        /// The empty body draws nothing and does not call the base method, so the form raises no
        /// Paint event of its own; all drawing comes from the windowless host.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
        }

        /// <summary>
        /// Image button that draws its own caption centred over the image, and splits the caption
        /// over two lines when it does not fit on one.
        /// </summary>
        class MyImageButton : WindowlessControls.CommonControls.ImageButton
        {
            public MyImageButton(PlatformBitmap bitmap, Stretch stretch)
                : base(bitmap, stretch)
            {
            }

            /// <summary>
            /// This overload is used for all five start-screen buttons, with the up image first and
            /// the down image second.
            /// </summary>
            public MyImageButton(PlatformBitmap bitmap, Stretch stretch, PlatformBitmap bitmap2)
                : base(bitmap, stretch, null, bitmap2)
            {
            }


            /// <summary>
            /// Centres the text in the client area and moves it up or down by hOffset. For example,
            /// text 120 pixels wide on a 200-pixel button starts at x 40. A shadow drawn 1 pixel
            /// right and 1 pixel down goes first, so the main text covers it.
            /// </summary>
            private void drawText(System.Windows.Forms.PaintEventArgs e, string text, SizeF size, int hOffset)
            {
                if (SkinSupport._useFontShadow)
                {
                    using (SolidBrush shadow = new SolidBrush(SkinSupport._fontShadowColor))
                        e.Graphics.DrawString(text, Font, shadow, (ClientSize.Width - size.Width) / 2 + 1, (ClientSize.Height - size.Height) / 2 + 1 + hOffset);
                }

                using (SolidBrush brush = new SolidBrush(ForeColor))
                    e.Graphics.DrawString(text, Font, brush, (ClientSize.Width - size.Width) / 2, (ClientSize.Height - size.Height) / 2 + hOffset);
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                // The base draws the button image; the caption is painted over it.
                base.OnPaint(e);

                if (Text.Length == 0)
                {
                    return;
                }

                SizeF size = e.Graphics.MeasureString(Text, Font);

                // Text narrower than the button width minus 10 is drawn on one line; on a
                // 200-pixel button that means anything under 190 pixels.
                if (size.Width < (Width - 10))
                {
                    drawText(e, Text, size, 0);
                    return;
                }

                string[] words = Text.Split(new char[] { ' ' });
                // Each line is moved half the text height plus 2 pixels from the centre; a
                // 14-pixel text height gives 9.
                int halfWordHeight = (int)(size.Height / 2.0f + 2);

                string curText = "";
                for (int i = 0; i < words.Count(); i++)
                {
                    if (i > 0)
                    {
                        curText += " ";
                    }
                    curText += words[i];
                    size = e.Graphics.MeasureString(curText, Font);
                    // Words are added to the first line until it is wider than half the button or
                    // the second-to-last word is reached. For "Edit shopping list", that gives
                    // "Edit shopping" over "list". With at least two words, the second test is
                    // always met, so something is always drawn. A single word this wide goes on
                    // the top line, with an empty bottom line.
                    if ((size.Width > (Width / 2)) || (i == (words.Count() - 2)))
                    {
                        drawText(e, curText, size, -halfWordHeight);

                        curText = "";
                        for (int j = i + 1; j < words.Count(); j++)
                        {
                            if (j > i + 1)
                            {
                                curText += " ";
                            }

                            curText += words[j];
                        }
                        size = e.Graphics.MeasureString(curText, Font);
                        // The remaining words are drawn as the lower line, and painting ends.
                        drawText(e, curText, size, +halfWordHeight);
                        return;
                    }
                }
            }
        }

        private void myManilaTextBox1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// After a skin is picked, it is loaded, then stored and marked as a change, and the start
        /// screen is rebuilt through MainWin_Load. An empty selection leaves everything as it was,
        /// and errors are swallowed.
        /// </summary>
        private void menuSelectSkin_Click(object sender, EventArgs e)
        {
            // The chosen skin is read before the dialog is disposed.
            SelectSkin selSkinForm = new SelectSkin();
            selSkinForm.Activate();
            selSkinForm.ShowDialog();

            string hSkin = selSkinForm._selectedSkin;

            selSkinForm.Dispose();

            if (hSkin.Length > 0)
            {
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    SkinSupport.LoadSkin(hSkin);

                    ShopingData._skinName = hSkin;
                    ShopingData._changed = true;

                    // Rebuilds the whole start screen so the new skin bitmaps and colors are used.
                    MainWin_Load(sender, e);
                }
                catch
                {
                }
                Cursor.Current = Cursors.Default;
            }
        }

        private void menuOption_Click(object sender, EventArgs e)
        {
            Options formOpt = new Options();
            formOpt.Activate();
            formOpt.ShowDialog();
            formOpt.Dispose();

            // Applied again right after the options dialog closes, so a change to the full-screen
            // option takes effect at once.
            fullScreen(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up the soft-key menu, with Exit on one side and a Menu holding seven items on the
        /// other. The English texts set here are replaced by initForm. The form itself starts
        /// borderless and maximized, and its Load event is hooked to MainWin_Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuExit = new System.Windows.Forms.MenuItem();
            this.menuOptions = new System.Windows.Forms.MenuItem();
            this.menuSave = new System.Windows.Forms.MenuItem();
            this.menuLanguage = new System.Windows.Forms.MenuItem();
            this.menuImport = new System.Windows.Forms.MenuItem();
            this.menuExport = new System.Windows.Forms.MenuItem();
            this.menuSelectSkin = new System.Windows.Forms.MenuItem();
            this.menuOption = new System.Windows.Forms.MenuItem();
            this.menuAbout = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.menuExit);
            this.mainMenu1.MenuItems.Add(this.menuOptions);
            // 
            // menuExit
            // 
            this.menuExit.Text = "Exit";
            this.menuExit.Click += new System.EventHandler(this.menuExit_Click);
            // 
            // menuOptions
            // 
            this.menuOptions.MenuItems.Add(this.menuSave);
            this.menuOptions.MenuItems.Add(this.menuLanguage);
            this.menuOptions.MenuItems.Add(this.menuImport);
            this.menuOptions.MenuItems.Add(this.menuExport);
            this.menuOptions.MenuItems.Add(this.menuSelectSkin);
            this.menuOptions.MenuItems.Add(this.menuOption);
            this.menuOptions.MenuItems.Add(this.menuAbout);
            this.menuOptions.Text = "Menu";
            // 
            // menuSave
            // 
            this.menuSave.Text = "Save changes";
            this.menuSave.Click += new System.EventHandler(this.menuSave_Click);
            // 
            // menuLanguage
            // 
            this.menuLanguage.Text = "Language";
            this.menuLanguage.Click += new System.EventHandler(this.menuLanguage_Click);
            // 
            // menuImport
            // 
            this.menuImport.Text = "Import";
            this.menuImport.Click += new System.EventHandler(this.menuImport_Click);
            // 
            // menuExport
            // 
            this.menuExport.Text = "Export";
            this.menuExport.Click += new System.EventHandler(this.menuExport_Click);
            // 
            // menuSelectSkin
            // 
            this.menuSelectSkin.Text = "Select skin";
            this.menuSelectSkin.Click += new System.EventHandler(this.menuSelectSkin_Click);
            // 
            // menuOption
            // 
            this.menuOption.Text = "Options";
            this.menuOption.Click += new System.EventHandler(this.menuOption_Click);
            // 
            // menuAbout
            // 
            this.menuAbout.Text = "About";
            this.menuAbout.Click += new System.EventHandler(this.menuAbout_Click);
            // 
            // MainWin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Info;
            this.ClientSize = new System.Drawing.Size(240, 294);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(0, 0);
            this.Menu = this.mainMenu1;
            this.Name = "MainWin";
            this.Text = "My Shopping List";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.MainWin_Load);
            this.ResumeLayout(false);
        }
    }
}
