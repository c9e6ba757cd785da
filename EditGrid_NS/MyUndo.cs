/*
 * Plain data holders for grid editing. MyUndoData records one cell by its x and y indexes with two
 * float values, MyUndoDataList collects such records in a public list, and MyRegionData holds five
 * doubles and two integer counts. None has behaviour beyond zero defaults and a count.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace EditGrid_NS
{
    // 編集用アンドゥデータ
    public class MyUndoData
    {
        public int x;       //w-index
        public int y;       //h-index
        public float preval;
        public float setval;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MyUndoData()
        {
            this.x = 0;
            this.y = 0;
            this.preval = 0;
            this.setval = 0;
        }
    }

    // 編集用アンドゥデータリスト
    public class MyUndoDataList
    {
        public List<MyUndoData> undodatas = new List<MyUndoData>();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MyUndoDataList()
        {
            undodatas.Clear();
        }

        /// <summary>
        /// 件数を返却する。
        /// </summary>
        /// <returns>件数</returns>
        public int Count()
        {
            // Uses the LINQ Count extension, which on a List gives the same number as its Count
            // property.
            return undodatas.Count();
        }

    }

    // 変更範囲用データ
    public class MyRegionData
    {
        public double msh;
        public double gsx;
        public double gsy;
        public double gex;
        public double gey;
        public int nx;
        public int ny;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MyRegionData()
        {
            this.msh = 0.0;
            this.gsx = 0.0;
            this.gsy = 0.0;
            this.gex = 0.0;
            this.gey = 0.0;
            this.nx = 0;
            this.ny = 0;
        }
    }
}
