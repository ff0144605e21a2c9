/*
 * Turns each WM_MOUSEWHEEL message into MouseWheelEventArgs and shows it first to the
 * OnMouseWheelEx override, then to MouseWheelEx subscribers. The panel's own handling runs only if
 * none of them set Handled. Wheel replays a wheel event forwarded from another control, marked not
 * actual, through the same path.
 */
using System.Windows.Forms;

namespace JamaicanInterfaces {
	public class MouseWheelControlablePanel : Panel, IMouseWheelControlable {
		private MouseWheelEventHandler handler_ = null;

		private bool wheel(MouseWheelEventArgs e){
			if(e == null)
				return false;

			OnMouseWheelEx(e);

			if(handler_ != null)
				handler_(this, e);

			return e.Handled;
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
