using System;
using System.IO;
using System.Windows.Forms;
using JamaicanInterfaces;
using DialogReporter;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace lantatia.Tests
{
	/// <summary>
	/// Test helpers: a scratch folder, and the reporters the program itself sets up (Reps.globalReps).
	/// </summary>
	public static class 環境
	{
		public static string 作業フォルダ()
		{
			string dir = Path.Combine(Path.GetTempPath(), "lantatia-test-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		public static string 書く(string dir, string name, string text)
		{
			string path = Path.Combine(dir, name);
			File.WriteAllText(path, text, new System.Text.UTF8Encoding(true));
			return path;
		}

		private static StandIn.StandInServer 代役_;
		public static readonly string 代役フォルダ = 作業フォルダ();

		/// <summary>The stand-in for the outside servers on 127.0.0.1; web requests reach it through http_proxy.</summary>
		public static StandIn.StandInServer 代役()
		{
			if (代役_ == null)
			{
				代役_ = new StandIn.StandInServer(0, 代役フォルダ);
				代役_.Start();
				Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + 代役_.Port);
			}
			return 代役_;
		}

		private static readonly string 代役の台本 = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs"));

		/// <summary>Puts the stand-in scripts of stubs/ on PATH (once) and points the one whose log is named by 変数 at a fresh file; returns its path.</summary>
		public static string 台本の記録(string 変数, string 名前)
		{
			string log = Path.Combine(作業フォルダ(), 名前);
			Environment.SetEnvironmentVariable(変数, log);
			string path = Environment.GetEnvironmentVariable("PATH");
			if (!path.StartsWith(代役の台本 + Path.PathSeparator))
				Environment.SetEnvironmentVariable("PATH", 代役の台本 + Path.PathSeparator + path);
			return log;
		}

		public static Reps 報告()
		{
			if (Reps.globalReps != null && Reps.globalReps.Progress != null) return Reps.globalReps;
			Reps reps = new Reps();
			reps.Progress = new DReporter(null);
			reps.Dialog = reps.Progress;
			LabelReporter status = new LabelReporter();
			status.SetLabel(new TextBox());
			reps.Status = status;
			return reps;
		}
	}
}
