using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace lantatia.Tests
{
	/// <summary>Dialogs and menus of the editor, and its side of the licence timer.</summary>
	public class ダイアログTests : フォームのテスト
	{

		[Fact]
		public void オプションで文字と置換記号を保存し文字の大中小を切り替える()
		{
			// The options dialog is modal, so the 自動応答 timer sets its controls while the menu
			// command is still waiting inside the dialog's loop.
			using (new 自動応答(f =>
			{
				主フォーム.子<TabControl>(f, "OptionTabs").SelectedTab = 主フォーム.子<TabPage>(f, "fontTab");
				主フォーム.子<RadioButton>(f, "rdoFntL").Checked = true;
				主フォーム.子<Label>(f, "lblFntLName").Text = "DejaVu Sans";
				主フォーム.子<Label>(f, "lblFntLSize").Text = "16";
				主フォーム.子<Button>(f, "Option_OK").PerformClick();
			}))
				主フォーム.メニュー(form, "menuOption");
			Assert.Equal("3", lantatia.iniFile.FONT_TYPE);
			// The size label "16" is stored in tenths, so 16 becomes 160. The pane shows
			// FONTSIZE_L / 10, which is 16f.
			Assert.Equal(160, lantatia.iniFile.FONTSIZE_L);
			Assert.Equal(16f, 部品<RichTextBox>("原文").Font.Size);
			Assert.True(部品<MenuItem>("menuFontL").Checked);
			using (new 自動応答(f =>
			{
				主フォーム.子<TabControl>(f, "OptionTabs").SelectedTab = 主フォーム.子<TabPage>(f, "option_Replace");
				主フォーム.子<TextBox>(f, "SUBSTITUTION_PROLOG").Text = "<<";
				主フォーム.子<Button>(f, "Option_OK").PerformClick();
			}))
				主フォーム.メニュー(form, "menuOption");
			Assert.Equal("<<", lantatia.iniFile.SUBSTITUTION_PROLOG);
			主フォーム.メニュー(form, "menuFontS");
			Assert.True(部品<MenuItem>("menuFontS").Checked);
			Assert.False(部品<MenuItem>("menuFontL").Checked);
			Assert.Equal(lantatia.iniFile.FONTSIZE_S / 10f, 部品<RichTextBox>("原文").Font.Size);
		}

		[Fact]
		public void 使い方の窓を開き閉じるとヘルプの文書が横にある()
		{
			主フォーム.メニュー(form, "menuUsage");
			Assert.True(form.usage.Visible);
			form.usage.Close();
			// Closing the usage window must also drop the form's reference to it.
			Assert.Null(form.usage);
			Assert.True(File.Exists(Path.Combine(フォルダ.APBaseDir, "lantatia.html")));
		}

		[Fact]
		public void ヘルプとツールフォルダをデスクトップで開く()
		{
			string log = 環境.台本の記録("XDG_OPEN_LOG", "xdg-open.log");
			string dir = Path.GetDirectoryName(Application.ExecutablePath), help = Path.Combine(dir, "lantatia.html");
			bool existed = File.Exists(help);
			// The help file is copied beside the executable only if it is absent, and only then
			// removed in finally, so an existing file is left as it was.
			if (!existed) File.Copy(Path.Combine(フォルダ.APBaseDir, "lantatia.html"), help);
			try
			{
				主フォーム.メニュー(form, "menuHelpFile");
				主フォーム.メニュー(form, "menuToolFolder");
				// Each of the two menu commands starts its own xdg-open process, so the wait lasts
				// up to five seconds for both log lines.
				for (int i = 0; i < 50 && !(File.Exists(log) && File.ReadAllLines(log).Length == 2); i++) Thread.Sleep(100);
			}
			finally { if (!existed) File.Delete(help); }
			Assert.Equal(new[] { "xdg-open " + help, "xdg-open " + Path.Combine(dir, "utils") }, File.ReadAllLines(log));
		}

		[Fact]
		public void NDC分類の窓に類と綱と目を並べる()
		{
			string[] 類 = null;
			using (new 自動応答(f =>
			{
				類 = 主フォーム.子<ListBox>(f, "NDC類").Items.Cast<object>().Select(o => o.ToString()).ToArray();
				f.Close();
			}))
				主フォーム.メニュー(form, "menuNDC");
			Assert.Equal(10, 類.Length);
			Assert.Contains(類, s => s.Contains("総記"));
		}

		[Fact]
		public void ツールメニューにutilsのバッチとプログラムを並べる()
		{
			string utils = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "utils");
			bool existed = Directory.Exists(utils);
			Directory.CreateDirectory(utils);
			File.WriteAllText(Path.Combine(utils, "整形.bat"), "");
			File.WriteAllText(Path.Combine(utils, "変換.exe"), "");
			try
			{
				var tools = 部品<MenuItem>("menuTools");
				// OnPopup is protected. Invoking it builds the tool entries as opening the menu
				// would: the .bat and .exe become items 1 and 2, numbered in that order, and item
				// 3 stays hidden.
				typeof(MenuItem).GetMethod("OnPopup", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tools, new object[] { EventArgs.Empty });
				Assert.Equal("整形(&1)", tools.MenuItems[1].Text);
				Assert.Equal("変換(&2)", tools.MenuItems[2].Text);
				Assert.True(tools.MenuItems[2].Visible);
				Assert.False(tools.MenuItems[3].Visible);
			}
			finally
			{
				File.Delete(Path.Combine(utils, "整形.bat"));
				File.Delete(Path.Combine(utils, "変換.exe"));
				if (!existed) Directory.Delete(utils);
			}
		}

		/// <summary>Focus as the window system reports it (GotFocus), which Xvfb without a window manager does not send.</summary>
		private static void フォーカス(Control c)
		{
			c.Focus();
			typeof(Control).GetMethod("OnGotFocus", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });
		}

		[Fact]
		public void 編集メニューで切り取りコピー貼り付けし既定のショートカットは飲み込む()
		{
			var 訳文 = 部品<RichTextBox>("訳文");
			var 検索語 = 部品<TextBox>("検索語");
			フォーカス(訳文);
			主フォーム.選ぶ(訳文, 0, 3);
			主フォーム.メニュー(form, "menuCopy");
			フォーカス(検索語);
			主フォーム.メニュー(form, "menuPaste");
			Assert.Equal(訳文.Text.Substring(0, 3), 検索語.Text);
			var e = new KeyEventArgs(Keys.Control | Keys.L);
			// OnKeyDown is called directly so that e.Handled can be checked afterwards. Ctrl+L
			// must be swallowed.
			typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(訳文, new object[] { e });
			Assert.True(e.Handled);
		}

		[Fact]
		public void ライセンス情報がなければ登録も形態変更も断り何も書かない()
		{
			Registry.ClassesRoot.CreateSubKey("AppID");
			using (var answer = new 自動応答(DialogResult.OK))
			{
				主フォーム.メニュー(form, "menuRegiLicense");
				主フォーム.メニュー(form, "menuFixUse");
				Assert.Contains("ライセンス登録はできません", answer.全文);
				Assert.Contains("ライセンス形態の変更はできません", answer.全文);
			}
			var key = Registry.LocalMachine.OpenSubKey(@"Software\TraTool");
			// The key may not exist at all. If it does, FromMenu is the only value tolerated.
			Assert.True(key == null || key.GetValueNames().All(n => n == "FromMenu"));
		}

		[Fact]
		public void 強制終了までの時間を窓に出し終了時に保存する()
		{
			// A 3000 ms timer leaves 1000 ms after 2000 ms have passed. The label then reads
			// 0:00:01 and the bar's value is 2000.
			var timer = new 認証関連.CloseTimer(3000, form);
			form.終了タイマー(true);
			timer.Start();
			// DoEvents processes the messages posted to the form while this thread waits, for up
			// to three seconds.
			for (int i = 0; i < 30 && !部品<Label>("強制終了表示").Text.EndsWith("0:00:01"); i++) { Thread.Sleep(100); Application.DoEvents(); }
			timer.Stop();
			Assert.True(部品<Label>("強制終了表示").Visible);
			Assert.Equal("強制終了まで 0:00:01", 部品<Label>("強制終了表示").Text);
			Assert.Equal(2000, 部品<ProgressBar>("強制終了バー").Value);
			string f = 環境.書く(環境.作業フォルダ(), "x.tsv", "a\tb\n");
			form.ファイルを開く(f);
			部品<RichTextBox>("訳文").Text = "c";
			// App_Closing(true) must save the changed document, so the file's first line becomes
			// "a\tc".
			Assert.True(form.App_Closing(true));
			Assert.Equal("a\tc", File.ReadAllLines(f)[0]);
			form.終了タイマー(false);
			Assert.False(部品<Label>("強制終了表示").Visible);
		}
	}
}
