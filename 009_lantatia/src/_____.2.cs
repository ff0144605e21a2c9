/*
 * Declares data holders for cursor positions and the _strings_原文, _strings_訳文 and _strings_コメント
 * arrays, an int-taking Scroll delegate, and an interface exposing a control's text and selection
 * for copy and paste.
 */
using System.Windows.Forms;

namespace lantatia
{
	public struct CursorInfo
	{
		public int _cursor_原文;
		public int _cursor_訳文;
		public int _cursor_コメント;
		public int _current_index;	/* compare with this._strings_原文... */
		public RichTextBox _focused_box;
	}

	public struct StringInfo
	{
		public string[] _strings_原文;
		public string[] _strings_訳文;
		public string[] _strings_コメント;
	}

	public delegate void Scroll(int i);
	
	internal interface ICopyAndPaste 
        {
		bool EqualControl(Control c);
		int SelectionLength {
			get;
		}
		string SelectedText {
			get;
			set;
		}
		string Text {
			get;
			set;
		}
		int Length {
			get;
		}
		bool Modifiable {
			get;
		}
		Control Control {
			get;
		}
	}
}
