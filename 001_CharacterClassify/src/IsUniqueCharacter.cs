namespace CharacterClassify
{
	partial class CodeCheckTable
	{
		public CodeCheckTable() {}
	};

	/// <summary>
	/// 	<para>中日韓文字のみ判定する。最近のC#で言う所の、CJK Unified Ideographic文字のみ。</para>
	/// </summary>
	public class IsUniqueCharacter
	{
		public const uint UNKNOWN_LANGUAGE = 0;			/// <summary>言語不明。</summary>
		public const uint CHINESE_STRING = 1;			/// <summary>中文。</summary>
		public const uint JAPANESE_STRING = 2;			/// <summary>日本語。</summary>
		public const uint KOREAN_STRING = 4;			/// <summary>韓国語。</summary>
		/// <summary>
		/// This high bit sits apart from the language bits 1, 2 and 4. Mask it off before comparing
		/// the result with a language constant.
		/// </summary>
		public const uint LANGUAGE_IS_MAYBE = 0x80000000;	/// <summary>曖昧な言語です。ビット(CHINESE_STRING|JAPANESE_STRING|KOREAN_STRING)で言語を指定してね♪</summary>

		/// <summary>
		/// CJK Unified Ideographic文字かどうか返す。
		/// <para>の割には、CJK文字としてないモノが入ってたりする。</para>
		/// </summary>
		/// <param name="ch">中日韓共通の文字コードの何れかが入る。</param>
		/// <returns>確実にそうだった場合のみtrue。</returns>
		public static bool isChineseUniqueHanzi(char ch)
		{
			// The table is indexed by the 16-bit char itself. A surrogate half is looked up as its
			// own code unit and never combined with its pair.
			return ((CodeCheckTable.checkTable_[ch] & CHINESE_STRING) == 0) ? false : true;
		}

		/// <summary>
		/// 		<para>！！！isChineseUniqueHanziの別名です！！！</para>
		/// 		<para>中国語って、繁体字だろうと簡体字だろうと、Hanzi。</para>
		/// <para>型の問題。charは16bitの型です。C#はUNICODE－UTF16のために、surrogateコードが文字として偽装しないように中身はchar型16bitで渡ってくるから、それを解釈しちゃ駄目なのでcharまでしか受け取れません。</para>
		/// </summary>
		public static bool isChineseCharacter(char ch)
		{
			return IsUniqueCharacter.isChineseUniqueHanzi(ch);
		}

		/// <summary>
		/// 日本カタカナ文字ならtrue
		/// </summary>
		/// <param name="ch"></param>
		/// <returns></returns>
		public static bool isJapaneseKana(char ch)
		{
			// Kana and Hangul use high table bits so they never overlap the language bits 1, 2 and
			// 4 used by the unique-kanji checks.
			return ((CodeCheckTable.checkTable_[ch] & 0x01000000u) == 0) ? false : true;
		}

		/// <summary>
		/// 中国起源の漢字以外の、日本漢字である場合にtrue。
		/// <para>との仕様だったんだけど、実際は日本独自の漢字の判定だった。</para>
		/// </summary>
		/// <param name="ch"></param>
		/// <returns></returns>
		public static bool isJapaneseUniqueKanji(char ch)
		{
			return ((CodeCheckTable.checkTable_[ch] & JAPANESE_STRING) == 0) ? false : true; 
		}

		/// <summary>
		/// 日本語の何かの文字である場合にtrue。
		/// </summary>
		/// <param name="ch"></param>
		/// <returns></returns>
		public static bool isJapaneseCharacter(char ch)
		{
			return IsUniqueCharacter.isJapaneseUniqueKanji(ch) || IsUniqueCharacter.isJapaneseKana(ch);
		}

		/// <summary>
		/// 韓国のハングル文字ならtrue
		/// </summary>
		/// <param name="ch"></param>
		/// <returns></returns>
		public static bool isKoreanHangul(char ch)
		{
			return ((CodeCheckTable.checkTable_[ch] & 0x02000000u) == 0) ? false : true;
		}

		/// <summary>
		/// 	<para>中国起源で無い漢字で、韓国起源のハンジャな漢字ならtrue</para>
		/// </summary>
		/// <param name="ch"></param>
		/// <returns></returns>
		public static bool isKoreanUniqueHanja(char ch)
		{
			return ((CodeCheckTable.checkTable_[ch] & KOREAN_STRING) == 0) ? false : true;
		}

		/// <summary>
		/// 韓国起源の文字ならtrue。
		/// </summary>
		/// <param name="ch"></param>
		/// <returns></returns>
		public static bool isKoreanCharacter(char ch)
		{
			return IsUniqueCharacter.isKoreanUniqueHanja(ch) || IsUniqueCharacter.isKoreanHangul(ch);
		}

		/// <summary>
		/// 比較して一番大きな値を返す。
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <param name="z"></param>
		/// <returns></returns>
		private static int getMaxNumber(int x, int y, int z)
		{
			// On equal values the earlier argument is kept, but callers only compare the value, so
			// order does not matter.
			if (y > x) x = y;
			if (z > x) x = z;
			return x;
		}

		/// <summary>
		/// 	<para>文字列がどの言語なのかを返す。</para>
		/// 	<para>完全に言語を見破ることは出来ないので、
		/// 	どのぐらい確実に見破りたいかをmaxCheckCharacterで指定する。</para>
		/// </summary>
		/// <param name="s">判定したい文字列を入れる。</param>
		/// <param name="maxCheckCharacter">
		/// 判定する最高文字数を入れる。
		/// 1文字ならば1文字目のみで判定を行い、
		/// 10文字ならば10文字目までの判定を行う。
		/// 0以下を入れた場合のみint.MaxValueで埋め尽くすまで判定をする。
		/// </param>
		/// <param name="minCharacterCount">
		/// 最低判定する文字数。
		/// </param>
		/// <param name="minCharacterRatio">最低判定する文字数の割合。文字列全体から見てどの程度の数を最低で数えるか。</param>
		/// <returns>
		/// (LANGUAGE_IS_MAYBEが立っていた場合、引っかかっていない言語が絡んでいる場合があるって事。
		/// LANGUAGE_IS_MAYBEはビットフラグなので、言語を見る時は必ずマスクして取り除く事。
		/// 言語の組合せは(CHINESE_STRING|JAPANESE_STRING|KOREAN_STRING)だから忘れないで)
		///		CHINESE_STRING　　　 ：のみ中日韓にで使える文字を使っている。
		///		JAPANESE_STRING　　　：のみ日本で使える文字を使っている。
		///		KOREAN_STRING　　　　：のみ韓国で使える文字を使っている。
		///		CHINESE_STRING|JAPANESE_STRING　：中日(日中)で使える文字を使っている。
		///		CHINESE_STRING|KOREAN_STRING　　：中韓で使える文字を使っている。
		///		JAPANESE_STRING|KOREAN_STRING　　：日韓で使える文字を使っている。
		///		UNKNOWN_LANGUAGE：非言語文字を使っている。
		/// </returns>
		public static uint getStringLanguage(string s, int maxCheckCharacter, int minCharacterCount, int minCharacterRatio)
		{
			if (string.IsNullOrEmpty(s))
				return UNKNOWN_LANGUAGE;

			if (minCharacterRatio < 0)
				minCharacterRatio = 0;
			if (minCharacterRatio > 100)
				minCharacterRatio = 100;
			// Clamping here keeps check_end_ within the string, so s[i] cannot go out of range.
			if (minCharacterCount > s.Length)
				minCharacterCount = s.Length;
			// Zero or less means no match limit, so the scan is bounded only by check_end_.
			if (maxCheckCharacter <= 0)
				maxCheckCharacter = int.MaxValue;

			// Scan length is the ratio share of the string, raised to minCharacterCount if
			// smaller. Length 50 at ratio 20 gives 10, and with minCharacterCount 15 it becomes
			// 15. Both inputs are clamped above, so it never passes s.Length.
			int check_end_ = s.Length * minCharacterRatio / 100;
			if (check_end_ < minCharacterCount)
				check_end_ = minCharacterCount;
			int chinese_ = 0;
			int japanese_ = 0;
			int korean_ = 0;
			// The limit counts matches, not characters read. Characters that match no language
			// never move toward maxCheckCharacter. One character matching two languages adds two.
			for (int i = 0; i < check_end_ && (chinese_ + japanese_ + korean_) < maxCheckCharacter; i++)
			{
				char ch = s[i];
				if (IsUniqueCharacter.isChineseCharacter(ch))
					chinese_++;
				if (IsUniqueCharacter.isJapaneseCharacter(ch))
					japanese_++;
				if (IsUniqueCharacter.isKoreanCharacter(ch))
					korean_++;
			}

			int max_ = IsUniqueCharacter.getMaxNumber(chinese_, japanese_, korean_);
			uint success_ = UNKNOWN_LANGUAGE;
			// Nothing matched in the scanned range, so no language bits and no LANGUAGE_IS_MAYBE
			// are set.
			if (max_ == 0)
				return 0;
			// These are not exclusive, so a tie sets more than one language bit. Equal Chinese and
			// Japanese counts give CHINESE_STRING|JAPANESE_STRING.
			if (max_ == chinese_)
				success_ |= CHINESE_STRING;
			if (max_ == japanese_)
				success_ |= JAPANESE_STRING;
			if (max_ == korean_)
				success_ |= KOREAN_STRING;

			// Any language that was found but did not reach the top count sets LANGUAGE_IS_MAYBE.
			// For example, counts of 5 Japanese and 2 Korean give
			// JAPANESE_STRING|LANGUAGE_IS_MAYBE.
			if (max_ != chinese_ && chinese_ != 0)
				success_ |= LANGUAGE_IS_MAYBE;
			if (max_ != japanese_ && japanese_ != 0)
				success_ |= LANGUAGE_IS_MAYBE;
			if (max_ != korean_ && korean_ != 0)
				success_ |= LANGUAGE_IS_MAYBE;

			return success_;
		}

		/// <summary>
		/// 文字列がどの言語なのかを返す。
		/// 文字列の最初から最後までを対象にして言語を判定します。
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		public static uint getStringLanguage(string s)
		{
			// Ratio 100 with no match limit scans every character of s.
			return IsUniqueCharacter.getStringLanguage(s, 0, 0, 100);
		}
	};
};
