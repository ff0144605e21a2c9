using System;
using System.IO;
using System.Linq;
using Xunit;
using 対訳ファイラー;
using 過去問ユニット;

namespace lantatia.Tests
{
	public class 例文Tests
	{
		private static c拡張用語集 参考対訳()
		{
			var yg = new c拡張用語集(環境.報告());
			// Loaded from data/参考対訳.tsv in the output folder. The sentences and row indices
			// asserted below depend on that file's rows.
			Assert.True(yg.読み込み(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "参考対訳.tsv"), false));
			return yg;
		}

		private static string[] 原語(c拡張用語集 yg)
		{
			return Enumerable.Range(0, yg.Count).Select(i => yg.get用語対(i).原語).ToArray();
		}

		[Fact]
		public void カーソルの単語の用例を近い順と文書順で今の行を除いて出す()
		{
			var yg = 参考対訳();
			string 文 = yg.get用語対(2).原語;
			var 探せ = new c既出文を探せ();
			// The start and end are equal and lie two characters into "protein", so the whole word
			// under the caret is picked.
			探せ.検索のための本文設定(文, 文.IndexOf("protein") + 2, 文.IndexOf("protein") + 2, "");
			Assert.Equal("protein", 探せ.検索対象の単語);
			var 近郊 = 探せ.近郊絞込み(yg, 2);
			// Row 2, the current line, is left out. 近郊 orders rows by nearness to it, and フラット
			// orders them as they appear in the file.
			Assert.Equal(new[] { "The receptor protein binds the ligand.", "Proteins fold quickly." }, 原語(近郊));
			Assert.All(探せ._候補のファイル名, f => Assert.EndsWith("参考対訳.tsv", f));
			var フラット = 探せ.フラット絞込み(yg, 2);
			Assert.Equal(new[] { "Proteins fold quickly.", "The receptor protein binds the ligand." }, 原語(フラット));
		}

		[Fact]
		public void 語頭で語尾変化を許して探し日本語はどこでも探す()
		{
			var yg = 参考対訳();
			var 探せ = new cStandByMe(7);
			探せ.検索のための本文設定("Genes are studied here.", 12, 12, "");
			探せ.検索条件設定(探せ.検索対象の単語);
			int[] ix = 探せ.検索(探せ.検索対象の単語, yg);
			// The English word matches from the start of a word with a changed ending in rows 4
			// and 5. 研究 matches anywhere in row 6.
			Assert.Equal(new[] { 4, 5 }, ix);
			探せ.検索条件設定("研究");
			Assert.Equal(new[] { 6 }, 探せ.検索("研究", yg));
			var wb = new wordBreakerCore();
			wb.Split("aa bb cc dd", 3, 3, "bb");
			Assert.Equal(new[] { "aa", "bb", "cc", "dd" }, wb.words);
			Assert.Equal(2, wb.サーチの対象となる終わりの単語のインデックス);
			var 例 = new cインスタント過去問(new System.Windows.Forms.RichTextBox(), new System.Windows.Forms.RichTextBox(), new System.Windows.Forms.HScrollBar());
			Assert.Equal("walk", 例.尻尾きり("walking"));
		}

		[Fact]
		public void 似た文を近い順に並べる()
		{
			string[] 文 = { "Proteins fold quickly.", "The receptor protein binds the ligand strongly.", "A protein." };
			string 今 = "The receptor protein binds the ligand.";
			var ss = new SentenceSearch(今, 今.IndexOf("protein"), 0, new JapaneseWordBreaker(), null);
			SentenceSearchResult[] r = ss.Evaluate(文, null);
			Assert.NotEmpty(r);
			Assert.Equal(1, r[0].Index);
		}

		[Fact]
		public void 語句の前後が長く一致する文を先にする()
		{
			string 今 = "the membrane protein binds the ligand";
			string[] 文 = { "a protein binds", "the membrane protein binds the ligand strongly", "protein x", "membrane protein is" };
			var me = new MultiEvaluator(new JapaneseWordBreaker(), 今, 今.IndexOf("protein"), "protein".Length, 文, null, null);
			Assert.Equal(4, me.Count);
			Assert.Equal(1, me[0].Index);
			// Results are ordered by Eval, highest first. Row 1 shares the longest context, and
			// row 2 ("protein x") comes last.
			Assert.Equal(2, me[3].Index);
			Assert.True(me[0].Eval > me[1].Eval);
			Assert.True(me[2].Eval > me[3].Eval);
		}
	}
}
