/*
 * Hands out a file's lines piece by piece. 次の行 keeps the unconsumed rest of the line in 現在行 and
 * the line index in current. Each call returns one of: a sentence, a "[改行]" or "[タブ]" marker when
 * markers are kept, or null or "" when it only advanced. 改行の意味 chooses whole lines (文) or
 * SentenceBreaker ends; the constructor picks レイアウト.
 */
using System;

namespace 原文と訳文
{
	/// <summary>
	/// 改行ポリシー の概略説明です。
	/// </summary>
	public class 改行ポリシー
	{
		private const int TabChar=0x9;
		private const int FullWidthSpace=0x3000;
		public enum 改行は {
			文=1,
			レイアウト=2,
			表の終わり=4,
			パラグラフ=8
		};
		private int current;
		private string[] whole;
		public 改行ポリシー.改行は 改行の意味;
		private string 現在行;
		SentenceBreaker sBreak;
		static string TrimStart(string s,int start) {
			if(s==null||s==string.Empty)
				return string.Empty;
			for(int i=start;i<s.Length;i++) {
				char c=s[i];
				if(c!='\t'&&c!='\u3000'&&char.IsWhiteSpace(c))
					continue;
				if(i==0)
					return s;
				return s.Substring(i);
			}
			return string.Empty;
		}
		static string Trim(string s) {
			if(s==null||s==string.Empty)
				return string.Empty;
			int sIdx=0;
			for(;sIdx<s.Length;sIdx++) {
				char c=s[sIdx];
				if(c=='\t'||c=='\u3000'||!char.IsWhiteSpace(c))
					break;
			}
			int eIdx=s.Length;
			for(;eIdx>sIdx;eIdx--) {
				char c=s[eIdx-1];
				if(c=='\t'||!char.IsWhiteSpace(c))
					break;
			}
			if(sIdx==0&&eIdx==s.Length) {
				return s;
			}
			return s.Substring(sIdx,eIdx-sIdx);
		}

		int ix;
		bool TCinfo=true;
		public  改行ポリシー(string[] fileData,bool 改行を保存)
		{
			TCinfo=改行を保存;
			whole=fileData;
			this.改行の意味=改行ポリシー.改行は.レイアウト;
			sBreak=new SentenceBreaker();
			if(fileData==null)
				return ;
			if(fileData.Length<=0)
				this.現在行=null;
			else
				this.現在行=Trim(whole[current]);
			current=0;
		}

		public bool 行末に達した {
			get {
				if(whole==null)return true;
				if(whole.Length==0)return true;
				return current>=whole.Length;
			}
		}
		public string 次の行() {
			if(whole==null)
				return null;
			if(current>=whole.Length)
				return null;
			if(現在行==null) {
				current++;
				if(current>=whole.Length) {
					return null;
				}
				現在行=Trim(whole[current]);
				if(TCinfo)
					return "[改行]";
			}
			string res=null;
			if(現在行.Length==0) {
				current++;
				if(current>=whole.Length) {
					return null;
				}
				現在行=Trim(whole[current]);
				if(TCinfo)
					return "[改行]";
				return null;
			}
			// The tab is removed first. When markers are kept it is returned alone; otherwise the
			// rest of the line is split in the same call.
			if(現在行[0]==TabChar) {
				現在行=TrimStart(現在行,1);
				if(TCinfo)
					return "[タブ]";
			}
			switch(this.改行の意味) {
				case 改行ポリシー.改行は.文:
					res=現在行;
					current++;
					if(current<whole.Length) {
						現在行=Trim(whole[current]);
					}
					else {
						現在行="";
					}
					break;
				case 改行ポリシー.改行は.レイアウト:
				case 改行ポリシー.改行は.パラグラフ:
				ix=this.文終端(現在行);
				if(ix<0) {
					current++;
					if(current>=whole.Length) {
						res=現在行;
						break;
					}
					現在行=現在行+' '+whole[current].Trim();
					return "";
				}
				res=現在行.Substring(0,ix);
				// An end inside the line keeps the rest with leading spaces removed. An end at the
				// exact line end sets 現在行 to null, so the next call moves to the next line and
				// returns "[改行]" if markers are kept.
				if(ix<現在行.Length) {
					現在行=TrimStart(現在行,ix);
				}
				else {
					現在行=null;
				}
				break;
			}
			return res;
		}
		/// <summary>
		/// 文終端の位置を探す
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		private int 文終端(string str) {
			return sBreak.行の始まり(str);
		}
	}
}
