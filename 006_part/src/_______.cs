/*
 * Checks a license against a remote server, as an abstract base whose subclasses turn a validation
 * outcome into a result through ResultCheck. initData loads the client ID, CD key, install type
 * and personal/business flag from RegistryTool, keeping both plain and server-encrypted forms of
 * the key and client ID. 認証サーバーAccess builds a query URL from the encrypted key, the encrypted
 * client ID and the encrypted action number, then sends the request. ParseResponse requires the
 * reply to echo the plain key and client ID and to carry a result code. When there is no response,
 * it tries two test sites to tell a server failure from a network failure.
 */
using System;

using System.Net;
using System.IO;
using System.Text;

using Microsoft.Win32;
namespace 認証関連
{
	public abstract class 認証確認
	{
		#region enum

		/// <summary>
		/// 認証確認メソッドの時の鍵盤
		/// </summary>
		public enum VALIDATION {
			/// <summary>
			/// ParseResponse casts the server's integer straight to this type, so the order fixes
			/// the meaning: 0 is OK and 6 is NETWORK_ERROR.
			/// </summary>
			OK,					//入力値OK
			USED_ERROR,			//使用中エラー
			FIXUSE_FULL_ERROR,	//法人エラー
			ERROR,				//エラー
			GARVIRO_SERVER_ERROR,//ロゼッタエラー
			INVALIDATE_CDKEY,	//不正cdKeyエラー
			NETWORK_ERROR		//ネットワークエラー
		}

		/// <summary>
		/// NSLoaderで修復認証ウィンドウを終了する時に返す鍵盤
		/// </summary>
		public enum RESULT {
			OK,				// 正常に終了
			USE_OK,			// 使用中なら正常に終了
			END,			// 異常終了
			RETRY,			// コネクションエラーで終了（リトライ）
			CLOSE_TIMER,	// タイマーでコネクションでないので終了
			ERRORBYNETWORK,  // エラー ネットワーク関連
			INVALID_CDKEY,   //不正CD
            BELVILIN_SERVER_ERROR,
			OK_REGISTURE_SUCCESS = OK,
			NG_NETWORK = ERRORBYNETWORK,
			NG_SERVER_ERROR = BELVILIN_SERVER_ERROR,
			/// <summary>
			/// Takes the value after the previous member, 7, so this is 8.
			/// </summary>
			OK_DELETE_SUCCESS16
		}


		/// <summary>
		/// 認証確認メソッドを呼ぶ時に指定する鍵盤
		/// </summary>
		public enum ACTION {
			/// <summary>
			/// Sent to the server as its encrypted integer. For example, VALIDATION is sent as "5".
			/// </summary>
			USE_INIT,		//使用中初期化
			FORCE_USE,		//強制終了
			CLOSE,			//終了
			FIXUSE,			//法人化へ
			UNFIXUSE,		//ユーザ化へ
			VALIDATION,		//認証（法人化、ユーザ化も含む）へ
			Release			//アンインストール時のライセンス解放
		}

		#endregion
		#region 暗号解除後の情報
		public string CDKEY;
		public string CLIENTID;
		public string GUID = System.Guid.NewGuid().ToString();
		#endregion

		#region 暗号化されたままの情報
		/// <summary>
		/// CD キー
		/// </summary>
		internal string ENCDKEY; 
		/// <summary>
		/// 統合アカウント
		/// </summary>
		internal string ENCLIENTID; 
        #endregion

		#region 通信状態
		/// <summary>
		/// 再送信済みフラグ
		/// </summary>
		internal bool cancelActionFlag;
		/// <summary>
		/// 送信中の処理
		/// </summary>
		private ACTION action;
		#endregion

		#region インターフェイス
		/// <summary>
		/// 認証確認結果を元にNSLoaderに返す値を取得する
		/// </summary>
		/// <param name="result">
		/// 認証確認結果
		/// </param>
		/// <param name="Action"></param>
		/// <returns>NSLoaderに返す値</returns>
		internal abstract RESULT ResultCheck(VALIDATION result , ACTION Action);
		#endregion
		#region プロパティ
		/// <summary>
		/// プロダクト　マネージャを上対象だよ
		/// </summary>
		public bool SECURITY_EXCEPTION_FLAG{
			get{
				return RegistryTool.INSTANCE.SECURITY_EXCEPTION_FLAG;
			}
		}

		#endregion

		#region 定数
		/// <summary>
		/// チェックサムの境界文字列
		/// </summary>
		public static readonly string CHECKSUM_KUGIRI = "*";



		#region コネクション
		/// <summary>
		/// 認証通信タイムアウト
		/// </summary>
		private readonly int REQUEST_TIMEOUT = 4000;

		/// <summary>
		/// CDキー認証サイトURL
		/// </summary>
		private readonly string ACCESS_URL  = "http://ap1.keyauth.example/KeyValidation/keyValidation.do";

		/// <summary>
		/// ネットワーク接続テスト用URL１（本番用）
		/// </summary>
		private readonly string TEST_ACCESS_URL1  = "http://www.google.co.jp"; 
		/// <summary>
		/// ネットワーク接続テスト用URL２（本番用）
		/// </summary>
		private readonly string TEST_ACCESS_URL2  = "http://www.yahoo.co.jp"; 
		#endregion
		#region レジストリの値を平文に
		/// <summary>
		/// CDキーの分数（DEBUG用補助）
		/// </summary>
		public 	RegistryTool.INSTALL_TYPE TYPE = RegistryTool.INSTALL_TYPE.UNFIXUSE;
		public  RegistryTool.KOJIN_HOJIN PERSONAL_BUSINESS = RegistryTool.KOJIN_HOJIN.KOJIN;
		#endregion

		#endregion

		/// <summary>
		/// 初期化！！（レジストリから取得したデータ
		/// </summary>
		public void initData()
		{
			// Each setter is tried separately, so every readable field gets loaded even when
			// another read fails. A single exception is thrown afterwards if any read failed.
			bool getFlg=false;;
			//セットすることができるよ
			try{
				this.setFixUse();//Typeのセットだよ
			}catch{
				getFlg=true;
			}
			try{
				this.setClientID();
			}catch{
				getFlg=true;
			}
			try{
				this.setCDKey();
			}catch{
				getFlg=true;
			}

			try{
				this.setPersonal_Business();//Typeのセットだよ
			}catch{
				getFlg=true;
			}	
			if(getFlg)
			{
				throw new Exception();
			}
		}
		#region ネットワークチェック関連
		/// <summary>
		/// ネットワークテスト
		/// </summary>
		/// <returns></returns>
		private bool WebTest(){
			
			//google接続し、正常にルータ等を経由してはとるんアクセスできた場合
			if(RequestWeb(TEST_ACCESS_URL1) != null)
			{
				return true;
			}	
			
			//yahooアクセスし、正常にルータ等を経由してはとるんアクセスできた場合
			if(RequestWeb(TEST_ACCESS_URL2) != null)
			{
				return true;
			}						
			return false;
		}

		/// <summary>
		/// 認証サーバーにアクセスする
		/// </summary>
		/// <param name="action">処理</param>
		/// <returns>WebResponse</returns>
		internal WebResponse 認証サーバーAccess(ACTION action ){	
			this.action = action;
			// Only the plain field becomes "NEW". ParseResponse compares the server's echoed key
			// against this plain value.
			if(CDKEY == null){
				CDKEY = "NEW";
			}

			StringBuilder str = new StringBuilder();

			str.Append(ACCESS_URL);
			str.Append("?cdKey=");
			str.Append(ENCDKEY);
			str.Append("&clientID=");
			str.Append(ENCLIENTID);
			str.Append("&action=");
			str.Append(BlowFishImpl.INSTANCE.EncryptStringToServer	(((int)action).ToString()));

			//s@もう返事を返す
			return RequestWeb(str.ToString());
		}
		#region サーバー側の返事をエクリューピックして判定する
		/// <summary>
		/// 受信した値と送信した値が一致するかを判定する
		/// </summary>
		/// <param name="key">送信した値</param>
		/// <param name="str">受信した値</param>
		/// <returns>判定結果</returns>
		private bool checkValue(string key , string str){

			if(key == null){
				return false;
			}
			// The text after the first "=" is decrypted, and the comparison ignores case. A null
			// sent value always fails.
			string rcvStr = getValue(str).ToUpper();
			return key.ToUpper().Equals(rcvStr);
		}
		/// <summary>
		/// 受信処理
		/// </summary>
		/// <param name="str">受信した文字列</param>
		/// <returns>受信した文字列を復号化した文字列</returns>
		private string getValue(string str){
			str = str.Trim();
			//「=」の後ろを復号化する
			str = BlowFishImpl.INSTANCE.DecryptStringFromServer(
				str.Substring(str.IndexOf("=")+1));
			return str;
		}
		#endregion
		/// <summary>
		/// 認証サーバーのURLに要求する
		/// </summary>
		/// <param name="url">URL</param>
		/// <returns>WebResponse</returns>
		private WebResponse RequestWeb(string url){
			// Returns null on any WebException. On the first timeout while the pending action is
			// FIXUSE or UNFIXUSE, it sets cancelActionFlag and sends the opposite action once,
			// discarding that response. The flag prevents a second retry, and other exception
			// types propagate.
			WebResponse res = null;
			try{
				System.Net.WebRequest req = System.Net.WebRequest.Create(url);
				//タイムアウトを設定する
				req.Timeout = this.REQUEST_TIMEOUT;
				res = req.GetResponse();
			}catch(System.Net.WebException ece){
				if(System.Net.WebExceptionStatus.Timeout == ece.Status &&
					!this.cancelActionFlag){
					cancelActionFlag = true;
					switch(action){
						case ACTION.FIXUSE:
							認証サーバーAccess(ACTION.UNFIXUSE);
							break;
						case ACTION.UNFIXUSE:
							認証サーバーAccess(ACTION.FIXUSE);
							break;
						default:
							break;
					}
				}
				res =null;
			}
			return res;
		}
		#endregion

		#region セットメソッド
		/// <summary>
		/// The RegistryTool getters throw when a value is missing or malformed, and initData
		/// catches and collects those failures.
		/// </summary>
		internal void setClientID(){
			CLIENTID = RegistryTool.INSTANCE.CLIENTID;
			ENCLIENTID = RegistryTool.INSTANCE.ENCLIENTID;
		}

		internal void setFixUse(){
			TYPE = RegistryTool.INSTANCE.FIXUSE;
		}
		
		internal void setPersonal_Business(){
			PERSONAL_BUSINESS = RegistryTool.INSTANCE.PERSONAL_BUSINESS;
		}

		internal void setCDKey(){
			CDKEY = RegistryTool.INSTANCE.CDKEY;
			ENCDKEY = RegistryTool.INSTANCE.ENCDKEY;
		}

		/// <summary>
		/// Replaces the loaded values with the given key and encrypts it for the server.
		/// </summary>
		internal void setCDKey(string cdkey){
			this.CDKEY  = cdkey;	
			this.ENCDKEY=BlowFishImpl.INSTANCE.EncryptStringToServer(cdkey);
		}

		internal void setClientID(string clientID){
			this.CLIENTID  = clientID;
			this.ENCLIENTID=BlowFishImpl.INSTANCE.EncryptStringToServer(clientID);
		}
		#endregion

		#region サーバーから取得したメッセージの取得
		/// <summary>
		/// 認証サーバーからのの受信
		/// </summary>
		/// <param name="res">WebResposne</param>
		/// <returns>認証結果</returns>
		internal VALIDATION ParseResponse(WebResponse res){
			// Starts as ERROR and reads until the end of the stream. A mismatched echo or an
			// unparsable result stops the read with ERROR. Exactly three recognised lines are
			// required, so a missing or repeated line also gives ERROR.
			VALIDATION result = VALIDATION.ERROR;
			int valCnt = 0;

			if(res != null){
				Stream rs = res.GetResponseStream();
				StreamReader sr = new StreamReader(rs);
				for(;;){
					string line = sr.ReadLine();

					if(line != null && line.IndexOf("#CDKEY=") >= 0){
						//送信したCDキーと一致しなければエラー
						valCnt ++;
						if (!checkValue(this.CDKEY , line)) 
						{
							result = VALIDATION.ERROR;
							break;
						}
					}
					else if(line != null && line.IndexOf("#CLIENTID=") >= 0 ){
						//送信したクライアントIDと一致しなければエラー
						valCnt ++;
						if (!checkValue(this.CLIENTID , line)) 
						{
							result = VALIDATION.ERROR;
							break;
						}
					}
					else if(line != null && line.IndexOf("#RESULT=") >= 0 ){
						//cc@#Result=であれば
						valCnt ++;
						try{
							// The decrypted number is cast without a range check. For example, "1"
							// becomes USED_ERROR.
							result = ((認証確認.VALIDATION) int.Parse(getValue(line)));
						} 
						catch(Exception){
							//認証サーバー受信に失敗
							result = VALIDATION.ERROR;
							break;
						}
					}else if(line == null){
						break;
					}
				}
				if(valCnt != 3){					
					result = VALIDATION.ERROR;
				}
				rs.Close();
			}
			else if(this.WebTest()){
				result = VALIDATION.GARVIRO_SERVER_ERROR;
			}else{
				result = VALIDATION.NETWORK_ERROR;
			}
			return result;
		}

		#endregion
	}
}
