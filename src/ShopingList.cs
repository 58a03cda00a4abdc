/*
 * Shows one saved shopping list for adding, editing, deleting, checking and copying items. The
 * constructor takes the list object at the given index of ShopingData.savedLists, sorts it and
 * builds the header, text boxes and category button. Load adds the picture buttons, lays
 * everything out and fills the slider list, where each row keeps the position of its item in
 * _itemsList. Menu handlers walk the group headers and their rows to find checked items and reach
 * the data through that position. Add either inserts a new item or writes back an edit; it then
 * re-sorts, removes duplicates, rebuilds the rows and clears the edit fields.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ARBOControls.PPC.SliderList;
using Microsoft.WindowsCE.Forms;
using Microsoft.WindowsMobile.PocketOutlook;

namespace ShoppingList
{
    public partial class ShopingList : Form
    {
        public string _path = null;
        public string _title = "";
        /// <summary>
        /// Index of this list in ShopingData.savedLists; it is handed to the list picker as the
        /// entry to hide and read back afterwards.
        /// </summary>
        public int _itemIdx;
        /// <summary>
        /// Holds the same List object as the saved list's itemsList, so every change made here
        /// changes the saved data directly.
        /// </summary>
        private List<ShopingData.Item> _itemsList;
        /// <summary>
        /// True while several checked items are edited together; Add then writes count and category
        /// to every checked row instead of adding an item.
        /// </summary>
        public bool _multiEdit;

        /// <summary>
        /// Last orientation seen, so Resize re-lays out only when the screen turns.
        /// </summary>
        private ScreenOrientation _orientation;
        private MyManilaHeader manilaHeader1;



        /// <summary>
        /// Created in the constructor, unlike the three picture buttons, which only exist once Load
        /// has run; PositionControls and Closing touch all of them.
        /// </summary>
        private MyManilaButton btnCategory;
        private MyManilaTextBox txtAddItem, txtCount;
        private PictureButton btnMinus, btnPlus, btnAddItem;
        /// <summary>
        /// Returns the editor to new-item mode: no selected index, no multi-edit, name box enabled
        /// and empty. A "&lt;?&gt;" category left by a multi-edit is replaced with the first entry
        /// of ShopingData.categoryList, because Add would otherwise store "&lt;?&gt;" as a
        /// category.
        /// </summary>
        private void clearItemEdit()
        {
            _selectedItemIndex = -1;
            _multiEdit = false;
            txtAddItem.Enabled = true;
            txtAddItem.textBox.Text = "";
            txtCount.textBox.Text = "";
            if (btnCategory.Text.Equals("<?>"))
            {
                btnCategory.Text = ShopingData.categoryList[0].name;
                btnCategory.Invalidate();
            }
            // Enabling the name box and changing texts can change the layout, so positions are
            // recomputed.
            PositionControls();
        }
        /// <summary>
        /// -1 means Add creates a new item; any other value is a position in _itemsList whose item
        /// Add overwrites. Only menuEdit sets it, and clearItemEdit resets it.
        /// </summary>
        private int _selectedItemIndex = -1;
        public  ShopingList(int itemIdx)
        {
            _title = "";

            _itemIdx = itemIdx;
            // Both the data and the title come from the same saved list entry.
            _itemsList = ShopingData.savedLists[itemIdx].itemsList;
                _title = ShopingData.savedLists[itemIdx].name;

            // Sorted before any rows exist, so the positions stored as dataIndex always match the
            // sorted order.
            _itemsList.Sort();

            // The designer controls must exist before the code below reads inputPanel1 and adds
            // the custom controls next to sliderList1.
            InitializeComponent();
            _multiEdit = false;
            _orientation = SystemSettings.ScreenOrientation;
            this.Closing += new CancelEventHandler(this.ShopingList_Closing);
            this.Resize += new EventHandler(this.ShopingList_Resize);
            manilaHeader1 = new MyManilaHeader();
            manilaHeader1.Parent = this;
            manilaHeader1.Location = new Point(0, 0);
            manilaHeader1.Font = MainWin._headerFont;
            this.Controls.Add(manilaHeader1);
            txtCount = new MyManilaTextBox();
            this.Controls.Add(txtCount);
            txtCount.Parent = this;
            // Both text boxes share the form's input panel.
            txtCount._inputPanel = inputPanel1;
            txtAddItem = new MyManilaTextBox();
            this.Controls.Add(txtAddItem);
            txtAddItem.Parent = this;
            txtAddItem._inputPanel = inputPanel1;
            btnCategory = new MyManilaButton();
            this.Controls.Add(btnCategory);
            btnCategory.Parent = this;
            btnCategory.Click += new EventHandler(this.btnCategory_Click);


}
/// <summary>
/// Rebuilds all rows from _itemsList. A group header starts whenever an item's category differs
/// from the previous item's; for categories A, A, B this gives header A with rows 0 and 1, then
/// header B with row 2. Items of one category that are not adjacent therefore get separate headers.
/// Every check mark is lost on rebuild.
/// </summary>
private void CreateListFromData()
        {
            MyPanelItem item;
            string category = "";
            GroupItem cat = null;

            // Clear runs before BeginUpdate so the old rows are gone before the batch of new ones
            // is added.
            sliderList1.Clear();
            sliderList1.BeginUpdate();
            for (int i = 0; i < _itemsList.Count; i++)
            {
                // The null test forces a header for the first item even when its category equals
                // the empty starting value.
                if (cat == null || !_itemsList[i].category.Equals(category) )
                {
                    cat = new GroupItem(sliderList1, sliderList1.Items);
                    sliderList1.AddItem(cat);
                    cat.Text = _itemsList[i].category;
                    category = _itemsList[i].category;
                    cat.Font = this.Font;
                    cat.IconCollapsed = MainWin._groupCollapse;
                    cat.IconExpanded = MainWin._groupExpand;
                    cat.TextColor = Color.White;
                    cat.Background = MainWin._groupBG;
                }
                item = new MyPanelItem(sliderList1);
                item.Font = this.Font;
                // The link from the row back to its item; every handler reaches the data through
                // it.
                item.dataIndex = i;
                item.Background = MainWin._itemBG;
                item.IconChecked = MainWin._checkOn;
                item.IconUnchecked = MainWin._checkOff;
                item.CheckOnCompleteItem = true;
                item.Height =  60 / MainWin._qvgaDevider;
                cat.AddSubItem(item);
                // A count of "2" with name Milk shows "2 Milk"; an empty count shows the name
                // alone.
                if (_itemsList[i].count.Length > 0)
                {
                    item.Text = _itemsList[i].count + " " + _itemsList[i].name;
                }
                else
                {
                    item.Text = _itemsList[i].name;
                }
                item.Checked = false;
            }
            sliderList1.EndUpdate();
        }
        /// <summary>
        /// Runs on each Closing event and never cancels it. It disposes the controls built in code
        /// and the slider list, then drops the list and text references. The form is unusable
        /// afterwards.
        /// </summary>
        public void ShopingList_Closing(object sender, System.ComponentModel.CancelEventArgs cArgs)
        {
            btnMinus.Dispose();
            btnPlus.Dispose();
            btnAddItem.Dispose();
            btnCategory.Dispose();
            txtAddItem.Dispose();
            txtCount.Dispose();
            manilaHeader1.Dispose();
            sliderList1.Clear();
            sliderList1.Dispose();
            btnMinus = null;
            btnPlus = null;
            btnAddItem = null;
            _path = null;
            _title = null;
            _itemsList = null;
        }
        /// <summary>
        /// Lays out two rows under the header. The first row is minus, count, plus and then the
        /// name box filling the rest. The second row is the category button with the add button at
        /// its right. The slider list takes the rest of the client area. With MainWin._qvgaDevider
        /// at 1 and a 240-wide form, minus spans 0–45, count 45–125, plus 125–170 and the name box
        /// 170–240.
        /// </summary>
        private void PositionControls()
        {
            manilaHeader1.Width = this.Width;
            manilaHeader1.Text = _title;
            btnMinus.Width  = 45 / MainWin._qvgaDevider;
            // The buttons take the text box height so the row lines up.
            btnMinus.Height = txtCount.Height;

            btnMinus.Location = new Point(0, manilaHeader1.Height);
            txtCount.Width = 80 / MainWin._qvgaDevider;
            txtCount.Location = new Point(btnMinus.Width, manilaHeader1.Height);
            btnPlus.Width = 45 / MainWin._qvgaDevider;
            btnPlus.Height = txtCount.Height;
            btnPlus.Location = new Point(txtCount.Right, manilaHeader1.Height);
            txtAddItem.Width = this.Width - btnPlus.Right;
            txtAddItem.Location = new Point(btnPlus.Right , manilaHeader1.Height);
            btnAddItem.Width  = 60 / MainWin._qvgaDevider;
            btnAddItem.Height = txtAddItem.Height;
            // The add button sits on the second row, below the name box, at the right edge.
            btnAddItem.Location = new Point(this.Width - btnAddItem.Width, txtAddItem.Height + manilaHeader1.Height);
            btnCategory.Width = this.Width - btnAddItem.Width ;
            btnCategory.Location = new Point(0, txtAddItem.Height + manilaHeader1.Height);
            // The category button is raised so it is drawn above neighbours it may overlap.
            btnCategory.BringToFront();
            sliderList1.Location = new Point(0, btnCategory.Bottom);
            // The list fills from the category button's bottom down to the client area's bottom.
            sliderList1.Height = this.ClientSize.Height-  btnCategory.Bottom ;
            sliderList1.Width = this.Width ;

        }
        /// <summary>
        /// Menu captions come from the "menu" section of MainWin._ini. The picture buttons are
        /// created here and must exist before PositionControls runs. The rows are built last, after
        /// the layout is done.
        /// </summary>
        private void ShopingList_Load(object sender, EventArgs e)
        {
            MainWin.fullScreen(this);
            this.menuBack.Text      = MainWin._ini["menu"]["BACK"];
            this.menuMenu.Text      = MainWin._ini["menu"]["MENU"];
            this.menuAbout.Text     = MainWin._ini["menu"]["ABOUT"];
            this.menuSave.Text      = MainWin._ini["menu"]["SAVE"];
            this.menuEdit.Text      = MainWin._ini["menu"]["EDIT"];
            this.menuCheck.Text     = MainWin._ini["menu"]["CHECK"];
            this.menuSelectAll.Text = MainWin._ini["menu"]["ALL"];
            this.menuSelectNone.Text= MainWin._ini["menu"]["NONE"];
            this.menuDeleteItems.Text = MainWin._ini["menu"]["DELETE"];
            this.menuCopyToList.Text = MainWin._ini["menu"]["COPY_TO_LIST"];
            this.menuCopy.Text = MainWin._ini["menu"]["COPY"];
            btnMinus                = new PictureButton();
            btnMinus.Parent         = this;
            // The picture buttons react to MouseUp, not Click.
            btnMinus.MouseUp        += new MouseEventHandler(this.btnMinus_Click);
            btnMinus.BackgroundImage = MainWin._btnMinusUp;
            btnMinus.PressedImage = MainWin._btnMinusDown;
            btnPlus                 = new PictureButton();
            btnPlus.Parent          = this;
            btnPlus.BackgroundImage = MainWin._btnPlusUp;
            btnPlus.PressedImage = MainWin._btnPlusDown;
            btnPlus.MouseUp         += new MouseEventHandler(this.btnPlus_Click);
            btnAddItem              = new PictureButton();
            btnAddItem.BackColor    = Color.Transparent;
            btnAddItem.Parent       = this;
            btnAddItem.BackgroundImage = MainWin._btnAddUp;
            btnAddItem.PressedImage = MainWin._btnAddDown;
            btnAddItem.MouseUp      += new MouseEventHandler(this.btnAddItem_Click);
            PositionControls();
            // The category text is set only when at least one category exists.
            if ( ShopingData.categoryList.Count > 0)
                btnCategory.Text = ShopingData.categoryList[0].name;
            txtCount.textBox.Text = "";
            CreateListFromData();
        }

        private void item_OnClick(Object Sender)
        {
        }



     

        /// <summary>
        /// Decrements the count text: "3" becomes "2", while "1" or anything lower becomes empty,
        /// meaning no count. Text that is not a number makes Convert throw; the error is logged and
        /// the text is kept, so an empty box stays empty. In multi-edit, minus on an empty count
        /// gives "&lt;?&gt;", which makes Add leave every count alone.
        /// </summary>
        private void btnMinus_Click(object sender, EventArgs e)
        {
            btnMinus.Focus();
            if (_multiEdit )
            {
                if (txtCount.textBox.Text.Equals(""))
                {
                    txtCount.textBox.Text = "<?>";
                    return;
                }
                // "<?>" is not a number, so stopping here avoids the conversion error.
                if (txtCount.textBox.Text.Equals("<?>"))
                    return;
            }
            try
            {
                int num = Convert.ToInt32(txtCount.textBox.Text);
                if (num > 1)
                {
                    num--;
                    txtCount.textBox.Text = "" + num;
                }
                else
                {
                    txtCount.textBox.Text = "";
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Convert error " + ex.Message);
            }
        }
        /// <summary>
        /// Increments the count text: "2" becomes "3". An empty box fails conversion and the catch
        /// sets it to "1"; other text that is not a number is left as it is. In multi-edit, plus on
        /// "&lt;?&gt;" gives an empty box, so Add will clear the count of every checked item.
        /// </summary>
        private void btnPlus_Click(object sender, EventArgs e)
        {
            btnPlus.Focus();
            if (_multiEdit)
            {

                if (txtCount.textBox.Text.Equals("<?>"))
                {
                    txtCount.textBox.Text = "";
                    return;
                }
            }
            try
            {

                int num = Convert.ToInt32(txtCount.textBox.Text);
                num++;
                txtCount.textBox.Text = "" + num;
            }
            catch(Exception ex)
            {
                if (txtCount.textBox.Text.Length == 0)
                    txtCount.textBox.Text = "1";
                Console.WriteLine("Convert error " + ex.Message);
            }
        }

        /// <summary>
        /// Other resizes are ignored; only a change of screen orientation triggers a new layout.
        /// </summary>
        private void ShopingList_Resize(object sender, EventArgs e)
        {
            if (SystemSettings.ScreenOrientation != _orientation)
            {
                _orientation = SystemSettings.ScreenOrientation;
                PositionControls();
            }
        }
       

        private void menuMenu_Click(object sender, EventArgs e)
        {

        }

        private void kListControl1_Click(object sender, EventArgs e)
        {

        }
        private void txtAddItem_MouseDown(object sender, EventArgs e)
        {

        }

        private void txtAddItem_Click(object sender, EventArgs e)
        {

        }

        private void manilaHeader1_GotFocus(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The auto-save check runs before Close, because the Closing handler drops _itemsList and
        /// disposes the controls.
        /// </summary>
        private void menuBack_Click(object sender, EventArgs e)
        {
            sliderList1.Focus();
            ShopingData.checkAutoSave();
            Close();
        }

        /// <summary>
        /// In multi-edit, each checked row's item gets the count and category unless that field
        /// shows "&lt;?&gt;". Otherwise a name is required. With _selectedItemIndex set, that item
        /// is overwritten and the data is marked changed; without it, ShopingData.addItem appends a
        /// new item. In every case the list is then re-sorted, deduplicated, redrawn and the editor
        /// reset.
        /// </summary>
        private void btnAddItem_Click(object sender, EventArgs e)
        {
            btnAddItem.Focus();
            if (_multiEdit)
            {
                for (int i = 0; i < sliderList1.Items.Count; i++)
                {
                    // Top-level rows are tested by type name; only group headers are scanned, and
                    // each of their sub-items is cast to MyPanelItem.
                    if (sliderList1.Items[i].GetType().Name.Equals("GroupItem"))
                    {
                        GroupItem gItem = (GroupItem)sliderList1.Items[i];
                        for (int j = 0; j < gItem.SubItems.Count; j++)
                        {
                            MyPanelItem item = (MyPanelItem)gItem.SubItems[j];
                            if (item.Checked)
                            {
                                int idx = item.dataIndex;
                                if (!txtCount.textBox.Text.Equals("<?>"))
                                    _itemsList[idx].count = txtCount.textBox.Text;
                                if (!btnCategory.Text.Equals("<?>"))
                                    _itemsList[idx].category = btnCategory.Text;

                            }
                        }
                    }
                }
            }
            else
            {
                if (txtAddItem.textBox.Text.Length <=0)
                {
                    MyMessageBox.MessageBoxShow(MainWin._ini["messages"]["MISSING_INPUT_HDR"], "\r\n" + MainWin._ini["messages"]["MISSING_INPUT"], MainWin._ini["messages"]["INPUT_BTN_OK"]);
                    return;
                }
                if (_selectedItemIndex != -1)
                {
                    _itemsList[_selectedItemIndex].name = txtAddItem.textBox.Text;
                    _itemsList[_selectedItemIndex].count = txtCount.textBox.Text;
                    _itemsList[_selectedItemIndex].category = btnCategory.Text;
                    ShopingData._changed = true;
                 }
                else
                {
                    ShopingData.addItem(_itemsList, txtAddItem.textBox.Text, btnCategory.Text, txtCount.textBox.Text);
                }
            }
            // An edit can change an item's sort position, so sorting comes before the rebuild; the
            // rebuild gives every row a new dataIndex.
            _itemsList.Sort();
            ShopingData.removeDuplicateItems(_itemsList);
            CreateListFromData();
            // Resets _selectedItemIndex, whose position may no longer be valid after the sort and
            // deduplication.
            clearItemEdit();
        }

     

        /// <summary>
        /// Unchecks every row in every group, inside one BeginUpdate/EndUpdate batch; an empty data
        /// list returns at once.
        /// </summary>
        private void menuSelectNone_Click(object sender, EventArgs e)
        {
            if (_itemsList.Count <= 0)
                return;
            sliderList1.BeginUpdate();
            for (int i = 0; i < sliderList1.Items.Count; i++)
            {
                if (sliderList1.Items[i].GetType().Name.Equals("GroupItem"))
                {
                    GroupItem gItem = (GroupItem)sliderList1.Items[i];
                    for (int j = 0; j < gItem.SubItems.Count; j++)
                    {
                        MyPanelItem item = (MyPanelItem)gItem.SubItems[j];
                        item.Checked = false;
                    }
                }
            }
            sliderList1.EndUpdate();
        }

        /// <summary>
        /// Checks every row in every group, the same way Select None clears them.
        /// </summary>
        private void menuSelectAll_Click(object sender, EventArgs e)
        {
            if (_itemsList.Count <= 0)
                return;
            sliderList1.BeginUpdate();
            for (int i = 0; i < sliderList1.Items.Count; i++)
            {
                if (sliderList1.Items[i].GetType().Name.Equals("GroupItem"))
                {
                    GroupItem gItem = (GroupItem)sliderList1.Items[i];
                    for (int j = 0; j < gItem.SubItems.Count; j++)
                    {
                        MyPanelItem item = (MyPanelItem)gItem.SubItems[j];
                        item.Checked = true;
                    }
                }
            }
            sliderList1.EndUpdate();
        }

        /// <summary>
        /// Removes every checked item and rebuilds the rows, or shows a message when nothing is
        /// checked. A pending edit is dropped first so its index cannot point at a removed or
        /// shifted item.
        /// </summary>
        private void menuDeleteItems_Click(object sender, EventArgs e)
        {
            bool changes = false;
            if (_itemsList.Count <= 0)
                return;
            if (_selectedItemIndex != -1)
            {
                clearItemEdit();
            }
            // Groups and rows are walked backwards. Rows appear in increasing dataIndex order, so
            // this removes the highest positions first; with rows 1 and 3 checked, 3 goes before
            // 1, and 3 still names the same item.
            for (int i = sliderList1.Items.Count - 1; i >= 0; i--)
            {
                if ( sliderList1.Items[i].GetType().Name.Equals("GroupItem"))
                {
                    GroupItem gItem = (GroupItem)sliderList1.Items[i];
                    for (int j = gItem.SubItems.Count - 1; j >= 0; j--)
                    {
                        MyPanelItem item = (MyPanelItem)gItem.SubItems[j];
                        if (item.Checked)
                        {
                            ShopingData.RemoveItem(_itemsList, item.dataIndex);
                            changes = true;
                        }
                    }
                }
            }
            if (changes)
                CreateListFromData();
            else
                MyMessageBox.MessageBoxShow(MainWin._ini["messages"]["NO_ITM_CHCKED_HDR"], "\r\n" + MainWin._ini["messages"]["NO_ITM_CHCKED"], MainWin._ini["messages"]["INPUT_BTN_OK"]);
        }

        private void menuSave_Click(object sender, EventArgs e)
        {
            ShopingData.Save();
        }

        /// <summary>
        /// Opens the category picker with the current category preselected. An empty result, for
        /// example when the dialog is left without a choice, keeps the old text.
        /// </summary>
        private void btnCategory_Click(object sender, EventArgs e)
        {
            btnCategory.Focus();
            Categories dlg = new Categories(false);
            dlg.Activate();
            dlg.selectedCategory = btnCategory.Text;
            dlg.ShowDialog();
            if (dlg.selectedCategory.Length > 0)
            {
                btnCategory.Text = dlg.selectedCategory;
            }
            dlg.Dispose();
        }

        private void ShopingList_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void menuAbout_Click(object sender, EventArgs e)
        {
            ShopingData.About();
        }

        /// <summary>
        /// Copies the checked items into another saved list chosen in a picker that hides this
        /// list. Nothing is copied when no row is checked or when the picker returns a negative
        /// index. The target list is then sorted and deduplicated; this list and its rows stay
        /// unchanged.
        /// </summary>
        private void menuCopyToList_Click(object sender, EventArgs e)
        {
            bool checkMarkFound = false;
            if (_itemsList.Count <= 0)
                return;
            if (_selectedItemIndex != -1)
            {
                clearItemEdit();
            }
            for (int i = 0; i < sliderList1.Items.Count; i++)
            {
                if (sliderList1.Items[i].GetType().Name.Equals("GroupItem"))
                {
                    GroupItem gItem = (GroupItem)sliderList1.Items[i];
                    for (int j = 0; j < gItem.SubItems.Count; j++)
                    {
                        MyPanelItem item = (MyPanelItem)gItem.SubItems[j];
                        if (item.Checked)
                        {
                            checkMarkFound = true;
                            break;
                        }
                    }
                }
            }
            if (!checkMarkFound )
            {
                MyMessageBox.MessageBoxShow(MainWin._ini["messages"]["NO_ITM_CHCKED_HDR"], "\r\n" + MainWin._ini["messages"]["NO_ITM_CHCKED"], MainWin._ini["messages"]["INPUT_BTN_OK"]);
                return;
             
            }
            SelectNamedList dlg = new SelectNamedList(false);
            dlg.onSelectReturn = true;
            dlg.hide_item_idx = _itemIdx;
            dlg.Activate();
            dlg.ShowDialog();
            // A list added in the picker may sort before this one; the picker keeps its index.
            _itemIdx = dlg.hide_item_idx;
            if ( dlg.selectedList >= 0 )
            {
                for (int i = 0; i < sliderList1.Items.Count; i++)
                {
                    if (sliderList1.Items[i].GetType().Name.Equals("GroupItem"))
                    {
                        GroupItem gItem = (GroupItem)sliderList1.Items[i];
                        for (int j = 0; j < gItem.SubItems.Count; j++)
                        {
                            MyPanelItem item = (MyPanelItem)gItem.SubItems[j];
                            if (item.Checked)
                            {
                                // The item is passed to addItem as separate name, category and
                                // count values.
                                ShopingData.Item copyData = _itemsList[item.dataIndex];
                                ShopingData.addItem(ShopingData.savedLists[dlg.selectedList].itemsList, copyData.name, 
                                    copyData.category, copyData.count);
                            }
                        }
                    }
                }
                ShopingData.savedLists[dlg.selectedList].itemsList.Sort();
                ShopingData.removeDuplicateItems(ShopingData.savedLists[dlg.selectedList].itemsList);
            }
            dlg.Dispose();
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {

        }

        private void txtCount_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Loads the checked items into the editor. One checked item gives a normal edit of that
        /// item. Several give a multi-edit, where a field shows its shared value or "&lt;?&gt;"
        /// when the values differ. For counts "2" and "2" with categories Dairy and Bakery, the
        /// count shows "2" and the category "&lt;?&gt;". When nothing is checked, a message is
        /// shown and no editor field changes.
        /// </summary>
        private void menuEdit_Click(object sender, EventArgs e)
        {
            bool changes = false;
            bool multi = false;
            bool catOk = true;
            bool countOk = true;
            String countVal = "";
            String catVal = "";
            if (_itemsList.Count <= 0)
                return;
            for (int i = 0; i < sliderList1.Items.Count; i++)
            {
                if (sliderList1.Items[i].GetType().Name.Equals("GroupItem"))
                {
                    GroupItem gItem = (GroupItem)sliderList1.Items[i];
                    for (int j = 0; j < gItem.SubItems.Count; j++)
                    {
                        MyPanelItem item = (MyPanelItem)gItem.SubItems[j];
                        if (item.Checked)
                        {
                            // The flag turns true at the second checked row; the first row's
                            // values become the reference for comparison.
                            if (changes == true)
                                multi = true;
                            changes = true;
                            // After the loop this holds the last checked row's position; only
                            // single edit uses it.
                            _selectedItemIndex = item.dataIndex;
                            if (multi == false)
                            {
                                countVal = _itemsList[_selectedItemIndex].count;
                                catVal = _itemsList[_selectedItemIndex].category;
                            }
                            else
                            {
                                if (!countVal.Equals(_itemsList[_selectedItemIndex].count))
                                    countOk = false;
                                if (!catVal.Equals(_itemsList[_selectedItemIndex].category))
                                    catOk = false;
                            }
                        }
                    }
                }
            }
            if (!changes)
            {
                MyMessageBox.MessageBoxShow(MainWin._ini["messages"]["NO_ITM_CHCKED_HDR"], "\r\n" + MainWin._ini["messages"]["NO_ITM_CHCKED"], MainWin._ini["messages"]["INPUT_BTN_OK"]);
            }
            else
            {
                if (!multi)
                {
                    // A multi-edit begun before is left, so Add edits this one item.
                    _multiEdit = false;
                    txtAddItem.Enabled = true;
                    txtAddItem.textBox.Text = _itemsList[_selectedItemIndex].name;
                    txtCount.textBox.Text = _itemsList[_selectedItemIndex].count;
                    btnCategory.Text = _itemsList[_selectedItemIndex].category;
                    btnCategory.Invalidate();
                }
                else 
                {
                    _multiEdit = true;
                    // The name box is disabled, because Add in multi-edit changes only count and
                    // category.
                    txtAddItem.textBox.Text = "<...........>";
                    txtAddItem.Enabled = false;
                    if (countOk)
                        txtCount.textBox.Text = countVal;
                    else
                        txtCount.textBox.Text = "<?>";
                    if (catOk)
                        btnCategory.Text = catVal; 
                    else
                        btnCategory.Text = "<?>"; 
                    btnCategory.Invalidate();
                }
                // Texts and the disabled name box can change how controls size themselves, so the
                // layout is redone.
                PositionControls();
            }
        }

        /// <summary>
        /// A click on the list moves the focus to it.
        /// </summary>
        private void sliderList1_Click(object sender, EventArgs e)
        {
            sliderList1.Focus();
        }

        /// <summary>
        /// Starts a new item prefilled from a checked item. clearItemEdit runs first, even when the
        /// list is empty, so _selectedItemIndex is -1 and Add inserts a copy instead of
        /// overwriting. When nothing is checked, a message is shown and the fields stay cleared.
        /// </summary>
        private void menuCopy_Click(object sender, EventArgs e)
        {
            bool checkMarkFound = false;
            clearItemEdit();
            if (_itemsList.Count <= 0)
                return;
             for (int i = 0; i < sliderList1.Items.Count; i++)
            {
                if (sliderList1.Items[i].GetType().Name.Equals("GroupItem"))
                {
                    GroupItem gItem = (GroupItem)sliderList1.Items[i];
                    for (int j = 0; j < gItem.SubItems.Count; j++)
                    {
                        MyPanelItem item = (MyPanelItem)gItem.SubItems[j];
                        if (item.Checked)
                        {
                            checkMarkFound = true;
                            txtAddItem.textBox.Text = _itemsList[item.dataIndex].name;
                            txtCount.textBox.Text = _itemsList[item.dataIndex].count;
                            btnCategory.Text = _itemsList[item.dataIndex].category;
                            btnCategory.Invalidate();
                            break;
                        }
                    }
                }
            }
            if (!checkMarkFound)
            {
                MyMessageBox.MessageBoxShow(MainWin._ini["messages"]["NO_ITM_CHCKED_HDR"], "\r\n" + MainWin._ini["messages"]["NO_ITM_CHCKED"], MainWin._ini["messages"]["INPUT_BTN_OK"]);
                return;

            }
            PositionControls();
        }

  }
}
