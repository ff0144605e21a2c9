/*
 * Paints a term list as a grid of cells, with the source term on the upper line and the
 * translation indented on the lower line, and lets a click open two overlaid text boxes for
 * editing the clicked entry. Cells run in reverse list order: display index d shows list entry
 * Count-1-d. AdjustSize derives Rows, Cols and ColWidth from the control size. 画面を描画 paints from
 * TopOffset. The scroll, click, edit and search methods move Highlight and TopOffset and then
 * invalidate. 確定 writes an edit back, deleting the entry when either box is empty. Words in _list
 * are underlined wherever they occur.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using 対訳ファイラー;

namespace lantatia 
{
	/// <summary>
	/// LightList の概要の説明です。
	/// </summary>
	public partial class cLightList
	{
		// SetMeasurableCharacterRanges に一度に渡す範囲の最大数
		private const int CharacterRangeMaximum	=	32;

		protected Control Pict;
		protected ScrollBar Scroll;
		public c拡張用語集 内容;
		protected Graphics gph;
		protected SolidBrush brush;
		protected SolidBrush backBrush;
		protected SolidBrush foreBrush;
		protected SolidBrush hilightBrush;
		protected Font drawFont;
		protected RectangleF fRect;
		/// <summary>
		/// Rows and Cols stay 0 until AdjustSize runs.
		/// </summary>
		protected int Rows;
		protected int Cols;
		protected int RowHeight;
		protected int ColWidth;
		protected int baseColWidth;
		/// <summary>
		/// Display index of the top-left cell, kept a multiple of Cols.
		/// </summary>
		protected int TopOffset;
		/// <summary>
		/// Display index of the selected cell; its list index is Count-1-Highlight.
		/// </summary>
		public int Highlight;

		protected TextBox 原語;
		protected TextBox 訳語;
		protected TextBox 検索;
		protected Button 検索go;
		protected Label 検索label;
		protected Button 検索全表示_;

		/// <summary>
		/// Words to underline in drawn terms; when null, nothing is underlined.
		/// </summary>
		protected System.Collections.ArrayList _list;

		public cLightList( Control pict, ScrollBar scroll,
			TextBox T原語, TextBox T訳語, 
			TextBox T検索, Button T検索go, Button 検索全表示, Label label)
		{
			Pict = pict;
			Scroll = scroll;

			原語 = T原語;
			訳語 = T訳語;
			検索 = T検索;
			検索go = T検索go;
			検索全表示_ = 検索全表示;

			検索label = label;

			gph = Pict.CreateGraphics();
			drawFont = new System.Drawing.Font("MS UI Gothic" , (float)9);
			brush = new SolidBrush(Color.Black);

			// One cell holds two text lines, so a row is two font heights tall.
			RowHeight = drawFont.Height * 2;

			baseColWidth = 240;

			TopOffset = 0;

			backBrush = new SolidBrush(Color.FromArgb(208,192,192));
			hilightBrush = new SolidBrush(Color.FromArgb(192,208,208));
			foreBrush = new SolidBrush(Color.FromArgb(208,208,192));

			// ページング領域は1ページ分とする。
			scroll.LargeChange = Cols * Rows;
			// Rows and Cols are still 0 here, so LargeChange becomes 0 and SmallChange falls back
			// to 1 until AdjustSize and 画面を描画 set real values.
			if (Rows > 0)
				scroll.SmallChange = Rows;
			else
				scroll.SmallChange = 1;

			if (検索 != null)
				((Control)検索).KeyDown += new KeyEventHandler(検索_KeyDown);

			((Control)原語).LostFocus += new System.EventHandler(MicroEdit_LostFocus);
			((Control)訳語).LostFocus += new System.EventHandler(MicroEdit_LostFocus);
		}
		~cLightList()
		{
			brush = null;
			drawFont = null;
			if( gph != null )
				gph.Dispose();
		}

		// 変更対象を渡す
		public void 単語リスト設定(c拡張用語集 単語リスト)
		{
			内容 = 単語リスト;

			// An empty list gives Maximum 0; 画面を描画 later resets Maximum to Count.
			Scroll.Maximum = 単語リスト.Count == 0 ? 0 : 単語リスト.Count - 1;

			TopOffset = 0;
			Scroll.Value = TopOffset;
			AdjustSize();

			Pict.Invalidate();	// 再描画
		}

		// 単語ひとつを描画
		protected void 単語ひとつを描画(int x, int y, 用語対 単語)
		{
			if (単語 == null)
				return;
			// Each draw opens its own Graphics and brush and disposes them at the end, overwriting
			// the field.
			gph = Pict.CreateGraphics();
			brush = new SolidBrush(Color.Black);

			// 本体(上段)
			fRect.Y = y * RowHeight ;
			fRect.X = x * ColWidth ;
			fRect.Width = ColWidth;
			fRect.Height = RowHeight / 2;
			gph.DrawString(単語.原語, drawFont, brush, fRect);

			if (_list != null)
				foreach (string wi in _list)
				{
					// 検索列に含まれる単語でマッチするもの全部を得る
					System.Drawing.CharacterRange[] gaiji_index
						= get_matching_aray(
						    単語.原語.ToLower(),
							wi.ToLower());

					// CharacterRanges は 最大 CharacterRangeMaximum 個なので、
					// 分割しながら SetMeasurableCharacterRanges に投げる。
					if (gaiji_index.Length > 0) {
						// MeasureCharacterRanges takes at most CharacterRangeMaximum ranges, so
						// matches are processed in chunks: 70 matches become chunks of 32, 32 and
						// 6.
						for(int head =0; head < gaiji_index.Length;
						    head+=CharacterRangeMaximum) {
							int left = gaiji_index.Length - head;
							if (left > CharacterRangeMaximum)
								left = CharacterRangeMaximum;
							System.Drawing.CharacterRange[]
								gaiji = new System.Drawing.CharacterRange[left];
							System.Array.Copy(gaiji_index, head, gaiji, 0, left);

							System.Drawing.StringFormat strfmt
								= new System.Drawing.StringFormat();
							strfmt.SetMeasurableCharacterRanges(gaiji);

							System.Drawing.Region[] gaiji_regions
								= new System.Drawing.Region[gaiji.Length];
							// One region comes back per range, in order; each is underlined one
							// pixel above the bottom of its bounding box.
							gaiji_regions = gph.MeasureCharacterRanges(
								単語.原語, drawFont, fRect, strfmt);

							for(int j =0; j < gaiji.Length; j++)
							{
								System.Drawing.RectangleF gaiji_graph =
									gaiji_regions[j].GetBounds(gph);
								using (System.Drawing.Pen pen = new System.Drawing.Pen(Color.FromArgb(192,96,96), 1))
								gph.DrawLine(pen,
									new Point(Rectangle.Round(gaiji_graph).Left,
									Rectangle.Round(gaiji_graph).Bottom-1),
									new Point(Rectangle.Round(gaiji_graph).Right,
									Rectangle.Round(gaiji_graph).Bottom-1));
								gaiji_regions[j].Dispose();
							}
							strfmt.Dispose();
						}
					}
				}
			// 本体(下段)
			fRect.X += 15;
			fRect.Y += RowHeight / 2;
			gph.DrawString(単語.訳語, drawFont, brush, fRect);

			if (_list != null)
				foreach (string wi in _list)
				{
					System.Drawing.CharacterRange[] index
						= get_matching_aray(
						    単語.訳語.ToLower(),
							wi.ToLower());
					if (index.Length > 0) {
						for(int head =0; head < index.Length;
						    head+=CharacterRangeMaximum) {
							int left = index.Length - head;
							if (left > CharacterRangeMaximum)
								left = CharacterRangeMaximum;
							System.Drawing.CharacterRange[]
								gaiji = new System.Drawing.CharacterRange[left];
							System.Array.Copy(index, head, gaiji, 0, left);

							System.Drawing.StringFormat strfmt
								= new System.Drawing.StringFormat();
							strfmt.SetMeasurableCharacterRanges(gaiji);

							System.Drawing.Region[] gaiji_regions
								= new System.Drawing.Region[gaiji.Length];
							gaiji_regions = gph.MeasureCharacterRanges(
								単語.訳語, drawFont, fRect, strfmt);

							for(int j =0; j < gaiji.Length; j++)
							{
								System.Drawing.RectangleF gaiji_graph =
									gaiji_regions[j].GetBounds(gph);
								using (System.Drawing.Pen pen = new System.Drawing.Pen(Color.FromArgb(192,96,96), 1))
								gph.DrawLine(pen,
									new Point(Rectangle.Round(gaiji_graph).Left,
									Rectangle.Round(gaiji_graph).Bottom-1),
									new Point(Rectangle.Round(gaiji_graph).Right,
									Rectangle.Round(gaiji_graph).Bottom-1));
								gaiji_regions[j].Dispose();
							}
							strfmt.Dispose();
						}
					}
				}

			gph.Dispose();
			gph = null;	
			brush.Dispose();
		}
		protected void 参考用語ひとつを描画(int x, int y, 用語対 単語)
		{
			if (単語 == null)
				return;
			gph = Pict.CreateGraphics();
			brush = new SolidBrush(Color.FromArgb(64,0,128));

			// 本体(上段)
			fRect.Y = y * RowHeight ;
			fRect.X = x * ColWidth ;
			fRect.Width = ColWidth;
			fRect.Height = RowHeight / 2;
			gph.DrawString(単語.原語, drawFont, brush, fRect);
			
			// 本体(下段)
			fRect.X += 15;
			fRect.Y += RowHeight / 2;
			gph.DrawString(単語.訳語, drawFont, brush, fRect);

			gph.Dispose();
			gph = null;
			brush.Dispose();
		}
		protected void 用語ひとつを赤く描画(int x, int y, 用語対 単語)
		{
			if (単語 == null)
				return;
			gph = Pict.CreateGraphics();
			Color color1 = lantatia.getHighlightColor1();
			brush = new SolidBrush(color1);

			// 本体(上段)
			fRect.Y = y * RowHeight ;
			fRect.X = x * ColWidth ;
			fRect.Width = ColWidth;
			fRect.Height = RowHeight / 2;
			gph.DrawString(単語.原語, drawFont, brush, fRect);
			
			// 本体(下段)
			fRect.X += 15;
			fRect.Y += RowHeight / 2;
			gph.DrawString(単語.訳語, drawFont, brush, fRect);

			gph.Dispose();
			gph = null;
			brush.Dispose();
		}
		protected void ShowScroll()
		{
		}
		// 単語ひとつにカーソルを合わせる
		protected void ハイライト単語を描画(int x, int y, 用語対 単語)
		{
			if (単語 == null)
				return;			
			brush = new SolidBrush(Color.Green);

			fRect.Y = y * RowHeight ;
			fRect.X = x * ColWidth ;
			fRect.Width = ColWidth;
			fRect.Height = RowHeight / 2;

			fRect.X += 15;
			fRect.Y += RowHeight / 2;
		}

		// 背景を描く
		protected void 背景を描画()
		{
		}

		// 画面を"単語"の情報で埋める
		public virtual void 画面を描画()
		{
			if (内容 == null || 内容.Count == 0)
				return;

			// Keeps scrolling consistent with the grid: a page is Rows*Cols cells and a small step
			// is one row.
			if (this.Scroll.LargeChange != Rows * Cols) {
				this.Scroll.LargeChange = Rows * Cols;
			}
			if (this.Scroll.SmallChange  != Cols) {
				this.Scroll.SmallChange  = Cols;
			}
			if (this.Scroll.Maximum != 内容.Count) {
				this.Scroll.Maximum = 内容.Count;
			}

			int LastPage;
			// LastPage is the last top row that still fills the view: with 100 terms, Rows 10 and
			// Cols 2 it is (100-20+1)/2 = 40, so TopOffset is limited to 80, a whole row.
			LastPage = (内容.Count - Rows * Cols + Cols - 1) / Cols;
			if (LastPage <0)
				LastPage = 0;

			if (TopOffset > LastPage * Cols)
				TopOffset = LastPage * Cols;	// ページ端まで

			if (TopOffset < 0)
				TopOffset = 0;	//範囲外チェック

			// スクロールバー位置設定
			this.Scroll.Value = TopOffset;

			背景を描画();

			// The first cell shows list index Count-TopOffset-1: with 100 terms and TopOffset 20,
			// cell (0,0) shows entry 79 and later cells count down.
			int wordno = 内容.Count - TopOffset;
			for(int y = 0;y < Rows;y++)
				for(int x = 0;x < Cols;x++)
				{
					wordno--;
					// Cells past the end of the list stay blank.
					if(wordno < 内容.Count && wordno >= 0)
						単語ひとつを描画(x,y,内容.get用語対(wordno));
				}

		}

		// 選択のハイライト位置を設定する（ハイライトは用語対インデックスで指定する。）
		public int SetHighlight(int hi)
		{
			// Clamps to 0..Count-1 and returns -1 when clamping was needed: with 50 terms, 60 sets
			// Highlight to 49 and returns -1.
			Highlight = hi;
			if( Highlight >= 内容.Count)
			{		
				Highlight = 内容.Count - 1;
				// 最大値を越えてる
				return -1;
			}
			else if( Highlight < 0)
			{
				Highlight = 0;
				return -1;
			}
			
			return Highlight;
		}

		public int SetHighlight(int x, int y)
		{
			if( 内容 == null )
				return -1;

			// Pixel to cell: with ColWidth 240 and Cols 2, x 500 gives column 2, which is clamped
			// to 1.
			int Hx = x / ColWidth;
			if (Hx >= Cols)
				Hx = Cols-1;

			int Hy = y / RowHeight;
			if (Hy >= Rows)
				Hy = Rows - 1;

			// Row and column are converted to a display index relative to the first visible cell.
			return SetHighlight(Hy*Cols + Hx + TopOffset);
		}

		// 単語や用語を作るとき
		public virtual void クリック(int x, int y)
		{
			if (内容 == null)
				return;
			// A click below the last full row only closes the editor.
			if (y >= Rows * RowHeight)
			{
				HideMicroEdit();
				return;	// 外をクリックした
			}

			SetHighlight(x, y);

			// ハイライトがついた単語の編集画面を開く
			ShowMicroEdit();

			// 下段をクリックしたら訳語、上段なら原語
			if ((y%RowHeight) > (RowHeight/2) )
			{
				訳語.Select();
				訳語.Focus();
			}
			else
			{
				原語.Select();
				原語.Focus();
			}
		}

		public virtual void ShowMicroEdit()
		{
            if (Highlight < 0)
                return;
			// The edit boxes sit over the selected cell, placed relative to TopOffset; the
			// translation box is offset like the drawn lower line.
			原語.Top = ((Highlight - TopOffset) / Cols) * RowHeight;
			原語.Left = ((Highlight - TopOffset) % Cols) * ColWidth + 2;
			訳語.Top = 原語.Top + RowHeight/2;
			訳語.Left = 原語.Left + 15;

			if (内容 == null)
				return;

			if( Highlight < 内容.Count )
			{
				// Display index is converted back to list index, matching the drawing order.
				原語.Text = 内容.get用語対(内容.Count - 1 - Highlight).原語;
				訳語.Text = 内容.get用語対(内容.Count - 1 - Highlight).訳語;
				原語.Visible = true;
				訳語.Visible = true;
				訳語.Select();	// ソフトキーボードを動作させるためにも必要
				訳語.Focus();
			}
			else
			{
				// 領域外を選択したら消す・・
				HideMicroEdit();
			}
		}

		public void スクロール(int x)
		{
			// Rounds down to a row start: with Cols 3, x 7 gives TopOffset 6.
			TopOffset = (x/Cols)*Cols;
			画面を描画();
		}

		private int tempScrollValue = 0;
		public void スクロールバー()
		{
			// ページング領域であった場合は最大まで選択
			int Target = Scroll.Value % Cols;
			TopOffset = (Scroll.Value / Cols) * Cols;
			if (Target != 0)
				TopOffset += Cols; // ページングエリアの際はページ末まで一気に移動する。

			// スクロールバーの動作を一個一個の動作にまで落とし込む
			int temp =  tempScrollValue - Scroll.Value;
			// 範囲条件：tempが負じゃなくて、Colsで割り切れてないとき
			if (temp > 0 && (temp < Cols) ) {
				// 動いてないからなにもしない
				return;
			}
			tempScrollValue = Scroll.Value;

			// 表示のくだりは消しとく
			HideMicroEdit();

			Pict.Invalidate();
		}

		public virtual void Resize(int width,int height)
		{
			Pict.Width = width - 3;
			Pict.Height = height - 6;
			AdjustSize();
		}

		public void AdjustSize()
		{
			// 総行数
			Rows = (Pict.Height - 40) / RowHeight;
			Cols = Pict.Width / baseColWidth;
			if (Cols <= 0)
				Cols = 1;
			if (Rows <= 0)
				Rows = 1;

			// With a width of 500, Cols is 500/240 = 2 and ColWidth is 480/2 = 240.
			ColWidth = (Pict.Width-20) / Cols;

			((Control)Scroll).Left = Pict.ClientSize.Width - ((Control)Scroll).Width;
			((Control)Scroll).Height = Pict.ClientSize.Height - ((Control)Scroll).Top;

			Scroll.LargeChange = Rows * Cols;
			// Both branches reset TopOffset to 0; the scroll bar is hidden only when every entry
			// fits on one page.
			if (内容 == null || 内容.Count < (Rows * Cols))
			{
				((Control)Scroll).Visible = false;
				TopOffset = 0;
			}
			else
			{
				((Control)Scroll).Visible = true;
				TopOffset = 0;
			}

			// The search controls are laid out right to left from the scroll bar, each placed left
			// of the previous one with a 5 px gap.
			int x = Pict.Width-5;
			if( Scroll != null )
				x -= ((Control)Scroll).Width;

			if (検索全表示_ != null)
			{
				((Control)検索全表示_).Top = Pict.Height - 22 ;
				((Control)検索全表示_).Left = x - ((Control)検索全表示_).Width ;
				x = ((Control)検索全表示_).Left - 5;
			}

			if (検索go != null)
			{
				((Control)検索go).Top = Pict.Height - 22 ;

				((Control)検索go).Left = x - ((Control)検索go).Width ;
				x = ((Control)検索go).Left - 5;
			}

			if (検索 != null)
			{
				((Control)検索).Top = Pict.Height - 22 ;
				((Control)検索).Left = x - ((Control)検索).Width ;

				x = ((Control)検索).Left;
			}
			if (検索label != null)
			{
				((Control)検索label).Top = Pict.Height - 20 ;
				((Control)検索label).Left = x -((Control)検索label).Width ;
				x = ((Control)検索label).Left;
			}
			if (訳語 != null && 原語 != null)
			{
				((Control)訳語).Width = ((Control)原語).Width = ColWidth;
			}
			HideMicroEdit();
		}

		// 実際に単語ファイルに書き込み...
		public virtual void 確定()
		{
			// 空文字列での確定に対応
			if((内容.get用語対(内容.Count - 1 - Highlight).原語 == 原語.Text) &&
				(内容.get用語対(内容.Count - 1 - Highlight).訳語 == 訳語.Text))
				return;
			int index = 内容.Count - 1 - Highlight;
			// An empty source or translation deletes the entry at list index Count-1-Highlight;
			// otherwise both texts replace it. 内容 must actually be a c用語集 for these casts.
			if ((原語.Text ==  "") || (訳語.Text ==  ""))
			{
				// 空文字列で確定する⇒エントリ削除
				((c用語集)内容).削除(index);
			}
			else
			{
				// 上書き
				((c用語集)内容).置換(原語.Text, 訳語.Text, index);
			}
			HideMicroEdit();
			Pict.Invalidate();
		}

		public void 検索開始()
		{
			if (内容 == null)
				return;
			if (内容.Count <= 0)
				return;
			string wStr = ((Control)検索).Text.ToLower();

			x検索(wStr);
		}
		//指定した位置に移動、再描画
		public void 編集(int target)
		{
			// target is a list index, converted here to a display index.
			Highlight = 内容.Count - 1 - target;
			TopOffset = Highlight / Cols * Cols;

			// Limits scrolling so the last rows still fill the view: with 100 terms, Cols 2 and
			// Rows 10, TopOffset is at most 80.
			if (TopOffset > (内容.Count/Cols -Rows)*Cols)
        		TopOffset = (内容.Count/Cols -Rows)*Cols;

			if (TopOffset < 0)
				TopOffset = 0;

			this.Scroll.Value = TopOffset;

			ShowMicroEdit();
			Pict.Invalidate();	// 再描画
		}

		public void x検索(string 文字列)
		{
			//分離された単語毎に検索する⇒配列化する
			int si;
			string separator = "　 ,./<>?\\_]}:*;+[{@`|^~-=)('&%$#\"!。・、";

			// 検索語 word の上限値。
			int max_word = 50 ;	// どーせ検索語だし。
			int wwcnt = 0;
			string[] word = new string[max_word];

			文字列 = 文字列.ToLower();
			si = 文字列.IndexOfAny(separator.ToCharArray(), 0);
			// Separators split the query into words, and leading separators are stripped. For
			// example, "foo, bar" yields "foo" in the loop; the text left over, "bar", is added
			// after the loop.
			while (si >= 0) {
				if (si == 0) {
					// 先頭文字列にセパレータ
					if (文字列.Length < 2) {
						break;
					} else {
						文字列 = 文字列.Substring(1);
						si = 文字列.IndexOfAny(separator.ToCharArray(), 0);
					}
				} else {
					// 先頭文字列だけを記録
					word[wwcnt++] = 文字列.Substring(0, si);
					if (wwcnt >= max_word) {
						// あふれた
						break;
						}
					if (文字列.Length > (si+1)) {
						文字列 = 文字列.Substring(si+1);
					} else {
						文字列 = "";
						break;
					}
					si = 文字列.IndexOfAny(separator.ToCharArray(), 0);
				}
			}
			if (文字列.Length > 0 && wwcnt < max_word) {
				word[wwcnt++] = 文字列;
			}

			int i, j;
			int where;
			int found = -1;
			// 空文字列で確定したばっかりだとminusになる
			int wordno = 内容.Count - Highlight - 1;
			string 内容str;

			// Searching starts at list index wordno-1 and wraps around, so the current entry is
			// checked last: with 5 terms and wordno 2, the order is 1, 0, 4, 3, 2.
			for (i = 1; ((i <= 内容.Count)); i++) {
				where = (wordno - i + 内容.Count) % (内容.Count);
				内容str = 内容.get用語対(where).原語.ToLower()
					+ 内容.get用語対(where).訳語.ToLower();
				bool 一致 = true;
				// An entry matches only if it contains every word in its combined source and
				// translation. A query with no words matches the first entry checked.
				for (j = 0; j < wwcnt; j++) {
					if (内容str.IndexOf(word[j]) < 0) {
						// この項目は検索語に合わない
						一致 = false;
						break;
					}
				}

				if (一致) {
					// 検索語に合った
					found = where;
					break;
				}
			}
			// 見つからなかった
			if (found < 0)
				return;

			Highlight = 内容.Count - 1 - found;
			// Scrolls so the found entry's row is visible, clamped exactly as 編集 does.
			TopOffset = Highlight / Cols * Cols;
			if (TopOffset > (内容.Count/Cols - Rows)*Cols){
				TopOffset = (内容.Count/Cols - Rows)*Cols;
			}
			if (TopOffset < 0)
			TopOffset = 0;

			this.Scroll.Value = TopOffset;

			ShowMicroEdit();
			Pict.Invalidate();
		}


		public void HideMicroEdit()
		{
			if ( 原語 != null && 訳語 != null )
			{
				原語.Visible = false;
				訳語.Visible = false;
			}
		}

		private void 検索_KeyDown(object sender, KeyEventArgs e)
		{
			string s = ((Control)検索).Text;
		}

		private void MicroEdit_LostFocus(object sender, EventArgs e)
		{
			// Moving focus from one edit box to the other keeps the editor shown.
			if(原語.Focused || 訳語.Focused){
				// 入力欄のどちらかにフォーカスがあるなら何もしない
				return;
			}
			// 入力フォームからフォーカスが外れたときに隠す
			HideMicroEdit();
		}
	}
}
