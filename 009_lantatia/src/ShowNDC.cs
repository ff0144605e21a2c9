/*
 * Shows three list boxes side by side, for 類, 網 and 目, and passes every selection change to the
 * NDCGUI given to the constructor as list indices. The owner fills the lists through Set類, Set網
 * and Set目. Each of these selects the first entry, which raises the matching SelectedIndexChanged
 * handler and so reports to ndcgui at once. After each change, the label NDCNo shows the three
 * indices joined as text.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace lantatia
{
	public class ShowNDC : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox NDC目;
		private System.Windows.Forms.ListBox NDC網;
		private System.Windows.Forms.ListBox NDC類;
		private System.Windows.Forms.Label NDCNo;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		NDCGUI	ndcgui;
		public ShowNDC(NDCGUI xndcgui)
		{
			ndcgui	= xndcgui;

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

		//	NDC類一覧のセット
		public virtual	void	Set類(string[] list)
		{
			NDC類.Items.Clear();
			for (int i = 0; i < list.Length; i++)
				NDC類.Items.Add(list[i]);
			// Assigning 0 raises NDC類_SelectedIndexChanged, so ndcgui.Change類 runs inside this
			// call. An empty list makes this assignment throw ArgumentOutOfRangeException.
			NDC類.SelectedIndex	= 0;
		}
		//	NDC網一覧のセット
		public virtual	void	Set網(string[] list)
		{
			NDC網.Items.Clear();
			for (int i = 0; i < list.Length; i++)
				NDC網.Items.Add(list[i]);
			NDC網.SelectedIndex	= 0;
		}
		//	NDC目一覧のセット
		public virtual	void	Set目(string[] list)
		{
			NDC目.Items.Clear();
			for (int i = 0; i < list.Length; i++)
				NDC目.Items.Add(list[i]);
			NDC目.SelectedIndex	= 0;
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			this.NDCNo = new System.Windows.Forms.Label();
			this.NDC目 = new System.Windows.Forms.ListBox();
			this.NDC網 = new System.Windows.Forms.ListBox();
			this.NDC類 = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// NDCNo
			// 
			this.NDCNo.Location = new System.Drawing.Point(12, 12);
			this.NDCNo.Name = "NDCNo";
			this.NDCNo.Size = new System.Drawing.Size(148, 16);
			this.NDCNo.TabIndex = 7;
			// 
			// NDC目
			// 
			this.NDC目.ItemHeight = 12;
			this.NDC目.Location = new System.Drawing.Point(456, 36);
			this.NDC目.Name = "NDC目";
			this.NDC目.Size = new System.Drawing.Size(244, 172);
			this.NDC目.TabIndex = 6;
			this.NDC目.SelectedIndexChanged += new System.EventHandler(this.NDC目_SelectedIndexChanged);
			// 
			// NDC網
			// 
			this.NDC網.ItemHeight = 12;
			this.NDC網.Location = new System.Drawing.Point(224, 36);
			this.NDC網.Name = "NDC網";
			this.NDC網.Size = new System.Drawing.Size(228, 172);
			this.NDC網.TabIndex = 5;
			this.NDC網.SelectedIndexChanged += new System.EventHandler(this.NDC網_SelectedIndexChanged);
			// 
			// NDC類
			// 
			this.NDC類.ItemHeight = 12;
			this.NDC類.Location = new System.Drawing.Point(8, 36);
			this.NDC類.Name = "NDC類";
			this.NDC類.Size = new System.Drawing.Size(212, 172);
			this.NDC類.TabIndex = 4;
			this.NDC類.SelectedIndexChanged += new System.EventHandler(this.NDC類_SelectedIndexChanged);
			// 
			// ShowNDC
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(708, 217);
			this.Controls.Add(this.NDCNo);
			this.Controls.Add(this.NDC目);
			this.Controls.Add(this.NDC網);
			this.Controls.Add(this.NDC類);
			this.Name = "ShowNDC";
			this.Text = "NDC分類";
			this.ResumeLayout(false);

		}
		#endregion

		private void NDC類_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ndcgui.Change類(NDC類.SelectedIndex);
			// Indices are joined with no separator: 3, 1 and 4 give "314". An index of 10 or more,
			// or -1 for no selection, makes the text longer.
			NDCNo.Text	= NDC類.SelectedIndex.ToString() + NDC網.SelectedIndex.ToString() + NDC目.SelectedIndex.ToString();
		}
		private void NDC網_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The 類 index is passed as well, so the call carries both levels of the selection.
			ndcgui.Change綱(NDC類.SelectedIndex, NDC網.SelectedIndex);
			NDCNo.Text	= NDC類.SelectedIndex.ToString() + NDC網.SelectedIndex.ToString() + NDC目.SelectedIndex.ToString();
		}
		private void NDC目_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Passes all three indices, so the call carries the full selection path.
			ndcgui.Change目(NDC類.SelectedIndex, NDC網.SelectedIndex, NDC目.SelectedIndex);
			NDCNo.Text	= NDC類.SelectedIndex.ToString() + NDC網.SelectedIndex.ToString() + NDC目.SelectedIndex.ToString();
		}
	}
}
