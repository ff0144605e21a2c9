/*
 * Adds to MouseEventArgs the Shift and Ctrl state of a wheel message, an Actual flag that tells a
 * real window message from a replayed one, and a settable Handled flag. The controls read Handled
 * to decide whether to pass the message on.
 */
using System.Windows.Forms;

namespace JamaicanInterfaces {
	public class MouseWheelEventArgs : MouseEventArgs {
		private bool actual_;

		public bool Handled {
			get {
				return handled_;
			}
			set {
				handled_ = value;
			}
		}

		private bool handled_ = false;

		public bool Actual {
			get {
				return actual_;
			}
		}

		private bool shift_;
		private bool control_;

		public bool Shift{
			get{
				return shift_;
			}
		}

		public bool Control{
			get{
				return control_;
			}
		}

		public MouseWheelEventArgs(MouseButtons button, int clicks, int x, int y, int delta, bool actual, bool shift, bool control) 
			: base(button, clicks, x, y, delta) {
			actual_ = actual;
			shift_ = shift;
			control_ = control;
		}

		public MouseWheelEventArgs(MouseEventArgs e, bool actual)
			: base (e.Button, e.Clicks, e.X, e.Y, e.Delta){
			actual_ = actual;
			// Built from another wheel event, it keeps that event's modifier keys. A plain
			// MouseEventArgs yields neither key.
			MouseWheelEventArgs mwew = e as MouseWheelEventArgs;
			if(mwew != null){
				shift_ = mwew.Shift;
				control_ = mwew.Control;
			}else{
				shift_ = false;
				control_ = false;
			}
			
		}
	}
}
