/*
 * Wraps a RichTextBox for ICopyAndPaste. Unlike the other adapters, it answers text and selection
 * queries from cached copies. The constructor fills the caches, and the control's SelectionChanged
 * and TextChanged events refresh them.
 */
using System;
using System.Windows.Forms;

namespace lantatia
{
	/// <summary>
	/// RichTextBoxCopyAndPaste の概要の説明です。
	/// </summary>
	internal class RichTextBoxCopyAndPaste : ICopyAndPaste
	{
		private RichTextBox control_ = null;

		private int selectionLength_ = 0;
		private string selectedText_ = null;
		private int length_ = 0;
		private string text_ = null;

		public RichTextBoxCopyAndPaste( RichTextBox textBox )
		{
			control_ = textBox;
			textBox.SelectionChanged += new EventHandler( SelectionChanged );
			textBox.TextChanged += new EventHandler( TextChanged );

			selectionLength_ = control_.SelectionLength;
			selectedText_ = control_.SelectedText;
			length_ = control_.TextLength;
			text_ = control_.Text;
		}

		public bool EqualControl( Control c )
		{
			return ( c == control_ );
		}

		public string SelectedText
		{
			set
			{
				// Writes the control and the cache together, then re-reads SelectionLength,
				// because replacing the selection changes the control's selection.
				control_.SelectedText = selectedText_ = value;
				selectionLength_ = control_.SelectionLength;
			}
			get { return selectedText_; }
		}

		public string Text
		{
			// Caches the new text immediately; the TextChanged handler refreshes all cached values
			// again as well.
			set { control_.Text = text_ = value; }
			get { return text_; }
		}

		public int SelectionLength
		{
			get { return selectionLength_; }
		}

		public int Length
		{
			get { return length_; }
		}

		public bool Modifiable
		{
			get { return ( control_ != null ) && (! control_.ReadOnly ) &&
				control_.Enabled; }
		}

		Control ICopyAndPaste.Control
		{
			get { return control_; }
		}

		public RichTextBox Control
		{
			get
			{
				return control_;
			}
		}

		private void SelectionChanged( object sender, EventArgs e )
		{
			// Ignores events raised by any control other than the wrapped one.
			if( ! EqualControl( sender as Control ) ) { return; }
	
			selectionLength_ = control_.SelectionLength;
			selectedText_ = control_.SelectedText;
		}

		private void TextChanged( object sender, EventArgs e )
		{
			if( ! EqualControl( sender as Control ) ) { return; }

			// A text change can move or shrink the selection, so both the selection cache and the
			// text cache are refreshed.
			selectionLength_ = control_.SelectionLength;
			selectedText_ = control_.SelectedText;
			length_ = control_.TextLength;
			text_ = control_.Text;
		}
	}
}
