/*
 * Extends the base candidate list view with a second list, `参考用語`, drawn in the rows below the
 * translation candidates, and shares one scroll bar across both. `参考用語集オリジナル` is the dictionary a
 * clicked reference row is looked up in to find its source file. Both setters recompute the scroll
 * range and repaint. Clicks map a pixel row to either a candidate, which goes to the base class
 * handling, or a reference entry, whose pair and file are shown through `setStatus`.
 */
using System;
using 対訳ファイラー;

namespace lantatia
{
    public class c参考用語リスト : cInfoList
    {
        public c拡張用語集 参考用語;	// 表示する辞書(or 上から２番目)
        public c拡張用語集 参考用語集オリジナル;

        //
        //--------------------constructor-------------------
        public c参考用語リスト(System.Windows.Forms.Control pict,
            System.Windows.Forms.ScrollBar scroll,
            System.Windows.Forms.TextBox T原語, System.Windows.Forms.TextBox T訳語, c拡張用語集 x内容)
            : base(pict, scroll, T原語, T訳語, x内容)
        {
        }
        //
        //----------------size changed----------------
        //
        public void Resize(int width, int height)
        {
            base.Resize(width, height);
            // Stretches the scroll bar from its top to the bottom of the drawing area.
            Scroll.Height = Pict.ClientSize.Height - Scroll.Top;
        }
        /// <summary>
        /// Empty hook that both setters call after adjusting the scroll range.
        /// </summary>
        public virtual void AdjustSize()
        {
        }
		public void Scroll調整()
		{
            if (Scroll == null) return;
            int r = this.Rows;
            if (参考用語 != null)
            {
                // The range covers candidates plus reference entries: 3 + 5 gives `Maximum` 7, and
                // a page of 10 rows is cut to `LargeChange` 7; an empty list gives 0.
                Scroll.Maximum = (this.対訳候補Count + 参考用語.Count) == 0 ? 0 : (this.対訳候補Count + 参考用語.Count) - 1;
                if (r > Scroll.Maximum) r = Scroll.Maximum;
                Scroll.LargeChange = r;
            }
            else
            {
                Scroll.Maximum = this.対訳候補Count == 0 ? 0 : this.対訳候補Count - 1;
                if (r > Scroll.Maximum) r = Scroll.Maximum;
                Scroll.LargeChange = r;
            }
        }
        public void 参考用語オリジナル設定(c拡張用語集 単語リスト)
        {
            this.参考用語集オリジナル = 単語リスト;
            this.Scroll調整();
            this.AdjustSize();
            this.Scroll.Height = this.Pict.ClientSize.Height - this.Scroll.Top;
            this.Pict.Invalidate();
        }
        public void 参考用語設定(c拡張用語集 単語リスト)
        {
            this.参考用語 = 単語リスト;
            this.Scroll調整();
            this.AdjustSize();
            this.Scroll.Height = this.Pict.ClientSize.Height - this.Scroll.Top;
            this.Pict.Invalidate();
        }

        //
        //------------------show -----------------
        //
        void Show内容Long()
        {
            if (対訳候補Count <= 0) return;
            // Status is shown only for a highlight inside the candidates; a pair with no source
            // dictionary passes a null file name.
            if (Highlight >= 0 && Highlight < 対訳候補Count)
            {
                用語対 ac = 内容.get用語対(対訳候補[Highlight]);
                cBasic用語集 bs = 内容.get用語集(対訳候補[Highlight]);
                setStatus(ac, bs != null ? bs.saveFile : null);
            }
        }
        //
        //----------マウスクリック対処-----------
        //
        public void クリック(int x, int y)
        {
            // Pixel row to list index: `RowHeight` 20, y 45, `TopOffset` 0 gives row 2.
            int rc = y / this.RowHeight + TopOffset;
            // 候補内かどうか
            if (rc < this.対訳候補Count && rc >= 0)
            {
                if (内容 == null) return;
                MouseDown(x, y);
                this.Show内容Long();
                return;
            }
            else HideMicroEdit();
            if (参考用語 == null) return;
            // Rows after the candidates index the reference list: with 3 candidates, row 5 becomes
            // entry 2.
            rc -= 対訳候補Count; // 参考用語に変更
            if (rc < 0) return;
            if (rc >= this.参考用語.Count) return;

            {
                // The source is looked up by value in `参考用語集オリジナル`, so it must be set before
                // reference rows are clicked.
                int r = (参考用語集オリジナル).indexOf(参考用語.get用語対(rc));
                cBasic用語集 bs = 参考用語集オリジナル.get用語集(r);
                setStatus(参考用語.get用語対(rc), (bs != null ? bs.saveFile : null));
            }
        }
        //
        // スクロールによる表示のお直し
        //
        public void スクロール(int x)
        {
            // Rounds down to a multiple of `Cols`: x 7 with `Cols` 3 gives `TopOffset` 6.
            TopOffset = x / Cols * Cols;
            画面を描画();
        }

        public void スクロールバー()
        {
            // Skipped when `Cols` is 0, which avoids a division by zero.
            if (Cols != 0)
                this.TopOffset = this.Scroll.Value / Cols * Cols;
            HideMicroEdit();
            this.Pict.Invalidate();
        }

        //
        //-----------描画対処---------------
        //
        public void Redraw()
        {
            this.Pict.Invalidate();
            HideMicroEdit();
        }
        //
        public void Draw()
        {
            // With no reference list the base class drawing is used as it is.
            if (参考用語 == null) { base.Draw(); return; }
            int row;
            // 候補＋参考がRows*Colsを超えない場合はScrollを見せない。超える場合は設定
            if (対訳候補Count + 参考用語.Count <= Rows * Cols)
            {
                this.Scroll.Visible = false;
                this.TopOffset = 0;
            }
            else
            {
                this.Scroll調整();
                this.Scroll.Visible = true;
                // Here `TopOffset` takes the scroll value as it is, without the rounding to `Cols`
                // used in `スクロールバー`.
                this.TopOffset = this.Scroll.Value;
            }
            for (int i = 0; i < 対訳候補Count; i++)
            {
                row = i - this.TopOffset;
                if (row < 0) continue;
                if (row >= Rows * Cols) continue;
                // A candidate is drawn in red when `内包` is 0 and `対訳両方` is 1 for it.
                if (内包[i] == 0 && 対訳両方[i] == 1)
                    this.用語ひとつを赤く描画(0, row, this.内容.get用語対(this.対訳候補[i]));
                else this.単語ひとつを描画(0, row, this.内容.get用語対(this.対訳候補[i]));
            }
            // 参考用語を表示
            if (参考用語 == null)
                return;
            for (int i = 0; i < 参考用語.Count; i++)
            {
                // Reference rows continue after the candidates: 4 candidates, `TopOffset` 2 and
                // entry 0 give row 2.
                row = i - this.TopOffset + 対訳候補Count;
                if (row < 0) continue;
                if (row >= Rows * Cols) continue;
                参考用語ひとつを描画(0, row, this.参考用語.get用語対(i));
            }
        }
    }
}
