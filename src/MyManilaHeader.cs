/*
 * Draws a title bar: the shared MainWin._manilaHeader image is stretched across the control's
 * width, and Text is drawn over it. The control's height is kept equal to the image's height, both
 * at construction and on every paint.
 */
using System.Windows.Forms;
using System.Drawing;

namespace ShoppingList
{
    public class MyManilaHeader : System.Windows.Forms.Control
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Applied to both horizontal and vertical text alignment.
        /// </summary>
        public StringAlignment alignment = StringAlignment.Center;
        public MyManilaHeader()
        {
            this.Invalidate();
            this.InitializeComponent();
            this.Height = MainWin._manilaHeader.Height;
        }


        /// <summary>
        /// Text is centred vertically against the image height; for example, a 30-pixel image and
        /// 14-pixel text give iTop 8. The text rectangle leaves 4-pixel margins on both sides, and
        /// the brush and format are disposed after drawing.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            int _leftMargin = 4; 
            int _rightMargin = 4;

            SizeF psize; 
            StringFormat format;
            Rectangle _textRectangle;
            Brush myBrushB;
            psize = e.Graphics.MeasureString(this.Text, this.Font);
            int iTop= (int)((MainWin._manilaHeader.Height - psize.Height) / 2);
            this.Height = MainWin._manilaHeader.Height;
            e.Graphics.DrawImage(MainWin._manilaHeader, new Rectangle(0, 0, this.Width, MainWin._manilaHeader.Height), new Rectangle(0, 0, MainWin._manilaHeader.Width, MainWin._manilaHeader.Height), GraphicsUnit.Pixel);

            format = new StringFormat();
            format.LineAlignment = alignment;
            format.Alignment = alignment;
            myBrushB = new SolidBrush(this.ForeColor);
            _textRectangle = new Rectangle(_leftMargin, iTop, (this.Width - _leftMargin - _rightMargin), (int)psize.Height);
            e.Graphics.DrawString(this.Text, this.Font, myBrushB, _textRectangle, format);
            format.Dispose();
            myBrushB.Dispose();
        }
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }


}
