/*
 * Bundles display settings for one curve and orders them field by field so that pens can be
 * sorted.
 */
using System;
using System.Linq;

namespace GraphicTool
{
    public struct PenInfo : IComparable<PenInfo>
    {
        public bool IsShow;

        public int Color;

        public int Width;

        public double Value;

        public int Index;

        public PenInfo(bool isShow = false, int color = 0,int width = 0, double value = 0.0,int index = 0)
        {
            IsShow = isShow;
            Color = color;
            Width = width;
            Value = value;
            Index = index;
        }

        /// <summary>
        /// Compares IsShow first (false before true), then Color, Width, Value and Index, and
        /// returns the first nonzero result; two pens compare equal only when all five fields
        /// compare equal.
        /// </summary>
        public int CompareTo(PenInfo other)
        {
            int i;

            i = IsShow.CompareTo(other.IsShow);
            if (i != 0)
            {
                return i;
            }

            i = Color.CompareTo(other.Color);
            if (i != 0)
            {
                return i;
            }

            i = Width.CompareTo(other.Width);
            if (i != 0)
            {
                return i;
            }

            i = Value.CompareTo(other.Value);
            if (i != 0)
            {
                return i;
            }

            i = Index.CompareTo(other.Index);

            return i;
        }
    }
}
