/*
 * Reads and writes the grid regions used for contouring, sharing state through static fields of
 * SVWin. With an empty path, LoadControl reads one region from svset.txt beside the program.
 * Otherwise it reads a control file that sets the folder, record number, grid flag and area limit,
 * then calls LoadRegionInfo to parse that record of suishin.tbl in the folder. SaveRegionInfo
 * depends on what loading left in SVWin (bSuishinTbl, myFolderPath, myRecno, bOldFormat,
 * myDecimaldigits) to write the regions back, either into the same table record or to svret.txt.
 * Most errors are shown in a message box and give a false result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using ContourTool;

namespace SVWin_NS
{
    /// <summary>
    /// 地域情報
    /// </summary>
    public class MyRegionData
    {
        #region フィールド
        /// <summary>
        /// メッシュサイズ
        /// </summary>
        public double msh;
        
        /// <summary>
        /// グリッド開始位置X
        /// </summary>
        public double gsx;
        
        /// <summary>
        /// グリッド開始位置Y
        /// </summary>
        public double gsy;
        
        /// <summary>
        /// グリッド終了位置X
        /// </summary>
        public double gex;
        
        /// <summary>
        /// グリッド終了位置Y
        /// </summary>
        public double gey;

        /// <summary>
        /// スムージングレベル
        /// </summary>
        public int gsmooth;
        
        /// <summary>
        /// X方向のグリッド数
        /// </summary>
        public int nx;

        /// <summary>
        /// Y方向のグリッド数
        /// </summary>
        public int ny;
        #endregion

        /// <summary>
        /// Zeroes the mesh size, the corners and the grid counts; gsmooth keeps its field default
        /// of 0.
        /// </summary>
        public MyRegionData()
        {
            msh = 0.0;
            gsx = 0.0;
            gsy = 0.0;
            gex = 0.0;
            gey = 0.0;
            gsy = 0.0;
            nx = 0;
            ny = 0;
        }
    }

    /// <summary>
    /// 指示ファイルと地域情報の読み書きを行うクラス
    /// </summary>
    class MyFiler
    {
        /// <summary>
        /// 文字列型からEncoding型の文字コードを指定する
        /// </summary>
        static readonly System.Text.Encoding myEncoding =
            System.Text.Encoding.GetEncoding("Shift_JIS");

        /// <summary>
        /// 指示ファイルを読み込む
        /// </summary>
        /// <param name="aPath">ファイルパス文字列</param>
        /// <param name="aRegions">地域情報</param>
        /// <returns>正常に読み込めた場合はtrue、それ以外はfalse</returns>
        public static bool LoadControl(string aPath, out List<MyRegionData> aRegions)
        {
            string line = "";
            // The list is created before any check, so an early false return hands back an empty
            // list rather than null.
            aRegions = new List<MyRegionData>();

            // 引数で指定されたパスが空のとき
            if (aPath == "")
            {
                // 等高線図指示ファイルパスを探す
                string svsetPath = Path.Combine(SVWin.StartupPath, "svset.txt");

                // 地域情報を作る
                MyRegionData region = new MyRegionData();

                // ファイルが見つからないとき
                if (!File.Exists(svsetPath))
                {
                    string msg = "指示ファイルが見つかりません。";
                    MessageBox.Show(string.Format("{0}\n{1}", svsetPath, msg), "MyFiler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                // This branch leaves SVWin.bSuishinTbl as it was, so it does not itself choose
                // which file SaveRegionInfo writes.
                try
                {
                    // ファイルを読み込みモードで開く
                    using (FileStream fsin = new FileStream(svsetPath, FileMode.Open, FileAccess.Read, FileShare.Read))
                    using (StreamReader sr = new StreamReader(fsin, myEncoding))
                    {
                        // ファイルの１行目を読み込む
                        SVWin.myContourFilePath = sr.ReadLine();

                        // ファイルの２行目を読み込む
                        line = sr.ReadLine();
                        // TryParse leaves 0 for a missing (null) or unparsable line, so a short
                        // file still loads. The field order is mesh, then west-east start and end,
                        // then south-north start and end, then smoothing.
                        double.TryParse(line, out region.msh);

                        // ファイルの３行目を読み込む
                        line = sr.ReadLine();
                        double.TryParse(line, out region.gsx);

                        // ファイルの４行目を読み込む
                        line = sr.ReadLine();
                        double.TryParse(line, out region.gex);

                        // ファイルの５行目を読み込む
                        line = sr.ReadLine();
                        double.TryParse(line, out region.gsy);

                        // ファイルの６行目を読み込む
                        line = sr.ReadLine();
                        double.TryParse(line, out region.gey);

                        // ファイルの７行目を読み込む
                        line = sr.ReadLine();
                        int.TryParse(line, out region.gsmooth);

                        // セルの数を指定する
                        if (region.msh != 0)
                        {
                            // Counts grid points including both ends: gsx 0, gex 100 and msh 10
                            // give Round(10) + 1 = 11. A zero mesh skips this step and leaves both
                            // counts at 0.
                            region.nx = (int)Math.Round((region.gex - region.gsx) / region.msh) + 1;
                            region.ny = (int)Math.Round((region.gey - region.gsy) / region.msh) + 1;
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format("{0}\n{1}\n{2}", svsetPath, ex.Message, ex.StackTrace), "MyFiler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                // This mode always yields exactly one region.
                aRegions.Add(region);
                return true;
            }

            // ファイルが見つからないとき
            if (!File.Exists(aPath))
            {
                // Unlike the svset branch, a missing control file returns false without a message.
                return false;
            }

            // MaxArea starts at 10 so that a file without a fifth line keeps that value.
            // bSuishinTbl is set so that SaveRegionInfo writes back to suishin.tbl.
            SVWin.MaxArea = 10;
            SVWin.bSuishinTbl = true;

            // ファイルを読み込みモードで開く
            using (FileStream fsin = new FileStream(aPath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                try
                {
                    using (StreamReader sr = new StreamReader(fsin, myEncoding))
                    {
                        // ファイルの１行目を読み込む
                        SVWin.myFolderPath = sr.ReadLine();

                        // ファイルの２行目を読み込む
                        line = sr.ReadLine();
                        // A record number that is not an integer throws and ends in the message
                        // below; LoadRegionInfo uses this number to find the record line.
                        SVWin.myRecno = int.Parse(line);

                        // ファイルの３行目を読み込む
                        line = sr.ReadLine();

                        // ファイルの４行目を読み込む
                        line = sr.ReadLine();
                        // The third line is read only to move past it. Only "1", ignoring
                        // surrounding spaces, turns the grid on, and a missing line throws on Trim
                        // and fails the load.
                        SVWin.myShowGrid = (line.Trim() == "1");

                        // ファイルの５行目を読み込む
                        line = sr.ReadLine();
                        if (line != null)
                        {
                            // A fifth line that is not an integer fails the load, even though the
                            // earlier settings are already stored in SVWin.
                            SVWin.MaxArea = int.Parse(line);
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format("{0}\n{1}\n{2}", aPath, ex.Message, ex.StackTrace), "MyFiler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }

            // 地域情報を読み込む
            return LoadRegionInfo(out aRegions);
        }

        /// <summary>
        /// 地域情報を読み込む
        /// </summary>
        /// <param name="aRegions">地域情報</param>
        /// <returns>正常に読み込めた場合はtrue、それ以外はfalse</returns>
        public static bool LoadRegionInfo(out List<MyRegionData> aRegions)
        {
            // 地域指示表のパスを探す
            string tablePath = Path.Combine(SVWin.myFolderPath, "suishin.tbl");

            // 等高線図の番号
            string line = "";

            // 地域情報を作る
            aRegions = new List<MyRegionData>();

            // Every failure below is caught here, including a missing table, too few lines or a
            // malformed field. Regions parsed before the failure stay in aRegions.
            try
            {
                // ファイルを読み込みモードで開く
                using (FileStream fsin = new FileStream(tablePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    // Skipping the header and then reading myRecno lines leaves line holding
                    // record myRecno, with the header counted as record 0; SaveRegionInfo uses the
                    // same index. With myRecno 0, line stays empty and the Substring below throws.
                    using (StreamReader sr = new StreamReader(fsin, myEncoding))
                    {
                        // 地域指示表の１行目をスキップする
                        sr.ReadLine();

                        // レコード番号
                        for (int i = 0; i < SVWin.myRecno; i++)
                        {
                            // ファイルの１行読み込む
                            line = sr.ReadLine();
                        }
                    }

                    // 等高線図のパスを作成
                    SVWin.myContourFilePath = Path.Combine(SVWin.myFolderPath, line.Substring(4, 4) + SVWin.strExt);

                    // The region data starts after the first 38 positions as counted by
                    // ComTool.MBString; SaveRegionInfo keeps those positions unchanged and
                    // rewrites only what follows them.
                    line = ComTool.MBString.Substring(line, 38, ComTool.MBString.GetLength(line) - 38);

                    // 地域数
                    int n = int.Parse(line.Substring(0, 2));

                    // ポジション
                    int pos = 2;

                    // 旧形式の情報かどうかを取得する
                    SVWin.bOldFormat = (line.TrimEnd().Length < 50 * n + 2);

                    // A new-format record needs 50 characters per region after the two-digit
                    // count, so with 2 regions any trimmed data shorter than 102 characters is
                    // treated as old. The decimal count comes from the first 10 characters after
                    // the count: "  123.4567" has its point at index 5, which gives 9 - 5 = 4
                    // digits.
                    if (!line.Substring(pos, 10).Contains("."))
                    {
                        SVWin.myDecimaldigits = 0;
                    }
                    else
                    {
                        SVWin.myDecimaldigits = 9 - line.Substring(pos, 10).IndexOf(".");
                    }

                    // 地域番号の最大値
                    SVWin.myRegionNo = n - 1;

                    // Each pass reads one region at pos and then advances pos, so data shorter
                    // than the count implies throws from Substring.
                    for (int i = 0; i < n; ++i)
                    {
                        // 地域情報が入っているインスタンスを作る
                        MyRegionData info = new MyRegionData();

                        if (SVWin.bOldFormat)
                        {
                            // Old records hold five 6-character fields per region (X start and
                            // end, Y start and end, mesh) and no smoothing level, so gsmooth stays
                            // 0.
                            info.gsx = double.Parse(line.Substring(pos, 6));
                            info.gex = double.Parse(line.Substring(pos + 6, 6));
                            info.gsy = double.Parse(line.Substring(pos + 12, 6));
                            info.gey = double.Parse(line.Substring(pos + 18, 6));
                            info.msh = double.Parse(line.Substring(pos + 24, 6));
                            pos += 30;
                        }
                        else
                        {
                            // New records hold four 10-character coordinates, a 7-character mesh
                            // and a 3-character smoothing level, 50 characters per region in all.
                            info.gsx = double.Parse(line.Substring(pos, 10));
                            info.gex = double.Parse(line.Substring(pos + 10, 10));
                            info.gsy = double.Parse(line.Substring(pos + 20, 10));
                            info.gey = double.Parse(line.Substring(pos + 30, 10));
                            info.msh = double.Parse(line.Substring(pos + 40, 7));
                            info.gsmooth = int.Parse(line.Substring(pos + 47, 3));
                            pos += 50;
                        }

                        // Grid points including both ends, as in LoadControl: gsx 10, gex 55 and
                        // msh 5 give Round(9) + 1 = 10.
                        info.nx = (int)Math.Round((info.gex - info.gsx) / info.msh) + 1;
                        info.ny = (int)Math.Round((info.gey - info.gsy) / info.msh) + 1;

                        // 地域情報をコレクションに登録
                        aRegions.Add(info);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("{0}\n{1}\n{2}", tablePath, ex.Message, ex.StackTrace), "MyFiler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }

        /// <summary>
        /// 地域情報を保存する
        /// </summary>
        /// <param name="aRegions">地域情報</param>
        /// <returns>正常に保存できた場合はtrue、それ以外はfalse</returns>
        public static bool SaveRegionInfo(List<MyRegionData> aRegions)
        {
            // 読み込んだ文字列
            string line = "";

            // 地域指示表を使うとき
            if (SVWin.bSuishinTbl)
            {
                // 地域指示表のパスを探す
                string tablePath = Path.Combine(SVWin.myFolderPath, "suishin.tbl");

                // The whole table is kept in memory, so only one record changes and every other
                // line is written back as it was read.
                List<string> sortstr = new List<string>();

                // ファイルを読み込みモードで開く
                try
                {
                    using (FileStream fsin = new FileStream(tablePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                    using (StreamReader sr = new StreamReader(fsin, myEncoding))
                    {
                        // ファイルの終わりまで読み込む
                        while ((line = sr.ReadLine()) != null)
                        {
                            // ファイルの１行をListに登録
                            sortstr.Add(line);
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format("{0}\n{1}\n{2}", tablePath, ex.Message, ex.StackTrace), "MyFiler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                // Index myRecno is the record LoadRegionInfo read, since index 0 is the header.
                // This lookup is outside the try, so a table with fewer lines throws to the
                // caller.
                line = sortstr[SVWin.myRecno];

                // 地域数
                int n = aRegions.Count;

                System.Text.StringBuilder newline = new System.Text.StringBuilder();

                // Keeps the first 38 positions of the record, including the contour-file
                // characters, and replaces everything after them.
                newline.Append(ComTool.MBString.Substring(line, 0, 38));

                // 地域数
                newline.AppendFormat("{0,2:d}", n);

                // 地域情報
                for (int i = 0; i < n; i++)
                {
                    // Each region is written in the layout that was detected at load time, so a
                    // record keeps its old or new format through a save.
                    MyRegionData info = aRegions[i];

                    if (SVWin.bOldFormat)
                    {
                        // Old-format fields use ToString, which uses the current culture, as
                        // LoadRegionInfo does. A value is rounded to fit its 6 columns.
                        newline.Append(ToOldField(info.gsx));
                        newline.Append(ToOldField(info.gex));
                        newline.Append(ToOldField(info.gsy));
                        newline.Append(ToOldField(info.gey));
                        newline.Append(ToOldField(info.msh));
                    }
                    else
                    {
                        if (SVWin.myDecimaldigits == 0)
                        {
                            string strfmt10d = "{0,10}";
                            string strfmt7d = "{0,7}";
                            // With no decimals in the first field, whole values are written as
                            // integers and a fractional one, such as a mesh of 2.5, as it is.
                            newline.AppendFormat(strfmt10d, info.gsx);
                            newline.AppendFormat(strfmt10d, info.gex);
                            newline.AppendFormat(strfmt10d, info.gsy);
                            newline.AppendFormat(strfmt10d, info.gey);
                            newline.AppendFormat(strfmt7d, info.msh);
                            newline.AppendFormat("{0,3:d}", info.gsmooth);
                        }
                        else
                        {
                            // Builds formats such as "{0,10:f2}" when myDecimaldigits is 2, so the
                            // coordinates and the mesh keep the decimal count found in the first
                            // field; 1234.5 becomes "   1234.50".
                            string strfmt10 = string.Format("{0}0,10:f{1}{2}", "{",
                                SVWin.myDecimaldigits, "}");
                            string strfmt7 = string.Format("{0}0,7:f{1}{2}", "{",
                                SVWin.myDecimaldigits, "}");

                            newline.AppendFormat(strfmt10, info.gsx);
                            newline.AppendFormat(strfmt10, info.gex);
                            newline.AppendFormat(strfmt10, info.gsy);
                            newline.AppendFormat(strfmt10, info.gey);
                            newline.AppendFormat(strfmt7, info.msh);
                            newline.AppendFormat("{0,3:d}", info.gsmooth);
                        }
                    }
                }

                // Pads with spaces to the original record length. A 120-character record rebuilt
                // as 102 characters gets 18 spaces, and a longer result keeps its own length.
                if (line.Length > newline.ToString().Length)
                {
                    newline.Append(" ".PadRight(line.Length - newline.ToString().Length, ' '));
                }
                sortstr[SVWin.myRecno] = newline.ToString();

                try
                {
                    // The table is overwritten from the list, so each line ends with the writer's
                    // line terminator, whatever the original file used.
                    using (TextWriter tw = new StreamWriter(tablePath, false, myEncoding))
                    {
                        for (int i = 0; i < sortstr.Count; ++i)
                        {
                            tw.WriteLine(sortstr[i]);
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format("{0}\n{1}\n{2}", tablePath, ex.Message, ex.StackTrace), "MyFiler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            else
            {
                // svret.txt uses the svset.txt layout without the first path line: mesh, then X
                // start and end, then Y start and end, then smoothing.
                string svretPath = Path.Combine(SVWin.StartupPath, "svret.txt");

                // Only the first region is written, and the list must hold at least one region,
                // because this index is read outside the try.
                MyRegionData info = aRegions[0];

                // 地域指示表を使わないとき
                try
                {
                    // ファイルを書き込みモードで開く
                    using (TextWriter tw = new StreamWriter(svretPath, false, myEncoding))
                    {
                        // メッシュサイズ
                        tw.WriteLine(info.msh.ToString());

                        // 計算領域の始点（東西）
                        tw.WriteLine(info.gsx.ToString());

                        // 計算領域の終点（東西）
                        tw.WriteLine(info.gex.ToString());

                        // 計算領域の始点（南北）
                        tw.WriteLine(info.gsy.ToString());

                        // 計算領域の終点（南北）
                        tw.WriteLine(info.gey.ToString());

                        // スムージングレベル
                        tw.WriteLine(info.gsmooth.ToString());
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format("{0}\n{1}\n{2}", svretPath, ex.Message, ex.StackTrace), "MyFiler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 旧形式の6桁の欄: 入りきらない値は小数の桁を減らして丸める
        /// </summary>
        private static string ToOldField(double value)
        {
            // Tries the plain text first, then rounds to 5, 4 and fewer decimals until the text
            // fits in six characters, so 123.456789 ends as "123.46". A value whose integer part
            // alone is longer than six characters stays longer and widens the record.
            string text = value.ToString();
            for (int digits = 5; text.Length > 6 && digits >= 0; digits--)
            {
                text = Math.Round(value, digits).ToString();
            }
            // Right-aligns shorter text in the six columns, so 50 becomes "    50".
            return text.PadLeft(6, ' ');
        }
    }
}
