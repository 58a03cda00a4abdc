/*
 * Shows the options screen: a title header, a label and text box for the export path, and a slider
 * list with three on/off toggles. Load reads the current values from ShopingData, fills the list
 * and then calls PositionControls to lay everything out. Each toggle writes its flag straight back
 * to ShopingData and sets _changed. The path is only copied back when Back is pressed, which also
 * runs ShopingData.checkAutoSave before closing. Resize calls PositionControls again only when the
 * screen orientation differs from the one last recorded.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using Microsoft.WindowsMobile.Forms;
using ARBOControls.PPC.SliderList;
namespace ShoppingList
{
	public class Options : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuBack;
		/// <summary>
		/// Orientation last laid out for; Options_Resize compares against it to skip resizes that
		/// are not rotations.
		/// </summary>
		private Microsoft.WindowsCE.Forms.ScreenOrientation _orientation;
		private MyManilaHeader manilaHeader1;
		private ARBOControls.PPC.SliderList.SliderList sliderList1;
		private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
		private MyManilaHeader pathLabel;
		private MyManilaTextBox pathText;



		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The controls created by hand below are disposed in Options_Closing, not by
		/// components.
		/// </summary>
		public Options()
		{
			// Recorded before any Resize can fire, so the first resize at the same orientation
			// does not trigger a relayout.
			_orientation = Microsoft.WindowsCE.Forms.SystemSettings.ScreenOrientation;
			Closing += new CancelEventHandler(Options_Closing);
			Resize += new EventHandler(Options_Resize);

			InitializeComponent();
			this.manilaHeader1 = new MyManilaHeader();
			this.manilaHeader1.Font = MainWin._headerFont;
			this.manilaHeader1.Parent = this;
			this.Controls.Add(this.manilaHeader1);

			this.pathLabel = new MyManilaHeader();
			this.pathLabel.Parent = this;
			this.Controls.Add(this.pathLabel);
			this.pathLabel.alignment = StringAlignment.Near;

			this.pathText = new MyManilaTextBox();
			this.pathText.Parent = this;
			this.Controls.Add(this.pathText);
			
			new ControlHostItem(this.sliderList1);
		}
		/// <summary>
		/// Runs on Closing, so these controls are released even though they are not in components.
		/// </summary>
		public void Options_Closing(object sender, CancelEventArgs cArgs)
		{
			this.manilaHeader1.Dispose();
			this.pathLabel.Dispose();
			this.pathText.Dispose();
		}

		/// <summary>
		/// Stacks the controls top to bottom: header across the full width, then the label and path
		/// box sharing one row, then the slider list filling the remaining client height.
		/// </summary>
		private void PositionControls()
		{
			manilaHeader1.Width = this.Width;
			manilaHeader1.Location = new Point(0, 0);

			// The label text comes from the language ini file, so its width is measured each time
			// instead of being fixed.
			pathLabel.Text = MainWin._ini["options"]["EXPORT_TO"];
			Graphics g = CreateGraphics();
			SizeF sz = g.MeasureString(pathLabel.Text, pathLabel.Font);
			g.Dispose();
			// Only 20 is divided by _qvgaDevider: a 70-pixel text with a divider of 2 gives 70 +
			// 10 = 80.
			pathLabel.Width = (int)sz.Width + 20 / MainWin._qvgaDevider;
			pathLabel.Location = new Point(0, manilaHeader1.Bottom);
			pathText.Location = new Point(pathLabel.Right, manilaHeader1.Bottom);
			pathText.Width = this.Width - pathLabel.Width;
			pathText._inputPanel = inputPanel1;
			// Placed below the path row and sized to the rest of the client area, for example 294
			// - 60 = 234 when the path box ends at 60.
			this.sliderList1.Location = new System.Drawing.Point(0, pathText.Bottom);
			this.sliderList1.Height = this.ClientSize.Height - pathText.Bottom;
			this.sliderList1.Width = this.Width;
		}

		private void Options_Load(object sender, System.EventArgs e)
		{
			MainWin.fullScreen(this);
			manilaHeader1.Text = MainWin._ini["options"]["OPTIONS"];
			this.sliderList1.BackColor = Color.FromArgb(0xdf, 0xdf, 0xdf);
			menuBack.Text = MainWin._ini["menu"]["BACK"];

			
			// Cleared first because Load builds the list from scratch; BeginUpdate and EndUpdate
			// bracket the three additions.
			sliderList1.Clear();
			sliderList1.BeginUpdate();

			CheckItem autoSave = new CheckItem(this.sliderList1);
			this.sliderList1.AddItem(autoSave);
			autoSave.Font = this.Font;
			autoSave.Background = MainWin._itemBG;
			autoSave.IconChecked = MainWin._toggleOn;
			autoSave.IconUnchecked = MainWin._toggleOff;
			autoSave.Text = MainWin._ini["options"]["AUTO_SAVE"];
			// Each toggle starts from the current ShopingData value, and its handler below writes
			// any change straight back.
			autoSave.Checked = ShopingData._autoSave;
			autoSave.OnItemChecked += new ItemChecked(this.autoSave_OnItemChecked);

			CheckItem fullScreen = new CheckItem(this.sliderList1);
			this.sliderList1.AddItem(fullScreen);
			fullScreen.Font = this.Font;
			fullScreen.Background = MainWin._itemBG;
			fullScreen.IconChecked = MainWin._toggleOn;
			fullScreen.IconUnchecked = MainWin._toggleOff;
			fullScreen.Text = MainWin._ini["options"]["FULL_SCREEN"];
			fullScreen.Checked = ShopingData._fullScreen;
			fullScreen.OnItemChecked += new ItemChecked(this.fullScreen_OnItemChecked);


			CheckItem sendOnlyChecked = new CheckItem(this.sliderList1);
			this.sliderList1.AddItem(sendOnlyChecked);
			sendOnlyChecked.Font = this.Font;
			sendOnlyChecked.Background = MainWin._itemBG;
			sendOnlyChecked.IconChecked = MainWin._toggleOn;
			sendOnlyChecked.IconUnchecked = MainWin._toggleOff;
			sendOnlyChecked.Text = MainWin._ini["options"]["SMS_SEND_CHECKED_ONLY"];
			sendOnlyChecked.Checked = ShopingData._sendOnlyCheckedSMS;
			sendOnlyChecked.OnItemChecked += new ItemChecked(this.sendOnlyCheckedSMS_OnItemChecked);

			this.sliderList1.EndUpdate();
			// The box is filled once, here, so a layout on rotation keeps a path being typed.
			pathText.Text = ShopingData._exportFile;
			// This has to run after the header, label and box exist.
			PositionControls();
		}

		/// <summary>
		/// The three toggle handlers only store the new state and set ShopingData._changed; saving
		/// is left to checkAutoSave when Back is pressed.
		/// </summary>
		private void fullScreen_OnItemChecked(IItem Item, bool Checked)
		{
			ShopingData._fullScreen = Checked;
			ShopingData._changed = true;
		}
		private void autoSave_OnItemChecked(IItem Item, bool Checked)
		{
			ShopingData._autoSave = Checked;
			ShopingData._changed = true;
		}

		private void sendOnlyCheckedSMS_OnItemChecked(IItem Item, bool Checked)
		{
			ShopingData._sendOnlyCheckedSMS = Checked;
			ShopingData._changed = true;
		}
		private void Options_Resize(object sender, EventArgs e)
		{
			if (SystemSettings.ScreenOrientation != _orientation)
			{
				_orientation = SystemSettings.ScreenOrientation;
				PositionControls();
			}
		}

		private void menuBack_Click(object sender, System.EventArgs e)
		{
			// The path is written back, and _changed set, only when the text differs from the
			// stored value, so an unedited path does not mark the data as changed.
			if (!pathText.Text.Equals(ShopingData._exportFile))
			{
				ShopingData._exportFile = pathText.Text;
				ShopingData._changed = true;
			}
			this.sliderList1.Focus();
			// Runs after the path is stored, so the auto-save check sees the new value.
			ShopingData.checkAutoSave();
			this.Close();
		}

		//============================
		// Helper Items
		/// <summary>
		/// A list text item that hosts a text box beside its label.
		/// </summary>
		public class TextEntryListItem : TextItem
		{
			public MyManilaTextBox textBox;
			private System.Windows.Forms.Control _parent;

			/// <summary>
			/// Hides the base Parent; setting it also moves the hosted text box into the new
			/// parent's Controls, so the value must not be null.
			/// </summary>
			public new System.Windows.Forms.Control Parent
			{
				get
				{
					return _parent;
				}
				set
				{
					_parent = value;
					textBox.Parent = _parent;
					_parent.Controls.Add(textBox);
				}
			}

			public TextEntryListItem(SliderList SL): base(SL)
			{
				textBox = new MyManilaTextBox();
			}

			/// <summary>
			/// Places the text box just right of the measured label, for example a 50-pixel label
			/// with a gap of 3 puts the box at x 56 and makes it Width - 56 wide.
			/// </summary>
			public override void Paint(Graphics g, int Top, int Width)
			{
				int gap = 3;
				int indent = 0;

				SizeF sz = g.MeasureString(Text, Font);

				textBox.Location = new Point((int)sz.Width + (2 * gap), 4);
				textBox.Width = Width - (int)sz.Width - (2 * gap);

				// The label rectangle starts two gaps in and is offset down by half the text
				// height from the row's Top.
				textRect = new Rectangle((2 * gap) + indent, Top + (int)(sz.Height / 2), (int)sz.Width, height - 9);

				// The text box is refreshed after the base item paints, so it is drawn over the
				// row.
				base.Paint (g, Top, Width);
				this.textBox.Refresh();

			}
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
			this.components = new System.ComponentModel.Container();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuBack = new System.Windows.Forms.MenuItem();
			this.sliderList1 = new ARBOControls.PPC.SliderList.SliderList();
			this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuBack);
			// 
			// menuBack
			// 
			this.menuBack.Text = "Back";
			this.menuBack.Click += new System.EventHandler(this.menuBack_Click);
			// 
			// sliderList1
			// 
			this.sliderList1.BackColor = Color.FromArgb(222, 223, 222);
			this.sliderList1.IndicatorColor = Color.Yellow;
			this.sliderList1.Location = new System.Drawing.Point(27, 49);
			this.sliderList1.Name = "sliderList1";
			this.sliderList1.Size = new System.Drawing.Size(186, 196);
			this.sliderList1.TabIndex = 11;
			this.sliderList1.TopIndex = 0;
			this.sliderList1.Click += new System.EventHandler(this.sliderList1_Click);
			// 
			// Options
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 294);
			this.ControlBox = false;
			this.Controls.Add(this.sliderList1);
			this.Location = new System.Drawing.Point(0, 0);
			this.Menu = this.mainMenu1;
			this.Name = "Options";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.Options_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void sliderList1_Click(object sender, EventArgs e)
		{
			this.sliderList1.Focus();
		}

	}
}
