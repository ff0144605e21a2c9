using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace lantatia.Tests
{
	/// <summary>
	/// The user's own mouse and keys, sent to the X display through xdotool (XTEST), so that Mono's
	/// focus, modal loops and shortcuts run as they do by hand. Each step then runs the program's
	/// message loop for a moment, as Application.Run does.
	/// </summary>
	public static class 利用者
	{
		public static void xdotool(string args)
		{
			using (var p = Process.Start(new ProcessStartInfo("xdotool", args) { UseShellExecute = false }))
				p.WaitForExit();
		}

		/// <summary>Runs the message loop (shortcuts, focus, modal dialogs) for ms milliseconds.</summary>
		public static void 待つ(int ms = 400)
		{
			var loop = new ApplicationContext();
			using (var timer = new Timer { Interval = ms })
			{
				timer.Tick += delegate { timer.Stop(); loop.ExitThread(); };
				timer.Start();
				Application.Run(loop);
			}
		}

		/// <summary>Presses a mouse button over c (its middle, or x, y); from inside a modal dialog, without waiting.</summary>
		public static void 押す(Control c, int button = 1, int x = -1, int y = -1)
		{
			Point p = c.PointToScreen(new Point(x < 0 ? c.Width / 2 : x, y < 0 ? Math.Min(c.Height / 2, 10) : y));
			xdotool("mousemove " + p.X + " " + p.Y + " click " + button);
		}

		public static void クリック(Control c, int button = 1) { 押す(c, button); 待つ(); }

		public static void キー(string keys) { xdotool("key --delay 50 " + keys); 待つ(); }

		public static void 打つ(string text) { xdotool("type --delay 50 " + text); 待つ(); }

		/// <summary>
		/// Hands each modal dialog that opens, once, to 操作 (which uses xdotool without waiting), as soon as it
		/// is shown and a box of it has the keyboard focus; the pointer then rests on that box, so that the keys
		/// typed reach the window system's client (the X focus follows the pointer) and the box.
		/// </summary>
		public static 自動応答 窓で(Action<Form> 操作)
		{
			var done = new HashSet<Form>();
			return new 自動応答(f =>
			{
				Control box = f.Visible ? 焦点(f) : null;
				if (box == null || !done.Add(f)) return;
				Point p = box.PointToScreen(new Point(box.Width / 2, box.Height / 2));
				xdotool("mousemove " + p.X + " " + p.Y);
				操作(f);
			});
		}

		private static Control 焦点(Control c)
		{
			if (c.Focused) return c;
			foreach (Control child in c.Controls)
			{
				Control found = 焦点(child);
				if (found != null) return found;
			}
			return null;
		}
	}
}
