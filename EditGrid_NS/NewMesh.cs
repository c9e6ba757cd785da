/*
 * Builds a new grid file filled with undefined values and makes it the application's current grid.
 * The user enters X and Y cell counts, a cell spacing, a lower-left origin and an existing contour
 * file. OK runs the whole-form check, then a trial allocation of the grid size, then MakeFile.
 * MakeFile writes the file to DepRank.MdtFile_ and, only when that succeeds, replaces the shared
 * grid arrays and sizes. Nearly every property below reads and writes straight through to
 * MyApplication, so the rest of the program sees what this form sets.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using EditGridTool;
using EditGrid_NS;

namespace EditGrid_NS
{
    public class NewMesh : Form
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Text1 and Text2 hold the X and Y cell counts, Text3 the cell spacing, and Text4 and
        /// Text5 the lower-left X and Y origin. MakeFile, both IsValid overloads and the OK handler
        /// all depend on this mapping.
        /// </summary>
        private System.Windows.Forms.TextBox Text5;
        private System.Windows.Forms.TextBox Text4;
        private System.Windows.Forms.TextBox aContTextBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox Text1;
        private System.Windows.Forms.TextBox Text2;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox Text3;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button aExitButton;
        private System.Windows.Forms.Button aOKButton;
        private System.Windows.Forms.Button aRefButton;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Label label2;

        // 格子未定義値
        private float MissValue { get { return -999; } }
        // カラーコンターの最大ランク数
        private int MAXRANK { get { return MyApplication.MAXRANK; } }
        // アプリケーションパス
        private string AppPath { get { return MyApplication.AppPath; } }
        // カラーコンタ設定ﾌｧｲﾙ と 実行ﾌｧｲﾙのﾊﾟｽ
        private string ColorEditIniFilePath { get { return MyApplication.ColorEditIniFilePath; } }
        private string ColorEditExePath { get { return MyApplication.ColorEditExePath; } }
        // 言語名
        private string LangName { get { return MyApplication.LangName; } }

        // 格子標高値 (数値はそのまま)
        private float[,] MdtDat
        {
            set { MyApplication.MdtDat = value; }
            get { return MyApplication.MdtDat; }
        }
        // 初期状態の格子標高値 (数値はそのまま)
        private float[,] MdtDatini
        {
            set { MyApplication.MdtDatini = value; }
            get { return MyApplication.MdtDatini; }
        }
        // 入力した格子データ
        private float[,,] Depin
        {
            set { MyApplication.Depin = value; }
            get { return MyApplication.Depin; }
        }
        // 標高値の読み込み時の拡大率　（＝格納された標高倍率
        private float DepRate
        {
            set { MyApplication.DepRate = value; }
            get { return MyApplication.DepRate; }
        }
        // データの有効桁数
        private int SKeta
        {
            set { MyApplication.SKeta = value; }
            get { return MyApplication.SKeta; }
        }
        // ｺﾝﾀｰﾌｧｲﾙ名
        private string sContName
        {
            set { MyApplication.sContName = value; }
            get { return MyApplication.sContName; }
        }
        // 原点座標作成元のﾌｧｲﾙ名
        private string sContNameOrg
        {
            set { MyApplication.sContNameOrg = value; }
            get { return MyApplication.sContNameOrg; }
        }
        // 原点座標 (永続値)
        private float fContOrgX
        {
            set { MyApplication.fContOrgX = value; }
            get { return MyApplication.fContOrgX; }
        }
        private float fContOrgY
        {
            set { MyApplication.fContOrgY = value; }
            get { return MyApplication.fContOrgY; }
        }
        // 原点座標
        private float sContOrgX
        {
            set { MyApplication.sContOrgX = value; }
            get { return MyApplication.sContOrgX; }
        }
        private float sContOrgY
        {
            set { MyApplication.sContOrgY = value; }
            get { return MyApplication.sContOrgY; }
        }
        // 原点座標の保持
        private bool bSetContOrg
        {
            set { MyApplication.bSetContOrg = value; }
            get { return MyApplication.bSetContOrg; }
        }

        // 作業フォルダ
        private string WorkPath
        {
            set { MyApplication.WorkPath = value; }
            get { return MyApplication.WorkPath; }
        }

        // 格子数
        private int MdtNx0
        {
            set { MyApplication.MdtNx0 = value; }
            get { return MyApplication.MdtNx0; }
        }
        private int MdtNy0
        {
            set { MyApplication.MdtNy0 = value; }
            get { return MyApplication.MdtNy0; }
        }

        // 格子間隔
        private float MdtDxy
        {
            set { MyApplication.MdtDxy = value; }
            get { return MyApplication.MdtDxy; }
        }

        // 原点座標と間隔
        private float MdtXorg
        {
            set { MyApplication.MdtXorg = value; }
            get { return MyApplication.MdtXorg; }
        }
        private float MdtYorg
        {
            set { MyApplication.MdtYorg = value; }
            get { return MyApplication.MdtYorg; }
        }

        // 設定したい格子ﾌｧｲﾙ名
        private string MdtFile_
        {
            // Unlike the other properties this goes to DepRank rather than MyApplication; it is
            // the path MakeFile writes to, so it must already hold the target file name when OK is
            // pressed.
            set { DepRank.MdtFile_ = value; }
            get { return DepRank.MdtFile_; }
        }



        /// <summary>
        /// Name of the text box the last mouse click selected. aTextBox_MouseClick uses it so that
        /// only the first click into a box selects its whole text. IsValid(TextBox) clears it when
        /// a box is checked without a parse error.
        /// </summary>
        private string SelectedTextBoxID = "";


        #region Form処理

        public NewMesh() { InitializeComponent(); }

        #endregion


        #region

        // 新規作成（空データ）
        private bool MakeFile()
        {
            // mdtファイルを作成
            int nx = int.Parse(Text1.Text);
            int ny = int.Parse(Text2.Text);
            float orgx = float.Parse(Text4.Text);
            float orgy = float.Parse(Text5.Text);
            float dxy = float.Parse(Text3.Text);
            // Uses a single layer in the third dimension to match the shape of Depin, which
            // receives a copy of it below.
            float[,,] z = new float[nx, ny, 1];
            for (int j = 0; j < ny; j++)
            {
                for (int i = 0; i < nx; i++)
                {
                    z[i, j, 0] = MissValue;                                     // 未定義値で初期化
                }
            }
            // A return of 1 means the file could not be opened. Any other positive return is
            // reported as a format error. Zero or a negative value goes on to load the grid.
            int bRet = GridFiler.SaveMdt(MdtFile_, nx, ny, sContNameOrg, orgx, orgy, dxy, z, SKeta, MyApplication.CFmt);
            if (bRet == 1)
            {
                MessageBox.Show("ファイルが開けませんでした。", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            if (bRet > 0)
            {
                MessageBox.Show("ファイルフォーマットが不正です。", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            // 格子データをセット
            MdtNx0 = nx;
            MdtNy0 = ny;
            MdtXorg = orgx;
            MdtYorg = orgy;
            MdtDxy = dxy;
            // Fresh arrays are allocated at the new size rather than reused, because the old grid
            // may have different dimensions.
            Depin = new float[MdtNx0, MdtNy0, 1];
            MdtDat = new float[MdtNx0, MdtNy0];                                  // 標高値 m
            MdtDatini = new float[MdtNx0, MdtNy0];                               // 初期状態の格子標高値 m
            for (int j = 0; j < MdtNy0; j++)
            {
                for (int i = 0; i < MdtNx0; i++)
                {
                    Depin[i, j, 0] = z[i, j, 0];                            // 生の格子データ
                    // Scales by DepRate and rounds to a whole number before storing it as float.
                    // With DepRate 100, for example, the fill value -999 becomes -99900 in every
                    // cell.
                    MdtDat[i, j] = (int)Math.Round(z[i, j, 0] * DepRate, 0);// 標高値 cm
                    // Keeps an unedited copy of the starting values next to the working array.
                    MdtDatini[i, j] = MdtDat[i, j];                         // 初期状態の格子標高値 m
                }
            }

            return true;
        }

        // ﾌｫｰﾑﾛｰﾄﾞ
        private void NewMesh_Load(object sender, EventArgs e)
        {

        }

        // 格子参照ボタン 押下時
        private void aRefButton_Click(object sender, EventArgs e)
        {
            openFileDialog1.FileName = aContTextBox.Text;

            // ダイアログボックス
            // [ファイルの種類] ボックスに表示される選択肢を決定する 
            string sAllFiles = "すべてのファイル";
            // The trimmed path decides the starting file name and folder below. If it is a valid
            // path, the full path and its directory are used. If it is non-empty but WorkPath is
            // empty, its directory is still used and only the bare file name is shown. Otherwise
            // the dialog opens in WorkPath.
            string aFile = aContTextBox.Text.Trim();
            openFileDialog1.Filter = "コンターファイル (*.con)|*.con|" + sAllFiles + " (*.*)|*.*";
            //　[ファイルの種類]で、はじめに選択されるものを指定する 
            openFileDialog1.FilterIndex = 1;
            // ファイル名に初期で表示されていた文字列
            openFileDialog1.FileName = MyFiler.IsValidFilePath(aFile) ? aFile : System.IO.Path.GetFileName(aFile);       // ファイル名だけ
            // ダイアログが表示されたときに最初に表示されるフォルダを指定する 
            openFileDialog1.InitialDirectory = MyFiler.IsValidFilePath(aFile) || ((aFile != "") && (WorkPath == "")) ? System.IO.Path.GetDirectoryName(aFile) : WorkPath;
            // ダイアログボックスを閉じる前に現在のディレクトリを復元する 
            openFileDialog1.RestoreDirectory = true;
            // 存在しないファイルの名前が指定されたとき警告を表示するかどうか 
            openFileDialog1.CheckFileExists = true;
            // 複数選択
            openFileDialog1.Multiselect = false;

            // OKボタンがクリックされたときの処理
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // 選択されたファイル名を表示する 
                aContTextBox.Text = openFileDialog1.FileName;
            }
        }

        // モニタ入力チェック
        private bool IsValid()
        {
            // テキストﾎﾞｯｸｽ群
            List<TextBox> txts = new List<TextBox>();
            txts.Add(Text1);
            txts.Add(Text2);
            txts.Add(Text3);
            txts.Add(Text4);
            txts.Add(Text5);
            // ﾒｯｾｰｼﾞ
            string Msg = "";
            for (int i = 0; i < txts.Count; i++)
            {
                try
                {
                    TextBox txt = txts[i];
                    // Size boxes must hold integers of at least 1, and the spacing a positive
                    // number. The origin only has to parse.
                    if (txt.Name == Text1.Name || txt.Name == Text2.Name)
                    {
                        if (int.Parse(txt.Text) <= 0)
                        {
                            Msg = "正の整数を入力してください。";
                            MessageBox.Show(Msg, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            txt.Focus();
                            return false;
                        }
                    }
                    else if (txt.Name == Text3.Name || txt.Name == Text4.Name || txt.Name == Text5.Name)
                    {
                        float tmp = float.Parse(txt.Text);
                        // Text3 is the spacing, so 0 or a negative value is rejected. Text4 and
                        // Text5 are origins and may be any number, including negative ones.
                        if (txt.Name == Text3.Name && tmp <= 0)
                        {
                            Msg = "正の数を入力してください。";
                            MessageBox.Show(Msg, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            txt.Focus();
                            return false;
                        }
                    }
                }
                catch
                {
                    TextBox txt = txts[i];
                    if (txt.Name == Text1.Name || txt.Name == Text2.Name)
                    {
                        Msg = "整数を入力してください。";
                    }
                    else if (txt.Name == Text3.Name || txt.Name == Text4.Name || txt.Name == Text5.Name)
                    {
                        Msg = "実数を入力してください。";
                    }
                    MessageBox.Show(Msg, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txt.Focus();
                    return false;
                }
            }
            if(aContTextBox.Text == "")
            {
                Msg = "コンターファイル名を入力してください。";
                MessageBox.Show(Msg, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                aContTextBox.Focus();
                return false;
            }
            if (!File.Exists(aContTextBox.Text))
            {
                Msg = "コンターファイルが見つかりません。";
                MessageBox.Show(Msg, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                aContTextBox.Focus();
                return false;
            }
            if (!MyFiler.LoadCheckCont(aContTextBox.Text))
            {
                Msg = "コンターファイルを読み込めません。";
                MessageBox.Show(Msg, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                aContTextBox.Focus();
                return false;
            }
            return true;
        }

        // OK ボタンクリック
        private void aOKButton_Click(object sender, EventArgs e)
        {
            #region チェック
            // The order is full validation, then the size probe, then writing the file, then
            // storing the contour name and origin. A failure at any step returns with the dialog
            // still open.
            if (!IsValid()) return;
            int nx, ny;
            try
            {
                nx = int.Parse(Text1.Text);
                ny = int.Parse(Text2.Text);
                // Allocates an array of the requested size only to probe memory. If nx times ny is
                // too large to allocate, the exception is caught and the user is told the mesh is
                // too big before any file is written.
                int[,] aGrids = new int[nx, ny];
            }
            catch
            {
                string Msg = "メッシュサイズが大きすぎて、作成できません。";
                MessageBox.Show(Msg, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            #endregion
            #region 格子作成
            if (!MakeFile()) return;
            #endregion
            #region 自動作成ファイル
            // 格子データ作成に用いたコンターﾌｧｲﾙ
            sContName = aContTextBox.Text;
            #endregion
            #region 原点の保存
            // Sets the persistent origin, the working origin and the grid origin to the same
            // entered values. MdtXorg and MdtYorg were already set to these values by MakeFile.
            fContOrgX = float.Parse(Text4.Text);
            fContOrgY = float.Parse(Text5.Text);
            MdtXorg = fContOrgX;
            MdtYorg = fContOrgY;
            sContOrgX = fContOrgX;
            sContOrgY = fContOrgY;
            #endregion

            // 親ﾌｫｰﾑにﾒｽｼﾞを送ります。
            DialogResult = DialogResult.None;       // okだと、メインフォームを再開（Form1.cs）（何もしない）
            Close();
        }

        // テキストボックスの入力 enter 時
        private void aTextBox_Enter(object sender, EventArgs e)
        {
        }

        // テキストボックスの入力チェック
        private bool IsValid(TextBox txt)
        {
            // ﾒｯｾｰｼﾞ
            string msg = "";
            try
            {
                // Selecting the text first means that when focus is sent back after a bad entry,
                // the wrong value is highlighted and ready to be retyped.
                txt.SelectAll();
                if (txt.Name == Text1.Name || txt.Name == Text2.Name)
                {
                    if (int.Parse(txt.Text) <= 0)
                    {
                        msg = "正の整数を入力してください。";
                        txt.Focus();
                    }
                }
                else if (txt.Name == Text3.Name || txt.Name == Text4.Name || txt.Name == Text5.Name)
                {
                    float.Parse(txt.Text);
                }
                SelectedTextBoxID = "";
            }
            catch
            {
                if (txt.Name == Text1.Name || txt.Name == Text2.Name)
                {
                    msg = "整数を入力してください。";
                }
                else if (txt.Name == Text3.Name || txt.Name == Text4.Name || txt.Name == Text5.Name)
                {
                    msg = "実数を入力してください。";
                }
                txt.Focus();
            }
            if (msg != "") MessageBox.Show(msg, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return true;     // 問題なし
        }

        // テキストボックスの入力 leave 時
        private void aTextBox_Leave(object sender, EventArgs e)
        {
            TextBox txt = (TextBox)sender;
            // An empty box is skipped here so that tabbing through blank fields gives no warnings;
            // the whole-form check still catches empty boxes when OK is pressed.
            if (txt.Text != "")
            {
                IsValid(txt);   // 入力数値チェック
            }
        }

        private void aTextBox_MouseClick(object sender, MouseEventArgs e)
        {
            TextBox txt = (TextBox)sender;
            if (SelectedTextBoxID != txt.Name)
            {
                // The contour path box is left out so that clicking places the caret inside a long
                // path instead of selecting all of it.
                if(txt.Name != aContTextBox.Name) txt.SelectAll();
                SelectedTextBoxID = txt.Name;
            }
        }

        // enter 押下時 にﾌｫｰｶｽを移動する
        private void Form_KeyDown(object sender, KeyEventArgs e)
        {
            // Receives keys before the focused control because InitializeComponent sets
            // KeyPreview. Enter moves focus forward in tab order, including nested controls and
            // wrapping at the end.
            if (e.KeyValue == (int)Keys.Return)     // enter
            {
                this.SelectNextControl(this.ActiveControl, true, true, true, true);
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Connects the five numeric boxes and the contour box to the same MouseClick, Enter and
        /// Leave handlers. It gives the cancel button DialogResult.Cancel, so that button closes
        /// the dialog without running any handler here.
        /// </summary>
        private void InitializeComponent()
        {
            this.Text5 = new System.Windows.Forms.TextBox();
            this.Text4 = new System.Windows.Forms.TextBox();
            this.aContTextBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.Text1 = new System.Windows.Forms.TextBox();
            this.Text2 = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.Text3 = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.aExitButton = new System.Windows.Forms.Button();
            this.aOKButton = new System.Windows.Forms.Button();
            this.aRefButton = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // Text5
            // 
            this.Text5.Location = new System.Drawing.Point(131, 185);
            this.Text5.Name = "Text5";
            this.Text5.Size = new System.Drawing.Size(70, 20);
            this.Text5.TabIndex = 14;
            this.Text5.MouseClick += new System.Windows.Forms.MouseEventHandler(this.aTextBox_MouseClick);
            this.Text5.Enter += new System.EventHandler(this.aTextBox_Enter);
            this.Text5.Leave += new System.EventHandler(this.aTextBox_Leave);
            // 
            // Text4
            // 
            this.Text4.Location = new System.Drawing.Point(131, 159);
            this.Text4.Name = "Text4";
            this.Text4.Size = new System.Drawing.Size(70, 20);
            this.Text4.TabIndex = 12;
            this.Text4.MouseClick += new System.Windows.Forms.MouseEventHandler(this.aTextBox_MouseClick);
            this.Text4.Enter += new System.EventHandler(this.aTextBox_Enter);
            this.Text4.Leave += new System.EventHandler(this.aTextBox_Leave);
            // 
            // aContTextBox
            // 
            this.aContTextBox.Location = new System.Drawing.Point(131, 133);
            this.aContTextBox.Name = "aContTextBox";
            this.aContTextBox.Size = new System.Drawing.Size(425, 20);
            this.aContTextBox.TabIndex = 9;
            this.aContTextBox.MouseClick += new System.Windows.Forms.MouseEventHandler(this.aTextBox_MouseClick);
            this.aContTextBox.Enter += new System.EventHandler(this.aTextBox_Enter);
            this.aContTextBox.Leave += new System.EventHandler(this.aTextBox_Leave);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label4.Location = new System.Drawing.Point(7, 9);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(82, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "メッシュサイズ：";
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label5.Location = new System.Drawing.Point(32, 27);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(92, 13);
            this.label5.TabIndex = 1;
            this.label5.Text = "X方向：";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label6.Location = new System.Drawing.Point(32, 53);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(92, 13);
            this.label6.TabIndex = 3;
            this.label6.Text = "Y方向：";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Text1
            // 
            this.Text1.Location = new System.Drawing.Point(132, 24);
            this.Text1.Name = "Text1";
            this.Text1.Size = new System.Drawing.Size(70, 20);
            this.Text1.TabIndex = 2;
            this.Text1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.aTextBox_MouseClick);
            this.Text1.Enter += new System.EventHandler(this.aTextBox_Enter);
            this.Text1.Leave += new System.EventHandler(this.aTextBox_Leave);
            // 
            // Text2
            // 
            this.Text2.Location = new System.Drawing.Point(132, 50);
            this.Text2.Name = "Text2";
            this.Text2.Size = new System.Drawing.Size(70, 20);
            this.Text2.TabIndex = 4;
            this.Text2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.aTextBox_MouseClick);
            this.Text2.Enter += new System.EventHandler(this.aTextBox_Enter);
            this.Text2.Leave += new System.EventHandler(this.aTextBox_Leave);
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label7.Location = new System.Drawing.Point(32, 79);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(92, 13);
            this.label7.TabIndex = 5;
            this.label7.Text = "メッシュ間隔：";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Text3
            // 
            this.Text3.Location = new System.Drawing.Point(132, 76);
            this.Text3.Name = "Text3";
            this.Text3.Size = new System.Drawing.Size(70, 20);
            this.Text3.TabIndex = 6;
            this.Text3.MouseClick += new System.Windows.Forms.MouseEventHandler(this.aTextBox_MouseClick);
            this.Text3.Enter += new System.EventHandler(this.aTextBox_Enter);
            this.Text3.Leave += new System.EventHandler(this.aTextBox_Leave);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label8.Location = new System.Drawing.Point(7, 110);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(90, 13);
            this.label8.TabIndex = 7;
            this.label8.Text = "コンターファイル：";
            // 
            // aExitButton
            // 
            this.aExitButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.aExitButton.Location = new System.Drawing.Point(505, 211);
            this.aExitButton.Name = "aExitButton";
            this.aExitButton.Size = new System.Drawing.Size(93, 27);
            this.aExitButton.TabIndex = 16;
            this.aExitButton.Text = "ｷｬﾝｾﾙ(&C)";
            this.aExitButton.UseVisualStyleBackColor = true;
            // 
            // aOKButton
            // 
            this.aOKButton.Location = new System.Drawing.Point(385, 211);
            this.aOKButton.Name = "aOKButton";
            this.aOKButton.Size = new System.Drawing.Size(93, 27);
            this.aOKButton.TabIndex = 15;
            this.aOKButton.Text = "OK(&O)";
            this.aOKButton.UseVisualStyleBackColor = true;
            this.aOKButton.Click += new System.EventHandler(this.aOKButton_Click);
            // 
            // aRefButton
            // 
            this.aRefButton.Location = new System.Drawing.Point(563, 127);
            this.aRefButton.Name = "aRefButton";
            this.aRefButton.Size = new System.Drawing.Size(36, 27);
            this.aRefButton.TabIndex = 10;
            this.aRefButton.Text = "...";
            this.aRefButton.UseVisualStyleBackColor = true;
            this.aRefButton.Click += new System.EventHandler(this.aRefButton_Click);
            // 
            // label9
            // 
            this.label9.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label9.Location = new System.Drawing.Point(32, 162);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(92, 13);
            this.label9.TabIndex = 11;
            this.label9.Text = "左下座標 (X)：";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label10
            // 
            this.label10.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label10.Location = new System.Drawing.Point(32, 188);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(92, 13);
            this.label10.TabIndex = 13;
            this.label10.Text = "左下座標 (Y)：";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label2.Location = new System.Drawing.Point(32, 136);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(92, 13);
            this.label2.TabIndex = 11;
            this.label2.Text = "ファイル名：";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // NewMesh
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(612, 249);
            this.ControlBox = false;
            this.Controls.Add(this.aExitButton);
            this.Controls.Add(this.aOKButton);
            this.Controls.Add(this.aRefButton);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.Text3);
            this.Controls.Add(this.Text2);
            this.Controls.Add(this.Text5);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.Text1);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.Text4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.aContTextBox);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.Name = "NewMesh";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "新規格子データ作成";
            this.Load += new System.EventHandler(this.NewMesh_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
