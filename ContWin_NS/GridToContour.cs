/*
 * Collects a grid file, an output contour file, optional rotation-angle and boundary values and a
 * set of contour levels, then runs mkcont.exe to draw the contour and can open the result in
 * EditContour.exe. Settings persist as a flat list of lines in an ini file: the seven text boxes
 * in a fixed order, two check flags stored as "1" or "0", then the contour values. On load the
 * preset ini beside the executable is read first and the user ini second, and the user file's
 * lines replace the preset's. Contour levels live in a SortedList keyed by double, which keeps
 * them ascending and unique with at most 200 entries; the list box is always rebuilt from it, so
 * both share the same indices. WorkFolderPath and IniFolderPath have to be set before the form
 * loads, because Load reads myIniFilePath.
 */
namespace ContWin_NS
{
  using System;
  using System.Collections.Generic;
  using System.Collections.Specialized;
  using System.ComponentModel;
  using System.Diagnostics;
  using System.IO;
  using System.Text;
  using System.Windows.Forms;
  using ComTool;
  using ContWinTool;
  /// <summary>
  /// コンター図作成機能
  /// </summary>
  public class GridToContour : Form
  {
    /// <summary>
    /// Selects which checks BuildControlInfos prepares: Add checks the level range and the pitch,
    /// Make checks the angle and the boundary values.
    /// </summary>
    private enum StageEnum { Add, Make, };
    private Label label1;
    private Button aOKButton;
    private Button aCancelButton;
    private OpenFileDialog aOpenFileDialog;
    private Label label2;
    private Label label3;
    private HelpProvider aHelpProvider1;
    private Button aHelpButton;
    private TextBox aGridTextBox;
    private TextBox aContourTextBox;
    private Button aBrowseButton1;
    private Button aBrowseButton2;
    private TextBox aAngleTextBox;
    private Label label34;
    private Label label35;
    private Label label36;
    private GroupBox groupBox1;
    private CheckBox aSettingCheckBox;
    private ListBox aContourValueListBox;
    private Button aViewButton;
    private Button aAddButton;
    private Button aDeleteButton;
    private Label label6;
    private Label label26;
    private TextBox aMaxTextBox;
    private TextBox aMinTextBox;
    internal TextBox aRankMaxTextBox;
    private Label label7;
    internal TextBox aRankMinTextBox;
    private Label Label32;
    private Label label8;
    internal TextBox aPitchTextBox;
    private Button aClearButton;
    private Label label4;
    private Label label5;
    private CheckBox aBoundaryCheckBox;
    private TextBox aBoundaryTextBox;
    /// <summary>
    /// 必要なデザイナ変数です。
    /// </summary>
    private System.ComponentModel.Container components = null;
    // コンター値最大登録数
    private const int MaxContourValues = 200;

    /// <summary>
    /// Passed unquoted as the last argument to EditContour.exe in aViewButton_Click.
    /// </summary>
    private const string startString = "/clib20080904";

    /// <summary>
    /// Localized message and label strings are looked up by key through ContWin.Resource.
    /// </summary>
    private System.Resources.ResourceManager Resource
    {
      get { return ContWin.Resource; }
    }
    /// <summary>
    /// Culture name such as "en-US"; the full name goes to EditContour.exe, and only its first two
    /// characters ("en") go into the control file.
    /// </summary>
    private string myLanguage
    {
      get { return System.Windows.Forms.Application.CurrentCulture.Name; }
    }
    /// <summary>
    /// 作業フォルダのパス
    /// </summary>
    public string myWorkFolderPath = "";
    /// <summary>
    /// iniファイルがあるフォルダのパス
    /// </summary>
    public string myIniFolderPath = "";
    /// <summary>
    /// プリセットで読み込むiniファイルのファイルパス
    /// </summary>
    public string myPreSetIniFilePath = string.Format("{0}\\{1}",ComTool.MyApplication.StartupPath, "GridtoContour.ini");
    /// <summary>
    /// GridToContour処理用の値
    /// </summary>
    public StringCollection myGridtoContourValues = new StringCollection();
    // TextBoxリスト
    private List<TextBox> myTextBoxList = new List<TextBox>();
    // コンター値情報
    // [SortedList<Key,Value>]
    //   Key   : 同一コンター値の存在チェック用(double型)
    //   Value : コンター値(stlingで保存(書式付きでコントロールに表示する為))
    private SortedList<double, string> myContourValueList
      = new SortedList<double, string>();
    // 格子データ情報
    private GridInfo myGridInfo = new ContWinTool.GridInfo();
    // 無償の計測支援ソフトに含まれる
    private string myMakeContourExePath = string.Format("{0}\\mkcont.exe",ComTool.MyApplication.StartupPath);
    /// <summary>
    /// mkcont.exe is started with no arguments, so the form passes data through fixed files beside
    /// the executable: it writes this control file before the run.
    /// </summary>
    private string myMakeContourCtlPath = string.Format("{0}\\mkcont.ctl", ComTool.MyApplication.StartupPath);
    /// <summary>
    /// After mkcont.exe exits, the presence of this file is taken as failure, and its first line is
    /// shown to the user.
    /// </summary>
    private string myMakeContourErrPath = string.Format("{0}\\mkcont.err", ComTool.MyApplication.StartupPath);
    private string myViewContourExePath = string.Format("{0}\\EditContour.exe", ComTool.MyApplication.StartupPath);

    /// <summary>
    /// Rebuilt by BuildControlInfos on every validation and then checked as a whole by
    /// ControlInfo.IsValidated.
    /// </summary>
    private List<ControlInfo> myControlInfos = new List<ControlInfo>();
    /// <summary>
    /// Shift_JIS is used for the ini, control and error files alike, so every reader and writer of
    /// those files must use the same encoding.
    /// </summary>
    private readonly System.Text.Encoding Encoding = System.Text.Encoding.GetEncoding("Shift_JIS");

    #region コンストラクタ
    /// <summary>
    /// Wires up the form help: the help file name comes from the resources and is resolved against
    /// the startup folder, and it opens at a fixed topic.
    /// </summary>
    public GridToContour()
    {
      //
      // Windows フォーム デザイナ サポートに必要です。
      //
      InitializeComponent();
      //
      // HelpNSPath設定
      //
      string helpFilePath = Resource.GetString("contwin.chm");
      // Because the help file name is a resource string, each culture can point to a different
      // help file.
      this.aHelpProvider1.HelpNamespace = Path.Combine(ComTool.MyApplication.StartupPath, helpFilePath);
      //
      // HelpProvider設定
      //
      string helpKeyWord = "contwin_htm\\dpmtoc.htm";
      this.aHelpProvider1.SetHelpKeyword(this, helpKeyWord);
      this.aHelpProvider1.SetHelpNavigator(this, HelpNavigator.Topic);

    }
    #endregion コンストラクタ

    #region Dispose
    /// <summary>
    /// Releases designer components when disposing managed resources, then lets the base Form
    /// dispose the rest.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // コンポーネントの後始末
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }
    #endregion Dispose

    #region Windows フォーム デザイナで生成されたコード
    /// <summary>
    /// デザイナ サポートに必要なメソッドです。
    /// このメソッドの内容をコード エディタで変更しないでください。
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GridToContour));
      this.label1 = new System.Windows.Forms.Label();
      this.aGridTextBox = new System.Windows.Forms.TextBox();
      this.aOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
      this.aOKButton = new System.Windows.Forms.Button();
      this.aCancelButton = new System.Windows.Forms.Button();
      this.aBrowseButton1 = new System.Windows.Forms.Button();
      this.aBrowseButton2 = new System.Windows.Forms.Button();
      this.aContourTextBox = new System.Windows.Forms.TextBox();
      this.label2 = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.aHelpProvider1 = new System.Windows.Forms.HelpProvider();
      this.aHelpButton = new System.Windows.Forms.Button();
      this.aAngleTextBox = new System.Windows.Forms.TextBox();
      this.label34 = new System.Windows.Forms.Label();
      this.label35 = new System.Windows.Forms.Label();
      this.label36 = new System.Windows.Forms.Label();
      this.aSettingCheckBox = new System.Windows.Forms.CheckBox();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.aRankMaxTextBox = new System.Windows.Forms.TextBox();
      this.label7 = new System.Windows.Forms.Label();
      this.aRankMinTextBox = new System.Windows.Forms.TextBox();
      this.Label32 = new System.Windows.Forms.Label();
      this.label8 = new System.Windows.Forms.Label();
      this.aPitchTextBox = new System.Windows.Forms.TextBox();
      this.aMaxTextBox = new System.Windows.Forms.TextBox();
      this.aMinTextBox = new System.Windows.Forms.TextBox();
      this.label26 = new System.Windows.Forms.Label();
      this.aContourValueListBox = new System.Windows.Forms.ListBox();
      this.aAddButton = new System.Windows.Forms.Button();
      this.aDeleteButton = new System.Windows.Forms.Button();
      this.label6 = new System.Windows.Forms.Label();
      this.aClearButton = new System.Windows.Forms.Button();
      this.aViewButton = new System.Windows.Forms.Button();
      this.aBoundaryCheckBox = new System.Windows.Forms.CheckBox();
      this.aBoundaryTextBox = new System.Windows.Forms.TextBox();
      this.label4 = new System.Windows.Forms.Label();
      this.label5 = new System.Windows.Forms.Label();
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
      this.aGridTextBox.TextChanged += new System.EventHandler(this.aGridTextBox_TextChanged);
      this.aGridTextBox.Enter += new System.EventHandler(this.aTextBox_Enter);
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
      // aBrowseButton2
      // 
      resources.ApplyResources(this.aBrowseButton2, "aBrowseButton2");
      this.aBrowseButton2.Name = "aBrowseButton2";
      this.aHelpProvider1.SetShowHelp(this.aBrowseButton2, ((bool)(resources.GetObject("aBrowseButton2.ShowHelp"))));
      this.aBrowseButton2.Click += new System.EventHandler(this.aBrowseButton2_Click);
      // 
      // aContourTextBox
      // 
      resources.ApplyResources(this.aContourTextBox, "aContourTextBox");
      this.aContourTextBox.Name = "aContourTextBox";
      this.aHelpProvider1.SetShowHelp(this.aContourTextBox, ((bool)(resources.GetObject("aContourTextBox.ShowHelp"))));
      this.aContourTextBox.TextChanged += new System.EventHandler(this.aContourTextBox_TextChanged);
      this.aContourTextBox.Enter += new System.EventHandler(this.aTextBox_Enter);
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
      // aHelpButton
      // 
      resources.ApplyResources(this.aHelpButton, "aHelpButton");
      this.aHelpButton.Name = "aHelpButton";
      this.aHelpProvider1.SetShowHelp(this.aHelpButton, ((bool)(resources.GetObject("aHelpButton.ShowHelp"))));
      this.aHelpButton.Click += new System.EventHandler(this.aHelpButton_Click);
      // 
      // aAngleTextBox
      // 
      resources.ApplyResources(this.aAngleTextBox, "aAngleTextBox");
      this.aAngleTextBox.Name = "aAngleTextBox";
      this.aHelpProvider1.SetShowHelp(this.aAngleTextBox, ((bool)(resources.GetObject("aAngleTextBox.ShowHelp"))));
      this.aAngleTextBox.Enter += new System.EventHandler(this.aTextBox_Enter);
      // 
      // label34
      // 
      resources.ApplyResources(this.label34, "label34");
      this.label34.Name = "label34";
      this.aHelpProvider1.SetShowHelp(this.label34, ((bool)(resources.GetObject("label34.ShowHelp"))));
      // 
      // label35
      // 
      resources.ApplyResources(this.label35, "label35");
      this.label35.Name = "label35";
      this.aHelpProvider1.SetShowHelp(this.label35, ((bool)(resources.GetObject("label35.ShowHelp"))));
      // 
      // label36
      // 
      resources.ApplyResources(this.label36, "label36");
      this.label36.Name = "label36";
      this.aHelpProvider1.SetShowHelp(this.label36, ((bool)(resources.GetObject("label36.ShowHelp"))));
      // 
      // aSettingCheckBox
      // 
      resources.ApplyResources(this.aSettingCheckBox, "aSettingCheckBox");
      this.aSettingCheckBox.Name = "aSettingCheckBox";
      this.aHelpProvider1.SetShowHelp(this.aSettingCheckBox, ((bool)(resources.GetObject("aSettingCheckBox.ShowHelp"))));
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.aRankMaxTextBox);
      this.groupBox1.Controls.Add(this.label7);
      this.groupBox1.Controls.Add(this.aRankMinTextBox);
      this.groupBox1.Controls.Add(this.Label32);
      this.groupBox1.Controls.Add(this.label8);
      this.groupBox1.Controls.Add(this.aPitchTextBox);
      this.groupBox1.Controls.Add(this.aMaxTextBox);
      this.groupBox1.Controls.Add(this.aMinTextBox);
      this.groupBox1.Controls.Add(this.label26);
      this.groupBox1.Controls.Add(this.aContourValueListBox);
      this.groupBox1.Controls.Add(this.aAddButton);
      this.groupBox1.Controls.Add(this.aDeleteButton);
      this.groupBox1.Controls.Add(this.label6);
      this.groupBox1.Controls.Add(this.aClearButton);
      resources.ApplyResources(this.groupBox1, "groupBox1");
      this.groupBox1.Name = "groupBox1";
      this.aHelpProvider1.SetShowHelp(this.groupBox1, ((bool)(resources.GetObject("groupBox1.ShowHelp"))));
      this.groupBox1.TabStop = false;
      // 
      // aRankMaxTextBox
      // 
      resources.ApplyResources(this.aRankMaxTextBox, "aRankMaxTextBox");
      this.aRankMaxTextBox.Name = "aRankMaxTextBox";
      this.aHelpProvider1.SetShowHelp(this.aRankMaxTextBox, ((bool)(resources.GetObject("aRankMaxTextBox.ShowHelp"))));
      this.aRankMaxTextBox.Tag = "5";
      this.aRankMaxTextBox.Enter += new System.EventHandler(this.aTextBox_Enter);
      // 
      // label7
      // 
      resources.ApplyResources(this.label7, "label7");
      this.label7.Name = "label7";
      this.aHelpProvider1.SetShowHelp(this.label7, ((bool)(resources.GetObject("label7.ShowHelp"))));
      // 
      // aRankMinTextBox
      // 
      resources.ApplyResources(this.aRankMinTextBox, "aRankMinTextBox");
      this.aRankMinTextBox.Name = "aRankMinTextBox";
      this.aHelpProvider1.SetShowHelp(this.aRankMinTextBox, ((bool)(resources.GetObject("aRankMinTextBox.ShowHelp"))));
      this.aRankMinTextBox.Tag = "5";
      this.aRankMinTextBox.Enter += new System.EventHandler(this.aTextBox_Enter);
      // 
      // Label32
      // 
      resources.ApplyResources(this.Label32, "Label32");
      this.Label32.Name = "Label32";
      this.aHelpProvider1.SetShowHelp(this.Label32, ((bool)(resources.GetObject("Label32.ShowHelp"))));
      // 
      // label8
      // 
      this.label8.AllowDrop = true;
      resources.ApplyResources(this.label8, "label8");
      this.label8.Name = "label8";
      this.aHelpProvider1.SetShowHelp(this.label8, ((bool)(resources.GetObject("label8.ShowHelp"))));
      // 
      // aPitchTextBox
      // 
      resources.ApplyResources(this.aPitchTextBox, "aPitchTextBox");
      this.aPitchTextBox.Name = "aPitchTextBox";
      this.aHelpProvider1.SetShowHelp(this.aPitchTextBox, ((bool)(resources.GetObject("aPitchTextBox.ShowHelp"))));
      this.aPitchTextBox.Tag = "5";
      this.aPitchTextBox.Enter += new System.EventHandler(this.aTextBox_Enter);
      // 
      // aMaxTextBox
      // 
      resources.ApplyResources(this.aMaxTextBox, "aMaxTextBox");
      this.aMaxTextBox.Name = "aMaxTextBox";
      this.aMaxTextBox.ReadOnly = true;
      this.aHelpProvider1.SetShowHelp(this.aMaxTextBox, ((bool)(resources.GetObject("aMaxTextBox.ShowHelp"))));
      // 
      // aMinTextBox
      // 
      resources.ApplyResources(this.aMinTextBox, "aMinTextBox");
      this.aMinTextBox.Name = "aMinTextBox";
      this.aMinTextBox.ReadOnly = true;
      this.aHelpProvider1.SetShowHelp(this.aMinTextBox, ((bool)(resources.GetObject("aMinTextBox.ShowHelp"))));
      // 
      // label26
      // 
      resources.ApplyResources(this.label26, "label26");
      this.label26.Name = "label26";
      this.aHelpProvider1.SetShowHelp(this.label26, ((bool)(resources.GetObject("label26.ShowHelp"))));
      // 
      // aContourValueListBox
      // 
      resources.ApplyResources(this.aContourValueListBox, "aContourValueListBox");
      this.aContourValueListBox.Name = "aContourValueListBox";
      this.aContourValueListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
      this.aHelpProvider1.SetShowHelp(this.aContourValueListBox, ((bool)(resources.GetObject("aContourValueListBox.ShowHelp"))));
      // 
      // aAddButton
      // 
      resources.ApplyResources(this.aAddButton, "aAddButton");
      this.aAddButton.Name = "aAddButton";
      this.aHelpProvider1.SetShowHelp(this.aAddButton, ((bool)(resources.GetObject("aAddButton.ShowHelp"))));
      this.aAddButton.Click += new System.EventHandler(this.aAddButton_Click);
      // 
      // aDeleteButton
      // 
      resources.ApplyResources(this.aDeleteButton, "aDeleteButton");
      this.aDeleteButton.Name = "aDeleteButton";
      this.aHelpProvider1.SetShowHelp(this.aDeleteButton, ((bool)(resources.GetObject("aDeleteButton.ShowHelp"))));
      this.aDeleteButton.Click += new System.EventHandler(this.aDeleteButton_Click);
      // 
      // label6
      // 
      resources.ApplyResources(this.label6, "label6");
      this.label6.Name = "label6";
      this.aHelpProvider1.SetShowHelp(this.label6, ((bool)(resources.GetObject("label6.ShowHelp"))));
      // 
      // aClearButton
      // 
      resources.ApplyResources(this.aClearButton, "aClearButton");
      this.aClearButton.Name = "aClearButton";
      this.aHelpProvider1.SetShowHelp(this.aClearButton, ((bool)(resources.GetObject("aClearButton.ShowHelp"))));
      this.aClearButton.Click += new System.EventHandler(this.aClearButton_Click);
      // 
      // aViewButton
      // 
      resources.ApplyResources(this.aViewButton, "aViewButton");
      this.aViewButton.Name = "aViewButton";
      this.aHelpProvider1.SetShowHelp(this.aViewButton, ((bool)(resources.GetObject("aViewButton.ShowHelp"))));
      this.aViewButton.Click += new System.EventHandler(this.aViewButton_Click);
      // 
      // aBoundaryCheckBox
      // 
      resources.ApplyResources(this.aBoundaryCheckBox, "aBoundaryCheckBox");
      this.aBoundaryCheckBox.Name = "aBoundaryCheckBox";
      this.aHelpProvider1.SetShowHelp(this.aBoundaryCheckBox, ((bool)(resources.GetObject("aBoundaryCheckBox.ShowHelp"))));
      // 
      // aBoundaryTextBox
      // 
      resources.ApplyResources(this.aBoundaryTextBox, "aBoundaryTextBox");
      this.aBoundaryTextBox.Name = "aBoundaryTextBox";
      this.aHelpProvider1.SetShowHelp(this.aBoundaryTextBox, ((bool)(resources.GetObject("aBoundaryTextBox.ShowHelp"))));
      this.aBoundaryTextBox.Enter += new System.EventHandler(this.aTextBox_Enter);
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
      // GridToContour
      // 
      resources.ApplyResources(this, "$this");
      this.Controls.Add(this.aSettingCheckBox);
      this.Controls.Add(this.aAngleTextBox);
      this.Controls.Add(this.aGridTextBox);
      this.Controls.Add(this.aContourTextBox);
      this.Controls.Add(this.label34);
      this.Controls.Add(this.label35);
      this.Controls.Add(this.label36);
      this.Controls.Add(this.aHelpButton);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.aBrowseButton1);
      this.Controls.Add(this.aOKButton);
      this.Controls.Add(this.aCancelButton);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.aBrowseButton2);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.label3);
      this.Controls.Add(this.aViewButton);
      this.Controls.Add(this.aBoundaryCheckBox);
      this.Controls.Add(this.aBoundaryTextBox);
      this.Controls.Add(this.label4);
      this.Controls.Add(this.label5);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "GridtoContour";
      this.aHelpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
      this.Load += new System.EventHandler(this.GridToContour_Load);
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion Windows フォーム デザイナで生成されたコード

    #region 初期設定
    /// <summary>
    /// 作業フォルダのパス。
    /// </summary>
    public string WorkFolderPath
    {
      // Write-only; used as the starting folder for both browse dialogs when the text box holds no
      // valid path.
      set { myWorkFolderPath = value; }
    }
    /// <summary>
    /// iniファイルのフォルダパス。
    /// </summary>
    public string IniFolderPath
    {
      // Write-only; if left empty, myIniFilePath becomes "\GridtoContour.ini", a path rooted at
      // the current drive.
      set { myIniFolderPath = value; }
    }
    /// <summary>
    /// iniファイルのフルパス。
    /// </summary>
    public string myIniFilePath
    {
      // Built on each read, so a change to IniFolderPath takes effect at the next load or save.
      get { return string.Format("{0}\\{1}", myIniFolderPath, "GridtoContour.ini"); }
    }
    /// <summary>
    /// コンター値をコントロールに表示する処理。
    /// </summary>
    private void BuildaContourValueListBox()
    {
      //
      // コンター値表示
      //
      this.aContourValueListBox.Items.Clear();
      // Values come out in ascending key order, so list box index i matches SortedList index i;
      // aDeleteButton_Click depends on this.
      foreach (string str in myContourValueList.Values)
      {
        this.aContourValueListBox.Items.Add(str);
      }
    }
    /// <summary>
    /// iniファイル読み込み処理
    /// </summary>
    /// <param name="aIniFilePath">iniファイルのファイルパス</param>
    public void LoadIniFile(string aIniFilePath)
    {
      // iniファイルを読み込む
      try
      {
        // Any failure, including a missing file, is swallowed, and myGridtoContourValues keeps
        // what it held; a missing user ini therefore leaves the preset values in place.
        using (FileStream fs = new FileStream(aIniFilePath, FileMode.Open, FileAccess.Read))
        using (StreamReader sr = new StreamReader(fs, Encoding))
        {
          string str = "";
          int idx = 0;
          while ((str = sr.ReadLine()) != null)
          {
            // Existing entries are overwritten and extra lines appended. Lines past the end of
            // this file are removed below, so the user's file replaces the preset's values.
            if (myGridtoContourValues.Count > idx)
            {
              myGridtoContourValues[idx] = str;
            }
            else
            {
              myGridtoContourValues.Add(str);
            }
            idx++;
          }
          while (myGridtoContourValues.Count > idx) myGridtoContourValues.RemoveAt(idx);
        }
      }
      catch
      {
      }
    }
    /// <summary>
    /// iniファイル出力処理
    /// </summary>
    public void SaveIniFile()
    {
      // Overwrites the user ini with no catch, so an I/O error propagates to aOKButton_Click.
      using (StreamWriter sw = new StreamWriter(myIniFilePath, false, Encoding))
      {
        for (int i = 0; i < myGridtoContourValues.Count; i++)
        {
          string str = myGridtoContourValues[i];
          sw.WriteLine(str);
        }
      }
    }
    /// <summary>
    /// 初期化処理
    /// </summary>
    private void GridToContour_Load(object sender, EventArgs e)
    {
      //
      // プリセットのiniファイルを読み込む
      //
      LoadIniFile(myPreSetIniFilePath);
      // 
      // GridToContourのiniファイルを読み込む
      //
      LoadIniFile(myIniFilePath);
      //
      // TextBoxリスト
      //
      myTextBoxList.Add(this.aGridTextBox);
      // The order of these additions fixes the ini layout: 0 grid, 1 contour, 2 angle, 3 boundary,
      // 4 level min, 5 level max, 6 pitch. aOKButton_Click writes the lines back in the same
      // order.
      myTextBoxList.Add(this.aContourTextBox);
      myTextBoxList.Add(this.aAngleTextBox);
      myTextBoxList.Add(this.aBoundaryTextBox);
      myTextBoxList.Add(this.aRankMinTextBox);
      myTextBoxList.Add(this.aRankMaxTextBox);
      myTextBoxList.Add(this.aPitchTextBox);
      //
      // 編集ボタンはEnableにしない
      //
      this.aViewButton.Enabled = false;
      //
      // myGridtoContourValuesからControlsの値、コンター値をセットする
      //
      for (int i = 0; i < myGridtoContourValues.Count; i++)
      {
        if (i < myTextBoxList.Count)
        {
          // TextBoxリスト
          myTextBoxList[i].Text = myGridtoContourValues[i];
        }
        else if (i == myTextBoxList.Count)
        {
          // CheckBox
          aSettingCheckBox.Checked = (myGridtoContourValues[i] == "1");
        }
        else if (i == myTextBoxList.Count + 1)
        {
          // CheckBox
          aBoundaryCheckBox.Checked = (myGridtoContourValues[i] == "1");
        }
        else
        {
          // コンター値
          double key = MyConvert.ToDouble(myGridtoContourValues[i].ToString());
          // Duplicate values in the ini are skipped silently.
          if (!IsSameContourExist(key))
          {
            // A false result here means the 200-value cap was reached, so reading stops;
            // AddContour has already warned the user.
            if (!AddContour(key, myGridtoContourValues[i].ToString()))
            {
              break;
            }
          }
        }
      }
      //
      // コンター値表示
      //
      BuildaContourValueListBox();
      //
      // 回転角、境界線のTextBox初期化
      //
      if (!this.aSettingCheckBox.Checked)
      {
        // Any saved angle or boundary text is hidden when its option is unchecked.
        this.aAngleTextBox.Text = "";
      }
      if (!this.aBoundaryCheckBox.Checked)
      {
        this.aBoundaryTextBox.Text = "";
      }
    }
    #endregion
    #region TextBox、OpenFileDialog
    /// <summary>
    /// 格子ファイルライト
    /// </summary>
    private void aBrowseButton1_Click(object sender, EventArgs e)
    {
      // The same dialog serves both browse buttons, so each handler resets every dialog property
      // it relies on.
      string allFileName = Resource.GetString("すべてのファイル");
      string fullPath = this.aGridTextBox.Text.Trim();
      this.aOpenFileDialog.Filter = "grid data files (*.mdt)|*.mdt|"+allFileName+" (*.*)|*.*";
      this.aOpenFileDialog.FilterIndex = 1;
      // If the box holds a valid path, the dialog opens on that file and folder; otherwise it
      // shows the extension pattern in the work folder.
      this.aOpenFileDialog.FileName = (FileTool.IsValidFilePath(fullPath)) ? fullPath : "*.mdt";
      this.aOpenFileDialog.InitialDirectory = (FileTool.IsValidFilePath(fullPath)) ? Path.GetDirectoryName(fullPath) : myWorkFolderPath;
      this.aOpenFileDialog.RestoreDirectory = true;
      // The grid file is an input and must exist; the contour browse below allows a file that does
      // not exist yet.
      this.aOpenFileDialog.CheckFileExists = true;
      this.aOpenFileDialog.Multiselect = false;
      if (this.aOpenFileDialog.ShowDialog() == DialogResult.OK)
      {
        // Setting Text raises aGridTextBox_TextChanged, which reads the grid range and enables or
        // disables OK.
        this.aGridTextBox.Text = this.aOpenFileDialog.FileName;
      }
    }
    /// <summary>
    /// コンターファイルライト
    /// </summary>
    private void aBrowseButton2_Click(object sender, EventArgs e)
    {
      string allFileName = Resource.GetString("すべてのファイル");
      string fullPath = this.aContourTextBox.Text.Trim();
      this.aOpenFileDialog.Filter = "contour files (*.con)|*.con|"+allFileName+ " (*.*)|*.*";
      this.aOpenFileDialog.FilterIndex = 1;
      this.aOpenFileDialog.FileName = (FileTool.IsValidFilePath(fullPath)) ? fullPath : "*.con";
      this.aOpenFileDialog.InitialDirectory = (FileTool.IsValidFilePath(fullPath)) ? Path.GetDirectoryName(fullPath) : myWorkFolderPath;
      this.aOpenFileDialog.RestoreDirectory = true;
      // The contour file is produced by mkcont.exe, so a new name must be accepted here.
      this.aOpenFileDialog.CheckFileExists = false;
      this.aOpenFileDialog.Multiselect = false;
      if (this.aOpenFileDialog.ShowDialog() == DialogResult.OK)
      {
        this.aContourTextBox.Text = this.aOpenFileDialog.FileName;
      }
    }
    #endregion TextBox、OpenFileDialog

    #region OK(チェック、mkcont.exe実行、EditContour.exe実行)
    // 処理ステージに応じた入力チェック情報を作成する。
    private void BuildControlInfos(StageEnum stage)
    {
      // The list is cleared first, so it holds only the checks for the current stage.
      myControlInfos.Clear();
      string str_Angle = ContWin.Resource.GetString("北の方向");
      string str_Rank = ContWin.Resource.GetString("コンター値");
      string str_Pitch = ContWin.Resource.GetString("コンター間隔");
      string str_boundary = ContWin.Resource.GetString("境界線");
      // With its option checked, each of the angle and boundary boxes gets the non-empty rule;
      // with it unchecked, each gets the rule that accepts an empty box.
      if (stage == StageEnum.Make)
      {
        if ( this.aSettingCheckBox.Checked)
        {
          myControlInfos.Add(new ControlInfo(this.aAngleTextBox, str_Angle, decimal.Zero, CheckMethods.FromToNotEmpty));
        }
        else
        {
          myControlInfos.Add(new ControlInfo(this.aAngleTextBox, str_Angle, decimal.Zero, CheckMethods.FromToEmpty));
        }
        if (this.aBoundaryCheckBox.Checked)
        {
          myControlInfos.Add(new ControlInfo(this.aBoundaryTextBox, str_boundary, decimal.Zero, CheckMethods.FromToNotEmpty));
        }
        else
        {
          myControlInfos.Add(new ControlInfo(this.aBoundaryTextBox, str_boundary, decimal.Zero, CheckMethods.FromToEmpty));
        }
        
      }
      else
      {
        // The minimum level is required, the maximum may be empty, and the pitch has its own range
        // rule.
        myControlInfos.Add(new ControlInfo(this.aRankMinTextBox, str_Rank, decimal.Zero, CheckMethods.FromToNotEmpty));
        myControlInfos.Add(new ControlInfo(this.aRankMaxTextBox, str_Rank, decimal.Zero, CheckMethods.FromToEmpty));
        myControlInfos.Add(new ControlInfo(this.aPitchTextBox, str_Pitch, decimal.Zero, CheckMethods.FromToGTZeroLTWidth));
      }
    }
    /// <summary>
    /// 入力値、処理ステージの組合せによりチェックする。 
    /// 【引数】
    /// stage：処理ステージ。
    ///        ⇒コンター値の追加:StageEnum.Add。
    ///        ⇒mkcont.exe実行:StageEnum.Make。
    /// 【戻り値】
    /// 戻り値: True  = エラーなし。
    ///         False = エラーあり。
    /// </summary>
    private bool IsValid(StageEnum stage)
    {
      //
      // 格子データファイル、コンターファイルの入力チェック。
      if (stage == StageEnum.Make)
      {
        // For Make, the grid file must exist and the contour name must be non-empty. The first
        // failure shows a warning, focuses that box and stops before the generic checks run.
        string str = this.aGridTextBox.Text.Trim();
        if (str == "")
        {
          MessageBox.Show(Resource.GetString("格子データファイルを指定してください。"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
          this.aGridTextBox.Focus();
          return false;
        }
        else
        {
          if (!File.Exists(str))
          {
            MessageBox.Show(Resource.GetString("格子データファイル名が間違っています。"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            this.aGridTextBox.Focus();
            return false;
          }
        }
        //
        str = this.aContourTextBox.Text.Trim();
        if (str == "")
        {
          MessageBox.Show(Resource.GetString("コンターファイルを指定してください。"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
          this.aContourTextBox.Focus();
          return false;
        }
      }
      //
      // 入力値及び処理モードによるチェック。
      BuildControlInfos(stage);
      // After a failed validation, ControlInfo.Message holds the text to show.
      if (!ControlInfo.IsValidated(myControlInfos))
      {
        MessageBox.Show(ControlInfo.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return false;
      }
      return true;
    }
    #endregion OK(チェック、mkcont.exe実行、EditContour.exe実行)

    #region コンター値登録、削除等の処理
    /// <summary>
    /// 同一コンター値が登録されているかチェックする 
    /// 【引数】
    /// aContourKey：コンター値(double型)。
    /// 【戻り値】
    /// 戻り値: True  = 登録されている。
    ///         False = 登録されていない。
    /// </summary>
    private bool IsSameContourExist(double aContourKey)
    {
      // The lookup is by exact double key, so values differing only by floating-point noise would
      // count as different; callers therefore derive keys from rounded text.
      if (myContourValueList.IndexOfKey(aContourKey) >= 0)
      {
        // 同一コンター値が既存のため処理しない。
        return true;
      }
      return false;
    }

    /// <summary>
    /// コンター値を登録する 
    /// 【引数】
    /// aContourKey   ：コンター値(double型)。同一コンター値チェック用に使う。
    /// aContourValue ：コンター値(stling型)。桁あふれが起りにくいようにstring型で保存する。
    ///                 またコントロールで書式付きで表示するため。
    /// 【戻り値】
    /// 戻り値: True  = 登録した。
    ///         False = 登録しなかった。
    /// </summary>
    private bool AddContour(double aContourKey, string aContourValue)
    {
      //
      // 同一コンター値が存在する場合
      //
      if (myContourValueList.IndexOfKey(aContourKey) >= 0)
      {
        // 同一コンター値が既存のため処理しない。
        return false;
      }
      //
      // コンター値最大登録数チェック
      //
      if (myContourValueList.Count >= MaxContourValues)
      {
        // Shown each time the cap is hit, but every caller stops looping on false, so each call
        // warns at most once.
        MessageBox.Show(Resource.GetString("コンターの登録個数の最大値を超えました。"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return false;
      }
      //
      // 処理OKならコンター値を追加する。
      //
      myContourValueList.Add(aContourKey, aContourValue);
      //
      // コンター値追加成功
      //
      return true;
    }

    /// <summary>
    /// 「追加」ボタンを押された場合の処理
    /// </summary>
    private void aAddButton_Click(object sender, EventArgs e)
    {
      //
      // 入力値及び処理モードによるチェック。
      if (!IsValid(StageEnum.Add))
      {
        return;
      }
      //
      // double型コンター値
      //
      double valueMin = MyConvert.ToDouble(this.aRankMinTextBox.Text);
      // An empty maximum collapses the range to one level at the minimum.
      double valueMax = this.aRankMaxTextBox.Text.Trim() == "" ? valueMin : MyConvert.ToDouble(this.aRankMaxTextBox.Text);
      double pitch = MyConvert.ToDouble(this.aPitchTextBox.Text);
      //
      // 同一コンター値チェック
      //
      int addedCnt = 0;
      // The decimal digits of each input decide how every generated level is formatted.
      int minDecimalDigitCnt = 0;
      int maxDecimalDigitCnt = 0;
      int pitchDecimalDigitCnt = 0;
      // 小数点以下の桁数を取る
      if (this.aRankMinTextBox.Text.IndexOf('.') >= 0)
      {
        // Counts the characters after the '.', ignoring trailing spaces. For example, "1.250"
        // gives 5 - (1 + 1) = 3.
        minDecimalDigitCnt = this.aRankMinTextBox.Text.TrimEnd().Length - (this.aRankMinTextBox.Text.IndexOf('.') + 1);
      }
      if (this.aRankMaxTextBox.Text.IndexOf('.') >= 0)
      {
        maxDecimalDigitCnt = this.aRankMaxTextBox.Text.TrimEnd().Length - (this.aRankMaxTextBox.Text.IndexOf('.') + 1);
      }
      if (this.aPitchTextBox.Text.IndexOf('.') >= 0)
      {
        pitchDecimalDigitCnt = this.aPitchTextBox.Text.TrimEnd().Length - (this.aPitchTextBox.Text.IndexOf('.') + 1);
      }
      string strContourFormat = "{0}";   //内部で使うコンター値のformat
      // The range uses whichever of min and max has more decimals. For example, min "0.5" and max
      // "10" gives 1.
      minDecimalDigitCnt = System.Math.Max(minDecimalDigitCnt, maxDecimalDigitCnt);    //最大値と最小値の小数点以下の桁数の大きい方を使う
      // Whichever is larger, range digits or pitch digits, wins. If they are equal and above zero
      // that count is used; if both are zero the plain "{0}" format stays.
      if (minDecimalDigitCnt > pitchDecimalDigitCnt
        && minDecimalDigitCnt > 0)
      {
        strContourFormat = "{0:f" + minDecimalDigitCnt.ToString() + "}";    //最小値と最大値の小数点以下の桁数がピッチより大きい場合
      }
      else if (pitchDecimalDigitCnt > minDecimalDigitCnt
        && pitchDecimalDigitCnt > 0)
      {
        strContourFormat = "{0:f" + pitchDecimalDigitCnt.ToString() + "}";    //ピッチの小数点以下の桁数が最小値と最大値より大きい場合
      }
      else if (minDecimalDigitCnt > 0)
      {
        strContourFormat = "{0:f" + minDecimalDigitCnt.ToString() + "}";    //小数点以下の桁数が等しい場合
      }

      // Levels step upward by repeated addition of the pitch. If the minimum exceeds the maximum,
      // nothing is added. For example, min 0, max 1, pitch "0.25" gives "0.00", "0.25", "0.50",
      // "0.75", "1.00".
      for (double rank = valueMin; rank <= valueMax; rank += pitch)
      {
        // Converting to decimal first rounds away binary noise before the fixed-point format is
        // applied.
        string rankStr = string.Format(strContourFormat, (decimal)rank);
        // The key is taken from the rounded text, not from rank, so drifted sums like
        // 0.30000000000000004 match an existing 0.3, also one loaded from the ini.
        double rankValue = Convert.ToDouble(rankStr);
        // Existing levels are skipped and not counted, so adding an overlapping range only fills
        // the gaps.
        if (IsSameContourExist(rankValue))
        {
          // 同一コンター値が既存のため処理しない。
          continue;
        }
        //
        // 上限以上であるため、追加が失敗したら
        //
        if (!AddContour(rankValue, rankStr))
        {
          // The cap was reached; the remaining levels are dropped.
          break;
        }
        addedCnt++;
      }
      //
      // コンター値登録コントロールの表示を更新する。
      //
      if (addedCnt > 0)
      {
        // The list box is redrawn only when at least one level was added.
        BuildaContourValueListBox();
      }
    }
    /// <summary>
    /// 選択しているコンター値を削除する
    /// </summary>
    private void aDeleteButton_Click(object sender, EventArgs e)
    {
      // Selected indices are removed from last to first, so each removal leaves the lower indices
      // still to be removed valid. For example, selecting {1, 3} removes 3 first, then 1.
      for (int i = this.aContourValueListBox.SelectedIndices.Count - 1; i >= 0; i--)
      {
        myContourValueList.RemoveAt(this.aContourValueListBox.SelectedIndices[i]);
      }
      // The list box is rebuilt so its indices line up with the SortedList again.
      BuildaContourValueListBox();
    }
    /// <summary>
    /// コンター値をクリアする
    /// </summary>
    private void aClearButton_Click(object sender, EventArgs e)
    {
      // Both the display and the backing list are cleared, keeping them in step.
      this.aContourValueListBox.Items.Clear();
      myContourValueList.Clear();
    }
    #endregion コンター値登録、削除等の処理

    #region 描く
    /// <summary>
    /// 無償の計測支援ソフトmkcont.exeに渡す制御情報をmkcont.ctlに保存する
    /// </summary>
    private void SaveControlFile()
    {
      // Control file lines, in order: the two-letter language, the grid path, the contour path, an
      // angle line, a boundary line, the level count, then one level per line.
      using (StreamWriter sw = new StreamWriter(myMakeContourCtlPath, false, Encoding))
      {
        sw.WriteLine(myLanguage.Substring(0, 2));
        sw.WriteLine(this.aGridTextBox.Text.Trim()); // 格子データのファイル名
        sw.WriteLine(this.aContourTextBox.Text.Trim()); // コンター
        if (this.aSettingCheckBox.Checked)
        {
          // The flag is right-aligned in 10 characters and the value is left-padded to 10. For
          // example, "45" gives "         1        45", 20 characters in all.
          sw.WriteLine(string.Format("{0,10:d}{1}", 1, this.aAngleTextBox.Text.Trim().PadLeft(10))); // 回転角あり
        }
        else
        {
          sw.WriteLine(string.Format("{0,10:d}", 0)); // 回転角なし
        }
        if (this.aBoundaryCheckBox.Checked)
        {
          sw.WriteLine(string.Format("{0,10:d}{1}", 1, this.aBoundaryTextBox.Text.Trim().PadLeft(10))); // 境界線あり
        }
        else
        {
          sw.WriteLine(string.Format("{0,10:d}", 0)); // 境界線なし
        }
        // The count and the levels come from the list box items, which hold the formatted text in
        // ascending order.
        sw.WriteLine(string.Format("{0,10:d}", this.aContourValueListBox.Items.Count));
        for (int i = 0; i < this.aContourValueListBox.Items.Count; i++)
        {
          sw.WriteLine(this.aContourValueListBox.Items[i].ToString());
        }
      }
    }
    /// <summary>
    /// iniファイルを更新し、無償の計測支援ソフトmkcont.exeを起動してコンターを描く
    /// </summary>
    private void aOKButton_Click(object sender, EventArgs e)
    {
      //
      // 入力値及び処理モードによるチェック。
      if (!IsValid(StageEnum.Make))
      {
        return;
      }
      //
      myGridtoContourValues.Clear();
      //
      // TextBoxリスト
      //
      for (int i = 0; i < myTextBoxList.Count; i++)
      {
        // The ini lines are rebuilt in the same layout GridToContour_Load reads: text boxes, two
        // flags, then levels.
        myGridtoContourValues.Add(myTextBoxList[i].Text);
      }
      // CheckBox
      if (this.aSettingCheckBox.Checked)
      {
        myGridtoContourValues.Add("1");
      }
      else
      {
        myGridtoContourValues.Add("0");
      }
      if (this.aBoundaryCheckBox.Checked)
      {
        myGridtoContourValues.Add("1");
      }
      else
      {
        myGridtoContourValues.Add("0");
      }
      // コンター値
      foreach (string contourValue in myContourValueList.Values)
      {
        myGridtoContourValues.Add(contourValue);
      }
      //
      // 無償の計測支援ソフトmkcont.exeに渡す制御ファイルを保存する。
      //
      SaveControlFile();
      //
      // iniファイルを更新。
      //
      SaveIniFile();
      // By this point the control file and the ini have been written, so a write failure in either
      // stops the process from being started.
      string contourFilePath = this.aContourTextBox.Text.Trim();
      //
      // 無償の計測支援ソフトmkcont.exe : コンター作成
      //
      this.Visible = false;
      // The form hides while mkcont.exe runs, and WaitForExit blocks the UI thread until it ends.
      // It is then shown again and brought to the front.
      Process.Start(myMakeContourExePath).WaitForExit();      
      this.Visible = true;
      Activate();
      // Only the first line of the error file is shown, and a failure to read it is swallowed.
      if (File.Exists(myMakeContourErrPath))
      {
        try
        {
          using (FileStream fs = new FileStream(myMakeContourErrPath, FileMode.Open, FileAccess.Read))
          using (StreamReader sr = new StreamReader(fs, Encoding))
          {
            MessageBox.Show(sr.ReadLine(), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
          }
        }
        catch
        {
        }
      }
      else
      {
        // OK counts as a success only when the contour file now exists; only then is the edit
        // button enabled.
        if (File.Exists(contourFilePath))
        {
          //コンター: 作成OK=編集ボタンEnable
          this.aViewButton.Enabled = true;
          MessageBox.Show(Resource.GetString("コンターを作成しました。"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
      }
    }
    #endregion 描く

    #region 編集
    /// <summary>
    /// 無償の計測支援ソフトEditContour.exeを起動してコンターを修正する
    /// </summary>
    private void aViewButton_Click(object sender, EventArgs e)
    {
      //
      // コンターファイル存在チェック
      //
      string contourFilePath = this.aContourTextBox.Text.Trim();
      // Nothing happens if the contour file is missing.
      if (File.Exists(contourFilePath))
      {
        // The language and the path are quoted so that spaces survive as single arguments.
        string args
          = "\"" + myLanguage + "\""
               + " " + "\"" + contourFilePath + "\""
            + " " + startString;

        //
        // 無償の計測支援ソフトEditContour.exe
        //
        this.Visible = false;
        // EditContour.exe is run modally in the same way as mkcont.exe: the form is hidden, the
        // call blocks, and the form is then reshown.
        Process.Start(myViewContourExePath, args).WaitForExit();
        this.Visible = true;
        Activate();
      }
    }
    #endregion 編集

    #region コンターファイル、格子ファイルの有効性チェック
    /// <summary>
    /// 格子データを取得する 
    /// </summary>
    private void aGridTextBox_TextChanged(object sender, EventArgs e)
    {
      //
      // 格子ファイルのフルパス
      //
      string gridFilePath = this.aGridTextBox.Text.Trim();
      //
      // 格子ファイル存在チェック
      //
      if (gridFilePath != "" && File.Exists(gridFilePath))
      {
        // Runs on every text change, including keystrokes and the value loaded from the ini, but
        // only once the path names an existing file.
        myGridInfo = ContWinTool.ContourTool.GetGridInfo(gridFilePath);
        if (myGridInfo.IsValid())
        {
          this.aMinTextBox.Text = myGridInfo.MinGridValue.ToString();
          this.aMaxTextBox.Text = myGridInfo.MaxGridValue.ToString();
          // OK is enabled only while a valid grid is loaded, and its range is shown in the
          // read-only min and max boxes.
          this.aOKButton.Enabled = true;
        }
        else
        {
          this.aMinTextBox.Text = "";
          this.aMaxTextBox.Text = "";
          //格子データが不正な場合は作成できないので、無効とする
          this.aOKButton.Enabled = false;
        }
      }
      else
      {
        this.aMinTextBox.Text = "";
        this.aMaxTextBox.Text = "";
        // An empty or missing path clears the range and disables OK.
        this.aOKButton.Enabled = false;
      }
    }
    /// <summary>
    /// コンターファイルが変更されたら編集ボタンを無効にする
    /// </summary>
    private void aContourTextBox_TextChanged(object sender, EventArgs e)
    {
      //
      // 編集ボタンはblockする。
      //
      this.aViewButton.Enabled = false;
    }
    #endregion コンターファイル、格子ファイルの有効性チェック

    #region その他の処理(TextBoxのEnter、ヘルプボタン)
    /// <summary>
    /// 該当のTextBox.Text全体選択する
    /// </summary>
    private void aTextBox_Enter(object sender, EventArgs e)
    {
      ((TextBox)sender).SelectAll();
    }

    /// <summary>
    /// ヘルプボタン。
    /// </summary>
    private void aHelpButton_Click(object sender, EventArgs e)
    {
      // Opens the same help file and keyword set up in the constructor.
      System.Windows.Forms.Help.ShowHelp(this, aHelpProvider1.HelpNamespace, aHelpProvider1.GetHelpKeyword(this));
    }
    #endregion その他の処理(TextBoxのEnter、ヘルプボタン)

  }
}
