/*
 * Wraps word-breaker output for a sentence. SentenceInfo splits the sentence with a WordBreaker,
 * flags words named in an ignore list, and wraps each metaWord in a WordInfo that exposes its
 * position, length, ignore flags and a distance level. ContainIndex then maps a character position
 * to a word index using the WordInfo range tests.
 */
using System;

using JamaicanInterfaces;

namespace 対訳ファイラー {

	/// <summary>
	/// 単語の情報を表わす
	/// </summary>
	public class WordInfo {
		/// <summary>単語の集合</summary>
		private metaWord word_;
		/// <summary>サーチ文字列の最初の単語をカウントしない</summary>
		private bool ignoreFirstTarget_;

		/// <summary>単語</summary>
		public string Text {
			get { return word_.word; }	// 単語
		}
		/// <summary>単語が文章の何文字目から始まるか</summary>
		public int Start {
			get { return word_.start; }	// 文字列の位置
		}
		/// <summary>この単語の長さ</summary>
		public int Length {
			get { return word_.length; }	// 長さ
		}
		/// <summary>検索の対象に含めないかどうかを表わす</summary>
		public bool Ignore {
			get { return word_.無視単語; }
		}
		/// <summary>サーチ文字列で与えられた文章の先頭の単語を、検索の対象に含めないかを表わす</summary>
		public bool IgnoreFirstTarget {
			get { return ignoreFirstTarget_; }
		}

		/// <summary>
		/// 検索文字列から何文字はなれているか
		/// これは単語が属する文章中の単語が対象単語とどれだけ離れているかを表わす
		/// 文章が異なることはint.MaxValueで示す。
		/// </summary>
		/// <remarks>-1のときサーチする文字列ではない事を示す</remarks>
		public int Level {
			get {
				// int.MaxValue marks a word outside the searched sentence and is exposed as -1;
				// the setter maps any negative value back to int.MaxValue, so -1 round-trips.
				if (word_.サーチ文字列からの距離 == int.MaxValue) return -1;
				return word_.サーチ文字列からの距離;
			}
			set {
				if (value >= 0)
					word_.サーチ文字列からの距離 = value;
				else
					word_.サーチ文字列からの距離 = int.MaxValue;
			}
		}
		
		/// <summary>単語情報をmetaWord型で得る</summary>
		public metaWord MetaWord {
			get { return word_; }
		}

		/// <summary>
		/// 単語の情報を作成する
		/// </summary>
		/// <param name="text">単語</param>
		/// <param name="start">単語の開始位置</param>
		/// <param name="length">単語の長さ</param>
		/// <param name="ignore">検索の対象に含めないか</param>
		/// <param name="ignoreFirstTarget">先頭の単語を検索の対象に含めないか</param>
		public WordInfo(string text,int start,int length,bool ignore,bool ignoreFirstTarget) {
			word_ = new metaWord();
			word_.word = text;
			word_.start = start;
			word_.length = length;
			word_.無視単語 = ignore;
			ignoreFirstTarget_ = ignoreFirstTarget;
		}
		public WordInfo(metaWord word,bool ignoreFirstTarget) {
			word_ = word;
			ignoreFirstTarget_ = ignoreFirstTarget;
		}
		/// <summary>
		/// 指定された位置が単語の含まれているかを調べる
		/// </summary>
		/// <param name="index">指定位置</param>
		/// <returns>true:指定位置は単語の含まれる</returns>
		public bool Content(int index) {
			// The word covers the half-open range from Start to Start + Length; e.g. Start 5 and
			// Length 3 contain 5 to 7, and 8 is Greater.
			return !Less(index) && !Greater(index);
		}
		/// <summary>
		/// 指定された位置が単語よりも前にあるか
		/// </summary>
		/// <param name="index">指定位置</param>
		/// <returns>true:指定位置は単語の前にある</returns>
		public bool Less(int index) { return index < Start; }

		/// <summary>
		/// 指定された位置が単語よりも後にあるか
		/// </summary>
		/// <param name="index">指定位置</param>
		/// <returns>true:指定位置は単語の後にある</returns>
		public bool Greater(int index) { return Start + Length <= index; }
	}

	/// <summary>
	/// 文章の情報を表わす
	/// </summary>
	public class SentenceInfo {
		/// <summary>解析した文章</summary>
		private readonly string sentence_;
		/// <summary>上の文章の単語</summary>
		private readonly WordInfo[] wordsInfo_;
		/// <summary>metaWord型でのこの文章の情報</summary>
		private readonly metaWord[] metaWords_;

		/// <summary>解析した文章</summary>
		public string Sentence {
			get { return sentence_; }
		}
		/// <summary>
		/// n番目の単語を得る。範囲外ならnullを返す。
		/// </summary>
		public WordInfo this[int index] {
			get {
				if (0 <= index && index < wordsInfo_.Length) return wordsInfo_[index];
				return null;
			}
		}
		/// <summary>metaWord型で単語のリストを得る</summary>
		public metaWord[] MetaWord {
			get { return metaWords_; }
		}
		public WordInfo[] WordInfo {
			get { return wordsInfo_; }
		}
		/// <summary>文章に含まれる単語数</summary>
		public int Count {
			get { return wordsInfo_.Length; }
		}

		/// <summary>
		/// sentenceを WordBreakerで単語に分解し、その情報を作成する
		/// </summary>
		/// <param name="sentence">解析する文章</param>
		/// <param name="wb">文章を解析するために使われるWordBreaker</param>
		/// <param name="ignoreWords">
		/// 検索の対象には含めない単語のリスト<br>
		/// ignoreWordsがnullなら、何もしない(つまりignoreを指定しない)指定である。
		/// </param>
		public SentenceInfo(string sentence,WordBreaker wb,string[] ignoreWords) {
			sentence_ = sentence;

			string[] ignoreWords2 = ignoreWords;
			// A null list becomes empty, so the loop below simply finds no listed words.
			if (ignoreWords2 == null) ignoreWords2 = new string[0];

			wb.Split(sentence);		// 文章を区切る
			wb.Normalize();			// 区切った単語をmetaWordの配列に格納する
			metaWords_ = wb.metaWords;

			wordsInfo_ = new WordInfo[metaWords_.Length];

			for (int i = 0;i < metaWords_.Length;i++) {
				bool b = false;
				foreach (string s in ignoreWords2) {
					// The comparison ignores case, so "The" in the list also flags "the".
					b |= (0 == string.Compare(s,metaWords_[i].word,true));
				}
				// Words already flagged by the breaker stay flagged; the list can only add flags.
				metaWords_[i].無視単語 |= b;
				// After the OR, flag ^ b is true only for words the breaker flagged and the ignore
				// list did not name, which is what IgnoreFirstTarget records.
				wordsInfo_[i] = new WordInfo(metaWords_[i],metaWords_[i].無視単語 ^ b);
			}
		}

		/// <summary>
		/// 指定された位置が含まれている単語を探しその単語の位置を返す。
		/// 単語の含まれていないとき前の単語か後ろの単語の位置を返す
		/// </summary>
		/// <param name="num">指定位置</param>
		/// <returns>見つかった単語の位置</returns>
		public int ContainIndex(int num) {
			// Words are scanned in order. A position in a gap gives the previous word, a position
			// before the first word gives 0, and a position after the last word gives Count, which
			// the indexer maps to null. E.g. with words at 0 to 3 and 5 to 8, position 4 gives 0
			// and position 20 gives 2.
			int i = 0;
			for (;i < Count;i++) {
				if (this[i].Content(num)) return i;
				if (this[i].Less(num)) {
					if (i != 0) return i - 1;
					return 0;
				}
			}
			return i;
		}
	}
}
