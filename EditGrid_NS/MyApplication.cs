using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ContourTool.Data;
using ContourTool.Editor;

namespace EditGrid_NS
{
    /// <summary>
    /// EditGrid の共有状態 (ComTool.MyApplication とは別)。格子の値は MdtDat に DepRate 倍して整数で持つ。
    /// out で渡すものはフィールド。
    /// </summary>
    internal static class MyApplication
    {
        // カラーコンターの最大ランク数 (ColRankColor[51] はグリッド表示色)
        public const int MAXRANK = 50;

        public static string Title = "EditGrid";
        public static string MdtFile = "";
        public static string WorkPath = "";
        public static string AppPath { get { return Application.StartupPath; } }
        // カラーコンター設定プログラムと、それとの受け渡しファイル (exe と同じフォルダ)
        public static string ColorEditExePath = Path.Combine(Application.StartupPath, "ColorEdit.exe");
        public static string ColorEditIniFilePath = Path.Combine(Application.StartupPath, "ColorEdit.ini");
        public static string LangName = "ja-JP";

        // 格子データの書式 (GridFiler は8桁の欄)、形式と領域
        public static string CFmt = "{0,8:F2}";
        public static MeshFormatEnum myMeshFormat = MeshFormatEnum.XY;
        public static int nrgn;
        public static int irgn;

        // 編集中の領域の大きさ、原点、間隔
        public static int MdtNx, MdtNy, MdtNx0, MdtNy0;
        public static float MdtXorg, MdtYorg, MdtDxy;
        // 複数領域の形式: 領域ごとの大きさ、原点、間隔
        public static int[] MdtNxs, MdtNys;
        public static float[] MdtXorgs, MdtYorgs, MdtDxys;
        // 読み込んだ値 [i, j, 領域]、編集中の値と読み込み時の値 (DepRate 倍)
        public static float[,,] Depin;
        public static float[,] MdtDat, MdtDatini;
        public static float DepRate = 100;
        public static int SKeta = 2;

        // コンターの重ね表示
        public static string sContName = "";
        public static string sContNameOrg = "";
        public static bool bContExist, bContView, bSetContOrg;
        public static float fContOrgX, fContOrgY, sContOrgX, sContOrgY;
        public static Color ContColor = Color.Red;
        public static ContourBlock myBlock = new ContourBlock(0);
        public static ContourTool.Filer.Filer myFiler;
        public static Editor myEditor;

        public static bool bFileChange, bResize, bNoSave;

        // カラーランク: ColRank[k] 以上がランク k (DepRate 倍)、その色 (COLORREF)
        public static int MaxColRank;
        public static float[] ColRank = new float[MAXRANK + 1];
        // カラーファイルを読むまでは全ランクを水色、グリッドを灰色にする
        public static int[] ColRankColor = Enumerable.Repeat(0xFFC8A0, MAXRANK + 1).Concat(new[] { 0x808080 }).ToArray();

        // 点・線・面編集の種類と値 ([0] 始点、[1] 終点。DepRate 倍)
        public static FunctionEnum myFunction = FunctionEnum.Point;
        public static float[] OnLineVal = new float[2];

        /// <summary>
        /// 編集した値を、読み込んだ領域 irgn の Depin に書き戻す。
        /// </summary>
        public static void SaveData()
        {
            for (int i = 0; i < MdtNx; i++)
            {
                for (int j = 0; j < MdtNy; j++)
                {
                    Depin[i, j, irgn] = MdtDat[i, j] / DepRate;
                }
            }
        }

        // 色の文字列は "  RR  GG  BB" (R, G, B を4桁ずつ)
        public static int ToCOLORREF(string text)
        {
            int[] rgb = text.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
            return rgb[0] | (rgb[1] << 8) | (rgb[2] << 16);
        }

        public static Color ToColor(int colorref)
        {
            return Color.FromArgb(colorref & 0xFF, (colorref >> 8) & 0xFF, (colorref >> 16) & 0xFF);
        }

        public static string ToRGBString(Color color)
        {
            return string.Format("{0,4}{1,4}{2,4}", color.R, color.G, color.B);
        }

        public static string ToRGBString(int colorref)
        {
            return ToRGBString(ToColor(colorref));
        }
    }
}
