/*
 * Declares two plain enums naming language kinds and script kinds, with default numbering.
 */
namespace JamaicanInterfaces {
	/// <summary>
	/// 類似ファイルを出す時のための種別
	/// </summary>
	public enum 原語種{
		英語,
		日本語,
		中国語,
		韓国語,
		その他,
		指定なし,
		漢字,
		タミール語,
		ENGLISH,
		ROMAJI,
		JAPANESE,
		CHINESE
	}

	public enum 文字種{
		None,
		Euro,
		Kanji,
		Korea,
		Hira,
		Kata,
		HanKata,
		Tamil,
		Arabic,
	}



}
