using System;
using System.Text.RegularExpressions;
using JamaicanInterfaces;

namespace 対訳ファイラー
{
	/// <summary>
	/// cSerialNumber の概要の説明です。
	/// </summary>
	public class cSerialNumber
	{
		private delegate  string DgetSerial(int i);

		protected const string abc = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
		protected const string nums = "0123456789";
		//
		protected int max;
		protected int current;
		protected string Dx;
		protected string prefix;
		protected string postfix;
		protected Regex regex;
		private DgetSerial dgs;
		
		public readonly string[] CodeTag = new string[]{"[改行]","[タブ]"};

		public cSerialNumber()
		{
			prefix="[";
			postfix="]";
			Dx="D8";
			dgs=new DgetSerial(gsX);
		}

		public void SetPrePost(string pre,string post)
		{
			prefix=pre; postfix=post;
		}

		/// <summary>
		/// The digit count follows the glossary size. For example, 500 entries give "[001]", and
		/// 5000 entries give "[0001]".
		/// </summary>
		public void SetMax(int maxSentence)
		{
			max=maxSentence;
			if( max < 999 ) {
				Dx = "D3";
				dgs = new DgetSerial( gsX );
			} else if( max < 9999 ) {
				Dx = "D4";
				dgs = new DgetSerial( gsX );
			} else {
				Dx = "D6";
				dgs = new DgetSerial( gsX );
			}
		}

		/// <summary>
		/// Serial numbers start at 1, so index 0 becomes "[001]" when there are fewer than 999
		/// entries.
		/// </summary>
		public string getSerial(int i) {
			return dgs(i+1);
		}

		public string gsX(int i) { 
			return prefix+i.ToString(Dx)+postfix;
		}


        /* 　用語対の終わりに行番号を付け足します。
        */
        public void AddSerial(cBasic用語集 basic)
		{
			SetMax(basic.Length);
			for(int i = 0;i < basic.Length;i++) {
				if( basic.用語対集[i] != null ) {
					basic.用語対集[i].訳語 += getSerial(i);
					basic.用語対集[i].原語 += getSerial(i);
				}
			}
			basic.dirty=true;
		}

		protected string postCandy(string sentence)
		{
			int idx=sentence.LastIndexOfAny(nums.ToCharArray());
			if( idx<0 ) return null;
			sentence.Substring(idx);
			return "`";
		}
		public void DetectPrePost(cBasic用語集 basic)
		{

			if( basic.Length <30 ) {
				int max=basic.Length-5;
			}

		}

		public string RemoveSerial(string px)
		{
			bool yesno;
			string nn = RemoveSerial(px,out yesno);

			if( !yesno ) return px;
			return nn;
		}

        public string RemoveSerial(string px, out bool removed)
		{
			removed = Extract(px) >= 0;
			if( !removed ) return px;
			return px.Substring(0,px.LastIndexOf(prefix,px.Length-1-postfix.Length));
		}

		/// <summary>
		/// Returns the number inside a trailing prefix+digits+postfix. For example, "term[012]"
		/// gives 12. It returns -1 when the string does not end with the postfix, the tag is empty,
		/// or any character is not a digit.
		/// </summary>
		public int Extract(string px)
		{
			if( px == null || px == "" ) return -1;
			int e=px.LastIndexOf(postfix);

			if( e < prefix.Length ) return -1;
			if( px.Length != e+postfix.Length) return -1;

			// The search for the prefix starts just before the postfix, so it finds the prefix
			// nearest the end.
			int last_pre = px.LastIndexOf(prefix,px.Length-1-postfix.Length);
			if( last_pre < 0 ) return -1;
			if( ( e - last_pre - prefix.Length) < 1 ) return -1;
			string r = px.Substring(last_pre+prefix.Length,e-last_pre-prefix.Length);
			// 数字だけから成っているかどうか
			int y;
			int yy=0;
			for(int i = 0;i < r.Length;i++) {
				y=nums.IndexOf(r[i]);
				if( y<0 ) return -1;
				// There is no overflow check, so a very long digit run wraps around.
				yy *= 10;
				yy += y;
			}
			return yy;
		}

		public bool is行番号付用語対(cBasic用語集 byg)
		{
			int n = 0;
			for(int i = 0;i < byg.Length;i++) {
				if( byg.用語対集[i] == null ) continue;
				if( Extract(byg.用語対集[i].原語) < 0 ) return false;
				n++;
			}
			return n > 0;
		}

		public string RemoveAllTag(string px)
		{
			if( px==null || px=="" ) return px;
			string r=px;
			while( CheckCodeTag(r) >= 0 ) r=RemoveCodeTag(r);
			return r;
		}

		/// <summary>
		/// タグをすべて除いた文字列を返し、その各文字が元の文字列のどこにあったかを 位置 に入れる(末尾は元の長さ)
		/// </summary>
		public string RemoveAllTag(string px,out int[] 位置)
		{
			System.Text.StringBuilder sb=new System.Text.StringBuilder();
			位置=new int[px.Length+1];
			for(int i=0;i<px.Length;) {
				string tag=Array.Find(CodeTag,t => string.CompareOrdinal(px,i,t,0,t.Length)==0);
				if( tag!=null ) { i+=tag.Length; continue; }
				位置[sb.Length]=i;
				sb.Append(px[i++]);
			}
			位置[sb.Length]=px.Length;
			return sb.ToString();
		}

		/// <summary>
		/// Removes only one tag occurrence: the last match of the first CodeTag entry found in the
		/// string.
		/// </summary>
		public string RemoveCodeTag(string px)
		{
			if( px==null || px=="" ) return px;

			int tag_no;
			int pos=CheckCodeTag(px,out tag_no);
			if( pos < 0 ) return px;
			//
			string ret=px.Substring(0,pos);
			string e=px.Substring(pos+CodeTag[tag_no].Length);
			ret = ret + e;
			return ret;
		}

		/// <summary>
		/// CodeTag entries are tried in array order, and the first entry found wins even when a
		/// later one sits further right.
		/// </summary>
		public int CheckCodeTag(string px,out int tag_no)
		{
			tag_no=-1;
			if( px==null || px=="" ) return -1;
			int last=0;

			int i;
			for(i=0;i<CodeTag.Length;++i) {
				last = px.LastIndexOf(CodeTag[i]);
				if( last >= 0 ) break;
			}
			if( last < 0 )return -1;
			tag_no=i;
			return last;
		}

		public int CheckCodeTag(string px)
		{
			if( px==null || px=="" ) return -1;
			int last=0;

			int i;
			for(i=0;i<CodeTag.Length;++i) {
				last = px.LastIndexOf(CodeTag[i]);
				if( last >= 0 ) break;
			}
			if( last < 0 )return -1;
			return last;
		}
	}
}
