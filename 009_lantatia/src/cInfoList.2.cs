using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using 対訳ファイラー;

namespace lantatia
{
	/// <summary>
	/// 今の文に見つかった用語の候補リスト。対訳候補は 内容 の通しインデックス
	/// </summary>
	public class cInfoList : cLightList
	{
		/// <summary>
		/// 対訳候補, 対訳両方 and 内包 are parallel arrays; only the first 対訳候補Count entries are valid.
		/// </summary>
		public int[] 対訳候補 = new int[0];
		public int 対訳候補Count;
		public int[] 対訳候補2 = new int[0];
		public int 対訳候補Count2;
		/// <summary>bit 1: 原文に用語あり、bit 2: 訳文に訳語あり</summary>
		public byte[] 対訳両方 = new byte[0];
		/// <summary>0 以外: もっと長い候補の中に入っている</summary>
		public byte[] 内包 = new byte[0];

		public cInfoList(Control pict, ScrollBar scroll, TextBox T原語, TextBox T訳語, c拡張用語集 x内容)
			: this(pict, scroll, T原語, T訳語, null, null, null, null, x内容)
		{
		}

		public cInfoList(Control pict, ScrollBar scroll, TextBox T原語, TextBox T訳語,
			TextBox T検索, Button T検索go, Button 検索全表示, Label label, c拡張用語集 x内容)
			: base(pict, scroll, T原語, T訳語, T検索, T検索go, 検索全表示, label)
		{
			内容 = x内容;
			AdjustSize();
		}

		public void 候補クリア()
		{
			// The arrays are kept; only the count and the highlight are reset.
			対訳候補Count = 0;
			Highlight = -1;
		}

		public void 候補追加(int ix, byte 両方)
		{
			if (対訳候補 == null) 対訳候補 = new int[0];
			if (対訳候補Count >= 対訳候補.Length || 対訳候補Count >= 対訳両方.Length)
			{
				// All three arrays grow together to count * 2 + 8, so 0 becomes 8 and 8 becomes
				// 24.
				int n = 対訳候補Count * 2 + 8;
				Array.Resize(ref 対訳候補, n);
				Array.Resize(ref 対訳両方, n);
				Array.Resize(ref 内包, n);
			}
			対訳候補[対訳候補Count] = ix;
			対訳両方[対訳候補Count] = 両方;
			内包[対訳候補Count] = 0;
			対訳候補Count++;
		}

		public void 内包マーキング()
		{
			string[] 原語 = new string[対訳候補Count];
			for (int i = 0; i < 原語.Length; i++) 原語[i] = 内容.get用語対(対訳候補[i]).原語;
			// Only the first 対訳候補Count entries of 内包 are overwritten; 候補追加 keeps 内包 at least that
			// long.
			Array.Copy(内包を調べる(原語), 内包, 原語.Length);
		}

		/// <summary>一覧の各用語について、もっと長い用語に含まれていれば 1</summary>
		public int[] 内包だけチェック(c拡張用語集 一覧)
		{
			string[] 原語 = new string[一覧.Count];
			for (int i = 0; i < 原語.Length; i++) 原語[i] = 一覧.get用語対(i).原語;
			return Array.ConvertAll(内包を調べる(原語), b => (int)b);
		}

		/// <summary>各語が(大文字小文字を問わず)もっと長い語の中にあれば 1</summary>
		private static byte[] 内包を調べる(string[] 原語)
		{
			string[] low = Array.ConvertAll(原語, w => w.ToLower());
			byte[] r = new byte[low.Length];
			for (int i = 0; i < low.Length; i++)
				for (int j = 0; j < low.Length; j++)
					if (low[j].Length > low[i].Length && low[j].IndexOf(low[i]) >= 0) { r[i] = 1; break; }
			return r;
		}

		/// <summary>原語がその文字列の候補をハイライトして見える位置へ</summary>
		public void HighlightAddedWrd(string 原語)
		{
			if (原語 == null || 原語 == "" || 対訳候補 == null) return;
			for (int i = 0; i < 対訳候補Count; i++)
			{
				if (内容.get用語対(対訳候補[i]).原語 == 原語)
				{
					Highlight = i;
					// Scrolls only when the row is outside the visible window, then puts that row
					// at the top.
					if (i < TopOffset || i >= TopOffset + Rows) TopOffset = i;
					Redraw();
					return;
				}
			}
		}

		public virtual void Redraw()
		{
			Pict.Invalidate();
			HideMicroEdit();
		}

		/// <summary>候補を一列に描く。内包されず原文にだけある用語は赤</summary>
		public virtual void Draw()
		{
			if (対訳候補 == null || 内容 == null) return;
			for (int i = TopOffset; i < 対訳候補Count; i++)
			{
				int row = i - TopOffset;
				if (row >= Rows) break;
				用語対 yg = 内容.get用語対(対訳候補[i]);
				// Red only when 対訳両方 is exactly 1 (found in the source but not in the translation)
				// and the term is not inside a longer candidate.
				if (内包[i] == 0 && 対訳両方[i] == 1) 用語ひとつを赤く描画(0, row, yg);
				else 単語ひとつを描画(0, row, yg);
			}
		}

		public void MouseDown(int x, int y)
		{
			// Not range-checked here; ShowMicroEdit and 確定 check Highlight against 対訳候補Count.
			Highlight = y / RowHeight + TopOffset;
		}

		public void setStatus(用語対 yg, string file)
		{
			if (yg == null) return;
			JamaicanInterfaces.Reps.globalReps.Status.setLine(
				yg.原語 + " : " + yg.訳語 + (file != null ? "\r\n" + file : ""));
		}

		public override void ShowMicroEdit()
		{
			if (対訳候補 == null) { base.ShowMicroEdit(); return; }
			if (Highlight < 0 || Highlight >= 対訳候補Count) { HideMicroEdit(); return; }
			原語.Top = (Highlight - TopOffset) * RowHeight;
			原語.Left = 2;
			訳語.Top = 原語.Top + RowHeight / 2;
			訳語.Left = 原語.Left + 15;
			用語対 yg = 内容.get用語対(対訳候補[Highlight]);
			原語.Text = yg.原語;
			訳語.Text = yg.訳語;
			原語.Visible = 訳語.Visible = true;
			訳語.Focus();
		}

		public override void 確定()
		{
			if (対訳候補 == null) { base.確定(); return; }
			if (Highlight < 0 || Highlight >= 対訳候補Count) return;
			int index = 対訳候補[Highlight];
			用語対 yg = 内容.get用語対(index);
			if (yg.原語 == 原語.Text && yg.訳語 == 訳語.Text) return;
			// Emptying either box deletes the entry instead of replacing it.
			if (原語.Text == "" || 訳語.Text == "") 内容.削除(index);
			else 内容.置換(原語.Text, 訳語.Text, index);
			HideMicroEdit();
			Pict.Invalidate();
		}
	}

	public partial class cLightList
	{
		/// <summary>text の中の key の出現すべて(開始, 長さ)</summary>
		protected CharacterRange[] get_matching_aray(string text, string key)
		{
			ArrayList r = new ArrayList();
			if (text != null && key != null && key != "")
			{
				// The search resumes after each match, so overlapping matches are not reported:
				// "aaa" with key "aa" gives only (0, 2).
				for (int i = text.IndexOf(key); i >= 0; i = text.IndexOf(key, i + key.Length))
					r.Add(new CharacterRange(i, key.Length));
			}
			return (CharacterRange[])r.ToArray(typeof(CharacterRange));
		}
	}
}
