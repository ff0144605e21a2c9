using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using 対訳ファイラー;

namespace lantatia.Tests
{
	/// <summary>Each editing command from its menu, undone and redone (Edit menu).</summary>
	public class 取り消しTests : フォームのテスト
	{
		private readonly RichTextBox 原文, 訳文, コメント;

		public 取り消しTests()
		{
			原文 = 部品<RichTextBox>("原文");
			訳文 = 部品<RichTextBox>("訳文");
			// The comment pane is a composite control. contentText is the box inside it that holds
			// the text.
			コメント = 部品<JamaicanInterfaces.CReferenceText>("コメント").contentText;
			// Three rows, where only the second has a comment (c3). The tests below rely on these
			// exact values.
			form.ファイルを開く(環境.書く(環境.作業フォルダ(), "u.tsv", "one two\tいち に\nthree\tさん\tc3\nfour\tよん\n"));
		}

		private string[] 列(Func<用語対, string> f)
		{
			// Reads the document's rows rather than the panes, so the checks see what would be
			// saved.
			return Enumerable.Range(0, form.対訳.Length).Select(i => f(form.対訳.対訳(i))).ToArray();
		}

		private string 元に戻す()
		{
			// PerformSelect and OnPopup act like opening the Edit menu, which sets menuUndo's
			// label. The label is read before the click.
			部品<MenuItem>("menuEdit").PerformSelect();
			typeof(MenuItem).GetMethod("OnPopup", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(部品<MenuItem>("menuEdit"), new object[] { EventArgs.Empty });
			string label = 部品<MenuItem>("menuUndo").Text;
			主フォーム.メニュー(form, "menuUndo");
			return label;
		}

		private void やり直す() { 主フォーム.メニュー(form, "menuRedo"); }

		[Fact]
		public void 原文訳文コメントへの入力を戻し文を移ると一区切り()
		{
			原文.Text = "one two!";
			// Two edits to the same pane on the same row make one undo step, so a single undo
			// returns to "one two" rather than "one two!".
			原文.Text = "one two!!";
			Assert.Equal("one two!!", form.対訳.対訳(0).原語);
			Assert.Contains("<原文:1>", 元に戻す());
			Assert.Equal("one two", form.対訳.対訳(0).原語);
			Assert.Equal("one two", 原文.Text);
			やり直す();
			Assert.Equal("one two!!", form.対訳.対訳(0).原語);
			訳文.Text = "いち";
			// Moving away and back ends the step, so "いち" and "いちx" are undone separately.
			form.次の文();
			form.前の文();
			訳文.Text = "いちx";
			Assert.Contains("<訳文:1>", 元に戻す());
			Assert.Equal("いち", form.対訳.対訳(0).訳語);
			元に戻す();
			Assert.Equal("いち に", form.対訳.対訳(0).訳語);
			form.次の文();
			コメント.Text = "c3x";
			// The comment lands in 拡張 of index 1, while the undo label numbers rows from 1 (":2").
			Assert.Equal("c3x", form.対訳.対訳(1).拡張);
			Assert.Contains("<コメント:2>", 元に戻す());
			Assert.Equal("c3", form.対訳.対訳(1).拡張);
		}

		[Fact]
		public void カーソル位置で分割して戻す()
		{
			原文.Select(3, 0);
			主フォーム.メニュー(form, "menuSplitSrc");
			Assert.Equal(new[] { "one", "two", "three", "four" }, 列(y => y.原語));
			元に戻す();
			// Take(3) ignores any rows after the third.
			Assert.Equal(new[] { "one two", "three", "four" }, 列(y => y.原語).Take(3).ToArray());
			やり直す();
			Assert.Equal(new[] { "one", "two", "three", "four" }, 列(y => y.原語));
			訳文.Select(2, 0);
			主フォーム.メニュー(form, "menuSplitDst");
			Assert.Equal("いち", form.対訳.対訳(0).訳語);
			Assert.Equal("に", form.対訳.対訳(1).訳語);
		}

		[Fact]
		public void 前と後の文との連結を戻す()
		{
			form.行移動(2);
			主フォーム.メニュー(form, "menuJoinSrc");
			// Joining with the previous row leaves an empty row at the end. The joined row's
			// comment moves up with it, and undo puts it back.
			Assert.Equal(new[] { "one two three", "four", "" }, 列(y => y.原語));
			元に戻す();
			Assert.Equal(new[] { "one two", "three", "four" }, 列(y => y.原語));
			form.行移動(2);
			主フォーム.メニュー(form, "menuJoinDst");
			Assert.Equal(new[] { "いち に さん", "よん", "" }, 列(y => y.訳語));
			Assert.Equal("c3", form.対訳.対訳(0).拡張);
			元に戻す();
			Assert.Equal(new[] { "いち に", "さん", "よん" }, 列(y => y.訳語));
			Assert.Equal("c3", form.対訳.対訳(1).拡張);
			form.行移動(2);
			主フォーム.メニュー(form, "menuJoinNextSrc");
			Assert.Equal("three four", form.対訳.対訳(1).原語);
			元に戻す();
			Assert.Equal(new[] { "one two", "three", "four" }, 列(y => y.原語));
			form.行移動(2);
			主フォーム.メニュー(form, "menuJoinNextDst");
			Assert.Equal("さん よん", form.対訳.対訳(1).訳語);
			// Joining with the next row keeps the comment on the row where it was.
			Assert.Equal("c3", form.対訳.対訳(1).拡張);
			元に戻す();
			Assert.Equal(new[] { "いち に", "さん", "よん" }, 列(y => y.訳語));
			やり直す();
			Assert.Equal("さん よん", form.対訳.対訳(1).訳語);
		}

		[Fact]
		public void 戻してもやり直しても変更ありになり保存すると前と同じ()
		{
			// Each command starts from a newly written and opened file, so the history from one
			// command does not carry into the next.
			foreach (string command in new[] { "menuCopyOne", "menuReverse", "menuSplitDst", "menuJoinNextDst" })
			{
				string f = 環境.書く(環境.作業フォルダ(), "s.tsv", "a\tA1 A2\tc1\nb\tB\tc2\nc\tC\tc3\n");
				form.ファイルを開く(f);
				Assert.True(form.上書き保存());
				string before = File.ReadAllText(f);
				訳文.Select(2, 0);
				主フォーム.メニュー(form, command);
				Assert.True(form.上書き保存());
				string after = File.ReadAllText(f);
				元に戻す();
				// " *" in the title marks unsaved changes. Undo and redo must set it even when the
				// text equals the saved file.
				Assert.EndsWith(" *", form.Text);
				Assert.True(form.上書き保存());
				Assert.Equal(before, File.ReadAllText(f));
				やり直す();
				Assert.EndsWith(" *", form.Text);
				Assert.True(form.上書き保存());
				Assert.Equal(after, File.ReadAllText(f));
			}
		}

		[Fact]
		public void タグを一斉に消したあとは前の操作を戻さない()
		{
			form.ファイルを開く(環境.書く(環境.作業フォルダ(), "t.tsv", "a[タブ]b\tエー[タブ]ビー\n[改行]\t\nc\tシー\n"));
			form.行移動(3);
			主フォーム.メニュー(form, "menuCopyOne");
			using (new 自動応答(DialogResult.Yes))
				主フォーム.メニュー(form, "menuTagDelete");
			Assert.Equal(new[] { "ab", "c" }, 列(y => y.原語));
			// The copy made before the tag deletion stays after undo, and undo is disabled. The
			// history does not reach back past the deletion.
			元に戻す();
			Assert.Equal(new[] { "エービー", "c" }, 列(y => y.訳語));
			Assert.False(部品<MenuItem>("menuUndo").Enabled);
		}

		[Fact]
		public void 別の文書を開いたあとや新規作成のあとは前の文書の手順を戻さない()
		{
			form.行移動(2);
			主フォーム.メニュー(form, "menuCopyOne");
			Assert.True(form.上書き保存());
			string b = 環境.書く(環境.作業フォルダ(), "b.tsv", "x\tX\ny\tY\n");
			form.ファイルを開く(b);
			// After another file is opened, undo must neither change it nor mark it as modified.
			元に戻す();
			Assert.Equal(new[] { "X", "Y" }, 列(y => y.訳語));
			Assert.False(form.対訳.dirty);
			form.行移動(2);
			主フォーム.メニュー(form, "menuCopyOne");
			Assert.True(form.上書き保存());
			主フォーム.メニュー(form, "menuNew");
			元に戻す();
			Assert.Equal(new[] { "" }, 列(y => y.訳語));
			Assert.False(部品<MenuItem>("menuUndo").Enabled);
		}

		[Fact]
		public void 原文と訳文の入れ換えを戻す()
		{
			主フォーム.メニュー(form, "menuReverse");
			Assert.Equal("いち に", form.対訳.対訳(0).原語);
			Assert.True(form.対訳.監修対訳.reversed);
			元に戻す();
			Assert.Equal("one two", form.対訳.対訳(0).原語);
			Assert.False(form.対訳.監修対訳.reversed);
			やり直す();
			Assert.True(form.対訳.監修対訳.reversed);
			string g = 環境.書く(環境.作業フォルダ(), "n.tsv", "x\tエックス\n");
			form.ファイルを開く(g);
			Assert.True(form.上書き保存());
			// The newly opened file is saved the right way round, even though the previous
			// document was left reversed.
			Assert.Equal("x\tエックス", File.ReadAllLines(g)[0]);
		}

		[Fact]
		public void 一文と全文の原文を訳文へ写して戻す()
		{
			主フォーム.メニュー(form, "menuCopyOne");
			Assert.Equal("one two", form.対訳.対訳(0).訳語);
			元に戻す();
			Assert.Equal("いち に", form.対訳.対訳(0).訳語);
			主フォーム.メニュー(form, "menuCopyAllSrc");
			Assert.Equal(new[] { "one two", "three", "four" }, 列(y => y.訳語));
			元に戻す();
			Assert.Equal(new[] { "いち に", "さん", "よん" }, 列(y => y.訳語));
			やり直す();
			Assert.Equal("four", form.対訳.対訳(2).訳語);
		}

		[Fact]
		public void 訳文だけのファイルを読み込んで戻す()
		{
			string f = 環境.書く(環境.作業フォルダ(), "tr.txt", "Ichi ni. San. Yon. Go.");
			Assert.True(form.訳文の読み込み(f));
			Assert.Equal(new[] { "Ichi ni.", "San.", "Yon.", "Go." }, 列(y => y.訳語));
			// Strips the "元に戻す " prefix and the "(&U)" accelerator from the label, leaving the
			// step's name.
			Assert.Equal("訳文読み込み", 元に戻す().Replace("元に戻す ", "").Replace("(&U)", ""));
			Assert.Equal(new[] { "いち に", "さん", "よん" }, 列(y => y.訳語));
			// Undo restores the three rows and keeps the comment on row index 1.
			Assert.Equal("c3", form.対訳.対訳(1).拡張);
		}

		[Fact]
		public void 読み込んだ原稿に同じ体裁の訳文を行ごとに合わせ読めなければ変更しない()
		{
			string dir = 環境.作業フォルダ();
			form.原稿のみの読み込み(環境.書く(dir, "src.txt", "First one. Second one.\r\nThird one.\r\nFourth one.\r\n"));
			Assert.True(form.訳文の読み込み(環境.書く(dir, "tr.txt", "Ichi. Ni.\r\nSan.\r\nYon.\r\n")));
			// Line breaks in both files become [改行] rows, so sentences pair up line by line: 2 + 1
			// + 1 sentences plus 2 breaks make six rows.
			Assert.Equal(new[] { "First one.|Ichi.", "Second one.|Ni.", "[改行]|[改行]", "Third one.|San.", "[改行]|[改行]", "Fourth one.|Yon." },
				列(y => y.原語 + "|" + y.訳語));
			Assert.True(form.上書き保存());
			using (var answer = new 自動応答(DialogResult.OK))
			{
				// An empty translation file fails, shows the message, and leaves the document
				// unmodified.
				Assert.False(form.訳文の読み込み(環境.書く(dir, "empty.txt", "")));
				Assert.Contains("対訳の読み込みが出来ませんでした。", answer.全文);
			}
			Assert.False(form.対訳.dirty);
		}
	}
}
