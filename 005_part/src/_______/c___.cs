using System;

namespace 対訳ファイラー
{
	public abstract class c用語集
	{
		public abstract void append無差別(cBasic用語集 second);
		public abstract void append無差別(用語対[] second);
		public abstract void append無差別(用語対 yg);

		public abstract void append非重複(用語対 yg);
		public abstract void append非重複(用語対[] second);
		public abstract void append非重複(cBasic用語集 second);

		public abstract void 登録 (string org,string tran);
		public abstract void 登録 (string org,string tran,string ext);
		public abstract void 置換 (string org,string tran,int target);
		public abstract void 削除 (int target);
		public abstract c拡張用語集 文中にあるチャンクのリスト(string org); 
		public abstract int  検索 (string org); 
		public abstract int  大文字を特別扱いする検索(string org);
		public abstract bool 書き出し(string fName);
		public abstract void クリア();

		public abstract int indexOf(用語対 yg);

		/// <summary>
		/// Only letters are checked, so an empty string or one without letters gives true.
		/// </summary>
		public static bool IsStringAllUpperChars(string s)
		{
			char c;
			foreach(char x in s) {
				c=(char)x;
				if( Char.IsLetter(c) ) {
					if( !Char.IsUpper(c) ) return false;
				}			
			}
			return true;
		}
	}

}
