using System;
using System.Text;

using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Paddings;
using Org.BouncyCastle.Crypto.Parameters;

namespace 認証関連
{
	/// <summary>
	/// レジストリとサーバー通信の文字列を Blowfish で暗号化・復号化する。
	/// レジストリ用は Base64、サーバー用は URL にそのまま載る Base64(- _ で = なし)。
	/// </summary>
	public class BlowFishImpl
	{
		public static readonly BlowFishImpl INSTANCE = new BlowFishImpl();

		private static readonly byte[] 鍵 = Encoding.ASCII.GetBytes("TraTool-Blowfish");

		private byte[] 処理(bool 暗号化, byte[] data)
		{
			// A new cipher per call keeps the shared INSTANCE stateless. PKCS7 pads to the 8-byte
			// block, so 5 bytes encrypt to 8 and 8 bytes to 16.
			PaddedBufferedBlockCipher cipher = new PaddedBufferedBlockCipher(new BlowfishEngine(), new Pkcs7Padding());
			cipher.Init(暗号化, new KeyParameter(鍵));
			return cipher.DoFinal(data);
		}

		public string EncryptStringToRegistry(string str)
		{
			return Convert.ToBase64String(処理(true, Encoding.UTF8.GetBytes(str)));
		}

		public string DecryptStringFromRegistry(string str)
		{
			return Encoding.UTF8.GetString(処理(false, Convert.FromBase64String(str)));
		}

		public string EncryptStringToServer(string str)
		{
			// 16 encrypted bytes give 24 Base64 characters ending in "==", sent as 22.
			return EncryptStringToRegistry(str).TrimEnd('=').Replace('+', '-').Replace('/', '_');
		}

		public string DecryptStringFromServer(string str)
		{
			str = str.Replace('-', '+').Replace('_', '/');
			// Restores the stripped padding: 22 characters get (4 - 2) % 4 = 2 '=', and 24 get
			// none.
			return DecryptStringFromRegistry(str.PadRight(str.Length + (4 - str.Length % 4) % 4, '='));
		}
	}
}
