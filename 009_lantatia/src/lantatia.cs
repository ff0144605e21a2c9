using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using JamaicanInterfaces;
using DialogReporter;
using 対訳ファイラー;
using 過去問ユニット;
using 認証関連;

namespace lantatia
{
	/// <summary>
	/// 対訳エディタの主フォーム。部品をつくってつなぎ、メニューの仕事をする。
	/// </summary>
	public class lantatia : System.Windows.Forms.Form, EventToForm
	{
		#region 部品
		public static global::iniFile.c連想記憶 iniFile;
		public C対訳ビュー 対訳;
		public Usage usage;
		public ActionManager actionManager;
		public c拡張用語集 統一用語集;
		public c拡張用語集 参考辞書集;
		public c拡張用語集 参考対訳集;
		public c無視単語 無視単語;
		public c参考用語リスト 参考用語リスト;
		public 統一用語表 用語表;
		public c用語ブラウザ 用語ブラウザ;
		public c訳文置換 訳文置換;
		public 辞書Tool 辞書ツール;
		public cインスタント過去問 過去問;
		public c既出文を探せ 既出文;
		public c得意のコンビ 得意のコンビ;
		public cプロジェクトリーダー プロジェクト;
		public 認証タイマー 認証タイマー;
		private JamaicanInterfaces.CReferenceText コメント;
		private RichTextFontSelector fontSelector = new RichTextFontSelector();
		private FontManager fontManager = new FontManager();

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuFile, menuNew, menuOpen, menuSave, menuSaveAs, menuImport, menuLoadTranslation,
			menuProjectOpen, menuProjectSave, menuProjectSaveAs, menuSplitFile, menuExit, menuSep1, menuSep2, menuSep3;
		private System.Windows.Forms.MenuItem menuEdit, menuUndo, menuRedo, menuCut, menuCopy, menuCopyAll, menuPaste, menuSearch, menuGoto,
			menuJoinSrc, menuJoinDst, menuJoinNextSrc, menuJoinNextDst, menuSplitSrc, menuSplitDst, menuReverse, menuCopyOne, menuCopyAllSrc,
			menuBatchReplace, menuTagDelete, menuSep4, menuSep5, menuSep6;
		private System.Windows.Forms.MenuItem menuView, menuNext, menuPrev, menuNextCheck, menuPrevCheck, menuRep0, menuRep1, menuRep2,
			menuFontL, menuFontM, menuFontS, menuCompress, menuSep7, menuSep8;
		private System.Windows.Forms.MenuItem menuGlossary, menuRegister, menuSelfCheck, menuOtherCheck, menuSaveGlossary;
		private System.Windows.Forms.MenuItem menuTools, menuToolFolder, menuTool1, menuTool2, menuTool3, menuTool4, menuTool5;
		private System.Windows.Forms.MenuItem menuSettings, menuOption, menuNDC;
		private System.Windows.Forms.MenuItem menuLicense, menuRegiLicense, menuFixUse, menuUnfixUse;
		private System.Windows.Forms.MenuItem menuHelp, menuUsage, menuHelpFile;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem ctxCut, ctxCopy, ctxCopyAll, ctxPaste;
		private System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.ToolBarButton tbPrev, tbNext, tbSearch;
		private System.Windows.Forms.TextBox 検索語;
		private System.Windows.Forms.Panel 上パネル, 文パネル, 文脈前パネル, 文脈後パネル, 右パネル;
		private System.Windows.Forms.RichTextBox 前原文, 前訳文, 後原文, 後訳文;
		private srText 原文;
		private dsText 訳文;
		private System.Windows.Forms.VScrollBar 原稿スクロール;
		private System.Windows.Forms.Label Report, 置換確認１, 置換確認２, 置換確認３, 原稿用語, 対訳用語, 強制終了表示;
		private System.Windows.Forms.ProgressBar 強制終了バー;
		private System.Windows.Forms.TextBox 状態表示;
		private WordList 用語リスト;
		private System.Windows.Forms.VScrollBar 用語ScrollBar;
		private System.Windows.Forms.TextBox 即席原語, 即席訳語;
		private System.Windows.Forms.TabControl 下タブ;
		private System.Windows.Forms.TabPage tab用語表, tab辞書Tool, tab例文, tab置換, tabコンビ;
		private JamaicanInterfaces.MouseWheelControlablePanel 用語表パネル;
		private System.Windows.Forms.VScrollBar 用語表スクロール;
		private System.Windows.Forms.TextBox 用語表原語, 用語表訳語, 用語表検索;
		private System.Windows.Forms.Button 用語表検索go, 用語表全表示;
		private System.Windows.Forms.Label 用語表label;
		private System.Windows.Forms.Label srcA, srcB, dstA, dstB, refFile, graveName, OriginFileA, OriginFileB, 検索中表示;
		private System.Windows.Forms.Button imperfNext, imperfA, importB, imperfAB, DelChunkA, DelChunkB, selfCheckButton, otherCheckButton;
		private prtext 例文原語, 例文訳語;
		private System.Windows.Forms.HScrollBar 例文スクロール;
		private System.Windows.Forms.Button 例文近郊, 例文フラット, 例文語頭, 例文類似文, 例文フレーズ;
		private System.Windows.Forms.Button ヘルプボタン;
		private System.Windows.Forms.ComboBox 置換後, 置換前;
		private System.Windows.Forms.Button 次検索, 置換次, 全置換;
		private System.Windows.Forms.RadioButton dstOnly, srcOnly, BothSrcDst;
		private System.Windows.Forms.CheckBox ignoreTail, CaseSensitive, UseWild, useRegular;
		private System.Windows.Forms.TextBox コンビ入力;
		private System.Windows.Forms.ListBox コンビ結果;
		private System.Windows.Forms.Button コンビクリア;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		#endregion

		public lantatia()
		{
			// The controls must exist before 部品の初期化 hands them to the components.
			InitializeComponent();
			PerformLayout();
			部品の初期化();
		}

		#region 起動
		/// <summary>
		/// アプリケーションのメイン エントリ ポイント。ライセンス認証が最初。
		/// </summary>
		[STAThread]
		static void Main()
		{
			DReporter reporter = new DReporter(null);
			RegistryTool.INSTALL_TYPE type;
			try
			{
				// The license check runs before any form exists; 認証Exception shows a message and
				// ends the program.
				type = 認証_Appli.Init_認証(reporter);
			}
			catch (認証Exception)
			{
				reporter.ForceHide();
				MessageBox.Show("ライセンス認証に失敗しました。\nlantatia を終了します。", "lantatia", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}
			reporter.ForceHide();
			// REIGAI ends the program silently, without opening the form.
			if (type == RegistryTool.INSTALL_TYPE.REIGAI) return;

			lantatia form = new lantatia();
			// The timer is created after the form so that it can report to it.
			form.認証タイマー = new 認証タイマー(form);
			Application.Run(form);
			// Reached after the form has closed. Settings are written here as well as in 終了時の保存.
			form.認証タイマー.Close_認証();
			global::iniFile.c連想記憶.getInstance().保存();
		}

		private void 部品の初期化()
		{
			Reps reps = new Reps();
			reps.Progress = new DReporter(this);
			// The progress reporter also serves as the dialog reporter.
			reps.Dialog = reps.Progress;
			LabelReporter status = new LabelReporter();
			status.SetLabel(状態表示);
			reps.Status = status;

			// No settings file means first run; only then are the samples copied and the settings
			// seeded.
			bool 初回 = !File.Exists(global::iniFile.c連想記憶.保存ファイル);
			iniFile = global::iniFile.c連想記憶.getInstance();
			if (初回)
			{
				サンプル設定 sample = new サンプル設定();
				if (sample.サンプルコピー()) sample.INI設定(iniFile);
			}

			統一用語集 = new c拡張用語集(reps);
			参考辞書集 = new c拡張用語集(reps);
			参考対訳集 = new c拡張用語集(reps);
			無視単語 = new c無視単語();

			参考用語リスト = new c参考用語リスト(用語リスト, 用語ScrollBar, 即席原語, 即席訳語, 統一用語集);
			用語リスト.setInfoList(参考用語リスト);
			参考用語リスト.参考用語オリジナル設定(参考辞書集);
			用語ブラウザ = new c用語ブラウザ(参考用語リスト, 統一用語集, 参考用語リスト, 即席原語, 即席訳語);

			// The box order (source, translation, comment) matches the type numbers 0, 1 and 2
			// used by 文の変更 and ActionManager.
			actionManager = new ActionManager(this, 原文, 訳文, コメント.contentText);
			actionManager.Changed += new EventHandler(this.actionManager_Changed);
			辞書ツール = new 辞書Tool(srcA, srcB, dstA, dstB, refFile, imperfNext, imperfA, importB, imperfAB,
				openFileDialog1, 検索中表示, graveName, OriginFileA, OriginFileB, DelChunkA, DelChunkB, reps);
			辞書ツール.不全ファイル = Path.Combine(フォルダ.UserWorkDir, "不全チャンク.tsv");
			辞書ツール.同類ファイル = Path.Combine(フォルダ.UserWorkDir, "同類チャンク.tsv");
			// C対訳ビュー takes actionManager, so actionManager must be created first.
			対訳 = new C対訳ビュー(辞書ツール, 参考用語リスト, 前原文, 前訳文, 原文, 訳文, 後原文, 後訳文, Report, reps,
				原稿スクロール, actionManager, 置換確認１, 置換確認２, 置換確認３, コメント, 参考用語リスト, 原稿用語, 対訳用語);
			対訳.用語集設定(統一用語集);
			// Edits in the comment box reach 文の変更 as type 2.
			コメント.contentText.TextChanged += new EventHandler(this.コメント_TextChanged);

			用語表 = new 統一用語表(用語表パネル, 用語表スクロール, 用語表原語, 用語表訳語, 用語表検索, 用語表検索go, 用語表全表示, 用語表label, 統一用語集);
			訳文置換 = new c訳文置換(置換後, 置換前, 次検索, 置換次, 全置換, dstOnly, srcOnly, BothSrcDst, ignoreTail, CaseSensitive, UseWild, useRegular, 対訳);
			訳文置換.リスト設定();
			過去問 = new cインスタント過去問(例文原語, 例文訳語, 例文スクロール);
			既出文 = new c既出文を探せ();
			得意のコンビ = new c得意のコンビ(コンビ入力, コンビ結果, コンビクリア);
			プロジェクト = new cプロジェクトリーダー(openFileDialog1, saveFileDialog1, Report);

			new らんちゃ(menuTools);
			new CHelpKicker(ヘルプボタン, "lantatia.html");
			foreach (Control c in new Control[] { 原文, 訳文, 前原文, 前訳文, 後原文, 後訳文, コメント.contentText, 検索語, 置換前, 置換後, コンビ入力 })
				CopyAndPasteForTextBox.instance.regist(c, contextMenu1);
			menuCut.Click += new EventHandler(CopyAndPasteForTextBox.instance.CutEvent);
			menuCopy.Click += new EventHandler(CopyAndPasteForTextBox.instance.CopyEvent);
			menuCopyAll.Click += new EventHandler(CopyAndPasteForTextBox.instance.CopyAllEvent);
			menuPaste.Click += new EventHandler(CopyAndPasteForTextBox.instance.PasteEvent);
			ctxCut.Click += new EventHandler(CopyAndPasteForTextBox.instance.CutEvent);
			ctxCopy.Click += new EventHandler(CopyAndPasteForTextBox.instance.CopyEvent);
			ctxCopyAll.Click += new EventHandler(CopyAndPasteForTextBox.instance.CopyAllEvent);
			ctxPaste.Click += new EventHandler(CopyAndPasteForTextBox.instance.PasteEvent);
			原文.ContextMenu = 訳文.ContextMenu = contextMenu1;
			IgnoreRichTextDefaultShortCut.Instance.add(原文);
			IgnoreRichTextDefaultShortCut.Instance.add(訳文);
			fontSelector.add(原文);
			fontSelector.add(訳文);
			フォント適用();

			用語集の読み込み();
			string 対訳ファイル = iniFile.BILINGUAL_FILE;
			// Falls back to an empty document when no file is set or the file no longer exists.
			if (対訳ファイル != "" && File.Exists(対訳ファイル)) 対訳.読み込み(対訳ファイル, this);
			else 対訳.新規作成();
			文書を表示();
		}
		#endregion

		#region 他のファイルから呼ばれるもの
		/// <summary>訳語の抜けた用語の色</summary>
		public static Color getHighlightColor1()
		{
			return Color.FromArgb(255, 0, 0);
		}

		/// <summary>原文と訳文の両方に見つかった用語の色</summary>
		public static Color getHighlightColor2()
		{
			return Color.FromArgb(0, 0, 255);
		}

		public void 表示の更新()
		{
			対訳.表示の更新();
			タイトル更新();
		}

		/// <summary>例文のスクロールバーを delta だけ動かす(範囲内に収める)</summary>
		public void 例文移動(int delta)
		{
			int v = 例文スクロール.Value + delta;
			// Setting Value outside Minimum to Maximum throws, so the sum is clamped first.
			if (v > 例文スクロール.Maximum) v = 例文スクロール.Maximum;
			if (v < 例文スクロール.Minimum) v = 例文スクロール.Minimum;
			例文スクロール.Value = v;
		}
		#endregion

		#region 文書と用語集
		/// <summary>今の対訳の先頭を表示し、編集の追跡を始めなおす</summary>
		private void 文書を表示()
		{
			// If Current is past the end, as after opening a shorter document, display restarts at
			// row 0.
			if (対訳.Current >= 対訳.Length) 対訳.Current = 0;
			対訳.表示の更新();
			// Tracking is reset after display. The next TextChanged then compares against the
			// shown texts and starts a fresh typing entry.
			追跡リセット();
			タイトル更新();
		}

		private void 追跡リセット()
		{
			用語対 yg = 対訳.対訳(対訳.Current);
			actionManager.reset_原語_text_data(yg == null ? "" : yg.原語);
			actionManager.reset_訳語_text_data(yg == null ? "" : yg.訳語);
			actionManager.reset_FootNoteText_text_data(yg == null ? "" : yg.拡張);
		}

		public void タイトル更新()
		{
			string name = 対訳.saveFile == null ? "(無題)" : Path.GetFileName(対訳.saveFile);
			// " *" appears when the document or any unified glossary shelf has unsaved changes.
			Text = "lantatia - " + name + (対訳.dirty || 統一用語集の変更あり() ? " *" : "");
		}

		private bool 統一用語集の変更あり()
		{
			for (int i = 0; i < 統一用語集.用語集Count; i++)
				if (統一用語集.用語棚[i].dirty) return true;
			return false;
		}

		/// <summary>設定にある用語集・参考辞書・参考対訳・無視単語を読み込む(ISREV_ は反転)</summary>
		public void 用語集の読み込み()
		{
			カテゴリの読み込み(統一用語集, "VOCABULARY");
			カテゴリの読み込み(参考辞書集, "WORDBOOK");
			カテゴリの読み込み(参考対訳集, "BILINGUAL_DOCUMENT");
			無視単語.クリア();
			if (iniFile.MUSI_WORDBOOK != "" && File.Exists(iniFile.MUSI_WORDBOOK)) 無視単語.読み込み(iniFile.MUSI_WORDBOOK, this);
			参考用語リスト.参考用語オリジナル設定(参考辞書集);
			用語表.単語リスト設定(統一用語集);
		}

		private void カテゴリの読み込み(c拡張用語集 集, string カテゴリ)
		{
			集.クリア();
			// Reads keys INI_<カテゴリ>0 to 19. Blank or missing files are skipped without ending the
			// scan, and ISREV_<カテゴリ><n> set to "1" loads that file reversed.
			for (int n = 0; n < 20; n++)
			{
				string f = iniFile["INI_" + カテゴリ + n];
				if (f == "" || !File.Exists(f)) continue;
				集.読み込み(f, iniFile["ISREV_" + カテゴリ + n] == "1", this);
			}
			// A category with no file loaded gets a default glossary.
			if (集.用語集Count == 0) 集.デフォルト作成();
		}

		private bool 変更を保存するか()
		{
			if (!対訳.dirty) return true;
			DialogResult r = MessageBox.Show(this, "対訳が変更されています。保存しますか？", "lantatia", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
			if (r == DialogResult.Cancel) return false;
			// Yes saves first. A cancelled or failed save returns false, so the caller aborts.
			if (r == DialogResult.Yes) return 上書き保存();
			return true;
		}

		public void 新規作成()
		{
			対訳.新規作成();
			// Stored actions refer to rows of the old document, so the undo history is cleared.
			actionManager.Clear();
			文書を表示();
		}

		public bool ファイルを開く(string fName)
		{
			bool r = 対訳.読み込み(fName, this);
			// The history is cleared even when loading fails.
			actionManager.Clear();
			文書を表示();
			return r;
		}

		public bool 原稿のみの読み込み(string fName)
		{
			bool r = 対訳.原稿のみの読み込み(fName, true, this);
			actionManager.Clear();
			文書を表示();
			return r;
		}

		public bool 上書き保存()
		{
			// An untitled document goes to Save As.
			if (対訳.saveFile == null) return 名前を付けて保存();
			return 保存(対訳.saveFile);
		}

		public bool 名前を付けて保存()
		{
			saveFileDialog1.Title = "対訳を保存";
			saveFileDialog1.Filter = "tsv files (*.tsv)|*.tsv|All files (*.*)|*.*";
			if (saveFileDialog1.ShowDialog(this) != DialogResult.OK) return false;
			return 保存(saveFileDialog1.FileName);
		}

		/// <summary>対訳と、変更のある統一用語集を書き出す</summary>
		public bool 保存(string fName)
		{
			bool r = 対訳.書き出し(fName, this);
			// The glossaries are saved even when writing the document failed.
			統一用語集の保存();
			タイトル更新();
			return r;
		}

		public void 統一用語集の保存()
		{
			for (int i = 0; i < 統一用語集.用語集Count; i++)
			{
				cBasic用語集 yg = 統一用語集.用語棚[i];
				if (yg.dirty && yg.saveFile != null) yg.書き出し(yg.saveFile, this);
			}
		}

		public bool プロジェクトを開く(string fName)
		{
			if (!プロジェクト.LoadProject(fName)) return false;
			用語集の読み込み();
			対訳.表示の更新();
			return true;
		}

		/// <summary>原稿と訳文で選ばれている語を統一用語集に登録する</summary>
		public bool 用語登録()
		{
			string 原語 = 原稿用語.Text.Trim();
			string 訳語 = 対訳用語.Text.Trim();
			if (原語 == "" || 訳語 == "") return false;
			統一用語集.登録(原語, 訳語);
			対訳.文着色();
			参考用語リスト.HighlightAddedWrd(原語);
			用語表.Redraw();
			Reps.globalReps.Status.setLine("登録しました: " + 原語 + " : " + 訳語);
			タイトル更新();
			return true;
		}

		public void 次の文()
		{
			if (対訳.次の文をロード()) タイトル更新();
		}

		public void 前の文()
		{
			if (対訳.前の文をロード()) タイトル更新();
		}

		public void 行移動(int 行番号)
		{
			// 行番号 is 1-based; values outside 1 to Length do nothing.
			if (行番号 < 1 || 行番号 > 対訳.Length) return;
			対訳.ターゲット設定(行番号 - 1);
			追跡リセット();
		}

		private void フォント適用()
		{
			fontManager.SetSelectedFontType(iniFile.FONT_TYPE, menuFontL, menuFontM, menuFontS);
			string family;
			int size;
			// Any value other than L or S falls back to the medium font.
			switch (Convert.ToInt32(iniFile.FONT_TYPE))
			{
				case FontManager.FONT_TYPE_L: family = iniFile.FONTFAMILY_L; size = iniFile.FONTSIZE_L; break;
				case FontManager.FONT_TYPE_S: family = iniFile.FONTFAMILY_S; size = iniFile.FONTSIZE_S; break;
				default: family = iniFile.FONTFAMILY_M; size = iniFile.FONTSIZE_M; break;
			}
			Font f;
			fontManager.CreateFont(原文.Font.Name, 原文.Font.Size, family, size, out f);
			fontSelector.font = f;
		}
		#endregion

		#region EventToForm
		public void 終了タイマー(bool start)
		{
			// Called from the timer thread; BeginInvoke returns without waiting.
			if (InvokeRequired) { BeginInvoke(new Action<bool>(終了タイマー), start); return; }
			強制終了表示.Visible = 強制終了バー.Visible = start;
		}

		public bool App_Closing(bool 認証失敗)
		{
			// Invoke waits here, because the caller needs the return value.
			if (InvokeRequired) return (bool)Invoke(new Func<bool, bool>(App_Closing), 認証失敗);
			// Only a document with a file name is written; changes to an untitled document are not
			// saved here.
			if (対訳.dirty && 対訳.saveFile != null) 対訳.書き出し(対訳.saveFile, this);
			終了時の保存();
			return true;
		}

		public void setCloseTime(string time)
		{
			if (InvokeRequired) { BeginInvoke(new Action<string>(setCloseTime), time); return; }
			強制終了表示.Text = "強制終了まで " + time;
		}

		public void setTimerImage(int 終了タイマー, int 変更時間)
		{
			if (InvokeRequired) { BeginInvoke(new Action<int, int>(setTimerImage), 終了タイマー, 変更時間); return; }
			強制終了バー.Maximum = 終了タイマー;
			// Clamped because a ProgressBar.Value above Maximum throws.
			強制終了バー.Value = Math.Min(変更時間, 終了タイマー);
		}

		public Form getForm()
		{
			return this;
		}
		#endregion

		#region イベント
		private void lantatia_Closing(object sender, FormClosingEventArgs e)
		{
			// プログラム自身の終了(認証の強制終了など)は取り消させない
			if (!変更を保存するか() && e.CloseReason != CloseReason.ApplicationExitCall) { e.Cancel = true; return; }
			// Reached whenever closing goes ahead, including a program exit after Cancel.
			終了時の保存();
		}

		/// <summary>変更のある統一用語集と、検索履歴を含む設定を保存する</summary>
		private void 終了時の保存()
		{
			統一用語集の保存();
			訳文置換.Closing();
			iniFile.保存();
		}

		private void menuNew_Click(object sender, EventArgs e)
		{
			if (変更を保存するか()) 新規作成();
		}

		private void menuOpen_Click(object sender, EventArgs e)
		{
			if (!変更を保存するか()) return;
			openFileDialog1.Title = "対訳を開く";
			openFileDialog1.Filter = "tsv files (*.tsv;*.txt)|*.tsv;*.txt|All files (*.*)|*.*";
			if (openFileDialog1.ShowDialog(this) == DialogResult.OK) ファイルを開く(openFileDialog1.FileName);
		}

		private void menuSave_Click(object sender, EventArgs e) { 上書き保存(); }
		private void menuSaveAs_Click(object sender, EventArgs e) { 名前を付けて保存(); }

		private void menuImport_Click(object sender, EventArgs e)
		{
			if (!変更を保存するか()) return;
			openFileDialog1.Title = "原稿読み込み";
			openFileDialog1.Filter = "text files (*.txt)|*.txt|All files (*.*)|*.*";
			if (openFileDialog1.ShowDialog(this) == DialogResult.OK) 原稿のみの読み込み(openFileDialog1.FileName);
		}

		private void menuProjectOpen_Click(object sender, EventArgs e)
		{
			if (プロジェクト.ファイルを開く())
			{
				用語集の読み込み();
				対訳.表示の更新();
			}
		}

		private void menuProjectSave_Click(object sender, EventArgs e)
		{
			if (!プロジェクト.SaveProject()) プロジェクト.SaveAsProject();
		}

		private void menuProjectSaveAs_Click(object sender, EventArgs e) { プロジェクト.SaveAsProject(); }
		private void menuExit_Click(object sender, EventArgs e) { Close(); }

		private void menuSearch_Click(object sender, EventArgs e)
		{
			if (検索語.Text.Trim() == "") { 検索語.Focus(); return; }
			// 見つかった語を着色する選択が、登録する語の欄に入らないように
			対訳.更新のサプレス = true;
			対訳.検索(検索語.Text);
			対訳.更新のサプレス = false;
			// The search may land on another row, so tracking restarts there.
			追跡リセット();
		}

		private void 検索語_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode != Keys.Enter) return;
			// Keeps Enter from reaching the text box.
			e.Handled = e.SuppressKeyPress = true;
			menuSearch_Click(sender, e);
		}

		private void menuGoto_Click(object sender, EventArgs e)
		{
			行移動入力 dlg = new 行移動入力();
			行移動(dlg.行番号入力(this));
		}

		private void menuNext_Click(object sender, EventArgs e) { 次の文(); }
		private void menuPrev_Click(object sender, EventArgs e) { 前の文(); }
		private void menuNextCheck_Click(object sender, EventArgs e) { 対訳.次の検査文をロード(this); 追跡リセット(); }
		private void menuPrevCheck_Click(object sender, EventArgs e) { 対訳.前の検査文をロード(this); 追跡リセット(); }
		private void menuCompress_Click(object sender, EventArgs e) { 対訳.原文の完全一致による圧縮率計算(); }

		private void menuTagDelete_Click(object sender, EventArgs e)
		{
			if (対訳.タグの一斉削除(対訳.監修対訳, this) <= 0) return;
			actionManager.Clear();
			文書を表示();
		}

		private void menuRep_Click(object sender, EventArgs e)
		{
			menuRep0.Checked = sender == menuRep0;
			menuRep1.Checked = sender == menuRep1;
			menuRep2.Checked = sender == menuRep2;
			対訳.置換確認モード(sender == menuRep1 ? 1 : (sender == menuRep2 ? 2 : 0));
		}

		private void menuFont_Click(object sender, EventArgs e)
		{
			iniFile.FONT_TYPE = (sender == menuFontL ? enumFONT.L : (sender == menuFontS ? enumFONT.S : enumFONT.M)).ToString();
			フォント適用();
			対訳.表示の更新();
		}

		private void menuRegister_Click(object sender, EventArgs e) { 用語登録(); }
		private void menuSaveGlossary_Click(object sender, EventArgs e) { 統一用語集の保存(); タイトル更新(); }

		private void 文_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter without Ctrl or Alt registers the term only when both term labels are filled;
			// otherwise it is typed as usual.
			if (e.KeyCode == Keys.Enter && !e.Control && !e.Alt && 原稿用語.Text != "" && 対訳用語.Text != "")
			{
				e.Handled = e.SuppressKeyPress = true;
				用語登録();
			}
		}

		private void 原稿スクロール_ValueChanged(object sender, EventArgs e)
		{
			// Skips the change made by setting Current itself and any value past the last row.
			if (対訳 == null || 原稿スクロール.Value == 対訳.Current || 原稿スクロール.Value >= 対訳.Length) return;
			対訳.ターゲット設定(原稿スクロール.Value);
			追跡リセット();
		}

		private void 原文_TextChanged(object sender, EventArgs e) { 文の変更(0); }
		private void 訳文_TextChanged(object sender, EventArgs e) { 文の変更(1); }
		private void コメント_TextChanged(object sender, EventArgs e) { 文の変更(2); }

		/// <summary>利用者が箱に打ち込んだ内容を対訳に写し、取り消せるように記録する</summary>
		private void 文の変更(int type)
		{
			// Changes made by the program (while pushing or with updates suppressed), or with no
			// rows, are neither copied nor recorded.
			if (対訳 == null || actionManager._pushing || 対訳.更新のサプレス || 対訳.Length == 0) return;
			用語対 yg = 対訳.対訳(対訳.Current);
			if (yg == null) return;
			// An unchanged source or translation returns early. Type 2 always goes on to be
			// recorded, since the comment is not copied into the row here.
			if (type == 0 && yg.原語 != 原文.Text) { yg.原語 = 原文.Text; 対訳.dirty = true; }
			else if (type == 1 && !訳文.ReadOnly && yg.訳語 != 訳文.Text) { yg.訳語 = 訳文.Text; 対訳.dirty = true; }
			else if (type != 2) return;
			// Recorded after the row has been updated, under the index of the current row.
			actionManager.text_changed(type, 対訳.Current, 対訳.監修対訳.用語対集, 対訳);
			タイトル更新();
		}

		private void actionManager_Changed(object sender, EventArgs e)
		{
			menuEdit_Popup(sender, e);
			タイトル更新();
		}

		private void menuEdit_Popup(object sender, EventArgs e)
		{
			Action u = actionManager.next_undo, r = actionManager.next_redo;
			menuUndo.Enabled = u != null;
			menuUndo.Text = "元に戻す" + (u != null ? " " + u.get_string() : "") + "(&U)";
			menuRedo.Enabled = r != null;
			menuRedo.Text = "やり直し" + (r != null ? " " + r.get_string() : "") + "(&R)";
		}

		private void menuUndo_Click(object sender, EventArgs e) { actionManager.Undo(); }
		private void menuRedo_Click(object sender, EventArgs e) { actionManager.Redo(); }

		private void toolBar1_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			if (e.Button == tbPrev) 前の文();
			else if (e.Button == tbNext) 次の文();
			else if (e.Button == tbSearch) menuSearch_Click(sender, e);
		}

		/// <summary>ツールバーはフォーカスを取らない(Mono では押すと取り、原文からの検索が切れる)。押す前の部品に返す</summary>
		private Control ツールバーを押す前のフォーカス;
		private void toolBar1_MouseEnter(object sender, EventArgs e) { ツールバーを押す前のフォーカス = ActiveControl; }
		private void toolBar1_GotFocus(object sender, EventArgs e)
		{
			if (ツールバーを押す前のフォーカス != null) ツールバーを押す前のフォーカス.Focus();
		}

		private void 用語リスト_Paint(object sender, PaintEventArgs e) { 参考用語リスト.Draw(); }
		private void 用語リスト_Resize(object sender, EventArgs e)
		{
			if (参考用語リスト != null) 参考用語リスト.Resize(用語リスト.Width + 3, 用語リスト.Height + 6);
		}
		private void 用語ScrollBar_ValueChanged(object sender, EventArgs e) { 参考用語リスト.スクロールバー(); }
		private void 用語リスト_DoubleClick(object sender, EventArgs e) { 参考用語リスト.ShowMicroEdit(); }

		private void 即席_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode != Keys.Enter) return;
			e.Handled = e.SuppressKeyPress = true;
			用語ブラウザ.確定();
			用語表.Redraw();
			対訳.文着色();
			タイトル更新();
		}

		private void 用語表パネル_Paint(object sender, PaintEventArgs e) { 用語表.画面を描画(); }
		private void 用語表パネル_MouseDown(object sender, MouseEventArgs e) { 用語表.クリック(e.X, e.Y); }
		/// <summary>
		/// One wheel notch is 120, so a Delta of 240 moves 2 steps.
		/// </summary>
		private void 用語表パネル_MouseWheel(object sender, MouseEventArgs e) { 用語表.スクロールバー2(e.Delta / 120); }
		private void 用語表パネル_Resize(object sender, EventArgs e)
		{
			if (用語表 != null) 用語表.Resize(用語表パネル.Width + 3, 用語表パネル.Height + 6);
		}
		private void 用語表スクロール_ValueChanged(object sender, EventArgs e) { 用語表.スクロールバー(); }

		private void 用語表_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode != Keys.Enter) return;
			e.Handled = e.SuppressKeyPress = true;
			用語表.確定();
			対訳.文着色();
			タイトル更新();
		}

		private void tabコンビ_Resize(object sender, EventArgs e)
		{
			if (得意のコンビ != null) 得意のコンビ.リサイズ(tabコンビ.ClientSize.Width, tabコンビ.ClientSize.Height);
		}
		#endregion

		#region 編集(取り消しできる操作)
		/// <summary>
		/// Uses the same array order as ActionManager: source, translation, comment.
		/// </summary>
		private RichTextBox[] 箱 { get { return actionManager.boxes; } }

		private string 通し番号なし(string s)
		{
			return new cSerialNumber().RemoveSerial(s == null ? "" : s);
		}

		/// <summary>原文(左)または訳文を前の文と連結する</summary>
		public void 前の文と連結(bool is原文)
		{
			int cur = 対訳.Current;
			if (cur <= 0 || cur >= 対訳.Length) return;
			// Every undoable edit follows this order: take the cursor before, change the document,
			// redisplay, then push. push reads the box texts, so it must come after 文書を表示.
			CursorInfo before = actionManager.cursor_before;
			用語対 prev = 対訳.対訳(cur - 1);
			// The length without the serial number is passed to Action連結 as cut.
			int cut = 通し番号なし(is原文 ? prev.原語 : prev.訳語).Length;
			int cut2 = prev.拡張 == null ? 0 : prev.拡張.Length;
			対訳.Current = cur - 1;
			if (is原文) 対訳.左連結(); else 対訳.右連結();
			文書を表示();
			actionManager.push(new Action連結(cur - 1, this, actionManager, 対訳, is原文, cut, cut2,
				actionManager.get_string_info(), before, actionManager.get_cursor_info(), 箱));
		}

		/// <summary>原文(左)または訳文を次の文と連結する</summary>
		public void 次の文と連結(bool is原文)
		{
			int cur = 対訳.Current;
			// Needs a following row, so cur must be below Length - 1.
			if (cur < 0 || cur >= 対訳.Length - 1) return;
			CursorInfo before = actionManager.cursor_before;
			用語対 yg = 対訳.対訳(cur);
			int cut = 通し番号なし(is原文 ? yg.原語 : yg.訳語).Length;
			int cut2 = yg.拡張 == null ? 0 : yg.拡張.Length;
			if (is原文) 対訳.左連結2(); else 対訳.右連結2();
			文書を表示();
			actionManager.push(new Action後連結(cur, this, actionManager, 対訳, is原文, cut, cut2,
				actionManager.get_string_info(), before, actionManager.get_cursor_info(), 箱));
		}

		/// <summary>原文(左)または訳文をカーソル位置で二つに分ける</summary>
		public void カーソル位置で分割(bool is原文)
		{
			int cur = 対訳.Current;
			if (cur < 0 || cur >= 対訳.Length) return;
			CursorInfo before = actionManager.cursor_before;
			RichTextBox box = is原文 ? (RichTextBox)原文 : 訳文;
			int ix = box.SelectionStart;
			string text = 通し番号なし(box.Text);
			// True when a space sits just before or at the cursor. "ab cd" with ix 3 checks
			// text[2] and gives true.
			bool has_space = (ix > 0 && ix <= text.Length && text[ix - 1] == ' ') || (ix < text.Length && text[ix] == ' ');
			if (is原文) 対訳.左分割(ix); else 対訳.右分割(ix, false);
			文書を表示();
			actionManager.push(new Action二分割(this, actionManager, 対訳, is原文, ix, cur, has_space,
				actionManager.get_string_info(), before, actionManager.get_cursor_info(), 箱));
		}

		public void 原文と訳文を入れ換え()
		{
			if (対訳.Length == 0) return;
			CursorInfo before = actionManager.cursor_before;
			// Swaps the whole document, not only the current row.
			対訳.監修対訳.Reverse(this);
			文書を表示();
			actionManager.push(new Action入れ替え(this, actionManager, 対訳, 対訳.Current,
				actionManager.get_string_info(), before, actionManager.get_cursor_info(), 箱));
		}

		public void この原文を訳文へコピー()
		{
			用語対 yg = 対訳.対訳(対訳.Current);
			if (yg == null) return;
			CursorInfo before = actionManager.cursor_before;
			string old = yg.訳語;
			yg.訳語 = yg.原語;
			対訳.dirty = true;
			文書を表示();
			actionManager.push(new Action一文コピー(this, actionManager, old, yg.訳語, 対訳, 対訳.Current,
				actionManager.get_string_info(), before, actionManager.get_cursor_info(), 箱));
		}

		public void すべての原文を訳文へコピー()
		{
			if (対訳.Length == 0) return;
			CursorInfo before = actionManager.cursor_before;
			用語対[] all = 対訳.監修対訳.用語対集;
			string[] 前 = new string[対訳.Length], 後 = new string[対訳.Length];
			for (int i = 0; i < 対訳.Length; i++)
			{
				前[i] = all[i].訳語;
				後[i] = all[i].訳語 = all[i].原語;
			}
			対訳.dirty = true;
			文書を表示();
			actionManager.push(new Action原文から訳文へコピー(actionManager, 前, 後, this, all, 対訳, 対訳.Current,
				actionManager.get_string_info(), before, actionManager.get_cursor_info(), 箱));
		}

		/// <summary>統一用語集の用語をすべての訳文で置き換える。mode は ReplaceStyle の 0/1/2、負なら何もしない</summary>
		public int 統一語一斉置換(int mode)
		{
			if (mode < 0 || 対訳.Length == 0) return 0;
			CursorInfo before = actionManager.cursor_before;
			int cur = 対訳.Current, n = 0;
			用語対[] all = 対訳.監修対訳.用語対集;
			string[] 前 = new string[対訳.Length], 後 = new string[対訳.Length];
			for (int i = 0; i < 対訳.Length; i++)
			{
				// Each row is loaded into 原文Text and 訳文Text, since 着色法を用いて置換 works on the current
				// texts. Current is restored afterward.
				対訳.Current = i;
				対訳.原文Text = all[i].原語;
				対訳.訳文Text = all[i].訳語 == null ? "" : all[i].訳語;
				string r = 対訳.着色法を用いて置換(mode, iniFile.SUBSTITUTION_PROLOG, iniFile.SUBSTITUTION_SEPALOG, iniFile.SUBSTITUTION_EPILOG);
				// Only changed rows are counted and stored; 前 and 後 stay null elsewhere.
				if (r != all[i].訳語)
				{
					前[i] = all[i].訳語;
					後[i] = all[i].訳語 = r;
					n++;
				}
			}
			対訳.Current = cur;
			if (n > 0) 対訳.dirty = true;
			文書を表示();
			// No undo entry is pushed when nothing changed.
			if (n > 0)
				actionManager.push(new Action統一語一斉置換(actionManager, 前, 後, all, this, 対訳,
					actionManager.get_string_info(), before, actionManager.get_cursor_info(), 箱));
			return n;
		}

		/// <summary>訳文だけのファイルを今の対訳の訳文の列に読み込む</summary>
		public bool 訳文の読み込み(string fName)
		{
			CursorInfo before = actionManager.cursor_before;
			cBasic用語集 byg = 対訳.監修対訳;
			int cur = 対訳.Current;
			int n0 = byg.Length;
			// Snapshot taken before loading, since the row count can change (n0 before, n1 after).
			string[] 原0 = new string[n0], 訳0 = new string[n0], 拡0 = new string[n0];
			for (int i = 0; i < n0; i++) { 原0[i] = byg.用語対集[i].原語; 訳0[i] = byg.用語対集[i].訳語; 拡0[i] = byg.用語対集[i].拡張; }
			// Uses UTF-8 when the document has no encoding yet.
			if (byg.enc == null) byg.enc = System.Text.Encoding.UTF8;
			// On failure the view is reset and nothing is recorded.
			if (!対訳.訳文加工読み込み(fName, byg, this)) { 文書を表示(); return false; }
			int n1 = byg.Length;
			string[] 原1 = new string[n1], 訳1 = new string[n1], 拡1 = new string[n1];
			for (int i = 0; i < n1; i++) { 原1[i] = byg.用語対集[i].原語; 訳1[i] = byg.用語対集[i].訳語; 拡1[i] = byg.用語対集[i].拡張; }
			// After loading, display starts from row 0.
			対訳.Current = 0;
			文書を表示();
			actionManager.push(new Action訳文読み込み(actionManager, byg, 原0, 原1, 訳0, 訳1, 拡0, 拡1, byg.用語対集, this, 対訳, cur, n0, n1,
				actionManager.get_string_info(), before, actionManager.get_cursor_info(), 箱));
			return true;
		}

		private void menuJoinSrc_Click(object sender, EventArgs e) { 前の文と連結(true); }
		private void menuJoinDst_Click(object sender, EventArgs e) { 前の文と連結(false); }
		private void menuJoinNextSrc_Click(object sender, EventArgs e) { 次の文と連結(true); }
		private void menuJoinNextDst_Click(object sender, EventArgs e) { 次の文と連結(false); }
		private void menuSplitSrc_Click(object sender, EventArgs e) { カーソル位置で分割(true); }
		private void menuSplitDst_Click(object sender, EventArgs e) { カーソル位置で分割(false); }
		private void menuReverse_Click(object sender, EventArgs e) { 原文と訳文を入れ換え(); }
		private void menuCopyOne_Click(object sender, EventArgs e) { この原文を訳文へコピー(); }
		private void menuCopyAllSrc_Click(object sender, EventArgs e) { すべての原文を訳文へコピー(); }
		private void menuBatchReplace_Click(object sender, EventArgs e) { 統一語一斉置換(new ReplaceStyle().置換方法の取得(this)); }

		private void menuLoadTranslation_Click(object sender, EventArgs e)
		{
			openFileDialog1.Title = "訳文の読み込み";
			openFileDialog1.Filter = "text files (*.txt)|*.txt|All files (*.*)|*.*";
			if (openFileDialog1.ShowDialog(this) == DialogResult.OK) 訳文の読み込み(openFileDialog1.FileName);
		}
		#endregion

		#region 検索と置換
		/// <summary>次を検索して、見つかった文の該当部分を選ぶ。見つかれば true</summary>
		public bool 次を検索()
		{
			int r = 訳文置換.次を検索();
			// 1 means found, 2 means the end of the document was reached, and anything else means
			// not found.
			if (r != 1)
			{
				Reps.globalReps.Status.setLine(r == 2 ? "文書の最後まで検索しました。" : "見つかりませんでした。");
				return false;
			}
			対訳ローダ.c編集検索 es = 訳文置換.編集検索;
			int start = es.一致開始位置, length = es.一致長さ;
			対訳.ターゲット設定(es.文番号);
			追跡リセット();
			RichTextBox box = es.原文にあり ? (RichTextBox)原文 : 訳文;
			box.Focus();
			box.Select(start, length);
			return true;
		}

		/// <summary>見つかっている部分を置き換えて次を検索する</summary>
		public bool 置換して次へ()
		{
			対訳ローダ.c編集検索 es = 訳文置換.編集検索;
			if (訳文置換.get検索状態() > 0 && es.一致開始位置 >= 0 && es.文番号 < 対訳.Length)
			{
				CursorInfo before = actionManager.cursor_before;
				用語対 yg = 対訳.対訳(es.文番号);
				string old = es.原文にあり ? yg.原語 : yg.訳語;
				// Replaces only if the recorded match still fits the text; otherwise it just
				// searches again.
				if (es.一致開始位置 + es.一致長さ <= old.Length)
				{
					string 置換後 = this.置換後.Text;
					string neu = old.Substring(0, es.一致開始位置) + 置換後 + old.Substring(es.一致開始位置 + es.一致長さ);
					if (es.原文にあり) yg.原語 = neu; else yg.訳語 = neu;
					対訳.dirty = true;
					int line = es.文番号;
					es.一致長さ = 置換後.Length;
					訳文置換.UpdateHistory(訳文置換.AfterHistory, 置換後);
					訳文置換.リスト設定(this.置換後, 訳文置換.AfterHistory);
					RichTextBox box = es.原文にあり ? (RichTextBox)原文 : 訳文;
					string was = 置換前.Text;
					// The search runs before push, so the recorded after-state is the next match's
					// row.
					bool found = 次を検索();
					if (!found) 文書を表示();
					actionManager.push(new Action置換(this, actionManager, old, neu, 対訳, line, 対訳.Current, box,
						es.原文にあり ? (RichTextBox)原文 : 訳文, box == 原文, was, 置換後,
						actionManager.get_string_info(), before, actionManager.get_cursor_info(), 箱));
					return found;
				}
			}
			return 次を検索();
		}

		/// <summary>すべて置換する。置き換えた数を返す</summary>
		public int すべて置換()
		{
			CursorInfo before = actionManager.cursor_before;
			用語対[] all = 対訳.監修対訳.用語対集;
			int n = all.Length;
			string[] 原0 = new string[n], 訳0 = new string[n], 拡0 = new string[n];
			for (int i = 0; i < 対訳.Length; i++) { 原0[i] = all[i].原語; 訳0[i] = all[i].訳語; 拡0[i] = all[i].拡張; }
			bool swapped;
			int count = 訳文置換.全置換開始(out swapped);
			// If nothing was swapped, there is no undo entry and 0 is returned.
			if (!swapped) return 0;
			string[] 原1 = new string[n], 訳1 = new string[n], 拡1 = new string[n];
			for (int i = 0; i < 対訳.Length; i++)
			{
				// Unchanged entries are set to null so the action keeps only changed rows; 拡0 is
				// always null here.
				if (all[i].原語 != 原0[i]) 原1[i] = all[i].原語; else 原0[i] = null;
				if (all[i].訳語 != 訳0[i]) 訳1[i] = all[i].訳語; else 訳0[i] = null;
				拡0[i] = null;
			}
			// 0 is source only, 1 is translation only, 2 is both.
			int selection = srcOnly.Checked ? 0 : (dstOnly.Checked ? 1 : 2);
			文書を表示();
			actionManager.push(new Action全置換(actionManager, 原0, 原1, 拡0, 拡1, 訳0, 訳1, all, this, 対訳, 対訳.Current,
				置換前.Text, 置換後.Text, selection, actionManager.get_string_info(), before, actionManager.get_cursor_info(), 箱));
			return count;
		}

		private void 次検索_Click(object sender, EventArgs e) { 次を検索(); }
		private void 置換次_Click(object sender, EventArgs e) { 置換して次へ(); }
		private void 全置換_Click(object sender, EventArgs e) { すべて置換(); }
		#endregion

		#region 例文
		/// <summary>例文の欄に結果を出し、状態行に件数と最初の例文の出典を出す</summary>
		private void 例文を表示(c拡張用語集 結果, string[] files, string 見出し)
		{
			過去問.ファイル名を設定(files);
			過去問.Status文字列を設定(見出し);
			過去問.対訳設定(結果);
			// Only the source file of the first example is shown.
			Reps.globalReps.Status.setLine(見出し + (files != null && files.Length > 0 && files[0] != null ? "\r\n参考対訳の出典：" + files[0] : ""));
			例文原語.Focus();
		}

		private void 用例を表示(c例文を探せ 探せ, c拡張用語集 結果)
		{
			過去問.検索した単語を設定(探せ.周辺の単語);
			例文を表示(結果, 探せ._候補のファイル名, "用例「" + 探せ.検索対象の単語 + "」 " + (結果 == null ? 0 : 結果.Count) + "件");
		}

		/// <summary>カーソルの単語を含む参考対訳を、周辺の単語を多く共有する順(近郊)または文書順で出す</summary>
		public int 用例検索(bool 近郊)
		{
			既出文.検索のための本文設定(原文.Text, 原文.SelectionStart, 原文.SelectionStart, 原文.SelectedText);
			c拡張用語集 r = 近郊 ? 既出文.近郊絞込み(参考対訳集, -1) : 既出文.フラット絞込み(参考対訳集, -1);
			用例を表示(既出文, r);
			return r == null ? 0 : r.Count;
		}

		/// <summary>参考対訳の ix 番目の対を集め、それぞれの出典のファイル名を files に返す</summary>
		private c拡張用語集 参考対訳を集める(int[] ix, out string[] files)
		{
			c拡張用語集 found = new c拡張用語集(Reps.globalReps);
			// A null ix gives an empty result.
			files = new string[ix == null ? 0 : ix.Length];
			for (int i = 0; i < files.Length; i++)
			{
				found.append無差別(参考対訳集.get用語対(ix[i]));
				cBasic用語集 shelf = 参考対訳集.get用語集(ix[i]);
				files[i] = shelf == null ? null : shelf.saveFile;
			}
			return found;
		}

		private string[] 参考対訳の原文()
		{
			string[] s = new string[参考対訳集.Count];
			for (int i = 0; i < s.Length; i++) s[i] = 参考対訳集.get用語対(i).原語;
			return s;
		}

		/// <summary>カーソルの単語を語頭に含む参考対訳を文書順で出す(英語は語尾変化も、日本語はどこでも)</summary>
		public int 語頭の用例検索()
		{
			cStandByMe 探せ = new cStandByMe(7);
			探せ.検索のための本文設定(原文.Text, 原文.SelectionStart, 原文.SelectionStart, 原文.SelectedText);
			int[] ix = null;
			// Searched only when a target word was found; otherwise ix stays null and the result
			// is empty.
			if (探せ.検索対象の単語 != null)
			{
				探せ.検索条件設定(探せ.検索対象の単語);
				ix = 探せ.検索(探せ.検索対象の単語, 参考対訳集);
			}
			c拡張用語集 found = 参考対訳を集める(ix, out 探せ._候補のファイル名);
			用例を表示(探せ, found);
			return found.Count;
		}

		/// <summary>今の原文に似た文を参考対訳から探す</summary>
		public int 似た文の検索()
		{
			SentenceSearch ss = new SentenceSearch(原文.Text, 原文.SelectionStart, 原文.SelectionLength,
				c舞城.この文章に合ったwordBreakerの手配をお願いします(原文.Text), null);
			SentenceSearchResult[] r = ss.Evaluate(参考対訳の原文(), null);
			string[] files;
			c拡張用語集 found = 参考対訳を集める(Array.ConvertAll(r, x => x.Index), out files);
			例文を表示(found, files, "似た文 " + r.Length + "件");
			過去問.SentenceSearch = r;
			過去問.検索した単語を着色();
			return r.Length;
		}

		/// <summary>選んだ語句の前後の語が長く一致する文を参考対訳から探す</summary>
		public int フレーズ検索()
		{
			MultiEvaluator me = new MultiEvaluator(c舞城.この文章に合ったwordBreakerの手配をお願いします(原文.Text),
				原文.Text, 原文.SelectionStart, 原文.SelectionLength, 参考対訳の原文(), null, null);
			// A null Evals is treated as no results.
			MultiEvaluator.EvalPair[] evals = me.Evals ?? new MultiEvaluator.EvalPair[0];
			string[] files;
			c拡張用語集 found = 参考対訳を集める(Array.ConvertAll(evals, x => x.Index), out files);
			例文を表示(found, files, "フレーズ " + evals.Length + "件");
			過去問.Sentences = Array.ConvertAll(evals, x => x.Sentence);
			過去問.検索した単語を着色();
			return evals.Length;
		}

		private void 例文近郊_Click(object sender, EventArgs e) { 用例検索(true); }
		private void 例文フラット_Click(object sender, EventArgs e) { 用例検索(false); }
		private void 例文語頭_Click(object sender, EventArgs e) { 語頭の用例検索(); }
		private void 例文類似文_Click(object sender, EventArgs e) { 似た文の検索(); }
		private void 例文フレーズ_Click(object sender, EventArgs e) { フレーズ検索(); }
		private void 例文スクロール_Scroll(object sender, ScrollEventArgs e) { if (e.Type == ScrollEventType.EndScroll) 例文原語.Focus(); }
		#endregion

		#region ツールとダイアログ
		private void menuSelfCheck_Click(object sender, EventArgs e)
		{
			下タブ.SelectedTab = tab辞書Tool;
			辞書ツール.selfCheck(統一用語集);
		}

		private void menuOtherCheck_Click(object sender, EventArgs e)
		{
			下タブ.SelectedTab = tab辞書Tool;
			辞書ツール.otherCheck(統一用語集);
		}

		private void menuSplitFile_Click(object sender, EventArgs e)
		{
			new 原文と訳文.ProcessFile(this, Reps.globalReps, false).process();
		}

		private void menuOption_Click(object sender, EventArgs e)
		{
			OptionDialog dlg = OptionDialog.Instance;
			dlg.str原文Sample = 原文.Text;
			dlg.str訳文Sample = 訳文.Text;
			// Removed before adding so that opening the dialog again does not subscribe twice.
			// Removing an absent handler does nothing.
			dlg.btnFontClose_Delegate -= new OptionDialog.dgtFontClose(this.フォント適用);
			dlg.btnFontClose_Delegate += new OptionDialog.dgtFontClose(this.フォント適用);
			dlg.ShowDialog(this);
			対訳.置換確認モード();
		}

		private void menuNDC_Click(object sender, EventArgs e) { new NDCGUI(); }
		private void menuHelpFile_Click(object sender, EventArgs e) { ヘルプボタン.PerformClick(); }

		private void menuUsage_Click(object sender, EventArgs e)
		{
			// Created once and reused; Activate brings it to the front.
			if (usage == null) usage = new Usage(this);
			usage.Show();
			usage.Activate();
		}

		private void menuRegiLicense_Click(object sender, EventArgs e)
		{
			if (認証_Appli.Instance == null) { ライセンス情報なし("ライセンス登録"); return; }
			new Regi_License(this).ShowDialog(this);
		}

		private void menuFixUse_Click(object sender, EventArgs e) { ライセンス形態の変更(認証確認.ACTION.FIXUSE); }
		private void menuUnfixUse_Click(object sender, EventArgs e) { ライセンス形態の変更(認証確認.ACTION.UNFIXUSE); }

		/// <summary>ライセンス形態を変える。認証サーバーの返事は 認証_FixApp が知らせる</summary>
		private void ライセンス形態の変更(認証確認.ACTION action)
		{
			if (認証_FixApp.Instance == null) { ライセンス情報なし("ライセンス形態の変更"); return; }
			認証_FixApp.Instance.認証チェック(this, action);
		}

		private void ライセンス情報なし(string 操作)
		{
			MessageBox.Show(this, "ライセンス情報が正しくないため、" + 操作 + "はできません。", "lantatia", MessageBoxButtons.OK, MessageBoxIcon.Stop);
		}
		#endregion

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// Controls added later dock first. 状態表示, toolBar1 and 上パネル take the outer edges, and 下タブ,
		/// added first with Fill, gets what remains.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.mainMenu1 = new System.Windows.Forms.MainMenu(this.components);
			this.menuFile = new MenuItem(); this.menuNew = new MenuItem(); this.menuOpen = new MenuItem(); this.menuSave = new MenuItem();
			this.menuSaveAs = new MenuItem(); this.menuImport = new MenuItem(); this.menuLoadTranslation = new MenuItem();
			this.menuProjectOpen = new MenuItem(); this.menuProjectSave = new MenuItem(); this.menuProjectSaveAs = new MenuItem();
			this.menuSplitFile = new MenuItem(); this.menuExit = new MenuItem();
			this.menuSep1 = new MenuItem(); this.menuSep2 = new MenuItem(); this.menuSep3 = new MenuItem();
			this.menuEdit = new MenuItem(); this.menuUndo = new MenuItem(); this.menuRedo = new MenuItem(); this.menuCut = new MenuItem();
			this.menuCopy = new MenuItem(); this.menuCopyAll = new MenuItem(); this.menuPaste = new MenuItem(); this.menuSearch = new MenuItem();
			this.menuGoto = new MenuItem(); this.menuJoinSrc = new MenuItem(); this.menuJoinDst = new MenuItem(); this.menuJoinNextSrc = new MenuItem();
			this.menuJoinNextDst = new MenuItem(); this.menuSplitSrc = new MenuItem(); this.menuSplitDst = new MenuItem(); this.menuReverse = new MenuItem();
			this.menuCopyOne = new MenuItem(); this.menuCopyAllSrc = new MenuItem(); this.menuBatchReplace = new MenuItem(); this.menuTagDelete = new MenuItem();
			this.menuSep4 = new MenuItem(); this.menuSep5 = new MenuItem(); this.menuSep6 = new MenuItem();
			this.menuView = new MenuItem(); this.menuNext = new MenuItem(); this.menuPrev = new MenuItem(); this.menuNextCheck = new MenuItem();
			this.menuPrevCheck = new MenuItem(); this.menuRep0 = new MenuItem(); this.menuRep1 = new MenuItem(); this.menuRep2 = new MenuItem();
			this.menuFontL = new MenuItem(); this.menuFontM = new MenuItem(); this.menuFontS = new MenuItem(); this.menuCompress = new MenuItem();
			this.menuSep7 = new MenuItem(); this.menuSep8 = new MenuItem();
			this.menuGlossary = new MenuItem(); this.menuRegister = new MenuItem(); this.menuSelfCheck = new MenuItem();
			this.menuOtherCheck = new MenuItem(); this.menuSaveGlossary = new MenuItem();
			this.menuTools = new MenuItem(); this.menuToolFolder = new MenuItem(); this.menuTool1 = new MenuItem(); this.menuTool2 = new MenuItem();
			this.menuTool3 = new MenuItem(); this.menuTool4 = new MenuItem(); this.menuTool5 = new MenuItem();
			this.menuSettings = new MenuItem(); this.menuOption = new MenuItem(); this.menuNDC = new MenuItem();
			this.menuLicense = new MenuItem(); this.menuRegiLicense = new MenuItem(); this.menuFixUse = new MenuItem(); this.menuUnfixUse = new MenuItem();
			this.menuHelp = new MenuItem(); this.menuUsage = new MenuItem(); this.menuHelpFile = new MenuItem();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.ctxCut = new MenuItem(); this.ctxCopy = new MenuItem(); this.ctxCopyAll = new MenuItem(); this.ctxPaste = new MenuItem();
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.tbPrev = new ToolBarButton(); this.tbNext = new ToolBarButton(); this.tbSearch = new ToolBarButton();
			this.検索語 = new System.Windows.Forms.TextBox();
			this.上パネル = new Panel(); this.文パネル = new Panel(); this.文脈前パネル = new Panel(); this.文脈後パネル = new Panel(); this.右パネル = new Panel();
			this.前原文 = new RichTextBox(); this.前訳文 = new RichTextBox(); this.後原文 = new RichTextBox(); this.後訳文 = new RichTextBox();
			this.原文 = new srText(this, this.menuSearch, this.tbSearch);
			this.訳文 = new dsText(this);
			this.原稿スクロール = new VScrollBar();
			this.Report = new Label(); this.置換確認１ = new Label(); this.置換確認２ = new Label(); this.置換確認３ = new Label();
			this.原稿用語 = new Label(); this.対訳用語 = new Label(); this.強制終了表示 = new Label();
			this.強制終了バー = new ProgressBar();
			this.状態表示 = new System.Windows.Forms.TextBox();
			this.用語ScrollBar = new VScrollBar();
			this.用語リスト = new WordList(this.用語ScrollBar);
			this.即席原語 = new System.Windows.Forms.TextBox(); this.即席訳語 = new System.Windows.Forms.TextBox();
			this.コメント = new JamaicanInterfaces.CReferenceText();
			this.下タブ = new TabControl();
			this.tab用語表 = new TabPage(); this.tab辞書Tool = new TabPage(); this.tab例文 = new TabPage(); this.tab置換 = new TabPage(); this.tabコンビ = new TabPage();
			this.用語表パネル = new JamaicanInterfaces.MouseWheelControlablePanel();
			this.用語表スクロール = new VScrollBar();
			this.用語表原語 = new System.Windows.Forms.TextBox(); this.用語表訳語 = new System.Windows.Forms.TextBox(); this.用語表検索 = new System.Windows.Forms.TextBox();
			this.用語表検索go = new Button(); this.用語表全表示 = new Button(); this.用語表label = new Label();
			this.srcA = new Label(); this.srcB = new Label(); this.dstA = new Label(); this.dstB = new Label(); this.refFile = new Label();
			this.graveName = new Label(); this.OriginFileA = new Label(); this.OriginFileB = new Label(); this.検索中表示 = new Label();
			this.imperfNext = new Button(); this.imperfA = new Button(); this.importB = new Button(); this.imperfAB = new Button();
			this.DelChunkA = new Button(); this.DelChunkB = new Button(); this.selfCheckButton = new Button(); this.otherCheckButton = new Button();
			this.例文原語 = new prtext(this); this.例文訳語 = new prtext(this); this.例文スクロール = new HScrollBar();
			this.例文近郊 = new Button(); this.例文フラット = new Button(); this.例文語頭 = new Button(); this.例文類似文 = new Button(); this.例文フレーズ = new Button();
			this.ヘルプボタン = new Button();
			this.置換後 = new ComboBox(); this.置換前 = new ComboBox();
			this.次検索 = new Button(); this.置換次 = new Button(); this.全置換 = new Button();
			this.dstOnly = new RadioButton(); this.srcOnly = new RadioButton(); this.BothSrcDst = new RadioButton();
			this.ignoreTail = new CheckBox(); this.CaseSensitive = new CheckBox(); this.UseWild = new CheckBox(); this.useRegular = new CheckBox();
			this.コンビ入力 = new System.Windows.Forms.TextBox(); this.コンビ結果 = new ListBox(); this.コンビクリア = new Button();
			this.openFileDialog1 = new OpenFileDialog();
			this.saveFileDialog1 = new SaveFileDialog();
			this.SuspendLayout();
			//
			// mainMenu1
			//
			this.mainMenu1.MenuItems.AddRange(new MenuItem[] {
				this.menuFile, this.menuEdit, this.menuView, this.menuGlossary, this.menuTools, this.menuSettings, this.menuLicense, this.menuHelp});
			this.menuFile.Text = "ファイル(&F)";
			this.menuFile.MenuItems.AddRange(new MenuItem[] {
				this.menuNew, this.menuOpen, this.menuSave, this.menuSaveAs, this.menuSep1, this.menuImport, this.menuLoadTranslation,
				this.menuSplitFile, this.menuSep2, this.menuProjectOpen, this.menuProjectSave, this.menuProjectSaveAs, this.menuSep3, this.menuExit});
			this.menuNew.Text = "新規作成(&N)"; this.menuNew.Shortcut = Shortcut.CtrlN; this.menuNew.Click += new EventHandler(this.menuNew_Click);
			this.menuOpen.Text = "対訳を開く(&O)..."; this.menuOpen.Shortcut = Shortcut.CtrlO; this.menuOpen.Click += new EventHandler(this.menuOpen_Click);
			this.menuSave.Text = "上書き保存(&S)"; this.menuSave.Shortcut = Shortcut.CtrlS; this.menuSave.Click += new EventHandler(this.menuSave_Click);
			this.menuSaveAs.Text = "名前を付けて保存(&A)..."; this.menuSaveAs.Click += new EventHandler(this.menuSaveAs_Click);
			this.menuSep1.Text = "-"; this.menuSep2.Text = "-"; this.menuSep3.Text = "-";
			this.menuImport.Text = "原稿のみの読み込み(&I)..."; this.menuImport.Click += new EventHandler(this.menuImport_Click);
			this.menuLoadTranslation.Text = "訳文の読み込み(&T)..."; this.menuLoadTranslation.Click += new EventHandler(this.menuLoadTranslation_Click);
			this.menuSplitFile.Text = "テキストを文に分割(&D)..."; this.menuSplitFile.Click += new EventHandler(this.menuSplitFile_Click);
			this.menuProjectOpen.Text = "リファレンス構成を開く(&R)..."; this.menuProjectOpen.Click += new EventHandler(this.menuProjectOpen_Click);
			this.menuProjectSave.Text = "リファレンス構成を保存"; this.menuProjectSave.Click += new EventHandler(this.menuProjectSave_Click);
			this.menuProjectSaveAs.Text = "リファレンス構成を名前を付けて保存..."; this.menuProjectSaveAs.Click += new EventHandler(this.menuProjectSaveAs_Click);
			this.menuExit.Text = "終了(&X)"; this.menuExit.Click += new EventHandler(this.menuExit_Click);
			this.menuEdit.Text = "編集(&E)";
			this.menuEdit.Popup += new EventHandler(this.menuEdit_Popup);
			this.menuEdit.MenuItems.AddRange(new MenuItem[] {
				this.menuUndo, this.menuRedo, this.menuSep4, this.menuCut, this.menuCopy, this.menuCopyAll, this.menuPaste, this.menuSep5,
				this.menuSearch, this.menuGoto, this.menuSep6, this.menuJoinSrc, this.menuJoinDst, this.menuJoinNextSrc, this.menuJoinNextDst,
				this.menuSplitSrc, this.menuSplitDst, this.menuReverse, this.menuCopyOne, this.menuCopyAllSrc, this.menuBatchReplace, this.menuTagDelete});
			this.menuUndo.Text = "元に戻す(&U)"; this.menuUndo.Shortcut = Shortcut.CtrlZ; this.menuUndo.Click += new EventHandler(this.menuUndo_Click);
			this.menuRedo.Text = "やり直し(&R)"; this.menuRedo.Shortcut = Shortcut.CtrlY; this.menuRedo.Click += new EventHandler(this.menuRedo_Click);
			this.menuSep4.Text = "-"; this.menuSep5.Text = "-"; this.menuSep6.Text = "-";
			this.menuCut.Text = "切り取り(&T)"; this.menuCut.Shortcut = Shortcut.CtrlX;
			this.menuCopy.Text = "コピー(&C)"; this.menuCopy.Shortcut = Shortcut.CtrlC;
			this.menuCopyAll.Text = "すべてコピー(&L)";
			this.menuPaste.Text = "貼り付け(&P)"; this.menuPaste.Shortcut = Shortcut.CtrlV;
			this.menuSearch.Text = "文の検索(&F)"; this.menuSearch.Shortcut = Shortcut.CtrlF; this.menuSearch.Click += new EventHandler(this.menuSearch_Click);
			this.menuGoto.Text = "行移動(&G)..."; this.menuGoto.Shortcut = Shortcut.CtrlG; this.menuGoto.Click += new EventHandler(this.menuGoto_Click);
			this.menuJoinSrc.Text = "原文を前の文と連結"; this.menuJoinSrc.Click += new EventHandler(this.menuJoinSrc_Click);
			this.menuJoinDst.Text = "訳文を前の文と連結"; this.menuJoinDst.Click += new EventHandler(this.menuJoinDst_Click);
			this.menuJoinNextSrc.Text = "原文を次の文と連結"; this.menuJoinNextSrc.Click += new EventHandler(this.menuJoinNextSrc_Click);
			this.menuJoinNextDst.Text = "訳文を次の文と連結"; this.menuJoinNextDst.Click += new EventHandler(this.menuJoinNextDst_Click);
			this.menuSplitSrc.Text = "原文をカーソル位置で分割"; this.menuSplitSrc.Click += new EventHandler(this.menuSplitSrc_Click);
			this.menuSplitDst.Text = "訳文をカーソル位置で分割"; this.menuSplitDst.Click += new EventHandler(this.menuSplitDst_Click);
			this.menuReverse.Text = "原文と訳文を入れ換え"; this.menuReverse.Click += new EventHandler(this.menuReverse_Click);
			this.menuCopyOne.Text = "この原文を訳文へコピー"; this.menuCopyOne.Click += new EventHandler(this.menuCopyOne_Click);
			this.menuCopyAllSrc.Text = "すべての原文を訳文へコピー"; this.menuCopyAllSrc.Click += new EventHandler(this.menuCopyAllSrc_Click);
			this.menuBatchReplace.Text = "統一用語の一斉置換..."; this.menuBatchReplace.Click += new EventHandler(this.menuBatchReplace_Click);
			this.menuTagDelete.Text = "タグの一斉削除"; this.menuTagDelete.Click += new EventHandler(this.menuTagDelete_Click);
			this.menuView.Text = "表示(&V)";
			this.menuView.MenuItems.AddRange(new MenuItem[] {
				this.menuNext, this.menuPrev, this.menuNextCheck, this.menuPrevCheck, this.menuSep7, this.menuRep0, this.menuRep1, this.menuRep2,
				this.menuSep8, this.menuFontL, this.menuFontM, this.menuFontS, this.menuCompress});
			this.menuNext.Text = "次の文"; this.menuNext.Shortcut = Shortcut.AltDownArrow; this.menuNext.Click += new EventHandler(this.menuNext_Click);
			this.menuPrev.Text = "前の文"; this.menuPrev.Shortcut = Shortcut.AltUpArrow; this.menuPrev.Click += new EventHandler(this.menuPrev_Click);
			this.menuNextCheck.Text = "訳語の抜けた次の文"; this.menuNextCheck.Shortcut = Shortcut.F4; this.menuNextCheck.Click += new EventHandler(this.menuNextCheck_Click);
			this.menuPrevCheck.Text = "訳語の抜けた前の文"; this.menuPrevCheck.Shortcut = Shortcut.ShiftF4; this.menuPrevCheck.Click += new EventHandler(this.menuPrevCheck_Click);
			this.menuSep7.Text = "-"; this.menuSep8.Text = "-";
			this.menuRep0.Text = "置換部分をそのまま表示"; this.menuRep0.RadioCheck = true; this.menuRep0.Checked = true; this.menuRep0.Click += new EventHandler(this.menuRep_Click);
			this.menuRep1.Text = "置換部分の記号だけ置き換えて表示"; this.menuRep1.RadioCheck = true; this.menuRep1.Click += new EventHandler(this.menuRep_Click);
			this.menuRep2.Text = "置換部分を隠して表示"; this.menuRep2.RadioCheck = true; this.menuRep2.Click += new EventHandler(this.menuRep_Click);
			this.menuFontL.Text = "文字 大"; this.menuFontL.RadioCheck = true; this.menuFontL.Click += new EventHandler(this.menuFont_Click);
			this.menuFontM.Text = "文字 中"; this.menuFontM.RadioCheck = true; this.menuFontM.Click += new EventHandler(this.menuFont_Click);
			this.menuFontS.Text = "文字 小"; this.menuFontS.RadioCheck = true; this.menuFontS.Click += new EventHandler(this.menuFont_Click);
			this.menuCompress.Text = "重複行の数え上げ(圧縮率)"; this.menuCompress.Click += new EventHandler(this.menuCompress_Click);
			this.menuGlossary.Text = "用語集(&G)";
			this.menuGlossary.MenuItems.AddRange(new MenuItem[] { this.menuRegister, this.menuSelfCheck, this.menuOtherCheck, this.menuSaveGlossary });
			this.menuRegister.Text = "選んだ用語を登録"; this.menuRegister.Click += new EventHandler(this.menuRegister_Click);
			this.menuSelfCheck.Text = "統一用語集の自己チェック"; this.menuSelfCheck.Click += new EventHandler(this.menuSelfCheck_Click);
			this.menuOtherCheck.Text = "他の用語集とのチェック..."; this.menuOtherCheck.Click += new EventHandler(this.menuOtherCheck_Click);
			this.menuSaveGlossary.Text = "統一用語集を保存"; this.menuSaveGlossary.Click += new EventHandler(this.menuSaveGlossary_Click);
			this.menuTools.Text = "ツール(&T)";
			this.menuTools.MenuItems.AddRange(new MenuItem[] { this.menuToolFolder, this.menuTool1, this.menuTool2, this.menuTool3, this.menuTool4, this.menuTool5 });
			this.menuSettings.Text = "設定(&S)";
			this.menuSettings.MenuItems.AddRange(new MenuItem[] { this.menuOption, this.menuNDC });
			this.menuOption.Text = "オプション(&O)..."; this.menuOption.Click += new EventHandler(this.menuOption_Click);
			this.menuNDC.Text = "NDC分類(&N)..."; this.menuNDC.Click += new EventHandler(this.menuNDC_Click);
			this.menuLicense.Text = "ライセンス(&L)";
			this.menuLicense.MenuItems.AddRange(new MenuItem[] { this.menuRegiLicense, this.menuFixUse, this.menuUnfixUse });
			this.menuRegiLicense.Text = "ライセンス登録(&R)..."; this.menuRegiLicense.Click += new EventHandler(this.menuRegiLicense_Click);
			this.menuFixUse.Text = "このPCに固定して使う(&F)"; this.menuFixUse.Click += new EventHandler(this.menuFixUse_Click);
			this.menuUnfixUse.Text = "固定を解除する(&U)"; this.menuUnfixUse.Click += new EventHandler(this.menuUnfixUse_Click);
			this.menuHelp.Text = "ヘルプ(&H)";
			this.menuHelp.MenuItems.AddRange(new MenuItem[] { this.menuUsage, this.menuHelpFile });
			this.menuUsage.Text = "使い方(&U)"; this.menuUsage.Click += new EventHandler(this.menuUsage_Click);
			this.menuHelpFile.Text = "ヘルプ(&H)"; this.menuHelpFile.Click += new EventHandler(this.menuHelpFile_Click);
			this.contextMenu1.MenuItems.AddRange(new MenuItem[] { this.ctxCut, this.ctxCopy, this.ctxCopyAll, this.ctxPaste });
			this.ctxCut.Text = "切り取り"; this.ctxCopy.Text = "コピー"; this.ctxCopyAll.Text = "すべてコピー"; this.ctxPaste.Text = "貼り付け";
			//
			// toolBar1
			//
			this.toolBar1.Buttons.AddRange(new ToolBarButton[] { this.tbPrev, this.tbNext, this.tbSearch });
			this.toolBar1.Dock = DockStyle.Top;
			this.toolBar1.ShowToolTips = true;
			this.toolBar1.TextAlign = ToolBarTextAlign.Right;
			this.toolBar1.ButtonClick += new ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
			this.toolBar1.MouseEnter += new EventHandler(this.toolBar1_MouseEnter);
			this.toolBar1.GotFocus += new EventHandler(this.toolBar1_GotFocus);
			this.tbPrev.Text = "前の文"; this.tbNext.Text = "次の文"; this.tbSearch.Text = "検索";
			//
			// 上パネル: 検索語, 状態表示
			//
			this.上パネル.Dock = DockStyle.Top; this.上パネル.Height = 24;
			this.上パネル.Controls.Add(this.ヘルプボタン);
			this.上パネル.Controls.Add(this.強制終了バー);
			this.上パネル.Controls.Add(this.強制終了表示);
			this.上パネル.Controls.Add(this.検索語);
			this.検索語.Dock = DockStyle.Left; this.検索語.Width = 300; this.検索語.Name = "検索語";
			this.検索語.KeyDown += new KeyEventHandler(this.検索語_KeyDown);
			this.強制終了表示.Dock = DockStyle.Left; this.強制終了表示.Width = 200; this.強制終了表示.Visible = false;
			this.強制終了表示.ForeColor = Color.Red; this.強制終了表示.TextAlign = ContentAlignment.MiddleLeft;
			this.強制終了バー.Dock = DockStyle.Left; this.強制終了バー.Width = 150; this.強制終了バー.Visible = false;
			this.ヘルプボタン.Dock = DockStyle.Right; this.ヘルプボタン.Width = 60; this.ヘルプボタン.Text = "ヘルプ";
			this.状態表示.Dock = DockStyle.Bottom; this.状態表示.Multiline = true; this.状態表示.ReadOnly = true; this.状態表示.Height = 40;
			this.状態表示.Name = "状態表示";
			//
			// 右パネル: 参考用語リスト
			//
			this.右パネル.Dock = DockStyle.Right; this.右パネル.Width = 260;
			this.右パネル.Controls.Add(this.用語リスト);
			this.用語リスト.Dock = DockStyle.Fill; this.用語リスト.BackColor = Color.White;
			this.用語リスト.Controls.Add(this.用語ScrollBar);
			this.用語リスト.Controls.Add(this.即席原語);
			this.用語リスト.Controls.Add(this.即席訳語);
			this.用語ScrollBar.Dock = DockStyle.Right;
			this.用語ScrollBar.ValueChanged += new EventHandler(this.用語ScrollBar_ValueChanged);
			this.用語リスト.Paint += new PaintEventHandler(this.用語リスト_Paint);
			this.用語リスト.Resize += new EventHandler(this.用語リスト_Resize);
			this.用語リスト.DoubleClick += new EventHandler(this.用語リスト_DoubleClick);
			this.即席原語.Visible = false; this.即席訳語.Visible = false;
			this.即席原語.KeyDown += new KeyEventHandler(this.即席_KeyDown);
			this.即席訳語.KeyDown += new KeyEventHandler(this.即席_KeyDown);
			//
			// 文脈前パネル
			//
			this.文脈前パネル.Dock = DockStyle.Top; this.文脈前パネル.Height = 90;
			this.文脈前パネル.Controls.Add(this.前訳文);
			this.文脈前パネル.Controls.Add(this.前原文);
			this.前原文.Dock = DockStyle.Left; this.前原文.Width = 330; this.前原文.ReadOnly = true; this.前原文.BackColor = Color.WhiteSmoke;
			this.前訳文.Dock = DockStyle.Fill; this.前訳文.ReadOnly = true; this.前訳文.BackColor = Color.WhiteSmoke;
			//
			// 文パネル
			//
			this.文パネル.Dock = DockStyle.Top; this.文パネル.Height = 130;
			this.文パネル.Controls.Add(this.訳文);
			this.文パネル.Controls.Add(this.原文);
			this.文パネル.Controls.Add(this.原稿スクロール);
			this.文パネル.Controls.Add(this.Report);
			this.原文.Dock = DockStyle.Left; this.原文.Width = 330; this.原文.Name = "原文"; this.原文.HideSelection = false;
			this.訳文.Dock = DockStyle.Fill; this.訳文.Name = "訳文"; this.訳文.HideSelection = false;
			this.原文.KeyDown += new KeyEventHandler(this.文_KeyDown);
			this.訳文.KeyDown += new KeyEventHandler(this.文_KeyDown);
			this.原文.TextChanged += new EventHandler(this.原文_TextChanged);
			this.訳文.TextChanged += new EventHandler(this.訳文_TextChanged);
			this.原稿スクロール.Dock = DockStyle.Right; this.原稿スクロール.LargeChange = 1;
			this.原稿スクロール.ValueChanged += new EventHandler(this.原稿スクロール_ValueChanged);
			this.Report.Dock = DockStyle.Bottom; this.Report.Height = 16;
			this.Report.Controls.Add(this.置換確認１); this.Report.Controls.Add(this.置換確認２); this.Report.Controls.Add(this.置換確認３);
			this.Report.Controls.Add(this.原稿用語); this.Report.Controls.Add(this.対訳用語);
			this.置換確認１.Visible = this.置換確認２.Visible = this.置換確認３.Visible = false;
			this.原稿用語.Left = 0; this.原稿用語.Width = 300; this.原稿用語.ForeColor = Color.Blue; this.原稿用語.Visible = false;
			this.対訳用語.Left = 330; this.対訳用語.Width = 300; this.対訳用語.ForeColor = Color.Blue; this.対訳用語.Visible = false;
			//
			// 文脈後パネル
			//
			this.文脈後パネル.Dock = DockStyle.Top; this.文脈後パネル.Height = 80;
			this.文脈後パネル.Controls.Add(this.後訳文);
			this.文脈後パネル.Controls.Add(this.後原文);
			this.後原文.Dock = DockStyle.Left; this.後原文.Width = 330; this.後原文.ReadOnly = true; this.後原文.BackColor = Color.WhiteSmoke;
			this.後訳文.Dock = DockStyle.Fill; this.後訳文.ReadOnly = true; this.後訳文.BackColor = Color.WhiteSmoke;
			//
			// コメント
			//
			this.コメント.Dock = DockStyle.Top; this.コメント.Height = 70;
			//
			// 下タブ
			//
			this.下タブ.Dock = DockStyle.Fill;
			this.下タブ.Controls.AddRange(new Control[] { this.tab用語表, this.tab例文, this.tab置換, this.tab辞書Tool, this.tabコンビ });
			this.tab用語表.Text = "統一用語"; this.tab例文.Text = "例文"; this.tab置換.Text = "検索と置換";
			this.tab辞書Tool.Text = "用語集チェック"; this.tabコンビ.Text = "得意のコンビ";
			// 統一用語表
			this.tab用語表.Controls.Add(this.用語表パネル);
			this.用語表パネル.Dock = DockStyle.Fill; this.用語表パネル.BackColor = Color.White;
			this.用語表パネル.Controls.AddRange(new Control[] { this.用語表スクロール, this.用語表原語, this.用語表訳語, this.用語表検索,
				this.用語表検索go, this.用語表全表示, this.用語表label });
			this.用語表スクロール.Top = 0;
			this.用語表原語.Visible = false; this.用語表訳語.Visible = false;
			this.用語表検索.Width = 160; this.用語表検索.Name = "用語表検索";
			this.用語表検索go.Text = "検索"; this.用語表検索go.Width = 50;
			this.用語表全表示.Text = "全表示"; this.用語表全表示.Width = 60;
			this.用語表label.Text = "絞込み"; this.用語表label.Width = 50;
			this.用語表パネル.Paint += new PaintEventHandler(this.用語表パネル_Paint);
			this.用語表パネル.MouseDown += new MouseEventHandler(this.用語表パネル_MouseDown);
			this.用語表パネル.MouseWheel += new MouseEventHandler(this.用語表パネル_MouseWheel);
			this.用語表パネル.Resize += new EventHandler(this.用語表パネル_Resize);
			this.用語表スクロール.ValueChanged += new EventHandler(this.用語表スクロール_ValueChanged);
			this.用語表原語.KeyDown += new KeyEventHandler(this.用語表_KeyDown);
			this.用語表訳語.KeyDown += new KeyEventHandler(this.用語表_KeyDown);
			// 例文
			this.tab例文.Controls.AddRange(new Control[] { this.例文訳語, this.例文原語, this.例文スクロール, this.例文近郊, this.例文フラット, this.例文語頭, this.例文類似文, this.例文フレーズ });
			this.例文原語.SetBounds(0, 28, 330, 80); this.例文原語.ReadOnly = true;
			this.例文訳語.SetBounds(334, 28, 330, 80); this.例文訳語.ReadOnly = true;
			this.例文スクロール.SetBounds(0, 110, 664, 16);
			this.例文近郊.SetBounds(0, 2, 110, 24); this.例文近郊.Text = "用例(近い順)";
			this.例文フラット.SetBounds(112, 2, 110, 24); this.例文フラット.Text = "用例(文書順)";
			this.例文語頭.SetBounds(224, 2, 110, 24); this.例文語頭.Text = "用例(語頭)";
			this.例文類似文.SetBounds(336, 2, 110, 24); this.例文類似文.Text = "似た文";
			this.例文フレーズ.SetBounds(448, 2, 110, 24); this.例文フレーズ.Text = "フレーズ";
			this.例文語頭.Click += new EventHandler(this.例文語頭_Click);
			this.例文近郊.Click += new EventHandler(this.例文近郊_Click);
			this.例文フラット.Click += new EventHandler(this.例文フラット_Click);
			this.例文類似文.Click += new EventHandler(this.例文類似文_Click);
			this.例文フレーズ.Click += new EventHandler(this.例文フレーズ_Click);
			this.例文スクロール.Scroll += new ScrollEventHandler(this.例文スクロール_Scroll);
			// 検索と置換
			this.tab置換.Controls.AddRange(new Control[] { this.置換前, this.置換後, this.次検索, this.置換次, this.全置換, this.srcOnly, this.dstOnly,
				this.BothSrcDst, this.ignoreTail, this.CaseSensitive, this.UseWild, this.useRegular });
			this.置換前.SetBounds(4, 4, 250, 20); this.置換後.SetBounds(4, 30, 250, 20);
			this.次検索.SetBounds(260, 4, 100, 22); this.次検索.Text = "次を検索";
			this.置換次.SetBounds(260, 30, 100, 22); this.置換次.Text = "置換して次へ";
			this.全置換.SetBounds(364, 30, 100, 22); this.全置換.Text = "すべて置換";
			this.srcOnly.SetBounds(4, 56, 80, 20); this.srcOnly.Text = "原文";
			this.dstOnly.SetBounds(86, 56, 80, 20); this.dstOnly.Text = "訳文"; this.dstOnly.Checked = true;
			this.BothSrcDst.SetBounds(168, 56, 80, 20); this.BothSrcDst.Text = "両方";
			this.ignoreTail.SetBounds(4, 80, 110, 20); this.ignoreTail.Text = "語尾変化";
			this.CaseSensitive.SetBounds(116, 80, 130, 20); this.CaseSensitive.Text = "大文字小文字を区別";
			this.UseWild.SetBounds(250, 80, 110, 20); this.UseWild.Text = "ワイルドカード";
			this.useRegular.SetBounds(364, 80, 110, 20); this.useRegular.Text = "正規表現";
			this.次検索.Click += new EventHandler(this.次検索_Click);
			this.置換次.Click += new EventHandler(this.置換次_Click);
			this.全置換.Click += new EventHandler(this.全置換_Click);
			// 用語集チェック
			this.tab辞書Tool.Controls.AddRange(new Control[] { this.selfCheckButton, this.otherCheckButton, this.refFile, this.srcA, this.dstA,
				this.OriginFileA, this.srcB, this.dstB, this.OriginFileB, this.imperfNext, this.imperfA, this.importB, this.imperfAB,
				this.DelChunkA, this.DelChunkB, this.graveName, this.検索中表示 });
			this.selfCheckButton.SetBounds(4, 4, 120, 22); this.selfCheckButton.Text = "自己チェック";
			this.otherCheckButton.SetBounds(128, 4, 120, 22); this.otherCheckButton.Text = "他とチェック...";
			this.refFile.SetBounds(252, 4, 400, 20);
			this.srcA.SetBounds(4, 30, 200, 20); this.dstA.SetBounds(208, 30, 200, 20); this.OriginFileA.SetBounds(412, 30, 200, 20);
			this.srcB.SetBounds(4, 52, 200, 20); this.dstB.SetBounds(208, 52, 200, 20); this.OriginFileB.SetBounds(412, 52, 200, 20);
			this.imperfNext.SetBounds(4, 76, 100, 22); this.imperfNext.Text = "次の不全";
			this.imperfA.SetBounds(108, 76, 200, 22); this.importB.SetBounds(312, 76, 200, 22);
			this.imperfAB.SetBounds(108, 100, 200, 22);
			this.DelChunkA.SetBounds(312, 100, 150, 22); this.DelChunkB.SetBounds(466, 100, 150, 22);
			this.graveName.SetBounds(4, 148, 100, 20); this.graveName.AutoSize = true;
			this.検索中表示.SetBounds(4, 124, 200, 20); this.検索中表示.Text = "検索中...";
			this.selfCheckButton.Click += new EventHandler(this.menuSelfCheck_Click);
			this.otherCheckButton.Click += new EventHandler(this.menuOtherCheck_Click);
			// 得意のコンビ
			this.tabコンビ.Controls.AddRange(new Control[] { this.コンビ結果, this.コンビ入力, this.コンビクリア });
			this.コンビクリア.Text = "クリア"; this.コンビ入力.Name = "コンビ入力";
			this.tabコンビ.Resize += new EventHandler(this.tabコンビ_Resize);
			//
			// lantatia
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(960, 700);
			this.Controls.Add(this.下タブ);
			this.Controls.Add(this.コメント);
			this.Controls.Add(this.文脈後パネル);
			this.Controls.Add(this.文パネル);
			this.Controls.Add(this.文脈前パネル);
			this.Controls.Add(this.右パネル);
			this.Controls.Add(this.上パネル);
			this.Controls.Add(this.toolBar1);
			this.Controls.Add(this.状態表示);
			this.KeyPreview = true;
			this.Menu = this.mainMenu1;
			this.Name = "lantatia";
			this.Text = "lantatia";
			this.FormClosing += new FormClosingEventHandler(this.lantatia_Closing);
			this.ResumeLayout(false);
		}
		#endregion
	}
}

namespace ExceptionReporter {}
namespace UtilLib {}
namespace 拡がる対訳 {}
namespace sentence_breaker {}
