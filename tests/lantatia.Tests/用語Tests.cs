using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace lantatia.Tests
{
	/// <summary>Term colouring, the reference term list and registering a term, on the sample document.</summary>
	public class 用語Tests : フォームのテスト
	{

		private static Color 色(RichTextBox box, string word)
		{
			// Reads the colour of the word's first character, then clears the selection so later
			// reads start clean.
			box.Select(box.Text.IndexOf(word), 1);
			Color c = box.SelectionColor;
			box.Select(0, 0);
			return c;
		}

		[Fact]
		public void 見つかった用語と訳の抜けた用語を色分けし参考用語を状態行に出す()
		{
			var 原文 = 部品<RichTextBox>("原文");
			var 訳文 = 部品<RichTextBox>("訳文");
			// Colour 2 marks a term whose translation appears in the target sentence.
			Assert.Equal(lantatia.getHighlightColor2().ToArgb(), 色(原文, "Glycoproteins").ToArgb());
			Assert.Equal(lantatia.getHighlightColor2().ToArgb(), 色(訳文, "糖タンパク質").ToArgb());
			Assert.Equal(Color.Black.ToArgb(), 色(訳文, "は糖鎖").ToArgb());
			Assert.Equal(Color.Black.ToArgb(), 色(訳文, "である").ToArgb());
			// Changing the font size must keep the colouring.
			主フォーム.メニュー(form, "menuFontS");
			Assert.Equal(lantatia.getHighlightColor2().ToArgb(), 色(原文, "Glycoproteins").ToArgb());
			form.行移動(2);
			// Colour 1 marks a term whose translation is missing from the target sentence.
			Assert.Equal(lantatia.getHighlightColor1().ToArgb(), 色(原文, "gene").ToArgb());
			Assert.Equal(Color.Black.ToArgb(), 色(原文, "encodes").ToArgb());
			Assert.Contains("Glycoproteins", 部品<RichTextBox>("前原文").Text);
			Assert.StartsWith("Each cell expresses the receptor gene.\n", 部品<RichTextBox>("後原文").Text);
			var list = form.参考用語リスト;
			// RowHeight is private; the click lands 2 pixels below the candidate rows, on the
			// first reference term.
			int rowHeight = (int)typeof(cLightList).GetField("RowHeight", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(list);
			list.クリック(5, list.対訳候補Count * rowHeight + 2);
			Assert.Contains("membrane : 膜", 部品<TextBox>("状態表示").Text);
			Assert.Contains("参考辞書サンプル0.tsv", 部品<TextBox>("状態表示").Text);
		}

		[Fact]
		public void 原文と訳文で選んでEnterで用語を登録し保存で書き戻す()
		{
			var 原文 = 部品<RichTextBox>("原文");
			var 訳文 = 部品<RichTextBox>("訳文");
			主フォーム.選ぶ(原文, 原文.Text.IndexOf("sugar chains"), "sugar chains".Length);
			主フォーム.選ぶ(訳文, 訳文.Text.IndexOf("糖鎖"), 2);
			Assert.Equal("sugar chains", 部品<Label>("原稿用語").Text);
			Assert.Equal("糖鎖", 部品<Label>("対訳用語").Text);
			// OnKeyDown is protected, so Enter is delivered by reflection; it registers the pair
			// and clears the labels.
			typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(訳文, new object[] { new KeyEventArgs(Keys.Enter) });
			Assert.Equal("", 部品<Label>("原稿用語").Text);
			int ix = form.統一用語集.検索("sugar chains");
			Assert.True(ix >= 0);
			Assert.Equal("糖鎖", form.統一用語集.get用語対(ix).訳語);
			var list = form.参考用語リスト;
			Assert.Equal("sugar chains", form.統一用語集.get用語対(list.対訳候補[list.Highlight]).原語);
			int count = form.統一用語集.Count;
			// With only a target word chosen, Enter must add nothing.
			主フォーム.選ぶ(訳文, 訳文.Text.IndexOf("含む"), 2);
			typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(訳文, new object[] { new KeyEventArgs(Keys.Enter) });
			Assert.Equal(count, form.統一用語集.Count);
			Assert.Equal(lantatia.getHighlightColor2().ToArgb(), 色(原文, "sugar chains").ToArgb());
			Assert.EndsWith("*", form.Text);
			form.上書き保存();
			// Saving also writes the glossary file named by INI_VOCABULARY0.
			Assert.Contains("sugar chains\t糖鎖", File.ReadAllLines(lantatia.iniFile["INI_VOCABULARY0"]));
		}

		[Fact]
		public void 検索で見つけた文では選んだ語だけを登録する()
		{
			form.ファイルを開く(環境.書く(環境.作業フォルダ(), "e.tsv", "Glycoproteins are proteins.\t糖タンパク質\nAn enzyme cuts the substrate.\t酵素は基質を切る。\n"));
			var 検索語 = 部品<TextBox>("検索語");
			検索語.Text = "substrate";
			利用者.クリック(検索語);
			利用者.キー("Return");
			Assert.Equal(1, form.対訳.Current);
			Assert.Equal("", 部品<Label>("原稿用語").Text);
			Assert.Equal("", 部品<Label>("対訳用語").Text);
			利用者.クリック(部品<RichTextBox>("訳文"));
			// Home, three Rights and two shift+Rights select characters 3–4, "基質".
			利用者.キー("Home Right Right Right shift+Right shift+Right");
			Assert.Equal("基質", 部品<Label>("対訳用語").Text);
			int count = form.統一用語集.Count;
			利用者.キー("Return");
			// A sentence reached by search has no source term chosen, so nothing is registered.
			Assert.Equal(count, form.統一用語集.Count);
		}
	}
}
