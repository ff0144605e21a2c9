using System;
using System.IO;
using System.Windows.Forms;

namespace lantatia.Tests
{
	/// <summary>
	/// Builds the editor's main form as the program does, behind the licence check: the install folder is
	/// the test's output folder (with Samples beside it), settings and samples land in the test's home folder.
	/// </summary>
	public static class 主フォーム
	{
		public static T 子<T>(Control parent, string name) where T : Control
		{
			return (T)parent.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(parent);
		}

		/// <summary>Starts the form; 初回 starts as on a new machine (no work folder, no settings loaded).</summary>
		public static lantatia 作る(bool 初回 = true)
		{
			フォルダ.APBaseDir = AppDomain.CurrentDomain.BaseDirectory;
			if (初回)
			{
				if (Directory.Exists(フォルダ.UserWorkDir)) Directory.Delete(フォルダ.UserWorkDir, true);
				typeof(iniFile.c連想記憶).GetField("instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
				typeof(OptionDialog).GetField("mySelf", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
			}
			var form = new lantatia();
			form.Show();
			Application.DoEvents();
			return form;
		}

		public static T 部品<T>(lantatia form, string name)
		{
			return (T)typeof(lantatia).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance).GetValue(form);
		}

		/// <summary>Selects text in a pane and raises SelectionChanged, as the user's selection does.</summary>
		public static void 選ぶ(RichTextBox box, int start, int length)
		{
			box.Select(start, length);
			typeof(RichTextBox).GetMethod("OnSelectionChanged", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(box, new object[] { EventArgs.Empty });
		}

		public static void メニュー(lantatia form, string name)
		{
			部品<MenuItem>(form, name).PerformClick();
			Application.DoEvents();
		}
	}
}

namespace lantatia.Tests
{
	/// <summary>
	/// Answers the modal message boxes a command opens on this thread, recording their texts.
	/// </summary>
	public class 自動応答 : IDisposable
	{
		private readonly Timer timer = new Timer();
		public readonly System.Collections.Generic.List<string> 文 = new System.Collections.Generic.List<string>();

		public 自動応答(DialogResult answer) : this(f => { f.DialogResult = answer; f.Close(); })
		{
		}

		/// <summary>Hands each modal form that opens to answer, which must close it.</summary>
		public 自動応答(Action<Form> answer)
		{
			timer.Interval = 100;
			timer.Tick += delegate
			{
				foreach (Form f in Application.OpenForms)
				{
					if (f.Modal)
					{
						var text = f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
						if (text != null) 文.Add((string)text.GetValue(f));
						foreach (Control c in f.Controls) 文.Add(c.Text);
						文.Add(f.Text);
						answer(f);
						break;
					}
				}
			};
			timer.Start();
		}

		public string 全文 { get { return string.Join("\n", 文.ToArray()); } }

		public void Dispose()
		{
			timer.Stop();
			timer.Dispose();
		}
	}
}

namespace lantatia.Tests
{
	/// <summary>Base of the tests that work through the editor's main form.</summary>
	public abstract class フォームのテスト : IDisposable
	{
		protected readonly lantatia form = 主フォーム.作る();

		public void Dispose()
		{
			form.対訳.dirty = false;
			form.Dispose();
		}

		protected T 部品<T>(string name) { return 主フォーム.部品<T>(form, name); }
	}
}
