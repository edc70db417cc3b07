using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Framework.Data.DataAccess;
using MiroLio.Main;
using Xunit;
using Xunit.Abstractions;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCollectionOrderer("MiroLio.Tests.ExitLastOrderer", "MiroLio.Tests")]

namespace MiroLio.Tests
{
	/// <summary>
	/// Runs the program's forms on one UI thread, in a working folder holding the program's
	/// Properties.xml, and answers the modal dialogs they open from a queue of answers. A dialog
	/// with no answer queued is closed and recorded in Unexpected.
	/// </summary>
	public static class Gui
	{
		private static Form host;
		private static MiroLioMain mainForm;
		private static Queue<Action<Form>> answers = new Queue<Action<Form>>();
		private static List<string> unexpected = new List<string>();

		private static readonly string workDir = Path.Combine(Path.GetTempPath(), "MiroLioTests" + System.Diagnostics.Process.GetCurrentProcess().Id);

		/// <summary>
		/// The working folder of the program under test.
		/// </summary>
		public static string WorkDir
		{
			get
			{
				Run(delegate { });
				return workDir;
			}
		}

		/// <summary>
		/// Starts the UI thread on first use; not in a static constructor, whose lock the new
		/// thread would wait for.
		/// </summary>
		private static void Start()
		{
			Directory.CreateDirectory(workDir);
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Properties.xml"), Path.Combine(workDir, "Properties.xml"), true);
			Environment.CurrentDirectory = workDir;
			Sql("TRUNCATE Project, Folder, Document, DocumentAll, Sys_New_ID");

			ManualResetEvent ready = new ManualResetEvent(false);
			Thread thread = new Thread(delegate()
			{
				host = new Form();
				IntPtr handle = host.Handle;
				System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
				timer.Interval = 100;
				timer.Tick += new EventHandler(AnswerDialog);
				timer.Start();
				ready.Set();
				Application.Run();
			});
			thread.IsBackground = true;
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			ready.WaitOne();
		}

		/// <summary>
		/// The program's main window, created and loaded once.
		/// </summary>
		public static MiroLioMain MainForm
		{
			get
			{
				Run(delegate
				{
					if (mainForm == null)
					{
						mainForm = new MiroLioMain();
						mainForm.Show();
					}
				});
				return mainForm;
			}
		}

		public static void Run(Action action)
		{
			lock (answers)
				if (host == null)
					Start();
			Exception error = null;
			host.Invoke((MethodInvoker) delegate
			{
				try
				{
					action();
				}
				catch (Exception e)
				{
					error = e;
				}
			});
			if (error != null)
				throw new Exception("On the UI thread: " + error.Message, error);
		}

		public static T Run<T>(Func<T> function)
		{
			T result = default(T);
			Run(delegate { result = function(); });
			return result;
		}

		/// <summary>
		/// Runs the command the menu and the toolbar run.
		/// </summary>
		public static void Command(Type type, params object[] args)
		{
			Assert.NotNull(MainForm);
			Run(delegate { Framework.Core.Command.CommandManager.Instance.GetCommand(type, args).Run(); });
		}

		/// <summary>
		/// A new empty folder for one test.
		/// </summary>
		public static string NewDir(string name)
		{
			string dir = Path.Combine(WorkDir, name);
			if (Directory.Exists(dir))
				Directory.Delete(dir, true);
			Directory.CreateDirectory(dir);
			return dir;
		}

		#region Dialogs
		public static void Answer(params Action<Form>[] dialogAnswers)
		{
			lock (answers)
			{
				answers.Clear();
				unexpected.Clear();
				foreach (Action<Form> answer in dialogAnswers)
					answers.Enqueue(answer);
			}
		}

		/// <summary>
		/// The dialogs opened with no answer queued, and the answers left unused.
		/// </summary>
		public static string Unanswered()
		{
			lock (answers)
				return string.Join("; ", unexpected) + (answers.Count > 0 ? "; " + answers.Count + " answers left" : "");
		}

		public static Action<Form> Click(string buttonName)
		{
			return delegate(Form form)
			{
				((Button) Find(form, buttonName)).PerformClick();
			};
		}

		/// <summary>
		/// Types text into the dialog's first text box, then clicks the button.
		/// </summary>
		public static Action<Form> Type(string text, string buttonName)
		{
			return delegate(Form form)
			{
				FirstTextBox(form).Text = text;
				((Button) Find(form, buttonName)).PerformClick();
			};
		}

		/// <summary>
		/// Chooses the folder in a folder browser dialog and answers OK.
		/// </summary>
		public static Action<Form> ChooseFolder(string path)
		{
			return delegate(Form form)
			{
				FolderBrowserDialog dialog = (FolderBrowserDialog) typeof(CommonDialog).Assembly
					.GetType("System.Windows.Forms.CommonDialog+DialogForm")
					.GetField("owner", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
					.GetValue(form);
				dialog.SelectedPath = path;
				form.DialogResult = DialogResult.OK;
			};
		}

		/// <summary>
		/// Answers the commit dialog: the comment, Recursive and apply to all.
		/// </summary>
		public static Action<Form> CommitWith(string comment, bool recursive, bool applyToAll)
		{
			return delegate(Form form)
			{
				FirstTextBox(form).Text = comment;
				List<CheckBox> boxes = new List<CheckBox>();
				Collect(form, boxes);
				boxes[0].Checked = recursive;
				boxes[1].Checked = applyToAll;
				((Button) Find(form, "btnOK")).PerformClick();
			};
		}

		private static void Collect(Control parent, List<CheckBox> boxes)
		{
			foreach (Control child in parent.Controls)
			{
				if (child is CheckBox)
					boxes.Add((CheckBox) child);
				Collect(child, boxes);
			}
		}

		/// <summary>
		/// Selects the row whose first text column holds text in the dialog's list, then clicks
		/// the button.
		/// </summary>
		public static Action<Form> Pick(string text, string buttonName)
		{
			return delegate(Form form)
			{
				ListView list = (ListView) FindType(form, typeof(ListView));
				foreach (ListViewItem item in list.Items)
					item.Selected = item.SubItems[1].Text == text;
				((Button) Find(form, buttonName)).PerformClick();
			};
		}

		public static Control FindType(Control parent, Type type)
		{
			foreach (Control child in parent.Controls)
			{
				if (type.IsInstanceOfType(child))
					return child;
				Control found = FindType(child, type);
				if (found != null)
					return found;
			}
			return null;
		}

		public static Action<Form> CloseBox()
		{
			return delegate(Form form) { form.Close(); };
		}

		public static Control Find(Control parent, string name)
		{
			foreach (Control child in parent.Controls)
			{
				if (child.Name == name)
					return child;
				Control found = Find(child, name);
				if (found != null)
					return found;
			}
			return null;
		}

		private static TextBox FirstTextBox(Control parent)
		{
			foreach (Control child in parent.Controls)
			{
				if (child is TextBox)
					return (TextBox) child;
				TextBox found = FirstTextBox(child);
				if (found != null)
					return found;
			}
			return null;
		}

		private static void AnswerDialog(object sender, EventArgs e)
		{
			Form dialog = null;
			foreach (Form form in new List<Form>(EnumerateForms()))
				if (form.Visible && form.Modal)
					dialog = form;
			if (dialog == null)
				return;
			Action<Form> answer = null;
			lock (answers)
			{
				if (answers.Count > 0)
					answer = answers.Dequeue();
				else
					unexpected.Add(dialog.GetType().Name + ": " + dialog.Text);
			}
			if (answer != null)
				answer(dialog);
			else
				dialog.Close();
		}

		private static IEnumerable<Form> EnumerateForms()
		{
			foreach (Form form in Application.OpenForms)
				yield return form;
		}
		#endregion

		#region Library database
		/// <summary>
		/// Runs SQL on the tests' library database and returns the first value, or null.
		/// </summary>
		public static object Sql(string sql)
		{
			IDataAccess dataAccess = DataAccessFactory.Instance.getDataAccess();
			try
			{
				dataAccess.Open();
				return dataAccess.ExecuteScalar(sql);
			}
			finally
			{
				dataAccess.Close();
			}
		}
		#endregion
	}

	/// <summary>
	/// Runs ExitTests, which closes the shared main window, after every other test class.
	/// </summary>
	public class ExitLastOrderer : ITestCollectionOrderer
	{
		public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections)
		{
			List<ITestCollection> ordered = new List<ITestCollection>(testCollections);
			ordered.Sort((a, b) => a.DisplayName.Contains("ExitTests").CompareTo(b.DisplayName.Contains("ExitTests")));
			return ordered;
		}
	}
}
