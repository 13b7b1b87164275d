/*
 * Shows a script file in a fixed-size, read-only, monospace text box with both scroll bars and no
 * wrapping, titled with the file's path. The constructor fills the box with the file's whole text.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace SQLS
{
	public class frmPreview : System.Windows.Forms.Form
	{

		//Form overrides dispose to clean up the component list.
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.TextBox txtScript;
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.txtScript = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			//
			//txtScript
			//
			this.txtScript.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtScript.Font = new System.Drawing.Font("Courier New", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)0));
			this.txtScript.Location = new System.Drawing.Point(0, 0);
			this.txtScript.Multiline = true;
			this.txtScript.Name = "txtScript";
			this.txtScript.ReadOnly = true;
			this.txtScript.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtScript.Size = new System.Drawing.Size(700, 500);
			this.txtScript.TabIndex = 0;
			this.txtScript.WordWrap = false;
			//
			//frmPreview
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(8.0f, 16.0f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(700, 500);
			this.Controls.Add(this.txtScript);
			this.Name = "frmPreview";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public frmPreview(string FileName)
		{
			InitializeComponent();
			this.Text = FileName;
			// File.ReadAllText throws when the path is missing or unreadable, and that exception
			// leaves the constructor.
			this.txtScript.Text = File.ReadAllText(FileName);
		}

	}
}
