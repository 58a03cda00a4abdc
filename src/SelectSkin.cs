/*
 * Lists the skins found in the subfolders of a "skins" folder next to the running module and lets
 * the user pick one. Load reads each folder's ini into a Skin, sorts the skins by display name,
 * then fills the slider list with radio items in two groups: transparent skins first, then the
 * rest. The skin whose folder name equals ShopingData._skinName starts checked. Checking an item
 * stores that skin's folder name in _selectedSkin and closes the form. A screen rotation reruns
 * Load to redo the layout and rebuild the list.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using ARBOControls.PPC.SliderList;
using Microsoft.WindowsCE.Forms;
using System.Reflection;

namespace ShoppingList
{
	public class SelectSkin : Form
	{
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Filled by Load and sorted by name. Each item's dataIndex points into this list, so it
		/// must keep its order while the items are shown.
		/// </summary>
		public List<Skin> skinList			= new List<Skin>();

		private MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuBack;
		/// <summary>
		/// Paths of the skin subfolders, read again on every Load and dropped on closing.
		/// </summary>
		private string[]		_dirs;

		private SliderList sliderList1;

		/// <summary>
		/// Folder name of the chosen skin. It starts as "", so a caller can tell a pick from a
		/// cancel.
		/// </summary>
		public string		_selectedSkin;
		/// <summary>
		/// Orientation at the last layout. Resize compares against it so that only a real rotation
		/// rebuilds the form.
		/// </summary>
		private ScreenOrientation _orientation;
		private MyManilaHeader manilaHeader1;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null))
			{
				components.Dispose();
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
			this.sliderList1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(223)), ((System.Byte)(222)));
			this.sliderList1.IndicatorColor = System.Drawing.Color.Yellow;
			this.sliderList1.Location = new System.Drawing.Point(27, 49);
			this.sliderList1.Name = "sliderList1";
			this.sliderList1.Size = new System.Drawing.Size(186, 196);
			this.sliderList1.TabIndex = 12;
			this.sliderList1.TopIndex = 0;
			// 
			// SelectSkin
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 294);
			this.ControlBox = false;
			this.Controls.Add(this.sliderList1);
			this.Location = new System.Drawing.Point(0, 0);
			this.Menu = this.mainMenu1;
			this.Name = "SelectSkin";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.SelectSkin_Load);
			this.ResumeLayout(false);

		}

		public class Skin : IComparable<Skin>
		{
			public string	name;
			public string	doneBy;
			public string	fileName;
			public bool		useTransparency;

			public Skin(string name)
			{
				this.name	= name;
			}

			/// <summary>
			/// Orders skins by display name using culture-aware string.Compare; a null name sorts
			/// before any non-null name.
			/// </summary>
			public int CompareTo(Skin obj)
			{
				return string.Compare(this.name, obj.name);
			}
		}

		/// <summary>
		/// Radio item that remembers, in dataIndex, the position of its skin in the sorted
		/// skinList.
		/// </summary>
		class MyPanelItem : HeadlineRadioItem
		{
			public int		dataIndex;

			public MyPanelItem(SliderList sl) : base(sl)
			{
				dataIndex = -1;	// make sure we do NOT set this to some zero-based int
			}
		}

		public SelectSkin()
		{
			_selectedSkin					= "";
			_orientation					= SystemSettings.ScreenOrientation;
			this.Closing					+= new System.ComponentModel.CancelEventHandler(SelectSkin_Closing);
			this.Resize						+= new System.EventHandler(SelectSkin_Resize);

			InitializeComponent();

			manilaHeader1					= new MyManilaHeader();
			manilaHeader1.Parent			= this;
			this.Controls.Add(manilaHeader1);
			manilaHeader1.Font				= MainWin._headerFont;
		}

		/// <summary>
		/// Releases the header made in the constructor and drops the folder list.
		/// </summary>
		public void SelectSkin_Closing(object sender, System.ComponentModel.CancelEventArgs cArgs)
		{
			this.manilaHeader1.Dispose();
			this.manilaHeader1				= null;

			_dirs							= null;
		}

		private void SelectSkin_Load(object sender, System.EventArgs e)
		{
			MainWin.fullScreen(this);

			manilaHeader1.Width				= this.Width;
			manilaHeader1.Text				= MainWin._ini["menu"]["SELECT_SKIN"];
			manilaHeader1.Location			= new System.Drawing.Point(0,0);

			sliderList1.Location			= new Point(0,manilaHeader1.Height);
			sliderList1.Height				= ClientSize.Height - manilaHeader1.Height;
			sliderList1.Width				= Width;
			sliderList1.BackColor			= Color.FromArgb(223,223,223);

			menuBack.Text					= MainWin._ini["menu"]["CANCEL"];

			// get skin from dir
			Assembly curAsm					= System.Reflection.Assembly.GetExecutingAssembly();
			string path						= System.IO.Path.GetDirectoryName(curAsm.ManifestModule.FullyQualifiedName);
			// The folder name is both the skin's fileName and the stem of its ini file, e.g.
			// folder "Blue" is read from "Blue\Blue-skin.ini".
			string	skinsDir				= System.IO.Path.Combine(path, "skins");
			_dirs							= System.IO.Directory.GetDirectories(skinsDir);
			skinList.Clear();
			foreach(string dir in _dirs)
			{
				string myName				= System.IO.Path.GetFileName(dir);

				// read skin info
				Ini.IniFile ini				= new Ini.IniFile(dir + "\\" + myName + "-skin.ini");
				ini.Load();
				Skin skin					= new Skin(ini["general"]["NAME"]);
				skin.doneBy					= ini["general"]["AUTHOR"];
				// Only the exact text "1" marks a skin as transparent; any other value counts as
				// not transparent.
				skin.useTransparency		= ini["main_view"]["USE_TRANSPARENCY"].Equals("1");
				skin.fileName				= myName;
				skinList.Add(skin);
				ini.Clear();
			}

			// NOW sort list on name
			skinList.Sort();

			// skinList is sorted before any item is built, so each item's dataIndex is its
			// position in the sorted order.
			sliderList1.Clear();
			sliderList1.BeginUpdate();
			{
				GroupItem			group = null;

				{
					MyPanelItem			panelItem;

					// do this twice - one for non-transparency and one for transparency skins
					for(int i=0;i<2;i++)
					{
						for(int j=0;j<skinList.Count;j++)
						{
							// Pass 0 adds only transparent skins under the transparency heading,
							// and pass 1 adds the rest under the light heading. Each heading is
							// made when j is 0, so with any skins present both headings appear,
							// even one that stays empty, and with no skins neither appears.
							if(i==0)
							{
								if(j == 0)
								{
									group = new GroupItem(sliderList1, sliderList1.Items);
									group.Font		= this.Font;
									group.TextColor = Color.White;
									group.Background = MainWin._groupBG;

									sliderList1.AddItem(group);

									group.Text		= MainWin._ini["common"]["SKINS_USING_TRANSPARENCY"];
								}
								if(skinList[j].useTransparency == false)
									continue;	// do NOT add this one
							}
							else
							{
								if(j == 0)
								{
									group = new GroupItem(sliderList1, sliderList1.Items);
									group.Font = this.Font;
									group.TextColor = Color.White;
									group.Background = MainWin._groupBG;

									sliderList1.AddItem(group);

									group.Text		= MainWin._ini["common"]["LIGHT_SKINS"];
								}
								if(skinList[j].useTransparency == true)
									continue;	// do NOT add this one
							}

							// Example: sorted skins A (transparent) and B (not). Pass 0 adds A
							// with dataIndex 0, and pass 1 adds B with dataIndex 1.
							panelItem				= new MyPanelItem(sliderList1);

							panelItem.Font				= MainWin._tinyFont;
							panelItem.TextColor			= SkinSupport._tinyFontColor;
							panelItem.Background		= MainWin._itemBG;

							panelItem.IconChecked		= MainWin._radioOn;
							panelItem.IconUnchecked		= MainWin._radioOff;
							panelItem.dataIndex			= j;
							group.AddSubItem(panelItem);

							panelItem.OnItemChecked		+= new ARBOControls.PPC.SliderList.ItemChecked(panelItem_OnItemChecked);

							panelItem.HeadlineText		= skinList[j].name;
							panelItem.HeadlineFont		= this.Font;
							panelItem.HeadlineColor		= SkinSupport._regularFontColor;

							// Text is appended to; when no author is given, a single space is
							// appended instead.
							if(skinList[j].doneBy.Length > 0)
								panelItem.Text				+= MainWin._ini["common"]["SKIN_DONE_BY"] + " " + skinList[j].doneBy;
							else
								panelItem.Text				+= " ";

							if(ShopingData._skinName.Equals(skinList[j].fileName))
							{
								panelItem.Checked		= true;
							}
							else
								panelItem.Checked		= false;
						}
					}
				}
				sliderList1.EndUpdate();
			}
		}
		
		/// <summary>
		/// A check on any radio item selects its skin through dataIndex, runs the auto-save check
		/// and closes the form.
		/// </summary>
		private void panelItem_OnItemChecked(ARBOControls.PPC.SliderList.IItem Item, bool Checked)
		{
			MyPanelItem item			= (MyPanelItem) Item;
			this._selectedSkin			= skinList[item.dataIndex].fileName;

			ShopingData.checkAutoSave();

			this.Close();
		}

		/// <summary>
		/// On rotation Load runs again, so the skins are reread from disk and all slider items are
		/// rebuilt.
		/// </summary>
		private void SelectSkin_Resize(object sender, EventArgs e)
		{
			if(SystemSettings.ScreenOrientation != this._orientation)
			{
				_orientation = SystemSettings.ScreenOrientation;
				this.ResumeLayout();
				this.SelectSkin_Load(sender,e);
			}
		}

		/// <summary>
		/// Cancel closes without touching _selectedSkin, which stays "".
		/// </summary>
		private void menuBack_Click(object sender, System.EventArgs e)
		{
			ShopingData.checkAutoSave();

			this.Close();
		}

		private void sliderList1_Click(object sender, System.EventArgs e)
		{
		}
	}
}
