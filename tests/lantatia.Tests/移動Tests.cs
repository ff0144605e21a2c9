using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace lantatia.Tests
{
	/// <summary>Moving through the sentence pairs of the sample document, and the checks made on the way.</summary>
	public class 移動Tests : フォームのテスト
	{

		private string 状態 { get { return 部品<TextBox>("状態表示").Text; } }

		[Fact]
		public void メニューとスクロールバーとホイールと行番号で文を移る()
		{
			主フォーム.メニュー(form, "menuNext");
			Assert.Equal(1, form.対訳.Current);
			Assert.Equal("The gene encodes a membrane protein.", 部品<RichTextBox>("原文").Text);
			Assert.Contains("Glycoproteins", 部品<RichTextBox>("前原文").Text);
			主フォーム.メニュー(form, "menuPrev");
			Assert.Equal(0, form.対訳.Current);
			// Setting the scrollbar value moves the current pair.
			部品<VScrollBar>("原稿スクロール").Value = 2;
			Assert.Equal(2, form.対訳.Current);
			var wheel = typeof(srAndDrTextBase).GetMethod("OnMouseWheelEx", BindingFlags.NonPublic | BindingFlags.Instance);
			// A wheel delta of -120 is one notch down and moves one pair forward.
			wheel.Invoke(部品<RichTextBox>("訳文"), new object[] { new JamaicanInterfaces.MouseWheelEventArgs(MouseButtons.None, 0, 0, 0, -120, false, false, false) });
			Assert.Equal(3, form.対訳.Current);
			form.行移動(2);
			Assert.Equal(1, form.対訳.Current);
		}

		[Fact]
		public void 訳語の抜けた次と前の文へ移る()
		{
			// Jumps only to pairs missing a translation, here 1 and 3.
			主フォーム.メニュー(form, "menuNextCheck");
			Assert.Equal(1, form.対訳.Current);
			主フォーム.メニュー(form, "menuNextCheck");
			Assert.Equal(3, form.対訳.Current);
			主フォーム.メニュー(form, "menuPrevCheck");
			Assert.Equal(1, form.対訳.Current);
		}

		[Fact]
		public void ANDとORの条件で文を探す()
		{
			部品<TextBox>("検索語").Text = "(ligand receptor) cell";
			主フォーム.メニュー(form, "menuSearch");
			Assert.Equal(2, form.対訳.Current);
			部品<TextBox>("検索語").Text = "(ligand surface) cell";
			主フォーム.メニュー(form, "menuSearch");
			Assert.Equal(3, form.対訳.Current);
			form.行移動(1);
			// From pair 0 the search lands on pair 3 and paints the matched word purple.
			探して紫に塗る("(ligand cell)surface", 3, "surface");
		}

		private void 探して紫に塗る(string 条件, int 行, string 語)
		{
			部品<TextBox>("検索語").Text = 条件;
			主フォーム.メニュー(form, "menuSearch");
			Assert.Equal(行, form.対訳.Current);
			var 原文 = 部品<RichTextBox>("原文");
			原文.Select(原文.Text.IndexOf(語), 1);
			Assert.Equal(Color.FromArgb(128, 0, 255).ToArgb(), 原文.SelectionColor.ToArgb());
		}

		[Fact]
		public void 見つかった文を文脈ごと出し語全体と前を略した語で探して色をつける()
		{
			form.ファイルを開く(環境.書く(環境.作業フォルダ(), "k.tsv", "e1\t酵素は基質を分解する。\ne2\tその基質に結合する。\tc2\ne3 the receptor\tx\n"));
			部品<TextBox>("検索語").Text = "基質";
			主フォーム.メニュー(form, "menuSearch");
			Assert.Equal(1, form.対訳.Current);
			Assert.Contains("e1", 部品<RichTextBox>("前原文").Text);
			// The scrollbar and the comment box follow the found pair.
			Assert.Equal(1, 部品<VScrollBar>("原稿スクロール").Value);
			Assert.Equal("c2", 部品<JamaicanInterfaces.CReferenceText>("コメント").contentText.Text);
			// A second search finds no later match and wraps round to pair 0.
			主フォーム.メニュー(form, "menuSearch");
			Assert.Equal(0, form.対訳.Current);
			// "*ceptor" matches a word with its front left out.
			探して紫に塗る("*ceptor", 2, "ceptor");
		}

		[Fact]
		public void 移ると重複行を知らせメニューで圧縮率を数える()
		{
			string f = 環境.書く(環境.作業フォルダ(), "d.tsv", "same\tA\nother\tB\nsame\tC\nsame\tD\n");
			form.ファイルを開く(f);
			// Of the three "same" rows, the later two (rows 3 and 4, 1-based) are reported as
			// duplicates.
			Assert.Equal("重複行が2行あります。 行番号：3, 行番号：4", 状態);
			主フォーム.メニュー(form, "menuCompress");
			// 2 duplicate rows out of 4 gives 50.0%.
			Assert.Equal("この原文には 4行中 2行（50.0%）の重複行があります", 状態);
		}

		[Fact]
		public void タグの位置がずれていれば聞いてから一斉に消す()
		{
			string f = 環境.書く(環境.作業フォルダ(), "t.tsv", "a[タブ]b\tエー[タブ]ビー\nc[改行]\tシー\n");
			form.ファイルを開く(f);
			using (var no = new 自動応答(DialogResult.No))
			{
				主フォーム.メニュー(form, "menuTagDelete");
				// The second pair has "[改行]" in the source but not in the translation, so the
				// message names row 2; answering No changes nothing.
				Assert.Contains("2行目から", no.全文);
			}
			Assert.Equal("c[改行]", form.対訳.対訳(1).原語);
			using (var yes = new 自動応答(DialogResult.Yes))
				主フォーム.メニュー(form, "menuTagDelete");
			// Yes removes every tag from both columns of every pair.
			Assert.Equal("ab", form.対訳.対訳(0).原語);
			Assert.Equal("エービー", form.対訳.対訳(0).訳語);
			Assert.Equal("c", form.対訳.対訳(1).原語);
		}
	}
}
