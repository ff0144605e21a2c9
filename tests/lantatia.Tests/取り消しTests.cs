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
			コメント = 部品<JamaicanInterfaces.CReferenceText>("コメント").contentText;
			form.ファイルを開く(環境.書く(環境.作業フォルダ(), "u.tsv", "one two\tいち に\nthree\tさん\tc3\nfour\tよん\n"));
		}

		private string[] 列(Func<用語対, string> f)
		{
			return Enumerable.Range(0, form.対訳.Length).Select(i => f(form.対訳.対訳(i))).ToArray();
		}

		private string 元に戻す()
		{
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
			原文.Text = "one two!!";
			Assert.Equal("one two!!", form.対訳.対訳(0).原語);
			Assert.Contains("<原文:1>", 元に戻す());
			Assert.Equal("one two", form.対訳.対訳(0).原語);
			Assert.Equal("one two", 原文.Text);
			やり直す();
			Assert.Equal("one two!!", form.対訳.対訳(0).原語);
			訳文.Text = "いち";
			form.次の文();
			form.前の文();
			訳文.Text = "いちx";
			Assert.Contains("<訳文:1>", 元に戻す());
			Assert.Equal("いち", form.対訳.対訳(0).訳語);
			元に戻す();
			Assert.Equal("いち に", form.対訳.対訳(0).訳語);
			form.次の文();
			コメント.Text = "c3x";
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
			Assert.Equal(new[] { "one two three", "four", "" }, 列(y => y.原語));
			元に戻す();
			Assert.Equal(new[] { "one two", "three", "four" }, 列(y => y.原語));
			form.行移動(2);
			主フォーム.メニュー(form, "menuJoinDst");
			Assert.Equal(new[] { "いち に さん", "よん", "" }, 列(y => y.訳語));
			Assert.Equal("c3", form.対訳.対訳(0).拡張.Trim());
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
			元に戻す();
			Assert.Equal(new[] { "いち に", "さん", "よん" }, 列(y => y.訳語));
			やり直す();
			Assert.Equal("さん よん", form.対訳.対訳(1).訳語);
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
			Assert.Equal("訳文読み込み", 元に戻す().Replace("元に戻す ", "").Replace("(&U)", ""));
			Assert.Equal(new[] { "いち に", "さん", "よん" }, 列(y => y.訳語));
			Assert.Equal("c3", form.対訳.対訳(1).拡張);
		}
	}
}
