/*
 * Finds and replaces text across an array of sentence pairs, searching each pair's source text,
 * its translation or both. One instance carries the cursor between calls: 文番号 is the pair, 原文にあり
 * the side, and 一致開始位置 with 一致長さ the last match, where -1 means no match. SearchInString finds one
 * match in a string, starting just past that last match. Search walks pairs from the cursor,
 * wrapping round the array. 全置換 walks every pair from the first one, replacing each match and
 * resuming just past the replacement. Matching is plain, regex, wildcard or inflection-aware.
 */
using System;
using System.Text.RegularExpressions;

namespace 対訳ローダ 
{
  public class c編集検索
  {
    public int 文番号;
    public int 一致開始位置;
    public int 一致長さ;
    /// <summary>
    /// Inflection-aware matcher, used only when tail is set.
    /// </summary>
    protected 対訳ファイラー.英語の語尾変化比較 Ematch;
    /// <summary>
    /// True while the cursor is on the source side; Search and 全置換 set it back to true after each
    /// pair, so the next pair starts with its source.
    /// </summary>
    public Boolean 原文にあり;
    /// <summary>
    /// True after a Search that found something; when it is false, the next Search starts again
    /// from the first pair.
    /// </summary>
    public Boolean 一致あり;

    public c編集検索 ()
    {
      Ematch = new 対訳ファイラー.英語の語尾変化比較();
      一致あり = false;
      原文にあり = true;
    }

    /// <summary>
    /// Moves the cursor to the first pair with no previous match; 一致長さ is left alone because it is
    /// ignored while the start is -1.
    /// </summary>
    public void クリア()
    {
      文番号 = 0;
      一致開始位置 = -1;
    }

    public bool SearchInString(String key, bool wildcard, bool regular, bool ignoreCase, bool tail, String src)
    {
      if (src == null)
      {
        return false;
      }
      int p;
      Match match;
      int next;
      // The search resumes after the previous match, and after an empty match it moves one further
      // so the same empty match is not found again and again. Example: a match at 4 of length 3
      // resumes at 7, and a match at 4 of length 0 resumes at 5.
      if (一致開始位置 == -1)
      {
        next = 0;
      }
      else
      {
        next = 一致開始位置 + 一致長さ;
        if (一致長さ == 0)
        {
          next++;
        }
      }
      // An empty string never matches, nor does a resume point past the end, even with a pattern
      // that matches empty text.
      if (next >= src.Length)
      {
        return false;
      }
      // A wildcard key becomes a regex: each '*' turns into ".*", each '?' into "\S" (one
      // non-space character), and the literal runs between them are escaped. Example: "a*b?" gives
      // "a" + ".*", then "b" + "\S", so "a.*b\S".
      if (wildcard)
      {
        p = key.IndexOfAny("*?".ToCharArray());
        String pattern = "";
        while (p >= 0)
        {
          if (p == 0)
          {
            if (key[0] == '?')
            {
              pattern += "\\S";
            }
            else if (key[p] == '*')
            {
              pattern += ".*";
            }
            else
            {
              pattern += key[0];
            }
            // The wildcard is at the front, so only that one character is consumed.
            key = key.Substring(1);
          }
          else
          {
            pattern += Regex.Escape(key.Substring(0, p));
            if (key[p] == '?')
            {
              pattern += "\\S";
            }
            else if (key[p] == '*')
            {
              pattern += ".*";
            }
            key = key.Substring(p+1);
          }
          p = key.IndexOfAny("*?".ToCharArray());
        }
        pattern += Regex.Escape(key);
        Regex regex = new Regex(pattern, ignoreCase ? RegexOptions.IgnoreCase : RegexOptions.None);
        match = regex.Match(src, next);
        if (!match.Success)
        {
          return false;
        }
        if (match.Index >= 0)
        {
          一致開始位置 = match.Index;
          一致長さ = match.Length;
        }
        return true;
      }
      // Inflection-aware matching ignores wildcard, regular and ignoreCase; it runs on the
      // normalized text, so the stored start and length are positions in that normalized string.
      if (tail)
      {
        src = 対訳ファイラー.wordBreakerCore.Normalize(src);
        p = Ematch.一致する位置(src, key, next);
        if (p >= 0)
        {
          一致開始位置 = p;
          一致長さ = Ematch.MatchLength;
          return true;
        }
      }
      else
      {
        // With regular the key is used as a pattern as written, so an invalid pattern makes the
        // Regex constructor throw ArgumentException.
        if (regular)
        {
          Regex regex = new Regex(key, ignoreCase ? RegexOptions.IgnoreCase : RegexOptions.None);
          match = regex.Match(src, next);
          if (!match.Success)
          {
            return false;
          }
          if (match.Index >= 0)
          {
            一致開始位置 = match.Index;
            一致長さ = match.Length;
          }
          return true;
        }
        else
        {
          // Plain search escapes the key so its regex metacharacters match literally; a regex is
          // still used so that ignoreCase works.
          key = Regex.Escape(key);
          Regex regex = new Regex(key, ignoreCase ? RegexOptions.IgnoreCase : RegexOptions.None);
          match = regex.Match(src, next);
          if (!match.Success)
          {
            return false;
          }
          if (match.Index >= 0)
          {
            一致開始位置 = match.Index;
            一致長さ = match.Length;
          }
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Continues from the cursor and returns at the first match, leaving the cursor on it so the
    /// next call resumes past it. After a full pass finds nothing, 一致あり becomes false, so the
    /// following call starts again at pair 0. An empty array returns false at once.
    /// </summary>
    public Boolean Search(String key, bool wildcard, bool regular, bool ignoreCase, bool tail, bool searchSrc, bool searchDst, 対訳ファイラー.用語対[] 対訳書)
    {
      if (一致あり == false)
      {
        クリア();
      }
      一致あり = true;

      for (int i = 0; i < 対訳書.Length; i++)
      {
        // Pairs are visited modulo the array length. Example: with 5 pairs and 文番号 3 the order is
        // 3, 4, 0, 1, 2, and the visit to pair 3 resumes after the previous match there.
        int n = (i + 文番号) % 対訳書.Length;
        if (対訳書[n] == null)
        {
          continue;
        }
        // When the last match was in the translation, the source of that same pair is skipped, so
        // the search continues in the translation.
        if (原文にあり)
        {
          if (searchSrc)
          {
            if (対訳書[n].原語 != null)
            {
              if (SearchInString(key, wildcard, regular, ignoreCase, tail, 対訳書[n].原語))
              {
                文番号 = n;
                原文にあり = true;
                return true;
              }
              else
              {
                // Reset so that the translation of this pair is searched from its start, not from
                // a position taken from the source.
                一致開始位置 = -1;
              }
            }
          }
        }
        if (searchDst)
        {
          if (対訳書[n].訳語 != null)
          {
            if (SearchInString(key, wildcard, regular, ignoreCase, tail, 対訳書[n].訳語))
            {
              文番号 = n;
              原文にあり = false;
              return true;
            }
            else
            {
              一致開始位置 = -1;
            }
          }
          else
          {
            一致開始位置 = -1;
          }
        }
        else
        {
          一致開始位置 = -1;
        }
        原文にあり = true;
      }
      一致あり = false;
      return false;
    }

    /// <summary>
    /// Replaces every match with dst in place in the pairs and returns how many replacements were
    /// made. It always starts from pair 0 on the source side and leaves the cursor on the last
    /// replaced pair.
    /// </summary>
    public int 全置換(String key, String dst, bool wildcard, bool regular, bool ignoreCase, bool tail, bool searchSrc, bool searchDst, 対訳ファイラー.用語対[] 対訳書)
    {
      String before;
      int counter = 0;
      // 置換の対象を全部調べるので、開始地点はその場で固定する必要がある。
      一致開始位置 = -1;
      原文にあり = true;

      for (int i = 0; i < 対訳書.Length; i++)
      {
        int n = i;
        if (対訳書[n] == null)
        {
          continue;
        }
        if (原文にあり)
        {
          if (searchSrc)
          {
            if (対訳書[n].原語 != null)
            {
              if (SearchInString(key, wildcard, regular, ignoreCase, tail, 対訳書[n].原語))
              {
                文番号 = n;
                原文にあり = true;
                counter++;
                before = 対訳書[n].原語;
                対訳書[n].原語 = before.Substring(0, 一致開始位置) + dst + before.Substring(一致開始位置 + 一致長さ);
                // Move the resume point to the end of the replacement so replaced text is not
                // searched again: SearchInString resumes at 一致開始位置 + 一致長さ, one further
                // after a zero-length match; i-- rescans the same sentence.
                if (一致長さ == 0) 一致開始位置++;
                // Example: a 2-character match at 3 replaced by "xyz" sets 一致開始位置 to 5 and 一致長さ to
                // 1, so the next search starts at 6, right after "xyz"; with an empty dst it
                // starts at 3.
                一致開始位置 += (dst.Length - 1);
                一致長さ = 1;
                i--;
                continue;
              }
              else
              {
                一致開始位置 = -1;
              }
            }
          }
        }
        if (searchDst)
        {
          if (対訳書[n].訳語 != null)
          {
            if (SearchInString(key, wildcard, regular, ignoreCase, tail, 対訳書[n].訳語))
            {
              文番号 = n;
              // Marks the translation side, so the rescan started by i-- skips the source and
              // continues after this replacement.
              原文にあり = false;
              counter++;
              before = 対訳書[n].訳語;
              対訳書[n].訳語 = before.Substring(0, 一致開始位置) + dst + before.Substring(一致開始位置 + 一致長さ);
              if (一致長さ == 0) 一致開始位置++;
              一致開始位置 += (dst.Length - 1);
              一致長さ = 1;
              i--;
              continue;
            }
            else
            {
              一致開始位置 = -1;
            }
          }
          else
          {
            一致開始位置 = -1;
          }
        }
        else
        {
          一致開始位置 = -1;
        }
        原文にあり = true;
      }
      return counter;
    }
  }
}
