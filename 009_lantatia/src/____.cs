/*
 * Drives a glossary panel with two display modes, chosen by whether 対訳候補 is null. In one mode
 * every entry of 内容 is drawn, in descending index order through get用語対_reversed. In the other only
 * the entries matching the search box are drawn, as found by 絞り込み表示 and read from 対訳候補2. 画面を描画,
 * クリック, ShowMicroEdit, スクロールバー2 and 確定 share TopOffset, Highlight, Rows and Cols, so the cell a
 * click selects is the entry the editor shows and 確定 changes. c訳文置換 runs find and replace through
 * a c編集検索, tracks wrap-around with search_state and first_hit_pos, and keeps most-recent-first
 * histories stored in the ini file.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using ExceptionReporter;

namespace lantatia
{
        /// <summary>
        /// 用語集を引くためのパネルとして使われる
        /// </summary>
	public class 統一用語表 : cInfoList
	{
		/// <summary>
		/// Matcher for the search text; 絞り込み表示 sets its condition and tests each entry with it.
		/// </summary>
		private 対訳ファイラー.CComplexMatch 絞込み;
		/// <summary>
		/// Per-glossary hit counts from the last filter, indexed like 用語棚; null until a filter runs
		/// and again after reset絞り込み表示.
		/// </summary>
		private int[] 絞込み後Length = null;

		public 統一用語表(
			Control pict,
			ScrollBar scroll,
			TextBox T原語,
			TextBox T訳語,
			TextBox T検索,
			Button T検索go,
			Button 検索全表示,
			Label label,
			対訳ファイラー.c拡張用語集 x内容
			)
			: base(pict, scroll, T原語, T訳語, T検索, T検索go, 検索全表示, label, x内容)
		{
                    // Enter in the search box, typing in it and both buttons are wired here; 対訳候補
                    // = null starts in unfiltered mode, and the go button stays disabled until
                    // 検索_TextChanged sees text.
                    T検索.KeyDown += new KeyEventHandler(T検索_KeyDown);
                    絞込み = new 対訳ファイラー.CComplexMatch();
                    対訳候補 =null;

                    検索.TextChanged += new EventHandler(検索_TextChanged);
                    検索go.Enabled = false;
                    検索go.Click += new EventHandler(検索go_Click);
                    検索全表示_.Click += new EventHandler(検索全表示_Click);
		}

		/// <summary>
		/// Shrinks the drawing control by a small margin, lets AdjustSize recompute the grid, then
		/// stretches the scroll bar down to the top of the search box.
		/// </summary>
		public override void Resize(int width, int height)
		{
			Pict.Width = width-3;
			Pict.Height = height-6;

			AdjustSize();

			Scroll.Height = 検索.Top - Scroll.Top;
		}

        /// <summary>
        /// Splits the search text at spaces, ASCII and full-width parentheses, the ideographic
        /// space and the characters of the literal, which are copied into seps after six fixed
        /// slots. Empty pieces are kept, so "a (b)" gives "a", "", "b", "".
        /// </summary>
        public ArrayList get_individual_words()
        {
            ArrayList arr = new ArrayList();
            string query = 検索.Text;
            char[] seps = new char[6 + "\u3000 ,./<>?\\_]}:*;+[{@`|^~-=)('&%$#\"!。・、".Length];
            seps[0] = (char)' ';
            seps[1] = (char)')';
            seps[2] = (char)'(';
            seps[3] = (char)'　';
            seps[4] = (char)'）';
            seps[5] = (char)'（';
            int j = 0;
            for (int i = 6; i < 6 + "\u3000 ,./<>?\\_]}:*;+[{@`|^~-=)('&%$#\"!。・、".Length; i++)
            {
                seps[i] = System.Convert.ToChar("\u3000 ,./<>?\\_]}:*;+[{@`|^~-=)('&%$#\"!。・、"[j]);
                j++;
            }
            string[] strs = query.Split(seps);
            foreach (string s in strs)
            {
                arr.Add(s);
            }
            return arr;
        }

		public override void 画面を描画()
		{
			if (内容 == null || 内容.Count == 0)
				return;

			// A page step is one screenful of Rows*Cols cells and a small step is one row.
			if (Scroll.LargeChange != Rows*Cols)
				Scroll.LargeChange = Rows*Cols;

			if (Scroll.SmallChange != Cols)
				Scroll.SmallChange = Cols;

			// mmm is the entry count of the current mode; the scroll maximum is its last index, or
			// 0 when it is empty.
			int mmm;
                        mmm = 対訳候補 == null ? 内容.Count : 対訳候補Count;

			if (Scroll.Maximum != (mmm == 0
				? 0
				: mmm-1))
				Scroll.Maximum = (mmm == 0
					? 0
					: mmm-1);

			// Bottom is the largest TopOffset that still shows the last entry: the overflow beyond
			// one page, rounded up to whole rows. With mmm 23, Rows 4 and Cols 5 the overflow is 3
			// and Bottom is 5; with mmm 7 Bottom is -5 and the clamp below gives 0.
			int Bottom;
			int kkk = (mmm-Rows*Cols)%Cols;
			if (kkk != 0)
				Bottom = (mmm-Rows*Cols)/Cols*Cols+Cols;
			else
				Bottom = (mmm-Rows*Cols)/Cols*Cols;

			if (TopOffset > Bottom) TopOffset = Bottom;
			if (TopOffset < 0) TopOffset = 0;

			Scroll.Value=TopOffset;

                        背景を描画();

                       _list = null;
                        int p;
			// p is decremented before each cell, so the cell at absolute position TopOffset+k gets
			// Count-1-(TopOffset+k), the same index ShowMicroEdit uses; with Count 10 and
			// TopOffset 0 the cells show 9, 8, 7 onward.
			if (対訳候補 == null) {
			    p = 内容.Count-TopOffset;
			    for (int t = 0; t < Rows; t++)
				for (int i = 0; i < Cols; i++) {
				    p--;
				    if (p < 内容.Count && p >= 0)
					単語ひとつを描画(i,t,内容.get用語対_reversed(p));
				}
			} else {
			    // In filter mode the cell at position k shows 対訳候補2[TopOffset+k]; the split search
			    // words are stored in _list first.
			    p = TopOffset;
                            ArrayList arr_searched = get_individual_words();
                            _list = arr_searched;
                            draw_selected(p);
			}
		}
                /// <summary>
                /// Fills the grid row by row from 対訳候補2 starting at ip; once ip passes the last
                /// hit, the remaining cells keep the background.
                /// </summary>
                void draw_selected(int ip)
                {
                    for (int t = 0; t < Rows; t++)
                    {
                        for (int i = 0; i < Cols; i++)
                        {
                            if (ip < 対訳候補2.Length && ip >= 0)
                            {
                                単語ひとつを描画(i, t, 内容.get用語対(対訳候補2[ip]));
                                ip++;
                            }
                        }
                    }
                    return;
                }
		/// <summary>
		/// Both editor boxes are cleared first. Unfiltered clicks go to the base class; in filter
		/// mode a click below the grid rows hides the editor, and any other click moves Highlight
		/// and opens the editor there.
		/// </summary>
		public override void クリック(int x, int y)
		{
			if (内容 == null)
				return;

			原語.Text = "";
			訳語.Text = "";
                        if (対訳候補 == null) {
                            base.クリック(x, y);
                            return;
                        }

			if (y >= Rows*RowHeight) {
				HideMicroEdit();
				return;
			} else {
				SetHighlight(x,y);
				ShowMicroEdit();
			}
		}

		public override void ShowMicroEdit()
		{
			if (Highlight < 0)
				return;

			// Highlight is absolute, so subtracting TopOffset gives the visible cell: Highlight
			// 12, TopOffset 5 and Cols 5 give cell 7, row 1, column 2. The 訳語 box sits half a row
			// lower and 15 pixels right.
			原語.Top = (Highlight-TopOffset)/Cols*RowHeight;
			原語.Left = ((Highlight-TopOffset)%Cols)*ColWidth+2;
			訳語.Top = 原語.Top+RowHeight/2;
			訳語.Left = 原語.Left+15;

                        // Each mode reads the entry the same way its drawing code does; a
                        // Highlight past the last entry hides the editor.
                        if (対訳候補 == null) {
                            if (Highlight < 内容.Count)
                            {
                                原語.Text = 内容.get用語対_reversed(内容.Count-1-Highlight).原語;
                                訳語.Text = 内容.get用語対_reversed(内容.Count-1-Highlight).訳語;
                                原語.Visible = true;
                                訳語.Visible = true;

                                訳語.Select();
                                訳語.Focus();
                            }
                            else
                            {
                                HideMicroEdit();
                                return;
                            }
                        } else {
                            if (Highlight < 対訳候補Count2)
                            {
                                対訳ファイラー.用語対 用語 = 内容.get用語対(対訳候補2[Highlight]);
                                原語.Text = 用語.原語;
                                訳語.Text = 用語.訳語;
                                原語.Visible = true;
                                訳語.Visible = true;

                                訳語.Select();
                                訳語.Focus();
                            }
                            else
                            {
                                HideMicroEdit();
                                return;
                            }
                        }

		}

                /// <summary>
                /// 元のindexを同じ段の中で左右反転させる。ただし、個数が同じだったら、そこでも段が上がる。
                /// </summary>
                int[] convert(int[] tt)
                {
                    // move_indices reverses the order of the glossary groups while keeping each
                    // group's inner order, and reverse flips the whole array, so groups keep their
                    // order and hits inside each glossary are reversed. With glossary lengths 3,
                    // 2, 4 and hits 0, 2, 3, 5, 6, move_indices gives 5, 6, 3, 0, 2 and this
                    // returns 2, 0, 3, 6, 5.
                    int[] ret = move_indices(tt);
                    return reverse(ret);
                }
                int[] reverse(int[] tt)
                {
                    int[] ret = new int[tt.Length];
                    for (int i = 0; i < tt.Length; i++)
                    {
                        ret[(tt.Length - 1) - i] = tt[i];
                    }
                    return ret;
                }
                int[] move_indices(int[] origin)
                {
                    // Groups are pushed on a stack, so popping them emits the last glossary's hits
                    // first; an empty origin returns an empty array.
                    int[] all_bit = new int[origin.Length];
                    Stack stk = new Stack();
                    ArrayList arrarr = new ArrayList();
                    int cur_ind = 1;
                    // cur_sum is the flat index where glossary cur_ind begins, starting at the
                    // length of glossary 0.
                    int cur_sum = get_total_count(cur_ind);
                    for (int i = 0; i < origin.Length; i++)
                    {
                        int val = origin[i];
                        // A new group starts at the first index that reaches the cumulative size
                        // of the glossaries seen so far; cur_ind moves past every glossary the
                        // index skips, so glossaries without hits do not split the next group.
                        if(val >= cur_sum)
                        {
                            stk.Push(arrarr);
                            arrarr = new ArrayList();
                            arrarr.Add(val);
                            while (val >= cur_sum) {
                                ++cur_ind;
                                cur_sum = get_total_count(cur_ind);
                            }
                        }else{
                            arrarr.Add(val);
                        }
                        // The last group is pushed after the final value; when the first hit lies
                        // past glossary 0, the first group pushed is empty and adds nothing.
                        if(i == origin.Length - 1){
                            stk.Push(arrarr);
                        }
                    }
                    int index = 0;
                    while (stk.Count != 0)
                    {
                        ArrayList arr = (ArrayList)stk.Pop();
                        foreach (int value in arr)
                        {
                            all_bit[index] = value;
                            ++index;
                        }
                    }
                    return all_bit;
                }
                /// <summary>
                /// Sums the Length of the first index glossaries in 用語棚, rescanning from 0 on each
                /// call.
                /// </summary>
                int get_total_count(int index)
                {
                    int val = 0;
                    for (int i = 0; i < index; i++)
                    {
                        val += this.内容.用語棚[i].Length;
                    }
                    return val;
                }

		private void 絞り込み表示()
		{
			if(内容 == null || 内容.Count<=0)
				return;

			絞込み.検索条件設定(検索.Text);

			WordHash.cGenericQ targetQ = 
				new WordHash.cGenericQ();

			WordHash.cGenericQ targetQContext =
				new WordHash.cGenericQ();


			絞込み後Length = new int[内容.用語集Count];
			// i counts every entry across all glossaries in 用語棚 order, hit or not, so queued
			// values are flat indices for 内容.get用語対; each entry is tested on 原語 and 訳語 joined by a
			// space.
			int i = 0;
			for (int j = 0; j < 内容.用語集Count; j++)
			{
				対訳ファイラー.cBasic用語集 項 = 内容.用語棚から用語集を引き出す(j);
				int 用語群の絞込み後Length=0;

				for (int k=0; k < 項.Length; k++)
				{
					if (絞込み.条件一致(項.用語対集[k].原語+" "+項.用語対集[k].訳語))
					{
						targetQ.Enqueue(i);
						絞込み後Length[j] = ++用語群の絞込み後Length;
					}

					i++;
				}
			}

			int[] targetIndex2 = new int[targetQ.Count];

			for (int j = 0; j < targetQ.Count; j++)
				targetIndex2[j] = (int)targetQ.getQ(j);

                        // 対訳候補 keeps hits in flat order and gives the scrolling count, while 対訳候補2
                        // holds the reordered hits used by drawing, the editor and 確定. A non-null
                        // 対訳候補, even an empty one, selects filter mode.
                        int[] tmp_targetIndex2 = convert(targetIndex2);
			対訳候補 =  targetIndex2;
                        対訳候補2 = tmp_targetIndex2;
			TopOffset = 0;
			対訳候補Count = (int)targetQ.Count;
			対訳候補Count2 = tmp_targetIndex2.Length;
                        Highlight = 0;

                        HideMicroEdit();
			
			Pict.Invalidate();
		}

                /// <summary>
                /// Returns to unfiltered mode and repaints; the search text and TopOffset are left
                /// as they are.
                /// </summary>
                public void reset絞り込み表示()
                {
                        絞込み後Length = null;
                        対訳候補 = null;
                        
                        Pict.Invalidate();
                }

		/// <summary>
		/// Enter in a non-empty search box runs the go button's search and is marked handled.
		/// </summary>
		private void T検索_KeyDown(Object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
				if (検索.Text != String.Empty)
				{
					検索go_Click(sender, e);
					e.Handled = true;
				}
		}

		/// <summary>
		/// x is cut to whole rows before being subtracted: with TopOffset 10 and Cols 5, x 7 gives
		/// 5 and x -12 gives 20. killAxis records whether TopOffset was set and a repaint is
		/// needed; the editor is hidden in every case.
		/// </summary>
		public void スクロールバー2(int x)
		{
			int i = TopOffset - (x /Cols)*Cols;

			bool killAxis = false;

			if (対訳候補 == null)
			{
				// Unfiltered, any i up to 内容.Count is kept as a row start; beyond it TopOffset
				// takes the bottom position computed as in 画面を描画, which also clamps when drawing.
				if ( i > 内容.Count)
				{
					TopOffset = (内容.Count/Cols)*Cols;

					int kkk = (内容.Count-Rows*Cols)%Cols;
					if (kkk != 0)
						TopOffset = (内容.Count-Rows*Cols)/Cols*Cols+Cols;
					else
						TopOffset = (内容.Count-Rows*Cols)/Cols*Cols;
					killAxis = true;
				} else if (i >= 0)
				{
					TopOffset = (i /Cols)*Cols;
					killAxis = true;
				} else {
					if (TopOffset == 0 && x>0)
						killAxis = false;
					else
					{
						TopOffset = 0;
						killAxis = true;
					}
				}
			} else {
				// In filter mode i past the last full page lands on the bottom position 画面を描画
				// computes.
				if (i > 対訳候補Count-Rows*Cols)
				{
					int kkk = (対訳候補Count-Rows*Cols)%Cols;
					if (kkk != 0)
						TopOffset = (対訳候補Count-Rows*Cols)/Cols*Cols+Cols;
					else
						TopOffset = (対訳候補Count-Rows*Cols)/Cols*Cols;
					killAxis = true;
				} else if (i >= 0)
				{
					TopOffset = (i /Cols)*Cols;
					killAxis = true;
				} else {
					if (TopOffset == 0 && x>0)
						killAxis = false;
					else
					{
						TopOffset = 0;
						killAxis = true;
					}
				}
			}
			
			HideMicroEdit();

			if (killAxis)
			{
				Pict.Invalidate();
			}
			
		}

		public override void 確定()
		{
			int ii;

			// The entry comes from target_reverse of the index ShowMicroEdit used. Unchanged text
			// returns at once with the editor still open; emptying either box deletes the entry
			// and redraws, otherwise both texts replace it.
			if (対訳候補 == null)
			{
				ii = 内容.target_reverse(内容.Count-1-Highlight);

				if (内容.get用語対(ii).原語 == 原語.Text
					&& 内容.get用語対(ii).訳語 == 訳語.Text)
				{
					return;
				}

				if (原語.Text == "" || 訳語.Text == "")
				{
					内容.削除(ii);
					画面を描画();
				}
				else
				{
					内容.置換(原語.Text, 訳語.Text, ii);
				}

				HideMicroEdit();
				Pict.Invalidate();

				return;
			} else {
				// The entry shown in the cell (as ShowMicroEdit took it) is the one edited.
				ii = 対訳候補2[Highlight];

				対訳ファイラー.用語対 用語 = 内容.get用語対(ii);
				if (用語.原語 == 原語.Text
					&& 用語.訳語 == 訳語.Text)
				{
					return;
				}

				// After a delete or replace, an empty search box just redraws, while a non-empty
				// one reruns 絞り込み表示, rebuilding both hit arrays from the changed content and
				// returning to the first hit.
				if (原語.Text == "" || 訳語.Text == "")
				{
					内容.削除(ii);
				}
				else
				{
					内容.置換(原語.Text, 訳語.Text, ii);
				}

				HideMicroEdit();


				if (検索.Text == "")
				{
					Redraw();
					return;
				}

				絞り込み表示();
			}
		}

		private void 検索_TextChanged(Object sender, EventArgs e)
		{
			if (検索go != null)
				検索go.Enabled = (検索.TextLength > 0);
		}

		private void 検索go_Click(Object sender, EventArgs e)
		{
			if(検索.TextLength == 0)
				return;

			// Update paints the label before the filter runs synchronously in this handler.
			検索label.Text = "検索中";
			検索label.Update();

			絞り込み表示();

			検索label.Text = "絞込み";

			Scroll.Value = 0;
			
		}

		/// <summary>
		/// Clearing the search text fires 検索_TextChanged, which disables the go button again.
		/// </summary>
		private void 検索全表示_Click(Object sender, EventArgs e)
		{
                        対訳候補 = null;
                        Pict.Invalidate();
                        検索.Text = string.Empty;
			Scroll.Value = 0;
		}

		
	}

	public class c訳文置換
	{
		/// <summary>
		/// search_state is 0 before any hit, 1 after the first, 2 after a hit on another line, 3
		/// after a hit before first_hit_pos; first_hit_pos is the first hit's 文番号, or -1.
		/// </summary>
		private int search_state = 0;
		int first_hit_pos = -1;

		private ComboBox 置換後;
		private ComboBox 置換前;
		private Button 次検索;
		private Button 置換次;
		private Button 全置換;
		private RadioButton dstOnly;
		private RadioButton srcOnly;
		private RadioButton BothSrcDst;
		private CheckBox ignoreTail;
		private CheckBox CaseSensitive;
		private CheckBox UseWild;
		private CheckBox useRegular;
		private 対訳ローダgui 対訳;

		public 対訳ローダ.c編集検索 編集検索;



		/// <summary>
		/// Snapshot of the options at the last hit, compared by isSameSearchCondition; all false
		/// after resetSearchCondition.
		/// </summary>
		bool pre_UseWild_Checked;
		bool pre_useRegular_Checked;
		bool pre_CaseSensitive_Checked;
		bool pre_ignoreTail_Checked;
		bool pre_srcOnly_Checked;
		bool pre_dstOnly_Checked;
		bool pre_BothSrcDst_Checked;
		public string[] AfterHistory;
		public string[] BeforeHistory;
		/// <summary>
		/// The arrays are sized from maxHist at construction, and UpdateHistory and Closing loop to
		/// maxHist.
		/// </summary>
		public int maxHist = 12;

                public c訳文置換 (
			ComboBox x置換後,
			ComboBox x置換前,
			Button x次検索,
			Button x置換次,
			Button x全置換,
			RadioButton xdstOnly,
			RadioButton xsrcOnly,
			RadioButton xBothSrcDst,
			CheckBox xignoreTail,
			CheckBox xCaseSensitive,
			CheckBox xUseWild,
			CheckBox xuseRegular,
			対訳ローダgui x対訳
			)
		{
			置換後 = x置換後;
			置換前 = x置換前;
			次検索 = x次検索;
			置換次 = x置換次;
			全置換 = x全置換;

			dstOnly = xdstOnly;
			srcOnly = xsrcOnly;
			BothSrcDst = xBothSrcDst;
			ignoreTail = xignoreTail;
			CaseSensitive = xCaseSensitive;
			UseWild = xUseWild;
			useRegular = xuseRegular;

			対訳 = x対訳;

			編集検索 = new 対訳ローダ.c編集検索();

			AfterHistory = new string[maxHist];
			BeforeHistory = new string[maxHist];

			// Slot 0 holds the most recent entry.
			for (int i=0; i<maxHist; i++)
			{
				 string s;

				s = lantatia.iniFile["SEARCHHIST" + i];
				BeforeHistory[i] = s;

				s = lantatia.iniFile["REPLACEHIST" + i];
				AfterHistory[i] = s;
			}
		}


                /// <summary>
                /// Writes only non-empty slots, so a key whose slot is empty keeps any value
                /// already stored.
                /// </summary>
                public void Closing()
                {
			{
				string s;

				for (int i=0; i<maxHist; i++)
				{
					s = BeforeHistory[i];
					if(s != null && s != "")
						lantatia.iniFile["SearchHist" + i] = s;

					s = AfterHistory[i];
					if(s != null && s != "")
						lantatia.iniFile["ReplaceHist" + i] = s;

				}
			}
                }
		public void リスト設定()
		{
			リスト設定(置換後, AfterHistory);
			リスト設定(置換前, BeforeHistory);
		}

		public void リスト設定(ComboBox box, string[] name)
		{
			box.Items.Clear();
			box.Items.AddRange(name);
		}

		public void set検索状態(int state)
		{
			search_state = state;
		}

		public int get検索状態()
		{
			return search_state;
		}

		public bool isSameSearchCondition()
		{
			if (
				pre_UseWild_Checked == UseWild.Checked
				&& pre_useRegular_Checked == useRegular.Checked
				&& pre_CaseSensitive_Checked == CaseSensitive.Checked
				&& pre_ignoreTail_Checked == ignoreTail.Checked
				&& pre_srcOnly_Checked == srcOnly.Checked
				&& pre_dstOnly_Checked == dstOnly.Checked
				&& pre_BothSrcDst_Checked == BothSrcDst.Checked
			)
			{
				return true;
			}
			return false;
		}

		public void resetSearchCondition()
		{
			pre_UseWild_Checked = false;
			pre_useRegular_Checked = false;
			pre_CaseSensitive_Checked = false;
			pre_ignoreTail_Checked = false;
			pre_srcOnly_Checked = false;
			pre_dstOnly_Checked = false;
			pre_BothSrcDst_Checked = false;
			search_state = 0;
			// 一巡したら、次の検索は最初にヒットした対訳行の頭から始める
			if (first_hit_pos >= 0)
			{
				編集検索.文番号 = first_hit_pos;
				編集検索.一致開始位置 = -1;
				編集検索.原文にあり = true;
			}
			first_hit_pos = -1;
		}
		public void saveCurrentSearchCondition()
		{
			pre_UseWild_Checked = UseWild.Checked;
			pre_useRegular_Checked = useRegular.Checked;
			pre_CaseSensitive_Checked = CaseSensitive.Checked;
			pre_ignoreTail_Checked = ignoreTail.Checked;
			pre_srcOnly_Checked = srcOnly.Checked;
			pre_dstOnly_Checked = dstOnly.Checked;
			pre_BothSrcDst_Checked = BothSrcDst.Checked;
		}
		/// <summary>
		/// 検索対訳行：文番号
		/// ヒット文字列位置：cCommonInfo.文字位置[2]
		/// ヒット文字列長：cCommonInfo.文字位置[3]
		/// </summary>
		/// <returns></returns>
		public int 次を検索()
		{
            int retVal = 0;
			if( 置換前.Text.Length > 0 )
			{
				// Case sensitivity is passed negated, and BothSrcDst sets both the source and
				// target flags.
				bool ret = 編集検索.Search(
					置換前.Text, 
					UseWild.Checked,
					useRegular.Checked,
					!CaseSensitive.Checked,
					ignoreTail.Checked,
					srcOnly.Checked || BothSrcDst.Checked,
					dstOnly.Checked || BothSrcDst.Checked,
					対訳.監修対訳.用語対集);

				if ( ret
					&& search_state > 2 		// 検索条件（2）～…で両端の対訳行に戻った
					&& 編集検索.文番号 >= first_hit_pos)	// 検索条件（2）で一度目のヒットを超えた対訳の位置によってヒットした。
				{
					resetSearchCondition();
					retVal = 2;
				} else 	if (ret
						&& search_state == 2 	// 検索条件（2）である
						&& 編集検索.文番号 == first_hit_pos )	// 検索条件（2）で一度目のヒットを超えた対訳行の位置によってヒットした。（これ以下しかヒットしない）
				{
					resetSearchCondition();
					retVal = 2;			// 文書の先頭と末尾までの対訳の検索を終了する

					UpdateHistory(BeforeHistory, 置換前.Text);
					リスト設定(置換前, BeforeHistory);
				} else if ( !ret  
					&& search_state > 0 			// どれかの条件で既に１回はヒットしている。
					&& 編集検索.文番号 == first_hit_pos ) // ヒットせず、最初の検索対訳文の位置に戻ってきた。
				{
					resetSearchCondition();
					retVal = 2;			// 文書の先頭と末尾までの対訳の検索を終了する
				} else if ( ret 			// [Search()]でヒットした
					&& (search_state >= 2)	
					&& 編集検索.文番号 == first_hit_pos ) // ヒットしたが、最初の検索対訳文の位置に戻ってきた。
				{
					resetSearchCondition();
					retVal = 2;			// 文書の先頭と末尾までの対訳の検索を終了する
				} else if ( ret ) 		// [Search()]でヒットした
				{
					// Further hits within the first line keep state 1; states 2 and 3 persist
					// while hits stay on their side of first_hit_pos.
					if (search_state == 1 && 編集検索.文番号 != first_hit_pos)
					{
						search_state = 2;			// 検索条件（2））に移行
					} else if (search_state >= 1 && 編集検索.文番号 < first_hit_pos)
					{
						search_state = 3;			// 検索条件（3）に移行
					} else if (search_state == 0)
					{
						search_state = 1;			// 検索条件（1）に移行
						first_hit_pos = 編集検索.文番号;
					}
					retVal = 1;

					saveCurrentSearchCondition();

					UpdateHistory(BeforeHistory, 置換前.Text);
					リスト設定(置換前, BeforeHistory);

					return retVal;
				}
			}
			resetSearchCondition();
			return retVal;
		}
		/// <summary>
		/// Uses the same options as 次を検索; a non-zero count marks 対訳 dirty and sets swapped. Both
		/// histories are updated either way.
		/// </summary>
		public int 全置換開始(out bool swapped)
		{
			int n置換 = 編集検索.全置換(
				置換前.Text,
				置換後.Text,
				UseWild.Checked,
				useRegular.Checked,
				!CaseSensitive.Checked,
				ignoreTail.Checked,
				srcOnly.Checked || BothSrcDst.Checked,
				dstOnly.Checked || BothSrcDst.Checked,
				対訳.監修対訳.用語対集);

			if (n置換 > 0)
			{

				System.Windows.Forms.MessageBox.Show(次検索, n置換 + "個置換しました", "置換終了");
				対訳.dirty = true;
				swapped = true;
			}
			else
			{

				System.Windows.Forms.MessageBox.Show(
					"置換する文字列が見つかりませんでした",
					"置換終了");
				swapped = false;
			}

			UpdateHistory(AfterHistory, 置換後.Text);
			UpdateHistory(BeforeHistory, 置換前.Text);

			リスト設定();

			return n置換;
		}

		/// <summary>
		/// Moves newKey to slot 0: if present, only the slots above it shift down, so it is not
		/// duplicated; otherwise all shift and the last drops. With a, b, c, d and key c the result
		/// starts c, a, b, d.
		/// </summary>
		public void UpdateHistory(string[] Hist, string newKey)
		{
			int i;

			for (i=0; i<maxHist; i++)
			{
				if (Hist[i] == newKey)
				{
					break;
				}
			}

			if (i >= maxHist)
				i = maxHist - 1;

			for (int j=i; j>0; j--)
			{
				Hist[j] = Hist[j-1];
			}

			Hist[0] = newKey;
		}
	}
}
