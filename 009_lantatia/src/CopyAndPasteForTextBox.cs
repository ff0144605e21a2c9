/*
 * Keeps one shared instance that tracks which registered text control is current and runs cut,
 * copy, copy-all and paste on it. regist chooses an adapter by control type, hooks the control's
 * focus events, and records the control-to-adapter pair in table_. GotFocus and LostFocus then
 * keep focused_ pointing at the active adapter. Each operation first checks its can* test. The
 * *Event handlers are meant for menu clicks: for a context menu they briefly retarget focused_ to
 * the control that opened the menu, run the operation, then restore it.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections;
using System.Windows.Forms;

namespace lantatia
{
	/// <summary>
	/// CopyAndPasteForTextBox の概要の説明です。
	/// </summary>
	public class CopyAndPasteForTextBox
	{
		/// 選択されているコントロール
		private ICopyAndPaste focused_ = null;

		/// インスタンス
		private static CopyAndPasteForTextBox instance_ = null;

		/// 半角スペース以外の空白文字を表示文字に置き換えるための正規表現
		private static Regex whiteSpacesReplacer_ = null;

		/// TextBoxとICopyAndPasteオブジェクトを結びつけるためのハッシュテーブル
		private Hashtable table_ = new Hashtable();

		private CopyAndPasteForTextBox()
		{
		}

		/// <summary>
		/// CopyAndPasteForTextBoxのインスタンスを取得する。
		/// </summary>
		public static CopyAndPasteForTextBox instance
		{
			get
			{
				// Created on first access; every later call returns the same object.
				if( instance_ == null )
				{
					instance_ = new CopyAndPasteForTextBox();
				}

				return instance_;
			}
		}

		/// <summary>
		/// TextBoxなどを登録する。
		/// </summary>
		public void regist( Control control, ContextMenu menu )
		{
			if( control == null ) { return; }

			ICopyAndPaste icp = null;
			if( control is RichTextBox )
			{
				icp = new RichTextBoxCopyAndPaste( (RichTextBox)control );
			} else if( control is TextBox )
			{
				icp = new TextBoxCopyAndPaste( (TextBox)control );
			} else if( control is ComboBox )
			{
				icp = new ComboBoxCopyAndPaste( (ComboBox)control );
			}

			// Controls other than RichTextBox, TextBox and ComboBox get no adapter and are not
			// registered.
			if( icp == null ) { return; }

			// The shared menu is attached only when the control has no context menu of its own and
			// is not a RichTextBox.
			if( ! (control is RichTextBox) && (control.ContextMenu == null) )
			{
				control.ContextMenu = menu;
			}

			control.GotFocus  += new EventHandler( GotFocus  );
			control.LostFocus += new EventHandler( LostFocus );

			// Hashtable.Add throws ArgumentException if the same control is registered twice.
			table_.Add( control, icp );

			if(control.Focused)
			{
				// ここ, GotFocusが呼ばれないこともあるので。
				focused_ = icp;
			}
		}

		private void GotFocus( object sender, EventArgs e )
		{
			// A sender that was never registered looks up null, and focus stays unchanged.
			ICopyAndPaste icp = table_[ sender ] as ICopyAndPaste;
			if( icp == null ) { return; }

			focused_ = icp;
		}

		private void LostFocus( object sender, EventArgs e )
		{
			// Focus is cleared only when the control losing focus is the tracked one, so a
			// LostFocus from any other control leaves focused_ alone.
			if( (focused_ == null) ||
				(! focused_.EqualControl( sender as Control )) ) { return; }

			focused_ = null;
		}

		/// <summary>
		/// 切り取りができるかどうかを判定する。
		/// </summary>
		public bool canCut()
		{
			// canCopy has already confirmed focused_ is non-null, so reading Modifiable cannot
			// dereference null.
			return canCopy() && focused_.Modifiable;
		}

		/// <summary>
		/// コピーができるかどうかを判定する。
		/// </summary>
		public bool canCopy()
		{
			if(( focused_ == null ) ||( focused_.SelectionLength <= 0 ))
			{
			    return false;
			}
			else
			{
			    return true;
			}
		}

		/// <summary>
		/// ペーストができるかどうかを判定する。
		/// </summary>
		public bool canPaste()
		{
			if((focused_ == null) || (! focused_.Modifiable)) { return false; }

			IDataObject ido = Clipboard.GetDataObject();
			if(ido == null) { return false; }

			// Either Unicode or ANSI text on the clipboard is enough to allow a paste.
			return ( ido.GetDataPresent( DataFormats.UnicodeText ) ||
					 ido.GetDataPresent( DataFormats.Text ) );
		}

		/// <summary>
		/// 全て選択できるかどうかを判定する。
		/// </summary>
		public bool canCopyAll()
		{
			// Length is read only after the null check, because it dereferences focused_.
			return (focused_ != null) && (Length > 0);
		}

		/// <summary>
		/// 現在選択中のコントロールを取得する。
		/// </summary>
		public Control Focus
		{
			get
			{
				if(focused_ == null)
				{
				    return null;
				}

				return focused_.Control;
			}
		}

		/// <summary>
		/// 選択中のコントロールの選択文字列長を取得する。
		/// </summary>
		public int SelectionLength
		{
			get
			{
			    // This needs a tracked control; when focused_ is null it throws, so check Focus or
			    // canCopy first.
			    return focused_.SelectionLength;
			}
		}

		/// <summary>
		/// 選択中のコントロールの文字列長を取得する。
		/// </summary>
		public int Length
		{
			get
			{
			    return focused_.Length;
			}
		}

		/// <summary>
		/// 切り取る。
		/// </summary>
		public void cut()
		{
			if( canCut() )
			{
				// Passing false means the clipboard data is not kept after the application exits;
				// the selection is copied first and only then cleared.
				Clipboard.SetDataObject( focused_.SelectedText, false ); 
				focused_.SelectedText = "";
			}
		}

		/// <summary>
		/// コピーする。
		/// </summary>
		public void copy()
		{
			if( canCopy() )
			{
				Clipboard.SetDataObject( focused_.SelectedText, false ); 
			}
		}

		/// <summary>
		/// すべてコピーする。
		/// </summary>
		public void copyAll()
		{
			if( canCopyAll() )
			{
				Clipboard.SetDataObject( focused_.Text, false ); 
			}
		}

		/// <summary>
		/// 貼り付ける。
		/// </summary>
		public void paste()
		{
			if( canPaste() )
			{
				IDataObject ido = Clipboard.GetDataObject();
				if( ido != null )
				{
					string str;
					if( ido.GetDataPresent( DataFormats.UnicodeText ) )
					{
						// Unicode text is preferred when both formats are present.
						str = (string)ido.GetData( DataFormats.UnicodeText );
					} else {
						str = (string)ido.GetData( DataFormats.Text );
					}

					// Built once on first paste and kept in a static field shared by all later
					// pastes.
					if( whiteSpacesReplacer_ == null )
					{
						whiteSpacesReplacer_ = new Regex( "\t|\r\n|\r|\n",
							RegexOptions.Compiled );
					}
					// Tabs and line breaks (CRLF counted as one) each become a single space, so
					// "a\r\nb\tc" pastes as "a b c".
					str = whiteSpacesReplacer_.Replace( str, " " );
					// Control characters 0–31, and 128–159 mapped to the same symbols, become
					// visible Control Pictures characters starting at U+2400. For example, a form
					// feed (12) becomes U+240C. Line breaks and tabs were already replaced by
					// spaces.
					for( int i = 0; i < 32; ++ i )
					{
						str = str.Replace( (char)i, (char)( '␀' + i ) ).Replace( (char)( 128 + i ), (char)( '␀' + i ) );
					}
					str = str.Replace( (char)127, '␡' );

					// Replaces the current selection, or inserts at the caret when nothing is
					// selected.
					focused_.SelectedText = str;
				}
			}
		}

		/// <summary>
		/// 操作を行なう。右クリックメニューからなら、そのメニューを出したコントロールに対して行なう。
		/// </summary>
		private void 対象で( object sender, MethodInvoker 操作 )
		{
			// Saves the tracked control so a menu-driven operation does not change which control
			// later keyboard commands act on.
			ICopyAndPaste keep = focused_;
			// Only a MenuItem that belongs to a context menu opened over a registered control
			// retargets the operation; any other sender acts on the focused control.
			ContextMenu menu = sender is MenuItem ? ((MenuItem)sender).GetContextMenu() : null;
			if( menu != null && menu.SourceControl != null && table_.Contains( menu.SourceControl ) )
			{
				focused_ = (ICopyAndPaste)table_[ menu.SourceControl ];
			}
			操作();
			focused_ = keep;
		}

		/// <summary>
		/// 選択されたコントロールのコピーを実行する。
		/// 右クリックメニューなどから実行されるメソッド。
		/// </summary>
		public void CopyEvent( object sender, EventArgs e )
		{
			対象で( sender, new MethodInvoker( copy ) );
		}

		/// <summary>
		/// 選択されたコントロールのすべてコピーを実行する。
		/// 右クリックメニューなどから実行されるメソッド。
		/// </summary>
		public void CopyAllEvent( object sender, EventArgs e )
		{
			対象で( sender, new MethodInvoker( copyAll ) );
		}

		/// <summary>
		/// 選択されたコントロールの切り取りを実行する。
		/// 右クリックメニューなどから実行されるメソッド。
		/// </summary>
		public void CutEvent( object sender, EventArgs e )
		{
			対象で( sender, new MethodInvoker( cut ) );
		}

		/// <summary>
		/// アクティブなコントロールの貼り付けを実行する。
		/// 右クリックメニューなどから実行されるメソッド。
		/// </summary>
		public void PasteEvent( object sender, EventArgs e )
		{
			対象で( sender, new MethodInvoker( paste ) );
		}
	}
}
