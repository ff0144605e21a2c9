using System;
using System.Windows.Forms;

namespace 認証関連
{
	/// <summary>
	/// メッセージボックス。タイマーのスレッドからも呼ばれるので、オーナーのスレッドで表示する
	/// </summary>
	public class MessageDialogBox
	{
		public static readonly MessageDialogBox Instance = new MessageDialogBox();

		public DialogResult ShowDialogBox(string caption, string text, MessageBoxButtons buttons, Form owner)
		{
			if (owner == null)
			{
				// With no owner, the box is shown unowned on the calling thread.
				return MessageBox.Show(text, caption, buttons, MessageBoxIcon.Warning);
			}
			if (owner.InvokeRequired)
			{
				// Invoke blocks this thread until the box closes on the owner's thread, so the
				// result can be returned.
				return (DialogResult)owner.Invoke(new Func<DialogResult>(delegate
				{
					return MessageBox.Show(owner, text, caption, buttons, MessageBoxIcon.Warning);
				}));
			}
			return MessageBox.Show(owner, text, caption, buttons, MessageBoxIcon.Warning);
		}
	}
}
