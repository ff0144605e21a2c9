/*
 * Shows the uninstall confirmation dialog. On Next it runs the license check in BeforeUninstall,
 * writes the registry marker and starts msiexec to remove the product. A false check or any
 * exception leaves the program installed and the dialog open.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Uninstaller
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        private const string MESSAGEBOX_TITLE = "TraTool";

		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Form1));
            this.label1 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
            this.label1.Location = new System.Drawing.Point(16, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(416, 96);
            this.label1.TabIndex = 0;
            this.label1.Text = "TraToolの設定情報およびTraToolのプログラムファイルはすべて削除されます。\nTraToolに関連付けられたファイルは削除されません。\n\nアンインストールしますか?";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(352, 128);
            this.button1.Name = "button1";
            this.button1.TabIndex = 1;
            this.button1.Text = "次へ(&N) >";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(264, 128);
            this.button2.Name = "button2";
            this.button2.TabIndex = 2;
            this.button2.Text = "キャンセル";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // Form1
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(434, 165);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TraToolのアンインストール";
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new Form1());
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			try
			{
				BeforeUninstall bu = new BeforeUninstall();
                // False means the user cancelled or the release did not go through. Focus then
                // moves to the cancel button and the form stays open.
                if (bu.CheckInfoToUninstall())
				{
					// ここでレジストリ書くっと。
					bu.SetRegistryValue();
					// ここでアンインストール
                    bu.Remove("msiexec.exe", "/x {C78CAAA5-A69F-45E5-90A1-2F27B24A1AED} /qr");
					// msiexec /x uninstalls the given product code and /qr uses a reduced UI.
					// Remove does not wait, so the form closes while msiexec runs.
					this.Close();
				}
				else
				{
					this.button2.Focus();
				}
			}
			catch
			{
				// Shown for exceptions that escape any step above, such as a failure to start
				// msiexec.
				MessageBox.Show("アンインストール中にエラーが発生しました。\nTraToolは削除されませんでした。", 
                    MESSAGEBOX_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void button2_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
