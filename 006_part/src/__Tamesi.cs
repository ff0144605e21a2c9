/*
 * Registers a license from the trial dialog through the 認証_お試し singleton, whose constructor sets
 * the client ID. 認証チェック sends FIXUSE or USE_INIT, then lets ResultCheck validate the key and map
 * the reply. Only when no exception was thrown does it write the registry and call initData on
 * 認証_Appli, returning the success text.
 */
using System;

using System.Net;


namespace 認証関連
{
	/// <summary>
	/// 認証Tamesi の概要の説明です。
	/// </summary>
	public class 認証_お試し : 認証確認
	{
		private const string TAIKEN_CD_KEY_ERR_APP_MSG = "ライセンスキーが正しくありません。\nライセンスキーを入力し直し、[登録]をクリックしてください。";
		private const string TAIKEN_PARAMETER_ERR_MSG = "レジストリの情報が正しくないため、登録できません。\nTraToolを再インストールしてから、登録し直してください。";
		private const string TAIKEN_CONTECT_ERR_MSG = "インターネットに接続されていないため、登録できません。\n必ずインターネットに接続した状態で登録してください。";
		private const string TAIKEN_GARVIRO_SVR_ERR_MSG = "認証サーバに問題があるため、登録できません。\n常時認証で登録するか、しばらく時間が経ってから登録してください。";
		private const string TAIKEN_FIXUSER_ERR_MSG = "このライセンスはほかのユーザーが使用中です。\n使用中のTraToolのライセンスタイプを常時認証に変更した後で、登録してください。";
		
		internal static 認証_お試し myInstance;

		private 認証_お試し() : base()
		{
			this.setClientID();
		}

		public static 認証_お試し Instance
		{
			get
			{
				if(myInstance == null)
				{
					myInstance = new 認証_お試し();
				}
				return myInstance;
			}
		}

		public string 認証チェック(string cdkey, bool checkedFixUse, bool startupFlag)
		{
			cancelActionFlag = false;
			SetData(cdkey, CLIENTID);
			ACTION action = ACTION.FIXUSE;
			if(!checkedFixUse)
			{
				action = ACTION.USE_INIT;
			}
			WebResponse response = 認証サーバーAccess(action);
			VALIDATION vr = this.ParseResponse(response);
			RESULT result = 認証確認.RESULT.END;
			// ResultCheck throws 認証Exception for every failure, so the lines below run only after
			// OK or USED_ERROR. USED_ERROR comes back as USE_OK, and FORCE_USE is then sent to
			// take the seat.
			result = this.ResultCheck(vr, action);
			if(result == RESULT.USE_OK)
			{
				認証サーバーAccess(ACTION.FORCE_USE);
			}
			RegistryTool.INSTANCE.SetRegistry( checkedFixUse ? 1 : 0, cdkey, CLIENTID);
			// Called after SetRegistry, so 認証_Appli runs initData only once the new key and type
			// are stored.
			認証_Appli.Instance.initData();
			
			return 認証_Installer.SUCCESS_MSG;
		}

		private void SetData(string cdkeys, string clientIDs)
		{
			CDKEY = cdkeys;
			CLIENTID = clientIDs;
			ENCDKEY = BlowFishImpl.INSTANCE.EncryptStringToServer(cdkeys);
			ENCLIENTID = BlowFishImpl.INSTANCE.EncryptStringToServer(clientIDs);
		}

		internal override RESULT ResultCheck(VALIDATION result, 認証確認.ACTION Action)
		{
			// The local key check runs after the server request, so a malformed key still costs
			// one request but then fails with the key message whatever the reply was.
			if(!RegistryTool.INSTANCE.CheckCdKey(CDKEY))
			{
				throw new 認証Exception(TAIKEN_CD_KEY_ERR_APP_MSG);
			}
			
			VALIDATION ret = result;
			switch(ret)
			{
				case VALIDATION.USED_ERROR:
					return RESULT.USE_OK;
				case VALIDATION.INVALIDATE_CDKEY:
					throw new 認証Exception(TAIKEN_CD_KEY_ERR_APP_MSG);
				case VALIDATION.FIXUSE_FULL_ERROR:
					throw new 認証Exception(TAIKEN_FIXUSER_ERR_MSG);
				case VALIDATION.GARVIRO_SERVER_ERROR:
					throw new 認証Exception(TAIKEN_GARVIRO_SVR_ERR_MSG);
				case VALIDATION.NETWORK_ERROR:
					throw new 認証Exception(TAIKEN_CONTECT_ERR_MSG);
				case VALIDATION.ERROR:
				default:
					throw new 認証Exception(TAIKEN_PARAMETER_ERR_MSG);
				case VALIDATION.OK:
					return RESULT.OK;
			}
		}
	}
}
