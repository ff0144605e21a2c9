using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using 対訳ファイラー;

namespace lantatia.Tests
{
	/// <summary>The editor's main form and its document jobs, built behind the licence check.</summary>
	public class 文書Tests : フォームのテスト
	{
		/// <summary>
		/// xUnit builds a new instance for every test, so each test gets its own fresh scratch
		/// folder.
		/// </summary>
		private readonly string dir = 環境.作業フォルダ();

		[Fact]
		public void 初回はサンプルを写して読み込む()
		{
			// On a first run the bilingual file setting points at the sample copied into a
			// lantatia folder, and that copy must exist on disk.
			Assert.EndsWith(Path.Combine("lantatia", "対訳サンプル0.tsv"), lantatia.iniFile.BILINGUAL_FILE);
			Assert.True(File.Exists(lantatia.iniFile.BILINGUAL_FILE));
			Assert.Equal(4, form.対訳.Length);
			Assert.Equal("糖タンパク質", form.統一用語集.get用語対(0).訳語);
			Assert.Equal(4, form.参考辞書集.Count);
			Assert.Equal(3, form.参考対訳集.Count);
			Assert.True(form.無視単語.ですか("the"));
		}

		[Fact]
		public void 新規作成と開く保存と別名保存でタイトルが変わる()
		{
			string f = 環境.書く(dir, "a.tsv", "one\t一\ntwo\t二\n");
			form.ファイルを開く(f);
			Assert.Equal("lantatia - a.tsv", form.Text);
			部品<RichTextBox>("訳文").Text = "いち";
			// Any edit to the translation box marks the document changed with a trailing " *" in
			// the title.
			Assert.Equal("lantatia - a.tsv *", form.Text);
			string g = Path.Combine(dir, "b.tsv");
			// Save-as renames the title after the new file and clears the change mark.
			Assert.True(form.保存(g));
			Assert.Equal("lantatia - b.tsv", form.Text);
			Assert.Equal(new[] { "one\tいち", "two\t二" }, File.ReadAllLines(g));
			主フォーム.メニュー(form, "menuNew");
			// New leaves one empty pair rather than none.
			Assert.Equal(1, form.対訳.Length);
			Assert.Equal("lantatia - (無題)", form.Text);
		}

		[Fact]
		public void 原稿だけのテキストを一文一行で読み込む()
		{
			string f = 環境.書く(dir, "src.txt", "First sentence. Second one.\r\nThird here.\r\n");
			Assert.True(form.原稿のみの読み込み(f));
			// A line break in the source becomes its own "[改行]" row between the sentences around
			// it.
			Assert.Equal(new[] { "First sentence.", "Second one.", "[改行]", "Third here." },
				Enumerable.Range(0, form.対訳.Length).Select(i => form.対訳.対訳(i).原語).ToArray());
			// The save target is a .tsv with the source's stem.
			Assert.EndsWith("src.tsv", form.対訳.saveFile);
		}

		[Fact]
		public void コメントを書き換えると対訳と一緒に保存される()
		{
			string f = 環境.書く(dir, "c.tsv", "one\t一\ntwo\t二\n");
			form.ファイルを開く(f);
			部品<JamaicanInterfaces.CReferenceText>("コメント").contentText.Text = "メモ";
			Assert.Equal("メモ", form.対訳.対訳(0).拡張);
			Assert.True(form.上書き保存());
			// The comment is written as a third tab-separated column.
			Assert.Equal("one\t一\tメモ", File.ReadAllLines(f)[0]);
		}

		[Fact]
		public void コメント連結は空のコメントを飛ばして詰め最後の行を空ける()
		{
			form.ファイルを開く(環境.書く(dir, "j.tsv", "a\tA\tc1\nb\tB\nc\tC\tc3\n"));
			form.対訳.Current = 0;
			// Non-empty comments are packed upward and the freed last row is emptied: c1, "", c3
			// becomes c1, c3, "", and 2 is returned.
			Assert.Equal(2, form.対訳.コメント連結());
			Assert.Equal(new[] { "c1", "c3", "" }, Enumerable.Range(0, 3).Select(i => form.対訳.対訳(i).拡張).ToArray());
		}

		[Fact]
		public void リファレンス構成を開くと用語集を読み直し保存すると相対パスで書く()
		{
			環境.書く(dir, "vocab.tsv", "ribosome\tリボソーム\n");
			環境.書く(dir, "rev.tsv", "辞書\tdictionary\n");
			string ini = Path.Combine(dir, "p.ini");
			File.WriteAllText(ini, "INI_VOCABULARY0\tvocab.tsv\nINI_WORDBOOK0\trev.tsv\nISREV_WORDBOOK0\t1\n");
			Assert.True(form.プロジェクトを開く(ini));
			Assert.Equal(1, form.統一用語集.Count);
			Assert.Equal("ribosome", form.統一用語集.get用語対(0).原語);
			Assert.Equal("dictionary", form.参考辞書集.get用語対(0).原語);
			string saved = Path.Combine(dir, "sub", "q.ini");
			Directory.CreateDirectory(Path.GetDirectoryName(saved));
			Assert.True(form.プロジェクト.SaveProject(saved));
			// A project saved one folder down writes the vocabulary path relative to itself.
			Assert.Contains("INI_VOCABULARY0\t../vocab.tsv", File.ReadAllLines(saved));
		}

		[Fact]
		public void 検索の履歴は終了時に保存され次の起動で戻る()
		{
			部品<ComboBox>("置換前").Text = "受容体";
			Assert.True(form.次を検索());
			// History is written on Close, and a second form built afterwards must read it back.
			form.Close();
			var next = 主フォーム.作る(false);
			Assert.Contains("受容体", 主フォーム.部品<ComboBox>(next, "置換前").Items.Cast<object>().Select(o => o as string));
			Assert.Equal("受容体", lantatia.iniFile["SEARCHHIST0"]);
			next.Dispose();
		}
	}
}
