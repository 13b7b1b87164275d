/*
 * Collects SQL script files from an input folder into an ordered, checkable list and writes a
 * Windows batch file that runs each checked script against one server and database through osql or
 * sqlcmd. The user fills the path and connection fields and fills the list with btnGetFiles_Click,
 * which can group files by name prefix and extension. The user then reorders and checks items, and
 * btnGenerate_Click writes the batch file, copying the checked scripts to the output folder unless
 * the input folder is reused. The fields and the list can be saved to and restored from an .sxml
 * file through XmlSerializer on SqlProject. All handlers share lstOrdered as the one record of
 * order and selection, and share pbProgress, which each handler that uses it resets before
 * starting.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.Linq;

namespace SQLS
{
	/// <summary>
	/// The form keeps no state besides its controls and components, so each handler reads the
	/// values it needs straight from the controls at the moment of the click.
	/// </summary>
	public class frmMain : System.Windows.Forms.Form
	{

		//Form overrides dispose to clean up the component list.
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
			// InitializeComponent never assigns components, so it stays null here and the controls
			// are released through base.Dispose.
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Panel panelBottom;
		private System.Windows.Forms.Panel panelLeft;
		private System.Windows.Forms.Panel panelRight;
		/// <summary>
		/// Each item is a bare file name relative to txtInputPath. The item order is the run order
		/// written to the batch file, and the check state decides whether an item is written at
		/// all.
		/// </summary>
		public System.Windows.Forms.CheckedListBox lstOrdered;
		/// <summary>
		/// Shared by the list and file handlers. Each sets Minimum, Maximum and Value before
		/// showing it, because the previous handler may have left a different range.
		/// </summary>
		public System.Windows.Forms.ProgressBar pbProgress;
		public System.Windows.Forms.Button btnGenerate;
		public System.Windows.Forms.Button btnQuit;
		public System.Windows.Forms.Button btnDown;
		public System.Windows.Forms.Button btnSelectNone;
		public System.Windows.Forms.Button btnSelectAll;
		public System.Windows.Forms.Button btnUp;
		public System.Windows.Forms.Button btnBrowseIn;
		public System.Windows.Forms.TextBox txtInputPath;
		public System.Windows.Forms.Label Label3;
		public System.Windows.Forms.TextBox txtDatabase;
		public System.Windows.Forms.Label Label2;
		public System.Windows.Forms.TextBox txtServer;
		public System.Windows.Forms.Label Label1;
		public System.Windows.Forms.TextBox txtDescription;
		public System.Windows.Forms.Label Label6;
		public System.Windows.Forms.TextBox txtChangeNo;
		public System.Windows.Forms.Label Label5;
		public System.Windows.Forms.Button btnGetFiles;
		public System.Windows.Forms.CheckBox chkPrefixes;
		public System.Windows.Forms.CheckBox chkDel;
		public System.Windows.Forms.Button btnBrowseOut;
		public System.Windows.Forms.TextBox txtOutputPath;
		public System.Windows.Forms.Label Label4;
		private System.Windows.Forms.Button btnLoad;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnPreview;
		/// <summary>
		/// When checked, the batch file is written into the input folder and no scripts are copied,
		/// so chkUseInput_CheckedChanged disables the output path and clearing.
		/// </summary>
		private System.Windows.Forms.CheckBox chkUseInput;
		/// <summary>
		/// When checked, btnGenerate_Click leaves out the header echoes and pauses and writes only
		/// the per-script lines.
		/// </summary>
		private CheckBox chkBare;
		/// <summary>
		/// radSQL0 selects the osql command template in btnGenerate_Click; otherwise sqlcmd is
		/// used.
		/// </summary>
		private System.Windows.Forms.RadioButton radSQL0;
		private System.Windows.Forms.RadioButton radSQL58;
		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
			this.panelBottom = new System.Windows.Forms.Panel();
			this.pbProgress = new System.Windows.Forms.ProgressBar();
			this.btnGenerate = new System.Windows.Forms.Button();
			this.btnQuit = new System.Windows.Forms.Button();
			this.panelLeft = new System.Windows.Forms.Panel();
			this.chkBare = new System.Windows.Forms.CheckBox();
			this.chkUseInput = new System.Windows.Forms.CheckBox();
			this.btnGetFiles = new System.Windows.Forms.Button();
			this.chkPrefixes = new System.Windows.Forms.CheckBox();
			this.chkDel = new System.Windows.Forms.CheckBox();
			this.btnBrowseOut = new System.Windows.Forms.Button();
			this.txtOutputPath = new System.Windows.Forms.TextBox();
			this.Label4 = new System.Windows.Forms.Label();
			this.btnBrowseIn = new System.Windows.Forms.Button();
			this.txtInputPath = new System.Windows.Forms.TextBox();
			this.Label3 = new System.Windows.Forms.Label();
			this.txtDatabase = new System.Windows.Forms.TextBox();
			this.Label2 = new System.Windows.Forms.Label();
			this.txtServer = new System.Windows.Forms.TextBox();
			this.Label1 = new System.Windows.Forms.Label();
			this.txtDescription = new System.Windows.Forms.TextBox();
			this.Label6 = new System.Windows.Forms.Label();
			this.txtChangeNo = new System.Windows.Forms.TextBox();
			this.Label5 = new System.Windows.Forms.Label();
			this.panelRight = new System.Windows.Forms.Panel();
			this.btnPreview = new System.Windows.Forms.Button();
			this.btnLoad = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnDown = new System.Windows.Forms.Button();
			this.btnSelectNone = new System.Windows.Forms.Button();
			this.btnSelectAll = new System.Windows.Forms.Button();
			this.btnUp = new System.Windows.Forms.Button();
			this.lstOrdered = new System.Windows.Forms.CheckedListBox();
			this.radSQL58 = new System.Windows.Forms.RadioButton();
			this.radSQL0 = new System.Windows.Forms.RadioButton();
			this.panelBottom.SuspendLayout();
			this.panelLeft.SuspendLayout();
			this.panelRight.SuspendLayout();
			this.SuspendLayout();
			//
			//panelBottom
			//
			this.panelBottom.Controls.Add(this.pbProgress);
			this.panelBottom.Controls.Add(this.btnGenerate);
			this.panelBottom.Controls.Add(this.btnQuit);
			this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelBottom.Location = new System.Drawing.Point(0, 448);
			this.panelBottom.Margin = new System.Windows.Forms.Padding(4);
			this.panelBottom.Name = "panelBottom";
			this.panelBottom.Padding = new System.Windows.Forms.Padding(7, 6, 7, 6);
			this.panelBottom.Size = new System.Drawing.Size(823, 76);
			this.panelBottom.TabIndex = 0;
			//
			//pbProgress
			//
			this.pbProgress.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pbProgress.Location = new System.Drawing.Point(94, 6);
			this.pbProgress.Margin = new System.Windows.Forms.Padding(4);
			this.pbProgress.MarqueeAnimationSpeed = 50;
			this.pbProgress.Name = "pbProgress";
			this.pbProgress.Size = new System.Drawing.Size(550, 64);
			this.pbProgress.TabIndex = 25;
			this.pbProgress.Visible = false;
			//
			//btnGenerate
			//
			this.btnGenerate.BackColor = System.Drawing.SystemColors.Control;
			this.btnGenerate.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnGenerate.Dock = System.Windows.Forms.DockStyle.Right;
			this.btnGenerate.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnGenerate.Image = (System.Drawing.Image)resources.GetObject("btnGenerate.Image");
			this.btnGenerate.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnGenerate.Location = new System.Drawing.Point(644, 6);
			this.btnGenerate.Margin = new System.Windows.Forms.Padding(4);
			this.btnGenerate.Name = "btnGenerate";
			this.btnGenerate.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnGenerate.Size = new System.Drawing.Size(172, 64);
			this.btnGenerate.TabIndex = 24;
			this.btnGenerate.Text = "&Generate";
			this.btnGenerate.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnGenerate.UseVisualStyleBackColor = true;
			this.btnGenerate.Click += new System.EventHandler(this.btnGenerate_Click);
			//
			//btnQuit
			//
			this.btnQuit.BackColor = System.Drawing.SystemColors.Control;
			this.btnQuit.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnQuit.Dock = System.Windows.Forms.DockStyle.Left;
			this.btnQuit.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnQuit.Image = (System.Drawing.Image)resources.GetObject("btnQuit.Image");
			this.btnQuit.Location = new System.Drawing.Point(7, 6);
			this.btnQuit.Margin = new System.Windows.Forms.Padding(4);
			this.btnQuit.Name = "btnQuit";
			this.btnQuit.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnQuit.Size = new System.Drawing.Size(87, 64);
			this.btnQuit.TabIndex = 23;
			this.btnQuit.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnQuit.UseVisualStyleBackColor = true;
			this.btnQuit.Click += new System.EventHandler(this.btnQuit_Click);
			//
			//panelLeft
			//
			this.panelLeft.Controls.Add(this.radSQL0);
			this.panelLeft.Controls.Add(this.radSQL58);
			this.panelLeft.Controls.Add(this.chkBare);
			this.panelLeft.Controls.Add(this.chkUseInput);
			this.panelLeft.Controls.Add(this.btnGetFiles);
			this.panelLeft.Controls.Add(this.chkPrefixes);
			this.panelLeft.Controls.Add(this.chkDel);
			this.panelLeft.Controls.Add(this.btnBrowseOut);
			this.panelLeft.Controls.Add(this.txtOutputPath);
			this.panelLeft.Controls.Add(this.Label4);
			this.panelLeft.Controls.Add(this.btnBrowseIn);
			this.panelLeft.Controls.Add(this.txtInputPath);
			this.panelLeft.Controls.Add(this.Label3);
			this.panelLeft.Controls.Add(this.txtDatabase);
			this.panelLeft.Controls.Add(this.Label2);
			this.panelLeft.Controls.Add(this.txtServer);
			this.panelLeft.Controls.Add(this.Label1);
			this.panelLeft.Controls.Add(this.txtDescription);
			this.panelLeft.Controls.Add(this.Label6);
			this.panelLeft.Controls.Add(this.txtChangeNo);
			this.panelLeft.Controls.Add(this.Label5);
			this.panelLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelLeft.Location = new System.Drawing.Point(0, 0);
			this.panelLeft.Margin = new System.Windows.Forms.Padding(4);
			this.panelLeft.Name = "panelLeft";
			this.panelLeft.Size = new System.Drawing.Size(313, 448);
			this.panelLeft.TabIndex = 1;
			//
			//chkBare
			//
			this.chkBare.AutoSize = true;
			this.chkBare.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkBare.Location = new System.Drawing.Point(225, 10);
			this.chkBare.Margin = new System.Windows.Forms.Padding(4);
			this.chkBare.Name = "chkBare";
			this.chkBare.Size = new System.Drawing.Size(64, 21);
			this.chkBare.TabIndex = 28;
			this.chkBare.Text = "Bare:";
			this.chkBare.UseVisualStyleBackColor = true;
			this.chkBare.CheckedChanged += new System.EventHandler(this.chkBare_CheckedChanged);
			//
			//chkUseInput
			//
			this.chkUseInput.AutoSize = true;
			this.chkUseInput.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkUseInput.Location = new System.Drawing.Point(145, 218);
			this.chkUseInput.Margin = new System.Windows.Forms.Padding(4);
			this.chkUseInput.Name = "chkUseInput";
			this.chkUseInput.Size = new System.Drawing.Size(90, 21);
			this.chkUseInput.TabIndex = 27;
			this.chkUseInput.Text = "Use Input";
			this.chkUseInput.UseVisualStyleBackColor = true;
			this.chkUseInput.CheckedChanged += new System.EventHandler(this.chkUseInput_CheckedChanged);
			//
			//btnGetFiles
			//
			this.btnGetFiles.BackColor = System.Drawing.SystemColors.Control;
			this.btnGetFiles.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnGetFiles.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnGetFiles.Location = new System.Drawing.Point(20, 390);
			this.btnGetFiles.Margin = new System.Windows.Forms.Padding(4);
			this.btnGetFiles.Name = "btnGetFiles";
			this.btnGetFiles.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnGetFiles.Size = new System.Drawing.Size(273, 41);
			this.btnGetFiles.TabIndex = 26;
			this.btnGetFiles.Text = "Get .&SQL Files";
			this.btnGetFiles.UseVisualStyleBackColor = true;
			this.btnGetFiles.Click += new System.EventHandler(this.btnGetFiles_Click);
			//
			//chkPrefixes
			//
			this.chkPrefixes.BackColor = System.Drawing.SystemColors.Control;
			this.chkPrefixes.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkPrefixes.Checked = true;
			this.chkPrefixes.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkPrefixes.Cursor = System.Windows.Forms.Cursors.Default;
			this.chkPrefixes.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chkPrefixes.Location = new System.Drawing.Point(19, 321);
			this.chkPrefixes.Margin = new System.Windows.Forms.Padding(4);
			this.chkPrefixes.Name = "chkPrefixes";
			this.chkPrefixes.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.chkPrefixes.Size = new System.Drawing.Size(273, 41);
			this.chkPrefixes.TabIndex = 25;
			this.chkPrefixes.Text = "Order by Prefixes/Extensions?";
			this.chkPrefixes.UseVisualStyleBackColor = true;
			//
			//chkDel
			//
			this.chkDel.BackColor = System.Drawing.SystemColors.Control;
			this.chkDel.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkDel.Cursor = System.Windows.Forms.Cursors.Default;
			this.chkDel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.chkDel.Location = new System.Drawing.Point(19, 296);
			this.chkDel.Margin = new System.Windows.Forms.Padding(4);
			this.chkDel.Name = "chkDel";
			this.chkDel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.chkDel.Size = new System.Drawing.Size(274, 22);
			this.chkDel.TabIndex = 17;
			this.chkDel.Text = "Clear Output Folder";
			this.chkDel.UseVisualStyleBackColor = true;
			//
			//btnBrowseOut
			//
			this.btnBrowseOut.BackColor = System.Drawing.SystemColors.Control;
			this.btnBrowseOut.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnBrowseOut.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnBrowseOut.Location = new System.Drawing.Point(249, 214);
			this.btnBrowseOut.Margin = new System.Windows.Forms.Padding(4);
			this.btnBrowseOut.Name = "btnBrowseOut";
			this.btnBrowseOut.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnBrowseOut.Size = new System.Drawing.Size(44, 26);
			this.btnBrowseOut.TabIndex = 15;
			this.btnBrowseOut.Text = "...";
			this.btnBrowseOut.UseVisualStyleBackColor = true;
			this.btnBrowseOut.Click += new System.EventHandler(this.btnBrowseOut_Click);
			//
			//txtOutputPath
			//
			this.txtOutputPath.AcceptsReturn = true;
			this.txtOutputPath.BackColor = System.Drawing.SystemColors.Window;
			this.txtOutputPath.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtOutputPath.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)0));
			this.txtOutputPath.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtOutputPath.Location = new System.Drawing.Point(19, 247);
			this.txtOutputPath.Margin = new System.Windows.Forms.Padding(4);
			this.txtOutputPath.MaxLength = 0;
			this.txtOutputPath.Multiline = true;
			this.txtOutputPath.Name = "txtOutputPath";
			this.txtOutputPath.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtOutputPath.Size = new System.Drawing.Size(274, 41);
			this.txtOutputPath.TabIndex = 16;
			this.txtOutputPath.Text = @"E:\Development & Support\Implementations\IFRS\_Test";
			//
			//Label4
			//
			this.Label4.AutoSize = true;
			this.Label4.BackColor = System.Drawing.SystemColors.Control;
			this.Label4.Cursor = System.Windows.Forms.Cursors.Default;
			this.Label4.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Label4.Location = new System.Drawing.Point(19, 219);
			this.Label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.Label4.Name = "Label4";
			this.Label4.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Label4.Size = new System.Drawing.Size(88, 17);
			this.Label4.TabIndex = 14;
			this.Label4.Text = "Output Path:";
			//
			//btnBrowseIn
			//
			this.btnBrowseIn.BackColor = System.Drawing.SystemColors.Control;
			this.btnBrowseIn.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnBrowseIn.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnBrowseIn.Location = new System.Drawing.Point(249, 135);
			this.btnBrowseIn.Margin = new System.Windows.Forms.Padding(4);
			this.btnBrowseIn.Name = "btnBrowseIn";
			this.btnBrowseIn.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnBrowseIn.Size = new System.Drawing.Size(44, 25);
			this.btnBrowseIn.TabIndex = 12;
			this.btnBrowseIn.Text = "...";
			this.btnBrowseIn.UseVisualStyleBackColor = true;
			this.btnBrowseIn.Click += new System.EventHandler(this.btnBrowseIn_Click);
			//
			//txtInputPath
			//
			this.txtInputPath.AcceptsReturn = true;
			this.txtInputPath.BackColor = System.Drawing.SystemColors.Window;
			this.txtInputPath.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtInputPath.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)0));
			this.txtInputPath.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtInputPath.Location = new System.Drawing.Point(19, 165);
			this.txtInputPath.Margin = new System.Windows.Forms.Padding(4);
			this.txtInputPath.MaxLength = 0;
			this.txtInputPath.Multiline = true;
			this.txtInputPath.Name = "txtInputPath";
			this.txtInputPath.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtInputPath.Size = new System.Drawing.Size(272, 41);
			this.txtInputPath.TabIndex = 13;
			this.txtInputPath.Text = @"E:\Development & Support\Implementations\IFRS\_Next";
			//
			//Label3
			//
			this.Label3.AutoSize = true;
			this.Label3.BackColor = System.Drawing.SystemColors.Control;
			this.Label3.Cursor = System.Windows.Forms.Cursors.Default;
			this.Label3.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Label3.Location = new System.Drawing.Point(19, 140);
			this.Label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.Label3.Name = "Label3";
			this.Label3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Label3.Size = new System.Drawing.Size(76, 17);
			this.Label3.TabIndex = 11;
			this.Label3.Text = "Input Path:";
			//
			//txtDatabase
			//
			this.txtDatabase.AcceptsReturn = true;
			this.txtDatabase.BackColor = System.Drawing.SystemColors.Window;
			this.txtDatabase.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtDatabase.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)0));
			this.txtDatabase.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtDatabase.Location = new System.Drawing.Point(108, 103);
			this.txtDatabase.Margin = new System.Windows.Forms.Padding(4);
			this.txtDatabase.MaxLength = 0;
			this.txtDatabase.Name = "txtDatabase";
			this.txtDatabase.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtDatabase.Size = new System.Drawing.Size(184, 23);
			this.txtDatabase.TabIndex = 9;
			//
			//Label2
			//
			this.Label2.AutoSize = true;
			this.Label2.BackColor = System.Drawing.SystemColors.Control;
			this.Label2.Cursor = System.Windows.Forms.Cursors.Default;
			this.Label2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Label2.Location = new System.Drawing.Point(19, 107);
			this.Label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.Label2.Name = "Label2";
			this.Label2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Label2.Size = new System.Drawing.Size(73, 17);
			this.Label2.TabIndex = 8;
			this.Label2.Text = "Database:";
			//
			//txtServer
			//
			this.txtServer.AcceptsReturn = true;
			this.txtServer.BackColor = System.Drawing.SystemColors.Window;
			this.txtServer.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtServer.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtServer.Location = new System.Drawing.Point(108, 71);
			this.txtServer.Margin = new System.Windows.Forms.Padding(4);
			this.txtServer.MaxLength = 0;
			this.txtServer.Name = "txtServer";
			this.txtServer.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtServer.Size = new System.Drawing.Size(184, 22);
			this.txtServer.TabIndex = 7;
			//
			//Label1
			//
			this.Label1.AutoSize = true;
			this.Label1.BackColor = System.Drawing.SystemColors.Control;
			this.Label1.Cursor = System.Windows.Forms.Cursors.Default;
			this.Label1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Label1.Location = new System.Drawing.Point(19, 75);
			this.Label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.Label1.Name = "Label1";
			this.Label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Label1.Size = new System.Drawing.Size(86, 17);
			this.Label1.TabIndex = 6;
			this.Label1.Text = "SQL Server:";
			//
			//txtDescription
			//
			this.txtDescription.AcceptsReturn = true;
			this.txtDescription.BackColor = System.Drawing.SystemColors.Window;
			this.txtDescription.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtDescription.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtDescription.Location = new System.Drawing.Point(108, 39);
			this.txtDescription.Margin = new System.Windows.Forms.Padding(4);
			this.txtDescription.MaxLength = 0;
			this.txtDescription.Name = "txtDescription";
			this.txtDescription.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtDescription.Size = new System.Drawing.Size(184, 22);
			this.txtDescription.TabIndex = 5;
			//
			//Label6
			//
			this.Label6.AutoSize = true;
			this.Label6.BackColor = System.Drawing.SystemColors.Control;
			this.Label6.Cursor = System.Windows.Forms.Cursors.Default;
			this.Label6.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Label6.Location = new System.Drawing.Point(19, 43);
			this.Label6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.Label6.Name = "Label6";
			this.Label6.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Label6.Size = new System.Drawing.Size(83, 17);
			this.Label6.TabIndex = 4;
			this.Label6.Text = "Description:";
			//
			//txtChangeNo
			//
			this.txtChangeNo.AcceptsReturn = true;
			this.txtChangeNo.BackColor = System.Drawing.SystemColors.Window;
			this.txtChangeNo.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtChangeNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)0));
			this.txtChangeNo.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtChangeNo.Location = new System.Drawing.Point(108, 7);
			this.txtChangeNo.Margin = new System.Windows.Forms.Padding(4);
			this.txtChangeNo.MaxLength = 0;
			this.txtChangeNo.Name = "txtChangeNo";
			this.txtChangeNo.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtChangeNo.Size = new System.Drawing.Size(108, 23);
			this.txtChangeNo.TabIndex = 3;
			this.txtChangeNo.Text = "0123456789";
			//
			//Label5
			//
			this.Label5.AutoSize = true;
			this.Label5.BackColor = System.Drawing.SystemColors.Control;
			this.Label5.Cursor = System.Windows.Forms.Cursors.Default;
			this.Label5.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Label5.Location = new System.Drawing.Point(19, 11);
			this.Label5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.Label5.Name = "Label5";
			this.Label5.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Label5.Size = new System.Drawing.Size(83, 17);
			this.Label5.TabIndex = 2;
			this.Label5.Text = "Change No:";
			//
			//panelRight
			//
			this.panelRight.Controls.Add(this.btnPreview);
			this.panelRight.Controls.Add(this.btnLoad);
			this.panelRight.Controls.Add(this.btnSave);
			this.panelRight.Controls.Add(this.btnDown);
			this.panelRight.Controls.Add(this.btnSelectNone);
			this.panelRight.Controls.Add(this.btnSelectAll);
			this.panelRight.Controls.Add(this.btnUp);
			this.panelRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.panelRight.Location = new System.Drawing.Point(746, 0);
			this.panelRight.Margin = new System.Windows.Forms.Padding(4);
			this.panelRight.Name = "panelRight";
			this.panelRight.Size = new System.Drawing.Size(77, 448);
			this.panelRight.TabIndex = 2;
			//
			//btnPreview
			//
			this.btnPreview.Image = (System.Drawing.Image)resources.GetObject("btnPreview.Image");
			this.btnPreview.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnPreview.Location = new System.Drawing.Point(8, 247);
			this.btnPreview.Margin = new System.Windows.Forms.Padding(4);
			this.btnPreview.Name = "btnPreview";
			this.btnPreview.Size = new System.Drawing.Size(61, 53);
			this.btnPreview.TabIndex = 25;
			this.btnPreview.Text = "View";
			this.btnPreview.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnPreview.UseVisualStyleBackColor = true;
			this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
			//
			//btnLoad
			//
			this.btnLoad.Image = (System.Drawing.Image)resources.GetObject("btnLoad.Image");
			this.btnLoad.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnLoad.Location = new System.Drawing.Point(8, 369);
			this.btnLoad.Margin = new System.Windows.Forms.Padding(4);
			this.btnLoad.Name = "btnLoad";
			this.btnLoad.Size = new System.Drawing.Size(61, 53);
			this.btnLoad.TabIndex = 24;
			this.btnLoad.Text = "Load";
			this.btnLoad.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnLoad.UseVisualStyleBackColor = true;
			this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
			//
			//btnSave
			//
			this.btnSave.Image = (System.Drawing.Image)resources.GetObject("btnSave.Image");
			this.btnSave.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.btnSave.Location = new System.Drawing.Point(8, 309);
			this.btnSave.Margin = new System.Windows.Forms.Padding(4);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(61, 53);
			this.btnSave.TabIndex = 23;
			this.btnSave.Text = "Save";
			this.btnSave.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnSave.UseVisualStyleBackColor = true;
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			//
			//btnDown
			//
			this.btnDown.BackColor = System.Drawing.SystemColors.Control;
			this.btnDown.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnDown.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnDown.Image = (System.Drawing.Image)resources.GetObject("btnDown.Image");
			this.btnDown.Location = new System.Drawing.Point(8, 182);
			this.btnDown.Margin = new System.Windows.Forms.Padding(4);
			this.btnDown.Name = "btnDown";
			this.btnDown.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnDown.Size = new System.Drawing.Size(61, 52);
			this.btnDown.TabIndex = 22;
			this.btnDown.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.btnDown.UseVisualStyleBackColor = true;
			this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
			//
			//btnSelectNone
			//
			this.btnSelectNone.BackColor = System.Drawing.SystemColors.Control;
			this.btnSelectNone.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnSelectNone.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnSelectNone.Location = new System.Drawing.Point(8, 124);
			this.btnSelectNone.Margin = new System.Windows.Forms.Padding(4);
			this.btnSelectNone.Name = "btnSelectNone";
			this.btnSelectNone.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnSelectNone.Size = new System.Drawing.Size(61, 50);
			this.btnSelectNone.TabIndex = 21;
			this.btnSelectNone.Text = "&None";
			this.btnSelectNone.UseVisualStyleBackColor = true;
			this.btnSelectNone.Click += new System.EventHandler(this.btnSelectNone_Click);
			//
			//btnSelectAll
			//
			this.btnSelectAll.BackColor = System.Drawing.SystemColors.Control;
			this.btnSelectAll.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnSelectAll.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnSelectAll.Location = new System.Drawing.Point(8, 66);
			this.btnSelectAll.Margin = new System.Windows.Forms.Padding(4);
			this.btnSelectAll.Name = "btnSelectAll";
			this.btnSelectAll.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnSelectAll.Size = new System.Drawing.Size(61, 50);
			this.btnSelectAll.TabIndex = 20;
			this.btnSelectAll.Text = "&All";
			this.btnSelectAll.UseVisualStyleBackColor = true;
			this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
			//
			//btnUp
			//
			this.btnUp.BackColor = System.Drawing.SystemColors.Control;
			this.btnUp.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnUp.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnUp.Image = (System.Drawing.Image)resources.GetObject("btnUp.Image");
			this.btnUp.Location = new System.Drawing.Point(8, 7);
			this.btnUp.Margin = new System.Windows.Forms.Padding(4);
			this.btnUp.Name = "btnUp";
			this.btnUp.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnUp.Size = new System.Drawing.Size(61, 52);
			this.btnUp.TabIndex = 18;
			this.btnUp.UseVisualStyleBackColor = true;
			this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
			//
			//lstOrdered
			//
			this.lstOrdered.BackColor = System.Drawing.SystemColors.Window;
			this.lstOrdered.CheckOnClick = true;
			this.lstOrdered.Cursor = System.Windows.Forms.Cursors.Default;
			this.lstOrdered.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lstOrdered.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lstOrdered.Location = new System.Drawing.Point(313, 0);
			this.lstOrdered.Margin = new System.Windows.Forms.Padding(4);
			this.lstOrdered.Name = "lstOrdered";
			this.lstOrdered.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lstOrdered.Size = new System.Drawing.Size(433, 446);
			this.lstOrdered.TabIndex = 17;
			//
			//radSQL58
			//
			this.radSQL58.AutoSize = true;
			this.radSQL58.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.radSQL58.Location = new System.Drawing.Point(188, 362);
			this.radSQL58.Name = "radSQL58";
			this.radSQL58.Size = new System.Drawing.Size(105, 21);
			this.radSQL58.TabIndex = 29;
			this.radSQL58.Text = "SQL 2005/8";
			this.radSQL58.UseVisualStyleBackColor = true;
			this.radSQL58.CheckedChanged += new System.EventHandler(this.radSQL58_CheckedChanged);
			//
			//radSQL0
			//
			this.radSQL0.AutoSize = true;
			this.radSQL0.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.radSQL0.Checked = true;
			this.radSQL0.Location = new System.Drawing.Point(19, 362);
			this.radSQL0.Name = "radSQL0";
			this.radSQL0.Size = new System.Drawing.Size(93, 21);
			this.radSQL0.TabIndex = 18;
			this.radSQL0.TabStop = true;
			this.radSQL0.Text = "SQL 2000";
			this.radSQL0.UseVisualStyleBackColor = true;
			this.radSQL0.CheckedChanged += new System.EventHandler(this.radSQL0_CheckedChanged);
			//
			//frmMain
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(8.0f, 16.0f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(823, 524);
			this.Controls.Add(this.lstOrdered);
			this.Controls.Add(this.panelRight);
			this.Controls.Add(this.panelLeft);
			this.Controls.Add(this.panelBottom);
			this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
			this.Margin = new System.Windows.Forms.Padding(4);
			this.MinimumSize = new System.Drawing.Size(831, 538);
			this.Name = "frmMain";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "SQLS";
			this.Load += new System.EventHandler(frmMain_Load);
			this.panelBottom.ResumeLayout(false);
			this.panelLeft.ResumeLayout(false);
			this.panelLeft.PerformLayout();
			this.panelRight.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Builds the controls and wires every event handler; the title and tooltip are only set
		/// once frmMain_Load runs.
		/// </summary>
		public frmMain()
		{
			InitializeComponent();
		}

		private void frmMain_Load(object sender, System.EventArgs e)
		{
			// The title comes from the assembly attributes, so it follows the project's product,
			// version and company settings.
			this.Text = Application.ProductName + " v" + Application.ProductVersion + ": " + Application.CompanyName;
			// Lists, in order, the nine groups btnGetFiles_Click uses when chkPrefixes is checked.
			// Each line pairs a name prefix with the extension collected right after it, and the
			// last line catches everything else.
			string tooltip = "1:\ttbl*.*\t\t*.tab\r\n2:\tidx*.*\t\t*.idx\r\n3:\tdata*.*\t\t*.dat\r\n4:\tfn*.*\t\t*.udf\r\n5:\tvu*.*\t\t*.viw\r\n6:\tsp*.*\t\t*.prc\r\n7:\tjob*.*\t\t*.job\r\n8:\t*.usr\t\t*.lgn\r\n9:\t*.*";
			ToolTip t = new ToolTip();
			// ShowAlways lets the tip appear even when the form is not the active window.
			t.ShowAlways = true;
			t.SetToolTip(this.chkPrefixes, tooltip);
		}

		private void btnQuit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void btnBrowseIn_Click(object sender, System.EventArgs e)
		{
			using (FolderBrowserDialog dlg = new FolderBrowserDialog()) {
				// Only an existing folder is preselected; otherwise the dialog opens at its
				// default location.
				if (Directory.Exists(this.txtInputPath.Text)) {
					dlg.SelectedPath = this.txtInputPath.Text;
				}
				if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
					this.txtInputPath.Text = dlg.SelectedPath;
				}
			}
		}

		private void btnBrowseOut_Click(object sender, System.EventArgs e)
		{
			using (FolderBrowserDialog dlg = new FolderBrowserDialog()) {
				// Unlike the input browser, this dialog lets the user create the output folder on
				// the spot.
				dlg.ShowNewFolderButton = true;
				if (Directory.Exists(this.txtOutputPath.Text)) {
					dlg.SelectedPath = this.txtOutputPath.Text;
				}
				if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
					this.txtOutputPath.Text = dlg.SelectedPath;
				}
			}
		}

		private void btnSelectAll_Click(object sender, System.EventArgs e)
		{
			// The bar ranges over one step per item; with an empty list Maximum is 0, the loop
			// does not run and the bar is shown and hidden at once.
			this.pbProgress.Minimum = 0;
			this.pbProgress.Maximum = this.lstOrdered.Items.Count;
			this.pbProgress.Value = 0;
			this.pbProgress.Visible = true;
			for (int i = 0; i <= this.lstOrdered.Items.Count - 1; i++) {
				this.lstOrdered.SetItemChecked(i, true);
				this.pbProgress.Value += 1;
			}
			this.pbProgress.Visible = false;
		}

		private void btnSelectNone_Click(object sender, System.EventArgs e)
		{
			// Same pass as btnSelectAll_Click, but it clears each check mark.
			this.pbProgress.Minimum = 0;
			this.pbProgress.Maximum = this.lstOrdered.Items.Count;
			this.pbProgress.Value = 0;
			this.pbProgress.Visible = true;
			for (int i = 0; i <= this.lstOrdered.Items.Count - 1; i++) {
				this.lstOrdered.SetItemChecked(i, false);
				this.pbProgress.Value += 1;
			}
			this.pbProgress.Visible = false;
		}

		private void btnUp_Click(object sender, System.EventArgs e)
		{
			// Nothing to do with no selection (-1) or when the first item is already on top.
			if ((this.lstOrdered.SelectedIndex == -1) || (this.lstOrdered.SelectedIndex == 0)) {
				return;
			}

			//swap table names
			object a = this.lstOrdered.Items[this.lstOrdered.SelectedIndex];
			object b = this.lstOrdered.Items[this.lstOrdered.SelectedIndex - 1];
			// Check states are captured before the swap and reapplied crosswise, so each check
			// mark travels with its file name.
			bool checkedA = this.lstOrdered.GetItemChecked(this.lstOrdered.SelectedIndex);
			bool checkedB = this.lstOrdered.GetItemChecked(this.lstOrdered.SelectedIndex - 1);

			//reset in list
			this.lstOrdered.Items[this.lstOrdered.SelectedIndex] = b;
			this.lstOrdered.Items[this.lstOrdered.SelectedIndex - 1] = a;
			this.lstOrdered.SetItemChecked(this.lstOrdered.SelectedIndex, checkedB);
			this.lstOrdered.SetItemChecked(this.lstOrdered.SelectedIndex - 1, checkedA);

			//change selected index
			this.lstOrdered.SelectedIndex = this.lstOrdered.SelectedIndex - 1;
		}

		private void btnDown_Click(object sender, System.EventArgs e)
		{
			// Mirror of btnUp_Click: no selection or the last item stops it, e.g. with 5 items
			// index 4 cannot move down.
			if ((this.lstOrdered.SelectedIndex == -1) || (this.lstOrdered.SelectedIndex == this.lstOrdered.Items.Count - 1)) {
				return;
			}

			//swap table names
			object a = this.lstOrdered.Items[this.lstOrdered.SelectedIndex];
			object b = this.lstOrdered.Items[this.lstOrdered.SelectedIndex + 1];
			bool checkedA = this.lstOrdered.GetItemChecked(this.lstOrdered.SelectedIndex);
			bool checkedB = this.lstOrdered.GetItemChecked(this.lstOrdered.SelectedIndex + 1);

			//reset in list
			this.lstOrdered.Items[this.lstOrdered.SelectedIndex] = b;
			this.lstOrdered.Items[this.lstOrdered.SelectedIndex + 1] = a;
			this.lstOrdered.SetItemChecked(this.lstOrdered.SelectedIndex, checkedB);
			this.lstOrdered.SetItemChecked(this.lstOrdered.SelectedIndex + 1, checkedA);

			//change selected index
			this.lstOrdered.SelectedIndex = this.lstOrdered.SelectedIndex + 1;
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			this.pbProgress.Minimum = 0;
			// Each list item advances the bar by one and the file write by one more, so the range
			// is the item count plus two.
			this.pbProgress.Maximum = this.lstOrdered.Items.Count + 2;
			this.pbProgress.Value = 0;
			this.pbProgress.Visible = true;
			// SqlProject gathers the field values and one SQLFile per list item, holding the file
			// name and check state in list order, which btnLoad_Click restores.
			SqlProject s = new SqlProject();
			s.OvscCode = this.txtChangeNo.Text;
			s.Description = this.txtDescription.Text;
			s.SQLServer = this.txtServer.Text;
			s.Database = this.txtDatabase.Text;
			s.InputPath = this.txtInputPath.Text;
			s.OutputPath = this.txtOutputPath.Text;
			s.ClearOutput = this.chkDel.Checked;
			s.OrderByPrefix = this.chkPrefixes.Checked;
			s.UseInput = this.chkUseInput.Checked;
			for (int i = 0; i <= this.lstOrdered.Items.Count - 1; i++) {
				SQLFile sf = new SQLFile(this.lstOrdered.Items[i].ToString(), this.lstOrdered.GetItemChecked(i));
				s.AddItem(sf);
				this.pbProgress.Value += 1;
			}
			// The project is only written if the user confirms a file name; cancelling drops the
			// collected SqlProject.
			using (SaveFileDialog dlg = new SaveFileDialog()) {
				dlg.Filter = "SQLS Files (*.sxml)|*.sxml";
				if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
					XmlSerializer serializer = new XmlSerializer(typeof(SqlProject));
					using (TextWriter writer = new StreamWriter(dlg.FileName)) {
						serializer.Serialize(writer, s);
						writer.Close();
						this.pbProgress.Value += 1;
					}
					MessageBox.Show(dlg.FileName + " Saved Succesfully!");
				}
			}
			this.pbProgress.Visible = false;
		}

		private void btnLoad_Click(object sender, System.EventArgs e)
		{
			// The item count is unknown until the file is read, so the range starts at 100 and is
			// reset to the file count plus one after deserializing.
			this.pbProgress.Minimum = 0;
			this.pbProgress.Maximum = 100;
			this.pbProgress.Value = 0;
			this.pbProgress.Visible = true;
			using (OpenFileDialog dlg = new OpenFileDialog()) {
				dlg.Filter = "SQLS Files (*.sxml)|*.sxml";
				dlg.CheckFileExists = true;
				if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
					XmlSerializer serializer = new XmlSerializer(typeof(SqlProject));
					XmlReaderSettings settings = new XmlReaderSettings();
					// DTDs are refused and no resolver is set, so the reader fetches no external
					// entities or documents named inside the file.
					settings.DtdProcessing = DtdProcessing.Prohibit;
					settings.XmlResolver = null;
					using (TextReader reader = new StreamReader(dlg.FileName)) {
						try {
							// XmlSerializer reports malformed or mismatched XML as
							// InvalidOperationException, which the catch below shows. The form is
							// only changed after the whole file has deserialized.
							SqlProject s = (SqlProject)serializer.Deserialize(XmlReader.Create(reader, settings));
							this.txtChangeNo.Text = s.OvscCode;
							this.txtDatabase.Text = s.Database;
							this.txtDescription.Text = s.Description;
							this.txtInputPath.Text = s.InputPath;
							this.txtOutputPath.Text = s.OutputPath;
							this.txtServer.Text = s.SQLServer;
							this.chkDel.Checked = s.ClearOutput;
							this.chkPrefixes.Checked = s.OrderByPrefix;
							this.chkUseInput.Checked = s.UseInput;
							// Clearing first makes the loaded list replace, not extend, the
							// current one. Items.Add returns the new index, so each saved check
							// state lands on its own row.
							this.lstOrdered.Items.Clear();
							this.pbProgress.Maximum = s.SQLFiles.Count() + 1;
							foreach (SQLFile sf in s.SQLFiles) {
								int i = this.lstOrdered.Items.Add(sf.filename);
								this.lstOrdered.SetItemChecked(i, sf.ischecked);
								this.pbProgress.Value += 1;
							}
						} catch (InvalidOperationException ex) {
							MessageBox.Show(ex.Message, "SQLS Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
							return;
						}
						reader.Close();
						this.pbProgress.Visible = false;
						MessageBox.Show(dlg.FileName + " Loaded Succesfully!");
					}
				}
			}
		}

		private void btnPreview_Click(object sender, System.EventArgs e)
		{
			// Without a selection there is no file to show.
			if (this.lstOrdered.SelectedItem == null) {
				return;
			}
			// The path is rebuilt from the current input folder text; if no such file exists, the
			// button does nothing.
			string strfilename = this.txtInputPath.Text + "\\" + this.lstOrdered.SelectedItem.ToString();
			if (File.Exists(strfilename)) {
				using (Form dlg = new frmPreview(strfilename)) {
					dlg.ShowDialog();
				}
			}
		}

		private void btnGetFiles_Click(object sender, System.EventArgs e)
		{
			if (Directory.Exists(this.txtInputPath.Text) == false) {
				MessageBox.Show("Please enter valid input paths!", "SQLS", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			//get info
			DirectoryInfo info = new DirectoryInfo(this.txtInputPath.Text);

			//clear list
			this.lstOrdered.Items.Clear();

			//progress bar stuff
			this.pbProgress.Minimum = 0;
			// Maximum counts every file in the folder; each is listed once.
			this.pbProgress.Maximum = info.GetFiles().Count();
			this.pbProgress.Value = 0;
			this.pbProgress.Visible = true;

			//either order by prefixes or not
			if (this.chkPrefixes.Checked) {
				//my method order by hierarchy of prefixes and extensions!

				//tables
				foreach (FileInfo fi in info.GetFiles("tbl*.*")) {
					// Contains keeps a file in the first group that matches it. For example,
					// tblOrders.prc matches both tbl*.* and *.prc and stays listed with the
					// tables. On Windows these patterns match regardless of case.
					if ((!this.lstOrdered.Items.Contains(fi.Name))) {
						this.lstOrdered.Items.Add(fi.Name);
						this.pbProgress.Value += 1;
					}
				}
				foreach (FileInfo fi in info.GetFiles("*.tab")) {
					if ((!this.lstOrdered.Items.Contains(fi.Name))) {
						this.lstOrdered.Items.Add(fi.Name);
						this.pbProgress.Value += 1;
					}
				}

				//indexes
				foreach (FileInfo fi in info.GetFiles("idx*.*")) {
					if ((!this.lstOrdered.Items.Contains(fi.Name))) {
						this.lstOrdered.Items.Add(fi.Name);
						this.pbProgress.Value += 1;
					}
				}
				foreach (FileInfo fi in info.GetFiles("*.idx")) {
					if ((!this.lstOrdered.Items.Contains(fi.Name))) {
						this.lstOrdered.Items.Add(fi.Name);
						this.pbProgress.Value += 1;
					}
				}

				//data
				foreach (FileInfo fi in info.GetFiles("data*.*")) {
					if ((!this.lstOrdered.Items.Contains(fi.Name))) {
						this.lstOrdered.Items.Add(fi.Name);
						this.pbProgress.Value += 1;
					}
				}
				foreach (FileInfo fi in info.GetFiles("*.dat")) {
					if ((!this.lstOrdered.Items.Contains(fi.Name))) {
						this.lstOrdered.Items.Add(fi.Name);
						this.pbProgress.Value += 1;
					}
				}

				//functions
				foreach (FileInfo fi in info.GetFiles("fn*.*")) {
					if ((!this.lstOrdered.Items.Contains(fi.Name))) {
						this.lstOrdered.Items.Add(fi.Name);
						this.pbProgress.Value += 1;
					}
				}
				foreach (FileInfo fi in info.GetFiles("*.udf")) {
					if ((!this.lstOrdered.Items.Contains(fi.Name))) {
						this.lstOrdered.Items.Add(fi.Name);
						this.pbProgress.Value += 1;
					}
				}

				//views
				foreach (FileInfo fi in info.GetFiles("vu*.*")) {
					if ((!this.lstOrdered.Items.Contains(fi.Name))) {
						this.lstOrdered.Items.Add(fi.Name);
						this.pbProgress.Value += 1;
					}
				}
				foreach (FileInfo fi in info.GetFiles("*.viw")) {
					if ((!this.lstOrdered.Items.Contains(fi.Name))) {
						this.lstOrdered.Items.Add(fi.Name);
						this.pbProgress.Value += 1;
					}
				}

				//stored procedures
				foreach (FileInfo fi in info.GetFiles("sp*.*")) {
					if ((!this.lstOrdered.Items.Contains(fi.Name))) {
						this.lstOrdered.Items.Add(fi.Name);
						this.pbProgress.Value += 1;
					}
				}
				foreach (FileInfo fi in info.GetFiles("*.prc")) {
					if ((!this.lstOrdered.Items.Contains(fi.Name))) {
						this.lstOrdered.Items.Add(fi.Name);
						this.pbProgress.Value += 1;
					}
				}

				//SQLJob
				foreach (FileInfo fi in info.GetFiles("job*.*")) {
					if ((!this.lstOrdered.Items.Contains(fi.Name))) {
						this.lstOrdered.Items.Add(fi.Name);
						this.pbProgress.Value += 1;
					}
				}
				foreach (FileInfo fi in info.GetFiles("*.job")) {
					if ((!this.lstOrdered.Items.Contains(fi.Name))) {
						this.lstOrdered.Items.Add(fi.Name);
						this.pbProgress.Value += 1;
					}
				}

				//users/login
				foreach (FileInfo fi in info.GetFiles("*.usr")) {
					if ((!this.lstOrdered.Items.Contains(fi.Name))) {
						this.lstOrdered.Items.Add(fi.Name);
						this.pbProgress.Value += 1;
					}
				}
				foreach (FileInfo fi in info.GetFiles("*.lgn")) {
					if ((!this.lstOrdered.Items.Contains(fi.Name))) {
						this.lstOrdered.Items.Add(fi.Name);
						this.pbProgress.Value += 1;
					}
				}

				//the rest irrespective of dot
				foreach (FileInfo fi in info.GetFiles("*.*")) {
					if ((!this.lstOrdered.Items.Contains(fi.Name))) {
						this.lstOrdered.Items.Add(fi.Name);
						this.pbProgress.Value += 1;
					}
				}
			} else {
				//no order
				foreach (FileInfo fi in info.GetFiles("*.*")) {
					if ((!this.lstOrdered.Items.Contains(fi.Name))) {
						this.lstOrdered.Items.Add(fi.Name);
						this.pbProgress.Value += 1;
					}
				}
			}
			// An empty folder leaves the list empty, and only this message signals it.
			if (this.lstOrdered.Items.Count == 0) {
				MessageBox.Show("No items found!");
			}
			this.pbProgress.Visible = false;
		}

		private void btnGenerate_Click(object sender, System.EventArgs e)
		{
			// Both are required because every command line written below names the server and the
			// database.
			if (this.txtDatabase.Text == "" || this.txtServer.Text == "") {
				MessageBox.Show("Please enter a Database name and a Server name!", "SQLS", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// An empty output path could not be created below, so it is refused with the input path.
			if (Directory.Exists(this.txtInputPath.Text) == false || (this.chkUseInput.Checked == false && this.txtOutputPath.Text == "")) {
				MessageBox.Show("Please enter valid input paths!", "SQLS", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// If the output folder is missing the user may create it; declining cancels generation
			// before anything is written.
			if (this.chkUseInput.Checked == false) {
				if (Directory.Exists(this.txtOutputPath.Text) == false) {
					//prompt to construct folder
					if (MessageBox.Show("Output path (" + this.txtOutputPath.Text + ") does not exist! Would you like to create it?", "SQLS", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
						Directory.CreateDirectory(this.txtOutputPath.Text);
					} else {
						return;
					}
				}
			}
			this.pbProgress.Minimum = 0;
			this.pbProgress.Maximum = this.lstOrdered.Items.Count + 2;
			this.pbProgress.Value = 0;
			this.pbProgress.Visible = true;
			// Only files directly inside the output folder are deleted and subfolders are left.
			// This runs before the scripts are copied, so the fresh copies survive.
			if ((this.chkDel.Checked && this.chkUseInput.Checked == false)) {
				DirectoryInfo di = new DirectoryInfo(this.txtOutputPath.Text);
				foreach (FileInfo fi in di.GetFiles()) {
					fi.Delete();
				}
			}
			this.pbProgress.Value = 1;
			string strPath = "";
			if (this.chkUseInput.Checked == false) {
				strPath = this.txtOutputPath.Text;
			} else {
				strPath = this.txtInputPath.Text;
			}
			// Example: change number 123 and database Sales give "<folder>\123-Sales-IMP.bat" and
			// a quoted log name "123Sales-ERROR.txt". The log name is relative, so the log lands
			// in whatever folder the batch is run from.
			strPath = strPath + "\\" + this.txtChangeNo.Text + "-" + this.txtDatabase.Text + "-IMP.bat";
			string errorlog = "\"" + this.txtChangeNo.Text + this.txtDatabase.Text + "-ERROR.txt\"";
			// StreamWriter overwrites an existing batch file of the same name.
			using (StreamWriter sw = new StreamWriter(strPath)) {
				//write out generic impl script
				sw.WriteLine("@ECHO OFF");
				sw.WriteLine();
				//if we are not creating a bare file, then we give the output to user
				if (this.chkBare.Checked == false) {
					// "NONE" is substituted after strPath and errorlog are built, so it only
					// affects the echoed header and the text box.
					if (this.txtChangeNo.Text == "") {
						this.txtChangeNo.Text = "NONE";
					}
					sw.WriteLine("ECHO Implementation Script for OVSC:" + EscapeEcho(this.txtChangeNo.Text));
					sw.WriteLine("ECHO " + EscapeEcho(this.txtDescription.Text));
					sw.WriteLine("ECHO Server: " + EscapeEcho(this.txtServer.Text) + " Database: " + EscapeEcho(this.txtDatabase.Text));
					sw.WriteLine("ECHO If incorrect please press CTRL+C now!");
					sw.WriteLine("pause");
					sw.WriteLine();
				}
				this.pbProgress.Value = 2;
				for (int i = 0; i <= this.lstOrdered.Items.Count - 1; i++) {
					// Only Write To File If Its Checked
					if (this.lstOrdered.GetItemChecked(i)) {
						string file = this.lstOrdered.Items[i].ToString();

						//create command
						string strCommand = "";
						// Both templates use Windows authentication (-E), and their placeholders
						// are replaced below.
						if (this.radSQL0.Checked) {
							strCommand = "osql -E -S #SERVER -d #DATABASE -n -m-1 -b -i #INPUT >> #OUTPUT";
						} else {
							// sqlcmd also uses Windows authentication. -m-1 keeps every message, and
							// 2>&1 sends the errors that -r1 writes to stderr into the redirected output.
							strCommand = "sqlcmd -E -S #SERVER -d #DATABASE -i #INPUT -r1 -m-1 >> #OUTPUT 2>&1";
						}
						// Double quotes are stripped from the server and database text before it
						// is wrapped in quotes, so a typed quote cannot end the argument early.
						strCommand = strCommand.Replace("#SERVER", "\"" + this.txtServer.Text.Replace("\"", "") + "\"");
						strCommand = strCommand.Replace("#DATABASE", "\"" + this.txtDatabase.Text.Replace("\"", "") + "\"");
						// #INPUT is the bare file name, so the batch must run from the folder that
						// holds the scripts: the output folder after the copy below, or the input
						// folder with Use Input.
						strCommand = strCommand.Replace("#INPUT", "\"" + file + "\"");
						strCommand = strCommand.Replace("#OUTPUT", errorlog);

						//we write output now
						if (this.chkUseInput.Checked == false) {
							// The copy overwrites an existing file of the same name in the output
							// folder.
							File.Copy(this.txtInputPath.Text + "\\" + file, this.txtOutputPath.Text + "\\" + file, true);
						}
						// Echoes the command up to its redirection, e.g. echo osql -E -S "srv" -d
						// "db" -n -m-1 -b -i "a.sql", so the console shows each script as it runs
						// while the script's output goes only to the log.
						sw.WriteLine("echo " + strCommand.Substring(0, strCommand.IndexOf(">>")));
						// These banner lines in the log separate each script's output and name the
						// file it came from.
						sw.WriteLine("echo ************************************** >> " + errorlog);
						sw.WriteLine("echo " + EscapeEcho(file) + " >> " + errorlog);
						sw.WriteLine("echo ************************************** >> " + errorlog);
						sw.WriteLine(strCommand);
						sw.WriteLine();

						//update progress
						this.pbProgress.Value = i + 2;
					}
				}
				// All Done!
				if (this.chkBare.Checked == false) {
					sw.WriteLine("echo All scripts run!");
					sw.WriteLine("echo Please check the " + errorlog + " for errors!");
					sw.WriteLine("pause");
				}
				sw.Close();
			}
			this.pbProgress.Visible = false;
			MessageBox.Show("Generated: \r\n" + strPath);
		}

		// Escapes what cmd.exe would read as a command separator, redirection or variable, so ECHO
		// prints the text as typed.
		private static string EscapeEcho(string text)
		{
			// Carets are doubled first, so the carets added by the later replacements are not
			// doubled again. For example, "A&B 50%" becomes "A^&B 50%%", which a batch file echoes
			// as "A&B 50%".
			return text.Replace("^", "^^").Replace("&", "^&").Replace("|", "^|").Replace("<", "^<").Replace(">", "^>").Replace("%", "%%");
		}

		private void chkUseInput_CheckedChanged(object sender, System.EventArgs e)
		{
			// Turning Use Input on also unchecks Clear Output Folder; turning it off enables the
			// box again but leaves it unchecked.
			if (this.chkUseInput.Checked) {
				this.btnBrowseOut.Enabled = false;
				this.txtOutputPath.Enabled = false;
				this.chkDel.Checked = false;
				this.chkDel.Enabled = false;
			} else {
				this.btnBrowseOut.Enabled = true;
				this.txtOutputPath.Enabled = true;
				this.chkDel.Enabled = true;
			}
		}

		private void chkBare_CheckedChanged(object sender, System.EventArgs e)
		{
			// Bare output writes no header, so the change number and description fields are
			// disabled while it is on.
			if (this.chkBare.Checked) {
				this.txtChangeNo.Enabled = false;
				this.txtDescription.Enabled = false;
			} else {
				this.txtChangeNo.Enabled = true;
				this.txtDescription.Enabled = true;
			}
		}

		private void radSQL0_CheckedChanged(object sender, System.EventArgs e)
		{
			//switch over one and off
			if (this.radSQL0.Checked) {
				// Each handler clears the other radio button when its own becomes checked, which
				// keeps the two command choices exclusive.
				this.radSQL58.Checked = false;
			}
		}

		private void radSQL58_CheckedChanged(object sender, System.EventArgs e)
		{
			//switch over one and off
			if (this.radSQL58.Checked) {
				this.radSQL0.Checked = false;
			}
		}

	}
}
