namespace DictMan
{
	/// <summary>
	/// Each array stays null until assigned, so an empty group may be null.
	/// </summary>
	public class c候補対
	{
		// candidates found that match both sides of the chunk, sorted by priority (if that makes sense.)
		public cFraction[] 両側一致;
		// candidates found that match the original langauge part of the chunk, sorted by priority (if that makes sense.)
		public cFraction[] 原文一致;
		// candidates found that match the translation part of the collocation, sorted by priority (if that makes sense.)
		public cFraction[] 訳文一致;
	}
}
