/*
 * Repeats the license check in the background for UNFIXUSE installs and closes the application
 * when the check keeps failing. A System.Threading.Timer calls 認証チェック every 30 seconds, or every
 * 10 seconds for a while after a forced use. Each RESULT from 認証_Appli starts or stops a two-hour
 * one-shot close timer. When that timer fires, 終了 waits, warns and runs one last check before
 * exiting, and tp is told the timer state through 終了タイマー.
 */
using System;
using System.Timers;
using System.Windows.Forms;
using System.Threading;

using JamaicanInterfaces;

namespace 認証関連
{
	/// <summary>
	/// 認証タイマー の概要の説明です。
	/// </summary>
	public class 認証タイマー
	{
		
		private const int 再認証時間 = 30000;//30秒毎
		private const int 返事認証時間 = 10000;//返事認証10秒毎
		private const int 強制終了時間 = 7200000;//2時間毎
		public static string 強制終了タイム
		{
			get
			{
				return  (強制終了時間/60/1000).ToString();
			}
		}
		private const int 返事認証カウント = 5;
		private System.Timers.Timer ForceCloseTimer;
		private CloseTimer closeTime;
		private System.Threading.Timer timer;


		private bool USED_FLAG;//使用人数はいっぱいというフラグがたったかどうか

		private string 強制終了メッセージ = "認証に失敗したため強制終了します。\n続けてTraToolを使用する場合は、インターネットに接続した状態で\nTraToolを再起動してください。";
		
		private EventToForm tp;
		private int count;
		private bool 認証中;
		
		public 認証タイマー(EventToForm tp)
		{
			this.tp = tp;
			StartTimer();
		}
		public void StartTimer()
		{
			if (認証_Appli.Instance.TYPE != RegistryTool.INSTALL_TYPE.UNFIXUSE)
			{
				return;
			}
			Random rnd = new Random();
			// The start delay is 0 to 29 milliseconds, since the timer takes its times in
			// milliseconds.
			int interval = rnd.Next(30);
			Console.WriteLine(interval);
			System.Threading.TimerCallback callback = new TimerCallback(認証チェック);
			timer = new System.Threading.Timer(callback, null, interval, 再認証時間);
			if(認証_Appli.起動時ネットワークエラー)
			{
				StartCloseTimer();
			}
			else
			{
				tp.終了タイマー(false);
			}
		}

		public void 認証チェック(Object state)
		{
			// Timer callbacks pass a null state and are skipped while a check is running; 終了
			// passes a non-null state to force its final check.
			if (認証中 == true && state == null)
			{
				return;
			}
			else
			{
				if (USED_FLAG)
				{
					// USE_OK resets count to 0, so five 10-second checks run first. The check on
					// the sixth tick, where count is 5, switches back to the 30-second rate, and
					// another USE_OK restarts the count.
					if (count++ >= 返事認証カウント)
					{
						//USED_FLAGカウントアップが返事認証カウントよりも大きい場合は、
						//認証のタイマースピードを通常モードに戻す。
						timer.Change(再認証時間, 再認証時間);
						USED_FLAG = false;
					}
				}
				認証中 = true;

				認証確認.RESULT rs = 認証_Appli.Instance.認証チェック(tp.getForm());
				while(rs == 認証確認.RESULT.RETRY)
				{
					rs = 認証_Appli.Instance.認証チェック(tp.getForm());
				}
				switch(rs)
				{
					case 認証確認.RESULT.OK:
						StopCloseTimer();
						認証中 = false;
						break;
					case 認証確認.RESULT.CLOSE_TIMER:
						StartCloseTimer();
						認証中 = false;
						break;
					case 認証確認.RESULT.USE_OK:
						USED_FLAG = true;
						count = 0;
						StopCloseTimer();

						timer.Change(返事認証時間, 返事認証時間);
						認証中 = false;
						break;
					// END reaches 終了 with a null source, which closes at once. Results not listed
					// here, such as ERRORBYNETWORK, leave the timers as they are.
					case 認証確認.RESULT.END:
						終了(null, null);
						認証中 = false;
						break;
					case 認証確認.RESULT.BELVILIN_SERVER_ERROR:
						StopCloseTimer();
						認証中 = false;
						break;
				}
				認証中 = false;
			}
		}

		public void StartCloseTimer()
		{
			if(終了Flag == false)
			{
				if(ForceCloseTimer == null)
				{
					Console.WriteLine("StartCloseTimer() ");
					ForceCloseTimer = new System.Timers.Timer(強制終了時間);
					ForceCloseTimer.Elapsed += new ElapsedEventHandler(終了);
					ForceCloseTimer.AutoReset = false;
					ForceCloseTimer.Enabled = true;
					closeTime = new CloseTimer(強制終了時間, tp);
					closeTime.Start();
					//強制終了タイマーを起動したことを知らせる
					if(tp != null)
					{
						tp.終了タイマー(true);
					}
				}
			}
		}

		private void StopCloseTimer()
		{
			Console.WriteLine("StopCloseTimer() ");
			FormEnable(true);
			if(ForceCloseTimer != null)
			{
				ForceCloseTimer.Dispose();
				ForceCloseTimer = null;
				closeTime.Stop();
				closeTime = null;
			}
			//強制終了タイマーを止めたことを知らせる
			if(tp != null)
			{
				tp.終了タイマー(false);
			}
		}

		private bool 終了Flag = false;

		public bool EndingFlag { get{return 終了Flag;} }

		public void 終了(
			Object source, 
			System.Timers.ElapsedEventArgs e)
		{
			// The grace path runs only for a close-timer call while NETWORK_FAILED_FLAG is set;
			// every other call goes straight to App_Closing and Exit. On this path it waits in 200
			// ms steps while the form is disabled, and it returns if the network recovers, either
			// before or after the final check.
			if(source != null && 認証_Appli.Instance.NETWORK_FAILED_FLAG)
			{
				while(tp.getForm().Enabled == false && 認証_Appli.Instance.NETWORK_FAILED_FLAG)
				{
					Thread.Sleep(200);
				}
				if(認証_Appli.Instance.NETWORK_FAILED_FLAG == false)
				{
					return;
				}

				終了Flag = true;
				FormEnable(false);
				MessageBox.Show(tp.getForm(), 強制終了メッセージ,
					"TraTool",
					MessageBoxButtons.OK,
					MessageBoxIcon.Stop);
				if(認証_Appli.Instance.NETWORK_FAILED_FLAG)
				{
					認証チェック("最後");
					if(認証_Appli.Instance.NETWORK_FAILED_FLAG == false)
					{
						FormEnable(true);
						return;
					}
				}
				else
				{
					return;
				}

			}
			tp.App_Closing(true);
			Application.Exit();
		}

		private void FormEnable(bool enable)
		{
			if(終了Flag)
			{
				// Enabling clears 終了Flag and disabling keeps it. Nothing changes unless 終了Flag was
				// set, so StopCloseTimer only re-enables a form that 終了 disabled.
				終了Flag = 終了Flag && enable == false;
				tp.getForm().ControlBox = enable;
				tp.getForm().Enabled = enable;
				Menu.MenuItemCollection mc = tp.getForm().Menu.MenuItems;
				foreach(MenuItem mnu in mc)
				{
					mnu.Enabled = enable;
				}
			}
		}



		public void Close_認証()
		{
			// Exceptions are swallowed here, including the one a null Instance would cause.
			try
			{
				if(認証_Appli.Instance.TYPE == RegistryTool.INSTALL_TYPE.UNFIXUSE)
				{
					認証_Appli.Instance.Closing();
				}
				StopCloseTimer();
			}
			catch
			{
			}
		}

	}
}
