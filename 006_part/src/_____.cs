/*
 * Exception thrown by the check classes, either bare or with message text.
 */
using System;

namespace 認証関連
{
	/// <summary>
	/// 認証Exception の概要の説明です。
	/// </summary>
	public class 認証Exception : Exception
	{
		public 認証Exception() : base()
		{
		}
		public 認証Exception(string msg) : base(msg)
		{
		}


	}
}
