/*
 * Finds where a chunk occurs in a sentence by exact ordinal comparison and scores the match. Both
 * search methods scan positions from a start index and call the virtual チャンクの一致 at each one, so a
 * subclass that overrides it changes what counts as a match. MatchLength and AlikeFactor stay set
 * after the call for the caller to read. 完全一致する位置 also requires the match to sit between
 * punctuation or the ends of the string.
 */
using System;

namespace 対訳ファイラー
{
  public class 単純比較 : チャンク比較
  {
    /// <summary>
    /// Separator set: ideographic and ASCII spaces, ASCII punctuation and some Japanese
    /// punctuation.
    /// </summary>
    public const string punc = "\u3000 ,./<>?\\_]}:*;+[{@`|^~-=)('&%$#\"!。・、";

    protected int x開始位置;
    protected int x後尾位置;
    protected float xmaybe;
    protected bool xmatch;
    public int MatchLength;
    /// <summary>
    /// Percentage score of the last match. It starts at 100 and is scaled by FactorPART when the
    /// match starts after position 0 on a punc character, so 100 * 50 / 100 = 50.
    /// </summary>
    public int AlikeFactor;
    public int FactorS;
    public int FactorER;
    public int FactorISM;
    public int FactorPART;
    /// <summary>
    /// Gives _MatchLength語尾変化 only after a non-zero match; 基本チャンクの一致 sets that field to 0.
    /// </summary>
    public int MatchLength語尾変化
    {
      get
      {
        if (MatchLength > 0)
        {
          return _MatchLength語尾変化;
        }
        return MatchLength;
      }
    }
    protected int _MatchLength語尾変化 = 0;

    public 単純比較()
    {
      // チャンクが実際に一致した位置(文のアドレス空間における) 最終一致時の
      x開始位置 = -1;
      x後尾位置 = -1;
      // チャンクが一致したか
      xmatch = false;
      // 同系数(最後にユーザが見た結果なので)
      xmaybe = 0.0F;
      FactorS = 100;
      FactorER = 70;
      FactorISM = 30;
      FactorPART = 50;
      _MatchLength語尾変化 = 0;
    }

    // 基本一致では文体同士なら、文体同士で全角半角が区別されて返らないですから。
    public bool 基本チャンクの一致(string 文, int 開始位置, string チャンク)
    {
      AlikeFactor = 100;
      if ((文.Length - 開始位置) < チャンク.Length)
        return false;
      string sub = 文.Substring(開始位置, チャンク.Length);
      // MatchLength is set to the chunk length even when the comparison then fails.
      MatchLength = チャンク.Length;
      _MatchLength語尾変化 = 0;
      if (sub == チャンク)
        return true;
      else
        return false;
    }

    public virtual bool チャンクの一致(string 文, int 開始位置, string チャンク)
    {
      AlikeFactor = 100;
      x開始位置 = -1;
      x後尾位置 = -1;
      xmatch = false;
      xmaybe = 0.0F;
      return 基本チャンクの一致(文, 開始位置, チャンク);
    }

    public int 一致する位置(string 文, string チャンク)
    {
      AlikeFactor = 100;
      MatchLength = 0;
      if (文.Length < チャンク.Length)
        return -1;
      return 一致する位置(文, チャンク, 0);
    }

    // 完全に狭義の「一致」であるか判定
    public int 一致する位置(string 文, string チャンク, int 開始位置)
    {
      AlikeFactor = 100;
      if (文.Length < チャンク.Length)
        return -1;
      if (開始位置 >= 文.Length)
        return -1;
      // The last candidate is the last position where the whole chunk still fits; with an empty
      // chunk the base comparison matches at the start index.
      for (int i = 開始位置; i < (文.Length - チャンク.Length + 1); i++)
      {
        if (チャンクの一致(文, i, チャンク))
        {
          if (i > 0)
          {
            if (punc.IndexOf(文[i]) >= 0)
            {
              AlikeFactor = AlikeFactor * FactorPART / 100;
            }
          }
          return i;
        }
      }
      MatchLength = 0;
      return -1;
    }

    public int 完全一致する位置(string 文, string チャンク)
    {
      AlikeFactor = 100;
      MatchLength = 0;
      if (文.Length < チャンク.Length)
        return -1;
      return 完全一致する位置(文, チャンク, 0);
    }

    // 完全に狭義の「一致」であるか判定
    // 見出し語前後に括弧などの記号が存在しなければならない。
    public int 完全一致する位置(string 文, string チャンク, int 開始位置)
    {
      AlikeFactor = 100;
      if (文.Length < チャンク.Length)
        return -1;
      if (開始位置 >= 文.Length)
        return -1;
      for (int i = 開始位置; i < 文.Length - チャンク.Length + 1; i++)
      {
        if (チャンクの一致(文, i, チャンク) && (i + チャンク.Length == 文.Length || punc.IndexOf(文[i + チャンク.Length]) >= 0))
        {
          if (i > 0)
          {
            if (punc.IndexOf(文[i]) >= 0)
            {
              AlikeFactor = AlikeFactor * FactorPART / 100;
            }
          }
          return i;
        }
        else
        {
          // On a miss, the scan jumps to the next punc character, and the loop's i++ then tries
          // the position just after it, so only the start index and positions after punctuation
          // are candidates. Example: in "cat,at" with "at", position 0 fails, j stops at 3, and
          // position 4 matches at the end, giving 4.
          int j = i;
          for (; j < (文.Length - チャンク.Length + 1); j++)
          {
            if (punc.IndexOf(文[j]) >= 0)
            {
              break;
            }
          }
          i = j;
        }
      }
      MatchLength = 0;
      return -1;
    }
  }
}
