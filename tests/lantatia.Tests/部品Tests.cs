using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace lantatia.Tests
{
	/// <summary>The glossary table, the glossary check, the example panel, the collocation checker and the file splitter.</summary>
	public class 部品Tests : フォームのテスト
	{

		private static void キー(Control c, Keys key)
		{
			// OnKeyDown is protected; reflection delivers the key without real keyboard input.
			typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { new KeyEventArgs(key) });
		}

		[Fact]
		public void 統一用語表で絞り込み全表示し用語を直し消す()
		{
			var 表 = form.用語表;
			// An OR filter over two words leaves 2 rows; showing all clears the filter, making the
			// candidates null.
			部品<TextBox>("用語表検索").Text = "(gene cell)";
			部品<Button>("用語表検索go").PerformClick();
			Assert.Equal(2, 表.対訳候補Count);
			部品<Button>("用語表全表示").PerformClick();
			Assert.Null(表.対訳候補);
			表.SetHighlight(0);
			表.ShowMicroEdit();
			Assert.Equal("cell", 部品<TextBox>("用語表原語").Text);
			部品<TextBox>("用語表訳語").Text = "セル";
			キー(部品<TextBox>("用語表訳語"), Keys.Enter);
			// Table row 0 is glossary entry 3, and the edit must reach that entry.
			Assert.Equal("セル", form.統一用語集.get用語対(3).訳語);
			表.SetHighlight(0);
			表.ShowMicroEdit();
			部品<TextBox>("用語表訳語").Text = "";
			// An empty translation on Enter deletes the term, leaving 3.
			キー(部品<TextBox>("用語表訳語"), Keys.Enter);
			Assert.Equal(3, form.統一用語集.Count);
			form.参考用語リスト.SetHighlight(0);
			form.参考用語リスト.Highlight = 0;
			// A double click on the reference list opens the quick editor on that term; Enter
			// updates glossary entry 0.
			typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(部品<Control>("用語リスト"), new object[] { EventArgs.Empty });
			Assert.Equal("glycoprotein", 部品<TextBox>("即席原語").Text);
			部品<TextBox>("即席訳語").Text = "糖蛋白質";
			キー(部品<TextBox>("即席訳語"), Keys.Enter);
			Assert.Equal("糖蛋白質", form.統一用語集.get用語対(0).訳語);
		}

		[Fact]
		public void 用語集の自己チェックで食い違いを示し送りと削除ができる()
		{
			// "Gene" differs from "gene" only in case, so the self-check reports the pair and
			// points at 不全チャンク.tsv.
			form.統一用語集.登録("Gene", "ジーン");
			string side = Path.Combine(フォルダ.UserWorkDir, "不全チャンク.tsv");
			主フォーム.メニュー(form, "menuSelfCheck");
			Assert.Equal(side, 部品<Label>("graveName").Text);
			Assert.Equal("gene", 部品<Label>("srcA").Text);
			Assert.Equal("Gene", 部品<Label>("srcB").Text);
			Assert.Equal("ジーン", 部品<Label>("dstB").Text);
			部品<TabControl>("下タブ").SelectedTab = 部品<TabPage>("tab辞書Tool");
			Application.DoEvents();
			var label = 部品<Label>("graveName");
			// The file-name label must fit its text, stay inside its parent and overlap no visible
			// sibling.
			Assert.True(label.Width >= label.PreferredWidth && label.Right <= label.Parent.ClientSize.Width);
			Assert.DoesNotContain(label.Parent.Controls.Cast<Control>(), c => c != label && c.Visible && c.Bounds.IntersectsWith(label.Bounds));
			部品<Button>("imperfAB").PerformClick();
			// Both lines go to the side file and "gene" leaves the glossary; with no more pairs
			// the end is shown.
			Assert.Equal(new[] { "gene\t遺伝子", "Gene\tジーン" }, File.ReadAllLines(side));
			Assert.Equal(-1, form.統一用語集.検索("gene"));
			Assert.Equal("ファイルの終わりに達しました", 部品<Label>("srcA").Text);
			form.統一用語集.登録("cell", "セル");
			主フォーム.メニュー(form, "menuSelfCheck");
			部品<Button>("imperfA").PerformClick();
			Assert.Equal(new[] { "cell\t細胞", "cell\tセル" }, File.ReadAllLines(Path.Combine(フォルダ.UserWorkDir, "同類チャンク.tsv")));
			form.統一用語集.登録("Cell", "セル2");
			// A folder in place of the side file makes the write fail; an error is shown and
			// neither term is removed.
			File.Delete(side);
			Directory.CreateDirectory(side);
			主フォーム.メニュー(form, "menuSelfCheck");
			using (var answer = new 自動応答(DialogResult.OK))
			{
				部品<Button>("imperfAB").PerformClick();
				Assert.Contains("書き出せませんでした", answer.全文);
			}
			Assert.True(form.統一用語集.検索("cell") >= 0 && form.統一用語集.検索("Cell") >= 0);
		}

		[Fact]
		public void 他の用語集とのチェックでAを送りBを取り込む()
		{
			string other = 環境.書く(環境.作業フォルダ(), "other.tsv", "Gene\tジーン\n");
			部品<TabControl>("下タブ").SelectedTab = 部品<TabPage>("tab辞書Tool");
			// xdotool types the path into the open file dialog; the second press cancels with
			// Escape.
			using (利用者.窓で(f => { 利用者.xdotool("type --delay 20 " + other); 利用者.xdotool("key Return"); }))
				部品<Button>("otherCheckButton").PerformClick();
			Assert.Equal("Gene", 部品<Label>("srcB").Text);
			using (利用者.窓で(f => 利用者.xdotool("key Escape")))
				部品<Button>("otherCheckButton").PerformClick();
			using (new 自動応答(DialogResult.OK))
				部品<Button>("imperfAB").PerformClick();
			// With the other glossary loaded, A is sent to the side file and B ("Gene") is added,
			// giving 4 terms.
			Assert.Equal(4, form.統一用語集.Count);
			Assert.Equal("Gene\tジーン", form.統一用語集.get用語対(1).原語 + "\t" + form.統一用語集.get用語対(1).訳語);
			Assert.Contains("gene\t遺伝子", File.ReadAllLines(Path.Combine(フォルダ.UserWorkDir, "不全チャンク.tsv")));
		}

		[Fact]
		public void 絞り込んだ統一用語表で直した用語はその用語に入り用語ブラウザの変更も映す()
		{
			var 集 = form.統一用語集;
			集.クリア();
			// Three shelves, with "apple" terms spread over shelves 1 and 3.
			集.デフォルト作成(); foreach (var w in new[] { "apple", "banana", "cherry", "apple pie" }) 集.登録(w, w + "訳");
			集.デフォルト作成(); 集.登録("grape", "ぶどう"); 集.登録("melon", "メロン");
			集.デフォルト作成(); 集.登録("apple juice", "ジュース"); 集.登録("kiwi", "キウイ"); 集.登録("apple tart", "タルト");
			form.用語表.単語リスト設定(集);
			部品<TextBox>("用語表検索").Text = "apple";
			部品<Button>("用語表検索go").PerformClick();
			var 表 = form.用語表;
			表.SetHighlight(2); 表.ShowMicroEdit();
			Assert.Equal("apple tart", 部品<TextBox>("用語表原語").Text);
			// The filtered rows are stepped through until one shows "apple juice".
			Assert.Contains(Enumerable.Range(0, 表.対訳候補Count2), i => { 表.SetHighlight(i); 表.ShowMicroEdit(); return 部品<TextBox>("用語表原語").Text == "apple juice"; });
			部品<TextBox>("用語表訳語").Text = "果汁";
			キー(部品<TextBox>("用語表訳語"), Keys.Enter);
			// The edit lands on that term and leaves "apple tart" untouched.
			Assert.Equal("果汁", 集.get用語対(集.検索("apple juice")).訳語);
			Assert.Equal("タルト", 集.get用語対(集.検索("apple tart")).訳語);
			bool painted = false;
			部品<Control>("用語表パネル").Paint += delegate { painted = true; };
			利用者.待つ();
			// 待つ lets pending paints run first, so only a paint caused by the quick edit below
			// sets the flag.
			painted = false;
			form.参考用語リスト.SetHighlight(0);
			typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(部品<Control>("用語リスト"), new object[] { EventArgs.Empty });
			部品<TextBox>("即席訳語").Text = "x";
			キー(部品<TextBox>("即席訳語"), Keys.Enter);
			利用者.待つ();
			Assert.True(painted);
		}

		[Fact]
		public void 例文を近い順と語頭と似た文とフレーズで出しホイールで送る()
		{
			var 原文 = 部品<RichTextBox>("原文");
			form.行移動(4);
			原文.Select(原文.Text.IndexOf("receptor") + 1, 0);
			// With the caret inside a word, the whole word is the search key; the count of hits is
			// returned.
			Assert.Equal(1, form.用例検索(true));
			Assert.Equal("The receptor protein binds the ligand.", 部品<RichTextBox>("例文原語").Text);
			Assert.Contains("参考対訳サンプル0.tsv", 部品<TextBox>("状態表示").Text);
			原文.Select(原文.Text.IndexOf("protein") + 1, 0);
			Assert.Equal(2, form.用例検索(false));
			Assert.Equal("The receptor protein binds the ligand.", 部品<RichTextBox>("例文原語").Text);
			var wheel = typeof(prtext).GetMethod("OnMouseWheelEx", BindingFlags.NonPublic | BindingFlags.Instance);
			// One wheel notch moves to the next example.
			wheel.Invoke(部品<RichTextBox>("例文原語"), new object[] { new JamaicanInterfaces.MouseWheelEventArgs(MouseButtons.None, 0, 0, 0, -120, false, false, false) });
			Assert.Equal("Membrane proteins are expressed in every cell.", 部品<RichTextBox>("例文原語").Text);
			// PageUp returns to the first example.
			キー(部品<RichTextBox>("例文原語"), Keys.PageUp);
			Assert.Equal(0, 部品<HScrollBar>("例文スクロール").Value);
			Assert.Equal(2, form.語頭の用例検索());
			Assert.True(form.似た文の検索() > 0);
			Assert.Equal("The receptor protein binds the ligand.", 部品<RichTextBox>("例文原語").Text);
			原文.Select(原文.Text.IndexOf("protein binds"), "protein binds".Length);
			Assert.Equal(1, form.フレーズ検索());
			Assert.Equal("The receptor protein binds the ligand.", 部品<RichTextBox>("例文原語").Text);
			原文.Select(原文.Text.Length, 0);
			// With the caret at the end there is no word: 0 hits and an empty key in the status.
			Assert.Equal(0, form.用例検索(true));
			Assert.Equal("用例「」 0件", 部品<TextBox>("状態表示").Text);
		}

		[Fact]
		public void 語句の件数を検索の代役から得て履歴をたどる()
		{
			環境.代役();
			File.WriteAllText(Path.Combine(環境.代役フォルダ, "c.txt"), "a membrane protein and another Membrane Protein.");
			var box = 部品<TextBox>("コンビ入力");
			box.Text = "membrane protein";
			キー(box, Keys.Enter);
			// The count is padded on the left to a fixed width before the phrase.
			Assert.Equal("           2 membrane protein", 部品<ListBox>("コンビ結果").Items[0]);
			box.Text = "protein";
			キー(box, Keys.Enter);
			// The first Up recalls the entry just made, the second the one before it.
			キー(box, Keys.Up);
			キー(box, Keys.Up);
			Assert.Equal("membrane protein", box.Text);
			キー(box, Keys.Down);
			Assert.Equal("protein", box.Text);
		}

		private class 報告窓 : DialogReporter.DReporter
		{
			public 報告窓() : base(null) { }
			/// <summary>
			/// Exposes the base class's protected static dialog.
			/// </summary>
			public static Form 窓 { get { return myDialog; } }
		}

		/// <summary>
		/// Not inlined, so no local in the caller keeps this reporter reachable and it can be
		/// collected.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void 報告窓を捨てる() { new 報告窓(); }

		[Fact]
		public void 進行状況の窓は使われている間残りコメント欄は直した文を前の持ち主に返す()
		{
			var 使用中 = new 報告窓();
			報告窓を捨てる();
			GC.Collect();
			GC.WaitForPendingFinalizers();
			Assert.NotNull(報告窓.窓);
			// Keeps the reporter in use reachable until after the check.
			GC.KeepAlive(使用中);
			// Hiding a label reporter that has no label must not throw.
			new DialogReporter.LabelReporter().Hide();
			var 欄 = new JamaicanInterfaces.CReferenceText();
			var 報告 = new System.Collections.Generic.List<string>();
			欄.SetContent("コメント", "A", null, (o, c, a) => 報告.Add(a + ":" + c), "1");
			欄.contentText.Text = "A2";
			欄.SetContent("コメント", "B", null);
			// Switching content hands the edited text "A2" with tag "1" back to the previous
			// owner's callback.
			Assert.Equal("1:A2", 報告.Last());
		}

		[Fact]
		public void テキストファイルを文に分けて別のファイルに書く()
		{
			string dir = 環境.作業フォルダ();
			string input = 環境.書く(dir, "in.txt", "One sentence. Another one.\r\n");
			string output = Path.Combine(dir, "out.txt");
			using (new 自動応答(f =>
			{
				主フォーム.子<TextBox>(f, "textInputFileName").Text = input;
				主フォーム.子<TextBox>(f, "textOutputFileName").Text = output;
				主フォーム.子<Button>(f, "convert").PerformClick();
			}))
				主フォーム.メニュー(form, "menuSplitFile");
			// Blank lines are ignored; only the sentence lines are compared.
			Assert.Equal(new[] { "One sentence.", "Another one." }, File.ReadAllLines(output).Where(l => l != "").ToArray());
		}
	}
}
