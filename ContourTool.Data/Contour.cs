/*
 * Represents one contour as a group number, a numeric level value and a collection of points. The
 * copy constructor and Clone produce a new Contour with its own PointDCollection instance. ZOrder
 * maps Value to a small layer number.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;

namespace ContourTool.Data
{
    [Serializable()]
    public class Contour : ICloneable
    {
        /// <summary>
        /// Gives the copy a fresh PointDCollection built from the source's points, so the two
        /// contours do not share one list instance.
        /// </summary>
        public Contour(Contour source)
        {
            this.GroupNo = source.GroupNo;
            this.Value = source.Value;
            this.Points = new PointDCollection(source.Points);
        }
        public Contour(int capacity = 0)
        {
            this.Points = new PointDCollection(capacity);
        }
        public Contour(int groupNo, double value, int capacity = 0)
        {
            this.GroupNo = groupNo;
            this.Value = value;
            this.Points = new PointDCollection(capacity);
        }
        public Contour(IEnumerable<PointD> collection)
        {
            this.Points = new PointDCollection(collection);
        }
        public Contour(int groupNo, double value, IEnumerable<PointD> collection)
        {
            this.GroupNo = groupNo;
            this.Value = value;
            this.Points = new PointDCollection(collection);
        }
        public object Clone()
        {
            return new Contour(this);
        }

        public int GroupNo { get; set; }
        public double Value { get; set; }
        public PointDCollection Points { get; set; }

        public int ZOrder
        {
            get
            {
                // Exactly 0 gives 1, anything above 800 gives 2, and all else gives 0, including
                // negatives. For example, 800 gives 0 and 800.5 gives 2.
                if (this.Value == 0)
                    return 1;
                if (this.Value > 800)
                    return 2;
                return 0;
            }
        }
    }
}
