/*
 * Defines the fixed-size About dialog. Two labels show the program name and the support line, and
 * OK closes it with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace JaldeRa.OBMEVEX
{
	/// <summary>
	/// The modal dialog of Help > About.
	/// </summary>
	public class About : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label_Name;
		private System.Windows.Forms.Label label_Support;
		private System.Windows.Forms.Button btn_OK;

		public About()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.label_Name = new System.Windows.Forms.Label();
			this.label_Support = new System.Windows.Forms.Label();
			this.btn_OK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label_Name
			// 
			this.label_Name.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 12F, System.Drawing.FontStyle.Bold);
			this.label_Name.Location = new System.Drawing.Point(16, 16);
			this.label_Name.Name = "label_Name";
			this.label_Name.Size = new System.Drawing.Size(260, 24);
			this.label_Name.TabIndex = 0;
			this.label_Name.Text = "CloneSweeper 2005";
			// 
			// label_Support
			// 
			this.label_Support.Location = new System.Drawing.Point(16, 48);
			this.label_Support.Name = "label_Support";
			this.label_Support.Size = new System.Drawing.Size(260, 23);
			this.label_Support.TabIndex = 1;
			this.label_Support.Text = "Support: support@duplicate-finder.example";
			// 
			// btn_OK
			// 
			this.btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btn_OK.Location = new System.Drawing.Point(201, 80);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new System.Drawing.Size(75, 24);
			this.btn_OK.TabIndex = 2;
			this.btn_OK.Text = "OK";
			// 
			// About
			// 
			this.AcceptButton = this.btn_OK;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(292, 116);
			this.Controls.Add(this.btn_OK);
			this.Controls.Add(this.label_Support);
			this.Controls.Add(this.label_Name);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "About";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "About CloneSweeper 2005";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
