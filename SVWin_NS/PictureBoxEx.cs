using System;
using System.Windows.Forms;
using System.Drawing;

namespace SVWin_NS
{
    /// <summary>
    /// This is a picture box that paints only Image2, double-buffered, and owns the image that is
    /// assigned to it.
    /// </summary>
    public class PictureBoxEx : PictureBox
    {
        Image Image2_p;
        [System.Runtime.InteropServices.DllImport("user32")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);
        public const int WM_SETREDRAW = 11;
        static ComTool.MyLog Log
        {
            get
            {
                return SVWin.Log;
            }
        }
        public void ClearImage2()
        {
            if (Image2_p != null)
            {
                Image2_p.Dispose();
                Image2_p = null;
            }
        }
        public Image Image2
        {
            get
            {
                return Image2_p;
            }
            set
            {
                // Redraw is switched off while the old image is disposed, so no paint runs against
                // a disposed image. The finally turns redraw back on even if the swap throws.
                SendMessage(this.Handle, WM_SETREDRAW, 0, 0);
                try
                {
                    // The old image is disposed here, so the caller must not use it after
                    // assigning a new one. The same image given again is kept.
                    if (value != Image2_p) ClearImage2();
                    Image2_p = value;
                }
                finally
                {
                    SendMessage(this.Handle, WM_SETREDRAW, 1, 0);
                    this.Invalidate();
                }
            }
        }

        public PictureBoxEx()
        {
            EnableDoubleBuffer();
        }
        private void EnableDoubleBuffer()
        {
            SetStyle(ControlStyles.UserPaint
                | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.DoubleBuffer,
                true);
            UpdateStyles();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // With no Image2, nothing is painted at all, including the base painting.
            if (Image2 == null) return;
            try
            {
                e.Graphics.DrawImage(Image2, Point.Empty);
            }
            catch (Exception ex)
            {
                // A paint error is logged and shown instead of being allowed to propagate out of
                // the paint handler. The image is dropped first, so the repaints while the box is
                // open do not fail again.
                Image2_p = null;
                Log.WriteLine(string.Format("{0}\n{1}", ex.Message, ex.StackTrace));
                MessageBox.Show(string.Format("{0}", ex.Message), "PictureBoxEx", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            base.OnPaint(e);
        }
    }
}
