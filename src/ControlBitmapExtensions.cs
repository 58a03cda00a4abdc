/*
 * Extension methods that capture a control's on-screen pixels into a bitmap and return
 * brightness-scaled copies of a bitmap. GetSnapshot reads back from the screen, so the control
 * must be visible and not covered for the copy to show it. AdjustBrightness works directly on
 * locked 24-bit pixel memory, and Brighten and Darken only turn a percentage change into the
 * percentage it expects.
 */
using System.Windows.Forms;
using System.Drawing;
using System;

namespace ShoppingList
{
    public static class ControlBitmapExtensions
    {
        #region Snashot
        //Snapshot
        public static Bitmap GetSnapshot(this Control Control)
        {
            Rectangle boundingRect = new Rectangle(0, 0, Control.Width, Control.Height - 1);
            Bitmap returnBitmap = new Bitmap(boundingRect.Width, boundingRect.Height);
            // The Graphics is disposed before returning, but the bitmap goes to the caller, who
            // owns it.
            Graphics graphicsTo = Graphics.FromImage(returnBitmap);
            // A form's Location is on the screen already; a child's is within its parent.
            Point origin = Control.Parent == null ? Control.Location : Control.Parent.PointToScreen(Control.Location);
            graphicsTo.CopyFromScreen(origin, Point.Empty, boundingRect.Size, CopyPixelOperation.SourceCopy);
            graphicsTo.Dispose();
            return returnBitmap;
        }
        #endregion
        #region  Brightness adjust
        public static Bitmap AdjustBrightness(this Bitmap Bitmap, decimal Percent)
        {
            // Turns the percentage into a multiplier: 150 becomes 1.5 and 80 becomes 0.8.
            Percent = Percent / 100;

            // Works on a clone so the caller's bitmap keeps its pixels; the caller owns the
            // returned copy.
            Bitmap temp = (Bitmap)Bitmap.Clone();

            Rectangle bounds = new Rectangle(0, 0, Bitmap.Width, Bitmap.Height);

            System.Drawing.Imaging.BitmapData bitmapData =
                temp.LockBits(bounds, System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

            unsafe
            {
                byte* imagePointer = (byte*)bitmapData.Scan0;

                int heightInPixels = bitmapData.Height;
                int widthInBytes = bounds.Width * 3;

                // Locked rows are padded to a multiple of four bytes, so the row length is rounded
                // up to match: a width of 5 pixels gives 15 bytes, which rounds up to 16.
                int remainderToRound = (widthInBytes) % 4;
                if (remainderToRound != 0)
                {
                    widthInBytes = widthInBytes + (4 - remainderToRound);
                }


                for (int i = 0; i < bounds.Width * bounds.Height; i++)
                {
                    // Pixel i lies on row i / width and column i % width. Rows start widthInBytes
                    // apart and each pixel takes three bytes.
                    PixelData* data = (PixelData*)(imagePointer + (i / bounds.Width) * widthInBytes + (i % bounds.Width) * 3);

                    // Each channel is scaled and capped at 255: with a factor of 1.5, a red of 200
                    // gives 300 and is stored as 255.
                    data->Red = (byte)Math.Round(Math.Min(data->Red * Percent, 255));
                    data->Green = (byte)Math.Round(Math.Min(data->Green * Percent, 255));
                    data->Blue = (byte)Math.Round(Math.Min(data->Blue * Percent, 255));
                }
            }
            temp.UnlockBits(bitmapData);
            return temp;
        }

        public static Bitmap Brighten(this Bitmap Bitmap, decimal PercentChange)
        {
            // Brighten(20) calls AdjustBrightness with 120, which is a factor of 1.2; Darken(30)
            // likewise passes 70.
            return AdjustBrightness(Bitmap, 100 + PercentChange);
        }

        public static Bitmap Darken(this Bitmap Bitmap, decimal PercentChange)
        {
            return AdjustBrightness(Bitmap, 100 - PercentChange);
        }

        #endregion
        /// <summary>
        /// The field order matches the in-memory byte order of 24bpp RGB pixels, which GDI+ stores
        /// as blue, green, red.
        /// </summary>
        public struct PixelData
        {
            public byte Blue;
            public byte Green;
            public byte Red;
        }
    }

}
