/*
 * Shows one aligned source/translation pair at a time, at index Current, using the boxes, labels
 * and scrollbar handed to the constructor, and keeps them in step as the user moves between pairs.
 * 表示の更新 is the central refresh: it loads the source text, lets 置換確認モード choose how the translation
 * appears, updates the comment panel and scrollbar, then reports duplicate source lines. 置換確認モード
 * calls 文着色 to recolour terms. Both searches and the sequential loaders move Current and then rely
 * on this refresh path. The shared _更新のサプレス flag is raised around code-driven text changes so the
 * selection handlers do not treat them as user selections. タグの一斉削除 asks before it strips tags from
 * every pair and compacts the list.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace lantatia
{
	/// <summary>
	/// C対訳ビュー の概要の説明です。
	/// </summary>
	public class C対訳ビュー : 対訳ローダgui
	{

		#region scroll_and_switchable_variable
		/// <summary>
		/// While true, the selection handlers return early and なぞられた単語があれば表示 leaves the term labels
		/// alone; refresh and search methods save it, raise it, then restore it.
		/// </summary>
		protected bool _更新のサプレス;
		public bool 更新のサプレス
		{
			get { return _更新のサプレス; }
			set { _更新のサプレス = value; }
		}
		/// <summary>
		/// Last mode given to 置換確認モード(int); the parameterless overload replays it, so a refresh
		/// keeps the chosen view. Only 1 and 2 are special; any other value shows the texts as they
		/// are.
		/// </summary>
		protected int _repView;
		public int repView
		{
			get { return _repView; }
			set { _repView = value; }
		}
		#endregion

		#region コンストラクター

		protected VScrollBar 原稿スクロール;
		protected ActionManager _actionManager;
		protected Label 置換確認１;
		protected Label 置換確認２;
		protected Label 置換確認３;
		protected Label 原稿用語;
		protected Label 対訳用語;
		protected JamaicanInterfaces.CReferenceText refText;
		private c参考用語リスト 参考用語リスト;
		protected JamaicanInterfaces.Reps dialogRep;

		public C対訳ビュー(
			辞書Tool x墓場,
			cInfoList xInfoList,
			RichTextBox x前原文,
			RichTextBox x前訳文,
			RichTextBox x原文,
			RichTextBox x訳文,
			RichTextBox x後原文,
			RichTextBox x後訳文,
			Label xReport,
			JamaicanInterfaces.Reps xreps,
			VScrollBar x原稿スクロール,
			ActionManager x_actionManager,
			Label x置換確認１,
			Label x置換確認２,
			Label x置換確認３,
			JamaicanInterfaces.CReferenceText xrefText,
			c参考用語リスト x参考用語リスト,
			Label x原稿用語,
			Label x対訳用語
			)
			: base(x墓場, xInfoList, x前原文, x前訳文, x原文, x訳文, x後原文, x後訳文, xReport, xreps)
		{
			dialogRep = xreps;

			原稿スクロール = x原稿スクロール;
			_actionManager = x_actionManager;
			置換確認１ = x置換確認１;
			置換確認２ = x置換確認２;
			置換確認３ = x置換確認３;
			refText = xrefText;
			参考用語リスト = x参考用語リスト;

			原稿用語 = x原稿用語;
			対訳用語 = x対訳用語;

			// Both handlers fire on code-driven selection changes too, which is why they test the
			// suppression flag.
			訳文.SelectionChanged += new System.EventHandler(this.訳文_SelectionChanged);
			原文.SelectionChanged += new System.EventHandler(this.原文_SelectionChanged);
		}
		#endregion

		#region 基底クラスから継承したプロパティ

		/// <summary>
		/// The setter calls the base setter only when the index actually changes.
		/// </summary>
		public new int Current
		{
			get { return base.Current; }
			set { if (base.Current != value) { base.Current = value; } }
		}

		#endregion

		#region gui-specific method
		// gui_specific な Current 値設定。hook 用
		public override void ターゲット設定(int 行番号)
		{
			this.Current = 行番号;
			this.表示の更新();
		}

		public void コメントの設定()
		{
			// With Current outside 0..Length-1 (for example an empty list) the panel is cleared;
			// otherwise it shows the pair's 拡張 and a 1-based label, so Current 4 shows "行番号：5".
			if (Current < 0 || Current >= Length) { refText.SetContent("コメント", "", "", new JamaicanInterfaces.Callback(this.テキストの変更), ""); }
			else { refText.SetContent("コメント", 監修対訳.用語対集[Current].拡張, "行番号：" + (Current + 1).ToString() , new JamaicanInterfaces.Callback(this.テキストの変更), ""); }
		}

		protected void テキストの変更(string original, string changed, string callerArg)
		{
			// A null 拡張 counts as "", so clearing an empty comment does not set dirty. The edit is
			// stored in the pair at Current when the callback runs.
			if ((監修対訳.用語対集[Current].拡張 ?? "") != changed)
			{
				dirty = true;
				監修対訳.用語対集[Current].拡張 = changed; 
			}
		}

		public void 置換確認モード()
		{
			置換確認モード(_repView);
		}

		private void 置換確認表示(int mode)
		{
			// Both special modes make the translation read-only, then replace its text with
			// 置換部分を非表示 applied to the stored translation, using the four delimiter strings read
			// from the settings store.
			訳文.ReadOnly = true;
			string prolog = iniFile.c連想記憶.getInstance().SUBSTITUTION_PROLOG;
			string sepalog = iniFile.c連想記憶.getInstance().SUBSTITUTION_SEPALOG;
			string epilog = iniFile.c連想記憶.getInstance().SUBSTITUTION_EPILOG;
			string colon = iniFile.c連想記憶.getInstance().SUBSTITUTION_COLON;

			訳文.Text = 置換部分を非表示(対訳(Current).訳語, mode, prolog, sepalog, epilog, colon);
		}

		/// <summary>
		/// 訳文読み出し専用モードに対訳ビューを移行させるために訳文を読み出し専用にする。
		/// </summary>
		/// <param name="i">1: コロンのみ置換    2: 読み取り専用にして置換部分を隠す    そのほか: 内容をそのまま表示</param>

		public void 置換確認モード(int i)
		{
			// The three labels are hidden on every call, whatever the mode.
			置換確認１.Visible = 置換確認２.Visible = 置換確認３.Visible = false;

			_repView = i;
			switch (i)
			{
				// Plain mode makes the box editable again, restores the 3D border and, if a pair
				// exists, shows its raw texts.
				default:     /** そのまま表示 */
					_更新のサプレス = false;
					訳文.ReadOnly = false;

					if (対訳(Current) != null)
					{
						訳文.Text = 対訳(Current).訳語;
						原文.Text = 対訳(Current).原語;
					}
					訳文.BorderStyle = BorderStyle.Fixed3D;
					文着色();
					break;
				case 1:	    /** ４つのコロンのみ置換							 */
					// 文着色 resets the suppression flag to false at its end, so every branch of this
					// switch leaves it false.
					_更新のサプレス = true;
					置換確認表示(1);
					訳文.BorderStyle = BorderStyle.None ;
					文着色();
					break;
				case 2:        /** ４つのコロンのみ読み取り専用にして、隠す */
					_更新のサプレス = true;
					訳文.ReadOnly = true;
					訳文.BorderStyle = BorderStyle.None ;

					置換確認表示(2);
					文着色();
					break;
			}
		}
		#endregion

		#region generic method

		/// <summary>
		/// 表示の更新
		/// </summary>
		public void 表示の更新()
		{
			_actionManager._pushing = true;

			bool backupOfUpdating = _更新のサプレス; // 値を次の行で上書きするので、保存しておく
			_更新のサプレス = true;
			try
			{
				// With no pairs, both boxes are cleared and no view mode is applied.
				if (Length == 0)
				{
					原文.Text = "";
					訳文.Text = "";
				}
				else
				{
					原文.Text = 対訳(Current).原語;
					置換確認モード();
				}
				コメントの設定();

				// WinForms lets Value reach Maximum - LargeChange + 1, so this Maximum makes the
				// last reachable value Length - 1, the last index; with Length 50 and LargeChange
				// 10, Maximum is 58 and the top value 49.
				if (原稿スクロール.Maximum != Length + 原稿スクロール.LargeChange - 2)
				{
					原稿スクロール.Maximum = Length + 原稿スクロール.LargeChange - 2;
					原稿スクロール.Update();
				}
			}
			catch { }
			finally
			{
				// Restores the caller's flag even if the refresh throws.
				_更新のサプレス = backupOfUpdating;
			}

			_actionManager._pushing = false;

			重複行の検査();
		}

		/// <summary>
		/// 表示の更新
		/// </summary>
		public void 文着色()
		{
			//			原文の更新を第一に認めて、自分の更新フラグは有効にする
			_更新のサプレス = true;
			try
			{
				// Reference terms found in the source text feed the reference list before the
				// already found words are coloured.
				対訳ファイラー.c拡張用語集 dic = 参考用語リスト.参考用語集オリジナル.文中にあるチャンクのリスト無差別(原文.Text);
				参考用語リスト.参考用語設定(dic);
				すでに発見された単語に色をつける();
				対訳用語.Visible = false;
				原稿用語.Visible = false;

				前後の文脈を表示();

				// スクロールバーの位置を取得行に合わせる。
				if (原稿スクロール.Value != this.Current)
				{
					原稿スクロール.Value = this.Current;
				}

				// The highlight uses 原稿用語.Text before the next lines clear it.
				InfoList.HighlightAddedWrd(原稿用語.Text);
				// 20051004 拡張用語
				対訳用語.Text = "";
				原稿用語.Text = "";
			}
			catch { };

			// Set to false, not restored to the earlier value; callers that need the old value
			// restore it themselves.
			_更新のサプレス = false;
		}

		/// <summary>
		/// 次の検査文をロード()
		/// </summary>
		public void 次の検査文をロード(Form form)
		{
			if (Length <= 0) { return; }

			int original, hit;

			bool backupOfUpdating = 更新のサプレス;
			更新のサプレス = true;

			対訳ファイラー.cSerialNumber _sn = new 対訳ファイラー.cSerialNumber();

			// Colours are reset to black and the caret moved to the start before searching.
			原文.SelectAll();
			原文.SelectionColor = System.Drawing.Color.FromArgb(0, 0, 0);
			原文.Select(0, 0);

			訳文.SelectAll();
			訳文.SelectionColor = System.Drawing.Color.FromArgb(0, 0, 0);
			訳文.Select(0, 0);

			dialogRep.Progress.Show();
			dialogRep.Progress.setLine("\n\n検索中" + (0).ToString() + "/" + Length.ToString());
			// The form stays disabled during the scan; every sixteenth step updates progress and
			// the boxes and pumps events.
			form.Enabled = false;

			hit = original = Current;

			for (int i = 1; i <= Length; i++)
			{
				// Wraps past the end: with Length 10 and original 8, i=1 gives 9, i=2 gives 0, and
				// i=10 returns to 8, so when nothing matches hit ends on the starting pair.
				hit = (Length + original + i) % Length;
				Current = hit;
				// Tag-stripped texts go into 原文Text and 訳文Text, not the boxes, before 単語を発見する runs
				// on them.
				原文Text = _sn.RemoveAllTag(対訳(hit).原語);
				訳文Text = _sn.RemoveAllTag(対訳(hit).訳語);
				単語を発見する();
				InfoList.内包マーキング();
				bool found = false;
				for (int j = 0; j < InfoList.対訳候補Count; j++)
				{
					// A pair matches once any candidate has 対訳両方 equal to 1 and 内包 equal to 0.
					if (InfoList.対訳両方[j] == 1 && InfoList.内包[j] == 0) { found = true; break; }
				}
				if (found) break;

				// (i & 15) == 0 is true for i = 16, 32, 48 and so on.
				if ((i & 15) == 0)
				{
					dialogRep.Progress.setLine("\n\n検索中" + i.ToString() + "/" + Length.ToString());
					原文.Text = 対訳(hit).原語;
					訳文.Text = 対訳(hit).訳語;
					System.Windows.Forms.Application.DoEvents();
				}
			}

			Current = hit;

			更新のサプレス = backupOfUpdating;
			// Restores the flag, then reapplies the saved view mode, which rewrites the boxes for
			// the pair found.
			置換確認モード();

			form.Enabled = true;
			dialogRep.Progress.Hide();
			原文.Focus();
			form.Refresh();
		}

		/// <summary>
		/// 前の検査文をロード()
		/// </summary>
		public void 前の検査文をロード(Form form)
		{
			if (Length <= 0) { return; }
			int original, hit;

			bool backupOfUpdating = 更新のサプレス;
			更新のサプレス = true;
			対訳ファイラー.cSerialNumber _sn = new 対訳ファイラー.cSerialNumber();

			原文.SelectAll();
			原文.SelectionColor = System.Drawing.Color.FromArgb(0, 0, 0);
			原文.Select(0, 0);

			訳文.SelectAll();
			訳文.SelectionColor = System.Drawing.Color.FromArgb(0, 0, 0);
			訳文.Select(0, 0);

			dialogRep.Progress.Show();
			dialogRep.Progress.setLine("\n\n検索中" + (0).ToString() + "/" + Length.ToString());
			form.Enabled = false;

			hit = original = Current;

			for (int i = 1; i <= Length; i++)
			{
				// Wraps backwards: with Length 10 and original 1, i=1 gives 0 and i=2 gives 9.
				hit = (Length + original - i) % Length;
				Current = hit;
				原文Text = _sn.RemoveAllTag(対訳(hit).原語);
				訳文Text = _sn.RemoveAllTag(対訳(hit).訳語);
				単語を発見する();
				InfoList.内包マーキング();
				bool found = false;
				for (int j = 0; j < InfoList.対訳候補Count; j++)
				{
					if (InfoList.対訳両方[j] == 1 && InfoList.内包[j] == 0) { found = true; break; }
				}
				if (found) break;

				if ((i & 15) == 0)
				{
					dialogRep.Progress.setLine("\n\n検索中" + i.ToString() + "/" + Length.ToString());
					原文.Text = 対訳(hit).原語;
					訳文.Text = 対訳(hit).訳語;
					System.Windows.Forms.Application.DoEvents();
				}
			}

			Current = hit;

			更新のサプレス = backupOfUpdating;
			置換確認モード();

			form.Enabled = true;
			dialogRep.Progress.Hide();
			原文.Focus();
			form.Refresh();
		}

		/// <summary>
		/// ボタンで前の日本語文をロード
		/// ただしその前に、現在開かれている窓に書き込まれている内容を写しておく。
		/// </summary>
		public bool 前の文をロード()
		{

			bool rc = true;
			if (Length <= 0) { return false; }

			// At the first pair Current becomes -1, is clamped back to 0, and false is returned
			// without a refresh.
			Current--;
			if (Current < 0)
			{
				Current = 0;
				rc = false;
			}
			else
			{
				表示の更新();
				// After the refresh, the action manager receives the new pair's source,
				// translation and comment text.
				_actionManager.reset_原語_text_data(監修対訳.用語対集[Current].原語);
				_actionManager.reset_訳語_text_data(監修対訳.用語対集[Current].訳語);
				_actionManager.reset_FootNoteText_text_data(監修対訳.用語対集[Current].拡張);
			}

			return rc;
		}

		/// <summary>
		/// Returns the next translation in the translation list.  If past last item, 
		/// undocumented "false" valus returned.
		/// </summary>
		/// <returns>
		/// True  if translation exists
		/// False if past last translation
		/// </returns>
		/// 
		public bool 次の文をロード()
		{
			bool rc = true;
			if (Length <= 0) { return false; }
			else
			{
				Current++;
				// Past the last pair, Current is clamped to Length - 1 and false returned without
				// a refresh.
				if (Current >= Length)
				{
					Current = Length - 1;
					rc = false;
				}
				else
				{
					表示の更新();
					_actionManager.reset_原語_text_data(監修対訳.用語対集[Current].原語);
					_actionManager.reset_訳語_text_data(監修対訳.用語対集[Current].訳語);
					_actionManager.reset_FootNoteText_text_data(監修対訳.用語対集[Current].拡張);
				}
			}

			return rc;
		}

		/// <summary>
		/// なぞられた単語があれば表示
		/// </summary>
		private void なぞられた単語があれば表示()
		{
			if (更新のサプレス) return;

			// The labels are shown only when one of them holds a selection.
			if (原稿用語.Text == "" && 対訳用語.Text == "")
			{
				原稿用語.Visible = false;
				対訳用語.Visible = false;
			}
			else
			{
				原稿用語.Visible = true;
				対訳用語.Visible = true;
			}
		}

		/// <summary>
		/// 原文_SelectionChanged() for events
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void 原文_SelectionChanged(object sender, System.EventArgs e)
		{
			// The action manager is notified before the suppression test, so it also hears about
			// code-driven selection changes.
			_actionManager.原文_SelectionChanged_called();
			if (更新のサプレス) return;
			原稿用語.Text = 原文.SelectedText;
			なぞられた単語があれば表示();
		}


		/// <summary>
		/// 訳文_SelectionChanged() for events
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void 訳文_SelectionChanged(object sender, System.EventArgs e)
		{
			_actionManager.訳文_SelectionChanged_called();
			if (更新のサプレス) return;
			対訳用語.Text = 訳文.SelectedText;
			なぞられた単語があれば表示();
		}

		public void 重複行の検査()
		{
			JamaicanInterfaces.Reps.globalReps.Status.setLine("");

			対訳ファイラー.用語対[] all = 監修対訳.用語対集;
			if (all == null) return;

			System.Collections.ArrayList dup = new System.Collections.ArrayList();
			dup.Clear();
			if (all[Current] == null) return;
			if (all[Current].原語 == null) return;

			対訳ファイラー.cSerialNumber _sn = new 対訳ファイラー.cSerialNumber();
			string c = _sn.RemoveAllTag(all[Current].原語);
			if (c == "") return;
			int len = c.Length;
			if (len == 0) return;

			for (int i = 0; i < all.Length; i++)
			{
				if (all[i] != null && all[i].原語 != null)
				{
					string a = _sn.RemoveAllTag(all[i].原語);
					// The cheap length test runs before the full string comparison.
					if (a != "" && len == a.Length && i != Current && c == a) dup.Add(i);
				}
			}

			if (dup.Count <= 0) return;
			string msg = "重複行が" + dup.Count.ToString() + "行あります。";
			foreach (int i in dup) msg += " 行番号：" + (i + 1) + ",";
			// Drops the comma left after the last line number.
			msg = msg.TrimEnd(",".ToCharArray());
			JamaicanInterfaces.Reps.globalReps.Status.setLine(msg);
		}

		/// <summary>
		/// 原稿ファイルの重複行を計数する
		/// </summary>
		public void 原文の完全一致による圧縮率計算()
		{
			JamaicanInterfaces.Reps.globalReps.Status.setLine("");

			try
			{
				対訳ファイラー.用語対[] all = 監修対訳.用語対集;
				if (all == null) return;

				bool[] e = new bool[all.Length];
				for (int i = 0; i < all.Length; i++) e[i] = false;

				string[] a = new string[監修対訳.Length];

				対訳ファイラー.cSerialNumber _sn = new 対訳ファイラー.cSerialNumber();

				for (int i = 0; i < 監修対訳.Length; i++)
				{
					if ((i % 1000) == 0)
					{
						JamaicanInterfaces.Reps.globalReps.Status.setLine("重複行カウントの前処理中\r\n" + i + "/" + a.Length);
						System.Windows.Forms.Application.DoEvents();
					}

					string snastr = _sn.RemoveAllTag(監修対訳.用語対集[i].原語);

					a[i] = snastr;
				}

				JamaicanInterfaces.Reps.globalReps.Status.setLine("重複行カウントのためのソート処理中");
				System.Windows.Forms.Application.DoEvents();
				// After sorting, equal texts sit next to each other, so each extra copy counts
				// once: three identical non-empty lines give 2. With 2 of 40 the status reads
				// 5.0%.
				System.Array.Sort(a);

				int dup = 0;
				for (int i = 0; i < a.Length - 1; i++)
				{
					if (a[i] != string.Empty && a[i] == a[i + 1]) dup++;

					if ((i % 1000) == 0)
					{
						JamaicanInterfaces.Reps.globalReps.Status.setLine("重複行カウント中\r\n" + i + "/" + a.Length);
						System.Windows.Forms.Application.DoEvents();
					}
				}

				if (dup > 0)
				{
					string s = string.Format("この原文には {0}行中 {1}行（{2:F1}%）の重複行があります", 監修対訳.Length, dup, dup * 100.0D / 監修対訳.Length);
					JamaicanInterfaces.Reps.globalReps.Status.setLine(s);
				}
				else JamaicanInterfaces.Reps.globalReps.Status.setLine("この原文には重複行はありません。");
			}
			catch { }
		}

		/// <summary>
		/// 用語集データにある原語と訳語のタグを一掃する。
		/// </summary>
		/// <param name="byg"></param>
		/// <param name="form">確認用: 通常は this</param>
		public int タグの一斉削除(対訳ファイラー.cBasic用語集 byg, Form form)
		{
			// Returns -1 on null input, when the user declines or on an exception, 0 when nothing
			// changed, and 1 after changes.
			if (byg == null) return -1;
			if (form == null) return -1;

			form.Enabled = false;

			int rc = -1;
			bool dirty = false;

			try
			{
				int cur1 = 0;
				// Each row flagged by タグ一斉削除チェック is shown and the user is asked; answering No
				// returns -1, and finally re-enables the form. cur1++ gives both the next scan
				// start and the 1-based line in the message.
				while (cur1 >= 0)
				{
					cur1 = タグ一斉削除チェック(cur1, byg, form);
					if (cur1 >= 0)
					{
						Current = cur1;
						if (Current >= Length)
						{
							Current = Length - 1;
						}

						表示の更新();
						cur1++;
						DialogResult tempresult
							= MessageBox.Show(cur1 + "行目から原文と訳文の[タブ]・[改行]の位置がずれている可能性があります。" + "\n[タブ]・[改行]をすべて削除しますか？",
							"TraTool",
							MessageBoxButtons.YesNo,
							MessageBoxIcon.Warning);
						if (tempresult != DialogResult.Yes)
						{
							return -1;
						}
					}
				}

				対訳ファイラー.cSerialNumber _sn = new 対訳ファイラー.cSerialNumber();
				string f1, f2, f3;
				int pos = 0;
				// Strips tags from each row's source and translation, marking dirty when a length
				// changed, and moves rows that keep any non-empty field toward the front; pos
				// counts the kept rows.
				for (int i = 0; i < Length; i++)
				{
					if (byg.用語対集[i] != null)
					{
						f1 = _sn.RemoveAllTag(byg.用語対集[i].原語);
						f2 = _sn.RemoveAllTag(byg.用語対集[i].訳語);
						f3 = byg.用語対集[i].拡張;
						if (f1 != null && f1.Length != byg.用語対集[i].原語.Length)
						{
							byg.用語対集[i].原語 = f1;
							dirty = true;
						}
						if (f2 != null && f2.Length != byg.用語対集[i].訳語.Length)
						{
							byg.用語対集[i].訳語 = f2;
							dirty = true;
						}
						if ((f1 != null && f1 != "") || ((f2 != null && f2 != "") || (f3 != null && f3 != "")))
						{
							byg.用語対集[pos] = byg.用語対集[i];
							pos++;
						}
					}
				}
				// Removes leftover rows from the end down to pos; the loop always keeps index 0.
				for (int i = Length - 1; i >= pos && i > 0; --i)
				{
					((対訳ファイラー.c用語集)byg).削除(i);
					dirty = true;
				}
				if (!dirty)
				{
					return 0;
				}

				byg.dirty = dirty;
				rc = 1;
				Current = 0;
			}
			catch { }
			finally
			{
				form.Enabled = true;
				form.Focus();
			}

			return rc;
		}

		public int タグ一斉削除チェック(int cur, 対訳ファイラー.cBasic用語集 byg, Form form)
		{
			対訳ファイラー.cSerialNumber _sn = new 対訳ファイラー.cSerialNumber();
			for (int i = cur; i < byg.Length; ++i)
			{
				if (byg.用語対集[i] != null)
				{
					int flg_c1 = 0;
					int flg_c2 = 0;
					int flg_c3 = 0;
					// Each flag is 0 for empty, 1 for text without a code tag and 2 for text with
					// one. (flg_c1 | flg_c2) == 3 means one side has a tag and the other does not;
					// a tag on either side together with a comment also flags the row. Returns the
					// first flagged index from cur, else -1.
					if (byg.用語対集[i].原語 != null && byg.用語対集[i].原語 != "")
					{
						if (_sn.CheckCodeTag(byg.用語対集[i].原語) >= 0) flg_c1 = 2;
						else flg_c1 = 1;
					}
					if (byg.用語対集[i].訳語 != null && byg.用語対集[i].訳語 != "")
					{
						if (_sn.CheckCodeTag(byg.用語対集[i].訳語) >= 0) flg_c2 = 2;
						else flg_c2 = 1;
					}
					if (byg.用語対集[i].拡張 != null && byg.用語対集[i].拡張 != "")
					{
						flg_c3 = 1;
					}
					if ((flg_c1 | flg_c2) == 3) return i;
					if (flg_c1 == 2 || flg_c2 == 2)
					{
						if (flg_c3 == 1) return i;
					}
				}
			}
			return -1;
		}
		#endregion
	}
}
