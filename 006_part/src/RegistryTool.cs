/*
 * Keeps the four license values, a trial-period record and two marker values in the Windows
 * registry, behind one lazily created instance. The constructor opens or creates an application
 * key under LocalMachine, a subkey under ClassesRoot\AppID and a key under CurrentUser, and fixes
 * one time-of-day string for the instance. Each license value is stored as text plus "*" plus that
 * string, encrypted through BlowFishImpl. Getters decrypt and split at the separator, and
 * checkRegistry compares the trailing parts. CheckCdKey validates a key and sets koho, which the
 * SetRegistry overloads then store.
 */
using System;
using System.Globalization;
using System.Management;
using System.Text;
using Microsoft.Win32;
using System.Security;
using System.Security.Permissions;

namespace 認証関連
{
	/// <summary>
	///  レジストリ操作用クラス
	/// </summary>
	public class RegistryTool
	{ 
		#region 定数

		#region 暗号化用の値	
		private const string PASSWD = "";
		#endregion

		#region アクセス権限用レジストリキー
		protected const string REG_PATH_CLS_RT_APP = "AppID";
		protected const string REG_KEY_NAME_ACC_PER = "AccessPermission";
		protected const string SHARE_APPID_VALUE = "A6433AC6-1ED4-49FB-B31B-62F92700C422";
		/// <summary>
		/// Name of the subkey under ClassesRoot\AppID that the constructor opens or creates; its
		/// AccessPermission value holds the encrypted trial window written at install time.
		/// </summary>
		protected const string SHARE_APPID_KEY = "{A6433AC6-1ED4-49FB-B31B-62F92700C422}" ;
		
		#endregion

		#region Windows情報用レジストリキー
		/// <summary>
		/// Opened under CurrentUser; its ProductId value holds a second encrypted copy of the trial
		/// window, followed by the last-run date.
		/// </summary>
		protected const string REG_PATH_SOFT_MS_WIN = 
			"SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\App Management\\ARPCache";
		protected const string REG_PATH_SOFT_MS_WIN_KEY = "ProductId";

		#endregion

		#region レジストリの作成場所指定

		protected const string SOFTWARE = "Software";
		protected const string TRATOOL = "TraTool";
		//プロテクト対象―setupのため_PRO_TEST_はつけない
		private readonly string REGKEY = SOFTWARE + @"\" + TRATOOL;
		private readonly string CDKEY_KEYNAME = "CDKey";
		private readonly string FIXUSE_KEYNAME = "FixUse";
		private readonly string CLIENTID_KEYNAME = "ClientID";

		#endregion

		#region 変更日付データ
		// 本来は、レジストリ書き換えたら形を変える唯一の物なんだよ
		private string changeDate=null; 
		#endregion
		/// <summary>
		/// 個人・法人
		/// </summary>
		/// <remarks>進化する可能性が非常に高い（四月以降）</remarks>
		private readonly string PERSONAL_BUSINESS_KEYNAME = "PersonalBusiness";
		/// <summary>
		/// 個人か法人かだよ！
		/// </summary>
		protected KOJIN_HOJIN koho = KOJIN_HOJIN.OTAME;

		#region CDキーチェック用の定数
		/// <summary>
		/// CDキー最初のひとくくり
		/// </summary>
		private const int CD_KEY_FIRST = 0;
		/// <summary>
		/// CDキー二つ目のひとくくり
		/// </summary>
		private const int CD_KEY_SECOND = 8;
		/// <summary>
		/// CDキー総文字数
		/// </summary>
		private const int CD_KEY_TOTAL_CIPHERS = 44;
		/// <summary>
		/// CDキー分離文字数
		/// </summary>
		private const int CD_KEY_SPLIT_CIPHERS = 8;
		/// <summary>
		/// CDキー値文字数
		/// </summary>
		private const int CD_KEY_VALUE_CIPHERS = 32;
		/// <summary>
		///  CDキーチェック文字数
		/// </summary>
		private const int CD_KEY_CHECK_CIPHERS = 4;
		/// <summary>
		///  CDキーチェック一致必要数
		/// </summary>
		private const int CD_KEY_CONFIRM_COUNT = 4;
		/// <summary>
		/// CDキー値Primeの値
		/// </summary>
		private const int PRIME = 7;
		/// <summary>
		/// インストール時の値
		/// </summary>
		public readonly int INSTALL = 3;
		public readonly int UNINSTALL = 4;
		private bool _exist = false;
		/// <summary>
		/// GUID
		/// </summary>
		public string GUID = System.Guid.NewGuid().ToString();
		#endregion
		#region レジストリ用定数
		/// <summary>
		/// 個人法人判定用文字開始位置
		/// </summary>
		private const int CD_KEY_PER_BUS_START = 36;
		/// <summary>
		/// 個人法人判定用文字数
		/// </summary>
		private const int CD_KEY_PER_BUS_CIPHERS = 2;
		/// <summary>
		/// CDキーの分割文字
		/// </summary>
		private const string CD_KEY_SPLIT_CHAR = "-";
		/// <summary>
		/// CDキーの分割文字をなくすときの空文字
		/// </summary>
		private const string CD_KEY_CHANGE_CHAR = "";
		#endregion
		
		#endregion

		#region private フィールド
		/// <summary>
		/// インスタンス
		/// </summary>
		private static RegistryTool thisInstance = null;

		/// <summary>
		/// レジストリ動作に使用するレジストリキー ローカルマシン
		/// </summary>
		private RegistryKey regKey = null;

		/// <summary>
		/// 問題発生フラグ
		/// </summary>
		internal bool SECURITY_EXCEPTION_FLAG = false;
		/// <summary>
		/// インストール日付格納用変数
		/// </summary>
		public DateTime insDate;
		/// <summary>
		/// 有効期限
		/// </summary>
		public DateTime expDate;
		/// <summary>
		/// 最終起動日格納用変数
		/// </summary>
		public DateTime proDate;

		/// <summary>
		/// 日付形式
		/// </summary>
		DateTimeFormatInfo dtfi = new DateTimeFormatInfo();

		
		
		#endregion
		#region Keyのデータ保管用

		/// <summary>
		/// レジストリーキー　Classes_RootHIVE
		/// </summary>
		private RegistryKey regApp = null;
		/// <summary>
		/// レジストリーキー　Classes_RootHIVE内
		/// </summary>
		private RegistryKey regGid = null;
		/// <summary>
		/// レジストリーキー　CURRENT_USER_HIVE
		/// </summary>
		private RegistryKey regWin = null;
		#endregion
		#region 番号で文字にするデータ格納用
		/// <summary>
		/// Lookup for CheckCdKey, indexed by a group hash modulo 16. For example, a remainder of 0
		/// selects '1' and 9 selects 'A'.
		/// </summary>
		public  char[] G = {'1','2','3','4','5','6','7','8','9','A','B','C','D','E','F','G'};
		/// <summary>
		/// Value name whose mere presence, whatever its content, makes ALREADY_FILE_ENCRYPTED true.
		/// </summary>
		public readonly string CRYPT = "Crypt";
		/// <summary>
		/// Value name whose presence UNINSTALL_FROM_MENU checks, but only for the FIXUSE install
		/// type.
		/// </summary>
		public readonly string FROM_MENU = "FromMenu";
		#endregion

		/// <summary>
		/// private コンストラクタ
		/// </summary>
		private RegistryTool()
		{
			//dtfiフォーマットを設定する
			dtfi.ShortDatePattern="yyyy/MM/dd";
			//日付データの初期化
			insDate=Convert.ToDateTime("2004/01/01",dtfi);
			// The three dates start at one fixed value and change only when
			// UnableInstallBecauseOfHistory parses stored dates.
			expDate=Convert.ToDateTime("2004/01/01",dtfi);
			proDate=Convert.ToDateTime("2004/01/01",dtfi);
			// NEWアプリケーション用のレジストリキー
			RegistryKey LocalMachine = Registry.LocalMachine;
			// アプリケーションのレジストリ情報を参照
			//======================
			//コントロール1
			//NEWアプリのレジ（これは確認のみ削除しない()
			//========================
			regKey = GetRegistryKey(LocalMachine,this.REGKEY);
			//変更日付変更
			changeDate = getDate(10);
			// UnInstall用のレジストリキー
			RegistryKey CLASSES_ROOT = Registry.ClassesRoot;
			// レジストリ情報を参照
			//======================
			//コントロール2
			//OLDアプリのレジ（これは削除のみ
			//========================
			regApp	= this.OpenSubKeyEx(CLASSES_ROOT, REG_PATH_CLS_RT_APP);
			// Depends on regApp having been opened first. GetRegistryKey creates the
			// AppID-specific subkey when it does not exist yet.
			regGid	= GetRegistryKey(regApp		, SHARE_APPID_KEY);
			// インストール履歴参照用のレジストリキー
			RegistryKey CURRENT_USER = Registry.CurrentUser;
			//======================
			//				コントロール３
			//TRAアプリのレジ　（これも個人削除のみだが登録はする）
			//================
			regWin	= GetRegistryKey(CURRENT_USER,REG_PATH_SOFT_MS_WIN);
		}
		/// <summary>
		/// 指定したパスのサブキーを書き込み可能な状態で開きます。
		/// </summary>
		/// <param name="key"></param>
		/// <param name="path"></param>
		/// <returns></returns>
		private RegistryKey OpenSubKeyEx(RegistryKey key , string path){
			// Tries a writable open first. On SecurityException it reopens read-only and sets
			// SECURITY_EXCEPTION_FLAG, which 認証確認 exposes. It returns null when the subkey does
			// not exist, and GetRegistryKey uses that null as its cue to create the key.
			RegistryKey retKey = null;
			try{
				retKey = key.OpenSubKey(path,true);
			}catch(SecurityException){
				//書き込みできないので、読み込みのみで開く
				retKey = key.OpenSubKey(path);
				SECURITY_EXCEPTION_FLAG = true;
			}catch(Exception){
				throw;
			}
			return retKey;
		}
		/// <summary>
		/// 存在しない場合は、レジストリキーを作成し、指定したパスのサブキーを書き込み可能な状態で開きます。
		/// </summary>
		/// <param name="key"></param>
		/// <param name="path"></param>
		/// <returns></returns>
		private RegistryKey GetRegistryKey(RegistryKey key , string path){
			// A null from OpenSubKeyEx means the subkey is missing, so it is created and then
			// reopened writable. If OpenSubKeyEx already fell back to read-only, that key is
			// returned as is and nothing is created.
			RegistryKey retKey = null;
			try{
				//正常取得
				retKey = OpenSubKeyEx(key , path);
				if(retKey ==null){
					retKey = key.CreateSubKey(path);
					retKey = key.OpenSubKey(path , true);
				}
			}catch(SecurityException){
				//書き込みできないので、読み込みのみで開く
				retKey = key.OpenSubKey(path);
				SECURITY_EXCEPTION_FLAG = true;
			}catch(Exception){
				throw;
			}
			return retKey;
		}
		
		
		/// <summary>
		/// インスタンスの取得
		/// </summary>
		public static RegistryTool INSTANCE {
			// The first access runs the constructor, which opens every registry key and fixes
			// changeDate. Every later write through this instance therefore carries the same
			// suffix.
			get{
				if (thisInstance == null) {
					thisInstance = new RegistryTool();
				} 
				return thisInstance;
			}
		}
		#region キーの情報を取得する

		#region keyをはずす
		/// <summary>
		/// The getter returns the decrypted text before the "*" separator. The setter re-encrypts
		/// the value with this instance's changeDate suffix.
		/// </summary>
		internal string CDKEY{
			get{
				//データのCDキーのみ格納
				return (キーのサブストリング_Value(CDKEY_KEYNAME));
			}
			set{
				SetRegValue(CDKEY_KEYNAME,value);
			}
		}		
		internal string CLIENTID{
			get{
				//データのクライアントのみ格納
				return  (キーのサブストリング_Value(CLIENTID_KEYNAME));
			}
			set{
				SetRegValue(CLIENTID_KEYNAME,value);
			}
		}
		/// <summary>
		/// Stored as the enum's number. For example, OTAMESI is written as "2", and Enum.Parse
		/// turns "2" back into OTAMESI; a missing or malformed value throws.
		/// </summary>
		internal INSTALL_TYPE FIXUSE{
			get{
				//値を列挙型に変換
				return (INSTALL_TYPE) Enum.Parse(typeof(INSTALL_TYPE), this.キーのサブストリング_Value(FIXUSE_KEYNAME));
			}
			set{
				SetRegValue(FIXUSE_KEYNAME ,((int)value).ToString());
			}
		}
		/// <summary>
		/// Works like FIXUSE: stored as a number, for example KOJIN as "0", and parsed back with
		/// Enum.Parse.
		/// </summary>
		internal KOJIN_HOJIN PERSONAL_BUSINESS{
			get{
				//値を列挙型に変換
				return (KOJIN_HOJIN)Enum.Parse(typeof(KOJIN_HOJIN), this.キーのサブストリング_Value(PERSONAL_BUSINESS_KEYNAME));
			}
			set
			{
				SetRegValue(PERSONAL_BUSINESS_KEYNAME ,((int)value).ToString());
			}
		}
		#endregion
		#region チェックサムの異常を知らせる
		/// <summary>
		/// Each checksum property returns the text after the separator, which is the changeDate of
		/// the last write to that value.
		/// </summary>
		internal string CDKEY_CHECKSUM{
			get{
				//ただのCDキーのチェックサムのみ格納用
				return (キーのサブストリング_CheckSum(CDKEY_KEYNAME));
			}
		}
		internal string CLIENTID_CHECKSUM{
			get{
				//ただのクライアントのチェックサムのみ格納すると
				return (キーのサブストリング_CheckSum(CLIENTID_KEYNAME));
			}
		}
		internal string FIXUSE_CHECKSUM{
			get{
				return (キーのサブストリング_CheckSum(FIXUSE_KEYNAME));
			}
		}
		internal string PERSONAL_BUSINESS_CHECKSUM{
			get{
				return (キーのサブストリング_CheckSum(PERSONAL_BUSINESS_KEYNAME));
			}
        }
        #endregion
		#region 暗号済みデータを返す
		/// <summary>
		/// These return the plain stored value re-encrypted for the server, without the separator
		/// and date suffix.
		/// </summary>
		internal string ENCDKEY{
			get{
				//暗号化したCDキーのみ格納する
				return GetEncryptedToServer(CDKEY_KEYNAME);
			}
		}
		internal string ENCLIENTID{
			get{
				//暗号化したクライアントのみ格納
				return GetEncryptedToServer(CLIENTID_KEYNAME);
			}
		}
		internal string ENFIXUSE{
			get{
				//暗号化
				return GetEncryptedToServer(FIXUSE_KEYNAME);
			}
		}
		internal string ENPERSONAL_BUSINESS{
			get{
				return GetEncryptedToServer(PERSONAL_BUSINESS_KEYNAME);
			}
        }
        #endregion

		#endregion

		#region サブストリングのみ返す
		/// <summary>
		/// Decrypts the stored value and returns everything after the first "*". For example,
		/// "ABC*14:03:22" gives "14:03:22". A null decryption result or a missing separator throws
		/// a plain Exception, which callers such as initData catch as a failed read.
		/// </summary>
		protected string キーのサブストリング_CheckSum(string KEYNAME){
			string str1= GetDecryptedRegValue(KEYNAME);
			if(str1==null){
				//整合性が取れないのでエラーに行ってもらう
				throw new Exception();
			}
			int i=str1.IndexOf(認証確認.CHECKSUM_KUGIRI);
			if (i >= 0){
				//チェックサムの部分を返す
				str1 = str1.Substring(i+1);
			}else{
				//いけない場合エラー
				throw new Exception();
			}
			return str1;
		}

		/// <summary>
		/// Uses the same decryption as the checksum variant but returns the part before the first
		/// "*". For example, "ABC*14:03:22" gives "ABC".
		/// </summary>
		protected string キーのサブストリング_Value(string KEYNAME){
			string str1= GetDecryptedRegValue(KEYNAME);
			if(str1==null){
				//(条件１)実行アカウントがレジストリCLを操作できないのに抜けられる
				//あくまでCL作成時の状態で起動するわけだろ、
				//いや、ローカルマシー位置のフルアサインアカウントが一人でもいると起こる
				throw new Exception();
			}
			int i=str1.IndexOf(認証確認.CHECKSUM_KUGIRI);
			if (i >= 0){
				str1 = str1.Substring(0,i);
			}else{
				throw new Exception();
			}
			return str1;
		}
		#endregion 

		#region レジストリへの書き込み読み込み（アプリケーションもの）
		/// <summary>
		/// 指定したキー名の値を取得します。
		/// </summary>
		/// <param name="key">キー名</param>
		/// <returns>指定したキー名の値</returns>
		private string GetRegValue(string key){
			// Reads only from the LocalMachine application key opened in the constructor.
			return regKey.GetValue(key).ToString();
		}
		
		/// <summary>
		/// レジストリ情報を復号化して返す
		/// </summary>
		/// <param name="key">レジストリテーブル</param>
		/// <returns>レジストリ情報</returns>
		private string GetDecryptedRegValue(string key){
			//レジストリから文字列を取得する
			//文字列を暗号解読して返す
			return 	BlowFishImpl.INSTANCE.DecryptStringFromRegistry(
				GetRegValue(key)
				);
		}

		/// <summary>
		/// レジストリに書き込みを行う
		/// 値には区切り文字と変更日付を付けて暗号化する。
		/// </summary>
		/// <param name="key">レジストリテーブル</param>
		/// <param name="values">値</param>
		private void SetRegValue(string key , string values){
			//レジストリに文字列を暗号化して格納する
			string str = values+認証確認.CHECKSUM_KUGIRI+changeDate;//ATTENTION!!2004/June for user's settings is regarded as "Change"
			// Before encryption the stored text is value, "*", changeDate. For example, FIXUSE =
			// OTAMESI stores "2*14:03:22". The CHECKSUM properties return that suffix, so values
			// written by one instance match and values written by different runs usually do not.
			regKey.SetValue(key,BlowFishImpl.INSTANCE.EncryptStringToRegistry(str));//  ATTENTION!!2004/June for user's settings is regarded as "Change"
		}
		#endregion

		#region 認証サーバーへの返答値エンクリプト
		/// <summary>
		/// Formats the current time with the invariant culture, using the pattern at the given
		/// index. The constructor passes 10, which selects "T" (HH:mm:ss), so changeDate is a time
		/// of day. An index outside 0 to 18 throws IndexOutOfRangeException.
		/// </summary>
		public string getDate(int type)
		{
			DateTime dt = DateTime.Now;
			string[] f = {
							 "d",
							 "D",
							 "f",
							 "F",
							 "g", 
							 "G",
							 "m", 
							 "r", 
							 "s", 
							 "t", 
							 "T", 
							 "u", 
							 "U", 
							 "y",
							 "dddd, MMMM dd yyyy",
							 "ddd, MMM d \"'\"yy", 
							 "dddd, MMMM dd", 
							 "M/yy",
							 "dd-MM-yy"
						 };
			
			return dt.ToString(f[type], DateTimeFormatInfo.InvariantInfo); 
		}

		/// <summary>
		/// 認証サーバーへの返答値エンクリプト
		/// </summary>
		/// <param name="key">値</param>
		/// <returns>暗号化文字</returns>
		public string GetEncryptedToServer(string key){
			//文字列抜けない
			string str = GetDecryptedRegValue(key);
			//文字化け
			str=str.Substring(0,str.IndexOf(認証確認.CHECKSUM_KUGIRI));
			// The separator and date suffix are cut off before encrypting, so the server receives
			// only the plain value. A decrypted value with no "*" makes Substring throw.
			return BlowFishImpl.INSTANCE.EncryptStringToServer(
				str);
		}
		#endregion

		#region レジストリ　チェックサム
		/// <summary>
		/// Registryのチェック
		/// </summary>
		/// <returns>false　OK，true　NG</returns>
		public bool checkRegistry(){
			// Returns false only when all four suffixes are equal, that is, when all four values
			// were last written with the same changeDate. Any difference returns true. A missing
			// or malformed value throws from the CHECKSUM getters instead of returning.
			if(CDKEY_CHECKSUM.Equals(CLIENTID_CHECKSUM) && 
				FIXUSE_CHECKSUM.Equals(CDKEY_CHECKSUM)&&
				FIXUSE_CHECKSUM.Equals(PERSONAL_BUSINESS_CHECKSUM)){
				return false;
			}else{
				return true;
			}
		}
		#endregion

		/// <summary>
		/// newプロジェクトでのレジストリ情報のみ削除
		/// </summary>
		/// <remarks>unインストールじゃないよ</remarks>
		/// <param name="str"></param>
		public void DelRegistry(string str){
			// Removes every value in the application key, including the Crypt and FromMenu
			// markers, except ClientID.
			foreach (string valueName in regKey.GetValueNames()){
				//全部消すクライアント以外
				if (valueName.Equals(CLIENTID_KEYNAME)) {
					//クライアントIDの保存の際は、なにもしない
				} else {
					//削除
					regKey.DeleteValue(valueName);
				}
			}
		}

		/// <summary>
		/// レジストリ情報の登録
		/// </summary>
		/// <param name="fix">インストールタイプ</param>
		/// <param name="cdKey">CDキー</param>
		/// <param name="clientID">クライアントID</param>
		public void SetRegistry(int fix , string cdKey , string clientID){
			// The values are written in order. If one write throws, the later ones are skipped and
			// the method still returns normally. PERSONAL_BUSINESS takes koho, which only a
			// passing CheckCdKey sets, so CheckCdKey has to run before this overload.
			try{
				CDKEY = cdKey;
				FIXUSE = (INSTALL_TYPE)fix;
				CLIENTID = clientID;
				PERSONAL_BUSINESS = koho;
			}catch{
				//書き込みに失敗しても処理を続ける
			}
		}

		/// <summary>
		/// インストールタイプを変更し、全ての値を書き直す
		/// </summary>
		/// <param name="fixUse">インストールタイプ</param>
		public void SetRegistry(INSTALL_TYPE fixUse){
			// Each getter reads the old value before its setter rewrites it. If any value is
			// missing, the exception stops the values after it from being rewritten.
			FIXUSE = fixUse;
			//チェックサムをそろえるため、他の値も書き直す
			CDKEY = CDKEY;
			CLIENTID = CLIENTID;
			PERSONAL_BUSINESS = PERSONAL_BUSINESS;
		}

		/// <summary>
		/// お試し用のCDキーを作成してレジストリ情報を登録
		/// </summary>
		/// <param name="clientID">クライアントID</param>
		public void SetRegistry(string clientID){
			try{
				Random rnd = new Random(DateTime.Now.Millisecond);
				StringBuilder sb = new StringBuilder();
				for(int i = 0 ; i < 5 ; i++){
					// Each group takes a non-negative random int, left-pads it with 'A' to 10
					// characters and keeps the first 8. For example, 12345 becomes "AAAAA12345",
					// then "AAAAA123". Five groups joined by four dashes make 44 characters.
					sb.Append(rnd.Next().ToString().PadLeft(10 , 'A').Substring(0 , 8));
					if(i != 4){
						sb.Append(CD_KEY_SPLIT_CHAR);
					}
				}
				CDKEY = sb.ToString();
				CLIENTID = clientID;
				FIXUSE = INSTALL_TYPE.OTAMESI;
				PERSONAL_BUSINESS = KOJIN_HOJIN.OTAME;
			}catch(Exception ex){
				throw new Exception(ex.ToString());
			}
		}

		#region アプリケーション
		
		/// <summary>
		/// Returns true when use should be blocked. In install mode it stores the trial window once
		/// under ClassesRoot and returns false. Otherwise any type but OTAMESI returns false at
		/// once. For OTAMESI it decrypts the window, copies it to CurrentUser on the first run, and
		/// on later runs compares the two copies and checks today against the window and the
		/// last-run date. Any exception returns true.
		/// </summary>
		public bool UnableInstallBecauseOfHistory(bool fromInstallFlag){
			//新規であったら、false
			//CLASSES＿ROOTより取得したレジストリ情報
			//CURRENT＿USERより取得したレジストリ情報
			string str	= "";		
			string str2	= "";		
			try{
				try{
					// A value that is not a string, such as binary data, is treated as absent.
					str		= (string)regGid.GetValue(REG_KEY_NAME_ACC_PER);
				}catch(InvalidCastException){
					str=null;
				}		
				bool result=false;
				if(fromInstallFlag)
				{
					#region　CLASSES情報の書き込み
					// The window is written only when none exists, so running the install path
					// again does not restart the trial.
					if(str == null || str == String.Empty){
						//CLASSES_ROOT\AppID\A6433AC6-1ED4-49FB-B31B-62F92700C422（おそらくインストールキー)	に
						//#AccessPermission#の値
						str = getDateRegKeyValue();
						regGid.SetValue(REG_KEY_NAME_ACC_PER , 
							BlowFishImpl.INSTANCE.EncryptStringToRegistry(str));
					}
								
					return result;
					#endregion
				}
				#region　CDの情報なし
				if(FIXUSE!=INSTALL_TYPE.OTAMESI){
					//ここより処理継続の必要なし
					return result;
				}
				#endregion

				#region アプリケーションのインストールレジストリ情報があるか
				// レジストリキーを取得（AppIDが取れない＝EXEファイルの
				if(str == null || str == String.Empty){
					//アプリケーションが１回も立ち上げられていない
					return true;
				}
				// アプリケーションが復号化
				str = BlowFishImpl.INSTANCE.DecryptStringFromRegistry(str);
				#endregion
		
				#region レジストリ　CURRENT_USER
				//CURRENT_USERはアプリケーションインストール済の情報
				str2 = (string)regWin.GetValue(REG_PATH_SOFT_MS_WIN_KEY);	//CURRENT_USERより取得
				#endregion
		
				#region 値の調整
				// The window text is 30 characters in yyyy/MM/dd form: characters 0 to 9 are the
				// start date, 10 to 19 the end date and 20 to 29 the last-run date.
				insDate=Convert.ToDateTime(str.Substring(0,10),dtfi);
				expDate=Convert.ToDateTime(str.Substring(10,10),dtfi);
				#endregion

				#region getString=null devug
				//取得できなかった
				if(str2 == null || str2.Equals("")){
				
					//１回目のインストール時にCURRENT_USERに対象対処を
					regWin.SetValue(REG_PATH_SOFT_MS_WIN_KEY 
						, BlowFishImpl.INSTANCE.EncryptStringToRegistry(str));

				 
					// On the first run the ClassesRoot copy is stored under CurrentUser, and the
					// result is true only when today falls outside insDate to expDate.
					return DateTime.Today < insDate || DateTime.Today > expDate;
				}
				#endregion
		
				#region 有効終了日が期限が切れているか
				str2 = BlowFishImpl.INSTANCE.DecryptStringFromRegistry(str2);
				// The last-run date is read from characters 20 to 29 of the CurrentUser copy.
				proDate=Convert.ToDateTime(str2.Substring(20,10),dtfi);

				//一番最初の書き込みと違う値だから、値を書き込んでしまったかもしれない場合
				if(!str.Substring(0,20).Equals(str2.Substring(0,20))){
					return true;
				}
 
				//初回起動日（ｎ～ｍ
				result=true;
				// Use is allowed only when today is inside the window, today is not earlier than
				// the last recorded run (the clock was not set back), and the last run is not
				// after expiry.
				if(DateTime.Today >= insDate && DateTime.Today <= expDate 
					&& DateTime.Today >=proDate && expDate >= proDate){
					result = false;
				}		
				#endregion		
				//日を跨がないときは、１日１回ファイル保存
				proDate = (DateTime.Today > proDate ? DateTime.Today : proDate);
				regWin.SetValue(REG_PATH_SOFT_MS_WIN_KEY , 
					BlowFishImpl.INSTANCE.EncryptStringToRegistry(
					str2.Substring(0,20) + proDate.ToString("yyyy/MM/dd",dtfi) )
					);
				return result;
			}catch{
				// Any parse, decryption or registry failure, including a FIXUSE read that throws,
				// blocks use.
				return true;
			}
		}

		#endregion

		#region UnInstallの必ずしも正しくないぶん
		
		/// <summary>
		/// AccessPermission用の文字作成
		/// </summary>
		/// <returns></returns>
		private string getDateRegKeyValue()
		{
			// Builds today, today plus 13 days and today again, each as yyyy/MM/dd. That gives a
			// 14-day window including both ends, and the third part seeds the last-run date.
			DateTime dt = DateTime.Today;
			string dtImage1 = dt.ToString("yyyy/MM/dd",dtfi);
			string dtImage2 = dt.AddDays(13).ToString("yyyy/MM/dd",dtfi);
		    string dtStr	= dtImage1+dtImage2+dtImage1;

			return dtStr;
		}
		#endregion
		#region CDキーチェックメソッド
		/// <summary>
		/// CDキーが正しいかチェックを行う
		/// </summary>
		/// <param name="cd">CDキー</param>
		/// <returns>CDキーチェックの結果</returns>
		public bool CheckCdKey(string cd){
			try{
				// The length check applies to the raw input with dashes, which is 44 characters
				// for five 8-character groups joined by dashes.
				if(cd.Length < CD_KEY_TOTAL_CIPHERS){
					return false;
				}
				int cnt = 0;
				int val = 0;
				int hantei = 0;
				int sum1 = 0;
				int sum2 = 0;

				//CDキーのチェック用文字列
				string cdKey = cd.Trim().Replace(CD_KEY_SPLIT_CHAR, CD_KEY_CHANGE_CHAR).Substring(CD_KEY_FIRST, CD_KEY_VALUE_CIPHERS);
				char[] cdKeyCipher = cdKey.ToCharArray();
				char[] cdKeyCheck = cd.Trim().Replace(CD_KEY_SPLIT_CHAR, CD_KEY_CHANGE_CHAR).Substring(CD_KEY_VALUE_CIPHERS, 4).ToCharArray();
				char[] cdKeyTemp = new Char[4];

				for(int i = 0; i<cdKeyCipher.Length; i+=CD_KEY_SPLIT_CIPHERS){
					cdKeyTemp = cdKey.Substring(i,CD_KEY_SPLIT_CIPHERS).ToCharArray();
					val = 0;
					for(int j = 0; j<cdKeyTemp.Length; j++){
						// The hash is val = val * 7 + character code over the group's 8
						// characters. For example, "00000000" (code 48) gives 46118400, and
						// 46118400 % 16 = 0, so its check character must be G[0] = '1'. The sums
						// collect the character codes of the first and second groups.
						val = val * PRIME + cdKeyTemp[j];
						if(i == 0){
							sum1 = sum1 + cdKeyTemp[j];
						}
						if(i == 8){
							sum2 = sum2 + cdKeyTemp[j];
						}
					}
					if(cdKeyCheck[cnt] == G[val%16]){
						hantei ++;
					}
					cnt ++;
				}
				// All four check characters must match. Only then is koho set from
				// CheckPersonalBusiness, which SetRegistry stores later.
				if(hantei == CD_KEY_CONFIRM_COUNT){
					koho = (KOJIN_HOJIN) Enum.Parse(typeof(KOJIN_HOJIN) , CheckPersonalBusiness(sum1 , sum2 , cd));
					return true;
				}else{
					return false;
				}
			}catch{
				// Null input, input too short after dash removal, or any other exception gives
				// false.
				return false;
			}
		}
		#endregion

		#region 個人法人の判断をテーブルに持たせ書き換える
		/// <summary>
		/// CD番号のチェック値より個人法人フラグを取得
		/// </summary>
		/// <param name="sum1">CD番号の最初8桁の合計値(1桁づつ加算)</param>
		/// <param name="sum2">CD番号の次の8桁の合計値(1桁づつ加算)</param>
		/// <param name="cd">CD番号の全て</param>
		/// <returns>0:個人 1:法人 2:その他</returns>
		private string CheckPersonalBusiness(int sum1 , int sum2 , string cd){
			// Compares characters 36 and 37 of the dash-free key with two candidates: personal is
			// sum1 % 9 followed by sum2 % 9, and business is each of those plus one. For example,
			// sum1 = sum2 = 384 (eight '0' characters) gives 6, so personal is "66" and business
			// is "77". The result string is parsed into KOJIN_HOJIN, and a key too short for
			// characters 36 and 37 yields "2".
			int a1 , a2 , b1 , b2 ;
			b2 = 0 ;
			try{
				#region 個人法人判定
				a1 = sum1 % 9 ;
				a2 = sum2 % 9 ;
				b1 = sum1 % 9 + 1 ;
				b2 = sum2 % 9 + 1 ;

				string personal = a1.ToString() + a2.ToString();
				string business = b1.ToString() + b2.ToString();

				if(cd.Replace("-" , "").Substring(CD_KEY_PER_BUS_START , 2) == personal){
					//個人の場合
					return "0";
				}else if(cd.Replace("-" , "").Substring(CD_KEY_PER_BUS_START , 2) == business){
					//法人の場合
					return "1" ;
				}else{
					//個人法人に属さない場合
					return "2";
				}
				#endregion
			}catch{
				//その他特別なCDの場合―判定対象外 "NEW"
				return "2" ;
			}
		}
		#endregion

		#region レジストリ操作（共通的なもの）

		/// <summary>
		/// 指定したキー名とサブキー名の値を取得します。
		/// </summary>
		///	<param name="subKey">
		///	Microsoft.Win32.SUBKEY
		///	</param>
		/// <param name="key">キー名</param>
		/// <returns>指定したキー名とサブキー名の値</returns>
		private string GetRegValue(SUBKEY subKey , string key){

			byte[] ary;

			// The AppID branch reads a binary value and returns it as Base64, and
			// SetRegValue(SUBKEY, ...) decodes Base64 back to bytes, so the two are symmetric. The
			// Micro branch returns the value's string form.
			switch(subKey){
					#region アプリケーション用レジストリから取得
				case SUBKEY.AppID:
					ary = (byte[])regGid.GetValue( key );
					return Convert.ToBase64String( ary , 0 , ary.Length );
					#endregion
					#region Microsoft用レジストリから取得
				case SUBKEY.Micro:
					return regWin.GetValue(key).ToString();
					#endregion
				default:
					return string.Empty;
			}				
		}
		

		/// <summary>
		/// レジストリの指定したキー名とサブキー名の値を
		/// 復号化して返す
		/// </summary>
		/// <param name="subKey">
		///	Microsoft.Win32.SUBKEY
		///	</param>
		/// <param name="key">キー名</param>
		/// <returns>レジストリ情報</returns>
		private string GetDecryptedRegValue(SUBKEY subKey , string key){
			//暗号解読して返す
			return BlowFishImpl.INSTANCE.DecryptStringFromRegistry(
				GetRegValue(subKey , key));
		}
	
		
		/// <summary>
		/// レジストリに書き込みを行う
		/// </summary>
		/// <param name="subKey">
		///	Microsoft.Win32.SUBKEY
		///	</param>
		/// <param name="key">キー名</param>
		/// <param name="values">値</param>
		private void SetRegValue(SUBKEY subKey , string key , string values ){
				switch(subKey){	
		#region アプリケーション用レジストリからの書き込み
					case SUBKEY.AppID:
						regGid.SetValue(key , Convert.FromBase64String(values));
						return;
						#endregion
		#region Microsoft用レジストリからの書き込み
					case SUBKEY.Micro:
						regWin.SetValue(key , values);
						return;
						#endregion
					default:
						return ;
				}
		}

		#endregion

		#region レジストリテーブ深（操作対象は、デバッグファイルの有無と上記）
		/// <summary>
		/// 指定した値名を空文字で書き込みます。
		/// </summary>
		/// <param name="valueName"></param>
		public void SetRegValueName(string valueName){
			// Writes an empty string only as a marker, since GetExistValue checks presence and not
			// content.
			regKey.SetValue(valueName , string.Empty);
		}


		/// <summary>
		/// クラック対策用プロパティ
		/// </summary>
		public bool ALREADY_FILE_ENCRYPTED{
			get{
				return GetExistValue(CRYPT);
			}
		}

		/// <summary>
		/// 指定したキーが存在するか判定する
		/// </summary>
		/// <param name="key">キー名</param>
		/// <returns>判定結果</returns>
		private bool GetExistValue(string key){
			// GetValue returns null for an absent value, so any stored value, even an empty one,
			// counts as present.
			if(regKey.GetValue(key) !=null)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// レジストリの指定したキーを削除する
		/// </summary>
		/// <param name="valueName"></param>
		public void DelRegValueName(string valueName){
			regKey.DeleteValue(valueName);
		}

		/// <summary>
		/// メニューからのアンイストールフラグ
		/// </summary>
		public bool UNINSTALL_FROM_MENU{
			get{
				try
				{
					// Only for the FIXUSE type does the FromMenu marker decide the result. Every
					// other type, and any failure to read FIXUSE, returns true.
					if(this.FIXUSE == INSTALL_TYPE.FIXUSE){
						return  GetExistValue(FROM_MENU);
					}
					else
					{
						return true;
					}
				}
				catch
				{
					return true;
				}
			}
		}
		#endregion


		#region enum

		/// <summary>
		/// インストールタイプ
		/// </summary>
		/// <remarks>本当に新しくなら書かなきゃね</remarks>
		public enum INSTALL_TYPE {
			/// <summary>
			/// These are stored in the registry by number (UNFIXUSE 0, FIXUSE 1, OTAMESI 2, REIGAI
			/// 3, NONE 4), so reordering them would change how existing values are read. FIXED_USE
			/// is another name for 1.
			/// </summary>
			UNFIXUSE,	//体験版
			FIXUSE,		//購入版
			OTAMESI,	//お試し
			REIGAI,		//例外
			NONE,		//未登録（アンインストール後）
			FIXED_USE = FIXUSE
		}
		/// <summary>
		/// 購入者の情報
		/// </summary>
		/// <remarks>進化する可能性が非常に高い（四月以降）</remarks>
		public enum KOJIN_HOJIN {
			/// <summary>
			/// KOJIN 0, HOJIN 1 and OTAME 2 match the strings "0", "1" and "2" returned by
			/// CheckPersonalBusiness.
			/// </summary>
			KOJIN,		//個人登録版
			HOJIN,		//法人登録版
			OTAME		//ためし
		}

		/// <summary>
		/// アクセスキー用SUBKEY
		/// </summary>
		private enum SUBKEY{
			AppID,			//アプリケーションキー
			Micro			//WINDOWSキー
		}
		#endregion
	}
}
