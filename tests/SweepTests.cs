/*
 * Checks that a sweep moves each checked file into the trash under the data folder, drops its row,
 * writes one Unicode log under Log listing every scanned row, and reports the count. A file that
 * vanished before the sweep gets its own mark in the log and keeps its row.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using NUnit.Framework;

namespace JaldeRa.OBMEVEX.Tests
{
	[TestFixture]
	public class SweepTests : FormTest
	{
		private string expectedLog;

		/// <summary>
		/// Scans two folders with three copies of a.txt and two of b.txt, and returns the log that
		/// a sweep of the checked rows writes when each move succeeds.
		/// </summary>
		private void ScanTwoFolders()
		{
			string a = MakeFile("one/a.txt", 3);
			MakeFile("one/b.txt", 4);
			string b = MakeFile("two/a.txt", 3);
			MakeFile("two/b.txt", 4);
			MakeFile("two/sub/a.txt", 3);
			Start();
			Browse(0, a, b);
			// Built from the rows as scanned, before the sweep. Each row adds one line, * when
			// checked and @ when unchecked, with the folder and the name joined by a backslash;
			// the second folder chosen is listed first.
			expectedLog = "CloneSweeper 2005\nSupport: support@duplicate-finder.example\n"
				+ "Folder: " + b + " and its sub-folder are sweeped.\nFolder: " + a + " and its sub-folder are sweeped.\n\n";
			foreach(ListViewItem lvi in List().Items)
			{
				expectedLog += (lvi.Checked ? "*" : "@") + lvi.SubItems[2].Text + "\\" + lvi.Text + "\n";
			}
		}

		private string Log()
		{
			return ReadUnicode(Directory.GetFiles(Path.Combine(dir, "Log"))[0]);
		}

		private string ListBoxLine(int index)
		{
			return ((ListBox)Get(form, "listBox1")).Items[index].ToString();
		}

		[Test]
		public void SweepMovesCheckedFilesToTrashAndLogs()
		{
			ScanTwoFolders();
			Assert.AreEqual("a.txt 3 False; a.txt 3 True; a.txt 3 True; b.txt 4 False; b.txt 4 True; ", Rows());
			ArrayList rows = new ArrayList(List().Items);
			Click(form, "btn_Sweep");
			foreach(ListViewItem lvi in rows)
			{
				Assert.AreEqual(!lvi.Checked, File.Exists(lvi.SubItems[2].Text + "/" + lvi.Text));
			}
			string[] trash = Directory.GetFiles(Path.Combine(dir, "data/Trash/files"));
			Array.Sort(trash);
			// Two files named a.txt reach the trash, so the second is stored as a.txt.2 under
			// data/Trash/files.
			Assert.AreEqual(new string[] { "a.txt", "a.txt.2", "b.txt" }, Array.ConvertAll(trash, new Converter<string, string>(Path.GetFileName)));
			Assert.AreEqual("a.txt 3 False; b.txt 4 False; ", Rows());
			Assert.AreEqual(expectedLog, Log());
			Assert.AreEqual("congratulation: Done!\n3 duplicate files have been sweeped.", dialogs[dialogs.Count - 1]);
			Assert.AreEqual("Done! 3 duplicate files have been sweeped.", ListBoxLine(0));
		}

		[Test]
		public void FileGoneBeforeSweepIsLoggedAsFailedAndStays()
		{
			ScanTwoFolders();
			// Row 4 is the checked copy of b.txt. Deleting its file first makes its move fail, so
			// its log mark turns from * to ? and its row stays.
			ListViewItem gone = List().Items[4];
			string path = gone.SubItems[2].Text + "\\" + gone.Text;
			File.Delete(path);
			Click(form, "menuItemDSI");
			Assert.AreEqual(expectedLog.Replace("*" + path, "?" + path), Log());
			Assert.AreEqual("Failed to move " + path + " to Recycle Bin.", ListBoxLine(1));
			Assert.AreEqual("a.txt 3 False; b.txt 4 False; b.txt 4 True; ", Rows());
			// The summary at index 0 still counts 3 although one move failed; the failure line
			// follows it at index 1.
			Assert.AreEqual("Done! 3 duplicate files have been sweeped.", ListBoxLine(0));
		}

		[Test]
		public void ViewLogListsLogsOrNone()
		{
			Start();
			Click(form, "menuItemViewLog");
			ListView logs = (ListView)Get(Application.OpenForms["LogForm"], "listView1");
			Assert.AreEqual(1, logs.Items.Count);
			Assert.AreEqual("None", logs.Items[0].Text);
			Application.OpenForms["LogForm"].Close();
			// A file placed in Log by hand is listed by its name, with its last-write time as
			// text.
			File.WriteAllText(Path.Combine(dir, "Log/Log2026121391.txt"), "x");
			Click(form, "menuItemViewLog");
			logs = (ListView)Get(Application.OpenForms["LogForm"], "listView1");
			Assert.AreEqual("Log2026121391.txt", logs.Items[0].Text);
			Assert.AreEqual(File.GetLastWriteTime(Path.Combine(dir, "Log/Log2026121391.txt")).ToString(), logs.Items[0].SubItems[1].Text);
		}
	}
}
