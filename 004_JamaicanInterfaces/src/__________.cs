namespace JamaicanInterfaces {
	/// <summary>
	/// 対訳ファイルへのインデックス。
	///  i対訳プロバイダで抽象化される
	/// </summary>
	/// <remarks>
	///  インデックスは行番号で、１行単位で計算される。
	/// </remarks>
	public interface i対訳プロバイダ{
		/// <summary>
		/// 行が指定されたら、対訳の形でRichTEXT形式の文字列を返す
		/// </summary>
		/// <param name="ゼロベースの行番号"></param>
		/// <returns></returns>
		string[] 色つきrtf原文と訳文(int ゼロベースの行番号);

		/// <summary>
		/// Number of lines available; valid line numbers are zero up to this count minus one.
		/// </summary>
		int 最大行{
			get;
		}
	}

}
