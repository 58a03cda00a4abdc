/*
 * Shows and edits the SMS recipients held in ShopingData.smsTargetList. Built with enableEdit
 * false, tapping a recipient copies its name and number into _targetName and _targetNumber and
 * closes the form. Built with true, items get check boxes and the menu offers check all or none,
 * delete and edit. The two text boxes and the add button either append a recipient or, after Edit,
 * overwrite the entry at _selectedItemIndex; the phonebook entry appends a contact. Each change
 * sets ShopingData._changed and rebuilds the items with CreateListFromData, whose dataIndex values
 * point into the shared list. Load makes the add button, sets the menu texts and lays out the
 * form, and it runs again on rotation.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using ARBOControls.PPC.SliderList;
using Microsoft.WindowsCE.Forms;

namespace ShoppingList
{
	/// <summary>
	/// Summary description for SMSTarget.
	/// </summary>
	public class SMSTarget : Form
	{
		private System.ComponentModel.IContainer components;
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

		#region controls
		private MainMenu mainMenu1;
		#endregion controls
		
		#region public container
		/// <summary>
		/// Filled with the tapped recipient in pick mode. Both stay "" when the form is closed any
		/// other way.
		/// </summary>
		public string _targetNumber;
		public string _targetName;
		#endregion public container

		#region private containers
		private ScreenOrientation _orientation;

		/// <summary>
		/// True only when the form is built with enableEdit. It gives items check icons, keeps the
		/// edit menu entries and turns off tap-to-pick.
		/// </summary>
		private bool _doCheckList;

		/// <summary>
		/// Index into smsTargetList of the entry being edited, or -1 when the add button should
		/// append a new entry.
		/// </summary>
		private int _selectedItemIndex = -1;
		#endregion private containers

		#region initialize this controls
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.MenuItem menuBack;
		private System.Windows.Forms.MenuItem menuMenu;
		private System.Windows.Forms.MenuItem menuSave;
		private System.Windows.Forms.MenuItem menuAbout;
		private System.Windows.Forms.MenuItem menuDelete;
		private System.Windows.Forms.MenuItem menuCheck;
		private System.Windows.Forms.MenuItem menuSelectAll;
		private System.Windows.Forms.MenuItem menuSelectNone;
		private System.Windows.Forms.MenuItem menuEdit;
		private System.Windows.Forms.MenuItem menuPhonbook;
		private SliderList sliderList1;

		private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
		private PictureButton btnAddItem;
		#endregion initialize this controls

		#region helper control
		/// <summary>
		/// When non-empty, Load uses it as the header text instead of the localized default.
		/// </summary>
		public string _title;
		private MyManilaHeader manilaHeader;
		private MyManilaTextBox txtName;
		private MyManilaTextBox txtPhoneNumber;
		private MyManilaHeader labelName;
		private MyManilaHeader labelNumber;
		#endregion helper control

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuBack = new System.Windows.Forms.MenuItem();
			this.menuMenu = new System.Windows.Forms.MenuItem();
			this.menuDelete = new System.Windows.Forms.MenuItem();
			this.menuCheck = new System.Windows.Forms.MenuItem();
			this.menuSelectAll = new System.Windows.Forms.MenuItem();
			this.menuSelectNone = new System.Windows.Forms.MenuItem();
			this.menuSave = new System.Windows.Forms.MenuItem();
			this.menuPhonbook = new System.Windows.Forms.MenuItem();
			this.menuEdit = new System.Windows.Forms.MenuItem();
			this.menuAbout = new System.Windows.Forms.MenuItem();
			this.button1 = new System.Windows.Forms.Button();
			this.sliderList1 = new ARBOControls.PPC.SliderList.SliderList();
			this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuBack);
			this.mainMenu1.MenuItems.Add(this.menuMenu);
			// 
			// menuBack
			// 
			this.menuBack.Text = "Back";
			this.menuBack.Click += new System.EventHandler(this.menuClose_Click);
			// 
			// menuMenu
			// 
			this.menuMenu.MenuItems.Add(this.menuDelete);
			this.menuMenu.MenuItems.Add(this.menuCheck);
			this.menuMenu.MenuItems.Add(this.menuSave);
			this.menuMenu.MenuItems.Add(this.menuPhonbook);
			this.menuMenu.MenuItems.Add(this.menuEdit);
			this.menuMenu.MenuItems.Add(this.menuAbout);
			this.menuMenu.Text = "Menu";
			// 
			// menuDelete
			// 
			this.menuDelete.Text = "Delete items";
			this.menuDelete.Click += new System.EventHandler(this.menuDelete_Click);
			// 
			// menuCheck
			// 
			this.menuCheck.MenuItems.Add(this.menuSelectAll);
			this.menuCheck.MenuItems.Add(this.menuSelectNone);
			this.menuCheck.Text = "Check";
			// 
			// menuSelectAll
			// 
			this.menuSelectAll.Text = "All";
			this.menuSelectAll.Click += new System.EventHandler(this.menuSelectAll_Click);
			// 
			// menuSelectNone
			// 
			this.menuSelectNone.Text = "None";
			this.menuSelectNone.Click += new System.EventHandler(this.menuSelectNone_Click);
			// 
			// menuSave
			// 
			this.menuSave.Text = "Save changes";
			this.menuSave.Click += new System.EventHandler(this.menuSave_Click);
			// 
			// menuPhonbook
			// 
			this.menuPhonbook.Text = "Get from phonebook";
			this.menuPhonbook.Click += new System.EventHandler(this.menuPhonbook_Click);
			// 
			// menuEdit
			// 
			this.menuEdit.Text = "Edit";
			this.menuEdit.Click += new System.EventHandler(this.menuEdit_Click);
			// 
			// menuAbout
			// 
			this.menuAbout.Text = "About";
			this.menuAbout.Click += new System.EventHandler(this.menuAbout_Click);
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(-7, -20);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(72, 20);
			this.button1.TabIndex = 6;
			this.button1.Text = "button1";
			// 
			// sliderList1
			// 
			this.sliderList1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(222)), ((System.Byte)(223)), ((System.Byte)(222)));
			this.sliderList1.IndicatorColor = System.Drawing.Color.Yellow;
			this.sliderList1.Location = new System.Drawing.Point(23, 90);
			this.sliderList1.Name = "sliderList1";
			this.sliderList1.Size = new System.Drawing.Size(186, 196);
			this.sliderList1.TabIndex = 14;
			this.sliderList1.TopIndex = 0;
			this.sliderList1.Click += new System.EventHandler(this.sliderList1_Click);
			// 
			// SMSTarget
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(240, 294);
			this.ControlBox = false;
			this.Controls.Add(this.sliderList1);
			this.Controls.Add(this.button1);
			this.Location = new System.Drawing.Point(0, 0);
			this.Menu = this.mainMenu1;
			this.Name = "SMSTarget";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.SMSTarget_Load);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Check item that carries its recipient's name and phone, plus its position in
		/// smsTargetList.
		/// </summary>
		class MyPanelCehckedItem : HeadlineCheckItem
		{
			public int		dataIndex;
			public string	name;
			public string	phone;

			public MyPanelCehckedItem(SliderList sl) : base(sl)
			{
				dataIndex = -1;	// make sure we do NOT set this to some zero-based int
			}
		}

		public SMSTarget(bool enableEdit)
		{
			_targetName						= "";
			_targetNumber					= "";
			_title							= "";

			if(enableEdit)
			{
				_doCheckList = true;
			}

			_orientation					= SystemSettings.ScreenOrientation;
			this.Closing					+= new System.ComponentModel.CancelEventHandler(SMSTarget_Closing);
			this.Resize						+= new System.EventHandler(SMSTarget_Resize);

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			manilaHeader					= new MyManilaHeader();
			manilaHeader.Parent				= this;
			this.Controls.Add(manilaHeader);
			manilaHeader.Font				= MainWin._headerFont;

			labelName						= new MyManilaHeader();
			labelName.Parent				= this;
			this.Controls.Add(labelName);
			labelName.alignment				= StringAlignment.Near;

			labelNumber						= new MyManilaHeader();
			labelNumber.Parent				= this;
			this.Controls.Add(labelNumber);
			labelNumber.alignment			= StringAlignment.Near;

			txtName							= new MyManilaTextBox();
			txtName.Parent					= this;
			this.Controls.Add(txtName);
			txtName._inputPanel				= inputPanel1;

			txtPhoneNumber					= new MyManilaTextBox();
			txtPhoneNumber.Parent			= this;
			this.Controls.Add(txtPhoneNumber);
			txtPhoneNumber._inputPanel		= inputPanel1;

			// make TAP the way to go...
			sliderList1.OnItemFocused		+= new ARBOControls.PPC.SliderList.ItemFocused(sliderList1_OnItemFocused);
		}

		/// <summary>
		/// ItemFocused serves as the tap path: in pick mode, focusing an item closes the form with
		/// that recipient.
		/// </summary>
		private void sliderList1_OnItemFocused(IItem Item)
		{
			// this is only valid when NOT using ticks!
			if(!_doCheckList)
			{
				sliderList1.Focus();	// set back focus to list

				MyPanelCehckedItem	item = (MyPanelCehckedItem)Item;
				_targetName	= item.name;
				_targetNumber = item.phone;

				this.Close();
			}
		}

		/// <summary>
		/// Leaves edit mode so the next add appends, and redoes the layout.
		/// </summary>
		private void clearItemEdit()
		{
			_selectedItemIndex = -1;

			this.PositionControls();
		}

		/// <summary>
		/// Rebuilds every item from smsTargetList in list order, so each dataIndex equals the list
		/// position. It has to run after any change to the list so that indexes match again.
		/// </summary>
		private void CreateListFromData()
		{
			// rebuild item-list
			sliderList1.Clear();
			sliderList1.BeginUpdate();
			for(int i=0;i<ShopingData.smsTargetList.Count;i++)
			{
				MyPanelCehckedItem item		= new MyPanelCehckedItem(sliderList1);
				item.name					= ShopingData.smsTargetList[i].name;
				item.phone					= ShopingData.smsTargetList[i].phone;
				sliderList1.AddItem(item);

				item.HeadlineText			= ShopingData.smsTargetList[i].name;
				item.HeadlineFont			= this.Font;
				item.HeadlineColor			= SkinSupport._regularFontColor;

				item.Text					= ShopingData.smsTargetList[i].phone;
				item.Font					= MainWin._tinyFont;
				item.TextColor				= SkinSupport._tinyFontColor;
				item.Background				= MainWin._itemBG;

				// Check icons are set only in edit mode; in pick mode items show no tick icons.
				if(_doCheckList)
				{
					item.IconChecked		= MainWin._checkOn;
					item.IconUnchecked		= MainWin._checkOff;
					item.CheckOnCompleteItem = true;
				}

				item.Checked				= false;
				item.dataIndex				= i;
			}
			sliderList1.EndUpdate();
		}

		/// <summary>
		/// btnAddItem is created in SMSTarget_Load, so disposing it here relies on Load having
		/// run.
		/// </summary>
		public void SMSTarget_Closing(object sender, System.ComponentModel.CancelEventArgs cArgs)
		{
			this.btnAddItem.Dispose();

			this.manilaHeader.Dispose();
			this.txtName.Dispose();
			this.txtPhoneNumber.Dispose();
			this.inputPanel1.Dispose();
		}

		/// <summary>
		/// Places the header, the name row and the number row, with the add button at the right of
		/// the number row, and lets the list fill the rest of the client area.
		/// </summary>
		public void PositionControls()
		{
			manilaHeader.Width				= this.Width;
			manilaHeader.Location			= new System.Drawing.Point(0,0);

			System.Drawing.Graphics g		= this.CreateGraphics();
			System.Drawing.SizeF sizeName	= g.MeasureString(labelName.Text, labelName.Font);
			System.Drawing.SizeF sizeNumber = g.MeasureString(labelNumber.Text, labelNumber.Font);
			// The label column is as wide as the wider measured label, truncated, plus
			// 20/_qvgaDevider in integer division. E.g. widths 41.7 and 55.3 with a divider of 2
			// give 55 + 10 = 65.
			int w							= sizeName.Width>sizeNumber.Width?(int)sizeName.Width:(int)sizeNumber.Width;
			w								+= 20/MainWin._qvgaDevider;
			g.Dispose();

			// name
			labelName.Width					= w;
			labelName.Location				= new System.Drawing.Point(0,manilaHeader.Height);
			txtName.Width					= this.Width - labelName.Width;
			txtName.Height					= labelName.Height;
			txtName.Location				= new System.Drawing.Point(labelName.Width,manilaHeader.Height);
			labelName.Height				= txtName.Height;

			btnAddItem.Width				= 60/MainWin._qvgaDevider;
			btnAddItem.Height				= txtName.Height;
			// The button sits at the right edge of the number row. Its height is set again below,
			// once the number box height is final.
			btnAddItem.Location				= new System.Drawing.Point(this.Width - btnAddItem.Width,manilaHeader.Height + txtName.Height);

			// PHONE (description)
			labelNumber.Width				= labelName.Width;
			labelNumber.Location			= new System.Drawing.Point(0,manilaHeader.Height + labelName.Height);
			// The number box shares its row with the add button, so its width is what remains
			// after the label column and the button.
			txtPhoneNumber.Width			= this.Width-(labelNumber.Width+btnAddItem.Width);
			txtPhoneNumber.Location			= new System.Drawing.Point(labelNumber.Width,manilaHeader.Height + txtName.Height);
			labelNumber.Height				= txtPhoneNumber.Height;

			btnAddItem.Height				= txtPhoneNumber.Height;

			// The list starts under the header and the two input rows. btnAddItem has the number
			// row's height, so it stands in for that row.
			sliderList1.Location			= new System.Drawing.Point(0, manilaHeader.Height + btnAddItem.Height + txtName.Height);
			// Example: client height 294, header 30 and rows of 25 each put the list at y 80 with
			// a height of 294 - 80 = 214.
			sliderList1.Height				= this.ClientSize.Height-(manilaHeader.Height + btnAddItem.Height + txtName.Height);
			sliderList1.Width				= this.Width;
		}

		private void SMSTarget_Load(object sender, EventArgs e)
		{
			MainWin.fullScreen(this);

			// component init
			if(_title.Length > 0)
				manilaHeader.Text			= _title;
			else
				manilaHeader.Text			= MainWin._ini["common"]["SMS_RECIPIENT"];

			// Load runs again on rotation, so any earlier button is disposed before a new one is
			// made and hooked up.
			if(btnAddItem != null) btnAddItem.Dispose();
			btnAddItem						= new PictureButton();	
			btnAddItem.Parent				= this;	
			btnAddItem.BackgroundImage		= MainWin._btnAddUp;	
			btnAddItem.PressedImage			= MainWin._btnAddDown;	
			btnAddItem.MouseUp				+= new MouseEventHandler(btnAddItem_Click);	

			labelName.Text					= MainWin._ini["common"]["NAME"];
			labelNumber.Text				= MainWin._ini["common"]["NUMBER"];

			menuBack.Text					= MainWin._ini["menu"]["CANCEL"];
			menuMenu.Text					= MainWin._ini["menu"]["MENU"];
			menuAbout.Text					= MainWin._ini["menu"]["ABOUT"];
			menuSave.Text					= MainWin._ini["menu"]["SAVE"];
			menuPhonbook.Text				= MainWin._ini["menu"]["GET_FROM_PHONEBOOK"];

			// Edit mode gets localized texts for its extra entries. Pick mode removes Check,
			// Delete and Edit from the menu instead.
			if(this._doCheckList)
			{
				menuBack.Text				= MainWin._ini["menu"]["BACK"];
				menuCheck.Text				= MainWin._ini["menu"]["CHECK"];
				menuSelectAll.Text			= MainWin._ini["menu"]["ALL"];
				menuSelectNone.Text			= MainWin._ini["menu"]["NONE"];
				menuDelete.Text				= MainWin._ini["menu"]["DELETE"];
				menuEdit.Text				= MainWin._ini["menu"]["EDIT"];
			}
			else
			{
				menuMenu.MenuItems.Remove(menuCheck);
				menuMenu.MenuItems.Remove(menuDelete);
				menuMenu.MenuItems.Remove(menuEdit);

				menuCheck.MenuItems.Remove(menuSelectAll);
				menuCheck.MenuItems.Remove(menuSelectNone);
			}

			// PositionControls uses btnAddItem, so it has to follow the button's creation above.
			PositionControls();

			CreateListFromData();
		}

		private void SMSTarget_Resize(object sender, EventArgs e)
		{
			// A rotation reruns Load, which remakes the button, redoes the layout and rebuilds the
			// list.
			if(SystemSettings.ScreenOrientation != this._orientation)
			{
				_orientation = SystemSettings.ScreenOrientation;
				this.ResumeLayout();
				this.SMSTarget_Load(sender,e);
			}
		}

		/// <summary>
		/// Closing here leaves the target fields as they were, "" unless a tap already set them.
		/// </summary>
		private void menuClose_Click(object sender, System.EventArgs e)
		{
			sliderList1.Focus();	// set back focus to list
			ShopingData.checkAutoSave();

			this.Close();
		}

		private void btnAddItem_Click(object sender, System.EventArgs e)
		{
			btnAddItem.Focus();

			// Both boxes must be non-empty; otherwise a message is shown and nothing changes.
			if(txtName.Text.Length <= 0 || txtPhoneNumber.Text.Length <= 0)
			{
				MyMessageBox.MessageBoxShow(MainWin._ini["messages"]["MISSING_INPUT_HDR"], "\r\n" + MainWin._ini["messages"]["MISSING_INPUT"], MainWin._ini["messages"]["INPUT_BTN_OK"]);
				return;
			}

			// After Edit, the chosen entry is overwritten in place and edit mode ends; otherwise a
			// new recipient is appended.
			if(_selectedItemIndex != -1)
			{
				ShopingData.smsTargetList[_selectedItemIndex].name		= txtName.Text;
				ShopingData.smsTargetList[_selectedItemIndex].phone		= txtPhoneNumber.Text;
				ShopingData._changed									= true;
				clearItemEdit();
			}
			else
			{
				ShopingData.SMSUser user	= new ShopingData.SMSUser(txtName.Text, txtPhoneNumber.Text);
				ShopingData.smsTargetList.Add(user);
				ShopingData._changed		= true;
			}

			// The boxes are cleared and the list is rebuilt, so dataIndex values match the changed
			// list.
			txtName.Text					= "";
			txtPhoneNumber.Text				= "";

			CreateListFromData();
		}

		private void menuSave_Click(object sender, System.EventArgs e)
		{
			ShopingData.Save();
		}

		private void menuAbout_Click(object sender, System.EventArgs e)
		{
			ShopingData.About();
		}

		private void menuSelectAll_Click(object sender, System.EventArgs e)
		{
			if(ShopingData.smsTargetList.Count <= 0)
				return;

			sliderList1.BeginUpdate();
			// Items are matched by runtime type name, so any item of another type is left alone;
			// with no recipients the method returns early.
			for(int i=0;i<sliderList1.Items.Count;i++)
			{
				if(sliderList1.Items[i].GetType().Name.Equals("MyPanelCehckedItem"))
				{
					((MyPanelCehckedItem)sliderList1.Items[i]).Checked = true;
				}
			}
			sliderList1.EndUpdate();
		}

		private void menuSelectNone_Click(object sender, System.EventArgs e)
		{
			if(ShopingData.smsTargetList.Count <= 0)
				return;

			sliderList1.BeginUpdate();
			for(int i=0;i<sliderList1.Items.Count;i++)
			{
				if(sliderList1.Items[i].GetType().Name.Equals("MyPanelCehckedItem"))
				{
					((MyPanelCehckedItem)sliderList1.Items[i]).Checked = false;
				}
			}
			sliderList1.EndUpdate();
		}

		private void menuEdit_Click(object sender, System.EventArgs e)
		{
			// Takes the first checked item in list order, copies its entry into the boxes and
			// enters edit mode, so the next add overwrites that entry. If nothing is checked, a
			// message is shown and _selectedItemIndex keeps its value.
			bool found						= false;

			if(ShopingData.smsTargetList.Count <= 0)
				return;

			for(int i=0;i<sliderList1.Items.Count;i++)
			{
				if(sliderList1.Items[i].GetType().Name.Equals("MyPanelCehckedItem"))
				{
					if(((MyPanelCehckedItem)sliderList1.Items[i]).Checked == true)
					{
						found				= true;
						_selectedItemIndex	= ((MyPanelCehckedItem)sliderList1.Items[i]).dataIndex;
						break;
					}
				}
			}

			if(!found)
			{
				MyMessageBox.MessageBoxShow(MainWin._ini["messages"]["NO_ITM_CHCKED_HDR"], "\r\n" + MainWin._ini["messages"]["NO_ITM_CHCKED"], MainWin._ini["messages"]["INPUT_BTN_OK"]);
				return;
			}

			this.txtName.Text				= ShopingData.smsTargetList[_selectedItemIndex].name;
			this.txtPhoneNumber.Text		= ShopingData.smsTargetList[_selectedItemIndex].phone;
		
			this.PositionControls();
		}

		private void menuDelete_Click(object sender, System.EventArgs e)
		{
			bool somethingRemoved			= false;
			bool somethingFound				= false;

			if(ShopingData.smsTargetList.Count <= 0)
				return;

			// Any edit is ended first, so a pending index cannot point at an entry that shifts
			// after removal.
			if(_selectedItemIndex != -1)
			{
				clearItemEdit();
			}

			// Items are built with ascending dataIndex, so walking backwards removes higher
			// positions first and the lower indexes still to be removed stay valid; e.g. checked
			// entries 1 and 3 are removed as 3, then 1.
			for(int i=sliderList1.Items.Count-1;i>=0;i--)		// reverse order!
			{
				if(sliderList1.Items[i].GetType().Name.Equals("MyPanelCehckedItem"))
				{
					MyPanelCehckedItem itm = (MyPanelCehckedItem)sliderList1.Items[i];
					if(itm.Checked == true)
					{
						somethingFound	= true;
						ShopingData.smsTargetList.RemoveAt(itm.dataIndex);
						ShopingData._changed	= true;
						somethingRemoved		= true;
					}
				}
			}
			// The list is rebuilt only when something was removed, and the message shows only when
			// nothing was checked.
			if(somethingRemoved)
				CreateListFromData();
			else if(!somethingFound)
			{
				MyMessageBox.MessageBoxShow(MainWin._ini["messages"]["NO_ITM_CHCKED_HDR"], "\r\n" + MainWin._ini["messages"]["NO_ITM_CHCKED"], MainWin._ini["messages"]["INPUT_BTN_OK"]);
			}
		}

		private void menuPhonbook_Click(object sender, System.EventArgs e)
		{
			// Opens the contact chooser with a mobile number required. The chosen name and number
			// are appended only if both are non-empty, and the dialog is disposed whatever the
			// result.
			Microsoft.WindowsMobile.Forms.ChooseContactDialog dlg = new Microsoft.WindowsMobile.Forms.ChooseContactDialog();
			dlg.ChooseContactOnly			= false;
			dlg.AllowNewContactSelection	= false;
			dlg.RequiredProperties			= new Microsoft.WindowsMobile.PocketOutlook.ContactProperty[1]{Microsoft.WindowsMobile.PocketOutlook.ContactProperty.MobileTelephoneNumber};
			if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				string	SelectedContactName = dlg.SelectedContactName;
				string	SelectedContactMobileNumber	= dlg.SelectedPropertyValue;

				if(SelectedContactName.Length > 0 && SelectedContactMobileNumber.Length > 0)
				{
					ShopingData.SMSUser user	= new ShopingData.SMSUser(SelectedContactName, SelectedContactMobileNumber);
					ShopingData.smsTargetList.Add(user);
					ShopingData._changed		= true;
					CreateListFromData();
				}
			}
			dlg.Dispose();
		}

		private void sliderList1_Click(object sender, System.EventArgs e)
		{
			// Returns focus to the list after a click.
			sliderList1.Focus();	// set back focus to list
		}
	}
}
