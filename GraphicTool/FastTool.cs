/*
 * Wraps a native library for curve intersection, for affine point transforms between logical
 * PointD coordinates and device Point pixels, and for batched curve drawing onto a GDI device
 * context. The LPtoDP and DPtoLP helpers pass a MatrixD's six elements to FastSetMatrixElements
 * right before each transform call, because the native transform entry points take no matrix
 * argument of their own. DPtoLP first inverts a clone, so the caller's matrix is left unchanged.
 * The Size and length overloads reuse the array overloads on two points and take differences. The
 * drawing entry points all take the same iDrawing integer as their first argument, which ties
 * those calls to one drawing.
 */
using System;
using ContourTool.Data;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Security;

#region 注意事项
/*
 * 注意:加 static
 * static 关键字在类中的作用是静态的，该字段或者方法不需要实例化就可以直接使用----顾名思义，静态字段在类不实例化的情况下可以始终保持5，
 * 而实例字段在下次实例化时会变成默认值0，静态方法不需要实例化就可以调用它，而实例方法必须先实例化。
 * */
#endregion

namespace GraphicTool
{
    public static class FastTool
    {
        #region 返回简单几何图像的　结果
        /// <summary>
        /// pdsR is marshalled as an [Out] array, so the caller must allocate it beforehand with
        /// room for whatever the native side writes.
        /// </summary>
        [DllImport("FastTool.dll")]
        [SuppressUnmanagedCodeSecurity]
        public static extern int FastGetCrossPoints
        (
            [In]Int32 length1,
            [In]PointD[] pds1,
            [In]Int32 length2,
            [In]PointD[] pds2,
            [Out]PointD[] pdsR
        );


        #endregion
        #region  ------------------------------------------------------------
        /*
        *     ------- 几何变化-----------
        * 描述 　 本方法结合GDI功能，实现曲线的缩放，移动，旋转
        * 
        * Elements:  (m11,m12,,m21,m22,offsetX,offsetY)
        * 仿射变换 6个参数
        * [   m11,m12,0
        *    ,m21,m22,0
        *    ,offsetX,offsetY,1]
        */

        [DllImport("FastTool.dll")]
        [SuppressUnmanagedCodeSecurity]
        public static extern void FastSetMatrixElements
        (
            [In] double[] elements
         );

        /// <summary>
        /// Takes no matrix, so callers must set the elements through FastSetMatrixElements first,
        /// as the LPtoDP point overload does.
        /// </summary>
        [DllImport("FastTool.dll")]
        [SuppressUnmanagedCodeSecurity]
        public static extern System.Drawing.Point FastTransformPoint1
        (
           [In]PointD pf
        );

        [DllImport("FastTool.dll")]
        [SuppressUnmanagedCodeSecurity]
        public static extern PointD FastTransformPoint2
        (
            [In]System.Drawing.Point pt
         );

        /// <summary>
        /// length tells the native side how many elements to read; the wrappers pass pds.Length and
        /// preallocate pts with that same length, since an [Out] array is not created by the call.
        /// </summary>
        [DllImport("FastTool.dll")]
        [SuppressUnmanagedCodeSecurity]
        public static extern void FastTransformPoints1
        (
            [In] Int32 length,
            [In] PointD[] pds,
            [Out] System.Drawing.Point[] pts
         );

        [DllImport("FastTool.dll")]
        [SuppressUnmanagedCodeSecurity]
        public static extern void FastTransformPoints2
        (
            [In] Int32 length,
            [In] System.Drawing.Point[] pts,
            [Out] PointD[] pds
         );

        public static System.Drawing.Point[] LPtoDP(PointD[] pds, MatrixD aMatrix)
        {
            // Must come before the transform call, which has no matrix parameter.
            FastSetMatrixElements(aMatrix.Elements);
            System.Drawing.Point[] pts = new System.Drawing.Point[pds.Length];
            FastTransformPoints1(pds.Length, pds, pts);

            return pts;
        }

        public static System.Drawing.Point LPtoDP(PointD pf, MatrixD aMatrix)
        {
            FastSetMatrixElements(aMatrix.Elements);
            return FastTransformPoint1(pf);
        }

        public static System.Drawing.Size LPtoDP(SizeD size, MatrixD aMatrix)
        {

            // Transforms the origin and (Width, Height), then takes absolute coordinate
            // differences so the matrix offset cancels; for example, scale 2 with offset (10,10)
            // maps (0,0) to (10,10) and (3,4) to (16,18), giving Size(6,8).
            System.Drawing.Point[] pts = LPtoDP(new PointD[] 
                { new PointD(0, 0), new PointD(size.Width, size.Height) }
                ,aMatrix);

            return new System.Drawing.Size(Math.Abs(pts[1].X - pts[0].X), Math.Abs(pts[1].Y - pts[0].Y));
        }

        public static int LPtoDP(double length, MatrixD aMatrix)
        {
            System.Drawing.Point[] pts = LPtoDP(new PointD[] 
                { new PointD(0, 0), new PointD(length, length) }
                ,aMatrix);

            // Only the X difference is returned, so the Y scale does not affect the result; with
            // scale (2,3), length 5 gives 10.
            return Math.Abs(pts[1].X - pts[0].X);
        }

        //----------------DP->LP---------
        public static PointD[] DPtoLP(System.Drawing.Point[] pts, MatrixD aMatrix)
        {
            // Clone before Invert: Invert changes the matrix in place, and inverting aMatrix
            // directly would alter the caller's transform.
            MatrixD inverse = aMatrix.Clone(); inverse.Invert();

            FastSetMatrixElements(inverse.Elements);
            PointD[] pds = new PointD[pts.Length];
            FastTransformPoints2(pts.Length, pts, pds);

            return pds;
        }

        public static PointD DPtoLP(System.Drawing.Point pt, MatrixD aMatrix)
        {
            MatrixD inverse = aMatrix.Clone(); inverse.Invert();
            FastSetMatrixElements(inverse.Elements);

            return FastTransformPoint2(pt);
        }

        public static SizeD DPtoLP(System.Drawing.Size size, MatrixD aMatrix)
        {
            PointD[] pds = DPtoLP(new System.Drawing.Point[] 
                { new System.Drawing.Point(0, 0), new System.Drawing.Point(size.Width, size.Height) }
                ,aMatrix);

            // Same difference trick through the inverse; with scale 2 and offset (10,10), (0,0)
            // maps to (-5,-5) and (6,8) to (-2,-1), so Size(6,8) becomes SizeD(3,4).
            return new SizeD(Math.Abs(pds[1].X - pds[0].X), Math.Abs(pds[1].Y - pds[0].Y));
        }

        public static double DPtoLP(int length, MatrixD aMatrix)
        {
            PointD[] pds = DPtoLP(new System.Drawing.Point[] 
                { new System.Drawing.Point(0, 0), new System.Drawing.Point(length, length) }
                ,aMatrix);


            // As in the logical length overload, only the X difference is used.
            return  Math.Abs(pds[1].X - pds[0].X);
        }

        #endregion  ------------------------------------------------------------


        #region  -----曲线绘　图-----------
        /// <summary>
        /// elements uses the same six-value order as MatrixD.Elements: M11, M12, M21, M22, OffsetX,
        /// OffsetY.
        /// </summary>
        [DllImport("FastTool.dll")]
        [SuppressUnmanagedCodeSecurity]
        public static extern void FastInitializeDraw
        (
            [In]Int32 iDrawing,
            [In]double[] elements,
            [In]Int32 pointCount,
            [In]Int32 lineCount,
            [In]Int32 cl,
            [In]Int32 ct,
            [In]Int32 cr,
            [In]Int32 cb
        );

        [DllImport("FastTool.dll")]
        [SuppressUnmanagedCodeSecurity]
        public static extern void FastSetLineInfo1
        (
            [In]Int32 iDrawing,
            [In]Int32 index,
            [In]Boolean isShow,
            [In]Int32 penColor,
            [In]Int32 zOrder,
            [In]double value
        );

        [DllImport("FastTool.dll")]
        [SuppressUnmanagedCodeSecurity]
        public static extern void FastSetLineInfo2
        (
            [In]Int32 iDrawing,
            [In]Int32 index,
            [In]Int32 length,
            [In]PointD[] pds
          );

        [DllImport("FastTool.dll")]
        [SuppressUnmanagedCodeSecurity]
        public static extern void FastDrawAllLines
        (
             [In]Int32 iDrawing,
             [In]IntPtr hDC,
             [In]Boolean isShow,
             [In]Int32 penWidth
        );

        [DllImport("FastTool.dll")]
        [SuppressUnmanagedCodeSecurity]
        public static extern void FastDrawAllPoints
        (
            [In]Int32 iDrawing,
            [In]IntPtr hDC,
            [In]Boolean isShow,
            [In]Int32 penWidth,
            [In]Int32 circleR
        );

        [DllImport("FastTool.dll")]
        [SuppressUnmanagedCodeSecurity]
        public static extern void FastDrawAllFirstPoints
        (
            [In]Int32 iDrawing,
            [In]IntPtr hDC,
            [In]Boolean isShow,
            [In]Int32 penColor,
            [In]Int32 penWidth,
            [In]Int32 circleR
        );

        [DllImport("FastTool.dll")]
        [SuppressUnmanagedCodeSecurity]
        public static extern System.Drawing.Point FastDrawAllContourValues
        (
            [In]Int32 iDrawing,
            [In]IntPtr hDC,
            [In]Boolean isShow,
            [In]Int32 textColor,
            [In]IntPtr hFont,
            [In]Int32 fontHeight,
            [In]Int32 distR
        );

        [DllImport("FastTool.dll")]
        [SuppressUnmanagedCodeSecurity]
        public static extern void FastTerminateDraw
        (
            [In]Int32 iDrawing
        );

        #endregion   -----曲线绘　图-----------

    }
}
