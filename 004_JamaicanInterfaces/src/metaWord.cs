namespace JamaicanInterfaces {
	/// <summary>
	/// 単語を表すクラス
	/// </summary>
	public class metaWord {
		/// <summary>
		/// 実際の語
		/// </summary>
		public string word;

		/// <summary>
		/// 活用等を展開する前の語
		/// </summary>
		public string originalWord;

		/// <summary>
		/// 単語の始まる文字数
		/// </summary>
		public int start;

		/// <summary>
		/// 単語の長さ
		/// </summary>
		public int length;

		/// <summary>
		/// 単語を比較
		/// </summary>
		/// <param name="wd">単語</param>
		/// <returns>同じならtrue</returns>
		public virtual bool IsSame(metaWord wd) {
			if (wd == null) {
				return false;
			}
			
			// Delegates to the other word's string overload, so either word or originalWord of
			// this may match either form of wd.
			return wd.IsSame(this.word) ||
				this.originalWord != null && wd.IsSame(this.originalWord);
		}

		/// <summary>
		/// 単語と文字列を比較
		/// </summary>
		/// <param name="s">文字列</param>
		/// <returns>同じならtrue</returns>
		public virtual bool IsSame(string s) {
			if (s == null) {
				return false;
			}
			
			// Comparison ignores case; originalWord is only tried when it is set.
			return string.Compare(this.word, s, true) == 0 ||
				this.originalWord != null && string.Compare(this.originalWord, s, true) == 0;
		}

		public bool 無視単語 = false;
		/// <summary>
		/// Starts at int.MaxValue so any measured distance counts as nearer.
		/// </summary>
		public int サーチ文字列からの距離 = int.MaxValue;

		public metaWord() {
		}

		/// <summary>
		/// Copy constructor: copies every field, so mw must not be null.
		/// </summary>
		public metaWord(metaWord mw) {
			word = mw.word;
			originalWord = mw.originalWord;
			start = mw.start;
			length = mw.length;
			無視単語 = mw.無視単語;
			サーチ文字列からの距離 = mw.サーチ文字列からの距離;

		}

	}
}
