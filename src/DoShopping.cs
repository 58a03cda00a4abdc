/*
 * Form that shows one saved shopping list as check items grouped under category headers. The user
 * can tick items, hide ticked ones, check or uncheck all, delete ticked items and send the list by
 * SMS. The constructor binds _itemsList to the list stored in ShopingData.savedLists and sorts it
 * in place. Load localises the menu texts, adds the header, lays out the form and builds the view.
 * Changes to check state or visibility go through ShopingData, and then CreateListFromData
 * rebuilds the whole slider list from _itemsList.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using ARBOControls.PPC.SliderList;

namespace ShoppingList
{
    public class DoShopping : Form
    {
        /// <summary>
        /// Position of the shown list in ShopingData.savedLists; it is passed back with each
        /// check-state change.
        /// </summary>
        public int _itemIdx;
        /// <summary>
        /// The same list object held in ShopingData, not a copy, so sorting and removals here
        /// change the stored data.
        /// </summary>
        public List<ShopingData.Item> _itemsList;
        public bool _hideChecked;

        private IContainer components;
        private MainMenu mainMenu1;
        private MenuItem menuBack;
        private MenuItem menuMenu;
        private MenuItem menuSave;
        private MenuItem menuAbout;
        private MenuItem menuHideChecked;
        private MenuItem menuSendSMS;
        private MenuItem menuCheck;
        private MenuItem menuSelectAll;
        private MenuItem menuSelectNone;
        private MenuItem menuDeleteItems;
        private SliderList sliderList1;
        /// <summary>
        /// Last orientation seen, so a resize only re-lays out the form when the orientation
        /// actually changes.
        /// </summary>
        private Microsoft.WindowsCE.Forms.ScreenOrientation _orientation;
        private MyManilaHeader manilaHeader1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            mainMenu1 = new MainMenu();
            menuBack = new MenuItem();
            menuMenu = new MenuItem();
            menuHideChecked = new MenuItem();
            menuSendSMS = new MenuItem();
            menuSave = new MenuItem();
            menuDeleteItems = new MenuItem();
            menuCheck = new MenuItem();
            menuSelectAll = new MenuItem();
            menuSelectNone = new MenuItem();
            menuAbout = new MenuItem();
            sliderList1 = new SliderList();
            SuspendLayout();
            // 
            // mainMenu1
            // 
            mainMenu1.MenuItems.Add(menuBack);
            mainMenu1.MenuItems.Add(menuMenu);
            // 
            // menuBack
            // 
            menuBack.Text = "Back";
            menuBack.Click += new EventHandler(menuBack_Click);
            // 
            // menuMenu
            // 
            menuMenu.MenuItems.Add(menuHideChecked);
            menuMenu.MenuItems.Add(menuSendSMS);
            menuMenu.MenuItems.Add(menuSave);
            menuMenu.MenuItems.Add(menuDeleteItems);
            menuMenu.MenuItems.Add(menuCheck);
            menuMenu.MenuItems.Add(menuAbout);
            menuMenu.Text = "Menu";
            // 
            // menuHideChecked
            // 
            menuHideChecked.Checked = true;
            menuHideChecked.Text = "Hide checked items";
            menuHideChecked.Click += new EventHandler(menuHideChecked_Click);
            // 
            // menuSendSMS
            // 
            menuSendSMS.Text = "Send as SMS";
            menuSendSMS.Click += new EventHandler(menuSendSMS_Click);
            // 
            // menuSave
            // 
            menuSave.Text = "Save Changes";
            menuSave.Click += new EventHandler(menuSave_Click);
            // 
            // menuDeleteItems
            // 
            menuDeleteItems.Text = "Delete items";
            menuDeleteItems.Click += new EventHandler(menuDeleteItems_Click);
            // 
            // menuCheck
            // 
            menuCheck.MenuItems.Add(menuSelectAll);
            menuCheck.MenuItems.Add(menuSelectNone);
            menuCheck.Text = "Check";
            // 
            // menuSelectAll
            // 
            menuSelectAll.Text = "All";
            menuSelectAll.Click += new EventHandler(menuSelectAll_Click);
            // 
            // menuSelectNone
            // 
            menuSelectNone.Text = "None";
            menuSelectNone.Click += new EventHandler(menuSelectNone_Click);
            // 
            // menuAbout
            // 
            menuAbout.Text = "About";
            menuAbout.Click += new EventHandler(menuAbout_Click);
            // 
            // sliderList1
            // 
            sliderList1.BackColor = Color.FromArgb(222, 223, 222);
            sliderList1.IndicatorColor = Color.Yellow;
            sliderList1.Location = new Point(27, 49);
            sliderList1.Name = "sliderList1";
            sliderList1.Size = new Size(186, 196);
            sliderList1.TabIndex = 10;
            sliderList1.TopIndex = 0;
            // 
            // DoShopping
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            AutoScroll = true;
            ClientSize = new Size(240, 294);
            ControlBox = false;
            Controls.Add(sliderList1);
            Location = new Point(0, 0);
            Menu = mainMenu1;
            MinimizeBox = false;
            Name = "DoShopping";
            WindowState = FormWindowState.Maximized;
            Load += new EventHandler(DoShopping_Load);
            ResumeLayout(false);

        }

        public DoShopping(int itemIdx)
        {
            this._itemIdx = itemIdx;
            this._itemsList = ShopingData.savedLists[itemIdx].itemsList;
            // The sort runs in place on the shared list before any view is built, so the dataIndex
            // values assigned later refer to this order.
            _itemsList.Sort();
            _hideChecked = ShopingData._hideChecked;
            _orientation = Microsoft.WindowsCE.Forms.SystemSettings.ScreenOrientation;
            this.Closing += new CancelEventHandler(DoShopping_Closing);
            this.Resize += new EventHandler(DoShopping_Resize);
            // The header is created here but is only added to Controls in DoShopping_Load, after
            // InitializeComponent has built the menu and slider list.
            manilaHeader1 = new MyManilaHeader();
            manilaHeader1.Font = MainWin._headerFont;
            this.InitializeComponent();
        }

        /// <summary>
        /// Clears and rebuilds the whole slider list, skipping checked items when _hideChecked is
        /// set. A new header starts whenever an item's category differs from the previous shown
        /// item's, so items of one category share a header only when they are adjacent: categories
        /// A, A, B, A give three headers.
        /// </summary>
        private void CreateListFromData()
        {
            sliderList1.Clear();
            sliderList1.BeginUpdate();

            MyItem item;
            String  lastItemCategory = "";
            // A null groupItem forces a header for the first shown item, even if its category
            // equals the empty starting value.
            GroupItem groupItem = null;

            for (int i = 0; i < _itemsList.Count; i++)
            {
                // An item is skipped only when hiding is on and the item is checked.
                if (!_hideChecked || !_itemsList[i].isChecked)
                {
                    if (groupItem == null ||
                        !_itemsList[i].category.Equals(lastItemCategory))
                    {
                        // Add new category/header
                        groupItem = new GroupItem(sliderList1, sliderList1.Items);
                        sliderList1.AddItem(groupItem);
                        groupItem.Text = _itemsList[i].category;
                        lastItemCategory = _itemsList[i].category;
                        groupItem.Font = Font;
                        groupItem.IconCollapsed = MainWin._groupCollapse;
                        groupItem.IconExpanded = MainWin._groupExpand;
                        groupItem.TextColor = Color.White;
                        groupItem.Background = MainWin._groupBG;
                    }

                    // Add new item
                    item = new MyItem(sliderList1);
                    item.Font = Font;
                    item.Height = 60 / MainWin._qvgaDevider;
                    item.Background = MainWin._itemBG;
                    item.IconChecked = MainWin._checkOn;
                    item.IconUnchecked = MainWin._checkOff;
                    item.CheckOnCompleteItem = true;
                    groupItem.AddSubItem(item);
                    // An empty count shows the name alone; otherwise the count comes first, as in
                    // "2 Milk".
                    if (_itemsList[i].count.Length > 0)
                    {
                        item.Text = _itemsList[i].count + " " + _itemsList[i].name;
                    }
                    else
                    {
                        item.Text = _itemsList[i].name;
                    }
                    item.Checked = _itemsList[i].isChecked;
                    item.OnItemChecked += new ItemChecked(item_OnItemChecked);
                    // dataIndex is the position in _itemsList, not in the slider list, because
                    // hidden items and headers make the two differ.
                    item.dataIndex = i;
                }
            }

            sliderList1.EndUpdate();
        }

        /// <summary>
        /// Records a tick through ShopingData using the item's dataIndex. When checked items are
        /// hidden, it rebuilds the list so the item drops out or comes back.
        /// </summary>
        private void item_OnItemChecked(IItem Item, bool Checked)
        {
            MyItem item;
            item = (MyItem)Item;
            item.Checked = Checked;
            ShopingData.setItemChecked(_itemIdx, item.dataIndex, Checked);
            if (_hideChecked)
            {
                CreateListFromData();
            }
        }

        /// <summary>
        /// Disposes the header created in the constructor and drops this form's reference; the list
        /// itself stays in ShopingData.
        /// </summary>
        public void DoShopping_Closing(Object sender, CancelEventArgs cArgs)
        {
            manilaHeader1.Dispose();
            _itemsList = null;
        }

        private void DoShopping_Resize(object sender, EventArgs e)
        {
            if (Microsoft.WindowsCE.Forms.SystemSettings.ScreenOrientation != _orientation)
            {
                _orientation = Microsoft.WindowsCE.Forms.SystemSettings.ScreenOrientation;
                this.PositionControls();
            }
        }

        /// <summary>
        /// Places the header at the top at full width and lets the slider list fill the client
        /// height below it.
        /// </summary>
        private void PositionControls()
        {
            manilaHeader1.Width = this.Width;
            manilaHeader1.Location = new Point(0, 0);
            sliderList1.Location = new Point(0, manilaHeader1.Height);
            sliderList1.Height = this.ClientSize.Height - manilaHeader1.Height;
            sliderList1.Width = this.Width;
        }

        private void DoShopping_Load(object sender, EventArgs e)
        {
            MainWin.fullScreen(this);
            manilaHeader1.Text = MainWin._ini["common"]["SHOPPING"];
            menuBack.Text      = MainWin._ini["menu"]["BACK"];
            menuMenu.Text      = MainWin._ini["menu"]["MENU"];
            menuAbout.Text     = MainWin._ini["menu"]["ABOUT"];
            menuSave.Text      = MainWin._ini["menu"]["SAVE"];
            menuSendSMS.Text   = MainWin._ini["menu"]["SEND_SMS"];
            menuHideChecked.Text = MainWin._ini["menu"]["HIDE_CHECKED"];
            menuCheck.Text     = MainWin._ini["menu"]["CHECK"];
            menuSelectAll.Text = MainWin._ini["menu"]["ALL"];
            menuSelectNone.Text= MainWin._ini["menu"]["NONE"];
            menuDeleteItems.Text = MainWin._ini["menu"]["DELETE"];
            menuHideChecked.Checked = _hideChecked;
            // Layout runs only after the header is attached, because PositionControls places the
            // list below the header's height.
            manilaHeader1.Parent = this;
            this.Controls.Add(manilaHeader1);
            PositionControls();
            CreateListFromData();
        }
        #region MenuEvents
        private void menuBack_Click(object sender, EventArgs e)
        {
            // Back to main menu
            ShopingData.checkAutoSave();
            this.Close();
        }

        private void menuAbout_Click(object sender, EventArgs e)
        {
            ShopingData.About();
        }

        private void menuSave_Click(object sender, EventArgs e)
        {
            ShopingData.Save();
        }

        private void menuHideChecked_Click(object sender, EventArgs e)
        {
            // Toggles the menu tick, copies it into ShopingData's setting, flags the data as
            // changed and rebuilds the view.
            menuHideChecked.Checked = !menuHideChecked.Checked;
            _hideChecked = menuHideChecked.Checked;
            ShopingData._hideChecked = _hideChecked;
            ShopingData._changed = true;
            CreateListFromData();
        }

        private void menuSendSMS_Click(object sender, EventArgs e)
        {
            SMSTarget sms = new SMSTarget(false);
            sms.Activate();
            sms.ShowDialog();
            String targetNumber = sms._targetNumber;
            sms.Dispose();
            // An empty number from the dialog means nothing is sent.
            if (targetNumber.Length == 0)
            {
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            // Send
            String msgText = ShoppingList.MainWin._ini["common"]["GROCERY_LIST"] + "\n";
            String curCateg = "";
            for (int i = 0; i < _itemsList.Count; i++)
            {
                if (ShopingData._sendOnlyCheckedSMS == false || _itemsList[i].isChecked)
                {
                    if (!_itemsList[i].category.Equals(curCateg))
                    {
                        msgText = msgText + "-= " + _itemsList[i].category + " -=\n";
                        curCateg = _itemsList[i].category;
                    }
                    if (_itemsList[i].count.Length > 0)
                    {
                        msgText = msgText + _itemsList[i].count + " ";
                    }
                    msgText = msgText + _itemsList[i].name + "\n";
                }
            }
            Microsoft.WindowsMobile.PocketOutlook.SmsMessage newMsg = new Microsoft.WindowsMobile.PocketOutlook.SmsMessage(targetNumber, msgText);
            // If sending fails, the code restores the cursor and shows a localised error box
            // instead of passing the exception on.
            try
            {
                newMsg.Send();
            }
            catch (Exception ex)
            {
                Cursor.Current = Cursors.Default;
                Console.WriteLine(ex.Message);
                MyMessageBox.MessageBoxShow(ShoppingList.MainWin._ini["messages"]["SMS_ERROR_HDR"], "\r\n" + ShoppingList.MainWin._ini["messages"]["SMS_ERROR"], ShoppingList.MainWin._ini["messages"]["INPUT_BTN_OK"]);
            }
            Cursor.Current = Cursors.Default;
        }

        #endregion
        private void kListControl1_Click(object sender, EventArgs e)
        {

        }

        private void menuSelectAll_Click(object sender, EventArgs e)
        {
            if (_itemsList.Count > 0)
            {
                // Marks every item through ShopingData, hidden ones included, then rebuilds the
                // view once after the loop.
                for (int j = 0; j < _itemsList.Count; j++)
                {
                    ShopingData.setItemChecked(_itemIdx, j, true);
                }
                CreateListFromData();
            }
        }

        private void menuSelectNone_Click(object sender, EventArgs e)
        {
            if (_itemsList.Count > 0)
            {
                for (int j = 0; j < _itemsList.Count; j++)
                {
                    ShopingData.setItemChecked(_itemIdx, j, false);
                }
                CreateListFromData();
            }
        }

        private void menuDeleteItems_Click(object sender, EventArgs e)
        {
            bool foundChecked = false;
            if (_itemsList.Count > 0)
            {
                // Walks backwards so that removing index j does not shift the items not yet
                // visited.
                for (int j = _itemsList.Count - 1; j >= 0; j--)
                {
                    if (_itemsList[j].isChecked)
                    {
                        ShopingData.RemoveItem(_itemsList, j);
                        foundChecked = true;
                    }
                }
                // If nothing was checked, the list is left as it is and a localised notice is
                // shown; an empty list shows nothing at all.
                if (foundChecked)
                {
                    CreateListFromData();
                }
                else
                {
                    MyMessageBox.MessageBoxShow(ShoppingList.MainWin._ini["messages"]["NO_ITM_CHCKED_HDR"], "\r\n" + ShoppingList.MainWin._ini["messages"]["NO_ITM_CHCKED"], ShoppingList.MainWin._ini["messages"]["INPUT_BTN_OK"]);
                }
            }
        }

        /// <summary>
        /// Private helper class. To store newly added items
        /// </summary>
        private class MyItem : CheckItem
        {
            public int dataIndex;

            public MyItem(SliderList sl): base(sl)
            {
                // -1 marks an item not yet tied to a list position; CreateListFromData sets the
                // real index.
                dataIndex = -1;
            }
        }
    }
}
