/*
 * Shows a titled panel with an optional status line and a rich text body, plus one lazily created
 * shared instance. SetContent with a handler makes the body editable, and every text change then
 * reports the original text, the current text and the caller argument to that handler. Without a
 * handler the body is read-only. Content stores line breaks as tabs, so values passing through it
 * are single-line.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace JamaicanInterfaces
{
	public class CReferenceText : System.Windows.Forms.UserControl
	{
		#region Instance

		private static CReferenceText refTxt	= null;

		public static CReferenceText Instance
		{
			get
			{
				// The first access builds the panel empty, read-only and with its status line
				// hidden, since both the status and the handler are null.
				if( refTxt == null )
				{
					refTxt = new CReferenceText();
					refTxt.SetContent( "", "", "", null, null );
				}

				return refTxt;
			}
		}
		#endregion Instance

		private System.Windows.Forms.Label TitleLabel;
		private System.Windows.Forms.Label StatusLabel;
		public MouseWheelControlableRichTextBox contentText;


		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		protected Callback ModifiedCallback = null;
		private string CallerArg;
		/// <summary>
		/// This is the text as given to the last SetContent, in tab form, and each report passes it
		/// to the handler for comparison.
		/// </summary>
		private string orgText;

		public CReferenceText()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			this.contentText.ReadOnly = false;
			TitleLabel.Text	= "コメント";
			StatusLabel.Text = "";
			contentText.Text	= "";

			MouseWheelManager.Instance.Regist( contentText );
		}

		/// <summary>
		/// Clean up any resources being used.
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.TitleLabel = new System.Windows.Forms.Label();
			this.StatusLabel = new System.Windows.Forms.Label();
			this.contentText = new JamaicanInterfaces.MouseWheelControlableRichTextBox();
			this.SuspendLayout();
			// 
			// TitleLabel
			// 
			this.TitleLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.TitleLabel.Location = new System.Drawing.Point(0, 0);
			this.TitleLabel.Name = "TitleLabel";
			this.TitleLabel.Size = new System.Drawing.Size(372, 12);
			this.TitleLabel.TabIndex = 0;
			this.TitleLabel.Text = "コメント";
			// 
			// StatusLabel
			// 
			this.StatusLabel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.StatusLabel.Location = new System.Drawing.Point(0, 160);
			this.StatusLabel.Name = "StatusLabel";
			this.StatusLabel.Size = new System.Drawing.Size(372, 12);
			this.StatusLabel.TabIndex = 1;
			this.StatusLabel.Text = "status";
			// 
			// contentText
			// 
			this.contentText.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.contentText.Dock = System.Windows.Forms.DockStyle.Fill;
			this.contentText.BackColor = Color.FromArgb( 221, 227, 219 );
			this.contentText.Location = new System.Drawing.Point(0, 12);
			this.contentText.Multiline = true;
			this.contentText.Name = "contentText";
			this.contentText.Size = new System.Drawing.Size(372, 148);
			this.contentText.TabIndex = 2;
			this.contentText.Text = "textBox1";
			this.contentText.TextChanged += new EventHandler( OnTextChange );
		
			// 
			// ReferenceText
			// 
			this.Controls.Add(this.contentText);
			this.Controls.Add(this.StatusLabel);
			this.Controls.Add(this.TitleLabel);
			this.Name = "ReferenceText";
			this.Size = new System.Drawing.Size(372, 172);
			this.ResumeLayout(false);

		}
		#endregion

		public void SetContent( string Title, string Content, string status )
		{
			// The current handler gets one last report of the edited text before the call below
			// clears it and makes the text read-only.
			if( ModifiedCallback != null )
			{
				ModifiedCallback( orgText, this.Content, CallerArg );
			}
			
			SetContent( Title, Content, status, null, null );
		}
		public void SetContent( string Title, string Content, string status, Callback OnModify, string callerArg )
		{
			TitleLabel.Text	= Title;
			// The previous handler is let go first, so the setter's TextChanged reaches no handler
			// and the new text is not reported to it as an edit.
			ModifiedCallback = null;
			orgText = this.Content = Content;

			// A null status hides the label, while an empty string keeps it shown but blank.
			if( status != null )
			{
				StatusLabel.Text = status;
				StatusLabel.Visible = true;
			}
			else
			{
				StatusLabel.Visible = false;
			}


			// The body is editable only while a handler is set to receive the changes.
			if( OnModify == null)
			{
				this.contentText.ReadOnly = true;
			}
			else
			{
				this.contentText.ReadOnly = false;
			}
			
			
			ModifiedCallback = OnModify;
			CallerArg = callerArg;
		}

		private void OnTextChange( object sender, EventArgs e )
		{
			if( ModifiedCallback != null )
			{
				ModifiedCallback( orgText, this.Content, CallerArg );
			}
		}

		public string Content
		{
			get
			{
				string	str = contentText.Text;

				if( str != null )
				{
					// CRLF must be replaced first so that a pair becomes one tab, not two; for
					// example "a\r\nb" gives "a\tb".
					str = str.Replace( "\r\n", "\t" );
					str = str.Replace( "\r", "\t" );
					str = str.Replace( "\n", "\t" );
				}

				return str;
			}
			set
			{
				string	str = value;

				if( str != null )
				{
					// Each tab becomes a line break, so a tab typed into the body also comes back
					// as a new line after the round trip.
					str = str.Replace( "\t", "\r\n" );
				}

				this.contentText.Text = str;
			}
		}
		public int SelectionStart
		{
			get
			{
				return this.contentText.SelectionStart;
			}
		}
		public string SelectedText
		{
			get
			{
				return this.contentText.SelectedText;
			}
		}
	}
}
