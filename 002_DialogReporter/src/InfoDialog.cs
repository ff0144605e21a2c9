using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DialogReporter
{
	/// <summary>
	/// Summary description for InfoDialog.
	/// </summary>
	public class InfoDialog : System.Windows.Forms.Form
	{
		public Label label;
		private System.ComponentModel.Container components = null;

		public InfoDialog()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null)
				components.Dispose();
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			label = new Label();
			this.SuspendLayout();
			this.label.Location = new System.Drawing.Point(8, 12);
			this.label.Name = "label";
			this.label.Size = new System.Drawing.Size(276, 100);
			this.label.TabIndex = 0;
			this.label.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(290, 115);
			this.ControlBox = false;
			this.Controls.Add(this.label);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "InfoDialog";
			this.ShowInTaskbar = false;
			this.Text = "進行状況";
			this.FormClosing += new FormClosingEventHandler(onClosing);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Cancelling the user's close keeps the dialog alive, so the user can never close it; it can
		/// only be hidden. The program's own exit closes it.
		/// </summary>
		private void onClosing(object sender, FormClosingEventArgs e)
		{
			e.Cancel = e.CloseReason == CloseReason.UserClosing;
		}
	}
}
