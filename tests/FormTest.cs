using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;

namespace JaldeRa.OBMEVEX.Tests
{
	/// <summary>
	/// Runs the program's forms in a new current directory, with the trash folder under it, and
	/// answers the modal dialogs they open from a queue: a folder path for the folder browser, a
	/// pattern index for Pattern, a button for a message box (OK when none is queued).
	/// </summary>
	public abstract class FormTest
	{
		protected string dir;
		protected ArrayList dialogs;
		protected CloneSweeperMainForm form;
		private Queue answers;
		private System.Windows.Forms.Timer answerTimer;
		private string oldDir;

		[SetUp]
		public void MakeDirectory()
		{
			oldDir = Directory.GetCurrentDirectory();
			dir = Path.Combine(Path.GetTempPath(), "CloneSweeperTest" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			Directory.SetCurrentDirectory(dir);
			Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(dir, "data"));
			dialogs = new ArrayList();
			answers = new Queue();
			answerTimer = new System.Windows.Forms.Timer();
			answerTimer.Interval = 50;
			answerTimer.Tick += new EventHandler(AnswerDialog);
			answerTimer.Start();
		}

		[TearDown]
		public void RemoveDirectory()
		{
			answerTimer.Dispose();
			foreach(Form f in new ArrayList(Application.OpenForms))
			{
				f.Dispose();
			}
			Directory.SetCurrentDirectory(oldDir);
			Directory.Delete(dir, true);
		}

		private void AnswerDialog(object sender, EventArgs e)
		{
			foreach(Form f in new ArrayList(Application.OpenForms))
			{
				if(!f.Modal || !f.Visible)
				{
					continue;
				}
				if(f.GetType().Name == "MessageBoxForm")
				{
					dialogs.Add(f.Text + ": " + Get(f, "msgbox_text"));
					f.DialogResult = answers.Count > 0 && answers.Peek() is DialogResult ? (DialogResult)answers.Dequeue() : DialogResult.OK;
				}
				else if(f is Pattern)
				{
					((Pattern)f).comboBox_FileType.SelectedIndex = (int)answers.Dequeue();
					f.DialogResult = DialogResult.OK;
				}
				else if(f.Text == "Browse For Folder")
				{
					((FolderBrowserDialog)Get(form, "folderBrowserDialog1")).SelectedPath = (string)answers.Dequeue();
					f.DialogResult = DialogResult.OK;
				}
				else
				{
					string s = f.Text + ":";
					foreach(Control c in f.Controls)
					{
						s += " " + c.Text;
					}
					dialogs.Add(s);
					f.DialogResult = DialogResult.OK;
				}
				return;
			}
		}

		/// <summary>
		/// Starts the main form as Main does, but without a message loop of its own.
		/// </summary>
		protected void Start()
		{
			form = new CloneSweeperMainForm();
			form.Show();
			Pump();
		}

		/// <summary>
		/// Clicks a menu item or a button of the form, answering the dialogs it opens in turn.
		/// </summary>
		protected void Click(object owner, string name, params object[] replies)
		{
			foreach(object reply in replies)
			{
				answers.Enqueue(reply);
			}
			object item = Get(owner, name);
			if(item is MenuItem)
			{
				((MenuItem)item).PerformClick();
			}
			else
			{
				((Button)item).PerformClick();
			}
			Pump();
			Assert.AreEqual(0, answers.Count, "dialogs left unanswered");
		}

		/// <summary>
		/// Operation > Browse over the folders, answering No to a further folder, then the
		/// pattern of that index.
		/// </summary>
		protected void Browse(int pattern, params string[] folders)
		{
			ArrayList replies = new ArrayList();
			foreach(string folder in folders)
			{
				if(replies.Count > 0)
				{
					replies.Add(DialogResult.Yes);
				}
				replies.Add(folder);
			}
			replies.Add(DialogResult.No);
			replies.Add(pattern);
			// The scan must check rows on the form's own thread only.
			int checkedElsewhere = 0;
			List().ItemChecked += delegate
			{
				if(List().InvokeRequired)
				{
					checkedElsewhere++;
				}
			};
			Click(form, "menuItemSelFolder", replies.ToArray());
			Assert.AreEqual(0, checkedElsewhere);
		}

		protected static void Pump()
		{
			for(int i = 0; i < 20; i++)
			{
				Application.DoEvents();
				Thread.Sleep(15);
			}
		}

		protected static object Get(object owner, string name)
		{
			return owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
		}

		protected static object Call(object owner, string name, params object[] args)
		{
			return owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, Type.GetTypeArray(args), null).Invoke(owner, args);
		}

		protected ListView List()
		{
			return (ListView)Get(form, "listView1");
		}

		/// <summary>
		/// The rows of the list, each "name size checked".
		/// </summary>
		protected string Rows()
		{
			string s = "";
			foreach(ListViewItem lvi in List().Items)
			{
				s += lvi.Text + " " + lvi.SubItems[1].Text + " " + lvi.Checked + "; ";
			}
			return s;
		}

		/// <summary>
		/// Writes a file of that many bytes under the test's folder and returns its folder.
		/// </summary>
		protected string MakeFile(string relativePath, int length)
		{
			string path = Path.Combine(dir, relativePath);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllBytes(path, new byte[length]);
			return Path.GetDirectoryName(path);
		}

		protected string ReadUnicode(string relativePath)
		{
			return File.ReadAllText(Path.Combine(dir, relativePath), Encoding.Unicode);
		}
	}
}
