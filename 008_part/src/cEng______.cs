/*
 * Turns a text file into an array of trimmed sentence pieces. Ｑに読み込み loads each line and records
 * the detected encoding; 文章に分割 then drains a 改行ポリシー built on those lines and skips its null and
 * empty results.
 */
using System;
using System.Windows.Forms;
using System.IO;
using WordHash;
using System.Text;
using JamaicanInterfaces;

namespace 原文と訳文
{
	/// <summary>
	/// cEng原文テキスト の概略説明です。
	/// </summary>
	public class cEng原文テキスト {
		public string[] 原文テキスト;
		private 改行ポリシー 文の切り取り;
		private Encoding enc;
		public Reps reps;
		private int 原文Count
		{
			get { return 原文テキスト.Length; }
		}

		public System.Text.Encoding Encoding {
			get {
				return enc;
			}
		}
		/// <summary>
		/// 構築子
		/// </summary>
		public cEng原文テキスト() {
			原文テキスト=null;
		}

		public string[] 文章に分割(string fileName,bool 改行を保存) {
			this.Ｑに読み込み(fileName);	// FileData 
			cGenericQ Ｑ=new cGenericQ();
			Ｑ.Clear();
			文の切り取り=new 改行ポリシー(原文テキスト,改行を保存);
			int k=0;
			DateTime dt=DateTime.Now;
			while(!文の切り取り.行末に達した) {
				// Progress is reported on the first pass and then whenever more than a second has
				// passed since the last report.
				if(k==0||(DateTime.Now-dt).TotalSeconds>1) {
					if(reps!=null)
						reps.Progress.setLine(Path.GetFileNameWithoutExtension(fileName)+"\r\n加工中..."+k);
					Application.DoEvents();
					dt=DateTime.Now;
				}
				k++;
				var s=文の切り取り.次の行();
				if(s==null||s=="")continue;
				s=s.Trim();
				Ｑ.Enqueue(s);
			}
			if(Ｑ.Count==0)
				return null;
			string[] res=new string[Ｑ.Count];
			for(int i=0;i<Ｑ.Count;i++) {
				var v=Ｑ.getQ(i);
				if(v is string)
					res[i]=(string)v;
			}
			return res;
		}

		/// <summary> 
		/// 原文テキストを読み込み、原文テキスト[] にする
		/// </summary> 
		public void Ｑに読み込み(string fName) {
			cGenericQ Ｑ=new cGenericQ();
			Ｑ.Clear();
			if(!File.Exists(fName)) {
				原文テキスト=null;return;
			}
			StreamReader sr=null;
			try {
				if(reps!=null)
					reps.Progress.setLine(Path.GetFileNameWithoutExtension(fName)+"\r\n読み込み中");
				sr=new StreamReader(fName,System.Text.Encoding.Default,true);
				// Peek makes the reader read the start of the file, so CurrentEncoding reflects
				// any detected byte-order mark instead of the Default fallback.
				sr.Peek();
				enc=sr.CurrentEncoding;
				sr.Peek();
				int k=0;
				while(sr.Peek()>0) {
					k++;
					if(k%1000==0) {
						if(reps!=null)
							reps.Progress.setLine(Path.GetFileNameWithoutExtension(fName)+"\r\n読み込み中..."+k);
						Application.DoEvents();
					}
					var Inf=sr.ReadLine();
					Ｑ.Enqueue(Inf);
				}
			}
			catch(Exception ) {
			}
			finally {
				if(sr!=null)
					sr.Close();
			}

			// Lines read before a read error are kept, because the catch above swallows the
			// exception; null entries become empty strings.
			原文テキスト=new string[Ｑ.Count];
			for(int i=0;i<Ｑ.Count;i++) {
				var v=(string)(object)Ｑ.getQ(i);
				if(v is string)
					原文テキスト[i]=(string)v;
				else
					原文テキスト[i]="";
			}
			Ｑ=null;
		}	
	}
}
