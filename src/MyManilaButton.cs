/*
 * Custom-drawn button that takes its look from shared MainWin bitmaps: a background stretched
 * across the width between two side images, with text centred on it. MouseDown and MouseUp only
 * set a pressed flag and invalidate. OnPaint uses that flag to pick the pressed or normal
 * background and a white or ForeColor brush. The control's height is pinned to the normal
 * background image's height, both at construction and on every paint.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace ShoppingList
{
    public class MyManilaButton : Control
    {

        private IContainer components = null;
        private bool mouseDown;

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
            components = new System.ComponentModel.Container();
        }

        public MyManilaButton()
        {
            InitializeComponent();
            this.Height = MainWin._manilaBtnBGUp.Height;
            this.MouseDown += new MouseEventHandler(MyManilaButton_MouseDown);
            this.MouseUp += new MouseEventHandler(MyManilaButton_MouseUp);
        }

        void MyManilaButton_MouseUp(object sender, MouseEventArgs e)
        {
            mouseDown = false;
            this.Invalidate();
        }

        void MyManilaButton_MouseDown(object sender, MouseEventArgs e)
        {
            mouseDown = true;
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            int imgGap = 3;  // Gap between image and text inside button
            int margin = 3;  // Gap between borders and enlarged image
            SizeF stringSize = e.Graphics.MeasureString(this.Text, this.Font);
            // Centres the text vertically within the background image: a 30-pixel image and
            // 14-pixel text give an offset of 8.
            int yoffs = (int)((MainWin._manilaBtnBGUp.Height - stringSize.Height) / 2);
            this.Height = MainWin._manilaBtnBGUp.Height;
            // The text box is the text width plus imgGap and margin, centred across the width: a
            // Width of 100 and text 40 wide give a box 46 wide at x 27.
            Rectangle stringRect = new Rectangle((Width - ((int)stringSize.Width + imgGap + margin)) / 2, yoffs, (int)stringSize.Width + imgGap + margin, (int)stringSize.Height);

            Bitmap bgImg;
            if (mouseDown)
            {
                bgImg = MainWin._manilaBtnBGDown;
            }
            else
            {
                bgImg = MainWin._manilaBtnBGUp;
            }
            // Draw centered background: Not SLA, so have to do it manially
            e.Graphics.DrawImage(bgImg, new Rectangle(2, 0, this.Width - 4, bgImg.Height), new Rectangle(0, 0, bgImg.Width, bgImg.Height), GraphicsUnit.Pixel);

            // Draw Sides
            e.Graphics.DrawImage(MainWin._manilaBtnSide, 0, 0);
            // The side images sit at x 0 and Width - 2, covering the two-pixel strips the
            // background leaves free at each edge.
            e.Graphics.DrawImage(MainWin._manilaBtnSide, this.Width - 2, 0);

            // Draw Text
            StringFormat sf = new System.Drawing.StringFormat();
            sf.LineAlignment = StringAlignment.Center;
            SolidBrush sb;
            if (mouseDown)
            {
                sb = new SolidBrush(Color.White);
            }
            else
            {
                sb = new SolidBrush(this.ForeColor);
            }
            e.Graphics.DrawString(this.Text, this.Font, sb, stringRect, sf);
            // The StringFormat and brush are created on each paint and disposed here; the shared
            // MainWin bitmaps are not disposed.
            sf.Dispose();
            sb.Dispose();
            // The pressed flag is cleared after each paint, so a later repaint shows the normal
            // look even while the button is still held.
            mouseDown = false;
        }
    }
}
