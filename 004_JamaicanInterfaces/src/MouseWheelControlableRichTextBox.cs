/*
 * Handles the wheel the same way as the panel, for a rich text box: a message reaches the base
 * control only when no handler set Handled and Ctrl was not held.
 */
using System.Windows.Forms;

namespace JamaicanInterfaces {
	public class MouseWheelControlableRichTextBox : RichTextBox, IMouseWheelControlable {
		private MouseWheelEventHandler handler_ = null;

		private bool wheel(MouseWheelEventArgs e){
			if(e == null)
				return false;

			OnMouseWheelEx(e);

			if(handler_ != null)
				handler_(this, e);

			// A real message reads Ctrl from its key bits. An event replayed through Wheel keeps
			// Ctrl only when it was already a MouseWheelEventArgs.
			return e.Handled || e.Control;
		}

		protected override void WndProc(ref Message m) {
			if(!InternalConversion.IsMouseWheelMessage(m)){
				base.WndProc (ref m);
				return;
			}

			if(wheel(InternalConversion.MessageToEvent(this, m, true)))
				return;

			base.WndProc (ref m);
		}

		protected virtual void OnMouseWheelEx(MouseWheelEventArgs e){}

		public void Wheel(MouseEventArgs e){
			if(wheel(new MouseWheelEventArgs(e, false)))
				return;

			Message m = InternalConversion.EventToMessage(this, e);
			base.WndProc (ref m);
		}

		public event MouseWheelEventHandler MouseWheelEx{
			add{
				handler_ += value;
			}
			remove {
				handler_ -= value;
			}
		}	
	}
}
