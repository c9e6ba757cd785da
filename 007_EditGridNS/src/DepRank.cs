using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ComTool;

namespace EditGrid_NS
{
    /// <summary>
    /// EditGrid の主画面: 格子データの各セルをカラーランクの色で表示し、保存する。
    /// 起動引数は ContWin が渡す /LANG:&lt;culture&gt; /clib... "&lt;ini ファイル&gt;"。
    /// </summary>
    public class DepRank : Form
    {
        // MyFiler と NewMesh が使う値 (null にしない)
        internal static string ColFile = "";
        internal static float DepMin;
        internal static float DepMax;
        internal static string Ini_Title = "";
        internal static string Ini_Label3_Caption = "";
        internal static string MdtFile_ = "";

        private static MyLog Log_p;
        public static MyLog Log
        {
            get
            {
                if (Log_p == null) Log_p = new MyLog(Path.Combine(ComTool.MyApplication.TempFolder, "EditGrid.log"), true);
                return Log_p;
            }
        }

        private string myIniFilePath = "";
        private readonly MenuStrip aMenuStrip = new MenuStrip();
        private readonly Label Label3 = new Label { Dock = DockStyle.Top, Height = 20, TextAlign = ContentAlignment.MiddleLeft };
        private readonly PictureBoxEx aGridPictureBox = new PictureBoxEx { Dock = DockStyle.Fill, BackColor = Color.White };
        // 表示中のセルの大きさ (ピクセル) と格子の左下の位置
        private float myCellSize;
        private PointF myGridOrigin;

        public DepRank()
        {
            Text = MyApplication.Title;
            ClientSize = new Size(640, 520);
            var file = new ToolStripMenuItem("ファイル(&F)");
            file.DropDownItems.Add("開く(&O)...", null, (s, e) => OpenByDialog());
            file.DropDownItems.Add("上書き保存(&S)", null, (s, e) => SaveGrid(MyApplication.MdtFile));
            file.DropDownItems.Add("名前を付けて保存(&A)...", null, (s, e) => SaveGridAs());
            file.DropDownItems.Add(new ToolStripSeparator());
            file.DropDownItems.Add("終了(&X)", null, (s, e) => Close());
            aMenuStrip.Items.Add(file);
            Controls.Add(aGridPictureBox);
            Controls.Add(Label3);
            Controls.Add(aMenuStrip);
            MainMenuStrip = aMenuStrip;

            // a switch is "/" and a word (/LANG:ja-JP, /clib...); the ini path is the other argument
            foreach (string arg in Environment.GetCommandLineArgs().Skip(1))
            {
                if (arg.StartsWith("/LANG:", StringComparison.OrdinalIgnoreCase)) MyApplication.LangName = arg.Substring(6);
                else if (!arg.StartsWith("/") || arg.IndexOfAny(new[] { '/', '\\' }, 1) > 0) myIniFilePath = arg;
            }
            Load += DepRank_Load;
            FormClosing += DepRank_FormClosing;
            aGridPictureBox.Resize += (s, e) => DrawGrid();
        }

        /// <summary>
        /// ini があれば読み、その題名とラベルを出し、ini の格子データファイルを開く。
        /// </summary>
        private void DepRank_Load(object sender, EventArgs e)
        {
            if (myIniFilePath != "" && File.Exists(myIniFilePath)) MyFiler.LoadIniFile(myIniFilePath);
            if (Ini_Title != "") Text = Ini_Title;
            Label3.Text = Ini_Label3_Caption;
            if (MyApplication.MdtFile != "") OpenGrid(MyApplication.MdtFile);
        }

        /// <summary>
        /// 格子の大きさ、値の順に読み、カラーランクは値の倍率が決まってから読む。
        /// </summary>
        private bool OpenGrid(string aPath)
        {
            MyApplication.irgn = 0;
            float min, max;
            if (!MyFiler.LoadMdtFileFormat(aPath) || !MyFiler.LoadMdtFile(aPath, out min, out max)) return false;
            DepMin = min;
            DepMax = max;
            MyApplication.MdtFile = aPath;
            MyApplication.CFmt = "{0,8:F" + MyApplication.SKeta + "}";
            MyFiler.LoadColorFile(ColFile);
            DrawGrid();
            return true;
        }

        private void OpenByDialog()
        {
            using (var dialog = new OpenFileDialog { Filter = "grid files (*.mdt)|*.mdt|すべてのファイル (*.*)|*.*", InitialDirectory = MyApplication.WorkPath })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK && AskSave()) OpenGrid(dialog.FileName);
            }
        }

        /// <summary>
        /// 保存できたら、今の値を読み込み時の値とする。
        /// </summary>
        private bool SaveGrid(string aPath)
        {
            if (MyApplication.MdtDat == null || !MyFiler.SaveMdtFile(aPath)) return false;
            MyApplication.MdtFile = aPath;
            MyApplication.MdtDatini = (float[,])MyApplication.MdtDat.Clone();
            return true;
        }

        private void SaveGridAs()
        {
            using (var dialog = new SaveFileDialog { Filter = "grid files (*.mdt)|*.mdt", FileName = MyApplication.MdtFile })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK) SaveGrid(dialog.FileName);
            }
        }

        private bool IsChanged()
        {
            return MyApplication.MdtDat != null && !MyApplication.MdtDat.Cast<float>().SequenceEqual(MyApplication.MdtDatini.Cast<float>());
        }

        /// <summary>
        /// 変更があれば保存するか尋ねる。キャンセルなら偽。
        /// </summary>
        private bool AskSave()
        {
            if (!IsChanged()) return true;
            DialogResult answer = MessageBox.Show("格子データが変更されています。保存しますか？", Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            return answer == DialogResult.No || (answer == DialogResult.Yes && SaveGrid(MyApplication.MdtFile));
        }

        private void DepRank_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!AskSave())
            {
                e.Cancel = true;
                return;
            }
            if (myIniFilePath != "") MyFiler.SaveIniFile(myIniFilePath);
            aGridPictureBox.ClearImage2();
        }

        /// <summary>
        /// 各セルを、その値以下で最大のランク (ColRank[k] &lt;= 値) の色で塗る。j = 0 が下。
        /// 欠測 (-999 以下) のセルは塗らない。格子線は ColRankColor[51] の色。
        /// </summary>
        private void DrawGrid()
        {
            Size size = aGridPictureBox.ClientSize;
            if (MyApplication.MdtDat == null || size.Width < 1 || size.Height < 1) return;
            int nx = MyApplication.MdtNx, ny = MyApplication.MdtNy;
            myCellSize = Math.Min((size.Width - 1f) / nx, (size.Height - 1f) / ny);
            myGridOrigin = new PointF(0, ny * myCellSize);
            var bitmap = new Bitmap(size.Width, size.Height);
            using (Graphics g = Graphics.FromImage(bitmap))
            using (var gridPen = new Pen(MyApplication.ToColor(MyApplication.ColRankColor[51])))
            {
                g.Clear(Color.White);
                for (int i = 0; i < nx; i++)
                {
                    for (int j = 0; j < ny; j++)
                    {
                        float value = MyApplication.MdtDat[i, j];
                        RectangleF cell = CellRectangle(i, j);
                        if (value > -999 * MyApplication.DepRate)
                        {
                            int rank = 0;
                            for (int k = 1; k <= MyApplication.MaxColRank; k++) if (value >= MyApplication.ColRank[k]) rank = k;
                            using (var brush = new SolidBrush(MyApplication.ToColor(MyApplication.ColRankColor[rank])))
                                g.FillRectangle(brush, cell);
                        }
                        g.DrawRectangle(gridPen, cell.X, cell.Y, cell.Width, cell.Height);
                    }
                }
            }
            aGridPictureBox.Image2 = bitmap;
        }

        private RectangleF CellRectangle(int i, int j)
        {
            return new RectangleF(myGridOrigin.X + i * myCellSize, myGridOrigin.Y - (j + 1) * myCellSize, myCellSize, myCellSize);
        }
    }
}
