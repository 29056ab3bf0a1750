/*
 * Collects a name and a serial, writes them one per line as Unicode text to a file under the
 * current directory's Configuration folder, and closes. Cancel closes without writing anything.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace JaldeRa.OBMEVEX
{
	/// <summary>
	/// The window of Help > Enter Serial Number. It only saves what is typed; ChkReg decides at
	/// the next start whether the serial is good.
	/// </summary>
	public class EnterSerial : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox textBox_Name;
		private System.Windows.Forms.TextBox textBox_SN;
		private System.Windows.Forms.Button btn_OK;
		private System.Windows.Forms.Button btn_Cancel;

		public EnterSerial()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.textBox_Name = new System.Windows.Forms.TextBox();
			this.textBox_SN = new System.Windows.Forms.TextBox();
			this.btn_OK = new System.Windows.Forms.Button();
			this.btn_Cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(10, 14);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(90, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "Name:";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(10, 44);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(90, 23);
			this.label2.TabIndex = 2;
			this.label2.Text = "Serial Number:";
			// 
			// textBox_Name
			// 
			this.textBox_Name.Location = new System.Drawing.Point(104, 11);
			this.textBox_Name.Name = "textBox_Name";
			this.textBox_Name.Size = new System.Drawing.Size(330, 21);
			this.textBox_Name.TabIndex = 1;
			// 
			// textBox_SN
			// 
			this.textBox_SN.Location = new System.Drawing.Point(104, 41);
			this.textBox_SN.Name = "textBox_SN";
			this.textBox_SN.Size = new System.Drawing.Size(330, 21);
			this.textBox_SN.TabIndex = 3;
			// 
			// btn_OK
			// 
			this.btn_OK.Location = new System.Drawing.Point(278, 76);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new System.Drawing.Size(75, 24);
			this.btn_OK.TabIndex = 4;
			this.btn_OK.Text = "OK";
			this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.Location = new System.Drawing.Point(359, 76);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(75, 24);
			this.btn_Cancel.TabIndex = 5;
			this.btn_Cancel.Text = "Cancel";
			this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
			// 
			// EnterSerial
			// 
			this.AcceptButton = this.btn_OK;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btn_Cancel;
			this.ClientSize = new System.Drawing.Size(448, 112);
			this.Controls.Add(this.btn_Cancel);
			this.Controls.Add(this.btn_OK);
			this.Controls.Add(this.textBox_SN);
			this.Controls.Add(this.textBox_Name);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EnterSerial";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Enter Serial Number";
			this.ResumeLayout(false);

		}
		#endregion

		private void btn_OK_Click(object sender, System.EventArgs e)
		{
			string path = Directory.GetCurrentDirectory();
			// The path is built from the current directory, not from the executable's folder. The
			// Configuration folder must already exist or the FileStream throws; the main form
			// creates it when it starts.
			string path1 = path + "\\Configuration\\CloneSweeper.bin";
			// ChkReg reads this file at the next start: the name on the first Unicode line, the
			// serial on the second.
			FileStream fs = new FileStream(path1, FileMode.Create, FileAccess.Write);
			// The stream was opened with FileMode.Create, so an earlier serial file is replaced,
			// not appended to, and only the last saved pair remains.
			StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.Unicode);
			sw.WriteLine(textBox_Name.Text);
			sw.WriteLine(textBox_SN.Text);
			sw.Flush();
			sw.Close();
			this.Close();
		}

		private void btn_Cancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
