/*
 * Wraps one contour data block so that every edit can be undone and redone, and passes selection
 * and validity queries straight through to that block. Each public edit hands its Redo method and
 * arguments to Do from UndoManager. A Redo method first records its Undo partner with PushUndo,
 * then changes the block; an Undo method first records its Redo partner with PushRedo, then
 * reverts the block. Arguments travel as object arrays, so each pair must agree on position and
 * boxed type. Two static members shared by all instances gather text lines for the rotate and move
 * "2" variants, and EGWAVELogWrite appends those lines to a file.
 */
using ContourTool.Data;
using static ContourTool.Editor.MethodInfo;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace ContourTool.Editor
{
    /// <summary>
    /// Marked serializable, so the block reference below is part of the serialized state. Every
    /// Redo and Undo method unboxes its object[] arguments with exact casts: an argument boxed as
    /// long or float where int or double is read throws InvalidCastException.
    /// </summary>
    [Serializable]
    public class Editor : UndoManager
    {
        /// <summary>
        /// 等値線データ
        /// </summary>
        ContourBlock Block;

		/// <summary>
		/// Path of the job log file, shared by all Editor instances. An empty string, the default,
		/// makes EGWAVELogWrite write nothing and return false.
		/// </summary>
		public static string EGWAVELog { get; set; }="";

		/// <summary>
		/// Pending job lines shared by all Editor instances. While it is null, the "2" rotate and
		/// move methods record nothing and EGWAVELogWrite returns false; once a list is assigned,
		/// each of those Redo calls adds one line and each matching Undo removes the last line.
		/// </summary>
		public static List<string> EGWAVEJob { get; set; }

		public static bool EGWAVELogWrite()
		{
			// Both a path and a list are needed; without either there is nowhere to write or
			// nothing to read, so the caller gets false.
			if (EGWAVELog == "" || EGWAVEJob == null) return false;
			// An empty list counts as success without touching the file, so no empty append
			// happens.
			if (EGWAVEJob.Count == 0) return true;

			// The writer opens in append mode, so lines from earlier flushes stay in the file and
			// a missing file is created; text is encoded as Shift_JIS.
			using (StreamWriter sw = new StreamWriter(EGWAVELog, true, System.Text.Encoding.GetEncoding("Shift_JIS")))
			{
				// Lines go out in the order they were added, which is the order the rotate and
				// move edits were applied, minus any that were undone before this flush.
				for (int i = 0; i < EGWAVEJob.Count; i++)
				{
					sw.WriteLine(EGWAVEJob[i]);
				}
				sw.Close();
			}
			// The list is cleared only after the write finishes; if opening or writing throws, the
			// lines stay in the list and a later call can write them again.
			EGWAVEJob.Clear();
			return true;
		}

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Editor( ContourBlock block)
        {
            // Every query and edit in this class acts on this one block, so two editors built on
            // the same block share its contours but keep separate undo histories.
            this.Block = block;
        }

        /// <summary>
        /// 指定された等値線が閉ループか調べる
        /// </summary>
        /// <param name="aContourIndex"></param>
        /// <returns></returns>
        public bool IsLoopContour(int aContourIndex)
        {
            // Answered by the block alone; nothing is recorded for undo because nothing changes.
            return this.Block.IsLoopContour(aContourIndex);
        }

        /// <summary>
        /// 指定された点から近い点を検索する
        /// </summary>
        /// <param name="aRefPoint">検索対象とする点</param>
        /// <param name="aValidSelectDist">点を有効として判断する距離</param>
        public List<int[]> SelectNearestPoints(PointD aRefPoint, double aValidSelectDist, bool aSelectDisplay)
        {
            // A pure query: no undo entry is pushed, and aSelectDisplay is handed on unchanged.
            return this.Block.SelectNearestPoints(aRefPoint, aValidSelectDist, aSelectDisplay);
        }

        /// <summary>
        /// 指定された点から近い点を検索する
        /// </summary>
        /// <param name="aRefPoint">検索対象とする点</param>
        /// <param name="aValidSelectDist">点を有効として判断する距離</param>
        public List<int[]> SelectNearestPoints(PointD aRefPoint, double aValidSelectDist)
        {
            // Same search as the overload above, with aSelectDisplay fixed to true.
            return this.Block.SelectNearestPoints(aRefPoint, aValidSelectDist, true);
        }

        /// <summary>
        /// 指定された等値線上にあり、指定された点に近い点を検索する
        /// </summary>
        /// <param name="aContourIndex"></param>
        /// <param name="aRefPoint"></param>
        /// <param name="aValidSelectDist"></param>
        public List<int[]> SelectNearestPoints(int aContourIndex, PointD aRefPoint, double aValidSelectDist, bool aSelectDisplay)
        {
            // Limits the nearest-point search to one contour index; the display flag is passed
            // through.
            return this.Block.SelectNearestPoints(aContourIndex, aRefPoint, aValidSelectDist, aSelectDisplay);
        }

        /// <summary>
        /// 指定された等値線上にあり、指定された点に近い点を検索する
        /// </summary>
        /// <param name="aContourIndex"></param>
        /// <param name="aRefPoint"></param>
        /// <param name="aValidSelectDist"></param>
        public List<int[]> SelectNearestPoints(int aContourIndex, PointD aRefPoint, double aValidSelectDist)
        {
            // Single-contour search with the display flag fixed to true.
            return this.Block.SelectNearestPoints(aContourIndex, aRefPoint, aValidSelectDist, true);
        }

        /// <summary>
        /// 指定された等値線上にあり、指定された点に近い点を検索する
        /// </summary>
        /// <param name="aGroupNos"></param>
        /// <param name="aRefPoint"></param>
        /// <param name="aValidSelectDist"></param>
        public List<int[]> SelectNearestPoints(List<int> aGroupNos, PointD aRefPoint, double aValidSelectDist, bool aSelectDisplay)
        {
            // Searches among contours chosen by group numbers instead of by one contour index.
            return this.Block.SelectNearestPoints(aGroupNos, aRefPoint, aValidSelectDist, aSelectDisplay);
        }

        /// <summary>
        /// 指定された等値線上にあり、指定された点に近い点を検索する
        /// </summary>
        /// <param name="aGroupNos"></param>
        /// <param name="aRefPoint"></param>
        /// <param name="aValidSelectDist"></param>
        public List<int[]> SelectNearestPoints(List<int> aGroupNos, PointD aRefPoint, double aValidSelectDist)
        {
            // Group-number search with the display flag fixed to true.
            return this.Block.SelectNearestPoints(aGroupNos, aRefPoint, aValidSelectDist, true);
        }

        /// <summary>
        /// 与えられた点を含む等値線を選択する
        /// </summary>
        /// <param name="aRefPoint">点</param>
        /// <param name="aValidSelectDist">選択半径</param>
        /// <param name="aSelectDisplay">true のときデータを他のコントロールに伝える</param>
        /// <returns>点を含む等値線のインデックスリスト</returns>
        public List<int[]> SelectContours(PointD aRefPoint, double aValidSelectDist, bool aSelectDisplay = true)
        {
            // Leaving out aSelectDisplay gives true through the default parameter, matching the
            // overloads above that fix it to true.
            return this.Block.SelectContours(aRefPoint, aValidSelectDist, aSelectDisplay);
        }


        /// <summary>
        /// 指定した点の近くにある等値線と点を検索する
        /// </summary>
        /// <param name="aRefPoint">選択の基準となる点</param>
        /// <param name="aValidSelectDist">選択を判断を有効にする距離</param>
        /// <param name="aSelectDisplay">true ならば他のコントロールにデータを送る</param>
        /// <returns></returns>
        public List<int[]> SelectPoints(PointD aRefPoint, double aValidSelectDist, bool aSelectDisplay)
        {
            // Each entry in the returned list is an int array from the block; the edit methods
            // here read such arrays as [contour index, point index].
            return this.Block.SelectPoints(aRefPoint, aValidSelectDist, aSelectDisplay);
        }


        /// <summary>
        /// 指定した点の近くにある等値線と点を検索する
        /// </summary>
        /// <param name="aRefPoint">選択の基準となる点</param>
        /// <param name="aValidSelectDist">選択を判断を有効にする距離</param>
        public List<int[]> SelectPoints(PointD aRefPoint, double aValidSelectDist)
        {
            // Same point search with the display flag fixed to true.
            return this.Block.SelectPoints(aRefPoint, aValidSelectDist, true);
        }


        /// <summary>
        /// 指定した点の近くにある等値線内の点を検索する
        /// </summary>
        /// <param name="aRefPoint">選択の基準となる点</param>
        /// <param name="aValidSelectDist">選択を判断を有効にする距離</param>
        /// <param name="aSelectDisplay">true ならば他のコントロールにデータを送る</param>
        /// <returns></returns>
        public List<int[]> SelectPoints(int aContourIndex, PointD aRefPoint, double aValidSelectDist, bool aSelectDisplay)
        {
            // Point search limited to one contour.
            return this.Block.SelectPoints(aContourIndex, aRefPoint, aValidSelectDist, aSelectDisplay);
        }


        /// <summary>
        /// 指定した点の近くにある等値線と点を検索する
        /// </summary>
        /// <param name="aRefPoint">選択の基準となる点</param>
        /// <param name="aValidSelectDist">選択を判断を有効にする距離</param>
        public List<int[]> SelectPoints(int aContourIndex, PointD aRefPoint, double aValidSelectDist)
        {
            // Single-contour point search with the display flag fixed to true.
            return this.Block.SelectPoints(aContourIndex, aRefPoint, aValidSelectDist, true);
        }

        /// <summary>
        /// 等値線の指定された点に挿入可能か
        /// </summary>
        /// <param name="aContourIndex"></param>
        /// <param name="aPointIndex"></param>
        /// <param name="aPointL"></param>
        /// <returns></returns>
        public bool ValidInsertPoint(int aContourIndex, int aPointIndex, PointD aPointL)
        {
            // A check only; callers can use it before InsertPoint, which itself does not call it.
            return this.Block.ValidInsertPoint(aContourIndex, aPointIndex, aPointL);
        }

        /// <summary>
        /// 指定された等値線ポイントを挿入できるか
        /// </summary>
        /// <param name="aPointL"></param>
        /// <param name="aValidSelectDist"></param>
        /// <returns></returns>
        public bool ValidNextInsertPointOnContour(int aContourIndex, int aPointIndex, PointD aPointL, double aValidSelectDist)
        {
            // Validity check for the point that would follow aPointIndex on the contour; no state
            // changes.
            return this.Block.ValidNextInsertPointOnContour(aContourIndex, aPointIndex, aPointL, aValidSelectDist);
        }

        /// <summary>
        /// 指定された等値線ポイントの次に挿入する点を取得する
        /// </summary>
        /// <param name="aContourIndex"></param>
        /// <param name="aPointIndex"></param>
        /// <param name="aPointL"></param>
        /// <returns></returns>
        public PointD GetNextInsertPointOnContour(int aContourIndex, int aPointIndex, PointD aPointL)
        {
            // Returns the block's computed point without inserting it, so a caller can show it
            // before committing through InsertPoint.
            return this.Block.GetNextInsertPointOnContour(aContourIndex, aPointIndex, aPointL);
        }

        /// <summary>
        /// 指定された等値線ポイントを挿入する
        /// </summary>
        /// <param name="aContourIndex"></param>
        /// <param name="aPointIndex"></param>
        /// <param name="aPointL"></param>
        public void InsertPoint(int aContourIndex, int aPointIndex, PointD aPointL)
        {
            // The three values go to Do boxed in the order contour index, point index, point;
            // RedoInsertPoint reads them back in that order.
            this.Do(new MethodType(this.RedoInsertPoint), aContourIndex, aPointIndex, aPointL);
        }

        /// <summary>
        /// 指定された等値線ポイントをやり直して挿入し直す
        /// </summary>
        /// <param name="args"></param>
        public void RedoInsertPoint(params object[] args)
        {
            // Position 0 must hold a boxed int, position 1 a boxed int and position 2 a PointD, or
            // the casts here throw.
            int aContourIndex = (int)args[0];
            int aPointIndex = (int)args[1];
            PointD aPointL = (PointD)args[2];
            // The undo entry is pushed before the block changes, with the same three values, so
            // the undo can locate the inserted point by contour and point index.
            this.PushUndo(new MethodType(this.UndoInsertPoint), aContourIndex, aPointIndex, aPointL);
            // The block performs the insertion itself; this class only records how to reverse it.
            this.Block.InsertPoint(aContourIndex, aPointIndex, aPointL);
        }

        /// <summary>
        /// 指定された等値線ポイントを元に戻す
        /// </summary>
        /// <param name="args"></param>
        public void UndoInsertPoint(params object[] args)
        {
            // Reads the same three values that RedoInsertPoint pushed.
            int aContourIndex = (int)args[0];
            int aPointIndex = (int)args[1];
            PointD aPointL = (PointD)args[2];
            // The redo entry keeps the point so a later redo can insert it again at the same
            // index.
            this.PushRedo(new MethodType(this.RedoInsertPoint), aContourIndex, aPointIndex, aPointL);
            // Only the two indices reach the block; the point value is kept solely for the redo
            // entry.
            this.Block.UndoInsertPoint(aContourIndex, aPointIndex);
        }


        /// <summary>
        /// 指定された点から指定された次の点までの距離を指定された距離に変更する
        /// </summary>
        /// <param name="aContourIndex">等値線のインデックス</param>
        /// <param name="aPointIndex">距離を変更する基準の点</param>
        /// <param name="aNextPointIndex">aPointIndex から近い方の点</param>
        /// <param name="aDistance">変更後の距離</param>
        public void ChangeDistance(int aContourIndex, int aPointIndex, int aNextPointIndex, double aDistance)
        {
            // Argument order for the pair: contour index, base point index, next point index,
            // distance.
            this.Do(new MethodType(this.RedoChangeDistance), aContourIndex, aPointIndex, aNextPointIndex, aDistance);
        }

        /// <summary>
        /// 指定された点から指定された次の点までの距離を指定された距離に変更する
        /// </summary>
        /// <param name="args"></param>
        public void RedoChangeDistance(params object[] args)
        {
            // Unpacks the four values in the order ChangeDistance boxed them.
            int aContourIndex = (int)args[0];
            int aPointIndex = (int)args[1];
            int aNextPointIndex = (int)args[2];
            double aDistance = (double)args[3];
            // Copies the point at aNextPointIndex before the block edits anything; the undo gives
            // this copy back to the block as the value to restore at that index.
            PointD prevPoint = Block.Contours[aContourIndex].Points[aNextPointIndex];
            // The undo entry carries five values, the four inputs plus the saved point at position
            // 4.
            this.PushUndo(new MethodType(this.UndoChangeDistance), aContourIndex, aPointIndex, aNextPointIndex, aDistance, prevPoint);
            // The block applies the new distance after the undo entry is already on the stack.
            this.Block.ChangeDistance(aContourIndex, aPointIndex, aNextPointIndex, aDistance);
        }

        /// <summary>
        /// 指定された点から指定された次の点までの距離を指定された距離に戻す
        /// </summary>
        /// <param name="args"></param>
        public void UndoChangeDistance(params object[] args)
        {
            // The first four positions match what RedoChangeDistance received.
            int aContourIndex = (int)args[0];
            int aPointIndex = (int)args[1];
            int aNextPointIndex = (int)args[2];
            double aDistance = (double)args[3];
            // Position 4 is the point saved before the change.
            PointD prevPoint = (PointD)args[4];
            // Only the four inputs go into the redo entry; the redo reads the point afresh at that
            // time, so the saved point is never reused across redos.
            this.PushRedo(new MethodType(this.RedoChangeDistance), aContourIndex, aPointIndex, aNextPointIndex, aDistance);

            // The base point index is not passed; the block needs only the next point's index and
            // its old value.
            this.Block.UndoChangeDistance(aContourIndex, aNextPointIndex, prevPoint);
        }

        /// <summary>
        /// 指定された等値線の指定された点にある角度から指定された角度に変更する
        /// </summary>
        /// <param name="aContourIndex">等値線のインデックス</param>
        /// <param name="aPointIndex">角度を変更する基準の点</param>
        /// <param name="aNextPointIndex">aPointIndex から近い方の点</param>
        /// <param name="aAngle">角度を製作座標系の角度（度で表す）に変更する</param>
        public void ChangeAngle(int aContourIndex, int aPointIndex, int aNextPointIndex, double aAngle)
        {
            // Argument order for the pair: contour index, base point index, next point index,
            // angle.
            this.Do(new MethodType(this.RedoChangeAngle), aContourIndex, aPointIndex, aNextPointIndex, aAngle);
        }

        /// <summary>
        /// 指定された等値線の指定された点の角度を指定された角度に変更する
        /// </summary>
        /// <param name="args"></param>
        public void RedoChangeAngle(params object[] args)
        {
            // Unpacks the four values in the order ChangeAngle boxed them.
            int aContourIndex = (int)args[0];
            int aPointIndex = (int)args[1];
            int aNextPointIndex = (int)args[2];
            double aAngle = (double)args[3];
            // Steps once more from the next point, away from the base point. Example: base 4 and
            // next 5 give 5 + (5 - 4) = 6; base 5 and next 4 give 4 + (4 - 5) = 3. The index is
            // not wrapped, so it must fall inside the contour's point list.
            int aPointIndexOpposite = aNextPointIndex + (aNextPointIndex - aPointIndex);
            // Saves the point at that opposite index before the change; the undo hands this copy
            // to the block.
            PointD prevPoint = this.Block.Contours[aContourIndex].Points[aPointIndexOpposite];
            // The undo entry holds the four inputs plus the saved opposite point at position 4.
            this.PushUndo(new MethodType(this.UndoChangeAngle), aContourIndex, aPointIndex, aNextPointIndex, aAngle, prevPoint);

            // The block changes the angle once the undo entry exists.
            this.Block.ChangeAngle(aContourIndex, aPointIndex, aNextPointIndex, aAngle);
        }

        /// <summary>
        /// 指定された等値線の指定された点の角度を指定された角度に戻す
        /// </summary>
        /// <param name="args"></param>
        public void UndoChangeAngle(params object[] args)
        {
            // The first four positions match what RedoChangeAngle received.
            int aContourIndex = (int)args[0];
            int aPointIndex = (int)args[1];
            int aNextPointIndex = (int)args[2];
            double aAngle = (double)args[3];
            // Position 4 is the opposite point saved before the change.
            PointD prevPoint = (PointD)args[4];
            // The redo entry also carries the saved point in position 4, but RedoChangeAngle reads
            // only positions 0 to 3 and saves a fresh point on each run.
            this.PushRedo(new MethodType(this.RedoChangeAngle), aContourIndex, aPointIndex, aNextPointIndex, aAngle, prevPoint);

            // The block gets both indices and the old point, unlike the distance undo, which gets
            // only the next index.
            this.Block.UndoChangeAngle(aContourIndex, aPointIndex, aNextPointIndex, prevPoint);
        }

        /// <summary>
        /// 指定された等値線の指定された点にある傾斜を指定された角度に変更する
        /// </summary>
        /// <param name="aContourIndex">等値線のインデックス</param>
        /// <param name="aPointIndex">傾斜を変更する基準の点</param>
        /// <param name="aNextPointIndex">aPointIndex から近い方の点</param>
        /// <param name="aAngle">傾斜を製作座標系の角度（度で表す）に変更する</param>
        public void ChangeSlope(int aContourIndex, int aPointIndex, int aNextPointIndex, double aAngle)
        {
            // Argument order for the pair: contour index, base point index, next point index,
            // angle.
            this.Do(new MethodType(this.RedoChangeSlope), aContourIndex, aPointIndex, aNextPointIndex, aAngle);
        }

        /// <summary>
        /// 指定された等値線の指定された点の傾斜を指定された角度に変更する
        /// </summary>
        /// <param name="args"></param>
        public void RedoChangeSlope(params object[] args)
        {
            // Unpacks the four values in the order ChangeSlope boxed them.
            int aContourIndex = (int)args[0];
            int aPointIndex = (int)args[1];
            int aNextPointIndex = (int)args[2];
            double aAngle = (double)args[3];
            // Saves the point at aNextPointIndex, not the opposite one that the angle edit uses,
            // before the change.
            PointD prevPoint = this.Block.Contours[aContourIndex].Points[aNextPointIndex];
            // Five values go to the undo entry: the four inputs and the saved point.
            this.PushUndo(new MethodType(this.UndoChangeSlope), aContourIndex, aPointIndex, aNextPointIndex, aAngle, prevPoint);

            // The block applies the slope once the undo entry is recorded.
            this.Block.ChangeSlope(aContourIndex, aPointIndex, aNextPointIndex, aAngle);
        }

        /// <summary>
        /// 指定された等値線の指定された点の傾斜を指定された角度に戻す
        /// </summary>
        /// <param name="args"></param>
        public void UndoChangeSlope(params object[] args)
        {
            // The first four positions match what RedoChangeSlope received.
            int aContourIndex = (int)args[0];
            int aPointIndex = (int)args[1];
            int aNextPointIndex = (int)args[2];
            double aAngle = (double)args[3];
            // Position 4 holds the point saved before the slope change.
            PointD prevPoint = (PointD)args[4];
            // RedoChangeSlope reads only the first four values, so the extra point in this entry
            // has no effect on the redo.
            this.PushRedo(new MethodType(this.RedoChangeSlope), aContourIndex, aPointIndex, aNextPointIndex, aAngle, prevPoint);

            // As in the distance undo, only the next point's index and its old value reach the
            // block.
            this.Block.UndoChangeSlope(aContourIndex, aNextPointIndex, prevPoint);
        }

        /// <summary>
        /// 指定された等値線間を交差点で折れ線で結ぶ
        /// </summary>
        /// <param name="aContourIndex1"></param>
        /// <param name="aContourIndex2"></param>
        public void AddCrossPoints(int aContourIndex1, int aContourIndex2)
        {
            // Only the two contour indices are needed up front; snapshots are taken inside the
            // Redo.
            this.Do(new MethodType(this.RedoAddCrossPoints), aContourIndex1, aContourIndex2);
        }

        /// <summary>
        /// 指定された等値線間を交差点で折れ線をやり直して結ぶ
        /// </summary>
        /// <param name="args"></param>
        public void RedoAddCrossPoints(params object[] args)
        {
            // Unpacks the two contour indices in the order AddCrossPoints boxed them.
            int aContourIndex1 = (int)args[0];
            int aContourIndex2 = (int)args[1];
            // Copies both contours with Clone before the block adds cross points, so the undo can
            // hand the block their earlier state; a new pair of copies is made on every redo.
            Contour[] contours = new Contour[] { (Contour)Block.Contours[aContourIndex1].Clone(), (Contour)Block.Contours[aContourIndex2].Clone() };
            // The copies travel in position 2 of the undo entry, after the two indices.
            this.PushUndo(new MethodType(this.UndoAddCrossPoints), aContourIndex1, aContourIndex2, contours);

            // The block changes the two live contours; the copies in the undo entry are separate
            // objects.
            this.Block.AddCrossPoints(aContourIndex1, aContourIndex2);
        }

        /// <summary>
        /// 指定された等値線間を交差点で折れ線に戻す
        /// </summary>
        /// <param name="args"></param>
        public void UndoAddCrossPoints(params object[] args)
        {
            // Reads the indices and the pair of copies pushed by RedoAddCrossPoints.
            int aContourIndex1 = (int)args[0];
            int aContourIndex2 = (int)args[1];
            Contour[] contours = (Contour[])args[2];
            // The redo entry drops the copies, because RedoAddCrossPoints makes its own.
            this.PushRedo(new MethodType(this.RedoAddCrossPoints), aContourIndex1, aContourIndex2);
            // The block receives the earlier copies and restores from them.
            this.Block.UndoAddCrossPoints(aContourIndex1, aContourIndex2, contours);
        }

        /// <summary>
        /// 指定されたパラメータで楕円形の等値線を追加する
        /// </summary>
        /// <param name="aGroupNo"></param>
        /// <param name="aValue"></param>
        /// <param name="aPointL"></param>
        /// <param name="aHeight"></param>
        /// <param name="aWidth"></param>
        /// <param name="aStartAngle"></param>
        /// <param name="aEndAngle"></param>
        /// <param name="aDivideNumber"></param>
        public void AddArc(int aGroupNo, double aValue, PointD aPointL, double aHeight, double aWidth, double aStartAngle, double aEndAngle, int aDivideNumber)
        {
            // Eight values in a fixed order: group, value, point, height, width, start angle, end
            // angle, divide count.
            this.Do(new MethodType(this.RedoAddArc), aGroupNo, aValue, aPointL, aHeight, aWidth, aStartAngle, aEndAngle, aDivideNumber);
        }

        /// <summary>
        /// 指定されたパラメータで楕円形の等値線を再び追加する
        /// </summary>
        /// <param name="args"></param>
        public void RedoAddArc(params object[] args)
        {
            // Unpacks all eight values in the order AddArc boxed them; the divide count at
            // position 7 must be a boxed int.
            int aGroupNo = (int)args[0];
            double aValue = (double)args[1];
            PointD aPointL = (PointD)args[2];
            double aHeight = (double)args[3];
            double aWidth = (double)args[4];
            double aStartAngle = (double)args[5];
            double aEndAngle = (double)args[6];
            int aDivideNumber = (int)args[7];
            // The undo entry keeps all eight values, but only so that the undo can rebuild the
            // redo entry.
            this.PushUndo(new MethodType(this.UndoAddArc),
                aGroupNo, aValue, aPointL, aHeight, aWidth, aStartAngle, aEndAngle, aDivideNumber);
            // The block builds and adds the arc contour from these parameters.
            this.Block.AddArc(aGroupNo, aValue, aPointL, aHeight, aWidth, aStartAngle, aEndAngle, aDivideNumber);
        }

        /// <summary>
        /// 楕円形の等値線の追加を取り消す
        /// </summary>
        /// <param name="args"></param>
        public void UndoAddArc(params object[] args)
        {
            // Unpacks the same eight values pushed by RedoAddArc.
            int aGroupNo = (int)args[0];
            double aValue = (double)args[1];
            PointD aPointL = (PointD)args[2];
            double aHeight = (double)args[3];
            double aWidth = (double)args[4];
            double aStartAngle = (double)args[5];
            double aEndAngle = (double)args[6];
            int aDivideNumber = (int)args[7];
            // The redo entry repeats all eight values, so a redo builds the same arc again.
            this.PushRedo(new MethodType(this.RedoAddArc),
                aGroupNo, aValue, aPointL, aHeight, aWidth, aStartAngle, aEndAngle, aDivideNumber);
            // No arguments go to the block; it undoes the arc addition without being told which
            // contour to remove.
            this.Block.UndoAddArc();
        }

        /// <summary>
        /// 点の等値線を追加する
        /// </summary>
        /// <param name="aGroupNo"></param>
        /// <param name="aValue"></param>
        /// <param name="aPointL"></param>
        public void AddPointContour(int aGroupNo, double aValue, PointD aPointL)
        {
            // Three values in order: group number, value, point.
            this.Do(new MethodType(this.RedoAddPointContour), aGroupNo, aValue, aPointL);
        }

        /// <summary>
        /// 点の等値線を再び追加する
        /// </summary>
        /// <param name="args"></param>
        public void RedoAddPointContour(params object[] args)
        {
            // Unpacks the three values in the order AddPointContour boxed them.
            int aGroupNo = (int)args[0];
            double aValue = (double)args[1];
            PointD aPointL = (PointD)args[2];
            // The undo entry repeats the inputs only so the undo can rebuild the redo entry.
            this.PushUndo(new MethodType(this.UndoAddPointContour),
                aGroupNo, aValue, aPointL);
            // Uses the block's overload of AddContour that builds a contour from group, value and
            // one point.
            this.Block.AddContour(aGroupNo, aValue, aPointL);
        }

        /// <summary>
        /// 点の等値線の追加を取り消す
        /// </summary>
        /// <param name="args"></param>
        public void UndoAddPointContour(params object[] args)
        {
            // Unpacks the three values pushed by RedoAddPointContour.
            int aGroupNo = (int)args[0];
            double aValue = (double)args[1];
            PointD aPointL = (PointD)args[2];
            // The redo entry keeps the values so a redo creates the point contour again.
            this.PushRedo(new MethodType(this.RedoAddPointContour),
                aGroupNo, aValue, aPointL);
            // The block is given no index, just like the arc undo.
            this.Block.UndoAddContour();
        }

        /// <summary>
        /// 等値線を追加する
        /// </summary>
        /// <param name="aContour"></param>
        public void AddContour(Contour aContour)
        {
            // The contour object itself is boxed, not a copy.
            this.Do(new MethodType(this.RedoAddContour), aContour);
        }

        /// <summary>
        /// 等値線を再追加する
        /// </summary>
        /// <param name="args"></param>
        public void RedoAddContour(params object[] args)
        {
            // The same object reference travels through every undo and redo of this edit.
            Contour aContour = (Contour)args[0];
            // The undo entry keeps that same object, so the undo can pass it into the next redo
            // entry.
            this.PushUndo(new MethodType(this.UndoAddContour), aContour);
            // Each redo adds that same object to the block again, so any change made to it in
            // between is carried along.
            this.Block.AddContour(aContour);
        }

        /// <summary>
        /// 等値線の追加を取り消す
        /// </summary>
        /// <param name="args"></param>
        public void UndoAddContour(params object[] args)
        {
            // The contour is read back only to hand it to the redo entry.
            Contour aContour = (Contour)args[0];
            // The redo entry holds the same object reference.
            this.PushRedo(new MethodType(this.RedoAddContour), aContour);
            // The block is given no index or contour to remove.
            this.Block.UndoAddContour();
        }

        /// <summary>
        /// 指定した等値線の指定した点を追加する
        /// </summary>
        /// <param name="aContourIndex"></param>
        /// <param name="aPointL"></param>
        public void AddPoint(int aContourIndex, PointD aPointL)
        {
            // Two values in order: contour index, point.
            this.Do(new MethodType(this.RedoAddPoint), aContourIndex, aPointL);
        }

        /// <summary>
        /// 指定した等値線の指定した点を再び追加する
        /// </summary>
        /// <param name="args"></param>
        public void RedoAddPoint(params object[] args)
        {
            // Unpacks the contour index and point in the order AddPoint boxed them.
            int aContourIndex = (int)args[0];
            PointD aPointL = (PointD)args[1];
            // The undo entry keeps the point only so that a redo can add it again.
            this.PushUndo(new MethodType(this.UndoAddPoint), aContourIndex, aPointL);
            // The block adds the point to the given contour.
            this.Block.AddPoint(aContourIndex, aPointL);
        }

        /// <summary>
        /// 指定した等値線の指定した点を追加する取り消しする
        /// </summary>
        /// <param name="args"></param>
        public void UndoAddPoint(params object[] args)
        {
            // Unpacks the same two values pushed by RedoAddPoint.
            int aContourIndex = (int)args[0];
            PointD aPointL = (PointD)args[1];
            // The redo entry keeps both values so the same point is added on redo.
            this.PushRedo(new MethodType(this.RedoAddPoint), aContourIndex, aPointL);
            // Only the contour index reaches the block; it removes the added point without being
            // told which one.
            this.Block.UndoAddPoint(aContourIndex);
        }

        /// <summary>
        /// 指定された等値線のInsertポイント部分で等値線num1とnum2をつなぐ
        /// </summary>
        /// <param name="aContourIndex1"></param>
        /// <param name="aContourPointIndex2"></param>
        public void ConnectContour(int aContourIndex1, int[] aContourPointIndex2)
        {
            // The second argument is an int array whose first element is a contour index; the
            // whole array goes to the block.
            this.Do(new MethodType(this.RedoConnectContour), aContourIndex1, aContourPointIndex2);
        }

        /// <summary>
        /// 指定された等値線のInsertポイント部分で等値線num1とnum2をやり直しつなぐ
        /// </summary>
        /// <param name="args"></param>
        public void RedoConnectContour(params object[] args)
        {
            // Unpacks the first contour index and the index array in the order ConnectContour
            // boxed them.
            int aContourIndex1 = (int)args[0];
            int[] aContourPointIndex2 = (int[])args[1];
            // Copies both contours with Clone before joining: the one at aContourIndex1 and the
            // one named by the array's first element.
            Contour[] contours = new Contour[] { (Contour)Block.Contours[aContourIndex1].Clone(), (Contour)Block.Contours[aContourPointIndex2[0]].Clone() };
            // The copies travel in position 2 of the undo entry.
            this.PushUndo(new MethodType(this.UndoConnectContour), aContourIndex1, aContourPointIndex2, contours);

            // The block joins the two contours once their copies are stored.
            this.Block.ConnectContour(aContourIndex1, aContourPointIndex2);
        }

        /// <summary>
        /// 指定された等値線のInsertポイント部分で等値線num1とnum2つなぎを取り消す
        /// </summary>
        /// <param name="args"></param>
        public void UndoConnectContour(params object[] args)
        {
            // Reads both indices and the two copies.
            int aContourIndex1 = (int)args[0];
            int[] aContourPointIndex2 = (int[])args[1];
            Contour[] contours = (Contour[])args[2];
            // No copies go into the redo entry; a fresh pair is taken when the redo runs.
            this.PushRedo(new MethodType(this.RedoConnectContour), aContourIndex1, aContourPointIndex2);
            // The block receives the indices and the earlier copies and restores from them.
            this.Block.UndoConnectContour(aContourIndex1, aContourPointIndex2, contours);
        }

        /// <summary>
        /// 等値線を回転する
        /// </summary>
        /// <param name="aContourIndex"></param>
        /// <param name="aCenterPointL"></param>
        /// <param name="aRotateAngle"></param>
        public void RotateContour(int aContourIndex, PointD aCenterPointL, double aRotateAngle)
        {
            // A single index is wrapped in a one-element list, so one pair of methods serves both
            // single and list rotation.
            this.Do(new MethodType(this.RedoRotateContours), new List<int>(new int[] { aContourIndex }), aCenterPointL, aRotateAngle);
        }

        /// <summary>
        /// 指定された等値線リストの全等値線を回転する
        /// </summary>
        /// <param name="aContourIndexeList"></param>
        /// <param name="aCenterPointL"></param>
        /// <param name="aRotateAngle"></param>
        public void RotateContours(List<int> aContourIndexeList, PointD aCenterPointL, double aRotateAngle)
        {
            // The caller's list object is stored as is; changing that list later also changes what
            // undo and redo act on.
            this.Do(new MethodType(this.RedoRotateContours), aContourIndexeList, aCenterPointL, aRotateAngle);
        }

        /// <summary>
        /// 指定された等値線リストの全等値線をやり直して回転する
        /// </summary>
        /// <param name="args"></param>
        public void RedoRotateContours(params object[] args)
        {
            // Unpacks the index list, center and angle in the order the rotate calls boxed them.
            List<int> aContourIndexeList = (List<int>)args[0];
            PointD aCenterPointL = (PointD)args[1];
            double aRotateAngle = (double)args[2];
            // No snapshot is taken; the undo gets the same center and angle and the block reverses
            // the rotation from them.
            this.PushUndo(new MethodType(this.UndoRotateContours), aContourIndexeList, aCenterPointL, aRotateAngle);
            // The block rotates each listed contour about the center by the angle.
            this.Block.RotateContours(aContourIndexeList, aCenterPointL, aRotateAngle);
        }

        /// <summary>
        /// 指定された等値線リストの全等値線を元に戻す
        /// </summary>
        /// <param name="args"></param>
        public void UndoRotateContours(params object[] args)
        {
            // Unpacks the three values pushed by RedoRotateContours.
            List<int> aContourIndexeList = (List<int>)args[0];
            PointD aCenterPointL = (PointD)args[1];
            double aRotateAngle = (double)args[2];
            // The redo entry repeats the same three values, so a redo applies the same rotation
            // again.
            this.PushRedo(new MethodType(this.RedoRotateContours), aContourIndexeList, aCenterPointL, aRotateAngle);
            // The block receives the original angle, not its negation; it reverses the rotation
            // itself.
            this.Block.UndoRotateContours(aContourIndexeList, aCenterPointL, aRotateAngle);
        }

        /// <summary>
        /// 等値線を回転する(電位図DESIGER)
        /// </summary>
        /// <param name="aContourIndex"></param>
        /// <param name="aCenterPointL"></param>
        /// <param name="aRotateAngle"></param>
        public void RotateContour2(int aContourIndex, PointD aCenterPointL, double aRotateAngle)
        {
            // Same wrapping into a one-element list as RotateContour, but routed to the variant
            // that also keeps the job log and NorthAngle.
            this.Do(new MethodType(this.RedoRotateContours2), new List<int>(new int[] { aContourIndex }), aCenterPointL, aRotateAngle);
        }

        /// <summary>
        /// 指定された等値線リストの全等値線を回転する(電位図DESIGER)
        /// </summary>
        /// <param name="aContourIndexeList"></param>
        /// <param name="aCenterPointL"></param>
        /// <param name="aRotateAngle"></param>
        public void RotateContours2(List<int> aContourIndexeList, PointD aCenterPointL, double aRotateAngle)
        {
            // List form of the same logging rotation.
            this.Do(new MethodType(this.RedoRotateContours2), aContourIndexeList, aCenterPointL, aRotateAngle);
        }

        /// <summary>
        /// 指定された等値線リストの全等値線をやり直して回転する(電位図DESIGER)
        /// </summary>
        /// <param name="args"></param>
        public void RedoRotateContours2(params object[] args)
        {
            // Unpacks the index list, center and angle in the order the rotate calls boxed them.
            List<int> aContourIndexeList = (List<int>)args[0];
            PointD aCenterPointL = (PointD)args[1];
            double aRotateAngle = (double)args[2];

			// Adds one job line with center X, center Y and angle. Example: center (10, 5) and
			// angle 30 give "RedoRotateContours,10,5,30". The numbers are formatted with the
			// current culture, so the decimal separator follows the system settings.
			if (EGWAVEJob != null) EGWAVEJob.Add(string.Format("RedoRotateContours,{0},{1},{2}", aCenterPointL.X,aCenterPointL.Y,aRotateAngle));

			// The undo partner is UndoRotateContours2, so undoing also removes the job line and
			// restores NorthAngle.
			this.PushUndo(new MethodType(this.UndoRotateContours2), aContourIndexeList, aCenterPointL, aRotateAngle);
			// Uses the same block rotation as the plain rotate.
			this.Block.RotateContours(aContourIndexeList, aCenterPointL, aRotateAngle);

			// NorthAngle moves opposite to the rotation. Example: NorthAngle 0 and a rotation of
			// 30 leave -30; the undo adds 30 back and returns it to 0.
			this.Block.NorthAngle -= aRotateAngle;
        }

        /// <summary>
        /// 指定された等値線リストの全等値線を元に戻す(電位図DESIGER)
        /// </summary>
        /// <param name="args"></param>
        public void UndoRotateContours2(params object[] args)
        {
            // Unpacks the three values pushed by RedoRotateContours2.
            List<int> aContourIndexeList = (List<int>)args[0];
            PointD aCenterPointL = (PointD)args[1];
            double aRotateAngle = (double)args[2];

			// Drops the last job line, whichever operation added it; the count check keeps an
			// empty list from throwing.
			if (EGWAVEJob != null && EGWAVEJob.Count > 0) EGWAVEJob.RemoveAt(EGWAVEJob.Count-1);

            // The redo entry points to RedoRotateContours2, so a redo adds the job line again and
            // shifts NorthAngle again.
            this.PushRedo(new MethodType(this.RedoRotateContours2), aContourIndexeList, aCenterPointL, aRotateAngle);
            // Reverses the contour rotation with the original parameters.
            this.Block.UndoRotateContours(aContourIndexeList, aCenterPointL, aRotateAngle);

			// Adds back the amount subtracted in the Redo, so a redo and undo pair leaves
			// NorthAngle unchanged.
			this.Block.NorthAngle += aRotateAngle;
        }

        /// <summary>
        /// 指定された等値線の自動抽出区分とぬり分け値を変更する
        /// </summary>
        /// <param name="aContourIndex">等値線リストインデックス</param>
        /// <param name="aNewGroupNo">変更する新しい自動抽出区分</param>
        /// <param name="aNewValue">変更する新しいぬり分け値</param>
        public void ChangeAttribute(int aContourIndex, int aNewGroupNo, double aNewValue)
        {
            // Three values in order: contour index, new group number, new value.
            this.Do(new MethodType(this.RedoChangeAttribute), aContourIndex, aNewGroupNo, aNewValue);
        }

        /// <summary>
        /// 指定された等値線の自動抽出区分とぬり分け値をやり直して変更する
        /// </summary>
        /// <param name="args"></param>
        void RedoChangeAttribute(params object[] args)
        {
            // Unpacks the index and the two new values in the order ChangeAttribute boxed them.
            int aContourIndex = (int)args[0];
            int aNewGroupNo = (int)args[1];
            double aNewValue = (double)args[2];
            // The live contour is read before the change so its present group and value can be
            // saved.
            Contour contour = Block.Contours[aContourIndex];
            // The undo entry holds the old group and value in the slots named as new. Example:
            // group 1 and value 10 changed to 2 and 20 push (index, 1, 10).
            this.PushUndo(new MethodType(this.UndoChangeAttribute), aContourIndex, contour.GroupNo, contour.Value);
            // The block writes the new group and value after the old ones are saved.
            this.Block.ChangeAttribute(aContourIndex, aNewGroupNo, aNewValue);
        }

        /// <summary>
        /// 指定された等値線の自動抽出区分とぬり分け値を元に戻す
        /// </summary>
        /// <param name="args"></param>
        void UndoChangeAttribute(params object[] args)
        {
            // Positions 1 and 2 hold the values saved before the change, despite the names used
            // here.
            int aContourIndex = (int)args[0];
            int aNewGroupNo = (int)args[1];
            double aNewValue = (double)args[2];
            // At this point the contour still carries the applied values, 2 and 20 in the example.
            Contour contour = Block.Contours[aContourIndex];
            // Those applied values become the redo entry, so a redo writes 2 and 20 again.
            this.PushRedo(new MethodType(this.RedoChangeAttribute), aContourIndex, contour.GroupNo, contour.Value);
            // The block restores the saved old pair, 1 and 10 in the example.
            this.Block.UndoChangeAttribute(aContourIndex, aNewGroupNo, aNewValue);
        }

        /// <summary>
        /// 指定された等値線の自動抽出区分とぬり分け値を変更する
        /// </summary>
        /// <param name="aContourIndexeList">等値線リストインデックスリスト</param>
        /// <param name="aNewGroupNo">変更する新しい自動抽出区分(変更しない場合は-1を渡す)</param>
        /// <param name="aNewValue">変更する新しいぬり分け値(自動抽出の場合は無効)</param>
        /// <param name="aChangeGroupNo">自動抽出区分を変更する場合は true、しない場合は aGroupNo に -1</param>
        /// <param name="aChangeValue">ぬり分け値を変更する場合は true、しない場合は aValue に -1</param>
        public void ChangeAttribute2(List<int> aContourIndexeList, int aNewGroupNo, double aNewValue, bool aChangeGroupNo, bool aChangeValue)
        {
            // With neither flag set there is nothing to change, so no undo entry is created.
            if (!aChangeGroupNo && !aChangeValue) return;
            // Five values in order: index list, new group number, new value, group flag, value
            // flag.
            this.Do(new MethodType(this.RedoChangeAttribute2), aContourIndexeList, aNewGroupNo, aNewValue, aChangeGroupNo, aChangeValue);
        }

        /// <summary>
        /// 指定された等値線の自動抽出区分とぬり分け値をやり直して変更する
        /// </summary>
        /// <param name="args"></param>
        void RedoChangeAttribute2(params object[] args)
        {
            // Unpacks the five values in the order ChangeAttribute2 boxed them.
            List<int> aContourIndexeList = (List<int>)args[0];
            int aNewGroupNo = (int)args[1];
            double aNewValue = (double)args[2];
            bool aChangeGroupNo = (bool)args[3];
            bool aChangeValue = (bool)args[4];
            // Keyed by contour index; SortedList.Add throws on a repeated key, so the index list
            // must hold no duplicates.
            SortedList<int, Object[]> prevAttributes = new SortedList<int, Object[]>();
            // Saves group and value for every listed contour, whatever the flags are, so the undo
            // can restore both fields.
            for (int i = 0; i < aContourIndexeList.Count; i++)
            {
                int aContourIndex = aContourIndexeList[i];
                Contour contour = Block.Contours[aContourIndex];
                prevAttributes.Add(aContourIndex, new Object[] { contour.GroupNo, contour.Value });
            }

            // The undo entry carries the saved attributes in place of the index list, plus the new
            // values and flags for rebuilding the redo.
            this.PushUndo(new MethodType(this.UndoChangeAttribute2), prevAttributes, aNewGroupNo, aNewValue, aChangeGroupNo, aChangeValue);
            // The block applies only the fields whose flags are true.
            this.Block.ChangeAttribute2(aContourIndexeList, aNewGroupNo, aNewValue, aChangeGroupNo, aChangeValue);
        }

        /// <summary>
        /// 指定された等値線の自動抽出区分とぬり分け値を元に戻す
        /// </summary>
        /// <param name="args"></param>
        void UndoChangeAttribute2(params object[] args)
        {
            // Position 0 holds the saved attributes, keyed by contour index.
            SortedList<int, Object[]> prevAttributes = (SortedList<int, Object[]>)args[0];
            int aNewGroupNo = (int)args[1];
            double aNewValue = (double)args[2];
            bool aChangeGroupNo = (bool)args[3];
            bool aChangeValue = (bool)args[4];
            // Rebuilds the index list from the keys, which come out in ascending order. Example:
            // an original list [5, 2] becomes [2, 5] on redo.
            List<int> aContourIndexeList = new List<int>(prevAttributes.Keys);
            // The redo entry repeats the original new values and flags.
            this.PushRedo(new MethodType(this.RedoChangeAttribute2), aContourIndexeList, aNewGroupNo, aNewValue, aChangeGroupNo, aChangeValue);
            // The block gets back the saved group and value for each contour.
            this.Block.UndoChangeAttribute2(prevAttributes);
        }

        /// <summary>
        /// クローンした等値位置より上に、クローンした等値線を追加する
        /// </summary>
        /// <param name="aContourIndex"></param>
        public void InsertClonedContour(int aContourIndex)
        {
            // Only the source contour index is passed.
            this.Do(new MethodType(this.RedoInsertClonedContour), aContourIndex);
        }

        /// <summary>
        /// クローンした等値位置より上に、クローンした等値線をやり直して追加する
        /// </summary>
        /// <param name="args"></param>
        public void RedoInsertClonedContour(params object[] args)
        {
            // Unpacks the source contour index.
            int aContourIndex = (int)args[0];
            // The undo entry keeps the same index, which the block uses to remove the inserted
            // copy.
            this.PushUndo(new MethodType(this.UndoInsertClonedContour), aContourIndex);
            // The block makes and inserts the copy.
            this.Block.InsertClonedContour(aContourIndex);
        }

        /// <summary>
        /// クローンした等値位置より上に、クローンした等値線を元に戻す
        /// </summary>
        /// <param name="args"></param>
        public void UndoInsertClonedContour(params object[] args)
        {
            // Unpacks the index pushed by RedoInsertClonedContour.
            int aContourIndex = (int)args[0];
            // The redo entry reuses the index, so a redo copies the same position again.
            this.PushRedo(new MethodType(this.RedoInsertClonedContour), aContourIndex);
            // The block removes the copy, identified by the source index.
            this.Block.UndoInsertClonedContour(aContourIndex);
        }

        /// <summary>
        /// 分割された等値線を追加する
        /// </summary>
        /// <param name="aContourPointIndex"></param>
        public void InsertDividedContour1(int[] aContourPointIndex)
        {
            // The int array is passed whole; the block decides how it is split.
            this.Do(new MethodType(this.RedoInsertDividedContour1), aContourPointIndex);
        }

        /// <summary>
        /// 分割された等値線をやり直して追加する
        /// </summary>
        /// <param name="args"></param>
        public void RedoInsertDividedContour1(params object[] args)
        {
            // Unpacks the index array in the form InsertDividedContour1 boxed it.
            int[] aContourPointIndex = (int[])args[0];
            // The undo entry keeps the same array, which is the only thing the block gets for
            // reversing the split.
            this.PushUndo(new MethodType(this.UndoInsertDividedContour1), aContourPointIndex);
            // The block performs the first kind of split.
            this.Block.InsertDividedContour1(aContourPointIndex);
        }

        /// <summary>
        /// 分割された等値線を元に戻す
        /// </summary>
        /// <param name="args"></param>
        public void UndoInsertDividedContour1(params object[] args)
        {
            // Unpacks the array pushed by RedoInsertDividedContour1.
            int[] aContourPointIndex = (int[])args[0];
            // The same array goes into the redo entry.
            this.PushRedo(new MethodType(this.RedoInsertDividedContour1), aContourPointIndex);
            // The block reverses the split from the array alone.
            this.Block.UndoInsertDividedContour1(aContourPointIndex);
        }

        /// <summary>
        /// 分割された等値線を追加する
        /// </summary>
        /// <param name="aContourPointIndex"></param>
        public void InsertDividedContour2(int[] aContourPointIndex)
        {
            // Same flow as InsertDividedContour1, but routed to the block's second split method.
            this.Do(new MethodType(this.RedoInsertDividedContour2), aContourPointIndex);
        }

        /// <summary>
        /// 分割された等値線をやり直して追加する
        /// </summary>
        /// <param name="args"></param>
        public void RedoInsertDividedContour2(params object[] args)
        {
            // Unpacks the index array in the form InsertDividedContour2 boxed it.
            int[] aContourPointIndex = (int[])args[0];
            // The undo entry keeps the same array.
            this.PushUndo(new MethodType(this.UndoInsertDividedContour2), aContourPointIndex);
            // The block performs the second kind of split.
            this.Block.InsertDividedContour2(aContourPointIndex);
        }

        /// <summary>
        /// 分割された等値線を元に戻す
        /// </summary>
        /// <param name="args"></param>
        public void UndoInsertDividedContour2(params object[] args)
        {
            // Unpacks the array pushed by RedoInsertDividedContour2.
            int[] aContourPointIndex = (int[])args[0];
            // The same array goes into the redo entry.
            this.PushRedo(new MethodType(this.RedoInsertDividedContour2), aContourPointIndex);
            // The block reverses the second split from the array alone.
            this.Block.UndoInsertDividedContour2(aContourPointIndex);
        }


        /// <summary>
        /// 指定された等値線の最初の点を最後に追加する
        /// </summary>
        /// <param name="aContourIndex"></param>
        public void AddPointStartToEnd(int aContourIndex)
        {
            // Only the contour index is passed.
            this.Do(new MethodType(this.RedoAddPointStartToEnd), aContourIndex);
        }

        /// <summary>
        /// 指定された等値線の最初の点をやり直して最後に追加する
        /// </summary>
        /// <param name="args"></param>
        public void RedoAddPointStartToEnd(params object[] args)
        {
            // Unpacks the contour index.
            int aContourIndex = (int)args[0];
            // No point is saved; the undo relies on the block to remove the appended point.
            this.PushUndo(new MethodType(this.UndoAddPointStartToEnd), aContourIndex);
            // The block appends a copy of the first point at the end.
            this.Block.AddPointStartToEnd(aContourIndex);
        }

        /// <summary>
        /// 指定された等値線の最初の点を最後に追加したのを取り消す
        /// </summary>
        /// <param name="args"></param>
        public void UndoAddPointStartToEnd(params object[] args)
        {
            // Unpacks the index pushed by RedoAddPointStartToEnd.
            int aContourIndex = (int)args[0];
            // The same index goes into the redo entry.
            this.PushRedo(new MethodType(this.RedoAddPointStartToEnd), aContourIndex);
            // The block removes the appended point from this contour.
            this.Block.UndoAddPointStartToEnd(aContourIndex);
        }

        /// <summary>
        /// 指定された等値線の最終の点を最初に移動する
        /// </summary>
        /// <param name="aContourIndex"></param>
        public void MovePointEndToStart(int aContourIndex)
        {
            // Only the contour index is passed.
            this.Do(new MethodType(this.RedoMovePointEndToStart), aContourIndex);
        }

        /// <summary>
        /// 指定された等値線の最終の点を最初にやり直して移動する
        /// </summary>
        /// <param name="args"></param>
        public void RedoMovePointEndToStart(params object[] args)
        {
            // Unpacks the contour index.
            int aContourIndex = (int)args[0];
            // The contour is read before the move so its last point can be saved.
            Contour contour = Block.Contours[aContourIndex];
            // Saves the current last point for the undo; a contour with no points makes Count - 1
            // equal -1, and the index lookup fails.
            this.PushUndo(new MethodType(this.UndoMovePointEndToStart), aContourIndex, contour.Points[contour.Points.Count - 1]);
            // The block moves the end point to the start.
            this.Block.MovePointEndToStart(aContourIndex);
        }

        /// <summary>
        /// 指定された等値線の最終の点を最初に移動を取り消す
        /// </summary>
        /// <param name="args"></param>
        public void UndoMovePointEndToStart(params object[] args)
        {
            // Position 1 holds the last point saved before the move.
            int aContourIndex = (int)args[0];
            PointD newPoint = (PointD)args[1];
            // Only the index goes into the redo entry; the redo saves the last point again when it
            // runs.
            this.PushRedo(new MethodType(this.RedoMovePointEndToStart), aContourIndex);
            // The saved point is handed to the block so it can put it back at the end.
            this.Block.UndoMovePointEndToStart(aContourIndex, newPoint);
        }

        /// <summary>
        /// 指定された等値線ポイントを反転する
        /// </summary>
        public void ReversePoints(int aContourIndex)
        {
            // Only the contour index is passed.
            this.Do(new MethodType(this.RedoReversePoints), aContourIndex);
        }

        /// <summary>
        /// 指定された等値線の指定された等値線ポイントをやり直して反転する
        /// </summary>
        /// <param name="args"></param>
        public void RedoReversePoints(params object[] args)
        {
            // Unpacks the contour index.
            int aContourIndex = (int)args[0];
            // No point data is saved for the undo; the block reverses the order again on undo.
            this.PushUndo(new MethodType(this.UndoReversePoints), aContourIndex);
            // The block reverses the point order of this contour.
            this.Block.ReversePoints(aContourIndex);
        }

        /// <summary>
        /// 指定された等値線の指定された等値線ポイントの反転を取り消す
        /// </summary>
        /// <param name="args"></param>
        public void UndoReversePoints(params object[] args)
        {
            // Unpacks the index pushed by RedoReversePoints.
            int aContourIndex = (int)args[0];
            // The same index goes into the redo entry.
            this.PushRedo(new MethodType(this.RedoReversePoints), aContourIndex);
            // The block undoes the reversal for this contour.
            this.Block.UndoReversePoints(aContourIndex);
        }

        /// <summary>
        /// 指定された等値線の指定された等値線ポイントを開始点にする
        /// </summary>
        public void MoveStartPoint(int[] aContourPointIndex)
        {
            // The int array names the contour and the point that becomes the start.
            this.Do(new MethodType(this.RedoMoveStartPoint), aContourPointIndex);
        }

        /// <summary>
        /// 指定された等値線の指定された等値線ポイントをやり直して開始点にする
        /// </summary>
        /// <param name="args"></param>
        public void RedoMoveStartPoint(params object[] args)
        {
            // Unpacks the array in the form MoveStartPoint boxed it.
            int[] aContourPointIndex = (int[])args[0];
            // The undo entry keeps only the same array; no point data is saved.
            this.PushUndo(new MethodType(this.UndoMoveStartPoint), aContourPointIndex);
            // The block makes the given point the start.
            this.Block.MoveStartPoint(aContourPointIndex);
        }

        /// <summary>
        /// 指定された等値線の指定された等値線ポイントを開始点にしたのを取り消す
        /// </summary>
        /// <param name="args"></param>
        public void UndoMoveStartPoint(params object[] args)
        {
            // Unpacks the array pushed by RedoMoveStartPoint.
            int[] aContourPointIndex = (int[])args[0];
            // The same array goes into the redo entry.
            this.PushRedo(new MethodType(this.RedoMoveStartPoint), aContourPointIndex);
            // The block restores the earlier start from the array.
            this.Block.UndoMoveStartPoint(aContourPointIndex);
        }

        /// <summary>
		/// 全ての等値線の自動抽出区分を変更する
		/// </summary>
		/// <param name="newNo">新しい自動抽出区分</param>
		public void ChangeGroupNo(int newNo)
        {
            // Passing -1 as the old number makes RedoChangeGroupNo treat every contour as
            // affected.
            this.Do(new MethodType(this.RedoChangeGroupNo), -1, newNo);
        }

		/// <summary>
		/// 指定された自動抽出区分の等値線の区分番号を変更する
		/// </summary>
		/// <param name="oldNo">変更する自動抽出区分</param>
		/// <param name="newNo">変更する新しい自動抽出区分</param>
		public void ChangeGroupNo(int oldNo, int newNo)
        {
            // Only contours whose group equals oldNo are changed; an oldNo of -1 still means all
            // contours, so contours whose group is -1 cannot be singled out this way.
            this.Do(new MethodType(this.RedoChangeGroupNo), oldNo, newNo);
        }

        /// <summary>
        /// 自動抽出区分を変更する
        /// </summary>
        /// <param name="args"></param>
        void RedoChangeGroupNo(params object[] args)
        {
            // Unpacks the old and new group numbers in the order ChangeGroupNo boxed them.
            int aOldNo = (int)args[0];
            int aNewNo = (int)args[1];
            // Maps each affected contour index to its current group number.
            SortedList<int, int> list = new SortedList<int, int>();
            // Walks every contour to record the ones that will change. Example: groups [1, 2, 1]
            // with old 1 and new 3 give {0: 1, 2: 1}; with old -1 they give {0: 1, 1: 2, 2: 1}.
            for (int i = 0; i < Block.Contours.Count; i++)
            {
                Contour contour = Block.Contours[i];
                if (aOldNo == -1 || contour.GroupNo == aOldNo)
                    list.Add(i, contour.GroupNo);
            }
            // The map travels in position 2 of the undo entry, after both numbers.
            this.PushUndo(new MethodType(this.UndoChangeGroupNo), aOldNo, aNewNo, list);
            // The block changes the groups itself, using the same -1 rule.
            Block.ChangeGroupNo(aOldNo, aNewNo);
        }
        /// <summary>
        /// 自動抽出区分を元に戻す
        /// </summary>
        /// <param name="args"></param>
        void UndoChangeGroupNo(params object[] args)
        {
            // Unpacks both numbers and the map saved before the change.
            int aOldNo = (int)args[0];
            int aNewNo = (int)args[1];
            SortedList<int, int> prevAttributes = (SortedList<int, int>)args[2];
            // The redo entry omits the map; the redo builds a fresh one from the contours as they
            // are then.
            this.PushRedo(new MethodType(this.RedoChangeGroupNo), aOldNo, aNewNo);
            // The block receives the map so each contour gets back its own earlier group, which
            // matters when -1 had merged different groups into one.
            Block.UndoChangeGroupNo(aOldNo, aNewNo, prevAttributes);
        }

        /// <summary>
        /// ポイントを移動する
        /// </summary>
        /// <param name="aContourPointIndex">移動する点</param>
        /// <param name="aOffset">移動量</param>
        public void MovePoint(int[] aContourPointIndex, PointD aOffset)
        {
            // A single index pair is wrapped in a one-element list so one pair of methods handles
            // both cases.
            this.Do(new MethodType(this.RedoMovePoints), new List<int[]>(new int[][] { aContourPointIndex }), aOffset);
        }

        /// <summary>
        /// ポイントを移動する
        /// </summary>
        /// <param name="aContourPointIndexList">移動する点リスト</param>
        /// <param name="aOffset">移動量</param>
        public void MovePoints(List<int[]> aContourPointIndexList, PointD aOffset)
        {
            // The caller's list is stored by reference, like the other list arguments.
            this.Do(new MethodType(this.RedoMovePoints), aContourPointIndexList, aOffset);
        }
        /// <summary>
        /// ポイントをやり直して移動する
        /// </summary>
        /// <param name="args"></param>
        public void RedoMovePoints(params object[] args)
        {
            // Unpacks the index-pair list and the offset in the order the move calls boxed them.
            List<int[]> aContourPointIndexList = (List<int[]>)args[0];
            PointD aOffset = (PointD)args[1];
            // Only the offset is saved, not the old coordinates; the block undoes the move from
            // the same offset.
            this.PushUndo(new MethodType(this.UndoMovePoints), aContourPointIndexList, aOffset);
            // The block moves each listed point by the offset.
            Block.MovePoints(aContourPointIndexList, aOffset);
        }

        /// <summary>
        /// ポイントの移動を取り消す
        /// </summary>
        /// <param name="args"></param>
        public void UndoMovePoints(params object[] args)
        {
            // Unpacks the list and offset pushed by RedoMovePoints.
            List<int[]> aContourPointIndexList = (List<int[]>)args[0];
            PointD aOffset = (PointD)args[1];
            // The redo entry repeats the same list and offset.
            this.PushRedo(new MethodType(this.RedoMovePoints), aContourPointIndexList, aOffset);
            // The block receives the offset as given, not negated.
            Block.UndoMovePoints(aContourPointIndexList, aOffset);
        }

        /// <summary>
        /// ポイント1を削除する
        /// </summary>
        public void DeletePoint(int[] aContourPointIndex)
        {
            // A single index pair is wrapped in a one-element list.
            this.Do(new MethodType(this.RedoDeletePoints), new List<int[]>(new int[][] { aContourPointIndex }));
        }

        /// <summary>
        /// 指定された複数のポイントを削除する
        /// </summary>
        public void DeletePoints(List<int[]> aContourPointIndexList)
        {
            // The list is passed on as given.
            this.Do(new MethodType(this.RedoDeletePoints), aContourPointIndexList);
        }

        /// <summary>
        /// 指定された複数のポイントをやり直して削除する
        /// </summary>
        /// <param name="args"></param>
        void RedoDeletePoints(params object[] args)
        {
            // Unpacks the index-pair list.
            List<int[]> aContourPointIndexList = (List<int[]>)args[0];
            // Sorted by contour index, then point index, with a custom comparer because int arrays
            // are not comparable. Example: [2,5], [0,3], [2,1] are stored as [0,3], [2,1], [2,5].
            // A repeated pair makes Add throw.
            SortedList<int[], PointD> aDeletedPointList = new SortedList<int[], PointD>(
                Comparer<int[]>.Create((x, y) => x[0] != y[0] ? x[0].CompareTo(y[0]) : x[1].CompareTo(y[1])));
            // Saves every point before anything is deleted, since later indices may shift once
            // earlier points go.
            for (int i = 0; i < aContourPointIndexList.Count; i++)
            {
                int[] aContourPointIndex = aContourPointIndexList[i];
                aDeletedPointList.Add(aContourPointIndex, Block.Contours[aContourPointIndex[0]].Points[aContourPointIndex[1]]);
            }
            // The undo entry holds only the sorted map of pair to point.
            this.PushUndo(new MethodType(this.UndoDeletePoints), aDeletedPointList);
            // The block deletes using the caller's list, in the caller's order.
            Block.DeletePoints(aContourPointIndexList);
        }

        /// <summary>
        /// 指定された複数のポイントの削除を取り消す
        /// </summary>
        /// <param name="args"></param>
        void UndoDeletePoints(params object[] args)
        {
            // Unpacks the sorted map pushed by RedoDeletePoints.
            SortedList<int[], PointD> aDeletedPointList = (SortedList<int[], PointD>)args[0];
            // The redo list comes from the sorted keys, so a redo sees the pairs in ascending
            // order, not the caller's.
            List<int[]> aContourPointIndexList = new List<int[]>(aDeletedPointList.Keys);
            // The redo entry gets that rebuilt list; the redo saves the points again before
            // deleting.
            this.PushRedo(new MethodType(this.RedoDeletePoints), aContourPointIndexList);
            // The block reinserts each saved point at its recorded position.
            Block.UndoDeletePoints(aDeletedPointList);
        }

        /// <summary>
        /// 指定された矩形内部にある等値線を削除する
        /// </summary>
        /// <param name="aRect"></param>
        public void DeleteInsideContours(RectangleD aRect)
        {
            // Only the rectangle is passed; which contours it covers is decided inside the Redo.
            this.Do(new MethodType(this.RedoDeleteInsideContours), aRect);
        }

        /// <summary>
        /// 指定された矩形内部にある等値線をやり直して削除する
        /// </summary>
        /// <param name="args"></param>
        public void RedoDeleteInsideContours(params object[] args)
        {
            // Unpacks the rectangle.
            RectangleD aRect = (RectangleD)args[0];
            // Contour count before deletion, stored so the undo can tell the block how long the
            // list was.
            int prevCount = Block.Contours.Count;
            // The block returns the removed contours keyed by index; the second argument is passed
            // as true.
            SortedList<int, Contour> prevClip = this.Block.DeleteClipContours(aRect, true);
            // When nothing was removed no undo entry is pushed, so an empty deletion leaves the
            // history unchanged.
            if (prevClip.Count > 0)
                this.PushUndo(new MethodType(this.UndoDeleteInsideContours), aRect, prevCount, prevClip);
        }

        /// <summary>
        /// 指定された矩形内部にある等値線の削除を取り消す
        /// </summary>
        /// <param name="args"></param>
        public void UndoDeleteInsideContours(params object[] args)
        {
            // Unpacks the rectangle, the count before deletion and the removed contours.
            RectangleD rect = (RectangleD)args[0];
            int prevCount = (int)args[1];
            SortedList<int, Contour> prevContour = (SortedList<int, Contour>)args[2];
            // The redo entry keeps only the rectangle, so a redo tests the contours as they are at
            // that time.
            this.PushRedo(new MethodType(this.RedoDeleteInsideContours), rect);
            // The block receives the old count and the removed contours by index.
            this.Block.UndoDeleteInsideContours(prevCount, prevContour);
        }

        /// <summary>
        /// 指定された矩形外部にある等値線を削除する
        /// </summary>
        /// <param name="aRect"></param>
        public void DeleteOutsideContours(RectangleD aRect)
        {
            // Only the rectangle is passed.
            this.Do(new MethodType(this.RedoDeleteOutsideContours), aRect);
        }

        /// <summary>
        /// 指定された矩形外部にある等値線をやり直して削除する
        /// </summary>
        /// <param name="args"></param>
        public void RedoDeleteOutsideContours(params object[] args)
        {
            // Unpacks the rectangle.
            RectangleD aRect = (RectangleD)args[0];
            // Count before deletion, kept for the undo.
            int prevCount = Block.Contours.Count;
            // The block removes contours outside the rectangle and returns them keyed by index.
            SortedList<int, Contour> prevContour = this.Block.DeleteOutsideContours(aRect);
            // As with the inside delete, no undo entry is pushed when nothing was removed.
            if (prevContour.Count > 0)
                this.PushUndo(new MethodType(this.UndoDeleteOutsideContours), aRect, prevCount, prevContour);
        }

        /// <summary>
        /// 指定された矩形外部にある等値線の削除を取り消す
        /// </summary>
        /// <param name="args"></param>
        public void UndoDeleteOutsideContours(params object[] args)
        {
            // Unpacks the rectangle, the old count and the removed contours.
            RectangleD aRect = (RectangleD)args[0];
            int prevCount = (int)args[1];
            SortedList<int, Contour> prevContours = (SortedList<int, Contour>)args[2];
            // The redo entry keeps just the rectangle.
            this.PushRedo(new MethodType(this.RedoDeleteOutsideContours), aRect);
            // The block receives the old count and the removed contours.
            this.Block.UndoDeleteOutsideContours(prevCount, prevContours);
        }

        /// <summary>
        /// 指定された等値線を削除する
        /// </summary>
        /// <param name="aContourIndex"></param>
        public void DeleteContour(int aContourIndex)
        {
            // A single index is wrapped in a one-element list.
            this.Do(new MethodType(this.RedoDeleteContours), new List<int>(new int[] { aContourIndex }));
        }

        /// <summary>
        /// 等値線リストの全等値線を削除する
        /// </summary>
        /// <param name="aContourIndexeList"></param>
        public void DeleteContours(List<int> aContourIndexeList)
        {
            // The list is passed on as given.
            this.Do(new MethodType(this.RedoDeleteContours), aContourIndexeList);
        }

        /// <summary>
        /// 等値線リストの全等値線を再び削除する
        /// </summary>
        /// <param name="args"></param>
        void RedoDeleteContours(params object[] args)
        {
            // Unpacks the index list.
            List<int> aContourIndexeList = (List<int>)args[0];
            // Keyed by index; a repeated index makes Add throw.
            SortedList<int, Contour> aContours = new SortedList<int, Contour>();
            // Each listed contour is copied with Clone before deletion, so the undo holds separate
            // copies.
            for (int i = 0; i < aContourIndexeList.Count; i++)
            {
                int aContourIndex = aContourIndexeList[i];
                aContours.Add(aContourIndex, (Contour)Block.Contours[aContourIndex].Clone());
            }
            // The undo entry holds only the sorted map of copies.
            this.PushUndo(new MethodType(this.UndoDeleteContours), aContours);
            // The block deletes using the caller's list.
            Block.DeleteContours(aContourIndexeList);
        }

        /// <summary>
        /// 等値線リストの全等値線の削除を取り消す
        /// </summary>
        /// <param name="args"></param>
        void UndoDeleteContours(params object[] args)
        {
            // Unpacks the map of copies pushed by RedoDeleteContours.
            SortedList<int, Contour> aContours = (SortedList<int, Contour>)args[0];
            // The redo list comes from the sorted keys, in ascending order.
            List<int> aContourIndexeList = new List<int>(aContours.Keys);
            // The redo entry gets the rebuilt list, and the redo copies the contours afresh.
            this.PushRedo(new MethodType(this.RedoDeleteContours), aContourIndexeList);
            // The block puts the copies back at their recorded indices.
            Block.UndoDeleteContours(aContours);
        }

        /// <summary>
        /// 等値線リストの全等値線を引き伸ばす
        /// </summary>
        /// <param name="aContourIndexeList"></param>
        /// <param name="aXFactor"></param>
        /// <param name="aYFactor"></param>
        public void ZoomContours(List<int> aContourIndexeList, double aXFactor, double aYFactor)
        {
            // Three values in order: index list, X factor, Y factor.
            this.Do(new MethodType(this.RedoZoomContours), aContourIndexeList, aXFactor, aYFactor);
        }

        /// <summary>
        /// 等値線リストの全等値線をやり直しで引き伸ばす
        /// </summary>
        /// <param name="args"></param>
        void RedoZoomContours(params object[] args)
        {
            // Unpacks the list and both factors in the order ZoomContours boxed them.
            List<int> aContourIndexeList = (List<int>)args[0];
            double aXFactor = (double)args[1];
            double aYFactor = (double)args[2];
            // No snapshot is taken; the undo gets the same factors and the block reverses the zoom
            // from them.
            this.PushUndo(new MethodType(this.UndoZoomContours), aContourIndexeList, aXFactor, aYFactor);
            // The block scales each listed contour by the two factors.
            this.Block.ZoomContours(aContourIndexeList, aXFactor, aYFactor);
        }

        /// <summary>
        /// 等値線リストの全等値線の引き伸ばしを取り消す
        /// </summary>
        /// <param name="args"></param>
        void UndoZoomContours(params object[] args)
        {
            // Unpacks the list and factors pushed by RedoZoomContours.
            List<int> aContourIndexeList = (List<int>)args[0];
            double aXFactor = (double)args[1];
            double aYFactor = (double)args[2];
            // The redo entry repeats the same factors.
            this.PushRedo(new MethodType(this.RedoZoomContours), aContourIndexeList, aXFactor, aYFactor);
            // The block receives the original factors, not their inverses.
            this.Block.UndoZoomContours(aContourIndexeList, aXFactor, aYFactor);
        }

        /// <summary>
        /// 等値線を移動する
        /// </summary>
        /// <param name="aContourIndex">等値線インデックス</param>
        /// <param name="aOffset">移動量</param>
        public void MoveContour(int aContourIndex, PointD aOffset)
        {
            // A single index is wrapped in a one-element list.
            this.Do(new MethodType(this.RedoMoveContours), new List<int>(new int[] { aContourIndex }), aOffset);
        }

        /// <summary>
        /// 等値線リストの全等値線を移動する
        /// </summary>
        /// <param name="aContourIndexeList">等値線インデックスリスト</param>
        /// <param name="aOffset">移動量</param>
        public void MoveContours(List<int> aContourIndexeList, PointD aOffset)
        {
            // The list is passed on by reference.
            this.Do(new MethodType(this.RedoMoveContours), aContourIndexeList, aOffset);
        }

        /// <summary>
        /// 等値線リストの全等値線をやり直して移動する
        /// </summary>
        /// <param name="args"></param>
        void RedoMoveContours(params object[] args)
        {
            // Unpacks the list and offset in the order the move calls boxed them.
            List<int> aContourIndexeList = (List<int>)args[0];
            PointD aOffset = (PointD)args[1];
            // Only the offset is saved for the undo.
            this.PushUndo(new MethodType(this.UndoMoveContours), aContourIndexeList, aOffset);
            // The block moves each listed contour by the offset.
            this.Block.MoveContours(aContourIndexeList, aOffset);
        }

        /// <summary>
        /// 等値線リストの全等値線の移動を取り消す
        /// </summary>
        /// <param name="args"></param>
        void UndoMoveContours(params object[] args)
        {
            // Unpacks the list and offset pushed by RedoMoveContours.
            List<int> aContourIndexeList = (List<int>)args[0];
            PointD aOffset = (PointD)args[1];
            // The redo entry repeats the same offset.
            this.PushRedo(new MethodType(this.RedoMoveContours), aContourIndexeList, aOffset);
            // The block is given the original offset to reverse.
            this.Block.UndoMoveContours(aContourIndexeList, aOffset);
        }

        /// <summary>
        /// 等値線を移動する(DESIGNER)
        /// </summary>
        /// <param name="aContourIndex">等値線インデックス</param>
        /// <param name="aOffset">移動量</param>
        public void MoveContour2(int aContourIndex, PointD aOffset)
        {
            // Same wrapping as MoveContour, routed to the variant that writes a job line.
            this.Do(new MethodType(this.RedoMoveContours2), new List<int>(new int[] { aContourIndex }), aOffset);
        }

        /// <summary>
        /// 等値線リストの全等値線を移動する(DESIGNER)
        /// </summary>
        /// <param name="aContourIndexeList">等値線インデックスリスト</param>
        /// <param name="aOffset">移動量</param>
        public void MoveContours2(List<int> aContourIndexeList, PointD aOffset)
        {
            // List form of the logging move.
            this.Do(new MethodType(this.RedoMoveContours2), aContourIndexeList, aOffset);
        }

        /// <summary>
        /// 等値線リストの全等値線をやり直して移動する(DESIGNER)
        /// </summary>
        /// <param name="args"></param>
        void RedoMoveContours2(params object[] args)
        {
            // Unpacks the list and offset in the order the move calls boxed them.
            List<int> aContourIndexeList = (List<int>)args[0];
            PointD aOffset = (PointD)args[1];

			// Adds one job line with the offset. Example: offset (3, -2) gives
			// "RedoMoveContours,3,-2"; the contour indices are not written.
			if (EGWAVEJob != null) EGWAVEJob.Add(string.Format("RedoMoveContours,{0},{1}", aOffset.X , aOffset.Y));

			// The undo partner is UndoMoveContours2, so undoing also removes the job line.
			this.PushUndo(new MethodType(this.UndoMoveContours2), aContourIndexeList, aOffset);
            // Uses the same block move as the plain MoveContours.
            this.Block.MoveContours(aContourIndexeList, aOffset);
        }

        /// <summary>
        /// 等値線リストの全等値線の移動を取り消す(DESIGNER)
        /// </summary>
        /// <param name="args"></param>
        void UndoMoveContours2(params object[] args)
        {
            // Unpacks the list and offset pushed by RedoMoveContours2.
            List<int> aContourIndexeList = (List<int>)args[0];
            PointD aOffset = (PointD)args[1];

			// Drops the last job line, whichever edit added it; nothing is removed from an empty
			// list.
			if (EGWAVEJob != null && EGWAVEJob.Count > 0) EGWAVEJob.RemoveAt(EGWAVEJob.Count-1);

			// The redo entry points back to RedoMoveContours2, so a redo logs the line again.
			this.PushRedo(new MethodType(this.RedoMoveContours2), aContourIndexeList, aOffset);
            // Reverses the move with the original offset.
            this.Block.UndoMoveContours(aContourIndexeList, aOffset);
        }


        // 以下背景図用

        /// <summary>
        /// 等値線を調整する
        /// </summary>
        /// <param name="aContourIndex"></param>
        /// <param name="aCenterPointL"></param>
        /// <param name="aOffset"></param>
        /// <param name="aRotateAngle"></param>
        public void AdjustContour(int aContourIndex, PointD aCenterPointL, PointD aOffset, double aRotateAngle, double aZoom)
        {
            // Five values in order: index list, center, offset, rotation angle, zoom; a single
            // index is wrapped in a list.
            this.Do(new MethodType(this.RedoAdjustContours), new List<int>(new int[] { aContourIndex }), aCenterPointL, aOffset, aRotateAngle, aZoom);
        }

        /// <summary>
        /// 指定された等値線リストの全等値線を調整する
        /// </summary>
        /// <param name="aContourIndexeList"></param>
        /// <param name="aCenterPointL"></param>
        /// <param name="aOffset"></param>
        /// <param name="aRotateAngle"></param>
        public void AdjustContours(List<int> aContourIndexeList, PointD aCenterPointL, PointD aOffset, double aRotateAngle, double aZoom)
        {
            // List form; the list is passed on by reference.
            this.Do(new MethodType(this.RedoAdjustContours), aContourIndexeList, aCenterPointL, aOffset, aRotateAngle, aZoom);
        }

        /// <summary>
        /// 指定された等値線リストの全等値線をやり直して調整する
        /// </summary>
        /// <param name="args"></param>
        public void RedoAdjustContours(params object[] args)
        {
            // Unpacks the five values in the order the adjust calls boxed them.
            List<int> aContourIndexeList = (List<int>)args[0];
            PointD aCenterPointL = (PointD)args[1];
            PointD aOffset = (PointD)args[2];
            double aRotateAngle = (double)args[3];
            double aZoom = (double)args[4];
            // Keyed by contour index; a repeated index makes Add throw.
            SortedList<int, Contour> contours = new SortedList<int, Contour>();
            // Each contour is copied with Clone before the adjustment; unlike rotate or zoom, the
            // undo restores from these copies instead of reversing the math.
            for (int i = 0; i < aContourIndexeList.Count; i++)
            {
                int aContourIndex = aContourIndexeList[i];
                contours.Add(aContourIndex, (Contour)Block.Contours[aContourIndex].Clone());
            }
            // The copies replace the index list in position 0 of the undo entry; the parameters
            // follow so the undo can rebuild the redo.
            this.PushUndo(new MethodType(this.UndoAdjustContours), contours, aCenterPointL, aOffset, aRotateAngle, aZoom);
            // The block applies offset, rotation and zoom together.
            this.Block.AdjustContours(aContourIndexeList, aCenterPointL, aOffset, aRotateAngle, aZoom);
        }

        /// <summary>
        /// 指定された等値線リストの全等値線を調整を取り消す
        /// </summary>
        /// <param name="args"></param>
        public void UndoAdjustContours(params object[] args)
        {
            // Position 0 holds the copies saved before the adjustment.
            SortedList<int, Contour> contours = (SortedList<int, Contour>)args[0];
            PointD aCenterPointL = (PointD)args[1];
            PointD aOffset = (PointD)args[2];
            double aRotateAngle = (double)args[3];
            double aZoom = (double)args[4];
            // The redo list comes from the sorted keys, so it is in ascending order.
            List<int> aContourIndexeList = new List<int>(contours.Keys);
            // The redo entry repeats all parameters, and the redo copies the contours afresh.
            this.PushRedo(new MethodType(this.RedoAdjustContours), aContourIndexeList, aCenterPointL, aOffset, aRotateAngle, aZoom);
            // Only the copies reach the block; the parameters are not needed to restore.
            this.Block.UndoAdjustContours(contours);
        }

        /// <summary>
        /// 全等値線を調整する
        /// </summary>
        /// <param name="aCenterPointL"></param>
        /// <param name="aOffset"></param>
        /// <param name="aRotateAngle"></param>
        public void AdjustAllContours(PointD aCenterPointL, PointD aOffset, double aRotateAngle, double aZoom)
        {
            // Four values in order: center, offset, rotation angle, zoom; no index list because
            // every contour is affected.
            this.Do(new MethodType(this.RedoAdjustAllContourss), aCenterPointL, aOffset, aRotateAngle, aZoom);
        }

        /// <summary>
        /// 全等値線をやり直して調整する
        /// </summary>
        /// <param name="args"></param>
        public void RedoAdjustAllContourss(params object[] args)
        {
            // Unpacks the four values in the order AdjustAllContours boxed them.
            PointD aCenterPointL = (PointD)args[0];
            PointD aOffset = (PointD)args[1];
            double aRotateAngle = (double)args[2];
            double aZoom = (double)args[3];
            // No snapshot is taken here, unlike AdjustContours; the undo relies on the same four
            // parameters.
            this.PushUndo(new MethodType(this.UndoAdjustAllContourss), aCenterPointL, aOffset, aRotateAngle, aZoom);
            // The block adjusts every contour.
            this.Block.AdjustAllContours(aCenterPointL, aOffset, aRotateAngle, aZoom);
        }

        /// <summary>
        /// 全等値線の調整を取り消す
        /// </summary>
        /// <param name="args"></param>
        public void UndoAdjustAllContourss(params object[] args)
        {
            // Unpacks the four values pushed by RedoAdjustAllContourss.
            PointD aCenterPointL = (PointD)args[0];
            PointD aOffset = (PointD)args[1];
            double aRotateAngle = (double)args[2];
            double aZoom = (double)args[3];
            // The redo entry repeats the same four values.
            this.PushRedo(new MethodType(this.RedoAdjustAllContourss), aCenterPointL, aOffset, aRotateAngle, aZoom);
            // The block reverses the adjustment from the original parameters.
            this.Block.UndoAdjustAllContours(aCenterPointL, aOffset, aRotateAngle,aZoom);
        }
    }
}
