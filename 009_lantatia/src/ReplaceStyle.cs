/*
 * Shows a modal dialog where the user picks one of three replacement styles for chosen terms,
 * previews each style on a fixed sample phrase, and writes the choice back to the shared
 * iniFile.c連想記憶 instance. 置換方法の取得 drives the flow. InitFromIni loads the stored style and marker
 * strings. Each radio button's CheckedChanged handler, ReplaceMethodChanged, keeps the preview and
 * selectedStyle in step with the checked button. The OK handler then saves the style and sets the
 * number that is returned.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using sentence_breaker;

namespace lantatia {
///	<summary>
///	選択用語の置換方式選択用ダイアログ
///	</summary>
public class ReplaceStyle : Form {
	/// <summary>
	/// 必須のデザイナ変数です。
	/// </summary>
	private System.Windows.Forms.GroupBox 置換形式;
	public static string BEFORE_SEPERATOR = "⋤";
	public static string AFTER_SEPERATOR  = "⋥";
	private System.Windows.Forms.RadioButton 完全置換;
	private System.Windows.Forms.RadioButton 置換と原文;
	private System.Windows.Forms.RadioButton マーキング付置換;

	private System.Windows.Forms.Label srcSample;
	private System.Windows.Forms.Label label2;
	private System.Windows.Forms.Label label3;
	private System.Windows.Forms.Label label4;
	private System.Windows.Forms.Button GoReplace;
	private System.Windows.Forms.Button ReplaceCancel;
	private System.Windows.Forms.Label dstSample;
	/// <summary>
	/// Value returned by 置換方法の取得: -1 for cancel or close, otherwise 0, 1 or 2 as set by
	/// GoReplace_Click.
	/// </summary>
	private int result;
	private System.Windows.Forms.Label 修正セパレータ;
	private System.Windows.Forms.Label label1;

	iniFile.c連想記憶	myMem;
	string prolog;
	string sepalog;
	string epilog;
	private System.Windows.Forms.GroupBox groupBox1;
	private System.Windows.Forms.Label label30;

	/// <summary>
	/// Kept equal to the checked radio button by ReplaceMethodChanged; SaveToIni stores this value.
	/// </summary>
	int selectedStyle;
	private System.ComponentModel.Container components = null;

	public ReplaceStyle() {
		myMem = iniFile.c連想記憶.getInstance();
		//
		// Windows フォーム デザイナ サポートに必要です。
		//
		InitializeComponent();
		result = 0;
	}

	public void SetSource(String src) {
	}

	public void SetDest(string dst) {
	}

	private void InitFromIni() {
		prolog	= myMem.SUBSTITUTION_PROLOG;
		sepalog	= myMem.SUBSTITUTION_SEPALOG;
		epilog	= myMem.SUBSTITUTION_EPILOG;
		修正セパレータ.Text = myMem.SUBSTITUTION_COLON;

		// int.Parse throws on a non-numeric stored value. A negative value becomes 2, and any
		// value above 2 falls to the default branch and is treated as 0.
		int i = int.Parse(myMem.SUBSTITUTION_STYLE);
		if (i < 0)
			i = 2;
		switch (i) { 
		default:
		case 0:
			完全置換.Checked = true;
			setSeperatorTextVisible(false);
			break;
		case 1:
			マーキング付置換.Checked = true;
			setSeperatorTextVisible(false);
			break;
		case 2:
			置換と原文.Checked = true;
			setSeperatorTextVisible(true);
			break;
		}
		// Called directly so that the preview and selectedStyle match the stored style even when
		// the button was already checked and setting Checked raised no event.
		ReplaceMethodChanged(null, null);
	}
	private void SaveToIni() {
		myMem.SUBSTITUTION_STYLE = selectedStyle.ToString();
	}

	/// <summary>
	/// 使用されているリソースに後処理を実行します。
	/// </summary>
	protected override void Dispose(bool disposing) {
		if(disposing) {
			if (components != null) {
				components.Dispose();
			}
		}
		base.Dispose(disposing);
	}

	#region Windows フォーム デザイナで生成されたコード
	/// <summary>
	/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
	/// コード エディタで変更しないでください。
	/// </summary>
	private void InitializeComponent() {
		this.置換形式 = new System.Windows.Forms.GroupBox();
		this.完全置換 = new System.Windows.Forms.RadioButton();
		this.マーキング付置換 = new System.Windows.Forms.RadioButton();
		this.置換と原文 = new System.Windows.Forms.RadioButton();
		this.srcSample = new System.Windows.Forms.Label();
		this.dstSample = new System.Windows.Forms.Label();
		this.label2 = new System.Windows.Forms.Label();
		this.label3 = new System.Windows.Forms.Label();
		this.label4 = new System.Windows.Forms.Label();
		this.GoReplace = new System.Windows.Forms.Button();
		this.ReplaceCancel = new System.Windows.Forms.Button();
		this.修正セパレータ = new System.Windows.Forms.Label();
		this.label1 = new System.Windows.Forms.Label();
		this.groupBox1 = new System.Windows.Forms.GroupBox();
		this.label30 = new System.Windows.Forms.Label();
		this.置換形式.SuspendLayout();
		this.groupBox1.SuspendLayout();
		this.SuspendLayout();
		// 
		// 置換形式
		// 
		this.置換形式.Controls.Add(this.完全置換);
		this.置換形式.Controls.Add(this.マーキング付置換);
		this.置換形式.Controls.Add(this.置換と原文);
		this.置換形式.Location = new System.Drawing.Point(24, 16);
		this.置換形式.Name = "置換形式";
		this.置換形式.Size = new System.Drawing.Size(300, 100);
		this.置換形式.TabIndex = 0;
		this.置換形式.TabStop = false;
		this.置換形式.Text = "置換形式";
		// 
		// 完全置換
		// 
		this.完全置換.Checked = true;
		this.完全置換.Location = new System.Drawing.Point(28, 21);
		this.完全置換.Name = "完全置換";
		this.完全置換.Size = new System.Drawing.Size(200, 20);
		this.完全置換.TabIndex = 0;
		this.完全置換.TabStop = true;
		this.完全置換.Text = "置換タグなしで原語を残さない";
		this.完全置換.CheckedChanged += new System.EventHandler(this.ReplaceMethodChanged);
		// 
		// マーキング付置換
		// 
		this.マーキング付置換.Location = new System.Drawing.Point(28, 69);
		this.マーキング付置換.Name = "マーキング付置換";
		this.マーキング付置換.Size = new System.Drawing.Size(200, 20);
		this.マーキング付置換.TabIndex = 2;
		this.マーキング付置換.Text = "置換タグありで原語を残さない";
		this.マーキング付置換.CheckedChanged += new System.EventHandler(this.ReplaceMethodChanged);
		// 
		// 置換と原文
		// 
		this.置換と原文.Location = new System.Drawing.Point(28, 45);
		this.置換と原文.Name = "置換と原文";
		this.置換と原文.Size = new System.Drawing.Size(200, 20);
		this.置換と原文.TabIndex = 1;
		this.置換と原文.Text = "置換タグありで原語を残す";
		this.置換と原文.CheckedChanged += new System.EventHandler(this.ReplaceMethodChanged);
		// 
		// srcSample
		// 
		this.srcSample.Location = new System.Drawing.Point(76, 32);
		this.srcSample.Name = "srcSample";
		this.srcSample.Size = new System.Drawing.Size(220, 15);
		this.srcSample.TabIndex = 1;
		this.srcSample.Text = "S glycoprotein gene";
		this.srcSample.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		// 
		// dstSample
		// 
		this.dstSample.Location = new System.Drawing.Point(76, 64);
		this.dstSample.Name = "dstSample";
		this.dstSample.Size = new System.Drawing.Size(220, 15);
		this.dstSample.TabIndex = 2;
		this.dstSample.Text = "S 糖タンパク gene";
		this.dstSample.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		// 
		// label2
		// 
		this.label2.Location = new System.Drawing.Point(164, 48);
		this.label2.Name = "label2";
		this.label2.Size = new System.Drawing.Size(16, 16);
		this.label2.TabIndex = 3;
		this.label2.Text = "↓";
		this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		// 
		// label3
		// 
		this.label3.Location = new System.Drawing.Point(20, 32);
		this.label3.Name = "label3";
		this.label3.Size = new System.Drawing.Size(52, 15);
		this.label3.TabIndex = 4;
		this.label3.Text = "置換前：";
		this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// label4
		// 
		this.label4.Location = new System.Drawing.Point(20, 64);
		this.label4.Name = "label4";
		this.label4.Size = new System.Drawing.Size(52, 15);
		this.label4.TabIndex = 5;
		this.label4.Text = "置換後：";
		this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// GoReplace
		// 
		this.GoReplace.Location = new System.Drawing.Point(96, 296);
		this.GoReplace.Name = "GoReplace";
		this.GoReplace.Size = new System.Drawing.Size(70, 24);
		this.GoReplace.TabIndex = 6;
		this.GoReplace.Text = "OK";
		this.GoReplace.Click += new System.EventHandler(this.GoReplace_Click);
		// 
		// ReplaceCancel
		// 
		this.ReplaceCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.ReplaceCancel.Location = new System.Drawing.Point(176, 296);
		this.ReplaceCancel.Name = "ReplaceCancel";
		this.ReplaceCancel.Size = new System.Drawing.Size(70, 24);
		this.ReplaceCancel.TabIndex = 7;
		this.ReplaceCancel.Text = "キャンセル";
		this.ReplaceCancel.Click += new System.EventHandler(this.ReplaceCancel_Click);
		// 
		// 修正セパレータ
		// 
		this.修正セパレータ.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
		this.修正セパレータ.Location = new System.Drawing.Point(288, 260);
		this.修正セパレータ.Name = "修正セパレータ";
		this.修正セパレータ.Size = new System.Drawing.Size(40, 15);
		this.修正セパレータ.TabIndex = 17;
		this.修正セパレータ.Text = ":";
		this.修正セパレータ.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		this.修正セパレータ.Visible = false;
		// 
		// label1
		// 
		this.label1.Location = new System.Drawing.Point(132, 260);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(152, 15);
		this.label1.TabIndex = 18;
		this.label1.Text = "指定語と代替案のセパレータ：";
		this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.label1.Visible = false;
		// 
		// groupBox1
		// 
		this.groupBox1.Controls.Add(this.srcSample);
		this.groupBox1.Controls.Add(this.dstSample);
		this.groupBox1.Controls.Add(this.label2);
		this.groupBox1.Controls.Add(this.label3);
		this.groupBox1.Controls.Add(this.label4);
		this.groupBox1.Location = new System.Drawing.Point(24, 136);
		this.groupBox1.Name = "groupBox1";
		this.groupBox1.Size = new System.Drawing.Size(300, 100);
		this.groupBox1.TabIndex = 41;
		this.groupBox1.TabStop = false;
		this.groupBox1.Text = "プレビュー";
		// 
		// label30
		// 
		this.label30.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
		this.label30.Location = new System.Drawing.Point(24, 280);
		this.label30.Name = "label30";
		this.label30.Size = new System.Drawing.Size(300, 2);
		this.label30.TabIndex = 40;
		// 
		// ReplaceStyle
		// 
		this.AcceptButton = this.GoReplace;
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
		this.CancelButton = this.ReplaceCancel;
		this.ClientSize = new System.Drawing.Size(344, 333);
		this.Controls.Add(this.groupBox1);
		this.Controls.Add(this.label30);
		this.Controls.Add(this.ReplaceCancel);
		this.Controls.Add(this.GoReplace);
		this.Controls.Add(this.置換形式);
		this.Controls.Add(this.label1);
		this.Controls.Add(this.修正セパレータ);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "ReplaceStyle";
		this.ShowInTaskbar = false;
		this.Text = "統一用語をすべて置換";
		this.置換形式.ResumeLayout(false);
		this.groupBox1.ResumeLayout(false);
		this.ResumeLayout(false);

	}
	#endregion

	void ReplaceMethodChanged(object sender, EventArgs e) {
		if (完全置換.Checked) {
			dstSample.Text = "S 糖タンパク gene";
			selectedStyle = 0;
			setSeperatorTextVisible(false);
		}
		else if (マーキング付置換.Checked) {
			dstSample.Text = "S " + prolog + "糖タンパク" + epilog + " gene";
			selectedStyle = 1;
			setSeperatorTextVisible(false);
		}
		else if (置換と原文.Checked) {
			// Example: with prolog "[", sepalog "|" and epilog "]", the preview reads "S
			// [glycoprotein|糖タンパク] gene".
			dstSample.Text = "S " + prolog + "glycoprotein" + sepalog + "糖タンパク" + epilog + " gene";
			selectedStyle = 2;
			setSeperatorTextVisible(true);
		}
	}
	void setSeperatorTextVisible(bool visible) {
	}

	/// <summary>
	/// This loads the stored style and shows the dialog modally. It returns the style number set by
	/// OK, or -1 after the cancel button or the title-bar close box.
	/// </summary>
	public int 置換方法の取得(IWin32Window parent) {
		InitFromIni();
		// Preset to -1 so that closing through the title bar, which runs neither button handler,
		// reports cancel.
		result = -1;
		ShowDialog(parent);
		// GoReplace_Click has already saved, so this writes again only for results 1 and 2.
		if (result > 0)
			SaveToIni();
		return result;
	}

	private void ReplaceCancel_Click(object sender, EventArgs e) {
		result = -1;
	}

	private void GoReplace_Click(object sender, EventArgs e) {
		// Saves selectedStyle, which matches the checked button, so the stored style agrees with
		// the result set below.
		SaveToIni();
		if (完全置換.Checked)
			result = 0;
		else if (マーキング付置換.Checked)
			result = 1;
		else if (置換と原文.Checked)
			result = 2;
		// Setting the result ends the modal ShowDialog in 置換方法の取得 and gives the owner back.
		DialogResult = DialogResult.OK;
	}

	/// <summary>
	/// Forwards to ReplaceMethodChanged; nothing in InitializeComponent attaches this handler.
	/// </summary>
	private void マーキング変更(object sender, EventArgs e) {
		ReplaceMethodChanged(sender, e);
	}

}

}
