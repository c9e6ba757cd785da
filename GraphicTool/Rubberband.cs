using System.Drawing.Drawing2D;
using System.Drawing;
using System;
using System.Runtime.InteropServices;

namespace GraphicTool
{
    #region 注释
    /*
    SetBkMode 设置背景模式
    STransparent = 1, // Background remains untouched. 背景保持不变。
    Opaque = 2, // Background filled with the current background color before the   text, hatched brush, or pen is drawn.
                文字,阴影笔刷,或钢笔绘制出来后背景填补当前背景的颜色

    DeleteObject()并不是总能成功删除对象的。例如：假如指定的对象还为设备上下文选定，那么Windows就不会删除对象。
    */
    #endregion

    /// <summary>
    /// 画笔类型
    /// </summary>
    public enum PenStyles
    {
        /// <summary>
        /// Values match the Win32 PS_* constants passed straight to CreatePen; GDI draws the dashed
        /// styles only when the width is 1 or less.
        /// </summary>
        PS_SOLID = 0,
        PS_DASH = 1, // -------
        PS_DOT = 2, // .......
        PS_DASHDOT = 3, // _._._._
        PS_DASHDOTDOT = 4, // _.._.._
    }

    /// <summary>
    /// Rectangle，Polygon和Polyline
    /// 函数都可以采用当前手柄的画笔来绘制图形，并用当前的刷子来填充图形　
    /// </summary>
    public class Gdi32
    {
        #region GDI32  API的声明
        //缺省对象
        public const int NULL_BRUSH= 5;	//空刷子，使用此后，则不需要DELETE
        /// <summary>
        /// Inverts the pixels under the drawing, so drawing the same shape twice brings back the
        /// original image; this is why rubber bands can be erased without repainting.
        /// </summary>
        public const int R2_NOT = 6;		//Pixel is the inverse of the screen color.
        public const int TRANSPARENT = 1; // Background remains untouched.  背景保持不变。

        //-----设置背景模式-------------------------
        [DllImport("gdi32.dll")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern int SetBkMode
        (
            IntPtr hDC,  //句柄  
            int iBkMode //样式
        );

        //-----设置绘图模式-------------------------
        [DllImport("gdi32.dll")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern int SetROP2
        (
            IntPtr hDC,  //句柄  
            int enDrawMode //绘图模式
        );

        //------画笔------------
        //========
        [DllImport("gdi32.dll")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern IntPtr CreatePen
        (
            PenStyles enPenStyle,   //类型
            int nWidth,             //笔宽
            int crColor             //颜色
         );
        //==========画刷=============
        [DllImport("gdi32.dll")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern IntPtr CreateSolidBrush
        (
            int crColor             //颜色
         );
        //==========删除内容=============
        [DllImport("gdi32.dll")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern bool DeleteObject
        (
             IntPtr hObject    //句柄
        );
        //============= IntPtr SelectObject(IntPtr hdc, IntPtr hObject) ===========--
        [DllImport("gdi32.dll")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern IntPtr SelectObject
        (
           IntPtr hDC,          //句柄
            IntPtr hObject    //对象
        );
        //============ 内部,即缺省的笔、刷子、字体、位图、调色板和区域//============================
        [DllImport("gdi32.dll")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern IntPtr GetStockObject
        (
           int brStyle      //
        );

        //画线=========笔绘图,而不包括填充
        //void WINAPI MoveToEx( HDC hDC,int X, int Y, LPPOINT lpPoint)
        [DllImport("gdi32.dll")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern void MoveToEx
        (
             IntPtr hDC,
             int X,
             int Y,
             IntPtr oldp
         );

        //void WINAPI LineTo( HDC hDC, int nXEnd, int nYEnd)
        [DllImport("gdi32.dll")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern bool LineTo
        (
             IntPtr hDC,
             int nXEnd,
             int nYEnd
         );

        //自身有笔和刷子机进行绘图！
        //BOOL WINAPI Rectangle( HDC hDC, int Left, int Top, int Right, int Bottom)
        [DllImport("gdi32.dll")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern void Rectangle
        (
            IntPtr hDC,
            int x1,
            int y1,
            int x2,
            int y2
         );

        //使用scan填充的方式来绘图(WINDING,ALTERNATE)
        //int WINAPI Polygon( HDC hDC, const POINT FAR* lpPoints, int nCount)
        [DllImport("gdi32.dll")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern int Polygon
        (
            IntPtr hDC,
            Point[] points,
            int cPoints
         );

        //Polyline--画直线---
        //int WINAPI Polyline( HDC hDC, const POINT FAR* lpPoints, int nCount)
        [DllImport("gdi32.dll")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern int Polyline
        (
            IntPtr hDC,
            Point[] points,
            int cPoints
         );

        //change to color value
        public static int RGB(int R, int G, int B)
        {
            // COLORREF packs red in the low byte and blue in the third, the opposite of
            // Color.ToArgb. E.g. RGB(255, 0, 0) = 0x0000FF.
            return R | (G << 8) | (B << 16);
        }

        public static int ValueR(int color)
        {
            return color & 0xFF;
        }

        public static int ValueG(int color)
        {
            return (color >> 8) & 0xFF;
        }

        public static int ValueB(int color)
        {
            return (color >> 16) & 0xFF;
        }
        #endregion

        #region  ------- 功能函数---------

        //-----------------------------------------------
        /// <summary>
        /// 绘图功能
        /// </summary>
        /// <param name="hDC">绘图的外包设备的句柄</param>
        /// <param name="xs">开始点X方向的值</param>
        /// <param name="ys">开始点Y方向的值</param>
        /// <param name="xe">最后一点X方向的值</param>
        /// <param name="ye">最后一点Y方向的值</param>
        public static void DrawLine(IntPtr hDC, int xs, int ys, int xe, int ye)
        {
            // Polyline with two points draws using whatever pen is currently selected into hDC,
            // and leaves the current position unchanged.
            Point[] pts = { new Point(xs, ys), new Point(xe, ye) };
            Polyline(hDC, pts, pts.Length);
        }
        #endregion

    }

    #region  ---Rubberband类--橡皮筋的效果，可以取消　由（ｓｔａｒｔ/ｅｎｄ)差分算法中的　差　实现！-----
    /// <summary>
    /// 描述:QBand 橡皮筋效果
    /// </summary>
    public class Rubberband
    {
        /// <summary>
        /// Stored as a COLORREF so it can go straight to CreatePen. Under R2_NOT the pen color has
        /// no effect on the result, since each pixel is simply inverted.
        /// </summary>
        private int PenColor_RGB = Gdi32.RGB(0, 0, 0);

        private int BackColor_RGB = Gdi32.RGB(0, 0, 0);

        /// <summary>
        /// PenWidth defaults to 0, which GDI draws as a one-pixel line.
        /// </summary>
        public Rubberband()
	    {
	    }
         /// <summary>
        /// 参考GDI+ 的Pen

        /// </summary>
        public PenStyles PenStyle { get; set; }

        /// <summary>
        /// 参考GDI+ 的Pen
        /// </summary>
        public int PenWidth { get; set; }



        /// <summary>
        /// 参考GDI+ 的Pen
        /// </summary>
        public Color PenColor
        {
            // Alpha is dropped; the getter always returns a fully opaque color.
            set { PenColor_RGB = Gdi32.RGB(value.R, value.G, value.B); }
            get { return Color.FromArgb(Gdi32.ValueR(PenColor_RGB), Gdi32.ValueG(PenColor_RGB), Gdi32.ValueB(PenColor_RGB)); }

        }

        /// <summary>
        /// 参考GDI+ 的Brush
        /// </summary>
        public Color BackColor
        {
            // Not used by any of the draw methods shown.
            set { BackColor_RGB = Gdi32.RGB(value.R, value.G, value.B); }
            get { return Color.FromArgb(Gdi32.ValueR(BackColor_RGB), Gdi32.ValueG(BackColor_RGB), Gdi32.ValueB(BackColor_RGB)); }
        }





        //-----------------------
        /// <summary>
        /// 绘制 线
        /// </summary>
        public void DrawLine(Graphics gr,int x1, int y1, int x2, int y2)
        {
            // GetHdc locks the Graphics: no GDI+ calls on gr are allowed until ReleaseHdc in the
            // finally block.
            IntPtr hDC= gr.GetHdc();
            try
            {
                //创建 指定样式，宽度和颜色的逻辑钢笔。
                //使用SelectObject返回句柄指向之前在这个设备上下文中方案中的画笔。
                IntPtr hOldPen = Gdi32.SelectObject(hDC,Gdi32.CreatePen(PenStyle, PenWidth, PenColor_RGB));
                //-----------------合并绘图前景颜色-------------------
                int nOldMode = Gdi32.SetROP2(hDC, Gdi32.R2_NOT);

                //移动当前位置
                Gdi32.MoveToEx(hDC, x1, y1, System.IntPtr.Zero);
                //LineTo线到当前位置:MoveToEx:设置当前位置
                Gdi32.LineTo(hDC, x2, y2);
                //-----------------合并绘图前景颜色-------------------
                Gdi32.SetROP2(hDC, nOldMode); // restore previous drawing mode

                //选择上一笔
                Gdi32.DeleteObject(Gdi32.SelectObject(hDC,hOldPen));
            }
            finally { gr.ReleaseHdc(hDC); }
        }

        /// <summary>
        /// 绘制 矩形
        /// </summary>
        public void DrawRectangle(Graphics gr, int x1, int y1, int x2, int y2)
        {
            // To erase a rectangle, call again with the same corners; R2_NOT inverts the same
            // pixels back.
            IntPtr hDC = gr.GetHdc();
            try
            {
                //-------------笔和画刷---------
                IntPtr hOldBrush = Gdi32.SelectObject(hDC,Gdi32.GetStockObject(Gdi32.NULL_BRUSH));
                // The new pen is selected before the raster mode changes, and the old pen is put
                // back before the new one is deleted, since GDI does not delete an object still
                // selected into a DC.
                IntPtr hOldPen = Gdi32.SelectObject(hDC,Gdi32.CreatePen(PenStyle, PenWidth, PenColor_RGB));
                //------------背景------------
                //指定背景模式
                int nOldBackMode = Gdi32.SetBkMode(hDC, Gdi32.TRANSPARENT);
                //-----------------合并绘图前景颜色-------------------
                int nOldMode = Gdi32.SetROP2(hDC, Gdi32.R2_NOT);
                //-----------绘制---------------------------
                Gdi32.Rectangle(hDC, x1, y1, x2, y2);
                //-----------------合并绘图前景颜色-------------------
                Gdi32.SetROP2(hDC, nOldMode); // restore previous drawing mode
 
                //--------------恢复背景模式----------------------
                Gdi32.SetBkMode(hDC, nOldBackMode);
                //上一支笔
                Gdi32.DeleteObject(Gdi32.SelectObject(hDC,hOldPen));
                //上一只画刷
                Gdi32.SelectObject(hDC, hOldBrush);
            }
            finally { gr.ReleaseHdc(hDC); }
        }

        /// <summary>
        /// 绘制 多边型
        /// </summary>
        public void DrawPolygon(Graphics gr, Point[] points)
        {
            // The points must repeat the previous call's points exactly, or erasing leaves stray
            // pixels; an empty array draws nothing.
            IntPtr hDC = gr.GetHdc();
            try
            {
                //-------------笔和画刷---------
                IntPtr hOldBrush = Gdi32.SelectObject(hDC, Gdi32.GetStockObject(Gdi32.NULL_BRUSH));
                // The stock null brush is selected above, so Polygon draws only the outline; a
                // stock object must never be deleted, so only the pen is deleted later.
                IntPtr hOldPen = Gdi32.SelectObject(hDC, Gdi32.CreatePen(PenStyle, PenWidth, PenColor_RGB));
                //------------背景------------
                //指定背景模式
                int nOldBackMode = Gdi32.SetBkMode(hDC, Gdi32.TRANSPARENT);
                //-----------------合并绘图前景颜色-------------------
                int nOldMode = Gdi32.SetROP2(hDC, Gdi32.R2_NOT);
                //-----------绘制---------------------------
                Gdi32.Polygon(hDC, points, points.Length);
                //-----------------合并绘图前景颜色-------------------
                Gdi32.SetROP2(hDC, nOldMode); // restore previous drawing mode

                //--------------恢复背景模式----------------------
                Gdi32.SetBkMode(hDC, nOldBackMode);
                //上一支笔
                Gdi32.DeleteObject(Gdi32.SelectObject(hDC, hOldPen));
                //上一只画刷
                Gdi32.SelectObject(hDC, hOldBrush);
            }
            finally 
            { 
                // Runs even if a GDI call throws, so gr is always unlocked.
                gr.ReleaseHdc(hDC); 

            }
        }
      

    
    }
    #endregion
}
