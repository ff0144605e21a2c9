using System;

namespace 対訳ファイラー
{
	/// <summary>
	/// CComplexMatch の概要の説明です。
	/// </summary>
	public class CComplexMatch
	{
		/// <summary>
		/// Characters treated as word separators in a search condition, including the ideographic
		/// space and Japanese punctuation; a "(" or ")" among them also opens or closes an OR
		/// group.
		/// </summary>
		public const string punc = "　 ,./<>?\\_]}:*;+[{@`|^~-=)('&%$#\"!。・、";

		private const int maxCond = 50;

		protected int[] 検索単語数;
		protected string[][] 検索単語;
		protected int 検索グループ数;
		protected bool OrMode;

		protected int gx;
		protected int wx;

		private 英語の語尾変化比較 Ematch;

		public CComplexMatch()
		{
			Ematch=new 英語の語尾変化比較();
			検索単語=new string[CComplexMatch.maxCond][];  
			検索単語数=new int[CComplexMatch.maxCond];
            
		}

		protected void 単語追加(string 文字列)
		{
			// In OR mode every word goes into group gx; when wx reaches maxCond it stays at
			// maxCond-1, so the last slot is overwritten.
			if( 検索単語[gx] == null ) 検索単語[gx] = new string[maxCond];
			if( OrMode ) {
				検索単語[gx][wx++]=文字列;
				if( wx >= maxCond ) wx=maxCond-1;
				検索単語数[gx]=wx;
				return;
			}
			// Outside OR mode each word forms its own group of one, and gx never goes past
			// maxCond-1.
			検索単語[gx][0] = 文字列;
			検索単語数[gx] = 1;
			++gx;
			if( gx >= maxCond ) gx = maxCond-1;
			if( 検索単語[gx] == null ) 検索単語[gx] = new string[maxCond];
			検索グループ数 = gx;
		}

		public void 検索条件設定(string 文字列)
		{
			// 初期化
			検索グループ数=0;
			gx=0;
			wx=0;
			OrMode=false;
			if( 検索単語[gx] == null ) 検索単語[gx] = new string[maxCond];

			// The condition is lowercased here and the text is lowercased again in 条件一致, so
			// matching ignores case.
			文字列=文字列.ToLower();
			int pos=文字列.IndexOfAny(CComplexMatch.punc.ToCharArray(),0);
			while(pos >= 0) {
				// Only the first character is checked for a parenthesis, so a "(" or ")" counts
				// only when it sits at the current position.
				if( 文字列[0]=='(') {
					OrMode=true;
				} else if( 文字列[0]==')') {
					OrMode=false; wx=0;
					++gx;
					if( gx >= maxCond ) gx = maxCond-1;
					if( 検索単語[gx] == null ) 検索単語[gx] = new string[maxCond];
					検索グループ数 = gx;
				}
				if( pos == 0 ) {
					if( 文字列.Length < 1 ) break;
					文字列=文字列.Substring(1);
					pos=文字列.IndexOfAny(CComplexMatch.punc.ToCharArray(),0);
				} else {
					単語追加(文字列.Substring(0,pos));
					if( 文字列.Length > pos ) {
						文字列=文字列.Substring(pos);
					} else {
						文字列="";
						break;
					}
					pos=文字列.IndexOfAny(CComplexMatch.punc.ToCharArray(),0);
				}
			}
			if( 文字列.Length > 0 ) 単語追加(文字列);
			// An unclosed "(" still closes its group at the end, so the words collected after it
			// are counted.
			if( OrMode ) {
				++gx;
				if( gx >= maxCond ) gx = maxCond-1;
				検索グループ数 = gx;
			}
		}

		/// <summary>
		/// Every group needs at least one of its words as a substring of the text. With no groups
		/// this returns true.
		/// </summary>
		public bool 条件一致(string 文章)
		{
			int i,j;
			
			string 小文章=文章.ToLower();
			for(i=0;i<検索グループ数;++i) {
				bool OR一致方式=true;
				wx=検索単語数[i];
				if(検索単語[i] != null) {
					for(j=0;j<wx;++j) {
						string obj=検索単語[i][j].ToLower();
						if(obj != null) {
							if(小文章.IndexOf(obj) >= 0 ) {
								OR一致方式=false;
								break;
							}
						}
					}
					if(OR一致方式) return false;
				}
			}
			return true;
		}
	}
}
