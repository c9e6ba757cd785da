/*
 * Provides static geometry helpers for flat point data: scaling value arrays, normalising angles,
 * rotating and zooming points about a center, bounding rectangles, segment crossings, and cutting
 * a polyline at a rectangle's edges. Clip sits at the top of one chain: it classifies each vertex
 * with CheckRectin and asks Intersect for the crossings of each segment with the rectangle's
 * closed outline. Intersect calls CrossPoint2, which rotates through RotateAt and RotateAtRad. The
 * list overloads of RotateAtRad, RotateAt and Zoom overwrite the caller's elements, while the
 * single-point overloads return new values. Shared tolerances and unit factors are constants at
 * the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace ContourTool.Data
{
    public static class Tool
    {

        /// <summary>
        /// デジタル情報（整数）から実距離（浮動小数点）に換算する
        /// </summary>
        /// <param name="src"></param>
        /// <param name="factor"></param>
        /// <returns></returns>
        public static float[] Multiply(float[] src, double factor)
        {
            // The result is a new array of the same length, so src is left unchanged; for example
            // {2, 5} with factor 0.5 gives {1, 2.5}, and each product is narrowed back to float.
            float[] dst = new float[src.Length];
            for (int i = 0; i < src.Length; i++)
            {
                dst[i] = (float)(src[i] * factor);
            }
            return dst;
        }


        /// <summary>
        /// 角度を-180から180度の範囲にする
        /// </summary>
        public static double AdjustAngle(double deg)
        {
            // Both ends stay reachable, so the result lies in [-180, 180]: 540 becomes 180 after
            // one subtraction because 180 is not greater than 180, and -540 becomes -180.
            while (deg < -180)
                deg += 360;
            while (deg > 180)
                deg -= 360;
            return deg;
        }
        public static double AdjustAnglePlus(double deg)
        {
            // Unlike AdjustAngle, the range here is half-open [0, 360): -30 becomes 330, and 360
            // becomes 0.
            while (deg < 0)
                deg += 360;
            while (deg >= 360)
                deg -= 360;
            return deg;
        }

        /// <summary>
        /// 水平回転角から鉛直回転角に変換
        /// </summary>
        /// <param name="deg"></param>
        /// <returns></returns>
        public static double ReverseHorizontalAngle(double deg)
        {
            // Worked trace for 30: deg becomes -30, -cos(-30°) is about -0.866, acos gives 150,
            // and since -30 lies in (-180, 0) the sign flips to -150, so the method returns 150;
            // for -30 it returns -150.
            deg = AdjustAngle(-deg);
            double ang = AdjustAngle(Math.Acos(-Math.Cos(deg / 180 * Math.PI)) / Math.PI * 180);
            if (deg > -180 && deg < 0)
                ang = -ang;
            return -AdjustAngle(ang);
        }
        /// <summary>
        /// 鉛直回転角から水平回転角に変換
        /// </summary>
        /// <param name="deg"></param>
        /// <returns></returns>
        public static double ReverseVerticalAngle(double deg)
        {
            deg = AdjustAngle(-deg);
            // Asin only yields -90..90, so the check below mirrors the result into the outer half
            // when |deg| is between 90 and 180. Trace for 120: deg becomes -120, asin(0.866) gives
            // 60, a is 120 so ang becomes 180 - 60 = 120, and the method returns -120.
            double ang = AdjustAngle(Math.Asin(-Math.Sin(deg / 180 * Math.PI)) / Math.PI * 180);
            double a = Math.Abs(deg);
            if (a > 90 && a < 180)
                ang = Math.Sign(ang) * (180 - Math.Abs(ang));
            return -AdjustAngle(ang);
        }


        /// <summary>
        /// 指定した座標(回転角 ラジアン)で回転する(座標内の全ての点をそれぞれ回転)
        /// </summary>
        /// <param name="rad"></param>
        /// <param name="center"></param>
        /// <param name="pds"></param>
        public static void RotateAtRad(double rad, PointD center, IList<PointD> pds)
        {
            // With a zero angle the list is left untouched and no trigonometry is computed.
            if (rad == 0)
                return;
            var cx = center.X;
            var cy = center.Y;
            var cos = Math.Cos(rad);
            var sin = Math.Sin(rad);
            for (int i = 0; i < pds.Count; i++)
            {
                // Each point is shifted so the center is the origin, turned with the standard
                // rotation matrix, then shifted back; turning (1, 0) about (0, 0) by π/2 gives (0,
                // 1), i.e. a positive angle turns +X toward +Y.
                var dx = pds[i].X - cx;
                var dy = pds[i].Y - cy;
                pds[i] = new PointD(
                    dx * cos - dy * sin + cx,
                    dx * sin + dy * cos + cy);
            }
        }
        public static PointD RotateAtRad(double rad, PointD center, PointD pd)
        {
            // A zero angle returns the input point itself.
            if (rad == 0)
                return pd;
            var cx = center.X;
            var cy = center.Y;
            var cos = Math.Cos(rad);
            var sin = Math.Sin(rad);
            var dx = pd.X - cx;
            var dy = pd.Y - cy;
            return new PointD(
                dx * cos - dy * sin + cx,
                dx * sin + dy * cos + cy);
        }
        /// <summary>
        /// 指定した座標(回転角 度)で回転する(座標内の全ての点をそれぞれ回転)
        /// </summary>
        /// <param name="deg"></param>
        /// <param name="center"></param>
        /// <param name="pds"></param>
        public static void RotateAt(double deg, PointD center, IList<PointD> pds)
        {
            // Degrees are converted to radians before delegating, so 90 becomes π/2.
            RotateAtRad(deg / 180 * Math.PI, center, pds);
        }
        /// <summary>
        /// 指定した座標(回転角 度)で回転する
        /// </summary>
        /// <param name="deg"></param>
        /// <param name="center"></param>
        /// <param name="pd"></param>
        public static PointD RotateAt(double deg, PointD center, PointD pd)
        {
            return RotateAtRad(deg / 180 * Math.PI, center, pd);
        }





        /// <summary>
        /// 指定した座標(拡大率)で拡大/縮小する(座標内の全ての点をそれぞれ移動)
        /// </summary>
        public static void Zoom(double factor, PointD center, IList<PointD> pds)
        {
            var cx = center.X;
            var cy = center.Y;
            for (int i = 0; i < pds.Count; i++)
            {
                // Each point's offset from the center is multiplied by factor, so the center
                // itself never moves; for factor 2 and center (1, 1), the point (2, 3) becomes (3,
                // 5).
                pds[i] = new PointD(
                    (pds[i].X - cx) * factor + cx,
                    (pds[i].Y - cy) * factor + cy);
            }
        }

        /// <summary>
        /// 指定した座標(拡大率)で拡大/縮小する(座標内の全ての点をそれぞれ移動)
        /// </summary>
        public static PointD Zoom(double factor, PointD center, PointD pd)
        {
            var cx = center.X;
            var cy = center.Y;
            return new PointD(
                (pd.X - cx) * factor + cx,
                (pd.Y - cy) * factor + cy);
        }


        /// <summary>
        /// 回転後の座標を囲むRectangle
        /// </summary>
        /// <param name="deg"></param>
        /// <param name="center"></param>
        /// <param name="pds"></param>
        /// <returns></returns>
        public static RectangleD GetBoundsAfterRotation(double deg, PointD center, PointD[] pds)
        {
            // The array passed in is rotated in place, so after the call the caller's pds hold the
            // rotated coordinates; the array needs at least one element because pds[0] seeds the
            // extremes.
            RotateAt(deg, center, pds);
            var minX = pds[0].X;
            var maxX = pds[0].X;
            var minY = pds[0].Y;
            var maxY = pds[0].Y;
            for (int i = 1; i < pds.Length; i++)
            {
                minX = Math.Min(minX, pds[i].X);
                maxX = Math.Max(maxX, pds[i].X);
                minY = Math.Min(minY, pds[i].Y);
                maxY = Math.Max(maxY, pds[i].Y);
            }
            return new RectangleD(minX, minY, maxX - minX, maxY - minY);
        }

        /// <summary>
        /// 線分の交点を取る. 
        /// http://codereview.stackexchange.com/questions/99001/optimize-cross-points-of-a-number-of-line-segments
        /// void IntersectionCalculator::getIntersections(std::vector<Vector2f>& vLines, std::vector<Vector2f>& output)
        /// の修正版
        /// 線分(point1s, point1e)と線分(point2s, point2e)の交点を求める。
        /// 4座標から求めるのは処理が速いのと、voidで返してIList&（というかC++の参照引数）にすると
        /// アクセスが面倒だったので。
        /// C++のコードでは線分は単線ならひとつの配列で引きずっているように見えたので
        /// ひとまず線分の開始座標と終了座標に分けた。
        /// </summary>
        public static PointD CrossPoint(PointD point1s, PointD point1e, PointD point2s, PointD point2e)
        {
            // The second segment is rotated by -ang about point1s, which lays the first segment on
            // the horizontal line y = point1s.Y running from point1s.X to point1s.X + lg; the
            // crossing test then only needs Y signs and one interpolation.
            double ang = PointD.GetAngle(point1s.X, point1s.Y, point1e.X, point1e.Y);
            double lg = point1s.Distance(point1e);
            PointD[] pds = new[] { point2s, point2e };
            RotateAt(-ang, point1s, pds);
            PointD p1 = pds[0];
            PointD p2 = pds[1];
            // Equal Ys mean the rotated second segment runs parallel to the first and is skipped;
            // a product of the two Y offsets that is zero or negative means its endpoints sit on
            // opposite sides of the line or touch it.
            if (p1.Y != p2.Y
                && ((p1.Y - point1s.Y) * (p2.Y - point1s.Y) <= 0.0))
            {
                // Line intersection
                double ix = p1.X + ((p2.X - p1.X) * (point1s.Y - p1.Y)) / (p2.Y - p1.Y);
                // The strict comparisons reject a crossing that falls exactly on either end of the
                // first segment. Example: first segment (0,0)-(10,0) and second (5,-2)-(5,2) give
                // ix = 5, which passes, and (5,0) is rotated back and returned.
                if (point1s.X < ix && ix < point1s.X + lg)
                {
                    return RotateAt(ang, point1s, new PointD(ix, point1s.Y));
                }
            }
            // PointD.Empty is the no-crossing result that callers test through IsEmpty.
            return PointD.Empty;
        }

        /// <summary>
        /// 線分の交点を取る. 
        /// http://codereview.stackexchange.com/questions/99001/optimize-cross-points-of-a-number-of-line-segments
        /// void IntersectionCalculator::getIntersections(std::vector<Vector2f>& vLines, std::vector<Vector2f>& output)
        /// の修正版
        /// 線分(point1s, point1e)と線分(point2s, point2e)の交点を求める。
        /// 4座標から求めるのは処理が速いのと、voidで返してIList&（というかC++の参照引数）にすると
        /// アクセスが面倒だったので。
        /// C++のコードでは線分は単線ならひとつの配列で引きずっているように見えたので
        /// ひとまず線分の開始座標と終了座標に分けた。
        /// </summary>
        public static PointD CrossPoint2(PointD point1s, PointD point1e, PointD point2s, PointD point2e)
        {
            double ang = PointD.GetAngle(point1s.X, point1s.Y, point1e.X, point1e.Y);
            double lg = point1s.Distance(point1e);
            PointD[] pds = new[] { point2s, point2e };
            RotateAt(-ang, point1s, pds);
            PointD p1 = pds[0];
            PointD p2 = pds[1];
            if (p1.Y != p2.Y
                && ((p1.Y - point1s.Y) * (p2.Y - point1s.Y) <= 0))
            {
                // Line intersection
                double ix = p1.X + ((p2.X - p1.X) * (point1s.Y - p1.Y)) / (p2.Y - p1.Y);
                // The only difference from CrossPoint is these inclusive bounds, so a crossing at
                // either end of the first segment, such as a corner of a clipping outline, is
                // still returned.
                if (point1s.X <= ix && ix <= point1s.X + lg)
                {
                    return RotateAt(ang, point1s, new PointD(ix, point1s.Y));
                }
            }
            return PointD.Empty;
        }


        /// <summary>
        /// 指定した点が、指定した矩形の内側か外側かのチェックをする
        /// </summary>
        /// <param name="aClipRect"></param>
        /// <param name="pd"></param>
        /// <returns></returns>
        public static int CheckRectin(RectangleD aClipRect, PointD pd)
        {
            // Returns 1 when Contains accepts the point, 0 when such a point also lies on any of
            // the four edge lines, and -1 otherwise; Clip relies on 0 neither keeping nor breaking
            // a piece.
            int rtn = aClipRect.Contains(pd) ? 1 : -1;
            if (rtn == 1)
            {
                if (pd.X == aClipRect.Left || pd.X == aClipRect.Right ||
                    pd.Y == aClipRect.Top || pd.Y == aClipRect.Bottom)
                {
                    rtn = 0;
                }
            }
            return rtn;
        }

        /// <summary>
        /// 指定した矩形の座標と線分の座標配列の交点座標配列の抽出
        /// ※交点は全辺抽出
        /// </summary>
        /// <param name="clippds"></param>
        /// <param name="points"></param>
        /// <param name="pointe"></param>
        /// <returns></returns>
        public static IList<PointD> Intersect(PointD[] clippds, PointD points, PointD pointe)
        {
            // Keying by distance from points orders the crossings from nearest to farthest along
            // the segment, and a corner reported by both adjoining edges lands on the same key and
            // is kept once.
            SortedList<double, PointD> crossings = new SortedList<double, PointD>();

            // clippds is treated as a closed outline, each consecutive pair being one edge, so its
            // last element repeats the first.
            for (int j = 0; j < clippds.Length - 1; j++)
            {
                // The clip edge is the first segment here, so crossings at the outline's corners
                // count while the probed segment's ends are checked with CrossPoint2's
                // tolerance-free test.
                PointD cross = CrossPoint2(clippds[j], clippds[j + 1], points, pointe);
                if (!cross.IsEmpty)
                {
                    double distance = points.Distance(cross);
                    if (!crossings.ContainsKey(distance))
                    {
                        crossings.Add(distance, cross);
                    }
                }
            }
            // Example: a segment from (0, 5) to (20, 5) through a rectangle spanning x 5..15
            // yields two crossings at distances 5 and 15, listed in that order.
            return crossings.Values;
        }



        /// <summary>
        /// 矩形の交点に座標配列を補正して分離していく。
        /// 輪郭線情報を１つずつ連結していきリスト形式に格納
        /// </summary>
        /// <param name="inside"></param>
        /// <param name="clipRect"></param>
        /// <param name="pds"></param>
        /// <returns></returns>
        public static List<List<PointD>> Clip(bool inside, RectangleD clipRect, IList<PointD> pds)
        {
            var ls = new List<List<PointD>>();
            var ss = new List<PointD>();
            // The five corners form a closed outline in Intersect's format, ending where it
            // started.
            PointD[] clippds = { 
                                   new PointD(clipRect.Left,clipRect.Top),
                                   new PointD(clipRect.Left,clipRect.Bottom),
                                   new PointD(clipRect.Right,clipRect.Bottom),
                                   new PointD(clipRect.Right,clipRect.Top),
                                   new PointD(clipRect.Left,clipRect.Top),
                               };
            // keepState is the state whose points are kept, and breakState is the state that ends
            // the current piece. With inside set, points outside the rectangle are kept. Points on
            // an edge (0) neither add nor break.
            var breakState = inside ? 1 : -1;
            var keepState = inside ? -1 : 1;
            // Each segment from pds[i] to pds[i + 1] is handled once: first its start vertex is
            // kept or ends the current piece, then its crossings with the outline are added. With
            // fewer than two points the loop does not run.
            for (int i = 0; i < pds.Count - 1; i++)
            {
                var state = CheckRectin(clipRect, pds[i]);
                if (state == keepState)
                {
                    ss.Add(pds[i]);
                }
                else if (state == breakState && ss.Count > 0)
                {
                    ls.Add(ss);
                    ss = new List<PointD>();
                }
                // Crossings come back nearest-first, so they are added in travel order along the
                // segment.
                var iv = Intersect(clippds, pds[i], pds[i + 1]);
                for (int j = 0; j < iv.Count; j++)
                {
                    var item = iv[j];
                    // With inside set, a segment that meets the outline twice passes through the
                    // rectangle: the piece is closed after the first crossing, so the stretch
                    // between entry and exit is dropped and the exit crossing starts a new piece.
                    if (inside && j == 1 && ss.Count > 0)
                    {
                        ls.Add(ss);
                        ss = new List<PointD>();
                    }
                    var b = item.Distance(pds[i]);
                    var b2 = item.Distance(pds[i + 1]);
                    // A crossing within EpsilonDist of either endpoint is not added, so a vertex
                    // lying on the edge is not followed by a near-duplicate crossing point.
                    if (b >= EpsilonDist && b2 >= EpsilonDist)
                    {
                        ss.Add(item);
                    }
                }
            }
            if (pds.Count > 0)
            {
                // The loop only classified start vertices, so the final vertex is checked here and
                // appended if it is in the kept state.
                var state = CheckRectin(clipRect, pds[pds.Count - 1]);
                if (state == keepState)
                {
                    ss.Add(pds[pds.Count - 1]);
                }
            }
            // The open piece is stored last; an input with no kept points and no crossings returns
            // an empty list.
            if (ss.Count > 0)
            {
                ls.Add(ss);
            }
            return ls;
        }


        /// <summary>
        /// 座標配列から包含する矩形の取得
        /// </summary>
        /// <param name="pds"></param>
        /// <returns></returns>
        public static RectangleD GetBounds(IList<PointD> pds)
        {
            double l;
            double r;
            // An empty list yields RectangleD.Empty instead of reading pds[0].
            if (pds.Count <= 0)
            {
                return RectangleD.Empty;
            }
            else
            {
                l = r = pds[0].X;
                double t;
                double b;
                t = b = pds[0].Y;
                for (int i = 1; i < pds.Count; i++)
                {
                    l = Math.Min(l, pds[i].X);
                    t = Math.Min(t, pds[i].Y);
                    r = Math.Max(r, pds[i].X);
                    b = Math.Max(b, pds[i].Y);
                }
                // Left, top, right and bottom are the coordinate extremes, so a single point gives
                // a rectangle of zero width and height.
                return RectangleD.FromLTRB(l, t, r, b);
            }
        }



        /// <summary>
        /// インチ（Inch）をミリメートル（Millimeter）に換算するときの係数
        /// </summary>
        public const double InchMM = 25.4;

        /// <summary>
        /// ポイント（Point）をミリメートル（Millimeter）に換算するときの係数
        /// </summary>
        public const double PointMM = InchMM / 72;

        /// <summary>
        /// ポイント（Point）をインチ（Inch）に換算するときの係数
        /// </summary>
        public const double PointINCH = 1 / 72.0;



        /// <summary>
        /// 大きさの比較誤差
        /// 等しいとされる条件が厳密なため誤差としている
        /// </summary>
        public const double EpsilonSC = 1;

        /// <summary>
        /// 角度の比較誤差
        /// 等しいとされる条件が厳密なため誤差としている
        /// 0.001 度
        /// </summary>
        public const double EpsilonDeg = 0.001;

        /// <summary>
        /// 二点間距離の比較誤差
        /// 等しいとされる条件が厳密なため誤差としている
        /// 0.01 メートル
        /// </summary>
        public const double EpsilonDist = 0.01;
    }
}
