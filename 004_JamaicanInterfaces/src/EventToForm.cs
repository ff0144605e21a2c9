/*
 * Declares what a host form must support: closing, the close timer and its display.
 */
using System.Windows.Forms;
	
namespace JamaicanInterfaces {
/// <summary>
/// アプリケーションに要求する動作のインターフェイスです。
/// </summary>
public interface EventToForm {
	void 終了タイマー(bool start);
	bool App_Closing(bool 認証失敗);
	void setCloseTime(string time);
	void setTimerImage(int 終了タイマー, int 変更時間);

	Form getForm();
}
}
