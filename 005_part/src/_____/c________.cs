using System.Collections;

namespace 対訳ローダ
{
	/// <summary>
	/// cサンプルの見せ方 の概要の説明です。
	/// </summary>
	/// 

	public class ctn {
		public 対訳ファイラー.用語対 yg;
		public int 出現;
	}

	public class cサンプルの並べ替え : IComparer
	{
		int IComparer.Compare(object x,object y)
		{
			if( ! (x is ctn) ) return 0;
			if( ! (y is ctn) ) return 0;
			ctn a=(ctn)x;
			ctn b=(ctn)y;

			// Sorts by occurrence count, ascending. Objects that are not ctn compare as equal.
			return a.出現-b.出現;
		}
	}
}
