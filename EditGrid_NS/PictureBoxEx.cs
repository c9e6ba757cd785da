using ComTool;
using EditGrid_NS;
using GraphicTool;
using System;
using System.Windows.Forms;

namespace EditGrid_NS
{
    public class PictureBoxEx : PictureBox
    {
        private System.Drawing.Image Image2_p;
        // WM_SETREDRAW
        public const int WM_SETREDRAW = 11;
        //SendMessage
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd,
                       int msg, int wParam, int lParam);
        private static MyLog Log { get { return DepRank.Log; } }

        public void ClearImage2()
        {
            if (Image2_p != null)
            {
                Image2_p.Dispose();
                Image2_p = null;
            }
        }

        public System.Drawing.Image Image2
        {
            get
            {
                return Image2_p;
            }
            set
            {
                // Redraw is suspended while the image is swapped so the control never paints a
                // half-replaced state; the finally block always turns it back on.
                SendMessage(this.Handle, WM_SETREDRAW, 0, 0);
                try
                {
                    // The previous image is disposed here, so an image assigned to Image2 is owned
                    // by this control and must not be disposed or reused elsewhere. The same image
                    // given again is kept.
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

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PictureBoxEx()
        {
            EnableDoubleBuffer();
        }

        /// <summary>
        /// ダブルバッファを有効にする。
        /// </summary>
        private void EnableDoubleBuffer()
        {
            //ダブルバッファを有効にし、コントロール スタイルを適切に設定します
            this.SetStyle(
                ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer,
                true);
            this.UpdateStyles();
        }

        // 再描画イベント
        protected override void OnPaint(PaintEventArgs e)
        {
            // Without Image2 nothing is painted, and the base Image is not drawn either.
            if (Image2 == null)
            {
                return;
            }

            try
            {
                // 画像を描画
                e.Graphics.DrawImage(Image2, System.Drawing.Point.Empty);
            }
            catch (Exception ex)
            {
                // The image is dropped first, so the repaints while the box is open do not fail
                // again.
                Image2_p = null;
                Log.WriteLine($"{ex.Message}\n{ex.StackTrace}");
                MessageBox.Show(ex.Message, "PictureBoxEx", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            base.OnPaint(e);
        }
    }
}
