/*
 * Rotates, moves and scales a contour file through a dialog, writing the result first into a work
 * file in the startup folder. On Load, field values are read from a preset ini file and then from
 * a folder-specific ini file. Those values fill nine text boxes in a fixed order plus a zoom flag.
 * The rotate and view buttons both validate input and then call
 * ContWinTool.ContourTool.RotateContours into that work file. Rotate saves the inputs and moves
 * the work file onto the output or source path, while view opens it in an external viewer.
 * WorkFolderPath and IniFolderPath must be set before the form loads, because Load and the browse
 * dialogs read them.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace ContWin_NS {
    public class RotateContour : Form {

        // ---------------------------------------------------------------------
        // このフォームがロードしているリソースへのアクセスを提供
        // ---------------------------------------------------------------------
        private System.Resources.ResourceManager Resource
        {
            get
            {
                // Every localized message, label and filter text in this form is looked up through
                // this shared resource manager.
                return ContWin.Resource;
            }
        }

        // ---------------------------------------------
        // 現在のカルチャを取得
        // ---------------------------------------------
        private string myLanguage
        {
            get
            {
                // The full culture name, e.g. "ja-JP", goes to the viewer unchanged, while
                // RotateContours receives only its first two letters, e.g. "ja".
                return Application.CurrentCulture.Name;
            }
        }

        // ---------------------------------------------------------------------
        // 載せ替え・回転ダイアログの初期パス設定(Load以前に設定される)
        // ---------------------------------------------------------------------

        // ---------------------------------------------
        // ファイルパス情報
        // ---------------------------------------------

        // アプリケーション内の作業用ファイル
        private const string startString = "/clib20080904";
        /// <summary>
        /// RotateContours always writes its output here. Rotate then moves this file to the final
        /// path and view opens it directly, which is why IsValid refuses it as a source file.
        /// </summary>
        private string myTempContourFilePath = string.Format("{0}\\@@@~conblk.con", ComTool.MyApplication.StartupPath);

        // ユーザが指定する作業用フォルダ
        public string myWorkFolderPath = "";
        // 初期ファイルパス情報のフォルダ
        public string myIniFolderPath = "";
        // プリセット初期ファイルのパス
        public string myPreSetIniFilePath = string.Format("{0}\\RotateContour.ini", ComTool.MyApplication.StartupPath);
        // 必要な外部アプリのパス
        private string myViewContourExePath = string.Format("{0}\\EditContour.exe", ComTool.MyApplication.StartupPath);

        // 入力値保存用
        public StringCollection myRotateContourValues = new StringCollection();

        /// <summary>
        /// The order of this list is the order of lines in the ini file: source, destination,
        /// centre X/Y, angle, new centre X/Y, scale X/Y. A tenth line holds the zoom flag. It is
        /// filled in Load, so both buttons rely on Load having run.
        /// </summary>
        private List<TextBox> myTextBoxList = new List<TextBox>();
        /// <summary>
        /// Rebuilt from scratch by BuildControlInfos on every validation.
        /// </summary>
        private List<ComTool.ControlInfo> myControlInfos = new List<ComTool.ControlInfo>();
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox aSourceTextBox;
        private System.Windows.Forms.OpenFileDialog aOpenFileDialog;
        private System.Windows.Forms.Button aViewButton;
        private System.Windows.Forms.Button aCancelButton;
        private System.Windows.Forms.Button aBrowseButton1;
        private System.Windows.Forms.Button aNewButton;
        private System.Windows.Forms.Button aBrowseButton2;
        private System.Windows.Forms.TextBox aDestinationTextBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox aCenterXTextBox;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox aCenterYTextBox;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox aAngleTextBox;
        private System.Windows.Forms.TextBox aCenterNewYTextBox;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox aCenterNewXTextBox;

        /// <summary>
        /// Reading and writing the ini file use this same encoding, so saved non-ASCII paths come
        /// back unchanged.
        /// </summary>
        private readonly Encoding Encoding = Encoding.GetEncoding("Shift_JIS");
        private System.Windows.Forms.TextBox aScaleYTextBox;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Button aHelpButton;
        private System.Windows.Forms.TextBox aScaleXTextBox;
        private System.Windows.Forms.HelpProvider aHelpProvider1;
        private System.Windows.Forms.CheckBox aZoomCheckBox;

        /// <summary>
        /// Stays null unless the designer adds components, so Dispose checks it before use.
        /// </summary>
        private System.ComponentModel.Container components = null;


        public RotateContour() {
            // ---------------------------------------------
            // Windows フォーム デザイナ サポートに必要です。
            // ---------------------------------------------
            InitializeComponent();

            // ------------------------------------------------------
            // ヘルプファイル、キーワードを設定
            // ------------------------------------------------------
            string helpFilePath = Resource.GetString("contwin.chm");
            // The help file name comes from resources and is joined to the startup folder. Setting
            // the keyword and Topic navigator on the form makes F1 open that page.
            aHelpProvider1.HelpNamespace = Path.Combine(ComTool.MyApplication.StartupPath, helpFilePath);
            string helpKeyWord = "contwin_htm\\dprotate.htm";
            aHelpProvider1.SetHelpKeyword(this, helpKeyWord);
            aHelpProvider1.SetHelpNavigator(this, HelpNavigator.Topic);
        }

        // ---------------------------------------------
        // 使用されているリソースに後処理を実行
        // ---------------------------------------------
        protected override void Dispose(bool disposing) {
            // Managed components are released only on an explicit Dispose, not from a finalizer.
            if (disposing) {
                if(components != null) {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        // ----------------------------------------------------------------------------
        // デザイナ サポートに必要なメソッドです。コード エディタで変更しないで下さい。
        // ----------------------------------------------------------------------------

        /// <summary>
        /// Windows フォーム デザイナのサポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(
                typeof(RotateContour));
            this.label1 = new System.Windows.Forms.Label();
            this.aSourceTextBox = new System.Windows.Forms.TextBox();
            this.aOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.aViewButton = new System.Windows.Forms.Button();
            this.aCancelButton = new System.Windows.Forms.Button();
            this.aBrowseButton1 = new System.Windows.Forms.Button();
            this.aNewButton = new System.Windows.Forms.Button();
            this.aBrowseButton2 = new System.Windows.Forms.Button();
            this.aDestinationTextBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.aCenterXTextBox = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.aCenterYTextBox = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.aAngleTextBox = new System.Windows.Forms.TextBox();
            this.aCenterNewYTextBox = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.aCenterNewXTextBox = new System.Windows.Forms.TextBox();
            this.aScaleYTextBox = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.aScaleXTextBox = new System.Windows.Forms.TextBox();
            this.aHelpButton = new System.Windows.Forms.Button();
            this.aHelpProvider1 = new System.Windows.Forms.HelpProvider();
            this.aZoomCheckBox = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.aHelpProvider1.SetShowHelp(this.label1, ((bool)(resources.GetObject("label1.ShowHelp"))));
            // 
            // aSourceTextBox
            // 
            resources.ApplyResources(this.aSourceTextBox, "aSourceTextBox");
            this.aSourceTextBox.Name = "aSourceTextBox";
            this.aHelpProvider1.SetShowHelp(this.aSourceTextBox, ((bool)(resources.GetObject("aSourceTextBox.ShowHelp"))));
            this.aSourceTextBox.Enter += new System.EventHandler(this.aTextBox_Enter);
            // 
            // aViewButton
            // 
            resources.ApplyResources(this.aViewButton, "aViewButton");
            this.aViewButton.Name = "aViewButton";
            this.aHelpProvider1.SetShowHelp(this.aViewButton, ((bool)(resources.GetObject("aViewButton.ShowHelp"))));
            this.aViewButton.Click += new System.EventHandler(this.aViewButton_Click);
            // 
            // aCancelButton
            // 
            this.aCancelButton.DialogResult = System.Windows.Forms.DialogResult.Abort;
            resources.ApplyResources(this.aCancelButton, "aCancelButton");
            this.aCancelButton.Name = "aCancelButton";
            this.aHelpProvider1.SetShowHelp(this.aCancelButton, ((bool)(resources.GetObject("aCancelButton.ShowHelp"))));
            // 
            // aBrowseButton1
            // 
            resources.ApplyResources(this.aBrowseButton1, "aBrowseButton1");
            this.aBrowseButton1.Name = "aBrowseButton1";
            this.aHelpProvider1.SetShowHelp(this.aBrowseButton1, ((bool)(resources.GetObject("aBrowseButton1.ShowHelp"))));
            this.aBrowseButton1.Click += new System.EventHandler(this.aBrowseButton1_Click);
            // 
            // aNewButton
            // 
            resources.ApplyResources(this.aNewButton, "aNewButton");
            this.aNewButton.Name = "aNewButton";
            this.aHelpProvider1.SetShowHelp(this.aNewButton, ((bool)(resources.GetObject("aNewButton.ShowHelp"))));
            this.aNewButton.Click += new System.EventHandler(this.aRotateButton_Click);
            // 
            // aBrowseButton2
            // 
            resources.ApplyResources(this.aBrowseButton2, "aBrowseButton2");
            this.aBrowseButton2.Name = "aBrowseButton2";
            this.aHelpProvider1.SetShowHelp(this.aBrowseButton2, ((bool)(resources.GetObject("aBrowseButton2.ShowHelp"))));
            this.aBrowseButton2.Click += new System.EventHandler(this.aBrowseButton2_Click);
            // 
            // aDestinationTextBox
            // 
            resources.ApplyResources(this.aDestinationTextBox, "aDestinationTextBox");
            this.aDestinationTextBox.Name = "aDestinationTextBox";
            this.aHelpProvider1.SetShowHelp(this.aDestinationTextBox, ((bool)(resources.GetObject("aDestinationTextBox.ShowHelp"))));
            this.aDestinationTextBox.Enter += new System.EventHandler(this.aTextBox_Enter);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.aHelpProvider1.SetShowHelp(this.label2, ((bool)(resources.GetObject("label2.ShowHelp"))));
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            this.aHelpProvider1.SetShowHelp(this.label3, ((bool)(resources.GetObject("label3.ShowHelp"))));
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            this.aHelpProvider1.SetShowHelp(this.label4, ((bool)(resources.GetObject("label4.ShowHelp"))));
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            this.aHelpProvider1.SetShowHelp(this.label5, ((bool)(resources.GetObject("label5.ShowHelp"))));
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            this.aHelpProvider1.SetShowHelp(this.label6, ((bool)(resources.GetObject("label6.ShowHelp"))));
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            this.aHelpProvider1.SetShowHelp(this.label7, ((bool)(resources.GetObject("label7.ShowHelp"))));
            // 
            // aCenterXTextBox
            // 
            resources.ApplyResources(this.aCenterXTextBox, "aCenterXTextBox");
            this.aCenterXTextBox.Name = "aCenterXTextBox";
            this.aHelpProvider1.SetShowHelp(this.aCenterXTextBox, ((bool)(resources.GetObject("aCenterXTextBox.ShowHelp"))));
            this.aCenterXTextBox.Enter += new System.EventHandler(this.aTextBox_Enter);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            this.aHelpProvider1.SetShowHelp(this.label8, ((bool)(resources.GetObject("label8.ShowHelp"))));
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            this.aHelpProvider1.SetShowHelp(this.label9, ((bool)(resources.GetObject("label9.ShowHelp"))));
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            this.aHelpProvider1.SetShowHelp(this.label10, ((bool)(resources.GetObject("label10.ShowHelp"))));
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            this.aHelpProvider1.SetShowHelp(this.label11, ((bool)(resources.GetObject("label11.ShowHelp"))));
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            this.aHelpProvider1.SetShowHelp(this.label12, ((bool)(resources.GetObject("label12.ShowHelp"))));
            // 
            // aCenterYTextBox
            // 
            resources.ApplyResources(this.aCenterYTextBox, "aCenterYTextBox");
            this.aCenterYTextBox.Name = "aCenterYTextBox";
            this.aHelpProvider1.SetShowHelp(this.aCenterYTextBox, ((bool)(resources.GetObject("aCenterYTextBox.ShowHelp"))));
            this.aCenterYTextBox.Enter += new System.EventHandler(this.aTextBox_Enter);
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            this.aHelpProvider1.SetShowHelp(this.label13, ((bool)(resources.GetObject("label13.ShowHelp"))));
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            this.aHelpProvider1.SetShowHelp(this.label14, ((bool)(resources.GetObject("label14.ShowHelp"))));
            // 
            // aAngleTextBox
            // 
            resources.ApplyResources(this.aAngleTextBox, "aAngleTextBox");
            this.aAngleTextBox.Name = "aAngleTextBox";
            this.aHelpProvider1.SetShowHelp(this.aAngleTextBox, ((bool)(resources.GetObject("aAngleTextBox.ShowHelp"))));
            this.aAngleTextBox.Enter += new System.EventHandler(this.aTextBox_Enter);
            // 
            // aCenterNewYTextBox
            // 
            resources.ApplyResources(this.aCenterNewYTextBox, "aCenterNewYTextBox");
            this.aCenterNewYTextBox.Name = "aCenterNewYTextBox";
            this.aHelpProvider1.SetShowHelp(this.aCenterNewYTextBox, ((bool)(resources.GetObject("aCenterNewYTextBox.ShowHelp"))));
            this.aCenterNewYTextBox.Enter += new System.EventHandler(this.aTextBox_Enter);
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            this.aHelpProvider1.SetShowHelp(this.label15, ((bool)(resources.GetObject("label15.ShowHelp"))));
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            this.aHelpProvider1.SetShowHelp(this.label16, ((bool)(resources.GetObject("label16.ShowHelp"))));
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            this.aHelpProvider1.SetShowHelp(this.label17, ((bool)(resources.GetObject("label17.ShowHelp"))));
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            this.aHelpProvider1.SetShowHelp(this.label18, ((bool)(resources.GetObject("label18.ShowHelp"))));
            // 
            // aCenterNewXTextBox
            // 
            resources.ApplyResources(this.aCenterNewXTextBox, "aCenterNewXTextBox");
            this.aCenterNewXTextBox.Name = "aCenterNewXTextBox";
            this.aHelpProvider1.SetShowHelp(this.aCenterNewXTextBox, ((bool)(resources.GetObject("aCenterNewXTextBox.ShowHelp"))));
            this.aCenterNewXTextBox.Enter += new System.EventHandler(this.aTextBox_Enter);
            // 
            // aScaleYTextBox
            // 
            resources.ApplyResources(this.aScaleYTextBox, "aScaleYTextBox");
            this.aScaleYTextBox.Name = "aScaleYTextBox";
            this.aHelpProvider1.SetShowHelp(this.aScaleYTextBox, ((bool)(resources.GetObject("aScaleYTextBox.ShowHelp"))));
            this.aScaleYTextBox.Enter += new System.EventHandler(this.aTextBox_Enter);
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            this.aHelpProvider1.SetShowHelp(this.label19, ((bool)(resources.GetObject("label19.ShowHelp"))));
            // 
            // label21
            // 
            resources.ApplyResources(this.label21, "label21");
            this.label21.Name = "label21";
            this.aHelpProvider1.SetShowHelp(this.label21, ((bool)(resources.GetObject("label21.ShowHelp"))));
            // 
            // aScaleXTextBox
            // 
            resources.ApplyResources(this.aScaleXTextBox, "aScaleXTextBox");
            this.aScaleXTextBox.Name = "aScaleXTextBox";
            this.aHelpProvider1.SetShowHelp(this.aScaleXTextBox, ((bool)(resources.GetObject("aScaleXTextBox.ShowHelp"))));
            this.aScaleXTextBox.TextChanged += new System.EventHandler(this.aScaleXTextBox_TextChanged);
            this.aScaleXTextBox.Enter += new System.EventHandler(this.aTextBox_Enter);
            // 
            // aHelpButton
            // 
            resources.ApplyResources(this.aHelpButton, "aHelpButton");
            this.aHelpButton.Name = "aHelpButton";
            this.aHelpProvider1.SetShowHelp(this.aHelpButton, ((bool)(resources.GetObject("aHelpButton.ShowHelp"))));
            this.aHelpButton.Click += new System.EventHandler(this.aHelpButton_Click);
            // 
            // aZoomCheckBox
            // 
            resources.ApplyResources(this.aZoomCheckBox, "aZoomCheckBox");
            this.aZoomCheckBox.Name = "aZoomCheckBox";
            this.aHelpProvider1.SetShowHelp(this.aZoomCheckBox, ((bool)(resources.GetObject("aZoomCheckBox.ShowHelp"))));
            this.aZoomCheckBox.CheckedChanged += new System.EventHandler(this.aZoomCheckBox_CheckedChanged);
            // 
            // RotateContour
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.aZoomCheckBox);
            this.Controls.Add(this.aHelpButton);
            this.Controls.Add(this.aBrowseButton1);
            this.Controls.Add(this.aViewButton);
            this.Controls.Add(this.aCancelButton);
            this.Controls.Add(this.aSourceTextBox);
            this.Controls.Add(this.aDestinationTextBox);
            this.Controls.Add(this.aCenterXTextBox);
            this.Controls.Add(this.aCenterYTextBox);
            this.Controls.Add(this.aAngleTextBox);
            this.Controls.Add(this.aCenterNewYTextBox);
            this.Controls.Add(this.aCenterNewXTextBox);
            this.Controls.Add(this.aScaleYTextBox);
            this.Controls.Add(this.aScaleXTextBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.aNewButton);
            this.Controls.Add(this.aBrowseButton2);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.label19);
            this.Controls.Add(this.label21);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RotateContour";
            this.aHelpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.RotateContour_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        // ---------------------------------------------------------------------
        // Load以前に初期情報パスを設定
        // ---------------------------------------------------------------------
        public string WorkFolderPath {
            set {
                // Used as the initial folder of both browse dialogs when the matching text box
                // holds no valid path.
                myWorkFolderPath = value;
            }
        }
        // ---------------------------------------------------------------------
        // Load以前に初期情報パスを設定
        // ---------------------------------------------------------------------
        public string IniFolderPath {
            set {
                // Decides where the user ini file is read in Load and written by SaveIniFile, so
                // it must be set before the form loads.
                myIniFolderPath = value;
            }
        }
        // ---------------------------------------------------------------------
        // 利用しているiniファイルパスを取得
        // ---------------------------------------------------------------------
        public string myIniFilePath {
            get {
                // For example, "C:\work" gives "C:\work\RotateContour.ini". With an empty folder
                // the result is "\RotateContour.ini", which is the root of the current drive.
                return string.Format("{0}\\RotateContour.ini", myIniFolderPath);
            }
        }
        // ---------------------------------------------------------------------
        // 指定されたiniファイルの読み込み
        // ---------------------------------------------------------------------
        public void LoadIniFile(string aIniFilePath) {
            // Any failure, such as a missing file or denied access, is swallowed and leaves the
            // collection exactly as it was.
            try
            {
                using (FileStream sr = new FileStream(aIniFilePath,
                               FileMode.Open, FileAccess.Read))
                {
                    using (StreamReader reader = new StreamReader(sr, Encoding)) {
                        string buffer = "";

                        int i = 0;
                        // Line i overwrites slot i or appends, so a second call overlays the
                        // first. If the preset has 10 lines and the user file 3, the first 3 come
                        // from the user file and the other 7 from the preset.
                        while ((buffer = reader.ReadLine()) != null) {
                            if (myRotateContourValues.Count > i) {
                                myRotateContourValues[i] = buffer;
                            } else {
                                myRotateContourValues.Add(buffer);
                            }
                            i++;
                        }
                    }
                }
            } catch {
            }
        }

        // ---------------------------------------------------------------------
        // iniファイル出力
        // ---------------------------------------------------------------------
        public void SaveIniFile() {
            // Overwrites the whole file (append is false), and exceptions are not caught here, so
            // they reach aRotateButton_Click.
            using (StreamWriter sw =
                            new StreamWriter(myIniFilePath, false, Encoding)) {
                for (int i = 0; i < myRotateContourValues.Count; i++) {
                    sw.WriteLine(myRotateContourValues[i]);
                }
            }
        }

        // ---------------------------------------------------------------------
        // フォームロード時
        // ---------------------------------------------------------------------
        private void RotateContour_Load(object sender, System.EventArgs e) {
            // Set before the values are restored, which fires CheckedChanged and makes scale Y
            // read-only and mirrored from X. The tenth ini line can then turn it off again.
            aZoomCheckBox.Checked = true;

            // 設定されたものを取得
            LoadIniFile(myPreSetIniFilePath);
            // Values from the folder ini file override the preset ones slot by slot.
            LoadIniFile(myIniFilePath);

            // Must stay in the same order as the values written in aRotateButton_Click, or saved
            // values would land in the wrong boxes.
            myTextBoxList.Add(aSourceTextBox);
            myTextBoxList.Add(aDestinationTextBox);
            myTextBoxList.Add(aCenterXTextBox);
            myTextBoxList.Add(aCenterYTextBox);
            myTextBoxList.Add(aAngleTextBox);
            myTextBoxList.Add(aCenterNewXTextBox);
            myTextBoxList.Add(aCenterNewYTextBox);
            myTextBoxList.Add(aScaleXTextBox);
            myTextBoxList.Add(aScaleYTextBox);

            // ディスプレイに反映
            for (int i = 0; i < myRotateContourValues.Count; i++) {
                // Scale X (index 7) is restored before scale Y (index 8). While zoom is checked,
                // X's TextChanged copies into Y first, and then Y gets its own saved value.
                if (i < myTextBoxList.Count) {
                    myTextBoxList[i].Text = myRotateContourValues[i];
                } else{
                    // Every index from 9 on sets the flag, so with more than ten lines the last
                    // one wins. Only "1" means checked; anything else, including an empty line,
                    // unchecks it.
                    aZoomCheckBox.Checked = myRotateContourValues[i] == "1";
                }
            }
        }

        // ---------------------------------------------------------------------
        // 参照ボタン1
        // ---------------------------------------------------------------------
        private void aBrowseButton1_Click(object sender,  System.EventArgs e) {
            // すべてのファイル
            string allFiles = Resource.GetString("すべてのファイル");
            // A valid existing path preselects that file and opens in its folder. Otherwise the
            // dialog starts in the work folder with the "*.con" pattern.
            string preSetPath = aSourceTextBox.Text.Trim();

            aOpenFileDialog.Filter = "contour files (*.con)|*.con|"
                                            + allFiles + " (*.*)|*.*";
            aOpenFileDialog.FilterIndex = 1;
            aOpenFileDialog.FileName = ComTool.FileTool.IsValidFilePath(preSetPath)
                                            ? preSetPath
                                            : "*.con";
            aOpenFileDialog.InitialDirectory = ComTool.FileTool.IsValidFilePath(preSetPath)
                                            ? Path.GetDirectoryName(preSetPath)
                                            : myWorkFolderPath;
            aOpenFileDialog.RestoreDirectory = true;

            // The source must already exist, so the dialog rejects names of missing files.
            aOpenFileDialog.CheckFileExists = true;

            aOpenFileDialog.Multiselect = false;

            if (aOpenFileDialog.ShowDialog() == DialogResult.OK) {
                aSourceTextBox.Text = aOpenFileDialog.FileName;
            }
        }

        // ---------------------------------------------------------------------
        // 参照ボタン2
        // ---------------------------------------------------------------------
        private void aBrowseButton2_Click(object sender,  System.EventArgs e) {
            // すべてのファイル
            string allFiles = Resource.GetString("すべてのファイル");
            // Same setup as the source browse, but for the output path.
            string preSetPath = aDestinationTextBox.Text.Trim();

            aOpenFileDialog.Filter = "contour files (*.con)|*.con|"
                                        + allFiles + " (*.*)|*.*";
            aOpenFileDialog.FilterIndex = 1;
            aOpenFileDialog.FileName = ComTool.FileTool.IsValidFilePath(preSetPath)
                                            ? preSetPath
                                            : "*.con";
            aOpenFileDialog.InitialDirectory = ComTool.FileTool.IsValidFilePath(preSetPath)
                                            ? Path.GetDirectoryName(preSetPath)
                                            : myWorkFolderPath;
            aOpenFileDialog.RestoreDirectory = true;

            // The output may be a new file, so nonexistent names are accepted. Confirming an
            // overwrite is left to aRotateButton_Click.
            aOpenFileDialog.CheckFileExists = false;

            aOpenFileDialog.Multiselect = false;

            if (aOpenFileDialog.ShowDialog() == DialogResult.OK) {
                aDestinationTextBox.Text = aOpenFileDialog.FileName;

            }
        }

        // ---------------------------------------------------------------------
        // パラメータのチェック用コントロール情報作成
        // ---------------------------------------------------------------------

        private void BuildControlInfos()
        {
            // Cleared first so repeated validations do not pile up duplicate entries.
            myControlInfos.Clear();

            // These localized names are used as field captions, with " X" or " Y" appended where a
            // field has two parts.
            string centerResStr = Resource.GetString("回転の中心");
            string angleResStr = Resource.GetString("回転の角度");
            string newCenterResStr = Resource.GetString("回転後中心の新座標");
            string magResStr = Resource.GetString("倍率");

            // 回転の中心
            myControlInfos.Add(
              new ComTool.ControlInfo(
                aCenterXTextBox, centerResStr + " X", 0M,
                ComTool.CheckMethods.IsFloat));
            // Every numeric field is checked with IsFloat. The two scale fields also add
            // IsRangeOver_IsStrictEqual against the 0M value given here.
            myControlInfos.Add(
              new ComTool.ControlInfo(
                aCenterYTextBox, centerResStr + " Y", 0M,
                ComTool.CheckMethods.IsFloat));

            // 回転の角度
            myControlInfos.Add(
              new ComTool.ControlInfo(
                aAngleTextBox, angleResStr, 0M, ComTool.CheckMethods.IsFloat));

            // 回転後中心の新座標
            myControlInfos.Add(
              new ComTool.ControlInfo(
                aCenterNewXTextBox, newCenterResStr + " X", 0M,
                ComTool.CheckMethods.IsFloat));
            myControlInfos.Add(
              new ComTool.ControlInfo(
                aCenterNewYTextBox, newCenterResStr + " Y", 0M,
                ComTool.CheckMethods.IsFloat));

            // 倍率
            myControlInfos.Add(
              new ComTool.ControlInfo(
                aScaleXTextBox, magResStr + " X", 0M,
                ComTool.CheckMethods.IsFloat | ComTool.CheckMethods.IsRangeOver_IsStrictEqual));
            myControlInfos.Add(
              new ComTool.ControlInfo(
                aScaleYTextBox, magResStr + " Y", 0M,
                ComTool.CheckMethods.IsFloat | ComTool.CheckMethods.IsRangeOver_IsStrictEqual));
        }

        // ---------------------------------------------------------------------
        // 入力チェック
        // ---------------------------------------------------------------------
        private bool IsValid() {
            // The file checks run in order: empty, not found, then equal to the work file. Each
            // one warns, puts focus back on the source box and returns before the numeric fields
            // are checked.
            string aContourFilePath = aSourceTextBox.Text.Trim();

            // ファイルがないとき
            if (aContourFilePath == "") {
                MessageBox.Show(
                    Resource.GetString("コンターファイルを指定してください。"),
                    this.Text,  MessageBoxButtons.OK,  MessageBoxIcon.Warning);
                aSourceTextBox.Focus();

                return false;
            }

            // ファイル名に間違いがあるとき
            if (!File.Exists(aContourFilePath)) {
                MessageBox.Show(
                    Resource.GetString("コンターファイル名が間違っています。"),
                    this.Text,  MessageBoxButtons.OK,  MessageBoxIcon.Warning);
                aSourceTextBox.Focus();

                return false;
            }

            // 作業用ファイルが指定された時
            if (Path.GetFullPath(aContourFilePath) ==
                Path.GetFullPath(myTempContourFilePath)) {
                MessageBox.Show(
                    Resource.GetString("このコンターファイルは指定できません。"),
                    this.Text,  MessageBoxButtons.OK,  MessageBoxIcon.Warning);
                aSourceTextBox.Focus();

                return false;
            }

            // Built here, right before use, so the captions match the current culture's resources.
            BuildControlInfos();

            // パラメータチェック
            if (!ComTool.ControlInfo.IsValidated(myControlInfos)) {
                // The text comes from the static ControlInfo.Message that IsValidated fills in.
                MessageBox.Show(ComTool.ControlInfo.Message, this.Text,
                    MessageBoxButtons.OK,  MessageBoxIcon.Warning);

                return false;
            }

            return true;
        }

        // ---------------------------------------------------------------------
        // 回転処理ボタン押下
        // ---------------------------------------------------------------------
        private void aRotateButton_Click(object sender,  System.EventArgs e) {
            // Flow: validate, confirm overwrite, save inputs, run the rotation into the work file,
            // then move the file into place.
            if (!IsValid()) {
                return;
            }

            string destinationPath = aDestinationTextBox.Text.Trim();

            // An empty output field gives File.Exists("") as false, so no prompt appears. The
            // source is then replaced without asking.
            if (File.Exists(destinationPath) &&
                MessageBox.Show(
                    Resource.GetString("出力ファイルが存在します。上書きしますか？"),
                    this.Text, MessageBoxButtons.YesNo,  MessageBoxIcon.Question)
                    == DialogResult.No) {
                // Declining the prompt also skips saving the inputs, so the ini file stays
                // unchanged.
                return;
            }

            // 入力値取得
            myRotateContourValues.Clear();
            // Rebuilds the values in text-box order so that Load can restore them by index next
            // time.
            for (int i = 0; i < myTextBoxList.Count; i++) {
                myRotateContourValues.Add(myTextBoxList[i].Text);
            }

            // The zoom flag is stored as the tenth line, "1" or "0", matching what Load checks.
            if (aZoomCheckBox.Checked) {
                myRotateContourValues.Add("1");
            } else {
                myRotateContourValues.Add("0");
            }

            // 入力値を保存
            SaveIniFile();

            // Filled through the out parameter by RotateContours and shown only when it reports a
            // failure.
            string message = "";

            int returnValue;
            // The source is only read here; the result goes to the work file. A return of 0 means
            // success, and any other value comes with an explanation in message.
            returnValue = ContWinTool.ContourTool.RotateContours(
                                            aSourceTextBox.Text,
                                            myTempContourFilePath,
                                            aCenterXTextBox.Text,
                                            aCenterYTextBox.Text,
                                            aAngleTextBox.Text,
                                            aCenterNewXTextBox.Text,
                                            aCenterNewYTextBox.Text,
                                            aScaleXTextBox.Text,
                                            aScaleYTextBox.Text,
                                            myLanguage.Substring(0, 2), out message);

            // 処理確認メッセージを表示
            if (returnValue == 0) {
                // 出力ファイルが指定されていないとき、
                // もとのファイルに上書き保存
                if (aDestinationTextBox.Text.Trim() == "") {
                    // The old file is deleted first because File.Move throws when the target
                    // already exists.
                    if (File.Exists(aSourceTextBox.Text)) {
                        File.Delete(aSourceTextBox.Text);
                    }

                    // Replaces the source with the rotated contour, so the move runs only after
                    // the rotation succeeded.
                    File.Move(myTempContourFilePath, aSourceTextBox.Text);
                } else {
                    // 出力ファイルが指定されているとき
                    // 出力ファイル名で保存
                    if (File.Exists(destinationPath)) {
                        // Overwriting was already confirmed above, so deleting the old file here
                        // is expected.
                        File.Delete(destinationPath);
                    }

                    // After a successful move the work file no longer exists until the next
                    // rotation creates it.
                    File.Move(myTempContourFilePath, destinationPath);
                }

                // コンターを回転しました。
                MessageBox.Show(
                    Resource.GetString("コンターを回転しました。"),
                    this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);

            } else{
                // On failure nothing is moved, so the source and output files stay unchanged.
                MessageBox.Show(
                    message,this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        // ---------------------------------------------------------------------
        // [表示] ボタン押下時
        // ---------------------------------------------------------------------
        private void aViewButton_Click(object sender,  System.EventArgs e) {
            // Same validation and rotation as the rotate button, but without saving inputs or
            // touching the output path, so only the work file changes.
            if (!IsValid()) {
                return;
            }

            string message = "";

            int returnValue;
            returnValue = ContWinTool.ContourTool.RotateContours(
                aSourceTextBox.Text,  myTempContourFilePath,
                aCenterXTextBox.Text,  aCenterYTextBox.Text,
                aAngleTextBox.Text,  aCenterNewXTextBox.Text, aCenterNewYTextBox.Text,
                aScaleXTextBox.Text, aScaleYTextBox.Text,
                myLanguage.Substring(0, 2), out message);

            if (returnValue == 0) {
                // コンター編集ウィンドウ起動
                string aArgument = string.Format("{0}{2}{0} {0}/BROWSE:{0} {0}{1}{0} {3}",
                    '"', myTempContourFilePath, myLanguage, startString);

                // The form is hidden while the viewer runs. WaitForExit blocks this thread, so the
                // dialog cannot be used until the viewer closes, after which it is shown and
                // brought to the front.
                this.Visible = false;
                using (var aProcess = System.Diagnostics.Process.Start(myViewContourExePath, aArgument)) {
                    aProcess.WaitForExit();
                }
                this.Visible = true;
                Activate();

            } else{
                MessageBox.Show(message, this.Text, 
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        // ---------------------------------------------------------------------
        // TextBoxのEnterイベントハンドラ(全選択)
        // ---------------------------------------------------------------------
        private void aTextBox_Enter(object sender,  System.EventArgs e) {
            ((TextBox)sender).SelectAll();
        }
        // ---------------------------------------------------------------------
        // [ヘルプ] ボタン押下時
        // ---------------------------------------------------------------------
        private void aHelpButton_Click(object sender,  System.EventArgs e) {
            // Opens the same topic that F1 shows, using the namespace and keyword set in the
            // constructor.
            Help.ShowHelp(this,  aHelpProvider1.HelpNamespace,
                aHelpProvider1.GetHelpKeyword(this));
        }
        // ---------------------------------------------------------------------
        // [ズーム] チェックボックス変更時
        // ---------------------------------------------------------------------
        private void aZoomCheckBox_CheckedChanged(object sender,  System.EventArgs e) {
            // With zoom on, scale Y cannot be edited or reached with Tab, since it only mirrors
            // scale X.
            aScaleYTextBox.ReadOnly = aZoomCheckBox.Checked;
            aScaleYTextBox.TabStop = !aZoomCheckBox.Checked;

            if (aZoomCheckBox.Checked) {
                // Copies immediately so Y matches X as soon as zoom is checked, without waiting
                // for X to change.
                aScaleYTextBox.Text = aScaleXTextBox.Text;
            }
        }

        // ---------------------------------------------
        // 倍率X  テキストボックスが変更されたとき
        // ---------------------------------------------
        private void aScaleXTextBox_TextChanged(object sender,  System.EventArgs e) {
            // Keeps Y equal to X on every edit while zoom is checked. With zoom off, Y keeps its
            // own value.
            if (aZoomCheckBox.Checked) {
                aScaleYTextBox.Text = aScaleXTextBox.Text;
            }
        }
    }
}
