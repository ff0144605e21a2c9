/*
 * Fills ten-string arrays from ndclist.xx using index arithmetic and passes them to a ShowNDC
 * dialog. The constructor shows that dialog modally.
 */
using System.Windows.Forms;

using DictMan;

namespace lantatia
{
	public class NDCGUI
	{
		protected NDCList ndclist;
		protected ShowNDC ndcgui;
		string[] xxx;

		public NDCGUI()
		{
			ndclist = new NDCList();
			ndcgui = new ShowNDC(this);
			xxx = new string[10];
			for (int i=0;i<10;i++)
			{
				xxx[i] = ndclist.xx[i * 100];
			}
			ndcgui.Set類(xxx);
			Change類(0);
			ndcgui.ShowDialog();
		}

		public void Change目(int 類,int 綱,int 目)
		{
		}

		public void Change綱(int 類,int 綱)
		{
			for (int i=0;i<10;i++)
			{
				// The index is 類*100 + 綱*10 + i, so 類=2 and 綱=3 read entries 230 to 239.
				xxx[i] = ndclist.xx[i + 綱 * 10 + 類 * 100];
			}
			ndcgui.Set目(xxx);
		}

		public void Change類(int 類)
		{
			for (int i=0;i<10;i++)
			{
				xxx[i] = ndclist.xx[i * 10 + 類 * 100];
			}
			ndcgui.Set網(xxx);

			for (int i=0;i<10;i++)
			{
				xxx[i] = ndclist.xx[i + 類 * 100];
			}
			ndcgui.Set目(xxx);
		}
	}
}
