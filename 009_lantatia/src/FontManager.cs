/*
 * Supplies font helpers for a Windows Forms UI. It lists the installed font families, leaving out
 * symbol-charset fonts. It fills list boxes with point sizes picked by a large/medium/small type
 * and the bounds in an int array, converts sizes between strings and integers scaled by
 * FONTSIZE_DIV (12 pt is stored as 120), builds Font objects from those scaled sizes and checks
 * one of three menu items.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.Runtime.InteropServices;

namespace lantatia
{
	public class FontManager
	{
		#region 定数定義
		//フォント
		public const int FONT_TYPE_L = 3;
		public const int FONT_TYPE_M = 2;
		public const int FONT_TYPE_S = 1;
		public const int FONTSIZE_DIV = 10;
		public const int SAMPLE_LEN = 10;
		public const string SAMPLE_STR = "AaBbCcDdEe";
		public const int LF_FACESIZE = 32;
		public const byte SYMBOL_CHARSET =0x02;
		#endregion
		//-----------------------------------------------------------------------
		//コンストラクタ
		//-----------------------------------------------------------------------
		public FontManager()
		{
		}
		//-----------------------------------------------------------------------
		// フォント種別の取得
		public  FontFamily[] GetFontFamily()
		{
			//FontFamilyの実体を取得（フォント種別を取得する）
			//更にシンボル系フォント(Webdingsなど）で文字化けすることがあるのを防ぐ
			//		   MEMO ⇒＊or＊⇒Graphicsクラス⇒文字化け
			System.Drawing.Text.InstalledFontCollection ifc = new System.Drawing.Text.InstalledFontCollection();
			//全てのFontFamily
			FontFamily[] all_ff = ifc.Families;

			//all_ff 配列の内容をff 配列にコピーします。
			FontFamily[] ff = (FontFamily[])all_ff.Clone();
			// The families were cloned into ff first, so the collection can be disposed while ff
			// keeps its entries for the filtering below.
			all_ff = null;//不要になった時点で開放
			ifc.Dispose();

			int iDelcnt = 0;
			//ループしてWebdings～Wingdingsの削除
			for (int i = 0; i < ff.Length; i++)
			{
				// Any exception while building or reading the temporary font drops that family,
				// the same way a symbol font is dropped.
				try
				{
					//LOGFONTのインスタンスを作ることで、SYMBOL_CHARSETを取得できるかどうか
					FontManager.LOGFONT logfont;
					// LOGFONT is a class, so ToLogFont fills this instance in place and lfCharSet
					// can be read after the using block.
					logfont = new FontManager.LOGFONT();
					//一時的フォントを作成
					using (Font f = new Font(ff[i].Name, SAMPLE_LEN))//using文
					{
						//フォント情報を取得
						f.ToLogFont(logfont);
					}
					// 0x02 is the GDI symbol character set, which fonts such as Webdings report.
					if (logfont.lfCharSet == SYMBOL_CHARSET)//記号
					{
						ff[i] = null;//記号フォントは削除
						iDelcnt++;
					}
				}
				catch
				{
					ff[i] = null;//記号フォントは削除
					iDelcnt++;
				}
			}
			//記号出ないフォントのFontFamily[]を作る
			FontFamily[] out_ff = new FontFamily[ff.Length - iDelcnt];
			//出力用に記号以外の文字列を前に詰める
			for(int i=0,icnt=0;i<ff.Length;i++)
			{
				// Surviving families are packed in their original order, and out_ff was sized to
				// exactly ff.Length - iDelcnt, so it is filled completely.
				if (ff[i] != null)
				{
					out_ff[icnt++] = ff[i];
				}
			}
			return out_ff;
		}
		//
		// サイズ指定を列で行うための配列の作成
		//
		public void GetFontSize(out object[] objs)
		{
			objs = new object[16]{"8","9","10","11","12","14","16","18","20","22","24","26","28","36","48","72"};
		}
		//-----------------------------------------------------
		// フォントサイズのリストをリストボックスへ登録 	
		//-----------------------------------------------------
		public void CreateFontSizeList(ListBox lst,object[] objs,int[]iSize,int iType)
		{
			//極小～最小までの抜き出し（ArrayList）
			ArrayList ary = new ArrayList();
			// iSize holds raw point bounds, not scaled values: [0] is the medium upper bound, [1]
			// the small/large split and [2] the medium lower bound. All bounds are exclusive. With
			// {20,14,10}, L gives 16 to 72, M gives 11 to 18 and S gives 8 to 12. Any other iType
			// leaves the list box empty.
			switch(iType)
			{
				case FONT_TYPE_L:
					{
						int iMax = iSize[1];
						for(int i=0;i<objs.Length;i++)
						{
							if(System.Convert.ToInt32(objs[i])>iMax)
							{
								ary.Add(objs[i]);
							}
						}
						break;
					}
				case FONT_TYPE_M:
					{
						int iMax = iSize[0];
						int iMin = iSize[2];
						for(int i=0;i<objs.Length;i++)
						{
							if( System.Convert.ToInt32(objs[i]) < iMax && System.Convert.ToInt32(objs[i]) > iMin )
							{
								ary.Add(objs[i]);
							}
						} 
						break;
					}
				case FONT_TYPE_S:
					{
						int iMin = iSize[1];
						for(int i=0;i<objs.Length;i++)
						{
							if( System.Convert.ToInt32(objs[i]) < iMin )
							{
								ary.Add(objs[i]);
							}
						}
						break;
					}
			}

			// ArrayList を Object 配列へ変換
			//順番を操作したくなった時はこの関数を修正
			object[] tmp = new object[ary.Count];
			int j=0;
			// Items are copied in ArrayList order, so the list box keeps the order of objs.
			foreach (object obj in ary)
			{
				tmp.SetValue(obj,j);
				j++;
			}
			// Listbox の全項目をクリアし、新しい項目を追加
			lst.Items.Clear();
			lst.Items.AddRange(tmp);
		}
		/// <summary>
		/// Unlike the filtering overload, this one appends to the existing items without clearing
		/// them.
		/// </summary>
		public void CreateFontSizeList(ListBox lst,object[] objs)
		{
			// Listbox に新しい項目を追加
			lst.Items.AddRange(objs);
		}
		//Int-→Str
		public string FontSizeIntToStr(int iSize)
		{
			string sTemp;
			// The division is integer division done before the cast, so 120 gives "12" and 125
			// also gives "12".
			sTemp = System.Convert.ToString((float)(iSize/FONTSIZE_DIV));//1/10
			return sTemp;
		}
		//Str-→Int
		public int FontSizeStrToInt(string sSize)
		{
			// "12" becomes 120. Convert.ToInt32 throws on a non-integer string such as "10.5".
			int iTemp = System.Convert.ToInt32(sSize)*FONTSIZE_DIV;
			return iTemp;
		}
		//-----------------------------------------------------
		// フォントを作る
		//-----------------------------------------------------
		public bool CreateFont(string sNameOrg, float fSizeOrg, string sName, int iSize, out Font fnt)
		{
			// A null or empty name, or a zero size, falls back to the original font, and false
			// tells the caller the fallback was used. A size of 105 gives 10.5 pt.
			if ((sName != null)&&(sName != "")&&(iSize != 0))
			{
				fnt = new Font(sName, iSize/10f);
				return true;
			}
			else
			{
				fnt = new Font(sNameOrg, fSizeOrg);
				return false;
			}
		}
		public Font CreateFont(string sName,int iSize)
		{
			Font fnt = new Font(sName,iSize/10f);//1/10
			return fnt;
		}
		//-----------------------------------------------------
		// フォント種別チェックマーク表示
		//-----------------------------------------------------
		public void SetSelectedFontType(string fnt_type,MenuItem mi1,MenuItem mi2,MenuItem mi3)
		{
			mi1.Checked = false;
			mi2.Checked = false;
			mi3.Checked = false;
			// fnt_type is a numeric string. mi1 is for large, mi2 for medium and mi3 for small,
			// and any other number leaves all three unchecked.
			switch(System.Convert.ToInt32(fnt_type))
			{
				case FONT_TYPE_L:
					mi1.Checked = true;
					break;
				case FONT_TYPE_M:
					mi2.Checked = true;
					break;
				case FONT_TYPE_S:
					mi3.Checked = true;
					break;
			}
		}
		// LOGFONTクラス   システムフォント API用
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto)]
			public class LOGFONT 
		{
			/// <summary>
			/// Sequential layout with fields in Win32 LOGFONT order lets ToLogFont marshal into
			/// this class.
			/// </summary>
			public int lfHeight = 0;
			public int lfWidth = 0;
			public int lfEscapement = 0;
			public int lfOrientation = 0;
			public int lfWeight = 0;
			public byte lfItalic = 0;
			public byte lfUnderline = 0;
			public byte lfStrikeOut = 0;
			public byte lfCharSet = 0;
			public byte lfOutPrecision = 0;
			public byte lfClipPrecision = 0;
			public byte lfQuality = 0;
			public byte lfPitchAndFamily = 0;
			/// <summary>
			/// The face name is marshalled as a fixed buffer of LF_FACESIZE (32) characters.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst=LF_FACESIZE)]
			public String lfFaceName = null;
		}
	}
}
