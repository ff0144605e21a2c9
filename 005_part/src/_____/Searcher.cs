/*
 * Implements find and replace over the texts of translation units. Create picks one of four I検索置換
 * searchers: literal, wildcard, regular expression or inflection-tolerant English. 検索置換 drives the
 * searcher across texts supplied by an I対訳Iterator. Each searcher strips project tags before
 * matching, maps match positions back to the tagged text, and keeps a running Adjust of how much
 * its replacements changed the text length. 検索置換 starts at startIndex_ in the first text, moves to
 * the next unit when a text has no more hits, and on the last text ignores hits at or past the
 * start point; Replace must follow a successful Search.
 */
using System;

using 対訳ファイラー;

namespace 対訳ローダ {
	/// <summary>
	/// 検索結果を表わすクラス
	/// </summary>
	public class 検索結果 {
		/// <summary>開始地点</summary>
		private readonly int index_;
		/// <summary>長さ</summary>
		private readonly int length_;
		
		/// <summary>開始地点</summary>
		public int Index { get { return index_; } }
		/// <summary>長さ</summary>
		public int Length { get { return length_; } }

		/// <summary>
		/// 検索結果を作成する
		/// </summary>
		/// <param name="index">開始地点</param>
		/// <param name="length">長さ</param>
		public 検索結果(int index,int length) {
			index_ = index;
			length_ = length;
		}
	}

	/// <summary>
	/// 文章の中から文字列を検索して、置換を行なうクラス
	/// </summary>
	public class 検索置換 {
		/// <summary>検索を行なうクラス</summary>
		private I検索置換 searcher_;
		/// <summary>
		/// 対訳中を移動するクラス。
		/// 文章が最後まで検索したら、次の対訳単位に進む
		/// </summary>
		private I対訳Iterator iterator_;
		/// <summary>検索した最後の対訳単位</summary>
		private 対訳Target lastTarget_;
		/// <summary>検索した最後の対訳単位と対の文章の行</summary>
		private int lastLine_;

		/// <summary>
		/// 検索置換するクラスのファクトリ。
		/// 検索文字列と指定された検索方法によって、検索を行なうクラスを作成する。
		/// </summary>
		/// <param name="src">検索文字列</param>
		/// <param name="mode">検索方法</param>
		/// <param name="ignoreCase">大文字小文字を同一視する</param>
		/// <returns>返すクラス</returns>
		public static I検索置換 Create(string src,検索モード mode,bool ignoreCase) {
			// Any mode other than the four handled here yields null, so callers must check the
			// result before passing it to 検索置換.
			switch (mode) {
				case 検索モード.標準: return new 検索置換_標準(src,ignoreCase);
				case 検索モード.ワイルドカード: return new 検索置換_ワイルドカード(src,ignoreCase);
				case 検索モード.正規表現: return new 検索置換_正規表現(src,ignoreCase);
				case 検索モード.文末無視: return new 検索置換_文末無視(src,ignoreCase);
				default: return null;
			}
		}

		/// <summary>検索した結果</summary>
		private 検索結果 result_ = null;
		/// <summary>
		/// 検索結果の前に見つかった結果。置換処理をしているとき、前に見つかった結果を覚えるために使用する
		/// </summary>
		private 検索結果 lastResult_ = null;
		/// <summary>検索に成功したかの結果</summary>
		private bool success_ = false;
		/// <summary>
		/// 検索を開始する文章の場所
		/// 検索がされて、実際に、移動された文章は移動された文章の1文字目が0として扱う
		/// </summary>
		private int startIndex_ = 0;
		/// <summary>
		/// 検索条件が変ったかを調べるために必要なフラグ。
		/// このフラグにより、検索が続けられていく中、検索条件が変ったかを検出します。
		/// </summary>
		public bool StateChanged = false;

		/// <summary>
		/// 検索置換するクラスを作成する
		/// </summary>
		/// <param name="searcher">標準、正規表現などの検索方法</param>
		/// <param name="iterator">対訳中を移動するクラス</param>
		/// <param name="startIndex">検索を開始する文章の指定。検索は指定場所から開始し、検索結果の場所は1文字目が0
		/// として数字で返ってくる</param>
		public 検索置換(I検索置換 searcher,I対訳Iterator iterator,int startIndex) {
			// startIndex_ is an offset into the first text: Search hands the searcher only the
			// tail from this offset, and Index adds it back.
			searcher_ = searcher;
			iterator_ = iterator;
			startIndex_ = startIndex;
		}

		/// <summary>
		/// 検索条件が変ったどうかを判定する。変った場合は新しく検索をやりなおす必要があるが、
		/// 条件が変っていないときは最後に検索した次の位置から検索を開始する。
		/// </summary>
		/// <param name="src">検索文字列</param>
		/// <param name="mode">検索の方法</param>
		/// <param name="ignoreCase">大文字小文字を同一視する</param>
		/// <param name="originalTarget">検索に使った対訳単位</param>
		/// <param name="target">検索結果を発生させた対訳単位</param>
		/// <param name="line">検索結果を発生させた対訳単位と対の文章の行</param>
		/// <param name="index">検索結果の場所</param>
		/// <returns>true:検索条件が同じ</returns>
		public bool IsSameCondition(string src,検索モード mode,bool ignoreCase,対訳Target originalTarget,
																	 対訳Target target,int line,int index) {
			// The short-circuit order matters: result_ is checked for null before Index is read,
			// because Index dereferences result_. True lets the caller continue from the previous
			// hit instead of building a new 検索置換.
			return ! StateChanged &&
						 searcher_ != null &&
						 iterator_ != null &&
						 result_ != null && 
						 src == searcher_.検索文字列 &&
						 mode == searcher_.Mode &&
						 ignoreCase == searcher_.IgnoreCase &&
						 originalTarget == iterator_.OriginalTarget &&
						 target == iterator_.Target &&
						 line == iterator_.Line &&
						 index == Index;
		}
		/// <summary>検索に成功したどうかを返す</summary>
		public bool Success {
			get { return success_; }
		}
		/// <summary>検索した場所の対訳単位</summary>
		public 対訳Target Target {
			get { return iterator_.Target; }
		}
		/// <summary>
		/// 検索した場所の対訳単位と対の文章の行の場所<br>
		/// 文章の場合は常に0、対訳文の場合は原文か0、訳文なら1
		/// </summary>
		public int Line {
			get { return iterator_.Line; }
		}
		/// <summary>文章の何文字目から見つかったか。1文字目が0として数える</summary>
		public int Index {
			get {
				// On the first text the searcher only saw Text.Substring(startIndex_), so its
				// index is shifted back into whole-text terms; for example a hit at 4 in the tail
				// with startIndex_ 10 is reported as 14.
				if (iterator_.FirstLine) return result_.Index + startIndex_;
				return result_.Index;
			}
		}
		/// <summary>文章の何文字あるか</summary>
		public int Length {
			get { return result_.Length; }
		}
		/// <summary>検索した文章</summary>
		public string Text {
			get { return iterator_.Text; }
		}
		/// <summary>検索した文章は文字列の検索を開始した文章であるか</summary>
		public bool FirstLine {
			get { return iterator_.FirstLine; }
		}
		/// <summary>
		/// 検索した対訳単位が最後のものか<br>
		/// 文章の場合は常にtrue、対訳文の場合はtargetが最後のときのみtrue
		/// </summary>
		public bool LastLine {
			get { return iterator_.LastLine; }
		}
		/// <summary>検索を開始した対訳単位</summary>
		public 対訳Target FirstTarget {
			get { return iterator_.FirstTarget; }
		}
		/// <summary>検索を開始した場所</summary>
		public int StartIndex {
			get { return startIndex_; }
		}

		/// <summary>
		/// 指定された文章を検索する<br>
		/// 1行目は指定位置以降のみ検索、最後の行は指定位置より前のみ検索
		/// </summary>
		/// <returns>検索の成否</returns>
		public bool Search() {
			while (true) {
				// A null Text on the searcher means it holds no current text (newly made, or
				// Clear-ed after a miss), so the iterator's text is fed in; otherwise the searcher
				// resumes after its previous hit in the text it already holds.
				if (searcher_.Text == null) {									// 新しい文章を検索するとき
					if (iterator_.FirstLine) {
						result_ = searcher_.Search(iterator_.Text.Substring(startIndex_));
					} else {
						result_ = searcher_.Search(iterator_.Text);
					}
				}
				else {																				// 前に検索した文章から検索するとき
					result_ = searcher_.Search();
				}
				if (result_ != null) {												// 検索に成功したとき
					if (iterator_.LastLine) {									// 対訳単位内の最後の行のとき
						// On the last text only hits before the start point count, so the search
						// wraps around without revisiting what the first text covered. The bound
						// is shifted by Adjust because earlier replacements in this text move the
						// start point; e.g. startIndex_ 10 after replacing 3 chars with 5 (Adjust
						// 2) rejects hits at 12 or later. continue asks the searcher for its next
						// hit, which ends in null.
						if (result_.Index >= startIndex_ + searcher_.Adjust) continue;
					}
					// The last hit is kept so the LastResult properties can still report it after
					// Replace clears success_; resetting StateChanged lets IsSameCondition accept
					// continuing from here.
					lastResult_ = result_;										// 検索の状態などを保存
					lastTarget_ = iterator_.Target;
					lastLine_ = iterator_.Line;
					success_ = true;
					StateChanged = false;
					return true;
				}
																											// 検索に失敗したとき
				searcher_.Clear();												// 前に検索した文章から検索しないようにする
				// When the iterator has no further unit the loop ends and the search fails.
				if (! iterator_.Next()) break;						// 次の対訳単位へ
			}
			success_ = false;
			return false;
		}

		/// <summary>
		/// 検索に成功していたら、現在の文章に含まれる検索文字列を置き換える
		/// </summary>
		/// <param name="s">置換する文字列</param>
		/// <returns>置換の成否</returns>
		public bool Replace(string s) {
			// success_ is cleared so a second Replace without a new successful Search returns
			// false instead of replacing again.
			if (! success_) return false;
			success_ = false;
			// This is Adjust before the replacement; the difference afterwards is the length
			// change this replacement caused.
			int n = searcher_.Adjust;
			if (iterator_.FirstLine) {
				// The searcher only holds the tail after startIndex_, so the untouched head is put
				// back in front before the text is stored in the iterator.
				iterator_.Text = iterator_.Text.Substring(0,startIndex_) + searcher_.Replace(s);
			}
			else {
				iterator_.Text = searcher_.Replace(s);
			}
			// 置換で文章の長さが変化した分だけ、検索結果の長さに足す。
			lastResult_ = new 検索結果(lastResult_.Index,lastResult_.Length + searcher_.Adjust - n);
			return true;
		}

		/// <summary>
		/// 指定された文字列で置き換える
		/// </summary>
		/// <param name="s">置き換える文字列</param>
		/// <param name="handler">置き換えのごとに呼び出されるハンドラ。Null可</param>
		/// <returns>置き換えた回数、handler関数で終了させられたら負数</returns>
		public int ReplaceAll(string s,System.ComponentModel.CancelEventHandler handler) {
			int count = 0;
			// Each Search resumes after the previous replacement because the searcher keeps the
			// modified text and its Adjust; the loop stops when no unit yields another hit.
			while (Search()) {
				if (Replace(s)) {
					count ++;
					if (handler != null) {
						System.ComponentModel.CancelEventArgs e = new System.ComponentModel.CancelEventArgs();
						handler(this,e);
						// Cancelling returns the count so far, negated; e.g. cancelling after the
						// third replacement gives -3. The handler only runs after a replacement,
						// so a cancelled result is never 0.
						if (e.Cancel) return count * -1;
					}
				}
			}
			return count;
		}

		/// <summary>
		/// 最後の検索結果の対訳単位
		/// </summary>
		public 対訳Target LastResultTarget {
			get { return lastTarget_; }
		}
		/// <summary>
		/// 最後の検索結果の対訳単位と対の文章の行。<br>
		/// 文章の場合は常に0、対訳文の場合は原文か0、訳文なら1
		/// </summary>
		public int LastResultLine {
			get { return lastLine_; }
		}
		/// <summary>文章の何文字目から見つかったか。1文字目が0として数える</summary>
		public int LastResultIndex {
			// lastResult_ is null until a Search has succeeded.
			get { return lastResult_.Index; }
		}
		/// <summary>文章の何文字あるか</summary>
		public int LastResultLength {
			get { return lastResult_.Length; }
		}
		
		/// <summary>
		/// 検索元の文章のあった対訳単位
		/// </summary>
		public 対訳Target OriginalTarget {
			get { return iterator_.OriginalTarget; }
		}
	}

	/// <summary>
	/// 文末の語尾変化を無視した検索を行うクラス
	/// 検索方法が文末無視となっているとき、このクラスを使用する
	/// </summary>
	public class 検索置換_文末無視 : I検索置換 {
		/// <summary>検索の中核となる語尾変化を比較するクラス</summary>
		private 英語の語尾変化比較 tailComparer_;
		/// <summary>大文字小文字を同一視するか</summary>
		private readonly bool ignoreCase_;
		/// <summary>検索文字列</summary>
		private readonly string searchString_;
		/// <summary>検索文字列がすべて大文字であるかの情報</summary>
		private readonly bool onlyUCase_;

		/// <summary>最後の検索開始位置</summary>
		private int index_ = 0;
		/// <summary>最後の検索結果の長さ</summary>
		private int length_ = 0;
		/// <summary>最後の置き換えで文章に変化した文字数の総数</summary>
		private int adjust_ = 0;
		/// <summary>最後に検索した文章</summary>
		private string source_ = null;
		/// <summary>
		/// 対訳ファイラのProjectファイル内のタグを除去するために使う
		/// </summary>
		private 対訳ファイラー.cSerialNumber sn = new 対訳ファイラー.cSerialNumber();

		/// <summary>
		/// コンストラクタ。
		/// </summary>
		/// <param name="str">検索文字列</param>
		/// <param name="ignoreCase">大文字小文字を同一視するか</param>
		internal 検索置換_文末無視(string str,bool ignoreCase) {
			// onlyUCase_ records whether the query is all upper case. Search only accepts hits
			// whose all-upper status is the same, so an all-caps query does not match ordinary
			// words and vice versa.
			searchString_ = str;
			ignoreCase_ = ignoreCase;
			tailComparer_ = new 英語の語尾変化比較(); 
			onlyUCase_ = 対訳ファイラー.c用語集.IsStringAllUpperChars(searchString_);
		}

		/// <summary>
		/// 検索を行なう 文章を得る
		/// </summary>
		/// <param name="str">検索する文章</param>
		/// <returns>検索結果</returns>
		public 検索結果 Search(string str) {
			// A new text resets the previous-hit position to 0 with length 0, so the skip loop in
			// Search() begins at the first character.
			source_ = str;
			index_ = 0; length_ = 0;
			return Search();
		}

		/// <summary>
		/// 検索を行なう
		/// </summary>
		/// <returns>検索結果</returns>
		public 検索結果 Search() {
			string backupsrc = source_;
			// Tags are removed for matching only; positions are given back in the original text,
			// which is restored at the end.
			int[] 位置;
			// 位置[i] is the position in the tagged text of the i-th character of the tag-free text.
			source_ = sn.RemoveAllTag(backupsrc,out 位置);
			string query = 対訳ファイラー.wordBreakerCore.Normalize(searchString_.TrimEnd());		// 与えられた検索文字列を正規化
			// Tag-free characters whose original position lies before the end of the previous hit
			// (index_ + length_, which after Replace is the end of the inserted text) are skipped,
			// so each call continues after the last hit.
			int index = 0;		// 対象文内を始点から終点まで参照していく(前の一致の後から)
			while (index < source_.Length && 位置[index] < index_ + length_) index ++;
			// length starts at 0 so the first comparison begins at index; after a rejected hit the
			// next attempt starts at its end.
			int length = 0;
			while ((index = tailComparer_.一致する位置(source_,query,index + length)) >= 0) {	// 大文字小文字無視の検索
				length = tailComparer_.MatchLength;
				string str = source_.Substring(index,length);
				// A hit is accepted only if its all-upper status equals the query's; otherwise the
				// loop searches again from the end of this hit.
				if (対訳ファイラー.c用語集.IsStringAllUpperChars(str) == onlyUCase_) break;
			}
			if (index < 0) return null;					// 一致文字列が存在しない場合は検索失敗
			// 一致文字列が存在したとき、一致文字列の開始位置、長さを変数に設定する
			length = tailComparer_.MatchLength;
			// 次の単語の語尾変化部をもMatchしたことにする
			int n = 対訳ファイラー.wordBreakerCore.尻尾のながさ(source_,index + length);
			length += n;
			if (tailComparer_.MatchLength語尾変化 > 0) {
				// 語尾変化の長さが得られたときはそれを使う
				length = tailComparer_.MatchLength語尾変化;
			}
			index_ = 位置[index];
			// Start and length are mapped to the tagged text, spanning from the first to the last
			// matched character's original position, so tags inside the hit are included. For
			// example tag-free chars 2 to 4 mapping to 5, 6 and 9 give index_ 5 and length_ 5; an
			// empty hit keeps length_ 0.
			length_ = length == 0 ? 0 : 位置[index + length - 1] + 1 - index_;

			// The tagged text is restored, so Text, Replace and the reported positions all refer
			// to the text with its tags.
			source_ = backupsrc;
			// 検索結果(開始位置と長さ)を返す
			return new 検索結果(index_,length_);
		}

		/// <summary>
		/// 検索された箇所を置き換える。検索していないのに置き換えると例外が発生する
		/// </summary>
		/// <param name="target">置き換え後の文字列</param>
		/// <returns>置き換え後の文章</returns>
		public string Replace(string target) {
			// index_ and length_ from the last Search are positions in the current tagged text,
			// which already contains earlier replacements, so no Adjust offset is needed here.
			source_ = source_.Substring(0,index_) + target + source_.Substring(index_ + length_);
			// length_ becomes the inserted text's, so the next search (index + length) starts after it.
			adjust_ += target.Length - length_;
			length_ = target.Length;
			return source_;
		}

		/* I検索置換 メンバ */

		/// <summary>検索し、置き換えしていた文章</summary>
		public string Text {
			get { return source_; }
		}
		/// <summary>検索の状態を初期化する</summary>
		public void Clear() {
			// A null source_ makes Text null, which 検索置換 takes as the signal to supply a new text;
			// adjust_ restarts at 0 for that text.
			source_ = null;
			index_ = 0;
			adjust_ = 0;
		}
		/// <summary>検索している検索方法</summary>
		public 検索モード Mode {
			get { return 検索モード.文末無視; }
		}
		/// <summary>検索に使った文字列</summary>
		public string 検索文字列 {
			get { return searchString_; }
		}
		/// <summary>true: 大文字小文字を同一視する</summary>
		public bool IgnoreCase {
			get { return ignoreCase_; }
		}
		/// <summary>置き換え中に文章が変化した文字数</summary>
		public int Adjust {
			get { return adjust_; }
		}
	}

	/// <summary>
	/// .NETの正規表現による検索を行なうクラスの基底クラス<br>
	/// これを継承したクラスには「検索文字列」プロパティがあるが使用してはならない。
	/// </summary>
	public abstract class 検索置換RegexBase : I検索置換 {
		/// <summary>.NETの正規表現による検索するクラス</summary>
		protected readonly System.Text.RegularExpressions.Regex regex_;
		/// <summary>
		/// コンストラクタで与えられた検索文字列<br>
		/// このクラスの使用者が使うとバグにつながる
		/// </summary>
		private readonly string replacedString_;
		/// <summary>置き換えで文章が変ったか記録する</summary>
		protected int adjust_;
		/// <summary>検索に成功した結果</summary>
		protected System.Text.RegularExpressions.Match match_;
		/// <summary>検索した文章</summary>
		protected string source_;
		/// <summary>タグを除いた文章の各文字の、元の文章での位置</summary>
		private int[] 位置_;
		/// <summary>一致した部分の元の文章での始まりと終わり(置き換え前)</summary>
		protected int start_, end_;
		/// <summary>
		/// 検索モード
		/// </summary>
		public abstract 検索モード Mode { get; }

		/// <summary>
		/// 対訳ファイラのProjectファイル内のタグを除去するために使う
		/// </summary>
		private 対訳ファイラー.cSerialNumber sn = new 対訳ファイラー.cSerialNumber();
		/// <summary>
		/// .NETの正規表現による検索をするクラスを作成するメソッド。<br>
		/// 継承クラスは適正な.NETの正規表現による検索をするクラスを作成して、このコンストラクタを使用する。
		/// </summary>
		/// <param name="regex">.NETの正規表現による検索クラス</param>
		/// <param name="replacedString">検索文字列。このクラスの使用者は使用してはいけない</param>
		protected 検索置換RegexBase(System.Text.RegularExpressions.Regex regex,string replacedString) {
			regex_ = regex;
			adjust_ = 0;
			match_ = null;
			// replacedString_ is read only through 検索文字列, which IsSameCondition compares with the
			// caller's query; the regex does the searching.
			replacedString_ = replacedString;
		}

		/// <summary>
		/// 検索文字列で、文章を検索を行なう
		/// </summary>
		/// <param name="source">検索に使う文章</param>
		/// <returns>検索結果のMatch</returns>
		public 検索結果 Search(string source) {
			// 検索して、見つかったとき検索した文章を保存する
			// Projectファイルにあるタグを除去して検索する
			string backupsrc = source;
			// Tags are removed only for matching; the stored source is the original text, and
			// positions are given back in it.
			int[] 位置;
			// Matching runs on the tag-free text; 位置 maps each tag-free index to its position in
			// the tagged text.
			source = sn.RemoveAllTag(backupsrc,out 位置);
			try {
				match_ = regex_.Match(source);
			}
			catch (System.IndexOutOfRangeException) {		// 「変数」を「*」で検索するとここが起きる
				match_ = null;
				return null;
			}
			// The tagged text is what is stored as source_, so Replace splices into text that
			// still has its tags.
			source = backupsrc;
			if (match_ == null || ! match_.Success) {	// 検索に失敗したとき
				match_ = null;
				return null;
			}
			source_ = source;	// この行が無いと、検索文字列が「正規表現」では検索されない -> オフセットが負値 -> 原文登録でトラップ
			// The position map and a zero adjust_ belong to this text; Search() and Replace rely
			// on them until the next Search(string) or Clear.
			位置_ = 位置;
			adjust_ = 0;
			// 検索に成功したときは、検索結果のIndexとLengthを返す
			return 元の文章での結果();
		}

		/// <summary>一致した部分を元の文章での位置に直す(置き換えで変った分を足す)</summary>
		private 検索結果 元の文章での結果() {
			// start_ and end_ are positions in the tagged text as it was before any replacement,
			// and adjust_ shifts the reported start into the current text. E.g. a tag-free hit at
			// 3 with length 2 whose characters map to 7 and 8 gives start_ 7 and end_ 9; with
			// adjust_ -1 it is reported at 6 with length 2.
			start_ = 位置_[match_.Index];
			// A zero-length hit has no last character, so its end equals its start.
			end_ = match_.Length == 0 ? start_ : 位置_[match_.Index + match_.Length - 1] + 1;
			return new 検索結果(start_ + adjust_,end_ - start_);
		}

		/// <summary>
		/// 検索に成功していれば、続きを検索する
		/// </summary>
		/// <returns>検索に成功した結果</returns>
		public 検索結果 Search() {
			if (match_ == null) return null;
			// NextMatch continues over the tag-free text of the first match, so each hit lies
			// after the previous one and its unreplaced positions can be shifted by the
			// accumulated adjust_.
			match_ = match_.NextMatch();
			if (match_ == null || ! match_.Success) {	// 検索に失敗したとき
				match_ = null;
				return null;
			}
			return 元の文章での結果();
		}

		/// <summary>
		/// 検索に成功していれば、検索結果を指定した文字列で置き換える
		/// </summary>
		/// <param name="target">置き換えに使う文字列</param>
		/// <returns>置き換え後の文章</returns>
		public virtual string Replace(string target) {
			if (match_ == null) return null;
			// Positions are pre-replacement, and adding adjust_ moves both ends into the current
			// text; e.g. original 10 to 13, after an earlier replacement that shortened the text
			// by 1, is spliced at 9 to 12.
			source_ =
				source_.Substring(0,start_ + adjust_) +
				target +
				source_.Substring(end_ + adjust_);
			// For example replacing a 3-char span with "ab" lowers adjust_ by 1.
			adjust_ += target.Length - (end_ - start_);
			return source_;
		}

		/// <summary>
		/// 検索の検索文字列<br>
		/// このクラスの使用者は使用できない
		/// </summary>
		public string 検索文字列 {
			get { return replacedString_; }
		}
		/// <summary>大文字小文字を同一視するか</summary>
		public bool IgnoreCase {
			// This is derived from the regex options, so it reports the case mode the regex was
			// actually built with.
			get { return ! ((regex_.Options & System.Text.RegularExpressions.RegexOptions.IgnoreCase) == 0); }
		}
		/// <summary>検索し、置き換えしていた文章</summary>
		public string Text {
			get { return source_; }
		}
		/// <summary>検索の状態を初期化する</summary>
		public void Clear() {
			// A null source_ makes Text null, which 検索置換 takes as the signal to supply a new text.
			match_ = null;
			source_ = null;
			adjust_ = 0;
		}
		/// <summary>置き換え中に文章が変化した文字数</summary>
		public int Adjust {
			get { return adjust_; }
		}
	}
	/// <summary>
	/// 検索・置換クラス<br>
	/// 正規表現をエスケープ処理した文字列をSystem.Text.RegularExpressions.Regexに指定する
	/// </summary>
	public class 検索置換_標準 : 検索置換RegexBase {
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="str">検索文字列</param>
		/// <param name="ignoreCase">大文字小文字を同一視する</param>
		internal 検索置換_標準(string str,bool ignoreCase)
			: base(new System.Text.RegularExpressions.Regex(
				System.Text.RegularExpressions.Regex.Escape(str),
				ignoreCase ? System.Text.RegularExpressions.RegexOptions.IgnoreCase : System.Text.RegularExpressions.RegexOptions.None),
				str) {
		}

		/// <summary>検索中の方法</summary>
		public override 検索モード Mode {
			get { return 検索モード.標準; }
		}
	}
	
	/// <summary>
	/// 検索・置換クラス<br>
	/// ワイルドカードの「*」「?」を、適切に正規表現に変換した文字列をSystem.Text.RegularExpressions.Regexに指定する
	/// </summary>
	public class 検索置換_ワイルドカード : 検索置換RegexBase {
		/// <summary>
		/// Both converters are built on first use and shared by all instances; they find the
		/// escaped forms \* and \? that Regex.Escape produces for the wildcard characters.
		/// </summary>
		private static System.Text.RegularExpressions.Regex AsteriskConverter;
		private static System.Text.RegularExpressions.Regex QuestionConverter;
		/// <summary>
		/// ワイルドカードの文字列を正規表現に変換する
		/// </summary>
		/// <param name="s">ワイルドカードで書かれた文字列</param>
		/// <returns>正規表現で書かれた文字列</returns>
		private static string Escape(string s) {
			string sOrg = s;
			if (AsteriskConverter == null)
				AsteriskConverter = new System.Text.RegularExpressions.Regex(@"\\\*",System.Text.RegularExpressions.RegexOptions.Compiled);
			if (QuestionConverter == null)
				QuestionConverter = new System.Text.RegularExpressions.Regex(@"\\\?",System.Text.RegularExpressions.RegexOptions.Compiled);

			s = System.Text.RegularExpressions.Regex.Escape(s);		// 正規表現のエスケープ処理をする
			string wildcardEscape = "*?";
			// Without * or ? the query is searched literally, as in 標準; this return also comes
			// before sOrg[0] is read, so an empty query never reaches it.
			if (sOrg.IndexOfAny(wildcardEscape.ToCharArray()) < 0) return s;	// ワイルドカード文字列じゃない

			// indexS and indexL are 0 or 1 when the first or last character is a wildcard and -1
			// otherwise; they decide greediness and boundary anchors below.
			int indexS = wildcardEscape.IndexOf(sOrg[0]);
			int indexL = wildcardEscape.IndexOf(sOrg[sOrg.Length - 1]);

			// any is one character that is not hiragana, punctuation, a space separator, a symbol
			// or an enclosing mark, so a wildcard cannot run across punctuation or into hiragana.
			string any = @"([^\p{IsHiragana}\p{Ps}\p{Pe}\p{Po}\p{Pi}\p{Pf}\p{Pc}\p{Pd}\p{Zs}\p{Sm}\p{Sc}\p{So}\p{Sk}\p{Me}])";

			bool asciiIsComeFirst = false;	// 検索文字列でアルファベットの方が漢字より多い時はtrue

			// The category returned for the query decides whether word-boundary anchors are added:
			// ENGLISH and ROMAJI add them, JAPANESE and CHINESE do not.
			JamaicanInterfaces.原語種 sourceLanguage = 対訳ファイラー.c舞城.原語種自動判別(sOrg);
			switch (sourceLanguage) {
				case JamaicanInterfaces.原語種.ENGLISH:
				case JamaicanInterfaces.原語種.ROMAJI:
					asciiIsComeFirst = true;
					break;
				case JamaicanInterfaces.原語種.JAPANESE:
				case JamaicanInterfaces.原語種.CHINESE:
					break;
				default:
						// For any other category letters are counted. A letter whose lowercase
						// form is lowercase has case (such as Latin) and counts in ahankaku;
						// caseless letters such as kanji or kana count in chankaku. More cased
						// letters means anchors are added.
						int ahankaku = 0;
						int chankaku = 0;
						for (int i = 0;i < sOrg.Length;i ++) {
							if (char.IsLetter(sOrg[i])) {
								if (char.IsLower(char.ToLower(sOrg[i]))) {
									ahankaku ++;
								}
								else {
									chankaku ++;
								}
						}
					}
					if (ahankaku > chankaku) {
						asciiIsComeFirst = true;
					}
					break;
			}


			// With no wildcard at either end, any becomes a class that excludes only spaces, 。、
			// and brackets, and * is lazy so it spans as little as possible; e.g. "a*b" stops at
			// the first b after a.
			if (indexS < 0 && indexL < 0) {					// 先頭にも最後にも「*」「?」は無い場合
				any = @"([^ 。、\p{Ps}\p{Pe}])";
				s = AsteriskConverter.Replace(s,any + "*?");				// 全ワイルドカードは最短一致
				s = QuestionConverter.Replace(s,any);						// ？は任意の1文字
			}
			else if (indexL >= 0) {							// 最後が「*」「?」の場合
				// A trailing wildcard is greedy, so e.g. "pre*" takes characters up to the next
				// space, punctuation or other excluded character.
				s = AsteriskConverter.Replace(s,any + "*");					// 全ワイルドカードを最長一致
				s = QuestionConverter.Replace(s,any);
			}
			else {													// 先頭だけが「*」「?」の場合
				s = AsteriskConverter.Replace(s,any + "*?");				// 全ワイルドカードは最短一致
				s = QuestionConverter.Replace(s,any);
			}

			if (asciiIsComeFirst) {
				// first needs a word boundary or no preceding letter, last a word boundary or no
				// following letter, so e.g. "cat" does not match inside "concatenate".
				string first = "(\\b|(?<![\\p{Lu}\\p{Ll}\\p{Lt}\\p{Lm}]))"; // 否定後読み
				string last = "(\\b|(?![\\p{Lu}\\p{Ll}\\p{Lt}\\p{Lm}]))"; // 否定先読み
				if (indexS < 0 && ! char.IsLetterOrDigit(sOrg[0])) first = ""; // \bと連結すると[?パワポ]がヒットしなくなるから
				if (indexL < 0 && ! char.IsLetterOrDigit(sOrg[sOrg.Length - 1])) last = ""; // \bと連結すると[ポイント?]がヒットしなくなるから
				s = first + s + last;					// 単語の境界で検索する
			}

			return s;
		}

		/// <summary>コンストラクタ</summary>
		/// <param name="str">検索文字列 ワイルドカードを含む文字列となる</param>
		/// <param name="ignoreCase">大文字小文字の違いを無視する</param>
		internal 検索置換_ワイルドカード(string str,bool ignoreCase)
			: base(new System.Text.RegularExpressions.Regex(
				Escape(str),
				ignoreCase ? System.Text.RegularExpressions.RegexOptions.IgnoreCase : System.Text.RegularExpressions.RegexOptions.None),
				str) {
		}

		/// <summary>検索中の方法</summary>
		public override 検索モード Mode {
			get { return 検索モード.ワイルドカード; }
		}
	}

	/// <summary>
	/// 検索・置換クラス<br>
	/// .NETの正規表現がそのままSystem.Text.RegularExpressions.Regexに指定できるのでコンストラクタは、標準のままである。
	/// </summary>
	public class 検索置換_正規表現 : 検索置換RegexBase {
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="str">検索文字列 .NETの正規表現</param>
		/// <param name="ignoreCase">大文字小文字の違いを同一視する</param>
		internal 検索置換_正規表現(string str,bool ignoreCase)
			: base(new System.Text.RegularExpressions.Regex(
				str,
				ignoreCase ? System.Text.RegularExpressions.RegexOptions.IgnoreCase : System.Text.RegularExpressions.RegexOptions.None),
				str) {
		}

		/// <summary>
		/// 検索に成功していれば、検索結果をtargetで置き換える。<br>
		/// 「$~」で検索結果で置き換える
		/// </summary>
		/// <param name="target">置き換えに使う文字列</param>
		/// <returns>置き換え後の文章</returns>
		public override string Replace(string target) {
			if (match_ == null) return null;
			// Result expands substitutions such as $1 or $& in target for this match; group values
			// come from the tag-free text the match was made on.
			string replacedstr = match_.Result(target);	// targetを置き換え文字列に変換してreplacedstrに代入する
			source_ =
				source_.Substring(0,start_ + adjust_) +
				replacedstr +
				source_.Substring(end_ + adjust_);
			// adjust_ uses the expanded string's length, not the length of target.
			adjust_ += replacedstr.Length - (end_ - start_);
			return source_;
		}

		/// <summary>検索中の方法</summary>
		public override 検索モード Mode {
			get { return 検索モード.正規表現; }
		}
	}
}
