/*
 * Shows the shared category list from ShopingData.categoryList in a slider list and lets the user
 * either pick one category or maintain the list. The constructor flag chooses the mode. In picking
 * mode each row is a radio item, and choosing a row or adding a new name stores it in
 * selectedCategory and closes the form. In edit mode the rows are check items that the Check, Edit
 * and Delete menus act on. The header and text box are built in the constructor and the add button
 * in Categories_Load, and PositionControls needs all three. Every change to the list rebuilds the
 * rows from the sorted data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace ShoppingList
{
    public class Categories : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private MainMenu mainMenu1;
        private MenuItem menuDeleteItems;

        private MenuItem menuBack;
        private MenuItem menuMenu;
        private MenuItem menuSave;
        private MenuItem menuAbout;
        private MenuItem menuDelete;

        private ARBOControls.PPC.SliderList.SliderList sliderList1;
        private MenuItem menuCheck;
        private MenuItem menuSelectAll;
        private MenuItem menuSelectNone;
        private MenuItem menuEdit;



        private PictureButton btnAddItem;
        private MyManilaHeader manilaHeader;
        private MyManilaTextBox txtAddItem;

        private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;




        /// <summary>
        /// Result in picking mode; when the list is built, the radio row whose text equals it
        /// starts checked.
        /// </summary>
        public string selectedCategory;
        /// <summary>
        /// Orientation at construction or at the last relayout; Categories_Resize compares against
        /// it so the layout reruns only when the screen orientation changes.
        /// </summary>
        private Microsoft.WindowsCE.Forms.ScreenOrientation _orientation;

        #region protected override void Dispose(bool disposing)

        /// <summary>
        /// Releases the designer container; the header, text box, add button and list are disposed
        /// in Categories_Closing instead.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion


        #region private void InitializeComponent()

        /// <summary>
        /// Builds the menu tree and the list with placeholder geometry and English texts;
        /// Categories_Load replaces the texts from the ini file and PositionControls replaces the
        /// geometry.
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
            this.menuEdit = new System.Windows.Forms.MenuItem();
            this.menuAbout = new System.Windows.Forms.MenuItem();


            this.menuDeleteItems = new System.Windows.Forms.MenuItem();
            this.sliderList1 = new ARBOControls.PPC.SliderList.SliderList();
            this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
            this.SuspendLayout();
            // 
            // menuBack
            // 
            this.mainMenu1.MenuItems.Add(this.menuBack);
            this.mainMenu1.MenuItems.Add(this.menuMenu);
            this.menuBack.Text = "Back";
            this.menuBack.Click += new System.EventHandler(this.menuClose_Click);
            // 
            // menuMenu
            // 
            this.menuMenu.MenuItems.Add(this.menuDelete);
            this.menuMenu.MenuItems.Add(this.menuCheck);
            this.menuMenu.MenuItems.Add(this.menuSave);
            this.menuMenu.MenuItems.Add(this.menuEdit);
            this.menuMenu.MenuItems.Add(this.menuAbout);
            this.menuMenu.Text = "Menu";
            this.menuMenu.Click += new System.EventHandler(this.menuMenu_Click);


            this.menuDelete.Text = "Delete items";
            this.menuDelete.Click += new System.EventHandler(this.menuDelete_Click);

            this.menuCheck.MenuItems.Add(this.menuSelectAll);
            this.menuCheck.MenuItems.Add(this.menuSelectNone);

            this.menuCheck.Text = "Check";
            this.menuSelectAll.Text = "All";
            this.menuSelectAll.Click += new System.EventHandler(this.menuSelectAll_Click);
            this.menuSelectNone.Text = "None";
            this.menuSelectNone.Click += new System.EventHandler(this.menuSelectNone_Click);


            this.menuSave.Text = "Save changes";
            this.menuSave.Click += new System.EventHandler(this.menuSave_Click);

            this.menuEdit.Text = "Edit";
            this.menuEdit.Click += new System.EventHandler(this.menuEdit_Click);

            this.menuAbout.Text = "About";
            this.menuAbout.Click += new System.EventHandler(this.menuAbout_Click);








            // 
            // menuDeleteItems
            // 
            this.menuDeleteItems.Text = "Delete checked items";
            // 
            // sliderList1
            // 
            this.sliderList1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(223)))), ((int)(((byte)(222)))));
            this.sliderList1.IndicatorColor = System.Drawing.Color.Yellow;
            this.sliderList1.Location = new System.Drawing.Point(27, 49);
            this.sliderList1.Name = "sliderList1";
            this.sliderList1.Size = new System.Drawing.Size(186, 196);
            this.sliderList1.TabIndex = 11;
            this.sliderList1.TopIndex = 0;
            this.sliderList1.Click += new System.EventHandler(this.sliderList1_Click);

            // 
            // Categories
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 294);
            this.ControlBox = false;
            this.Controls.Add(this.sliderList1);
            this.Location = new System.Drawing.Point(0, 0);
            this.Menu = this.mainMenu1;
            this.Name = "Categories";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Categories_Load);
            this.ResumeLayout(false);
        }//InitializeComponent

        #endregion //InitializeComponent

        /// <summary>
        /// Index into ShopingData.categoryList of the category being renamed, or -1 when the add
        /// button should create a new category; set by menuEdit_Click, reset by clearItemEdit.
        /// </summary>
        private int _selectedItemIndex=-1;

        /// <summary>
        /// True in edit mode (check rows plus the Check, Edit and Delete menus); false in picking
        /// mode (radio rows that close the form when chosen).
        /// </summary>
        private bool _doCheckList;

        /// <summary>
        /// Header text; when left empty, Categories_Load shows the CAT_LIST entry of the "common"
        /// ini section instead.
        /// </summary>
        public string _title;
        /// <summary>
        /// The handlers are attached before InitializeComponent runs. The header and text box are
        /// created here, while the add button waits for Categories_Load. The text box is handed the
        /// form's input panel.
        /// </summary>
        public Categories(bool enableEdit)
        {
            this.selectedCategory = "";
            _title = "";
            if (enableEdit)
            {
                _doCheckList = true;
            }
            _orientation = Microsoft.WindowsCE.Forms.SystemSettings.ScreenOrientation;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Categories_Closing);
            this.Resize += new EventHandler(this.Categories_Resize);
            this.InitializeComponent();

            this.manilaHeader = new MyManilaHeader();
            this.manilaHeader.Parent = this;
            this.manilaHeader.Font = MainWin._headerFont;
            this.Controls.Add(this.manilaHeader);

            this.txtAddItem = new MyManilaTextBox();
            this.Controls.Add(this.txtAddItem);
            this.txtAddItem.Parent = this;

            this.txtAddItem._inputPanel = this.inputPanel1;
        }//Categories

        /// <summary>
        /// Leaves rename mode so the next add-button press creates a category, then re-lays out the
        /// controls.
        /// </summary>
        private void clearItemEdit()
        {
            this._selectedItemIndex = -1;
            this.PositionControls();
        }

        #region private void CreateListFromData()

        /// <summary>
        /// Sorts categoryList in place before building, so each row's dataIndex equals both its
        /// position in the list control and its index in the sorted data; code that keeps dataIndex
        /// values must rebuild after the data changes. Example: data [Fruit, Bakery] becomes
        /// [Bakery, Fruit], and the Bakery row gets dataIndex 0.
        /// </summary>
        private void CreateListFromData()
        {

            ShopingData.categoryList.Sort();


            this.sliderList1.Clear();
            this.sliderList1.BeginUpdate();
            for (int x = 0; x < ShopingData.categoryList.Count; x++)
            {
                if (this._doCheckList)
                {
                    MyPanelCehckedItem panelItem = new MyPanelCehckedItem(this.sliderList1);
                    this.sliderList1.AddItem(panelItem);
                    panelItem.Text = ShopingData.categoryList[x].name;
                    panelItem.Checked = false;
                    panelItem.dataIndex = x;
                    // The first sorted category is shown disabled and without check icons, and the
                    // Select All, Edit and Delete loops start at index 1, so this category cannot
                    // be renamed or deleted from here.
                    if (x == 0)
                    {
                        panelItem.Selected = false;
                        panelItem.Enabled = false;
                    }
                    else
                    {
                        panelItem.IconChecked = MainWin._checkOn;
                        panelItem.IconUnchecked = MainWin._checkOff;
                        panelItem.CheckOnCompleteItem = true;
                    }

                    panelItem.Font = this.Font;
                    panelItem.Background = MainWin._itemBG;
                }
                else
                {
                    MyPanelItem panelItem = new MyPanelItem(this.sliderList1);
                    this.sliderList1.AddItem(panelItem);
                    panelItem.Text = ShopingData.categoryList[x].name;
                    // The radio row matching the previous choice starts checked; the handler
                    // attached below closes the form when a row is checked.
                    if (selectedCategory.Equals(panelItem.Text))
                    {
                        panelItem.Checked = true;
                    }

                    else
                    {
                        panelItem.Checked = false;
                    }
                    panelItem.OnItemChecked += new ARBOControls.PPC.SliderList.ItemChecked(item_OnItemChecked);
                    panelItem.dataIndex = x;

                    panelItem.Font = this.Font;
                    panelItem.Background = MainWin._itemBG;
                    panelItem.IconChecked = MainWin._radioOn;
                    panelItem.IconUnchecked = MainWin._radioOff;
                }


            }
            this.sliderList1.EndUpdate();
        }
        /// <summary>
        /// Called when a row's check state changes. Only picking mode reacts, by taking the row's
        /// text as the result and closing the form; in edit mode checking only marks rows for the
        /// menu commands.
        /// </summary>
        private void item_OnItemChecked(ARBOControls.PPC.SliderList.IItem Item, bool Checked)
        {
            sliderList1.Focus();
            if (!this._doCheckList)
            {
                sliderList1.Focus();
                MyPanelItem radioItem = (MyPanelItem)Item;
                this.selectedCategory = radioItem.Text;
                this.Close();
            }
        }

        #endregion //private void CreateListFromData()

        #region public void Categories_Closing(object sender, CancelEventArgs cArgs)

        /// <summary>
        /// Disposes the controls created outside InitializeComponent and empties and disposes the
        /// list while the form closes, then drops the references.
        /// </summary>
        public void Categories_Closing(object sender, CancelEventArgs cArgs)
        {
            this.btnAddItem.Dispose();

            this.txtAddItem.Dispose();
            this.sliderList1.Clear();
            this.sliderList1.Dispose();







            this.btnAddItem = null;


            this.manilaHeader.Dispose();
            this.manilaHeader = null;

            this.txtAddItem = null;



        }
        #endregion //public void Categories_Closing(object sender, CancelEventArgs cArgs)

        #region public void PositionControls()

        /// <summary>
        /// Stacks the controls from top to bottom: the header across the full width, then the text
        /// box and add button sharing one row, then the list filling the remaining client height.
        /// Uses btnAddItem, which exists only after Categories_Load.
        /// </summary>
        public void PositionControls()
        {
            this.manilaHeader.Width = this.Width;
            this.manilaHeader.Location = new Point(0, 0);


            // Button width is 60 divided by MainWin._qvgaDevider; with a divider of 1 on a
            // 240-wide form, the button takes 60 pixels and the text box the remaining 180.
            this.btnAddItem.Width = 60 / MainWin._qvgaDevider;
            this.btnAddItem.Height = this.txtAddItem.Height;  //Textbox stretches on diffrent DPI
            this.btnAddItem.Location = new Point(this.Width - this.btnAddItem.Width, (this.manilaHeader.Height));
            this.txtAddItem.Width = this.Width - this.btnAddItem.Width;
            this.txtAddItem.Location = new Point(0, (this.manilaHeader.Height));


            // The list starts below the header and input row; for example, a 30-high header and a
            // 26-high row in a 294-high client give top 56 and height 238.
            this.sliderList1.Location = new Point(0, this.manilaHeader.Height + this.btnAddItem.Height);
            this.sliderList1.Height = this.ClientSize.Height - (this.manilaHeader.Height + this.btnAddItem.Height);
            this.sliderList1.Width = this.Width;


            // Overrides the designer's list colour on every layout pass.
            this.sliderList1.BackColor = Color.FromArgb(223, 223, 223);
        }

        #endregion //public void PositionControls()

        #region private void Categories_Load(object sender, EventArgs e)

        /// <summary>
        /// Fills the header and menu texts from the ini sections and creates the add button. In
        /// picking mode it strips the Check, Delete and Edit menus. It then lays out the controls
        /// and builds the list; PositionControls has to come after the button is created.
        /// </summary>
        private void Categories_Load(object sender, EventArgs e)
        {
            MainWin.fullScreen(this);

            if (this._title.Length > 0)
            {
                this.manilaHeader.Text = this._title;
            }
            else
            {
                this.manilaHeader.Text = MainWin._ini["common"]["CAT_LIST"];
            }



            this.btnAddItem = new PictureButton();
            this.btnAddItem.Parent = this;
            this.btnAddItem.BackgroundImage = MainWin._btnAddUp;
            this.btnAddItem.PressedImage = MainWin._btnAddDown;

            this.btnAddItem.MouseUp += new MouseEventHandler(this.btnAddItem_Click);


            this.menuBack.Text = MainWin._ini["menu"]["BACK"];
            this.menuMenu.Text = MainWin._ini["menu"]["MENU"];
            this.menuAbout.Text = MainWin._ini["menu"]["ABOUT"];
            this.menuSave.Text = MainWin._ini["menu"]["SAVE"];
            if (this._doCheckList)
            {
                this.menuCheck.Text = MainWin._ini["menu"]["CHECK"];
                this.menuSelectAll.Text = MainWin._ini["menu"]["ALL"];
                this.menuSelectNone.Text = MainWin._ini["menu"]["NONE"];
                this.menuDelete.Text = MainWin._ini["menu"]["DELETE"];
                this.menuEdit.Text = MainWin._ini["menu"]["EDIT"];
            }
            else
            {
                this.menuMenu.MenuItems.Remove(this.menuCheck);
                this.menuMenu.MenuItems.Remove(this.menuDelete);
                this.menuMenu.MenuItems.Remove(this.menuEdit);
                this.menuCheck.MenuItems.Remove(this.menuSelectAll);
                this.menuCheck.MenuItems.Remove(this.menuSelectNone);
            }

            this.PositionControls();
            this.CreateListFromData();
        }
        /// <summary>
        /// When the orientation differs from the stored one, stores the new value and reruns
        /// PositionControls; resizes without a rotation keep the current layout.
        /// </summary>
        private void Categories_Resize(object sender, EventArgs e)
        {
            if (Microsoft.WindowsCE.Forms.SystemSettings.ScreenOrientation != _orientation)
            {
                _orientation = Microsoft.WindowsCE.Forms.SystemSettings.ScreenOrientation;

                this.ResumeLayout();

                // layout the controls/update the size of the controls using a routine
                this.PositionControls();
            }
        }
        #endregion //private void Categories_Load(object sender, EventArgs e)


        #region menus
        /// <summary>
        /// Back: lets ShopingData.checkAutoSave handle saving, then closes; selectedCategory keeps
        /// whatever it already held.
        /// </summary>
        private void menuClose_Click(object sender, EventArgs e)
        {
            this.sliderList1.Focus();
            ShopingData.checkAutoSave();
            this.Close();

        }


        /// <summary>
        /// Runs on mouse up. Empty text shows a warning and stops. In rename mode the stored
        /// category's name is overwritten and the data flagged as changed; otherwise a new category
        /// is added. In picking mode the typed name becomes the result and the form closes; in edit
        /// mode the box is cleared and the list rebuilt, which re-sorts a renamed entry.
        /// </summary>
        private void btnAddItem_Click(object sender, EventArgs e)
        {
            this.btnAddItem.Focus();
            if (this.txtAddItem.textBox.Text.Length <= 0)
            {
                MyMessageBox.MessageBoxShow(MainWin._ini["messages"]["MISSING_INPUT_HDR"], "\r\n"+MainWin._ini["messages"]["MISSING_INPUT"], MainWin._ini["messages"]["INPUT_BTN_OK"]);
                return;
            }
            if (this._selectedItemIndex != -1)
            {
                ShopingData.categoryList[this._selectedItemIndex].name = this.txtAddItem.textBox.Text;
                ShopingData._changed = true;

                this.clearItemEdit();
            }
            else
            {
                ShopingData.addCategory(this.txtAddItem.textBox.Text);
            }

            if (!this._doCheckList)
            {
                sliderList1.Focus();
                this.selectedCategory = this.txtAddItem.textBox.Text;
                this.Close();
            }
            else
            {
                this.txtAddItem.textBox.Text = "";

                this.CreateListFromData();
            }
        }//btnAddItem_Click

        private void kListControl1_Click_1(object sender, EventArgs e)
        {

        }

        private void menuSave_Click(object sender, EventArgs e)
        {
            ShopingData.Save();
        }

        private void menuAbout_Click(object sender, EventArgs e)
        {
            ShopingData.About();
        }


        #endregion //menus





        private void menuMenu_Click(object sender, EventArgs e)
        {

        }



        private void manilaHeader_GotFocus(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Checks every row from index 1 on, skipping the disabled first category; returns early
        /// when the category list is empty.
        /// </summary>
        private void menuSelectAll_Click(object sender, EventArgs e)
        {
            if (ShopingData.categoryList.Count <= 0) return;


            this.sliderList1.BeginUpdate();
            for (int _index = 1; _index < this.sliderList1.Items.Count; _index++)
            {
                if (this.sliderList1.Items[_index] is MyPanelCehckedItem)
                {
                    MyPanelCehckedItem tmpItem = (MyPanelCehckedItem)this.sliderList1.Items[_index];
                    tmpItem.Checked = true;
                }
            }
            this.sliderList1.EndUpdate();
        }

        /// <summary>
        /// Unchecks every row; this loop starts at 0, so it also covers the first row.
        /// </summary>
        private void menuSelectNone_Click(object sender, EventArgs e)
        {
            if (ShopingData.categoryList.Count <= 0) return;
            this.sliderList1.BeginUpdate();
            for (int _index = 0; _index < this.sliderList1.Items.Count; _index++)
            {
                if (this.sliderList1.Items[_index] is MyPanelCehckedItem)
                {
                    MyPanelCehckedItem tmpItem = (MyPanelCehckedItem)this.sliderList1.Items[_index];
                    tmpItem.Checked = false;
                }
            }
            this.sliderList1.EndUpdate();
        }

        /// <summary>
        /// Enters rename mode for the first checked row from the top, skipping row 0: stores its
        /// dataIndex and copies its name into the text box, so the next add-button press renames
        /// instead of adding. Shows a warning when no row is checked.
        /// </summary>
        private void menuEdit_Click(object sender, EventArgs e)
        {
            bool _itemFound = false;
            if (ShopingData.categoryList.Count <= 0) return;
            for (int _index = 1; _index < this.sliderList1.Items.Count; _index++)
            {
                if (this.sliderList1.Items[_index] is MyPanelCehckedItem)
                {
                    MyPanelCehckedItem tmpItem = (MyPanelCehckedItem)this.sliderList1.Items[_index];
                    if (tmpItem.Checked)
                    {
                        _itemFound = true;
                        this._selectedItemIndex = tmpItem.dataIndex;
                        break;
                    }
                }
            }
            if (!_itemFound)
            {
                MyMessageBox.MessageBoxShow(MainWin._ini["messages"]["NO_ITM_CHCKED_HDR"], "\r\n"+MainWin._ini["messages"]["NO_ITM_CHCKED"], MainWin._ini["messages"]["INPUT_BTN_OK"]);
                return;
            }

            this.txtAddItem.textBox.Text = ShopingData.categoryList[this._selectedItemIndex].name;
            this.PositionControls();
        }

        /// <summary>
        /// Removes the category of every checked row. A pending rename is cancelled first, because
        /// removals shift the index it holds. The loop runs from the bottom up so removing a higher
        /// index never shifts the lower dataIndex values still to come; for example, with rows 2
        /// and 4 checked, 4 is removed before 2. After any removal the data is flagged as changed
        /// and the list rebuilt; with nothing checked, a warning is shown.
        /// </summary>
        private void menuDelete_Click(object sender, EventArgs e)
        {
            bool _itemFound = false;
            bool _itemlLookedFor = false;
            if (ShopingData.categoryList.Count <= 0) return;
            if (this._selectedItemIndex != -1)
            {
                this.clearItemEdit();
            }
            for (int _index = this.sliderList1.Items.Count - 1; _index >= 1; _index--)
            {
                if (this.sliderList1.Items[_index] is MyPanelCehckedItem)
                {
                    MyPanelCehckedItem tmpItem = (MyPanelCehckedItem)this.sliderList1.Items[_index];
                    if (tmpItem.Checked)
                    {
                        _itemlLookedFor = true;
                        ShopingData.categoryList.RemoveAt(tmpItem.dataIndex);
                        _itemFound = true;

                    }
                }
            }
            if (_itemFound)
            {
                ShopingData._changed = true;
                this.CreateListFromData();
            }
            else
            {
                if (!_itemlLookedFor)
                {
                    MyMessageBox.MessageBoxShow(MainWin._ini["messages"]["NO_ITM_CHCKED_HDR"], "\r\n"+MainWin._ini["messages"]["NO_ITM_CHCKED"], MainWin._ini["messages"]["INPUT_BTN_OK"]);
                }
            }
        }

        /// <summary>
        /// Radio row for picking mode; dataIndex is the category's index in the sorted list, -1
        /// until CreateListFromData sets it.
        /// </summary>
        class MyPanelItem : ARBOControls.PPC.SliderList.RadioItem
        {
            public int dataIndex;
            public MyPanelItem(ARBOControls.PPC.SliderList.SliderList sl)
                : base(sl)
            {
                this.dataIndex = -1;
            }
        }

        /// <summary>
        /// Check row for edit mode, with the same meaning of dataIndex.
        /// </summary>
        class MyPanelCehckedItem : ARBOControls.PPC.SliderList.CheckItem
        {
            public int dataIndex;
            public MyPanelCehckedItem(ARBOControls.PPC.SliderList.SliderList sl)
                : base(sl)
            {
                this.dataIndex = -1;
            }
        }

        /// <summary>
        /// Gives the list the focus when it is clicked.
        /// </summary>
        private void sliderList1_Click(object sender, EventArgs e)
        {
            this.sliderList1.Focus();
        }
    }
}
