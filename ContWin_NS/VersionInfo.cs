/*
 * Fills a fixed-size About box when it loads. It shows the product name with the application
 * version, and a build date taken from the last-write time of ContWin.exe in the startup folder.
 * It also shows the user name and serial number read from MyLicense. The OK button's DialogResult
 * is Cancel, so it closes the dialog when it is shown modally.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using ComTool;

namespace ContWin_NS
{
	/// <summary>
	/// VersionInfo の概要の説明です。
	/// </summary>
	public class VersionInfo : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button aOKButton;
		internal System.Windows.Forms.Label aLabel2;
		internal System.Windows.Forms.PictureBox aPictureBox;
		internal System.Windows.Forms.Label aLabel1;
		internal System.Windows.Forms.Label aUserLabel;
		internal System.Windows.Forms.Label aSerialNoLabel;
		private System.Windows.Forms.Label label3;
		internal System.Windows.Forms.Label aTitleLabel1;
		internal System.Windows.Forms.Label aTitleLabel2;

		private System.Resources.ResourceManager Resource{get{return ContWin.Resource;}}
		private System.ComponentModel.Container components = null;

		public VersionInfo()
		{
			//
			// 必要な初期化
			//
			InitializeComponent();
		}
		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose (disposing);
		}

		#region コンポーネント デザイナ生成コード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。コード エディタで
		/// このメソッドの内容を変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VersionInfo));
			this.aOKButton = new System.Windows.Forms.Button();
			this.aLabel2 = new System.Windows.Forms.Label();
			this.aPictureBox = new System.Windows.Forms.PictureBox();
			this.aLabel1 = new System.Windows.Forms.Label();
			this.aUserLabel = new System.Windows.Forms.Label();
			this.aSerialNoLabel = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.aTitleLabel1 = new System.Windows.Forms.Label();
			this.aTitleLabel2 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.aPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// aOKButton
			// 
			this.aOKButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.aOKButton, "aOKButton");
			this.aOKButton.Name = "aOKButton";
			// 
			// aLabel2
			// 
			resources.ApplyResources(this.aLabel2, "aLabel2");
			this.aLabel2.Name = "aLabel2";
			// 
			// aPictureBox
			// 
			resources.ApplyResources(this.aPictureBox, "aPictureBox");
			this.aPictureBox.Name = "aPictureBox";
			this.aPictureBox.TabStop = false;
			// 
			// aLabel1
			// 
			resources.ApplyResources(this.aLabel1, "aLabel1");
			this.aLabel1.Name = "aLabel1";
			// 
			// aUserLabel
			// 
			resources.ApplyResources(this.aUserLabel, "aUserLabel");
			this.aUserLabel.Name = "aUserLabel";
			// 
			// aSerialNoLabel
			// 
			resources.ApplyResources(this.aSerialNoLabel, "aSerialNoLabel");
			this.aSerialNoLabel.Name = "aSerialNoLabel";
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// aTitleLabel1
			// 
			resources.ApplyResources(this.aTitleLabel1, "aTitleLabel1");
			this.aTitleLabel1.Name = "aTitleLabel1";
			// 
			// aTitleLabel2
			// 
			resources.ApplyResources(this.aTitleLabel2, "aTitleLabel2");
			this.aTitleLabel2.Name = "aTitleLabel2";
			// 
			// VersionInfo
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.label3);
			this.Controls.Add(this.aOKButton);
			this.Controls.Add(this.aLabel2);
			this.Controls.Add(this.aPictureBox);
			this.Controls.Add(this.aLabel1);
			this.Controls.Add(this.aUserLabel);
			this.Controls.Add(this.aSerialNoLabel);
			this.Controls.Add(this.aTitleLabel1);
			this.Controls.Add(this.aTitleLabel2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "VersionInfo";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.VersionInfo_Load);
			((System.ComponentModel.ISupportInitialize)(this.aPictureBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		/// <summary>
		/// フォームロード
		/// </summary>
		private void VersionInfo_Load(object sender, System.EventArgs e)
		{
			string productName = Resource.GetString("コンター処理ライブラリ");
			aLabel1.Text = productName + " Ver." + Application.ProductVersion;
			//バージョン日付
			System.DateTime dt = System.IO.File.GetLastWriteTime(string.Format(@"{0}\ContWin.exe",MyApplication.StartupPath));
			// Pads the year to four digits and the month and day to two, so month 3 and day 7 show
			// as 03 and 07, joined by dots.
			aLabel2.Text = string.Format("{0:d4}.{1:d2}.{2:d2}",dt.Year,dt.Month,dt.Day);
			aTitleLabel1.Text = Resource.GetString("ユーザー名");
			aTitleLabel2.Text = Resource.GetString("シリアル番号");
			// Separate MyLicense instances are created for the user name and the serial number.
			aUserLabel.Text = new MyLicense().UserName;
			aSerialNoLabel.Text = new MyLicense().SerialNo;
		}

	}
}
