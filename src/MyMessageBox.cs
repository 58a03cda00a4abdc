/*
 * Shows a full-screen, modal message box with one centered button or a left/right pair, drawn as a
 * white panel with a grey frame over an image captured before its own controls exist. The static
 * MessageBoxShow overloads build the form and fill in the title, message and button texts. They
 * then block in ShowDialog. The clicked button's handler sets the static retVal and closes the
 * form, and the overload returns that value after disposing the form. The constructor picks which
 * buttons exist, and Load and Paint both branch on that same button count to lay out and frame
 * them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ShoppingList
{
	public class MyMessageBox : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.TextBox textBox1;
		 private System.ComponentModel.IContainer components;
		 /// <summary>
		 /// Image returned by GetSnapshot in the constructor; Paint draws it as the whole
		 /// background, and Dispose releases it.
		 /// </summary>
		 private System.Drawing.Bitmap scrn;
		 public MyManilaHeader manilaHeader1;
		 public MyManilaButton manilaButtonLeft;
		 public MyManilaButton manilaButtonCenter;
		 public MyManilaButton manilaButtonRight;
		 /// <summary>
		 /// Shared by every instance and never reset, so it holds whatever the most recent button
		 /// click set; MessageBoxShow returns it after the dialog closes.
		 /// </summary>
		 public static Result retVal;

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
				 if (scrn != null) scrn.Dispose();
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
			 this.textBox1 = new System.Windows.Forms.TextBox();
			 this.SuspendLayout();
			 // 
			 // textBox1
			 // 
			 this.textBox1.Enabled = false;
			 this.textBox1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			 this.textBox1.Location = new System.Drawing.Point(15, 16);
			 this.textBox1.Multiline = true;
			 this.textBox1.Name = "textBox1";
			 this.textBox1.ReadOnly = true;
			 this.textBox1.Size = new System.Drawing.Size(204, 142);
			 this.textBox1.TabIndex = 1;
			 this.textBox1.Text = "This is a test\r\n1\r\n2\r\n3\r\n4\r\n5\r\n";
			 this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
			 // 
			 // MyMessageBox
			 // 
			 this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			 this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			 this.AutoScroll = true;
			 this.ClientSize = new System.Drawing.Size(240, 320);
			 this.ControlBox = false;
			 this.Controls.Add(this.textBox1);
			 this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			 this.Location = new System.Drawing.Point(0, 0);
			 this.MinimizeBox = false;
			 this.Name = "MyMessageBox";
			 this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			 this.Load += new System.EventHandler(this.MyMessageBox_Load);
			 this.Paint += new System.Windows.Forms.PaintEventHandler(this.MyMessageBox_Paint);
			 this.ResumeLayout(false);

		 }
		 #endregion

		 /// <summary>
		 /// The values returned to callers: -1 for the single centered button, 1 and 2 for the left
		 /// and right buttons of the pair.
		 /// </summary>
		 public enum Result
		 {
			 Center = -1,
			 LeftButton = 1,
			 RightButton = 2
		 }

		 /// <summary>
		 /// Set once by the constructor; Load and Paint branch on it, testing for 1 and otherwise
		 /// for 2 in Load, and for 1 or anything else in Paint.
		 /// </summary>
		 private int _numButtons;

		 public MyMessageBox(int numButtons)
		 {
			 MainWin.fullScreen(this);
			 // The snapshot is taken after the first fullScreen call and before
			 // InitializeComponent creates the text box.
			 scrn = this.GetSnapshot();
			 InitializeComponent();
			 MainWin.fullScreen(this);

			 this.manilaHeader1 = new MyManilaHeader();
			 // With 1 only the center button exists, and with 2 only the left and right ones; with
			 // any other count all three stay null.
			 if (numButtons == 1)
			 {
				 manilaButtonLeft = null;
				 manilaButtonRight = null;
				 manilaButtonCenter = new MyManilaButton();
			 }
			 else if (numButtons == 2)
			 {
				 manilaButtonLeft = new MyManilaButton();
				 manilaButtonRight = new MyManilaButton();
				 manilaButtonCenter = null;
			 }
			 _numButtons = numButtons;
		 }

		 /// <summary>
		 /// Builds a one-button box; the text assignments need the center button the constructor
		 /// creates for a count of 1.
		 /// </summary>
		 public static Result MessageBoxShow(string Title, string Message, string CenterButtonText)
		 {
			 MyMessageBox box = new MyMessageBox(1);
			box.manilaHeader1.Text = Title;
			box.textBox1.Text = Message;
			box.manilaButtonCenter.Text = CenterButtonText;
			box.Activate();
			// Blocks until a button handler closes the form, so retVal has been set by this box's
			// click before the return below.
			box.ShowDialog();
			box.Dispose();
			return retVal;
		}

		 public static Result MessageBoxShow(string Title, string Message, string LeftButtonText, string RightButtonText)
		 {
			 MyMessageBox box = new MyMessageBox(2);
			 box.manilaHeader1.Text = Title;
			 box.textBox1.Text = Message;
			 box.manilaButtonLeft.Text = LeftButtonText;
			 box.manilaButtonRight.Text = RightButtonText;
			 box.Activate();
			 box.ShowDialog();
			 box.Dispose();
			 return retVal;
		 }
		 /// <summary>
		 /// Lays out relative to the header, so the header must be placed first: on a
		 /// 240-pixel-wide form it sits at (20, 40) and is 200 wide, and the text box goes 10
		 /// pixels in at x 30, 180 wide, just under the header.
		 /// </summary>
		 private void MyMessageBox_Load(object sender, System.EventArgs e)
		 {
			this.manilaHeader1.Parent = this;
			this.manilaHeader1.Font = MainWin._headerFont;
			this.Controls.Add(this.manilaHeader1);
			this.manilaHeader1.Location = new Point(20, 40);
			this.manilaHeader1.Width = this.Width - 40;
			this.textBox1.Location = new Point(manilaHeader1.Left + 10, manilaHeader1.Bottom);
			this.textBox1.Width = manilaHeader1.Width - 20;
			this.textBox1.BackColor = Color.White;
			this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox1.ReadOnly = true;

			if (_numButtons == 1)
			{
				this.manilaButtonCenter.Parent = this;
				this.Controls.Add(this.manilaButtonCenter);
				this.manilaButtonCenter.Width = manilaHeader1.Width / 2;
				// A half-width button centered under the header, for example width 100 and x = 20
				// + (200 - 100) / 2 = 70.
				this.manilaButtonCenter.Location = new Point(manilaHeader1.Left + (manilaHeader1.Width - manilaButtonCenter.Width) / 2, textBox1.Bottom);
				this.manilaButtonCenter.Click += new EventHandler(btnCenter_Click);
			}
			else if (_numButtons == 2)
			{
				
				this.manilaButtonLeft.Parent = this;
				this.Controls.Add(this.manilaButtonLeft);
				this.manilaButtonLeft.Location = new Point(manilaHeader1.Left, textBox1.Bottom);
				this.manilaButtonLeft.Width = manilaHeader1.Width / 2;
				this.manilaButtonLeft.Click += new EventHandler(btnLeft_Click);

				this.manilaButtonRight.Parent = this;
				this.Controls.Add(this.manilaButtonRight);
				this.manilaButtonRight.Width = manilaHeader1.Width / 2;
				// Right-aligned against the header's right edge, for example x = 220 - 100 = 120,
				// so the two 100-pixel buttons meet in the middle.
				this.manilaButtonRight.Location = new Point(manilaHeader1.Right - manilaButtonRight.Width, textBox1.Bottom);
				this.manilaButtonRight.Click += new EventHandler(btnRight_Click);
			}
		}

		 /// <summary>
		 /// Each handler records its result in the static retVal before closing, which ends
		 /// ShowDialog in MessageBoxShow.
		 /// </summary>
		 private void btnCenter_Click(object sender, EventArgs e)
		 {
			 retVal = Result.Center;
			 this.Close();
		 }
		 private void btnLeft_Click(object sender, EventArgs e)
		 {
			retVal = Result.LeftButton;
			this.Close();
		}

		 private void btnRight_Click(object sender, EventArgs e)
		 {
			 retVal = Result.RightButton;
			 this.Close();
		 }
		 private void MyMessageBox_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		 {
			 e.Graphics.DrawImage(scrn, 0, 0);

			 int bottom;
			 // The panel ends at the bottom of the lowest button row, which is the center button
			 // for one button and the left one otherwise.
			 if (_numButtons == 1)
				bottom = manilaButtonCenter.Bottom;
			 else
				bottom = manilaButtonLeft.Bottom;

			 Brush brush = new SolidBrush(Color.White);
			 // Fills white from the header's bottom to 5 pixels below the buttons, for example
			 // with header bottom 60 and button bottom 200 the fill is 145 tall.
			 e.Graphics.FillRectangle(brush, manilaHeader1.Left, manilaHeader1.Bottom, manilaHeader1.Width, bottom - manilaHeader1.Bottom + 5);
			 brush.Dispose();

			 Pen pen = new Pen(Color.DarkGray);
			 // Two outlines, one and two pixels outside the header-to-buttons area, make a 2-pixel
			 // grey frame; with header top 40 and bottom 200 the inner one starts at y 39 and is
			 // 167 tall.
			 e.Graphics.DrawRectangle(pen, manilaHeader1.Left - 1, manilaHeader1.Top - 1, manilaHeader1.Width + 2, ((bottom - manilaHeader1.Top) + 5)+ 2);
			 e.Graphics.DrawRectangle(pen, manilaHeader1.Left - 2, manilaHeader1.Top - 2, manilaHeader1.Width + 4, ((bottom - manilaHeader1.Top) + 5)+ 4);
			 pen.Dispose();
		 }

		 private void textBox1_TextChanged(object sender, System.EventArgs e)
		 {

		 }
	}
}
