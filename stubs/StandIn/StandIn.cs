// Stand-in for the outside servers the programs reach over HTTP. It listens on 127.0.0.1 as an
// HTTP proxy (clients find it through http_proxy) and answers:
//  - the licence server (path /KeyValidation/...): always refuses. It echoes the CDKEY and CLIENTID
//    it was sent and answers RESULT = INVALIDATE_CDKEY, each encrypted as the client reads them;
//  - the web search (path /search?q="phrase"): counts the phrase, ignoring case, in the .txt and
//    .tsv files under the folder it is given and answers in the form the collocation checker parses;
//  - anything else (connectivity probes): 200 with an empty page.
// Each request line is appended to Requests, so a caller can see what was asked.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;

namespace StandIn
{
	public class StandInServer
	{
		private readonly TcpListener listener;
		private readonly string searchDir;
		public readonly List<string> Requests = new List<string>();

		public StandInServer(int port, string searchDir)
		{
			listener = new TcpListener(IPAddress.Loopback, port);
			this.searchDir = searchDir;
		}

		public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

		public void Start()
		{
			listener.Start();
			Thread t = new Thread(Accept);
			t.IsBackground = true;
			t.Start();
		}

		public void Stop()
		{
			listener.Stop();
		}

		private void Accept()
		{
			try
			{
				while (true)
				{
					TcpClient client = listener.AcceptTcpClient();
					ThreadPool.QueueUserWorkItem(delegate { Serve(client); });
				}
			}
			catch (SocketException)
			{
			}
		}

		private void Serve(TcpClient client)
		{
			using (client)
			{
				NetworkStream stream = client.GetStream();
				StreamReader reader = new StreamReader(stream, Encoding.ASCII);
				string requestLine = reader.ReadLine();
				string header;
				while (!string.IsNullOrEmpty(header = reader.ReadLine())) { }
				if (requestLine == null) return;
				lock (Requests) Requests.Add(requestLine);
				string[] parts = requestLine.Split(' ');
				Uri uri = new Uri(parts.Length > 1 ? parts[1] : "/", UriKind.RelativeOrAbsolute);
				if (!uri.IsAbsoluteUri) uri = new Uri(new Uri("http://localhost/"), uri);
				byte[] body = Encoding.UTF8.GetBytes(Answer(uri));
				string head = "HTTP/1.0 200 OK\r\nContent-Type: text/html; charset=utf-8\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
				byte[] h = Encoding.ASCII.GetBytes(head);
				stream.Write(h, 0, h.Length);
				stream.Write(body, 0, body.Length);
			}
		}

		private string Answer(Uri uri)
		{
			var query = HttpUtility.ParseQueryString(uri.Query, Encoding.UTF8);
			if (uri.AbsolutePath.StartsWith("/KeyValidation/"))
				return Refuse(query["cdKey"], query["clientID"]);
			if (uri.AbsolutePath == "/search")
				return "<html><body>約<b>" + Count(query["q"]) + "</b>件中<b>1</b></body></html>";
			return "<html></html>";
		}

		private static string Refuse(string cdKey, string clientID)
		{
			var cipher = 認証関連.BlowFishImpl.INSTANCE;
			return "#CDKEY=" + cipher.EncryptStringToServer(Decrypt(cdKey)) + "\n"
				+ "#CLIENTID=" + cipher.EncryptStringToServer(Decrypt(clientID)) + "\n"
				+ "#RESULT=" + cipher.EncryptStringToServer(((int)認証関連.認証確認.VALIDATION.INVALIDATE_CDKEY).ToString()) + "\n";
		}

		private static string Decrypt(string s)
		{
			try
			{
				return 認証関連.BlowFishImpl.INSTANCE.DecryptStringFromServer(s ?? "");
			}
			catch (Exception)
			{
				return "";
			}
		}

		private int Count(string q)
		{
			string phrase = (q ?? "").Trim().Trim('"').Trim();
			if (phrase == "" || searchDir == null || !Directory.Exists(searchDir)) return 0;
			int n = 0;
			foreach (string f in Directory.GetFiles(searchDir, "*", SearchOption.AllDirectories))
			{
				if (!f.EndsWith(".txt") && !f.EndsWith(".tsv")) continue;
				string text = File.ReadAllText(f);
				for (int i = text.IndexOf(phrase, StringComparison.OrdinalIgnoreCase); i >= 0;
					i = text.IndexOf(phrase, i + phrase.Length, StringComparison.OrdinalIgnoreCase))
					n++;
			}
			return n;
		}

		public static void Main(string[] args)
		{
			int port = 18080;
			string dir = null;
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				if (args[i] == "--port") port = int.Parse(args[i + 1]);
				else if (args[i] == "--search-dir") dir = args[i + 1];
			}
			StandInServer server = new StandInServer(port, dir);
			server.Start();
			Console.WriteLine("stand-in listening on 127.0.0.1:" + server.Port);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
