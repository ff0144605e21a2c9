/*
 * Converts paths between absolute form and a form relative to a base file's directory.
 * ToAbsoluteFileName joins and normalizes the paths and keeps a trailing separator.
 * ToRelativeFileName drops the leading directories both paths share, compared case-insensitively,
 * then climbs with ".." and descends into the rest.
 */
using System;
using System.IO;

namespace JamaicanInterfaces {

	public class PathConverter {
		private static readonly string directorySeparator = new string(Path.DirectorySeparatorChar, 1);
		private static readonly string altDirectorySeparator = new string(Path.AltDirectorySeparatorChar, 1);

		public static string ToAbsoluteFileName(string baseFileName, string relativeFileName) {
			// 相対パス元がフルパスなら関与しない
			if ( Path.IsPathRooted(relativeFileName) ) {
				// A rooted path is only normalized and the base is ignored.
				return Path.GetFullPath(relativeFileName);
			}
			
			//Path.GetFullPathがGet位置によって処理が違うのでベースファイルがルートのみなら付加する。
			string root = Path.Combine(Path.GetPathRoot(baseFileName), Path.GetDirectoryName(baseFileName));
			
			// 合成して正規化
			string absoluteFileName = Path.GetFullPath(Path.Combine(root, relativeFileName));
			
			// 正規化の過程で末尾の'\'が消えてるようなので、元のファイルの状態に
			if(relativeFileName.EndsWith(directorySeparator) || relativeFileName.EndsWith(altDirectorySeparator)){
				// Puts back a trailing separator that normalization dropped. For example, base
				// C:\a\b.txt with sub\ gives C:\a\sub\.
				if(!absoluteFileName.EndsWith(directorySeparator) && !absoluteFileName.EndsWith(altDirectorySeparator))
					absoluteFileName += directorySeparator;

			}

			return absoluteFileName;
		}
		public static string ToRelativeFileName(string baseFileName, string absoluteFileName) {
			// 正規化(フルパス化)
			baseFileName = Path.GetFullPath(baseFileName);
			absoluteFileName = Path.GetFullPath(absoluteFileName);
			
			// ボリュームが違うとダメ
			if ( Path.GetPathRoot(baseFileName) != Path.GetPathRoot(absoluteFileName) ) {
				// Paths on different roots, such as two drives, cannot be related, so the
				// normalized absolute path is returned.
				return absoluteFileName;
			}

			// ベースディレクトリ、目的ファイルのそれぞれのディレクトリをsplit
			string[] basePathNodes = Path.GetDirectoryName(baseFileName).Split(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
			string[] absolutePathNodes = Path.GetDirectoryName(absoluteFileName).Split(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);

			// それぞれの必要なくなる部分を省いて短くする
			int baseIndex = 0;
			int absoluteIndex = 0;
			
			// An empty segment from a root separator advances only its own side, because the index
			// is stepped back before the shared increment. The loop stops at the first segment
			// that differs.
			for ( ; baseIndex < basePathNodes.Length && absoluteIndex < absolutePathNodes.Length; baseIndex++, absoluteIndex++ ) {
				if ( basePathNodes[baseIndex] == String.Empty ) {
					// ベースがルートディレクトリ
					absoluteIndex--;
					continue;
				} else if ( absolutePathNodes[absoluteIndex] == String.Empty ) {
					// 目的ファイルがルートディレクトリ
					baseIndex--;
					continue;
				}
				
				if ( String.Compare(basePathNodes[baseIndex], absolutePathNodes[absoluteIndex], true) != 0 ) {
                    // 同じじゃ無いのでそれ以降不要
					break;
				}
				
				// 同じなら省いてOK
			}

			// ベースディレクトリに残っているno.ぶん、目的ファイルに"..\"を追加する
			string rf = String.Empty;
			// For base C:\a\b\x.txt and target C:\a\c\y.txt, the segments are [C:, a, b] and [C:,
			// a, c]. Matching stops at index 2, so one ".." is added, then c, then y.txt, giving
			// ..\c\y.txt.
			for ( ; baseIndex < basePathNodes.Length; baseIndex++ ) {
				if ( basePathNodes[baseIndex] != String.Empty ) {
					rf = Path.Combine(rf, "..");
				}
			}
			
			// 目的ファイルに残っているno.ぶんを足してく
			for ( ; absoluteIndex < absolutePathNodes.Length; absoluteIndex++ ) {
				if ( absolutePathNodes[absoluteIndex] != String.Empty ) {
					rf = Path.Combine(rf, absolutePathNodes[absoluteIndex]);
				}
			}
			
			// 最後に目的ファイルのファイル名を足す
			string fileName = Path.GetFileName(absoluteFileName);
			// A target that ends in a separator has no file name. The separator is kept so the
			// result still names a directory.
			if ( fileName == String.Empty ) {
				if((absoluteFileName.EndsWith(directorySeparator) || absoluteFileName.EndsWith(altDirectorySeparator)) &&
					(!rf.EndsWith(directorySeparator) && !rf.EndsWith(altDirectorySeparator))){
					rf += directorySeparator;
				}
			} else {
				rf = Path.Combine(rf, fileName);
			}
			
			return rf;
		}
	}
}
