/*
 * Runs the license checks made while the application is in use, through two singletons derived
 * from 認証確認. In 認証_Appli, each 認証チェック call first stores the current form or reporter. It then
 * sends an action with 認証サーバーAccess, parses the reply into a VALIDATION with ParseResponse, and
 * lets ResultCheck map that to a RESULT, showing dialogs along the way. The static flags 最初認証失敗
 * and 起動時ネットワークエラー and the field NETWORK_FAILED_FLAG carry startup outcomes into the later timer
 * checks. 認証_FixApp switches the stored install type between FIXUSE and UNFIXUSE and exits the
 * application on success.
 */
using System;
using System.Windows.Forms;

using System.Net;

using JamaicanInterfaces;

namespace 認証関連
{
	/// <summary>
	/// 認証 の概要の説明です
	/// </summary>
	public class 認証_Appli : 認証確認
	{

		private string VALIDATION_OK_MSG = "ライセンス認証完了";

		private string VALIDATION_USED_ERROR_MSG = "このライセンスで使用できるユーザー数を超えました。\nほかのユーザーによって使用されているTraToolをロックし、このユーザーでTraToolを使用しますか？\nこのユーザーで使用する場合は[はい]、TraToolを終了する場合は[いいえ]をクリックしてください。";

		/// <summary>
		/// Both mentions of the time read 120 minutes, computed as 7200000 / 60 / 1000 in
		/// 認証タイマー.強制終了タイム.
		/// </summary>
		private string VALIDATION_ERROR_MSG = "インターネットに接続されていないため、" + 認証タイマー.強制終了タイム + "分後にTraToolを終了します。" + 認証タイマー.強制終了タイム + "分以内に接続するとこのまま続けて使用できます。";
	
		private string VALIDATION_FIXUSE_FULL_ERROR_MSG = "このライセンスはほかのユーザーによって使用されています。\nこのユーザーでTraToolを使用する場合は、ほかのユーザーでの使用を止めてから再認証してください。\n再認証する場合は[はい]、TraToolを終了する場合は[いいえ]をクリックしてください。";

		private string VALIDATION_INVALIDATE_CDKEY_MSD = "ライセンスキーが正しくありません。\nTraToolをアンインストールし、再度インストールしてください。";
		
		/// <summary>
		/// Set when the startup check returns BELVILIN_SERVER_ERROR. While it is set, timer checks
		/// send USE_INIT instead of VALIDATION; an OK or USED_ERROR reply clears it.
		/// </summary>
		internal static bool 最初認証失敗;

		internal static 認証_Appli myInstance;
		public static bool 起動時ネットワークエラー = false;

		private Form forms;
		private Reporter reporter;

		/// <summary>
		/// Set by a NETWORK_ERROR during a timer check and cleared by OK or a forced use; 認証タイマー.終了
		/// polls it to decide whether to close the application.
		/// </summary>
		public bool NETWORK_FAILED_FLAG;
		private static bool faultFlag;
		
		private 認証_Appli() : base()
		{
			try
			{
				initData();
				faultFlag = RegistryTool.INSTANCE.checkRegistry();
			}
			catch (Exception) 
			{
				faultFlag = true;
			}

		}

		/// <summary>
		/// Constructs the instance on first use only. If that construction set faultFlag,
		/// myInstance stays assigned but every later call returns null, so callers must handle a
		/// null result.
		/// </summary>
		public static 認証_Appli Instance
		{
			get
			{
				if(myInstance == null)
				{
					myInstance = new 認証_Appli();
				}
				if(faultFlag)
				{
					return null;
				}
				return myInstance;
			}
		}

		private void setReporterLine(string str)
		{
			if(reporter != null)
			{
				reporter.setLine(str);
				Application.DoEvents();
			}
		}
		
		private DialogResult showDialog(string msg)
		{
			return showDialog(msg, System.Windows.Forms.MessageBoxButtons.YesNo);
		}

		/// <summary>
		/// With neither a form nor a reporter set, returns OK without showing anything, so no Yes
		/// or Retry answer can come back. When a reporter is set, the box has no owner form.
		/// </summary>
		private DialogResult showDialog(string msg, System.Windows.Forms.MessageBoxButtons but)
		{
			if(forms == null && reporter == null)
			{
				return DialogResult.OK;
			}
			Form f = null;
			if(reporter == null)
			{
				f = forms;
			}

			return MessageDialogBox.Instance.ShowDialogBox("ライセンス認証失敗", msg, but, f);
			
		}	

		/// <summary>
		/// アプリが終了するとき
		/// </summary>
		public void Closing()
		{
			認証サーバーAccess(認証確認.ACTION.CLOSE);
		}

		/// <summary>
		/// 認証チェック
		/// </summary>
		/// <param name="reporter"></param>
		/// <returns></returns>
		public 認証確認.RESULT 認証チェック(Reporter reporter)
		{
			return 認証チェック(null, reporter, 認証確認.ACTION.USE_INIT);
		}
		/// <summary>
		/// 認証チェック（タイマー用）
		/// </summary>
		/// <param name="forms"></param>
		public 認証確認.RESULT 認証チェック(Form forms)
		{
			認証確認.ACTION Action = 認証確認.ACTION.VALIDATION;
			if (認証_Appli.最初認証失敗)
			{
				Action = 認証確認.ACTION.USE_INIT;
			}

			return 認証チェック(forms, null, Action);
		}

		public 認証確認.RESULT 認証チェック(Form forms, Reporter reporter, 認証確認.ACTION Action)
		{
			// ResultCheck reads these fields for its dialogs, so they are set first. Each call
			// overwrites them, so a timer call drops the startup reporter.
			this.forms = forms;
			this.reporter = reporter;
			setReporterLine("ライセンス認証を行います。");

			WebResponse response = 認証サーバーAccess(Action);
			VALIDATION vr = this.ParseResponse(response);

			return ResultCheck(vr, Action);
		}


		/// <summary>
		/// Returns the stored install type, or REIGAI when the user cancels or chooses to end.
		/// OTAMESI first shows Regi_License. UNFIXUSE needs a non-null reporter and repeats the
		/// check while it returns RETRY. Types other than these and FIXUSE throw, and so does a
		/// null Instance.
		/// </summary>
		public static RegistryTool.INSTALL_TYPE Init_認証(Reporter reporter)
		{
			認証_Appli 認証_Appli = 認証_Appli.Instance;
			if(認証_Appli == null)
			{
				throw new 認証Exception();
			}
			
			RegistryTool.INSTALL_TYPE type = 認証_Appli.TYPE;
			switch(type)
			{
				case RegistryTool.INSTALL_TYPE.OTAMESI:
					//お試しダイアログを起動。
					Regi_License regi_Lic = new Regi_License();
					DialogResult dr = regi_Lic.ShowDialog();
					
					if (dr == DialogResult.Cancel)
					{
						return RegistryTool.INSTALL_TYPE.REIGAI;
					}
					goto case RegistryTool.INSTALL_TYPE.FIXUSE;
					
				case RegistryTool.INSTALL_TYPE.UNFIXUSE:
					reporter.Show();
					RESULT result = 認証_Appli.認証チェック(reporter);
					while(result == RESULT.RETRY)
					{
						result = 認証_Appli.認証チェック(reporter);
					}
					if(result == RESULT.END)
					{
						return RegistryTool.INSTALL_TYPE.REIGAI;
					}
					// Only an invalid key aborts startup. Network and server errors let startup
					// continue, leaving the flags below for 認証タイマー and for the timer overload of
					// 認証チェック.
					if(result == RESULT.INVALID_CDKEY)
					{
						認証_Appli.起動時ネットワークエラー = true;
						throw new 認証Exception();
					}
					if(result == RESULT.ERRORBYNETWORK)
					{
						認証_Appli.起動時ネットワークエラー = true;
					}
					if(result == RESULT.BELVILIN_SERVER_ERROR)
					{
						認証_Appli.最初認証失敗 = true;
					}
					goto case RegistryTool.INSTALL_TYPE.FIXUSE;

				case RegistryTool.INSTALL_TYPE.FIXUSE:
					return type;
				default:
					throw new 認証Exception();

			}
		}

		internal override RESULT ResultCheck(VALIDATION result, 認証確認.ACTION Action)
		{
			RESULT ret = 認証確認.RESULT.END;
			switch(result)
			{
				case VALIDATION.OK:
					起動時ネットワークエラー = false;
					NETWORK_FAILED_FLAG = false;
					ret = RESULT.OK;
					setReporterLine(VALIDATION_OK_MSG);
					最初認証失敗 = false;
					break;
				case VALIDATION.USED_ERROR:
					//使用人数は多いといわれてしまった場合。ダイアログを出す
					if(reporter != null || showDialog(VALIDATION_USED_ERROR_MSG) == DialogResult.Yes)
					{
						起動時ネットワークエラー = false;
						NETWORK_FAILED_FLAG = false;
						認証サーバーAccess(認証確認.ACTION.FORCE_USE);
						ret = RESULT.USE_OK;
						if(reporter != null)
						{
							setReporterLine(VALIDATION_OK_MSG);
						}
					}
					else
					{
						ret = RESULT.END;
					}
					最初認証失敗 = false;

					break;
				case VALIDATION.FIXUSE_FULL_ERROR:
					if(reporter != null)
					{
						reporter.ForceHide();
					}

					DialogResult dr;
					// FIXUSE and UNFIXUSE actions get only an OK button, so the result is END.
					// Other actions may return RETRY, which Init_認証 and 認証タイマー repeat.
					if(Action == ACTION.FIXUSE || Action == ACTION.UNFIXUSE)
					{
						dr = showDialog(VALIDATION_FIXUSE_FULL_ERROR_MSG, MessageBoxButtons.OK);
					}
					else
					{
						dr = showDialog(VALIDATION_FIXUSE_FULL_ERROR_MSG, MessageBoxButtons.RetryCancel);
					}
					if(dr ==	DialogResult.Retry)
					{
						ret = RESULT.RETRY;
					}
					else
					{
						ret = RESULT.END;
					}
					if(reporter != null)
					{
						reporter.Show();
					}
					break;
				case VALIDATION.NETWORK_ERROR:
					
					// forms is null on the startup path, where Init_認証 turns ERRORBYNETWORK into
					// 起動時ネットワークエラー.
					if(forms == null)
					{
						if(reporter != null)
						{
							reporter.ForceHide();
						}
						showDialog(VALIDATION_ERROR_MSG, System.Windows.Forms.MessageBoxButtons.OK);
						ret = RESULT.ERRORBYNETWORK;
						
						if(reporter != null)
						{
							reporter.Show();
						}
					}
					else
					{
						// Example: after a clean startup, the first failure shows the dialog and
						// returns CLOSE_TIMER, and later failures return ERRORBYNETWORK until an
						// OK reply clears NETWORK_FAILED_FLAG. After a startup network error,
						// every failure returns CLOSE_TIMER without a dialog.
						if(!起動時ネットワークエラー)
						{
							if(!NETWORK_FAILED_FLAG)
							{//ネットワークエラーのダイアログ表示（1度目のみ）
								showDialog(VALIDATION_ERROR_MSG, System.Windows.Forms.MessageBoxButtons.OK);
								ret = RESULT.CLOSE_TIMER;
							}
							else
							{
								ret = RESULT.ERRORBYNETWORK;
							}

						}
						else
						{
							ret = RESULT.CLOSE_TIMER;
						}
						NETWORK_FAILED_FLAG = true;
					}
					break;
				case VALIDATION.INVALIDATE_CDKEY:
					showDialog(VALIDATION_INVALIDATE_CDKEY_MSD, System.Windows.Forms.MessageBoxButtons.OK);
					ret = RESULT.INVALID_CDKEY;
					break;
				case VALIDATION.GARVIRO_SERVER_ERROR:
					ret = RESULT.BELVILIN_SERVER_ERROR;
					break;
				default:
					ret = RESULT.END;
					break;
			}

			return ret;

		}

	 
	}

	/// <summary>
	/// 認証_FixApp の概要の説明です。
	/// </summary>
	public class 認証_FixApp : 認証確認
	{
		internal static 認証_FixApp myInstance;

		private Form forms;

		private static bool faultFlag;

		private 認証_FixApp() : base()
		{
			try
			{
				initData();
				faultFlag = RegistryTool.INSTANCE.checkRegistry();
			}
			catch
			{
				faultFlag = true;
			}
			
		}

		/// <summary>
		/// Uses the same one-shot construction as 認証_Appli.Instance, returning null for good after
		/// a failed construction.
		/// </summary>
		public static 認証_FixApp Instance
		{
			get
			{
				if(myInstance == null)
				{
					myInstance = new 認証_FixApp();
				}
				if(faultFlag)
				{
					return null;
				}
				return myInstance;
			}
		}

		/// <summary>
		/// 認証チェック
		/// </summary>
		public bool 認証チェック(Form forms, 認証確認.ACTION action)
		{
			// Returns true only for RETRY. OK and an invalid key both exit the application and
			// return false.
			cancelActionFlag = false;
			this.forms = forms;
			
			WebResponse response = 認証サーバーAccess(action);
			VALIDATION vr = this.ParseResponse(response);
			RESULT result = 認証確認.RESULT.END;
			result = this.ResultCheck(vr, action);
			if(result == 認証確認.RESULT.RETRY)
			{
				return true;
			}
			return false;
		}
		
		internal override RESULT ResultCheck(VALIDATION result, 認証確認.ACTION Action)
		{
			RESULT ret = 認証確認.RESULT.END;
			switch(result)
			{
				case VALIDATION.OK:
					string msg = "";
					// Stores the checked key, client ID and PERSONAL_BUSINESS, and switches the
					// install type to match the action, before the application exits.
					RegistryTool.INSTANCE.CDKEY = CDKEY;
					RegistryTool.INSTANCE.CLIENTID = CLIENTID;
					RegistryTool.INSTANCE.PERSONAL_BUSINESS = PERSONAL_BUSINESS;
					if(Action == ACTION.FIXUSE)
					{
						RegistryTool.INSTANCE.FIXUSE = RegistryTool.INSTALL_TYPE.FIXUSE;
						msg = "スタンドアロン認証に変更しました。";
					}
					else if(Action == ACTION.UNFIXUSE)
					{
						RegistryTool.INSTANCE.FIXUSE = RegistryTool.INSTALL_TYPE.UNFIXUSE;
						msg = "常時認証に変更しました。";
					}
					MessageBox.Show(forms, msg, "TraTool",
						MessageBoxButtons.OK,
						MessageBoxIcon.Information);
					Application.Exit();
					break;
				case VALIDATION.INVALIDATE_CDKEY:
					MessageBox.Show(forms, "ライセンスキーが正しくないため、設定を変更できません。\nTraToolをアンインストールし、正しいライセンスキーで\n再インストールしてください。", "TraTool",
						MessageBoxButtons.OK,
						MessageBoxIcon.Stop);
					Application.Exit();
					break;
				case VALIDATION.FIXUSE_FULL_ERROR:
					MessageBox.Show(forms,
						"\nこのライセンスは、ほかのユーザーによって使用されています。\nこのコンピュータでTraToolを使用する場合は、\nほかのユーザーが使用しているTraToolのライセンスタイプを\nスタンドアロン認証から常時認証に変更してください。", "TraTool",
						MessageBoxButtons.OK,
						MessageBoxIcon.Stop);
					ret = RESULT.RETRY;
					break;
				case VALIDATION.GARVIRO_SERVER_ERROR:
					MessageBox.Show(forms, "認証サーバに問題があるため、設定を変更できません。\n申し訳ありませんが、しばらく時間が経ってから\n再度実行してください。", "TraTool",
						MessageBoxButtons.OK,
						MessageBoxIcon.Stop);
					ret = RESULT.RETRY;
					break;
				case VALIDATION.NETWORK_ERROR:
					MessageBox.Show(forms, "このコンピュータはインターネットに接続されていません。\nインターネットに接続した状態で実行してください。", "TraTool",
						MessageBoxButtons.OK,
						MessageBoxIcon.Stop);
					ret = RESULT.RETRY;
					break;
				default:
					MessageBox.Show(forms, "例外が発生しました。",
						"認証エラー",
						MessageBoxButtons.OK);
					ret = RESULT.RETRY;
					break;
			}
			return ret;
		}
	}
}
