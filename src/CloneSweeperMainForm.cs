/*
 * Scans one or more chosen folders into a checkable file list, marks likely duplicates and moves
 * the checked files to the Recycle Bin, writing a log of each sweep. Browse collects the folders,
 * resets the shared counters and flags, and shows a Pattern dialog; its choice is posted to
 * SelectSortType, which loads rows through ListAllFiles, ListFolder and ListFiles, may filter them
 * by extension, and then runs one matching pass. Every pass compares each row with the next seven
 * rows of the sorted list, colours the name cell of both rows in a matching pair and checks the
 * later row; ShowOnlyDuplicate then removes every uncoloured row. Sweep hands each checked row to
 * DelSelected and DeleteRB. A one-second timer flashes a button to guide the next step, and
 * balloon tips appear over the list and the folder box.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using System.Threading;
using System.Diagnostics;


namespace JaldeRa.OBMEVEX
{
	/// <summary>
	/// Main window and program entry. Every method runs on the form's thread: the BeginInvoke calls
	/// only post work to its message queue and start no other thread.
	/// </summary>
	public class CloneSweeperMainForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu_File;
		private System.Windows.Forms.MenuItem menuItemFile;
		private System.Windows.Forms.MenuItem menuItemExit;
		private System.Windows.Forms.MenuItem menuItemOperation;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItemSelFolder;
		private System.Windows.Forms.Button btn_SelFolder;
		private System.Windows.Forms.CheckBox checkBox_SubFolder;
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.StatusBar statusBar1;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
		/// <summary>
		/// allCount counts the rows ListFiles adds, and the extension filters lower it.
		/// subFolderCount counts every folder ListFolder visits, each chosen root included.
		/// </summary>
		private int allCount, subFolderCount;
		private System.Windows.Forms.ListBox listBox1;
		/// <summary>
		/// Flag records which list is shown: -1 after a new folder choice, 0 for all files, 1 for
		/// images, 2 for music and 3 for movies. Only 1 turns on the image preview in
		/// listView1_MouseMove.
		/// </summary>
		private int Flag;
		private System.Windows.Forms.MenuItem menuItemHelp;
		private System.Windows.Forms.MenuItem menuItemAbout;
		private Shell_NotifyIconEx AboRemind;
		/// <summary>
		/// Set once a fill has finished. Only then does entering the list show the usage balloon.
		/// </summary>
		private bool AfterFill;
		/// <summary>
		/// True while a balloon added through AboRemind is showing, so the leave handlers remove it
		/// only once.
		/// </summary>
		private bool NotifyAdded;
		private System.Windows.Forms.PictureBox pictureBox1;

		/// <summary>
		/// Column used for the last sort; -1 means none yet, so the first click on any column sorts
		/// ascending.
		/// </summary>
		private int sortColumn = -1;
		private System.Windows.Forms.MenuItem menuItemUnCheckAll;
		private System.Windows.Forms.MenuItem menuItemDSI;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItemCAI;
		private System.Windows.Forms.MenuItem menuItemICI;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItemViewLog;
		private System.Windows.Forms.MenuItem menuItemClearList;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem CmenuItemUnCheckAll;
		private System.Windows.Forms.MenuItem CmenuItemCAI;
		private System.Windows.Forms.MenuItem CmenuItemICI;
		private System.Windows.Forms.MenuItem CmenuItemClearList;
		private System.Windows.Forms.Button btn_Sweep;
		private System.Windows.Forms.ComboBox combo_Dir;
		private System.Windows.Forms.Timer timer1;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Steps 0 to 3 through the flash sequence in timer1_Tick.
		/// </summary>
		private int iTimerCount;
		/// <summary>
		/// Picks the control that flashes: 0 the Browse button, 1 the pattern combo, 3 the Sweep
		/// button. 2 and -1 flash nothing.
		/// </summary>
		private int iControl;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItemFLR;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Alternates the highlight colour from one found pair to the next so that neighbouring
		/// pairs look different. It is not reset, so it carries over between passes.
		/// </summary>
		private bool bColorSwitch;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem menuItemMyHelp;
		private System.Windows.Forms.MenuItem menuItemSN;
		private System.Windows.Forms.MenuItem menuItemWN;
		private System.Windows.Forms.MenuItem menuItemBuy;
		private System.Windows.Forms.MenuItem menuItemOTW;
		/// <summary>
		/// Result of ChkReg at load. While it is false, the image and movie patterns only show a
		/// message.
		/// </summary>
		private bool R;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItem8;
		/// <summary>
		/// Pattern dialog from the last Browse. It stays null until then, so GoldBKColor case 1
		/// needs a Browse first.
		/// </summary>
		private Pattern p;

		public CloneSweeperMainForm()
		{
			// InitializeComponent must run first. The values set after it are the same start
			// values that Browse restores later.
			InitializeComponent();

			allCount = 0;
			subFolderCount = 0;			
			Flag = -1;
			AfterFill = false;
			NotifyAdded = false;
			// One helper instance is reused for every balloon the list and the folder box show.
			AboRemind = new Shell_NotifyIconEx();
			iTimerCount = 0;
			iControl = -1;
			bColorSwitch = false;
			R = false;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components owns timer1, so disposing it also releases the timer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		///Required method for Designer support
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CloneSweeperMainForm));
			this.mainMenu_File = new System.Windows.Forms.MainMenu();
			this.menuItemFile = new System.Windows.Forms.MenuItem();
			this.menuItemViewLog = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuItemExit = new System.Windows.Forms.MenuItem();
			this.menuItemOperation = new System.Windows.Forms.MenuItem();
			this.menuItemSelFolder = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItemUnCheckAll = new System.Windows.Forms.MenuItem();
			this.menuItemCAI = new System.Windows.Forms.MenuItem();
			this.menuItemICI = new System.Windows.Forms.MenuItem();
			this.menuItemClearList = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItemDSI = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItemFLR = new System.Windows.Forms.MenuItem();
			this.menuItemHelp = new System.Windows.Forms.MenuItem();
			this.menuItemMyHelp = new System.Windows.Forms.MenuItem();
			this.menuItemOTW = new System.Windows.Forms.MenuItem();
			this.menuItemWN = new System.Windows.Forms.MenuItem();
			this.menuItemBuy = new System.Windows.Forms.MenuItem();
			this.menuItemSN = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.menuItemAbout = new System.Windows.Forms.MenuItem();
			this.btn_SelFolder = new System.Windows.Forms.Button();
			this.checkBox_SubFolder = new System.Windows.Forms.CheckBox();
			this.listView1 = new System.Windows.Forms.ListView();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.CmenuItemUnCheckAll = new System.Windows.Forms.MenuItem();
			this.CmenuItemCAI = new System.Windows.Forms.MenuItem();
			this.CmenuItemICI = new System.Windows.Forms.MenuItem();
			this.CmenuItemClearList = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.statusBar1 = new System.Windows.Forms.StatusBar();
			this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
			this.listBox1 = new System.Windows.Forms.ListBox();
			this.btn_Sweep = new System.Windows.Forms.Button();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.combo_Dir = new System.Windows.Forms.ComboBox();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// mainMenu_File
			// 
			this.mainMenu_File.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.menuItemFile,
																						  this.menuItemOperation,
																						  this.menuItem3,
																						  this.menuItemHelp});
			// 
			// menuItemFile
			// 
			this.menuItemFile.Index = 0;
			this.menuItemFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.menuItemViewLog,
																						 this.menuItem4,
																						 this.menuItemExit});
			this.menuItemFile.Text = "File";
			// 
			// menuItemViewLog
			// 
			this.menuItemViewLog.Index = 0;
			this.menuItemViewLog.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
			this.menuItemViewLog.Text = "&View log";
			this.menuItemViewLog.Click += new System.EventHandler(this.menuItemViewLog_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 1;
			this.menuItem4.Text = "-";
			// 
			// menuItemExit
			// 
			this.menuItemExit.Index = 2;
			this.menuItemExit.Shortcut = System.Windows.Forms.Shortcut.CtrlQ;
			this.menuItemExit.Text = "&Quit";
			this.menuItemExit.Click += new System.EventHandler(this.menuItemExit_Click);
			// 
			// menuItemOperation
			// 
			this.menuItemOperation.Index = 1;
			this.menuItemOperation.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							  this.menuItemSelFolder,
																							  this.menuItem1,
																							  this.menuItemUnCheckAll,
																							  this.menuItemCAI,
																							  this.menuItemICI,
																							  this.menuItemClearList,
																							  this.menuItem2,
																							  this.menuItemDSI});
			this.menuItemOperation.Text = "Operation";
			// 
			// menuItemSelFolder
			// 
			this.menuItemSelFolder.Index = 0;
			this.menuItemSelFolder.Shortcut = System.Windows.Forms.Shortcut.CtrlB;
			this.menuItemSelFolder.Text = "&Browse";
			this.menuItemSelFolder.Click += new System.EventHandler(this.btn_SelFolder_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 1;
			this.menuItem1.Text = "-";
			// 
			// menuItemUnCheckAll
			// 
			this.menuItemUnCheckAll.Index = 2;
			this.menuItemUnCheckAll.Shortcut = System.Windows.Forms.Shortcut.CtrlU;
			this.menuItemUnCheckAll.Text = "&UnCheck all items";
			this.menuItemUnCheckAll.Click += new System.EventHandler(this.menuItemUnCheckAll_Click);
			// 
			// menuItemCAI
			// 
			this.menuItemCAI.Index = 3;
			this.menuItemCAI.Shortcut = System.Windows.Forms.Shortcut.CtrlK;
			this.menuItemCAI.Text = "chec&K all items";
			this.menuItemCAI.Click += new System.EventHandler(this.menuItemCAI_Click);
			// 
			// menuItemICI
			// 
			this.menuItemICI.Index = 4;
			this.menuItemICI.Shortcut = System.Windows.Forms.Shortcut.CtrlI;
			this.menuItemICI.Text = "&Invert check items";
			this.menuItemICI.Click += new System.EventHandler(this.menuItemICI_Click);
			// 
			// menuItemClearList
			// 
			this.menuItemClearList.Index = 5;
			this.menuItemClearList.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
			this.menuItemClearList.Text = "&Clear List";
			this.menuItemClearList.Click += new System.EventHandler(this.menuItemClearList_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 6;
			this.menuItem2.Text = "-";
			// 
			// menuItemDSI
			// 
			this.menuItemDSI.Index = 7;
			this.menuItemDSI.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			this.menuItemDSI.Text = "&Sweep";
			this.menuItemDSI.Click += new System.EventHandler(this.menuItemDSI_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 2;
			this.menuItem3.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItemFLR});
			this.menuItem3.Text = "Options";
			// 
			// menuItemFLR
			// 
			this.menuItemFLR.Checked = true;
			this.menuItemFLR.Index = 0;
			this.menuItemFLR.Shortcut = System.Windows.Forms.Shortcut.CtrlF;
			this.menuItemFLR.Text = "&Flash Light Remind";
			this.menuItemFLR.Click += new System.EventHandler(this.menuItemFLR_Click);
			// 
			// menuItemHelp
			// 
			this.menuItemHelp.Index = 3;
			this.menuItemHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.menuItemMyHelp,
																						 this.menuItemOTW,
																						 this.menuItemWN,
																						 this.menuItemBuy,
																						 this.menuItemSN,
																						 this.menuItem7,
																						 this.menuItemAbout});
			this.menuItemHelp.Text = "Help";
			// 
			// menuItemMyHelp
			// 
			this.menuItemMyHelp.Index = 0;
			this.menuItemMyHelp.Shortcut = System.Windows.Forms.Shortcut.F1;
			this.menuItemMyHelp.Text = "Help (F1)";
			this.menuItemMyHelp.Click += new System.EventHandler(this.menuItemMyHelp_Click);
			// 
			// menuItemOTW
			// 
			this.menuItemOTW.Index = 1;
			this.menuItemOTW.Text = "On the Web";
			this.menuItemOTW.Click += new System.EventHandler(this.menuItemOTW_Click);
			// 
			// menuItemWN
			// 
			this.menuItemWN.Index = 2;
			this.menuItemWN.Text = "What\'s New";
			this.menuItemWN.Click += new System.EventHandler(this.menuItemWN_Click);
			// 
			// menuItemBuy
			// 
			this.menuItemBuy.Index = 3;
			this.menuItemBuy.Text = "Buy";
			this.menuItemBuy.Click += new System.EventHandler(this.menuItemBuy_Click);
			// 
			// menuItemSN
			// 
			this.menuItemSN.Index = 4;
			this.menuItemSN.Shortcut = System.Windows.Forms.Shortcut.CtrlE;
			this.menuItemSN.Text = "&Enter Serial Number";
			this.menuItemSN.Click += new System.EventHandler(this.menuItemSN_Click);
			// 
			// menuItem7
			// 
			this.menuItem7.Index = 5;
			this.menuItem7.Text = "-";
			// 
			// menuItemAbout
			// 
			this.menuItemAbout.Index = 6;
			this.menuItemAbout.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
			this.menuItemAbout.Text = "&About";
			this.menuItemAbout.Click += new System.EventHandler(this.menuItemAbout_Click);
			// 
			// btn_SelFolder
			// 
			this.btn_SelFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_SelFolder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btn_SelFolder.Image = ((System.Drawing.Image)(resources.GetObject("btn_SelFolder.Image")));
			this.btn_SelFolder.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btn_SelFolder.Location = new System.Drawing.Point(328, 3);
			this.btn_SelFolder.Name = "btn_SelFolder";
			this.btn_SelFolder.Size = new System.Drawing.Size(96, 24);
			this.btn_SelFolder.TabIndex = 1;
			this.btn_SelFolder.Text = "Browse";
			this.btn_SelFolder.Click += new System.EventHandler(this.btn_SelFolder_Click);
			// 
			// checkBox_SubFolder
			// 
			this.checkBox_SubFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.checkBox_SubFolder.Checked = true;
			this.checkBox_SubFolder.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBox_SubFolder.Location = new System.Drawing.Point(432, 3);
			this.checkBox_SubFolder.Name = "checkBox_SubFolder";
			this.checkBox_SubFolder.Size = new System.Drawing.Size(80, 26);
			this.checkBox_SubFolder.TabIndex = 5;
			this.checkBox_SubFolder.Text = "Sub-Foler";
			// 
			// listView1
			// 
			this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.listView1.CheckBoxes = true;
			this.listView1.ContextMenu = this.contextMenu1;
			this.listView1.Location = new System.Drawing.Point(10, 40);
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(598, 328);
			this.listView1.TabIndex = 6;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listView1_MouseDown);
			this.listView1.MouseEnter += new System.EventHandler(this.listView1_MouseEnter);
			this.listView1.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView1_ColumnClick);
			this.listView1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.listView1_MouseMove);
			this.listView1.MouseLeave += new System.EventHandler(this.listView1_MouseLeave);
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.menuItem8,
																						 this.CmenuItemUnCheckAll,
																						 this.CmenuItemCAI,
																						 this.CmenuItemICI,
																						 this.CmenuItemClearList,
																						 this.menuItem5});
			// 
			// menuItem8
			// 
			this.menuItem8.Index = 0;
			this.menuItem8.Text = "-";
			// 
			// CmenuItemUnCheckAll
			// 
			this.CmenuItemUnCheckAll.Index = 1;
			this.CmenuItemUnCheckAll.Text = "&UnCheck all Items";
			this.CmenuItemUnCheckAll.Click += new System.EventHandler(this.CmenuItemUnCheckAll_Click);
			// 
			// CmenuItemCAI
			// 
			this.CmenuItemCAI.Index = 2;
			this.CmenuItemCAI.Text = "check &All items";
			this.CmenuItemCAI.Click += new System.EventHandler(this.CmenuItemCAI_Click);
			// 
			// CmenuItemICI
			// 
			this.CmenuItemICI.Index = 3;
			this.CmenuItemICI.Text = "&Invert check items";
			this.CmenuItemICI.Click += new System.EventHandler(this.CmenuItemICI_Click);
			// 
			// CmenuItemClearList
			// 
			this.CmenuItemClearList.Index = 4;
			this.CmenuItemClearList.Text = "&Clear List";
			this.CmenuItemClearList.Click += new System.EventHandler(this.CmenuItemClearList_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 5;
			this.menuItem5.Text = "-";
			// 
			// statusBar1
			// 
			this.statusBar1.Location = new System.Drawing.Point(0, 446);
			this.statusBar1.Name = "statusBar1";
			this.statusBar1.ShowPanels = true;
			this.statusBar1.Size = new System.Drawing.Size(616, 24);
			this.statusBar1.TabIndex = 7;
			this.statusBar1.Text = "statusBar1";
			// 
			// listBox1
			// 
			this.listBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.listBox1.BackColor = System.Drawing.SystemColors.ControlDarkDark;
			this.listBox1.ForeColor = System.Drawing.Color.Chartreuse;
			this.listBox1.HorizontalScrollbar = true;
			this.listBox1.ItemHeight = 12;
			this.listBox1.Location = new System.Drawing.Point(10, 381);
			this.listBox1.Name = "listBox1";
			this.listBox1.Size = new System.Drawing.Size(598, 64);
			this.listBox1.TabIndex = 9;
			// 
			// btn_Sweep
			// 
			this.btn_Sweep.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btn_Sweep.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btn_Sweep.Image = ((System.Drawing.Image)(resources.GetObject("btn_Sweep.Image")));
			this.btn_Sweep.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btn_Sweep.Location = new System.Drawing.Point(512, 3);
			this.btn_Sweep.Name = "btn_Sweep";
			this.btn_Sweep.Size = new System.Drawing.Size(96, 24);
			this.btn_Sweep.TabIndex = 10;
			this.btn_Sweep.Text = "Sweep";
			this.btn_Sweep.Click += new System.EventHandler(this.btn_Sweep_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pictureBox1.Location = new System.Drawing.Point(288, 136);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(300, 200);
			this.pictureBox1.TabIndex = 11;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.Visible = false;
			// 
			// combo_Dir
			// 
			this.combo_Dir.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.combo_Dir.Location = new System.Drawing.Point(80, 6);
			this.combo_Dir.Name = "combo_Dir";
			this.combo_Dir.Size = new System.Drawing.Size(240, 20);
			this.combo_Dir.TabIndex = 13;
			this.combo_Dir.MouseMove += new System.Windows.Forms.MouseEventHandler(this.combo_Dir_MouseMove);
			this.combo_Dir.MouseLeave += new System.EventHandler(this.combo_Dir_MouseLeave);
			// 
			// timer1
			// 
			this.timer1.Interval = 1000;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(7, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(70, 23);
			this.label1.TabIndex = 14;
			this.label1.Text = "Folder(s):";
			// 
			// CloneSweeperMainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(616, 470);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.combo_Dir);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.btn_Sweep);
			this.Controls.Add(this.listBox1);
			this.Controls.Add(this.statusBar1);
			this.Controls.Add(this.listView1);
			this.Controls.Add(this.checkBox_SubFolder);
			this.Controls.Add(this.btn_SelFolder);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu_File;
			this.Name = "CloneSweeperMainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "CloneSweeper 2005";
			this.Load += new System.EventHandler(this.Form1_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// Runs the message loop until the form closes or Application.Exit is called. The
			// single-threaded apartment is required by the folder browser dialog.
			Application.Run(new CloneSweeperMainForm());
		}

		/// <summary>
		/// Appends every file from the chosen folders to the list, then sorts by name (column 0) so
		/// that equal names sit next to each other; the matching passes rely on this because they
		/// only look ahead seven rows. Any error from the load is caught and shown, and the rows
		/// already added stay in the list.
		/// </summary>
		private void FillListView()
		{
			try
			{
				ListAllFiles();

				listView1.ListViewItemSorter = new ListViewItemComparer(0);
				listView1.Sort();

				AfterFill = true;
				// ListFolder also counts each chosen folder, so those are subtracted. A root with two
				// sub-folders counts 3 and is shown as 2. Without sub-folders nothing is counted.
				subFolderCount -= checkBox_SubFolder.Checked ? combo_Dir.Items.Count : 0;
				statusBar1.Panels[0].Text = "Done! All Files Count: " + allCount;
				statusBar1.Panels[0].Text += " with " + subFolderCount + " Sub-Folders.";
			}
			catch (Exception e)
			{
				MessageBox.Show("Wrong directory!\n" + e);
			}
		}

		/// <summary>
		/// Removes each row whose extension is not one of the image types and lowers allCount for
		/// each removal. Looping over an ArrayList copy lets rows be removed during the loop. Only
		/// the extension is read, and the joined directory and name still end with it even though
		/// no separator is added.
		/// </summary>
		private void FillListViewPic()
		{
			FileInfo fe;
			foreach (ListViewItem lvi in new ArrayList(listView1.Items))
			{
				fe = new FileInfo(lvi.SubItems[2].Text.ToString() + lvi.SubItems[0].Text.ToString());
				// The extension is upper-cased before the compare, so ".Jpg" and ".JPG" are both
				// kept.
				if(fe.Extension.ToUpper().ToString() != ".JPG" &&
					fe.Extension.ToUpper().ToString() != ".JPEG" &&
					fe.Extension.ToUpper().ToString() != ".GIF" &&
					fe.Extension.ToUpper().ToString() != ".BMP" &&
					fe.Extension.ToUpper().ToString() != ".TIFF" &&
					fe.Extension.ToUpper().ToString() != ".PNG")
				{
					listView1.Items.Remove(lvi);
					allCount--;
				}
			}
			// When no rows are left, the sort is skipped and AfterFill is not set, so no usage
			// balloon appears.
			if(allCount > 0)
			{
				// Rows are sorted by the size column as text, so files of equal size end up next
				// to each other.
				listView1.ListViewItemSorter = new ListViewItemComparer(1);
				listView1.Sort();

				AfterFill = true;
			}
			statusBar1.Panels[0].Text = "All Files Count: " + allCount;
			statusBar1.Panels[0].Text += " with " + subFolderCount + " Sub-Folders.";
		}

		/// <summary>
		/// Same filter as FillListViewPic, but it keeps only the listed audio extensions.
		/// </summary>
		private void FillListViewMusic()
		{
			FileInfo fe;
			foreach (ListViewItem lvi in new ArrayList(listView1.Items))
			{
				fe = new FileInfo(lvi.SubItems[2].Text.ToString() + lvi.SubItems[0].Text.ToString());
				if(fe.Extension.ToUpper().ToString() != ".MP3" &&
					fe.Extension.ToUpper().ToString() != ".WAV" &&
					fe.Extension.ToUpper().ToString() != ".MIDI" &&
					fe.Extension.ToUpper().ToString() != ".WMA" &&
					fe.Extension.ToUpper().ToString() != ".MPA" &&
					fe.Extension.ToUpper().ToString() != ".RA" &&
					fe.Extension.ToUpper().ToString() != ".MP2" &&
					fe.Extension.ToUpper().ToString() != ".AIF" &&
					fe.Extension.ToUpper().ToString() != ".AIFC" &&
					fe.Extension.ToUpper().ToString() != ".AIFF" &&
					fe.Extension.ToUpper().ToString() != ".AU")
				{
					listView1.Items.Remove(lvi);
					allCount--;
				}
			}
			if(allCount > 0)
			{
				listView1.ListViewItemSorter = new ListViewItemComparer(1);
				listView1.Sort();

				AfterFill = true;
			}
			statusBar1.Panels[0].Text = "All Files Count: " + allCount;
			statusBar1.Panels[0].Text += " with " + subFolderCount + " Sub-Folders.";
		}

		/// <summary>
		/// Same filter as FillListViewPic, but it keeps only the listed video extensions.
		/// </summary>
		private void FillListViewMovie()
		{
			FileInfo fe;
			foreach (ListViewItem lvi in new ArrayList(listView1.Items))
			{
				fe = new FileInfo(lvi.SubItems[2].Text.ToString() + lvi.SubItems[0].Text.ToString());
				if(fe.Extension.ToUpper().ToString() != ".RM" &&
					fe.Extension.ToUpper().ToString() != ".RMVB" &&
					fe.Extension.ToUpper().ToString() != ".AVI" &&
					fe.Extension.ToUpper().ToString() != ".MPG" &&
					fe.Extension.ToUpper().ToString() != ".MPEG" &&
					fe.Extension.ToUpper().ToString() != ".SWF" &&
					fe.Extension.ToUpper().ToString() != ".WMV" &&
					fe.Extension.ToUpper().ToString() != ".MOV" &&
					fe.Extension.ToUpper().ToString() != ".VOB" &&
					fe.Extension.ToUpper().ToString() != ".DAV" &&
					fe.Extension.ToUpper().ToString() != ".MP4")
				{
					listView1.Items.Remove(lvi);
					allCount--;
				}
			}
			if(allCount > 0)
			{
				listView1.ListViewItemSorter = new ListViewItemComparer(1);
				listView1.Sort();

				AfterFill = true;
			}
			statusBar1.Panels[0].Text = "All Files Count: " + allCount;
			statusBar1.Panels[0].Text += " with " + subFolderCount + " Sub-Folders.";
		}

		/// <summary>
		/// For each chosen folder, loads either the whole tree or only the files at its top level,
		/// as the checkbox says. listBox1.Update repaints the message at once because the load
		/// holds the message loop until it ends. With no folders chosen, nothing is loaded and no
		/// done line is added.
		/// </summary>
		private void ListAllFiles()
		{
			if(combo_Dir.Items.Count > 0)
			{
				for(int i = 0; i < combo_Dir.Items.Count; i++)
				{
					DirectoryInfo d = new DirectoryInfo(combo_Dir.Items[i].ToString() + "\\");
					if(checkBox_SubFolder.Checked)
					{
						listBox1.Items.Insert(0, "Loading files, please wait...");
						listBox1.Update();
						ListFolder(d);
					}
					else
					{
						listBox1.Items.Insert(0, "Loading files, please wait...");
						listBox1.Update();
						ListFiles(d);
					}
				}
				listBox1.Items.Insert(0, "Done! You can now select a pattern and search.");
			}
		}

		/// <summary>
		/// Walks the tree depth first: it counts the folder, lists its files, then descends into
		/// each sub-folder. An UnauthorizedAccessException from a sub-folder is caught in its
		/// parent's loop, while one from a root rises to the catch in FillListView.
		/// </summary>
		private void ListFolder(DirectoryInfo d)
		{
			if (null != d)
			{
				subFolderCount++;
				ListFiles(d);

				if(null != d.GetDirectories())
				{
					foreach (DirectoryInfo sd in d.GetDirectories())
					{
						try
						{
							ListFolder(sd);
						}
						catch (UnauthorizedAccessException)
						{
							// A sub-folder the user cannot read is left out and the scan goes on.
						}
					}
				}
			}
		}

		/// <summary>
		/// Adds one row per file with cells for name, size in bytes, directory and last write time.
		/// Each row is inserted at the top, so the rows come out in reverse order until the list is
		/// sorted. BeginUpdate holds back repainting for the whole batch.
		/// </summary>
		private void ListFiles(DirectoryInfo d)
		{
			listView1.BeginUpdate();
			try
			{
				if(null != d)
				{
					foreach(FileInfo f in d.GetFiles())
					{
						string[] itemString = new string[4];
						itemString[0] = f.Name;
						itemString[1] = f.Length.ToString();
						itemString[2] = f.DirectoryName;
						itemString[3] = f.LastWriteTime.ToString();

						ListViewItem lvi = new ListViewItem(itemString);
						listView1.Items.Insert(0, lvi);

						statusBar1.Panels[0].Text = "Load... " + f.DirectoryName + f.Name;
						allCount++;
					}
				}
			}
			finally
			{
				// A folder that cannot be read throws from GetFiles. The update still ends, so the
				// list keeps painting.
				listView1.EndUpdate();
			}
		}

		/// <summary>
		/// Creates the Log and Configuration folders under the current directory, because the sweep
		/// log and the settings are written there. It then reads the flash setting, builds the
		/// status panel and the columns, starts the Browse flash and checks registration.
		/// </summary>
		private void Form1_Load(object sender, System.EventArgs e)
		{
			string path = Directory.GetCurrentDirectory();
			string path2 = path + "\\Log\\";
			string path3 = path + "\\Configuration\\";
			if(!Directory.Exists(path2))
			{
				Directory.CreateDirectory(path2);
			}
			if(!Directory.Exists(path3))
			{
				Directory.CreateDirectory(path3);
			}
			string path1 = path3 + "FlashLightRemind.txt";
			if(File.Exists(path1))
			{
				FileStream fs = new FileStream(path1, FileMode.Open, FileAccess.Read);
				StreamReader sr = new StreamReader(fs, System.Text.Encoding.Unicode);
				string strLine = sr.ReadLine();
				// Only a first line of 0 turns the flash option off. Without the file, the option
				// keeps the checked state set in the designer.
				if(int.Parse(strLine) == 0)
				{
					menuItemFLR.Checked = false;
				}
				sr.Close();
			}
			SetStatusBar();
			ListViewStyle();

			if(menuItemFLR.Checked)
			{
				// iControl 0 flashes the Browse button. The count is reset so that the sequence
				// starts at its first step.
				iControl = 0;
				iTimerCount = 0;
				timer1.Enabled = true;
			}

			R = ChkReg();
		}

		/// <summary>
		/// Adds the single panel that every status update writes to as Panels[0]; Spring makes it
		/// fill the bar. This must run before any status text is set.
		/// </summary>
		private void SetStatusBar()
		{
			statusBar1.Panels.Add("AllFilesCount");
			statusBar1.Panels[0].Text = "Count:";
			statusBar1.Panels[0].AutoSize = StatusBarPanelAutoSize.Spring;
		}

		/// <summary>
		/// The column order matches the itemString indexes in ListFiles and the SubItems indexes
		/// used everywhere else: 0 name, 1 size, 2 path, 3 time.
		/// </summary>
		private void ListViewStyle()
		{
			listView1.Columns.Add("FileName", 150, HorizontalAlignment.Left);
			listView1.Columns.Add("Size", 80, HorizontalAlignment.Left);
			listView1.Columns.Add("Path", 200, HorizontalAlignment.Left);
			listView1.Columns.Add("LastWriteTime", 200, HorizontalAlignment.Left);
		}

		/// <summary>
		/// A click on a new column starts ascending, and another click on the same column toggles
		/// the direction. Example: click Size for ascending, click it again for descending, then
		/// click Path for ascending.
		/// </summary>
		private void listView1_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			if(e.Column != sortColumn)
			{
				sortColumn = e.Column;
				listView1.Sorting = SortOrder.Ascending;
			}
			else if(listView1.Sorting == SortOrder.Ascending)
				listView1.Sorting = SortOrder.Descending;
			else
				listView1.Sorting = SortOrder.Ascending;

			listView1.Sort();

			// The comparer installed here carries the clicked column and direction into later
			// sorts.
			this.listView1.ListViewItemSorter = new ListViewItemComparer(e.Column, listView1.Sorting);
		}

		/// <summary>
		/// Runs the chosen pattern: it fills and filters the list, then starts its matching pass.
		/// "All Files" matches by name and size at once, while the other patterns post their pass
		/// through BeginInvoke. Flag 0 means the list already holds all files, so only the filter
		/// runs; any other value reloads the list first. Combo text that matches none of the four
		/// strings does nothing.
		/// </summary>
		protected void SelectSortType()
		{
			if(p.comboBox_FileType.Text == "All Files")
			{
				FillListView();
				Flag = 0;
				pictureBox1.Visible = false;
				SortByNameAndLength(true);
			}
			else if(p.comboBox_FileType.Text == "Photos / Images")
			{
				if(!R)
				{
                    MessageBox.Show("This is an evaluation version of CloneSweeper 2005. You must buy it or you cannot use this pattern.", "Inform", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				else
				{
					if(Flag == 0)
					{
						FillListViewPic();
						Flag = 1;
					}
					else
					{
						FillListView();
						FillListViewPic();
						Flag = 1;
					}
					SortPic();
				}
			}
			else if(p.comboBox_FileType.Text == "Music / Songs")
			{
				if(Flag == 0)
				{
					FillListViewMusic();
					Flag = 2;
				}
				else
				{
					FillListView();
					FillListViewMusic();
					Flag = 2;
				}
				SortMusic();
			}
			else if(p.comboBox_FileType.Text == "Movie Clips")
			{
				if(!R)
				{
                    MessageBox.Show("This is an evaluation version of CloneSweeper 2005. You must buy it or you cannot use this pattern.", "Inform", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				else
				{
					if(Flag == 0)
					{
						FillListViewMovie();
						Flag = 3;
					}
					else
					{
						FillListView();
						FillListViewMovie();
						Flag = 3;
					}
					SortMovie();
				}
			}
		}

		/// <summary>
		/// Compares each row's name with the next seven rows (k from j+1 to j+7), which works
		/// because the list is sorted by name. A match checks the later row, colours both and
		/// advances i. Example: rows 3 and 5 share a name; at i=3, k=5 matches, i becomes 4, and
		/// the loop step moves it to 5. CompareTo is culture-aware and case-sensitive.
		/// </summary>
		protected void SortByName()
		{
			listBox1.BeginUpdate();
			for(int i = 0; i < listView1.Items.Count; i++)
			{
				int j = i;
				string s = listView1.Items[j].SubItems[0].Text.ToString();
				string FilePath1 = listView1.Items[i].SubItems[2].Text.ToString() + "\\" + listView1.Items[i].SubItems[0].Text.ToString();
				listBox1.Items.Insert(0, "Process... "+ FilePath1);
				statusBar1.Panels[0].Text = "Process... "+ FilePath1;
				for(int k = j+1; k < j+8; k++)
				{
					if(k >= listView1.Items.Count)
					{
						break;
					}
					string s1 = listView1.Items[k].SubItems[0].Text.ToString();
					if(s.CompareTo(s1) == 0)
					{
						string FilePath2 = listView1.Items[k].SubItems[2].Text.ToString() + "\\" + listView1.Items[k].SubItems[0].Text.ToString();

						listBox1.Items.Insert(0, "Clone file found: "+ FilePath2);
						listView1.Items[k].Checked = true;
						if(!bColorSwitch)
						{
							listView1.Items[i].SubItems[0].BackColor = Color.SkyBlue;
							listView1.Items[k].SubItems[0].BackColor = Color.SkyBlue;
							bColorSwitch = true;
						}
						else
						{
							listView1.Items[i].SubItems[0].BackColor = Color.YellowGreen;
							listView1.Items[k].SubItems[0].BackColor = Color.YellowGreen;
							bColorSwitch = false;
						}
						i++;
					}
				}
			}
			listBox1.EndUpdate();
			ShowOnlyDuplicate();
		}

		/// <summary>
		/// Uses the same window as SortByName, but a name match counts only when both files on disk
		/// have the same length, read fresh through FileInfo. bShowOnlyDuplicate decides whether
		/// the unmatched rows are removed afterwards.
		/// </summary>
		protected void SortByNameAndLength(bool bShowOnlyDuplicate)
		{
			listBox1.BeginUpdate();
			for(int i = 0; i < listView1.Items.Count; i++)
			{
				int j = i;
				string s = listView1.Items[j].SubItems[0].Text.ToString();
				string FilePath1 = listView1.Items[i].SubItems[2].Text.ToString() + "\\" + listView1.Items[i].SubItems[0].Text.ToString();
				listBox1.Items.Insert(0, "Process... "+ FilePath1);
				statusBar1.Panels[0].Text = "Process... "+ FilePath1;
				for(int k = j+1; k < j+8; k++)
				{
					if(k >= listView1.Items.Count)
					{
						break;
					}
					string s1 = listView1.Items[k].SubItems[0].Text.ToString();
					if(s.CompareTo(s1) == 0)
					{
						string FilePath2 = listView1.Items[k].SubItems[2].Text.ToString() + "\\" + listView1.Items[k].SubItems[0].Text.ToString();

						FileInfo fe1 = new FileInfo(FilePath1);
						FileInfo fe2 = new FileInfo(FilePath2);

						if(fe1.Length == fe2.Length)
						{
							listBox1.Items.Insert(0, "Clone file found: "+ FilePath2);
							listView1.Items[k].Checked = true;
							if(!bColorSwitch)
							{
								listView1.Items[i].SubItems[0].BackColor = Color.SkyBlue;
								listView1.Items[k].SubItems[0].BackColor = Color.SkyBlue;
								bColorSwitch = true;
							}
							else
							{
								listView1.Items[i].SubItems[0].BackColor = Color.YellowGreen;
								listView1.Items[k].SubItems[0].BackColor = Color.YellowGreen;
								bColorSwitch = false;
							}
							i++;
						}
					}
				}
			}
			listBox1.EndUpdate();
			if(bShowOnlyDuplicate)
			{
				ShowOnlyDuplicate();
			}
		}

		/// <summary>
		/// BeginInvoke queues EnumMusic on the form's own thread. It runs after the current handler
		/// returns, not at the same time.
		/// </summary>
		protected void SortMusic()
		{
			this.BeginInvoke(new ThreadStart(this.EnumMusic));
		}

		/// <summary>
		/// Two rows match when their extension and size text are equal, or when their names without
		/// extension are equal ignoring case. Example: "Song.MP3" and "song.wav" both give the base
		/// name "song", so they match although their extensions differ. The filter keeps only names
		/// with a listed extension, so each name has a dot for LastIndexOf.
		/// </summary>
		private void EnumMusic()
		{
			listBox1.BeginUpdate();
			for(int i = 0; i < listView1.Items.Count; i++)
			{
				int j = i;
				string FilePath1 = listView1.Items[j].SubItems[2].Text.ToString() + "\\" + listView1.Items[j].SubItems[0].Text.ToString();
				listBox1.Items.Insert(0, "Process... "+ FilePath1);
				statusBar1.Panels[0].Text = "Process... "+ FilePath1;

				FileInfo fe1 = new FileInfo(FilePath1);
				// The key joins the extension and the size: ".mp3" with 4096 bytes gives
				// ".mp34096". The extension keeps its case here, so ".MP3" and ".mp3" give
				// different keys.
				string s = fe1.Extension.ToString() + fe1.Length.ToString();
				string ss1 = listView1.Items[j].SubItems[0].Text.Substring(0, listView1.Items[j].SubItems[0].Text.LastIndexOf("."));
				ss1 = ss1.ToLower();
				Trace.WriteLine(ss1);
				for(int k = j+1; k < j+8; k++)
				{
					if(k >= listView1.Items.Count)
					{
						break;
					}
					// An error while comparing one neighbour is shown, and the loop goes on with
					// the next k.
					try
					{
						string FilePath2 = listView1.Items[k].SubItems[2].Text.ToString() + "\\" + listView1.Items[k].SubItems[0].Text.ToString();
						FileInfo fe2 = new FileInfo(FilePath2);
						string s1 = fe2.Extension.ToString() + fe2.Length.ToString();
						string ss2 = listView1.Items[k].SubItems[0].Text.Substring(0, listView1.Items[k].SubItems[0].Text.LastIndexOf("."));
						ss2 = ss2.ToLower();
						if(s.CompareTo(s1) == 0 || ss1.CompareTo(ss2) == 0)
						{
						    listBox1.Items.Insert(0, "Clone file found: "+ FilePath2);
							listView1.Items[k].Checked = true;
							if(!bColorSwitch)
							{
								listView1.Items[i].SubItems[0].BackColor = Color.SkyBlue;
								listView1.Items[k].SubItems[0].BackColor = Color.SkyBlue;
								bColorSwitch = true;
							}
							else
							{
								listView1.Items[i].SubItems[0].BackColor = Color.YellowGreen;
								listView1.Items[k].SubItems[0].BackColor = Color.YellowGreen;
								bColorSwitch = false;
							}
							i++;
						}
					}
					catch (Exception e)
					{
						MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					}
				}
			}
			listBox1.EndUpdate();
			ShowOnlyDuplicate();
		}

		/// <summary>
		/// Queues EnumMovie on the form's thread, as SortMusic does.
		/// </summary>
		protected void SortMovie()
		{
			this.BeginInvoke(new ThreadStart(this.EnumMovie));
		}

		/// <summary>
		/// Uses the same match rule as EnumMusic but has no try block, so any exception ends the
		/// whole pass before ShowOnlyDuplicate runs.
		/// </summary>
		private void EnumMovie()
		{
			listBox1.BeginUpdate();
			for(int i = 0; i < listView1.Items.Count; i++)
			{
				int j = i;
				string FilePath1 = listView1.Items[j].SubItems[2].Text.ToString() + "\\" + listView1.Items[j].SubItems[0].Text.ToString();
				listBox1.Items.Insert(0, "Process... "+ FilePath1);
				statusBar1.Panels[0].Text = "Process... "+ FilePath1;

				FileInfo fe1 = new FileInfo(FilePath1);
				string s = fe1.Extension.ToString() + fe1.Length.ToString();
				string ss1 = listView1.Items[j].SubItems[0].Text.Substring(0, listView1.Items[j].SubItems[0].Text.LastIndexOf("."));
				ss1 = ss1.ToLower();
				Trace.WriteLine(ss1);
				for(int k = j+1; k < j+8; k++)
				{
					if(k >= listView1.Items.Count)
					{
						break;
					}
					string FilePath2 = listView1.Items[k].SubItems[2].Text.ToString() + "\\" + listView1.Items[k].SubItems[0].Text.ToString();
					FileInfo fe2 = new FileInfo(FilePath2);
					string s1 = fe2.Extension.ToString() + fe2.Length.ToString();
					string ss2 = listView1.Items[k].SubItems[0].Text.Substring(0, listView1.Items[k].SubItems[0].Text.LastIndexOf("."));
					ss2 = ss2.ToLower();
					if(s.CompareTo(s1) == 0 || ss1.CompareTo(ss2) == 0)
					{
						listBox1.Items.Insert(0, "Clone file found: "+ FilePath2);
						listView1.Items[k].Checked = true;
						if(!bColorSwitch)
						{
							listView1.Items[i].SubItems[0].BackColor = Color.SkyBlue;
							listView1.Items[k].SubItems[0].BackColor = Color.SkyBlue;
							bColorSwitch = true;
						}
						else
						{
							listView1.Items[i].SubItems[0].BackColor = Color.YellowGreen;
							listView1.Items[k].SubItems[0].BackColor = Color.YellowGreen;
							bColorSwitch = false;
						}
						i++;
					}
				}
			}
			listBox1.EndUpdate();
			ShowOnlyDuplicate();
		}

		protected void SortPic()
		{
			this.BeginInvoke(new ThreadStart(this.EnumPic));
		}

		/// <summary>
		/// The match key is extension, size and pixel dimensions; the file name plays no part. Each
		/// bitmap is disposed right after its Size is read, so no file stays open. A neighbour is
		/// decoded again each time a later base row reaches it.
		/// </summary>
		private void EnumPic()
		{
			listBox1.BeginUpdate();
			for(int i = 0; i < listView1.Items.Count; i++)
			{
				int j = i;
				string FilePath1 = listView1.Items[j].SubItems[2].Text.ToString() + "\\" + listView1.Items[j].SubItems[0].Text.ToString();
				listBox1.Items.Insert(0, "Process... "+ FilePath1);
				statusBar1.Panels[0].Text = "Process... "+ FilePath1;

				FileInfo fe1 = new FileInfo(FilePath1);
				Image i1 = new Bitmap(FilePath1);
				// Size.ToString gives text such as "{Width=640, Height=480}", so a key looks like
				// ".png2048{Width=640, Height=480}".
				string s = fe1.Extension.ToString() + fe1.Length.ToString() + i1.Size.ToString();
				i1.Dispose();
				for(int k = j+1; k < j+8; k++)
				{
					if(k >= listView1.Items.Count)
					{
						break;
					}
					string FilePath2 = listView1.Items[k].SubItems[2].Text.ToString() + "\\" + listView1.Items[k].SubItems[0].Text.ToString();

					FileInfo fe2 = new FileInfo(FilePath2);
					Image i2 = new Bitmap(FilePath2);
					string s1 = fe2.Extension.ToString() + fe2.Length.ToString() + i2.Size.ToString();
					i2.Dispose();
					if(s.CompareTo(s1) == 0)
					{
						listBox1.Items.Insert(0, "Clone file found: "+ FilePath2);
						listView1.Items[k].Checked = true;
						if(!bColorSwitch)
						{
							listView1.Items[i].SubItems[0].BackColor = Color.SkyBlue;
							listView1.Items[k].SubItems[0].BackColor = Color.SkyBlue;
							bColorSwitch = true;
						}
						else
						{
							listView1.Items[i].SubItems[0].BackColor = Color.YellowGreen;
							listView1.Items[k].SubItems[0].BackColor = Color.YellowGreen;
							bColorSwitch = false;
						}
						i++;
					}
				}
			}
			listBox1.EndUpdate();
			ShowOnlyDuplicate();
		}

		/// <summary>
		/// A double-click toggles the row's check and opens the file with its associated program
		/// through the shell.
		/// </summary>
		private void listView1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Clicks > 1)
			{
				ListViewItem lvi =listView1.GetItemAt(e.X,e.Y);
				if (lvi == null)  
					return;  
				lvi.Checked= !lvi.Checked;

				Process.Start(lvi.SubItems[2].Text.ToString() + "\\" + lvi.SubItems[0].Text.ToString());
			}
		}

		/// <summary>
		/// Replaces any balloon that is showing with the usage tip, but only after a fill.
		/// </summary>
		private void listView1_MouseEnter(object sender, System.EventArgs e)
		{
			if(NotifyAdded)
			{
				AboRemind.DelNotifyBox();
				AboRemind.Dispose();
				NotifyAdded = false;
			}
			if(AfterFill)
			{
				AboRemind.AddNotifyBox(this.Icon.Handle, this.Text, "CloneSweeper Clew: ", "To select a item by click the checkbox before it. To run or show a item by double-click it. Right click this list to show a context for quick operations.");
				NotifyAdded = true;
			}
		}

		/// <summary>
		/// Leaving the list removes the balloon and hides the image preview.
		/// </summary>
		private void listView1_MouseLeave(object sender, System.EventArgs e)
		{
			if(NotifyAdded)
			{
				AboRemind.DelNotifyBox();
				AboRemind.Dispose();
				NotifyAdded = false;
			}
			pictureBox1.Visible = false;
		}

		/// <summary>
		/// In image mode, each mouse move loads the picture under the pointer and shows it 50
		/// pixels to its right; in other modes the preview is hidden.
		/// </summary>
		private void listView1_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(Flag == 1)
			{
				ListViewItem lvi = listView1.GetItemAt(e.X, e.Y);
				if (lvi == null)  
					return; 

				Bitmap bmp = new Bitmap(lvi.SubItems[2].Text.ToString() + "\\" + lvi.SubItems[0].Text.ToString());

				// The previous preview is released, so its file is not left open.
				if(pictureBox1.Image != null)
				{
					pictureBox1.Image.Dispose();
				}
				pictureBox1.Image = bmp;
				pictureBox1.Left = e.X+50;
				pictureBox1.Top = e.Y;
				pictureBox1.Visible = true;
			}
			else
			{
				pictureBox1.Visible = false;
			}

		}

		/// <summary>
		/// The main menu and the context menu share these handlers; the context items forward to
		/// them.
		/// </summary>
		private void menuItemUnCheckAll_Click(object sender, System.EventArgs e)
		{
			foreach(ListViewItem lvi in listView1.Items)
			{
				lvi.Checked = false;
			}
		}

		private void menuItemCAI_Click(object sender, System.EventArgs e)
		{
			foreach(ListViewItem lvi in listView1.Items)
			{
				lvi.Checked = true;
			}
		}

		private void menuItemICI_Click(object sender, System.EventArgs e)
		{
			foreach(ListViewItem lvi in listView1.Items)
			{
				lvi.Checked = !lvi.Checked;
			}
		}

		private void menuItemClearList_Click(object sender, System.EventArgs e)
		{
			listView1.Items.Clear();
		}

		/// <summary>
		/// Calls the shell file operation. The struct keeps C#'s default sequential layout, which
		/// matches the field order of the native structure.
		/// </summary>
		[DllImport("shell32.dll")]
		private static extern int SHFileOperation(ref SHFILEOPSTRUCT FileOp);
		private struct SHFILEOPSTRUCT
		{
			public int hwnd;
			public int wFunc;
			public string pFrom;
			public string pTo;
			public int fFlags;
			public bool fAnyOperationsAborted;
			public int hNameMappings;
			public string lpszProgressTitle;
		}
		private const int FO_DELETE = 3;
		private const int FOF_SILENT = 4;
		private const int FOF_NOCONFIRMATION = 16;
		private const int FOF_ALLOWUNDO = 64;
		private const int FOF_NOCONFIRMMKDIR = 512;

		/// <summary>
		/// Deletes one path without showing progress or asking; with recycle set, the allow-undo
		/// flag sends it to the Recycle Bin. It returns the shell result, and 0 means success.
		/// pFrom is a list that must end with two NULs: the appended '\0' plus the one the
		/// marshaler adds.
		/// </summary>
		private static int DeleteRB(string sPath, bool recycle)
		{
			SHFILEOPSTRUCT FileOp = new SHFILEOPSTRUCT();
			FileOp.hwnd = 0;
			FileOp.wFunc = FO_DELETE;
			FileOp.fFlags = 0;
			FileOp.fFlags |= FOF_SILENT;
			FileOp.fFlags |= FOF_NOCONFIRMATION;
			FileOp.fFlags |= FOF_NOCONFIRMMKDIR;
			if (recycle)
				FileOp.fFlags |= FOF_ALLOWUNDO;
			FileOp.pFrom = sPath + '\0';
			return SHFileOperation(ref FileOp);
		}

		/// <summary>
		/// The button and the Sweep menu item both route to DelSelected.
		/// </summary>
		private void btn_Sweep_Click(object sender, System.EventArgs e)
		{
			DelSelected();
		}

		private void menuItemDSI_Click(object sender, System.EventArgs e)
		{
			DelSelected();
		}

		/// <summary>
		/// Writes a log, then handles each row: an unchecked row is kept and logged with "@", and a
		/// checked row is moved to the Recycle Bin, logged with "*" and removed on success, or
		/// logged with "?" and kept on failure. j counts every checked row that was tried, failures
		/// included. The log is closed only after the message box is dismissed.
		/// </summary>
		private void DelSelected()
		{
			// The parts are not zero-padded, so month 1 with day 12 and month 11 with day 2 both
			// give "112" in that place.
			string strTime = DateTime.Now.Year.ToString()
			+DateTime.Now.Month.ToString()
			+DateTime.Now.Day.ToString()
			+DateTime.Now.Hour.ToString()
			+DateTime.Now.Minute.ToString()
			+DateTime.Now.Second.ToString();
			string path = Directory.GetCurrentDirectory();
			string path2 = path + "\\Log\\Log" + strTime + ".txt";
			// The log goes into the Log folder that Form1_Load creates under the current
			// directory. A second sweep within the same stamp is added after the first log.
			FileStream fs = new FileStream(path2, FileMode.Append, FileAccess.Write);
			StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.Unicode);
			sw.WriteLine("CloneSweeper 2005");
			sw.WriteLine("Support: support@duplicate-finder.example");
			if(checkBox_SubFolder.Checked)
			{
				for(int i = 0; i < combo_Dir.Items.Count; i++)
				{
					sw.WriteLine("Folder: " + combo_Dir.Items[i].ToString() + " and its sub-folder are sweeped.");
				}
			}
			else
			{
				for (int i = 0; i < combo_Dir.Items.Count; i++)
				{
					sw.WriteLine("Folder: " + combo_Dir.Items[i].ToString() + " is sweeped.");
				}
			}
			sw.WriteLine();
			int j = 0;
			string pathFile;
			// The loop runs over a copy so that rows can be removed from the list while it runs.
			foreach(ListViewItem lvi in new ArrayList(listView1.Items))
			{
				pathFile = lvi.SubItems[2].Text.ToString() + "\\" + lvi.SubItems[0].Text.ToString();
				if(lvi.Checked == false)
				{
					sw.WriteLine("@" + pathFile);
				}
				else
				{
					j++;
					if(DeleteRB(pathFile, true) == 0)
					{
						statusBar1.Panels[0].Text = pathFile;
						listBox1.Items.Insert(0, "Moved " + pathFile + " to Recycle Bin successfully.");
						listView1.Items.Remove(lvi);

						sw.WriteLine("*" + pathFile);
					}
					else
					{
						listBox1.Items.Insert(0, "Failed to move " + pathFile + " to Recycle Bin.");
						sw.WriteLine("?" + pathFile);
					}
				}
			}
			MessageBox.Show("Done!\n" + j + " duplicate files have been sweeped.", "congratulation", MessageBoxButtons.OK, MessageBoxIcon.Information);
			listBox1.Items.Insert(0, "Done! " + j + " duplicate files have been sweeped.");
			sw.Flush();
			sw.Close();
		}

		private void CmenuItemUnCheckAll_Click(object sender, System.EventArgs e)
		{
			menuItemUnCheckAll_Click(sender, e);
		}

		private void CmenuItemCAI_Click(object sender, System.EventArgs e)
		{
			menuItemCAI_Click(sender, e);
		}

		private void CmenuItemICI_Click(object sender, System.EventArgs e)
		{
			menuItemICI_Click(sender, e);
		}

		private void CmenuItemClearList_Click(object sender, System.EventArgs e)
		{
			menuItemClearList_Click(sender, e);
		}

		/// <summary>
		/// The About box is modal and blocks the form until it closes.
		/// </summary>
		private void menuItemAbout_Click(object sender, System.EventArgs e)
		{
			JaldeRa.OBMEVEX.About aboutme = new JaldeRa.OBMEVEX.About();
			aboutme.ShowDialog();
		}

		/// <summary>
		/// The program ends only after the user confirms.
		/// </summary>
		private void menuItemExit_Click(object sender, System.EventArgs e)
		{
			if(MessageBox.Show("You are about to exit CloneSweeper. Are you sure you want to exit?", "Exit Confirm", MessageBoxButtons.YesNo,MessageBoxIcon.Question) == DialogResult.Yes)
			{
				Application.Exit();
			}
		}

		/// <summary>
		/// The first choice replaces the folder list. Each further Yes asks for another folder and
		/// inserts it at the top, and cancelling inside the loop just asks again. Cancelling the
		/// first dialog leaves all state as it was. After that, the list, the log box, the counters
		/// and the flags are reset, and a new Pattern dialog opens with its first type selected.
		/// </summary>
		private void btn_SelFolder_Click(object sender, System.EventArgs e)
		{
			if(folderBrowserDialog1.ShowDialog()==DialogResult.OK)
			{
				combo_Dir.Items.Clear();
				combo_Dir.Items.Insert(0, folderBrowserDialog1.SelectedPath.ToString());
				combo_Dir.Text = combo_Dir.Items[0].ToString();

				while (MessageBox.Show("Do you want to add another folder for compare-search?", "Multi-Folder Mode", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					if(folderBrowserDialog1.ShowDialog()==DialogResult.OK)
					{
						combo_Dir.Items.Insert(0, folderBrowserDialog1.SelectedPath.ToString());
						combo_Dir.Text = combo_Dir.Items[0].ToString();
					}
				}

				listView1.Items.Clear();
				listBox1.Items.Clear();
				allCount = 0;
				subFolderCount = 0;			
				Flag = -1;
				AfterFill = false;
				NotifyAdded = false;
				listView1.Sorting = SortOrder.None;
				p = new Pattern();
				p.comboBox_FileType.SelectedIndex = 0;
				p.comboBox_FileType.Update();
				if(p.ShowDialog() == DialogResult.OK)
				{
					// SelectSortType runs on the form's thread once this handler returns, only if
					// the pattern dialog returns OK.
					this.BeginInvoke(new ThreadStart(this.SelectSortType));
				}
				// Afterwards the Sweep button flashes, whether or not a pattern was chosen.
				if(menuItemFLR.Checked)
				{
					iControl = 3;
					iTimerCount = 0;
					timer1.Enabled = true;
				}
			}
		}

		/// <summary>
		/// The log viewer opens without blocking the main form.
		/// </summary>
		private void menuItemViewLog_Click(object sender, System.EventArgs e)
		{
			Form vlog = new LogForm();
			vlog.Show();
		}

		private void combo_Dir_MouseLeave(object sender, System.EventArgs e)
		{
			if(NotifyAdded)
			{
				AboRemind.DelNotifyBox();
				AboRemind.Dispose();
				NotifyAdded = false;
			}
		}

		/// <summary>
		/// Each mouse move adds a balloon that lists the chosen folders, one per line.
		/// </summary>
		private void combo_Dir_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(combo_Dir.Items.Count > 0)
			{
				string s = "";
				for(int i = 0; i < combo_Dir.Items.Count; i++)
				{
					s = s + combo_Dir.Items[i].ToString() + "\n";
				}
				AboRemind.AddNotifyBox(this.Icon.Handle, this.Text, "Currect Directories: ", s);
				NotifyAdded = true;
			}
		}

		/// <summary>
		/// Toggles the option and stores it as a single line, "1" or "0", in Unicode, the encoding
		/// Form1_Load reads with. FileMode.Create replaces the earlier content.
		/// </summary>
		private void menuItemFLR_Click(object sender, System.EventArgs e)
		{
			menuItemFLR.Checked = !menuItemFLR.Checked;
			string path = Directory.GetCurrentDirectory();
			string path1 = path + "\\Configuration\\";
			string path2 = path1 + "FlashLightRemind.txt";
			FileStream fw = new FileStream(path2, FileMode.Create, FileAccess.Write);
			StreamWriter sw = new StreamWriter(fw, System.Text.Encoding.Unicode);
			if(menuItemFLR.Checked)
			{
				sw.WriteLine("1");
			}
			else
			{
				sw.WriteLine("0");
			}
			sw.Flush();
			sw.Close();
		}

		/// <summary>
		/// With the 1000 ms interval, four ticks give gold, default, gold, default, and then the
		/// timer stops. Case 3 sets the count to 0, and the ++ after it leaves 1, so every starter
		/// resets it to 0 before enabling the timer.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			switch(iTimerCount)
			{
				case 0:
					this.BeginInvoke(new ThreadStart(this.GoldBKColor));
					break;
				case 1:
					this.BeginInvoke(new ThreadStart(this.DefaultBKColor));
					break;
				case 2:
					this.BeginInvoke(new ThreadStart(this.GoldBKColor));
					break;
				case 3:
					this.BeginInvoke(new ThreadStart(this.DefaultBKColor));
					timer1.Stop();
					iTimerCount = 0;
					break;
			}
			iTimerCount++;
		}

		/// <summary>
		/// Sets the control that iControl names to gold. Update forces a repaint at once.
		/// </summary>
		private void GoldBKColor()
		{
			switch(iControl)
			{
				case 0:
					btn_SelFolder.BackColor = Color.Gold;
					btn_SelFolder.Update();
					break;
				case 1:
					p.comboBox_FileType.BackColor = Color.Gold;
					btn_SelFolder.Update();
					break;
				case 2:
					break;
				case 3:
					btn_Sweep.BackColor = Color.Gold;
					btn_SelFolder.Update();
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Sets the same control back to the standard control colour.
		/// </summary>
		private void DefaultBKColor()
		{
			switch(iControl)
			{
				case 0:
					btn_SelFolder.BackColor = SystemColors.Control;
					btn_SelFolder.Update();
					break;
				case 1:
					p.comboBox_FileType.BackColor = SystemColors.Control;
					btn_SelFolder.Update();
					break;
				case 2:
					break;
				case 3:
					btn_Sweep.BackColor = SystemColors.Control;
					btn_SelFolder.Update();
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Reads Configuration\CloneSweeper.bin as Unicode and uses its second line as the serial.
		/// A missing file or a serial shorter than 49 characters gives false. Otherwise some
		/// characters are shifted by one, digits from fixed positions form three numbers, and each
		/// number must pass a divisibility test.
		/// </summary>
		private bool ChkReg()
		{
			string path = Directory.GetCurrentDirectory();
			string path1 = path + "\\Configuration\\CloneSweeper.bin";
			if(File.Exists(path1))
			{
				FileStream fs = new FileStream(path1, FileMode.Open, FileAccess.Read);
				StreamReader sr = new StreamReader(fs, System.Text.Encoding.Unicode);

				string strName = sr.ReadLine();
				string strSn = sr.ReadLine();
				sr.Close();
				if(strSn.Length < 49)
				{
					return false;
				}
				else
				{
					char[] c = new char[strSn.Length];
					int i;
					for(i = 0; i < strSn.Length; i++)
					{
						c[i] = strSn[i];
						if(strSn[i] + 1 >= '2' && strSn[i] + 1 <= '7')
						{
							c[i] = (char)(strSn[i]+1);
						}
						if(strSn[i] + 1 >= 'C' && strSn[i] + 2 <= 'X')
						{
							c[i] = (char)(strSn[i]+1);
						}
						if(strSn[i] - 1 >= 'c' && strSn[i] - 1 <= 'x')
						{
							c[i] = (char)(strSn[i]-1);
						}
					}
					string s = c[0].ToString() + c[1].ToString() + c[6].ToString() +c[7].ToString();
					string ss = c[19].ToString() + c[22].ToString() + c[24].ToString();
					string sss = c[28].ToString() + c[33].ToString() + c[47].ToString() + c[48].ToString();
					// int.Parse throws when a picked character is not a digit, and that exception
					// leaves ChkReg.
					int ii = int.Parse(s);
					int jj = int.Parse(ss);
					int kk = int.Parse(sss);
					if(ii%3==0 && jj%7==0 && (kk+14)%21==0)
					{
						string sSn = new string(c);
						return true;
					}
					else
					{
						return false;
					}
				}
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// The serial entry window opens without blocking the main form.
		/// </summary>
		private void menuItemSN_Click(object sender, System.EventArgs e)
		{
			EnterSerial es = new EnterSerial();
			es.Show();
		}

		/// <summary>
		/// Opens the product site in the default browser through the shell.
		/// </summary>
		private void menuItemWN_Click(object sender, System.EventArgs e)
		{
            System.Diagnostics.Process.Start("http://www.duplicate-finder.example");
		}

		private void menuItemOTW_Click(object sender, System.EventArgs e)
		{
			System.Diagnostics.Process.Start("http://www.duplicate-finder.example");
		}

		private void menuItemBuy_Click(object sender, System.EventArgs e)
		{
            System.Diagnostics.Process.Start("http://www.duplicate-finder.example/buy.htm");	
		}

		/// <summary>
		/// Keeps only the rows that a pass coloured; the colour is the only mark of a match, so a
		/// row with any other colour in column 0 is removed.
		/// </summary>
		private void ShowOnlyDuplicate()
		{
			foreach(ListViewItem lvi in new ArrayList(listView1.Items))
			{
				if(lvi.SubItems[0].BackColor != Color.SkyBlue && lvi.SubItems[0].BackColor != Color.YellowGreen)
				{
					listView1.Items.Remove(lvi);
				}
			}
		}

		/// <summary>
		/// Opens the help file from the current directory with its associated viewer, and shows any
		/// failure in a message box.
		/// </summary>
		private void menuItemMyHelp_Click(object sender, System.EventArgs e)
		{
			try
			{
				string path = Directory.GetCurrentDirectory();
				string path1 = path + "\\CloneSweeperHelp.chm";
				System.Diagnostics.Process.Start(path1 );
			}
			catch (Exception ee)
			{
				MessageBox.Show(ee.Message.ToString(),"Error",MessageBoxButtons.OK,MessageBoxIcon.Error );
			}
		}

		/// <summary>
		/// Compares two rows by the text of one column. The parameterless constructor uses column
		/// 0, and the default order None sorts ascending, as Ascending does.
		/// </summary>
		private class ListViewItemComparer : IComparer
		{
			private int col;
			private SortOrder order;

			public ListViewItemComparer()
			{
				col = 0;
			}
			public ListViewItemComparer(int column)
			{
				col = column;
			}
			public ListViewItemComparer(int column, SortOrder order)
			{
				col = column;
				this.order = order;
			}
			public int Compare(object x, object y)
			{
				// The comparison is a plain string comparison, so numeric columns sort as text,
				// not by value. Descending order reverses it.
				int returnVal = String.Compare(((ListViewItem)x).SubItems[col].Text, ((ListViewItem)y).SubItems[col].Text);
				// Only Descending flips the sign; every other order keeps the plain comparison.
				if(order == SortOrder.Descending)
				{
					returnVal *= -1;
				}
				return returnVal;
			}
		}
	}
}
