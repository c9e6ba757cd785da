using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using System.Windows.Forms;

namespace ContWin_NS
{
    partial class DrawContour
    {
        private System.Resources.ResourceManager Resource { get { return ContWin.Resource; } }
        private readonly Encoding Encoding = Encoding.GetEncoding("Shift_JIS");
        private string myLanguage { get { return Application.CurrentCulture.Name; } }

        // 登録できるコンター値の最大個数
        private const int MaxContourValues = 200;
        // 用紙の横幅 (mm): A4 横, A4 縦, A3 横, A3 縦
        private static readonly double[] PaperWidth = { 297, 210, 420, 297 };

        private string myWorkFolderPath = "";
        private string myIniFolderPath = "";
        // プリセット初期ファイル、作図の指示ファイル、図面ファイル、作図プログラムとビューア (exe と同じフォルダ)
        private string myPreSetIniFilePath = string.Format("{0}\\DrawContour.ini", ComTool.MyApplication.StartupPath);
        private string myPlotCtlPath = string.Format("{0}\\plot.ctl", ComTool.MyApplication.StartupPath);
        private string myPlotFilePath = System.IO.Path.Combine(ComTool.MyApplication.StartupPath, "plot.png");
        private string myPlotExePath = string.Format("{0}\\plot.exe", ComTool.MyApplication.StartupPath);
        private string myPviewExePath = string.Format("{0}\\pview.exe", ComTool.MyApplication.StartupPath);

        // 入力値保存用
        private StringCollection myDrawContourValues = new StringCollection();
        private List<TextBox> myTextBoxList = new List<TextBox>();
        private List<RadioButton> myFormRadioButtonList = new List<RadioButton>();
        private List<RadioButton> myCharacterRadioButtonList = new List<RadioButton>();
        private List<ComTool.ControlInfo> myControlInfos = new List<ComTool.ControlInfo>();
        // 用紙 (0..3) と文字位置 (0..2)
        private int myForm;
        private int myCharacterPosition;
        // コンターの範囲 (最小 X, 最大 X, 最小 Y, 最大 Y)
        private double[] myRange = new double[4];
        private ContourTool.Data.ContourBlock myBlock = new ContourTool.Data.ContourBlock(0);
        private ContourTool.Filer.Filer myFiler;

        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox aContourTextBox;
        private System.Windows.Forms.Button aBrowseButton2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox aTitieTextBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox aTitleXTextBox;
        private System.Windows.Forms.TextBox aTitleYTextBox;
        private System.Windows.Forms.TextBox aTitleSizeTextBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox aXMinTextBox;
        private System.Windows.Forms.TextBox aXMaxTextBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox aYMinTextBox;
        private System.Windows.Forms.TextBox aYMaxTextBox;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox aScaleTextBox;
        private System.Windows.Forms.Button aAutoScaleButton;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox aMoveXTextBox;
        private System.Windows.Forms.TextBox aMoveYTextBox;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox aNDirXTextBox;
        private System.Windows.Forms.TextBox aNDirYTextBox;
        private System.Windows.Forms.TextBox aAngleTextBox;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox aScaleXTextBox;
        private System.Windows.Forms.TextBox aScaleYTextBox;
        private System.Windows.Forms.TextBox aScaleLengthTextBox;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox aHeightTextBox;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton aA4LRadioButton;
        private System.Windows.Forms.RadioButton aA4PRadioButton;
        private System.Windows.Forms.RadioButton aA3LRadioButton;
        private System.Windows.Forms.RadioButton aA3PRadioButton;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton aPositionRadioButton1;
        private System.Windows.Forms.RadioButton aPositionRadioButton2;
        private System.Windows.Forms.RadioButton aPositionRadioButton3;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.ListBox aContourValueListBox;
        private System.Windows.Forms.Button aToRightButton;
        private System.Windows.Forms.Button aAllToRightButton;
        private System.Windows.Forms.Button aToLeftButton;
        private System.Windows.Forms.Button aAllToLeftButton;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ListView aContourValueListView;
        private System.Windows.Forms.Button aCheckedButton;
        private System.Windows.Forms.Button aUnCheckedButton;
        private System.Windows.Forms.Button aOKButton;
        private System.Windows.Forms.Button aCancelButton;
        private System.Windows.Forms.Button aHelpButton;
        private System.Windows.Forms.OpenFileDialog aOpenFileDialog;
        private System.Windows.Forms.HelpProvider aHelpProvider1;
        public DrawContour()
        {
            InitializeComponent();

            aHelpProvider1.HelpNamespace = System.IO.Path.Combine(ComTool.MyApplication.StartupPath, Resource.GetString("contwin.chm"));
            aHelpProvider1.SetHelpKeyword(this, "contwin_htm\\dpdraw.htm");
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
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(DrawContour));
            this.label1 = new System.Windows.Forms.Label();
            this.aContourTextBox = new System.Windows.Forms.TextBox();
            this.aBrowseButton2 = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.aTitieTextBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.aTitleXTextBox = new System.Windows.Forms.TextBox();
            this.aTitleYTextBox = new System.Windows.Forms.TextBox();
            this.aTitleSizeTextBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.aXMinTextBox = new System.Windows.Forms.TextBox();
            this.aXMaxTextBox = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.aYMinTextBox = new System.Windows.Forms.TextBox();
            this.aYMaxTextBox = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.aScaleTextBox = new System.Windows.Forms.TextBox();
            this.aAutoScaleButton = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.aMoveXTextBox = new System.Windows.Forms.TextBox();
            this.aMoveYTextBox = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.aNDirXTextBox = new System.Windows.Forms.TextBox();
            this.aNDirYTextBox = new System.Windows.Forms.TextBox();
            this.aAngleTextBox = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.aScaleXTextBox = new System.Windows.Forms.TextBox();
            this.aScaleYTextBox = new System.Windows.Forms.TextBox();
            this.aScaleLengthTextBox = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.aHeightTextBox = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.aA4LRadioButton = new System.Windows.Forms.RadioButton();
            this.aA4PRadioButton = new System.Windows.Forms.RadioButton();
            this.aA3LRadioButton = new System.Windows.Forms.RadioButton();
            this.aA3PRadioButton = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.aPositionRadioButton1 = new System.Windows.Forms.RadioButton();
            this.aPositionRadioButton2 = new System.Windows.Forms.RadioButton();
            this.aPositionRadioButton3 = new System.Windows.Forms.RadioButton();
            this.label11 = new System.Windows.Forms.Label();
            this.aContourValueListBox = new System.Windows.Forms.ListBox();
            this.aToRightButton = new System.Windows.Forms.Button();
            this.aAllToRightButton = new System.Windows.Forms.Button();
            this.aToLeftButton = new System.Windows.Forms.Button();
            this.aAllToLeftButton = new System.Windows.Forms.Button();
            this.label12 = new System.Windows.Forms.Label();
            this.aContourValueListView = new System.Windows.Forms.ListView();
            this.aCheckedButton = new System.Windows.Forms.Button();
            this.aUnCheckedButton = new System.Windows.Forms.Button();
            this.aOKButton = new System.Windows.Forms.Button();
            this.aCancelButton = new System.Windows.Forms.Button();
            this.aHelpButton = new System.Windows.Forms.Button();
            this.aOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.aHelpProvider1 = new System.Windows.Forms.HelpProvider();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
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
            // aBrowseButton2
            // 
            resources.ApplyResources(this.aBrowseButton2, "aBrowseButton2");
            this.aBrowseButton2.Name = "aBrowseButton2";
            this.aHelpProvider1.SetShowHelp(this.aBrowseButton2, ((bool)(resources.GetObject("aBrowseButton2.ShowHelp"))));
            this.aBrowseButton2.Click += new System.EventHandler(this.aBrowseButton2_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.aHelpProvider1.SetShowHelp(this.label2, ((bool)(resources.GetObject("label2.ShowHelp"))));
            // 
            // aTitieTextBox
            // 
            resources.ApplyResources(this.aTitieTextBox, "aTitieTextBox");
            this.aTitieTextBox.Name = "aTitieTextBox";
            this.aHelpProvider1.SetShowHelp(this.aTitieTextBox, ((bool)(resources.GetObject("aTitieTextBox.ShowHelp"))));
            this.aTitieTextBox.Enter += new System.EventHandler(this.aTextBox_Enter);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            this.aHelpProvider1.SetShowHelp(this.label3, ((bool)(resources.GetObject("label3.ShowHelp"))));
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
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            this.aHelpProvider1.SetShowHelp(this.label4, ((bool)(resources.GetObject("label4.ShowHelp"))));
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
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            this.aHelpProvider1.SetShowHelp(this.label5, ((bool)(resources.GetObject("label5.ShowHelp"))));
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
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            this.aHelpProvider1.SetShowHelp(this.label6, ((bool)(resources.GetObject("label6.ShowHelp"))));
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
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            this.aHelpProvider1.SetShowHelp(this.label7, ((bool)(resources.GetObject("label7.ShowHelp"))));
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
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            this.aHelpProvider1.SetShowHelp(this.label8, ((bool)(resources.GetObject("label8.ShowHelp"))));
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
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            this.aHelpProvider1.SetShowHelp(this.label9, ((bool)(resources.GetObject("label9.ShowHelp"))));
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
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            this.aHelpProvider1.SetShowHelp(this.label10, ((bool)(resources.GetObject("label10.ShowHelp"))));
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
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.aPositionRadioButton1);
            this.groupBox2.Controls.Add(this.aPositionRadioButton2);
            this.groupBox2.Controls.Add(this.aPositionRadioButton3);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.aHelpProvider1.SetShowHelp(this.groupBox2, ((bool)(resources.GetObject("groupBox2.ShowHelp"))));
            // 
            // aPositionRadioButton1
            // 
            resources.ApplyResources(this.aPositionRadioButton1, "aPositionRadioButton1");
            this.aPositionRadioButton1.Name = "aPositionRadioButton1";
            this.aHelpProvider1.SetShowHelp(this.aPositionRadioButton1, ((bool)(resources.GetObject("aPositionRadioButton1.ShowHelp"))));
            this.aPositionRadioButton1.Checked = true;
            // 
            // aPositionRadioButton2
            // 
            resources.ApplyResources(this.aPositionRadioButton2, "aPositionRadioButton2");
            this.aPositionRadioButton2.Name = "aPositionRadioButton2";
            this.aHelpProvider1.SetShowHelp(this.aPositionRadioButton2, ((bool)(resources.GetObject("aPositionRadioButton2.ShowHelp"))));
            // 
            // aPositionRadioButton3
            // 
            resources.ApplyResources(this.aPositionRadioButton3, "aPositionRadioButton3");
            this.aPositionRadioButton3.Name = "aPositionRadioButton3";
            this.aHelpProvider1.SetShowHelp(this.aPositionRadioButton3, ((bool)(resources.GetObject("aPositionRadioButton3.ShowHelp"))));
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            this.aHelpProvider1.SetShowHelp(this.label11, ((bool)(resources.GetObject("label11.ShowHelp"))));
            // 
            // aContourValueListBox
            // 
            resources.ApplyResources(this.aContourValueListBox, "aContourValueListBox");
            this.aContourValueListBox.Name = "aContourValueListBox";
            this.aHelpProvider1.SetShowHelp(this.aContourValueListBox, ((bool)(resources.GetObject("aContourValueListBox.ShowHelp"))));
            this.aContourValueListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.aContourValueListBox.SelectedIndexChanged += new System.EventHandler(this.aContourValueListBox_SelectedIndexChanged);
            // 
            // aToRightButton
            // 
            resources.ApplyResources(this.aToRightButton, "aToRightButton");
            this.aToRightButton.Name = "aToRightButton";
            this.aHelpProvider1.SetShowHelp(this.aToRightButton, ((bool)(resources.GetObject("aToRightButton.ShowHelp"))));
            this.aToRightButton.Click += new System.EventHandler(this.aToRightButton_Click);
            // 
            // aAllToRightButton
            // 
            resources.ApplyResources(this.aAllToRightButton, "aAllToRightButton");
            this.aAllToRightButton.Name = "aAllToRightButton";
            this.aHelpProvider1.SetShowHelp(this.aAllToRightButton, ((bool)(resources.GetObject("aAllToRightButton.ShowHelp"))));
            this.aAllToRightButton.Click += new System.EventHandler(this.aAllToRightButton_Click);
            // 
            // aToLeftButton
            // 
            resources.ApplyResources(this.aToLeftButton, "aToLeftButton");
            this.aToLeftButton.Name = "aToLeftButton";
            this.aHelpProvider1.SetShowHelp(this.aToLeftButton, ((bool)(resources.GetObject("aToLeftButton.ShowHelp"))));
            this.aToLeftButton.Click += new System.EventHandler(this.aToLeftButton_Click);
            // 
            // aAllToLeftButton
            // 
            resources.ApplyResources(this.aAllToLeftButton, "aAllToLeftButton");
            this.aAllToLeftButton.Name = "aAllToLeftButton";
            this.aHelpProvider1.SetShowHelp(this.aAllToLeftButton, ((bool)(resources.GetObject("aAllToLeftButton.ShowHelp"))));
            this.aAllToLeftButton.Click += new System.EventHandler(this.aAllToLeftButton_Click);
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            this.aHelpProvider1.SetShowHelp(this.label12, ((bool)(resources.GetObject("label12.ShowHelp"))));
            // 
            // aContourValueListView
            // 
            resources.ApplyResources(this.aContourValueListView, "aContourValueListView");
            this.aContourValueListView.Name = "aContourValueListView";
            this.aHelpProvider1.SetShowHelp(this.aContourValueListView, ((bool)(resources.GetObject("aContourValueListView.ShowHelp"))));
            this.aContourValueListView.CheckBoxes = true;
            this.aContourValueListView.View = System.Windows.Forms.View.List;
            this.aContourValueListView.HideSelection = false;
            this.aContourValueListView.SelectedIndexChanged += new System.EventHandler(this.aContourValueListView_SelectedIndexChanged);
            // 
            // aCheckedButton
            // 
            resources.ApplyResources(this.aCheckedButton, "aCheckedButton");
            this.aCheckedButton.Name = "aCheckedButton";
            this.aHelpProvider1.SetShowHelp(this.aCheckedButton, ((bool)(resources.GetObject("aCheckedButton.ShowHelp"))));
            this.aCheckedButton.Click += new System.EventHandler(this.aCheckedButton_Click);
            // 
            // aUnCheckedButton
            // 
            resources.ApplyResources(this.aUnCheckedButton, "aUnCheckedButton");
            this.aUnCheckedButton.Name = "aUnCheckedButton";
            this.aHelpProvider1.SetShowHelp(this.aUnCheckedButton, ((bool)(resources.GetObject("aUnCheckedButton.ShowHelp"))));
            this.aUnCheckedButton.Click += new System.EventHandler(this.aUnCheckedButton_Click);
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
            // DrawContour
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.label1);
            this.Controls.Add(this.aContourTextBox);
            this.Controls.Add(this.aBrowseButton2);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.aTitieTextBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.aTitleXTextBox);
            this.Controls.Add(this.aTitleYTextBox);
            this.Controls.Add(this.aTitleSizeTextBox);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.aXMinTextBox);
            this.Controls.Add(this.aXMaxTextBox);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.aYMinTextBox);
            this.Controls.Add(this.aYMaxTextBox);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.aScaleTextBox);
            this.Controls.Add(this.aAutoScaleButton);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.aMoveXTextBox);
            this.Controls.Add(this.aMoveYTextBox);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.aNDirXTextBox);
            this.Controls.Add(this.aNDirYTextBox);
            this.Controls.Add(this.aAngleTextBox);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.aScaleXTextBox);
            this.Controls.Add(this.aScaleYTextBox);
            this.Controls.Add(this.aScaleLengthTextBox);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.aHeightTextBox);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.aContourValueListBox);
            this.Controls.Add(this.aToRightButton);
            this.Controls.Add(this.aAllToRightButton);
            this.Controls.Add(this.aToLeftButton);
            this.Controls.Add(this.aAllToLeftButton);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.aContourValueListView);
            this.Controls.Add(this.aCheckedButton);
            this.Controls.Add(this.aUnCheckedButton);
            this.Controls.Add(this.aOKButton);
            this.Controls.Add(this.aCancelButton);
            this.Controls.Add(this.aHelpButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DrawContour";
            this.aHelpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.DrawContour_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
