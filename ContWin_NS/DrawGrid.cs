/*
 * Runs the grid drawing dialog, and the colour drawing dialog in Color mode: it collects plot
 * settings, remembers them in an ini file, writes plot.ctl, runs plot.exe and shows the resulting
 * plot.png in pview.exe. On Load the text boxes are filled from a preset ini and then from the
 * user's ini. Picking a grid file reads its GridInfo, which sets the allowed output range and
 * feeds the automatic scale. OK validates the fields, saves the ini, fills blank defaults, writes
 * the control file and starts the external programs in turn. The paper index myForm and myGridInfo
 * are shared by these steps.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;

using ComTool;
using ContWinTool;

namespace ContWin_NS
{
    /// <summary>
    /// ドローグリッド: 格子データファイル (.mdt) の値を図面に描く。DrawColor はこれに
    /// カラーファイル (EditGrid の段彩ランク) を加えて段彩図を描く。
    /// 作図の指示ファイルは DrawContour.SaveControlFile と同じ並びで、描画種別が 2 (グリッド) か
    /// 3 (カラー)、ファイルが格子データファイル、出力範囲が格子番号 (I, J とも 1 から)、コンター値の
    /// 個数が 0 で、カラーのときはその次の行にカラーファイルが続く。
    /// </summary>
    public class DrawGrid : Form
    {
        /// <summary>
        /// Used as the browse dialog's starting folder when the current path in the box is not a
        /// valid file path.
        /// </summary>
        public string WorkFolderPath { set { myWorkFolderPath = value; } }
        /// <summary>
        /// Folder that holds the user's ini file, which is read on Load and overwritten on OK.
        /// </summary>
        public string IniFolderPath { set { myIniFolderPath = value; } }

        private System.Resources.ResourceManager Resource { get { return ContWin.Resource; } }
        /// <summary>
        /// Shift_JIS is used for both the ini files and plot.ctl.
        /// </summary>
        private readonly Encoding Encoding = Encoding.GetEncoding("Shift_JIS");
        /// <summary>
        /// The first two letters go into plot.ctl, and the full culture name is passed to the
        /// viewer as /LANG.
        /// </summary>
        private string myLanguage { get { return Application.CurrentCulture.Name; } }
        /// <summary>
        /// Indexed by myForm in radio-button order: A4 landscape, A4 portrait, A3 landscape, A3
        /// portrait. It supplies the default title X as half the paper width, e.g. index 2 gives
        /// 420 / 2 = 210.
        /// </summary>
        private static readonly double[] PaperWidth = { 297, 210, 420, 297 };

        private readonly DrawTypeEnum myDrawType;
        private string myWorkFolderPath = "";
        private string myIniFolderPath = "";
        /// <summary>
        /// Grid and Color modes keep separate ini files, so their settings do not overwrite each
        /// other.
        /// </summary>
        private string myIniFileName { get { return myDrawType == DrawTypeEnum.Color ? "DrawColor.ini" : "DrawGrid.ini"; } }
        private string myIniFilePath { get { return string.Format("{0}\\{1}", myIniFolderPath, myIniFileName); } }
        /// <summary>
        /// The preset copy in the startup folder is loaded first, and the user's file then
        /// overrides it line by line.
        /// </summary>
        private string myPreSetIniFilePath { get { return string.Format("{0}\\{1}", MyApplication.StartupPath, myIniFileName); } }
        /// <summary>
        /// Rewritten on every OK just before plot.exe is started.
        /// </summary>
        private string myPlotCtlPath = string.Format("{0}\\plot.ctl", MyApplication.StartupPath);
        /// <summary>
        /// Deleted before plot.exe runs, so finding it afterwards means this run produced an image.
        /// </summary>
        private string myPlotFilePath = Path.Combine(MyApplication.StartupPath, "plot.png");
        private string myPlotExePath = string.Format("{0}\\plot.exe", MyApplication.StartupPath);
        private string myPviewExePath = string.Format("{0}\\pview.exe", MyApplication.StartupPath);

        /// <summary>
        /// One line per text box in myTextBoxList order, followed by the paper index.
        /// </summary>
        private StringCollection myDrawGridValues = new StringCollection();
        private List<TextBox> myTextBoxList = new List<TextBox>();
        private List<RadioButton> myFormRadioButtonList = new List<RadioButton>();
        private List<ControlInfo> myControlInfos = new List<ControlInfo>();
        /// <summary>
        /// Replaced whenever the grid box names an existing file, even when the result is invalid.
        /// An invalid value blocks validation and the automatic scale on OK.
        /// </summary>
        private GridInfo myGridInfo = new GridInfo();
        /// <summary>
        /// Zero-based paper index, shared by PaperWidth, the ini file and the viewer options;
        /// plot.ctl receives it plus one.
        /// </summary>
        private int myForm;

        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox aGridTextBox;
        private System.Windows.Forms.Button aBrowseButton1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox aColorTextBox;
        private System.Windows.Forms.Button aBrowseButton2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox aTitleTextBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox aTitleXTextBox;
        private System.Windows.Forms.TextBox aTitleYTextBox;
        private System.Windows.Forms.TextBox aTitleSizeTextBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox aXMinTextBox;
        private System.Windows.Forms.TextBox aXMaxTextBox;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox aYMinTextBox;
        private System.Windows.Forms.TextBox aYMaxTextBox;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox aScaleTextBox;
        private System.Windows.Forms.Button aAutoScaleButton;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox aMoveXTextBox;
        private System.Windows.Forms.TextBox aMoveYTextBox;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox aNDirXTextBox;
        private System.Windows.Forms.TextBox aNDirYTextBox;
        private System.Windows.Forms.TextBox aAngleTextBox;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox aScaleXTextBox;
        private System.Windows.Forms.TextBox aScaleYTextBox;
        private System.Windows.Forms.TextBox aScaleLengthTextBox;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox aHeightTextBox;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton aA4LRadioButton;
        private System.Windows.Forms.RadioButton aA4PRadioButton;
        private System.Windows.Forms.RadioButton aA3LRadioButton;
        private System.Windows.Forms.RadioButton aA3PRadioButton;
        private System.Windows.Forms.Button aOKButton;
        private System.Windows.Forms.Button aCancelButton;
        private System.Windows.Forms.Button aHelpButton;
        private System.Windows.Forms.OpenFileDialog aOpenFileDialog;
        private System.Windows.Forms.HelpProvider aHelpProvider1;
        public DrawGrid() : this(DrawTypeEnum.Grid)
        {
        }

        /// <summary>
        /// InitializeComponent must run before the Color-only controls are hidden or shown, because
        /// they do not exist until then.
        /// </summary>
        protected DrawGrid(DrawTypeEnum drawType)
        {
            myDrawType = drawType;
            InitializeComponent();

            bool isColor = (drawType == DrawTypeEnum.Color);
            label2.Visible = isColor;
            aColorTextBox.Visible = isColor;
            aBrowseButton2.Visible = isColor;
            if (isColor) Text = Resource.GetString("ドローカラー");

            // The help file name comes from the resources; the topic depends on the mode.
            aHelpProvider1.HelpNamespace = Path.Combine(MyApplication.StartupPath, Resource.GetString("contwin.chm"));
            aHelpProvider1.SetHelpKeyword(this, isColor ? "contwin_htm\\dpcolor.htm" : "contwin_htm\\dpgrid.htm");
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
        /// Text and layout come from the resource file. Every text box selects all of its text on
        /// Enter, and Cancel closes the dialog with DialogResult.Abort.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(DrawGrid));
            this.label1 = new System.Windows.Forms.Label();
            this.aGridTextBox = new System.Windows.Forms.TextBox();
            this.aBrowseButton1 = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.aColorTextBox = new System.Windows.Forms.TextBox();
            this.aBrowseButton2 = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.aTitleTextBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.aTitleXTextBox = new System.Windows.Forms.TextBox();
            this.aTitleYTextBox = new System.Windows.Forms.TextBox();
            this.aTitleSizeTextBox = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.aXMinTextBox = new System.Windows.Forms.TextBox();
            this.aXMaxTextBox = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.aYMinTextBox = new System.Windows.Forms.TextBox();
            this.aYMaxTextBox = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.aScaleTextBox = new System.Windows.Forms.TextBox();
            this.aAutoScaleButton = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.aMoveXTextBox = new System.Windows.Forms.TextBox();
            this.aMoveYTextBox = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.aNDirXTextBox = new System.Windows.Forms.TextBox();
            this.aNDirYTextBox = new System.Windows.Forms.TextBox();
            this.aAngleTextBox = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.aScaleXTextBox = new System.Windows.Forms.TextBox();
            this.aScaleYTextBox = new System.Windows.Forms.TextBox();
            this.aScaleLengthTextBox = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.aHeightTextBox = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.aA4LRadioButton = new System.Windows.Forms.RadioButton();
            this.aA4PRadioButton = new System.Windows.Forms.RadioButton();
            this.aA3LRadioButton = new System.Windows.Forms.RadioButton();
            this.aA3PRadioButton = new System.Windows.Forms.RadioButton();
            this.aOKButton = new System.Windows.Forms.Button();
            this.aCancelButton = new System.Windows.Forms.Button();
            this.aHelpButton = new System.Windows.Forms.Button();
            this.aOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.aHelpProvider1 = new System.Windows.Forms.HelpProvider();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.aHelpProvider1.SetShowHelp(this.label1, ((bool)(resources.GetObject("label1.ShowHelp"))));
            // 
            // aGridTextBox
            // 
            resources.ApplyResources(this.aGridTextBox, "aGridTextBox");
            this.aGridTextBox.Name = "aGridTextBox";
            this.aHelpProvider1.SetShowHelp(this.aGridTextBox, ((bool)(resources.GetObject("aGridTextBox.ShowHelp"))));
            this.aGridTextBox.Enter += new System.EventHandler(this.aTextBox_Enter);
            this.aGridTextBox.TextChanged += new System.EventHandler(this.aGridTextBox_TextChanged);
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
            // aColorTextBox
            // 
            resources.ApplyResources(this.aColorTextBox, "aColorTextBox");
            this.aColorTextBox.Name = "aColorTextBox";
            this.aHelpProvider1.SetShowHelp(this.aColorTextBox, ((bool)(resources.GetObject("aColorTextBox.ShowHelp"))));
            this.aColorTextBox.Enter += new System.EventHandler(this.aTextBox_Enter);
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
            // aTitleTextBox
            // 
            resources.ApplyResources(this.aTitleTextBox, "aTitleTextBox");
            this.aTitleTextBox.Name = "aTitleTextBox";
            this.aHelpProvider1.SetShowHelp(this.aTitleTextBox, ((bool)(resources.GetObject("aTitleTextBox.ShowHelp"))));
            this.aTitleTextBox.Enter += new System.EventHandler(this.aTextBox_Enter);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            this.aHelpProvider1.SetShowHelp(this.label4, ((bool)(resources.GetObject("label4.ShowHelp"))));
            // 
            // aTitleXTextBox
            // 
            resources.ApplyResources(this.aTitleXTextBox, "aTitleXTextBox");
            this.aTitleXTextBox.Name = "aTitleXTextBox";
            this.aHelpProvider1.SetShowHelp(this.aTitleXTextBox, ((bool)(resources.GetObject("aTitleXTextBox.ShowHelp"))));
            this.aTitleXTextBox.Enter += new System.EventHandler(this.aTextBox_Enter);
            // 
            // aTitleYTextBox
            // 
            resources.ApplyResources(this.aTitleYTextBox, "aTitleYTextBox");
            this.aTitleYTextBox.Name = "aTitleYTextBox";
            this.aHelpProvider1.SetShowHelp(this.aTitleYTextBox, ((bool)(resources.GetObject("aTitleYTextBox.ShowHelp"))));
            this.aTitleYTextBox.Enter += new System.EventHandler(this.aTextBox_Enter);
            // 
            // aTitleSizeTextBox
            // 
            resources.ApplyResources(this.aTitleSizeTextBox, "aTitleSizeTextBox");
            this.aTitleSizeTextBox.Name = "aTitleSizeTextBox";
            this.aHelpProvider1.SetShowHelp(this.aTitleSizeTextBox, ((bool)(resources.GetObject("aTitleSizeTextBox.ShowHelp"))));
            this.aTitleSizeTextBox.Enter += new System.EventHandler(this.aTextBox_Enter);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            this.aHelpProvider1.SetShowHelp(this.label5, ((bool)(resources.GetObject("label5.ShowHelp"))));
            // 
            // aXMinTextBox
            // 
            resources.ApplyResources(this.aXMinTextBox, "aXMinTextBox");
            this.aXMinTextBox.Name = "aXMinTextBox";
            this.aHelpProvider1.SetShowHelp(this.aXMinTextBox, ((bool)(resources.GetObject("aXMinTextBox.ShowHelp"))));
            this.aXMinTextBox.Enter += new System.EventHandler(this.aTextBox_Enter);
            // 
            // aXMaxTextBox
            // 
            resources.ApplyResources(this.aXMaxTextBox, "aXMaxTextBox");
            this.aXMaxTextBox.Name = "aXMaxTextBox";
            this.aHelpProvider1.SetShowHelp(this.aXMaxTextBox, ((bool)(resources.GetObject("aXMaxTextBox.ShowHelp"))));
            this.aXMaxTextBox.Enter += new System.EventHandler(this.aTextBox_Enter);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            this.aHelpProvider1.SetShowHelp(this.label6, ((bool)(resources.GetObject("label6.ShowHelp"))));
            // 
            // aYMinTextBox
            // 
            resources.ApplyResources(this.aYMinTextBox, "aYMinTextBox");
            this.aYMinTextBox.Name = "aYMinTextBox";
            this.aHelpProvider1.SetShowHelp(this.aYMinTextBox, ((bool)(resources.GetObject("aYMinTextBox.ShowHelp"))));
            this.aYMinTextBox.Enter += new System.EventHandler(this.aTextBox_Enter);
            // 
            // aYMaxTextBox
            // 
            resources.ApplyResources(this.aYMaxTextBox, "aYMaxTextBox");
            this.aYMaxTextBox.Name = "aYMaxTextBox";
            this.aHelpProvider1.SetShowHelp(this.aYMaxTextBox, ((bool)(resources.GetObject("aYMaxTextBox.ShowHelp"))));
            this.aYMaxTextBox.Enter += new System.EventHandler(this.aTextBox_Enter);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            this.aHelpProvider1.SetShowHelp(this.label7, ((bool)(resources.GetObject("label7.ShowHelp"))));
            // 
            // aScaleTextBox
            // 
            resources.ApplyResources(this.aScaleTextBox, "aScaleTextBox");
            this.aScaleTextBox.Name = "aScaleTextBox";
            this.aHelpProvider1.SetShowHelp(this.aScaleTextBox, ((bool)(resources.GetObject("aScaleTextBox.ShowHelp"))));
            this.aScaleTextBox.Enter += new System.EventHandler(this.aTextBox_Enter);
            // 
            // aAutoScaleButton
            // 
            resources.ApplyResources(this.aAutoScaleButton, "aAutoScaleButton");
            this.aAutoScaleButton.Name = "aAutoScaleButton";
            this.aHelpProvider1.SetShowHelp(this.aAutoScaleButton, ((bool)(resources.GetObject("aAutoScaleButton.ShowHelp"))));
            this.aAutoScaleButton.Click += new System.EventHandler(this.aAutoScaleButton_Click);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            this.aHelpProvider1.SetShowHelp(this.label8, ((bool)(resources.GetObject("label8.ShowHelp"))));
            // 
            // aMoveXTextBox
            // 
            resources.ApplyResources(this.aMoveXTextBox, "aMoveXTextBox");
            this.aMoveXTextBox.Name = "aMoveXTextBox";
            this.aHelpProvider1.SetShowHelp(this.aMoveXTextBox, ((bool)(resources.GetObject("aMoveXTextBox.ShowHelp"))));
            this.aMoveXTextBox.Enter += new System.EventHandler(this.aTextBox_Enter);
            // 
            // aMoveYTextBox
            // 
            resources.ApplyResources(this.aMoveYTextBox, "aMoveYTextBox");
            this.aMoveYTextBox.Name = "aMoveYTextBox";
            this.aHelpProvider1.SetShowHelp(this.aMoveYTextBox, ((bool)(resources.GetObject("aMoveYTextBox.ShowHelp"))));
            this.aMoveYTextBox.Enter += new System.EventHandler(this.aTextBox_Enter);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            this.aHelpProvider1.SetShowHelp(this.label9, ((bool)(resources.GetObject("label9.ShowHelp"))));
            // 
            // aNDirXTextBox
            // 
            resources.ApplyResources(this.aNDirXTextBox, "aNDirXTextBox");
            this.aNDirXTextBox.Name = "aNDirXTextBox";
            this.aHelpProvider1.SetShowHelp(this.aNDirXTextBox, ((bool)(resources.GetObject("aNDirXTextBox.ShowHelp"))));
            this.aNDirXTextBox.Enter += new System.EventHandler(this.aTextBox_Enter);
            // 
            // aNDirYTextBox
            // 
            resources.ApplyResources(this.aNDirYTextBox, "aNDirYTextBox");
            this.aNDirYTextBox.Name = "aNDirYTextBox";
            this.aHelpProvider1.SetShowHelp(this.aNDirYTextBox, ((bool)(resources.GetObject("aNDirYTextBox.ShowHelp"))));
            this.aNDirYTextBox.Enter += new System.EventHandler(this.aTextBox_Enter);
            // 
            // aAngleTextBox
            // 
            resources.ApplyResources(this.aAngleTextBox, "aAngleTextBox");
            this.aAngleTextBox.Name = "aAngleTextBox";
            this.aHelpProvider1.SetShowHelp(this.aAngleTextBox, ((bool)(resources.GetObject("aAngleTextBox.ShowHelp"))));
            this.aAngleTextBox.Enter += new System.EventHandler(this.aTextBox_Enter);
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            this.aHelpProvider1.SetShowHelp(this.label10, ((bool)(resources.GetObject("label10.ShowHelp"))));
            // 
            // aScaleXTextBox
            // 
            resources.ApplyResources(this.aScaleXTextBox, "aScaleXTextBox");
            this.aScaleXTextBox.Name = "aScaleXTextBox";
            this.aHelpProvider1.SetShowHelp(this.aScaleXTextBox, ((bool)(resources.GetObject("aScaleXTextBox.ShowHelp"))));
            this.aScaleXTextBox.Enter += new System.EventHandler(this.aTextBox_Enter);
            // 
            // aScaleYTextBox
            // 
            resources.ApplyResources(this.aScaleYTextBox, "aScaleYTextBox");
            this.aScaleYTextBox.Name = "aScaleYTextBox";
            this.aHelpProvider1.SetShowHelp(this.aScaleYTextBox, ((bool)(resources.GetObject("aScaleYTextBox.ShowHelp"))));
            this.aScaleYTextBox.Enter += new System.EventHandler(this.aTextBox_Enter);
            // 
            // aScaleLengthTextBox
            // 
            resources.ApplyResources(this.aScaleLengthTextBox, "aScaleLengthTextBox");
            this.aScaleLengthTextBox.Name = "aScaleLengthTextBox";
            this.aHelpProvider1.SetShowHelp(this.aScaleLengthTextBox, ((bool)(resources.GetObject("aScaleLengthTextBox.ShowHelp"))));
            this.aScaleLengthTextBox.Enter += new System.EventHandler(this.aTextBox_Enter);
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            this.aHelpProvider1.SetShowHelp(this.label11, ((bool)(resources.GetObject("label11.ShowHelp"))));
            // 
            // aHeightTextBox
            // 
            resources.ApplyResources(this.aHeightTextBox, "aHeightTextBox");
            this.aHeightTextBox.Name = "aHeightTextBox";
            this.aHelpProvider1.SetShowHelp(this.aHeightTextBox, ((bool)(resources.GetObject("aHeightTextBox.ShowHelp"))));
            this.aHeightTextBox.Enter += new System.EventHandler(this.aTextBox_Enter);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.aA4LRadioButton);
            this.groupBox1.Controls.Add(this.aA4PRadioButton);
            this.groupBox1.Controls.Add(this.aA3LRadioButton);
            this.groupBox1.Controls.Add(this.aA3PRadioButton);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.aHelpProvider1.SetShowHelp(this.groupBox1, ((bool)(resources.GetObject("groupBox1.ShowHelp"))));
            // 
            // aA4LRadioButton
            // 
            resources.ApplyResources(this.aA4LRadioButton, "aA4LRadioButton");
            this.aA4LRadioButton.Name = "aA4LRadioButton";
            this.aHelpProvider1.SetShowHelp(this.aA4LRadioButton, ((bool)(resources.GetObject("aA4LRadioButton.ShowHelp"))));
            this.aA4LRadioButton.Checked = true;
            // 
            // aA4PRadioButton
            // 
            resources.ApplyResources(this.aA4PRadioButton, "aA4PRadioButton");
            this.aA4PRadioButton.Name = "aA4PRadioButton";
            this.aHelpProvider1.SetShowHelp(this.aA4PRadioButton, ((bool)(resources.GetObject("aA4PRadioButton.ShowHelp"))));
            // 
            // aA3LRadioButton
            // 
            resources.ApplyResources(this.aA3LRadioButton, "aA3LRadioButton");
            this.aA3LRadioButton.Name = "aA3LRadioButton";
            this.aHelpProvider1.SetShowHelp(this.aA3LRadioButton, ((bool)(resources.GetObject("aA3LRadioButton.ShowHelp"))));
            // 
            // aA3PRadioButton
            // 
            resources.ApplyResources(this.aA3PRadioButton, "aA3PRadioButton");
            this.aA3PRadioButton.Name = "aA3PRadioButton";
            this.aHelpProvider1.SetShowHelp(this.aA3PRadioButton, ((bool)(resources.GetObject("aA3PRadioButton.ShowHelp"))));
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
            // DrawGrid
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.label1);
            this.Controls.Add(this.aGridTextBox);
            this.Controls.Add(this.aBrowseButton1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.aColorTextBox);
            this.Controls.Add(this.aBrowseButton2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.aTitleTextBox);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.aTitleXTextBox);
            this.Controls.Add(this.aTitleYTextBox);
            this.Controls.Add(this.aTitleSizeTextBox);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.aXMinTextBox);
            this.Controls.Add(this.aXMaxTextBox);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.aYMinTextBox);
            this.Controls.Add(this.aYMaxTextBox);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.aScaleTextBox);
            this.Controls.Add(this.aAutoScaleButton);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.aMoveXTextBox);
            this.Controls.Add(this.aMoveYTextBox);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.aNDirXTextBox);
            this.Controls.Add(this.aNDirYTextBox);
            this.Controls.Add(this.aAngleTextBox);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.aScaleXTextBox);
            this.Controls.Add(this.aScaleYTextBox);
            this.Controls.Add(this.aScaleLengthTextBox);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.aHeightTextBox);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.aOKButton);
            this.Controls.Add(this.aCancelButton);
            this.Controls.Add(this.aHelpButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DrawGrid";
            this.aHelpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.DrawGrid_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private void DrawGrid_Load(object sender, EventArgs e)
        {
            // This order defines the ini line order, so inserting or reordering a box shifts every
            // later line of existing ini files.
            myTextBoxList.AddRange(new[] { aGridTextBox, aColorTextBox, aTitleTextBox, aTitleXTextBox, aTitleYTextBox, aTitleSizeTextBox,
                aXMinTextBox, aXMaxTextBox, aYMinTextBox, aYMaxTextBox, aScaleTextBox, aMoveXTextBox, aMoveYTextBox,
                aNDirXTextBox, aNDirYTextBox, aAngleTextBox, aScaleXTextBox, aScaleYTextBox, aScaleLengthTextBox, aHeightTextBox });
            myFormRadioButtonList.AddRange(new[] { aA4LRadioButton, aA4PRadioButton, aA3LRadioButton, aA3PRadioButton });

            // 初期ファイルは text box の順に1行ずつ、最後に用紙の番号。ユーザーのファイルがプリセットに重なる。
            LoadIniFile(myPreSetIniFilePath);
            LoadIniFile(myIniFilePath);
            for (int i = 0; i < myDrawGridValues.Count && i <= myTextBoxList.Count; i++)
            {
                if (i < myTextBoxList.Count)
                {
                    myTextBoxList[i].Text = myDrawGridValues[i];
                }
                else
                {
                    // The modulo keeps a saved index inside the four buttons, e.g. "5" selects
                    // index 1, A4 portrait.
                    myFormRadioButtonList[MyConvert.ToInt(myDrawGridValues[i]) % myFormRadioButtonList.Count].Checked = true;
                }
            }
        }

        /// <summary>
        /// Lines overwrite existing entries by position and append beyond them, so a shorter user
        /// file keeps the preset's remaining lines. A missing file changes nothing.
        /// </summary>
        private void LoadIniFile(string aIniFilePath)
        {
            if (!File.Exists(aIniFilePath)) return;
            string[] aLines = File.ReadAllLines(aIniFilePath, Encoding);
            for (int i = 0; i < aLines.Length; i++)
            {
                if (i < myDrawGridValues.Count) myDrawGridValues[i] = aLines[i];
                else myDrawGridValues.Add(aLines[i]);
            }
        }

        private void SaveIniFile()
        {
            // Rebuilt from the current boxes rather than the loaded lines, so the file always ends
            // up with exactly 21 lines.
            myDrawGridValues.Clear();
            foreach (TextBox aTextBox in myTextBoxList) myDrawGridValues.Add(aTextBox.Text);
            myDrawGridValues.Add(myForm.ToString());
            using (StreamWriter sw = new StreamWriter(myIniFilePath, false, Encoding))
            {
                foreach (string aLine in myDrawGridValues) sw.WriteLine(aLine);
            }
        }

        /// <summary>
        /// Returns the original path when the dialog is cancelled, so cancelling leaves the box
        /// unchanged. Each filter is followed by an all-files entry.
        /// </summary>
        private string BrowseFile(string aFile, string aFilter)
        {
            aOpenFileDialog.Filter = aFilter + "|" + Resource.GetString("すべてのファイル") + " (*.*)|*.*";
            aOpenFileDialog.FilterIndex = 1;
            aOpenFileDialog.FileName = FileTool.IsValidFilePath(aFile) ? aFile : "";
            aOpenFileDialog.InitialDirectory = FileTool.IsValidFilePath(aFile) ? Path.GetDirectoryName(aFile) : myWorkFolderPath;
            aOpenFileDialog.RestoreDirectory = true;
            aOpenFileDialog.CheckFileExists = true;
            return aOpenFileDialog.ShowDialog() == DialogResult.OK ? aOpenFileDialog.FileName : aFile;
        }

        private void aBrowseButton1_Click(object sender, EventArgs e)
        {
            aGridTextBox.Text = BrowseFile(aGridTextBox.Text.Trim(), "grid files (*.mdt)|*.mdt");
        }

        private void aBrowseButton2_Click(object sender, EventArgs e)
        {
            aColorTextBox.Text = BrowseFile(aColorTextBox.Text.Trim(), "color files (*.col)|*.col");
        }

        /// <summary>
        /// 格子データファイルが変わったら読み直し、出力範囲を格子全体にしてスケールを消す。
        /// </summary>
        private void aGridTextBox_TextChanged(object sender, EventArgs e)
        {
            string aGridFilePath = aGridTextBox.Text.Trim();
            // This fires on every keystroke, so partial paths that do not exist are skipped
            // without touching myGridInfo.
            if (aGridFilePath == "" || !File.Exists(aGridFilePath)) return;
            myGridInfo = ContWinTool.ContourTool.GetGridInfo(aGridFilePath);
            if (!myGridInfo.IsValid()) return;
            // The range becomes the whole grid, e.g. a 120 × 80 grid gives I 1..120 and J 1..80.
            // The scale is cleared so that OK recomputes it for the new grid.
            aXMinTextBox.Text = "1";
            aXMaxTextBox.Text = myGridInfo.GridWidth.ToString();
            aYMinTextBox.Text = "1";
            aYMaxTextBox.Text = myGridInfo.GridHeight.ToString();
            aScaleTextBox.Text = "";
        }

        private int GetAutoScale()
        {
            // This also updates myForm as a side effect, so the scale matches the paper that is
            // checked now.
            myForm = myFormRadioButtonList.FindIndex(r => r.Checked);
            // Uses the current range boxes and the grid pitch, so it should be called after the
            // range is settled.
            return ContWinTool.ContourTool.GetScale(myForm, MyConvert.ToInt(aXMinTextBox.Text), MyConvert.ToInt(aXMaxTextBox.Text),
                MyConvert.ToInt(aYMinTextBox.Text), MyConvert.ToInt(aYMaxTextBox.Text), myGridInfo.GridPitch);
        }

        private void aAutoScaleButton_Click(object sender, EventArgs e)
        {
            aScaleTextBox.Text = GetAutoScale().ToString();
        }

        private bool IsValid()
        {
            string aGridFilePath = aGridTextBox.Text.Trim();
            // Checks run in this order and stop at the first failure, which shows a message and,
            // for the file fields, moves focus to the failing box.
            if (aGridFilePath == "")
            {
                MessageBox.Show(Resource.GetString("格子データファイルを指定してください。"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                aGridTextBox.Focus();
                return false;
            }
            if (!File.Exists(aGridFilePath) || !myGridInfo.IsValid())
            {
                MessageBox.Show(Resource.GetString("格子データファイル名が間違っています。"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                aGridTextBox.Focus();
                return false;
            }
            // The colour file is required only in Color mode; in Grid mode its hidden box is
            // ignored.
            if (myDrawType == DrawTypeEnum.Color && !File.Exists(aColorTextBox.Text.Trim()))
            {
                MessageBox.Show(Resource.GetString("カラーファイル名が間違っています。"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                aColorTextBox.Focus();
                return false;
            }

            string aTitle = Resource.GetString("タイトル");
            string aWindowArea = Resource.GetString("出力範囲");
            string aParallel = Resource.GetString("図面内移動");
            string aArrow = Resource.GetString("方位矢印");
            string aScalePosition = Resource.GetString("スケールバー位置");
            string aHeight = Resource.GetString("文字高さ");
            myControlInfos.Clear();
            myControlInfos.Add(new ControlInfo(aTitleXTextBox, aTitle + " X", 0m, CheckMethods.DecimalMethod));
            myControlInfos.Add(new ControlInfo(aTitleYTextBox, aTitle + " Y", 0m, CheckMethods.DecimalMethod));
            // Title size and text height may be blank; OK replaces a blank with its default after
            // the ini is saved.
            myControlInfos.Add(new ControlInfo(aTitleSizeTextBox, aTitle + aHeight, 0m, CheckMethods.DecimalMethod | CheckMethods.AllowBlank | CheckMethods.NumberLessThan, 0m, 100m));
            myControlInfos.Add(new ControlInfo(aXMinTextBox, aWindowArea + " I", 0, CheckMethods.FromToNotEmpty | CheckMethods.GE | CheckMethods.LE, 1, myGridInfo.GridWidth));
            myControlInfos.Add(new ControlInfo(aXMaxTextBox, aWindowArea + " I", 0, CheckMethods.FromToNotEmpty | CheckMethods.GE | CheckMethods.LE, 1, myGridInfo.GridWidth));
            myControlInfos.Add(new ControlInfo(aYMinTextBox, aWindowArea + " J", 0, CheckMethods.FromToNotEmpty | CheckMethods.GE | CheckMethods.LE, 1, myGridInfo.GridHeight));
            myControlInfos.Add(new ControlInfo(aYMaxTextBox, aWindowArea + " J", 0, CheckMethods.FromToNotEmpty | CheckMethods.GE | CheckMethods.LE, 1, myGridInfo.GridHeight));
            myControlInfos.Add(new ControlInfo(aScaleTextBox, Resource.GetString("スケール"), 0, CheckMethods.FromToNotEmpty | CheckMethods.NumberPlus));
            myControlInfos.Add(new ControlInfo(aMoveXTextBox, aParallel + " X", 0m, CheckMethods.DecimalMethod));
            myControlInfos.Add(new ControlInfo(aMoveYTextBox, aParallel + " Y", 0m, CheckMethods.DecimalMethod));
            myControlInfos.Add(new ControlInfo(aNDirXTextBox, aArrow + " X", 0m, CheckMethods.DecimalMethod));
            myControlInfos.Add(new ControlInfo(aNDirYTextBox, aArrow + " Y", 0m, CheckMethods.DecimalMethod));
            myControlInfos.Add(new ControlInfo(aAngleTextBox, Resource.GetString("北の角度"), 0m, CheckMethods.DecimalMethod));
            myControlInfos.Add(new ControlInfo(aScaleXTextBox, aScalePosition + " X", 0m, CheckMethods.DecimalMethod));
            myControlInfos.Add(new ControlInfo(aScaleYTextBox, aScalePosition + " Y", 0m, CheckMethods.DecimalMethod));
            myControlInfos.Add(new ControlInfo(aScaleLengthTextBox, Resource.GetString("スケールバー長さ"), 0m, CheckMethods.DecimalMethod | CheckMethods.NumberPlus));
            myControlInfos.Add(new ControlInfo(aHeightTextBox, aHeight, 0m, CheckMethods.DecimalMethod | CheckMethods.AllowBlank | CheckMethods.NumberLessThan, 0m, 100m));
            if (!ControlInfo.IsValidated(myControlInfos))
            {
                MessageBox.Show(ControlInfo.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            if (MyConvert.ToInt(aXMinTextBox.Text) > MyConvert.ToInt(aXMaxTextBox.Text) || MyConvert.ToInt(aYMinTextBox.Text) > MyConvert.ToInt(aYMaxTextBox.Text))
            {
                MessageBox.Show(Resource.GetString("出力範囲が間違っています。"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            return true;
        }

        private void SaveControlFile()
        {
            using (StreamWriter sw = new StreamWriter(myPlotCtlPath, false, Encoding))
            {
                // The line order and the 10-character columns form the layout written for
                // plot.exe, so every line must stay in place.
                sw.WriteLine(myLanguage.Substring(0, 2));
                sw.WriteLine(((int)myDrawType).ToString());
                sw.WriteLine(aGridTextBox.Text.Trim());
                sw.WriteLine(string.Format("{0,10:d}", myForm + 1));
                sw.WriteLine(aTitleTextBox.Text.Trim());
                // Each value is trimmed and right-aligned in 10 characters, e.g. "12.5" becomes
                // six spaces plus "12.5". A longer value widens its column and shifts those after
                // it.
                sw.WriteLine(aTitleXTextBox.Text.Trim().PadLeft(10) + aTitleYTextBox.Text.Trim().PadLeft(10) + aTitleSizeTextBox.Text.Trim().PadLeft(10));
                sw.WriteLine(aXMinTextBox.Text.Trim().PadLeft(10) + aXMaxTextBox.Text.Trim().PadLeft(10) + aYMinTextBox.Text.Trim().PadLeft(10) + aYMaxTextBox.Text.Trim().PadLeft(10));
                sw.WriteLine(aScaleTextBox.Text.Trim().PadLeft(10));
                sw.WriteLine(aMoveXTextBox.Text.Trim().PadLeft(10) + aMoveYTextBox.Text.Trim().PadLeft(10));
                sw.WriteLine(aNDirXTextBox.Text.Trim().PadLeft(10) + aNDirYTextBox.Text.Trim().PadLeft(10) + aAngleTextBox.Text.Trim().PadLeft(10));
                sw.WriteLine(aScaleXTextBox.Text.Trim().PadLeft(10) + aScaleYTextBox.Text.Trim().PadLeft(10) + aScaleLengthTextBox.Text.Trim().PadLeft(10));
                sw.WriteLine(aHeightTextBox.Text.Trim().PadLeft(10) + string.Format("{0,10:d}", 1));
                sw.WriteLine(string.Format("{0,10:d}", 0));
                // The colour file is appended as the last line only in Color mode.
                if (myDrawType == DrawTypeEnum.Color) sw.WriteLine(aColorTextBox.Text.Trim());
            }
        }

        private void aOKButton_Click(object sender, EventArgs e)
        {
            // A scale that reads as 0 is filled automatically, but only when a valid grid is
            // loaded; otherwise the validation that follows reports it.
            if (MyConvert.ToInt(aScaleTextBox.Text) == 0 && myGridInfo.IsValid())
            {
                aScaleTextBox.Text = GetAutoScale().ToString();
            }
            if (!IsValid()) return;
            // Read again because the paper may be changed without pressing the auto-scale button.
            myForm = myFormRadioButtonList.FindIndex(r => r.Checked);
            // Saved before the defaults below are filled, so blank fields stay blank in the ini
            // and are worked out again from the chosen paper next time.
            SaveIniFile();

            // 空欄のタイトル位置と文字高さは DrawContour と同じ値にする
            if (aTitleXTextBox.Text.Trim() == "") aTitleXTextBox.Text = (PaperWidth[myForm] / 2.0).ToString();
            if (aTitleYTextBox.Text.Trim() == "") aTitleYTextBox.Text = "10";
            if (MyConvert.ToInt(aTitleSizeTextBox.Text.Trim()) == 0) aTitleSizeTextBox.Text = "3.5";
            if (aHeightTextBox.Text.Trim() == "") aHeightTextBox.Text = "2.2";
            SaveControlFile();

            // The dialog is hidden while WaitForExit blocks the UI thread until plot.exe ends,
            // then it is shown and activated again.
            this.Visible = false;
            // Removing the old image means a failed run does not reopen a previous plot.
            if (File.Exists(myPlotFilePath)) File.Delete(myPlotFilePath);
            Process.Start(myPlotExePath).WaitForExit();
            this.Visible = true;
            Activate();

            if (File.Exists(myPlotFilePath))
            {
                // These options follow the radio-button order, so myForm selects the matching
                // paper and orientation. The image path is quoted in case it contains spaces.
                string[] aPaper = { "-a4 -l", "-a4 -P", "-a3 -l", "-a3 -P" };
                Process.Start(myPviewExePath, string.Format("\"{0}\" {1} /LANG:{2}", myPlotFilePath, aPaper[myForm], myLanguage));
            }
        }

        /// <summary>
        /// Selecting the whole text lets a new value be typed over the old one.
        /// </summary>
        private void aTextBox_Enter(object sender, EventArgs e)
        {
            ((TextBox)sender).SelectAll();
        }

        private void aHelpButton_Click(object sender, EventArgs e)
        {
            // Opens the same topic that F1 shows for this form.
            Help.ShowHelp(this, aHelpProvider1.HelpNamespace, aHelpProvider1.GetHelpKeyword(this));
        }
    }
}
