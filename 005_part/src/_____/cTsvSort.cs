using JamaicanInterfaces;



namespace 対訳ローダ
{
	/// <summary>
	/// cTSV出力整理 の概要の説明です。
	/// </summary>
	public class cTsvSort
	{
		/// <summary>
		/// Count and 用語対 are public arrays for the caller to fill.
		/// </summary>
		public int[] Count;
		public 対訳ファイラー.用語対[] 用語対;

		private 対訳ファイラー.英語の語尾変化比較 Ematch;

		public cTsvSort()
		{
			Ematch=new 対訳ファイラー.英語の語尾変化比較();
		}
	}
}
