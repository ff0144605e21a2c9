namespace 原文と訳文
{
	/// <summary>
	/// SentenceBreaker の概略説明です。
	/// </summary>
	public class SentenceBreaker:EngBreaker
	{
		/// <summary>
		/// Adds nothing to EngBreaker; 改行ポリシー calls its 行の始まり.
		/// </summary>
		public SentenceBreaker() {
		}
	}


}
