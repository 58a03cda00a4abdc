/*
 * Shows a language chooser. Load finds every .ini file in a lang folder beside the executing
 * assembly and reads each file's language name and translator. It sorts the languages by name and
 * adds one radio item per language, marking the one whose file name matches
 * ShopingData._userSetLanguage. Picking an item stores that language file's full path in
 * _selectedLang and closes the form. Cancel closes without changing it. A change in screen
 * orientation reruns Load, which clears and rebuilds both the list and languageList.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using Microsoft.WindowsCE.Forms;
using Microsoft.WindowsMobile.Forms;
using ARBOControls.PPC.SliderList;
namespace ShoppingList
{
	public class Settings : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuBack;
		/// <summary>
		/// Sorted by name in Load; each list item's dataIndex is a position in this list, so the
		/// two must be rebuilt together.
		/// </summary>
		public List<Language> languageList = new System.Collections.Generic.List<Language>();
		/// <summary>
		/// Full paths of the .ini files found by the last Load; cleared when the form closes.
		/// </summary>
		private string[] _langFiles = null;
		/// <summary>
		/// Empty unless an item is picked, in which case it holds that language file's full path.
		/// </summary>
		public string _selectedLang = "";
		private Microsoft.WindowsCE.Forms.ScreenOrientation _orientation;
		private MyManilaHeader manilaHeader1;
		private ARBOControls.PPC.SliderList.SliderList sliderList1;

		private System.ComponentModel.IContainer components;

		public Settings()
		{
			_orientation = Microsoft.WindowsCE.Forms.SystemSettings.ScreenOrientation;
			// Two Closing handlers are attached: this one clears the file list, and
			// Settings_Closing disposes the header.
			Closing += new CancelEventHandler(ClearLangFiles);
			Resize += new EventHandler(Settings_Resize);

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.manilaHeader1 = new MyManilaHeader();
			this.manilaHeader1.Parent = this;
			this.Controls.Add(this.manilaHeader1);
			this.manilaHeader1.Font = MainWin._headerFont;

			this.Closing += new System.ComponentModel.CancelEventHandler(this.Settings_Closing);
		}

		/// <summary>
		/// The header is created by hand in the constructor, so it is disposed here rather than by
		/// components.
		/// </summary>
		private void Settings_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.manilaHeader1.Dispose();
			this.manilaHeader1 = null;
		}

		public void ClearLangFiles(object sender, CancelEventArgs cArgs)
		{
			_langFiles = null;
		}

		private void Settings_Load(object sender, System.EventArgs e)
		{
			MainWin.fullScreen(this);
			manilaHeader1.Width = this.Width;
			manilaHeader1.Text = MainWin._ini["common"]["SELECT_LANG"];
			manilaHeader1.Location = new Point(0, 0);
			// The list starts right under the header and takes the rest of the client height, for
			// example 294 - 30 = 264 with a 30-pixel header.
			sliderList1.Location = new System.Drawing.Point(0, manilaHeader1.Height);
			sliderList1.Height = this.ClientSize.Height - manilaHeader1.Height;
			sliderList1.Width = this.Width;
			this.sliderList1.BackColor = Color.FromArgb(0xdf, 0xdf, 0xdf);
			menuBack.Text = MainWin._ini["menu"]["CANCEL"];

			
			sliderList1.Clear();
			languageList.Clear();
			sliderList1.BeginUpdate();

			Assembly _assembly;
			_assembly = Assembly.GetExecutingAssembly();
			// The lang folder is found from the folder of the running module's file, not from the
			// current directory.
			FileInfo _FileInfo = new FileInfo(_assembly.ManifestModule.FullyQualifiedName);
			string path = Path.Combine(_FileInfo.DirectoryName, "lang");
			_langFiles = Directory.GetFiles(path, "*.ini");
			foreach (String langFile in _langFiles)
			{
				Ini.IniFile _file = new Ini.IniFile(langFile);
				_file.Load();
				// Each file supplies its display name from the general section's language key and
				// its translator from translatedBy.
				Language _lang = new Language(_file["general"]["language"]);
				_lang.translatedBy = _file["general"]["translatedBy"];
				_lang.fileName = langFile;
				languageList.Add(_lang);
			}

			//Sort the list
			languageList.Sort();
			
			// Items are created after sorting, so dataIndex i lines up with languageList[i] in
			// name order.
			for (int i = 0; i < languageList.Count; i++)
			{
				
				MyPanelItem li = new MyPanelItem(this.sliderList1);
				this.sliderList1.AddItem(li);
				li.dataIndex = i;
				li.Background = MainWin._itemBG;
				li.IconChecked = MainWin._radioOn;
				li.IconUnchecked = MainWin._radioOff;
				li.HeadlineFont = this.Font;
				li.HeadlineText = languageList[i].name;
				li.HeadlineColor = SkinSupport._regularFontColor;
				li.Font = MainWin._tinyFont;
				li.TextColor = SkinSupport._tinyFontColor;
				// Items without a translator get a single space as their text.
				if (languageList[i].translatedBy.Length > 0)
					li.Text = MainWin._ini["common"]["TRANS_BY"] + ": " + languageList[i].translatedBy;
				else
					li.Text = " ";
				// Only the file-name part of the full path is compared, so a stored value such as
				// a.ini matches a path ending in lang\a.ini.
				if (ShopingData._userSetLanguage.Equals(Path.GetFileName(languageList[i].fileName)))
				{
					li.Checked = true;
				}
				else
					li.Checked = false;
				li.OnItemChecked += new ItemChecked(this.panelItem_OnItemChecked);
			}
			
			this.sliderList1.EndUpdate();
		}

		/// <summary>
		/// Called when a radio item is checked; it casts back to MyPanelItem to find the language
		/// through dataIndex.
		/// </summary>
		private void panelItem_OnItemChecked(IItem Item, bool Checked)
		{
			MyPanelItem i = (MyPanelItem)Item;
			this.sliderList1.Focus();
			_selectedLang = languageList[i.dataIndex].fileName;
			//Set the new value
			ShopingData.checkAutoSave();
			this.Close();
		}

		private void Settings_Resize(object sender, EventArgs e)
		{
			// Other resizes are ignored; a rotation rebuilds the whole screen by calling
			// Settings_Load again.
			if (SystemSettings.ScreenOrientation != _orientation)
			{
				_orientation = SystemSettings.ScreenOrientation;
				ResumeLayout();
				Settings_Load(sender, e);
			}
		}

		private void menuBack_Click(object sender, System.EventArgs e)
		{
			this.sliderList1.Focus();
			ShopingData.checkAutoSave();
			this.Close();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuBack = new System.Windows.Forms.MenuItem();
			this.sliderList1 = new ARBOControls.PPC.SliderList.SliderList();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuBack);
			// 
			// menuBack
			// 
			this.menuBack.Text = "Cancel";
			this.menuBack.Click += new System.EventHandler(this.menuBack_Click);
			// 
			// sliderList1
			// 
			this.sliderList1.BackColor = Color.FromArgb(222, 223, 222);
			this.sliderList1.IndicatorColor = Color.Yellow;
			this.sliderList1.Location = new System.Drawing.Point(27, 49);
			this.sliderList1.Name = "sliderList1";
			this.sliderList1.Size = new System.Drawing.Size(186, 196);
			this.sliderList1.TabIndex = 13;
			this.sliderList1.TopIndex = 0;
			// 
			// Settings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(240, 294);
			this.ControlBox = false;
			this.Controls.Add(this.sliderList1);
			this.Location = new System.Drawing.Point(0, 0);
			this.Menu = this.mainMenu1;
			this.Name = "Settings";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.Settings_Load);
			this.ResumeLayout(false);

		}
		#endregion

		public class Language: IComparable<Language> 
		{
			public string name;
			public string fileName;
			public string translatedBy;
			public Language(string name)
			{
				this.name = name;
			}
			/// <summary>
			/// Orders by display name with string.Compare, which List.Sort in Load uses.
			/// </summary>
			public int CompareTo(Language obj)
            {
                return string.Compare(this.name, obj.name);
            }
		}

		/// <summary>
		/// A radio item that remembers its row in languageList; -1 until Load assigns the index.
		/// </summary>
		private class MyPanelItem : HeadlineRadioItem
		{
			public int dataIndex;
			public MyPanelItem(SliderList sl) : base(sl)
			{
				dataIndex = -1;
			}
		}
	}
}
