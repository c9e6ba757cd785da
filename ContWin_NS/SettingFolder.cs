/*
 * Lets the user view and change the work folder stored in a ComTool.MyWorkPath object, and opens a
 * help topic from a help file next to the program. Load copies the stored path into the text box,
 * and Browse replaces it with a folder picked in a FolderBrowserDialog. OK checks the trimmed
 * text, then writes it back to myWorkPath, saves it and closes the form. The Cancel button sets
 * its DialogResult to Abort, so a modal form closes without saving.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace ContWin_NS
{
	/// <summary>
	/// SettingFolder の概要の説明です。
	/// </summary>
	public class SettingFolder : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button aOKButton;
		private System.Windows.Forms.Button aCancelButton;
		private System.Windows.Forms.Button aBrowseButton;
		private System.Windows.Forms.FolderBrowserDialog aFolderBrowserDialog;
		private System.Windows.Forms.TextBox aFolderTextBox;
		private System.Windows.Forms.Button aHelpButton;
		private System.Windows.Forms.HelpProvider aHelpProvider1;

		private System.Resources.ResourceManager Resource{get{return ContWin.Resource;}}
		public ComTool.MyWorkPath myWorkPath = new ComTool.MyWorkPath();

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// コンストラクター
		/// </summary>
		public SettingFolder()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			string helpPath;
			// The help file name comes from the resources and is made absolute against the startup
			// folder, so help opens wherever the program is installed.
			helpPath = Resource.GetString("contwin.chm");
			this.aHelpProvider1.HelpNamespace = System.IO.Path.Combine(ComTool.MyApplication.StartupPath, helpPath);
			helpPath = "contwin_htm\\dpenv.htm";
			// The topic keyword is set on the form itself, and aHelpButton_Click reads it back
			// from there.
			this.aHelpProvider1.SetHelpKeyword(this,helpPath);
			this.aHelpProvider1.SetHelpNavigator(this, HelpNavigator.Topic);
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region コンポーネント デザイナ生成コード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。コード エディタで
		/// このメソッドの内容を変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingFolder));
			this.label1 = new System.Windows.Forms.Label();
			this.aFolderTextBox = new System.Windows.Forms.TextBox();
			this.aOKButton = new System.Windows.Forms.Button();
			this.aCancelButton = new System.Windows.Forms.Button();
			this.aBrowseButton = new System.Windows.Forms.Button();
			this.aFolderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.aHelpButton = new System.Windows.Forms.Button();
			this.aHelpProvider1 = new System.Windows.Forms.HelpProvider();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			this.aHelpProvider1.SetShowHelp(this.label1, ((bool)(resources.GetObject("label1.ShowHelp"))));
			// 
			// aFolderTextBox
			// 
			resources.ApplyResources(this.aFolderTextBox, "aFolderTextBox");
			this.aFolderTextBox.Name = "aFolderTextBox";
			this.aHelpProvider1.SetShowHelp(this.aFolderTextBox, ((bool)(resources.GetObject("aFolderTextBox.ShowHelp"))));
			this.aFolderTextBox.Enter += new System.EventHandler(this.aTextBox_Enter);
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
			// aBrowseButton
			// 
			resources.ApplyResources(this.aBrowseButton, "aBrowseButton");
			this.aBrowseButton.Name = "aBrowseButton";
			this.aHelpProvider1.SetShowHelp(this.aBrowseButton, ((bool)(resources.GetObject("aBrowseButton.ShowHelp"))));
			this.aBrowseButton.Click += new System.EventHandler(this.aRefButton_Click);
			// 
			// aHelpButton
			// 
			resources.ApplyResources(this.aHelpButton, "aHelpButton");
			this.aHelpButton.Name = "aHelpButton";
			this.aHelpProvider1.SetShowHelp(this.aHelpButton, ((bool)(resources.GetObject("aHelpButton.ShowHelp"))));
			this.aHelpButton.Click += new System.EventHandler(this.aHelpButton_Click);
			// 
			// SettingFolder
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.aHelpButton);
			this.Controls.Add(this.aBrowseButton);
			this.Controls.Add(this.aOKButton);
			this.Controls.Add(this.aCancelButton);
			this.Controls.Add(this.aFolderTextBox);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SettingFolder";
			this.aHelpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
			this.Load += new System.EventHandler(this.SettingFolder_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		/// <summary>
		/// フォームロード
		/// </summary>
		private void SettingFolder_Load(object sender, System.EventArgs e)
		{
			aFolderTextBox.Text = myWorkPath.WorkFolderPath;

		}
		/// <summary>
		/// ディレクトリ参照
		/// </summary>
		private void aRefButton_Click(object sender, System.EventArgs e)
		{
			string dialogOpenPath = Resource.GetString("作業フォルダの設定");
			// Seeds the picker with the current text so it opens at that folder; the text is
			// trimmed here just as it is on save.
			aFolderBrowserDialog.SelectedPath = aFolderTextBox.Text.Trim();
			aFolderBrowserDialog.Description = dialogOpenPath;
			if(aFolderBrowserDialog.ShowDialog() == DialogResult.OK)
			{
				aFolderTextBox.Text = aFolderBrowserDialog.SelectedPath;
				// Moves the caret to the end so the end of a long path stays in view.
				aFolderTextBox.SelectionStart = aFolderTextBox.Text.Length;
			}
		}
		/// <summary>
		/// Returns true for an empty entry or an existing folder. Text of only spaces trims to ""
		/// and passes, so a blank work path can be saved.
		/// </summary>
		private bool IsValid()
		{
			string folder = aFolderTextBox.Text.Trim();
			if (folder != "" &&
				!Directory.Exists(folder))
			{
				MessageBox.Show(
					Resource.GetString("フォルダ名が間違っています。"),
					this.Text,
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
				// Puts focus back in the box so the user can correct the entry at once.
				aFolderTextBox.Focus();
				return false;
			}
			return true;
		}
		/// <summary>
		/// OKButton
		/// ClickEvent
		/// </summary>
		private void aOKButton_Click(object sender, System.EventArgs e)
		{		
			// On failure the form stays open and nothing is saved.
			if(!IsValid()) return;
			myWorkPath.WorkFolderPath = aFolderTextBox.Text.Trim();
			// The new path is saved before the form closes.
			myWorkPath.Save();
			Close();
		}

		/// <summary>
		/// Selects all the text on entry, so typing replaces the whole path.
		/// </summary>
		private void aTextBox_Enter(object sender, System.EventArgs e)
		{
			((TextBox)sender).SelectAll();
		}
		/// <summary>
		/// HelpButton
		/// </summary>
		private void aHelpButton_Click(object sender, System.EventArgs e)
		{
			// Opens the same help file and topic that the HelpProvider uses for this form.
			System.Windows.Forms.Help.ShowHelp (
				(Control)this,
				aHelpProvider1.HelpNamespace,
				aHelpProvider1.GetHelpKeyword(this));
		}
	}
}
