/*
 * Wraps a borderless TextBox inside a control that paints its own three-part image frame from
 * MainWin, so the text appears inside a skinned field. The inner box is inset by a margin and
 * widened again on every resize. Focus changes on the inner box switch the assigned input panel on
 * and off. A context menu offers copy, paste and select all, and its items are enabled or disabled
 * each time it opens.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;

namespace ShoppingList
{
	public class MyManilaTextBox : Control
	{
		private System.ComponentModel.IContainer components;
		public TextBox textBox;
		/// <summary>
		/// Optional and set by the owning form; it is enabled while the inner box has focus and
		/// disabled when focus leaves, and while null the focus changes do nothing.
		/// </summary>
		public InputPanel _inputPanel;
		/// <summary>
		/// Inset of the inner box from the top-left corner, 10 divided by MainWin._qvgaDevider;
		/// with a divisor of 2 it is 5 pixels.
		/// </summary>
		private int textBoxMargin;
		private ContextMenu contextMenu1;
		private MenuItem menuCopy;
		private MenuItem menuPaste;
		private MenuItem menuSelectAll;

		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// MyManilaTextBox
			// 
			this.Resize += new System.EventHandler(this.MyManilaTextBox_Resize);
			this.ResumeLayout(false);

		}
		/// <summary>
		/// Reads and writes the inner TextBox rather than the control's own text, so callers get
		/// what the user typed.
		/// </summary>
		public String Text { get {return this.textBox.Text;} set {this.textBox.Text = value;} }

		public MyManilaTextBox()
		{
			this.textBoxMargin = 10/MainWin._qvgaDevider;
			InitializeComponent();
			this.textBox = new TextBox();
			this.textBox.BorderStyle = BorderStyle.None;
			this.Controls.Add(this.textBox);
			this.textBox.Parent = this;
			// Setting Height can raise Resize, whose handler uses both the inner box and the
			// margin, so both are set up before this line; the height matches the middle frame
			// image.
			this.Height = MainWin._textMiddle.Height;
			this.textBox.Location = new Point(this.textBoxMargin,this.textBoxMargin);
			this.Height = MainWin._textMiddle.Height;
			this.textBox.BringToFront();
			this.textBox.GotFocus += new EventHandler(textBox_GotFocus);
			this.textBox.LostFocus += new EventHandler(textBox_LostFocus);
			this.Disposed += new EventHandler(MyManilaTextBox_Disposed);

            //create context menu
            this.contextMenu1 = new ContextMenu();
            this.textBox.ContextMenu = this.contextMenu1;
            this.menuCopy = new MenuItem();
            menuCopy.Text = "Copy";
			this.contextMenu1.MenuItems.Add(this.menuCopy);
			this.menuCopy.Click += new System.EventHandler(this.menuCopy_Click);
            this.menuPaste = new MenuItem();
            menuPaste.Text = "Paste";
			this.contextMenu1.MenuItems.Add(this.menuPaste);
			this.menuPaste.Click += new System.EventHandler(this.menuPaste_Click);
            this.menuSelectAll = new MenuItem();
            menuSelectAll.Text = "Select All";
			this.contextMenu1.MenuItems.Add(this.menuSelectAll);
			this.menuSelectAll.Click += new System.EventHandler(this.menuSelectAll_Click);
            this.contextMenu1.Popup +=new EventHandler(contextMenu1_Popup);
            Invalidate();
		}

#region ContextMenu
        private void menuSelectAll_Click(object sender, EventArgs e)
        {
            textBox.Focus();
            textBox.SelectionStart = 0;
            textBox.SelectionLength = textBox.Text.Length;          
        }

        private void menuPaste_Click(object sender, EventArgs e)
        {
            if (Clipboard.GetDataObject().GetDataPresent(DataFormats.Text))
            {
                // Replaces the current selection with the clipboard text, or inserts it at the
                // caret when nothing is selected.
                textBox.SelectedText = (String)Clipboard.GetDataObject().GetData(DataFormats.Text);
                textBox.Focus();
            }                     
        }

        private void menuCopy_Click(object sender, EventArgs e)
        {
            if (textBox.SelectionLength > 0)
            {
                Clipboard.SetDataObject(textBox.SelectedText);
            }
        }
#endregion ContextMenu

		/// <summary>
		/// The menu items, the menu and the inner box are released together with the wrapper
		/// itself.
		/// </summary>
		private void MyManilaTextBox_Disposed(object sender, EventArgs e)
		{
			this.menuCopy.Dispose();
			this.menuPaste.Dispose();
			this.menuSelectAll.Dispose();
			this.contextMenu1.Dispose();
			this.textBox.Dispose();
		}

		private void textBox_LostFocus(object sender, EventArgs e)
		{
			if(_inputPanel != null) {_inputPanel.Enabled = false;}
		}

		private void textBox_GotFocus(object sender, EventArgs e)
		{
			if(_inputPanel != null) {_inputPanel.Enabled = true;}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// The middle image is stretched across the full width, then the left and right caps
			// are drawn over its ends; with Width 200 and a right cap 8 pixels wide, the right cap
			// starts at x 192.
			e.Graphics.DrawImage(MainWin._textMiddle, new Rectangle(0,0,this.Width,MainWin._textMiddle.Height), new Rectangle(0,0,MainWin._textMiddle.Width,MainWin._textMiddle.Height), GraphicsUnit.Pixel);
			e.Graphics.DrawImage(MainWin._textLeft, 0, 0);
			e.Graphics.DrawImage(MainWin._textRight, this.Width - MainWin._textRight.Width, 0);
		}

		private void MyManilaTextBox_Resize(object sender, EventArgs e)
		{
			// With Width 240 and margin 10 the inner width is 228, leaving 10 pixels on the left
			// and 2 on the right.
			this.textBox.Width = this.Width-this.textBoxMargin - 2;
			this.textBox.Bounds = new Rectangle(this.textBoxMargin,this.textBoxMargin, this.textBox.Width, this.textBox.Height);
			this.textBox.ClientSize = new Size(this.textBox.Width, this.textBox.Height);
		}
        private void contextMenu1_Popup(object sender, EventArgs e)
        {
            // Items reflect the selection and clipboard as they stand when the menu opens, so Copy
            // needs selected text and Paste needs text on the clipboard.
            menuCopy.Enabled = textBox.SelectionLength > 0;
            menuPaste.Enabled = Clipboard.GetDataObject().GetDataPresent(DataFormats.Text);
            menuSelectAll.Enabled = true;
        }
	}
}
