/*
 * An immutable axis-aligned rectangle of doubles, stored as a corner plus width and height. Right
 * and Bottom are derived by adding the size to that corner. Contains and IntersectsWith treat
 * edges as inside. FromLTRB takes the size as the difference of the edges and does not reorder
 * them.
 */
using System;

namespace ContourTool.Data
{
	/// <summary>
	/// 実数座標の矩形。Y は上向きなので Top が小さい方の Y、Bottom = Top + Height。
	/// </summary>
	[Serializable]
	public struct RectangleD
	{
		readonly double x;
		readonly double y;
		readonly double width;
		readonly double height;

		public RectangleD(double x, double y, double width, double height)
		{
			this.x = x; this.y = y; this.width = width; this.height = height;
		}

		public static readonly RectangleD Empty = new RectangleD();

		public static RectangleD FromLTRB(double left, double top, double right, double bottom)
		{
			// FromLTRB(1, 2, 4, 6) gives x 1, y 2, width 3, height 4.
			return new RectangleD(left, top, right - left, bottom - top);
		}

		public double X { get { return x; } }
		public double Y { get { return y; } }
		public double Width { get { return width; } }
		public double Height { get { return height; } }
		public double Left { get { return x; } }
		public double Top { get { return y; } }
		public double Right { get { return x + width; } }
		public double Bottom { get { return y + height; } }
		public PointD Location { get { return new PointD(x, y); } }

		/// <summary>
		/// {minX, maxX, minY, maxY}
		/// </summary>
		public double[] Range { get { return new double[] { Left, Right, Top, Bottom }; } }

		/// <summary>
		/// 辺上の点も内側とする
		/// </summary>
		public bool Contains(PointD p)
		{
			// The test is inclusive: the rectangle (0,0,10,10) contains (10,10).
			return Left <= p.X && p.X <= Right && Top <= p.Y && p.Y <= Bottom;
		}

		/// <summary>
		/// 辺が接するだけの矩形、幅や高さが0の矩形も交わるとする
		/// </summary>
		public bool IntersectsWith(RectangleD r)
		{
			// Rectangles that only share the edge x = 10 still count as intersecting, because both
			// comparisons use <=.
			return r.Left <= Right && Left <= r.Right && r.Top <= Bottom && Top <= r.Bottom;
		}

		public static bool operator ==(RectangleD a, RectangleD b)
		{
			return a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height;
		}
		public static bool operator !=(RectangleD a, RectangleD b) { return !(a == b); }
		public override bool Equals(object obj) { return obj is RectangleD && this == (RectangleD)obj; }
		/// <summary>
		/// XOR of the four field hashes gives equal rectangles equal hashes.
		/// </summary>
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ width.GetHashCode() ^ height.GetHashCode(); }
	}
}
