/*
 * Flattens text into one lower-case line: tab, full-width space and line-break characters become
 * spaces, space runs collapse, and the ends are trimmed.
 */
namespace 対訳ローダ
{
  using System;

  /// <summary>
  /// 対訳ファイルをTSVレコードに変換するクラスです。
  /// </summary>
	public class NormalTSV
	{
		public NormalTSV()
		{
		}

		public static string Normalize(string src)
		{
			int size = src.Length;
			src = src.Replace('\t', ' ');
			src = src.Replace('　', ' ');
			src = src.Replace("\r\n", " ");
			src = src.Replace('\n', ' ');
			src = src.Replace('\r', ' ');
			// Repeats until the length stops changing, so a run of five spaces shrinks 5, 3, 2, 1.
			while (true)
			{
				src = src.Replace("  ", " ");
				if (size == src.Length)
					break;
				size = src.Length;
			}
			src = src.ToLower();
			src = src.Trim();
			src = src.Trim(new char[] { '"', '\'' });
			return src;
		}
	}
}
