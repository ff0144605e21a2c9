using System;
using System.Collections;
using System.IO;
using System.Text;

namespace iniFile
{
	/// <summary>
	/// 設定の連想記憶。キーは大文字小文字を区別せず、無いキーは "" を返す。
	/// ユーザの作業場の一つのファイルに、プロジェクトファイルと同じ形式(UTF-16 の KEY\tVALUE 行)で保存する。
	/// </summary>
	public class c連想記憶
	{
		private static c連想記憶 instance;
		/// <summary>
		/// Computed from UserWorkDir once, when the class is first used.
		/// </summary>
		public static string 保存ファイル = Path.Combine(lantatia.フォルダ.UserWorkDir, "lantatia.ini");

		/// <summary>
		/// Keys that differ only in case, such as "fontsize" and "FONTSIZE", share one entry.
		/// </summary>
		private Hashtable 記憶 = new Hashtable(StringComparer.OrdinalIgnoreCase);

		public static c連想記憶 getInstance()
		{
			if (instance == null)
			{
				instance = new c連想記憶();
				// The first call loads the file; later calls return the same object without
				// reading it again.
				instance.AppendLoad(保存ファイル);
			}
			return instance;
		}

		public string this[string key]
		{
			get { string s = (string)記憶[key]; return (s == null) ? "" : s; }
			// null is stored as "", so a missing key and an empty value read the same.
			set { 記憶[key] = (value == null) ? "" : value; }
		}

		/// <summary>まとめて登録する(チェックボックスは "1"/"0" で来る)</summary>
		public void 登録(Hashtable 変更)
		{
			foreach (DictionaryEntry e in 変更)
				this[e.Key.ToString()] = (e.Value == null) ? "" : e.Value.ToString();
		}

		/// <summary>KEY\tVALUE 行のファイルを読み足す(BOM があればその符号化、なければ UTF-8)。読めなければ false</summary>
		public bool AppendLoad(string path)
		{
			if (path == null || !File.Exists(path)) return false;
			try
			{
				// BOM detection is on. 保存 writes Encoding.Unicode with a BOM, so files written by
				// this class read back as UTF-16.
				using (StreamReader sr = new StreamReader(path, Encoding.UTF8, true))
				{
					string line;
					while ((line = sr.ReadLine()) != null)
					{
						int tab = line.IndexOf('\t');
						// Lines without a tab, or with an empty key, are skipped. Only the first
						// tab splits, so values may contain tabs.
						if (tab <= 0) continue;
						// Later lines and later files override earlier values for the same key.
						this[line.Substring(0, tab)] = line.Substring(tab + 1);
					}
				}
				return true;
			}
			catch (IOException)
			{
				return false;
			}
		}

		/// <summary>終了時に保存する</summary>
		public void 保存()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(保存ファイル));
			ArrayList keys = new ArrayList(記憶.Keys);
			// Keys are sorted so the file keeps a stable order.
			keys.Sort(StringComparer.OrdinalIgnoreCase);
			using (StreamWriter sw = new StreamWriter(保存ファイル, false, Encoding.Unicode))
			{
				foreach (string key in keys)
					sw.WriteLine("{0}\t{1}", key, 記憶[key]);
			}
		}

		private string 既定値付き(string key, string 既定値)
		{
			string s = this[key];
			// An empty stored value means the default, so setting SUBSTITUTION_COLON to "" reads
			// back ":".
			return (s == "") ? 既定値 : s;
		}

		private bool 真偽(string key)
		{
			string s = this[key];
			// Only "1" or "true" (in any case) is true; a missing key is false.
			return s == "1" || string.Equals(s, "true", StringComparison.OrdinalIgnoreCase);
		}

		private int 整数(string key, int 既定値)
		{
			int i;
			// 0 or unparsable text gives the default, so FONTSIZE "0" reads as 110.
			return (int.TryParse(this[key], out i) && i != 0) ? i : 既定値;
		}

		public string INI_PROJECT { get { return this["INI_PROJECT"]; } set { this["INI_PROJECT"] = value; } }
		public string MUSI_WORDBOOK { get { return this["MUSI_WORDBOOK"]; } set { this["MUSI_WORDBOOK"] = value; } }
		public string BILINGUAL_FILE { get { return this["BILINGUAL_FILE"]; } set { this["BILINGUAL_FILE"] = value; } }
		public string SUBSTITUTION_PROLOG { get { return 既定値付き("SUBSTITUTION_PROLOG", "『"); } set { this["SUBSTITUTION_PROLOG"] = value; } }
		public string SUBSTITUTION_EPILOG { get { return 既定値付き("SUBSTITUTION_EPILOG", "』"); } set { this["SUBSTITUTION_EPILOG"] = value; } }
		public string SUBSTITUTION_SEPALOG { get { return 既定値付き("SUBSTITUTION_SEPALOG", "|"); } set { this["SUBSTITUTION_SEPALOG"] = value; } }
		public string SUBSTITUTION_COLON { get { return 既定値付き("SUBSTITUTION_COLON", ":"); } set { this["SUBSTITUTION_COLON"] = value; } }
		public string SUBSTITUTION_STYLE { get { return 既定値付き("SUBSTITUTION_STYLE", "0"); } set { this["SUBSTITUTION_STYLE"] = value; } }
		public string FONT_TYPE { get { return 既定値付き("FONT_TYPE", "2"); } set { this["FONT_TYPE"] = value; } }
		public string FONTFAMILY { get { return 既定値付き("FONTFAMILY", "MS UI Gothic"); } set { this["FONTFAMILY"] = value; } }
		public string FONTFAMILY_L { get { return 既定値付き("FONTFAMILY_L", "MS UI Gothic"); } set { this["FONTFAMILY_L"] = value; } }
		public string FONTFAMILY_M { get { return 既定値付き("FONTFAMILY_M", "MS UI Gothic"); } set { this["FONTFAMILY_M"] = value; } }
		public string FONTFAMILY_S { get { return 既定値付き("FONTFAMILY_S", "MS UI Gothic"); } set { this["FONTFAMILY_S"] = value; } }
		public int FONTSIZE { get { return 整数("FONTSIZE", 110); } set { this["FONTSIZE"] = value.ToString(); } }
		public int FONTSIZE_L { get { return 整数("FONTSIZE_L", 140); } set { this["FONTSIZE_L"] = value.ToString(); } }
		public int FONTSIZE_M { get { return 整数("FONTSIZE_M", 110); } set { this["FONTSIZE_M"] = value.ToString(); } }
		public int FONTSIZE_S { get { return 整数("FONTSIZE_S", 90); } set { this["FONTSIZE_S"] = value.ToString(); } }
		public bool CREATE_BACKUP_FILE { get { return 真偽("CREATE_BACKUP_FILE"); } set { this["CREATE_BACKUP_FILE"] = value ? "1" : "0"; } }
		public bool CONTAIN_DATE_IN_BACKUPFILENAME { get { return 真偽("CONTAIN_DATE_IN_BACKUPFILENAME"); } set { this["CONTAIN_DATE_IN_BACKUPFILENAME"] = value ? "1" : "0"; } }
		public bool CONTAIN_TIME_IN_BACKUPFILENAME { get { return 真偽("CONTAIN_TIME_IN_BACKUPFILENAME"); } set { this["CONTAIN_TIME_IN_BACKUPFILENAME"] = value ? "1" : "0"; } }
	}
}

namespace lantatia
{
	/// <summary>フォントの大中小(FontManager.FONT_TYPE_L/M/S と同じ値)</summary>
	public class enumFONT
	{
		public const int L = FontManager.FONT_TYPE_L;
		public const int M = FontManager.FONT_TYPE_M;
		public const int S = FontManager.FONT_TYPE_S;
	}
}
