/*
 * A help window that shows fixed usage instructions for loading a translation text and a glossary,
 * registering terms and saving, below an image. It keeps the owning lantatia, clears that owner's
 * usage field when disposed, and its close button only hides the window.
 */
namespace lantatia
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Usage の概要の説明です。
	/// </summary>
	public class Usage : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.PictureBox pictureBox1;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label label1;
		private lantatia p;
		public Usage(lantatia pa)
		{
			p = pa;
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			// Set after InitializeComponent, because label1 is only created there.
			label1.Text =
				"使い方\n\n"+
				"翻訳文と用語集を用意する。\n"+
				"①[File]→[Load翻訳文]で翻訳文を開く\n"+
				"②[File]→[Open用語集]で用語集を開く(新規で作るときは開けなくていい)\n\n"+
				"作業\n"+
				"①左のウィンドウで原語を選択\n"+
				"②中央のウィンドウで訳語を選択\n"+
				"③エンターキーを押す\n"+
				"これで用語の登録は完了！\n"+
				"どんどん作業を続ける。\n\n"+
				"保存\n"+
				"[File]→[Save用語集]で上書き保存。\n"+
				"[File]→[Save用語集As]で別名保存。";
		}

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Runs on both the disposing and the finalizer path, so the owner's usage field is
			// cleared either way.
			if(p!=null)
				p.usage = null;
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Usage));
			this.button1 = new System.Windows.Forms.Button();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// button1
			// 
			this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button1.Location = new System.Drawing.Point(84, 380);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(84, 20);
			this.button1.TabIndex = 0;
			this.button1.Text = "閉じる";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(16, 4);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(220, 100);
			this.pictureBox1.TabIndex = 1;
			this.pictureBox1.TabStop = false;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(4, 108);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(252, 264);
			this.label1.TabIndex = 2;
			// 
			// Usage
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.button1;
			this.ClientSize = new System.Drawing.Size(260, 401);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.button1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "Usage";
			this.Text = "愛+LOVE=JargonMaker";
			this.ResumeLayout(false);

		}
		#endregion

		private void button1_Click(object sender, System.EventArgs e)
		{
			// Hide leaves the form undisposed, so p.usage keeps pointing at it.
			Hide();
		}
	}
}
