using System;
using System.Threading;

using JamaicanInterfaces;

namespace 認証関連
{
	/// <summary>
	/// 強制終了までの残り時間を数え、EventToForm に知らせる。アプリケーションは閉じない
	/// </summary>
	public class CloseTimer
	{
		private const int 間隔 = 1000;
		private readonly int 終了時間;
		private readonly EventToForm tp;
		private System.Threading.Timer timer;
		private int 経過;

		public CloseTimer(int ms, EventToForm tp)
		{
			終了時間 = ms;
			this.tp = tp;
		}

		public void Start()
		{
			経過 = 0;
			// Reports the full time at once; the first tick comes only after one interval.
			知らせる();
			timer = new System.Threading.Timer(new TimerCallback(刻む), null, 間隔, 間隔);
		}

		public void Stop()
		{
			if (timer != null)
			{
				timer.Dispose();
				timer = null;
			}
		}

		/// <summary>
		/// Runs on a thread-pool thread, so EventToForm must marshal to its own thread.
		/// </summary>
		private void 刻む(object state)
		{
			経過 += 間隔;
			if (経過 >= 終了時間)
			{
				// Clamped so the last report reads 0:00:00 and never goes negative.
				経過 = 終了時間;
				Stop();
			}
			知らせる();
		}

		private void 知らせる()
		{
			if (tp == null) return;
			TimeSpan 残り = TimeSpan.FromMilliseconds(終了時間 - 経過);
			tp.setCloseTime(string.Format("{0}:{1:D2}:{2:D2}", (int)残り.TotalHours, 残り.Minutes, 残り.Seconds));
			tp.setTimerImage(終了時間, 経過);
		}
	}
}
