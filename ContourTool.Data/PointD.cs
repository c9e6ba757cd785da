/*
 * An immutable point of two doubles, stored as X then Y in sequential layout. It offers the
 * distance to another point, the direction between two coordinate pairs in degrees, the area of a
 * polygon given as a point list, and value equality. Equality, hashing and IsEmpty compare the
 * exact coordinates.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ContourTool.Data
{
	/// <summary>
	/// 実数座標の点 (X, Y の順に double 2個。FastTool へそのまま渡すので並びを変えないこと)
	/// </summary>
	[Serializable]
	[StructLayout(LayoutKind.Sequential)]
	public struct PointD
	{
		readonly double x;
		readonly double y;

		public PointD(double x, double y) { this.x = x; this.y = y; }

		/// <summary>
		/// Empty is the default (0,0), and IsEmpty tests only the coordinates, so a point built as
		/// (0,0) counts as empty too.
		/// </summary>
		public static readonly PointD Empty = new PointD();

		public double X { get { return x; } }
		public double Y { get { return y; } }
		public bool IsEmpty { get { return x == 0 && y == 0; } }

		public double Distance(PointD p)
		{
			double dx = p.x - x;
			double dy = p.y - y;
			return Math.Sqrt(dx * dx + dy * dy);
		}

		/// <summary>
		/// (x1,y1)から(x2,y2)への向き。+X から反時計回りの度
		/// </summary>
		public static double GetAngle(double x1, double y1, double x2, double y2)
		{
			// Atan2 gives a result from -180 to 180 degrees: (0,0) to (0,1) gives 90, and (0,0) to
			// (-1,0) gives 180.
			return Math.Atan2(y2 - y1, x2 - x1) * 180.0 / Math.PI;
		}

		/// <summary>
		/// 多角形の面積 (座標法)
		/// </summary>
		public static double GetArea(IList<PointD> points)
		{
			double s = 0;
			for (int i = 0; i < points.Count; i++) {
				PointD a = points[i];
				// The modulo wraps the last vertex back to the first, which closes the polygon.
				// Math.Abs makes the vertex order irrelevant. For the square
				// (0,0),(1,0),(1,1),(0,1) the sum is 2, so the area is 1. An empty list gives 0.
				PointD b = points[(i + 1) % points.Count];
				s += a.x * b.y - b.x * a.y;
			}
			return Math.Abs(s) / 2;
		}

		public static PointD operator +(PointD a, PointD b) { return new PointD(a.x + b.x, a.y + b.y); }
		public static PointD operator -(PointD a) { return new PointD(-a.x, -a.y); }
		public static bool operator ==(PointD a, PointD b) { return a.x == b.x && a.y == b.y; }
		public static bool operator !=(PointD a, PointD b) { return !(a == b); }
		public override bool Equals(object obj) { return obj is PointD && this == (PointD)obj; }
		public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() * 31); }
		/// <summary>
		/// string.Format without a culture uses the current culture's decimal separator.
		/// </summary>
		public override string ToString() { return string.Format("{0},{1}", x, y); }
	}
}
