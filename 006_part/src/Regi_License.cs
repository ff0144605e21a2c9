/*
 * A two-page license registration dialog. On load, the form height is shrunk to one panel and both
 * panels are stacked at the same spot. Only panel1 is shown; it holds the intro and the choice to
 * register now or later. Load then asks RegistryTool for the install type and the history check,
 * which decide the expiry text and what the OK button returns. OK either switches to panel2 or
 * closes the form. On panel2, 登録 sends the key, the license type and whether a parent form was
 * given to 認証_お試し.Instance.認証チェック, and Back returns to panel1.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using JamaicanInterfaces;

namespace 認証関連 {
	#region NamespaceDoc
	/// <summary>
	/// このクラスはTraTool工程でのライセンス認証を行います。
	/// </summary>
	#endregion

	#region ClassDoc
	/// <summary>
	/// Regi_Licenseクラス
	/// </summary>
	#endregion
	public class Regi_License : System.Windows.Forms.Form {

		#region 定数

		#endregion

		#region Fields
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label30;
		private System.Windows.Forms.RadioButton rdoRigiNow;
		private System.Windows.Forms.RadioButton rdoKeepUsing;
		private System.Windows.Forms.Label lblTop;
		private System.Windows.Forms.Label lblWelcome;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label lblError;
		private System.Windows.Forms.Button btnThrow;
		private System.Windows.Forms.Label lblCdKeyAn;
		private System.Windows.Forms.Label lblCdKey;
		private System.Windows.Forms.TextBox txtCdKey;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.RadioButton rdoInternet;
		private System.Windows.Forms.RadioButton rdoStandAlone;
		private System.Windows.Forms.Button btnNext;
		private System.Windows.Forms.Button btnBack;
		private System.Windows.Forms.LinkLabel linkTraTool;
		/// <summary>
		/// Parent form from the second constructor, null otherwise; it is the owner of the success
		/// message box, and its presence changes what choosing later returns and what is passed to
		/// 認証チェック.
		/// </summary>
		private System.Windows.Forms.Form tp;
		private System.Windows.Forms.LinkLabel lblRegiNow;
		private System.Windows.Forms.LinkLabel lblExpire;
		private string strUrl = "http://www.app.example";
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Overwritten in Load; if it is still REIGAI there, Load returns before giving btnNext a
		/// DialogResult.
		/// </summary>
		private RegistryTool.INSTALL_TYPE getFixUse = RegistryTool.INSTALL_TYPE.REIGAI;

		protected bool applyShow = false;

		#endregion

		#region Constructors

		public Regi_License() {
			InitializeComponent();

			// With the flag set, the key can still be typed but never submitted.
			if(認証_Appli.Instance.SECURITY_EXCEPTION_FLAG) {
				this.btnThrow.Enabled = false;
			}
		}

		public Regi_License(Form tp) {
			this.tp = tp;
			InitializeComponent();

			if(認証_Appli.Instance.SECURITY_EXCEPTION_FLAG) {
				this.btnThrow.Enabled = false;
			}
		}

		#endregion

		#region Delegates

		#endregion
 
		#region Events

		#endregion
 
		#region Event handling

		#endregion

		#region Overrided Methods
		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// Only managed designer components are released here; the base class disposes the
			// controls.
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Public Methods

		#endregion

		#region Protected Methods

		#endregion

		#region Private Methods
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。 
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Regi_License));
			this.panel1 = new System.Windows.Forms.Panel();
			this.lblExpire = new System.Windows.Forms.LinkLabel();
			this.lblRegiNow = new System.Windows.Forms.LinkLabel();
			this.linkTraTool = new System.Windows.Forms.LinkLabel();
			this.lblWelcome = new System.Windows.Forms.Label();
			this.lblTop = new System.Windows.Forms.Label();
			this.rdoKeepUsing = new System.Windows.Forms.RadioButton();
			this.rdoRigiNow = new System.Windows.Forms.RadioButton();
			this.label30 = new System.Windows.Forms.Label();
			this.btnNext = new System.Windows.Forms.Button();
			this.panel2 = new System.Windows.Forms.Panel();
			this.btnBack = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.rdoStandAlone = new System.Windows.Forms.RadioButton();
			this.rdoInternet = new System.Windows.Forms.RadioButton();
			this.btnThrow = new System.Windows.Forms.Button();
			this.lblError = new System.Windows.Forms.Label();
			this.lblCdKeyAn = new System.Windows.Forms.Label();
			this.lblCdKey = new System.Windows.Forms.Label();
			this.txtCdKey = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.lblExpire);
			this.panel1.Controls.Add(this.lblRegiNow);
			this.panel1.Controls.Add(this.linkTraTool);
			this.panel1.Controls.Add(this.lblWelcome);
			this.panel1.Controls.Add(this.lblTop);
			this.panel1.Controls.Add(this.rdoKeepUsing);
			this.panel1.Controls.Add(this.rdoRigiNow);
			this.panel1.Controls.Add(this.label30);
			this.panel1.Controls.Add(this.btnNext);
			this.panel1.Location = new System.Drawing.Point(15, 8);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(520, 240);
			this.panel1.TabIndex = 0;
			// 
			// lblExpire
			// 
			this.lblExpire.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblExpire.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this.lblExpire.LinkColor = System.Drawing.Color.Red;
			this.lblExpire.Location = new System.Drawing.Point(6, 161);
			this.lblExpire.Name = "lblExpire";
			this.lblExpire.Size = new System.Drawing.Size(232, 23);
			this.lblExpire.TabIndex = 47;
			this.lblExpire.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblExpire.VisitedLinkColor = System.Drawing.Color.Red;
			// 
			// lblRegiNow
			// 
			this.lblRegiNow.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this.lblRegiNow.LinkColor = System.Drawing.Color.Red;
			this.lblRegiNow.Location = new System.Drawing.Point(280, 59);
			this.lblRegiNow.Name = "lblRegiNow";
			this.lblRegiNow.Size = new System.Drawing.Size(232, 77);
			this.lblRegiNow.TabIndex = 46;
			this.lblRegiNow.VisitedLinkColor = System.Drawing.Color.Red;
			// 
			// linkTraTool
			// 
			this.linkTraTool.LinkArea = new System.Windows.Forms.LinkArea(13, 24);
			this.linkTraTool.Location = new System.Drawing.Point(8, 124);
			this.linkTraTool.Name = "linkTraTool";
			this.linkTraTool.Size = new System.Drawing.Size(232, 30);
			this.linkTraTool.TabIndex = 45;
			this.linkTraTool.Text = "TraToolホームページ";
			this.linkTraTool.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkTraTool_LinkClicked);
			// 
			// lblWelcome
			// 
			this.lblWelcome.Font = new System.Drawing.Font("MS UI Gothic", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblWelcome.Location = new System.Drawing.Point(8, 10);
			this.lblWelcome.Name = "lblWelcome";
			this.lblWelcome.Size = new System.Drawing.Size(312, 15);
			this.lblWelcome.TabIndex = 17;
			this.lblWelcome.Text = "TraToolをご利用いただきありがとうございます。";
			// 
			// lblTop
			// 
			this.lblTop.Location = new System.Drawing.Point(8, 41);
			this.lblTop.Name = "lblTop";
			this.lblTop.Size = new System.Drawing.Size(232, 72);
			this.lblTop.TabIndex = 16;
			// 
			// rdoKeepUsing
			// 
			this.rdoKeepUsing.Font = new System.Drawing.Font("MS UI Gothic", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.rdoKeepUsing.Location = new System.Drawing.Point(264, 135);
			this.rdoKeepUsing.Name = "rdoKeepUsing";
			this.rdoKeepUsing.Size = new System.Drawing.Size(224, 24);
			this.rdoKeepUsing.TabIndex = 1;
			this.rdoKeepUsing.Text = "後でTraToolのライセンス登録をする";
			// 
			// rdoRigiNow
			// 
			this.rdoRigiNow.Checked = true;
			this.rdoRigiNow.Font = new System.Drawing.Font("MS UI Gothic", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.rdoRigiNow.Location = new System.Drawing.Point(264, 36);
			this.rdoRigiNow.Name = "rdoRigiNow";
			this.rdoRigiNow.Size = new System.Drawing.Size(224, 24);
			this.rdoRigiNow.TabIndex = 0;
			this.rdoRigiNow.TabStop = true;
			this.rdoRigiNow.Text = "今すぐTraToolのライセンス登録をする";
			// 
			// label30
			// 
			this.label30.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label30.Location = new System.Drawing.Point(0, 192);
			this.label30.Name = "label30";
			this.label30.Size = new System.Drawing.Size(520, 2);
			this.label30.TabIndex = 41;
			// 
			// btnNext
			// 
			this.btnNext.Location = new System.Drawing.Point(438, 206);
			this.btnNext.Name = "btnNext";
			this.btnNext.Size = new System.Drawing.Size(70, 24);
			this.btnNext.TabIndex = 44;
			this.btnNext.Text = "OK";
			this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.lblError);
			this.panel2.Controls.Add(this.btnBack);
			this.panel2.Controls.Add(this.label3);
			this.panel2.Controls.Add(this.groupBox1);
			this.panel2.Controls.Add(this.btnThrow);
			this.panel2.Controls.Add(this.lblCdKeyAn);
			this.panel2.Controls.Add(this.lblCdKey);
			this.panel2.Controls.Add(this.txtCdKey);
			this.panel2.Location = new System.Drawing.Point(15, 256);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(520, 240);
			this.panel2.TabIndex = 45;
			// 
			// btnBack
			// 
			this.btnBack.Location = new System.Drawing.Point(350, 206);
			this.btnBack.Name = "btnBack";
			this.btnBack.Size = new System.Drawing.Size(70, 24);
			this.btnBack.TabIndex = 43;
			this.btnBack.Text = "< 戻る(&B)";
			this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
			// 
			// label3
			// 
			this.label3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label3.Location = new System.Drawing.Point(0, 192);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(520, 2);
			this.label3.TabIndex = 42;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.rdoStandAlone);
			this.groupBox1.Controls.Add(this.rdoInternet);
			this.groupBox1.Location = new System.Drawing.Point(10, 112);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(500, 72);
			this.groupBox1.TabIndex = 18;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "ライセンスタイプ";
			// 
			// rdoStandAlone
			// 
			this.rdoStandAlone.Location = new System.Drawing.Point(24, 42);
			this.rdoStandAlone.Name = "rdoStandAlone";
			this.rdoStandAlone.Size = new System.Drawing.Size(408, 20);
			this.rdoStandAlone.TabIndex = 14;
			this.rdoStandAlone.Text = "スタンドアロンでTraToolを使用する (スタンドアロン認証)";
			// 
			// rdoInternet
			// 
			this.rdoInternet.Checked = true;
			this.rdoInternet.Location = new System.Drawing.Point(24, 18);
			this.rdoInternet.Name = "rdoInternet";
			this.rdoInternet.Size = new System.Drawing.Size(408, 20);
			this.rdoInternet.TabIndex = 13;
			this.rdoInternet.TabStop = true;
			this.rdoInternet.Text = "インターネットに接続した状態でTraToolを使用する (常時認証)";
			// 
			// btnThrow
			// 
			this.btnThrow.Location = new System.Drawing.Point(438, 206);
			this.btnThrow.Name = "btnThrow";
			this.btnThrow.Size = new System.Drawing.Size(70, 24);
			this.btnThrow.TabIndex = 11;
			this.btnThrow.Text = "登録";
			this.btnThrow.Click += new System.EventHandler(this.btnThrow_Click);
			// 
			// lblError
			// 
			this.lblError.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblError.ForeColor = System.Drawing.Color.Red;
			this.lblError.Location = new System.Drawing.Point(88, 70);
			this.lblError.Name = "lblError";
			this.lblError.Size = new System.Drawing.Size(418, 34);
			this.lblError.TabIndex = 12;
			this.lblError.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblCdKeyAn
			// 
			this.lblCdKeyAn.Location = new System.Drawing.Point(88, 30);
			this.lblCdKeyAn.Name = "lblCdKeyAn";
			this.lblCdKeyAn.Size = new System.Drawing.Size(418, 36);
			this.lblCdKeyAn.TabIndex = 10;
			this.lblCdKeyAn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblCdKey
			// 
			this.lblCdKey.Location = new System.Drawing.Point(10, 8);
			this.lblCdKey.Name = "lblCdKey";
			this.lblCdKey.Size = new System.Drawing.Size(77, 12);
			this.lblCdKey.TabIndex = 9;
			this.lblCdKey.Text = "ライセンスキー：";
			this.lblCdKey.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// txtCdKey
			// 
			this.txtCdKey.Location = new System.Drawing.Point(88, 5);
			this.txtCdKey.Name = "txtCdKey";
			this.txtCdKey.Size = new System.Drawing.Size(420, 19);
			this.txtCdKey.TabIndex = 6;
			this.txtCdKey.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(0, 0);
			this.label2.Name = "label2";
			this.label2.TabIndex = 0;
			// 
			// Regi_License
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(549, 512);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Regi_License";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "TraTool ライセンス登録";
			this.Load += new System.EventHandler(this.Regi_License_Load);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region EventHandler
		/// <summary>
		///  フォームLoad
		/// </summary>
		private void Regi_License_Load(object sender, System.EventArgs e) {
			try {
				// ライセンス登録情報を取得
				setProp();
				// Message Edit
				setIntro();
				setNote();
				setNote2();
				// The message texts are already set at this point, so a registry failure from here
				// on still leaves them shown.
				getFixUse = RegistryTool.INSTANCE.FIXUSE;
				// 履歴チェックを行う
				bool result = RegistryTool.INSTANCE.UnableInstallBecauseOfHistory(false);
				// The history check blocks further use: the label asks for registration, its links
				// are cleared so nothing in it is clickable, and OK returns Cancel.
				if(result) {
					// 登録を促すメッセージ出力
					this.lblExpire.Text = "ライセンス登録をしてください。";
					this.lblExpire.Links.Clear();
					this.btnNext.DialogResult = DialogResult.Cancel;
				} else {
					// REIGAI leaves btnNext.DialogResult at None, so OK with the later option only
					// closes through Close().
					if(getFixUse== RegistryTool.INSTALL_TYPE.REIGAI) {
						return;
					}
					// Only the trial type gets the remaining-days text; any other non-REIGAI type
					// gets no expiry text but still returns OK.
					if(getFixUse == RegistryTool.INSTALL_TYPE.OTAMESI) {
						// お試しのメッセージ出力
						setUnRegistered();
					}
					// 実行ボタンのDialogResultを変更
					this.btnNext.DialogResult = DialogResult.OK;
				}
			}
			catch (System.Exception){
				// Any exception from setup or the registry ends up here; the form stays open after
				// the message.
				MessageBox.Show("TraToolのインストール情報が正しくありません。\r\nTraToolをアンインストールし、再度インストールしてください。", 
					"TraTool",MessageBoxButtons.OK,MessageBoxIcon.Stop);
				return;
			}
		}


		/// <summary>
		/// 次へ
		/// </summary>
		private void btnNext_Click(object sender, System.EventArgs e) {
			// The button has already copied its DialogResult to the form before Click runs, so
			// resetting it to None keeps the dialog open while page two is shown.
			if(rdoRigiNow.Checked) {
				//フィールドValiableの初期化
				this.DialogResult = DialogResult.None;
				this.panel1.Visible = false;
				this.panel2.Visible=true;
				// Page two starts clean on every entry: empty key, no error and online licensing
				// selected.
				this.txtCdKey.Text = string.Empty;
				this.lblError.Text = string.Empty;
				this.rdoInternet.Checked = true;
				return;
			}
			//親が存在し、その必要がある場合は、アプリ終了
			if(this.tp != null){
				this.DialogResult = DialogResult.Cancel;
			}
			this.Close();
		}



		/// <summary>
		/// 登録済みだった時の説明文
		/// </summary>
		private void setRegistered() {
			// 登録済みメッセージ出力
			this.lblExpire.Text = "ライセンス登録済みです。";
			this.lblExpire.Links.Clear();
		}

		/// <summary>
		/// 使用期限までの残り日数の説明文
		/// </summary>
		private void setUnRegistered() {
			// The difference is taken from yesterday, so the expiry day itself counts: expDate
			// three days ahead gives 4.
			TimeSpan restDays = RegistryTool.INSTANCE.expDate
				-DateTime.Today.AddDays(-1);
			int start = 0;
			System.Text.StringBuilder strMessageExpire =new System.Text.StringBuilder();
			strMessageExpire.Append("使用期限はあと");
			// start marks where the number begins, so the link covers only the digits: 4 days
			// gives Links.Add(7, 1).
			start = strMessageExpire.Length;
			strMessageExpire.Append(restDays.Days.ToString());
			strMessageExpire.Append("日です。");
			// 残り日数メッセージ出力
			this.lblExpire.Text = strMessageExpire.ToString();
			this.lblExpire.Links.Add(start, restDays.Days.ToString().Length);
		}



		/// <summary>
		/// ライセンス入力
		/// </summary>
		private void btnThrow_Click(object sender, System.EventArgs e) {
			try {
				//ライセンスキーとライセンスタイプを取得
				string licenseKey = this.txtCdKey.Text.Trim();
				// True means standalone licensing; the online option gives false.
				bool isAnytime	  = this.rdoStandAlone.Checked;
				//ライセンスキーが入力されてなければ、エラーメッセージを出力
				if(licenseKey=="") {
					this.lblError.Text="ライセンスキーを入力してください。";
					return;
				}
				//レジストリ登録、シリアライズ処理
				this.lblError.Text =  認証_お試し.Instance.認証チェック(licenseKey,isAnytime,(this.tp!=null));
				//メッセージ出力後はフォームを非表示にしておく。
				this.Hide();
				//ライセンス認証完了メッセージを表示
				MessageBox.Show(this.tp,"TraToolのライセンス登録が完了しました。","TraTool",MessageBoxButtons.OK,MessageBoxIcon.Information);
				//ライセンス認証成功のため、DialogResult = OK → メインフォーム表示
				this.DialogResult = DialogResult.OK;
			}
			catch (認証Exception ex){
				// A 認証Exception from 認証チェック leaves the form visible with its message and
				// DialogResult unchanged, so the user can retry; other exception types are not
				// caught.
				this.lblError.Text =ex.Message;
			}
		}

		#endregion

		#region properties

		/// <summary>
		/// Plain wrapper around applyShow with no side effects.
		/// </summary>
		public bool ApplyShow {
			get{ return this.applyShow;}
			set{ this.applyShow = value;}
		}

		#region Buttons
		#region btnBack_Click
		/// <summary>
		/// Only visibility changes here; the key and error text stay until OK is pressed again.
		/// </summary>
		private void btnBack_Click(object sender, System.EventArgs e) {
			this.panel1.Visible = true;
			this.panel2.Visible = false;
		}
		#endregion

		#endregion

		#region

		#endregion
		#endregion


		#region Utility
		private void linkTraTool_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) {
			// Opens strUrl, the same address that setIntro appends to the link label.
			らんちゃ.ExecCommand(strUrl, "open", false);
		}

		private void setProp() {
			// パネルの表示
			this.Height = this.Height - this.ClientSize.Height + this.panel1.Bottom + this.panel1.Top;
			// Both panels now share one position, so they take turns by visibility.
			this.panel2.Top = this.panel1.Top;
			this.panel1.Visible=true;
			this.panel2.Visible=false;
		}

		private void setIntro() {
			// Message Edit
			System.Text.StringBuilder message = new System.Text.StringBuilder();
			message.Append("本製品は2週間ご使用いただける体験版です。\r\n");
			message.Append("体験版の使用期限以降も\r\n");
			message.Append("TraToolをご利用いただく場合は、\r\n");
			message.Append("TraToolホームページからライセンスを\r\n");
			message.Append("お買い求めいただき、ライセンス登録を\r\n");
			message.Append("してください。");
			this.lblTop.Text = message.ToString();
			this.linkTraTool.Text += "\r\n" + this.strUrl;
		}

		/// <summary>
		/// behaviorの項目の説明文作成
		/// </summary>
		private void setNote() {
			string strKeyRequired = "ライセンスキーが必要";
			string strInternet = "インターネットに接続した状態で";
			int start = 0 , start2 = 0;
			System.Text.StringBuilder behavior = new System.Text.StringBuilder();
			behavior.Append("・ライセンス登録には");
			// The offsets recorded before each phrase make only those phrases clickable: here 10
			// characters from offset 10.
			start = behavior.Length;
			behavior.Append(strKeyRequired);
			behavior.Append("です。\r\n");
			behavior.Append("　ライセンスを求めいただいた後に\r\n");
			behavior.Append("　ライセンス登録をしてください。\r\n");
			behavior.Append("・ライセンス登録をする際は、\r\n");
			behavior.Append("　必ず");
			start2 = behavior.Length;
			behavior.Append(strInternet);
			behavior.Append("\r\n");
			behavior.Append("　してください。");
			this.lblRegiNow.Text = behavior.ToString();
			this.lblRegiNow.Links.Add(start, strKeyRequired.Length);
			this.lblRegiNow.Links.Add(start2, strInternet.Length);
		}
		/// <summary>
		/// ライセンスキー等の注意文
		/// </summary>
		private void setNote2() {
			System.Text.StringBuilder privilege = new System.Text.StringBuilder();
			privilege.Append("ライセンスをお買い求めいただくと、登録したアドレス宛にメールが送付\r\n");
			privilege.Append("されます。メールに記載されているライセンスキーをコピーし、ここに\r\n");
			privilege.Append("貼り付けてください。");
			this.lblCdKeyAn.Text = privilege.ToString();
		}



		#endregion



	}
}
