/*
 * Tests frmMain through its controls. Each test writes small scripts into a fresh input folder and
 * clicks buttons through a helper whose timer closes any modal dialog the click opens. It then
 * checks the listed order, the ticks, the generated batch file and the copied files. The
 * constructor makes both folders and points the form's path boxes at them, and Dispose closes the
 * form and deletes both folders. The last test builds a SqlProject directly and round-trips it
 * through XmlSerializer.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Xunit;

namespace SQLS.Tests
{
	// Drives frmMain as the program builds it, shown under Xvfb, on scripts in temporary folders.
	public class frmMainTests : IDisposable
	{
		/// <summary>
		/// xUnit makes a new instance of the class for each test, so these fields are never shared
		/// between tests.
		/// </summary>
		private frmMain form;
		private string input;
		private string output;

		public frmMainTests()
		{
			this.input = NewFolder();
			this.output = NewFolder();
			this.form = new frmMain();
			// The form is shown first because PerformClick raises Click only when the button can
			// be selected, which needs it visible.
			this.form.Show();
			this.form.txtInputPath.Text = this.input;
			this.form.txtOutputPath.Text = this.output;
		}

		public void Dispose()
		{
			this.form.Close();
			this.form.Dispose();
			// The recursive delete also removes the batch files, copies and subfolders that tests
			// leave behind.
			Directory.Delete(this.input, true);
			Directory.Delete(this.output, true);
		}

		private static string NewFolder()
		{
			// The GUID in "N" form, 32 hex digits, gives each folder a distinct name.
			string path = Path.Combine(Path.GetTempPath(), "sqls-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(path);
			return path;
		}

		private void Scripts(params string[] names)
		{
			foreach (string name in names) {
				// Each script starts with a comment naming it, so a copy can be compared with its
				// source.
				File.WriteAllText(Path.Combine(this.input, name), "-- " + name + "\nSELECT 1\n");
			}
		}

		private T Find<T>(string name) where T : Control
		{
			// Searches child controls recursively, and Single throws unless exactly one control
			// has that name.
			return (T)this.form.Controls.Find(name, true).Single();
		}

		private string[] Listed()
		{
			return this.form.lstOrdered.Items.Cast<object>().Select(o => o.ToString()).ToArray();
		}

		// Clicks the button and closes the modal dialog it opens, returning the message box's
		// text or the text of the dialog's first control; null when no dialog opened.
		private static string Click(Button button)
		{
			string shown = null;
			// The timer ticks on the UI thread, so while PerformClick waits inside a dialog's
			// modal loop the ticks still run and can close it.
			using (Timer timer = new Timer()) {
				timer.Interval = 50;
				timer.Tick += (s, e) => {
					// Modal is true only for a form shown with ShowDialog, never for the main
					// form.
					Form dlg = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
					if (dlg == null) {
						return;
					}
					// A message box keeps its text in this private field; a dialog without it,
					// such as frmPreview, has its text box as first control.
					FieldInfo message = dlg.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
					shown = message != null ? (string)message.GetValue(dlg) : dlg.Controls[0].Text;
					dlg.Close();
				};
				timer.Start();
				// When the click opens no dialog, it returns at once, shown stays null, and
				// disposing the timer stops the ticks.
				button.PerformClick();
			}
			return shown;
		}

		[Fact]
		public void GetFiles_lists_files_in_category_order_then_the_rest_and_skips_folders()
		{
			Assert.StartsWith("SQLS v", this.form.Text);
			// Expected order is tbl/.tab, idx/.idx, data/.dat, fn/.udf, vu/.viw, sp/.prc,
			// job/.job, then .usr, .lgn and the rest.
			string[] ordered = { "tblA.sql", "a.tab", "idxA.sql", "b.idx", "dataA.sql", "c.dat", "fnA.sql", "d.udf", "vuA.sql", "e.viw", "spA.sql", "f.prc", "jobA.sql", "g.job", "h.usr", "i.lgn", "readme.txt" };
			// Written in reverse so that a listing in creation order would fail.
			this.Scripts(ordered.Reverse().ToArray());
			// A folder whose name looks like a table script must not be listed.
			Directory.CreateDirectory(Path.Combine(this.input, "tblOld.bak"));
			// Null means no message box appeared.
			Assert.Null(Click(this.form.btnGetFiles));
			Assert.Equal(ordered, this.Listed());

			// With prefix ordering off, the same files must be listed, but their order is left
			// unchecked.
			this.form.chkPrefixes.Checked = false;
			Click(this.form.btnGetFiles);
			Assert.Equal(ordered.OrderBy(n => n), this.Listed().OrderBy(n => n));
		}

		[Fact]
		public void GetFiles_on_an_empty_or_missing_folder_says_so()
		{
			Assert.Equal("No items found!", Click(this.form.btnGetFiles));
			Assert.Empty(this.form.lstOrdered.Items);
			// A missing folder gives a different message from an empty one.
			this.form.txtInputPath.Text = Path.Combine(this.input, "missing");
			Assert.Equal("Please enter valid input paths!", Click(this.form.btnGetFiles));
		}

		[Fact]
		public void All_and_None_tick_and_untick_every_item()
		{
			this.Scripts("tblA.sql", "spA.sql", "vuA.sql");
			Click(this.form.btnGetFiles);
			// One item is ticked beforehand, so All is tested on a partly ticked list.
			this.form.lstOrdered.SetItemChecked(1, true);
			Click(this.form.btnSelectAll);
			Assert.Equal(3, this.form.lstOrdered.CheckedItems.Count);
			Click(this.form.btnSelectNone);
			Assert.Empty(this.form.lstOrdered.CheckedItems);
		}

		[Fact]
		public void Up_and_Down_move_the_selected_item_and_stop_at_the_ends()
		{
			this.Scripts("tblA.sql", "idxA.sql", "spA.sql");
			Click(this.form.btnGetFiles);
			// The selected item is the ticked one, so the asserts show its tick moving with it.
			this.form.lstOrdered.SetItemChecked(1, true);
			this.form.lstOrdered.SelectedIndex = 1;
			Click(this.form.btnUp);
			Assert.Equal(new[] { "idxA.sql", "tblA.sql", "spA.sql" }, this.Listed());
			Assert.Equal(new[] { 0 }, this.form.lstOrdered.CheckedIndices.Cast<int>());
			Assert.Equal(0, this.form.lstOrdered.SelectedIndex);
			// At index 0 Up leaves the list unchanged.
			Click(this.form.btnUp);
			Assert.Equal(new[] { "idxA.sql", "tblA.sql", "spA.sql" }, this.Listed());

			// Ticks are now at 0 and 2; moving tblA down swaps it with ticked spA, leaving ticks
			// at 0 and 1.
			this.form.lstOrdered.SetItemChecked(2, true);
			this.form.lstOrdered.SelectedIndex = 1;
			Click(this.form.btnDown);
			Assert.Equal(new[] { "idxA.sql", "spA.sql", "tblA.sql" }, this.Listed());
			Assert.Equal(2, this.form.lstOrdered.SelectedIndex);
			Assert.Equal(new[] { 0, 1 }, this.form.lstOrdered.CheckedIndices.Cast<int>());
			Click(this.form.btnDown);
			Assert.Equal(new[] { "idxA.sql", "spA.sql", "tblA.sql" }, this.Listed());
		}

		[Fact]
		public void Generate_writes_osql_commands_for_ticked_scripts_and_copies_them()
		{
			this.Scripts("tblA.sql", "spA.sql", "vuA.sql");
			// With chkDel set, the stale file must go while the subfolder stays.
			File.WriteAllText(Path.Combine(this.output, "old.sql"), "stale");
			Directory.CreateDirectory(Path.Combine(this.output, "archive"));
			Click(this.form.btnGetFiles);
			// In prefix order the list is tblA, vuA, spA, so indices 0 and 2 tick tblA and spA.
			this.form.lstOrdered.SetItemChecked(0, true);
			this.form.lstOrdered.SetItemChecked(2, true);
			this.form.txtChangeNo.Text = "0123";
			// The expected ECHO line escapes &, |, < and > with ^ and doubles %.
			this.form.txtDescription.Text = "Tables & procs | 50% <done>";
			this.form.txtServer.Text = "srv";
			this.form.txtDatabase.Text = "Sales";
			this.form.chkDel.Checked = true;
			string bat = Path.Combine(this.output, "0123-Sales-IMP.bat");
			// The batch name joins change number, database and IMP with hyphens, while the error
			// log on the osql lines joins the first two without one.
			Assert.Equal("Generated: \r\n" + this.output + "\\0123-Sales-IMP.bat", Click(this.form.btnGenerate));

			string[] lines = File.ReadAllLines(bat);
			Assert.Contains("ECHO Implementation Script for OVSC:0123", lines);
			Assert.Contains("ECHO Tables ^& procs ^| 50%% ^<done^>", lines);
			Assert.Contains("osql -E -S \"srv\" -d \"Sales\" -n -m-1 -b -i \"tblA.sql\" >> \"0123Sales-ERROR.txt\"", lines);
			Assert.Contains("osql -E -S \"srv\" -d \"Sales\" -n -m-1 -b -i \"spA.sql\" >> \"0123Sales-ERROR.txt\"", lines);
			// Only ticked scripts get an osql line.
			Assert.Equal(2, lines.Count(l => l.StartsWith("osql ")));
			Assert.Equal("pause", lines.Last());
			Assert.True(Directory.Exists(Path.Combine(this.output, "archive")));
			// Ordinal sort puts the digit-led batch name first; only ticked scripts are copied,
			// and old.sql is gone.
			Assert.Equal(new[] { "0123-Sales-IMP.bat", "spA.sql", "tblA.sql" }, Directory.GetFiles(this.output).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
			Assert.Equal(File.ReadAllText(Path.Combine(this.input, "spA.sql")), File.ReadAllText(Path.Combine(this.output, "spA.sql")));
		}

		[Fact]
		public void Generate_bare_sqlcmd_into_the_input_folder_copies_nothing()
		{
			this.Scripts("tblA.sql", "spA.sql");
			Click(this.form.btnGetFiles);
			this.form.lstOrdered.SetItemChecked(1, true);
			this.form.txtChangeNo.Text = "7";
			this.form.txtServer.Text = "srv";
			this.form.txtDatabase.Text = "Sales";
			Find<RadioButton>("radSQL58").Checked = true;
			Find<CheckBox>("chkBare").Checked = true;
			// Use Input puts the batch file in the input folder and copies nothing to the output
			// folder.
			Find<CheckBox>("chkUseInput").Checked = true;
			Click(this.form.btnGenerate);

			Assert.Empty(Directory.GetFiles(this.output));
			string[] lines = File.ReadAllLines(Path.Combine(this.input, "7-Sales-IMP.bat"));
			// Bare output has no ECHO header; the ticked script gets an echo of its command, a
			// banner naming it in the log, then a run whose stdout and stderr (2>&1) append to the
			// log.
			Assert.Equal(new[] {
				"@ECHO OFF",
				"",
				"echo sqlcmd -E -S \"srv\" -d \"Sales\" -i \"spA.sql\" -r1 -m-1 ",
				"echo ************************************** >> \"7Sales-ERROR.txt\"",
				"echo spA.sql >> \"7Sales-ERROR.txt\"",
				"echo ************************************** >> \"7Sales-ERROR.txt\"",
				"sqlcmd -E -S \"srv\" -d \"Sales\" -i \"spA.sql\" -r1 -m-1 >> \"7Sales-ERROR.txt\" 2>&1",
				"" }, lines);
		}

		[Fact]
		public void Generate_refuses_an_empty_server_database_or_output_path()
		{
			this.Scripts("tblA.sql");
			Click(this.form.btnGetFiles);
			this.form.txtDatabase.Text = "Sales";
			// An empty server alone is refused.
			Assert.Equal("Please enter a Database name and a Server name!", Click(this.form.btnGenerate));
			this.form.txtServer.Text = "srv";
			this.form.txtDatabase.Text = "";
			Assert.Equal("Please enter a Database name and a Server name!", Click(this.form.btnGenerate));
			this.form.txtDatabase.Text = "Sales";
			this.form.txtOutputPath.Text = "";
			// An empty output path is refused with the input-path message.
			Assert.Equal("Please enter valid input paths!", Click(this.form.btnGenerate));
			// Nothing was written: the output folder is empty and the input folder holds only the
			// one script.
			Assert.Empty(Directory.GetFiles(this.output));
			Assert.Single(Directory.GetFiles(this.input));
		}

		[Fact]
		public void Use_Input_and_Bare_disable_the_fields_they_make_unused()
		{
			CheckBox useInput = Find<CheckBox>("chkUseInput");
			CheckBox bare = Find<CheckBox>("chkBare");
			this.form.chkDel.Checked = true;
			// Use Input unticks chkDel as well as disabling it.
			useInput.Checked = true;
			Assert.False(this.form.chkDel.Checked);
			Assert.False(this.form.chkDel.Enabled || this.form.txtOutputPath.Enabled || this.form.btnBrowseOut.Enabled);
			useInput.Checked = false;
			Assert.True(this.form.chkDel.Enabled && this.form.txtOutputPath.Enabled && this.form.btnBrowseOut.Enabled);

			bare.Checked = true;
			Assert.False(this.form.txtChangeNo.Enabled || this.form.txtDescription.Enabled);
			bare.Checked = false;
			Assert.True(this.form.txtChangeNo.Enabled && this.form.txtDescription.Enabled);
		}

		[Fact]
		public void View_shows_the_selected_scripts_text()
		{
			this.Scripts("tblA.sql", "spA.sql");
			// CRLF content that the preview's text box must show unchanged.
			File.WriteAllText(Path.Combine(this.input, "spA.sql"), "CREATE PROCEDURE spA\r\nAS\r\nSELECT 1\r\n");
			Click(this.form.btnGetFiles);
			// Index 1 is spA in prefix order, and Click returns the preview text box's text since
			// no message box opens.
			this.form.lstOrdered.SelectedIndex = 1;
			Assert.Equal("CREATE PROCEDURE spA\r\nAS\r\nSELECT 1\r\n", Click(Find<Button>("btnPreview")));
		}

		[Fact]
		public void A_saved_project_loads_back_with_every_field_order_and_tick()
		{
			SqlProject s = new SqlProject();
			s.OvscCode = "0123";
			s.Description = "Release";
			s.SQLServer = "srv";
			s.Database = "Sales";
			s.InputPath = "in";
			s.OutputPath = "out";
			s.ClearOutput = true;
			s.OrderByPrefix = false;
			s.UseInput = true;
			s.AddItem(new SQLFile("spA.sql", true));
			s.AddItem(new SQLFile("tblA.sql", false));
			s.AddItem(new SQLFile("vuA.sql", true));
			string file = Path.Combine(this.output, "project.sxml");
			XmlSerializer serializer = new XmlSerializer(typeof(SqlProject));
			using (TextWriter writer = new StreamWriter(file)) {
				serializer.Serialize(writer, s);
			}
			XmlReaderSettings settings = new XmlReaderSettings();
			// The reader rejects a DTD and resolves no external resources.
			settings.DtdProcessing = DtdProcessing.Prohibit;
			settings.XmlResolver = null;
			SqlProject r;
			using (TextReader reader = new StreamReader(file)) {
				r = (SqlProject)serializer.Deserialize(XmlReader.Create(reader, settings));
			}

			Assert.Equal(new object[] { "0123", "Release", "srv", "Sales", "in", "out", true, false, true },
				new object[] { r.OvscCode, r.Description, r.SQLServer, r.Database, r.InputPath, r.OutputPath, r.ClearOutput, r.OrderByPrefix, r.UseInput });
			// SQLFiles keep insertion order and each item's tick.
			Assert.Equal(new[] { "spA.sql:True", "tblA.sql:False", "vuA.sql:True" }, r.SQLFiles.Select(f => f.filename + ":" + f.ischecked));
		}
	}
}
