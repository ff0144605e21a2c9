/*
 * Defines the two stream modes, Read as 0 and Write as 1.
 */
namespace 認証関連
{
	public enum BlowfishStreamMode
	{
		Read = 0,
		Write = 1,
	}
}
