/*
 * Joins a text box, a result list and a clear button into a small search tool. Pressing Enter
 * passes the query to GoogleSocket, which records it in a history and fetches a Google results
 * page, then takes the hit count found between "約<b>" and "</b>件中<b>" and puts it at the top of
 * the list. Up and Down step through earlier queries.
 */
using System;
using System.Collections;

using System.Windows.Forms;

namespace lantatia
{
	/// <summary>
	/// c得意のコンビ の概要の説明です。
	/// </summary>
	public class c得意のコンビ
	{
		private TextBox textBox1;
		private System.Windows.Forms.ListBox 結果;
		private Button クリア;
		private GoogleSocket gsock;

		public c得意のコンビ(TextBox xtextBox1, ListBox x結果, Button xクリア)
		{
			textBox1 = xtextBox1;
			結果 = x結果;
			クリア = xクリア;
			textBox1.KeyDown += new KeyEventHandler(this.textBox1_KeyDown);
			クリア.Click += new System.EventHandler(this.クリア_Click);
			gsock = new GoogleSocket();
		}

		/// <summary>
		/// The list fills the area above a 27-pixel strip; the text box and a 56-pixel button share
		/// that bottom strip, with the button at the right edge.
		/// </summary>
		public void リサイズ(int width, int height)
		{
			textBox1.Left = 1;
			結果.Left = 1;
			結果.Top = 1;
			結果.Width = width - 2;
			結果.Height = height - 27;
			textBox1.Width = width - 60;
			textBox1.Top = クリア.Top = height - 26;
			クリア.Width = 56;
			クリア.Left = width - 57;
			textBox1.Height = 25;
			クリア.Height = 20;
		}

		private void クリア_Click(object sender, System.EventArgs e)
		{
			結果.Items.Clear();
		}

		private void textBox1_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode != Keys.Return)
			{
				// Keys other than Enter are never marked handled; Up and Down replace the box text
				// from the history.
				if (e.KeyCode == Keys.Up) textBox1.Text = gsock.HistBefore();
				else if (e.KeyCode == Keys.Down) textBox1.Text = gsock.HistRecent();
				return;
			}

			string query = textBox1.Text;
			if (query.Length == 0) return;
			textBox1.Text = query + "...Searching";
			System.Windows.Forms.Application.DoEvents();

			e.Handled = true;

			// Called for its HistAdd side effect; the split words are not used here.
			gsock.文字分け(query);
			string page = gsock.getPage(query);
			// A failed fetch or a missing marker shows the query with a count of 0.
			int bot = page == null ? -1 : page.IndexOf("約<b>");
			if (bot < 0)
			{
				textBox1.Text = "";
				結果.Items.Insert(0, "           0 " + query);
				return;
			}

			// Skips the four characters of "約<b>".
			page = page.Substring(bot + 4);
			int eot = page.IndexOf("</b>件中<b>");
			if (eot < 0)
			{
				textBox1.Text = "";
				結果.Items.Insert(0, "           0 " + query);
				return;
			}

			page = page.Substring(0, eot);
			// Pads on the left to 12 characters so the counts line up; longer counts are not cut.
			for (int i = page.Length; i < 12; ++i) page = " " + page;
			結果.Items.Insert(0, page + " " + query);
			textBox1.Text = "";
			return;
		}
	}


	/// <summary>
	/// GoogleSocket の概要の説明です。
	/// </summary>
	class GoogleSocket
	{
		/// <summary>
		/// Newest query at index 0 in 100 fixed slots; HistAdd shifts every entry down one,
		/// dropping the oldest.
		/// </summary>
		private string[] history;
		private int histPoint;
		int maxH;
		public GoogleSocket()
		{
			maxH = 100;
			history = new string[maxH];
			histPoint = 0;
		}

		public void HistAdd(string command)
		{
			for (int i = maxH - 1; i > 0; --i) history[i] = history[i - 1];
			history[0] = command;
			histPoint = 0;
		}

		/// <summary>
		/// Returns the entry at the cursor, then moves it to an older entry, but never onto an
		/// empty slot; with two entries, repeated Up gives the newer one, then the older one again
		/// and again.
		/// </summary>
		public string HistBefore()
		{
			string rc = history[histPoint];
			histPoint++;
			if (histPoint >= maxH) histPoint = maxH - 1;
			if (history[histPoint] == null) histPoint--;
			return rc;
		}

		public string HistRecent()
		{
			// Steps toward newer entries first, so after one Up (cursor 1) Down returns
			// history[0].
			histPoint--;
			if (histPoint < 0) histPoint = 0;
			return history[histPoint];
		}

		/// <summary>
		/// HTTP GET request で与える文字列や結果の文字列は utf-8 です。
		/// </summary>
		/// <param name="query">検索文字列</param>
		/// <returns>検索結果</returns>
		public string getPage(string query)
		{
			string rc = null;
			System.Net.WebResponse wr = null;

			System.Text.Encoder enc = System.Text.Encoding.UTF8.GetEncoder();
			string line;
			string kQuery = "";
			kQuery += "\"";
			// Each UTF-8 byte becomes a %XX escape; the whole query is wrapped in double quotes
			// and followed by a space.
			byte[] a = new byte[enc.GetByteCount(query.ToCharArray(), 0, query.Length, true)];
			enc.GetBytes(query.ToCharArray(), 0, query.Length, a, 0, true);
			for (int i = 0; i < a.Length; ++i) kQuery += System.Uri.HexEscape((char)(a[i]));
			kQuery += "\" ";
			line = "http://www.google.co.jp/search?q=" + kQuery + "&ie=UTF-8&oe=UTF-8&hl=ja&lr=";

			try
			{
				System.Net.WebRequest req = System.Net.WebRequest.Create(line);
				wr = req.GetResponse();
				System.IO.Stream inp = wr.GetResponseStream();

				int charsRead;
				char[] charBuffer = new char[256];
				System.Text.Encoding utf8 = System.Text.Encoding.GetEncoding("utf-8");
				System.IO.StreamReader sr = new System.IO.StreamReader(inp, utf8);
				// Reads 256 characters at a time; appending to a null string works in C#, and any
				// exception makes the result null.
				charsRead = sr.Read(charBuffer, 0, 256);
				while (charsRead > 0)
				{
					string str = new String(charBuffer, 0, charsRead);
					rc += str;
					charsRead = sr.Read(charBuffer, 0, 256);
				}
			}
			catch { rc = null; }
			finally
			{
				if (wr != null)
				{
					wr.Close();
				}
			}
			return rc;
		}

		/// <summary>
		/// 複数のキーワードを与えて、配列に register する queue。
		/// </summary>
		/// <param name="query"></param>
		public string[] 文字分け(string query)
		{
			System.Collections.Queue cq = new System.Collections.Queue();
			HistAdd(query);
			int idx1, idx2;
			while (query.Length > 0)
			{
				idx1 = query.IndexOf(' ');
				if (idx1 > 0)
				{
					idx2 = query.IndexOf('　');
					if (idx2 < 0 || idx2 >= idx1)
					{
						cq.Enqueue(query.Substring(0, idx1));
						if (query.Length <= idx1) break;
						query = query.Substring(idx1 + 1);
					}
					else
					{
						if (idx2 > 0) cq.Enqueue(query.Substring(0, idx2));
						if (query.Length <= idx2) break;
						query = query.Substring(idx2 + 1);
					}
				}
				else if (idx1 == 0)
				{
					if (query.Length <= 1) break;
					query = query.Substring(1);
				}
				else
				{
					idx2 = query.IndexOf('　');
					if (idx2 > 0)
					{
						cq.Enqueue(query.Substring(0, idx2));
						if (query.Length > idx2)
						{
							query = query.Substring(idx2 + 1);
							continue;
						}
						if (query.Length <= 0) break;
						cq.Enqueue(query);
						break;
					}
					if (idx2 == 0)
					{
						if (query.Length <= 1) break;
						query = query.Substring(1);
						continue;
					}
					if (query.Length > 0)
					{
						cq.Enqueue(query);
					}
					break;
				}
			}

			string[] rcs = new string[cq.Count];
			int longe = 0;
			while (cq.Count > 0)
			{
				Object a = cq.Dequeue();
				if (a is string)
				{
					rcs[longe] = (string)a;
					longe++;
				}
			}

			return rcs;
		}
	}
}
