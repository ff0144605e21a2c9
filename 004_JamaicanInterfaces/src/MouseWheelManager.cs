/*
 * One shared instance tracks which registered wheel-aware control the pointer is over and forwards
 * real wheel events to it. Regist hooks the control's enter, leave, hover and move events to
 * update the target, and hooks its MouseWheelEx to redirect the wheel. UnRegist removes the same
 * handlers.
 */
using System;
using System.Windows.Forms;

namespace JamaicanInterfaces {
	public class MouseWheelManager {
		private MouseWheelManager() {					
		}

		private static MouseWheelManager instance_;

		public static MouseWheelManager Instance{
			get{
				if(instance_ == null)
					instance_ = new MouseWheelManager();
				return instance_;
			}
		}

		public IMouseWheelControlable Target{
			get{
				return target_;
			}
		}

		private IMouseWheelControlable target_ = null;

		public bool Regist(IMouseWheelControlable o){
			// Only controls are accepted, because the pointer events come from Control. Anything
			// else returns false.
			if(!(o is Control))
				return false;

			Control c = (Control)o;

			c.MouseEnter += new EventHandler(MouseEnterEvent);
			c.MouseLeave += new EventHandler(MouseLeaveEvent);
			c.MouseHover += new EventHandler(MouseHoverEvent);
			c.MouseMove += new MouseEventHandler(MouseMoveEvent);
			o.MouseWheelEx += new MouseWheelEventHandler(MouseWheelEvent);

			return true;
		}

		public bool UnRegist(IMouseWheelControlable o){
			if(!(o is Control))
				return false;

			Control c = (Control)o;

			c.MouseEnter -= new EventHandler(MouseEnterEvent);
			c.MouseLeave -= new EventHandler(MouseLeaveEvent);
			c.MouseHover -= new EventHandler(MouseHoverEvent);
			c.MouseMove -= new MouseEventHandler(MouseMoveEvent);
			o.MouseWheelEx -= new MouseWheelEventHandler(MouseWheelEvent);

			return true;
		}

		private void MouseEnterEvent(object sender, EventArgs e){
			target_ = sender as IMouseWheelControlable;
		}

		private void MouseLeaveEvent(object sender, EventArgs e){
			IMouseWheelControlable c = sender as IMouseWheelControlable;
			// Leaving clears the target only if it is still this control, so a late leave that
			// arrives after entering another control keeps the new target.
			if(c == target_)
				target_ = null;
		}

		private void MouseHoverEvent(object sender, EventArgs e){
			IMouseWheelControlable c = sender as IMouseWheelControlable;
			if(c != null)
				target_ = c;
		}

		private void MouseMoveEvent(object sender, MouseEventArgs e){
			IMouseWheelControlable c = sender as IMouseWheelControlable;
			if(c != null)
				target_ = c;
		}

		private void MouseWheelEvent(object sender, MouseWheelEventArgs e){
			// Events replayed through Wheel are not actual and are ignored here, so forwarding
			// cannot come back around. Setting Handled stops the source control from scrolling
			// itself.
			if(!e.Actual)
				return;

			if(target_ != null){
				target_.Wheel(e);
				e.Handled = true;
			}
		}



	}
}
