namespace xml
{
	partial class MainForm
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ImageList imageList2;
		private System.Windows.Forms.StatusBar statusBar1;
		
		/// <summary>
		/// Builds the window: the menu, the month tabs, the list switch, the entry list and the
		/// status bar. The sums are painted in the free strip above the status bar.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.button1 = new System.Windows.Forms.Button();
			this.listView1 = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.imageList1 = new System.Windows.Forms.ImageList();
			this.imageList2 = new System.Windows.Forms.ImageList();
			this.statusBar1 = new System.Windows.Forms.StatusBar();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									this.menuItem1,
									this.menuItem5,
									this.menuItem8,
									this.menuItem9});
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									this.menuItem2,
									this.menuItem3,
									this.menuItem4});
			this.menuItem2.Click += new System.EventHandler(this.ZapRed);
			this.menuItem3.Click += new System.EventHandler(this.ZapDell);
			this.menuItem4.Click += new System.EventHandler(this.ZapDellAll);
			this.menuItem5.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
									this.menuItem6,
									this.menuItem7});
			this.menuItem6.Click += new System.EventHandler(this.ZapPer);
			this.menuItem7.Click += new System.EventHandler(this.ZapPerMes);
			// 
			// tabControl1
			// 
			for (int i = 0; i < 12; i++) {
				this.tabControl1.TabPages.Add(new System.Windows.Forms.TabPage());
			}
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl1.Location = new System.Drawing.Point(0, 0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.Size = new System.Drawing.Size(760, 24);
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.TabControl1SelectedIndexChanged);
			// 
			// button1
			// 
			this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.button1.Location = new System.Drawing.Point(0, 26);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(760, 24);
			this.button1.Click += new System.EventHandler(this.Button1Click);
			// 
			// listView1
			// 
			this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
									this.columnHeader1,
									this.columnHeader2,
									this.columnHeader3,
									this.columnHeader4,
									this.columnHeader5,
									this.columnHeader6});
			this.columnHeader1.Text = "";
			this.columnHeader1.Width = 20;
			this.columnHeader2.Width = 50;
			this.columnHeader3.Width = 426;
			this.columnHeader4.Width = 80;
			this.columnHeader5.Width = 80;
			this.columnHeader6.Width = 80;
			this.listView1.FullRowSelect = true;
			this.listView1.HideSelection = false;
			this.listView1.Location = new System.Drawing.Point(0, 52);
			this.listView1.MultiSelect = false;
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(760, 378);
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.ListView1ColumnClick);
			this.listView1.DoubleClick += new System.EventHandler(this.ListView1DoubleClick);
			this.listView1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ListView1KeyUp);
			this.listView1.Resize += new System.EventHandler(this.ListView1Resize);
			// 
			// statusBar1
			// 
			for (int i = 0; i < 8; i++) {
				System.Windows.Forms.StatusBarPanel panel = new System.Windows.Forms.StatusBarPanel();
				panel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
				this.statusBar1.Panels.Add(panel);
			}
			this.statusBar1.Name = "statusBar1";
			this.statusBar1.ShowPanels = true;
			// 
			// MainForm
			// 
			this.ClientSize = new System.Drawing.Size(760, 500);
			this.Controls.Add(this.listView1);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.statusBar1);
			this.Menu = this.mainMenu1;
			this.Name = "MainForm";
			this.Load += new System.EventHandler(this.MainFormLoad);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.MainFormPaint);
			this.ResumeLayout(false);
		}
	}
}
