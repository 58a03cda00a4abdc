/*
 * Draws a button from images: the pressed image while the mouse or stylus is down, otherwise the
 * background image, with any Text centred on top. Mouse down and mouse up set or clear the pressed
 * flag and repaint before passing the event on, so MouseUp handlers run after the button has
 * returned to its normal look.
 */
using System.Drawing;
using System.Windows.Forms;


namespace ShoppingList
{
/// <summary>
/// Summary description for PictureButton.
	/// </summary>
	public class PictureButton : Control
	{
		private Image backgroundImage;
		private Image pressedImage;
		private bool pressed=false;
		public PictureButton()
		{
			// Desktop Windows Forms refuses a transparent BackColor unless the control allows it.
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
		}
		public Image BackgroundImage
		{
			get
			{
				return this.backgroundImage;
			}
			set
			{
				this.backgroundImage = value;
			}
		}
		public Image PressedImage
		{
			get
			{
				return this.pressedImage;
			}
			set
			{
				this.pressedImage = value;
			}
		}
		protected override void OnMouseDown(MouseEventArgs e)
		{
			this.pressed = true;
			this.Invalidate();
			base.OnMouseDown (e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			this.pressed = false;
			this.Invalidate();
			base.OnMouseUp (e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// Falls back to the background image when no pressed image is set.
			if((this.pressed)&&(this.pressedImage != null))
			{
				e.Graphics.DrawImage(this.pressedImage,0,0);
			}
			else
			{
				e.Graphics.DrawImage(this.backgroundImage,0,0);
			}
			if(this.Text.Length>0)
			{
				SizeF textSize = e.Graphics.MeasureString(this.Text, this.Font);
				SolidBrush brush = new SolidBrush(this.ForeColor);
				// Centred by halving the spare space: a 60 by 30 client area and a 40 by 12 text
				// give a start at 10, 9.
				e.Graphics.DrawString(this.Text,this.Font,brush,(this.ClientSize.Width-textSize.Width)/2,(this.ClientSize.Height-textSize.Height)/2);
				brush.Dispose();
			}
			base.OnPaint(e);
		}
	}
}
