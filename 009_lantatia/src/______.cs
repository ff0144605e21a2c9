/*
 * Copies the bundled sample files from the Samples folder beside the executable into a per-user
 * work folder under My Documents, then points ini settings at the copied files. サンプル設定 fixes both
 * folders at construction. サンプルコピー copies through フォルダ.DirCopy, and INI設定 searches a folder
 * through フォルダ.GetDirFileInfo. So INI設定 without a folder argument only finds files once the copy
 * has run. Both methods report failures in a message box instead of throwing.
 */
namespace lantatia
{
	using System;
    using System.IO;
    using System.Windows.Forms;
    
    public class サンプル設定
    {
        private string コピー先BaseDir;
        private string コピー元BaseDir;

        public サンプル設定()
        {
            コピー先BaseDir = フォルダ.UserWorkDir;
            コピー元BaseDir = フォルダ.APBaseDir + Path.DirectorySeparatorChar + "Samples";
        }

        /// <summary>
        /// サンプルファイルのコピー先ディレクトリを作り、ファイルをコピーして回る。
        /// </summary>
        public bool サンプルコピー()
        {
            try
            {
                // A missing Samples folder is treated as nothing to copy and returns false without
                // a message.
                if (!Directory.Exists(コピー元BaseDir)) return false;

                フォルダ.DirCopy(コピー元BaseDir, コピー先BaseDir);
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    "サンプルのコピーに失敗しました。\n" + ex.Message.ToString(),
                    "TraTool", MessageBoxButtons.OK , MessageBoxIcon.Stop
                    );

                return false;
            }
        }

        /// <summary>
        /// IniFileにサンプルファイルパスを設定しなおす。
        /// </summary>
        /// <param name="ini"></param>
        public void INI設定(iniFile.c連想記憶 ini)
        {
            INI設定(ini, コピー先BaseDir);
        }

        /// <summary>
        /// IniFileにサンプルファイルパスを設定しなおす。
        /// </summary>
        /// <param name="ini"></param>
        /// <param name="検索Dir"></param>
        public void INI設定(iniFile.c連想記憶 ini, string 検索Dir)
        {
            // Each pattern is paired by index with Ini名. Indexes 0, 4 and 5 have their own ini
            // properties below, so only indexes 1 to 3 use those names.
            string[] 素材ファイル = new string[]{
                "対訳*0.tsv",
                "参考対訳*0.tsv",
                "参考辞書*0.tsv",
                "統一用語*0.tsv",
                "リファレンス*0.ini",
                "無視単語*0.txt"
            };

            string[] Ini名 = new string[]{
                "",
                "BILINGUAL_DOCUMENT",
                "WORDBOOK",
                "VOCABULARY",
                "",
                ""
            };

            try
            {
                DirectoryInfo dir = new DirectoryInfo(検索Dir);
                if (!dir.Exists) return;

                // For each pattern only the first match is used, and matches in the searched
                // folder come before those in its subfolders. A pattern with no match leaves its
                // ini value unchanged.
                for (int i = 0; i < 素材ファイル.Length; i++)
                {
                    FileSystemInfo[] f = フォルダ.GetDirFileInfo(dir, 素材ファイル[i]);
                    if (f != null && f.Length > 0)
                    {
                        switch (i) {
                            case 0:
                                ini.BILINGUAL_FILE  =f[0].FullName;
                                break;
                            case 4:
                                ini.INI_PROJECT     =f[0].FullName;
                                break;
                            case 5:
                                ini.MUSI_WORDBOOK   =f[0].FullName;
                                break;
                            default:
                                // The key ends in the digit 0, so index 2 writes INI_WORDBOOK0.
                                ini["INI_" + Ini名[i] + 0]=f[0].FullName;
                                break;
                        }
                    }
                }
            }
            catch(Exception e)
            {
                MessageBox.Show(e.ToString(), "TraTool", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }
    }

    /// <summary>
    /// フォルダ系のstaticメンバ群
    /// </summary>
    public class フォルダ
    {
        // ////////////////////////////////////////////////////////////////////
        // fields 

        /// <summary>マイドキュメント</summary>
        public static readonly string MyDocDir
            = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);

        /// <summary>ユーザの作業場</summary>
        public static readonly string UserWorkDir
            = MyDocDir + Path.DirectorySeparatorChar + Application.ProductName;

        /// <summary>TraToolの本体があるフォルダパス</summary>
        public static string APBaseDir = Application.StartupPath;

        // ////////////////////////////////////////////////////////////////////
        // methods

        public フォルダ()
        { }

        /// <summary>コピー先が無ければ作りながらフォルダごとコピーする</summary>
        /// <param name="元">コピー元のフォルダ</param>
        /// <param name="先">コピー先のフォルダ</param>
        public static void DirCopy(string 元, string 先)
        {
            DirectoryInfo di = new DirectoryInfo(元);
            // The destination is created before any file is copied into it.
            if (!Directory.Exists(先))
            {
                Directory.CreateDirectory(先);
            }

            FileInfo[] fis = di.GetFiles();
            foreach (FileInfo fi in fis)
            {
                string dst = 先 + Path.DirectorySeparatorChar + fi.Name;
                // Files already at the destination are kept, not overwritten, so a repeated copy
                // only adds what is missing.
                if (!File.Exists(dst))
                {
                    fi.CopyTo(dst);
                }
            }

            DirectoryInfo[] dis = di.GetDirectories();
            foreach (DirectoryInfo d in dis)
            {
                // The subfolder's destination is rebuilt by cutting 元 from its full path: with 元 =
                // R and subfolder R\x, the result is 先 followed by \x.
                string dst = 先 + d.FullName.Replace(元, "");
                DirCopy(d.FullName, dst);
            }

        }

        /// <summary> 指定フォルダ内にあるファイルを再帰的に探しだしてリストにする </summary>
        /// <param name="di">探査するフォルダのディレクトリ情報</param>
        /// <param name="FilePattern">探すファイルのファイル名パターン(*?も使える)</param>
        /// <returns>見つかったファイルの一覧。パターンが空かフォルダが無ければnull</returns>
        public static FileSystemInfo[] GetDirFileInfo(DirectoryInfo di, string FilePattern)
        {
        
            // Returns null for an empty pattern or a missing folder. An existing folder with no
            // match gives an empty array, not null.
            if (FilePattern == null || FilePattern == "") return null;
            if (!di.Exists) return null;

            // GetFileSystemInfos can also return subfolders whose names fit the pattern.
            FileSystemInfo[] fis = di.GetFileSystemInfos(FilePattern);
            if (fis == null) return null;

            // Copied into its own array so it can be replaced by longer arrays below.
            FileSystemInfo[] ff = new FileSystemInfo[fis.Length];
            fis.CopyTo(ff, 0);

            DirectoryInfo[] dis = di.GetDirectories();
            foreach (DirectoryInfo d in dis)
            {
                FileSystemInfo[] x = GetDirFileInfo(d, FilePattern);
                if (x != null && x.Length > 0)
                {
                    // Each subfolder with matches produces a new, longer array: the entries
                    // gathered so far first, then that subfolder's results, in GetDirectories
                    // order.
                    FileSystemInfo[] t = new FileSystemInfo[ff.Length + x.Length];
                    ff.CopyTo(t, 0); x.CopyTo(t, ff.Length);
                    ff = t;
                }
            }
            return ff;
        }
    }
}
