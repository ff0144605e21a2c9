using JamaicanInterfaces;

using CharacterClassify;

namespace 対訳ファイラー
{
	public class c舞城
	{
		protected static c舞城 inst;

		public c舞城()
		{
		}


		public static c舞城 Instance {
			get {
				if( inst == null ) inst=new c舞城();
				return inst;
			}
		}

		/// <summary>
		/// Picks a word breaker from the script detected in the text. Only 漢字 gets the
		/// one-character-per-kanji breaker.
		/// </summary>
		public static WordBreaker この文章に合ったwordBreakerの手配をお願いします(string 原文) {
			原語種 type= 原語種自動判別(原文);
			return wordBreakerの手配をお願いします( type );
		}

		/// <summary>
		/// Once set to anything other than 指定なし, this overrides detection for every call, because
		/// the field is static.
		/// </summary>
		protected static 原語種 デフォルト = 原語種.指定なし;
		public static WordBreaker wordBreakerの手配をお願いします(原語種 対象の原語) {
			WordBreaker r;
			switch(対象の原語) {
				case 原語種.韓国語:
					r=new JapaneseWordBreaker();
					break;
				case 原語種.英語:
					r=new JapaneseWordBreaker();
					break;
				case 原語種.漢字:
					r=new c一漢字一単語WordBreaker();
					break;
				case 原語種.タミール語:
					r=new JapaneseWordBreaker();
					break;
				case 原語種.指定なし:
					r=new JapaneseWordBreaker();
					break;
				default:
					r=new JapaneseWordBreaker();
					break;
			}
			return r;
		}

		public void デフォルトの原語種(原語種 デフォルト用) {
			c舞城.デフォルト = デフォルト用;
		}

		public static 原語種 原語種自動判別(string s) {
			if( c舞城.デフォルト != 原語種.指定なし ) return c舞城.デフォルト;
			// Both the plain code and the code with its high bit set map to the same language.
			uint lang=IsUniqueCharacter.getStringLanguage(s);
			switch(lang) {
				case 1:
				case 0x80000001:
					return 原語種.漢字;
				case 2:
				case 0x80000002:
					return 原語種.英語;
				case 4:
				case 0x80000004:
					return 原語種.タミール語;
				default:
					return 原語種.指定なし;
			}
		}
	}
}
