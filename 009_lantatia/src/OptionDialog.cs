/*
 * Options dialog kept as one shared instance that edits settings read from and written to the
 * c連想記憶 store (myMem), on font, substitution-marker and backup tabs. Text box and check box edits
 * go through AddOption into changeOption, keyed by control name. Font choices live in the per-size
 * labels and are collected into changeFont by RegiCurFontInfo. OK stores only the group that
 * belongs to the tab selected at that moment, and after a font save it raises the
 * btnFontClose_Delegate subscribers. Load builds the font lists, and each time the dialog hides,
 * VisibleChanged reloads the controls from myMem.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
namespace lantatia
{
	/// <summary>
	/// OptionDialog の概要の説明です。
	/// </summary>
	public class OptionDialog : System.Windows.Forms.Form
	{	
		#region --- メンバ変数ダヨ！ ---
		/// <summary>
		/// Shared settings store: the Init methods read its properties, and 登録 receives the
		/// collected change tables.
		/// </summary>
		private iniFile.c連想記憶 myMem = iniFile.c連想記憶.getInstance();
		/// <summary>
		/// Null until the first Load, which is why VisibleChanged checks it before touching the
		/// font controls.
		/// </summary>
		private FontManager _fontManager;
		private System.Windows.Forms.TabControl OptionTabs;
		private System.Windows.Forms.TabPage fontTab;
		private System.Windows.Forms.TabPage colorTab;
		private System.Windows.Forms.TabPage option_Replace;
		private System.Windows.Forms.Button Option_Cancel;
		private System.Windows.Forms.Button Option_OK;
		private System.Windows.Forms.Label Replace_AfterLabel;
		private System.Windows.Forms.Label Replace_BeforeLabel;
		private System.Windows.Forms.Label Replace_label2;
		private System.Windows.Forms.Label Replace_Caution;
		private System.Windows.Forms.Label Replace_Sample1;
		private System.Windows.Forms.Label Replace_Sample2;
		private System.Windows.Forms.Label Replace_Seperator;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
	
		/// <summary>
		/// Pending replace and backup edits. The key is the control's Name and the value is its
		/// text or "1"/"0"; the table is emptied after a save or on Cancel.
		/// </summary>
		private System.Collections.Hashtable changeOption =  new System.Collections.Hashtable();
		/// <summary>
		/// Filled only inside RegiCurFontInfo, and it must be empty on entry because Hashtable.Add
		/// throws on a duplicate key.
		/// </summary>
		private System.Collections.Hashtable changeFont = new System.Collections.Hashtable();
		
		private System.Windows.Forms.TextBox SUBSTITUTION_COLON;
		private System.Windows.Forms.TextBox SUBSTITUTION_EPILOG;
		private System.Windows.Forms.TextBox SUBSTITUTION_SEPALOG;
		private System.Windows.Forms.TextBox SUBSTITUTION_PROLOG;

		/// <summary>
		/// Subscribers are notified after font settings are saved from the font tab; add and remove
		/// are synchronized on this instance and edit the private delegate d.
		/// </summary>
		public event dgtFontClose btnFontClose_Delegate
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				d += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				d -= value;
			}
		}
		private System.Windows.Forms.TabPage backupTab;
		private System.Windows.Forms.CheckBox CONTAIN_TIME_IN_BACKUPFILENAME;
		private System.Windows.Forms.CheckBox CONTAIN_DATE_IN_BACKUPFILENAME;
		private System.Windows.Forms.CheckBox CREATE_BACKUP_FILE;

		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lblFntSSize;
		private System.Windows.Forms.Label lblFntMSize;
		private System.Windows.Forms.Label lblFntLSize;
		private System.Windows.Forms.Label lblFntSName;
		private System.Windows.Forms.Label lblFntMName;
		private System.Windows.Forms.Label lblFntLName;
		private System.Windows.Forms.RadioButton rdoFntS;
		private System.Windows.Forms.RadioButton rdoFntM;			
		private System.Windows.Forms.TextBox txtFntSize;
		private System.Windows.Forms.TextBox txtFntName;
		private System.Windows.Forms.Label lblFntSize;
		private System.Windows.Forms.RadioButton rdoFntL;
		private System.Windows.Forms.ListBox lstFntSize;
		private System.Windows.Forms.ListBox lstFntName;
		private System.Windows.Forms.Label lblFntName;
			
		private System.Windows.Forms.TextBox txtPV2;
		private System.Windows.Forms.TextBox txtPV1;
		private System.Windows.Forms.Label lblPV2;
		private System.Windows.Forms.Label lblPV1;
		private System.Windows.Forms.GroupBox gbPreview;
		
		// イベントハンドラ委譲
		public delegate void dgtFontClose();
		private dgtFontClose d;

		private static OptionDialog	mySelf = null;
	
		/// <summary>
		/// Size table filled through the out parameter of GetFontSize and handed to
		/// CreateFontSizeList each time a font type is chosen.
		/// </summary>
		private object[]	oarySize;
		/// <summary>
		/// Must be non-null by the first Load, since Chk原文訳文 reads its Length; the same holds for
		/// str訳文Sample.
		/// </summary>
		public string str原文Sample;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label30;
		private System.Windows.Forms.Label label5;

		public string str訳文Sample;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox BackupedFileNameTextBox;
		private System.Windows.Forms.GroupBox BackupGroupBox;
		private System.Windows.Forms.TextBox OriginalFileNameTextBox;
		/// <summary>
		/// Has no items; it is assigned to the text boxes in place of their default right-click
		/// menu.
		/// </summary>
		private System.Windows.Forms.ContextMenu contextMenuDummy;

		private System.Windows.Forms.TextBox Replace_srcSample;
		private System.Windows.Forms.TextBox Replace_dstSample;

	
		#endregion ----

		#region --- コンストラクタダヨ！ ---
        /// <summary>
        /// OptionDialogインスタンス化
        /// </summary>
        public static OptionDialog Instance
        {
            get
            {
                // Created once on first access; OK and Cancel end ShowDialog, which only hides it,
                // so the same instance and its state are reused.
                if (mySelf == null)
                {
                    mySelf = new OptionDialog();
                }
                return mySelf;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
		private OptionDialog()
		{
			// Order matters. InitReplace loads the marker texts, and ReplaceMethodChanged is then
			// called directly because TextChanged, and with it AddOption, fires only when a loaded
			// value differs from the designer default.
			InitializeComponent();
			InitReplace();
			ReplaceMethodChanged();
			InitBackup();

			// The designer builds the color tab, but it is taken out here, so it is never shown
			// and OK has no case for it.
			OptionTabs.TabPages.Remove(colorTab);

			// イベントを登録
			CONTAIN_DATE_IN_BACKUPFILENAME.CheckedChanged += new System.EventHandler(BackupNameChange);
			// The date and time handlers are attached only after InitBackup, which draws the
			// preview once itself; from then on each check change redraws the backup name.
			CONTAIN_TIME_IN_BACKUPFILENAME.CheckedChanged += new System.EventHandler(BackupNameChange);			
		}
		#endregion ----

		#region --- 終了処理ダヨ！ ---

		/// <summary>
		/// 使用しているアンマネージ リソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();//なんもない
				}
			}
			base.Dispose( disposing );
		}
		#endregion ----

		#region --- フォームビルダーで作ったやつダヨ！ ---
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.OptionTabs = new System.Windows.Forms.TabControl();
			this.fontTab = new System.Windows.Forms.TabPage();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.gbPreview = new System.Windows.Forms.GroupBox();
			this.txtPV2 = new System.Windows.Forms.TextBox();
			this.txtPV1 = new System.Windows.Forms.TextBox();
			this.lblPV2 = new System.Windows.Forms.Label();
			this.lblPV1 = new System.Windows.Forms.Label();
			this.lblFntSSize = new System.Windows.Forms.Label();
			this.lblFntMSize = new System.Windows.Forms.Label();
			this.lblFntLSize = new System.Windows.Forms.Label();
			this.lblFntSName = new System.Windows.Forms.Label();
			this.lblFntMName = new System.Windows.Forms.Label();
			this.lblFntLName = new System.Windows.Forms.Label();
			this.rdoFntS = new System.Windows.Forms.RadioButton();
			this.rdoFntM = new System.Windows.Forms.RadioButton();
			this.txtFntSize = new System.Windows.Forms.TextBox();
			this.txtFntName = new System.Windows.Forms.TextBox();
			this.lblFntSize = new System.Windows.Forms.Label();
			this.rdoFntL = new System.Windows.Forms.RadioButton();
			this.lstFntSize = new System.Windows.Forms.ListBox();
			this.lstFntName = new System.Windows.Forms.ListBox();
			this.lblFntName = new System.Windows.Forms.Label();
			this.colorTab = new System.Windows.Forms.TabPage();
			this.option_Replace = new System.Windows.Forms.TabPage();
			this.Replace_Caution = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.SUBSTITUTION_PROLOG = new System.Windows.Forms.TextBox();
			this.Replace_Sample1 = new System.Windows.Forms.Label();
			this.Replace_Sample2 = new System.Windows.Forms.Label();
			this.SUBSTITUTION_EPILOG = new System.Windows.Forms.TextBox();
			this.SUBSTITUTION_SEPALOG = new System.Windows.Forms.TextBox();
			this.Replace_AfterLabel = new System.Windows.Forms.Label();
			this.Replace_BeforeLabel = new System.Windows.Forms.Label();
			this.Replace_label2 = new System.Windows.Forms.Label();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.Replace_Seperator = new System.Windows.Forms.Label();
			this.SUBSTITUTION_COLON = new System.Windows.Forms.TextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.backupTab = new System.Windows.Forms.TabPage();
			this.BackupGroupBox = new System.Windows.Forms.GroupBox();
			this.BackupedFileNameTextBox = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.OriginalFileNameTextBox = new System.Windows.Forms.TextBox();
			this.CONTAIN_TIME_IN_BACKUPFILENAME = new System.Windows.Forms.CheckBox();
			this.CONTAIN_DATE_IN_BACKUPFILENAME = new System.Windows.Forms.CheckBox();
			this.CREATE_BACKUP_FILE = new System.Windows.Forms.CheckBox();
			this.label30 = new System.Windows.Forms.Label();
			this.Option_Cancel = new System.Windows.Forms.Button();
			this.Option_OK = new System.Windows.Forms.Button();
			this.contextMenuDummy = new System.Windows.Forms.ContextMenu();
			this.Replace_srcSample = new System.Windows.Forms.TextBox();
			this.Replace_dstSample = new System.Windows.Forms.TextBox();
			this.OptionTabs.SuspendLayout();
			this.fontTab.SuspendLayout();
			this.gbPreview.SuspendLayout();
			this.option_Replace.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.backupTab.SuspendLayout();
			this.BackupGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// OptionTabs
			// 
			this.OptionTabs.Controls.Add(this.fontTab);
			this.OptionTabs.Controls.Add(this.colorTab);
			this.OptionTabs.Controls.Add(this.option_Replace);
			this.OptionTabs.Controls.Add(this.backupTab);
			this.OptionTabs.Location = new System.Drawing.Point(4, 5);
			this.OptionTabs.Name = "OptionTabs";
			this.OptionTabs.SelectedIndex = 0;
			this.OptionTabs.Size = new System.Drawing.Size(335, 278);
			this.OptionTabs.TabIndex = 0;
			// 
			// fontTab
			// 
			this.fontTab.Controls.Add(this.label3);
			this.fontTab.Controls.Add(this.label2);
			this.fontTab.Controls.Add(this.label1);
			this.fontTab.Controls.Add(this.gbPreview);
			this.fontTab.Controls.Add(this.lblFntSSize);
			this.fontTab.Controls.Add(this.lblFntMSize);
			this.fontTab.Controls.Add(this.lblFntLSize);
			this.fontTab.Controls.Add(this.lblFntSName);
			this.fontTab.Controls.Add(this.lblFntMName);
			this.fontTab.Controls.Add(this.lblFntLName);
			this.fontTab.Controls.Add(this.rdoFntS);
			this.fontTab.Controls.Add(this.rdoFntM);
			this.fontTab.Controls.Add(this.txtFntSize);
			this.fontTab.Controls.Add(this.txtFntName);
			this.fontTab.Controls.Add(this.lblFntSize);
			this.fontTab.Controls.Add(this.rdoFntL);
			this.fontTab.Controls.Add(this.lstFntSize);
			this.fontTab.Controls.Add(this.lstFntName);
			this.fontTab.Controls.Add(this.lblFntName);
			this.fontTab.Location = new System.Drawing.Point(4, 21);
			this.fontTab.Name = "fontTab";
			this.fontTab.Size = new System.Drawing.Size(327, 253);
			this.fontTab.TabIndex = 0;
			this.fontTab.Text = "フォント";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(296, 48);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(15, 15);
			this.label3.TabIndex = 37;
			this.label3.Text = "pt";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(296, 28);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(15, 15);
			this.label2.TabIndex = 36;
			this.label2.Text = "pt";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(296, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(15, 15);
			this.label1.TabIndex = 35;
			this.label1.Text = "pt";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// gbPreview
			// 
			this.gbPreview.Controls.Add(this.txtPV2);
			this.gbPreview.Controls.Add(this.txtPV1);
			this.gbPreview.Controls.Add(this.lblPV2);
			this.gbPreview.Controls.Add(this.lblPV1);
			this.gbPreview.Location = new System.Drawing.Point(12, 68);
			this.gbPreview.Name = "gbPreview";
			this.gbPreview.Size = new System.Drawing.Size(307, 56);
			this.gbPreview.TabIndex = 34;
			this.gbPreview.TabStop = false;
			this.gbPreview.Text = "プレビュー";
			// 
			// txtPV2
			// 
			this.txtPV2.AutoSize = false;
			this.txtPV2.ContextMenu = this.contextMenuDummy;
			this.txtPV2.Location = new System.Drawing.Point(190, 16);
			this.txtPV2.Name = "txtPV2";
			this.txtPV2.ReadOnly = true;
			this.txtPV2.Size = new System.Drawing.Size(110, 36);
			this.txtPV2.TabIndex = 3;
			this.txtPV2.Text = "AaBbCcDdEe";
			// 
			// txtPV1
			// 
			this.txtPV1.AutoSize = false;
			this.txtPV1.ContextMenu = this.contextMenuDummy;
			this.txtPV1.Location = new System.Drawing.Point(38, 16);
			this.txtPV1.Name = "txtPV1";
			this.txtPV1.ReadOnly = true;
			this.txtPV1.Size = new System.Drawing.Size(110, 36);
			this.txtPV1.TabIndex = 2;
			this.txtPV1.Text = "AaBbCcDdEe";
			// 
			// lblPV2
			// 
			this.lblPV2.Location = new System.Drawing.Point(156, 20);
			this.lblPV2.Name = "lblPV2";
			this.lblPV2.Size = new System.Drawing.Size(35, 15);
			this.lblPV2.TabIndex = 1;
			this.lblPV2.Text = "訳文：";
			// 
			// lblPV1
			// 
			this.lblPV1.Location = new System.Drawing.Point(6, 20);
			this.lblPV1.Name = "lblPV1";
			this.lblPV1.Size = new System.Drawing.Size(35, 15);
			this.lblPV1.TabIndex = 0;
			this.lblPV1.Text = "原文：";
			// 
			// lblFntSSize
			// 
			this.lblFntSSize.Location = new System.Drawing.Point(264, 48);
			this.lblFntSSize.Name = "lblFntSSize";
			this.lblFntSSize.Size = new System.Drawing.Size(25, 15);
			this.lblFntSSize.TabIndex = 33;
			this.lblFntSSize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblFntMSize
			// 
			this.lblFntMSize.Location = new System.Drawing.Point(264, 28);
			this.lblFntMSize.Name = "lblFntMSize";
			this.lblFntMSize.Size = new System.Drawing.Size(25, 15);
			this.lblFntMSize.TabIndex = 32;
			this.lblFntMSize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblFntLSize
			// 
			this.lblFntLSize.Location = new System.Drawing.Point(264, 8);
			this.lblFntLSize.Name = "lblFntLSize";
			this.lblFntLSize.Size = new System.Drawing.Size(25, 15);
			this.lblFntLSize.TabIndex = 31;
			this.lblFntLSize.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblFntSName
			// 
			this.lblFntSName.Location = new System.Drawing.Point(100, 48);
			this.lblFntSName.Name = "lblFntSName";
			this.lblFntSName.Size = new System.Drawing.Size(160, 15);
			this.lblFntSName.TabIndex = 30;
			// 
			// lblFntMName
			// 
			this.lblFntMName.Location = new System.Drawing.Point(100, 28);
			this.lblFntMName.Name = "lblFntMName";
			this.lblFntMName.Size = new System.Drawing.Size(160, 15);
			this.lblFntMName.TabIndex = 29;
			// 
			// lblFntLName
			// 
			this.lblFntLName.Location = new System.Drawing.Point(100, 8);
			this.lblFntLName.Name = "lblFntLName";
			this.lblFntLName.Size = new System.Drawing.Size(160, 15);
			this.lblFntLName.TabIndex = 28;
			// 
			// rdoFntS
			// 
			this.rdoFntS.Location = new System.Drawing.Point(16, 44);
			this.rdoFntS.Name = "rdoFntS";
			this.rdoFntS.Size = new System.Drawing.Size(40, 15);
			this.rdoFntS.TabIndex = 27;
			this.rdoFntS.Text = "小";
			this.rdoFntS.CheckedChanged += new System.EventHandler(this.rdoFntS_CheckedChanged);
		    // 
			// rdoFntM
			// 
			this.rdoFntM.Location = new System.Drawing.Point(16, 28);
			this.rdoFntM.Name = "rdoFntM";
			this.rdoFntM.Size = new System.Drawing.Size(40, 15);
			this.rdoFntM.TabIndex = 26;
			this.rdoFntM.Text = "中";
			this.rdoFntM.CheckedChanged += new System.EventHandler(this.rdoFntM_CheckedChanged);
			// 
			// txtFntSize
			// 
			this.txtFntSize.ContextMenu = this.contextMenuDummy;
			this.txtFntSize.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.txtFntSize.Location = new System.Drawing.Point(172, 144);
			this.txtFntSize.Name = "txtFntSize";
			this.txtFntSize.ReadOnly = true;
			this.txtFntSize.Size = new System.Drawing.Size(140, 19);
			this.txtFntSize.TabIndex = 22;
			this.txtFntSize.Text = "";
			// 
			// txtFntName
			// 
			this.txtFntName.ContextMenu = this.contextMenuDummy;
			this.txtFntName.Location = new System.Drawing.Point(16, 144);
			this.txtFntName.Name = "txtFntName";
			this.txtFntName.ReadOnly = true;
			this.txtFntName.Size = new System.Drawing.Size(140, 19);
			this.txtFntName.TabIndex = 21;
			this.txtFntName.Text = "";
			// 
			// lblFntSize
			// 
			this.lblFntSize.Location = new System.Drawing.Point(172, 128);
			this.lblFntSize.Name = "lblFntSize";
			this.lblFntSize.Size = new System.Drawing.Size(140, 15);
			this.lblFntSize.TabIndex = 20;
			this.lblFntSize.Text = "フォントサイズ：";
			// 
			// rdoFntL
			// 
			this.rdoFntL.Location = new System.Drawing.Point(16, 8);
			this.rdoFntL.Name = "rdoFntL";
			this.rdoFntL.Size = new System.Drawing.Size(40, 15);
			this.rdoFntL.TabIndex = 25;
			this.rdoFntL.Text = "大";
			this.rdoFntL.CheckedChanged += new System.EventHandler(this.rdoFntL_CheckedChanged);
			// 
			// lstFntSize
			// 
			this.lstFntSize.ItemHeight = 12;
			this.lstFntSize.Location = new System.Drawing.Point(172, 162);
			this.lstFntSize.Name = "lstFntSize";
			this.lstFntSize.Size = new System.Drawing.Size(140, 88);
			this.lstFntSize.TabIndex = 24;
			this.lstFntSize.SelectedIndexChanged += new System.EventHandler(this.lstFntSize_SelectedIndexChanged);
			// 
			// lstFntName
			// 
			this.lstFntName.ItemHeight = 12;
			this.lstFntName.Location = new System.Drawing.Point(16, 162);
			this.lstFntName.Name = "lstFntName";
			this.lstFntName.Size = new System.Drawing.Size(140, 88);
			this.lstFntName.Sorted = true;
			this.lstFntName.TabIndex = 23;
			this.lstFntName.SelectedIndexChanged += new System.EventHandler(this.lstFntName_SelectedIndexChanged);
			// 
			// lblFntName
			// 
			this.lblFntName.Location = new System.Drawing.Point(16, 128);
			this.lblFntName.Name = "lblFntName";
			this.lblFntName.Size = new System.Drawing.Size(140, 15);
			this.lblFntName.TabIndex = 19;
			this.lblFntName.Text = "フォント名：";
			// 
			// colorTab
			// 
			this.colorTab.Location = new System.Drawing.Point(4, 21);
			this.colorTab.Name = "colorTab";
			this.colorTab.Size = new System.Drawing.Size(327, 253);
			this.colorTab.TabIndex = 1;
			this.colorTab.Text = "カラー";
			// 
			// option_Replace
			// 
			this.option_Replace.Controls.Add(this.Replace_Caution);
			this.option_Replace.Controls.Add(this.groupBox2);
			this.option_Replace.Controls.Add(this.groupBox3);
			this.option_Replace.Controls.Add(this.groupBox1);
			this.option_Replace.Location = new System.Drawing.Point(4, 21);
			this.option_Replace.Name = "option_Replace";
			this.option_Replace.Size = new System.Drawing.Size(327, 253);
			this.option_Replace.TabIndex = 2;
			this.option_Replace.Text = "置換";
			this.option_Replace.Visible = false;
			// 
			// Replace_Caution
			// 
			this.Replace_Caution.ForeColor = System.Drawing.Color.Red;
			this.Replace_Caution.Location = new System.Drawing.Point(18, 208);
			this.Replace_Caution.Name = "Replace_Caution";
			this.Replace_Caution.Size = new System.Drawing.Size(274, 15);
			this.Replace_Caution.TabIndex = 32;
			this.Replace_Caution.Text = "[OK]ボタンをクリックすると、次の置換から適用されます。";
			this.Replace_Caution.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.Replace_dstSample);
			this.groupBox2.Controls.Add(this.Replace_srcSample);
			this.groupBox2.Controls.Add(this.label6);
			this.groupBox2.Controls.Add(this.label5);
			this.groupBox2.Controls.Add(this.label4);
			this.groupBox2.Controls.Add(this.SUBSTITUTION_PROLOG);
			this.groupBox2.Controls.Add(this.Replace_Sample1);
			this.groupBox2.Controls.Add(this.Replace_Sample2);
			this.groupBox2.Controls.Add(this.SUBSTITUTION_EPILOG);
			this.groupBox2.Controls.Add(this.SUBSTITUTION_SEPALOG);
			this.groupBox2.Controls.Add(this.Replace_AfterLabel);
			this.groupBox2.Controls.Add(this.Replace_BeforeLabel);
			this.groupBox2.Controls.Add(this.Replace_label2);
			this.groupBox2.Location = new System.Drawing.Point(14, 8);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(300, 172);
			this.groupBox2.TabIndex = 34;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "置換タグ";
			// 
			// label6
			// 
			this.label6.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label6.Location = new System.Drawing.Point(64, 93);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(215, 2);
			this.label6.TabIndex = 44;
			// 
			// label5
			// 
			this.label5.ForeColor = System.Drawing.Color.Red;
			this.label5.Location = new System.Drawing.Point(12, 52);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(276, 15);
			this.label5.TabIndex = 43;
			this.label5.Text = "\"[\"(半角大カッコ)と\"]\"(半角大カッコ)は指定できません。";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(12, 88);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(52, 15);
			this.label4.TabIndex = 42;
			this.label4.Text = "プレビュー";
			// 
			// SUBSTITUTION_PROLOG
			// 
			this.SUBSTITUTION_PROLOG.ContextMenu = this.contextMenuDummy;
			this.SUBSTITUTION_PROLOG.Location = new System.Drawing.Point(12, 24);
			this.SUBSTITUTION_PROLOG.MaxLength = 3;
			this.SUBSTITUTION_PROLOG.Name = "SUBSTITUTION_PROLOG";
			this.SUBSTITUTION_PROLOG.Size = new System.Drawing.Size(28, 19);
			this.SUBSTITUTION_PROLOG.TabIndex = 26;
			this.SUBSTITUTION_PROLOG.Text = "『";
			this.SUBSTITUTION_PROLOG.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.SUBSTITUTION_PROLOG.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SUBSTITUTION_PROLOG_KeyPress);
			this.SUBSTITUTION_PROLOG.TextChanged += new System.EventHandler(this.AddOption);
			// 
			// Replace_Sample1
			// 
			this.Replace_Sample1.Location = new System.Drawing.Point(159, 27);
			this.Replace_Sample1.Name = "Replace_Sample1";
			this.Replace_Sample1.Size = new System.Drawing.Size(56, 15);
			this.Replace_Sample1.TabIndex = 30;
			this.Replace_Sample1.Text = "糖タンパク";
			this.Replace_Sample1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// Replace_Sample2
			// 
			this.Replace_Sample2.Location = new System.Drawing.Point(42, 26);
			this.Replace_Sample2.Name = "Replace_Sample2";
			this.Replace_Sample2.Size = new System.Drawing.Size(72, 15);
			this.Replace_Sample2.TabIndex = 29;
			this.Replace_Sample2.Text = "glycoprotein";
			this.Replace_Sample2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// SUBSTITUTION_EPILOG
			// 
			this.SUBSTITUTION_EPILOG.ContextMenu = this.contextMenuDummy;
			this.SUBSTITUTION_EPILOG.Location = new System.Drawing.Point(220, 24);
			this.SUBSTITUTION_EPILOG.MaxLength = 3;
			this.SUBSTITUTION_EPILOG.Name = "SUBSTITUTION_EPILOG";
			this.SUBSTITUTION_EPILOG.Size = new System.Drawing.Size(28, 19);
			this.SUBSTITUTION_EPILOG.TabIndex = 28;
			this.SUBSTITUTION_EPILOG.Text = "』";
			this.SUBSTITUTION_EPILOG.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SUBSTITUTION_EPILOG_KeyPress);
			this.SUBSTITUTION_EPILOG.TextChanged += new System.EventHandler(this.AddOption);
			// 
			// SUBSTITUTION_SEPALOG
			// 
			this.SUBSTITUTION_SEPALOG.ContextMenu = this.contextMenuDummy;
			this.SUBSTITUTION_SEPALOG.Location = new System.Drawing.Point(118, 24);
			this.SUBSTITUTION_SEPALOG.MaxLength = 3;
			this.SUBSTITUTION_SEPALOG.Name = "SUBSTITUTION_SEPALOG";
			this.SUBSTITUTION_SEPALOG.Size = new System.Drawing.Size(36, 19);
			this.SUBSTITUTION_SEPALOG.TabIndex = 27;
			this.SUBSTITUTION_SEPALOG.Text = "|";
			this.SUBSTITUTION_SEPALOG.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.SUBSTITUTION_SEPALOG.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SUBSTITUTION_EPILOG_KeyPress);
			this.SUBSTITUTION_SEPALOG.TextChanged += new System.EventHandler(this.AddOption);
			// 
			// Replace_AfterLabel
			// 
			this.Replace_AfterLabel.Location = new System.Drawing.Point(20, 140);
			this.Replace_AfterLabel.Name = "Replace_AfterLabel";
			this.Replace_AfterLabel.Size = new System.Drawing.Size(52, 15);
			this.Replace_AfterLabel.TabIndex = 23;
			this.Replace_AfterLabel.Text = "置換後：";
			this.Replace_AfterLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// Replace_BeforeLabel
			// 
			this.Replace_BeforeLabel.Location = new System.Drawing.Point(20, 108);
			this.Replace_BeforeLabel.Name = "Replace_BeforeLabel";
			this.Replace_BeforeLabel.Size = new System.Drawing.Size(52, 15);
			this.Replace_BeforeLabel.TabIndex = 22;
			this.Replace_BeforeLabel.Text = "置換前：";
			this.Replace_BeforeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// Replace_label2
			// 
			this.Replace_label2.Location = new System.Drawing.Point(164, 126);
			this.Replace_label2.Name = "Replace_label2";
			this.Replace_label2.Size = new System.Drawing.Size(16, 16);
			this.Replace_label2.TabIndex = 21;
			this.Replace_label2.Text = "↓";
			this.Replace_label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.Replace_Seperator);
			this.groupBox3.Controls.Add(this.SUBSTITUTION_COLON);
			this.groupBox3.Location = new System.Drawing.Point(292, 188);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(300, 52);
			this.groupBox3.TabIndex = 35;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "セパレータ";
			this.groupBox3.Visible = false;
			// 
			// Replace_Seperator
			// 
			this.Replace_Seperator.Location = new System.Drawing.Point(12, 24);
			this.Replace_Seperator.Name = "Replace_Seperator";
			this.Replace_Seperator.Size = new System.Drawing.Size(152, 15);
			this.Replace_Seperator.TabIndex = 32;
			this.Replace_Seperator.Text = "指定語と代替案のセパレータ：";
			this.Replace_Seperator.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// SUBSTITUTION_COLON
			// 
			this.SUBSTITUTION_COLON.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.SUBSTITUTION_COLON.Location = new System.Drawing.Point(176, 20);
			this.SUBSTITUTION_COLON.Name = "SUBSTITUTION_COLON";
			this.SUBSTITUTION_COLON.Size = new System.Drawing.Size(36, 19);
			this.SUBSTITUTION_COLON.TabIndex = 31;
			this.SUBSTITUTION_COLON.Text = ":";
			this.SUBSTITUTION_COLON.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.SUBSTITUTION_COLON.TextChanged += new System.EventHandler(this.AddOption);
			// 
			// groupBox1
			// 
			this.groupBox1.Location = new System.Drawing.Point(104, 240);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(300, 80);
			this.groupBox1.TabIndex = 33;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "置換例";
			this.groupBox1.Visible = false;
			// 
			// backupTab
			// 
			this.backupTab.Controls.Add(this.BackupGroupBox);
			this.backupTab.Controls.Add(this.CONTAIN_TIME_IN_BACKUPFILENAME);
			this.backupTab.Controls.Add(this.CONTAIN_DATE_IN_BACKUPFILENAME);
			this.backupTab.Controls.Add(this.CREATE_BACKUP_FILE);
			this.backupTab.Location = new System.Drawing.Point(4, 21);
			this.backupTab.Name = "backupTab";
			this.backupTab.Size = new System.Drawing.Size(327, 253);
			this.backupTab.TabIndex = 3;
			this.backupTab.Text = "バックアップ";
			// 
			// BackupGroupBox
			// 
			this.BackupGroupBox.Controls.Add(this.BackupedFileNameTextBox);
			this.BackupGroupBox.Controls.Add(this.label7);
			this.BackupGroupBox.Controls.Add(this.OriginalFileNameTextBox);
			this.BackupGroupBox.Location = new System.Drawing.Point(12, 96);
			this.BackupGroupBox.Name = "BackupGroupBox";
			this.BackupGroupBox.Size = new System.Drawing.Size(304, 112);
			this.BackupGroupBox.TabIndex = 6;
			this.BackupGroupBox.TabStop = false;
			this.BackupGroupBox.Text = "プレビュー";
			// 
			// BackupedFileNameTextBox
			// 
			this.BackupedFileNameTextBox.ContextMenu = this.contextMenuDummy;
			this.BackupedFileNameTextBox.Location = new System.Drawing.Point(8, 76);
			this.BackupedFileNameTextBox.Name = "BackupedFileNameTextBox";
			this.BackupedFileNameTextBox.ReadOnly = true;
			this.BackupedFileNameTextBox.Size = new System.Drawing.Size(288, 19);
			this.BackupedFileNameTextBox.TabIndex = 2;
			this.BackupedFileNameTextBox.Text = "";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(144, 52);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(16, 16);
			this.label7.TabIndex = 1;
			this.label7.Text = "↓";
			// 
			// OriginalFileNameTextBox
			// 
			this.OriginalFileNameTextBox.ContextMenu = this.contextMenuDummy;
			this.OriginalFileNameTextBox.Location = new System.Drawing.Point(8, 24);
			this.OriginalFileNameTextBox.Name = "OriginalFileNameTextBox";
			this.OriginalFileNameTextBox.ReadOnly = true;
			this.OriginalFileNameTextBox.Size = new System.Drawing.Size(288, 19);
			this.OriginalFileNameTextBox.TabIndex = 0;
			this.OriginalFileNameTextBox.Text = "day5_対訳.tsv";
			// 
			// CONTAIN_TIME_IN_BACKUPFILENAME
			// 
			this.CONTAIN_TIME_IN_BACKUPFILENAME.Enabled = false;
			this.CONTAIN_TIME_IN_BACKUPFILENAME.Location = new System.Drawing.Point(36, 68);
			this.CONTAIN_TIME_IN_BACKUPFILENAME.Name = "CONTAIN_TIME_IN_BACKUPFILENAME";
			this.CONTAIN_TIME_IN_BACKUPFILENAME.Size = new System.Drawing.Size(232, 20);
			this.CONTAIN_TIME_IN_BACKUPFILENAME.TabIndex = 5;
			this.CONTAIN_TIME_IN_BACKUPFILENAME.Text = "時刻をバックアップファイル名に含める";
			this.CONTAIN_TIME_IN_BACKUPFILENAME.CheckedChanged += new System.EventHandler(this.AddOption);
			// 
			// CONTAIN_DATE_IN_BACKUPFILENAME
			// 
			this.CONTAIN_DATE_IN_BACKUPFILENAME.Enabled = false;
			this.CONTAIN_DATE_IN_BACKUPFILENAME.Location = new System.Drawing.Point(36, 44);
			this.CONTAIN_DATE_IN_BACKUPFILENAME.Name = "CONTAIN_DATE_IN_BACKUPFILENAME";
			this.CONTAIN_DATE_IN_BACKUPFILENAME.Size = new System.Drawing.Size(232, 20);
			this.CONTAIN_DATE_IN_BACKUPFILENAME.TabIndex = 4;
			this.CONTAIN_DATE_IN_BACKUPFILENAME.Text = "日付をバックアップファイル名に含める";
			this.CONTAIN_DATE_IN_BACKUPFILENAME.CheckedChanged += new System.EventHandler(this.AddOption);
			// 
			// CREATE_BACKUP_FILE
			// 
			this.CREATE_BACKUP_FILE.Location = new System.Drawing.Point(20, 16);
			this.CREATE_BACKUP_FILE.Name = "CREATE_BACKUP_FILE";
			this.CREATE_BACKUP_FILE.Size = new System.Drawing.Size(144, 20);
			this.CREATE_BACKUP_FILE.TabIndex = 3;
			this.CREATE_BACKUP_FILE.Text = "バックアップファイルを作る";
			this.CREATE_BACKUP_FILE.CheckedChanged += new System.EventHandler(this.CREATE_BACKUP_FILE_CheckedChanged);
			// 
			// label30
			// 
			this.label30.Location = new System.Drawing.Point(0, 0);
			this.label30.Name = "label30";
			this.label30.TabIndex = 0;
			// 
			// Option_Cancel
			// 
			this.Option_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Option_Cancel.Location = new System.Drawing.Point(176, 296);
			this.Option_Cancel.Name = "Option_Cancel";
			this.Option_Cancel.Size = new System.Drawing.Size(70, 24);
			this.Option_Cancel.TabIndex = 25;
			this.Option_Cancel.Text = "キャンセル";
			this.Option_Cancel.Click += new System.EventHandler(this.Option_Cancel_Click);
			// 
			// Option_OK
			// 
			this.Option_OK.Location = new System.Drawing.Point(96, 296);
			this.Option_OK.Name = "Option_OK";
			this.Option_OK.Size = new System.Drawing.Size(70, 24);
			this.Option_OK.TabIndex = 24;
			this.Option_OK.Text = "OK";
			this.Option_OK.Click += new System.EventHandler(this.Option_OK_Click);
			// 
			// Replace_srcSample
			// 
			this.Replace_srcSample.ContextMenu = this.contextMenuDummy;
			this.Replace_srcSample.Location = new System.Drawing.Point(80, 108);
			this.Replace_srcSample.Name = "Replace_srcSample";
			this.Replace_srcSample.ReadOnly = true;
			this.Replace_srcSample.Size = new System.Drawing.Size(188, 19);
			this.Replace_srcSample.TabIndex = 45;
			this.Replace_srcSample.TabStop = false;
			this.Replace_srcSample.Text = "S glycoprotein gene";
			this.Replace_srcSample.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// Replace_dstSample
			// 
			this.Replace_dstSample.ContextMenu = this.contextMenuDummy;
			this.Replace_dstSample.Location = new System.Drawing.Point(80, 140);
			this.Replace_dstSample.Name = "Replace_dstSample";
			this.Replace_dstSample.ReadOnly = true;
			this.Replace_dstSample.Size = new System.Drawing.Size(188, 19);
			this.Replace_dstSample.TabIndex = 46;
			this.Replace_dstSample.TabStop = false;
			this.Replace_dstSample.Text = "S 糖タンパク gene";
			this.Replace_dstSample.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// OptionDialog
			// 
			this.AcceptButton = this.Option_OK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.Option_Cancel;
			this.ClientSize = new System.Drawing.Size(344, 333);
			this.Controls.Add(this.OptionTabs);
			this.Controls.Add(this.Option_OK);
			this.Controls.Add(this.Option_Cancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OptionDialog";
			this.ShowInTaskbar = false;
			this.Text = "オプション";
			this.Load += new System.EventHandler(this.OptionDialog_Load);
			this.VisibleChanged += new System.EventHandler(this.OptionDialog_VisibleChanged);
			this.OptionTabs.ResumeLayout(false);
			this.fontTab.ResumeLayout(false);
			this.gbPreview.ResumeLayout(false);
			this.option_Replace.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.backupTab.ResumeLayout(false);
			this.BackupGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion ----

		#region --- 置換の初期化ダヨ ---
		/// <summary>
		/// Copies the four stored marker strings into their boxes. Each assignment that changes a
		/// box's text raises AddOption, which refreshes the preview and records the value in
		/// changeOption.
		/// </summary>
		private void InitReplace()
		{
			SUBSTITUTION_PROLOG.Text  = myMem.SUBSTITUTION_PROLOG;
			SUBSTITUTION_EPILOG.Text  = myMem.SUBSTITUTION_EPILOG;
			SUBSTITUTION_SEPALOG.Text = myMem.SUBSTITUTION_SEPALOG;
			SUBSTITUTION_COLON.Text   = myMem.SUBSTITUTION_COLON;			
		}
		#endregion ----

		#region ---置換方法タブの置換タグの表示を変えるダヨ---
		private void ReplaceMethodChanged()
		{
			// Example with the designer defaults 『, | and 』: the preview reads S
			// 『glycoprotein|糖タンパク』 gene. SUBSTITUTION_COLON is not part of the preview.
			Replace_dstSample.Text = "S " + SUBSTITUTION_PROLOG.Text +
				                     "glycoprotein" + SUBSTITUTION_SEPALOG.Text +
									 "糖タンパク" + SUBSTITUTION_EPILOG.Text + " gene";
		}
		#endregion ----

		#region --- オプションが変わったよイベントダヨ ---
		private void AddOption(object sender, System.EventArgs e)
		{
			// Text boxes store their text and check boxes store "1" or "0"; any other sender is
			// ignored.
			if(sender.GetType() == typeof(System.Windows.Forms.TextBox))
			{//TextBoxなら
				TextBox txtBox = (TextBox)sender;	
				String name = txtBox.Name;
			
				// Only names starting with SUBSTITUTION refresh the preview, and all four marker
				// boxes, COLON included, match.
				if(name.IndexOf("SUBSTITUTION") == 0)  
					ReplaceMethodChanged();

				// Remove before Add keeps one entry per control, so the last edit wins instead of
				// Hashtable.Add throwing on a repeated key.
				changeOption.Remove(name);
				changeOption.Add(name, txtBox.Text);
			}
			else if(sender is CheckBox)
			{
				CheckBox chkbox = (CheckBox)sender;
				changeOption.Remove(chkbox.Name);
				changeOption.Add(chkbox.Name, (chkbox.Checked ? "1" : "0"));
			}
		}
		#endregion ---

		#region --- [OK]ボタンが押されたよイベントダヨ ---
		private void Option_OK_Click(object sender, System.EventArgs e)
		{
			// Only the selected tab's pending group is stored. On the font tab, changeOption is
			// left untouched; on the replace or backup tab, no font data is saved.
			switch(OptionTabs.SelectedTab.Name)
			{
				case "fontTab":
					RegiCurFontInfo();
					// Raised after RegiCurFontInfo has passed the new values to myMem.
					d();
					break;
				
				case "option_Replace":
				case "backupTab":
					myMem.登録(this.changeOption);
					changeOption.Clear();
					break;
			}
			this.DialogResult = DialogResult.OK;
		}
		#endregion ----

		#region -- [Cancel]ボタンが押されたよイベントダヨ --
		private void Option_Cancel_Click(object sender, System.EventArgs e)
		{
			// Both tables are cleared so the next OK starts from nothing; the controls themselves
			// are reset when the hide reaches VisibleChanged.
			changeFont.Clear();
			changeOption.Clear();
			this.Hide();
		}
		#endregion ----

		#region ---オプションが隠れたり見えたりするイベントダヨ---
		private void OptionDialog_VisibleChanged(object sender, System.EventArgs e)
		{
			// Reloading discards unsaved marker edits, font picks and backup checks. Setting Text
			// runs AddOption for each box whose text changes, so changeOption then holds those
			// stored values again.
			if(!this.Visible)
			{
				InitReplace();
				// _fontManager exists only after the first Load; before that, the font lists have
				// not been built.
				if(_fontManager != null)
				{
					ShowCurNameSize();
					// Re-checking the stored type rebuilds the name, the size list and the preview
					// through SetCurFontInfo.
					IniFontType();
				}
				CREATE_BACKUP_FILE.Checked = myMem.CREATE_BACKUP_FILE;
				CONTAIN_DATE_IN_BACKUPFILENAME.Checked = myMem.CONTAIN_DATE_IN_BACKUPFILENAME;
				CONTAIN_TIME_IN_BACKUPFILENAME.Checked = myMem.CONTAIN_TIME_IN_BACKUPFILENAME;
			}
		}
		#endregion ---

		#region ---
		/// <summary>
		/// CREATE_BACKUP_FILE gets its AddOption handler only after its stored state is set, so
		/// loading is not recorded as an edit; the designer's CREATE_BACKUP_FILE_CheckedChanged
		/// handler does still run.
		/// </summary>
		private void InitBackup()
		{
			CREATE_BACKUP_FILE.Checked = myMem.CREATE_BACKUP_FILE;
			CREATE_BACKUP_FILE.CheckedChanged += new System.EventHandler(this.AddOption);
			CONTAIN_DATE_IN_BACKUPFILENAME.Checked = myMem.CONTAIN_DATE_IN_BACKUPFILENAME;
			CONTAIN_TIME_IN_BACKUPFILENAME.Checked = myMem.CONTAIN_TIME_IN_BACKUPFILENAME;

			// Set directly because the change handler fires only on a change. If the stored value
			// is false, the box stays unchecked and no event runs, so the group box would keep its
			// default visibility.
			BackupGroupBox.Visible = CREATE_BACKUP_FILE.Checked;
			ShowBackupName();
		}
	
		private void CREATE_BACKUP_FILE_CheckedChanged(object sender, System.EventArgs e)
		{
			// The date and time options and the name preview are usable only while backups are on;
			// the designer starts the two boxes disabled.
			CONTAIN_DATE_IN_BACKUPFILENAME.Enabled = CREATE_BACKUP_FILE.Checked;
			CONTAIN_TIME_IN_BACKUPFILENAME.Enabled = CREATE_BACKUP_FILE.Checked;
			BackupGroupBox.Visible = CREATE_BACKUP_FILE.Checked;
		}

		private void ShowBackupName()
		{
			System.DateTime dt = System.DateTime.Now;
			string strYMD=string.Empty, strHM=string.Empty;
			
			// For a March date, Month 3 is padded by D2 to 03, giving .yyyy03dd. The time part is
			// .HHmm, using DateTime.Hour on a 24-hour clock.
			if(CONTAIN_DATE_IN_BACKUPFILENAME.Checked)
				strYMD = string.Format(".{0:D4}{1:D2}{2:D2}",dt.Year,dt.Month,dt.Day);
			
			if(CONTAIN_TIME_IN_BACKUPFILENAME.Checked)
				strHM = string.Format(".{0:D2}{1:D2}",dt.Hour,dt.Minute);

			// The name is the original name without its extension, then the date part, then the
			// time part, then .bak. With neither box checked, the sample becomes day5_対訳.bak.
			BackupedFileNameTextBox.Text = string.Format("{0}{1}{2}.bak",
				System.IO.Path.GetFileNameWithoutExtension(OriginalFileNameTextBox.Text),
				strYMD,
				strHM);
		}
	
		private void BackupNameChange(object sender, System.EventArgs e)
		{
			ShowBackupName();
		}
		#endregion ---

		#region --- 現行の設定値セットダヨ（フォント） ---
		/// <summary>
		/// フォントタイプを確認してセットする
		/// </summary>
		private void IniFontType()
		{
			// All three are cleared first, so the chosen button always goes from unchecked to
			// checked and raises CheckedChanged. That runs SetCurFontInfo even if the same type
			// was checked before.
			rdoFntL.Checked = false;
			rdoFntM.Checked = false;
			rdoFntS.Checked = false;

			switch(System.Convert.ToInt32(this.myMem.FONT_TYPE))	// 未定義の場合は0が戻る
			{
				case 3:
					rdoFntL.Checked = true;
					break;
				case 2:
					rdoFntM.Checked = true;
					break;
				case 1:
					rdoFntS.Checked = true;
					break;
				// Any value other than 1, 2 or 3 selects the middle size.
				default:
					rdoFntM.Checked = true;
					break;
			}
		}

		/// <summary>
		/// フォント名リストを作成
		/// </summary>
		private void IniFontNameList()
		{
			// Filled only while empty, so a second call adds no duplicates. The list is Sorted, so
			// index 0 is the first family in sort order.
			if(lstFntName.Items.Count == 0)
			{
				// フォント一覧を作成
				System.Drawing.FontFamily[] aryFF = _fontManager.GetFontFamily();
				foreach(FontFamily ff in aryFF)
				{
					lstFntName.Items.Add(ff.Name);
				}
			}
		}

		/// <summary>
		/// フォントサイズインデックスをセットする
		/// </summary>
		private void IniFontSizeList()
		{
			this._fontManager.GetFontSize(out this.oarySize);
		}

		/// <summary>
		/// 現行の名称とサイズを取得
		/// </summary>
		private void ShowCurNameSize()
		{
			lblFntLName.Text = this.myMem.FONTFAMILY_L;
			lblFntMName.Text = this.myMem.FONTFAMILY_M;
			lblFntSName.Text = this.myMem.FONTFAMILY_S;
			lblFntLSize.Text = this._fontManager.FontSizeIntToStr(this.myMem.FONTSIZE_L);
			lblFntMSize.Text = this._fontManager.FontSizeIntToStr(this.myMem.FONTSIZE_M);
			lblFntSSize.Text = this._fontManager.FontSizeIntToStr(this.myMem.FONTSIZE_S);
		}
		#endregion ---

		#region --- 最初のプレビュー情報を収集して設定ダヨ ---
		private void SetCurFontInfo()
		{
			// The three size labels must hold text that Convert.ToInt32 accepts; ShowCurNameSize
			// and ShowPreView fill them. The array order is large, middle, small.
			int[] aryPV1Size = {
								   System.Convert.ToInt32(lblFntLSize.Text),
								   System.Convert.ToInt32(lblFntMSize.Text),
								   System.Convert.ToInt32(lblFntSSize.Text)
							   };

			if(rdoFntL.Checked)
			{	// N_L
				// txtFntSize is set before the list selections because selecting a name raises
				// lstFntName_SelectedIndexChanged and ShowPreView, which reads the size from
				// txtFntSize.
				txtFntName.Text = this.myMem.FONTFAMILY_L;
				txtFntSize.Text = this._fontManager.FontSizeIntToStr(this.myMem.FONTSIZE_L);

				this.lstFntName.SelectedItem = this.myMem.FONTFAMILY_L;
				this._fontManager.CreateFontSizeList(lstFntSize, this.oarySize, aryPV1Size,enumFONT.L);
				this.lstFntSize.SelectedItem = this._fontManager.FontSizeIntToStr(this.myMem.FONTSIZE_L);
			}
			else if(rdoFntM.Checked)
			{	// N_M
				txtFntName.Text = this.myMem.FONTFAMILY_M;
				txtFntSize.Text = this._fontManager.FontSizeIntToStr(this.myMem.FONTSIZE_M);

				this.lstFntName.SelectedItem = this.myMem.FONTFAMILY_M;
				this._fontManager.CreateFontSizeList(lstFntSize, this.oarySize, aryPV1Size,enumFONT.M);
				this.lstFntSize.SelectedItem = this._fontManager.FontSizeIntToStr(this.myMem.FONTSIZE_M);
			}
			else if(rdoFntS.Checked)
			{	// N_S
				txtFntName.Text = this.myMem.FONTFAMILY_S;
				txtFntSize.Text = this._fontManager.FontSizeIntToStr(this.myMem.FONTSIZE_S);

				this.lstFntName.SelectedItem = this.myMem.FONTFAMILY_S;
				this._fontManager.CreateFontSizeList(lstFntSize, this.oarySize, aryPV1Size,enumFONT.S);
				this.lstFntSize.SelectedItem = this._fontManager.FontSizeIntToStr(this.myMem.FONTSIZE_S);
			}
			else
			{
				// Reached only when no size button is checked; it uses the single FONTFAMILY and
				// FONTSIZE values and builds the size list without per-type data.
				txtFntName.Text = this.myMem.FONTFAMILY;
				txtFntSize.Text = this._fontManager.FontSizeIntToStr(this.myMem.FONTSIZE);

				this.lstFntName.SelectedItem = this.myMem.FONTFAMILY;
				this._fontManager.CreateFontSizeList(lstFntSize, this.oarySize);
				this.lstFntSize.SelectedItem = this._fontManager.FontSizeIntToStr(this.myMem.FONTSIZE);
			}
		}
		#endregion ----

		#region --- 変更結果を記憶ダヨ ---
		/// <summary>
		/// Saves the checked button's type plus the names and sizes shown in the three labels,
		/// which ShowPreView keeps in step with the list picks. Sizes go back through
		/// FontSizeStrToInt, and with no button checked nothing is saved.
		/// </summary>
		private void RegiCurFontInfo()
		{
			// 選択された論理フォントを取得
			if(rdoFntL.Checked)
				this.changeFont.Add("FONT_TYPE", (System.Convert.ToInt32(enumFONT.L)).ToString());
			else if(rdoFntM.Checked)
				this.changeFont.Add("FONT_TYPE", (System.Convert.ToInt32(enumFONT.M)).ToString());
			else if(rdoFntS.Checked)
				this.changeFont.Add("FONT_TYPE", (System.Convert.ToInt32(enumFONT.S)).ToString());
			else
				return;

			// フォント情報を取得
			this.changeFont.Add("FONTFAMILY_L", lblFntLName.Text);
			this.changeFont.Add("FONTSIZE_L", this._fontManager.FontSizeStrToInt(lblFntLSize.Text).ToString());
			this.changeFont.Add("FONTFAMILY_M", lblFntMName.Text);
			this.changeFont.Add("FONTSIZE_M", this._fontManager.FontSizeStrToInt(lblFntMSize.Text).ToString());
			this.changeFont.Add("FONTFAMILY_S", lblFntSName.Text);
			this.changeFont.Add("FONTSIZE_S", this._fontManager.FontSizeStrToInt(lblFntSSize.Text).ToString());
			
			// 変更を記憶
			myMem.登録( this.changeFont );
			this.changeFont.Clear();
		}
		#endregion ----

		/// <summary>
		/// プレビューの表示
		/// </summary>
		private void ShowPreView()
		{
			string fontfamily;
			int intFontsize;

			// 一致したフォントがないなら適当に指定しとく
			string[] aryDEFFont = {
									  "MS UI Gothic",
									  "ＭＳ Ｐゴシック",
									  "ＭＳ ゴシック",
									  "Arial",
									  "Times New Roman"
								  };

			// Runs only while no name is selected. It tries each fallback in turn by setting the
			// list's Text, which selects a matching entry, and stops at the first hit.
			foreach(string str_tmp in aryDEFFont)
			{	// ゴシック、Arial、TimesNewRomanの順で存在チェックしていく
				if(lstFntName.SelectedIndex != -1)
					break;
				lstFntName.Text = str_tmp;
			}

			// If none of the fallbacks is in the list, the first entry of the sorted list is used.
			if(lstFntName.SelectedIndex == -1)
				lstFntName.SelectedIndex = 0;		// 一番上のを

			fontfamily = lstFntName.SelectedItem.ToString();
			intFontsize = this._fontManager.FontSizeStrToInt(txtFntSize.Text);

			// フォントを指定
			this.txtPV1.Font = _fontManager.CreateFont(fontfamily, intFontsize);
			this.txtPV2.Font = _fontManager.CreateFont(fontfamily, intFontsize);
			
			// ラベルにも入れとく
			if(rdoFntL.Checked)
			{
				// Copying into the labels of the checked type is what lets a list pick reach
				// RegiCurFontInfo on OK.
				lblFntLName.Text = fontfamily;
				lblFntLSize.Text = txtFntSize.Text;
			}
			if(rdoFntM.Checked)
			{
				lblFntMName.Text = fontfamily;
				lblFntMSize.Text = txtFntSize.Text;
			}
			if(rdoFntS.Checked)
			{
				lblFntSName.Text = fontfamily;
				lblFntSSize.Text = txtFntSize.Text;
			}
		}

		#region --- プレビュー用文章のチェックダヨ ---
		/// <summary>
		/// Called only from Load, which runs once for this single instance, so the sample fields
		/// are read once. An empty string shows the AaBbCcDdEe sample instead.
		/// </summary>
		private void Chk原文訳文()
		{
			if(str原文Sample.Length > 0)
			{
				txtPV1.Text = str原文Sample;
			}
			else
			{
				txtPV1.Text = "AaBbCcDdEe";
			}
			if(str訳文Sample.Length > 0)
			{
				txtPV2.Text = str訳文Sample;
			}
			else
			{
				txtPV2.Text = "AaBbCcDdEe";
			}
		}
		#endregion ---

		#region --- プレビュー表示情報を更新 ---
		private void rdoFntL_CheckedChanged(object sender, System.EventArgs e)
		{
			// Each radio handler acts only for the button becoming checked; the button being
			// unchecked also raises CheckedChanged and is ignored.
			if(rdoFntL.Checked)
				SetCurFontInfo();
		}

		private void rdoFntM_CheckedChanged(object sender, System.EventArgs e)
		{
			if(rdoFntM.Checked)
				SetCurFontInfo();
		}

		private void rdoFntS_CheckedChanged(object sender, System.EventArgs e)
		{
			if(rdoFntS.Checked)
				SetCurFontInfo();
		}

		private void lstFntName_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			txtFntName.Text = lstFntName.SelectedItem.ToString();
			ShowPreView();
		}

		private void lstFntSize_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			txtFntSize.Text = lstFntSize.SelectedItem.ToString();
			ShowPreView();
		}
		#endregion ----

		#region --- 表示の初期化 ---
		private void OptionDialog_Load(object sender, System.EventArgs e)
		{
			// Order matters: the labels from ShowCurNameSize, the size table and the name list
			// must exist before IniFontType checks a button. That runs SetCurFontInfo, which
			// parses the labels and uses both lists.
			_fontManager = new FontManager();
			ShowCurNameSize();
			IniFontSizeList();
			IniFontNameList();
			IniFontType();
			Chk原文訳文();
		}
		#endregion ----

		#region --- KeyPress ---
		/// <summary>
		/// These are the characters rejected by ChkKeyVal; they match the warning shown above the
		/// marker boxes.
		/// </summary>
		private string ng_symbol = "[]";

		private void SUBSTITUTION_PROLOG_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			ChkKeyVal(e);
		}

		private void SUBSTITUTION_EPILOG_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			ChkKeyVal(e);
		}

		private void ChkKeyVal(KeyPressEventArgs e)
		{
			// The PROLOG, SEPALOG and EPILOG boxes route their key presses here; setting Handled drops
			// the typed character, so '[' and ']' never reach the box by typing.
			if(ng_symbol.IndexOf(e.KeyChar) >= 0)
				e.Handled = true;
		}
		#endregion ---
	}
}
