using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using 認証関連;

namespace lantatia.Tests
{
	/// <summary>
	/// The licence check with no licence data, against the refusing licence-server stand-in reached through
	/// http_proxy. Mono's registry lives in the folder MONO_REGISTRY_PATH names (the README's test command
	/// gives a fresh one); like Windows it has the empty key HKCR\AppID.
	/// </summary>
	public class 認証Tests
	{
		static 認証Tests()
		{
			Registry.ClassesRoot.CreateSubKey("AppID");
		}

		[Fact]
		public void 起動時の認証はライセンス情報がなければ拒む()
		{
			Assert.Throws<認証Exception>(() => 認証_Appli.Init_認証(環境.報告().Progress));
		}

		[Fact]
		public void キーの認証はサーバーに断られ何も書かれない()
		{
			var server = 環境.代役();
			int before = server.Requests.Count;
			string[] values = 全ての値(Registry.LocalMachine.OpenSubKey("SOFTWARE"));
			var ex = Assert.Throws<認証Exception>(() => 認証_Installer.Instance.認証チェック("ABCD-EFGH-IJKL", "client-1", 認証確認.ACTION.USE_INIT));
			Assert.Equal(認証_Installer.INVALID_CDKEY_MSG, ex.Message);
			Assert.Contains(server.Requests.Skip(before), r => r.Contains("/KeyValidation/keyValidation.do?cdKey="));
			Assert.Equal(values, 全ての値(Registry.LocalMachine.OpenSubKey("SOFTWARE")));
		}

		private static string[] 全ての値(RegistryKey key)
		{
			if (key == null) return new string[0];
			return key.GetValueNames().Concat(key.GetSubKeyNames().SelectMany(n => 全ての値(key.OpenSubKey(n)).Select(v => n + "\\" + v))).OrderBy(s => s).ToArray();
		}
	}
}
