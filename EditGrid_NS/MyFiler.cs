/*
 * Reads and writes the text settings files and the grid data files, moving their values into and
 * out of the static fields of MyApplication and DepRank, which the rest of the program shares. The
 * start-up settings are read line by line into fixed slots and written back in the same order.
 * Grid files are read in two steps: LoadMdtFileFormat sizes Depin from the header, then
 * LoadMdtFile fills it in place, so the first must run before the second. LoadColorFile scales its
 * ranks by the DepRate that LoadMdtFile sets, so they match the grid only when loaded after it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ContourTool.Data;
using ContourTool.Editor;
using ContourTool.Filer;
using GraphicTool;
using System.IO;

namespace EditGrid_NS
{
    /// <summary>
    /// Most results are stored in shared static fields rather than returned; only LoadHelpiniFile
    /// and the LoadMdtFile overload hand values back through out parameters.
    /// </summary>
    class MyFiler
    {
        /// <summary>
        /// Every file read or written here uses this Shift_JIS encoding, so files saved by these
        /// methods read back with the same characters.
        /// </summary>
        private static readonly System.Text.Encoding myEncoding = System.Text.Encoding.GetEncoding("Shift_JIS");
        private static ComTool.StopWatch myStopWatch = new ComTool.StopWatch();

        /// <summary>
        /// ファイルパスチェック
        /// </summary>
        /// <param name="aFileName">パス</param>
        /// <returns></returns>
        public static bool IsValidFilePath(string aFileName)
        {
            // Any exception, including the NullReferenceException from a null path or one from an
            // invalid path in GetFullPath, ends in false.
            try
            {
                string tFilename = aFileName;
                //文字末尾チェック
                if (tFilename.EndsWith(@"\") || tFilename.EndsWith(":"))
                {
                    // A name ending in a separator or a drive colon, such as C:\data\ or C:, names
                    // a folder or drive, not a file.
                    return false;
                }
                //フォルダ存在チェック
                if (Directory.Exists(tFilename))
                {
                    // An existing folder such as C:\data is rejected even without the trailing
                    // separator.
                    return false;
                }
                //絶対パスに変換
                tFilename = Path.GetFullPath(aFileName);
                // Only a file that already exists passes; a new file name in an existing folder
                // still gives false.
                if (File.Exists(tFilename))
                {
                    return true;
                }
                //自身のフォルダが存在しないのに自身のファイル作成するのは不正なので
                //チェック不要
                return false;
            }
            catch
            {
                return false;
            }
        }

        // 色コンターエディットファイル読み込み
        public static bool LoadColorEditIniFile()
        {
            try
            {
                // A missing file is not an error: DepRank.ColFile keeps its value and true is
                // returned.
                if (File.Exists(MyApplication.ColorEditIniFilePath))
                {
                    using (System.IO.FileStream fs = new System.IO.FileStream(MyApplication.ColorEditIniFilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
                    using (System.IO.StreamReader mStreamReader = new System.IO.StreamReader(fs, myEncoding))
                    {
                        // The first line, which SaveColorEditIniFile fills with MdtFile, is
                        // skipped; only the second line, the colour file path, is read back, and
                        // the range lines after it are ignored. A file of fewer than two lines
                        // makes Trim throw on null, which the catch turns into false.
                        mStreamReader.ReadLine();
                        DepRank.ColFile = (mStreamReader.ReadLine()).Trim();
                    }
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        // 色コンターエディットファイル書き込み
        public static void SaveColorEditIniFile()
        {
            // There is no try here, so an IO error from opening or writing reaches the caller. The
            // four lines come in the order LoadColorEditIniFile expects: grid file, colour file,
            // then DepMin and DepMax.
            using (System.IO.StreamWriter mStreamWriter = new System.IO.StreamWriter(MyApplication.ColorEditIniFilePath, false, myEncoding))
            {
                mStreamWriter.WriteLine(MyApplication.MdtFile);
                mStreamWriter.WriteLine(DepRank.ColFile);
                mStreamWriter.WriteLine(DepRank.DepMin);
                mStreamWriter.WriteLine(DepRank.DepMax);
            }
        }

        //カラーファイル
        public static bool LoadColorFile(string aPath)
        {
            //ファイル指定なしならば何もしない
            if (aPath.Trim() == "" || !File.Exists(aPath))
            {
                // A blank or missing path counts as success, leaving ColRank and ColRankColor
                // unchanged.
                return true;
            }

            string tLine = "";
            try
            {
                using (System.IO.FileStream fs = new System.IO.FileStream(aPath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
                using (System.IO.StreamReader mStreamReader = new System.IO.StreamReader(fs, myEncoding))
                {
                    tLine = mStreamReader.ReadLine(); //タイトル行
                    // The first line is the rank count N and N + 1 entries follow, so N = 3 reads
                    // four lines into indices 0 to 3.
                    MyApplication.MaxColRank = int.Parse(tLine);

                    for (int i = 0; i < (MyApplication.MaxColRank + 1); i++)
                    {
                        // ReadLine returns null past the end, so a file with fewer than N + 1
                        // entries throws on Substring and is reported by the catch below, as is a
                        // line shorter than 22 characters.
                        tLine = mStreamReader.ReadLine();
                        if (i == 0)
                        {
                            // Entry 0 takes no value from its line; its bound is fixed at -999999
                            // times DepRate and only its colour is read.
                            MyApplication.ColRank[i] = -999999.0f * MyApplication.DepRate;
                        }
                        else
                        {
                            // Fixed-width columns: characters 0 to 9 hold the rank value and 10 to
                            // 21 the colour text. The value is multiplied by DepRate, as the grid
                            // values are in LoadMdtFile, so with SKeta 2 (DepRate 100) a value of
                            // 12.5 becomes 1250, on the same scale as MdtDat.
                            MyApplication.ColRank[i] = float.Parse(tLine.Substring(0, 10)) * MyApplication.DepRate;//top
                        }

                        MyApplication.ColRankColor[i] = MyApplication.ToCOLORREF(tLine.Substring(10, 12)); // fillcolor
                    }
                }
            }
            catch (Exception ex)
            {
                // On failure MaxColRank from the first line stays set, and so do the entries
                // filled before the bad line.
                MessageBox.Show(string.Format("{0}\n{1}\n{2}", aPath, ex.Message, ex.StackTrace), "MyFiler LoadColorFile", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        // ヘルプファイル
        public static bool LoadHelpiniFile(string aPath, out string helpFilePath, out string helpChartName)
        {
            // Both outputs start empty so they are set on every return path, as out parameters
            // require.
            helpFilePath = "";
            helpChartName = "";
            //ファイル指定なしならば何もしない
            if (aPath.Trim() == "" || !File.Exists(aPath))
            {
                // Unlike LoadColorFile, a blank or missing path is a failure here.
                return false;
            }

            try
            {
                using (FileStream fs = new FileStream(aPath, FileMode.Open, FileAccess.Read, FileShare.Read))
                using (StreamReader mStreamReader = new StreamReader(fs, myEncoding))
                {
                    // ReadLine returns null at end of file, so an empty file gives null outputs
                    // and still returns true, and a one-line file leaves helpChartName null.
                    helpFilePath = mStreamReader.ReadLine();
                    helpChartName = mStreamReader.ReadLine();
                }
            }
            catch (Exception)
            {
                // A read error is tolerated once the first line has been read; the method then
                // returns true with whatever was read.
                if (helpFilePath == "")
                {
                    return false;
                }
            }
            return true;
        }

        //ワークパスファイル
        public static bool LoadWorkPath(string aPath)
        {
            //ファイル指定なしならば何もしない
            if (aPath.Trim() == "" || !File.Exists(aPath))
            {
                // A blank or missing path gives false with WorkPath unchanged.
                return false;
            }

            try
            {
                using (System.IO.FileStream fs = new System.IO.FileStream(aPath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
                using (System.IO.StreamReader mStreamReader = new System.IO.StreamReader(fs, myEncoding))
                {
                    // Only the first line is used; an empty file sets WorkPath to null.
                    MyApplication.WorkPath = mStreamReader.ReadLine();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("{0}\n{1}\n{2}", aPath, ex.Message, ex.StackTrace), "MyFiler LoadWorkPath", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }
        
        // 起動時情報
        public static bool LoadIniFile(string aPath)
        {
            // Only a blank path is checked here; a missing file makes the FileStream constructor
            // throw, and the catch below reports it.
            if (aPath.Trim() == "")
            {
                return false;
            }

            string tLine = "";
            String tQuote = "\"";
            // tLc counts the setting lines read so far and picks which field the current line
            // fills.
            int tLc = 0;

            try
            {
                using (System.IO.FileStream fs = new System.IO.FileStream(aPath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
                using (System.IO.StreamReader mStreamReader = new System.IO.StreamReader(fs, myEncoding))
                {
                    while ((tLine = mStreamReader.ReadLine()) != null)
                    {
                        // Lines starting with a colon and a space are skipped without advancing
                        // tLc, so they can sit anywhere; a blank line is not skipped and takes up
                        // a slot.
                        if (tLine.StartsWith(": "))
                        {
                            continue;
                        }

                        if (tLine.StartsWith(tQuote) && tLine.EndsWith(tQuote))
                        {
                            // Strips one pair of enclosing double quotes, so a quoted line "C:\a
                            // b.mdt" becomes C:\a b.mdt.
                            tLine = tLine.Substring(1, tLine.Length - 2);
                        }
                        tLine = tLine.TrimEnd();
                        tLc = tLc + 1;

                        // Slots follow the order SaveIniFile writes. Lines after the sixteenth
                        // match no case and are ignored, and a file that stops early leaves the
                        // later fields unchanged.
                        switch (tLc)
                        {
                            case 1:     //MdtFile
                                {
                                    MyApplication.MdtFile = tLine;
                                    break;
                                }
                            case 2:     //色コンターリストファイル
                                {
                                    DepRank.ColFile = tLine;
                                    break;
                                }
                            case 3:     //等深線ファイル
                                {
                                    // The contour file is taken only if it exists: its path is
                                    // stored and bContExist records whether it opened. Otherwise
                                    // both keep their earlier values.
                                    if (tLine != "" && File.Exists(tLine))
                                    {
                                        MyApplication.sContName = tLine;
                                        MyApplication.bContExist = LoadCheckCont(tLine);
                                    }

                                    break;
                                }
                            case 4:     //等深線表示フラグ
                                {
                                    // bool.Parse accepts True or False in any case, matching what
                                    // SaveIniFile writes; any other text throws, so the slots
                                    // after it are never read.
                                    MyApplication.bContView = bool.Parse(tLine);
                                    break;
                                }
                            case 5:     //等深線座標原点X
                                {
                                    // Parsed with the current culture, the same one SaveIniFile
                                    // uses when writing it.
                                    MyApplication.fContOrgX = float.Parse(tLine);
                                    break;
                                }
                            case 6:     //等深線座標原点Y
                                {
                                    MyApplication.fContOrgY = float.Parse(tLine);
                                    break;
                                }
                            case 7:     //等深線表示色
                                {
                                    MyApplication.ContColor = MyApplication.ToColor(MyApplication.ToCOLORREF(tLine));
                                    break;
                                }
                            case 8:     //グリッド表示色
                                {
                                    // The grid colour is kept in slot 51 of ColRankColor, the slot
                                    // SaveIniFile writes back from.
                                    MyApplication.ColRankColor[51] = MyApplication.ToCOLORREF(tLine);
                                    break;
                                }
                            case 9:     //格子条件
                                {
                                    // The match ignores case; any value other than xy or ij leaves
                                    // myMeshFormat as it was.
                                    if (tLine.ToLower() == "xy")
                                    {
                                        MyApplication.myMeshFormat = MeshFormatEnum.XY;
                                    }
                                    else if (tLine.ToLower() == "ij")
                                    {
                                        MyApplication.myMeshFormat = MeshFormatEnum.IJ;
                                    }

                                    break;
                                }
                            case 10:     //画面タイトル
                                {
                                    // An empty title keeps the current DepRank.Ini_Title and
                                    // MyApplication.Title.
                                    if (tLine != "")
                                    {
                                        DepRank.Ini_Title = tLine;
                                        MyApplication.Title = tLine;
                                    }
                                    break;
                                }
                            case 11:     //領域番号
                                {
                                    // nrgn together with myMeshFormat picks the grid reader in the
                                    // LoadMdt methods: only XY with nrgn 0 uses GridFiler.
                                    MyApplication.nrgn = int.Parse(tLine);
                                    break;
                                }
                            case 12:     //ラベル
                                {
                                    if (tLine != "")
                                    {
                                        DepRank.Ini_Label3_Caption = tLine;
                                    }
                                    break;
                                }
                            case 13:     //未使用
                                // Slot 13 is skipped, but its line still counts so slots 14 to 16
                                // stay aligned; SaveIniFile writes an empty line there.
                                break;
                            case 14:     //ファイル備考出力有無
                                {
                                    MyApplication.bFileChange = bool.Parse(tLine);
                                    break;
                                }
                            case 15:     //画面サイズ自動調整
                                {
                                    MyApplication.bResize = bool.Parse(tLine);
                                    break;
                                }
                            case 16:     //カラー設定ファイル読み込み機能の使用の有無
                                {
                                    // The file stores whether the feature is on and bNoSave holds
                                    // the opposite, so True here sets bNoSave to false;
                                    // SaveIniFile negates it back.
                                    MyApplication.bNoSave = !bool.Parse(tLine);
                                    break;
                                }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Settings assigned before the failing line stay set.
                MessageBox.Show(string.Format("{0}\n{1}\n{2}", aPath, ex.Message, ex.StackTrace), "MyFiler LoadIniFile", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }
        public static bool SaveIniFile(string aPath)
        {
            try
            {
                // Writes the sixteen slots in the order LoadIniFile reads them and overwrites any
                // existing file; skipped ": " lines from the file that was read are not kept.
                using (TextWriter tw = new StreamWriter(aPath, false, myEncoding))
                {
                    tw.WriteLine(MyApplication.MdtFile);
                    tw.WriteLine(DepRank.ColFile);
                    // sContName is written even when empty; LoadIniFile ignores it unless that
                    // file exists.
                    tw.WriteLine(MyApplication.sContName);
                    tw.WriteLine(MyApplication.bContView);
                    tw.WriteLine(MyApplication.fContOrgX);
                    tw.WriteLine(MyApplication.fContOrgY);
                    tw.WriteLine(MyApplication.ToRGBString(MyApplication.ContColor));
                    tw.WriteLine(MyApplication.ToRGBString(MyApplication.ColRankColor[51]));
                    tw.WriteLine(MyApplication.myMeshFormat == MeshFormatEnum.XY ? "xy" : "ij");
                    tw.WriteLine(DepRank.Ini_Title);
                    tw.WriteLine(MyApplication.nrgn);
                    tw.WriteLine(DepRank.Ini_Label3_Caption);
                    tw.WriteLine("");
                    tw.WriteLine(MyApplication.bFileChange);
                    tw.WriteLine(MyApplication.bResize);
                    tw.WriteLine(!MyApplication.bNoSave);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("{0}\n{1}\n{2}", aPath, ex.Message, ex.StackTrace), "MyFiler SaveIniFile", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        // 格子データＭＤＴファイル読み込み（フォーマットのみ）
        public static bool LoadMdtFileFormat(string aPath)
        {
            if (aPath.Trim() == "" || !File.Exists(aPath))
            {
                return false;
            }

            // Plain XY grids with nrgn 0 use the single-region reader; anything else uses
            // GridFilerEx, which also reads nrgn from the file.
            if (MyApplication.myMeshFormat == MeshFormatEnum.XY && MyApplication.nrgn == 0)
            {
                EditGridTool.GridFiler.LoadMdtSize(aPath, out int nx, out int ny, out MyApplication.sContOrgX, out MyApplication.sContOrgY);
                // With bSetContOrg the origin from the settings file wins over the grid header.
                // Otherwise the header origin is used and is also copied to fContOrgX and
                // fContOrgY, so SaveIniFile writes it out next time.
                if (MyApplication.bSetContOrg)
                {
                    MyApplication.MdtXorg = MyApplication.fContOrgX;
                    MyApplication.MdtYorg = MyApplication.fContOrgY;
                }
                else
                {
                    MyApplication.MdtXorg = MyApplication.sContOrgX;
                    MyApplication.MdtYorg = MyApplication.sContOrgY;
                    MyApplication.fContOrgX = MyApplication.sContOrgX;
                    MyApplication.fContOrgY = MyApplication.sContOrgY;
                }
                // Depin gets one layer here; LoadMdtFile fills it in place rather than allocating
                // it, which is why this method must run first.
                MyApplication.Depin = new float[nx, ny, 1];
            }
            else
            {
                EditGridTool.GridFilerEx.LoadMdtSize(aPath, out MyApplication.nrgn, out int nx, out int ny, out MyApplication.MdtXorg, out MyApplication.MdtYorg);
                // One layer per region, sized by the nx and ny the header returns.
                MyApplication.Depin = new float[nx, ny, MyApplication.nrgn];
                MyApplication.fContOrgX = MyApplication.MdtXorg;
                MyApplication.fContOrgY = MyApplication.MdtYorg;
            }
            return true;
        }

        // 格子データＭＤＴファイル読み込み
        public static bool LoadMdtFile(string aPath)
        {
            // Same as the three-argument form, with the depth range discarded.
            return LoadMdtFile(aPath, out _, out _);
        }
        public static bool LoadMdtFile(string aPath, out float depmin, out float depmax)
        {
            depmin = 0;
            depmax = 0;
            // A blank or missing path returns false with both outputs at 0.
            if (aPath.Trim() == "" || !File.Exists(aPath))
            {
                return false;
            }

            // These start at the extremes so that the first cell replaces both. If the read fails
            // or the grid has no cells, they come back as float.MaxValue and float.MinValue.
            depmin = float.MaxValue;
            depmax = float.MinValue;

            {
                bool tRet = false;
                if (MyApplication.myMeshFormat == MeshFormatEnum.XY && MyApplication.nrgn == 0)
                {
                    // Fills the Depin array sized by LoadMdtFileFormat; the two discarded outputs
                    // are the header origin, which LoadMdtFileFormat already stored.
                    tRet = EditGridTool.GridFiler.LoadMdt(aPath, out MyApplication.MdtNx, out MyApplication.MdtNy, out MyApplication.sContNameOrg, out float _, out float _, out MyApplication.MdtDxy, MyApplication.Depin, out MyApplication.SKeta);
                    if (tRet) //格子データはDouble配列に読み込む
                    {
                        // DepRate is 10 to the power SKeta, so SKeta 2 gives 100.
                        MyApplication.DepRate = (float)Math.Pow(10, MyApplication.SKeta);
                        MyApplication.MdtDat = new float[MyApplication.MdtNx, MyApplication.MdtNy];
                        MyApplication.MdtDatini = new float[MyApplication.MdtNx, MyApplication.MdtNy];
                        for (int i = 0; i < MyApplication.MdtNx; i++)
                        {
                            for (int j = 0; j < MyApplication.MdtNy; j++)
                            {
                                // MdtDat holds the chosen layer scaled by DepRate and rounded to a
                                // whole number, halves to even; for example 1.234 with DepRate 100
                                // gives 123. MdtDatini keeps a copy of these starting values. The
                                // min and max come from the unscaled depths. Depin has one layer
                                // in this branch, so irgn must be 0.
                                MyApplication.MdtDat[i, j] = (int)Math.Round(MyApplication.Depin[i, j, MyApplication.irgn] * MyApplication.DepRate, 0);
                                MyApplication.MdtDatini[i, j] = MyApplication.MdtDat[i, j];
                                depmin = Math.Min(depmin, MyApplication.Depin[i, j, MyApplication.irgn]);
                                depmax = Math.Max(depmax, MyApplication.Depin[i, j, MyApplication.irgn]);
                            }
                        }
                    }
                }
                else
                {
                    // The per-region size, origin and spacing arrays are sized by nrgn before
                    // GridFilerEx fills them.
                    MyApplication.MdtNxs = new int[MyApplication.nrgn];
                    MyApplication.MdtNys = new int[MyApplication.nrgn];
                    MyApplication.MdtXorgs = new float[MyApplication.nrgn];
                    MyApplication.MdtYorgs = new float[MyApplication.nrgn];
                    MyApplication.MdtDxys = new float[MyApplication.nrgn];
                    tRet = EditGridTool.GridFilerEx.LoadMdt(aPath, MyApplication.nrgn, MyApplication.MdtNxs, MyApplication.MdtNys, MyApplication.MdtXorgs, MyApplication.MdtYorgs, MyApplication.MdtDxys, MyApplication.Depin, out MyApplication.SKeta);
                    if (tRet)
                    {
                        MyApplication.DepRate = (float)Math.Pow(10, MyApplication.SKeta);
                        // Only region irgn is copied into the single-region fields and the edit
                        // arrays; the other regions stay only in Depin and the per-region arrays.
                        MyApplication.MdtNx = MyApplication.MdtNxs[MyApplication.irgn];
                        MyApplication.MdtNy = MyApplication.MdtNys[MyApplication.irgn];
                        MyApplication.MdtXorg = MyApplication.MdtXorgs[MyApplication.irgn];
                        MyApplication.MdtYorg = MyApplication.MdtYorgs[MyApplication.irgn];
                        MyApplication.MdtDxy = MyApplication.MdtDxys[MyApplication.irgn];
                        MyApplication.MdtDat = new float[MyApplication.MdtNx, MyApplication.MdtNy];
                        MyApplication.MdtDatini = new float[MyApplication.MdtNx, MyApplication.MdtNy];
                        for (int i = 0; i < MyApplication.MdtNx; i++)
                        {
                            for (int j = 0; j < MyApplication.MdtNy; j++)
                            {
                                MyApplication.MdtDat[i, j] = (int)Math.Round(MyApplication.Depin[i, j, MyApplication.irgn] * MyApplication.DepRate, 0);
                                MyApplication.MdtDatini[i, j] = MyApplication.MdtDat[i, j];
                                depmin = Math.Min(depmin, MyApplication.Depin[i, j, MyApplication.irgn]);
                                depmax = Math.Max(depmax, MyApplication.Depin[i, j, MyApplication.irgn]);
                            }
                        }
                    }
                }
                return tRet;
            }
        }

        // 格子データＭＤＴファイル出力
        public static bool SaveMdtFile(string aPath)
        {
            // Only a blank path is refused; a file that does not exist yet is allowed.
            if (aPath.Trim() == "")
            {
                return false;
            }

            MyApplication.SaveData();

            int tRet;
            if (MyApplication.myMeshFormat == MeshFormatEnum.XY && MyApplication.nrgn == 0)
            {
                // The single-region writer is given sContOrgX and sContOrgY, the origin read from
                // the grid header, so an origin taken from the settings file through bSetContOrg
                // is not written into the grid file.
                tRet = EditGridTool.GridFiler.SaveMdt(aPath, MyApplication.MdtNx, MyApplication.MdtNy, MyApplication.sContNameOrg, MyApplication.sContOrgX, MyApplication.sContOrgY, MyApplication.MdtDxy, MyApplication.Depin, MyApplication.SKeta, MyApplication.CFmt);
            }
            else
            {
                tRet = EditGridTool.GridFilerEx.SaveMdt(aPath, MyApplication.nrgn, MyApplication.MdtNxs, MyApplication.MdtNys, MyApplication.MdtXorgs, MyApplication.MdtYorgs, MyApplication.MdtDxys, MyApplication.Depin, MyApplication.SKeta, MyApplication.CFmt);
            }

            // Writer result: 0 is success, 1 means the file cannot be opened, any other positive
            // value is a format error and a negative value is a save error. Each failure shows its
            // warning and gives false.
            if (tRet == 1)
            {
                MessageBox.Show("格子データファイルを開けません。", MyApplication.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (tRet > 0)
            {
                MessageBox.Show("格子データファイルのフォーマットが不正です。", MyApplication.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (tRet != 0)
            {
                MessageBox.Show("格子データファイルを保存できません。", MyApplication.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return tRet == 0;
        }


        //等深線ファイルチェック
        public static bool LoadCheckCont(string aPath)
        {
            try
            {
                // Opens the file into a throwaway block only to see whether Open throws; nothing
                // is kept, and any exception gives false.
                ContourBlock tBlock = new ContourBlock(0);
                Filer tFiler = new Filer(tBlock);
                Editor tEditor = new Editor(tBlock);

                tFiler.Open(aPath);
            }
            catch
            {
                return false;
            }
            return true;
        }

        // 等深線ファイル読み込み
        public static bool LoadCont(string aPath)
        {
            try
            {
                // The shared block, filer and editor are replaced before Open runs, so after a
                // failure they hold the new objects and not the previous contour data.
                MyApplication.myBlock = new ContourBlock(0);
                MyApplication.myFiler = new Filer(MyApplication.myBlock);
                MyApplication.myEditor = new Editor(MyApplication.myBlock);

                MyApplication.myFiler.Open(aPath);
            }
            catch
            {
                return false;
            }
            return true;
        }
    }
}
