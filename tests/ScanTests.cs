/*
 * Builds zero-filled files under two folders, starts the form, browses with a pattern index and
 * compares the rows as "name size checked" strings. In the expected rows matching files sit
 * together, the first copy unchecked and later copies checked, and files with no twin are absent.
 */
using System;
using System.Windows.Forms;
using NUnit.Framework;

namespace JaldeRa.OBMEVEX.Tests
{
	[TestFixture]
	public class ScanTests : FormTest
	{
		private string a, b;

		/// <summary>
		/// Two folders: a.txt, b.txt and c.txt (in a sub-folder of the first) match, d.txt
		/// differs in length, 0.txt has no twin.
		/// </summary>
		private void MakeFolders()
		{
			// Every file is zero-filled, so files of equal length also have equal content. The
			// length, shown in the size column, is what tells the expected rows apart.
			a = MakeFile("one/a.txt", 3);
			MakeFile("one/b.txt", 4);
			MakeFile("one/sub/c.txt", 5);
			MakeFile("one/d.txt", 6);
			MakeFile("one/0.txt", 7);
			b = MakeFile("two/a.txt", 3);
			MakeFile("two/b.txt", 4);
			MakeFile("two/c.txt", 5);
			MakeFile("two/d.txt", 8);
			Start();
		}

		[Test]
		public void AllFilesKeepsOnlyDuplicatesWithLaterCopiesChecked()
		{
			MakeFolders();
			Browse(0, a, b);
			Assert.AreEqual("a.txt 3 False; a.txt 3 True; b.txt 4 False; b.txt 4 True; c.txt 5 False; c.txt 5 True; ", Rows());
			Assert.AreEqual(0, Get(form, "Flag"));
			Assert.IsTrue(form.Visible);
		}

		[Test]
		public void AllFilesWithoutSubFolderReadsNoSubFolder()
		{
			MakeFolders();
			((CheckBox)Get(form, "checkBox_SubFolder")).Checked = false;
			Browse(0, a, b);
			Assert.AreEqual("a.txt 3 False; a.txt 3 True; b.txt 4 False; b.txt 4 True; ", Rows());
		}

		[Test]
		public void MusicMatchesByBaseNameOrByExtensionAndLength()
		{
			string one = MakeFile("one/Song.MP3", 10);
			MakeFile("one/x.mp3", 7);
			MakeFile("one/notes.txt", 2);
			string two = MakeFile("two/song.wav", 20);
			MakeFile("two/y.mp3", 7);
			MakeFile("two/z.au", 9);
			MakeFile("two/notes.txt", 2);
			Start();
			Browse(2, one, two);
			// Song.MP3 and song.wav pair by base name despite different case and length. x.mp3 and
			// y.mp3 pair by extension and length 7, z.au has no partner, and the .txt files are
			// left out.
			Assert.AreEqual("Song.MP3 10 False; song.wav 20 True; x.mp3 7 False; y.mp3 7 True; ", Rows());
			Assert.AreEqual(2, Get(form, "Flag"));
		}

		[Test]
		public void MoviesNeedRegistration()
		{
			string one = MakeFile("one/m.avi", 5);
			MakeFile("two/m.avi", 5);
			Start();
			// Only one folder is chosen, and the run ends in the evaluation notice rather than a
			// scan result.
			Browse(3, one);
			Assert.AreEqual(2, dialogs.Count);
			StringAssert.StartsWith("Inform: This is an evaluation version", (string)dialogs[1]);
			Assert.AreEqual(-1, Get(form, "Flag"));
			Assert.AreEqual(0, List().Items.Count);
		}

		[Test]
		public void CheckOperationsAndClear()
		{
			MakeFolders();
			Browse(0, a, b);
			Click(form, "menuItemCAI");
			Assert.AreEqual(6, List().CheckedItems.Count);
			Click(form, "CmenuItemUnCheckAll");
			Assert.AreEqual(0, List().CheckedItems.Count);
			List().Items[0].Checked = true;
			Click(form, "menuItemICI");
			Assert.AreEqual(5, List().CheckedItems.Count);
			Assert.IsFalse(List().Items[0].Checked);
			Click(form, "CmenuItemClearList");
			Assert.AreEqual(0, List().Items.Count);
		}

		[Test]
		public void ColumnClickSortsThenReverses()
		{
			MakeFolders();
			Browse(0, a, b);
			// The first click on the size column sorts from 3 upward. The second reverses it, so
			// the 5-byte pair leads and a checked 3-byte row comes last.
			Call(List(), "OnColumnClick", new ColumnClickEventArgs(1));
			StringAssert.StartsWith("a.txt 3", Rows());
			Call(List(), "OnColumnClick", new ColumnClickEventArgs(1));
			StringAssert.StartsWith("c.txt 5", Rows());
			StringAssert.EndsWith("a.txt 3 True; ", Rows());
		}
	}
}
