/*
 * Reads a tab-separated file line by line into up to three string fields. Open closes any earlier
 * reader, then opens the file with byte-order-mark detection that falls back to Encoding.Default.
 * GetLine returns one trio per line after a successful Open and null at the end of the file,
 * closing the reader then. Close may be called at any time.
 */
using System;
using System.IO;
using System.Text;

namespace 対訳ファイラー
{
  /// <summary>
  /// 対訳文ファイルのストリーミングを担当するクラス。
  /// 普通はこれの存在を気にすることはありません。
  /// </summary>
  public class tsvBreaker
  {

    #region フィールド
    /// <summary>
    /// ファイル名
    /// </summary>
    public string fileName;
    /// <summary>
    /// ファイル読み込みストリームリーダー
    /// </summary>
    private StreamReader sr;

    /// <summary>
    /// 読み込みに現在使っている文字エンコーディング方式。
    /// </summary>
    public System.Text.Encoding Encoding;
    #endregion

    #region コンストラクタ
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public tsvBreaker()
    {
    }
    #endregion

    #region メソッド
    /// <summary>
    /// ファイルが開けるかどうかをチェックします。
    /// </summary>
    /// <param name="fName"></param>
    /// <returns></returns>
    public bool Open(string fName)
    {
      Close();
      try
      {
        if (!File.Exists(fName))
          return false;

        sr = new StreamReader(fName, Encoding.Default, true);
        fileName = fName;
        // Peek forces the first read, so CurrentEncoding reflects any byte order mark found.
        sr.Peek();
        Encoding = sr.CurrentEncoding;
        return true;
      }
      catch (Exception)
      {
        // Any open failure leaves no reader and no file name.
        Close();
        fileName = null;
        return false;
      }
    }

    /// <summary>
    /// 1行を読み込み、タブで区切られた最大3つの項目に分けて返します。
    /// </summary>
    public trio GetLine()
    {
      if (sr == null)
        return null;

      // At the end of input the reader is closed and dropped, so this call and all later ones
      // return null.
      if (sr.Peek() < 0)
      { // 最後まで読んだ？
        sr.Close();
        sr = null;
        return null;
      }


      // ここまでが先頭チェック、以降は実体
      string line = sr.ReadLine();
      trio ret = new trio();
      ret.first = null;
      ret.second = null;
      ret.third = null;

      // An empty line gives a trio with every field null, unlike the null end marker.
      if (line.Length == 0)
        return ret;

      int tab = line.IndexOf('\t');
      if (tab < 0)
      {
        ret.first = line;
        return ret;
      }
      ret.first = line.Substring(0, tab);

      // A trailing tab adds no empty field: "a" then tab gives first "a" and second null, while a,
      // tab, tab, c gives an empty second field.
      if (tab >= line.Length - 1)
        return ret;
      line = line.Substring(tab + 1);
      tab = line.IndexOf('\t');
      if (tab < 0)
      {
        ret.second = line;
        return ret;
      }
      ret.second = line.Substring(0, tab);

      if (tab >= line.Length - 1)
        return ret;

      // The third field takes the rest of the line, tabs included: a, b, c, d split by tabs gives
      // third "c", tab, "d".
      ret.third = line.Substring(tab + 1);
      return ret;
    }

    /// <summary>
    /// 開いてる対訳ファイルを閉じます。
    /// </summary>
    public void Close()
    {
      if (sr == null)
        return;
      sr.Close();
      sr = null;
    }
    #endregion


    public class trio
    {
      public string first;
      public string second;
      public string third;
    }
  }
}
