/*
 * Holds lists of points and of contours that record edits in two flags, plus a sortable key of a
 * distance and two indices. MyCollection<T> wraps a List<T> and sets Changed and RecalcBounds on
 * each insert, replace, remove or clear, and on AddRange, InsertRange and RemoveRange.
 * PointDCollection reads RecalcBounds to cache its bounding rectangle, recomputing it on the first
 * Bounds read after an edit. ContourCollection instead unites its contours' point bounds afresh on
 * every read.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace ContourTool.Data {
	[Serializable]
	public class PointDCollection : MyCollection<PointD>,ICloneable {
		RectangleD Bounds_p = new RectangleD();
		
		#region コンストラクタ
		/// <summary>
		/// The base constructor copies the flags too, so a source with a pending recalculation
		/// passes it on and the copied Bounds_p is refreshed on the next read.
		/// </summary>
		public PointDCollection(PointDCollection source) : base(source) {
			this.Bounds_p = source.Bounds_p;
		}
		/// <summary>
		/// Filling the list through the base constructor bypasses InsertItem, so the flag is set
		/// here to make the first Bounds read compute from the points.
		/// </summary>
		public PointDCollection(IEnumerable<PointD> collection) : base(collection) { this.RecalcBounds = true; }
		public PointDCollection(int capacity = 0) : base(capacity) {}
		#endregion

		/// <summary>
		/// The flag is cleared before Tool.GetBounds runs, and any later edit through the indexer,
		/// Add, Insert, Remove, Clear or the range methods sets it again.
		/// </summary>
		public RectangleD Bounds {
			get {
				if(this.RecalcBounds) {
					this.RecalcBounds = false;
					this.Bounds_p = Tool.GetBounds(this);
				}
				return this.Bounds_p;
			}
		}
		public double Area { get { return PointD.GetArea(this); } }
		/// <summary>
		/// True when the first and last points are equal, including a single point; on an empty
		/// collection the indexer throws ArgumentOutOfRangeException.
		/// </summary>
		public bool IsLoop { get { return this[0] == this[Count - 1]; } }
		public PointD[] ToDispArray() { return this.ToArray(); }
		/// <summary>
		/// Scales about (0,0), writing each point back through the indexer so both flags are set;
		/// e.g. (2,3) with factor 1.5 becomes (3,4.5).
		/// </summary>
		public void Zoom(double aFactor) {
			for(int i = 0 ; i < this.Count ; i++) {
				this[i] = new PointD(this[i].X * aFactor, this[i].Y * aFactor);
			}
		}
		public void Zoom(double aXFactor,double aYFactor) {
			for(int i = 0 ; i < this.Count ; i++) {
				this[i] = new PointD(this[i].X * aXFactor, this[i].Y * aYFactor);
			}
		}
		public void Move(PointD aOffset) {
			for(int i = 0 ; i < this.Count ; i++) {
				this[i] += aOffset;
			}
		}
		#region ICloneable メンバ
		public object Clone() { return new PointDCollection(this); }
		#endregion
	}
	[Serializable]
	public class ContourCollection : MyCollection<Contour>,ICloneable {
		#region コンストラクタ
		public ContourCollection(ContourCollection source) : base(source) {}
		public ContourCollection(IEnumerable<Contour> collection) : base(collection) {}
		public ContourCollection(int capacity = 0) : base(capacity) {}
		#endregion

		#region メソッド
		/// <summary>
		/// Recomputed on every read as the union of each contour's point bounds, skipping those
		/// equal to RectangleD.Empty; e.g. (0,0)-(2,2) and (1,-1)-(5,1) give left 0, top -1, right
		/// 5, bottom 2. With no contours, or only empty ones, all four edges stay 0.
		/// </summary>
		public RectangleD Bounds {
			get {
				double left=0, top=0, right=0, bottom=0;
				bool initFlg = true;
				for(int i = 0 ; i < this.Count ; i++) {
					RectangleD rect = this[i].Points.Bounds;
					if(rect != RectangleD.Empty) {
						if(initFlg) {
							initFlg = false;
							left = rect.Left;
							top = rect.Top;
							right = rect.Right;
							bottom = rect.Bottom;
						} else {
							left = Math.Min(left, rect.Left);
							top = Math.Min(top, rect.Top);
							right = Math.Max(right, rect.Right);
							bottom = Math.Max(bottom, rect.Bottom);
						}
					}
				}
				return RectangleD.FromLTRB(left, top, right, bottom);
			}
		}
		#endregion
		#region ICloneable メンバ
		public object Clone() { return new ContourCollection(this); }
		#endregion
	}
	
	/// <summary>
	/// SelectKeyを使用して、ある点が図形の何処にあるかを検索するクラス
	/// </summary>
	public struct SelectKey : IComparable<SelectKey> {
		/// <summary>
		/// A public array, so copies of this struct share it; default(SelectKey) leaves it null and
		/// the index properties then throw.
		/// </summary>
		public int[] IndexArray;
		public double Distance;
		public SelectKey(double distance = 0,int contourIndex = 0,int pointIndex = 0){
			this.Distance = distance;
			this.IndexArray = new int[] { contourIndex,pointIndex};
		}
		#region プロパティ
		public int ContourIndex { get { return IndexArray[0]; } }
		public int PointIndex { get { return IndexArray[1]; } }
		#endregion
		#region IComparable<SelectKey> メンバ

		/// <summary>
		/// Orders nearest first; equal distances fall back to the lower contour index, then the
		/// lower point index, so sorting a list of keys puts the closest entry at position 0.
		/// </summary>
		public int CompareTo(SelectKey other) {
			int result = this.Distance.CompareTo(other.Distance);
			if(result == 0) {
				result = this.ContourIndex.CompareTo(other.ContourIndex);
				if(result == 0) {
					result = this.PointIndex.CompareTo(other.PointIndex);
				}
			}
			return result;
		}

		#endregion
	}
	/// <summary>
	/// Collection wrapper that records edits in two flags. Reverse goes straight to the inner List
	/// and sets neither flag.
	/// </summary>
	[Serializable]
	public class MyCollection<T> : Collection<T> {
		#region Private フィールド
		AttributeFlags Attribute = 0;
		#endregion

		#region コンストラクタ
		public MyCollection(MyCollection<T> source):base(new List<T>(source)) {
			this.Attribute = source.Attribute;
		}
		public MyCollection(IEnumerable<T> collection): base(new List<T>(collection)) {}
		public MyCollection(int capacity = 0):base(new List<T>(capacity)) {}
		#endregion

		#region Private, Protected メソッド
		protected List<T> InnerList { get { return (this.Items as List<T>); } }
		#endregion
		#region バインディングに必要なメソッド
		public T[] ToArray() {
			return this.InnerList.ToArray();
		}
		public void Reverse() {
			this.InnerList.Reverse();
		}
		/// <summary>
		/// Sets Changed and RecalcBounds, as a single insert does.
		/// </summary>
		public void AddRange(IEnumerable<T> collection) {
			this.Changed = true;
			this.RecalcBounds = true;
			this.InnerList.AddRange(collection);
		}
		public void InsertRange(int index,IEnumerable<T> collection) {
			this.Changed = true;
			this.RecalcBounds = true;
			this.InnerList.InsertRange(index,collection);
		}
		public List<T> GetRange(int index,int count) {
			return this.InnerList.GetRange(index,count);
		}
		/// <summary>
		/// Writes through the indexer, one SetItem per element, so the flags are set; running past
		/// Count throws ArgumentOutOfRangeException after the earlier items are already replaced.
		/// </summary>
		public void SetRange(int index,IEnumerable<T> collection) {
			foreach(var item in collection) {
				this[index++] = item;
			}
		}
		public void RemoveRange(int index,int count) {
			this.Changed = true;
			this.RecalcBounds = true;
			this.InnerList.RemoveRange(index,count);
		}
		#endregion

		#region プロパティ
		public bool Changed {
			get { return Attribute.HasFlag(AttributeFlags.Changed); }
			set {
				if(value) {
					Attribute |= AttributeFlags.Changed;
				} else {
					Attribute &= ~AttributeFlags.Changed;
				}
			}
		}
		public bool RecalcBounds {
			get { return Attribute.HasFlag(AttributeFlags.RecalcBounds); }
			set {
				if(value) {
					Attribute |= AttributeFlags.RecalcBounds;
				} else {
					Attribute &= ~AttributeFlags.RecalcBounds;
				}
			}
		}
		#endregion

		#region protected メソッド
		/// <summary>
		/// Each override sets both flags before delegating, so they are raised even if the base
		/// call then throws on a bad index.
		/// </summary>
		protected override void ClearItems() {
			this.Changed = true;
			this.RecalcBounds = true;
			base.ClearItems();
		}
		protected override void InsertItem(int index,T item) {
			this.Changed = true;
			this.RecalcBounds = true;
			base.InsertItem(index,item);
		}
		protected override void RemoveItem(int index) {
			this.Changed = true;
			this.RecalcBounds = true;
			base.RemoveItem(index);
		}
		protected override void SetItem(int index,T item) {
			this.Changed = true;
			this.RecalcBounds = true;
			base.SetItem(index,item);
		}
		#endregion

		#region 列挙型 Item_type
		[Flags]
		enum AttributeFlags : byte {
			/// <summary>変更フラグを示します。</summary>
			Changed = 0x1,
			/// <summary>Boundsの再計算が必要であることを示します。</summary>
			RecalcBounds = 0x2,
		}
		#endregion
	}
}
