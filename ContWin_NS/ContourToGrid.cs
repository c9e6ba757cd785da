/*
 * Dialog that turns a contour file into a grid file. On load, the text boxes are filled line by
 * line from the preset ini file and then from the user's ini file; a change to the contour path
 * loads the contours into myBlock and fills the range boxes. The range button hands the settings
 * to SVWin through svset.txt and reads the results back from svret.txt. OK validates the input,
 * saves the ini file, builds the grid by inverse-square-distance weighting with optional
 * smoothing, and writes it with GridFiler.SaveMdt.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;

using ComTool;
using ContourTool.Data;
using ContourTool.Filer;
using EditGridTool;

namespace ContWin_NS
{
    /// <summary>
    /// コンターをグリッドにする: コンターファイルから格子データファイル (.mdt, GridFiler の XY 形式) を作る。
    /// 範囲設定は SVWin に exe と同じフォルダの svset.txt で渡し、svret.txt で受け取る。
    /// </summary>
    public class ContourToGrid : Form
    {
        /// <summary>
        /// Write-only: myWorkFolderPath is the folder the browse dialog falls back to, and
        /// myIniFolderPath is where the user's ContourToGrid.ini is kept.
        /// </summary>
        public string WorkFolderPath { set { myWorkFolderPath = value; } }
        public string IniFolderPath { set { myIniFolderPath = value; } }

        // 格子データの欠測値
        public const float MissValue = -999;

        /// <summary>
        /// Messages, the help file name and filter labels come from the ContWin resource manager.
        /// </summary>
        private System.Resources.ResourceManager Resource { get { return ContWin.Resource; } }
        /// <summary>
        /// One encoding serves the ini files, svset.txt and svret.txt.
        /// </summary>
        private readonly Encoding Encoding = Encoding.GetEncoding("Shift_JIS");

        private string myWorkFolderPath = "";
        private string myIniFolderPath = "";
        /// <summary>
        /// Built on every read, so a later change to IniFolderPath takes effect at once.
        /// </summary>
        private string myIniFilePath { get { return string.Format("{0}\\ContourToGrid.ini", myIniFolderPath); } }
        /// <summary>
        /// Preset defaults next to the executable, applied before the user's ini file.
        /// </summary>
        private string myPreSetIniFilePath = string.Format("{0}\\ContourToGrid.ini", MyApplication.StartupPath);
        private string mySVWinExePath = string.Format("{0}\\SVWin.exe", MyApplication.StartupPath);
        /// <summary>
        /// Exchange files with SVWin sit next to the executable and are rewritten on each range
        /// button click.
        /// </summary>
        private string mySVSetPath = string.Format("{0}\\svset.txt", MyApplication.StartupPath);
        private string mySVRetPath = string.Format("{0}\\svret.txt", MyApplication.StartupPath);

        /// <summary>
        /// The list order is the ini line layout: contour, grid, mesh, X start, X end, Y start, Y
        /// end, smoothing count.
        /// </summary>
        private List<TextBox> myTextBoxList = new List<TextBox>();
        /// <summary>
        /// Cleared and refilled in IsValid, so rules from earlier calls do not pile up.
        /// </summary>
        private List<ControlInfo> myControlInfos = new List<ControlInfo>();
        /// <summary>
        /// Holds the contours from the last successful load in aContourTextBox_TextChanged;
        /// aOKButton_Click grids this block instead of reading the file again.
        /// </summary>
        private ContourBlock myBlock = new ContourBlock(0);

        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox aContourTextBox;
        private System.Windows.Forms.Button aBrowseButton1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox aGridTextBox;
        private System.Windows.Forms.Button aBrowseButton2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox aMeshTextBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox aStartXTextBox;
        private System.Windows.Forms.TextBox aEndXTextBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox aStartYTextBox;
        private System.Windows.Forms.TextBox aEndYTextBox;
        private System.Windows.Forms.Button aRangeButton;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox aSmoothTextBox;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button aOKButton;
        private System.Windows.Forms.Button aCancelButton;
        private System.Windows.Forms.Button aHelpButton;
        private System.Windows.Forms.OpenFileDialog aOpenFileDialog;
        private System.Windows.Forms.HelpProvider aHelpProvider1;
        /// <summary>
        /// The help file name comes from resources and is joined to the startup folder; the form's
        /// keyword opens the dialog's own topic.
        /// </summary>
        public ContourToGrid()
        {
            InitializeComponent();

            aHelpProvider1.HelpNamespace = Path.Combine(MyApplication.StartupPath, Resource.GetString("contwin.chm"));
            aHelpProvider1.SetHelpKeyword(this, "contwin_htm\\dpctom.htm");
            aHelpProvider1.SetHelpNavigator(this, HelpNavigator.Topic);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Designer layout; it wires the Load, Enter, TextChanged and Click handlers, and
        /// aCancelButton closes the dialog with DialogResult.Abort.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(ContourToGrid));
            this.label1 = new System.Windows.Forms.Label();
            this.aContourTextBox = new System.Windows.Forms.TextBox();
            this.aBrowseButton1 = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.aGridTextBox = new System.Windows.Forms.TextBox();
            this.aBrowseButton2 = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.aMeshTextBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.aStartXTextBox = new System.Windows.Forms.TextBox();
            this.aEndXTextBox = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.aStartYTextBox = new System.Windows.Forms.TextBox();
            this.aEndYTextBox = new System.Windows.Forms.TextBox();
            this.aRangeButton = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.aSmoothTextBox = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.aOKButton = new System.Windows.Forms.Button();
            this.aCancelButton = new System.Windows.Forms.Button();
            this.aHelpButton = new System.Windows.Forms.Button();
            this.aOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.aHelpProvider1 = new System.Windows.Forms.HelpProvider();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.aHelpProvider1.SetShowHelp(this.label1, ((bool)(resources.GetObject("label1.ShowHelp"))));
            // 
            // aContourTextBox
            // 
            resources.ApplyResources(this.aContourTextBox, "aContourTextBox");
            this.aContourTextBox.Name = "aContourTextBox";
            this.aHelpProvider1.SetShowHelp(this.aContourTextBox, ((bool)(resources.GetObject("aContourTextBox.ShowHelp"))));
            this.aContourTextBox.Enter += new System.EventHandler(this.aTextBox_Enter);
            this.aContourTextBox.TextChanged += new System.EventHandler(this.aContourTextBox_TextChanged);
            // 
            // aBrowseButton1
            // 
            resources.ApplyResources(this.aBrowseButton1, "aBrowseButton1");
            this.aBrowseButton1.Name = "aBrowseButton1";
            this.aHelpProvider1.SetShowHelp(this.aBrowseButton1, ((bool)(resources.GetObject("aBrowseButton1.ShowHelp"))));
            this.aBrowseButton1.Click += new System.EventHandler(this.aBrowseButton1_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.aHelpProvider1.SetShowHelp(this.label2, ((bool)(resources.GetObject("label2.ShowHelp"))));
            // 
            // aGridTextBox
            // 
            resources.ApplyResources(this.aGridTextBox, "aGridTextBox");
            this.aGridTextBox.Name = "aGridTextBox";
            this.aHelpProvider1.SetShowHelp(this.aGridTextBox, ((bool)(resources.GetObject("aGridTextBox.ShowHelp"))));
            this.aGridTextBox.Enter += new System.EventHandler(this.aTextBox_Enter);
            // 
            // aBrowseButton2
            // 
            resources.ApplyResources(this.aBrowseButton2, "aBrowseButton2");
            this.aBrowseButton2.Name = "aBrowseButton2";
            this.aHelpProvider1.SetShowHelp(this.aBrowseButton2, ((bool)(resources.GetObject("aBrowseButton2.ShowHelp"))));
            this.aBrowseButton2.Click += new System.EventHandler(this.aBrowseButton2_Click);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            this.aHelpProvider1.SetShowHelp(this.label3, ((bool)(resources.GetObject("label3.ShowHelp"))));
            // 
            // aMeshTextBox
            // 
            resources.ApplyResources(this.aMeshTextBox, "aMeshTextBox");
            this.aMeshTextBox.Name = "aMeshTextBox";
            this.aHelpProvider1.SetShowHelp(this.aMeshTextBox, ((bool)(resources.GetObject("aMeshTextBox.ShowHelp"))));
            this.aMeshTextBox.Enter += new System.EventHandler(this.aTextBox_Enter);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            this.aHelpProvider1.SetShowHelp(this.label4, ((bool)(resources.GetObject("label4.ShowHelp"))));
            // 
            // aStartXTextBox
            // 
            resources.ApplyResources(this.aStartXTextBox, "aStartXTextBox");
            this.aStartXTextBox.Name = "aStartXTextBox";
            this.aHelpProvider1.SetShowHelp(this.aStartXTextBox, ((bool)(resources.GetObject("aStartXTextBox.ShowHelp"))));
            this.aStartXTextBox.Enter += new System.EventHandler(this.aTextBox_Enter);
            // 
            // aEndXTextBox
            // 
            resources.ApplyResources(this.aEndXTextBox, "aEndXTextBox");
            this.aEndXTextBox.Name = "aEndXTextBox";
            this.aHelpProvider1.SetShowHelp(this.aEndXTextBox, ((bool)(resources.GetObject("aEndXTextBox.ShowHelp"))));
            this.aEndXTextBox.Enter += new System.EventHandler(this.aTextBox_Enter);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            this.aHelpProvider1.SetShowHelp(this.label5, ((bool)(resources.GetObject("label5.ShowHelp"))));
            // 
            // aStartYTextBox
            // 
            resources.ApplyResources(this.aStartYTextBox, "aStartYTextBox");
            this.aStartYTextBox.Name = "aStartYTextBox";
            this.aHelpProvider1.SetShowHelp(this.aStartYTextBox, ((bool)(resources.GetObject("aStartYTextBox.ShowHelp"))));
            this.aStartYTextBox.Enter += new System.EventHandler(this.aTextBox_Enter);
            // 
            // aEndYTextBox
            // 
            resources.ApplyResources(this.aEndYTextBox, "aEndYTextBox");
            this.aEndYTextBox.Name = "aEndYTextBox";
            this.aHelpProvider1.SetShowHelp(this.aEndYTextBox, ((bool)(resources.GetObject("aEndYTextBox.ShowHelp"))));
            this.aEndYTextBox.Enter += new System.EventHandler(this.aTextBox_Enter);
            // 
            // aRangeButton
            // 
            resources.ApplyResources(this.aRangeButton, "aRangeButton");
            this.aRangeButton.Name = "aRangeButton";
            this.aHelpProvider1.SetShowHelp(this.aRangeButton, ((bool)(resources.GetObject("aRangeButton.ShowHelp"))));
            this.aRangeButton.Click += new System.EventHandler(this.aRangeButton_Click);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            this.aHelpProvider1.SetShowHelp(this.label6, ((bool)(resources.GetObject("label6.ShowHelp"))));
            // 
            // aSmoothTextBox
            // 
            resources.ApplyResources(this.aSmoothTextBox, "aSmoothTextBox");
            this.aSmoothTextBox.Name = "aSmoothTextBox";
            this.aHelpProvider1.SetShowHelp(this.aSmoothTextBox, ((bool)(resources.GetObject("aSmoothTextBox.ShowHelp"))));
            this.aSmoothTextBox.Enter += new System.EventHandler(this.aTextBox_Enter);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            this.aHelpProvider1.SetShowHelp(this.label7, ((bool)(resources.GetObject("label7.ShowHelp"))));
            // 
            // aOKButton
            // 
            resources.ApplyResources(this.aOKButton, "aOKButton");
            this.aOKButton.Name = "aOKButton";
            this.aHelpProvider1.SetShowHelp(this.aOKButton, ((bool)(resources.GetObject("aOKButton.ShowHelp"))));
            this.aOKButton.Click += new System.EventHandler(this.aOKButton_Click);
            // 
            // aCancelButton
            // 
            resources.ApplyResources(this.aCancelButton, "aCancelButton");
            this.aCancelButton.Name = "aCancelButton";
            this.aHelpProvider1.SetShowHelp(this.aCancelButton, ((bool)(resources.GetObject("aCancelButton.ShowHelp"))));
            this.aCancelButton.DialogResult = System.Windows.Forms.DialogResult.Abort;
            // 
            // aHelpButton
            // 
            resources.ApplyResources(this.aHelpButton, "aHelpButton");
            this.aHelpButton.Name = "aHelpButton";
            this.aHelpProvider1.SetShowHelp(this.aHelpButton, ((bool)(resources.GetObject("aHelpButton.ShowHelp"))));
            this.aHelpButton.Click += new System.EventHandler(this.aHelpButton_Click);
            // 
            // ContourToGrid
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.label1);
            this.Controls.Add(this.aContourTextBox);
            this.Controls.Add(this.aBrowseButton1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.aGridTextBox);
            this.Controls.Add(this.aBrowseButton2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.aMeshTextBox);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.aStartXTextBox);
            this.Controls.Add(this.aEndXTextBox);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.aStartYTextBox);
            this.Controls.Add(this.aEndYTextBox);
            this.Controls.Add(this.aRangeButton);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.aSmoothTextBox);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.aOKButton);
            this.Controls.Add(this.aCancelButton);
            this.Controls.Add(this.aHelpButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ContourToGrid";
            this.aHelpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.ContourToGrid_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// 初期ファイルは text box の順に1行ずつ。プリセットの上にユーザーのファイルを重ねる。
        /// コンターファイルが先なので、保存した範囲がコンターの範囲より優先される。
        /// </summary>
        private void ContourToGrid_Load(object sender, EventArgs e)
        {
            myTextBoxList.AddRange(new[] { aContourTextBox, aGridTextBox, aMeshTextBox,
                aStartXTextBox, aEndXTextBox, aStartYTextBox, aEndYTextBox, aSmoothTextBox });
            // Line i goes to box i; extra lines are ignored, and a shorter file leaves the earlier
            // values in place.
            foreach (string aPath in new[] { myPreSetIniFilePath, myIniFilePath })
            {
                if (!File.Exists(aPath)) continue;
                string[] aLines = File.ReadAllLines(aPath, Encoding);
                for (int i = 0; i < aLines.Length && i < myTextBoxList.Count; i++)
                {
                    myTextBoxList[i].Text = aLines[i];
                }
            }
        }

        private void SaveIniFile()
        {
            // The file is overwritten, and trimmed values keep each line in the form
            // ContourToGrid_Load reads back.
            using (StreamWriter sw = new StreamWriter(myIniFilePath, false, Encoding))
            {
                foreach (TextBox aTextBox in myTextBoxList) sw.WriteLine(aTextBox.Text.Trim());
            }
        }

        private string BrowseFile(string aFile, string aFilter, bool aCheckFileExists)
        {
            // The caller's filter comes first and is selected by FilterIndex 1, with an all-files
            // entry appended.
            aOpenFileDialog.Filter = aFilter + "|" + Resource.GetString("すべてのファイル") + " (*.*)|*.*";
            aOpenFileDialog.FilterIndex = 1;
            // An invalid current path opens the dialog in the work folder with an empty file name.
            aOpenFileDialog.FileName = FileTool.IsValidFilePath(aFile) ? aFile : "";
            aOpenFileDialog.InitialDirectory = FileTool.IsValidFilePath(aFile) ? Path.GetDirectoryName(aFile) : myWorkFolderPath;
            aOpenFileDialog.RestoreDirectory = true;
            aOpenFileDialog.CheckFileExists = aCheckFileExists;
            // Cancelling returns the original path, so the text box keeps its value.
            return aOpenFileDialog.ShowDialog() == DialogResult.OK ? aOpenFileDialog.FileName : aFile;
        }

        private void aBrowseButton1_Click(object sender, EventArgs e)
        {
            // Only existing contour files can be chosen; assigning a new path runs
            // aContourTextBox_TextChanged.
            aContourTextBox.Text = BrowseFile(aContourTextBox.Text.Trim(), "contour files (*.con)|*.con", true);
        }

        private void aBrowseButton2_Click(object sender, EventArgs e)
        {
            // The grid file may not exist yet, so its existence is not required.
            aGridTextBox.Text = BrowseFile(aGridTextBox.Text.Trim(), "grid files (*.mdt)|*.mdt", false);
        }

        /// <summary>
        /// コンターファイルを読み、範囲をコンターの範囲 (最小は切り捨て、最大は切り上げ) にする。
        /// </summary>
        private void aContourTextBox_TextChanged(object sender, EventArgs e)
        {
            string aContourFilePath = aContourTextBox.Text.Trim();
            // Fires on every keystroke, so blank or not-yet-existing paths are skipped silently;
            // the message appears only when an existing file fails to load.
            if (aContourFilePath == "" || !File.Exists(aContourFilePath)) return;
            try
            {
                // Replaced before Open, so after a failure myBlock holds the new block, not the
                // previous contours.
                myBlock = new ContourBlock(0);
                new Filer(myBlock).Open(aContourFilePath);
            }
            catch
            {
                MessageBox.Show(Resource.GetString("コンターファイル名が間違っています。"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // Range is ordered min X, max X, min Y, max Y; for example, X 12.3 to 87.6 becomes 12
            // and 88, so the boxes enclose the whole range.
            double[] aRange = myBlock.Range;
            aStartXTextBox.Text = Math.Floor(aRange[0]).ToString();
            aEndXTextBox.Text = Math.Ceiling(aRange[1]).ToString();
            aStartYTextBox.Text = Math.Floor(aRange[2]).ToString();
            aEndYTextBox.Text = Math.Ceiling(aRange[3]).ToString();
        }

        private bool IsContourFileValid()
        {
            // Shared by the range button and IsValid; on failure it focuses the box so the user
            // can correct it.
            string aContourFilePath = aContourTextBox.Text.Trim();
            if (aContourFilePath == "")
            {
                MessageBox.Show(Resource.GetString("コンターファイルを指定してください。"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                aContourTextBox.Focus();
                return false;
            }
            if (!File.Exists(aContourFilePath))
            {
                MessageBox.Show(Resource.GetString("コンターファイル名が間違っています。"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                aContourTextBox.Focus();
                return false;
            }
            return true;
        }

        /// <summary>
        /// 範囲設定: SVWin に svset.txt (コンターファイル、メッシュ、X 開始、X 終了、Y 開始、Y 終了、平滑化回数)
        /// を渡して待ち、svret.txt (メッシュ、X 開始、X 終了、Y 開始、Y 終了、平滑化回数) を読み戻す。
        /// </summary>
        private void aRangeButton_Click(object sender, EventArgs e)
        {
            if (!IsContourFileValid()) return;
            using (StreamWriter sw = new StreamWriter(mySVSetPath, false, Encoding))
            {
                sw.WriteLine(aContourTextBox.Text.Trim());
                foreach (TextBox aTextBox in new[] { aMeshTextBox, aStartXTextBox, aEndXTextBox, aStartYTextBox, aEndYTextBox, aSmoothTextBox })
                {
                    sw.WriteLine(aTextBox.Text.Trim());
                }
            }
            // Deleting the old svret.txt first means any file found afterwards was written by this
            // SVWin run; if none is found, the boxes are left unchanged.
            if (File.Exists(mySVRetPath)) File.Delete(mySVRetPath);

            this.Visible = false;
            // Blocks the UI thread until SVWin exits; the form is hidden meanwhile and brought
            // back to the front afterwards.
            Process.Start(mySVWinExePath).WaitForExit();
            this.Visible = true;
            Activate();

            if (!File.Exists(mySVRetPath)) return;
            string[] aLines = File.ReadAllLines(mySVRetPath, Encoding);
            TextBox[] aTextBoxes = { aMeshTextBox, aStartXTextBox, aEndXTextBox, aStartYTextBox, aEndYTextBox, aSmoothTextBox };
            // Extra lines are ignored, and a short file updates only the leading boxes.
            for (int i = 0; i < aLines.Length && i < aTextBoxes.Length; i++)
            {
                aTextBoxes[i].Text = aLines[i].Trim();
            }
        }

        private bool IsValid()
        {
            if (!IsContourFileValid()) return false;
            if (aGridTextBox.Text.Trim() == "")
            {
                MessageBox.Show(Resource.GetString("格子データファイルを指定してください。"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                aGridTextBox.Focus();
                return false;
            }
            string aRange = Resource.GetString("範囲");
            myControlInfos.Clear();
            // Mesh size must be present, convertible and above zero, because it divides the range
            // below.
            myControlInfos.Add(new ControlInfo(aMeshTextBox, Resource.GetString("メッシュサイズ"), 0m, CheckMethods.FromToGTZeroLTWidth));
            // Each range value is required and must convert; the start-before-end rule is checked
            // separately below.
            myControlInfos.Add(new ControlInfo(aStartXTextBox, aRange + " X", 0m, CheckMethods.FromToNotEmpty));
            myControlInfos.Add(new ControlInfo(aEndXTextBox, aRange + " X", 0m, CheckMethods.FromToNotEmpty));
            myControlInfos.Add(new ControlInfo(aStartYTextBox, aRange + " Y", 0m, CheckMethods.FromToNotEmpty));
            myControlInfos.Add(new ControlInfo(aEndYTextBox, aRange + " Y", 0m, CheckMethods.FromToNotEmpty));
            // A blank box passes because FromToEmpty lacks Input, and ToInt later reads it as 0
            // passes; a given value must also pass the GE check.
            myControlInfos.Add(new ControlInfo(aSmoothTextBox, Resource.GetString("平滑化回数"), 0, CheckMethods.FromToEmpty | CheckMethods.GE, 0));
            if (!ControlInfo.IsValidated(myControlInfos))
            {
                MessageBox.Show(ControlInfo.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            // Equal start and end are rejected as well, so every range has a positive width.
            if (MyConvert.ToDouble(aStartXTextBox.Text) >= MyConvert.ToDouble(aEndXTextBox.Text) ||
                MyConvert.ToDouble(aStartYTextBox.Text) >= MyConvert.ToDouble(aEndYTextBox.Text))
            {
                MessageBox.Show(Resource.GetString("出力範囲が間違っています。"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 格子データファイルを書いて閉じる (DialogResult.OK)。
        /// </summary>
        private void aOKButton_Click(object sender, EventArgs e)
        {
            if (!IsValid()) return;
            // Settings are saved as soon as the input is valid, before the grid is built, so they
            // persist even if writing the grid fails.
            SaveIniFile();

            double aMesh = MyConvert.ToDouble(aMeshTextBox.Text);
            double aStartX = MyConvert.ToDouble(aStartXTextBox.Text);
            double aStartY = MyConvert.ToDouble(aStartYTextBox.Text);
            // The node count includes both ends: X from 0 to 100 with mesh 10 gives 100 / 10 = 10,
            // plus 1, which is 11 nodes. Rounding absorbs floating error, so the last node can
            // fall slightly short of or beyond the end value.
            int nx = (int)Math.Round((MyConvert.ToDouble(aEndXTextBox.Text) - aStartX) / aMesh) + 1;
            int ny = (int)Math.Round((MyConvert.ToDouble(aEndYTextBox.Text) - aStartY) / aMesh) + 1;
            float[,,] aDep = MakeGrid(myBlock, aStartX, aStartY, aMesh, nx, ny, MyConvert.ToInt(aSmoothTextBox.Text));
            // A nonzero result from SaveMdt leaves the dialog open without setting DialogResult.
            if (GridFiler.SaveMdt(aGridTextBox.Text.Trim(), nx, ny, Path.GetFileName(aContourTextBox.Text.Trim()),
                (float)aStartX, (float)aStartY, (float)aMesh, aDep, 2, "{0,8:f2}") != 0)
            {
                return;
            }
            // Setting DialogResult and then closing ends a modal ShowDialog with OK.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// 格子点 (aStartX + i * aMesh, aStartY + j * aMesh) の値を、各コンター線の最も近い点までの距離の
        /// 2乗の逆数で重み付けした平均にし、aSmooth 回平滑化する。コンターの範囲の外は MissValue。
        /// </summary>
        public static float[,,] MakeGrid(ContourBlock aBlock, double aStartX, double aStartY, double aMesh, int nx, int ny, int aSmooth)
        {
            float[,,] aDep = new float[nx, ny, 1];
            RectangleD aBounds = aBlock.Contours.Bounds;
            for (int i = 0; i < nx; i++)
            {
                for (int j = 0; j < ny; j++)
                {
                    PointD aNode = new PointD(aStartX + i * aMesh, aStartY + j * aMesh);
                    // Nodes outside the contours' bounding rectangle get MissValue, as do all
                    // nodes when there are no contours, so WeightedValue is reached only when at
                    // least one contour exists.
                    aDep[i, j, 0] = (aBlock.Contours.Count == 0 || !aBounds.Contains(aNode)) ? MissValue : (float)WeightedValue(aBlock, aNode);
                }
            }
            // Each pass returns a new array; an aSmooth of 0 returns the raw grid.
            for (int k = 0; k < aSmooth; k++)
            {
                aDep = Smooth(aDep, nx, ny);
            }
            return aDep;
        }

        private static double WeightedValue(ContourBlock aBlock, PointD aNode)
        {
            double aSum = 0;
            double aWeights = 0;
            foreach (Contour aContour in aBlock.Contours)
            {
                // Contours without points are skipped and add no weight.
                if (aContour.Points.Count == 0) continue;
                double aDistance = double.MaxValue;
                for (int p = 0; p < aContour.Points.Count; p++)
                {
                    PointD a = aContour.Points[p];
                    // At the last point, b equals a and the segment shrinks to a point, so each
                    // contour is treated as an open polyline with no closing segment.
                    PointD b = aContour.Points[Math.Min(p + 1, aContour.Points.Count - 1)];
                    aDistance = Math.Min(aDistance, SegmentDistance(aNode, a, b));
                }
                // A node on a contour (within 1e-9) takes that contour's value exactly, which also
                // avoids dividing by a zero distance.
                if (aDistance < 1e-9) return aContour.Value;
                // For example, contour 10 at distance 1 and contour 20 at distance 2 give weights
                // 1 and 0.25, so the result is (10 + 5) / 1.25 = 12.
                double w = 1.0 / (aDistance * aDistance);
                aSum += w * aContour.Value;
                aWeights += w;
            }
            return aSum / aWeights;
        }

        private static double SegmentDistance(PointD p, PointD a, PointD b)
        {
            double dx = b.X - a.X;
            double dy = b.Y - a.Y;
            double aLength2 = dx * dx + dy * dy;
            // t is the projection of p onto a→b, clamped to [0, 1] so the nearest point lies on
            // the segment rather than on the line; a zero-length segment uses a. For example,
            // a=(0,0), b=(10,0), p=(15,3): t clamps from 1.5 to 1, so the distance to (10,0) is
            // √34 ≈ 5.83.
            double t = aLength2 == 0 ? 0 : Math.Max(0, Math.Min(1, ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / aLength2));
            return p.Distance(new PointD(a.X + t * dx, a.Y + t * dy));
        }

        /// <summary>
        /// 欠測でない格子点を、それ自身と欠測でない上下左右の点の平均にする。
        /// </summary>
        private static float[,,] Smooth(float[,,] aDep, int nx, int ny)
        {
            // Reads come from aDep and writes go to the clone, so a pass uses only the previous
            // pass's values and missing nodes stay MissValue.
            float[,,] aResult = (float[,,])aDep.Clone();
            // Offsets for the node itself and its four edge neighbours.
            int[,] aNeighbours = { { 0, 0 }, { 1, 0 }, { -1, 0 }, { 0, 1 }, { 0, -1 } };
            for (int i = 0; i < nx; i++)
            {
                for (int j = 0; j < ny; j++)
                {
                    // Missing nodes are skipped, so the centre always counts and aCount is at
                    // least 1.
                    if (aDep[i, j, 0] <= MissValue) continue;
                    double aSum = 0;
                    int aCount = 0;
                    for (int n = 0; n < aNeighbours.GetLength(0); n++)
                    {
                        int ii = i + aNeighbours[n, 0];
                        int jj = j + aNeighbours[n, 1];
                        // Neighbours that are outside the grid or missing are left out of the
                        // average; a corner node of 2 with in-grid neighbours 4 and 6 becomes (2 +
                        // 4 + 6) / 3 = 4.
                        if (ii < 0 || jj < 0 || ii >= nx || jj >= ny || aDep[ii, jj, 0] <= MissValue) continue;
                        aSum += aDep[ii, jj, 0];
                        aCount++;
                    }
                    aResult[i, j, 0] = (float)(aSum / aCount);
                }
            }
            return aResult;
        }

        /// <summary>
        /// Selecting all the text on entry lets typing replace the old value.
        /// </summary>
        private void aTextBox_Enter(object sender, EventArgs e)
        {
            ((TextBox)sender).SelectAll();
        }

        private void aHelpButton_Click(object sender, EventArgs e)
        {
            // Uses the help file and keyword set in the constructor, so the button opens the same
            // topic as F1 on the form.
            Help.ShowHelp(this, aHelpProvider1.HelpNamespace, aHelpProvider1.GetHelpKeyword(this));
        }
    }
}
