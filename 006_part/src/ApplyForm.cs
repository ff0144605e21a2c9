/*
 * A registration dialog for the trial. Load reads the install type and expiry date from
 * RegistryTool.INSTANCE and fills the header, expiry text and close button. The apply button
 * enlarges the form to show the CD-KEY group. The register button passes the key to
 * 認証_お試し.Instance.認証チェック and sets the dialog result. Whether tp is null changes both the close
 * result and the third argument of that check.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;

namespace 認証関連
{
	public class ApplyForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label lblCdKeyAn;
		private System.Windows.Forms.Label lblCdKey;
		private System.Windows.Forms.Label lblFixUse;
		private System.Windows.Forms.CheckBox chbFixUse;
		private System.Windows.Forms.TextBox txtCdKey;
		private System.Windows.Forms.Button btnApply;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Label lblTop;
		private System.Windows.Forms.Label lblExpire;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label lblError;
		private System.Windows.Forms.Button btnThrow;

		private System.Windows.Forms.Form tp;
		private System.Windows.Forms.Button btnOK;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Stays REIGAI if Load throws before reading FIXUSE, and btnApply_Click then does nothing.
		/// </summary>
		private RegistryTool.INSTALL_TYPE getFixUse = RegistryTool.INSTALL_TYPE.REIGAI;
		protected bool applyShow = false;

		public ApplyForm()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}
		/// <summary>
		/// tp is only ever compared with null: it decides the close result and the last argument of
		/// 認証チェック.
		/// </summary>
		public ApplyForm(System.Windows.Forms.Form tp)
		{
			this.tp = tp;
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ApplyForm));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lblError = new System.Windows.Forms.Label();
			this.btnThrow = new System.Windows.Forms.Button();
			this.lblCdKeyAn = new System.Windows.Forms.Label();
			this.lblCdKey = new System.Windows.Forms.Label();
			this.lblFixUse = new System.Windows.Forms.Label();
			this.chbFixUse = new System.Windows.Forms.CheckBox();
			this.txtCdKey = new System.Windows.Forms.TextBox();
			this.btnApply = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.lblTop = new System.Windows.Forms.Label();
			this.lblExpire = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.lblError);
			this.groupBox1.Controls.Add(this.btnThrow);
			this.groupBox1.Controls.Add(this.lblCdKeyAn);
			this.groupBox1.Controls.Add(this.lblCdKey);
			this.groupBox1.Controls.Add(this.lblFixUse);
			this.groupBox1.Controls.Add(this.chbFixUse);
			this.groupBox1.Controls.Add(this.txtCdKey);
			this.groupBox1.Enabled = false;
			this.groupBox1.Location = new System.Drawing.Point(8, 240);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(480, 144);
			this.groupBox1.TabIndex = 17;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "製品登録";
			// 
			// lblError
			// 
			this.lblError.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblError.ForeColor = System.Drawing.Color.Red;
			this.lblError.Location = new System.Drawing.Point(72, 64);
			this.lblError.Name = "lblError";
			this.lblError.Size = new System.Drawing.Size(392, 23);
			this.lblError.TabIndex = 12;
			this.lblError.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnThrow
			// 
			this.btnThrow.Location = new System.Drawing.Point(392, 112);
			this.btnThrow.Name = "btnThrow";
			this.btnThrow.TabIndex = 11;
			this.btnThrow.Text = "登録";
			this.btnThrow.Click += new System.EventHandler(this.btnThrow_Click);
			// 
			// lblCdKeyAn
			// 
			this.lblCdKeyAn.Location = new System.Drawing.Point(40, 112);
			this.lblCdKeyAn.Name = "lblCdKeyAn";
			this.lblCdKeyAn.Size = new System.Drawing.Size(344, 23);
			this.lblCdKeyAn.TabIndex = 10;
			this.lblCdKeyAn.Text = "CD-KEYは\"-\"を含めて書いてください。";
			this.lblCdKeyAn.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblCdKey
			// 
			this.lblCdKey.Location = new System.Drawing.Point(8, 88);
			this.lblCdKey.Name = "lblCdKey";
			this.lblCdKey.Size = new System.Drawing.Size(64, 23);
			this.lblCdKey.TabIndex = 9;
			this.lblCdKey.Text = "CD-KEY";
			this.lblCdKey.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblFixUse
			// 
			this.lblFixUse.Location = new System.Drawing.Point(40, 40);
			this.lblFixUse.Name = "lblFixUse";
			this.lblFixUse.Size = new System.Drawing.Size(424, 23);
			this.lblFixUse.TabIndex = 8;
			this.lblFixUse.Text = "※注意　FixUseに登録する場合は必ずインターネットにつないでください。";
			this.lblFixUse.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// chbFixUse
			// 
			this.chbFixUse.Location = new System.Drawing.Point(8, 16);
			this.chbFixUse.Name = "chbFixUse";
			this.chbFixUse.Size = new System.Drawing.Size(64, 24);
			this.chbFixUse.TabIndex = 7;
			this.chbFixUse.Text = "FixUse";
			// 
			// txtCdKey
			// 
			this.txtCdKey.Location = new System.Drawing.Point(72, 88);
			this.txtCdKey.Name = "txtCdKey";
			this.txtCdKey.Size = new System.Drawing.Size(392, 19);
			this.txtCdKey.TabIndex = 6;
			this.txtCdKey.Text = "";
			// 
			// btnApply
			// 
			this.btnApply.Location = new System.Drawing.Point(8, 192);
			this.btnApply.Name = "btnApply";
			this.btnApply.Size = new System.Drawing.Size(480, 23);
			this.btnApply.TabIndex = 13;
			this.btnApply.Text = "今、登録します。";
			this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
			// 
			// btnClose
			// 
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnClose.Location = new System.Drawing.Point(8, 160);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(480, 23);
			this.btnClose.TabIndex = 14;
			this.btnClose.Text = "後で登録します。";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// lblTop
			// 
			this.lblTop.Location = new System.Drawing.Point(240, 0);
			this.lblTop.Name = "lblTop";
			this.lblTop.Size = new System.Drawing.Size(248, 120);
			this.lblTop.TabIndex = 15;
			this.lblTop.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// lblExpire
			// 
			this.lblExpire.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblExpire.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.lblExpire.Location = new System.Drawing.Point(8, 128);
			this.lblExpire.Name = "lblExpire";
			this.lblExpire.Size = new System.Drawing.Size(480, 23);
			this.lblExpire.TabIndex = 16;
			this.lblExpire.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(8, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(232, 120);
			this.pictureBox1.TabIndex = 18;
			this.pictureBox1.TabStop = false;
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnOK.Location = new System.Drawing.Point(392, 392);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(96, 24);
			this.btnOK.TabIndex = 19;
			this.btnOK.Text = "キャンセル";
			// 
			// ApplyForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(496, 231);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btnApply);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.lblTop);
			this.Controls.Add(this.lblExpire);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ApplyForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "ApplyForm";
			this.Load += new System.EventHandler(this.ApplyForm_Load);
			this.Closed += new System.EventHandler(this.ApplyForm_Closed);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void ApplyForm_Load(object sender, System.EventArgs e)
		{
			try{			
				getFixUse = RegistryTool.INSTANCE.FIXUSE;
				// With a non-blocking history and type REIGAI, Load returns early, so lblTop and
				// lblExpire stay empty.
				if(!RegistryTool.INSTANCE.UnableInstallBecauseOfHistory(false)){
					if(getFixUse == RegistryTool.INSTALL_TYPE.REIGAI){
						return;
					}
					StringBuilder strb = new StringBuilder();
					strb.Append("\nTratoolを利用いただき");
					strb.Append("\n\nまことにありがとうございます。");
					strb.Append("\n\nこれは2週間使えるお試し版です。");
					strb.Append("\n\nお客様は");
					strb.Append(RegistryTool.INSTANCE.expDate.Year.ToString());
					strb.Append("年"); 
					// Month and day are padded with a space to two characters, e.g. 3 becomes "
					// 3".
					strb.Append(RegistryTool.INSTANCE.expDate.Month.ToString().PadLeft(2,' '));
					strb.Append("月"); 
					strb.Append(RegistryTool.INSTANCE.expDate.Day.ToString().PadLeft(2,' '));
					strb.Append("日までつかえます。"); 
					lblTop.Text = strb.ToString();
					if(getFixUse == RegistryTool.INSTALL_TYPE.OTAMESI){
						setUnRegistered();
					}else{
						setRegistered();
					}
					// The designer already sets OK here; the blocked branch below switches it to
					// Cancel.
					btnClose.DialogResult = DialogResult.OK;
				}else{
					StringBuilder strb = new StringBuilder();
					strb.Append("\nTratoolを利用いただき");
					strb.Append("\n\nまことにありがとうございます。");
					strb.Append("\n\nこれは2週間使えるお試し版です。");
					lblTop.Text = strb.ToString();
					lblExpire.Text = "正式版を登録してください。";
					btnClose.Text = "終了します。";
					btnClose.DialogResult = DialogResult.Cancel;
				}
			}catch(Exception){
				// Only a message box is shown, and any labels set before the failure are kept.
				MessageBox.Show("TraToolの情報が正しくありません。");
			}
		}


		private void setRegistered(){
			lblExpire.Text = "お買い上げありがとうございました。";
			btnClose.Visible = false;
		}

		private void setUnRegistered(){
			// Whole days left, e.g. an expDate ten days after today gives 10; a date in the past
			// gives a negative count.
			TimeSpan span = RegistryTool.INSTANCE.expDate - DateTime.Today;
			lblExpire.Text = "お試し期間はあと"+ span.Days.ToString() + "日です";
		}

		private void btnApply_Click(object sender, System.EventArgs e)
		{
			if(getFixUse == RegistryTool.INSTALL_TYPE.OTAMESI){
				// A height of 448 reveals groupBox1 (top 240, height 144) and btnOK (top 392),
				// which the initial height of 231 hides.
				this.ClientSize = new Size(496, 448);
				groupBox1.Enabled = true;
			}else if(getFixUse == RegistryTool.INSTALL_TYPE.FIXUSE || getFixUse == RegistryTool.INSTALL_TYPE.NONE){
				lblExpire.Text = "既に登録されています。";
			}
		}
		private void btnClose_Click(object sender, System.EventArgs e)
		{
			// With tp set, Cancel overrides whatever DialogResult btnClose carries.
			if(tp != null){
				this.DialogResult = DialogResult.Cancel;
			}
				this.Close();
		}
		private void ApplyForm_Closed(object sender, System.EventArgs e)
		{
		}

		private void btnThrow_Click(object sender, System.EventArgs e)
		{
			lblError.Text="";
			try{
				string strCdKey = txtCdKey.Text.Trim();
				bool useFix = chbFixUse.Checked;
				if(strCdKey == ""){
					lblError.Text="CD-KEYを入力してください。";
					return;
				}
				// The returned string is shown in lblError. Setting DialogResult to OK below ends
				// a modal dialog. A 認証Exception keeps the form open with its message, and other
				// exceptions are not caught here.
				lblError.Text = 認証_お試し.Instance.認証チェック(strCdKey,useFix, tp != null);
				Hide();
				MessageBox.Show("お買い上げありがとうございます。");
				this.DialogResult = DialogResult.OK;
			}catch(認証Exception ex){
				lblError.Text = ex.Message;
			}
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}


		public bool ApplyShow{
			get{return this.applyShow;}
			set{this.applyShow = value;}
		}
	}
}
