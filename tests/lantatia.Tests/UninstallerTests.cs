using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace lantatia.Tests
{
	/// <summary>
	/// The Uninstaller's window: 次へ checks, writes FromMenu and hands the removal to msiexec.exe (the
	/// stand-in in stubs/, put on PATH here); キャンセル closes.
	/// </summary>
	public class UninstallerTests
	{
		private static Button ボタン(Form f, string name)
		{
			return (Button)f.Controls[name];
		}

		[Fact]
		public void 次へでFromMenuを書きmsiexecに削除を頼む()
		{
			Registry.ClassesRoot.CreateSubKey("AppID");
			string log = 環境.台本の記録("MSIEXEC_LOG", "msiexec.log");
			var form = new Uninstaller.Form1();
			form.Show();
			ボタン(form, "button1").PerformClick();
			for (int i = 0; i < 50 && !(File.Exists(log) && File.ReadAllText(log).EndsWith("\n")); i++) Thread.Sleep(100);
			Assert.Equal("msiexec.exe /x {C78CAAA5-A69F-45E5-90A1-2F27B24A1AED} /qr", File.ReadAllText(log).Trim());
			Assert.NotNull(Registry.LocalMachine.OpenSubKey(@"Software\TraTool").GetValue("FromMenu"));
			Assert.True(form.IsDisposed);
		}

		[Fact]
		public void キャンセルで閉じる()
		{
			var form = new Uninstaller.Form1();
			form.Show();
			ボタン(form, "button2").PerformClick();
			Assert.True(form.IsDisposed);
		}
	}
}
