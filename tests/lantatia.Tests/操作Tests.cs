using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace lantatia.Tests
{
	/// <summary>
	/// Dialogs, focus, keys and exit as the window system runs them: real clicks and keys (xdotool),
	/// the program's message loop running.
	/// </summary>
	public class 操作Tests : フォームのテスト
	{
		private RichTextBox 原文 { get { return 部品<RichTextBox>("原文"); } }
		private RichTextBox 訳文 { get { return 部品<RichTextBox>("訳文"); } }

		[Fact]
		public void 行番号を打ってEnterで移り編集を続けられる()
		{
			利用者.クリック(訳文);
			using (利用者.窓で(f => { 利用者.xdotool("type 2"); 利用者.xdotool("key Return"); }))
				利用者.キー("ctrl+g");
			// Typing 2 goes to the second row, which is index 1.
			Assert.Equal(1, form.対訳.Current);
			// The form is enabled again after the modal dialog has closed.
			Assert.True(form.Enabled);
			利用者.クリック(訳文);
			利用者.打つ("x");
			Assert.Equal("x", form.対訳.対訳(1).訳語);
		}

		[Fact]
		public void オプションのOKで設定を入れ編集を続けられる()
		{
			using (利用者.窓で(f =>
			{
				主フォーム.子<TabControl>(f, "OptionTabs").SelectedTab = 主フォーム.子<TabPage>(f, "option_Replace");
				主フォーム.子<TextBox>(f, "SUBSTITUTION_PROLOG").Text = "<<";
				利用者.押す(主フォーム.子<Button>(f, "Option_OK"));
			}))
				主フォーム.メニュー(form, "menuOption");
			利用者.待つ();
			Assert.True(form.Enabled);
			Assert.Equal("<<", lantatia.iniFile.SUBSTITUTION_PROLOG);
		}

		[Fact]
		public void 統一語の一斉置換のOKのあと保存できる()
		{
			string f = 環境.書く(環境.作業フォルダ(), "r.tsv", "protein\tprotein\n");
			form.ファイルを開く(f);
			using (利用者.窓で(d => 利用者.押す(主フォーム.子<Button>(d, "GoReplace"))))
				主フォーム.メニュー(form, "menuBatchReplace");
			利用者.待つ();
			Assert.True(form.Enabled);
			利用者.クリック(訳文);
			// Ctrl+S must still reach the editor after the dialog has closed.
			利用者.キー("ctrl+s");
			Assert.Equal("protein\tタンパク質", File.ReadAllLines(f)[0]);
		}

		[Fact]
		public void F4で訳語の抜けた文を続けて訪ね止まった文に打てる()
		{
			利用者.クリック(訳文);
			利用者.キー("F4");
			Assert.Equal(1, form.対訳.Current);
			利用者.キー("F4");
			// F4 skips rows that already have a translation: from index 0 it stops at index 1,
			// then at index 3.
			Assert.Equal(3, form.対訳.Current);
			利用者.打つ("x");
			Assert.Contains("x", form.対訳.対訳(3).原語);
		}

		[Fact]
		public void 打った直後にCtrlZとCtrlYで戻しやり直す()
		{
			利用者.クリック(訳文);
			利用者.キー("alt+e Escape Escape");
			訳文.Select(0, 0);
			利用者.打つ("zz");
			Assert.StartsWith("zz", form.対訳.対訳(0).訳語);
			利用者.キー("ctrl+z");
			Assert.Equal("糖タンパク質は糖鎖を含むタンパク質である。", form.対訳.対訳(0).訳語);
			// A pending redo step shows the undo went through the action manager.
			Assert.NotNull(form.actionManager.next_redo);
			利用者.キー("ctrl+y");
			Assert.StartsWith("zz", form.対訳.対訳(0).訳語);
		}

		[Fact]
		public void 原文から検索ボタンを押すと探す()
		{
			部品<TextBox>("検索語").Text = "receptor";
			利用者.クリック(原文);
			var tb = 部品<ToolBar>("toolBar1");
			var r = 部品<ToolBarButton>("tbSearch").Rectangle;
			// A ToolBarButton is not a Control, so the click is aimed at its rectangle inside the
			// tool bar.
			利用者.押す(tb, 1, r.X + r.Width / 2, r.Y + r.Height / 2);
			利用者.待つ();
			Assert.Equal(2, form.対訳.Current);
		}

		[Fact]
		public void 例文を出したあとやスクロールバーを押したあとホイールで例文をめくる()
		{
			部品<TabControl>("下タブ").SelectedTab = 部品<TabPage>("tab例文");
			利用者.クリック(原文);
			原文.Select(原文.Text.IndexOf("proteins that") + 2, 0);
			利用者.クリック(部品<Button>("例文近郊"));
			var bar = 部品<HScrollBar>("例文スクロール");
			Assert.True(bar.Maximum > 0);
			Assert.Equal(0, bar.Value);
			// Button 5 is the X wheel turned down, and one notch moves on by one example.
			利用者.クリック(部品<RichTextBox>("例文原語"), 5);
			Assert.Equal(1, bar.Value);
			// Presses the left end of the scroll bar (x = 4), which moves back to 0. The wheel
			// must still work after that.
			利用者.押す(bar, 1, 4);
			利用者.待つ();
			Assert.Equal(0, bar.Value);
			利用者.クリック(部品<RichTextBox>("例文原語"), 5);
			Assert.Equal(1, bar.Value);
		}

		[Fact]
		public void 右クリックした欄をすべてコピーする()
		{
			利用者.クリック(訳文);
			// Button 3 opens the pane's context menu, and the keys then choose an entry from it.
			利用者.クリック(原文, 3);
			利用者.キー("Down Down Down Return");
			Assert.Equal(原文.Text, Clipboard.GetText());
		}

		[Fact]
		public void 強制終了でプログラムが終わり文書を保存する()
		{
			string f = 環境.書く(環境.作業フォルダ(), "x.tsv", "a\tb\n");
			string question;
			Assert.Equal("exited", 別の領域で強制終了(f, out question));
			Assert.Equal("a\tc", File.ReadAllLines(f)[0]);
		}

		[Fact]
		public void 強制終了で無題の文書の保存を取り消してもプログラムが終わる()
		{
			string question;
			Assert.Equal("exited", 別の領域で強制終了(null, out question));
			Assert.Contains("保存しますか", question);
		}

		/// <summary>Application.Exit ends Windows Forms for the whole domain, so the program runs in a domain of its own.</summary>
		private static string 別の領域で強制終了(string file, out string question)
		{
			// Uses the same setup information, so the new domain loads from the same folder and
			// configuration.
			AppDomain domain = AppDomain.CreateDomain("強制終了", null, AppDomain.CurrentDomain.SetupInformation);
			try
			{
				domain.SetData("file", file);
				// Values cross between the domains only through SetData and GetData.
				domain.DoCallBack(強制終了);
				question = (string)domain.GetData("question");
				return (string)domain.GetData("result");
			}
			finally { AppDomain.Unload(domain); }
		}

		/// <summary>
		/// The licence timer's forced close (認証タイマー.終了, from a timer thread) while the editor runs,
		/// on the given file changed, or on a changed untitled document whose save question is cancelled.
		/// </summary>
		private static void 強制終了()
		{
			var form = 主フォーム.作る(false);
			string file = (string)AppDomain.CurrentDomain.GetData("file");
			if (file != null) form.ファイルを開く(file);
			else 主フォーム.メニュー(form, "menuNew");
			主フォーム.部品<RichTextBox>(form, "訳文").Text = "c";
			// Creates the timer without running its constructor, and gives only tp a value,
			// pointing it at the form.
			var 認証 = (認証関連.認証タイマー)FormatterServices.GetUninitializedObject(typeof(認証関連.認証タイマー));
			typeof(認証関連.認証タイマー).GetField("tp", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(認証, form);
			string result = "exited", question = null;
			// The question is asked on the timer's thread while the program's own thread waits, so it is answered from a thread of its own.
			var 答え = new Thread(() =>
			{
				while (question == null)
				{
					Thread.Sleep(100);
					Form box = Application.OpenForms.Cast<Form>().ToArray().FirstOrDefault(f => f.Modal);
					if (box == null) continue;
					question = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
					// Pressing Cancel on the save question must still let the program exit.
					利用者.押す(box.Controls.OfType<Button>().First(c => c.Text == "Cancel"));
				}
			}) { IsBackground = true };
			// The answering thread is started only for the untitled document, whose save question
			// it answers.
			if (file == null) 答え.Start();
			using (var 時計 = new System.Windows.Forms.Timer { Interval = 300 })
			using (var 見張り = new System.Windows.Forms.Timer { Interval = 8000 })
			{
				// 300 ms after the loop starts, 終了 is called from a new thread rather than the
				// form's own.
				時計.Tick += delegate { 時計.Stop(); new Thread(() => 認証.終了(null, null)).Start(); };
				// If the program is still running after 8 s, the form is closed without saving and
				// the result records that it did not exit.
				見張り.Tick += delegate { 見張り.Stop(); result = "still running"; form.対訳.dirty = false; form.Close(); };
				時計.Start();
				見張り.Start();
				Application.Run(form);
			}
			AppDomain.CurrentDomain.SetData("question", question);
			// "form open" means the form survived even the 8 s close.
			AppDomain.CurrentDomain.SetData("result", form.IsDisposed ? result : "form open");
		}
	}
}
