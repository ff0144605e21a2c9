/*
 * Shows one bilingual pair at a time in two rich text boxes: the scroll bar's value is the pair
 * index, and PageUp/PageDown in either box move it by one. Every change of index redraws both
 * boxes and recolours search hits in the source box, including the reset to 0 when a new pair set
 * is loaded. Colouring runs in one of three modes. The first is a plain word list that tolerates
 * English endings, the second uses per-word distances from a phrase search, and the third uses
 * character ranges from a sentence search. Assigning phrase or sentence results switches to that
 * mode, and setting a new word list switches back.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using 対訳ファイラー;
using 拡がる対訳;

using JamaicanInterfaces;
using System.Runtime.InteropServices;

namespace 過去問ユニット
{
	/// <summary>
	/// taikon_list の概要の説明です。
	/// </summary>
	public class cインスタント過去問
	{
		RichTextBox	原語表示;
		RichTextBox 訳語表示;
		ScrollBar	scroll;
		c拡張用語集 対訳;
		英語の語尾変化比較 Ecomp;
		/// <summary>
		/// Search terms for word-list mode; index 0 is the main term and is drawn blue, the rest
		/// green.
		/// </summary>
		string[]	着色単語;
		/// <summary>
		/// Source file name for each pair, indexed by the same scroll position as the pairs; an
		/// entry may be null.
		/// </summary>
		string[] filename;
		/// <summary>
		/// Base status text; when the shown pair has a known source file, the file name is appended
		/// on a second line.
		/// </summary>
		string status_set;
		public bool IsPartly;

		/// <summary>
		/// Chosen from the first pair's source text in 対訳設定; word-list colouring splits both the
		/// shown text and each term with it.
		/// </summary>
		JamaicanInterfaces.WordBreaker wb_;

		private SentenceInfo[] sentenceInfo_;

		private SentenceSearchResult[] ssr_;

		private enum Mode 
		{
			OriginalMode,
			SentenceSearchMode,
			PhraseSearchMode,
		}
		private Mode mode_ = Mode.OriginalMode;
		public cインスタント過去問( RichTextBox x原語表示, RichTextBox x訳語表示, ScrollBar xscroll )
		{
			原語表示 = x原語表示;
			訳語表示 = x訳語表示;

			原語表示.KeyDown += new KeyEventHandler(this.原語表示_KeyDown);
			訳語表示.KeyDown += new KeyEventHandler(this.原語表示_KeyDown);

			scroll = xscroll;
			scroll.ValueChanged += new EventHandler(this.例文スクロール);
			// With LargeChange 1 a WinForms scroll bar can reach its Maximum, so Maximum = Count-1
			// makes the last pair reachable.
			scroll.LargeChange = 1;
			scroll.SmallChange = 1;
			// Runs before Ecomp exists; this works only because a null set returns early after
			// blanking both boxes and disabling the bar.
			対訳設定( null );
			Ecomp = new 対訳ファイラー.英語の語尾変化比較();
		}

		public void 対訳設定( c拡張用語集 x用語集 )
		{
			対訳 = x用語集;
			if( 対訳 == null || 対訳.Count <= 0 )
			{
				scroll.Value = 0; scroll.Maximum = 0; scroll.Enabled = false;
				原語表示.Text = ""; 訳語表示.Text = ""; return ;
			}

			wb_ = c舞城.この文章に合ったwordBreakerの手配をお願いします( 対訳.get用語対(0).原語 );

			if( 対訳.Count < 2 ) 
			{ scroll.Maximum = 0; scroll.Enabled = false; }
			else 
			{ scroll.Maximum = 対訳.Count-1; scroll.Enabled = true; }

			// Moving a non-zero value back to 0 raises ValueChanged, so 例文スクロール shows and colours
			// pair 0. Returning here avoids doing that twice. At 0 no event fires, so the pair is
			// shown below.
			if( scroll.Value != 0 )
			{
				scroll.Value = 0;
				return;
			}

			原語表示.Text = 対訳.get用語対(0).原語;
			訳語表示.Text = 対訳.get用語対(0).訳語;

			検索した単語を着色();
		}

		
		#region 表示クラスがイベンサに対応してないのでここに
		private void 例文スクロール(object sender, EventArgs e)
		{
			if( scroll == null || 対訳 == null ) return ;
			int val = scroll.Value;
			if( 対訳.Count == 0 )
			{
				原語表示.Text = "(該当なし)";
				訳語表示.Text = "(該当なし)";
				return ;
			}

			// Handles a value left over from a larger set: with Count 3 and value 5, both Maximum
			// and the value clamp to 2, and pair 2 is shown.
			if(  val >= 対訳.Count )
			{
				scroll.Maximum = 対訳.Count-1;
				scroll.Value = 対訳.Count-1;
				val = 対訳.Count-1;
			}
			原語表示.Text = 対訳.get用語対(val).原語;
			訳語表示.Text = 対訳.get用語対(val).訳語;

			検索した単語を着色();
			// filename is indexed with the pair index, so when it is set it must be at least as
			// long as the pair set.
			if(filename != null && filename[val] != null )
			{
				Reps.globalReps.Status.setLine(
					String.Format("{0}\r\n参考対訳の出典：{1}", status_set, filename[val])
				);
			}
			else
			{
				Reps.globalReps.Status.setLine(status_set);
			}
		}
		#endregion

		////start//////////////////////////////////////////////////////////////////////
		private void 着色(string losrc, metaWord[] words_, string key, System.Drawing.Color col, bool partly)
		{
			// Partial mode colours every raw substring occurrence, with no word-boundary or ending
			// checks. Each search restarts one character after the last hit, so overlapping hits
			// are coloured too.
			if(partly)
			{
				int ofs = losrc.IndexOf(key);
				while(ofs != -1)
				{
					原語表示.Select(ofs, key.Length);
					原語表示.SelectionColor = col;
					ofs = (ofs+1 < losrc.Length)? losrc.IndexOf(key, ofs+1) : -1;
				}
				return;
			}
			// If the term breaks into exactly one word, each non-ignored word of the text that
			// IsSame matches is coloured at its own offsets.
			wb_.Clear();
			wb_.Split(key);wb_.Normalize();
			metaWord[] mws = wb_.metaWords;

			if(mws.Length == 1 && mws[0] != null && mws[0].word != null && mws[0].word != String.Empty )
			{
				foreach( metaWord mw in words_ )
				{
					if (mw.無視単語) continue;
					if (mw.IsSame(mws[0]))
					{
						原語表示.Select( mw.start, mw.length );
						原語表示.SelectionColor = col;
					}
				}
			}

			// A form-tolerant pass follows. The term minus its ending is located with Ecomp, the
			// shared prefix with the full term is measured, and any ending after it is added. E.g.
			// term "walk" in "walks on": matched 4, protrude 1, so five characters are coloured.
			int pos = Ecomp.一致する位置( losrc, 尻尾きり( key ), 0);
			while( pos >= 0)
			{ // 一致する位置を 走査
				// 走査した位置以降で 一致する長さを記録
				int matched  = 一致した長さ( losrc, pos, key );
				int protrude = 尻尾のながさ( losrc, pos+matched );

				// A hit is coloured only at a word start: sentence start, a change of script, a
				// Japanese-script character, or just after a space or punctuation mark.
				JapaneseWordBreaker.LangContext lc = JapaneseWordBreaker.WhichLang( losrc[pos] );
				if( pos == 0 ||
					(lc == JapaneseWordBreaker.LangContext.Kanji || lc == JapaneseWordBreaker.LangContext.Hira
						|| lc == JapaneseWordBreaker.LangContext.Kata || lc == JapaneseWordBreaker.LangContext.HanKata)
					||
					( JapaneseWordBreaker.WhichLang( losrc[pos]) != JapaneseWordBreaker.WhichLang( losrc[pos-1] ) ) ||
					("　 ,./<>?\\_]}:*;+[{@`|^~-=)('&%$#\"!。・、".IndexOf( losrc[pos-1] )) >= 0
					)
				{
					原語表示.Select(pos, matched + protrude);
					原語表示.SelectionColor = col;
				}
				pos = Ecomp.一致する位置( losrc,尻尾きり( key ), pos+1); // 前回から 1文字ずらして再試行
			}
		}
		////end////////////////////////////////////////////////////////////////////////

		public void 検索した単語を設定( string[] x着色単語 ) 
		{
			// Back to word-list colouring; stored phrase or sentence results stay but are ignored
			// until reassigned.
			mode_ = Mode.OriginalMode;

			着色単語 = x着色単語;
			IsPartly = false;
		}

		public void 検索した単語を設定( string[] x着色単語 ,bool partly) 
		{ 
			mode_ = Mode.OriginalMode;
			着色単語 = x着色単語; 
			IsPartly = partly;
		}

		public void 検索した単語を着色()
		{
			switch( mode_ )
			{
				case Mode.PhraseSearchMode:
					新バージョン着色();
					break;
				case Mode.SentenceSearchMode:
					新センテンス着色();
					break;
				default:
					if( 着色単語 == null ) return ;

					// The text is reset to black so colours from the previous pair do not linger;
					// a null list returns before this and leaves the old colours.
					原語表示.SelectAll();
					原語表示.SelectionColor = System.Drawing.Color.FromArgb(0, 0, 0);

					if( 着色単語.Length <= 0 ) return; // 着色するものがない

					// Text and terms are both lower-cased, so matching ignores case.
					string src = 原語表示.Text.ToLower();  // フォームから 

					wb_.Clear();wb_.Split(src);wb_.Normalize();
					metaWord[] mws = wb_.metaWords;
					if(mws == null) mws = new metaWord[0];

					// Secondary terms are coloured green before the main term, so the main term's
					// blue wins where they overlap; only the main term honours IsPartly.
					for( int i=1; i<着色単語.Length; i++ )
					{ // どの語もじゅんじゅんに着色
						着色(src,mws,着色単語[i].ToLower(),System.Drawing.Color.FromArgb(0, 128, 0),false);
					}

					// 最後に 第一単語を着色
					着色(src,mws,着色単語[0].ToLower(),System.Drawing.Color.FromArgb(0, 0, 255),IsPartly);
					// Collapses the selection to the start so no coloured span is left selected.
					原語表示.Select(0,0);
					break;
			}
		}

		private void 原語表示_KeyDown(object sender, KeyEventArgs e)
		{
			if( e.KeyCode == Keys.PageUp )
			{
				// Handled stops the box's own page scrolling. The move is kept within 0..Maximum,
				// and the new value redraws the pair through 例文スクロール.
				e.Handled = true;
				if( scroll.Value > 0 ) scroll.Value -= 1;
			}
			else if( e.KeyCode == Keys.PageDown )
			{
				e.Handled = true;
				if( scroll.Value < scroll.Maximum ) scroll.Value += 1;
			}
		}

		#region このクラスのためだけのよわっちい関数たち
		/// <summary>
		/// Strips an ending found after the fourth character, giving the stem that Ecomp searches
		/// for. E.g. for "studies" the check on "ies" matches "es" first, so the stem is "studi".
		/// Terms of four characters or fewer come back unchanged.
		/// </summary>
		public string 尻尾きり( string str )
		{
			int n = 尻尾のながさ( str, 4 );
			return str.Substring( 0, str.Length - n);
		}

		/// <summary>
		/// Counts the leading characters of word that match s from start, capped at what remains of
		/// s.
		/// </summary>
		private int 一致した長さ( string s, int start, string word )
		{ // 下限に注意
			int wordlen = word.Length;
			int srclen = s.Length - start;
			int len = ( wordlen < srclen )? wordlen : srclen;
			int i;
			for( i=0; i<len; i++)
			{
				if( s[start+i] != word[i] ) return i;
			}
			return len;
		}
		#endregion

		/// <summary>
		/// Takes the leading token of losrc, up to the first space or punctuation mark. It returns
		/// the tail length if that token is at least that long and ends with one of the tails;
		/// every tail is taken to have tails[0]'s length. E.g. "s on" with {"s","ー"} gives token
		/// "s" and returns 1; ",x" returns 0.
		/// </summary>
		public int 語尾チェック( string losrc, string[] tails )
		{
			int endlen = tails[0].Length;
			if( endlen > losrc.Length ) return 0;
			string src = losrc;
			if( src.Length < endlen ) return 0;
			{
				// 単語中に ' や . などを含む場合は word tail としては認めない
				int tango = src.IndexOfAny("　 ,./<>?\\_]}:*;+[{@`|^~-=)('&%$#\"!。・、".ToCharArray());
				if( tango == 0 )
				{ // 先頭から disable だった。
					return 0;
				}
				if( tango < 0 ) tango = src.Length;	// 区切りがなければ全体が単語
				if(tango >= endlen)
				{ // 途中にLinebrokeが来るような語尾はNG
					losrc = losrc.Substring(0,tango);
				}
				else
				{
					return 0;
				}
			}
			if( src.Length >= endlen )
			{
				string effectivePart = losrc.Substring( losrc.Length - endlen );
				for(int j=0; j<tails.Length; j++)
				{
					if( effectivePart == tails[j] )
					{
						return endlen; /*語尾チェック成功!*/
					}
				}
			}
            return 0;
		}
			

		/// <summary>
		/// Tries the ending sets in a fixed order and returns the first fit: "es"/"ed", then
		/// "ies"/"ied"/"ing", then "s" or "ー". Because of this order, "es" is matched before "ies".
		/// </summary>
		protected int 尻尾のながさ( string losrc, int start ) // word の直後から続いている尻尾の長さを測る
		{
			int type = 0;
			if( losrc == null ) return 0;
			if( losrc.Length < start ) return 0;
			if( losrc.Length < 1 ) return 0;
			losrc = losrc.Substring( start );
			
			string[] tails;
			int result;
		
			#region 動詞
			// 単数形の活用：３人称単数現在形 (または動名詞, 過去分詞)
			// ここでの原形は語幹と考える。
			tails = new string[]{ "es","ed" };
			result = 語尾チェック( losrc, tails );
			if( result > 0 ) return result+type;

			tails = new string[]{ "ies","ied","ing" };
			result = 語尾チェック( losrc, tails );
			if( result > 0 ) return result+type;
		
			tails = new string[]{ "s","ー" };
			result = 語尾チェック( losrc, tails );
			if( result > 0 ) return result+type;

			#endregion

			return 0;
		}

		#region 拡がる対訳との関係
		/// <summary>
		/// Phrase-search results, one per pair by scroll index; assigning them switches colouring
		/// to per-word distances.
		/// </summary>
		public SentenceInfo[] Sentences
		{
			set{ 
				this.sentenceInfo_ = value;
				this.mode_ = Mode.PhraseSearchMode;
			}
		}

		private static readonly System.Drawing.Color PrimaryColor = System.Drawing.Color.Blue;
		private static readonly System.Drawing.Color SecondaryColor = System.Drawing.Color.Green;
		/// <summary>
		/// Words at distance 2 or more use the same green as distance 1.
		/// </summary>
		private static readonly System.Drawing.Color OtherColor = System.Drawing.Color.Green;
		private static readonly System.Drawing.Color NotMatchedColor = System.Drawing.Color.Black;


		//新バージョンでの着色
		private void 新バージョン着色()
		{
			原語表示.SelectAll();

			原語表示.SelectionColor = NotMatchedColor;

			if( this.sentenceInfo_ == null )
			{
				原語表示.Select(0,0);
				return;
			}

			// A scroll index outside the results leaves the whole text black.
			if ( this.scroll.Value >= this.sentenceInfo_.Length || this.scroll.Value < 0)
			{
				原語表示.Select(0,0);
				return;
			}

			//ハイライト
			SentenceInfo sInfo = this.sentenceInfo_[this.scroll.Value];

			foreach ( metaWord k in sInfo.MetaWord )
			{
				// Int32.MaxValue marks a word unrelated to the search, which keeps the black
				// reset; distance 0 is blue, and 1 or more is green.
				if ( k.サーチ文字列からの距離 != Int32.MaxValue )
				{
					原語表示.Select( k.start, k.length );
					if(k.サーチ文字列からの距離 == 0)
					{
						原語表示.SelectionColor = PrimaryColor;
					}
					else if(k.サーチ文字列からの距離 == 1)
					{
						原語表示.SelectionColor = SecondaryColor;
					}
					else
					{
						原語表示.SelectionColor = OtherColor;
					}
				}
			}
			原語表示.Select(0,0);
		}
		#endregion
		public void ファイル名を設定( string[] vals ) { this.filename = vals; }

		public void Status文字列を設定( string val ) { this.status_set = val; }

		/// <summary>
		/// Sentence-search results, one per pair by scroll index; assigning them switches colouring
		/// to character ranges.
		/// </summary>
		public SentenceSearchResult[] SentenceSearch
		{
			set 
			{ 
				this.mode_ = Mode.SentenceSearchMode;
				this.ssr_ = value;
			}
		}
		//新バージョンでの着色
		private void 新センテンス着色()
		{
			原語表示.SelectAll();

			原語表示.SelectionColor = NotMatchedColor;

			if( this.ssr_ == null )
			{
				原語表示.Select(0,0);
				return;
			}

			if ( this.scroll.Value >= this.ssr_.Length || this.scroll.Value < 0)
			{
				原語表示.Select(0,0);
				return;
			}

			//ハイライト
			SentenceSearchResult sInfo = this.ssr_[this.scroll.Value];

			// Found ranges are coloured green first and Searched ranges blue afterwards, so a
			// searched range inside a found one shows blue.
			foreach ( System.Drawing.CharacterRange k in sInfo.Found )
			{
				原語表示.Select( k.First, k.Length );
				原語表示.SelectionColor = OtherColor;
			}
			foreach ( System.Drawing.CharacterRange k in sInfo.Searched )
			{
				原語表示.Select( k.First, k.Length );
				原語表示.SelectionColor = PrimaryColor;
			}

			原語表示.Select(0,0);		
		}
	}

}
