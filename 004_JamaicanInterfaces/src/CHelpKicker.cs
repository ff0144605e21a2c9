/*
 * Opens a help file that sits beside the executable when the given control is clicked, and does
 * nothing if that file is missing.
 */
using System;
using System.Windows.Forms;

namespace JamaicanInterfaces {
public class CHelpKicker {
	string HelpFile;
	public CHelpKicker(System.Windows.Forms.Control menu, string xHelpFile) {
		string s = Application.ExecutablePath;
		string dir = System.IO.Path.GetDirectoryName(s);

		HelpFile = dir + @"\"+xHelpFile;
		menu.Click += new EventHandler(ヘルプ起動);
	}
	private void ヘルプ起動(object sender, System.EventArgs e) {
		if (!System.IO.File.Exists(HelpFile)) {
			return;
		}

		らんちゃ.ExecCommand(HelpFile, "Open", false);
	}
	}
}
