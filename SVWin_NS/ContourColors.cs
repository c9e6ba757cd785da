/*
 * Holds the colour settings for contour drawing and stores them in a fixed-column text file
 * encoded as Shift_JIS. ContourColor pairs a number and a match rule with a colour. ContourColors
 * keeps an ordered list of these entries, plus single colours for the background, text, grid steps
 * and survey lines. LoadColor fills the list and the colours from the file at ColorFilePath, so
 * that path must be set first, and SaveColor writes them back in the column layout LoadColor
 * reads. SelectValueColor then picks a colour for a data value by testing the list entries in
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Collections;
using System.Drawing;
using System.IO;

namespace SVWin_NS
{
    /// <summary>
    /// 等高線の値に対応した色を保持するクラス
    /// </summary>
    public class ContourColor
    {
        /// <summary>
        /// 値
        /// </summary>
        private double myValue;
        
        /// <summary>
        /// データ位置指示フラグ
        /// </summary>
        private FlagEnum myFlag;

        /// <summary>
        /// 色
        /// </summary>
        private Color myColor = Color.Cyan;

        /// <summary>
        /// 指定された値、色、フラグで初期化する
        /// </summary>
        /// <param name="aValue">値</param>
        /// <param name="aFlag">フラグ</param>
        /// <param name="aColor">色</param>
        public ContourColor(double aValue, FlagEnum aFlag, Color aColor)
        {
            // Sets all three parts as given; LoadColor uses this constructor to add a catch-all
            // Other entry in cyan when the file yields no value entries.
            myValue = aValue;
            myFlag = aFlag;
            myColor = aColor;
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public ContourColor()
        {
            // Replaces the Cyan field initialiser with Color.Empty, so an entry whose colour
            // columns cannot be cut out in ReadContourColor keeps an empty colour rather than
            // cyan.
            myValue = 0.0;
            myFlag = FlagEnum.Equal;
            myColor = Color.Empty;
        }

        /// <summary>
        /// 値
        /// </summary>
        public double Value
        {
            get
            {
                return myValue;
            }
            set
            {
                myValue = value;
            }
        }

        /// <summary>
        /// データ位置指示フラグ
        /// </summary>
        public FlagEnum Flag
        {
            get
            {
                return myFlag;
            }
            set
            {
                myFlag = value;
            }
        }

        /// <summary>
        /// 色
        /// </summary>
        public Color Color
        {
            get
            {
                return myColor;
            }
            set
            {
                myColor = value;
            }
        }

    }

    /// <summary>
    /// 等高線図の色の一覧を保持するクラス
    /// </summary>
    public class ContourColors
    {
        /// <summary>
        /// 文字列型からEncoding型の文字コードを指定する
        /// </summary>
        static readonly System.Text.Encoding myEncoding =
            System.Text.Encoding.GetEncoding("Shift_JIS");

        /// <summary>
        /// 色ファイルのパス
        /// </summary>
        private string myColorFilePath = "";

        /// <summary>
        /// 属性値と色の対応の配列
        /// </summary>
        private ArrayList myValueColors = new ArrayList();

        /// <summary>
        /// 背景色
        /// </summary>
        private Color myBackColor = Color.Black;

        /// <summary>
        /// 文字列の色
        /// </summary>
        private Color myForeColor = Color.White;

        /// <summary>
        /// ビットマップ保存時の文字列の色
        /// </summary>
        private Color myBitmapForeColor = Color.DeepSkyBlue;

        /// <summary>
        /// グリッド刻みの対応の配列
        /// </summary>
        private List<Color> myGridColors = new List<Color>();

        /// <summary>
        /// 使用する測線の色
        /// </summary>
        private Color mySelectLineColor = Color.Magenta;

        /// <summary>
        /// 次に選択できる測線の色
        /// </summary>
        private Color myNextSelectLineColor = Color.Yellow;

        /// <summary>
        /// 使用しない測線の色
        /// </summary>
        private Color myNotSelectLineColor = Color.DarkGray;

        /// <summary>
        /// クロスチェック調査線の色
        /// </summary>
        private Color myCrossCheckColor = Color.Red;

        /// <summary>
        /// 原点の色
        /// </summary>
        private Color myOriginColor = Color.Red;

        /// <summary>
        /// 基準線の色
        /// </summary>
        private Color myNdirColor = Color.Red;

        /// <summary>
        /// 初期化
        /// </summary>
        public ContourColors()
        {
        }

        /// <summary>
        /// 色ファイルのパス
        /// </summary>
        public string ColorFilePath
        {
            get
            {
                return myColorFilePath;
            }
            set
            {
                myColorFilePath = value;
            }
        }

        /// <summary>
        /// データの色
        /// </summary>
        public ArrayList ValueColors
        {
            // Returns the live list, not a copy. Every element must be a ContourColor, because
            // SaveColor and SelectValueColor cast each element to that type while iterating, and
            // any other type throws InvalidCastException.
            get
            {
                return myValueColors;
            }
            set
            {
                myValueColors = value;
            }
        }

        /// <summary>
        /// 背景色
        /// </summary>
        public Color BackColor
        {
            get
            {
                return myBackColor;
            }
            set
            {
                myBackColor = value;
            }
        }

        /// <summary>
        /// 文字列の色
        /// </summary>
        public Color ForeColor
        {
            get
            {
                return myForeColor;
            }
            set
            {
                myForeColor = value;
            }
        }

        /// <summary>
        /// ビットマップ保存時の文字列の色
        /// </summary>
        public Color BitmapForeColor
        {
            get
            {
                return myBitmapForeColor;
            }
            set
            {
                myBitmapForeColor = value;
            }
        }

        /// <summary>
        /// グリッド刻みの色
        /// </summary>
        public List<Color> GridColors
        {
            get
            {
                // Returns the live list, kept in the order the G lines appear in the file;
                // SaveColor writes one G line per element in the same order.
                return myGridColors;
            }
            set
            {
                myGridColors = value;
            }
        }

        /// <summary>
        /// 使用する測線の色
        /// </summary>
        public Color SelectLineColor
        {
            get
            {
                return mySelectLineColor;
            }
            set
            {
                mySelectLineColor = value;
            }
        }

        /// <summary>
        /// 次に選択できる測線の色
        /// </summary>
        public Color NextSelectLineColor
        {
            get
            {
                return myNextSelectLineColor;
            }
            set
            {
                myNextSelectLineColor = value;
            }
        }

        /// <summary>
        /// 使用しない測線の色
        /// </summary>
        public Color NotSelectLineColor
        {
            get
            {
                return myNotSelectLineColor;
            }
            set
            {
                myNotSelectLineColor = value;
            }
        }

        /// <summary>
        /// クロスチェック調査線の色
        /// </summary>
        public Color CrossCheckColor
        {
            get
            {
                return myCrossCheckColor;
            }
            set
            {
                myCrossCheckColor = value;
            }
        }

        /// <summary>
        /// 原点の色
        /// </summary>
        public Color OriginColor
        {
            get
            {
                return myOriginColor;
            }
            set
            {
                myOriginColor = value;
            }
        }

        /// <summary>
        /// 基準線の色
        /// </summary>
        public Color NdirColor
        {
            get
            {
                return myNdirColor;
            }
            set
            {
                myNdirColor = value;
            }
        }

        /// <summary>
        /// 文字列を色に変換する
        /// </summary>
        /// <param name="r">色の赤成分</param>
        /// <param name="g">色の緑成分</param>
        /// <param name="b">色の青成分</param>
        /// <returns>色</returns>
        private Color ToColor(string r, string g, string b)
        {
            try
            {
                // A component that is not an integer, or lies outside 0 to 255 so that FromArgb
                // throws, turns the whole colour black. Leading spaces such as "  0" are accepted
                // by int.Parse, and alpha is always 255.
                return Color.FromArgb(int.Parse(r), int.Parse(g), int.Parse(b));
            }
            catch
            {
                return Color.FromArgb(0, 0, 0);
            }
        }

        /// <summary>
        /// 文字列から色の情報を抜き出す
        /// </summary>
        /// <param name="line">文字列</param>
        /// <returns>色</returns>
        private Color ReadColor(string line)
        {
            // Reads red, green and blue from the three-character columns starting at positions 8,
            // 11 and 14, so "=   12.5255  0128" gives 255, 0 and 128. A line shorter than 17
            // characters throws from Substring before ToColor can catch anything.
            return ToColor(line.Substring(8, 3), line.Substring(11, 3), line.Substring(14, 3));
        }

        /// <summary>
        /// 文字列から等高線図の色の情報を抜き出す
        /// </summary>
        /// <param name="line">文字列</param>
        /// <returns>等高線図の色の情報</returns>
        private ContourColor ReadContourColor(string line)
        {
            // Starts from the default entry (value 0, flag Equal, empty colour), which is returned
            // unchanged when the first character is not '=', '>', 'M' or a space.
            ContourColor c = new ContourColor();

            try
            {
                // Each case sets the flag before parsing, so a later failure still leaves the flag
                // matching the mark. The value comes from columns 1 to 7 and is parsed with the
                // current culture, so "   12.5" gives 12.5.
                switch (line.Substring(0, 1))
                {
                    case "=":
                        c.Flag = FlagEnum.Equal;
                        c.Color = ReadColor(line);
                        c.Value = double.Parse(line.Substring(1, 7));
                        break;
                    case ">":
                        c.Flag = FlagEnum.Above;
                        c.Color = ReadColor(line);
                        c.Value = double.Parse(line.Substring(1, 7));
                        break;
                    case "M":
                        c.Flag = FlagEnum.Multiple;
                        c.Color = ReadColor(line);
                        c.Value = double.Parse(line.Substring(1, 7));
                        break;
                    case " ":
                        c.Flag = FlagEnum.Other;            // その他
                        c.Color = ReadColor(line);
                        c.Value = double.Parse(line.Substring(1, 7));

                        break;
                }
            }
            catch
            {
                // Any failure here, from a short line or an unparsable number, resets only the
                // value to 0; the flag and any colour already read are kept.
                c.Value = 0.0;
            }

            return c;
        }

        /// <summary>
        /// 色ファイルを読み込む
        /// </summary>
        public void LoadColor()
        {
            // The value and grid colour lists are cleared before reading. The other element
            // colours keep their current value when the file has no line for them.
            myValueColors.Clear();
            myGridColors.Clear();

            // There is no catch, so a missing file or a read error reaches the caller, but only
            // after the finally block has added the fallback entry.
            try
            {
                using (FileStream fin = new FileStream(ColorFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                using (StreamReader st = new StreamReader(fin, myEncoding))
                {
                    // The header line and the count line are read but never used. The number of
                    // value entries comes from the lines that follow, so the count does not need
                    // to match them.
                    string line;

                    // ヘッダーを読み飛ばす
                    line = st.ReadLine();

                    // 等高線の数を読み込む
                    line = st.ReadLine();

                    // 色に関する情報を取得する
                    while ((line = st.ReadLine()) != null)
                    {
                        // The first character decides what the line holds, and the lines may come
                        // in any order. An unknown first character is ignored, while an empty line
                        // throws here from Substring and ends the load.
                        switch (line.Substring(0, 1))
                        {
                            // Value entries keep their file order, which is also the order in
                            // which SelectValueColor tests them.
                            case "=":
                                myValueColors.Add(ReadContourColor(line));
                                break;

                            case ">":
                                myValueColors.Add(ReadContourColor(line));
                                break;

                            case "M":
                                myValueColors.Add(ReadContourColor(line));
                                break;
                            case " ":                        // その他
                                myValueColors.Add(ReadContourColor(line));
                                break;
                            // Single colours are overwritten, so when a mark appears more than
                            // once its last line wins; G lines instead add one grid colour each.
                            case "B":
                                myBackColor = ReadColor(line);
                                break;

                            case "F":
                                myForeColor = ReadColor(line);
                                break;

                            case "G":
                                myGridColors.Add(ReadColor(line));
                                break;

                            case "S":
                                mySelectLineColor = ReadColor(line);
                                break;

                            case "N":
                                myNotSelectLineColor = ReadColor(line);
                                break;

                            case "C":
                                myCrossCheckColor = ReadColor(line);
                                break;

                            case "O":
                                myOriginColor = ReadColor(line);
                                break;

                            case "X":
                                myNextSelectLineColor = ReadColor(line);
                                break;

                            case "D":
                                myNdirColor = ReadColor(line);
                                break;

                            case "I":
                                myBitmapForeColor = ReadColor(line);
                                break;
                        }
                    }
                }
            }
            finally
            {
                // After any load, successful or not, the list holds at least one entry. With no
                // value entries, a cyan Other entry is added, so SelectValueColor then returns
                // cyan for every value.
                if (myValueColors.Count == 0)
                {
                    ContourColor c = new ContourColor(0.0, FlagEnum.Other, Color.Cyan);
                    myValueColors.Add(c);
                }
            }
        }

        /// <summary>
        /// 色の情報から書き込む文字列を作る
        /// </summary>
        /// <param name="writer">テキストライター</param>
        /// <param name="aContourColor">色情報</param>
        private void WriteColor(StreamWriter writer, ContourColor aContourColor)
        {
            // A space mark is written for Other and for any flag not listed below, and LoadColor
            // reads a space back as Other.
            string mark = " ";

            switch (aContourColor.Flag)
            {
                case FlagEnum.Equal:
                    mark = "=";
                    break;
                case FlagEnum.Above:
                    mark = ">";
                    break;
                case FlagEnum.Multiple:
                    mark = "M";
                    break;
            }

            // Writes the mark, the value in 7 columns with one decimal, then R, G and B in 3
            // columns each, which is the layout ReadContourColor expects. Equal 12.34 in
            // (255,0,128) becomes "=   12.3255  0128", so it reloads as 12.3.
            writer.WriteLine("{0}{1,7:f1}{2,3:d}{3,3:d}{4,3:d}", mark, aContourColor.Value,
                aContourColor.Color.R, aContourColor.Color.G, aContourColor.Color.B);
      
        }

        /// <summary>
        /// 色への指示と色から書き込む文字列を作る
        /// </summary>
        /// <param name="writer">テキストライター</param>
        /// <param name="aMark">色への指示の文字</param>
        /// <param name="aColor">色</param>
        private void WriteColor(StreamWriter writer, string aMark, Color aColor)
        {
            // The mark is followed by six spaces and '=' so that the components start at column 8
            // as ReadColor expects; a black background is written as "B      =  0  0  0".
            writer.WriteLine("{0}      ={1,3:d}{2,3:d}{3,3:d}", aMark, aColor.R, aColor.G, aColor.B);
        }

        /// <summary>
        /// 色ファイルを保存する
        /// </summary>
        public void SaveColor()
        {
            // FileMode.Create empties an existing file before writing, and FileShare.None keeps
            // other readers out while it is open.
            using (FileStream fin = new FileStream(ColorFilePath, FileMode.Create, FileAccess.Write, FileShare.None))
            using (StreamWriter writer = new StreamWriter(fin, myEncoding))
            {
                // ヘッダー
                writer.WriteLine("Ver.4");

                // 等高線の数
                writer.WriteLine(myValueColors.Count);

                // 等高線の値と色
                foreach (ContourColor c in myValueColors)
                {
                    WriteColor(writer, c);
                }

                // 背景色
                WriteColor(writer, "B", myBackColor);

                // 文字列の色 
                WriteColor(writer, "F", myForeColor);

                // グリッドの刻み
                foreach (Color c in myGridColors)
                {
                    // Writes one line per grid colour in list order; with an empty list no G line
                    // is written, and a later load gives an empty list again.
                    WriteColor(writer, "G", c);
                }

                // 選択している測線の色
                WriteColor(writer, "S", mySelectLineColor);

                // 選択していない測線の色
                WriteColor(writer, "N", myNotSelectLineColor);

                // クロスチェック調査線の色
                WriteColor(writer, "C", myCrossCheckColor);

                // 原点の色
                WriteColor(writer, "O", myOriginColor);

                // 次に選択できる測線の色
                WriteColor(writer, "X", myNextSelectLineColor);

                // 基準線の色
                WriteColor(writer, "D", myNdirColor);

                // ビットマップ保存時の文字色の色 
                WriteColor(writer, "I", myBitmapForeColor);
            }
        }

        /// <summary>
        /// 属性値から色を選択する
        /// </summary>
        /// <param name="aValue">属性値</param>
        /// <returns>色</returns>
        public Color SelectValueColor(double aValue)
        {
            // Color.Empty is returned only when no entry matches, which cannot happen once the
            // scan reaches an Other entry.
            Color aColor = Color.Empty;

            // Entries are tested in list order and the first match wins, so order settles
            // overlaps. With [> 100 red, M 10 blue, Other cyan], 150 gives red, 40 gives blue and
            // 45 gives cyan.
            foreach (ContourColor c in myValueColors)
            {
                switch (c.Flag)
                {
                    case FlagEnum.Above:
                        if (aValue > c.Value)
                        {
                            return c.Color;
                        }
                        break;

                    case FlagEnum.Equal:
                        // This is an exact floating-point comparison, so 0.1 + 0.2 does not match
                        // a stored 0.3.
                        if (aValue == c.Value)
                        {
                            return c.Color;
                        }
                        break;

                    case FlagEnum.Multiple:
                        // Matches whole multiples of the entry's value, so 30 matches 10 (30 % 10
                        // == 0) but 35 does not. A stored 0 makes the remainder NaN, which never
                        // equals 0, so such an entry never matches.
                        if (aValue % c.Value == 0)
                        {
                            return c.Color;
                        }
                        break;

                    case FlagEnum.Other:
                        // Other matches any value and ends the scan, so entries after it are never
                        // reached.
                        return c.Color;
                }

            }

            return aColor;
        }
    }
}
