/*
 * Loads and saves the reference configuration, which holds up to 20 file slots per category
 * (VOCABULARY, WORDBOOK, BILINGUAL_DOCUMENT) and a MUSI_WORDBOOK entry, all kept in the c連想記憶
 * store. Saving writes one tab-separated key/value line per entry in UTF-16, with paths made
 * relative to the project file. Loading appends the file into the store and turns those paths back
 * into absolute ones. saveFile remembers the last project path, starting from the stored
 * INI_PROJECT; it seeds both dialogs and lets SaveProject() save without asking.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Text;

using 対訳ファイラー;
using iniFile;
using 過去問ユニット;
using Reps = JamaicanInterfaces.Reps;
using JamaicanInterfaces;

namespace lantatia
{
	/// <summary>
	/// c一発ファイラー の概要の説明です。
	/// </summary>
	public class cプロジェクトリーダー
	{
		public c用語集 参考辞書集;
		public c用語集 用語集;
		public c用語集 翻訳メモリ集;

		public OpenFileDialog opener;
		public SaveFileDialog saver;

		private c連想記憶 rootIni;
		private string saveFile;

		/// <summary>
		/// Slots per category; keys run from INI_&lt;category&gt;0 to INI_&lt;category&gt;19.
		/// </summary>
		private int maxDicts = 20;

		private Control fileNameControl_;

		public cプロジェクトリーダー( OpenFileDialog xopener, SaveFileDialog xsaver ,Control fileNameControl)
		{
			rootIni = c連想記憶.getInstance(); 
			opener = xopener;
			saver  = xsaver;
			fileNameControl_ = fileNameControl;
		
			string str = rootIni.INI_PROJECT;
			if ( str != null ) saveFile = str;
		}

		public void 用語集の追加( c拡張用語集 target )
		{
			if( opener == null ) return ;
		}

		/// <summary>
		/// Each slot's INI_ line is written even when empty, so a saved file lists all 20 keys per
		/// category; ISREV_ lines appear only when set.
		/// </summary>
		private void Saveカテゴリ( StreamWriter sw, string カテゴリ, string fileName )
		{
			for( int n=0; n<maxDicts; n++ )
			{
				string 項目 = "INI_" + カテゴリ + n.ToString();

				string tango = rootIni[項目];

				if (tango != string.Empty) 
				{
					tango = PathConverter.ToRelativeFileName(fileName,tango);
				}
				sw.WriteLine( "{0}\t{1}", 項目, tango); 

				項目 = "ISREV_" + カテゴリ + n.ToString();
				tango = rootIni[項目];
				if( tango != null && tango != "" )
				{
					sw.WriteLine( 項目 + "\t" + tango );
				}
			}
		}

		/// <summary>
		/// Copies only non-empty slots of the three categories; a slot that is empty in src leaves
		/// dst unchanged.
		/// </summary>
		public void CopyProject(c連想記憶 dst,c連想記憶 src)
		{
			for(int i=0; i<this.maxDicts; i++)
			{
				string name;
				string str;

				name = "INI_WORDBOOK"+i.ToString();
				str = src[name];
				if (str != null && str != "")
				{
					dst[name] = str;
				}
				name = "INI_BILINGUAL_DOCUMENT"+i.ToString();
				str = src[name];
				if (str != null && str != "")
				{
					dst[name] = str;
				}
				name = "INI_VOCABULARY"+i.ToString();
				str = src[name];
				if (str != null && str != "")
				{
					dst[name] = str;
				}
			}
		}

		private void NormalizeFileNamesByCategory(string fileName,string category)
		{
			for( int n=0; n<maxDicts; n++ )
			{
				string 項目 = String.Format("INI_{0}{1}", category ,n);
				string 記録 = rootIni[項目];
				// Missing slots become empty strings, so Saveカテゴリ, which skips path conversion
				// only for empty strings, never sees null for these keys.
				if( 記録 == null || 記録 == string.Empty ) 
				{
					rootIni[項目] = string.Empty;
				}
				else
				{
					rootIni[項目] = PathConverter.ToAbsoluteFileName(fileName , 記録);
				}
			}
		}

		private void NormalizeFileNames(string fileName)
		{
			string[] categories = new string[]{
												  "WORDBOOK",
												  "BILINGUAL_DOCUMENT",
												  "VOCABULARY",
											  };
			foreach(string 分野 in categories)
			{
				NormalizeFileNamesByCategory(fileName,分野);
			}

			string 記録 = rootIni.MUSI_WORDBOOK;
			if (記録 != null && 記録 != string.Empty)
			{
				rootIni.MUSI_WORDBOOK = PathConverter.ToAbsoluteFileName(fileName,記録);
			}
		}

		public bool LoadProject( string fName  )
		{
			// AppendLoad merges the file into the store; if it fails, the remembered project path
			// stays as it was.
			if( rootIni.AppendLoad(fName))
			{
				saveFile = fName;
				rootIni.INI_PROJECT = fName;
				fileNameControl_.Text = string.Empty;
				NormalizeFileNames( fName );
				return true;
			}
			else return false;
		}

		public bool SaveProject()
		{
			// Saves to the last path without a dialog; with no path yet it returns false, and a
			// caller needs SaveAsProject instead.
			if( saveFile != null ) 
			{
				if( SaveProject( saveFile ) )
					return true;
			}
			return false;
		} 

		protected string getSaveFileName()
		{
			saver.FileName       = "リファレンス構成.ini";
			saver.Title          = "リファレンス構成を保存";
			saver.Filter         = "iniファイル|*.ini";
			if (saveFile != null )
			{
				saver.FileName = saveFile;
				saver.InitialDirectory = System.IO.Path.GetDirectoryName(saveFile);
			}
 			// Cancel yields null, which SaveAsProject treats as not saved.
 			if( DialogResult.Cancel == saver.ShowDialog() ) return null;
			string saveFileName = saver.FileName;
			return saveFileName;
		}

		public bool ファイルを開く() 
		{
			if( saveFile != null && saveFile != "")
			{
				opener.InitialDirectory = System.IO.Path.GetDirectoryName(saveFile);
			}
			opener.FileName = "";
			opener.Title = "リファレンス構成を開く";
			opener.Filter = "iniファイル|*.ini";
			if( DialogResult.Cancel == opener.ShowDialog() ) return false;
			return LoadProject( opener.FileName );
		}

		public bool SaveAsProject()
		{
			string saveFileName = getSaveFileName();
			if( saveFileName != null && saveFileName != "" ) 
			{ 
				if( SaveProject( saveFileName ) )
					return true;
			}
			return false;
		}

        ///<summary>
        /// プロジェクトファイルを引数指定の名前で保存する。
        /// 現在のiniNameが引数の名前でない場合は iniName を更新する。
        ///</summary>
		public bool SaveProject( string fName )
		{
			bool isSucceeded = true;
			if( fName == null ) return false;
            StreamWriter sw = null;

			// The dictionary slots of rootIni are copied into the instance that getInstance
			// returns before anything is written.
			c連想記憶 ti_info = c連想記憶.getInstance();
			CopyProject(ti_info,rootIni);
            try
            { 
				sw = new StreamWriter( fName, false, Encoding.Unicode );

				Saveカテゴリ( sw, "VOCABULARY",          fName );
				Saveカテゴリ( sw, "WORDBOOK",            fName );
				Saveカテゴリ( sw, "BILINGUAL_DOCUMENT",  fName );
				string r = rootIni.MUSI_WORDBOOK;
				if(r == null) 
				{
					r = string.Empty;
				}
				if( r != string.Empty)
				{
					r = PathConverter.ToRelativeFileName(fName,r);
				}
				sw.WriteLine( "MUSI_WORDBOOK\t{0}" , r );

				// The remembered path changes only after every line is written, so a failed write
				// keeps the previous path.
				saveFile = fName;
                rootIni.INI_PROJECT = fName;
            }
            catch( Exception )
            {
                // Any exception while writing shows this message and makes the method return
                // false; the writer is still closed in finally.
                MessageBox.Show("リファレンス構成を保存できませんでした。", "TraTool", MessageBoxButtons.OK, MessageBoxIcon.Error);
				isSucceeded = false;
            }
            finally
            {
				if( sw != null ) sw.Close();
            }
			return isSucceeded;
			
		} 

	}
}
