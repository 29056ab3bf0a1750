/*
 * Modal dialog offering four search patterns in a drop-down list. The caller reads the public
 * comboBox_FileType after OK, and its index, 0 to 3, selects the pattern; nothing is preselected.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace JaldeRa.OBMEVEX
{
	/// <summary>
	/// The dialog that btn_SelFolder_Click shows to choose what SelectSortType searches for.
	/// </summary>
	public class Pattern : System.Windows.Forms.Form
	{
		public System.Windows.Forms.ComboBox comboBox_FileType;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btn_OK;
		private System.Windows.Forms.Button btn_Cancel;

		public Pattern()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.comboBox_FileType = new System.Windows.Forms.ComboBox();
			this.btn_OK = new System.Windows.Forms.Button();
			this.btn_Cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(10, 14);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(60, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "Pattern:";
			// 
			// comboBox_FileType
			// 
			this.comboBox_FileType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox_FileType.Items.AddRange(new object[] {
																   "All Files",
																   "Photos / Images",
																   "Music / Songs",
																   "Movie Clips"});
			this.comboBox_FileType.Location = new System.Drawing.Point(72, 11);
			this.comboBox_FileType.Name = "comboBox_FileType";
			this.comboBox_FileType.Size = new System.Drawing.Size(160, 20);
			this.comboBox_FileType.TabIndex = 1;
			// 
			// btn_OK
			// 
			this.btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btn_OK.Location = new System.Drawing.Point(72, 48);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new System.Drawing.Size(75, 24);
			this.btn_OK.TabIndex = 2;
			this.btn_OK.Text = "OK";
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_Cancel.Location = new System.Drawing.Point(157, 48);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(75, 24);
			this.btn_Cancel.TabIndex = 3;
			this.btn_Cancel.Text = "Cancel";
			// 
			// Pattern
			// 
			this.AcceptButton = this.btn_OK;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btn_Cancel;
			this.ClientSize = new System.Drawing.Size(246, 84);
			this.Controls.Add(this.btn_Cancel);
			this.Controls.Add(this.btn_OK);
			this.Controls.Add(this.comboBox_FileType);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Pattern";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Pattern";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
