/*
 * Keeps a list of sentence pairs in 監修対訳 and drives six RichTextBoxes: the current pair, up to
 * four rows before it and up to three rows after it. Rows come from loading a pair file, importing
 * plain text or importing a translated text. ターゲット設定 moves Current and colours the glossary terms
 * that InfoList reports as found, and 検索 parses a grouped query and jumps to the next matching
 * row. 着色法を用いて置換 turns glossary source terms in the translation into numbered placeholders and
 * then into marked-up translations, and 置換部分を非表示 strips that markup again. 用語集 stays null until
 * 用語集設定 is called, so term discovery, colouring and substitution need that call first.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Collections;
using 対訳ファイラー;
using 原文と訳文;
using JamaicanInterfaces;


namespace lantatia
{
	public class 対訳ローダgui 
	{
		const string punc = "　 ,./<>?\\_]}:;+[{@`|^~-=)('&%$#\"!。・、";
		/// <summary>
		/// Caps both the number of search groups and the words per group; the cursors are clamped
		/// to maxCond - 1 instead of growing the arrays.
		/// </summary>
		const int maxCond = 50;
		public 対訳ファイラー.cBasic用語集 監修対訳 ;
		/// <summary>
		/// Index of the row shown in the editing boxes. Display, search, merge and split all work
		/// relative to it, and the loaders reset it to 0.
		/// </summary>
		public int Current;
		protected int max;
		protected cInfoList InfoList;
		protected RichTextBox 前原文, 前訳文, 後原文, 後訳文, 原文, 訳文;
		protected System.Windows.Forms.Label Report;
		protected 対訳ファイラー.c拡張用語集 用語集 ;
		protected 対訳ファイラー.似てる単語　nearWord;
		/// <summary>
		/// Lowercased copies of 原文Text and 訳文Text, refreshed on each display so term positions can
		/// be found without regard to case.
		/// </summary>
		protected string 小文字の原文 ;
		protected string 小文字の訳文 ;
		protected 対訳ファイラー.tsvBreaker tsvBreak;
		protected JamaicanInterfaces.Reps reps;
		public int Length { get { return 監修対訳.Length;} }
		/// <summary>
		/// The current row's texts with all tags removed, set in すでに発見された単語に色をつける; 単語を発見する and
		/// 着色法を用いて置換 read these fields.
		/// </summary>
		public string 原文Text;
		public string 訳文Text;
		/// <summary>
		/// Parsed search query: 検索単語[g] holds the words of group g and 検索単語数[g] how many are used.
		/// A row matches when every group has at least one of its words.
		/// </summary>
		protected int[] 検索単語数 ;
		protected string[][] 検索単語;
		protected int 検索グループ数;
		protected bool OrMode;
		/// <summary>
		/// Group and word cursors used while parsing; OrMode is true between parentheses.
		/// </summary>
		protected int gx;
		protected int wx;
		public bool dirty { get { return 監修対訳.dirty;} set { 監修対訳.dirty = value;} }
		public string saveFile { get { return 監修対訳.saveFile;} }
		public bool 行番号あり { get { return 監修対訳.行番号あり;} set{ 監修対訳.行番号あり = value;} }
		/// <summary>
		/// These characters are indexed as decimal digits by reptext to build placeholders.
		/// </summary>
		protected string refe = "∭∯∰∜⋚⋛⋤⋥≖≗∺∻";
		/// <summary>
		/// Markup strings and mode for one substitution run, stored by 着色法を用いて置換 and read by
		/// Pass2置換 and commentCheck.
		/// </summary>
		protected string prolog;
		protected string sepalog;
		protected string epilog;
		protected string colon;
		protected int RepMode;
		/// <summary>
		/// Glossary pairs found in the current row, sorted longest source first; placeholder
		/// numbers are indexes into this list.
		/// </summary>
		protected 対訳ファイラー.c拡張用語集 変換用語 ;
		protected 原文と訳文.cEng原文テキスト 元原稿 ;
		public 対訳ローダgui(辞書Tool x墓場, 
			cInfoList xInfoList, 
			RichTextBox x前原文, 
			RichTextBox x前訳文, 
			RichTextBox x原文, 
			RichTextBox x訳文, 
			RichTextBox x後原文, 
			RichTextBox x後訳文, 
			System.Windows.Forms.Label xReport, 
			JamaicanInterfaces.Reps xreps
			)
		{
			InfoList = xInfoList;
			前原文 = x前原文;
			前訳文 = x前訳文;
			後原文 = x後原文;
			後訳文 = x後訳文;
			原文 = x原文;
			訳文 = x訳文;
			Report = xReport;
			reps = xreps;
			原文Text = "";
			訳文Text = "";
			max = 10;
			監修対訳 = new 対訳ファイラー.cBasic用語集(reps);
			Current = 0;
			検索単語数 = new int[maxCond];
			// Only the outer array is allocated here; each group's word array is created on first
			// use while parsing a query.
			検索単語 = new string[maxCond][];
			nearWord = new 対訳ファイラー.似てる単語();
			tsvBreak = new 対訳ファイラー.tsvBreaker();
		}
		public void 用語集設定(対訳ファイラー.c拡張用語集 y)
		{
			用語集 = y;
		}
		public 対訳ファイラー.用語対 対訳(int i)
		{
			// Returns null on an empty list; otherwise i is not range-checked, so callers keep it
			// within 0..Length-1, as 前後の文脈を表示 does by clamping.
			if(Length <= 0)
				return null;
			return 監修対訳.用語対集[i];
		}
		public bool 書き出し(string fileName, Form form)
		{
			if (! 監修対訳.書き出し(fileName, form))
				return false;
			// The remembered file name is updated only after a successful write.
			iniFile.c連想記憶.getInstance().BILINGUAL_FILE = fileName;
			return true;
		}

		public bool 新規作成()
		{
			監修対訳.クリア();
			// One empty pair is registered so the editor always has a row to show; Length becomes
			// 1 and the method returns true.
			監修対訳.登録("", "");

			監修対訳.saveFile = null;
			監修対訳.dirty = false;
			iniFile.c連想記憶.getInstance().BILINGUAL_FILE = "";
			Current = 0;
			if(Length > 0)
				return true;
			return false;
		}

		public bool 読み込み(string fName)
		{
			return 読み込み(fName, null);
		}

		public bool 読み込み(string fName, Form form)
		{
			Current = 0;
			// Current is reset first so it cannot point past a shorter new list; the file name is
			// remembered even when the load yields no rows.
			監修対訳.クリア();
			監修対訳.読み込み(fName, form);
			iniFile.c連想記憶.getInstance().BILINGUAL_FILE = fName;
			if(Length > 0)
				return true;
			return false;
		}
		/// <summary>
		/// 行番号の文に移って表示する。ここでは原文と訳文だけ、画面全体は C対訳ビュー が更新する
		/// </summary>
		public virtual void ターゲット設定(int 行番号)
		{
			Current = 行番号;
			原文.Text = 対訳(Current).原語;
			訳文.Text = 対訳(Current).訳語;
			// Colouring reads the boxes' new text, so it must follow both assignments.
			すでに発見された単語に色をつける();
		}
		public void すでに発見された単語に色をつける()
		{
			cSerialNumber SN = new cSerialNumber();
			原文Text = SN.RemoveAllTag(原文.Text);
			訳文Text = SN.RemoveAllTag(訳文.Text);
			小文字の原文 = 原文Text.ToLower();
			小文字の訳文 = 訳文Text.ToLower();
			//--両方の文章に色づけ----------
			原文.SelectAll();
			// All text is reset to black first so highlights from the previous row do not remain;
			// Select(0, 0) drops the selection before colouring.
			原文.SelectionColor = Color.FromArgb(0, 0, 0);
			原文.Select(0, 0);
			訳文.SelectAll();
			訳文.SelectionColor = Color.FromArgb(0, 0, 0);
			訳文.Select(0, 0);

			// Discovery fills InfoList's candidates that colouring then reads, so the two calls
			// must stay in this order.
			単語を発見する();
			単語に色をつける();
			InfoList.Redraw();
		}
		/// <summary>
		/// True when upper-casing changes nothing, so a string with no letters, such as "123", also
		/// counts.
		/// </summary>
		public static bool AllCapital(string st)
		{
			if (st.ToUpper() == st)
				return true;
			return false;
		}
		public void 単語を発見する()
		{
			short[] 対訳配列 = new short[1000];
			// Candidates are cleared first, so the early return below leaves an empty candidate
			// list.
			InfoList.候補クリア();
			int x;
			byte b;
			int ix;
			int c;
			// すでに該当がないものは捨てる
			cSerialNumber SN = new cSerialNumber();
			int i;
			// The glossary lists the chunks occurring in the source; each is mapped back to its
			// index in the full glossary, and only those found there are kept.
			c拡張用語集 mycond = 用語集.文中にあるチャンクのリスト(SN.RemoveAllTag(原文Text));
			if (mycond == null)
				return ;
			for(i = mycond .Count, x = 0; x < i; x++)
			{
				ix = 用語集.indexOf(mycond .get用語対(x));
				if (ix >= 0)
				{
					string 原語 = mycond .get用語対(x).原語;
					// Walks the occurrences and stops at the first whose all-capitals status
					// equals the term's, so "NASA" skips "nasa" and matches "NASA". When none
					// qualifies the search returns -1 and the loop ends with c negative.
					for (c = 0;(c = nearWord.単語のある位置(原文Text, 原語, c)) > -1;c++)
					{
						{
							if(c用語集.IsStringAllUpperChars(原文Text.Substring(c, nearWord.MatchLength)) == 
								c用語集.IsStringAllUpperChars(原語))
								break;
						}
					}
					// Bit 1 means the source term was found with matching case, bit 2 that the
					// translation was found as well, so b is 1 or 3 here.
					if (c >= 0)
					{
						b = 1;
						string 訳語 = mycond .get用語対(x).訳語;
						for (c = 0;(c = nearWord.単語のある位置(訳文Text, 訳語, c)) > -1;c++)
						{
							{
								if(c用語集.IsStringAllUpperChars(訳文Text.Substring(c, nearWord.MatchLength)) == 
									c用語集.IsStringAllUpperChars(訳語))
									break;
							}
						}
						if (c >= 0)
							b |= 2;

						if ((ix >= 0))
						{
							InfoList.候補追加(ix, b);
						}
					}
				}
			}
		}
		/// <summary>
		/// Colours the source-side occurrences of candidate ix with col, including their word
		/// endings; the result is always false.
		/// </summary>
		protected bool 内包でなければ着色(int ix, Color col)
		{
			string 原語 = 用語集.get用語対(InfoList.対訳候補[ix]).原語;
			string lo = 小文字の原文 ;
			if (c用語集.IsStringAllUpperChars(原語))
				lo = 原文Text;
			else
				原語 = 原語.ToLower();
			int c = nearWord.単語のある位置(原文Text, 原語, 0);
			語尾付き単語の着色(原文, lo, 原語, col);
			return false;
		}

		/// <summary>
		/// Colours each occurrence of 単語 in the box's own text whose all-capitals status matches,
		/// extending the span over an inflected ending. Example: "run" found in "running" with
		/// MatchLength 3 and MatchLength語尾変化 7 gives length 4, so seven characters are coloured.
		/// The next search starts after the coloured span.
		/// </summary>
		protected void 語尾付き単語の着色(RichTextBox 原文, string Low原文, string 単語, Color col)
		{
			int c;
			for (c = nearWord.単語のある位置(原文.Text, 単語, 0);c >= 0;)
			{
				if (c用語集.IsStringAllUpperChars(単語) != 
					c用語集.IsStringAllUpperChars(原文.Text.Substring(c, nearWord.MatchLength)))
				{
					c = nearWord.単語のある位置(原文.Text, 単語, c + nearWord.MatchLength);
					continue;
				}
				int length;
				// When the comparer reports no ending length, wordBreakerCore measures the ending
				// from the end of the term; a negative length counts as no ending.
				if (((単純比較)nearWord.チャンクの比較).MatchLength語尾変化 <= 0)
				{
					length = wordBreakerCore.尻尾のながさ(原文.Text, c + 単語.Length);
				}
				else
					length = ((単純比較)nearWord.チャンクの比較).MatchLength語尾変化 - nearWord.MatchLength;
				if (length < 0)
					length = 0;
				原文.Select(c, nearWord.MatchLength + length);
				原文.SelectionColor = col;
				c = nearWord.単語のある位置(原文.Text, 単語, c + nearWord.MatchLength + length);
			}
		}
		/// <summary>
		/// Colours a candidate found on both sides with highlight colour 2. An empty source term
		/// returns false before colouring; an empty translation returns false after the source side
		/// is already coloured.
		/// </summary>
		protected bool 両方あったよ(int ix)
		{
			string 用語 = 用語集.get用語対(InfoList.対訳候補[ix]).原語;
			string Low原文 = 小文字の原文;
			bool b = false;
			if (用語.Length == 0)
				return b;
			語尾付き単語の着色(原文, Low原文, 用語, lantatia.getHighlightColor2());
			用語 = 用語集.get用語対(InfoList.対訳候補[ix]).訳語;
			if (用語.Length == 0)
				return b;
			Low原文 = 小文字の訳文;
			語尾付き単語の着色(訳文, Low原文, 用語, lantatia.getHighlightColor2());
			return true;
		}
		/// <summary>
		/// Colours every case-insensitive occurrence of the translation in the translation box with
		/// a fixed dark yellow, using plain IndexOf without the ending or capitals checks; returns
		/// false when either term is empty.
		/// </summary>
		protected bool 訳だけあったよ(int ix)
		{
			int c;
			string Low語 = 用語集.get用語対(InfoList.対訳候補[ix]).原語.ToLower();
			if (Low語.Length == 0)
				return false;

			string Low文章 = 小文字の原文;
			if (Low語.Length == 0)
				return false;
			c = Low文章.IndexOf(Low語);
			Low語 = 用語集.get用語対(InfoList.対訳候補[ix]).訳語.ToLower();
			if (Low語.Length == 0)
				return false;

			Low文章 = 小文字の訳文;
			c = Low文章.IndexOf(Low語);
			while(c >= 0)
			{
				訳文.Select(c, Low語.Length);
				訳文.SelectionColor = Color.FromArgb(80, 80, 0);
				c = Low文章.IndexOf(Low語, c + Low語.Length);
			}
			return true;
		}
		/// <summary>
		/// Colours candidates in two passes after InfoList marks those contained in other
		/// candidates. The first pass handles translation-only (2) and both-sides (3) flags; the
		/// second colours source-only (1) candidates that are not contained, so their colour is
		/// applied last and wins where spans overlap. Contained source-only candidates stay
		/// uncoloured.
		/// </summary>
		protected void 単語に色をつける()
		{
			string Low訳文 = 訳文.Text.ToLower();
			前原文.Focus();
			InfoList.内包マーキング();
			int ix;
			//一回目
			for(ix = 0;ix < InfoList.対訳候補Count;ix++)
			{
				if (InfoList.内包[ix] != 0 || (byte)InfoList.対訳両方[ix] != 1)
				{
					switch ((byte)InfoList.対訳両方[ix])
					{
						case 0: continue;
						case 1: continue;
						case 2: 訳だけあったよ(ix);continue;
						case 3: 両方あったよ(ix); continue;
					}
				}
			}
			for(ix = 0;ix < InfoList.対訳候補Count;ix++)
			{
				if (InfoList.内包[ix] == 0 && (byte)InfoList.対訳両方[ix] == 1)
				{
					switch ((byte)InfoList.対訳両方[ix])
					{
						case 0: continue;
						case 1: 内包でなければ着色(ix, lantatia.getHighlightColor1()); break;
						case 2: continue;
						case 3: continue;
					}
				}
			}
			// Clearing the selections and refreshing shows the new colours without a leftover
			// highlighted range.
			訳文.Select(0, 0);
			原文.Select(0, 0);
			訳文.Refresh();
			原文.Refresh();
		}
		/// <summary>
		/// Up to four rows before Current go above, each prefixed by a newline, and up to three
		/// after go below, each followed by one. Example: with Current 2 rows 0 and 1 appear above;
		/// on the last row the lower boxes are empty.
		/// </summary>
		public void 前後の文脈を表示()
		{
			int ix, c, i;
			string str;
			string t;
			str = "";
			t = "";
			c = Current - 4;
			if (c < 0)
				c = 0;
			i = Current;
			for(ix = c;ix < i;ix++)
			{
				str += "\n" + 対訳(ix).原語;
				t += "\n" + 対訳(ix).訳語;
			}
			前原文.Text = str;
			前訳文.Text = t;
			// Selecting the first character and then one near the end scrolls the last line, the
			// row just before Current, into view; texts of two characters or fewer are skipped so
			// Length - 2 stays positive.
			if(前原文.Text.Length > 2)
			{
				前原文.Focus();
				前原文.Select(0, 1);
				前原文.ScrollToCaret();
				前原文.Select(前原文.Text.Length - 2, 1);
				前原文.ScrollToCaret();
			}
			if(前訳文.Text.Length > 2)
			{
				前訳文.Focus();
				前訳文.Select(0, 1);
				前訳文.ScrollToCaret();

				前訳文.Select(前訳文.Text.Length - 2, 1);
				前訳文.ScrollToCaret();
			}
			str = "";
			t = "";
			c = Current + 1;
			// Both bounds are clamped to Length, so near the end fewer rows are shown and 対訳 stays
			// in range.
			if (c >= Length)
				c = Length;
			i = Current + 4;
			if (i >= Length)
				i = Length;
			for(ix = c;ix < i;ix++)
			{
				str += 対訳(ix).原語 + "\n";
				t += 対訳(ix).訳語 + "\n";
			}
			後原文.Text = str;
			後訳文.Text = t;
			// Focus returns to the source box after the context boxes took it for scrolling.
			原文.Focus();
		}
		/// <summary>
		/// Inside parentheses a word joins group gx at slot wx; outside, it becomes a group of its
		/// own and gx advances, allocating the next group's array. Both cursors stop at maxCond -
		/// 1, so extra words overwrite the last slot.
		/// </summary>
		protected void 単語追加(string 文字列)
		{
			if(OrMode == true)
			{
				if(検索単語[gx] == null)
					検索単語[gx] = new string[maxCond];
				検索単語[gx][wx] = 文字列;
				wx++;
				if(wx >= maxCond)
					wx = maxCond - 1;
				検索単語数[gx] = wx;
			}
			else
			{
				if(検索単語[gx] == null)
					検索単語[gx] = new string[maxCond];
				検索単語[gx][0] = 文字列;
				検索単語数[gx] = 1;
				gx++;
				if(gx >= maxCond)
					gx = maxCond - 1;
				if(検索単語[gx] == null)
					検索単語[gx] = new string[maxCond];
				検索グループ数 = gx;
			}
		}
		/// <summary>
		/// Words in parentheses form one group that matches when any is present; every other word
		/// is a group alone. Example: "(cat dog) bird" gives group 0 = cat, dog and group 1 = bird,
		/// with 検索グループ数 2. The text is lowercased first, and an unclosed parenthesis is closed at
		/// the end.
		/// </summary>
		protected void 切り出し(string 文字列)
		{
			検索グループ数 =0;
			gx = 0;
			wx = 0;
			OrMode = false;
			文字列 = 文字列.ToLower();
			int c;
			string PUNCT = "() \u3000";
			for (c = 文字列.IndexOfAny(PUNCT.ToCharArray(),0);
				c >= 0;
				c = 文字列.IndexOfAny(PUNCT.ToCharArray(),0))
			{
				// The leading character is checked on every pass because the cut below leaves each
				// delimiter at the front, where it is consumed.
				if(文字列[0] == '(')
					OrMode = true;
				else if(文字列[0] == ')')
				{
					OrMode = false;
					wx = 0;
					gx++;
					if(gx >= maxCond)
						gx = maxCond - 1;
					if(検索単語[gx] == null)
						検索単語[gx] = new string[maxCond];
					検索グループ数 = gx;
				}
				// A delimiter at the front is dropped one character at a time; a lone delimiter
				// ends parsing.
				if(c == 0)
				{
					if(文字列.Length <= 1)
						break ;
					文字列 = 文字列.Substring(1);
					continue ;
				}
				// The word before the delimiter is stored and the delimiter kept for the next
				// pass.
				単語追加(文字列.Substring(0, c));
				if(文字列.Length > c)
					文字列 = 文字列.Substring(c);
				else
				{
					文字列 = "";
					break;
				}
			}
			// Text after the last delimiter is the final word.
			if(文字列.Length > 0)
				単語追加(文字列);
			if(OrMode == true)
			{
				gx++;
				if(gx >= maxCond)
					gx = maxCond - 1;
				検索グループ数 = gx;
			}
		}
		/// <summary>
		/// Rows are scanned from the one after Current, wrapping round, so Current itself is
		/// checked last; (i + Current) % Length for i from 1 to Length visits each row once. Source
		/// and translation are lowercased and joined for matching. With no match, or an empty list,
		/// i ends above Length and nothing changes.
		/// </summary>
		public void 検索(string 文字列)
		{
			切り出し(文字列.Trim());
			int i, j, k, l = 0;
			string 文章, 単語;
			bool Found;
			bool 全グループ該当;
			用語対 用語;
			単語が含まれるか 判定 = new 単語が含まれるか();
			for(i = 1;i <= Length;i++)
			{
				l = (i+Current)%Length;
				用語 = 対訳(l);
				文章 = 用語.原語.ToLower() + 用語.訳語.ToLower();
				全グループ該当 = true;
				for(j = 0;j < 検索グループ数;j++)
				{
					Found = false;
					wx = 検索単語数[j];
					// Groups whose array was never allocated impose no condition.
					if(検索単語[j] != null)
					{

						for(k = 0;k < wx;k++)
						{
							単語 = 検索単語[j][k];
							if(単語 != null)
							{
								// A word starting with '*' matches any substring; other words go
								// through 一部でない単語の一致.
								if(単語[0] == '*')
								{
									単語 = 単語.Substring(1);
									if(文章.IndexOf(単語) >= 0)
									{
										Found = true;
										break;
									}
								}
								else
								{
									if(判定.一部でない単語の一致(文章, 単語) >= 0)
									{
										Found = true;
										break;
									}
								}
							}
						}
						if(Found == false)
						{
							全グループ該当 = false;
							break;
						}
					}
				} // group loop
				if(全グループ該当 == true)
					break;
			} // sentence loop
			if(i > Length)
				return ;
			// The found row is shown first, then every occurrence of each query word is coloured
			// purple in both boxes.
			ターゲット設定(l);
			int Index;
			string before=null;
			string after=null;
			string 小文字原文 = 原文.Text.ToLower();
			string 小文字訳文 = 訳文.Text.ToLower();
			int BeforeIndex = 0;
			int AfterIndex = 0;
			for (j = 0;j < 検索グループ数;j++)
			{
				wx = 検索単語数[j];
				if(検索単語[j] != null)
				{
					before = 小文字原文;
					after = 小文字訳文;
					BeforeIndex = 0;
					AfterIndex = 0;
					for(k = 0;k < wx;k++)
					{
						単語 = 検索単語[j][k];
						if(単語[0] == '*')
							単語 = 単語.Substring(1);
						if(単語 != null)
						{
							// Empty words, such as a lone '*', are skipped: IndexOf of an empty
							// string is always 0, so the while loop would never end.
							if(単語 == "")
								continue;
							// Each round colours the next occurrence in each box and cuts the
							// searched copy after it; BeforeIndex and AfterIndex add back the
							// removed length to give box positions.
							while(before.IndexOf(単語) >= 0 || after.IndexOf(単語) >= 0)
							{
								Index = before.IndexOf(単語);
								if(Index >= 0)
								{
									原文.Focus();
									原文.Select(BeforeIndex + Index, 単語.Length);
									原文.SelectionColor = Color.FromArgb(128, 0, 255);
									原文.Select(0, 0);
									before = before.Substring(Index + 単語.Length);
									BeforeIndex += Index + 単語.Length;
								}
								Index = after.IndexOf(単語);
								if(Index >= 0)
								{
									訳文.Focus();
									訳文.Select(AfterIndex + Index, 単語.Length);
									訳文.SelectionColor = Color.FromArgb(128, 0, 255);
									訳文.Select(0, 1);
									訳文.Select(0, 0);
									after = after.Substring(Index + 単語.Length);
									AfterIndex += Index + 単語.Length;
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// First pass: each occurrence of term ix's source whose all-capitals status matches is
		/// replaced by the placeholder from reptext. Searching resumes after the inserted
		/// placeholder, and mismatches are stepped over by their match length.
		/// </summary>
		protected string 高度な置換(int ix, string src)
		{
			string 原語;
			string 訳語;
			int loc;
			原語 = 変換用語.get用語対(ix).原語;
			訳語 = reptext(ix);
			loc = nearWord.単語のある位置(src, 原語, 0);
			while(loc >= 0)
			{
				string srg = src.Substring(loc, nearWord.MatchLength);
				if(c用語集.IsStringAllUpperChars(原語) 
					== c用語集.IsStringAllUpperChars(srg))
				{
					src = 
						src. Substring(0, loc) + 
						訳語 + 
						src.Substring(loc + nearWord.MatchLength);
					loc += 訳語.Length;
				}
				else
				{
					loc += (int)(nearWord.MatchLength);
				}
				loc = nearWord.単語のある位置(src, 原語, loc);
			}
			return src;
		}
		/// <summary>
		/// Second pass: replaces term ix's placeholders by RepMode. Mode 1 wraps the translation in
		/// prolog and epilog, mode 2 writes source and translation separated by sepalog, and any
		/// other mode inserts the bare translation.
		/// </summary>
		protected string Pass2置換(int ix, string src)
		{
			string 訳出力 = "";
			int count = 0;
			// Mode 2 comments found after placeholders are collected here, up to 100 per term,
			// each with the position where its block goes.
			string[] comment = new string[100];
			int[] コメント位置 = new int[100];
			string 訳語;
			string 未置換;
			switch (RepMode)
			{
				default: 
					訳出力 = 変換用語.get用語対(ix).訳語; 
					break;
				case 1: 
					訳出力 = prolog + 変換用語.get用語対(ix).訳語 + epilog;
					break;
				case 2 :
					// commentCheck cuts each placeholder that has a comment out of src and records
					// it; when nothing is recorded the plain mode 2 block is used.
					commentCheck(ix, null, ref count, ref src, ref comment, ref コメント位置);
					if(count == 0)
						訳出力 =
							prolog + 
							変換用語.get用語対(ix).原語 + 
							sepalog + 
							変換用語.get用語対(ix).訳語 + 
							epilog;
					break;
		}
			string 単語 = reptext(ix);
			// Recorded comments are inserted in order; k adds the length of blocks already
			// inserted, since each position was measured before them. Null entries mark
			// placeholders without a comment, which stay in src and get the plain block
			// afterwards.
			if(count > 0)
			{
				訳語 = 変換用語.get用語対(ix).原語;
				未置換 = 変換用語.get用語対(ix).訳語;
				int k = 0;
				for(int i = 0;i < count;i ++)
				{
					if(comment[i] != null)
					{
						string before = src.Substring(0, k + コメント位置[i]);
						訳出力 = 
							prolog + 
							訳語 + 
							sepalog + 
							未置換 + 
							comment[i] + 
							epilog;
						string after = src.Substring(k + コメント位置[i]);
						k += 訳出力.Length;
						src = 
							before + 
							訳出力 + 
							after;
					}
				}
				if(src.IndexOf(単語) >= 0)
				{
					訳出力 = 
						prolog + 
						訳語 + 
						sepalog + 
						未置換 + 
						epilog;
					src = src.Replace(単語, 訳出力);
				}
			}
			else
			{
				src = src.Replace(単語, 訳出力);
			}
			return src;
		}
		/// <summary>
		/// Looks for placeholders of term ix directly followed by a comment between
		/// ReplaceStyle.BEFORE_SEPERATOR and AFTER_SEPERATOR, recursing on the text after each one.
		/// Does nothing when src has no BEFORE_SEPERATOR.
		/// </summary>
		protected void commentCheck(
			int ix, 
			string after, 
			ref int count, 
			ref string src, 
			ref string[] comment, 
			ref int[] index)
		{
			string single = reptext(ix);
			if (src.IndexOf(ReplaceStyle.BEFORE_SEPERATOR) < 0)
			{
				return ;
			}
			if (after == null)
				after = src;
			string rest = after.Substring(after.IndexOf(single) + single.Length);
			if (after.IndexOf(single) < 0)
			{
				//再帰打ち止め（繰り返し終了）
				return ;
			}
			int beforeComment =  rest.IndexOf(ReplaceStyle.BEFORE_SEPERATOR);
			if (beforeComment == 0)
			{
				string before = src.Substring(0, (count == 0)? 
						after.IndexOf(single) : 
						index[count - 1] + after.IndexOf(single));
				
				// A comment is accepted only when its closing separator comes before the next "∉",
				// which begins every placeholder reptext builds below 1000, so a separator of a
				// later placeholder is not taken.
				int endMarkOfTranslated = rest.IndexOf("∉");
				int afterComment = rest.IndexOf(ReplaceStyle.AFTER_SEPERATOR);
				if (endMarkOfTranslated > 0 && afterComment > 0 && afterComment < endMarkOfTranslated || 
					endMarkOfTranslated < 0 && afterComment > 0)
				{
					// The placeholder and its comment are removed from src; the comment, prefixed
					// with colon, is stored with the position where they stood.
					src = before + 
						rest.Substring(afterComment + ReplaceStyle.AFTER_SEPERATOR.Length);
					comment[count] = colon + 
						rest.Substring(
							ReplaceStyle.BEFORE_SEPERATOR.Length, 
							afterComment - ReplaceStyle.BEFORE_SEPERATOR.Length);
					index[count] = before.Length;
					count ++;
					rest = rest.Substring(rest.IndexOf(ReplaceStyle.AFTER_SEPERATOR)+1);
					if(rest.IndexOf(single) > 0)
					{
						commentCheck(ix, rest, ref count, ref src, ref comment, ref index);
					}
				}
			}
			else
			{
				// A placeholder without a comment is recorded as a null entry, and the search
				// continues in the rest.
				if(rest.IndexOf(single) > 0)
				{
					comment[count] = null;
					index[count] = (count == 0)? 
						after.IndexOf(single) + single.Length : 
						index[count - 1] + after.IndexOf(single) + single.Length;
					count ++;
					commentCheck(ix, rest, ref count, ref src, ref comment, ref index);
				}
			}
		}
		/// <summary>
		/// Builds term ix's placeholder: "∉", three digit characters from refe, and "∌", padded on
		/// the left with "∭" below 100. Example: ix 42 gives "∉∭" + refe[4] + refe[2] + "∌".
		/// Indexes of 1000 and above all get one fixed string.
		/// </summary>
		protected string reptext(int ix)
		{
			if (ix < 10)
			{
				return "∉∭∭" + refe[ix] + "∌";
			}
			else if (ix < 100)
			{
				return "∉∭" + refe[ix/10] + refe[ix%10] + "∌";
			}
			else if (ix < 1000)
			{
				return "∉" + refe[ix/100] + refe[ix/10%10] + refe[ix%10] + "∌";
			}
			else
				return "∭∯∰∜⋚⋛⋤⋥≖≗∺∻";
		}
		/// <summary>
		/// Every term gets its first pass before any gets the second, so translations inserted by
		/// Pass2置換 are never searched for other terms. Only nh's length is used: indexes 0 to
		/// nh.Length - 1 select terms of 変換用語.
		/// </summary>
		protected string 単語を置換する(string src, int[] nh)
		{
			int i;
			for (i = 0; i < nh.Length; i++)
			{
				src = 高度な置換(i, src);
			}
			for (i = 0; i < nh.Length; i++)
			{
				src = Pass2置換(i, src);
			}
			return src;
		}
		/// <summary>
		/// Candidates are rediscovered from 原文Text, so すでに発見された単語に色をつける must have run for the
		/// current row. Each pair found is added once and substituted into 訳文Text; the result is
		/// returned and the boxes are not changed.
		/// </summary>
		public string 着色法を用いて置換(int mode, string pro, string sepa, string epi)
		{
			prolog = pro;
			sepalog = sepa;
			epilog = epi;
			colon = iniFile.c連想記憶.getInstance().SUBSTITUTION_COLON ;
			RepMode = mode;
			単語を発見する();
			cBasic用語集 a = new cBasic用語集(reps);
			int i;
			for(i = 0;i < InfoList.対訳候補Count;i++)
			{
				a.append非重複(用語集.get用語対(InfoList.対訳候補[i]));
			}
			// Longest first means a term containing a shorter one, such as "New York" and "York",
			// becomes a placeholder before the shorter term can match inside it.
			System.Array.Sort(a.用語対集, new 長い用語順());
			変換用語 = new c拡張用語集(reps);
			変換用語.append非重複(a);
			int[] nh = InfoList.内包だけチェック(変換用語);
			return 単語を置換する(訳文Text, nh);
		}
		/// <summary>
		/// Reverses markup made by Pass2置換 for display. Mode 1 keeps the text after sepa and before
		/// the last colon, which is the translation without its comment. Mode 2 keeps only the text
		/// after the last colon, which is the comment; when there is no colon it keeps everything
		/// after sepa. LastIndexOf(pro) before each epilog means the innermost open block is
		/// handled first; the search goes on after each block, and a block without sepa is left as
		/// it is. An unclosed prolog stops processing and returns the text as it stands.
		/// Any other mode returns org unchanged.
		/// </summary>
		public string 置換部分を非表示(string org, int mode, string pro, string sepa, string epi, string colon)
		{
			string buf = org;
			switch(mode)
			{
				case 1:
					int loc;
					for(loc = buf.IndexOf(pro);loc >= 0;)
					{
						int eLoc = buf.IndexOf(epi, loc + pro.Length);
						if(eLoc < 0)
							return buf;
						loc = buf.LastIndexOf(pro, eLoc - 1);
						string wholeRep = 
							buf.Substring(loc + pro.Length, eLoc - loc - pro.Length);
						int sLoc = wholeRep.IndexOf(sepa);
						if(sLoc >= 0)
						{
							int len = wholeRep.Length;
							if(colon != "")
							{
								int colLoc = wholeRep.LastIndexOf(colon);
								// A colon counts only after the separator, so one inside the
								// source part does not cut the kept text.
								if(colLoc >= 0 && colLoc > sLoc + sepa.Length)
									len = colLoc;
							}
							string partOfRep=
								wholeRep.Substring(sLoc + sepa.Length, len - sLoc - sepa.Length);
							buf = 
								buf.Substring(0, loc) + 
								partOfRep + 
								buf.Substring(eLoc+ epi.Length);
							// Scanning resumes after the kept text, so it is not searched for
							// markup again.
							loc = buf.IndexOf(pro, loc + partOfRep.Length);
						}
						else
						{
							loc =  buf.IndexOf(pro, eLoc+ epi.Length);
						}
					}
					return buf;
				case 2:
					for(loc = buf.IndexOf(pro);loc >= 0;)
					{
						int eLoc = buf.IndexOf(epi, loc + pro.Length);
						if(eLoc < 0)
							return buf;
						loc = buf.LastIndexOf(pro, eLoc - 1);
						string wholeRep = 
							buf.Substring(loc + pro.Length, eLoc - loc - pro.Length);
						int sLoc = wholeRep.IndexOf(sepa);
						if(sLoc >= 0)
						{
							int len = wholeRep.Length;
							
							string partOfRep;
							partOfRep=wholeRep.Substring(sLoc + sepa.Length, len - sLoc - sepa.Length);
							if(colon != "")
							{
								int colLoc = wholeRep.LastIndexOf(colon);
								if(colLoc >= 0 && colLoc > sLoc + sepa.Length)
									partOfRep=wholeRep.Substring(colLoc + colon.Length, len - colLoc - colon.Length);
							}
							buf = 
								buf.Substring(0, loc) + 
								partOfRep + 
								buf.Substring(eLoc+ epi.Length);
							loc = buf.IndexOf(pro, loc + partOfRep.Length);
						}
						else
						{
							loc =  buf.IndexOf(pro, eLoc+ epi.Length);
						}
					}
					return buf;
			}
			return org;
		}
		/// <summary>
		/// Reads at most 200 lines: a tab means a tab-separated pair file and returns false;
		/// reaching the end or 200 lines without one returns true. A read error returns false.
		/// </summary>
		public bool このファイルは対訳ではない(string fName)
		{
			try
			{
				// Encoding.Default is used unless a byte order mark selects another encoding.
				using (StreamReader sr = new StreamReader(fName, System.Text.Encoding.Default, true))
				{
					int i;
					for(i = 0;i < 200;i++)
					{
						string st = sr.ReadLine();
						if(st == null)
							return true;
						if(st.IndexOf('\t') >= 0)
							return false;
					}
				}
			}
			catch(System.Exception)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Each sentence from 文章に分割 becomes a row with empty translation and extension. The form is
		/// disabled and progress shown while working, and both are restored on the failure path as
		/// well as on success.
		/// </summary>
		public bool 原稿のみの読み込み(string fName, bool 改行を保存, Form form)
		{
			if (fName == null)
				return false;
			元原稿 = new cEng原文テキスト();
			if (reps != null)
			{
				reps.Progress.setLine (
					Path.GetFileNameWithoutExtension(fName) + 
					"\r\n" + 
					"原稿のみの読み込み中");
				reps.Progress.Show();
			}
			if (form != null)
				form.Enabled = false;
			元原稿.reps = reps;
			Application.DoEvents();
			string[] a = 元原稿.文章に分割(fName, 改行を保存);
			if (a == null)
			{
				Application.DoEvents();
				if (form != null)
				{
					form.Enabled = true;
					form.Focus();
				}
				if (reps != null)
					reps.Progress.Hide();
				Application.DoEvents();
				return false;
			}
			用語対[] array = new 用語対[a.Length];
			int i;
			for(i = 0;i < a.Length; i++)
			{
				array[i] = new 用語対();
				array[i].原語 = a[i];
				array[i].訳語 = "";
				array[i].拡張 = "";
				// Progress text is refreshed every 1000 rows, and DoEvents keeps the window
				// responsive.
				if (i % 1000 == 0)
				if (reps != null)
				{
					reps.Progress.setLine (
						Path.GetFileNameWithoutExtension(fName) + 
						"\r\n" + 
						"最終処理中..." + 
						i + 
						"/" + 
						a.Length);
					Application.DoEvents();
				}
			}
			監修対訳.クリア();
			監修対訳.append無差別(array);
			// The save target is the imported name with a .tsv extension, so doc.txt becomes
			// doc.tsv; dirty marks the list as unsaved.
			監修対訳.saveFile = Path.ChangeExtension(fName, "tsv");
			cSerialNumber SN = new cSerialNumber();
			監修対訳.行番号あり = SN.is行番号付用語対(監修対訳);
			監修対訳.dirty = true;
			Current = 0;
			Application.DoEvents();
			if (form != null)
			{
				form.Enabled = true;
				form.Focus();
			}
			if (reps != null)
				reps.Progress.Hide();
			Application.DoEvents();
			if(Length > 0)
				return true;
			return false;
		}
		/// <summary>
		/// Joins the next row's translation and extension onto the current row and shifts both
		/// columns of later rows up by one; sources stay. A space is inserted unless one side
		/// already has it, so "Hello" and "world" give "Hello world". Nothing happens on the last
		/// row.
		/// </summary>
		public void 右連結()
		{
			if (Current >= 監修対訳.Length - 1)
				return ;
			cSerialNumber SN = new cSerialNumber();
			string st;
			string mySt;
			string yoku;
			mySt = SN.RemoveSerial(監修対訳.用語対集[Current].訳語);
			yoku = 監修対訳.用語対集[Current].拡張;
			if (yoku == null)
				yoku = "";
			if(mySt.EndsWith(" ") || 監修対訳.用語対集[Current + 1].訳語 .StartsWith(" "))
			{
				mySt += 監修対訳.用語対集[Current + 1].訳語;
			}
			else
			{
				mySt += " " + 監修対訳.用語対集[Current + 1].訳語;
			}
			if (!String.IsNullOrEmpty(監修対訳.用語対集[Current + 1].拡張))
			{
				if(yoku == "" || yoku.EndsWith(" ") || 監修対訳.用語対集[Current + 1].拡張 .StartsWith(" "))
				{
					yoku += 監修対訳.用語対集[Current + 1].拡張;
				}
				else
				{
					yoku += " " + 監修対訳.用語対集[Current + 1].拡張;
				}
			}
			監修対訳.用語対集[Current].訳語 = mySt;
			監修対訳.用語対集[Current].拡張 = yoku;
			int i;
			for(i = Current + 1;i < 監修対訳.Length - 1;i++)
			{
				監修対訳.用語対集[i].訳語 = 監修対訳.用語対集[i + 1].訳語;
				監修対訳.用語対集[i].拡張 = 監修対訳.用語対集[i + 1].拡張;
			}
			// The freed last row is blanked; since its extension was just cleared, it is deleted
			// exactly when its source is empty.
			st = SN.RemoveSerial(監修対訳.用語対集[監修対訳.Length - 1].原語);
			監修対訳.用語対集[監修対訳.Length - 1].拡張 = "";
			監修対訳.用語対集[監修対訳.Length - 1].訳語 = "";
			string mwm = 監修対訳.用語対集[監修対訳.Length - 1].拡張;
			if(st == null || st == "")
			{
				if(mwm == null || mwm == "")
					監修対訳.削除(監修対訳.Length - 1);
			}
			else
			{
				監修対訳.用語対集[監修対訳.Length - 1].訳語 = "";
				if(mwm == null)
					監修対訳.用語対集[監修対訳.Length - 1].拡張 = "";
			}
			監修対訳.dirty = true;
		}

		/// <summary>
		/// Same join for the source column only; translations and extensions stay in place.
		/// </summary>
		public void 左連結()
		{
			if (Current >= 監修対訳.Length - 1)
				return ;
			cSerialNumber SN = new cSerialNumber();
			string st;
			string mySt;
			mySt = SN.RemoveSerial(監修対訳.用語対集[Current].原語);
			if(mySt.EndsWith(" ") || 監修対訳.用語対集[Current + 1].原語 .StartsWith(" "))
			{
				mySt += 監修対訳.用語対集[Current + 1].原語;
			}
			else
			{
				mySt += " " + 監修対訳.用語対集[Current + 1].原語;
			}
			監修対訳.用語対集[Current].原語 = mySt;
			int i;
			for(i = Current + 1;i < 監修対訳.Length - 1;i++)
			{
				監修対訳.用語対集[i].原語 = 監修対訳.用語対集[i + 1].原語;
			}
			st = SN.RemoveSerial(監修対訳.用語対集[監修対訳.Length - 1].訳語);
			string joy = 監修対訳.用語対集[監修対訳.Length - 1].拡張;
			// The last row, whose source was copied up, is deleted when its translation and
			// extension are empty; otherwise only its source is cleared.
			if((st == null || st == "") && (joy == null || joy == ""))
			{
				監修対訳.削除(監修対訳.Length - 1);
			}
			else
			{
				監修対訳.用語対集[監修対訳.Length - 1].原語 = "";
				if(joy == null)
					監修対訳.用語対集[監修対訳.Length - 1].拡張 = "";
			}
			監修対訳.dirty = true;
		}
		/// <summary>
		/// Splits the current source at ix into this row and the next, shifting later sources down
		/// one. A row is appended only when Current is last or the last source is not empty, so an
		/// empty last source is reused. Example: "Good morning everyone" at 12 gives "Good morning"
		/// and "everyone".
		/// </summary>
		public void 左分割(int ix)
		{
			if (Current >= 監修対訳.Length)
				return ;
			cSerialNumber SN = new cSerialNumber();
			string st;
			st = SN.RemoveSerial(監修対訳.用語対集[監修対訳.Length - 1].原語);
			if(Current == 監修対訳.Length - 1 || st != "")
			{
				用語対 tmp = new 用語対();
				tmp.原語 = st;
				tmp. 訳語  = "";
				監修対訳.append無差別(tmp);
			}
			int i;
			for(i = 監修対訳.Length - 1;i > Current + 1; i--)
			{
				監修対訳.用語対集[i].原語 = 監修対訳.用語対集[i - 1].原語;
			}
			st = SN.RemoveSerial(監修対訳.用語対集[Current].原語);
			// An ix beyond the text is clamped, leaving the next row's source empty.
			if(ix > st.Length)
				ix = st.Length;
			監修対訳.用語対集[Current].原語 = st.Substring(0, ix).Trim();
			監修対訳.用語対集[Current + 1].原語 = st.Substring(ix).Trim();
			監修対訳.dirty = true;
		}
		/// <summary>
		/// Same split for translations; the append also happens when the last row has an extension,
		/// and with modify_comment the extensions shift too and the new row's extension is cleared.
		/// </summary>
		public void 右分割(int ix, bool modify_comment)
		{
			if (Current >= 監修対訳.Length)
				return ;
			cSerialNumber SN = new cSerialNumber();
			string st;
			string joy;
			st = SN.RemoveSerial(監修対訳.用語対集[監修対訳.Length - 1].訳語);
			joy = 監修対訳.用語対集[監修対訳.Length - 1].拡張;
			if(Current == 監修対訳.Length - 1 || st != "" || 
				(joy != "" && joy != null))
			{
				用語対 tmp = new 用語対();
				tmp.原語 = "";
				tmp. 訳語  = st;
				tmp. 拡張  = joy;
				監修対訳.append無差別(tmp);
			}
			int i;
			for(i = 監修対訳.Length - 1;i > Current + 1; i--)
			{
				監修対訳.用語対集[i].訳語 = 監修対訳.用語対集[i - 1].訳語;
				if(modify_comment)
					監修対訳.用語対集[i].拡張 = 監修対訳.用語対集[i - 1].拡張;
			}
			st = SN.RemoveSerial(監修対訳.用語対集[Current].訳語);
			if(ix > st.Length)
				ix = st.Length;
			監修対訳.用語対集[Current].訳語 = st.Substring(0, ix).Trim();
			監修対訳.用語対集[Current + 1].訳語 = st.Substring(ix).Trim();
			if(modify_comment)
				監修対訳.用語対集[Current + 1].拡張 = "";
			監修対訳.dirty = true;
		}
		/// <summary>
		/// Same steps as 左連結.
		/// </summary>
		public void 左連結2()
		{
			if (Current >= 監修対訳.Length - 1)
				return ;
			cSerialNumber SN = new cSerialNumber();
			string st;
			string joy;
			st = SN.RemoveSerial(監修対訳.用語対集[Current].原語);
			if(st.EndsWith(" ") || 監修対訳.用語対集[Current + 1].原語 .StartsWith(" "))
			{
				st += 監修対訳.用語対集[Current + 1].原語;
			}
			else
			{
				st += " " + 監修対訳.用語対集[Current + 1].原語;
			}
			監修対訳.用語対集[Current].原語 = st;
			int i;
			for(i = Current + 1;i < 監修対訳.Length - 1;i++)
			{
				監修対訳.用語対集[i].原語 = 監修対訳.用語対集[i + 1].原語;
			}
			st = SN.RemoveSerial(監修対訳.用語対集[監修対訳.Length - 1].訳語);
			joy = 監修対訳.用語対集[監修対訳.Length - 1].拡張;
			if((st == null || st == "") && (joy == null || joy == ""))
			{
				監修対訳.削除(監修対訳.Length - 1);
			}
			else
			{
				監修対訳.用語対集[監修対訳.Length - 1].原語 = "";
				if(joy == null)
					監修対訳.用語対集[監修対訳.Length - 1].拡張 = "";
			}
			監修対訳.dirty = true;
		}
		/// <summary>
		/// Joins the next row's extension onto the current one, shifts later extensions up and
		/// clears the last. Returns where the joined part begins, for コメント連結のUndo: "abc" and "def"
		/// give "abc def" and 4. Returns -1 when Current is past the end or the next entry is null;
		/// rows are not deleted and dirty is not set.
		/// </summary>
		public int コメント連結 ()
		{
			if (Current > 監修対訳.Length - 1)
				return -1;
			if (監修対訳.用語対集[Current+1] == null)
				return -1;
			string joy = 監修対訳.用語対集[Current].拡張;
			if(joy == null)
				joy = String.Empty;
			int cutPoint = joy.Length;
			if (!String.IsNullOrEmpty(監修対訳.用語対集[Current + 1].拡張))
			{
				if(joy.EndsWith(" ") || 監修対訳.用語対集[Current + 1].拡張 .StartsWith(" "))
				{
					joy += 監修対訳.用語対集[Current + 1].拡張;
				}
				else
				{
					joy += " " + 監修対訳.用語対集[Current + 1].拡張;
					cutPoint ++;
				}
			}
			監修対訳.用語対集[Current].拡張 = joy;
			int i;
			for(i = Current + 1;i < 監修対訳.Length - 1;i++)
			{
				監修対訳.用語対集[i].拡張 = 監修対訳.用語対集[i + 1].拡張;
			}
			監修対訳.用語対集[監修対訳.Length - 1].拡張 = "";
			return cutPoint;
		}
		/// <summary>
		/// Extensions below Current shift down again and the current one is split at cutPoint with
		/// both halves trimmed, so "abc def" at 4 gives "abc" and "def". A negative cutPoint does
		/// nothing.
		/// </summary>
		public void コメント連結のUndo(int cutPoint)
		{
			if (Current >= 監修対訳.Length)
				return ;
			if(cutPoint < 0)
				return ;
			int i;
			for(i = 監修対訳.Length - 1;i > Current + 1; i--)
			{
				監修対訳.用語対集[i].拡張 = 監修対訳.用語対集[i - 1].拡張;
			}

			string joy = 監修対訳.用語対集[Current].拡張;
			if(cutPoint > joy.Length)
				cutPoint = joy.Length;
			監修対訳.用語対集[Current].拡張 = joy.Substring(0, cutPoint).Trim();
			監修対訳.用語対集[Current + 1].拡張 = joy.Substring(cutPoint).Trim();
		}
		/// <summary>
		/// Same steps as 右連結, guarded by Current past the end and a null next entry instead of the
		/// last-row check.
		/// </summary>
		public void 右連結2()
		{
			if (Current > 監修対訳.Length - 1)
				return ;
			if (監修対訳.用語対集[Current+1] == null)
				return ;
			cSerialNumber SN = new cSerialNumber();
			string st;
			string mySt;
			string yoku;
			mySt = SN.RemoveSerial(監修対訳.用語対集[Current].訳語);
			yoku = 監修対訳.用語対集[Current].拡張;
			if (yoku == null)
				yoku = "";
			if(mySt.EndsWith(" ") || 監修対訳.用語対集[Current + 1].訳語 .StartsWith(" "))
			{
				mySt += 監修対訳.用語対集[Current + 1].訳語;
			}
			else
			{
				mySt += " " + 監修対訳.用語対集[Current + 1].訳語;
			}
			if (!String.IsNullOrEmpty(監修対訳.用語対集[Current + 1].拡張))
			{
				if(yoku == "" || yoku.EndsWith(" ") || 監修対訳.用語対集[Current + 1].拡張 .StartsWith(" "))
				{
					yoku += 監修対訳.用語対集[Current + 1].拡張;
				}
				else
				{
					yoku += " " + 監修対訳.用語対集[Current + 1].拡張;
				}
			}
			監修対訳.用語対集[Current].訳語 = mySt;
			監修対訳.用語対集[Current].拡張 = yoku;
			int i;
			for(i = Current + 1;i < 監修対訳.Length - 1;i++)
			{
				監修対訳.用語対集[i].訳語 = 監修対訳.用語対集[i + 1].訳語;
				監修対訳.用語対集[i].拡張 = 監修対訳.用語対集[i + 1].拡張;
			}
			st = SN.RemoveSerial(監修対訳.用語対集[監修対訳.Length - 1].原語);
			監修対訳.用語対集[監修対訳.Length - 1].拡張 = "";
			監修対訳.用語対集[監修対訳.Length - 1].訳語 = "";
			string mwm = 監修対訳.用語対集[監修対訳.Length - 1].拡張;
			if(st == null || st == "")
			{
				if(mwm == null || mwm == "")
					監修対訳.削除(監修対訳.Length - 1);
			}
			else
			{
				監修対訳.用語対集[監修対訳.Length - 1].訳語 = "";
				if(mwm == null)
					監修対訳.用語対集[監修対訳.Length - 1].拡張 = "";
			}
			監修対訳.dirty = true;
		}
		/// <summary>
		/// True when any row's translation is non-empty after its tags are removed.
		/// </summary>
		public bool 空でない訳文あり()
		{
			cSerialNumber SN = new cSerialNumber();
			int i;
			for(i = 0;i < 監修対訳.Length;i++)
			{
				string 激情 = SN.RemoveAllTag(監修対訳.用語対集[i].訳語);
				if(激情 != null && 激情 != "")
					return true;
			}
			return false;
		}

	/// <summary>
	/// True for no rows, or a single row that is null or whose source, translation and extension
	/// are all null or empty, such as the row 新規作成 creates.
	/// </summary>
	public bool IsEmpty
	{
		get
		{
			if (Length > 1)
				return false;
			if (Length == 1)
			{
				if (監修対訳.用語対集[0] == null)
					return true;
				if (監修対訳.用語対集[0].原語 != null &&
					監修対訳.用語対集[0].原語 != string.Empty)
					return false;
				if (監修対訳.用語対集[0].訳語 != null &&
					監修対訳.用語対集[0].訳語 != string.Empty)
					return false;
				if (監修対訳.用語対集[0].拡張 != null &&
					監修対訳.用語対集[0].拡張 != string.Empty)
					return false;
			}
				return true;
		}
	}
	/// <summary>
	/// Row i gets sentence i as its translation and keeps its source; extra sentences become rows
	/// with an empty source. Returns false when the file is missing or reading fails, the latter
	/// after a message box.
	/// </summary>
	public bool 訳文加工読み込み(string fName, 対訳ファイラー.cBasic用語集 byg, Form form)
	{
		if (File.Exists(fName) == false)
			return false;
		int i;

		try
		{
			原文と訳文.cEng原文テキスト 読み込み = new 原文と訳文.cEng原文テキスト();
			読み込み.reps = reps;
			if (reps != null)
				reps.Progress.Show();

			if (form != null)
				form.Enabled = false;
			Application.DoEvents();
			string[] a = 読み込み.文章に分割(fName, true);
			// When encodings differ, the result is UTF-16 if either side is UTF-16 in either byte
			// order, UTF-8 if either is UTF-8, and UTF-16 otherwise.
			if (byg.enc != 読み込み.Encoding)
			{
				if (byg.enc.CodePage == 1200 || 読み込み.Encoding.CodePage == 1200 ||
					byg.enc.CodePage == 1201 || 読み込み.Encoding.CodePage == 1201
					)
				{
					byg.enc = System.Text.Encoding.Unicode;
				}
				else if (byg.enc.CodePage == 65001 || 読み込み.Encoding.CodePage == 65001 
					)
				{
					byg.enc = System.Text.Encoding.UTF8;
				}
				else
				{
					byg.enc = System.Text.Encoding.Unicode;
				}
			}
			for(i = 0;i < a.Length; i++)
			{
				if (i >= byg.Length || byg.用語対集[i] == null)
					byg.登録("", a[i]);
				else
					byg.置換(byg.用語対集[i].原語, a[i], i);
			}
			int ix;
			// Rows past the last sentence are walked from the end so deletions do not shift rows
			// still to visit; rows without source and extension are removed, others lose only
			// their translation.
			for (ix = byg.Length - 1; ix >= i; ix--)
			{
				if (byg.用語対集[ix].原語 == null || byg.用語対集[ix].原語 == "")
				{
					if (byg.用語対集[ix].拡張 == null || byg.用語対集[ix].拡張 == "")
					{
						byg.削除(ix);
						continue;
					}
				}
				if (byg.用語対集[ix].訳語 != null)
					byg.用語対集[ix].訳語 = "";
			}
			i = a.Length;
		}
		catch (System.Exception)
		{
			MessageBox.Show("対訳の読み込みが出来ませんでした。", "対訳ローダ");
			// -1 marks failure for the check after finally, which restores the form and hides
			// progress on both paths.
			i = -1;
		}
		finally
		{
			if (form != null)
			{
				form.Enabled = true;
				form.Focus();
			}
			if (reps != null)
				reps.Progress.Hide();
			Application.DoEvents();
		}
		if(i < 0)
			return false;
		byg.dirty = true;
		return true;
	}

		/// <summary>
		/// Orders pairs by descending source length, with null and non-用語対 entries last. Example: x
		/// with a 4-character source and y with 8 give 8 - 4 = 4, placing x after y.
		/// </summary>
		protected class 長い用語順 : System.Collections.IComparer
		{
			#region IComparer メンバ

			int System.Collections.IComparer.Compare(object x, object y)
			{
				if (x == y)
					return 0;
				if (x == null)
					return 1;
				if (!(x is 用語対))
					return 1;
				if (y == null)
					return -1;
				if (!(y is 用語対))
					return -1;

				用語対 q = (用語対)y;
				用語対 p = (用語対)x;
			
				return q.原語.Length - p.原語.Length ;
			}

			#endregion
		}
	}
}
