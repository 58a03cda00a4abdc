namespace ShoppingList
{
    partial class ShopingList
    {
        private System.ComponentModel.IContainer components = null;
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private class MyPanelItem : ARBOControls.PPC.SliderList.CheckItem
        {
            public int dataIndex;
            public MyPanelItem( ARBOControls.PPC.SliderList.SliderList sl):
                base(sl)
            {
                this.dataIndex = -1;
            }

        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion


        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuBack;
        private System.Windows.Forms.MenuItem menuMenu;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.MenuItem menuDeleteItems;
        private System.Windows.Forms.MenuItem menuSave;
        private System.Windows.Forms.MenuItem menuCopyToList;
        private System.Windows.Forms.MenuItem menuCheck;
        private System.Windows.Forms.MenuItem menuSelectAll;
        private System.Windows.Forms.MenuItem menuSelectNone;
        private System.Windows.Forms.MenuItem menuAbout;
        private System.Windows.Forms.MenuItem menuEdit;
 
        private ARBOControls.PPC.SliderList.SliderList sliderList1;
        private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
        private System.Windows.Forms.MenuItem menuCopy;


        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuBack = new System.Windows.Forms.MenuItem();
            this.menuMenu = new System.Windows.Forms.MenuItem();
            this.menuCopyToList = new System.Windows.Forms.MenuItem();
            this.menuDeleteItems = new System.Windows.Forms.MenuItem();
            this.menuCheck = new System.Windows.Forms.MenuItem();
            this.menuSelectAll = new System.Windows.Forms.MenuItem();
            this.menuSelectNone = new System.Windows.Forms.MenuItem();
            this.menuSave = new System.Windows.Forms.MenuItem();
            this.menuEdit = new System.Windows.Forms.MenuItem();
            this.menuAbout = new System.Windows.Forms.MenuItem();
            this.button1 = new System.Windows.Forms.Button();
            this.sliderList1 = new ARBOControls.PPC.SliderList.SliderList();
            this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
            this.menuCopy = new System.Windows.Forms.MenuItem();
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
            this.menuBack.Click += new System.EventHandler(this.menuBack_Click);
            // 
            // menuMenu
            // 
            this.menuMenu.MenuItems.Add(this.menuCopyToList);
            this.menuMenu.MenuItems.Add(this.menuDeleteItems);
            this.menuMenu.MenuItems.Add(this.menuEdit);
            this.menuMenu.MenuItems.Add(this.menuCopy);
            this.menuMenu.MenuItems.Add(this.menuCheck);
            this.menuMenu.MenuItems.Add(this.menuSave);
            this.menuMenu.MenuItems.Add(this.menuAbout);
            this.menuMenu.Text = "Menu";
            this.menuMenu.Click += new System.EventHandler(this.menuMenu_Click);
            // 
            // menuCopyToList
            // 
            this.menuCopyToList.Text = "Copy items to other list";
            this.menuCopyToList.Click += new System.EventHandler(this.menuCopyToList_Click);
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
            // menuSave
            // 
            this.menuSave.Text = "Save changes";
            this.menuSave.Click += new System.EventHandler(this.menuSave_Click);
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
            this.button1.Location = new System.Drawing.Point(0, 0);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(72, 20);
            this.button1.TabIndex = 0;
            this.button1.Text = "button1";
            // 
            // sliderList1
            // 
            this.sliderList1.BackColor = System.Drawing.Color.FromArgb(222, 223, 222);
            this.sliderList1.IndicatorColor = System.Drawing.Color.Yellow;
            this.sliderList1.Location = new System.Drawing.Point(13, 83);
            this.sliderList1.Name = "sliderList1";
            this.sliderList1.Size = new System.Drawing.Size(186, 196);
            this.sliderList1.TabIndex = 9;
            this.sliderList1.TopIndex = 0;
            this.sliderList1.Click += new System.EventHandler(this.sliderList1_Click);
            // 
            // menuCopy
            // 
            this.menuCopy.Text = "Copy";
            this.menuCopy.Click += new System.EventHandler(this.menuCopy_Click);
            // 
            // ShopingList
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(240, 294);
            this.ControlBox = false;
            this.Controls.Add(this.sliderList1);
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(0, 0);
            this.Menu = this.mainMenu1;
            this.Name = "ShopingList";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.ShopingList_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ShopingList_KeyDown);
            this.ResumeLayout(false);

        }
   }
}
