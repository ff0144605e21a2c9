/*
 * Asks the user for a line number in a modal dialog and returns it. 行番号入力 resets the shared lineNo
 * field to -1, shows the form and returns the field once the dialog closes. Key filtering admits
 * only digits and control characters, and a regex check enables OK only when the whole text is
 * digits. Go_Click stores the parsed number, so cancelling or closing the window returns -1.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions; 

namespace lantatia
{
	/// <summary>
	/// 行移動入力 の概要の説明です。
	/// </summary>
	public class 行移動入力 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Anchored at both ends, so "12" matches but an empty text or "1a" does not.
		/// </summary>
		private const string reg数値 = "^[0-9]+$";
		private int lineNo;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button Jump_button;
		private System.Windows.Forms.TextBox txLineNo;
		private System.Windows.Forms.Button cancel_button;
		private System.Windows.Forms.Label label30;
		private System.Windows.Forms.ContextMenu contextMenuDummy;
		private string num = "0123456789";
		private System.Text.RegularExpressions.Regex reg;

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public 行移動入力()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
            reg = new System.Text.RegularExpressions.Regex(reg数値, RegexOptions.Compiled);
			lineNo=-1;
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
		/// デザイナ サポートに必要なメソッドです。コード エディタで
		/// 内容を変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.txLineNo = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.Jump_button = new System.Windows.Forms.Button();
			this.cancel_button = new System.Windows.Forms.Button();
			this.label30 = new System.Windows.Forms.Label();
			this.contextMenuDummy = new System.Windows.Forms.ContextMenu();
			this.SuspendLayout();
			// 
			// txLineNo
			// 
			this.txLineNo.ContextMenu = this.contextMenuDummy;
			this.txLineNo.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.txLineNo.Location = new System.Drawing.Point(100, 12);
			this.txLineNo.MaxLength = 9;
			this.txLineNo.Name = "txLineNo";
			this.txLineNo.Size = new System.Drawing.Size(96, 19);
			this.txLineNo.TabIndex = 0;
			this.txLineNo.Text = "";
			this.txLineNo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.lineNo_KeyPress);
			this.txLineNo.TextChanged += new System.EventHandler(this.lineNo_TextChange);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(44, 15);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(52, 15);
			this.label1.TabIndex = 41;
			this.label1.Text = "行番号：";
			// 
			// Jump_button
			// 
			this.Jump_button.Enabled = false;
			this.Jump_button.Location = new System.Drawing.Point(47, 56);
			this.Jump_button.Name = "Jump_button";
			this.Jump_button.Size = new System.Drawing.Size(70, 24);
			this.Jump_button.TabIndex = 42;
			this.Jump_button.Text = "OK";
			this.Jump_button.Click += new System.EventHandler(this.Go_Click);
			// 
			// cancel_button
			// 
			this.cancel_button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancel_button.Location = new System.Drawing.Point(127, 56);
			this.cancel_button.Name = "cancel_button";
			this.cancel_button.Size = new System.Drawing.Size(70, 24);
			this.cancel_button.TabIndex = 43;
			this.cancel_button.Text = "キャンセル";
			this.cancel_button.Click += new System.EventHandler(this.cancel_Click);
			// 
			// label30
			// 
			this.label30.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label30.Location = new System.Drawing.Point(17, 45);
			this.label30.Name = "label30";
			this.label30.Size = new System.Drawing.Size(210, 2);
			this.label30.TabIndex = 44;
			// 
			// 行移動入力
			// 
			this.AcceptButton = this.Jump_button;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.cancel_button;
			this.ClientSize = new System.Drawing.Size(244, 88);
			this.Controls.Add(this.label30);
			this.Controls.Add(this.cancel_button);
			this.Controls.Add(this.Jump_button);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txLineNo);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.ImeMode = System.Windows.Forms.ImeMode.Off;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "行移動入力";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "指定行へ移動";
			this.ResumeLayout(false);

		}
		#endregion

		public int 行番号入力(System.Windows.Forms.IWin32Window parent)
		{
			// Reset before each showing so a number from an earlier use of the same form is not
			// returned.
			lineNo=-1;
			txLineNo.Text = "";
			this.ShowDialog(parent);
			return lineNo;
		}

		private void Go_Click(object sender, System.EventArgs e)
		{
			try
			{
				// With MaxLength 9 the largest possible text is 999999999, which still fits in an
				// int.
				lineNo = Convert.ToInt32(txLineNo.Text);
				// Setting the result ends ShowDialog and gives the owner back. A failed conversion
				// skips this and keeps the dialog open.
				this.DialogResult = DialogResult.OK;
			}
			catch
			{
			}
		}

		private void cancel_Click(object sender, System.EventArgs e)
		{
			lineNo=-1;
		}

		private void lineNo_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(Char.IsControl(e.KeyChar))
			{
				return;
			}
			// Control characters such as backspace returned above, so only the ten characters in
			// num are let through here.
			if(num.IndexOf(e.KeyChar)<0)
			{
				e.Handled=true;
			}
		}

		private void lineNo_TextChange(object sender, System.EventArgs e)
		{
			Match mc = reg.Match(this.txLineNo.Text);
			if((mc == null)||(!mc.Success))
			{
				Jump_button.Enabled = false;
			}
			else
			{
				Jump_button.Enabled = true;
			}
		}
	}
}
