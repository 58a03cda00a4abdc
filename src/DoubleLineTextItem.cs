/*
 * A slider-list text row that places its text from the measured text size and exposes a click
 * event to subscribers.
 */
using System;
using ARBOControls.PPC.SliderList;
using System.Drawing;
using System.Windows.Forms;

namespace ShoppingList
{
    class DoubleLineTextItem : TextItem
    {
        public string seconderyText;

        public DoubleLineTextItem(SliderList SL): base(SL) 
        { 
            this.seconderyText =""; 
        }


        #region public override void Paint(Graphics g, int Top, int Width)
        /// <summary>
        /// The text starts 6 pixels from the left and half a text line below the row's top; for
        /// example, a 14-pixel line at Top 100 begins at y 107. base.Paint then draws the row.
        /// </summary>
        public override void Paint(Graphics g, int Top, int Width)
        {
            int gapR=3;
            int gapL=0;

            SizeF psize = g.MeasureString(this.Text, this.Font);

            this.textRect = new Rectangle(2 * gapR + gapL, Top + (int)(psize.Height / 2), (int)psize.Width, this.height - 9); //9 allows the text to move around a bit withot the text begin cut off.
            base.Paint(g, Top, Width);
        }
        #endregion //public override void Paint(Graphics g, int Top, int Width)




        public  event EventHandler SelectedItemClicked;

        /// <summary>
        /// Raises SelectedItemClicked for any subscribers; the mouse arguments are not passed on.
        /// </summary>
        protected  void OnMouseUp(MouseEventArgs e)
        {
            if (SelectedItemClicked != null)
            {
                SelectedItemClicked(this, new EventArgs());
            }
        }
    }
}
