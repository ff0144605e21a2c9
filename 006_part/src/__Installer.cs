/*
 * Runs the license check during installation through the 認証_Installer singleton. 認証チェック stores the
 * key and client ID along with encrypted copies from BlowFishImpl, sends the action and parses the
 * reply. ResultCheck then turns most failures into a 認証Exception carrying one of the message
 * constants. Network and server errors stop the install only for a FIXUSE action; for other
 * actions they come back as results.
 */
using System;
using System.Windows.Forms;

using System.Net;

namespace 認証関連
{
	/// <summary>
	/// 認証_Installer の概要の説明です。
	/// </summary>
	public class 認証_Installer : 認証確認
	{
		
		public static string CD_KEY_ERROR_MSG = "\r\nライセンスキーが正しくないため、インストールできません。\nライセンスキーを確認し、再インストールしてください。";

		public static string INVALID_CDKEY_MSG = "\r\n認証サーバに登録されていないライセンスキーです。\nTraToolをインストールできません。";
		
		public static string FIXUSER_ERROR_MSG = "\r\nこのライセンスは、ほかのユーザーによって使用されています。\nほかのユーザーが使用しているTraToolのライセンスタイプを\nスタンドアロン認証から常時認証に変更してください。\nその後、このコンピュータにTraToolをインストールしてください。";

		public static string CONTECT_ERROR_MSG = "\r\nこのコンピュータはインターネットに接続されていません。\n必ずインターネットに接続した状態でインストールしてください。";

		public static string GARVIRO_SERVER_ERROR_MSG = "\r\n認証サーバーに問題があるため、インストールできません。\n次のどちらかの対処をしてください。\r\n1. 常時認証でTraToolをインストールする。\n2. しばらく時間が経ってからインストールする。";

		public static string INSTALL_ERROR_MSG = "\r\n何らかのエラーが発生し、インストールできませんでした。\n申し訳ありませんが、再インストールしてください。";

		public static string GETRSPS_ERROR_MSG = "\r\nServerに正しく登録されませんでした。";
		
		public static string ISTDATE_ERROR_MSG = "\n\n日付が変更されたか、使用期間が過ぎました。\n\n正式に登録してください。\n\n";

		public static string PARAMETER_ERROR_MSG = "\r\nライセンスキーが正しくありません。TraToolをアンインストールし、正しいライセンスキーで再インストールしてください。";

		public static string SUCCESS_MSG = "正式版に登録が終了しました。";

		internal static 認証_Installer myInstance;

		public bool faultFlag;

		/// <summary>
		/// A failing initData does not hide this instance, since Instance has no null path.
		/// Instead, CLIENTID falls back to GUID when still null, and the public faultFlag records
		/// the failure.
		/// </summary>
		private 認証_Installer():base()
		{
			try
			{
				initData();
			}
			catch
			{
				if(CLIENTID == null)
				{
					CLIENTID = GUID;
				}
				faultFlag = true;
			}
		}

		public static 認証_Installer Instance
		{
			get
			{
				if(myInstance == null)
				{
					myInstance = new 認証_Installer();
				}
				return myInstance;
			}
		}

		/// <summary>
		/// Writes the fixed-use flag and the key together with the current CLIENTID.
		/// </summary>
		public void SetRegistry(int fix, string cdKey)
		{
			RegistryTool.INSTANCE.SetRegistry(fix, cdKey, CLIENTID);
		}


		public 認証確認.RESULT 認証チェック(string cdkey, string clientID, 認証確認.ACTION Action)
		{
			cancelActionFlag = false;
			SetData(cdkey, clientID);
			認証確認.VALIDATION vr = 認証確認.VALIDATION.OK;
			vr = this.Access_Server(cdkey, clientID, Action);
			return this.ResultCheck(vr, Action);
		}

		/// <summary>
		/// Keeps plain and encrypted copies of both values in the inherited fields, replacing any
		/// earlier ones.
		/// </summary>
		private void SetData(string cdkeys, string clientIDs)
		{
			CDKEY = cdkeys;
			CLIENTID = clientIDs;
			ENCDKEY = BlowFishImpl.INSTANCE.EncryptStringToServer(cdkeys);
			ENCLIENTID = BlowFishImpl.INSTANCE.EncryptStringToServer(clientIDs);
		}

		private VALIDATION Access_Server(string cdkey, string clientID, 認証確認.ACTION Action)
		{
			WebResponse response = 認証サーバーAccess(Action);
			return this.ParseResponse(response);
		}
		

		internal override 認証確認.RESULT ResultCheck(VALIDATION result, 認証確認.ACTION Action)
		{
			VALIDATION ret = result;
			switch(ret)
			{
				case VALIDATION.FIXUSE_FULL_ERROR:
					throw new 認証Exception(FIXUSER_ERROR_MSG);
				case VALIDATION.INVALIDATE_CDKEY:
					throw new 認証Exception(INVALID_CDKEY_MSG);
				case VALIDATION.GARVIRO_SERVER_ERROR:
					if(Action == ACTION.FIXUSE)
					{
						throw new 認証Exception(GARVIRO_SERVER_ERROR_MSG);
					}
					else
					{
						return 認証確認.RESULT.BELVILIN_SERVER_ERROR;
					}
				case VALIDATION.NETWORK_ERROR:
					if(Action == ACTION.FIXUSE)
					{
						throw new 認証Exception(CONTECT_ERROR_MSG);
					}
					else
					{
						return 認証確認.RESULT.ERRORBYNETWORK;
					}
				case VALIDATION.ERROR:
					throw new 認証Exception(INSTALL_ERROR_MSG);
				// Every other value, including OK and USED_ERROR, counts as success.
				default:
					return 認証確認.RESULT.OK;
			}
		}

		public override string ToString()
		{
			string cd_key = null;
			
			if(CDKEY != null)
			{
				// Keeps only the part before the first dash, so "AB12-3456-…" prints as
				// "AB12-********-********-********-********". A key without a dash, or no key at
				// all, prints as an empty CDKEY.
				if(CDKEY.IndexOf("-") >= 0)
				{
					cd_key = CDKEY.Substring(0, CDKEY.IndexOf("-")) + "-********-********-********-********";
				}
			}
			string ret = "\nCDKEY : " + cd_key;
			ret += "\nCLIENTID : " +   CLIENTID;
			ret += "\nタイプ : " + PERSONAL_BUSINESS.ToString();

			return ret;
		}

	}
}
