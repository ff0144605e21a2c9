using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace lantatia.Tests
{
	/// <summary>The find/replace panel and the batch replace of unified-glossary terms, with undo.</summary>
	public class 置換Tests : フォームのテスト
	{

		[Fact]
		public void 次を検索し置換して次へとすべて置換を条件つきで行い戻せる()
		{
			form.ファイルを開く(環境.書く(環境.作業フォルダ(), "r.tsv", "One two\tいち\nthree Twos\tに\nfour\tさん\n"));
			部品<TabControl>("下タブ").SelectedTab = 部品<TabPage>("tab置換");
			// Source-only limits matching to the source column.
			部品<RadioButton>("srcOnly").Checked = true;
			部品<ComboBox>("置換前").Text = "two";
			部品<Button>("次検索").PerformClick();
			Assert.Equal(0, form.対訳.Current);
			Assert.Equal("two", 部品<RichTextBox>("原文").SelectedText);
			部品<ComboBox>("置換後").Text = "2";
			// Replace-and-next changes pair 0 and moves on to the next hit, "Twos" in pair 1.
			部品<Button>("置換次").PerformClick();
			Assert.Equal("One 2", form.対訳.対訳(0).原語);
			Assert.Equal(1, form.対訳.Current);
			主フォーム.メニュー(form, "menuUndo");
			Assert.Equal("One two", form.対訳.対訳(0).原語);
			部品<CheckBox>("CaseSensitive").Checked = true;
			部品<ComboBox>("置換前").Text = "ONE";
			// With case sensitivity on, "ONE" does not match "One".
			Assert.False(form.次を検索());
			部品<CheckBox>("CaseSensitive").Checked = false;
			部品<CheckBox>("ignoreTail").Checked = true;
			部品<ComboBox>("置換前").Text = "two";
			// Ignoring word endings lets "two" also match "Twos", replacing only the stem: 2
			// replacements.
			using (new 自動応答(DialogResult.OK))
				Assert.Equal(2, form.すべて置換());
			Assert.Equal("three 2s", form.対訳.対訳(1).原語);
			部品<CheckBox>("ignoreTail").Checked = false;
			部品<CheckBox>("UseWild").Checked = true;
			部品<RadioButton>("BothSrcDst").Checked = true;
			// "?" stands for one character; with both columns searched only pair 2's source
			// matches.
			部品<ComboBox>("置換前").Text = "f?ur";
			部品<ComboBox>("置換後").Text = "4";
			using (new 自動応答(DialogResult.OK))
				Assert.Equal(1, form.すべて置換());
			Assert.Equal("4", form.対訳.対訳(2).原語);
			主フォーム.メニュー(form, "menuUndo");
			Assert.Equal("four", form.対訳.対訳(2).原語);
			部品<CheckBox>("UseWild").Checked = false;
			部品<CheckBox>("useRegular").Checked = true;
			// A regex alternation replaces in the translations.
			部品<ComboBox>("置換前").Text = "(い|さ)";
			部品<ComboBox>("置換後").Text = "x";
			using (new 自動応答(DialogResult.OK))
				form.すべて置換();
			Assert.Equal(new[] { "xち", "に", "xん" }, Enumerable.Range(0, 3).Select(i => form.対訳.対訳(i).訳語).ToArray());
			// The last pattern used goes to the top of the history.
			Assert.Equal("(い|さ)", 部品<ComboBox>("置換前").Items[0]);
		}

		[Fact]
		public void 文書の最後まで探したあとの次を検索は最初の一致から始める()
		{
			form.ファイルを開く(環境.書く(環境.作業フォルダ(), "w.tsv", "cat\tA\nthe cat\tB\ncat\tC\n"));
			部品<TabControl>("下タブ").SelectedTab = 部品<TabPage>("tab置換");
			部品<RadioButton>("srcOnly").Checked = true;
			部品<ComboBox>("置換前").Text = "cat";
			var rows = new System.Collections.Generic.List<int>();
			for (int i = 0; i < 5; i++)
			{
				部品<Button>("次検索").PerformClick();
				rows.Add(部品<TextBox>("状態表示").Text.Contains("文書の最後まで") ? -1 : form.対訳.Current);
			}
			// After the last of three hits the next press reports the end of the document
			// (recorded as -1), and the one after restarts at pair 0.
			Assert.Equal(new[] { 0, 1, 2, -1, 0 }, rows);
		}

		private void 一斉置換(string style)
		{
			using (new 自動応答(f =>
			{
				// A null style closes the dialog without choosing, to show nothing gets replaced.
				if (style == null) { f.Close(); return; }
				主フォーム.子<RadioButton>(f, style).Checked = true;
				主フォーム.子<Button>(f, "GoReplace").PerformClick();
			}))
				主フォーム.メニュー(form, "menuBatchReplace");
		}

		[Fact]
		public void 統一用語を三つの方法で一斉置換し取り消しでき閉じれば何もしない()
		{
			form.ファイルを開く(環境.書く(環境.作業フォルダ(), "b.tsv", "The gene and protein.\tThe gene and protein.\n"));
			一斉置換(null);
			Assert.Equal("The gene and protein.", form.対訳.対訳(0).訳語);
			一斉置換("完全置換");
			Assert.Equal("The 遺伝子 and タンパク質.", form.対訳.対訳(0).訳語);
			主フォーム.メニュー(form, "menuUndo");
			一斉置換("マーキング付置換");
			// The marking style wraps each replaced term in 『』.
			Assert.Equal("The 『遺伝子』 and 『タンパク質』.", form.対訳.対訳(0).訳語);
			foreach (string mode in new[] { "menuRep1", "menuRep2" })
			{
				主フォーム.メニュー(form, mode);
				// For the marking style, display modes 1 and 2 show the marked text unchanged.
				Assert.Equal("The 『遺伝子』 and 『タンパク質』.", 部品<RichTextBox>("訳文").Text);
			}
			主フォーム.メニュー(form, "menuRep0");
			// Undo before the next style, so each style starts from the original text.
			主フォーム.メニュー(form, "menuUndo");
			一斉置換("置換と原文");
			// This style stores 『source|translation』; display modes 1 and 2 show just the
			// translations, read-only, and mode 0 restores the raw, editable text.
			Assert.Equal("The 『gene|遺伝子』 and 『protein|タンパク質』.", form.対訳.対訳(0).訳語);
			foreach (string mode in new[] { "menuRep1", "menuRep2" })
			{
				主フォーム.メニュー(form, mode);
				Assert.True(部品<RichTextBox>("訳文").ReadOnly);
				Assert.Equal("The 遺伝子 and タンパク質.", 部品<RichTextBox>("訳文").Text);
			}
			主フォーム.メニュー(form, "menuRep0");
			Assert.Equal("The 『gene|遺伝子』 and 『protein|タンパク質』.", 部品<RichTextBox>("訳文").Text);
			Assert.False(部品<RichTextBox>("訳文").ReadOnly);
		}
	}
}
