/*
 * Starts the main form in a fresh directory and drives its menus by field name. The tests check
 * the files written under Configuration, the recorded dialog texts and private fields read by
 * reflection.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using NUnit.Framework;

namespace JaldeRa.OBMEVEX.Tests
{
	[TestFixture]
	public class MainFormTests : FormTest
	{
		[Test]
		public void StartMakesFoldersAndFlashesBrowse()
		{
			Start();
			Assert.IsTrue(Directory.Exists(Path.Combine(dir, "Log")));
			Assert.IsTrue(Directory.Exists(Path.Combine(dir, "Configuration")));
			Assert.IsTrue(((MenuItem)Get(form, "menuItemFLR")).Checked);
			Assert.IsFalse((bool)Get(form, "R"));
			// The first flash turns Browse gold, on the form's own thread.
			System.Windows.Forms.Timer timer = (System.Windows.Forms.Timer)Get(form, "timer1");
			Assert.IsTrue(timer.Enabled);
			// The timer is stopped first so that no real tick changes the colour. The handler is
			// then called once by reflection, and Pump lets any marshalled call run before the
			// colour is read.
			timer.Stop();
			Button browse = (Button)Get(form, "btn_SelFolder");
			bool elsewhere = false;
			browse.BackColorChanged += delegate
			{
				elsewhere |= browse.InvokeRequired;
			};
			Call(form, "timer1_Tick", timer, EventArgs.Empty);
			Pump();
			Assert.AreEqual(Color.Gold, browse.BackColor);
			Assert.IsFalse(elsewhere);
		}

		[Test]
		public void FlashLightRemindIsSavedAndReadAtNextStart()
		{
			Start();
			// Unchecking the item writes 0 to FlashLightRemind.txt. The second Start builds a new
			// form that reads the file back, so the item starts unchecked and the timer stays off.
			Click(form, "menuItemFLR");
			Assert.AreEqual("0", ReadUnicode("Configuration/FlashLightRemind.txt").Trim());
			Start();
			Assert.IsFalse(((MenuItem)Get(form, "menuItemFLR")).Checked);
			Assert.IsFalse(((System.Windows.Forms.Timer)Get(form, "timer1")).Enabled);
			Click(form, "menuItemFLR");
			Assert.AreEqual("1", ReadUnicode("Configuration/FlashLightRemind.txt").Trim());
		}

		private void SaveSerial(string name, string serial)
		{
			Click(form, "menuItemSN");
			// The serial window is still open after Click, so it was not shown modally: the
			// answering timer only closes modal forms. It is therefore found by name among the
			// open forms.
			EnterSerial es = (EnterSerial)Application.OpenForms["EnterSerial"];
			((TextBox)Get(es, "textBox_Name")).Text = name;
			((TextBox)Get(es, "textBox_SN")).Text = serial;
			Click(es, "btn_OK");
			Assert.IsTrue(es.IsDisposed);
		}

		[Test]
		public void SerialIsSavedForChkRegAndARejectedOneKeepsImagesLocked()
		{
			Start();
			SaveSerial("Ann", "123");
			Assert.AreEqual(new string[] { "Ann", "123" }, File.ReadAllLines(Path.Combine(dir, "Configuration/CloneSweeper.bin"), Encoding.Unicode));
			// The next start reads the file; saving again must still work.
			Start();
			// The third Start reads this saved pair. The checks after it expect an image scan to
			// end in the evaluation notice with Flag at -1.
			SaveSerial("Ann", new string('0', 49));
			Assert.AreEqual(new string('0', 49), File.ReadAllLines(Path.Combine(dir, "Configuration/CloneSweeper.bin"), Encoding.Unicode)[1]);
			Start();
			Assert.IsFalse((bool)Get(form, "R"));
			string folder = MakeFile("a/x.png", 4);
			Browse(1, folder);
			// The first recorded dialog is the prompt for a further folder, which Browse answers
			// No. The second is the notice shown instead of results.
			Assert.AreEqual(2, dialogs.Count);
			StringAssert.StartsWith("Inform: This is an evaluation version", (string)dialogs[1]);
			Assert.AreEqual(-1, Get(form, "Flag"));
		}

		[Test]
		public void AboutShowsNameAndSupport()
		{
			Start();
			Click(form, "menuItemAbout");
			Assert.AreEqual(1, dialogs.Count);
			StringAssert.Contains("CloneSweeper 2005", (string)dialogs[0]);
			StringAssert.Contains("support@duplicate-finder.example", (string)dialogs[0]);
		}

		[Test]
		public void QuitAsksFirst()
		{
			Start();
			Click(form, "menuItemExit", DialogResult.No);
			StringAssert.StartsWith("Exit Confirm:", (string)dialogs[0]);
			Assert.IsTrue(form.Visible);
			Click(form, "menuItemExit", DialogResult.Yes);
			Assert.IsFalse(form.Visible);
		}

		[Test]
		public void FolderBalloonShowsOnceAndGoesOnLeave()
		{
			Start();
			ComboBox combo = (ComboBox)Get(form, "combo_Dir");
			combo.Items.Add(dir);
			// OnMouseMove is protected, so it is invoked by reflection. The second move must reuse
			// the same NotifyIcon, and leaving hides and disposes it and clears the field.
			Call(combo, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 5, 5, 0));
			NotifyIcon icon = (NotifyIcon)Get(Get(form, "AboRemind"), "notifyIcon");
			Call(combo, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 6, 5, 0));
			Assert.AreSame(icon, Get(Get(form, "AboRemind"), "notifyIcon"));
			Assert.IsTrue(icon.Visible);
			Call(combo, "OnMouseLeave", EventArgs.Empty);
			Assert.IsFalse(icon.Visible);
			Assert.IsNull(Get(Get(form, "AboRemind"), "notifyIcon"));
		}
	}
}
