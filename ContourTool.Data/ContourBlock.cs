/*
 * Keeps an editable set of contour polylines, each with a group number and a value, together with
 * block-wide settings (origin, north angle, Kei, data unit, each with a Set flag) and per-value
 * and per-group hide bits. A contour counts as shown when its value is not hidden, its group is
 * not hidden and the optional IsViewGroupMethod callback accepts its group. The private DoSelect
 * overloads use that test to gather points near a reference point, and the public Select methods
 * filter or thin that sorted result. Edits change Contours in place and mostly come in pairs,
 * where the Undo method either inverts the change arithmetically or writes back state the caller
 * saved beforehand. Contours and points are addressed by position, so an Undo call is only correct
 * when the collection is still in the state its matching edit left it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ContourTool.Data
{
    /// <summary>
    /// Cloning goes through the copy constructor, which gives the clone its own attribute lists;
    /// ShallowCopy instead shares them.
    /// </summary>
    [Serializable]
    public class ContourBlock : ICloneable
    {
        /// <summary>
        /// Maps a contour value to attribute bits; a value with no entry counts as 0, which means
        /// shown. ChangeContourShowed deletes entries whose bits drop to 0, so every stored entry
        /// is nonzero.
        /// </summary>
        private SortedList<double, int> ValueAttrList = new SortedList<double,int>();
        /// <summary>
        /// Same scheme as ValueAttrList but keyed by group number; IsGroupShowed reads it and
        /// ChangeGroupNoShowed writes it.
        /// </summary>
        private SortedList<int, int> GroupNoAttrList = new SortedList<int,int>();
        
        /// <summary>
        /// Bit flags stored in the two attribute lists; Hide is the only bit set or tested here.
        /// </summary>
        private enum AttrMask : int
        {
            Hide = 1
        }
        
        /// <summary>
        /// Copies every setting and builds new attribute lists from the source's, so hiding a value
        /// or group on the copy leaves the source unchanged. IsViewGroupMethod is not carried over,
        /// so the copy has no viewer filter until one is assigned.
        /// </summary>
        public ContourBlock(ContourBlock source)
        {
            //	コピーコンストラクタ

            //	Contoursは内容をコピーすること
            this.Contours = new ContourCollection(source.Contours);
            //
            this.Grouped = source.Grouped;
            this.SetOrigin = source.SetOrigin;
            this.Origin = source.Origin;
            this.SetNorthAngle = source.SetNorthAngle;
            this.NorthAngle = source.NorthAngle;
            this.SetKei = source.SetKei;
            this.Kei = source.Kei;
            this.DataUnit = source.DataUnit;
            // The SortedList copy constructor takes all entries of the source dictionary into a
            // separate list.
            this.ValueAttrList = new SortedList<double,int>(source.ValueAttrList);
            this.GroupNoAttrList = new SortedList<int,int>(source.GroupNoAttrList);
        }
        
        /// <summary>
        /// Settings keep their defaults and both attribute lists start empty, so every contour
        /// counts as shown.
        /// </summary>
        public ContourBlock(IEnumerable<Contour> collection)
        {
            this.Contours = new ContourCollection(collection);
        }
        
        /// <summary>
        /// A capacity of 0 gives an empty collection that grows as contours are added.
        /// </summary>
        public ContourBlock(int capacity = 0)
        {
            this.Contours = new ContourCollection(capacity);
        }
        
        /// <summary>
        /// Sums the point counts of all contours, e.g. contours of 3 and 5 points give 8; it is
        /// recomputed on every read.
        /// </summary>
        public int PointCount
        {
            get {
                int point_cnt = 0;
                for (int i = 0; i < this.Contours.Count; i++)
                    point_cnt += this.Contours[i].Points.Count;
                return point_cnt;
            }
        }
        
        /// <summary>
        /// Largest point count of any single contour; 0 when there are no contours.
        /// </summary>
        public int MaxLinePointCount
        {
            get
            {
                int max_line_point = 0;
                for (int i = 0; i < this.Contours.Count; i++)
                    max_line_point = Math.Max(max_line_point, this.Contours[i].Points.Count);
                return max_line_point;
            }
        }
        
        /// <summary>
        /// Collects the distinct group numbers in ascending order, e.g. contours with groups 5, 2,
        /// 5 give [2, 5]. The int values of the sorted list serve only as filler, and the result is
        /// the Keys view of a new local list, so each read builds a fresh one.
        /// </summary>
        public IList<int> GroupNoList
        {
            get {
                SortedList<int, int> list = new SortedList<int, int>();
                int cnt = 0;
                for (int i = 0; i < this.Contours.Count; i++) {
                    Contour cont = this.Contours[i];
                    if (!list.ContainsKey(cont.GroupNo)) 
                        list.Add(cont.GroupNo, cnt++);
                }
                return list.Keys;
            }
        }
        
        /// <summary>
        /// Same as GroupNoList for contour values; values match by exact double equality, so 1.0
        /// and 1.0000001 count as two entries.
        /// </summary>
        public IList<double> ValueList
        {
            get {
                SortedList<double, int> list = new SortedList<double, int>();
                int cnt = 0;
                for (int i = 0; i < this.Contours.Count; i++) {
                    Contour cont = this.Contours[i];
                    if (!list.ContainsKey(cont.Value))
                        list.Add(cont.Value, cnt++);
                }
                return list.Keys;
            }
        }
        
        //	プロパティで単純なものはProperty、配列、バウンド等を求められ
        //	リストの全要素を操作するとか重い処理の場altは、メソッドにする 

        public ContourCollection Contours { get; private set; }

        /// <summary>
        /// Plain flag copied by the copy constructor and ShallowCopy and reset by Clear; nothing
        /// here reads it.
        /// </summary>
        public bool Grouped { get; set; }

        public PointD Origin { get; set; }

        /// <summary>
        /// Each Set flag (SetOrigin, SetNorthAngle, SetKei) is kept beside its value and reset to
        /// false by Clear.
        /// </summary>
        public bool SetOrigin { get; set; }

        public double NorthAngle { get; set; }

        public bool SetNorthAngle { get; set; }

        /// <summary>
        /// Delegates to the bounds of the current contours, so the result follows every edit with
        /// nothing cached here.
        /// </summary>
        public double[] Range { get { return this.Contours.Bounds.Range; } }

        public int Kei { get; set; }

        public bool SetKei { get; set; }

        public DataUnitEnum DataUnit { get; set; }

        /// <summary>
        /// Resets every setting to its default (DataUnit to cm) and empties the contours and both
        /// attribute lists; IsViewGroupMethod is left as it is.
        /// </summary>
        public void Clear()
        {
            //	後始末等をする場合があるので、メソッドである。
            this.Grouped = false;
            this.SetOrigin = false;
            this.Origin = PointD.Empty;
            this.SetNorthAngle = false;
            this.NorthAngle = 0.0;
            this.SetKei = false;
            this.Kei = 0;
            this.DataUnit = DataUnitEnum.cm;
            this.Contours.Clear();
            this.ValueAttrList.Clear();
            this.GroupNoAttrList.Clear();
        }

        /// <summary>
        /// Takes the settings from block and, unlike the copy constructor, takes the same Contours
        /// and attribute list objects, so later edits or hide changes made through either block
        /// show up in both.
        /// </summary>
        public void ShallowCopy(ContourBlock block)
        {
            this.Grouped = block.Grouped;
            this.SetOrigin = block.SetOrigin;
            this.Origin = block.Origin;
            this.SetNorthAngle = block.SetNorthAngle;
            this.NorthAngle = block.NorthAngle;
            this.SetKei = block.SetKei;
            this.Kei = block.Kei;
            this.DataUnit = block.DataUnit;
            this.Contours = block.Contours;
            this.ValueAttrList = block.ValueAttrList;
            this.GroupNoAttrList = block.GroupNoAttrList;
        }

        /// <summary>
        /// Returns a new block built by the copy constructor, typed as Object to satisfy
        /// ICloneable.
        /// </summary>
        public Object Clone()
        {
            return new ContourBlock(this);
        }

        /// <summary>
        /// Reorders contours by a ContourKey built from value, group number and the contour's
        /// current position, then clears the collection and refills it in key order. Any contour
        /// index held from before the call refers to a different contour afterward.
        /// </summary>
        public void Sort()
        {
            SortedList<ContourKey, Contour> sorted_list = new SortedList<ContourKey, Contour>(this.Contours.Count);
            for (int i = 0; i < this.Contours.Count; i++) {
                Contour cont = this.Contours[i];
                sorted_list.Add(new ContourKey(cont.Value, cont.GroupNo, i), cont);
            }
            this.Contours.Clear();
            foreach (Contour cont in sorted_list.Values) {
                this.Contours.Add(cont);
            }
        }

        /// <summary>
        /// A group with no entry has attribute 0 and is shown; only the Hide bit decides.
        /// </summary>
        public Boolean IsGroupShowed(int groupNo)
        {
            int attr = 0;
            if (this.GroupNoAttrList.ContainsKey(groupNo)) {
                attr = this.GroupNoAttrList[groupNo];
            }
            return (attr & (int)AttrMask.Hide) == 0;
        }

        //	ビューワから管理グループ以外を渡すと、小線も折れ線も表示されてしまうので、
        //	管理グループかどうか調べて、ビューワ以外からの表示は、消せるようにした。
        public delegate bool IsViewGroupDelegate(int groupNo);

        /// <summary>
        /// Optional filter; when it is null, every group passes IsViewGroup.
        /// </summary>
        public IsViewGroupDelegate IsViewGroupMethod { get; set; }

        /// <summary>
        /// Third part of the visibility test used by DoSelect and DeleteClipContours.
        /// </summary>
        public bool IsViewGroup(int groupNo)
        {
            return this.IsViewGroupMethod == null || IsViewGroupMethod(groupNo);
        }

        /// <summary>
        /// Sets or clears the Hide bit for aValue and keeps the list minimal: an entry that drops
        /// to 0 is removed, and showing a value that has no entry adds nothing. For example, hiding
        /// 10.0 stores {10.0: 1}; showing it again clears the bit and deletes the entry. The key
        /// must match the contour value exactly.
        /// </summary>
        public void ChangeContourShowed(Boolean show, double aValue)
        {
            int attr = 0;
            bool exists = this.ValueAttrList.ContainsKey(aValue);
            if (exists) {
                attr = this.ValueAttrList[aValue];
            }
            if (show) {
                attr &= ~(int)AttrMask.Hide;
            }
            else {
                attr |= (int)AttrMask.Hide;                
            }
            if (exists) {
                if (attr != 0) {
                    this.ValueAttrList[aValue] = attr;
                }
                else {
                    this.ValueAttrList.Remove(aValue);
                }
            }
            else {
                if (attr != 0) {
                    this.ValueAttrList.Add(aValue, attr);
                }
            }
        }

        /// <summary>
        /// Group-number counterpart of ChangeContourShowed, with the same add, update and remove
        /// rules.
        /// </summary>
        public void ChangeGroupNoShowed(Boolean show, int groupNo)
        {
            int attr = 0;
            bool exists = this.GroupNoAttrList.ContainsKey(groupNo);
            if (exists) {
                attr = this.GroupNoAttrList[groupNo];
            }
            if (show) {
                attr &= ~(int)AttrMask.Hide;
            }
            else {
                attr |= (int)AttrMask.Hide;                
            }
            if (exists) {
                if (attr != 0) {
                    this.GroupNoAttrList[groupNo] = attr;
                }
                else {
                    this.GroupNoAttrList.Remove(groupNo);
                }
            }
            else {
                if (attr != 0) {
                    this.GroupNoAttrList.Add(groupNo, attr);
                }
            }
        }

        /// <summary>
        /// Reads the loop flag of the contour's point collection; the index must be in range.
        /// </summary>
        public bool IsLoopContour(int aContourIndex)
        {
            return this.Contours[aContourIndex].Points.IsLoop;
        }

        /// <summary>
        /// Single-contour form of DoSelect: it checks only the contour at aContourIndex, which must
        /// be a valid index.
        /// </summary>
        private IList<SelectKey> DoSelect(int aContourIndex, PointD aRefPoint, double aValidSelectDist, Boolean aSelectDisplay)
        {
            SortedList<SelectKey, int> list = new SortedList<SelectKey, int>();

            {
                int i = aContourIndex;
                //	もし、aContourIndex が Contourの個数と同じなら、
                //	IndexOutOfRangeExceptionが発生する。

                Contour cont = this.Contours[i];
                // disp is true only when the value is not hidden, the group is not hidden and the
                // viewer filter accepts the group.
                bool disp = IsValueShowed(cont.Value) && IsGroupShowed(cont.GroupNo) && IsViewGroup(cont.GroupNo);

                //	aSelectDisplay : 表示中のContourを選択するか
                //	aSelectDisplay = true ならdispがtrueのものを評価対象とする
                //	aSelectDisplay = false ならdispがfalseのものを評価対象とする
                if (!(aSelectDisplay ^ disp)) 
                {
                    // Reached only when disp equals aSelectDisplay, since the negated XOR is true
                    // exactly when both flags match. point_cnt only numbers the stored entries and
                    // is never read back.
                    int point_cnt = 0;
                    for (int j = 0; j < cont.Points.Count; j++) 
                    {
                        PointD p = cont.Points[j];
                        double d = aRefPoint.Distance(p);
                        //	ポイントは、aValidSelectDist より近くにあり

                        if (d < aValidSelectDist) 
                        {
                            // Keeps only points strictly closer than aValidSelectDist, so a point
                            // at exactly that distance is left out. Each key carries the distance,
                            // contour index and point index, and the list orders keys by
                            // SelectKey's comparison.
                            list.Add(new SelectKey(d, i, j), point_cnt++);
                        }
                    }
                }
            }
            // Returns the Keys view of a local list, which is empty when the contour's visibility
            // does not match or no point is in range.
            return list.Keys;
        }

        /// <summary>
        /// Same test as the single-contour form, run over every contour, so one call yields all
        /// in-range points of all contours whose visibility matches aSelectDisplay.
        /// </summary>
        private IList<SelectKey> DoSelect(PointD aRefPoint, double aValidSelectDist, Boolean aSelectDisplay)
        {
            SortedList<SelectKey, int> list = new SortedList<SelectKey, int>();

            for (int i = 0; i < this.Contours.Count; i++) {
                Contour cont = this.Contours[i];
                bool disp = IsValueShowed(cont.Value) && IsGroupShowed(cont.GroupNo) && IsViewGroup(cont.GroupNo);

                // For example, with aSelectDisplay false and disp true the XOR is true, so this
                // shown contour is skipped; a false flag scans only hidden contours.
                if (!(aSelectDisplay ^ disp)) 
                {
                    int point_cnt = 0;
                    for (int j = 0; j < cont.Points.Count; j++) 
                    {
                        PointD p = cont.Points[j];
                        double d = aRefPoint.Distance(p);
                        if (d < aValidSelectDist) 
                        {
                            list.Add(new SelectKey(d, i, j), point_cnt++);
                        }
                    }
                }
            }
            // Points from all contours share one sorted list, so the result interleaves contours
            // in SelectKey order.
            return list.Keys;
        }

        /// <summary>
        /// Returns the leading run of selected keys that share the first key's Distance, so several
        /// points tie only when their distances are exactly equal. The result is empty when nothing
        /// is within range.
        /// </summary>
        public List<int[]> SelectNearestPoints(PointD aRefPoint, double aValidSelectDist, Boolean aSelectDisplay)
        {
            IList<SelectKey> list = DoSelect(aRefPoint, aValidSelectDist, aSelectDisplay);

            List<int[]> point_indexes = new List<int[]>();

            //	ポイントは、一番近いもののみ
            bool first = true;
            double first_d = 0.0;
            foreach (SelectKey key in list) 
            {
                if (first) {
                    first = false;
                    first_d = key.Distance;
                }
                // Stops at the first key whose distance differs from the first key's, so no later
                // key is examined even if it repeats that distance.
                if (first_d != key.Distance) break;
                point_indexes.Add(key.IndexArray);
            }

            return point_indexes;
        }

        /// <summary>
        /// Same thinning as the all-contour overload, limited to the contour at aContourIndex.
        /// </summary>
        public List<int[]> SelectNearestPoints(int aContourIndex, PointD aRefPoint, double aValidSelectDist, Boolean aSelectDisplay)
        {
            IList<SelectKey> list = DoSelect(aContourIndex, aRefPoint, aValidSelectDist, aSelectDisplay);

            List<int[]> point_indexes = new List<int[]>();

            //	ポイントは、一番近いもののみ
            bool first = true;
            double first_d = 0.0;
            foreach (SelectKey key in list) 
            {
                if (first) {
                    first = false;
                    first_d = key.Distance;
                }
                if (first_d != key.Distance) break;
                point_indexes.Add(key.IndexArray);
            }

            return point_indexes;
        }

        /// <summary>
        /// Scans every in-range key but counts only keys whose contour group is in aGroupNos. The
        /// first matching key sets the reference distance, so keys from other groups that come
        /// earlier cannot cut the result short. An empty or non-matching aGroupNos gives an empty
        /// result.
        /// </summary>
        public List<int[]> SelectNearestPoints(List<int> aGroupNos, PointD aRefPoint, double aValidSelectDist, Boolean aSelectDisplay)
        {
            IList<SelectKey> list = DoSelect(aRefPoint, aValidSelectDist, aSelectDisplay);

            List<int[]> point_indexes = new List<int[]>();

            //	ポイントは、一番近いもののみ
            bool first = true;
            double first_d = 0.0;

            foreach (SelectKey key in list) 
            {
                int gno = this.Contours[key.ContourIndex].GroupNo;
                bool select = false;
                // Linear search through aGroupNos for each key.
                for (int i = 0; i < aGroupNos.Count; i++) {
                    if (aGroupNos[i] == gno) {
                        select = true; break;
                    }
                }
                if (select) 
                {
                    if (first) {
                        first = false;
                        first_d = key.Distance;
                    }
                    // Only a selected key with a different distance ends the loop; keys from
                    // unlisted groups are passed over.
                    if (first_d != key.Distance) break;
                    point_indexes.Add(key.IndexArray);
                }
            }
            return point_indexes;
        }

        /// <summary>
        /// Reduces the selected points to distinct contours, in the order each contour's first key
        /// appears. Each entry is {contourIndex, 0}, with 0 always in the second slot.
        /// </summary>
        public List<int[]> SelectContours(PointD aRefPoint, double aValidSelectDist, Boolean aSelectDisplay)
        {
            IList<SelectKey> list = DoSelect(aRefPoint, aValidSelectDist, aSelectDisplay);

            List<int[]> contour_indexes = new List<int[]>();

            // Tracks contour indexes already emitted, so a contour with several points in range
            // appears once.
            HashSet<int> list_dup = new HashSet<int>();

            foreach (SelectKey key in list) 
            {
                if (!list_dup.Contains(key.ContourIndex)) {
                    contour_indexes.Add(new int[]{key.ContourIndex, 0});
                    list_dup.Add(key.ContourIndex);
                }
            }
            return contour_indexes;
        }

        /// <summary>
        /// Returns the IndexArray of every selected point, not just the nearest ones.
        /// </summary>
        public List<int[]> SelectPoints(PointD aRefPoint, double aValidSelectDist, Boolean aSelectDisplay)
        {
            IList<SelectKey> list = DoSelect(aRefPoint, aValidSelectDist, aSelectDisplay);

            List<int[]> point_indexes = new List<int[]>();

            foreach (SelectKey key in list) 
            {
                point_indexes.Add(key.IndexArray);
            }

            return point_indexes;
        }

        /// <summary>
        /// Same as SelectPoints, limited to the contour at aContourIndex.
        /// </summary>
        public List<int[]> SelectPoints(int aContourIndex, PointD aRefPoint, double aValidSelectDist, Boolean aSelectDisplay)
        {
            IList<SelectKey> list = DoSelect(aContourIndex, aRefPoint, aValidSelectDist, aSelectDisplay);

            List<int[]> point_indexes = new List<int[]>();

            foreach (SelectKey key in list) 
            {
                point_indexes.Add(key.IndexArray);
            }

            return point_indexes;
        }

        //
        //	投げ込みポイント
        //
        public Boolean ValidInsertPoint(int aContourindex, int aPointindex, PointD aPointL)
        {
            // Rejects aPointL when it lies within 0.01 of the point at aPointindex or of either
            // neighbour. The window is clamped to the list, e.g. aPointindex 0 checks points 0 and
            // 1 only. On an empty contour the upper bound is -1, so the loop does not run and the
            // result is true.
            int pointindex3 = Math.Max(0, aPointindex - 1);
            int pointindex4 = Math.Min(this.Contours[aContourindex].Points.Count - 1, aPointindex + 1);

            for (int i = pointindex3; i <= pointindex4; i++) {
                if (this.Contours[aContourindex].Points[i].Distance(aPointL) < 0.01)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Decides whether aPointL can be dropped onto the segment from point aPointindex to the
        /// next one, so aPointindex + 1 must exist. A zero-length segment is rejected first, which
        /// also keeps the division below from dividing by zero.
        /// </summary>
        public bool ValidNextInsertPointOnContour(int aContourindex, int aPointindex, PointD aPointL, double aValidSelectDist)
        {
            PointD p1 = this.Contours[aContourindex].Points[aPointindex];
            PointD p2 = this.Contours[aContourindex].Points[aPointindex + 1];

            if (p1.Distance(p2) == 0.0)
                return false;

            // d is the distance from p1 to aPointL as a fraction of the segment length, e.g. p1
            // (0,0), p2 (10,0) and aPointL (3,4) give 5 / 10 = 0.5. A point at least one segment
            // length from p1 is rejected without further test.
            double d = p1.Distance(aPointL) / p1.Distance(p2);
            if (d < 1.0) {
                PointD cpoint = Tool.Zoom(d, p1, p2);

                // Accepted only when the Tool.Zoom result is within aValidSelectDist of aPointL
                // and more than 0.01 from both ends, so an insertion never lands on an existing
                // vertex.
                if (cpoint.Distance(aPointL) < aValidSelectDist) {
                    if (p1.Distance(cpoint) < 0.01 || p2.Distance(cpoint) < 0.01) {
                        return false;
	                }
                    else {
                        return true;
	                }                    
                }
            }
            return false;
        }

        /// <summary>
        /// Computes the same ratio and Tool.Zoom point as ValidNextInsertPointOnContour, so a point
        /// accepted there maps to the same position here.
        /// </summary>
        public PointD GetNextInsertPointOnContour(int aContourIndex, int aPointIndex, PointD aPointL)
        {
            PointD p1 = this.Contours[aContourIndex].Points[aPointIndex];
            PointD p2 = this.Contours[aContourIndex].Points[aPointIndex + 1];

            double d = p1.Distance(aPointL) / p1.Distance(p2);
            return Tool.Zoom(d, p1, p2);
        }

        //
        //	オリジナルのdatに属性が無い場合は、全て表示。
        //
        public Boolean IsValueShowed(double aValue)
        {
            // Same lookup rule as IsGroupShowed, keyed by the exact contour value.
            int attr = 0;
            if (this.ValueAttrList.ContainsKey(aValue)) {
                attr = this.ValueAttrList[aValue];
            }
            return (attr & (int)AttrMask.Hide) == 0;
        }

        //
        //	ポイントの追加
        //

        public void InsertPoint(int aContourIndex, int aPointIndex, PointD aPointL)
        {
            // Inserting shifts later points up by one; UndoInsertPoint removes the point at the
            // same index.
            this.Contours[aContourIndex].Points.Insert(aPointIndex, aPointL);
        }

        public void UndoInsertPoint(int aContourIndex, int aPointIndex)
        {
            // Correct only when no other edit has changed this contour's point order since the
            // insert.
            this.Contours[aContourIndex].Points.RemoveAt(aPointIndex);
        }

        //
        //	ポイントの移動
        //
        private void SetPoint(int aContourIndex, int aPointIndex, PointD aPointL)
        {
            // Overwrites one point; UndoSetPoint writes back the point the caller saved
            // beforehand.
            this.Contours[aContourIndex].Points[aPointIndex] = aPointL;
        }

        private void UndoSetPoint(int aContourIndex, int aPointIndex, PointD aPointL)
        {
            this.Contours[aContourIndex].Points[aPointIndex] = aPointL;
        }

        //
        //	ポイント間のの距離を変える
        //
        public void ChangeDistance(int aContourIndex, int aPointIndex, int aNextPointIndex, double aDistance)
        {
            // Passes Tool.Zoom the ratio of aDistance to the current distance between the two
            // points, e.g. current 4 and target 6 give 1.5, and stores the result at
            // aNextPointIndex. No other point moves.
            PointD p1 = this.Contours[aContourIndex].Points[aPointIndex];
            PointD p2 = this.Contours[aContourIndex].Points[aNextPointIndex];

            PointD newpoint = Tool.Zoom(aDistance / p2.Distance(p1), p1, p2);
            this.Contours[aContourIndex].Points[aNextPointIndex] = newpoint;
        }

        /// <summary>
        /// Restores the point saved before ChangeDistance.
        /// </summary>
        public void UndoChangeDistance(int aContourIndex, int aNextPointIndex, PointD aPointL)
        {
            this.Contours[aContourIndex].Points[aNextPointIndex] = aPointL;
        }

        //
        //	ポイント間の角度を変える
        //
        public void ChangeAngle(int aContourIndex, int aPointIndex, int aNextPointIndex, double aAngle)
        {
            // The third index steps on in the same direction as the first two, e.g. 3 then 4 gives
            // 5, and 4 then 3 gives 2, so the edit works forward or backward along the line. That
            // third index must be in range.
            int next_next_index = aNextPointIndex + (aNextPointIndex - aPointIndex);
            PointD point1 = this.Contours[aContourIndex].Points[aPointIndex];
            PointD point2 = this.Contours[aContourIndex].Points[aNextPointIndex];
            PointD point3 = this.Contours[aContourIndex].Points[next_next_index];
            double old_angle = PointD.GetAngle(point1.X, point1.Y, point2.X, point2.Y);
            double new_angle = PointD.GetAngle(point2.X, point2.Y, point3.X, point3.Y);

            // The rotation amount is the target aAngle less a term computed from the directions of
            // the incoming and outgoing segments, so it depends on the current corner and not on
            // aAngle alone. Only the third point moves, about the middle point.
            PointD newpoint = Tool.RotateAt(aAngle - (180.0 - old_angle + new_angle), point2, point3);
            this.Contours[aContourIndex].Points[next_next_index] = newpoint;
        }

        public void UndoChangeAngle(int aContourIndex, int aPointIndex, int aNextPointIndex, PointD aPointL)
        {
            // Recomputes the same third index, so the undo needs the same index pair as the edit.
            int next_next_index = aNextPointIndex + (aNextPointIndex - aPointIndex);
            this.Contours[aContourIndex].Points[next_next_index] = aPointL;
        }

        //
        //	ポイント間の傾きを変える
        //
        public void ChangeSlope(int aContourIndex, int aPointIndex, int aNextPointIndex, double aAngle)
        {
            // Rotates point2 about point1 by the difference between aAngle and the segment's
            // current direction from PointD.GetAngle, so the amount depends only on the current
            // slope and the target. Only point2 moves.
            PointD point1 = this.Contours[aContourIndex].Points[aPointIndex];
            PointD point2 = this.Contours[aContourIndex].Points[aNextPointIndex];
            double old_angle = PointD.GetAngle(point1.X, point1.Y, point2.X, point2.Y);


            PointD newpoint = Tool.RotateAt(aAngle - old_angle, point1, point2);
            this.Contours[aContourIndex].Points[aNextPointIndex] = newpoint;
        }

        /// <summary>
        /// Writes back the point saved before ChangeSlope.
        /// </summary>
        public void UndoChangeSlope(int aContourIndex, int aNextPointIndex, PointD aPointL)
        {
            this.Contours[aContourIndex].Points[aNextPointIndex] = aPointL;
        }

        //
        //	小線どうしの交点を加える
        //
        public void AddCrossPoints(int aContourIndex1, int aContourIndex2)
        {
            // Finds crossings between every segment of the first contour and every segment of the
            // second. Each crossing is queued for a contour unless it equals an end of that
            // contour's segment, and the queued points are then inserted, editing both contours in
            // place.
            Contour cont1 = this.Contours[aContourIndex1];
            Contour cont2 = this.Contours[aContourIndex2];

            SortedList<String, PointD> new_points1 = new SortedList<String, PointD>();
            SortedList<String, PointD> new_points2 = new SortedList<String, PointD>();

            int point_count1 = 0;
            int point_count2 = 0;

            // A contour of n points has n - 1 segments; a contour with fewer than 2 points
            // contributes none.
            for (int i = 0; i < cont1.Points.Count - 1; i++) {
                for (int j = 0; j < cont2.Points.Count - 1; j++) {

                    PointD cross_point1 = Tool.CrossPoint(cont1.Points[i], cont1.Points[i + 1], cont2.Points[j], cont2.Points[j + 1]);

                    if (!cross_point1.IsEmpty) {
                        // The check uses exact PointD equality, so a crossing that only nearly
                        // coincides with a vertex is still inserted.
                        bool append_point1 = (cross_point1 != cont1.Points[i] && cross_point1 != cont1.Points[i + 1]);
                        bool append_point2 = (cross_point1 != cont2.Points[j] && cross_point1 != cont2.Points[j + 1]);
                        double distance1 = cont1.Points[i].Distance(cross_point1);
                        double distance2 = cont2.Points[j].Distance(cross_point1);
                        if (append_point1) {
                            // The key text is the segment index padded to five digits, then the
                            // distance from the segment start in a right-aligned ten-character
                            // field with two decimals, then a ten-digit running counter. The
                            // counter keeps keys distinct when two crossings share segment and
                            // distance, so Add does not throw on a duplicate.
                            new_points1.Add(String.Format("{0:d5}{1,10:f2}{2:d10}", i, distance1, point_count1++), cross_point1);
                        }
                        if (append_point2) {
                            new_points2.Add(String.Format("{0:d5}{1,10:f2}{2:d10}", j, distance2, point_count2++), cross_point1); 
                        }
                    }
                }
            }

            int d1 = 0;
            foreach (KeyValuePair<String, PointD> point in new_points1) {
                String key = point.Key;
                PointD value = point.Value;

                // Reads the segment index back from the first five characters, so segment indexes
                // are expected to fit in five digits. Each earlier insertion shifts later points
                // by one, which d1 adds back: crossings on segments 2 and 5 go in at 3 and then at
                // 5 + 1 + 1 = 7. Two crossings on one segment follow key order, with the second
                // landing just after the first.
                int point_index = Convert.ToInt32(key.Substring(0, 5)) + d1 + 1;

                cont1.Points.Insert(point_index, value);
                d1++;
            }

            int d2 = 0;
            foreach (KeyValuePair<String, PointD> point in new_points2) {
                String key = point.Key;
                PointD value = point.Value;

                // Same insertion rule for the second contour, with its own shift counter.
                int point_index = Convert.ToInt32(key.Substring(0, 5)) + d2 + 1;

                cont2.Points.Insert(point_index, value);
                d2++;
            }
        }

        /// <summary>
        /// Puts back the two contours saved before AddCrossPoints: aContours[0] at the first index
        /// and aContours[1] at the second.
        /// </summary>
        public void UndoAddCrossPoints(int aContourIndex1, int aContourIndex2, Contour[] aContours)
        {
            this.Contours[aContourIndex1] = aContours[0];
            this.Contours[aContourIndex2] = aContours[1];
        }

        //
        //	円弧の追加
        //
        public void AddArc(int aGroupNo, 
            double aValue,
            PointD aPointL,
            double aHeight,
            double aWidth,
            double aStartAngle,
            double aEndAngle,
            int aDivideNumber)
        {
            // An arc of aDivideNumber steps has aDivideNumber + 1 points, both ends included.
            // aDivideNumber must be positive, since 0 would make the step fraction 0 / 0.
            int points_count = aDivideNumber + 1;

            //	Capacityの指定が不要なら、.NET1.1ならCount指定に、.NET2.0Addにする。
            this.Contours.Add(new Contour(points_count));
            Contour cont = this.Contours[this.Contours.Count - 1];
            cont.GroupNo = aGroupNo;
            cont.Value = aValue;

            
            //	添え字が大きい方が古い。配列等では添え字が小さい方から。
            for (int i = 0; i <= aDivideNumber; i++) {
                // Angles run linearly from aStartAngle to aEndAngle in degrees and are turned into
                // radians, e.g. 0 to 90 in 2 steps gives 0, 45 and 90 degrees. aWidth scales the
                // cosine and aHeight the sine about aPointL, so unequal values give an elliptic
                // arc.
                double angle = (aStartAngle + (double)i / (double)aDivideNumber * (aEndAngle - aStartAngle)) / 180.0 * Math.PI;
                double x = aPointL.X + aWidth * Math.Cos(angle);
                double y = aPointL.Y + aHeight * Math.Sin(angle);
                //	Capacityの指定が不要なら、.NET1.1なら areaindex配列.NET2.0なら、Add。
                cont.Points.Add(new PointD(x, y));
            }
        }

        /// <summary>
        /// Removes the last contour, which is where AddArc appended; this is correct only if
        /// nothing has been appended since.
        /// </summary>
        public void UndoAddArc()
        {
            this.Contours.RemoveAt(this.Contours.Count - 1);
        }

        //
        //	新たな折れ線を追加。
        //
        public void AddContour(int aGroupNo, double aValue, PointD aPointL)
        {
            // Starts a one-point contour at the end of the list, which AddPoint can then extend.
            Contour cont = new Contour(aGroupNo, aValue, 0);

            //	Capacityの指定が不要なら、.NET1.1なら areaindex配列.NET2.0なら、Add。
            cont.Points.Add(aPointL);

            this.Contours.Add(cont);
        }

        public void AddContour(Contour aContour)
        {
            this.Contours.Add(aContour);
        }

        /// <summary>
        /// Drops the last contour, matching either AddContour overload as long as nothing was
        /// appended after it.
        /// </summary>
        public void UndoAddContour()
        {
            this.Contours.RemoveAt(this.Contours.Count - 1);
        }

        //
        //	ポイントの追加
        //
        public void AddPoint(int aContourIndex, PointD aPointL)
        {
            // Appends at the end of the contour; UndoAddPoint removes the last point.
            this.Contours[aContourIndex].Points.Add(aPointL);
        }

        public void UndoAddPoint(int aContourIndex)
        {
            this.Contours[aContourIndex].Points.RemoveAt(this.Contours[aContourIndex].Points.Count - 1);
        }

        //
        //	折れ線を連結する
        //
        public void ConnectContour(int aContourIndex1, int[] aContourPointIndexes2)
        {
            // Joins the second contour onto the end of the first and then deletes the second.
            // aContourPointIndexes2 holds the second contour's index and the index of the picked
            // point on it.
            Contour cont1 = this.Contours[aContourIndex1];
            Contour cont2 = this.Contours[aContourPointIndexes2[0]];

            if (cont2.Points.Count > 0) {
                PointD point1 = cont2.Points[aContourPointIndexes2[1]];
                PointD point2 = cont2.Points[0];
                PointD point3 = cont2.Points[cont2.Points.Count - 1];

                // The picked point decides the direction. When it is no farther from the start
                // than from the end, points are added in order; otherwise they are added in
                // reverse, so the end nearer the pick joins first, and ties go forward.
                if (point2.Distance(point1) <= point3.Distance(point1)) {
                    for (int i = 0; i < cont2.Points.Count; i++) {
                        if (i == 0 && cont1.Points.Count > 0) {
                            // The first appended point is skipped when it is within 0.01 of the
                            // first contour's current last point, so touching ends do not leave a
                            // doubled vertex.
                            if (cont1.Points[cont1.Points.Count - 1].Distance(cont2.Points[i]) < 0.01) {
                                continue;
                            }
                        }
                        cont1.Points.Add(cont2.Points[i]);
                    }
                }
                else {
                    for (int i = cont2.Points.Count - 1; i >= 0; i--) {
                        if (i == cont2.Points.Count - 1 && cont1.Points.Count > 0) {
                            if (cont1.Points[cont1.Points.Count - 1].Distance(cont2.Points[i]) < 0.01) {
                                continue;
                            }
                        }
                        cont1.Points.Add(cont2.Points[i]);
                    }
                }
            }
            // Removing the second contour shifts every later contour down by one, including the
            // first contour when its index was higher.
            this.Contours.RemoveAt(aContourPointIndexes2[0]);
        }

        public void UndoConnectContour(int aContourIndex1, int[] aContourPointIndexes2, Contour[] aContours)
        {
            // Reinserting the second contour first restores the original positions, so
            // aContourIndex1 again names the first contour before its saved copy is written back.
            this.Contours.Insert(aContourPointIndexes2[0], aContours[1]);
            this.Contours[aContourIndex1] = aContours[0];
        }

        //
        //	折れ線回転
        //
        public void RotateContours(List<int> aContourIndexes, PointD aCenterPointL, double aRotateAngle)
        {
            // Each listed contour is rotated in place by Tool.RotateAt; a duplicated index is
            // rotated twice.
            for (int i = 0; i < aContourIndexes.Count; i++) {
                int contourindex = aContourIndexes[i];
                Contour cont = this.Contours[contourindex];
                Tool.RotateAt(aRotateAngle, aCenterPointL, cont.Points);
            }
        }

        public void UndoRotateContours(List<int> aContourIndexes, PointD aCenterPointL, double aRotateAngle)
        {
            // Rotating by the negated angle about the same centre undoes the rotation, up to
            // floating-point rounding.
            this.RotateContours(aContourIndexes, aCenterPointL, -aRotateAngle);
        }

        //
        //	折れ線拡大縮小
        //
        public void ChangeScaleContour(int aContourIndex, PointD aCenterPointL, double aZoom)
        {
            // Scales one contour's points in place about aCenterPointL through Tool.Zoom.
            Contour cont = this.Contours[aContourIndex];
            Tool.Zoom(aZoom, aCenterPointL, cont.Points);
        }

        /// <summary>
        /// Calls ChangeScaleContour once per entry, so a duplicated index is scaled twice.
        /// </summary>
        public void ChangeScaleContours(List<int> aContourIndexes, PointD aCenterPointL, double aZoom)
        {
            for (int i = 0; i < aContourIndexes.Count; i++) {
                this.ChangeScaleContour(aContourIndexes[i], aCenterPointL, aZoom);
            }
        }

        //
        //	凡例値とグループNOの変更
        //
        public void ChangeAttribute(int aContourIndex, int aNewGroupNo, double aNewValue)
        {
            // Overwrites both group number and value. Hide attributes are keyed by these, so the
            // contour's visibility can change as a result.
            Contour cont = this.Contours[aContourIndex];
            cont.GroupNo = aNewGroupNo;
            cont.Value = aNewValue;
        }

        /// <summary>
        /// The undo is the same write, using the old group number and value the caller kept.
        /// </summary>
        public void UndoChangeAttribute(int aContourIndex, int aNewGroupNo, double aNewValue)
        {
            this.ChangeAttribute(aContourIndex, aNewGroupNo, aNewValue);
        }
        
        /// <summary>
        /// Sets the group number, the value or both on each listed contour, as the two flags
        /// choose; with both flags false nothing changes.
        /// </summary>
        public void ChangeAttribute2(List<int> aContourIndexes, int aNewGroupNo, double aNewValue, bool aChangeGroupNo, bool aChangeValue)
        {
            for (int i = 0; i < aContourIndexes.Count; i++) {
                Contour cont = this.Contours[aContourIndexes[i]];

                if (aChangeGroupNo) {
                    cont.GroupNo = aNewGroupNo;
                }

                if (aChangeValue) {
                    cont.Value = aNewValue;
                }
            }            
        }

        /// <summary>
        /// Each entry maps a contour index to its old {groupNo, value}. The unboxing casts need a
        /// boxed int and a boxed double; any other boxed type throws InvalidCastException.
        /// </summary>
        public void UndoChangeAttribute2(SortedList<int, object[]> aIndexAttrList)
        {
            foreach (KeyValuePair<int, Object[]> pair in aIndexAttrList) {
                int contourindex = pair.Key;

                Object[] listarr = pair.Value;
                Contour cont = this.Contours[contourindex];
                cont.GroupNo = (int)listarr[0];
                cont.Value = (double)listarr[1];
            }
        }

        //
        //	折れ線を複製
        //
        public void InsertClonedContour(int aContourIndex)
        {
            // Places a clone directly after the source and shifts later contours up by one;
            // UndoInsertClonedContour removes that slot.
            this.Contours.Insert(aContourIndex + 1, (Contour)this.Contours[aContourIndex].Clone());
        }

        public void UndoInsertClonedContour(int aContourIndex)
        {
            this.Contours.RemoveAt(aContourIndex + 1);
        }

        //
        //	デバイダを使って2つに分ける
        //
        public void InsertDividedContour1(int[] aContourPointIndexes)
        {
            // Splits at pointindex with the split point kept in both parts. For example, 6 points
            // split at 2 leave points 0 to 2 in place, and a new contour of points 2 to 5, with
            // the same value and group, is inserted right after.
            int contourindex = aContourPointIndexes[0];
            int pointindex = aContourPointIndexes[1];
            Contour cont = this.Contours[contourindex];

            int new_contour_pointcount = cont.Points.Count - pointindex;
            this.Contours.Insert(contourindex + 1, new Contour(new_contour_pointcount));

            Contour new_cont = this.Contours[contourindex + 1];
            new_cont.Value = cont.Value;
            new_cont.GroupNo = cont.GroupNo;

            for (int i = pointindex; i < cont.Points.Count; i++) {
                new_cont.Points.Add(cont.Points[i]);
            }
            // Removes points from the end down to pointindex + 1, so pointindex stays as the
            // original's last point and the shifting indexes never disturb the loop.
            for (int i = cont.Points.Count - 1; i > pointindex; i--) {
                cont.Points.RemoveAt(i);
            }
        }

        /// <summary>
        /// Appends the new contour's points from index 1, skipping the shared split point, and then
        /// removes the new contour.
        /// </summary>
        public void UndoInsertDividedContour1(int[] aContourPointIndexes)
        {
            int contourindex = aContourPointIndexes[0];
            int pointindex = aContourPointIndexes[1];
            Contour cont = this.Contours[contourindex];
            Contour new_cont = this.Contours[contourindex + 1];

            for (int i = 1; i < new_cont.Points.Count; i++) {
                cont.Points.Add(new_cont.Points[i]);
            }
            this.Contours.RemoveAt(contourindex + 1);
        }
        //
        //	デバイダを使って2つに分ける
        //
        public void InsertDividedContour2(int[] aContourPointIndexes)
        {
            // Splits at pointindex without a shared point. For example, 6 points split at 2 leave
            // points 0 and 1 and move points 2 to 5 into a new contour after it; a pointindex of 0
            // empties the original.
            int contourindex = aContourPointIndexes[0];
            int pointindex = aContourPointIndexes[1];
            Contour cont = this.Contours[contourindex];

            int new_contour_pointcount = cont.Points.Count - pointindex;
            this.Contours.Insert(contourindex + 1, new Contour(new_contour_pointcount));

            Contour new_cont = this.Contours[contourindex + 1];
            new_cont.Value = cont.Value;
            new_cont.GroupNo = cont.GroupNo;

            for (int i = pointindex; i < cont.Points.Count; i++) {
                new_cont.Points.Add(cont.Points[i]);
            }
            // Unlike InsertDividedContour1, this loop runs down to pointindex itself.
            for (int i = cont.Points.Count -1 ; i >= pointindex; i--) {
                cont.Points.RemoveAt(i);
            }
        }

        /// <summary>
        /// Appends all of the new contour's points, since none is shared, and then removes it.
        /// </summary>
        public void UndoInsertDividedContour2(int[] aContourPointIndexes)
        {
            int contourindex = aContourPointIndexes[0];
            int pointindex = aContourPointIndexes[1];
            Contour cont = this.Contours[contourindex];
            Contour new_cont = this.Contours[contourindex + 1];

            for (int i = 0; i < new_cont.Points.Count; i++) {
                cont.Points.Add(new_cont.Points[i]);
            }
            this.Contours.RemoveAt(contourindex + 1);
        }

        //
        //	リングとする(ポイントを末尾に追加)
        //
        //	リングとする
        public void AddPointStartToEnd(int aContourIndex)
        {
            // Closes the line by appending a copy of its first point.
            Contour cont = this.Contours[aContourIndex];

            PointD point1 = cont.Points[0];
            cont.Points.Add(point1);
        }

        /// <summary>
        /// Removes the closing point that AddPointStartToEnd added.
        /// </summary>
        public void UndoAddPointStartToEnd(int aContourIndex)
        {
            Contour cont = this.Contours[aContourIndex];
            cont.Points.RemoveAt(cont.Points.Count - 1);
        }

        //
        //	リングとする(始点を終端へ移動)
        //
        public void MovePointEndToStart(int aContourIndex)
        {
            // Closes the line by overwriting its last point with the first instead of adding one,
            // so the point count stays the same. The caller keeps the overwritten point for the
            // undo.
            Contour cont = this.Contours[aContourIndex];

            PointD point1 = cont.Points[0];
            cont.Points[cont.Points.Count - 1] = point1;
        }

        public void UndoMovePointEndToStart(int aContourIndex, PointD aEndPoint)
        {
            Contour cont = this.Contours[aContourIndex];
            cont.Points[cont.Points.Count - 1] = aEndPoint;
        }

        //
        //	折れ線をリバース
        //
        public void ReversePoints(int aContourIndex)
        {
            // Reverses the point order in place; running it twice restores the order, which is how
            // the undo works.
            this.Contours[aContourIndex].Points.Reverse();
        }

        public void UndoReversePoints(int aContourIndex)
        {
            this.ReversePoints(aContourIndex);
        }

        //
        //	リングである折れ線の始点を動かす
        //
        public void MoveStartPoint(int[] aContourPointIndexes)
        {
            // Expects a ring whose last point repeats the first. The closing point is removed, the
            // rest is rotated left by move_count, and a new closing point is added, e.g. A,B,C,D,A
            // with move_count 1 becomes B,C,D,A,B.
            int contourindex = aContourPointIndexes[0];
            int move_count = aContourPointIndexes[1];

            Contour cont = this.Contours[contourindex];
            cont.Points.RemoveAt(cont.Points.Count - 1);

            List<PointD> newpoints = new List<PointD>(cont.Points.Count);

            for (int i = 0; i < cont.Points.Count; i++) {
                int index = i + move_count;
                // Subtracting the count once wraps correctly only when move_count is below the
                // number of distinct points.
                if (index >= cont.Points.Count) index -= cont.Points.Count;
                newpoints.Add(cont.Points[index]);
            }
            cont.Points.SetRange(0, newpoints);
            cont.Points.Add(newpoints[0]);
        }

        /// <summary>
        /// Rotates right by move_count with the same closing-point handling, so it reverses
        /// MoveStartPoint given the same arguments, e.g. B,C,D,A,B with 1 becomes A,B,C,D,A.
        /// </summary>
        public void UndoMoveStartPoint(int[] aContourPointIndexes)
        {
            int contourindex = aContourPointIndexes[0];
            int move_count = aContourPointIndexes[1];

            Contour cont = this.Contours[contourindex];
            cont.Points.RemoveAt(cont.Points.Count - 1);

            List<PointD> newpoints = new List<PointD>(cont.Points.Count);

            for (int i = 0; i < cont.Points.Count; i++) {
                int index = i - move_count;
                if (index < 0) index += cont.Points.Count;
                newpoints.Add(cont.Points[index]);
            }
            cont.Points.SetRange(0, newpoints);
            cont.Points.Add(newpoints[0]);
        }

        /// <summary>
        /// Renumbers contours whose group is oldNo, and an oldNo of -1 renumbers every contour.
        /// Hide entries keyed by the old group number are not moved.
        /// </summary>
        public void ChangeGroupNo(int oldNo, int newNo)
        {
            for (int i = 0; i < this.Contours.Count; i++) {
                Contour cont = this.Contours[i];
                if (oldNo == -1 || cont.GroupNo == oldNo) {
                    cont.GroupNo = newNo;
                }
            }
        }

        /// <summary>
        /// Restores each contour's group number from the index-to-group map the caller saved.
        /// </summary>
        public void UndoChangeGroupNo(int oldNo, int newNo, SortedList<int, int> aIndexGroupNoList)
        {
            foreach (KeyValuePair<int, int> pair in aIndexGroupNoList) {
                int contindex = pair.Key; int gno = pair.Value;
                Contour cont = this.Contours[contindex];
                cont.GroupNo = gno;
            }
        }

        //
        //	ポイントを動かす
        //
        public void MovePoints(List<int[]> aContourPointIndexes, PointD aOffset)
        {
            // Adds aOffset to each listed point through PointD's + operator; a pair listed twice
            // moves twice.
            for (int i = 0; i < aContourPointIndexes.Count; i++) {
                int[] arr = aContourPointIndexes[i];
                this.Contours[arr[0]].Points[arr[1]] += aOffset;
            }
        }

        /// <summary>
        /// Subtracting the same offset reverses the move.
        /// </summary>
        public void UndoMovePoints(List<int[]> aContourPointIndexes, PointD aOffset)
        {
            this.MovePoints(aContourPointIndexes, -aOffset);
        }

        //
        //	ポイントの削除
        //
        public void DeletePoints(List<int[]> aContourPointIndexes)
        {
            // Sorted by contour index, then point index, as Editor keys the same points.
            aContourPointIndexes.Sort((x, y) => x[0] != y[0] ? x[0].CompareTo(y[0]) : x[1].CompareTo(y[1]));
            // Walking from the highest pair down means each removal shifts only points after it,
            // so lower indexes in the same contour stay valid. The sort above reorders the
            // caller's list in place.
            for (int i = aContourPointIndexes.Count - 1; i >= 0; i--) {
                int[] a = aContourPointIndexes[i];
                this.Contours[a[0]].Points.RemoveAt(a[1]);
            }
        }

        /// <summary>
        /// Inserts in the sorted list's key order, which its comparer fixes. Points of one contour
        /// return to their recorded indexes when the keys arrive in ascending point order.
        /// </summary>
        public void UndoDeletePoints(SortedList<int[], PointD> aIndexPointList)
        {
            foreach (KeyValuePair<int[], PointD> pair in aIndexPointList) {
                int[] arr = pair.Key;
                PointD point = pair.Value;
                this.Contours[arr[0]].Points.Insert(arr[1], point);
            }
        }

        //
        //	折れ線の内外を削除
        //
        //	折れ線がポリゴンの外にあるか内にあるかで折れ線全体を削除
        public SortedList<int, Contour> DeleteClipContours(RectangleD aRect, Boolean inside)
        {
            // Returns the removed contours keyed by their index at removal. Because removal runs
            // from the last index down, each key is also the contour's index before the call.
            SortedList<int, Contour> deletedcontours = new SortedList<int, Contour>();

            //	反対からi を見る
            //	削除するのだから、前からすると、eは+1しないといけないにもかかわらず、
            //	Insert Delete の前後にすると表示されないようで、このように別に序数計算する
            //	他の型合わせ
            for (int i = this.Contours.Count - 1; i >= 0; i--) {
                Contour cont = this.Contours[i];
                // Hidden contours are neither clipped nor removed.
                bool disp = IsValueShowed(cont.Value) && this.IsGroupShowed(cont.GroupNo) && IsViewGroup(cont.GroupNo);

                if (disp) {
                    PointDCollection points = cont.Points;

                    List<List<PointD>> lists;
                    // Tool.Clip returns point lists that are added back below as new contours; an
                    // empty result means the whole contour is removed without replacement.
                    lists = Tool.Clip(inside, aRect, points);

                    //	領域外/領域内のポイントがあるか？
                    //	１つもなければそのまま消すかもしれないし、
                    //	コピーをとっておいてリストとは消さない、という手もある。

                    if (lists.Count > 0) {
                        //	both_inside : cont の全ポイントが内側
                        //	内部 1つだけ、かつ同じ ⇒ true
                        //	both_inside = true : 切り出しも削除も不要
                        bool both_inside = false;
                        List<PointD> list = lists[0];
                        if (lists.Count == 1) {
                            // A single piece with the same point count and the same first and last
                            // points is taken as the unchanged contour and left alone. Only the
                            // ends are compared, not the inner points.
                            both_inside = (cont.Points.Count == list.Count && list[0] == points[0] && list[list.Count - 1] == points[cont.Points.Count - 1]);
                        }

                        if (both_inside) {
                            continue;
                        }

                        for (int j = 0; j < lists.Count; j++) {
                            int new_index = this.Contours.Count;
                            // Each piece becomes a new contour appended at the end with the
                            // original group and value. The downward loop never revisits these
                            // pieces, and the removal below shifts them down by one.
                            this.Contours.Add(new Contour(cont.GroupNo, cont.Value, 0));
                            list = lists[j];
                            for (int k = 0; k < list.Count; k++) {
                                this.Contours[new_index].Points.Add(list[k]);
                            }
                        }
                    }

                    //	ポイントがすべて内側の時は、反対側がない、
                    //	ポイントがすべて外側の時は、反対側の折れ線が、ContourのReadOnlyCollectionに同じ折れ線オブジェクトが渡されているので
                    //	変更してはいけない。１個だけは、変更しても見た目変わらないので、よしとする。
                    //	両方とも外側なら削除。
                    deletedcontours.Add(i, (Contour)this.Contours[i].Clone());
                    // A clone is stored before removal so that UndoDeleteInsideContours can
                    // reinsert it.
                    this.Contours.RemoveAt(i);
                }
            }
            return deletedcontours;
        }

        /// <summary>
        /// Reinserts removed contours in ascending index order, each at its recorded index, then
        /// trims the list back to aContoursCount, the count before the delete, which drops the
        /// appended pieces. For example, with 5 contours where contour 3 split into two, the delete
        /// leaves 6; reinserting makes 7, and trimming removes indexes 6 and 5.
        /// </summary>
        public void UndoDeleteInsideContours(int aContoursCount, SortedList<int, Contour> aIndexContourList)
        {
            foreach (KeyValuePair<int, Contour> pair in aIndexContourList) {
                int index = pair.Key;
                Contour cont = pair.Value;
                this.Contours.Insert(index, cont);
            }

            //	削除によって分割された場合、分割結果が入力折れ線と重なると、このままだと
            //	ポイントが重複して表示されるので、分割結果を削除する。
            for (int i = this.Contours.Count - 1; i >= aContoursCount; i--) {
                this.Contours.RemoveAt(i);
            }
        }

        //	折れ線全体がポリゴンの外なら、その折れ線を削除
        public SortedList<int, Contour> DeleteOutsideContours(RectangleD aRect)
        {
            // Passes false as the inside flag; the undo is the shared UndoDeleteInsideContours.
            return this.DeleteClipContours(aRect, false);
        }

        public void UndoDeleteOutsideContours(int aContoursCount, SortedList<int, Contour> aIndexContourList)
        {
            this.UndoDeleteInsideContours(aContoursCount, aIndexContourList);
        }

        //
        //	折れ線の削除
        //
        public void DeleteContour(int aContourIndex)
        {
            // Later contours shift down by one.
            this.Contours.RemoveAt(aContourIndex);
        }

        /// <summary>
        /// Sorts the caller's list in place and removes from the highest index, so each removal
        /// leaves lower indexes valid. A repeated index would remove two different contours.
        /// </summary>
        public void DeleteContours(List<int> aContourIndexes)
        {
            aContourIndexes.Sort();
            for (int i = aContourIndexes.Count - 1; i >= 0; i--) {
                int contourindex = aContourIndexes[i];
                this.Contours.RemoveAt(contourindex);
            }
        }

        /// <summary>
        /// Inserting in ascending key order puts each contour back at its original index, since
        /// every lower one is already in place.
        /// </summary>
        public void UndoDeleteContours(SortedList<int, Contour> aIndexContourList)
        {
            foreach (KeyValuePair<int, Contour> pair in aIndexContourList) {
                int index = pair.Key;
                Contour cont = pair.Value;
                this.Contours.Insert(index, cont);
            }
        }

        //
        //	折れ線を拡大縮小
        //
        public void ZoomContours(List<int> aContourIndexes, double aXFactor, double aYFactor)
        {
            // Scales each listed contour's points by separate x and y factors through
            // PointDCollection.Zoom.
            for (int i = 0; i < aContourIndexes.Count; i++) {
                int contourindex = aContourIndexes[i];
                this.Contours[contourindex].Points.Zoom(aXFactor, aYFactor);
            }
        }

        public void UndoZoomContours(List<int> aContourIndexes, double aXFactor, double aYFactor)
        {
            // Reciprocal factors reverse the scale, so both factors must be nonzero.
            this.ZoomContours(aContourIndexes, 1.0 / aXFactor, 1.0 / aYFactor);
        }

        //
        //	折れ線を移動
        //
        public void MoveContours(List<int> aContourIndexes, PointD aOffset)
        {
            // Shifts every point of each listed contour by aOffset; negating the offset reverses
            // the move.
            for (int i = 0; i < aContourIndexes.Count; i++) {
                int contourindex = aContourIndexes[i];
                this.Contours[contourindex].Points.Move(aOffset);
            }
        }

        public void UndoMoveContours(List<int> aContourIndexes, PointD aOffset)
        {
            this.MoveContours(aContourIndexes, -aOffset);
        }

        //
        //	折れ線の移動、回転、拡大縮小
        //
        public void AdjustContours(List<int> aContourIndexes, PointD aCenterPointL, PointD aOffset, double aRotateAngle, double aZoom)
        {
            // Moves first, then rotates, then scales about aCenterPointL. The centre stays fixed
            // while the contours move first, so swapping the steps gives a different outcome.
            this.MoveContours(aContourIndexes, aOffset);
            this.RotateContours(aContourIndexes, aCenterPointL, aRotateAngle);
            this.ChangeScaleContours(aContourIndexes, aCenterPointL, aZoom);
        }

        /// <summary>
        /// Writes back whole saved contours instead of inverting the three steps.
        /// </summary>
        public void UndoAdjustContours(SortedList<int, Contour> aIndexContourList)
        {
            foreach (KeyValuePair<int, Contour> pair in aIndexContourList) {
                int index = pair.Key;
                Contour cont = pair.Value;
                this.Contours[index] = cont;
            }
        }

        /// <summary>
        /// Builds an index list of all contours and applies the move, then the scale, then the
        /// rotation; this order differs from AdjustContours.
        /// </summary>
        public void AdjustAllContours(PointD aCenterPointL, PointD aOffset, double aRotateAngle, double aZoom)
        {
            List<int> contindexes = new List<int>(this.Contours.Count);
            for (int i = 0; i < this.Contours.Count; i++) {
                contindexes.Add(i);
            }
            this.MoveContours(contindexes, aOffset);
            this.ChangeScaleContours(contindexes, aCenterPointL, aZoom);
            this.RotateContours(contindexes, aCenterPointL, aRotateAngle);
        }

        public void UndoAdjustAllContours(PointD aCenterPointL, PointD aOffset, double aRotateAngle, double aZoom)
        {
            List<int> contindexes = new List<int>(this.Contours.Count);
            for (int i = 0; i < this.Contours.Count; i++) {
                contindexes.Add(i);
            }
            // Inverts the steps in reverse order: rotate back, unscale with 1 / aZoom, then move
            // back. Undoing the last step first is what reverses the composition.
            this.RotateContours(contindexes, aCenterPointL, -aRotateAngle);
            this.ChangeScaleContours(contindexes, aCenterPointL, 1.0 / aZoom);            
            this.MoveContours(contindexes, -aOffset);
        }
    }
}
