/*
 * Wraps a TextBox for ICopyAndPaste, reading and writing every text and selection member directly
 * on the control, with Length taken from TextLength.
 */
using System.Windows.Forms;

namespace lantatia
{
	/// <summary>
	/// TextBoxCopyAndPaste の概要の説明です。
	/// </summary>
	internal class TextBoxCopyAndPaste : ICopyAndPaste
	{
		private TextBox control_ = null;

		public TextBoxCopyAndPaste( TextBox textBox )
		{
			control_ = textBox;
		}

		public bool EqualControl( Control c )
		{
			return ( c == control_ );
		}

		public string SelectedText
		{
			set { control_.SelectedText = value; }
			get { return control_.SelectedText; }
		}

		public string Text
		{
			set { control_.Text = value; }
			get { return control_.Text; }
		}

		public int SelectionLength
		{
			get { return control_.SelectionLength; }
		}

		public int Length
		{
			get { return control_.TextLength; }
		}

		public bool Modifiable
		{
			// Pasting and cutting need the box to be both enabled and not read-only.
			get { return ( control_ != null ) && (! control_.ReadOnly ) &&
				control_.Enabled; }
		}

		Control ICopyAndPaste.Control
		{
			get { return control_; }
		}

		public TextBox Control
		{
			get
			{
				return control_;
			}
		}
	}
}
