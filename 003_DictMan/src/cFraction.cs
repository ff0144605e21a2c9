namespace DictMan
{
	/// <summary>
	/// relevant information about a fraction for putting in the FragmentInterface.
	/// </summary>
	public class cFraction
	{
		// The fraction from the dictionary (includes source langauge term, 
		// target-language term and any 注釈 attached.)
		public 対訳ファイラー.用語対 辞書見出し;
		// name of the dictionary it was found in
		public string 辞書名;
		// name of the set containing that dictionary (often empty).
		public string 辞書セット;
		// a floating point number representing the dictionary priority
		public float 優先順位;

		/// <summary>
		/// A new instance starts with overridden false and 優先順位 0 until a caller sets them.
		/// </summary>
		public bool overridden;

	}
}
