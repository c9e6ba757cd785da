/*
 * The main window shows grid values as cells colored by rank and lets the user edit them by point,
 * line or rectangle, with undo and redo. The grid values and settings live in static MyApplication
 * fields shared with MyFiler. MdtDat holds the scaled values of the region being shown, MdtDatini
 * holds their last loaded or saved copy, and Depin holds the values of all regions. DrawGrid
 * recomputes the cell size and origin that CellAt uses to turn mouse positions into cells. Edits
 * go through EditCells, which records each cell's previous value so Undo and Redo can replay it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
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
        /// <summary>
        /// Set by SetDepthRange as the displayed minimum and maximum divided by DepRate, so these
        /// are unscaled.
        /// </summary>
        internal static float DepMin;
        internal static float DepMax;
        internal static string Ini_Title = "";
        internal static string Ini_Label3_Caption = "";
        internal static string MdtFile_ = "";

        /// <summary>
        /// Created on the first read of Log and reused after that.
        /// </summary>
        private static MyLog Log_p;
        public static MyLog Log
        {
            get
            {
                if (Log_p == null) Log_p = new MyLog(Path.Combine(ComTool.MyApplication.TempFolder, "EditGrid.log"), true);
                return Log_p;
            }
        }

        /// <summary>
        /// An empty string means no ini was given; Load and FormClosing then skip ini reading and
        /// writing.
        /// </summary>
        private string myIniFilePath = "";
        private readonly MenuStrip aMenuStrip = new MenuStrip();
        private readonly Label Label3 = new Label { Dock = DockStyle.Top, Height = 20, TextAlign = ContentAlignment.MiddleLeft };
        private readonly PictureBoxEx aGridPictureBox = new PictureBoxEx { Dock = DockStyle.Fill, BackColor = Color.White };
        private readonly ToolStripMenuItem aContViewMenuItem = new ToolStripMenuItem("等深線表示(&D)") { CheckOnClick = true };
        private readonly ToolStripComboBox aRegionComboBox = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Visible = false };
        private readonly ToolStripMenuItem[] aFunctionMenuItems = {
            new ToolStripMenuItem("点編集(&P)") { Checked = true }, new ToolStripMenuItem("線編集(&L)"), new ToolStripMenuItem("面編集(&A)") };
        // 表示中のセルの大きさ (ピクセル) と格子の左下の位置
        private float myCellSize;
        /// <summary>
        /// The pixel of the grid's lower-left corner. myCellSize stays 0 until the first draw, so
        /// CellAt returns null before then.
        /// </summary>
        private PointF myGridOrigin;
        // 編集ごとの取り消しとやり直し
        private readonly Stack<MyUndoDataList> myUndoStack = new Stack<MyUndoDataList>();
        /// <summary>
        /// Cleared by every new edit, by opening a grid and by switching regions.
        /// </summary>
        private readonly Stack<MyUndoDataList> myRedoStack = new Stack<MyUndoDataList>();
        // 線編集の始点、面編集のドラッグの始点
        private Point? myPickedCell;
        // 表示していない領域に保存していない変更がある
        private bool myRegionsChanged;

        public DepRank()
        {
            Text = MyApplication.Title;
            ClientSize = new Size(640, 520);
            var file = new ToolStripMenuItem("ファイル(&F)");
            file.DropDownItems.Add("新規作成(&N)...", null, (s, e) => NewGrid());
            file.DropDownItems.Add("開く(&O)...", null, (s, e) => OpenByDialog());
            file.DropDownItems.Add("上書き保存(&S)", null, (s, e) => SaveGrid(MyApplication.MdtFile));
            file.DropDownItems.Add("名前を付けて保存(&A)...", null, (s, e) => SaveGridAs());
            file.DropDownItems.Add(new ToolStripSeparator());
            file.DropDownItems.Add("終了(&X)", null, (s, e) => Close());
            var edit = new ToolStripMenuItem("編集(&E)");
            edit.DropDownItems.Add(new ToolStripMenuItem("元に戻す(&U)", null, (s, e) => Undo(), Keys.Control | Keys.Z));
            edit.DropDownItems.Add(new ToolStripMenuItem("やり直し(&R)", null, (s, e) => Redo(), Keys.Control | Keys.Y));
            edit.DropDownItems.Add(new ToolStripSeparator());
            foreach (ToolStripMenuItem item in aFunctionMenuItems)
            {
                // The clicked item's position in aFunctionMenuItems is cast to FunctionEnum, so
                // the array order must follow the enum's numbering.
                item.Click += (s, e) => SetFunction((FunctionEnum)Array.IndexOf(aFunctionMenuItems, s));
                edit.DropDownItems.Add(item);
            }
            var view = new ToolStripMenuItem("表示(&V)");
            view.DropDownItems.Add("カラー設定(&C)...", null, (s, e) => EditColors());
            view.DropDownItems.Add("等深線ファイル(&F)...", null, (s, e) => ChooseContour());
            view.DropDownItems.Add(aContViewMenuItem);
            aContViewMenuItem.CheckedChanged += (s, e) => { MyApplication.bContView = aContViewMenuItem.Checked; DrawGrid(); };
            // Setting SelectedIndex from code also raises this event; ShowRegion returns at once
            // when the index equals irgn.
            aRegionComboBox.SelectedIndexChanged += (s, e) => ShowRegion(aRegionComboBox.SelectedIndex);
            aMenuStrip.Items.AddRange(new ToolStripItem[] { file, edit, view, aRegionComboBox });
            Controls.Add(aGridPictureBox);
            Controls.Add(Label3);
            Controls.Add(aMenuStrip);
            MainMenuStrip = aMenuStrip;

            // a switch is "/" and a word (/LANG:ja-JP, /clib...); the ini path is the other argument
            foreach (string arg in Environment.GetCommandLineArgs().Skip(1))
            {
                // "/LANG:ja-JP" yields "ja-JP". Any other argument counts as the ini path if it
                // does not start with "/" or has a slash or backslash after its first character.
                // So "/clib" is skipped, and "C:\a.ini" or "/home/a.ini" is taken. A later path
                // replaces an earlier one.
                if (arg.StartsWith("/LANG:", StringComparison.OrdinalIgnoreCase)) MyApplication.LangName = arg.Substring(6);
                else if (!arg.StartsWith("/") || arg.IndexOfAny(new[] { '/', '\\' }, 1) > 0) myIniFilePath = arg;
            }
            Load += DepRank_Load;
            FormClosing += DepRank_FormClosing;
            aGridPictureBox.Resize += (s, e) => DrawGrid();
            aGridPictureBox.MouseDown += aGridPictureBox_MouseDown;
            aGridPictureBox.MouseUp += aGridPictureBox_MouseUp;
        }

        /// <summary>
        /// ini があれば読み、その題名とラベルを出し、ini の格子データファイルを開く。
        /// </summary>
        private void DepRank_Load(object sender, EventArgs e)
        {
            // The lines after this read the title, caption, contour settings and grid file from
            // static fields, so the ini must be loaded first.
            if (myIniFilePath != "" && File.Exists(myIniFilePath)) MyFiler.LoadIniFile(myIniFilePath);
            if (Ini_Title != "") Text = Ini_Title;
            Label3.Text = Ini_Label3_Caption;
            if (MyApplication.bContExist) MyFiler.LoadCont(MyApplication.sContName);
            aContViewMenuItem.Checked = MyApplication.bContView;
            // With no grid file the form stays blank, because DrawGrid returns while MdtDat is
            // null.
            if (MyApplication.MdtFile != "") OpenGrid(MyApplication.MdtFile);
        }

        /// <summary>
        /// 格子の大きさ、値の順に読み、カラーランクは値の倍率が決まってから読む。
        /// </summary>
        private bool OpenGrid(string aPath)
        {
            // Reset before loading so the first region is the one shown.
            MyApplication.irgn = 0;
            // The format read must succeed before the values are read. On failure MdtFile and the
            // undo stacks keep their old state.
            if (!MyFiler.LoadMdtFileFormat(aPath) || !MyFiler.LoadMdtFile(aPath)) return false;
            MyApplication.MdtFile = aPath;
            // With SKeta 2 this is "{0,8:F2}": right-aligned in 8 characters with 2 decimals.
            MyApplication.CFmt = "{0,8:F" + MyApplication.SKeta + "}";
            MyFiler.LoadColorFile(ColFile);
            myUndoStack.Clear();
            myRedoStack.Clear();
            // A freshly opened file starts with no pending changes in other regions.
            myRegionsChanged = false;
            aRegionComboBox.Items.Clear();
            for (int k = 0; k < MyApplication.nrgn; k++) aRegionComboBox.Items.Add(string.Format("領域 {0}", k + 1));
            // The region box is shown only for multi-region data (nrgn > 0).
            aRegionComboBox.Visible = MyApplication.nrgn > 0;
            if (MyApplication.nrgn > 0) aRegionComboBox.SelectedIndex = MyApplication.irgn;
            SetDepthRange();
            DrawGrid();
            return true;
        }

        /// <summary>
        /// 欠測を除いた、表示中の領域の最小値と最大値 (カラー設定に渡す)。
        /// </summary>
        private void SetDepthRange()
        {
            // Values are stored multiplied by DepRate, and anything at or below -999 × DepRate
            // counts as missing. With DepRate 100, 1234 becomes 12.34 and -99900 is skipped. If
            // every cell is missing, DefaultIfEmpty makes both bounds 0 instead of letting Min
            // throw.
            float[] values = MyApplication.MdtDat.Cast<float>().Where(v => v > -999 * MyApplication.DepRate).DefaultIfEmpty(0).ToArray();
            DepMin = values.Min() / MyApplication.DepRate;
            DepMax = values.Max() / MyApplication.DepRate;
        }

        /// <summary>
        /// 表示中の領域の値を書き戻してから、領域 aRegion の値を表示する。
        /// </summary>
        private void ShowRegion(int aRegion)
        {
            // This skips no selection (-1), the region already shown, and having no data.
            if (aRegion < 0 || aRegion == MyApplication.irgn || MyApplication.MdtDat == null) return;
            // This must run before MdtDatini is replaced below; otherwise the unsaved edits of the
            // region being left would no longer show up in IsChanged.
            myRegionsChanged |= IsChanged();
            MyApplication.SaveData();
            MyApplication.irgn = aRegion;
            MyApplication.MdtNx = MyApplication.MdtNxs[aRegion];
            MyApplication.MdtNy = MyApplication.MdtNys[aRegion];
            MyApplication.MdtXorg = MyApplication.MdtXorgs[aRegion];
            MyApplication.MdtYorg = MyApplication.MdtYorgs[aRegion];
            MyApplication.MdtDxy = MyApplication.MdtDxys[aRegion];
            // A new array is made because each region can have its own size.
            MyApplication.MdtDat = new float[MyApplication.MdtNx, MyApplication.MdtNy];
            for (int i = 0; i < MyApplication.MdtNx; i++)
            {
                for (int j = 0; j < MyApplication.MdtNy; j++)
                {
                    // Depin holds unscaled values, which are scaled and rounded to whole numbers:
                    // 5.67 with DepRate 10 becomes 57.
                    MyApplication.MdtDat[i, j] = (int)Math.Round(MyApplication.Depin[i, j, aRegion] * MyApplication.DepRate, 0);
                }
            }
            // The copy becomes the baseline that IsChanged compares against.
            MyApplication.MdtDatini = (float[,])MyApplication.MdtDat.Clone();
            myUndoStack.Clear();
            myRedoStack.Clear();
            SetDepthRange();
            DrawGrid();
        }

        /// <summary>
        /// 新しい格子データファイルの名前を決めて NewMesh で作る。NewMesh は OK でも Cancel で閉じるので、
        /// ファイルが書かれたことで作成を知り、1 領域の XY 形式として開く。
        /// </summary>
        private void NewGrid()
        {
            using (var dialog = new SaveFileDialog { Filter = "grid files (*.mdt)|*.mdt", InitialDirectory = MyApplication.WorkPath })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK || !AskSave()) return;
                MdtFile_ = dialog.FileName;
            }
            CreateGrid();
        }

        private void CreateGrid()
        {
            // NewMesh closes the same way on OK and Cancel, so creation is detected by a new or
            // changed write time. MinValue stands for "no file yet".
            DateTime written = File.Exists(MdtFile_) ? File.GetLastWriteTime(MdtFile_) : DateTime.MinValue;
            using (var newMesh = new NewMesh())
            {
                newMesh.ShowDialog(this);
            }
            // An unchanged time means nothing was written, so nothing is opened.
            if (!File.Exists(MdtFile_) || File.GetLastWriteTime(MdtFile_) == written) return;
            MyApplication.myMeshFormat = MeshFormatEnum.XY;
            MyApplication.nrgn = 0;
            OpenGrid(MdtFile_);
        }

        /// <summary>
        /// カラー設定プログラムに格子と今のカラーファイルを渡し、終わったら、それが返すカラーファイルを読む。
        /// </summary>
        private void EditColors()
        {
            if (MyApplication.MdtDat == null) return;
            // The color program reads its input from this ini file. WaitForExit blocks this window
            // until that program ends.
            MyFiler.SaveColorEditIniFile();
            Process.Start(MyApplication.ColorEditExePath, string.Format("\"{0}\" /LANG:{1}", MyApplication.ColorEditIniFilePath, MyApplication.LangName)).WaitForExit();
            // The grid is redrawn only if both the returned ini and the color file load.
            if (MyFiler.LoadColorEditIniFile() && MyFiler.LoadColorFile(ColFile)) DrawGrid();
        }

        private void ChooseContour()
        {
            using (var dialog = new OpenFileDialog { Filter = "contour files (*.con)|*.con|すべてのファイル (*.*)|*.*", InitialDirectory = MyApplication.WorkPath })
            {
                // If loading fails, the earlier contour file and flags stay as they were.
                if (dialog.ShowDialog(this) != DialogResult.OK || !MyFiler.LoadCont(dialog.FileName)) return;
                MyApplication.sContName = dialog.FileName;
                MyApplication.bContExist = true;
                // Checking the item raises CheckedChanged, which sets bContView.
                aContViewMenuItem.Checked = true;
                DrawGrid();
            }
        }

        private void SetFunction(FunctionEnum aFunction)
        {
            MyApplication.myFunction = aFunction;
            for (int k = 0; k < aFunctionMenuItems.Length; k++) aFunctionMenuItems[k].Checked = (k == (int)aFunction);
            // Drops a half-finished line or rectangle pick so it cannot pair with a click made
            // under the new mode.
            myPickedCell = null;
        }

        /// <summary>
        /// 点編集はクリックしたセル、線編集は2回クリックした2つのセル、面編集はドラッグした矩形のセル。
        /// </summary>
        private void aGridPictureBox_MouseDown(object sender, MouseEventArgs e)
        {
            Point? cell = CellAt(e.Location);
            if (e.Button != MouseButtons.Left || cell == null) return;
            // Point edits happen at once. Rectangle mode stores the corner on press, and MouseUp
            // finishes it. Line mode stores the first click and edits on the second.
            if (MyApplication.myFunction == FunctionEnum.Point) EditCells(cell.Value, cell.Value);
            else if (MyApplication.myFunction == FunctionEnum.Plane || myPickedCell == null) myPickedCell = cell;
            else
            {
                Point start = myPickedCell.Value;
                myPickedCell = null;
                EditCells(start, cell.Value);
            }
        }

        private void aGridPictureBox_MouseUp(object sender, MouseEventArgs e)
        {
            Point? cell = CellAt(e.Location);
            if (MyApplication.myFunction != FunctionEnum.Plane || myPickedCell == null || cell == null) return;
            Point start = myPickedCell.Value;
            myPickedCell = null;
            EditCells(start, cell.Value);
        }

        private Point? CellAt(Point aPixel)
        {
            if (MyApplication.MdtDat == null || myCellSize <= 0) return null;
            // Rows are counted upward from the origin. With cell size 10 and origin (0,200), pixel
            // (25,183) gives i = 2 and j = floor(17/10) = 1.
            int i = (int)Math.Floor((aPixel.X - myGridOrigin.X) / myCellSize);
            int j = (int)Math.Floor((myGridOrigin.Y - aPixel.Y) / myCellSize);
            return (i >= 0 && j >= 0 && i < MyApplication.MdtNx && j < MyApplication.MdtNy) ? new Point(i, j) : (Point?)null;
        }

        /// <summary>
        /// SetOnLineVal で値を聞き、点はそのセル、線は始点から終点までのセルに始点の値から終点の値まで
        /// 比例させた値、面は2つのセルを角とする矩形のすべてのセルに値を入れる。
        /// </summary>
        private void EditCells(Point aFrom, Point aTo)
        {
            FunctionEnum function = MyApplication.myFunction;
            // OnLineVal is how values pass to and from SetOnLineVal: [0] is the start value and
            // [1] the end value. Point and rectangle edits set [1] to float.MinValue and use only
            // [0].
            MyApplication.OnLineVal[0] = MyApplication.MdtDat[aFrom.X, aFrom.Y];
            MyApplication.OnLineVal[1] = function == FunctionEnum.Line ? MyApplication.MdtDat[aTo.X, aTo.Y] : float.MinValue;
            using (var dialog = new SetOnLineVal())
            {
                // Cancel leaves the grid unchanged and records no undo entry.
                if (dialog.ShowDialog(this) != DialogResult.OK) return;
            }
            float start = MyApplication.OnLineVal[0], end = MyApplication.OnLineVal[1];
            var edit = new MyUndoDataList();
            if (function == FunctionEnum.Line)
            {
                // One cell is set per step along the longer axis. From (0,0) to (4,2) with values
                // 10 to 30 there are 4 steps: (1,0)=15, (2,1)=20, (3,2)=25, (4,2)=30. Math.Round
                // rounds halves to even, so 0.5 gives 0 and 1.5 gives 2.
                int steps = Math.Max(Math.Abs(aTo.X - aFrom.X), Math.Abs(aTo.Y - aFrom.Y));
                for (int k = 0; k <= steps; k++)
                {
                    // steps is 0 when both clicks hit the same cell. That cell gets the start
                    // value, and the division is avoided.
                    double t = steps == 0 ? 0 : (double)k / steps;
                    edit.undodatas.Add(new MyUndoData { x = (int)Math.Round(aFrom.X + (aTo.X - aFrom.X) * t), y = (int)Math.Round(aFrom.Y + (aTo.Y - aFrom.Y) * t),
                        setval = (float)Math.Round(start + (end - start) * t) });
                }
            }
            else
            {
                // Both corners are included. For a point edit aFrom equals aTo, which gives one
                // cell.
                for (int i = Math.Min(aFrom.X, aTo.X); i <= Math.Max(aFrom.X, aTo.X); i++)
                    for (int j = Math.Min(aFrom.Y, aTo.Y); j <= Math.Max(aFrom.Y, aTo.Y); j++)
                        edit.undodatas.Add(new MyUndoData { x = i, y = j, setval = start });
            }
            foreach (MyUndoData cell in edit.undodatas)
            {
                // The previous value is read just before the write and kept for Undo.
                cell.preval = MyApplication.MdtDat[cell.x, cell.y];
                MyApplication.MdtDat[cell.x, cell.y] = cell.setval;
            }
            myUndoStack.Push(edit);
            // A new edit makes the redo history invalid.
            myRedoStack.Clear();
            DrawGrid();
        }

        /// <summary>
        /// 最後の編集の前の値を、逆の順に戻す。
        /// </summary>
        private void Undo()
        {
            if (myUndoStack.Count == 0) return;
            MyUndoDataList edit = myUndoStack.Pop();
            // Restoring in reverse order means that if a cell appeared twice, it gets back the
            // value it had before the whole edit.
            for (int k = edit.Count() - 1; k >= 0; k--)
            {
                MyApplication.MdtDat[edit.undodatas[k].x, edit.undodatas[k].y] = edit.undodatas[k].preval;
            }
            myRedoStack.Push(edit);
            DrawGrid();
        }

        private void Redo()
        {
            if (myRedoStack.Count == 0) return;
            MyUndoDataList edit = myRedoStack.Pop();
            foreach (MyUndoData cell in edit.undodatas)
            {
                MyApplication.MdtDat[cell.x, cell.y] = cell.setval;
            }
            myUndoStack.Push(edit);
            DrawGrid();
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
            // If the save fails, the baseline and change flags stay, so the data still counts as
            // changed.
            if (MyApplication.MdtDat == null || !MyFiler.SaveMdtFile(aPath)) return false;
            MyApplication.MdtFile = aPath;
            // Only the region being shown gets a new baseline; myRegionsChanged covers edits in
            // the other regions.
            MyApplication.MdtDatini = (float[,])MyApplication.MdtDat.Clone();
            myRegionsChanged = false;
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
            // Compares every cell with the baseline, so an edit that was undone counts as
            // unchanged.
            return myRegionsChanged || (MyApplication.MdtDat != null && !MyApplication.MdtDat.Cast<float>().SequenceEqual(MyApplication.MdtDatini.Cast<float>()));
        }

        /// <summary>
        /// 変更があれば保存するか尋ねる。キャンセルなら偽。
        /// </summary>
        private bool AskSave()
        {
            if (!IsChanged()) return true;
            DialogResult answer = MessageBox.Show("格子データが変更されています。保存しますか？", Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            // No continues without saving. Yes continues only if the save succeeds, so a failed
            // save acts like Cancel.
            return answer == DialogResult.No || (answer == DialogResult.Yes && SaveGrid(MyApplication.MdtFile));
        }

        private void DepRank_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!AskSave())
            {
                e.Cancel = true;
                return;
            }
            // The ini is written only once closing is certain.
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
            // Subtracting 1 keeps the right and bottom grid lines inside the bitmap. A 641×521
            // area with a 64×40 grid gives min(10, 13) = 10 pixels.
            myCellSize = Math.Min((size.Width - 1f) / nx, (size.Height - 1f) / ny);
            // The grid is anchored at the top-left of the box, with its lower-left corner ny cells
            // down.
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
                        // Missing cells are left white but still outlined.
                        if (value > -999 * MyApplication.DepRate)
                        {
                            int rank = 0;
                            // rank becomes the highest k whose ColRank[k] the value reaches. A
                            // value below ColRank[1] gets rank 0. With ColRank[1] = 0 and
                            // ColRank[2] = 500, the value 600 gets rank 2 unless ColRank[3] is 600
                            // or less.
                            for (int k = 1; k <= MyApplication.MaxColRank; k++) if (value >= MyApplication.ColRank[k]) rank = k;
                            using (var brush = new SolidBrush(MyApplication.ToColor(MyApplication.ColRankColor[rank])))
                                g.FillRectangle(brush, cell);
                        }
                        g.DrawRectangle(gridPen, cell.X, cell.Y, cell.Width, cell.Height);
                    }
                }
            }
            // Contours are drawn onto the same bitmap before it is shown.
            if (MyApplication.bContView) DrawContours(bitmap);
            aGridPictureBox.Image2 = bitmap;
        }

        /// <summary>
        /// 等深線を ContColor で重ねる。格子点はセルの中心、等深線の原点は fContOrgX, fContOrgY。
        /// </summary>
        private void DrawContours(Bitmap aBitmap)
        {
            using (Graphics g = Graphics.FromImage(aBitmap))
            using (var pen = new Pen(MyApplication.ContColor))
            {
                foreach (ContourTool.Data.Contour contour in MyApplication.myBlock.Contours)
                {
                    // Subtracting the contour origin and dividing by MdtDxy gives grid units; +0.5
                    // moves from the cell corner to its center, where the grid point lies. With
                    // MdtDxy 10, an offset of 25 gives 3 cells, that is 3 × myCellSize pixels.
                    PointF[] points = contour.Points.Select(p => new PointF(
                        myGridOrigin.X + (float)((p.X - MyApplication.fContOrgX) / MyApplication.MdtDxy + 0.5) * myCellSize,
                        myGridOrigin.Y - (float)((p.Y - MyApplication.fContOrgY) / MyApplication.MdtDxy + 0.5) * myCellSize)).ToArray();
                    // DrawLines needs at least two points, so a single-point contour is skipped.
                    if (points.Length > 1) g.DrawLines(pen, points);
                }
            }
        }

        private RectangleF CellRectangle(int i, int j)
        {
            // The top edge is origin.Y − (j + 1) × size because pixel Y grows downward while j
            // grows upward; j = 0 is the bottom row.
            return new RectangleF(myGridOrigin.X + i * myCellSize, myGridOrigin.Y - (j + 1) * myCellSize, myCellSize, myCellSize);
        }
    }
}
