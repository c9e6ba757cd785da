using System;
using System.Windows.Forms;

namespace ContWin_NS{

    partial class ContWin {
        
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContWin));
            this.aMainMenu = new System.Windows.Forms.MainMenu(this.components);
            this.aFileMenuItem = new System.Windows.Forms.MenuItem();
            this.aEndMenuItem = new System.Windows.Forms.MenuItem();
            this.aEditMenuItem = new System.Windows.Forms.MenuItem();
            this.aEditContourMenuItem = new System.Windows.Forms.MenuItem();
            this.aRotateContourMenuItem = new System.Windows.Forms.MenuItem();
            this.aContourtoGridMenuItem = new System.Windows.Forms.MenuItem();
            this.aGridtoContourMenuItem = new System.Windows.Forms.MenuItem();
            this.aEditGridMenuItem = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.aDrawContourMenuItem = new System.Windows.Forms.MenuItem();
            this.aDrawGridMenuItem = new System.Windows.Forms.MenuItem();
            this.aDrawColorMenuItem = new System.Windows.Forms.MenuItem();
            this.menuItem11 = new System.Windows.Forms.MenuItem();
            this.aSetFolderMenuItem = new System.Windows.Forms.MenuItem();
            this.aHelpMenuItem = new System.Windows.Forms.MenuItem();
            this.aHelpHelpMenuItem = new System.Windows.Forms.MenuItem();
            this.aVersionMenuItem = new System.Windows.Forms.MenuItem();
            this.aListView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.aHelpProvider1 = new System.Windows.Forms.HelpProvider();
            this.aFolderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.SuspendLayout();
            // 
            // aMainMenu
            // 
            this.aMainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.aFileMenuItem,
            this.aEditMenuItem,
            this.aHelpMenuItem});
            // 
            // aFileMenuItem
            // 
            this.aFileMenuItem.Index = 0;
            this.aFileMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.aEndMenuItem});
            resources.ApplyResources(this.aFileMenuItem, "aFileMenuItem");
            // 
            // aEndMenuItem
            // 
            this.aEndMenuItem.Index = 0;
            resources.ApplyResources(this.aEndMenuItem, "aEndMenuItem");
            this.aEndMenuItem.Click += new System.EventHandler(this.aEndMenuItem_Click);
            // 
            // aEditMenuItem
            // 
            this.aEditMenuItem.Index = 1;
            this.aEditMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.aEditContourMenuItem,
            this.aRotateContourMenuItem,
            this.aContourtoGridMenuItem,
            this.aGridtoContourMenuItem,
            this.aEditGridMenuItem,
            this.menuItem1,
            this.aDrawContourMenuItem,
            this.aDrawGridMenuItem,
            this.aDrawColorMenuItem,
            this.menuItem11,
            this.aSetFolderMenuItem});
            resources.ApplyResources(this.aEditMenuItem, "aEditMenuItem");
            this.aEditMenuItem.Click += new System.EventHandler(this.aEditMenuItem_Click);
            // 
            // aEditContourMenuItem
            // 
            this.aEditContourMenuItem.Index = 0;
            resources.ApplyResources(this.aEditContourMenuItem, "aEditContourMenuItem");
            this.aEditContourMenuItem.Click += new System.EventHandler(this.aEditMenuItem_Click);
            // 
            // aRotateContourMenuItem
            // 
            this.aRotateContourMenuItem.Index = 1;
            resources.ApplyResources(this.aRotateContourMenuItem, "aRotateContourMenuItem");
            this.aRotateContourMenuItem.Click += new System.EventHandler(this.aEditMenuItem_Click);
            // 
            // aContourtoGridMenuItem
            // 
            this.aContourtoGridMenuItem.Index = 2;
            resources.ApplyResources(this.aContourtoGridMenuItem, "aContourtoGridMenuItem");
            this.aContourtoGridMenuItem.Click += new System.EventHandler(this.aEditMenuItem_Click);
            // 
            // aGridtoContourMenuItem
            // 
            this.aGridtoContourMenuItem.Index = 3;
            resources.ApplyResources(this.aGridtoContourMenuItem, "aGridtoContourMenuItem");
            this.aGridtoContourMenuItem.Click += new System.EventHandler(this.aEditMenuItem_Click);
            // 
            // aEditGridMenuItem
            // 
            this.aEditGridMenuItem.Index = 4;
            resources.ApplyResources(this.aEditGridMenuItem, "aEditGridMenuItem");
            this.aEditGridMenuItem.Click += new System.EventHandler(this.aEditMenuItem_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 5;
            resources.ApplyResources(this.menuItem1, "menuItem1");
            // 
            // aDrawContourMenuItem
            // 
            this.aDrawContourMenuItem.Index = 6;
            resources.ApplyResources(this.aDrawContourMenuItem, "aDrawContourMenuItem");
            this.aDrawContourMenuItem.Click += new System.EventHandler(this.aEditMenuItem_Click);
            // 
            // aDrawGridMenuItem
            // 
            this.aDrawGridMenuItem.Index = 7;
            resources.ApplyResources(this.aDrawGridMenuItem, "aDrawGridMenuItem");
            this.aDrawGridMenuItem.Click += new System.EventHandler(this.aEditMenuItem_Click);
            // 
            // aDrawColorMenuItem
            // 
            this.aDrawColorMenuItem.Index = 8;
            resources.ApplyResources(this.aDrawColorMenuItem, "aDrawColorMenuItem");
            this.aDrawColorMenuItem.Click += new System.EventHandler(this.aEditMenuItem_Click);
            // 
            // menuItem11
            // 
            this.menuItem11.Index = 9;
            resources.ApplyResources(this.menuItem11, "menuItem11");
            // 
            // aSetFolderMenuItem
            // 
            this.aSetFolderMenuItem.Index = 10;
            resources.ApplyResources(this.aSetFolderMenuItem, "aSetFolderMenuItem");
            this.aSetFolderMenuItem.Click += new System.EventHandler(this.aEditMenuItem_Click);
            // 
            // aHelpMenuItem
            // 
            this.aHelpMenuItem.Index = 2;
            this.aHelpMenuItem.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.aHelpHelpMenuItem,
            this.aVersionMenuItem});
            resources.ApplyResources(this.aHelpMenuItem, "aHelpMenuItem");
            // 
            // aHelpHelpMenuItem
            // 
            this.aHelpHelpMenuItem.Index = 0;
            resources.ApplyResources(this.aHelpHelpMenuItem, "aHelpHelpMenuItem");
            this.aHelpHelpMenuItem.Click += new System.EventHandler(this.aHelpHelpMenuItem_Click);
            // 
            // aVersionMenuItem
            // 
            this.aVersionMenuItem.Index = 1;
            resources.ApplyResources(this.aVersionMenuItem, "aVersionMenuItem");
            this.aVersionMenuItem.Click += new System.EventHandler(this.aVersionMenuItem_Click);
            // 
            // aListView
            // 
            this.aListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.aListView.FullRowSelect = true;
            this.aListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.aListView.HideSelection = false;
            this.aListView.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("aListView.Items"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("aListView.Items1"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("aListView.Items2"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("aListView.Items3"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("aListView.Items4"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("aListView.Items5"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("aListView.Items6"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("aListView.Items7"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("aListView.Items8")))});
            resources.ApplyResources(this.aListView, "aListView");
            this.aListView.MultiSelect = false;
            this.aListView.Name = "aListView";
            this.aHelpProvider1.SetShowHelp(this.aListView, ((bool)(resources.GetObject("aListView.ShowHelp"))));
            this.aListView.UseCompatibleStateImageBehavior = false;
            this.aListView.View = System.Windows.Forms.View.Details;
            this.aListView.DoubleClick += new System.EventHandler(this.aListView_DoubleClick);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // ContwinMain
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.aListView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.aHelpProvider1.SetHelpString(this, resources.GetString("$this.HelpString"));
            this.MaximizeBox = false;
            this.Menu = this.aMainMenu;
            this.Name = "ContwinMain";
            this.aHelpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.ContwinMain_Load);
            this.Closed += new System.EventHandler(this.ContwinMain_Closed);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
