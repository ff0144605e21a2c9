/*
 * Wraps a ComboBox so the shared clipboard helper can use it through ICopyAndPaste; each text and
 * selection member reads or writes the wrapped control directly.
 */
using System.Windows.Forms;

namespace lantatia
{
	/// <summary>
	/// ComboBoxCopyAndPaste の概要の説明です。
	/// </summary>
	internal class ComboBoxCopyAndPaste : ICopyAndPaste
	{
		private ComboBox control_ = null;

		public ComboBoxCopyAndPaste( ComboBox comboBox )
		{
			control_ = comboBox;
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
			get { return control_.Text.Length; }
		}

		public bool Modifiable
		{
			// Editing needs an enabled combo box whose style is not DropDownList, because a
			// DropDownList cannot take typed text.
			get { return ( control_ != null ) && ( control_.Enabled ) &&
				( control_.DropDownStyle != ComboBoxStyle.DropDownList ); }
		}

		Control ICopyAndPaste.Control
		{
			get { return control_; }
		}

		public ComboBox Control
		{
			get
			{
				return control_;
			}
		}
	}
}
