using System;
using System.IO;
using Xunit;
using 対訳ファイラー;
using 対訳ローダ;
using JamaicanInterfaces;

namespace lantatia.Tests
{
	public class 核Tests
	{
		[Fact]
		public void 対訳TSVを読んで書き戻しバックアップを作る()
		{
			string dir = 環境.作業フォルダ();
			string f = 環境.書く(dir, "doc.tsv", "apple\tりんご\nred apple\t赤いりんご\tメモ\n");
			// The backup flags go into the store from getInstance; backups are switched off again
			// before the second file is written.
			var ini = iniFile.c連想記憶.getInstance();
			ini["CREATE_BACKUP_FILE"] = "1";
			ini["CONTAIN_DATE_IN_BACKUPFILENAME"] = "1";
			ini["CONTAIN_TIME_IN_BACKUPFILENAME"] = "0";
			var yg = new cBasic用語集(環境.報告());
			Assert.True(yg.読み込み(f));
			Assert.Equal(2, yg.Length);
			Assert.Equal("メモ", yg.用語対集[1].拡張);
			// Replaces the translation of row 0 only; row 1 and its comment must come back
			// unchanged.
			yg.置換("apple", "林檎", 0);
			Assert.True(yg.書き出し(f));
			string[] lines = File.ReadAllLines(f);
			Assert.Equal("apple\t林檎", lines[0]);
			Assert.Equal("red apple\t赤いりんご\tメモ", lines[1]);
			// With date on and time off, the backup is named stem + today's yyyyMMdd + ".bak" and
			// holds the text from before the write.
			string bak = Path.Combine(dir, "doc." + DateTime.Now.ToString("yyyyMMdd") + ".bak");
			Assert.True(File.Exists(bak));
			Assert.Contains("りんご", File.ReadAllText(bak));
			ini["CREATE_BACKUP_FILE"] = "0";
			string u16 = Path.Combine(dir, "rev.tsv");
			// Encoding.Unicode writes UTF-16 little-endian with the FF FE byte order mark.
			File.WriteAllText(u16, "りんご\tapple\n", System.Text.Encoding.Unicode);
			var rev = new cBasic用語集(環境.報告());
			Assert.True(rev.反転読み込み(u16));
			// Written back after a reversed read, the columns keep the file's original order.
			Assert.True(rev.書き出し(u16));
			Assert.Equal("りんご\tapple", File.ReadAllLines(u16, System.Text.Encoding.Unicode)[0]);
			// The byte order mark survives the rewrite.
			Assert.Equal(0xFF, File.ReadAllBytes(u16)[0]);
			// Serials that skip numbers put translations at their own rows and keep them.
			var doc = new cBasic用語集(環境.報告());
			foreach (string s in new[] { "one", "two", "three", "four" }) doc.登録(s, "");
			Assert.True(new 翻訳者渡し分(null, null).訳文のみ読み込み(環境.書く(dir, "ser.txt", "一[001]\n三[003]\n"), doc, null));
			Assert.Equal(new[] { "一[001]", "", "三[003]" }, new[] { doc.用語対集[0].訳語, doc.用語対集[1].訳語, doc.用語対集[2].訳語 });
		}

		[Fact]
		public void 文中の用語を語尾変化つきで列挙し入れ換え後も引ける()
		{
			var yg = new c拡張用語集(環境.報告());
			yg.登録("protein", "タンパク質");
			yg.登録("gene", "遺伝子");
			yg.登録("cell", "細胞");
			// "Genes" and "proteins" match through their endings; "cell" is absent, so 2.
			c拡張用語集 found = yg.文中にあるチャンクのリスト("Genes encode proteins.");
			Assert.Equal(2, found.Count);
			yg.getCurrent用語集().登録("same", "same");
			// After Reverse, lookups go by the translation side; a pair whose two sides are equal
			// is still found exactly once.
			yg.getCurrent用語集().Reverse(null);
			c拡張用語集 back = yg.文中にあるチャンクのリスト("遺伝子とタンパク質");
			Assert.Equal(2, back.Count);
			Assert.Equal(1, yg.文中にあるチャンクのリスト("the same").Count);
			Assert.Equal("bb", wordBreakerCore.Normalize("bbed"));
			yg.クリア();
			yg.登録("ribosome", "リボソーム");
			Assert.Equal(1, yg.文中にあるチャンクのリスト("Ribosomes").Count);
			// "cats" is not a whole-word match; the standalone "cat" starts at index 9.
			Assert.Equal(9, new 単純比較().完全一致する位置("cats and cat", "cat"));
			// A pair already present is not added again.
			yg.append非重複(new 用語対 { 原語 = "ribosome", 訳語 = "リボソーム" });
			Assert.Equal(1, yg.Count);
			// An out-of-range shelf index is refused with false.
			Assert.False(yg.SetCurrent(5));
			var other = new c拡張用語集(環境.報告());
			other.登録("gene", "遺伝子");
			yg.append無差別(other);
			yg.append非重複(other);
			Assert.Equal(1, yg.Count);
		}

		[Fact]
		public void 全置換は連続する一致を残さない()
		{
			foreach (var mode in new[] { new[] { false, false }, new[] { true, false }, new[] { false, true } })
			{
				var pairs = new[] { new 用語対 { 原語 = "abcabc", 訳語 = "" } };
				string key = mode[0] ? "a?c" : (mode[1] ? "a.c" : "abc");
				// Plain, wildcard and regex modes must all replace both adjacent matches of
				// "abcabc", giving "xx" and a count of 2.
				int n = new c編集検索().全置換(key, "x", mode[0], mode[1], false, false, true, false, pairs);
				Assert.Equal("xx", pairs[0].原語);
				Assert.Equal(2, n);
			}
			var empty = new[] { new 用語対 { 原語 = "abcabc", 訳語 = "" } };
			// An empty replacement deletes every match.
			new c編集検索().全置換("abc", "", false, false, false, false, true, false, empty);
			Assert.Equal("", empty[0].原語);
			var zero = new[] { new 用語対 { 原語 = "abc", 訳語 = "" } };
			// "b*" also matches the empty string; the 10-second bound catches a loop that never
			// advances, and "ac" shows only the "b" was removed.
			Assert.True(System.Threading.Tasks.Task.Run(() => new c編集検索().全置換("b*", "", false, true, false, false, true, false, zero)).Wait(10000));
			Assert.Equal("ac", zero[0].原語);
		}

		[Fact]
		public void AND_OR条件は書いたとおりに一致する()
		{
			var m = new CComplexMatch();
			// Parentheses group alternatives (a or b) and adjacency requires both, so a line needs
			// c plus a or b.
			m.検索条件設定("(a b)c");
			Assert.True(m.条件一致("b and c"));
			Assert.False(m.条件一致("a and b"));
			Assert.False(m.条件一致("only c"));
		}

		[Fact]
		public void テキストファイルを文に分割する()
		{
			string dir = 環境.作業フォルダ();
			string f = 環境.書く(dir, "src.txt", "This is one. This is two.\r\nThird line here.\r\n");
			var t = new 原文と訳文.cEng原文テキスト();
			t.reps = 環境.報告();
			// Splits at sentence ends as well as at line breaks.
			string[] s = t.文章に分割(f, false);
			Assert.Contains("This is one.", s);
			Assert.Contains("This is two.", s);
			Assert.Contains("Third line here.", s);
		}

		[Fact]
		public void 単語を数え表は溢れずに大きくなる()
		{
			var h = new WordHash.cGenericHash();
			// The first registration returns false and later ones true; case is folded, so Word,
			// word and WORD count 3.
			Assert.False(h.登録とカウント("Word"));
			Assert.True(h.登録とカウント("word"));
			Assert.True(h.あればカウント("WORD"));
			Assert.Equal(3, h.get単語エントリー("word").count);
			// 5000 more words make the table grow, and all 5001 must still be listed and found.
			for (int i = 0; i < 5000; i++) h.登録とカウント("w" + i);
			Assert.True(h.カウントなし存在確認("W4999"));
			Assert.Equal(5001, h.リストの抽出().Length);
			var merged = new WordHash.cGenericHash();
			var e = new WordHash.単語エントリー { word = "a", count = 2 };
			var e2 = new WordHash.単語エントリー { word = "a", count = 3 };
			// Two entries for one word merge their counts: 2 + 3 = 5.
			merged.単語エントリーの登録(new[] { e, e2 });
			Assert.Equal(5, merged.get単語エントリー("a").count);
			var q = new WordHash.cGenericHash();
			foreach (string w in new[] { "x", "y", "z" }) q.登録とカウント(w);
			// Registering an existing word without counting returns its slot and leaves the count
			// at 1.
			long slot = q.カウントなし登録("y");
			Assert.Equal(1, q.get単語エントリー("y").count);
			Assert.True(q.破棄("x"));
			Assert.False(q.カウントなし存在確認("x"));
			// Removing another word does not move "y" to another slot.
			Assert.Equal(slot, q.カウントなし登録("y"));
			// Compacting keeps the survivors in their original order.
			q.Qを整理();
			Assert.Equal(new[] { "y", "z" }, Array.ConvertAll(q.リストの抽出(), o => ((WordHash.単語エントリー)o).word));
		}

		[Fact]
		public void 言語を推定する()
		{
			Assert.Equal(原語種.漢字, c舞城.原語種自動判別("们们们"));
			Assert.Equal(原語種.英語, c舞城.原語種自動判別("ひらがなとカタカナ"));
			Assert.Equal(原語種.タミール語, c舞城.原語種自動判別("한국어입니다"));
			Assert.True(CharacterClassify.IsUniqueCharacter.isJapaneseUniqueKanji('込'));
		}

		[Fact]
		public void 設定は再起動後も読め大文字小文字を区別せず無いキーは空()
		{
			var ini = iniFile.c連想記憶.getInstance();
			// Written in mixed case and read back in upper case, the keys are case-insensitive.
			ini["SearchHist0"] = "glycoprotein";
			ini["SUBSTITUTION_PROLOG"] = "";
			ini.保存();
			var restarted = new iniFile.c連想記憶();
			Assert.True(restarted.AppendLoad(iniFile.c連想記憶.保存ファイル));
			Assert.Equal("glycoprotein", restarted["SEARCHHIST0"]);
			// A missing key reads as "" rather than throwing.
			Assert.Equal("", restarted["NO_SUCH_KEY"]);
			// A prolog stored empty reads back through the property as "『".
			Assert.Equal("『", restarted.SUBSTITUTION_PROLOG);
		}

		[Fact]
		public void 棚をまたいで訳の違う用語を見つける()
		{
			var a = new c拡張用語集(環境.報告());
			// Each デフォルト作成 starts a new shelf, so each glossary has two shelves.
			a.デフォルト作成(); a.登録("x", "エックス");
			a.デフォルト作成(); a.登録("cell", "細胞");
			var b = new c拡張用語集(環境.報告());
			b.デフォルト作成(); b.登録("y", "ワイ");
			b.デフォルト作成(); b.登録("Cell", "セル");
			var d = new c不全チャンク検出();
			d.用語集設定(a, b);
			d.次の不全検出();
			// The first mismatch is cell/Cell, equal but for case and translated differently;
			// after it the scan is at the end.
			Assert.False(d.atTheEnd);
			Assert.Equal("cell", a.get用語対(d.x).原語);
			Assert.Equal("Cell", b.get用語対(d.y).原語);
			d.次の不全検出();
			Assert.True(d.atTheEnd);
		}

		[Fact]
		public void 通し番号とタグを取り除く()
		{
			var sn = new cSerialNumber();
			// Only numeric serials are removed; "[x]" is left as text.
			Assert.Equal("term", sn.RemoveSerial("term[012]"));
			Assert.Equal("term[x]", sn.RemoveSerial("term[x]"));
			Assert.Equal("ab", sn.RemoveAllTag("[改行]a[タブ]b[改行]"));
			var yg = new cBasic用語集(環境.報告());
			yg.登録("one[001]", "一[001]");
			yg.登録("two[002]", "二[002]");
			// Every pair must carry a serial; one unnumbered row makes the whole set false.
			Assert.True(sn.is行番号付用語対(yg));
			yg.登録("three", "三");
			Assert.False(sn.is行番号付用語対(yg));
		}

		[Fact]
		public void 検索置換はタグの後の一致をその位置で示し置き換えてタグを切らない()
		{
			foreach (検索モード m in Enum.GetValues(typeof(検索モード)))
			{
				// In each pair a tag precedes a match, so Index must point into the text after the
				// tag.
				var pairs = new[] { new 用語対 { 原語 = "the dogs[改行] like cat toys", 訳語 = "" }, new 用語対 { 原語 = "犬[改行]と猫", 訳語 = "" }, new 用語対 { 原語 = "cat cat cat", 訳語 = "" } };
				var s = new 検索置換(検索置換.Create("cat", m, true), 対訳IteratorCreator.Create(pairs, 0, 対訳Target.原文, 対訳Target.原文), 0);
				Assert.True(s.Search());
				Assert.Equal("cat", s.Text.Substring(s.Index, s.Length));
				// Replace changes only the current hit, so ReplaceAll finds just the three left in
				// the third pair.
				Assert.True(s.Replace("KITTY"));
				Assert.Equal(3, s.ReplaceAll("KITTY", null));
				Assert.Equal("the dogs[改行] like KITTY toys", pairs[0].原語);
				Assert.Equal("KITTY KITTY KITTY", pairs[2].原語);
				// The match after the tag is replaced while "[改行]" stays whole.
				new 検索置換(検索置換.Create("猫", m, true), 対訳IteratorCreator.Create(pairs, 1, 対訳Target.原文, 対訳Target.原文), 0).ReplaceAll("ネコ", null);
				Assert.Equal("犬[改行]とネコ", pairs[1].原語);
			}
		}

		[Fact]
		public void 衝突で先へ送られた語も単語リストで引ける()
		{
			var h = new WordHash.cGenericHash();
			// 400 words force collisions, and every word must still be found under a different
			// case.
			for (int i = 0; i < 400; i++) h.登録とカウント("word" + i);
			for (int i = 0; i < 400; i++)
				Assert.True(h.get単語リスト(new WordHash.cSearchConditions { Keyword = "Word" + i }).一致, "word" + i);
		}
	}
}
