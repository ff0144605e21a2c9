/*
 * Keeps a term-pair collection tied to one source file, stored under an "imperf" folder beside the
 * application path. The constructor creates that folder if needed and clears active if it cannot.
 * OpenGate must run next: it checks the file can be opened for appending, then clears the
 * collection and reloads it from that file. Add looks up that collection so an identical
 * source/target pair is skipped.
 */
using System;
using System.IO;
namespace DictMan
{
	/// 2007/10/29現在、このクラスはまるで機能していない。
	public class cBoneyard
	{
		public string BoneyardFile;
		public bool active;
		public 対訳ファイラー.cBasic用語集 不全語集;
		public string BoneyardDir;
		protected JamaicanInterfaces.Reps reps;

		public cBoneyard( string appPath, JamaicanInterfaces.Reps xreps )
		{
			reps = xreps;
			//このソフトの現在のカレントディレクトリを取ってくる
			string pathOfApp = appPath;
            不全語集 = new 対訳ファイラー.cBasic用語集(reps);
			BoneyardDir = ( System.IO.Path.GetDirectoryName( pathOfApp ) + "\\"
				+ "imperf" );

			BoneyardFile = null;

			active = true;

            if (!Directory.Exists(BoneyardDir))
            {
                try
                {
                    Directory.CreateDirectory(BoneyardDir);
                }
                catch (Exception)
                {
                    // 残念ながら使えない。
                    this.active = false;
                }
            }
		}

		public string OpenGate( string baseName )
		{
			if ( !this.active )
			{
				return null;
			} 
			// Only the base name's stem is kept, so "C:\docs\report.doc" maps to BoneyardDir +
			// "\IMPERF-report.tsv".
			BoneyardFile = 
				( BoneyardDir + "\\IMPERF-" +
				System.IO.Path.GetFileNameWithoutExtension ( baseName ) + ".tsv" );
            try
            {
                // Append mode creates a missing file, so 読み込み below finds a file to read.
                FileStream fs = System.IO.File.Open(BoneyardFile, FileMode.Append, FileAccess.Write);
                // とりあえず、できるか確認したので閉じる。
                fs.Close();
            }
            catch (Exception)
            {
                this.active = false;
                return null;
            }

            this.active = true;
            // そして、ここから覚醒する。
			this.不全語集.クリア();
			this.不全語集.読み込み( BoneyardFile );
			return BoneyardFile;
		}

		public void CloseGate()
		{
			if ( !this.active )
			{
				return;
			} 
		}

		public void Add( string src, string dst, string ext )
		{
			if ( 不全語集 == null )
			{
				return;
			}

			// Only pairs found within src are fetched, then each is compared exactly on both
			// sides.
			対訳ファイラー.c拡張用語集 possibles =
				this.不全語集.文中にあるチャンクのリスト( src );
			// if the term is already here: don't add it.
			for ( int i = 0; i < possibles.Count; i++ )
			{
				if ( possibles.get用語対( i ).原語 == src && possibles.get用語対( i ).訳語 == dst )
				{
					return;
				}
			}

			// Create the line.
			DateTime t = DateTime.Now;
			string line = "`!comment: generated " + t.ToString () + "!`";

			// if an extension is provided for this word.
			if ( ext != null )
			{
				line += ext;
			}
		}
	}
}
