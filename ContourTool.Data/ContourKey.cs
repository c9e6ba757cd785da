/*
 * Provides a value-type sort key whose ordering compares Value first, then GroupNo, then Index.
 */
using System;
using System.Linq;

namespace ContourTool.Data
{
    public struct ContourKey : IComparable<ContourKey>
    {
        public double Value;
        public int GroupNo;
        public int Index;

        public ContourKey(double value = 0d, int groupNo = 0, int index = 0)
        {
            this.Value = value;
            this.GroupNo = groupNo;
            this.Index = index;
        }
        public int CompareTo(ContourKey other)
        {
            // Later fields only break ties: (5, 1, 3) against (5, 1, 7) ties on Value and GroupNo,
            // so Index decides and the result is negative. double.CompareTo places NaN before
            // every number.
            int result = this.Value.CompareTo(other.Value);
            if (result == 0)
            {
                result = this.GroupNo.CompareTo(other.GroupNo);
                if (result == 0)
                {
                    result = this.Index.CompareTo(other.Index);
                }
            }
            return result;
        }
    }
}
