/*
 * Ranks candidate sentences by how closely they resemble a reference sentence, using either the
 * word at a caret or a selected span of that sentence. The SentenceSearch constructor clamps the
 * index and length. A zero length picks the caret-word algorithm, and anything else picks the
 * selected-text algorithm. Each candidate must pass a lowercase substring test before it is split
 * into words. The same WordBreaker is cleared before every split, so one instance serves the
 * reference sentence and all candidates. Matches and shared words are packed into
 * SentenceSearchResultInfo and SentenceSearchResult, and the CompareTo of the result orders the
 * array returned by the batch Evaluate.
 */
using System;
using System.Collections;
using System.Drawing;

using JamaicanInterfaces;
using 対訳ファイラー;


namespace 過去問ユニット
{
	/// <summary>
	/// SentenceSearch の概要の説明です。
	/// </summary>
	public class SentenceSearch
	{
		/// <summary>
		/// Set once in the constructor; the public Evaluate methods only read it.
		/// </summary>
		private SentenceSearchAlgorithmBase algorithm_ = null;

		/// <summary>
		/// Clamps a span to the range 0..maxLength. For example, with maxLength 10, index -3 and
		/// length 5 become index 0 and length 2. Index 12 with length 4 becomes index 10 and length
		/// 0.
		/// </summary>
		private void AdjustIndexAndLength(int maxLength, ref int index, ref int length)
		{
			//	index がレンジから外れている場合の調整
			if (index < 0)
			{
				length = length + index;	//	index の減少分だけ length を増やす
				index = 0;
			}
			// An index past the end is pulled back to the end, and the last check below then
			// reduces the length to zero.
			if (index > maxLength)
			{
				index = maxLength;	//	範囲を超えたので、パッチを当てる
			}

			//	length がレンジから外れている場合の調整
			if (length < 0)
			{
				length = 0;	//	範囲を超えたので、パッチを当てる
			}
			// Runs after index is final, so the span never ends past maxLength.
			if (index + length > maxLength)
			{
				length = maxLength - index;	//	範囲を超えたので、パッチを当てる
			}
		}

		/// <summary>
		/// 渡された文をもとに初期化します。
		/// </summary>
		/// <param name="sentence">基にする文</param>
		/// <param name="index">文字列中の検索を開始するインデックス</param>
		/// <param name="length">文字列中の検索を行なう長さ</param>
		/// <param name="wb">単語に分割するのに使う分割器</param>
		/// <param name="ignoreWords">単語に分割する際に無視する単語のリスト</param>
		public SentenceSearch(string sentence, int index, int length, WordBreaker wb, string[] ignoreWords)
		{
			// After clamping, length 0 means nothing is selected, so the span is treated as a
			// caret position.
			AdjustIndexAndLength(sentence.Length, ref index, ref length);

			if (length == 0)
			{
				algorithm_ = new SentenceSearchDefaultAlgorithm(sentence, index, wb, ignoreWords);
			}
			else
			{
				algorithm_ = new SentenceSearchPartlyAlgorithm(sentence, index, length, wb, ignoreWords);
			}
		}

		/// <summary>
		/// 文と、その文字列中のポジションを受け取って、
		/// 検索してその結果を返す。
		/// </summary>
		/// <param name="s">文</param>
		/// <param name="index">その文字列の文字列中の場所を示すインデックス</param>
		/// <returns>検索結果。</returns>
		public SentenceSearchResult Evaluate(string s, int index)
		{
			// CanSearch is false when the reference sentence yields no words, or when the selected
			// text is blank after trimming.
			if (algorithm_ == null || !algorithm_.CanSearch)
			{
				//	まずありえませんが、何もなければ何もしない。
				return null;
			}

			return algorithm_.Evaluate(s, index);
		}

		/// <summary>
		/// 文の配列を受け取って、検索してその結果を返す。
		/// </summary>
		/// <param name="s">文の配列</param>
		/// <param name="handler">イベントハンドラ</param>
		/// <returns>検索結果の配列。</returns>
		public SentenceSearchResult[] Evaluate(string[] s, EvaluationCallBackHandler handler)
		{
			if (algorithm_ == null || !algorithm_.CanSearch)
			{
				//	まずありえませんが、何もなければ何もしない。
				return new SentenceSearchResult[0];
			}

			ArrayList resultarray = new ArrayList();

			for(int i=0; i<s.Length; i++)
			{
				// The handler gets the current position and the total before each sentence, and
				// setting Cancel stops the loop and keeps the results so far.
				if (handler != null)
				{
					EvaluationEventArgs e = new EvaluationEventArgs(i, s.Length);
					handler(e);
					if (e.Cancel)
					{
						break;
					}
				}

				// These marker entries are skipped but still use up their position, so later
				// results keep their original indexes.
				if (s[i] == "[タブ]" || s[i] == "[改行]")
				{
					continue;	//	タブか改行ならパスする
				}

				// Passing i as the index lets each result report which input sentence it came
				// from.
				SentenceSearchResult ssr = Evaluate(s[i], i);
				if (ssr != null)
				{
					resultarray.Add(ssr);
				}
			}

			// Sort is ascending by SentenceSearchResult.CompareTo, so Reverse puts the best match
			// first: highest TypeCount, then highest ratio, then lowest index.
			resultarray.Sort();
			resultarray.Reverse();
			SentenceSearchResult[] result = new SentenceSearchResult[resultarray.Count];
			resultarray.CopyTo(result);
			return result;
		}

		/// <summary>
		/// 検索アルゴリズムの基底クラス
		/// </summary>
		private abstract class SentenceSearchAlgorithmBase
		{
			/// <summary>
			/// Word split of the reference sentence, built once and compared against every
			/// candidate.
			/// </summary>
			private 対訳ファイラー.SentenceInfo si_;
			private WordBreaker wb_;
			private string[] ignoreWords_;

			/// <summary>
			/// Starts as "the reference has at least one word"; subclasses may overwrite it through
			/// CanSearchInner.
			/// </summary>
			private bool canSearch_;

			/// <summary>
			/// 検索対象か
			/// </summary>
			/// <param name="s">検索対象の文</param>
			/// <returns>処理が可能なら検索を行なう。</returns>
			protected abstract bool IsSearchTarget(string s);

			/// <summary>
			/// 文を単語に分割したものを受け取り、検索文にマッチしたものの場所と長さの配列を返す。
			/// </summary>
			/// <param name="si">対象の文を単語に分割したもの</param>
			/// <returns>検索文にマッチしたものの場所と長さの配列</returns>
			protected abstract CharacterRange[] GetSearchedString(対訳ファイラー.SentenceInfo si);

			/// <summary>
			/// 基準の文。
			/// </summary>
			protected 対訳ファイラー.SentenceInfo Sentence{get{return si_;}}
			/// <summary>
			/// 単語を分けるのに使うインスタンス。
			/// </summary>
			protected WordBreaker WordBreaker{get{return wb_;}}
			/// <summary>
			/// 無視する単語一覧
			/// </summary>
			protected string[] IgnoreWords{get{return ignoreWords_;}}

			/// <summary>
			/// このインスタンスは検索できるか。
			/// </summary>
			public bool CanSearch{get{return canSearch_;}}
			/// <summary>
			/// 継承先からのみ設定可能
			/// </summary>
			protected bool CanSearchInner
			{
				get{return canSearch_;}
				set{canSearch_ = value;}
			}

			/// <summary>
			/// コンストラクタ
			/// </summary>
			/// <param name="sentence">基にする文。</param>
			/// <param name="wb">文を単語に分けるためのクラスのインスタンス。</param>
			/// <param name="ignoreWords">無視するワードのリスト。</param>
			public SentenceSearchAlgorithmBase(string sentence, WordBreaker wb, string[] ignoreWords)
			{
				wb_ = wb;
				ignoreWords_ = ignoreWords;
				// Cleared before the reference sentence is split, as Evaluate does before each
				// candidate.
				wb_.Clear();	//	WordBreaker の初期化
				si_ = new 対訳ファイラー.SentenceInfo(sentence, wb, ignoreWords);
				// A reference with no words leaves the instance unable to search.
				canSearch_ = si_.Count > 0;
			}

			/// <summary>
			/// 文と、その文字列中のポジションを受け取って、
			/// 検索してその結果を返す。
			/// </summary>
			/// <param name="s">調べる文。</param>
			/// <param name="index">その文字列の文字列中の場所を示すインデックス</param>
			/// <returns>調べる文と、検索を行なった結果。</returns>
			public SentenceSearchResult Evaluate(string s, int index)
			{
				// The subclass substring test rejects most candidates before they are split into
				// words.
				if (!IsSearchTarget(s))
				{
					//	自動対象ではない様子。
					return null;
				}

				wb_.Clear();
				対訳ファイラー.SentenceInfo tmpsi = new 対訳ファイラー.SentenceInfo(s, wb_, ignoreWords_);

				//	検索結果を取得する
				CharacterRange[] rangeArr = GetSearchedString(tmpsi);
				// Null means the candidate holds no real match, so no result is produced for it.
				if (rangeArr == null)
				{
					return null;
				}

				// Collects the ranges of all non-ignored words of the candidate, which become the
				// Original ranges.
				ArrayList laArray = new ArrayList(tmpsi.Count);
				foreach(WordInfo wi in tmpsi.WordInfo)
				{
					if (!wi.Ignore)
					{
						laArray.Add(new CharacterRange(wi.Start, wi.Length));
					}
				}
				// Adds each match range that does not coincide exactly with a word range. This
				// covers partial-word matches from the selected-text search without adding
				// duplicates.
				foreach(CharacterRange cr in rangeArr)
				{
					bool replace = true;
					foreach(CharacterRange hola in laArray)
					{
						replace &= !(cr.First == hola.First && cr.Length == hola.Length);
					}
					if (replace)
					{
						laArray.Add(cr);
					}
				}
				{
					// Saves the Original ranges, then reuses laArray to collect the Found ranges.
					// The result always has at least one Original range, because every match is
					// either a word already listed or added here.
					CharacterRange[] original_args = new CharacterRange[laArray.Count];
					laArray.CopyTo(original_args);
					laArray.Clear();
					laArray.Capacity = tmpsi.Count;
					{
						ArrayList foundArray = new ArrayList();
						foreach(WordInfo wi in tmpsi.WordInfo)
						{
							if (wi.Ignore)
							{
								continue;
							}

							// Words that are themselves match ranges are skipped, so Found holds
							// only words other than the searched text.
							foreach(CharacterRange cr in rangeArr)
							{
								if (cr.First == wi.Start && cr.Length == wi.Length)
								{
									goto next;
								}
							}

							// A candidate word counts as found when its MetaWord matches any word
							// of the reference sentence.
							foreach(WordInfo w in si_.WordInfo)
							{
								if (wi.MetaWord.IsSame(w.MetaWord))
								{
									// The range is added for every repeated occurrence, while
									// foundArray below keeps one entry per distinct word.
									laArray.Add(new CharacterRange(wi.Start, wi.Length));
									bool replace = false;
									foreach(WordInfo wi2 in foundArray)
									{
										if (wi2.MetaWord.IsSame(wi.MetaWord))
										{
											replace = true;
											break;
										}
									}
									if (replace)
									{
										break;
									}

									// foundArray.Count is therefore the number of distinct shared
									// words, which becomes TypeCount, the first sort key.
									foundArray.Add(wi);
									break;
								}
							}

							next:;
						}
						{
							CharacterRange[] found_args = new CharacterRange[laArray.Count];
							laArray.CopyTo(found_args);
							SentenceSearchResultInfo ssri;
							// The reference sentence text is stored as the base string, while the
							// three range arrays give positions in the candidate s.
							ssri = new SentenceSearchResultInfo(si_.Sentence, foundArray.Count, original_args, rangeArr, found_args);
							return new SentenceSearchResult(ssri, index);
						}
					}
				}
			}
		}

		/// <summary>
		/// デフォルトの検索アルゴリズム。
		/// </summary>
		private class SentenceSearchDefaultAlgorithm : SentenceSearchAlgorithmBase
		{
			/// <summary>
			/// 検索対象か
			/// </summary>
			/// <param name="s">検索対象の文</param>
			/// <returns>処理が可能なら検索を行なう。</returns>
			protected override bool IsSearchTarget(string s)
			{
				// Cheap prefilter: the caret word minus its last character, lowercased, must occur
				// somewhere in the candidate.
				return s.ToLower().IndexOf(searchString_)!=-1;
			}

			/// <summary>
			/// 文を単語に分割したものを受け取り、検索文にマッチしたものの場所と長さの配列を返す。
			/// </summary>
			/// <param name="si">対象の文を単語に分割したもの</param>
			/// <returns>検索文にマッチしたものの場所と長さの配列</returns>
			protected override CharacterRange[] GetSearchedString(対訳ファイラー.SentenceInfo si)
			{
				// Repeats the prefilter on the split sentence's text before the per-word
				// comparison.
				if (si.Sentence.ToLower().IndexOf(searchString_)==-1)
				{
					return null;	//	一致を確認する
				}

				ArrayList ranges = new ArrayList();

				// Unlike the selected-text algorithm, only whole words whose MetaWord matches the
				// caret word are reported, not raw substrings.
				foreach(metaWord mw in si.MetaWord)
				{
					if (mw.IsSame(searchWord_))
					{
						CharacterRange cr = new CharacterRange(mw.start, mw.length);
						ranges.Add(cr);
					}
				}
				if (ranges.Count == 0)
				{
					return null;	//	何もねぇ
				}

				CharacterRange[] result = new CharacterRange[ranges.Count];
				ranges.CopyTo(result);
				return result;
			}

			//	ここから個別の処理

			private static int CaretPosition(対訳ファイラー.SentenceInfo si, int index)
			{
				// Picks the word index nearest to a caret offset. For words (0,3) and (4,5) and
				// index 6, the first word ends at 3 and is not past 6, the second ends at 9 and
				// is, so the result is 1.
				int result_index = -1;

				for(int i = 0; i < si.Count; i ++)
				{
					if (si[i].Start + si[i].Length  > index)
					{
						//	とりあえずここが近いか
						result_index = i;
						break;
					}
				}
				// The caret lies past every word end, so the search falls back to the last word
				// that starts before it.
				if (result_index == -1)
				{
					for(int i = si.Count - 1; i >= 0; i --)
					{
						if (si[i].Start < index)
						{
							//	とりあえずここか
							result_index = i;
							break;
						}
					}
				}
				// Reached only when the sentence has no words or the caret is at or before the
				// start of every word.
				if (result_index == -1)
				{
					return 0;	//	なにもない時は、先頭か・・・
				}

				//	result_index が決まった
				//	ここから先は、
				//	JamaicanInterfaces/対訳ファイラー/Shared.cs
				//	private static bool IsIgnoreWords(string s)
				//	関数あたりを見ること
				//	少し見にくい処理となっている。

				for( int i = result_index; i < si.Count; i ++)
				{
					// Prefers the first word at or after the chosen one that is not flagged
					// IgnoreFirstTarget.
					if (!si[i].IgnoreFirstTarget)
					{
						return i;
					}
				}
				// If every later word is flagged, searches backward for the nearest unflagged
				// word.
				for( int i = result_index - 1; i >= 0; i --)
				{
					if (!si[i].IgnoreFirstTarget)
					{
						return i;
					}
				}

				// Every word is flagged, so the first choice stands.
				return result_index;
			}

			/// <summary>
			/// searchIndex_, searchString_ and searchWord_ are all set here in the constructor;
			/// searchWord_ and searchString_ are used by both overrides.
			/// </summary>
			private int searchIndex_;
			private string searchString_;
			private metaWord searchWord_;

			/// <summary>
			/// 基点となる文と、その開始位置、WordBreakerのインスタンスを指定して検索アルゴリズムを初期化します。
			/// </summary>
			/// <param name="sentence">基にする文。</param>
			/// <param name="index">文の開始位置。</param>
			/// <param name="wb">WordBreakerのインスタンス。</param>
			/// <param name="ignoreWords">無視するワードのリスト。</param>
			public SentenceSearchDefaultAlgorithm(string sentence, int index, WordBreaker wb, string[] ignoreWords)
				: base(sentence, wb, ignoreWords)
			{
				//	基点となる文字列をいじる
				if (!CanSearch)
				{
					// With no words there is no caret word. These values are never used, because
					// Evaluate returns before calling the algorithm.
					searchIndex_ = 0;
					searchWord_ = null;
					searchString_ = string.Empty;
					return;
				}

				// Sentence has at least one word here, so the index returned by CaretPosition is
				// valid.
				searchIndex_ = CaretPosition(Sentence, index);
				searchWord_ = Sentence[searchIndex_].MetaWord;
					//	キャレットが存在する場所の文字

				string s = searchWord_.word;
				int last = s.Length - 1;
				// For "Running", last is 6 and the prefix "runnin" is used. A one-character word
				// keeps its single character instead of becoming empty.
				if (last > 0)
				{
					searchString_ = s.Substring(0, last).ToLower();
						//	末尾の1文字を取る
				}
				else
				{
					searchString_ = s.ToLower();
				}
			}
		}

		/// <summary>
		/// 一部分だけの検索アルゴリズム。
		/// </summary>
		private class SentenceSearchPartlyAlgorithm : SentenceSearchAlgorithmBase
		{
			/// <summary>
			/// 検索対象か
			/// </summary>
			/// <param name="s">検索対象の文</param>
			/// <returns>処理が可能なら検索を行なう。</returns>
			protected override bool IsSearchTarget(string s)
			{
				// The selected text, trimmed and lowercased, must appear as a plain substring of
				// the candidate.
				return s.ToLower().IndexOf(searchString_)!=-1;
			}

			/// <summary>
			/// 文を単語に分割したものを受け取り、検索文にマッチしたものの場所と長さの配列を返す。
			/// </summary>
			/// <param name="si">対象の文を単語に分割したもの</param>
			/// <returns>検索文にマッチしたものの場所と長さの配列</returns>
			protected override CharacterRange[] GetSearchedString(対訳ファイラー.SentenceInfo si)
			{
				ArrayList ranges = new ArrayList();

				string sentenceInLower = si.Sentence.ToLower();
				int start = 0;
				// Finds non-overlapping occurrences, case-insensitively. With "aaaa" and "aa" it
				// yields (0,2) and (2,2). The start < Length check stops the search once the end
				// of the sentence is reached.
				while(start < sentenceInLower.Length && (start = sentenceInLower.IndexOf(searchString_, start))!=-1)
				{
					ranges.Add(new CharacterRange(start, searchString_.Length));
					start += searchString_.Length;
				}
				if (ranges.Count == 0)
				{
					return null;	//	何もねぇ
				}

				CharacterRange[] result = new CharacterRange[ranges.Count];
				ranges.CopyTo(result);
				return result;
			}

			//	ここから個別の処理

			private string searchString_;

			/// <summary>
			/// 基点となる文と、その開始位置、WordBreakerのインスタンスを指定して検索アルゴリズムを初期化します。
			/// </summary>
			/// <param name="sentence">基にする文。</param>
			/// <param name="index">文の開始位置。</param>
			/// <param name="length">文の長さ。</param>
			/// <param name="wb">WordBreakerのインスタンス。</param>
			/// <param name="ignoreWords">無視するワードのリスト。</param>
			public SentenceSearchPartlyAlgorithm(string sentence, int index, int length, WordBreaker wb, string[] ignoreWords)
				: base(sentence, wb, ignoreWords)
			{
				// The span was clamped by the outer constructor, so Substring stays in range.
				searchString_ = sentence.Substring(index, length).Trim().ToLower();
				// Replaces the base class word-count check: only an empty trimmed selection
				// disables searching.
				CanSearchInner = searchString_.Length > 0;
			}
		}
	}

	/// <summary>
	/// SentenceSearchResultInfo の概要の説明です。
	/// </summary>
	public class SentenceSearchResultInfo
	{
		/// <summary>
		/// 配列の内容を特定の文字列内のものとして扱うクラス。
		/// </summary>
		public class IndexedProperty : IEnumerable
		{
			/// <summary>
			/// Returns the typed Enumerator, so foreach over IndexedProperty yields CharacterRange
			/// without boxing.
			/// </summary>
			public Enumerator GetEnumerator()
			{
				return new Enumerator(ranges_);
			}

			IEnumerator IEnumerable.GetEnumerator()
			{
				return GetEnumerator();
			}

			/// <summary>
			/// 配列の内容を列挙するクラス。
			/// </summary>
			public class Enumerator : IEnumerator
			{
				private readonly CharacterRange[] ranges_;

				/// <summary>
				/// 元になる配列を指定して、Enumerator の初期化を行う。
				/// </summary>
				/// <param name="ranges">配列。</param>
				public Enumerator(CharacterRange[] ranges)
				{
					ranges_ = ranges;
				}

				/// <summary>
				/// Starts before the first element, so MoveNext must be called before Current.
				/// </summary>
				private int index_ = -1;

				public void Reset()
				{
					index_ = -1;
				}

				/// <summary>
				/// 指し示している要素の値を取得する。
				/// </summary>
				public CharacterRange Current
				{
					get
					{
						// Reading before the first MoveNext or after the end throws.
						if (index_ < 0 || index_ >= ranges_.Length)
						{
							throw new InvalidOperationException();	//	代用で。
						}

						return ranges_[index_];
					}
				}

				object IEnumerator.Current
				{
					get{return Current;}
				}

				/// <summary>
				/// 移動して、移動できたかを返す。
				/// </summary>
				/// <returns>移動できるなら true。移動できないなら false。</returns>
				public bool MoveNext()
				{
					// Advances first and then compares, so an empty array returns false on the
					// first call.
					return ++index_ < ranges_.Length;
				}
			}

			/// <summary>
			/// Holds the array that was passed in; Count and the indexer read it directly.
			/// </summary>
			private readonly CharacterRange[] ranges_;

			/// <summary>
			/// この文字列属性がもつ、文字列の配列の数
			/// </summary>
			public int Count{get{return ranges_.Length;}}

			/// <summary>
			/// この文字列属性がもつ、文字列の配列のインデクサ
			/// </summary>
			public CharacterRange this[int index]
			{
				get{return ranges_[index];}
			}

			/// <summary>
			/// 初期化処理。文字列属性を構成する csr 要素を、配列を用いて初期化する。
			/// </summary>
			/// <param name="ranges">文字列属性を構成する csr を要素とする配列。</param>
			/// <param name="baseString">ranges が参照する文字列。</param>
			public IndexedProperty(CharacterRange[] ranges, string baseString)
			{
				ranges_ = ranges;
			}
		}

		/// <summary>
		/// Set from the constructor's baseString; the three range arrays are stored separately.
		/// </summary>
		private readonly string baseString_;

		/// <summary>
		/// 文章の基モトになった文
		/// </summary>
		public string BaseString{get{return baseString_;}}

		/// <summary>
		/// オリジナルだとわかっている部分。
		/// </summary>
		public readonly IndexedProperty Original;
		/// <summary>
		/// 抽出したものを検索文字として使い、訳文から見つけて、マッチした文。
		/// </summary>
		public readonly IndexedProperty Searched;
		/// <summary>
		/// 訳文から見つけられた、検索文以外の文。
		/// </summary>
		public readonly IndexedProperty Found;

		/// <summary>
		/// Number of distinct shared word types computed by SentenceSearchAlgorithmBase.Evaluate.
		/// </summary>
		private int typeCount_;
		/// <summary>
		/// 同じ型の数。
		/// </summary>
		public int TypeCount{get{return typeCount_;}}

		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="baseString">基にした文</param>
		/// <param name="typeCount">同じ型の数</param>
		/// <param name="originalRanges">オリジナルな文の部分</param>
		/// <param name="searchedRanges">訳文から生成され、原文でマッチした部分</param>
		/// <param name="foundRanges">訳文から見つかった、検索文の部分</param>
		public SentenceSearchResultInfo(string baseString, int typeCount, CharacterRange[] originalRanges, CharacterRange[] searchedRanges, CharacterRange[] foundRanges)
		{
			baseString_ = baseString;
			Original = new IndexedProperty(originalRanges, baseString);
			Searched = new IndexedProperty(searchedRanges, baseString);
			Found = new IndexedProperty(foundRanges, baseString);
			typeCount_ = typeCount;
		}
	}

	/// <summary>
	/// SentenceSearchResult の概要の説明です。
	/// OriginalCharacterRange プロパティは基モトになった文のうち、オリジナルだとわかっている部分。
	/// SearchedCharacterRange プロパティは抽出したものを検索文字として使い、訳文から見つけて、マッチした文。
	/// FoundCharacterRange プロパティは訳文から見つけられた、検索文以外の文。
	/// </summary>
	public class SentenceSearchResult : IComparable
	{
		/// <summary>
		/// Every property of this class reads through this info object.
		/// </summary>
		private readonly SentenceSearchResultInfo ssri_;
		private readonly int index_;

		/// <summary>
		/// オリジナルだとわかっている部分。
		/// </summary>
		public SentenceSearchResultInfo.IndexedProperty Original{get{return ssri_.Original;}}
		/// <summary>
		/// 抽出したものを検索文字として使い、訳文から見つけて、マッチした文。
		/// </summary>
		public SentenceSearchResultInfo.IndexedProperty Searched{get{return ssri_.Searched;}}
		/// <summary>
		/// 訳文から見つけられた、検索文以外の文。
		/// </summary>
		public SentenceSearchResultInfo.IndexedProperty Found{get{return ssri_.Found;}}

		/// <summary>
		/// 基モトになった文
		/// </summary>
		public string BaseString{get{return ssri_.BaseString;}}

		/// <summary>
		/// 同じ型の数。
		/// </summary>
		public int TypeCount{get{return ssri_.TypeCount;}}
		/// <summary>
		/// 文のインデックス。
		/// </summary>
		public int Index{get{return index_;}}

		/// <summary>
		/// これらの文を使って、SentenceSearchResult クラスの初期化を行います。
		/// </summary>
		/// <param name="ssri">同時に発生する属性。</param>
		/// <param name="index">文のインデックス。</param>
		public SentenceSearchResult(SentenceSearchResultInfo ssri, int index)
		{
			ssri_ = ssri;
			index_ = index;
		}

		/// <summary>
		/// より近いインスタンスを探す。
		/// </summary>
		/// <param name="ssr">調べるインスタンス。</param>
		/// <returns>調べたインスタンスがより近いならマイナス数。</returns>
		public int CompareTo(SentenceSearchResult ssr)
		{
			// A null argument, or any object that is not a SentenceSearchResult passed through the
			// IComparable overload, throws ArgumentException.
			if (ssr == null)
			{
				throw new ArgumentException();	//	Nullが来たら・・・
			}
			// More distinct shared word types always outranks any ratio.
			if (TypeCount != ssr.TypeCount)
			{
				return TypeCount.CompareTo(ssr.TypeCount);
			}
			int compare_result;
			// Ratio of matched and found ranges to Original ranges. Results produced by Evaluate
			// always have at least one Original range, so the division is by a nonzero count. For
			// 1 searched, 2 found and 6 original, the ratio is 0.5.
			compare_result = (((double)(Searched.Count + Found.Count) / (double)(Original.Count))).CompareTo(
								(double)(ssr.Searched.Count + ssr.Found.Count) / (double)(ssr.Original.Count));
			if (compare_result != 0)
			{
				return compare_result;
			}
			// Negated so that the lower sentence index compares greater, which puts earlier
			// sentences first after the Sort and Reverse in Evaluate.
			return -index_.CompareTo(ssr.Index);
		}

		int IComparable.CompareTo(object obj)
		{
			// The as cast turns a wrong type into null, which the typed CompareTo rejects.
			return CompareTo(obj as SentenceSearchResult);
		}
	}
}
