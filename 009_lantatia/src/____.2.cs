/*
 * Wraps a glossary, a cLightList, a cInfoList and two quick-edit text boxes. Highlight requests go
 * to the cLightList, the boxes are shown or hidden here, and 確定 hands the commit to the cInfoList.
 */
using System.Windows.Forms;
using 対訳ファイラー;
using UtilLib;

namespace lantatia
{
        /// <summary>
        /// 用語集の一行を構成する用語集を引くパネルのオブジェクトのためのデータを保持するオブジェクト
        /// </summary>
	public class c用語ブラウザ
	{
		private TextBox 即席原語編集;
		private TextBox 即席訳語編集;

		private c用語集 用語集;
		private cLightList LightList;
		private cInfoList InfoList;
		public c用語ブラウザ(
			cInfoList xInfoList,
			c用語集 x用語集,
			cLightList xLightList,
			TextBox x即席原語編集,
			TextBox x即席訳語編集
			)
		{
			用語集 = x用語集;
			即席原語編集 = x即席原語編集;
			即席訳語編集 = x即席訳語編集;
			LightList = xLightList;
			HideMicroEdit();
			InfoList = xInfoList;
		}
		public void ShowMicroEdit(int hilight)
		{
			LightList.SetHighlight(hilight);

			即席訳語編集.Visible = true;
			即席原語編集.Visible = true;
			// The 訳語 box takes the focus, and only after that is the cLightList's own quick editor
			// hidden.
			即席訳語編集.Focus();

			LightList.HideMicroEdit();
		}
		public void HideMicroEdit()
		{
			即席訳語編集.Visible = false;
			即席原語編集.Visible = false;
		}

		public void ハイライト設定(int hi)
		{
			LightList.SetHighlight(hi);
		}

		public void 確定()
		{
			InfoList.確定();
		}

	}

}
