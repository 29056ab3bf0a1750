/*
 * Shows a fixed-size dialog listing the files in the Log folder under the current working
 * directory, with each file's name and last write time, and opens a file with its associated
 * program when its row is double-clicked. The list is filled once when the form loads. The click
 * handler rebuilds the same folder path and appends the clicked row's first-column text, so both
 * steps depend on the working directory staying the same.
 */
namespace JaldeRa.OBMEVEX {
  using System;
  using System.Drawing;
  using System.Windows.Forms;
  using System.IO;

  public class LogForm : Form {
    private ListView listView1;
    private System.ComponentModel.Container components = null;

    public LogForm() {
      InitializeComponent();
    }

    protected override void Dispose(bool disposing) {
      if(disposing && components != null)
        components.Dispose();
      
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      System.Resources.ResourceManager resources = new 
        System.Resources.ResourceManager(typeof(LogForm));
      this.listView1 = new ListView();
      SuspendLayout();
      listView1.BorderStyle = BorderStyle.None;
      listView1.Dock = DockStyle.Fill;
      listView1.Location = new Point(0, 0);
      listView1.Name = "listView1";
      listView1.Size = new System.Drawing.Size(294, 175);
      listView1.TabIndex = 0;
      listView1.View = View.Details;
      listView1.MouseDown += new MouseEventHandler(this.listView1_MouseDown);
      AutoScaleBaseSize = new System.Drawing.Size(6, 14);
      ClientSize = new System.Drawing.Size(294, 175);
      Controls.Add(this.listView1);
      FormBorderStyle = FormBorderStyle.FixedSingle;
      Icon = (System.Drawing.Icon)(resources.GetObject("$this.Icon"));
      MaximizeBox = false;
      MinimizeBox = false;
      Name = "LogForm";
      ShowInTaskbar = false;
      StartPosition = FormStartPosition.CenterParent;
      this.Text = "Sweep Log";
      this.Load += new System.EventHandler(this.LogForm_Load);
      this.ResumeLayout(false);
    }

    private void LogForm_Load(object sender, System.EventArgs e) {
      listView1.Columns.Add("Log File", 145, HorizontalAlignment.Left);
      listView1.Columns.Add("Last Access Time", 149, 
        HorizontalAlignment.Left);
      
      string path = Directory.GetCurrentDirectory();
      path += "\\Log\\";
      
      if (Directory.Exists(path)) {
        DirectoryInfo dir    = new DirectoryInfo(path);
        
        if (dir != null) {
          string[] dirContents = new string[2];
          int i                = 0;

          foreach (FileInfo fileInfo in dir.GetFiles()) {
            dirContents[0] = fileInfo.Name;
            dirContents[1] = fileInfo.LastWriteTime.ToString();

            ListViewItem file = new ListViewItem(dirContents);
            listView1.Items.Add(file);
            listView1.Refresh();
            i++;
          }

          // i counts the rows added; an existing but empty folder gets one "None" row, while a
          // missing folder leaves only the headers.
          if (i == 0) {
            dirContents[0] = "None";
            dirContents[1] = "";

            ListViewItem none = new ListViewItem(dirContents);
            listView1.Items.Add(none);
            listView1.Refresh();
          }          
        }
      }
    }

    private void listView1_MouseDown(object sender, MouseEventArgs e) {
      // A Clicks value of 2 is the second press of a double-click.
      if (e.Clicks == 2) {
        ListViewItem item = listView1.GetItemAt(e.X, e.Y);

        if (item == null)
          return;

        item.SubItems[0].BackColor = Color.Orange;

        string path = Directory.GetCurrentDirectory();
        path += "\\Log\\";

        string logFile = path + item.SubItems[0].Text;
        // Process.Start opens the file through its shell association.
        if (File.Exists(logFile))
          System.Diagnostics.Process.Start(logFile);
      }
    }
  }
}
