using System;
using System.Windows.Forms;

namespace JamaicanInterfaces {
    /// <summary>
    /// Callback carrying an original string, its changed form and a caller-supplied argument.
    /// </summary>
    public delegate void Callback(string Original, string Changed, string callerArg);

	/// <summary>
	/// プログレスバーから非同期アクションなどを行うためのインタフェースです。
	/// </summary>
	public interface Reporter {
		/// <summary>
		/// ダイアログに1行入力します
		/// </summary>
		/// <param name="str">入力する文字列</param>
		void writeLine(string str);

		/// <summary>
		/// ダイアログの最終行を編集します。
		/// </summary>
		/// <param name="str">最終行に入力する文字列</param>
		void setLine(string str);

		/// <summary>
		/// ダイアログを表示します
		/// </summary>
		void Show();

		/// <summary>
		/// ダイアログを非表示にします。
		/// </summary>
		void Hide();

		/// <summary>
		/// ダイアログを強制的に非表示状態にします
		/// </summary>
		void ForceHide();

		/// <summary>
		/// メッセージボックスを表示します。
		/// </summary>
		/// <param name="message">メッセージ</param>
		/// <returns>ボタンを押したときのDialogResult値</returns>
		DialogResult MessageBox(string message);

		/// <summary>
		/// おんなじくメッセージボックスを表示します。
		/// </summary>
		/// <param name="message">メッセージ</param>
		/// <param name="title">タイトル</param>
		/// <returns>ボタンを押したときのDialogResult値</returns>
		DialogResult MessageBox(string message, string title);

		/// <summary>
		/// おんなじくメッセージボックスを表示します。
		/// </summary>
		/// <param name="message">メッセージ</param>
		/// <param name="title">タイトル</param>
		/// <param name="button">表示するボタン</param>
		/// <returns>ボタンを押したときのDialogResult値</returns>
		DialogResult MessageBox(string message, string title, MessageBoxButtons button);

		/// <summary>
		/// おんなじくメッセージボックスを表示します。
		/// </summary>
		/// <param name="message">メッセージ</param>
		/// <param name="title">タイトル</param>
		/// <param name="button">表示するボタン</param>
		/// <param name="icon">表示するアイコン</param>
		/// <returns>ボタンを押したときのDialogResult値</returns>
		DialogResult MessageBox(string message, string title, MessageBoxButtons button, MessageBoxIcon icon);

	}

	/// <summary>
	/// Holds the three Reporter slots the application reports through.
	/// </summary>
	public class Reps {
		public static Reps globalReps;
		public Reporter Dialog;
		public Reporter Status;
		public Reporter Progress;

		/// <summary>
		/// Each new Reps replaces globalReps, so the last one constructed is the one reached
		/// through the static field.
		/// </summary>
		public Reps() {
			globalReps = this;
		}
	}

}
