/*
 * Runs a launcher window for contour and grid tools: Main picks a culture from the arguments,
 * checks a license and opens the form. A tool is chosen either from an Edit menu item or by
 * double-clicking a list view row, and both routes end in an index from 0 to 8 passed to
 * ProcessControl. That method either shows a modal dialog in this process or starts an external
 * exe and waits for it to exit. Dialogs get the work and ini folder paths; the external programs
 * get an ini path, the culture name and a fixed switch on their command line.
 */
using System;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.IO;
using System.Reflection;
using ComTool;
using ContourTool.Filer;
using System.Threading;
using System.Globalization;

namespace ContWin_NS
{
	public partial class ContWin : System.Windows.Forms.Form
	{
		/// <summary>
		/// Looks up strings from the Message resources in this assembly; the constructor reads the
		/// help file name from it.
		/// </summary>
		public static readonly ResourceManager Resource = new ResourceManager("ContWin_NS.Message", Assembly.GetExecutingAssembly());

		/// <summary>
		/// Read once when the form is built and re-read only after the folder setting dialog, so
		/// the ini path properties below follow whatever folder that dialog leaves.
		/// </summary>
		public string myIniFolderPath = new MyWorkPath().IniFolderPath;
		
		// EditContourを起動するｅｘｅファイルのパス
		private string myEditContourExePath = string.Format("{0}\\EditContour.exe", MyApplication.StartupPath);
		/// <summary>
		/// Combines the current ini folder with the file name, e.g. folder C:\work gives
		/// C:\work\EditContour.ini.
		/// </summary>
		public string myEditContourIniFilePath
		{
			get{return string.Format("{0}\\EditContour.ini",this.myIniFolderPath);}
		}

		// EditGridを起動するｅｘｅファイルのパス
		private string myEditGridExePath = string.Format("{0}\\EditGrid.exe", MyApplication.StartupPath);
		public string myEditGridIniFilePath
		{
			get{return string.Format("{0}\\EditGrid.ini",this.myIniFolderPath);}
		}

		/// <summary>
		/// Builds a new MyWorkPath on every read instead of caching the value the way
		/// myIniFolderPath does.
		/// </summary>
		public string myWorkFolderPath
		{
			get{return new MyWorkPath().IniFolderPath;}
		}

		/// <summary>
		/// Application.CurrentCulture is the thread culture, so after the constructor this is the
		/// culture chosen in Main, e.g. "ja-JP".
		/// </summary>
		private string myLanguage
		{
			get{return Application.CurrentCulture.Name;}
		}

		// EditContour EditGrid時　起動時の引数
		private const string startString = "/clib20080904";


		/// <summary>
		/// Position matters: entry i must match list view row i and case i in ProcessControl, since
		/// aEditMenuItem_Click uses the same i for both.
		/// </summary>
		private System.Windows.Forms.MenuItem[] myEditMenuItem;
	    private System.Windows.Forms.MainMenu aMainMenu;
		private System.Windows.Forms.MenuItem aFileMenuItem;
		private System.Windows.Forms.MenuItem aEndMenuItem;
		private System.Windows.Forms.MenuItem aEditMenuItem;
		private System.Windows.Forms.MenuItem aHelpMenuItem;
		private System.Windows.Forms.MenuItem menuItem11;
		private System.Windows.Forms.MenuItem aSetFolderMenuItem;
		private System.Windows.Forms.MenuItem aHelpHelpMenuItem;
		private System.Windows.Forms.MenuItem aVersionMenuItem;
		private System.Windows.Forms.ListView aListView;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.HelpProvider aHelpProvider1;
		private System.Windows.Forms.FolderBrowserDialog aFolderBrowserDialog1;

		private const int vbNormal = 0;
		private System.Windows.Forms.MenuItem aDrawContourMenuItem;
		private System.Windows.Forms.MenuItem aDrawGridMenuItem;
		private System.Windows.Forms.MenuItem aDrawColorMenuItem;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem aEditContourMenuItem;
		private System.Windows.Forms.MenuItem aContourtoGridMenuItem;
		private System.Windows.Forms.MenuItem aGridtoContourMenuItem;
		private System.Windows.Forms.MenuItem aEditGridMenuItem;
		private System.Windows.Forms.MenuItem aRotateContourMenuItem;
		public ContWin(string culture)
		{
			// An empty string keeps the system culture; any other name is applied before
			// InitializeComponent so the resource manager there loads the localized menu texts and
			// list rows.
			if(culture != "")
			{
				CultureInfo newCulture = new CultureInfo(culture);
				Thread.CurrentThread.CurrentUICulture = newCulture;
				Thread.CurrentThread.CurrentCulture = newCulture;
			}
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//ヘルプファイルのパス
			string chmPath = Resource.GetString("contwin.chm");
			// The help file name comes from localized resources and is resolved against the
			// startup folder.
			this.aHelpProvider1.HelpNamespace =  Path.Combine(MyApplication.StartupPath, chmPath);
			this.aHelpProvider1.SetHelpNavigator(this,System.Windows.Forms.HelpNavigator.Topic);
			
			this.myEditMenuItem = new MenuItem[]
				{	this.aEditContourMenuItem
				,	this.aRotateContourMenuItem
				,	this.aContourtoGridMenuItem
				,	this.aGridtoContourMenuItem
				,	this.aEditGridMenuItem
				
				,	this.aDrawContourMenuItem
				,	this.aDrawGridMenuItem
				,	this.aDrawColorMenuItem
				
				,	this.aSetFolderMenuItem
				};

		}

		[STAThread]
		static void Main(string[] args) 
		{

			// Defaults to the system culture; the first argument that CultureTool accepts as a
			// culture replaces it and ends the scan.
			string culture = Application.CurrentCulture.Name;
			string message;
			for(int i = 0; i < args.Length; i++)
			{
				if(CultureTool.IsCulture(args[i]))
				{
					culture  = args[i];
					break;
				}
			}		
			
			// ライセンスのチェック。
			RBTool.ProductName = "コンター処理ライブラリ";

			//スタンドアロンだったらOK
			bool isStandalone =( RBTool.LicenseCheckRB(3, out message) >= 0 );

			//ネットワークで使われたらOK
			bool isNetwork = !isStandalone && ( RBTool.LicenseCheckRB(4, out message) >= 0 );
			

			// The network check runs only when the standalone check fails, so the message shown
			// here is the one from the last check that ran.
			if(!isStandalone && !isNetwork)
			{
				MessageBox.Show(message, RBTool.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			Application.Run( new ContWin(culture) );
		}

		private void ContwinMain_Load(object sender, System.EventArgs e)
		{

		}

		private void ContwinMain_Closed(object sender, System.EventArgs e)
		{

		}

		private void aEndMenuItem_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		// コンター編集処理
		private void EditContourProcess()
		{
			// Builds a quoted ini path, then the language, then the switch, e.g.
			// "C:\work\EditContour.ini" ja-JP followed by the constant.
			string startString = string.Format("{0}{1}{0} {2} {3}",'"', this.myEditContourIniFilePath, this.myLanguage, ContWin.startString);
			this.Visible = false;
			// WaitForExit blocks the UI thread while the editor runs, which is why the form is
			// hidden first and then shown and activated again afterwards.
			System.Diagnostics.Process.Start(this.myEditContourExePath, startString).WaitForExit();
			this.Visible = true;
			Activate();
		}

		// コンター回転処理
		private void RotateContourProcess()
		{

			using(RotateContour rotateContour = new RotateContour())
			{
				rotateContour.WorkFolderPath = this.myWorkFolderPath;
				rotateContour.IniFolderPath = this.myIniFolderPath;
				rotateContour.ShowDialog(this);
			}
			
		}

		// コンターをグリッドにする
		private void ContourtoGridProcess()
		{
			using(ContourToGrid contourToGrid = new ContourToGrid())
			{
				contourToGrid.WorkFolderPath = this.myWorkFolderPath;
				contourToGrid.IniFolderPath = this.myIniFolderPath;
				contourToGrid.ShowDialog(this);
			}
			
		}

		// グリッドをコンターにする
		private void GridtoContourProcess()
		{
			using(GridToContour gridToContour = new GridToContour())
			{
				gridToContour.WorkFolderPath = this.myWorkFolderPath;
				gridToContour.IniFolderPath = this.myIniFolderPath;
				gridToContour.ShowDialog(this);
			}
			
		}

		// グリッド編集処理
		private void EditGridProcess()
		{
			//iniファイルパス
			string startString = string.Format("/LANG:{0} {3} {1}{2}{1}",myLanguage, '"', this.myEditGridIniFilePath, ContWin.startString);

			this.Visible = false;
			System.Diagnostics.Process.Start(this.myEditGridExePath, startString).WaitForExit();
			this.Visible = true;
			Activate();
		}

		// ドローコンター処理
		private void DrawContourProcess()
		{
			using(DrawContour drawContour = new DrawContour())
			{
				drawContour.WorkFolderPath = this.myWorkFolderPath;
				drawContour.IniFolderPath = this.myIniFolderPath;
				drawContour.ShowDialog(this);
			}
		}

		// ドローグリッド処理
		private void DrawGridProcess()
		{
			using(DrawGrid drawGrid = new DrawGrid())
			{
				drawGrid.WorkFolderPath = this.myWorkFolderPath;
				drawGrid.IniFolderPath = this.myIniFolderPath;
				drawGrid.ShowDialog(this);
			}
		}

		// ドローカラー
		private void DrawColorProcess()
		{
			using(DrawColor drawColor = new DrawColor())
			{
				drawColor.WorkFolderPath = this.myWorkFolderPath;
				drawColor.IniFolderPath = this.myIniFolderPath;
				drawColor.ShowDialog(this);
			}
		}

		// 作業フォルダ設定
		private void SettingWorkFolderProcess()
		{
			//作業フォルダ設定

			using(SettingFolder settingFolder = new SettingFolder())
			{
				settingFolder.ShowDialog(this);
				// Refreshes the cached ini folder so later launches and dialogs use the folder set
				// here.
				this.myIniFolderPath = new MyWorkPath().IniFolderPath;
			}
		}

		//プロセスの切り替え
		private void ProcessControl(int i)
		{
			// Index values outside 0 to 8 fall through and do nothing.
			switch(i)
			{
				case 0:
					this.EditContourProcess();
					break;
				case 1:
					this.RotateContourProcess();
					break;
				case 2:
					this.ContourtoGridProcess();
					break;
				case 3:
					this.GridtoContourProcess();
					break;
				case 4:
					this.EditGridProcess();
					break;

				case 5:
					this.DrawContourProcess();
					break;
				case 6:
					this.DrawGridProcess();
					break;
				case 7:
					this.DrawColorProcess();
					break;

				case 8:
					this.SettingWorkFolderProcess();
					break;

			}
		}


		private void aEditMenuItem_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.MenuItem menuItem = (System.Windows.Forms.MenuItem)sender;
			for( int i = 0 ; i < this.myEditMenuItem.Length ; i++)
			{
				System.Windows.Forms.MenuItem editMenuItem = this.myEditMenuItem[i];
				// Matches by parent and position rather than by reference; e.g.
				// aDrawContourMenuItem has menu index 6 but array slot 5, so row 5 is selected and
				// case 5 runs. The top-level Edit item also reaches this handler, but its parent
				// is the main menu, so no entry matches and nothing happens.
				if(menuItem.Parent ==editMenuItem.Parent && menuItem.Index == editMenuItem.Index)
				{

					this.aListView.Items[i].Selected = true;
					this.ProcessControl(i);
				}
			}
		}

		private void aHelpHelpMenuItem_Click(object sender, System.EventArgs e)
		{
			Help.ShowHelp(this , this.aHelpProvider1.HelpNamespace, this.aHelpProvider1.GetHelpKeyword(this));
		}

		private void aVersionMenuItem_Click(object sender, System.EventArgs e)
		{
			using(VersionInfo versionInfo = new VersionInfo())
			{
				versionInfo.ShowDialog(this);
			}
		}

		private void aListView_DoubleClick(object sender, System.EventArgs e)
		{
			// Queues ProcessControl on the UI thread so the DoubleClick handler returns before a
			// modal dialog or a waiting child process blocks; with no row selected nothing is
			// started.
			ListView listView = (ListView)sender;
			if(listView.SelectedIndices.Count > 0 )
				BeginInvoke(new Action<int>(ProcessControl), listView.SelectedIndices[0]);
		}
	}
}
