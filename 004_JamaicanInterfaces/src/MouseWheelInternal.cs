/*
 * Declares the wheel handler and the interface that wheel-aware controls implement, and converts
 * between raw WM_MOUSEWHEEL messages and event arguments. The pairs table maps Win32 key-state
 * bits to MouseButtons in both directions. Shift and Ctrl are not in the table and are read
 * separately.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace JamaicanInterfaces {
	public delegate void MouseWheelEventHandler(object sender, MouseWheelEventArgs e);

	public interface IMouseWheelControlable {
		void Wheel(MouseEventArgs e);
		event MouseWheelEventHandler MouseWheelEx;
	}

	internal class InternalConversion {
		internal enum Win32Message {
			// マウスホイールメッセージ
			WM_MOUSEWHEEL = 0x020A
		}
		internal enum Win32MouseButton {
			MK_LBUTTON = 0x0001,
			MK_RBUTTON = 0x0002,
			MK_SHIFT = 0x0004,
			MK_CONTROL = 0x0008,
			MK_MBUTTON = 0x0010,
			MK_XBUTTON1 = 0x0020,
			MK_XBUTTON2 = 0x0040
		}

		private struct Pair{
			private ushort num_;
			private MouseButtons button_;

			public Pair(Win32MouseButton num, MouseButtons button){
				num_ = (ushort)num;
				button_ = button;
			}

			public ushort Number{
				get{
					return num_;
				}
			}

			public MouseButtons Button{
				get{
					return button_;
				}
			}
		}

		private static readonly Pair[] pairs = new Pair[] {
			new Pair(Win32MouseButton.MK_LBUTTON, MouseButtons.Left),
			new Pair(Win32MouseButton.MK_RBUTTON, MouseButtons.Right),
			new Pair(Win32MouseButton.MK_MBUTTON, MouseButtons.Middle),
			new Pair(Win32MouseButton.MK_XBUTTON1, MouseButtons.XButton1),
			new Pair(Win32MouseButton.MK_XBUTTON2, MouseButtons.XButton2)
		};

		private static MouseButtons ConvertToMouseButtons(int num){
			MouseButtons mb = 0;
			foreach(Pair pair in pairs){
				if((num & pair.Number) != 0)
					mb |= pair.Button;
			}
			return mb;
		}

		private static int ConvertFromMoustButtons(MouseButtons buttons){
			int num = 0;
			foreach(Pair pair in pairs){
				if((buttons & pair.Button) != 0)
					num |= pair.Number;
			}
			return num;
		}


		internal static bool IsMouseWheelMessage(Message m){
			return m.Msg == (int)Win32Message.WM_MOUSEWHEEL;
		}

		internal static MouseWheelEventArgs MessageToEvent(Control c, Message m, bool actual){
			if(m.Msg != (int)Win32Message.WM_MOUSEWHEEL)
				return null;

			// The high word of WParam is the wheel delta. The arithmetic shift keeps its sign, so
			// scrolling down stays negative. The low word holds the key-state bits.
			int delta  = (int)m.WParam >> 16;
			int fwKeys = (int)m.WParam & 0xffff;            
			// LParam holds screen coordinates. They are made relative to the top-level form, not
			// to this control.
			Point pt   = c.TopLevelControl.PointToClient(new Point((int)m.LParam));
            
			MouseButtons mb = ConvertToMouseButtons(fwKeys);
			
			// Clicks is 1 when any mapped button is held and 0 otherwise.
			return new MouseWheelEventArgs(mb, mb == 0 ? 0 : 1, pt.X, pt.Y, delta, actual, (fwKeys & (int)Win32MouseButton.MK_SHIFT) != 0, (fwKeys & (int)Win32MouseButton.MK_CONTROL) != 0);
		}

		internal static Message EventToMessage(Control c, MouseEventArgs e){
			Message m = new Message();
			m.HWnd = c.Handle;
			m.Msg = (int)Win32Message.WM_MOUSEWHEEL;
			int fwKeys = 0;
			foreach(Pair pair in pairs){
				if((e.Button & pair.Button) != 0)
					fwKeys |= pair.Number;
			}

			// The delta is masked to 16 bits before going into the high word, so -120 becomes
			// 0xFF88 and comes back as -120 after the signed shift in MessageToEvent.
			fwKeys |= (e.Delta & 0xffff) << 16;
			m.WParam = (IntPtr)fwKeys;
			// X goes into the low word and Y into the high word, each cut to 16 bits.
			m.LParam = (IntPtr)((e.X & 0xffff) | ((e.Y & 0xffff) << 16));
			return m;
		}
	}
}
