/*
 * Shows the saved shopping lists from ShopingData.savedLists as rows in a SliderList, with a
 * header, an entry box and an add button above them. It serves two uses. With onSelectReturn set,
 * focusing a row stores that list's index in selectedList and closes the form. With editing
 * enabled, rows get check icons and an edit thumbnail that opens the list, and the menu can check,
 * rename and delete lists. PositionControls uses the add button, which only the Load handler
 * creates, and changes made here are followed by a rebuild of the rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ARBOControls.PPC.SliderList;
using Microsoft.WindowsCE.Forms;
using Microsoft.WindowsMobile.PocketOutlook;
using Microsoft.WindowsMobile.Forms;

namespace ShoppingList
{
	public class SelectNamedList : Form
	{
		/// <summary>
		/// When true, the form acts as a picker: a focused row sets selectedList and closes the
		/// form.
		/// </summary>
		public bool onSelectReturn = false;
		/// <summary>
		/// Stays -1 when the form closes without a pick, such as through Back.
		/// </summary>
		public int selectedList = -1;
        private class MyPanelCehckedItem : HeadlineCheckItem
        {
            /// <summary>
            /// Index into ShopingData.savedLists, not the row position; with hide_item_idx 1 and
            /// four lists, rows 0 to 2 carry data indices 0, 2 and 3.
            /// </summary>
            public int dataIndex = -1;
            public MyPanelCehckedItem(SliderList sl)  : base(sl)
            {
            }

        }
        PictureButton btnAddItem;
        ScreenOrientation _orientation;
        /// <summary>
        /// -1 while the add button creates a new list; otherwise the data index of the list that
        /// the add button renames.
        /// </summary>
        private int _selectedItemIndex = -1;
        private bool _doCheckList = false;
        private MyManilaHeader manilaHeader = null;
        private MyManilaTextBox txtAddItem = null;
		/// <summary>
		/// Data index of one list left out of the rows, or -1 to show them all.
		/// </summary>
		public int hide_item_idx = -1;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MenuItem menuBack;
		private System.Windows.Forms.MenuItem menuSave;
		private System.Windows.Forms.MenuItem menuAbout;
		private System.Windows.Forms.MenuItem menuMenu;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuDeleteItems;
		private System.Windows.Forms.MenuItem menuEdit;
		private System.Windows.Forms.MenuItem menuCheck;
		private System.Windows.Forms.MenuItem menuSelectAll;
		private System.Windows.Forms.MenuItem menuSelectNone;
		private ARBOControls.PPC.SliderList.SliderList sliderList1;
		private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;

		
		public SelectNamedList(bool enableEdit)
		{
			hide_item_idx = -1;
			
			// Editing mode gives rows check icons and thumbnails and keeps the edit menu items,
			// which Load removes otherwise.
			if(enableEdit){this._doCheckList = true;}
			
			_orientation = SystemSettings.ScreenOrientation;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.SelectNamedList_Closing);
			this.Resize += new EventHandler(SelectNamedList_Resize);
			InitializeComponent();
			this.manilaHeader = new MyManilaHeader();
			this.manilaHeader.Parent = this;
			this.Controls.Add(this.manilaHeader);
			this.manilaHeader.Font = MainWin._headerFont;
			this.txtAddItem = new MyManilaTextBox();
			this.txtAddItem.Parent = this;
			this.Controls.Add(this.txtAddItem);
			// Hands the form's input panel to the entry box so the panel is enabled while the box
			// has focus.
			this.txtAddItem._inputPanel = this.inputPanel1;
			this.sliderList1.OnItemFocused += new ARBOControls.PPC.SliderList.ItemFocused(this.sliderList1_OnItemFocused);
		}
		
		private void clearItemEdit()
		{
			// Leaves rename mode, so the next add click creates a new list.
			this._selectedItemIndex = -1;
			this.PositionControls();
		}

		private void CreateListFromData()
		{
			// Sorting comes before the indices are assigned, so dataIndex always follows the
			// sorted order. Any change to savedLists needs a rebuild here. The hidden list is
			// found again after the sort, since a new list may sort before it.
			ShopingData.SavedList hidden = this.hide_item_idx >= 0 ? ShopingData.savedLists[this.hide_item_idx] : null;
			ShopingData.savedLists.Sort();
			if(hidden != null) this.hide_item_idx = ShopingData.savedLists.IndexOf(hidden);
			// Rows are rebuilt from scratch and each is created unchecked, so checks made before a
			// rebuild are lost.
			this.sliderList1.Clear();
			this.sliderList1.BeginUpdate();
			for(int i=0;i<ShopingData.savedLists.Count;i++)
			{
				if(i != this.hide_item_idx)
				{
					MyPanelCehckedItem pi = new MyPanelCehckedItem(this.sliderList1);
					this.sliderList1.AddItem(pi);
					pi.HeadlineText = ShopingData.savedLists[i].name;
					pi.HeadlineFont = this.Font;
					pi.HeadlineColor = SkinSupport._regularFontColor;
					
					// The second line joins the localized label from the ini common section, a
					// space and the list's item count.
					pi.Text = MainWin._ini["common"]["NUM_ITEMS_IN_LIST"] + " " + ShopingData.savedLists[i].itemsList.Count;
					pi.Font = MainWin._tinyFont;
					pi.TextColor = SkinSupport._tinyFontColor;
					if(this._doCheckList)
					{
						pi.IconChecked = MainWin._checkOn;
						pi.IconUnchecked = MainWin._checkOff;
						pi.Thumbnail = MainWin._editList;
						// Only editing mode opens a list from its thumbnail.
						pi.OnThumbnailClicked += new ThumbnailClicked(item_OnThumbnailClicked);
					}
					pi.Background = MainWin._itemBG;
					pi.Checked = false;
					pi.dataIndex = i;
				}
			}
			this.sliderList1.EndUpdate();
		}

        private void item_OnThumbnailClicked(IItem Item)
        {
            this.sliderList1.Focus();
            MyPanelCehckedItem pObj = (MyPanelCehckedItem)Item;
            int selectedListIdx = pObj.dataIndex;
            // The list opens modally and the rows are rebuilt afterwards, since its count or the
            // sort order may have changed; a list chosen for renaming is found again afterwards.
            ShopingData.SavedList edited = this._selectedItemIndex != -1 ? ShopingData.savedLists[this._selectedItemIndex] : null;
            // Opens the list by its data index; ShowDialog blocks until that form closes.
            ShopingList f = new ShopingList(selectedListIdx);
            f._title = ShopingData.savedLists[selectedListIdx].name;
            f.Activate();
            f.ShowDialog();
            f.Dispose();
            if (edited != null) this._selectedItemIndex = ShopingData.savedLists.IndexOf(edited);
            this.CreateListFromData();
        }

		private void sliderList1_OnItemFocused(IItem Item)
		{
			this.sliderList1.Focus();
            MyPanelCehckedItem pObj = (MyPanelCehckedItem)Item;
            int selectedListIdx = pObj.dataIndex;
			// Outside picker mode, focusing a row does nothing further.
			if(this.onSelectReturn)
			{
				this.sliderList1.Focus();
				this.selectedList = selectedListIdx;
				this.Close();
				return;
			}
		}

		/// <summary>
		/// Releases the header, entry box, add button and list as the form closes.
		/// </summary>
		public void SelectNamedList_Closing(object sender, CancelEventArgs cArgs) 
		{ 
			this.manilaHeader.Dispose();
			this.txtAddItem.Dispose();
			this.btnAddItem.Dispose();
			this.sliderList1.Clear();
			this.sliderList1.Dispose();
			this.manilaHeader = null;
			this.txtAddItem = null;
		}

		public void PositionControls()
		{
			// Stacks the header at the top, the entry box and add button on one row below it, and
			// the list in the rest; with a header 40 high, a row 30 high and a client height of
			// 294, the list starts at y 70 and is 224 high.
			this.manilaHeader.Width = Width;
			this.manilaHeader.Location = new Point(0,0);
			// The add button gets 60 divided by MainWin._qvgaDevider in width and the entry box's
			// height, and the entry box takes the rest of the width.
			this.btnAddItem.Width = 60/MainWin._qvgaDevider;
			this.btnAddItem.Height = this.txtAddItem.Height;
			this.btnAddItem.Location = new Point(Width-btnAddItem.Width,manilaHeader.Height);
			this.txtAddItem.Width = Width - btnAddItem.Width;
			this.txtAddItem.Location = new Point(0,manilaHeader.Height);
			this.sliderList1.Location = new System.Drawing.Point(0, manilaHeader.Height+btnAddItem.Height);
			this.sliderList1.Height = ClientSize.Height - (manilaHeader.Height+btnAddItem.Height);
			this.sliderList1.Width = Width;
		}

		private void SelectNamedList_Load(object sender, EventArgs e)
		{
			MainWin.fullScreen(this);
			// The add button is created here and not in the constructor, so PositionControls can
			// run only once Load has happened.
			this.btnAddItem = new PictureButton();
			this.btnAddItem.BackgroundImage = MainWin._btnAddUp;
			this.btnAddItem.PressedImage = MainWin._btnAddDown;
			// Hooked to MouseUp, so adding happens when the stylus lifts off the button.
			this.btnAddItem.MouseUp += new MouseEventHandler(btnAddItem_Click);
			this.btnAddItem.Parent = this;
			// Header and menu captions come from the language ini and replace the designer texts.
			this.manilaHeader.Text = MainWin._ini["common"]["SAVED_LISTS"];
			this.menuBack.Text = MainWin._ini["menu"]["BACK"];
			this.menuMenu.Text = MainWin._ini["menu"]["MENU"];
			this.menuAbout.Text = MainWin._ini["menu"]["ABOUT"];
			this.menuSave.Text = MainWin._ini["menu"]["SAVE"];
			if(this._doCheckList)
			{
				this.menuCheck.Text = MainWin._ini["menu"]["CHECK"];
				this.menuSelectAll.Text = MainWin._ini["menu"]["ALL"];
				this.menuSelectNone.Text = MainWin._ini["menu"]["NONE"];
				this.menuDeleteItems.Text = MainWin._ini["menu"]["DELETE"];
				this.menuEdit.Text = MainWin._ini["menu"]["EDIT"];
			}
			else
			{
				// Without editing, the check, delete and edit items are taken out of the menu, and
				// the check submenu loses its entries.
				this.menuMenu.MenuItems.Remove(this.menuCheck);
				this.menuMenu.MenuItems.Remove(this.menuDeleteItems);
				this.menuMenu.MenuItems.Remove(this.menuEdit);
				this.menuCheck.MenuItems.Remove(this.menuSelectAll);
				this.menuCheck.MenuItems.Remove(this.menuSelectNone);
			}
			// Layout runs first, then the rows are built.
			this.PositionControls();
			this.CreateListFromData();
		}

		private void SelectNamedList_Resize(object sender, EventArgs e)
		{
			// Only a change of orientation lays the form out again; other resizes are ignored.
			if(SystemSettings.ScreenOrientation != this._orientation)
			{
				this._orientation = SystemSettings.ScreenOrientation;
				this.PositionControls();
			}
		}

		private void item_OnClick(object Sender)
		{
			MyPanelCehckedItem pObj= (MyPanelCehckedItem)Sender;
			int selectedListIdx = pObj.dataIndex;
			if(this.onSelectReturn)
			{
				this.sliderList1.Focus();
				this.selectedList = selectedListIdx;
				this.Close();
				return;
			}

			ShopingList f = new ShopingList(selectedListIdx);
			f._title = ShopingData.savedLists[selectedListIdx].name;
			f.Activate();
			f.ShowDialog();
			f.Dispose();
			this.CreateListFromData();
		}

		private void menuEdit_Click(object sender, System.EventArgs e)
		{
			bool selected = false;

			// With at most one saved list, edit, delete and the check commands return at once.
			if(ShopingData.savedLists.Count<=1) {return;}
			// The first checked row in row order is chosen; further checked rows are ignored.
			for(int i=0; i<this.sliderList1.Items.Count; i++)
			{
				if(this.sliderList1.Items[i] is MyPanelCehckedItem)
				{
					if(((MyPanelCehckedItem)this.sliderList1.Items[i]).Checked)
					{
						selected = true;
						this._selectedItemIndex = ((MyPanelCehckedItem)this.sliderList1.Items[i]).dataIndex;
						break;
					}
				}
			}
			if(!selected) 
            {
                MyMessageBox.MessageBoxShow(MainWin._ini["messages"]["NO_ITM_CHCKED_HDR"], "\r\n" + MainWin._ini["messages"]["NO_ITM_CHCKED"], MainWin._ini["messages"]["INPUT_BTN_OK"]);
                return ;}
			
			// Puts the chosen list's name in the entry box; the next add click renames that list
			// instead of adding one.
			this.txtAddItem.Text = ShopingData.savedLists[this._selectedItemIndex].name;
			this.PositionControls();
		}

		private void kListControl1_Click_1(object sender, EventArgs e)
		{
		
		}

		private void menuBack_Click(object sender, System.EventArgs e)
		{
			this.sliderList1.Focus();
			ShopingData.checkAutoSave();
			this.Close();
		}

		private void btnAddItem_Click(object sender, EventArgs e)
		{
			// An empty entry shows a message and changes nothing.
			this.txtAddItem.Focus();
			if(this.txtAddItem.Text.Length<=0)
			{
                MyMessageBox.MessageBoxShow(MainWin._ini["messages"]["MISSING_INPUT_HDR"], "\r\n" + MainWin._ini["messages"]["MISSING_INPUT"], MainWin._ini["messages"]["INPUT_BTN_OK"]);
                return;
			}
			// In rename mode the chosen list gets the new name and is marked changed, then rename
			// mode ends; otherwise a new list is added.
			if(this._selectedItemIndex != -1)
			{
			    ShopingData.savedLists[this._selectedItemIndex].name = this.txtAddItem.Text;
			    ShopingData._changed = true;
			    this.clearItemEdit();
			}
			else
			{
				ShopingData.addList(this.txtAddItem.Text);
			}

			// The rebuild sorts again, so a renamed or added list takes its sorted place; the
			// entry box is cleared afterwards.
			this.CreateListFromData();
			this.txtAddItem.Text = "";
		}

		private void menuDeleteItems_Click(object sender, System.EventArgs e)
		{
			bool deleted = false;
			bool selected = false;
			
			if(ShopingData.savedLists.Count<=1) {return;}
			// Any rename in progress is dropped first, so a later add click creates a list rather
			// than renaming one.
			if(this._selectedItemIndex != -1)
			{
				this.clearItemEdit();
			}
			// Rows are walked from last to first, and data indices rise with row order, so each
			// removal is at a higher data index than any still to come.
			for(int i=this.sliderList1.Items.Count-1; i>=0; i--)
			{
				if(this.sliderList1.Items[i] is MyPanelCehckedItem)
				{
					MyPanelCehckedItem pObj = (MyPanelCehckedItem)this.sliderList1.Items[i];
					if(pObj.Checked)
					{
						selected = true;
						// A list that still has items is removed only if the left, Yes, button is
						// chosen; otherwise that list is skipped and the loop goes on.
						if(ShopingData.savedLists[pObj.dataIndex].itemsList.Count>0)
						{
                            if (MyMessageBox.MessageBoxShow(MainWin._ini["messages"]["DELETE_LIST_HDR"], "\r\n" + MainWin._ini["messages"]["DELETE_LIST"], MainWin._ini["messages"]["YES"], MainWin._ini["messages"]["SAVE_CHNGE_BTN_NO"]) != MyMessageBox.Result.LeftButton)
                            {
                                continue;
                            }
						}
						ShopingData.removeList(pObj.dataIndex);
						deleted = true;
					}
				}
			}
			// Rows are rebuilt only if something was deleted; the nothing-checked message appears
			// only when no row was checked, not when every removal was declined.
			if(deleted) 
			{
				this.CreateListFromData();
			}
			else
			{
				if(!selected) 
				{
                    MyMessageBox.MessageBoxShow(MainWin._ini["messages"]["NO_ITM_CHCKED_HDR"], "\r\n" + MainWin._ini["messages"]["NO_ITM_CHCKED"], MainWin._ini["messages"]["INPUT_BTN_OK"]);
				}
			}
		}

		private void menuSelectAll_Click(object sender, System.EventArgs e)
		{
			if(ShopingData.savedLists.Count<=1) {return;}
			// Checks every list row; the None command below clears them in the same way.
			this.sliderList1.BeginUpdate();
			for(int i=0; i<this.sliderList1.Items.Count; i++)
			{
				if(this.sliderList1.Items[i] is MyPanelCehckedItem)
				{
					((MyPanelCehckedItem)this.sliderList1.Items[i]).Checked = true;
				}
			}
			this.sliderList1.EndUpdate();
		}

		private void menuSelectNone_Click(object sender, System.EventArgs e)
		{
			if(ShopingData.savedLists.Count<=1) {return;}
			this.sliderList1.BeginUpdate();
			for(int i=0; i<this.sliderList1.Items.Count; i++)
			{
				if(this.sliderList1.Items[i] is MyPanelCehckedItem)
				{
					((MyPanelCehckedItem)this.sliderList1.Items[i]).Checked = false;
				}
			}
			this.sliderList1.EndUpdate();
		}
				
		private void menuAbout_Click(object sender, System.EventArgs e)
		{
			ShopingData.About();
		}

		private void menuSave_Click(object sender, System.EventArgs e)
		{
			ShopingData.Save();
		}

		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					// Disposing the container also releases the input panel, which was created
					// with it.
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Designer-style setup; the list's position and size and the menu texts are replaced later
		/// by PositionControls and Load.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.menuBack = new System.Windows.Forms.MenuItem();
			this.menuSave = new System.Windows.Forms.MenuItem();
			this.menuAbout = new System.Windows.Forms.MenuItem();
			this.menuMenu = new System.Windows.Forms.MenuItem();
			this.menuDeleteItems = new System.Windows.Forms.MenuItem();
			this.menuCheck = new System.Windows.Forms.MenuItem();
			this.menuSelectAll = new System.Windows.Forms.MenuItem();
			this.menuSelectNone = new System.Windows.Forms.MenuItem();
			this.menuEdit = new System.Windows.Forms.MenuItem();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.sliderList1 = new ARBOControls.PPC.SliderList.SliderList();
			this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
			this.SuspendLayout();
			// 
			// menuBack
			// 
			this.menuBack.Text = "Back";
			this.menuBack.Click += new System.EventHandler(this.menuBack_Click);
			// 
			// menuSave
			// 
			this.menuSave.Text = "Save changes";
			this.menuSave.Click += new System.EventHandler(this.menuSave_Click);
			// 
			// menuAbout
			// 
			this.menuAbout.Text = "About";
			this.menuAbout.Click += new System.EventHandler(this.menuAbout_Click);
			// 
			// menuMenu
			// 
			this.menuMenu.MenuItems.Add(this.menuDeleteItems);
			this.menuMenu.MenuItems.Add(this.menuCheck);
			this.menuMenu.MenuItems.Add(this.menuSave);
			this.menuMenu.MenuItems.Add(this.menuEdit);
			this.menuMenu.MenuItems.Add(this.menuAbout);
			this.menuMenu.Text = "Menu";
			// 
			// menuDeleteItems
			// 
			this.menuDeleteItems.Text = "Delete items";
			this.menuDeleteItems.Click += new System.EventHandler(this.menuDeleteItems_Click);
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
			// menuEdit
			// 
			this.menuEdit.Text = "Edit";
			this.menuEdit.Click += new System.EventHandler(this.menuEdit_Click);
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuBack);
			this.mainMenu1.MenuItems.Add(this.menuMenu);
			// 
			// sliderList1
			// 
			this.sliderList1.BackColor = System.Drawing.Color.FromArgb(222, 223, 222);
			this.sliderList1.IndicatorColor = System.Drawing.Color.Yellow;
			this.sliderList1.Location = new System.Drawing.Point(27, 49);
			this.sliderList1.Name = "sliderList1";
			this.sliderList1.Size = new System.Drawing.Size(186, 196);
			this.sliderList1.TabIndex = 11;
			this.sliderList1.TopIndex = 0;
			// 
			// SelectNamedList
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(240, 294);
			this.ControlBox = false;
			this.Controls.Add(this.sliderList1);
			this.Location = new System.Drawing.Point(0, 0);
			this.Menu = this.mainMenu1;
			this.Name = "SelectNamedList";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.SelectNamedList_Load);
			this.ResumeLayout(false);

		}

	}
}
