/*
 * Holds a growable list of source and translation term pairs, reads and writes them as
 * tab-separated text, and keeps the 似てる単語 index in semiHash in step with every add, remove and key
 * change. Each addition takes the same path: the 用語対集 array doubles when full, the pair is stored
 * at Length, registered in semiHash, and dirty is set. The reversed flag records that 原語 and 訳語
 * are swapped in memory relative to the file's columns, so writing swaps them back. Long loops
 * report through reps.Progress and call Application.DoEvents while the given form is disabled.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;


using JamaicanInterfaces;

namespace 対訳ファイラー
{
	/// <summary>
	/// cBasic用語集 の概要の説明です。
	/// </summary>
	public class cBasic用語集 : c用語集 {
		public    string             saveFile = null;   // 名無しの可能性もあるので、NULLが必要
		/// <summary>
		/// Set by every change to the pairs and cleared by 読み込み, 反転読み込み and a successful write;
		/// Reverse restores its prior value.
		/// </summary>
		public    bool              dirty    = false;
		/// <summary>
		/// Encoding used for writing; 読み込み takes it from byte-order-mark detection, 反転読み込み from
		/// tsvBreaker, and クリア resets it to Encoding.Default.
		/// </summary>
		public    System.Text.Encoding enc   = null;
		/// <summary>
		/// Lookup index keyed by 原語; every method that adds, removes or rekeys a pair updates it so
		/// lookups agree with 用語対集.
		/// </summary>
		public    似てる単語        semiHash;
		public    用語対            []shortWords = null;

		/// <summary>
		/// Only slots 0 to Length-1 hold pairs, the remaining slots are null, and the array size is
		/// max.
		/// </summary>
		public    用語対            []用語対集;
		public    int               Length=0;

		public    bool              行番号あり;
		protected Reps              reps;

		public int target=0;       // under test

		/// <summary>
		/// True when each pair's 原語 and 訳語 are swapped relative to the file's columns; set by
		/// Reverse and 反転読み込み, cleared by クリア.
		/// </summary>
		private bool xrev  = false;
		public bool reversed 
		{
			get{ return(xrev);  }
			set{ xrev = value;  }
		}

		/// <summary>
		/// Capacity of 用語対集, doubled when full: adding the 11th pair grows 10 to 20. クリア allocates
		/// with the current max, so capacity never shrinks.
		/// </summary>
		private int max = 10;

		/// <summary>
		/// クリア runs first so the array and index exist before any pair is added.
		/// </summary>
		public cBasic用語集(Reps xreps) {
			クリア();
			reps = xreps;
		}

		/// <summary>
		/// Swaps 原語 and 訳語 of every pair, rebuilds semiHash for the new keys, toggles xrev and
		/// returns its new value; an empty or unallocated list returns the current xrev untouched.
		/// </summary>
		public bool Reverse(Form form) {
			// Swapping is only a change of view, so the prior dirty value is put back at the end
			// even though 置換 sets it.
			bool ret = dirty;
			if (用語対集==null)                                 return(xrev);
			if (Length==0)                                      return(xrev);

			xrev = !xrev;  // 本題

			reps.Progress.Show();
			if (form!=null)  form.Enabled = false;
			Application.DoEvents();
			// A fresh index is needed because every key changes; it receives each pair under its
			// new 原語.
			semiHash     = new 似てる単語();
			for (int i=0; i< Length; i++) {
				用語対 yg = 用語対集[i];
				if (yg!=null) { 置換(yg.訳語, yg.原語, i); semiHash.置換(yg, yg.原語); }
				// Progress and message pumping every 512 pairs, including the first, keep the
				// window responsive on long lists.
				if (i%512==0) {
					reps.Progress.setLine(saveFile+"入れ換え中\n"+ i +"/"+ Length +"文");
					Application.DoEvents();
				}
			}	
			if (form!=null) {
				form.Enabled = true;
				form.Focus();
			}
			reps.Progress.Hide();
			Application.DoEvents();

			dirty = ret;
			return(xrev);
		}

		/// <summary>
		/// Null becomes an empty string, so callers never get null; "  cat " gives "cat".
		/// </summary>
		public static string 前後のSP除去(string st) {
			if (st==null) return("");

			st = st.Trim();
			return(st);
		}

		/// <summary>
		/// 無条件で、同じものが２つ以上あっても、追加する
		/// </summary>
		public override void append無差別(cBasic用語集 second) {
			// Null slots in second are skipped, and nothing is checked against existing pairs, so
			// the same pair can appear twice.
			for (int i=0; i<second.Length; i++) {
				if (Length >= max) {
					max = max*2;
					用語対 [] wkw = new 用語対[max];
					用語対集.CopyTo(wkw, 0);
					用語対集 = wkw;
				}
				if (second.用語対集[i]!=null) {
					用語対集[Length] = second.用語対集[i];
					semiHash.登録(second.用語対集[i]);
					Length++;
				}
			}
			dirty = true;
		}

		/// <summary>
		/// 無条件で、同じものが２つ以上あっても、追加する
		/// </summary>
		public override void append無差別(用語対 [] second) {
			// Unlike the overload above, each element is stored and registered without a null
			// check.
			for (int i=0; i<second.Length; i++) {
				if (Length >= max) {
					max = max*2;
					用語対 [] wkw = new 用語対[max];
					用語対集.CopyTo(wkw, 0);
					用語対集 = wkw;
				}
				用語対集[Length] = second[i];
				semiHash.登録(用語対集[Length]);
				Length++;
			}
			dirty = true;
		}

		/// <summary>
		/// 無条件で、同じものが２つ以上あっても、追加する
		/// </summary>
		public override void append無差別(用語対 yg) {
			if (yg==null)  return;

			if (Length >= max) {
				max = max*2;
				用語対 [] wkw = new 用語対[max];
				用語対集.CopyTo(wkw, 0);
				用語対集 = wkw;
			}
			用語対集[Length] = yg;
			semiHash.登録(yg);
			Length++;
			dirty = true;
		}

		/// <summary>
		/// 登録済みの用語対と買わぶる場合は追加しない
		/// </summary>
		public override void append非重複(用語対 yg) {
			// A pair counts as present when semiHash returns the same object or one with equal 原語
			// and 訳語 strings; 拡張 is not compared, so a pair differing only there is not added.
			bool exist = false;
			
			if (yg==null)  return;

			用語対 [] yc = semiHash.検索(yg.原語);
			if (yc!=null) {
				for (int i=0; i<yc.Length; i++) {
					if (yc[i] == yg) {
						exist = true;
						break;
					}	
					if (yc[i].原語 == yg.原語 && yc[i].訳語==yg.訳語) {
						exist = true;
						break;
					}
				}
			}

			if (!exist) {
				if (Length >= max) {
					max = max*2;
					用語対 [] wkw = new 用語対[max];
					用語対集.CopyTo(wkw, 0);
					用語対集 = wkw;
				}
				用語対集[Length] = yg;
				semiHash.登録(yg);
				Length++;

				dirty = true;
				return;
			}
		}

		/// <summary>
		/// 登録済みの用語対と買わぶる場合は追加しない
		/// </summary>
		public override void append非重複(用語対 [] second) {
			for (int i=0; i<second.Length; i++) {
				bool exist = false;
				if (second[i]!=null) {
					// Same duplicate test per element; pairs added earlier in this loop are
					// already in semiHash, so duplicates within second are dropped too.
					用語対 [] yc = semiHash.検索(second[i].原語);
					if (yc!=null) {
						for (int j=0; j<yc.Length; j++) {
							if (yc[j]== second[i]) {
								exist = true;
								break;
							}	
							if (yc[j].原語==second[i].原語 && yc[j].訳語==second[i].訳語 ) {
								exist = true;
								break;
							}
						}
					}
					if (!exist) {
						if (Length >= max) {
							max = max*2;
							用語対 [] wkw = new 用語対[max];
							用語対集.CopyTo(wkw, 0);
							用語対集 = wkw;
						}
						用語対集[Length] = second[i];
						semiHash.登録(用語対集[Length]);
						Length++;

						dirty    = true;
					}
				}
			}
		}

		/// <summary>
		/// 登録済みの用語対と買わぶる場合は追加しない
		/// </summary>
		public override void append非重複(cBasic用語集 second) {
			for (int i=0; i<second.Length; i++) {
				bool exist = false;

				if (second.用語対集[i]!=null) {
					// Same per-pair test, reading second's slots below second.Length.
					用語対 []yc = semiHash.検索(second.用語対集[i].原語);
					if (yc!=null) {
						for (int j=0; j<yc.Length; j++) {
							if (yc[j]== second.用語対集[i]) {
								exist = true;
								break;
							}
							if (yc[j].原語 == second.用語対集[i].原語 && yc[j].訳語 == second.用語対集[i].訳語) {
								exist = true;
								break;
							}
						}
					}
					if (!exist) {
						if (Length >= max) {
							max = max*2;
							用語対 [] wkw = new 用語対[max];
							用語対集.CopyTo(wkw, 0);
							用語対集 = wkw;
						}
						用語対集[Length] = second.用語対集[i];
						semiHash.登録(用語対集[Length]);
						Length++;

						dirty    = true;
					}
				}
			}
		}

		/// <summary>
		/// Shorthand for a pair with no 拡張 value.
		/// </summary>
		public override void 登録(string org, string tran) {
			登録(org, tran, null);
		}
		/// <summary>
		/// Trims both strings, with null becoming empty, grows the array if full, then stores,
		/// indexes and marks dirty; 拡張 is stored as given, untrimmed.
		/// </summary>
		public override void 登録(string org, string tran, string ext) {
			org  = 前後のSP除去(org);

			tran = 前後のSP除去(tran);

			if (Length >= max) {
				max = max*2;
				用語対 [] wkw = new 用語対[max];
				用語対集.CopyTo(wkw, 0);
				用語対集 = wkw;
			}

			用語対集[Length] = new 用語対();
			用語対集[Length].原語 = org;
			用語対集[Length].訳語 = tran;
			用語対集[Length].拡張 = ext;
			semiHash.登録(用語対集[Length]);
			Length++;
			dirty = true;
		}

		/// <summary>
		/// Indexes outside 0 to Length-1 are ignored. The pair leaves semiHash first, later pairs
		/// shift down one slot to keep order, and the freed last slot is set to null.
		/// </summary>
		public override void 削除(int target) {
			if (target <   0)     return;
			if (target >=Length)  return;

			semiHash.削除(用語対集[target]);
			for (int i=target+1; i<Length; i++) {
				用語対集[i-1] = 用語対集[i];
			}
			Length--;
			用語対集[Length] = null;
			dirty = true;
		}
		/// <summary>
		/// Trims both strings, rekeys semiHash only when 原語 actually changes, then overwrites 訳語.
		/// </summary>
		public override void 置換(string org, string tran, int target) {
			org  = 前後のSP除去(org);

			tran = 前後のSP除去(tran);

			if (org==null && tran==null) {
				削除(target);
			}
			if (org ==null)  org =  "";
			if (tran==null)  tran=  "";
			if (org!=用語対集[target].原語) {
				semiHash.置換(用語対集[target], org);
				用語対集[target].原語 = org;
			}
			用語対集[target].訳語 = tran;
			dirty = true;
		}

		/// <summary>
		/// Returns null for null or empty text; otherwise copies the candidates semiHash gives for
		/// the text into a new c拡張用語集.
		/// </summary>
		public override c拡張用語集 文中にあるチャンクのリスト(string org) {
			if (org==null || org=="") return(null);
			用語対 []yc = semiHash.検索(org);
			c拡張用語集 ret = new c拡張用語集(reps);
			ret.append無差別(yc);
			return(ret);
		}

		/// <summary>
		/// Linear case-insensitive comparison through ToLower; returns the first matching index or
		/// -1.
		/// </summary>
		public override int 検索(string org) {
			for (int i=0; i<Length; i++) {
				if (用語対集[i].原語.ToLower().Equals(org.ToLower())) {
					return(i); // Found
				}
			}
			return(-1);  // not Found
		}

		/// <summary>
		/// When IsStringAllUpperChars holds for the query or the stored 原語, only an exact
		/// case-sensitive match counts, otherwise case is ignored; so if it holds for a stored
		/// "NASA", the query "nasa" does not find it.
		/// </summary>
		public override int 大文字を特別扱いする検索(string org) {
			bool upper = IsStringAllUpperChars(org);
			for (int i=0; i<Length; i++) {
				if (upper || IsStringAllUpperChars(用語対集[i].原語)) {
					if (用語対集[i].原語 == org) {
						return(i); // Found
					}
				} else {
					if (string.Compare(用語対集[i].原語, org, true) == 0) {
						return(i); // Found
					}
				}
			}
			return(-1);  // not Found
		}

		/// <summary>
		/// Writes each pair as 訳語, tab, 原語, plus a third tab column for a non-empty 拡張, so a list
		/// swapped in memory is saved in the file's column order.
		/// </summary>
		public bool 反転書き出し(string fName, Form form) {	
			StreamWriter     my出力=null;
			
			try {
				reps.Progress.Show();
				reps.Progress.setLine(fName+"\n書き出し中\n");
				if (form!=null)  form.Enabled = false;
				Application.DoEvents();
				
				// The backup is taken before StreamWriter truncates the file; a failed backup only
				// shows a message and the write still proceeds.
				backupFile(fName, form); // バックアップに日付を入れる
				
				my出力 = new StreamWriter(fName, false, enc);
				
				for (int i=0; i<Length; i++) {
					if (用語対集[i].拡張==null || 用語対集[i].拡張=="") {
						my出力.WriteLine(用語対集[i].訳語+"\t"+用語対集[i].原語);
					} else {
						my出力.WriteLine(用語対集[i].訳語+"\t"+用語対集[i].原語+"\t"+用語対集[i].拡張);
					}
					if (i%1000==0) {
						reps.Progress.setLine(fName+"\n書き出し中\n"+i.ToString());
						Application.DoEvents();
					}
				}
				// Reached only when every line was written, so a failed save leaves saveFile and
				// dirty unchanged.
				saveFile = fName;
				dirty    = false;
                    
			} catch (Exception /*e*/) {
				MessageBox.Show(fName+"\nの保存ができませんでした。", "TraTool", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return(false);
			} finally {
				// Runs on success and failure alike: the writer is closed, the form re-enabled and
				// the progress window forced hidden.
				if (my出力!=null)     my出力.Close();
				if (form!=null)  {
					form.Enabled = true;
					form.Focus();
				}
				reps.Progress.setLine(fName+"\n書き出し終了\n");
				reps.Progress.ForceHide();
				Application.DoEvents();
			}
			return(true);
		}
		
		public override bool 書き出し(string fName) {
			return(書き出し(fName, null));
		}
		/// <summary>
		/// With xrev set the columns are swapped back by 反転書き出し: a line "A\tB" read by 反転読み込み is
		/// held as 原語 B, 訳語 A and written again as "A\tB".
		/// </summary>
		public virtual bool 書き出し(string fName, Form form) {
			StreamWriter     my出力=null;

			if (xrev)  return(反転書き出し(fName, form));

			try {
				reps.Progress.setLine(fName+"\n書き出し中\n");
				reps.Progress.Show();
				if (form!=null)  form.Enabled = false;
				Application.DoEvents();

				backupFile(fName, form); // バックアップに日付を入れる

				my出力 = new StreamWriter(fName, false, enc);

				// Same line format as 反転書き出し, with columns in 原語, 訳語 order.
				for (int i=0; i<Length; i++) {
					if (用語対集[i].拡張==null || 用語対集[i].拡張=="") {
						my出力.WriteLine(用語対集[i].原語+"\t"+用語対集[i].訳語);
					} else {
						my出力.WriteLine(用語対集[i].原語+"\t"+用語対集[i].訳語+"\t"+用語対集[i].拡張);
					}
					if (i%1000==0) {
						reps.Progress.setLine(fName+"\n書き出し中\n"+i.ToString());
						Application.DoEvents();
					}
				}
				saveFile = fName;
				dirty    = false;

			} catch (Exception /*e*/) {
				MessageBox.Show(fName+"\nの保存ができませんでした。", "TraTool", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return(false);
			} finally {
				if (my出力!=null)     my出力.Close();
				if (form!=null)  {
					form.Enabled = true;
					form.Focus();
				}
				reps.Progress.setLine(fName+"\n書き出し終了\n");
				reps.Progress.ForceHide();
				Application.DoEvents();
			}
			return(true);
		}

		/// <summary>
		/// Drops all pairs, replaces the index and resets file name, encoding, flags and
		/// orientation.
		/// </summary>
		public override void クリア() {
			用語対集 = new 用語対[max];
			Length   = 0;
			enc      = System.Text.Encoding.Default;
			semiHash     = new 似てる単語();
			saveFile = null;
			dirty    = false;
			行番号あり = false;
			xrev     = false;
		}

		public virtual bool 反転読み込み(string fName) {
			return(反転読み込み(fName, null));
		}
		/// <summary>
		/// Stores the second field as 原語 and the first as 訳語, then sets xrev so later writes
		/// restore the file's order. Pairs are appended to the current contents, which are not
		/// cleared first.
		/// </summary>
		public virtual bool 反転読み込み(string fName, Form form) {
			// A missing file returns false without any message.
			if (!File.Exists(fName)) return(false);

			tsvBreaker reader = new tsvBreaker();
			if (!reader.Open(fName)) {
				saveFile = null;
				MessageBox.Show(Path.GetFullPath(fName)+"\nを開けませんでした。", "TraTool", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return(false);
			}
			enc = reader.Encoding;

			if (form!=null)  form.Enabled = false;
			Application.DoEvents();

			reps.Progress.setLine(fName+"\r\n読み込み中\r\n");

			tsvBreaker.trio line = reader.GetLine();
			int cnt = 0;
			while (line!=null) {
				if (line.third==null) {
					登録(line.second, line.first);
				} else {
					登録(line.second, line.first,  line.third);
				}
				cnt++;
				if (cnt %1000==0) {
					reps.Progress.setLine(Path.GetFileNameWithoutExtension(fName)+"\r\n読み込み中..." + cnt.ToString());

					Application.DoEvents();
				}
				line = reader.GetLine();
			}
			if (form!=null) {
				form.Enabled = true;
				form.Focus();
			}
			reps.Progress.setLine(Path.GetFileNameWithoutExtension(fName)+"\r\n読み込み終了\r\n");
			reps.Progress.ForceHide();
			Application.DoEvents();

			reader.Close();
			saveFile = fName;
			xrev     = true;
			dirty    = false;
			return(true);
		}

		public virtual bool 読み込み(string fName) {
			return(読み込み(fName, null));
		}
		/// <summary>
		/// Reads lines with 原語 in the first column and appends them to the current pairs; returns
		/// false after a read error, though pairs read before it stay in the list.
		/// </summary>
		public virtual bool 読み込み(string fName, Form form) {
			int    index;
			string org, tran,ext, st;

			if (!File.Exists(fName)) return(false);

			StreamReader my入力 = null;
			int cnt = 0;
			try {
				reps.Progress.Show();
				reps.Progress.setLine(Path.GetFileNameWithoutExtension(fName)+"\r\n読み込み中\r\n");
				if (form!=null)  form.Enabled = false;
				Application.DoEvents();

				// Encoding.Default applies unless a byte-order mark is found; Peek reads ahead so
				// CurrentEncoding already reflects that detection.
				my入力 = new StreamReader(fName, System.Text.Encoding.Default, true);
				my入力.Peek();

				enc = my入力.CurrentEncoding;

				my入力.Peek();
				// Continues while Peek returns a positive character code; end of stream gives -1.
				while (my入力.Peek()>0) {
					cnt++;
					if (cnt %1000==0) {
						reps.Progress.setLine(Path.GetFileNameWithoutExtension(fName)+"\r\n読み込み中..." + cnt.ToString());
						Application.DoEvents();
					}
					st = my入力.ReadLine();

					// "apple\tりんご\tnote" gives 原語 "apple", 訳語 "りんご", 拡張 "note"; "apple\tりんご"
					// leaves 拡張 null; "apple" alone gives an empty 訳語 and 拡張 "".
					index= st.IndexOf('\t');
					if (index<0) {
						登録(st, "", "");
						continue;
					}
					org= st.Substring(0, index);
					st = st.Substring(index+1);

					index= st.IndexOf('\t');
					ext  = null;
					if (index>=0) {
						tran = st.Substring(0, index );
						// Everything after the second tab, further tabs included, becomes 拡張;
						// "a\tb\t" gives an empty 拡張.
						if (st.Length>index)  ext = st.Substring(index+1, st.Length-index-1);
					} else {
						if (index==0) {
							登録(org, "", "");
							continue;
						}
						tran = st.Substring(0, st.Length);
					}
					登録(org, tran, ext);
				}
				saveFile = fName;
				cSerialNumber io = new cSerialNumber();
				// cSerialNumber inspects the loaded pairs to decide whether they carry line
				// numbers.
				行番号あり = io.is行番号付用語対(this);
			} catch (Exception /*e*/) {
				saveFile = null;
				MessageBox.Show(fName+"\nを開けませんでした。", "TraTool", MessageBoxButtons.OK, MessageBoxIcon.Error);
				// -1 marks failure for the return value computed after the finally block.
				cnt = -1;
			} finally {
				if (form!=null)  {
					form.Enabled = true;
					form.Focus();
				}
				reps.Progress.setLine(Path.GetFileNameWithoutExtension(fName)+"\r\n読み込み終了\r\n");
				reps.Progress.Hide();
				Application.DoEvents();
				if (my入力!=null) my入力.Close();
			}
			// Cleared on both success and failure.
			dirty    = false;
			if (cnt>=0)  return(true);
			return(false);
		}


		/// <summary>
		/// Matches by reference, not by content.
		/// </summary>
		public override int indexOf(用語対 yg) {
			for (int i=0; i<Length; i++) {
				if (用語対集[i] == yg)  return(i);
			}
			return(-1);
		}

		/// <summary>
		/// visual版と対策格版を分けるためのもの。
		/// 標準ではtrueが返る。
		/// </summary>
		/// <returns></returns>
		public virtual bool ライセンス認証() {
			return(true);
		}

		/// <summary>
		/// Copies the existing file to a .bak name in the same folder before it is overwritten;
		/// does nothing when backups are turned off, the file does not exist, or the settings
		/// cannot be read.
		/// </summary>
		private void backupFile(string fName, Form form) {
			const string errmsg1 =    "バックアップファイルを作成できませんでした。";
			try {
				if (!iniFile.c連想記憶.getInstance().CREATE_BACKUP_FILE)  return;
				if (!File.Exists(fName))  return;
			} catch (Exception /*ee*/) {
				return;
			}

			try {
				// Folder and base name without extension, plus optional .yyyyMMdd and .HHmm parts:
				// words.txt becomes words.<yyyyMMdd>.<HHmm>.bak, overwriting any backup of that
				// name.
				string backupFile = System.IO.Path.Combine(
					Path.GetDirectoryName(fName),
					Path.GetFileNameWithoutExtension(fName));
				System.DateTime now = System.DateTime.Now;
				if (iniFile.c連想記憶.getInstance().CONTAIN_DATE_IN_BACKUPFILENAME) {
					string st_date = now.Year.ToString("D4") + now.Month.ToString("D2") + now.Day.ToString("D2");
					backupFile += "."+st_date;
				}
				if (iniFile.c連想記憶.getInstance().CONTAIN_TIME_IN_BACKUPFILENAME) {
					string st_time = now.Hour.ToString("D2") + now.Minute.ToString("D2");
					backupFile += "." + st_time;
				}
				backupFile += ".bak";
				File.Copy(fName, backupFile, true);
			} catch (Exception /*e*/) {
				if (form!=null) {
					MessageBox.Show(form,
						errmsg1, "TraTool", MessageBoxButtons.OK, MessageBoxIcon.Error);
				} else {
					MessageBox.Show(errmsg1, "TraTool", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			} 
		}
	}
}
