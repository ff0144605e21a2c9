using System;
using System.Collections;

using JamaicanInterfaces;

namespace 対訳ファイラー
{
	/// <summary>
	/// wordBreaker の概要の説明です。
	/// </summary>
	/// 
	public class wordBreakerCore
	{
		/// <summary>
		/// punc must stay the same as CComplexMatch.punc so that search words and broken words
		/// split the same way.
		/// </summary>
		public const int maxWords = 1000;
		public const string punc = "　 ,./<>?\\_]}:*;+[{@`|^~-=)('&%$#\"!。・、";

		protected ArrayList _metaWords;
		protected string original;
		public int Count;
		public int carretPos;

		protected string sel;
		protected int selTop;
		protected int selEnd;

		/// <summary>
		/// Returns a new array on each call, and any entry that is not a metaWord comes back as
		/// null.
		/// </summary>
		public virtual metaWord[] metaWords {
			get {
				metaWord[] r = new metaWord[_metaWords.Count];
				for(int i=0;i<_metaWords.Count;i++) {
					if( _metaWords[i] is metaWord ) {
						r[i] = (metaWord)_metaWords[i];
					} else {
						r[i]=null;
					}
				}
				return r;
			}
		}
		public metaWord this[int index] {
			get {
				return (metaWord)_metaWords[index];
			}
		}

		/// <summary>
		/// Casts every entry to metaWord, so it throws if raw strings were added by
		/// JapaneseWordBreaker.Split(string,int,int).
		/// </summary>
		public virtual string [] words {
			get {
				string [] r = new string[_metaWords.Count];
				for(int i=_metaWords.Count-1;i>=0;i--) {
					r[i]=((metaWord)this[i]).word;
				}
				return r;
			}
		}

		public wordBreakerCore()
		{
			_metaWords = new ArrayList();
		}

		/// <summary>
		/// If no separator follows, this returns Length.
		/// </summary>
		public virtual int kugiri(string 原文,int pos)
		{
			int r=原文.IndexOfAny(punc.ToCharArray(),pos);
			if( r<0 ) return 原文.Length;
			return r;
		}

		public virtual int 文字カレットのある単語のインデックス {
			get {
				return carretPos;
			}
		}

		public virtual int サーチの対象となる最初の単語のインデックス {
			get {
				return selTop;
			}
		}

		public virtual int サーチの対象となる終わりの単語のインデックス {
			get {
				return selEnd;
			}
		}

		/// <summary>
		/// A separator gives y==x, which skips one character. A word runs from x to the next
		/// separator or script change, and carretPos is set to the word whose range contains the
		/// caret, with both ends counted.
		/// </summary>
		public virtual void Split(string 原文,int carret) {
			original=原文;
			int x=0;
			int y=x;
			Count=0;
			while( x>=0 ) {
				y=kugiri(原文,x);
				if( y == x ) {
					x=x+1;
					if( x>=原文.Length ) {
						return;
					}
					continue;
				} else {
					if( x<= carret && carret <= y ) {
						carretPos = Count;
					}
					AddMetaWord( x,y );
					Count=Count+1;
					x=y;
				}
			}
		}

		/// <summary>
		/// Undoes a doubled final consonant left after a suffix is cut. For example, "stopp"
		/// becomes "stop", while "fall" and "miss" are left alone. A word shorter than 3
		/// characters is left alone.
		/// </summary>
		private static string TT(string wd)
		{
			if( wd.Length < 3 ) return wd;
			if( wd[wd.Length-1] != wd[wd.Length-2]) return wd;
			if( "lsfaeiouywqvz".IndexOf(wd[wd.Length-1]) >= 0 ) return wd;
			if( "aiueo".IndexOf(wd[wd.Length-3]) >= 0 ) return wd.Substring(0,wd.Length-1);
            return wd;
		}

			
		/// <summary>
		/// A rough English stemmer. Words shorter than 4 characters are returned unchanged. "-ing" is
		/// removed only when the word is longer than 5, "-ies" and "-ied" when it is longer than 4,
		/// so "tries" becomes "try".
		/// </summary>
		public static string Normalize(string wd)
		{
			string a;
			if(wd==null) return null;
			if( wd.Length < 4 ) return wd;
			if( wd.Length > 5 && wd.EndsWith("ing") ) {
			    wd = wd.Substring(0,wd.Length-3);
				a=TT(wd);
				return a;
			}
			if( wd.Length > 4 && wd.EndsWith("ies") ) {
				wd=wd.Substring(0,wd.Length-3)+"y";
				a=wd;
				return a;
			}
			if( wd.Length > 4 && wd.EndsWith("ied") ) {
				wd=wd.Substring(0,wd.Length-3)+"y";
				a=wd;
				return a;
			}
			// "-ed" and "-es" are both cut, so "boxes" becomes "box" and "noted" becomes "not".
			// WbcAddEMetaWord below covers the lost "e".
			string t=wd.Substring(wd.Length-2,2);
			if(  t=="ed" || t=="es" ) {
				a=TT(wd.Substring(0,wd.Length-2));
				return a;
			}
			// 複数形
			if( wd.EndsWith("s") && t != "ss") {
				a=wd.Substring(0,wd.Length-1);
				return a;
			}
			// Drops a trailing katakana long-vowel mark, so "サーバー" and "サーバ" match.
			if( wd.EndsWith("ー")) {
				a=wd.Substring(0,wd.Length-1);
				return a;
			}
			return wd;
		}

        /// <summary>
        /// Same rules as the string overload. Cases that may have removed an "e" return
        /// WbcAddEMetaWord, which also matches word+"e".
        /// </summary>
        public static metaWord Normalize(metaWord wd)
		{
			metaWord r;
			if((object)wd==null) return null;
			if( wd.word.Length < 4 ) return wd;
			if( wd.word.Length > 5 && wd.word.EndsWith("ing") ) {
				r=new WbcAddEMetaWord(wd);
				r.word=TT(wd.word.Substring(0,wd.word.Length-3));
				return r;
			}
			if( wd.word.Length > 5 && wd.word.EndsWith("ies") ) {
				r=new metaWord(wd);
				r.word=wd.word.Substring(0,wd.word.Length-3)+"y";
				return r;
			}
			if( wd.word.Length > 5 && wd.word.EndsWith("ied") ) {
				r=new metaWord(wd);
				r.word=wd.word.Substring(0,wd.word.Length-3)+"y";
				return r;
			}
			string t=wd.word.Substring(wd.word.Length-2,2);
			if(  t=="ed" || t=="es" ) {
				r=new WbcAddEMetaWord(wd);
				r.word=TT(wd.word.Substring(0,wd.word.Length-2));
				return r;
			}
			// 複数形
			if( wd.word.EndsWith("s") && t != "ss") {
				r=new metaWord(wd);
				r.word=wd.word.Substring(0,wd.word.Length-1);
				return r;
			}
			if( wd.word.EndsWith("ー")) {
                r=new metaWord(wd);
				r.word=wd.word.Substring(0,wd.word.Length-1);
				return r;
			}
			return wd;
		}
		public void Clear()
		{
			_metaWords.Clear();
			original=null;
			Count=0;
			carretPos=0;
			sel=null;
			selTop=0;
			selEnd=0;
		}

		protected void AddMetaWord(int start,int end)
		{
			int len=end-start;
			metaWord mw=new metaWord();
			mw.word=original.Substring(start,len);
			mw.start=start;
			mw.length=len;
			if( len>0 ) {
				// Words that start with hiragana or an unclassified character are marked to be
				// ignored.
				JapaneseWordBreaker.LangContext lc=JapaneseWordBreaker.WhichLang(mw.word[0]);
				mw.無視単語 = (lc==JapaneseWordBreaker.LangContext.Hira || lc==JapaneseWordBreaker.LangContext.None);
			}
			_metaWords.Add(mw);
		}

		/// <summary>
		/// Splits original from start up to end, but a word that begins before end may run past it.
		/// It returns the position where splitting stopped, so the next part continues from there.
		/// </summary>
		protected int SplitSubstring(int start,int end,int carret)
		{
			int y=start;	// 終了地点
			while( start >=0 ) {
				if( start>=end ) {
					break;
				}
				y=kugiri(original,start);
				if( y == start ) {
					start=start+1;
					if( start >= original.Length ) {
						break;
					}
					continue;
				} else {
					if( start<= carret && carret <= y ) {
						carretPos = Count;
					}
					AddMetaWord( start,y );
					Count=Count+1;
					start=y;
				}
			}
			return y;
		}

		/// <summary>
		/// The text is split in three parts: before the caret, the selection, and after. selTop is
		/// the first selected word's index, and selEnd is one past the selection's last word.
		/// </summary>
		public virtual void Split(string 原文,int カレット,int cursorPos,string expli)
		{
			// 最初に、カレットを境に前後に分ける

			original=原文;

			string before=原文.Substring(0,カレット);

			int expli_len=0;
			string actually_selected=null;
			if( expli!=null ) {
				expli_len=expli.Length;
				// expli must fit inside 原文 starting at カレット, or Substring throws.
				actually_selected=原文.Substring(カレット,expli.Length);
			}

			string after=原文.Substring(カレット+expli_len);

			Count=0;
			int end;
			
			// ＢＥＦＯＲＥ部分
			end=SplitSubstring(0,カレット,cursorPos);

			selTop=Count;	// 選択された単語

			// ＭＩＤＤＬＥ部分
			end=SplitSubstring(end,カレット+expli_len,cursorPos);

			selEnd=Count;	// 選択された単語の次の単語
			
			// ＡＦＴＥＲ部分
			end=SplitSubstring(end,原文.Length,cursorPos);
		}

		public virtual void Split(string 原文)
		{
			Split(原文,0);
		}

		public void Normalize()
		{
			for(int i=0;i<Count;++i) {
				metaWord cr=_metaWords[i] as metaWord;
				if( (object)cr !=null ) {
					_metaWords[i]=wordBreakerCore.Normalize(cr);
				}
			}
		}

		/// <summary>
		/// Ignored words are blanked but stay in the list, so indexes do not change. carretPos
		/// moves back by the run of ignored words that ends at it.
		/// </summary>
		public void Remove無視単語()
		{
			int i;
			int skipcount=0;
			for(i=0;i<_metaWords.Count;++i) {
				metaWord m=(metaWord)_metaWords[i];
				if( m.無視単語 ) {
					m.word=String.Empty;
					++skipcount;
				} else {
					skipcount=0;
				}	
				if( i==carretPos ) carretPos-=skipcount;
			}
			// If carretPos becomes negative, it moves to the first word that is not ignored, or to
			// 0 when every word is ignored.
			if( carretPos <0 ) {
			   for(i=0;i<_metaWords.Count;++i) {
					if( ! ((metaWord)_metaWords[i]).無視単語 ) {
						carretPos=i;
						break;
					}
				}
				if( carretPos<0 ) carretPos=0;
			}
		}

		/// <summary>
		/// Every entry in tails must have the length of tails[0]. Returns that length when losrc
		/// starts with one of them and the first word is at least that long. Otherwise it returns
		/// 0.
		/// </summary>
		public static int 語尾チェック(string losrc,string[] tails)
		{
			int len=tails[0].Length;
			if( len > losrc.Length ) return 0;
			string s=losrc;
			if( s.Length < len ) return 0;
			string t;
			int x = s.IndexOfAny(punc.ToCharArray());
			if( x==0 ) return 0;
			if( x<0 ) x=s.Length;
			if( x>=len ) s=s.Substring(0,x);
			else return 0;

			if( s.Length >= len ) {
				t = s.Substring(0,len);
				for(int i=0;i<tails.Length;++i ) {
					if( t==tails[i] ) return len;
				}
			}
			return 0;
		}

		
		// 一、さらに除去できる語尾があればその長さを返す。
		// 二、なければ 0 を返す。
		public static int 尻尾のながさ(string losrc,int start)
		{
			int x;
			int now_len=0;

			if( losrc == null ) return 0;
			if( losrc.Length < start ) return 0;

			if( losrc.Length <1 ) return 0;

			string target;

			string[] compares;

			target=losrc.Substring(start);
			compares=new string[]{"es","ed"};
			x=語尾チェック(target,compares);
			if( x>0 ) {
				return x+now_len;
			}
			compares=new string[]{"ies","ied","ing"};
			x=語尾チェック(target,compares);
			if( x>0 ) {
				return x+now_len;
			}
			compares=new string[]{"s","ー"};
			x=語尾チェック(target,compares);
			if( x>0 ) {
				return x+now_len;
			}

			return 0;
		}

		/// <summary>
		/// Lets a stem made by removing an "e"-losing suffix also match stem+"e", ignoring case.
		/// For example, "not" from "noted" also matches "note".
		/// </summary>
		class WbcAddEMetaWord : metaWord
		{
			public WbcAddEMetaWord() {}
			public WbcAddEMetaWord(metaWord wb) : base(wb) {
				originalWord = wb.word;
			}
			public override bool IsSame(metaWord wd)
			{
				if((object)wd==null) return false;
				if( base.IsSame(wd) ) return true;
				return wd.IsSame(word+"e");
			}
			public override bool IsSame(string s)
			{
				if(s==null) return false;
				if( base.IsSame(s) ) return true;
				return (0==String.Compare(word+"e",s,true));
			}
   		}
	}

	public class JapaneseWordBreaker : wordBreakerCore,WordBreaker
	{
		public enum wordBreakContext {
			文字種なし,  言語が違う, 区切り文字
		}

		public enum LangContext {
			None, Euro, Kanji, Korea, Hira, Kata, HanKata, Tamil, Arabic
		}
		private LangContext wbc;
		public int selectedStartPos;

		/// <summary>
		/// Ranges are checked in order, so everything below 0x500 counts as Euro before the other
		/// ranges are tried. Full-width forms from 0xFF00 to 0xFF5F return None.
		/// </summary>
		public static 対訳ファイラー.JapaneseWordBreaker.LangContext WhichLang(char x)
		{
			if( x<0x500 ) return 対訳ファイラー.JapaneseWordBreaker.LangContext.Euro;
			if( 0xFB00 <= x && x <= 0xFB06 ) return 対訳ファイラー.JapaneseWordBreaker.LangContext.Euro;
			if( 0x2000 <= x && x <= 0x303f ) return 対訳ファイラー.JapaneseWordBreaker.LangContext.None;

			if( 0x3040 <= x && x < 0x3094 ) return 対訳ファイラー.JapaneseWordBreaker.LangContext.Hira;
			if( 0x30a1 <= x && x <= 0x30fe ) return 対訳ファイラー.JapaneseWordBreaker.LangContext.Kata;
			if( 0xAC00 <= x && x <= 0xD7A3 ) return 対訳ファイラー.JapaneseWordBreaker.LangContext.Korea;
			if( 0x0900 <= x && x <= 0x10F6 ) return 対訳ファイラー.JapaneseWordBreaker.LangContext.Tamil;
			if( 0xFB13 <= x && x <= 0xFB17 ) return 対訳ファイラー.JapaneseWordBreaker.LangContext.Tamil;
			if( 0x05d0 <= x && x <= 0x6fa ) return 対訳ファイラー.JapaneseWordBreaker.LangContext.Arabic;
			if( 0xFB20 <= x && x <= 0xFDFB ) return 対訳ファイラー.JapaneseWordBreaker.LangContext.Arabic;
			if( 0xFE70 <= x && x <= 0xFEFC ) return 対訳ファイラー.JapaneseWordBreaker.LangContext.Arabic;
			
			if( 0x4E00 <= x && x <= 0x9FA5 ) return 対訳ファイラー.JapaneseWordBreaker.LangContext.Kanji;
			if( 0xF900 <= x && x <= 0xFC49 ) return 対訳ファイラー.JapaneseWordBreaker.LangContext.Kanji;
			if( 0xFF60 <= x && x <= 0xFF9F ) return 対訳ファイラー.JapaneseWordBreaker.LangContext.HanKata;
			return 対訳ファイラー.JapaneseWordBreaker.LangContext.None;
		}
		/// <summary>
		/// A word ends at a separator or where the script changes. Returns pos when a word cannot
		/// start at pos.
		/// </summary>
		public override int kugiri(string 原文,int pos)
		{
			int realend = 原文.IndexOfAny(punc.ToCharArray(),pos);
			if( realend < 0 ) {
				realend = 原文.Length;
			}
			if( realend==pos ) return pos;
			wbc=WhichLang(原文[pos]);
			if( wbc==対訳ファイラー.JapaneseWordBreaker.LangContext.None ) return pos;	// 言語指定なし
			if( realend==pos ) return pos;
			int i;
			for(i=pos+1;i<realend;++i) {
				if( wbc!=WhichLang(原文[i]) ) {
					return i;
				}
			}
			return i;
		}
		/// <summary>
		/// Finds where the next word starts after pos. A kanji always starts a new word, and spaces
		/// are skipped. Returns -1 at the end of the string.
		/// </summary>
		public int findTop(string str,int pos)
		{
			if( pos>=str.Length ) return -1;
			char c=str[pos];

			{
				string spc=" 　";
				if( spc.IndexOf(c)>=0 ) {
					while(spc.IndexOf(c)>=0) {
						pos++;
						if( pos>=str.Length ) return -1;
						c=str[pos];
					}
					return pos;
				}
			}

			if( punc.IndexOf(c) >= 0 ) {
				pos++;
				if( pos == str.Length ) return -1;
				return pos;
			}

			対訳ファイラー.JapaneseWordBreaker.LangContext lc = WhichLang(c);
			do {
				pos++;
				if( pos>=str.Length ) return -1;
				c=str[pos];
				対訳ファイラー.JapaneseWordBreaker.LangContext cc = WhichLang(c);
				if( cc==対訳ファイラー.JapaneseWordBreaker.LangContext.Kanji ) return pos;
				if( lc!=cc ) return pos;
			} while(punc.IndexOf(c) < 0);
			{
				string spc=" 　";
				if( spc.IndexOf(c)>=0 ) {
					return findTop(str,pos);
				}
			}
			return pos;

		}
		public virtual void Split(string 原文,int carret,int selectedStart)
		{
			original=原文;
			int x=0;
			int y=x;
			Count=0;
			while( x>=0 ) {
				y=kugiri(原文,x);
				if( y == x ) {
					x=x+1;
					if( x>=原文.Length ) {
						return;
					}
					continue;
				} else {
					if( x<= carret && carret <= y ) {
						carretPos = Count;
					}
					if( x<= selectedStart && selectedStart <= y ) {
						selectedStartPos = Count;
					}
					// Adds raw strings, not metaWord objects.
					_metaWords.Add(原文.Substring( x,y-x ));
					Count=Count+1;
					x=y;
				}
			}
		}

		/// <summary>
		/// Moves the caret forward past leading separator characters in the selection.
		/// </summary>
		public static int getStartIndex(string selectedText, int carretPos) 
		{
			if(selectedText == null) return carretPos;
			int x=0;
			while(selectedText.IndexOfAny(punc.ToCharArray(),x) == x) {
				++carretPos;
				++x;
			}
			return carretPos;
		}
	}

	/// <summary>
	/// c一漢字一単語WordBreaker の概要の説明です。
	/// </summary>
	public class c一漢字一単語WordBreaker : JapaneseWordBreaker
	{
		protected int _caretWordEnd;
		public int caretWordEnd { get { return _caretWordEnd; } }


		public c一漢字一単語WordBreaker()
		{
		}


		/// <summary>
		/// Each kanji is a word of its own. Other characters follow the script-run rule.
		/// </summary>
		public override int kugiri(string 原文,int pos)
		{
			if( pos<0 ) return pos;
			if( pos>= 原文.Length ) return pos;
			LangContext lc=WhichLang(原文[pos]);
			if( lc==LangContext.Kanji ) {
				return pos+1;
			}
			return base.kugiri(原文,pos);
		}
	}
}
