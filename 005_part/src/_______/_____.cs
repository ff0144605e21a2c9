/*
 * Keeps an ordered shelf of glossaries, up to a static limit, and presents them as one list. An
 * index into the whole list runs through the shelves in order, so lookups, deletes and
 * replacements subtract each shelf's length until the index falls inside one. The _reversed and
 * target_reverse methods count from the last shelf instead. Additions and 登録 go to the current
 * glossary, and a default empty one is created first when no shelf exists. Reading a file adds a
 * shelf, and 本削除 removes one and closes the gap.
 */
using System;
using System.Windows.Forms;

namespace 対訳ファイラー
{
  /// <summary>
  /// 拡張用語集
  /// </summary>
  public class c拡張用語集 : c用語集
  {
    protected cBasic用語集 current;
    /// <summary>
    /// The array always holds 20 slots; only the first 用語集Count are in use, packed from index 0,
    /// and the other slots are null.
    /// </summary>
    public cBasic用語集[] 用語棚;
    public int 用語集Count;
    protected string lastFile;
    protected JamaicanInterfaces.Reps reps;

    public string LastFile
    {
      get { return lastFile; }
    }
    /// <summary>
    /// The limit checked by デフォルト作成, 読み込み and SetCurrent; it is 3 or 20 and changes only through
    /// 法人用.
    /// </summary>
    protected static int _max用語集Count = 3; // 通常版は3　法人版では20
    public static int max用語集Count
    {
      get
      {
        return _max用語集Count;
      }
    }
    public static bool 法人用
    {
      get
      {
        return (max用語集Count == 20);
      }
      // Setting the flag picks 20 or 3 and fires Max用語集CountChanged only when the limit actually
      // changes, so setting the same value again raises nothing. Lowering the limit leaves shelves
      // already loaded in place.
      set
      {
        int pMax用語集Count = _max用語集Count;
        if (value == true)
        {
          _max用語集Count = 20;
        }
        else
        {
          _max用語集Count = 3;
        }
        if ((pMax用語集Count != _max用語集Count) && (Max用語集CountChanged != null))
        {
          Max用語集CountChanged();
        }
      }
    }
    /// <summary>
    /// Static, so every instance shares the one handler.
    /// </summary>
    public static Max用語集CountChangedHandler Max用語集CountChanged;

    /// <summary>
    /// Total pair count over the shelves in use; the whole-list indices below range from 0 to Count
    /// - 1.
    /// </summary>
    public virtual int Count
    {
      get
      {
        int cnt = 0;
        for (int i = 0; i < 用語集Count; i++)
        {
          cnt += 用語棚[i].Length;
        }
        return cnt;
      }
    }

    /// <summary>
    /// Swaps shelf ix with the one above it, so ix must be 1 to 用語集Count - 1. Example: ix 2 swaps
    /// shelves 1 and 2.
    /// </summary>
    public bool ランク上げ(int ix)
    {
      if ((ix < 1) || (ix >= 用語集Count))
      {
        return false;
      }
      else
      {
        cBasic用語集 tmp = 用語棚[ix-1];
        用語棚[ix-1] = 用語棚[ix];
        用語棚[ix] = tmp;
        return true;
      }
    }

    /// <summary>
    /// Rotates the shelves down by one. Example: A, B, C becomes C, A, B.
    /// </summary>
    public bool 一番下を一番上へ()
    {
      if (用語集Count <= 1)
      {
        return false;
      }
      else
      {
        cBasic用語集 tmp = 用語棚[用語集Count-1];
        for (int i = 用語集Count - 2; i >= 0; i--)
        {
          用語棚[i + 1] = 用語棚[i];
        }
        用語棚[0] = tmp;
        return true;
      }
    }

    /// <summary>
    /// current is cleared first, so any failure leaves no current glossary, and while shelves exist
    /// the append and 登録 methods then do nothing. The upper bound checked is the limit, not
    /// 用語集Count; unused slots fail the null test instead.
    /// </summary>
    public bool SetCurrent(int i)
    {
      current = null;
      if (i < 0)
      {
        return false;
      }
      if (i >= max用語集Count)
      {
        return false;
      }
      if (用語棚[i] == null)
      {
        return false;
      }
      current = 用語棚[i];
      lastFile = current.saveFile;
      return true;
    }

    /// <summary>
    /// Matches by reference and returns -1 when current is null or is not one of the shelves in
    /// use.
    /// </summary>
    public int GetCurrent()
    {
      for (int i = 0; i < 用語集Count; i++)
      {
        if (current == 用語棚[i])
        {
          return i;
        }
      }
      return -1;
    }

    public cBasic用語集 getCurrent用語集()
    {
      return current;
    }

    /// <summary>
    /// 棚を返す
    /// 引用はしても、加工はしないでください。棚の参照は渡してません。
    /// </summary>
    /// <param name="px"></param>
    /// <returns></returns>
    public cBasic用語集 get用語集(int px)
    {
      // Returns the shelf holding entry px of the whole list, or null when px is outside
      // 0..Count-1. Example: with shelf lengths 3 and 5 and px 4, 4 - 3 = 1, so the result is
      // shelf 1.
      if ((px < 0) || (px >= Count))
      {
        // 範囲外
        return null;
      }
      int xLen;
      int x = px;
      for (int m = 0; m < 用語集Count; m++)
      {
        xLen = 用語棚[m].Length;
        if (x >= xLen)
        {
          x -= xLen;
          continue;
        }
        return 用語棚[m];
      }
      return null;
    }

    /// <summary>
    /// 引用できる参照を返す
    /// 全体リストを作るわけにもいかないので、用語集を棚の降順に走査する
    /// </summary>
    /// <param name="px"></param>
    /// <returns></returns>
    public virtual 用語対 get用語対_reversed(int px)
    {
      // Same mapping, counted from the last shelf; an index past the total gives null. Example:
      // with lengths 3 and 5, px 4 gives entry 4 of shelf 1 and px 6 gives entry 1 of shelf 0.
      int x = px;
      for (int m = 用語集Count - 1; m >= 0; m--)
      {
        if (x >= 用語棚[m].Length)
        {
          x -= 用語棚[m].Length;
          continue;
        }
        return 用語棚[m].用語対集[x];
      }
      return null;
    }

    /// <summary>
    /// 棚ではなくリストで渡す
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public cBasic用語集 用語棚から用語集を引き出す(int index)
    {
      if ((index < 0) || (index >= 用語棚.Length))
      {
        return null;
      }
      return 用語棚[index];
    }

    /// <summary>
    /// 詰まっている アドレスに対応するやつを、有効な用語集の 棚の降順で走査している
    /// つまり現在棚(棚[n+1]かもしれない)上でのアドレスは px ということだ
    /// </summary>
    /// <param name="px"></param>
    /// <returns></returns>
    public int target_reverse(int px)
    {
      // Converts an index counted from the last shelf into the forward index of the same entry;
      // cnt ends as the total length of the shelves before the one found. Example: with lengths 3
      // and 5, px 6 gives 1 and px 4 gives 3 + 4 = 7. A negative result is clamped to 0.
      int x = px;
      int cnt = Count;
      int m;
      for (m = 用語集Count - 1; m >= 0; m--)
      {
        cnt -= 用語棚[m].Length;
        if (x < 用語棚[m].Length)
        {
          break;
        }
        x -= 用語棚[m].Length;
      }
      int ret = cnt + x;
      if (ret >= 0)
      {
        return ret;
      }
      else
      {
        return 0;
      }
    }

    /// <summary>
    /// 絞り込んでいる場合のために 削除後に並を渡す
    /// </summary>
    /// <param name="px"></param>
    /// <param name="絞り込み後"></param>
    /// <param name="totalCnt"></param>
    /// <returns></returns>
    public int target_reverse(int px, int[] 絞り込み後, int totalCnt)
    {
      // Same conversion, with the per-shelf counts and their total supplied by the caller, such as
      // after filtering.
      int x = px;
      int cnt = totalCnt;
      int m;
      for (m = 絞り込み後.Length - 1; m >= 0; m--)
      {
        cnt -= 絞り込み後[m];
        if (x < 絞り込み後[m])
        {
          break;
        }
        x -= 絞り込み後[m];
      }
      int ret = cnt + x;
      if (ret >= 0)
      {
        return ret;
      }
      else
      {
        return 0;
      }
    }

    /// <summary>
    /// 引用できる参照を返す
    /// </summary>
    /// <param name="px"></param>
    /// <returns></returns>
    public virtual 用語対 get用語対(int px)
    {
      // Forward mapping; returns null when px is at or past the total.
      int x = px;
      for (int m = 0; m < 用語集Count; m++)
      {
        if (x >= 用語棚[m].Length)
        {
          x -= 用語棚[m].Length;
          continue;
        }
        return 用語棚[m].用語対集[x];
      }
      return null;
    }

    /// <summary>
    /// Deletes in the shelf holding whole-list index px; an index past the total does nothing.
    /// </summary>
    public override void 削除(int px)
    {
      int x = px;
      for (int m = 0; m < 用語集Count; m++)
      {
        if (x >= 用語棚[m].Length)
        {
          x -= 用語棚[m].Length;
          continue;
        }
        用語棚[m].削除(x);
        return;
      }
    }

    public c拡張用語集() : this(JamaicanInterfaces.Reps.globalReps)
    {
    }

    public c拡張用語集(JamaicanInterfaces.Reps xreps)
    {
      // There are 20 slots whatever the current limit, so raising the limit through 法人用 needs no
      // new array.
      用語棚 = new cBasic用語集[20]; // 対訳ファイラ20の仕様変更に対応
      current = null;
      用語集Count = 0;
      reps = xreps;
    }

    /// <summary>
    /// Adds an empty glossary at the end and makes it current; fails once the limit is reached.
    /// </summary>
    public bool デフォルト作成()
    {
      if (用語集Count >= max用語集Count)
      {
        return false;
      }
      cBasic用語集 yg = new cBasic用語集(reps);
      用語棚[用語集Count] = yg;
      用語集Count++;
      current = yg;
      return true;
    }

    // 登録+再吸収
    public virtual void append無差別(c拡張用語集 second)
    {
      if (second == null)
      {
        return;
      }
      if (second.Count == 0)
      {
        return;
      }
      // With no shelf at all, a default glossary is created first. If shelves exist but current is
      // null (a failed SetCurrent), nothing is merged, as in the overloads below.
      if ((current == null) && (用語集Count == 0))
      {
        // 用語集がないので、追加する先がない。
        // デフォルトの用語集を作る
        if (デフォルト作成() == false)
        {
          // boot時を除いて、ここには来ない(default创建済み)はず
          return;
        }
      }
      if (current == null) return;
      // Every shelf of second is merged into the single current glossary, so second's division
      // into shelves is not kept.
      for (int i = 0; i < second.用語集Count; i++)
      {
        current.append無差別(second.用語棚[i]);
      }
    }

    // 登録+再吸収
    public override void append無差別(cBasic用語集 second)
    {
      if (second == null)
      {
        return;
      }
      if (second.Length == 0)
      {
        return;
      }
      if ((current == null) && (用語集Count == 0))
      {
        // 用語集がないので、追加する先がない。
        // デフォルトの用語集を作る
        if (デフォルト作成() == false)
        {
          // boot時を除いて、ここには来ない(default创建済み)はず
          return;
        }
      }
      if (current != null)
      {
        current.append無差別(second);
      }
    }

    // 登録+再吸収
    public override void append無差別(用語対[] second)
    {
      if (second == null)
      {
        return;
      }
      if (second.Length == 0)
      {
        return;
      }
      if ((current == null) && (用語集Count == 0))
      {
        // 用語集がないので、追加する先がない。
        // デフォルトの用語集を作る
        if (デフォルト作成() == false)
        {
          // boot時を除いて、ここには来ない(default创建済み)はず
          return;
        }
      }
      if (current != null)
      {
        current.append無差別(second);
      }
    }

    // 登録+再吸収
    public override void append無差別(用語対 yg)
    {
      if ((current == null) && (用語集Count == 0))
      {
        // 用語集がないので、追加する先がない。
        // デフォルトの用語集を作る
        if (デフォルト作成() == false)
        {
          // boot時を除いて、ここには来ない(default创建済み)はず
          return;
        }
      }
      if (current != null)
      {
        current.append無差別(yg);
      }
    }

    // 登録+再吸収
    public virtual void append非重複(c拡張用語集 second)
    {
      if (second == null)
      {
        return;
      }
      if (second.Count == 0)
      {
        return;
      }
      if ((current == null) && (用語集Count == 0))
      {
        // 用語集がないので、追加する先がない。
        // デフォルトの用語集を作る
        if (デフォルト作成() == false)
        {
          // boot時を除いて、ここには来ない(default创建済み)はず
          return;
        }
      }
      if (current == null) return;
      for (int i = 0; i < second.用語集Count; i++)
      {
        current.append非重複(second.用語棚[i]);
      }
    }

    // 登録+再吸収
    public override void append非重複(用語対 yg)
    {
      if (yg == null)
      {
        return;
      }
      if ((current == null) && (用語集Count == 0))
      {
        // 用語集がないので、追加する先がない。
        // デフォルトの用語集を作る
        if (デフォルト作成() == false)
        {
          // boot時を除いて、ここには来ない(default创建済み)はず
          return;
        }
      }
      if (current != null)
      {
        current.append非重複(yg);
      }
    }

    // 登録+再吸収
    public override void append非重複(用語対[] second)
    {
      if (second == null)
      {
        return;
      }
      if (second.Length == 0)
      {
        return;
      }
      if ((current == null) && (用語集Count == 0))
      {
        // 用語集がないので、追加する先がない。
        // デフォルトの用語集を作る
        if (デフォルト作成() == false)
        {
          // boot時を除いて、ここには来ない(default创建済み)はず
          return;
        }
      }
      if (current != null)
      {
        current.append非重複(second);
      }
    }

    // 登録+再吸収
    public override void append非重複(cBasic用語集 second)
    {
      if (second == null)
      {
        return;
      }
      if (second.Length == 0)
      {
        return;
      }
      if ((current == null) && (用語集Count == 0))
      {
        // 用語集がないので、追加する先がない。
        // デフォルトの用語集を作る
        if (デフォルト作成() == false)
        {
          // boot時を除いて、ここには来ない(default创建済み)はず
          return;
        }
      }
      if (current != null)
      {
        current.append非重複(second);
      }
    }


    // 対訳登録+再吸収
    public override void 登録(string org, string tran)
    {
      if ((current == null) && (用語集Count == 0))
      {
        // 用語集がないので、追加する先がない。
        // デフォルトの用語集を作る
        if (デフォルト作成() == false)
        {
          // boot時を除いて、ここには来ない(default创建済み)はず
          return;
        }
      }
      if (current != null)
      {
        current.登録(org, tran);
      }
    }

    // 対訳登録+再吸収
    public override void 登録(string org, string tran, string ext)
    {
      if ((current == null) && (用語集Count == 0))
      {
        // 用語集がないので、追加する先がない。
        // デフォルトの用語集を作る
        if (デフォルト作成() == false)
        {
          // boot時を除いて、ここには来ない(default创建済み)はず
          return;
        }
      }
      if (current != null)
      {
        current.登録(org, tran, ext);
      }
    }

    /// <summary>
    /// Unlike the append methods, it targets the shelf holding whole-list index target, not
    /// current; an index past the total does nothing.
    /// </summary>
    public override void 置換(string org, string tran, int target)
    {
      if ((用語集Count == 0) && (デフォルト作成() == false))
      {
        // boot時を除いて、ここには来ない(default创建済み)はず
        return;
      }
      int x = target;
      for (int m = 0; m < 用語集Count; m++)
      {
        if (x >= 用語棚[m].Length)
        {
          x -= 用語棚[m].Length;
          continue;
        }
        用語棚[m].置換(org, tran, x);
        return;
      }
    }

    /// <summary>
    /// Returns null when there is no shelf. Each shelf's findings go through append非重複 into a new
    /// collection that shares reps. The first non-empty result creates that collection's default
    /// glossary, so the result holds at most one shelf, and none when nothing is found.
    /// </summary>
    public override c拡張用語集 文中にあるチャンクのリスト(string org)
    {
      if ((current == null) && (用語集Count == 0))
      {
        return null;
      }
      c拡張用語集 詰め合わせ = new c拡張用語集(reps);
      for (int i = 0; i < 用語集Count; i++)
      {
        if (用語棚[i] == null)
        {
          continue;
        }
        詰め合わせ.append非重複(用語棚[i].文中にあるチャンクのリスト(org));
      }
      return 詰め合わせ;
    }

    public c拡張用語集 文中にあるチャンクのリスト無差別(string org)
    {
      if ((current == null) && (用語集Count == 0))
      {
        return null;
      }
      c拡張用語集 詰め合わせ = new c拡張用語集(reps);
      for (int i = 0; i < 用語集Count; i++)
      {
        if (用語棚[i] == null)
        {
          continue;
        }
        // Each shelf's findings pass alone through append非重複 in a temporary collection and then go
        // into the result through append無差別. The temporary collection uses the parameterless
        // constructor, so it has the global reps, not this instance's.
        c拡張用語集 hoge = new c拡張用語集();
        hoge.append非重複(用語棚[i].文中にあるチャンクのリスト(org));
        詰め合わせ.append無差別(hoge);
      }
      return 詰め合わせ;
    }

    /// <summary>
    /// Returns the first hit in shelf order as a whole-list index by adding the lengths of the
    /// earlier shelves. Example: with lengths 3 and 5, a hit at 2 in shelf 1 gives 5.
    /// </summary>
    public override int 検索(string org)
    {
      int totalLen = 0;
      for (int i = 0; i < 用語集Count; i++)
      {
        int answer = 用語棚[i].検索(org);
        if (answer >= 0)
        {
          return answer + totalLen;
        }
        totalLen += 用語棚[i].Length;
      }
      return -1;
    }

    public override int 大文字を特別扱いする検索(string org)
    {
      int totalLen = 0;
      for (int i = 0; i < 用語集Count; i++)
      {
        int answer = 用語棚[i].大文字を特別扱いする検索(org);
        if (answer >= 0)
        {
          return answer + totalLen;
        }
        totalLen += 用語棚[i].Length;
      }
      return -1;
    }
    /// <summary>
    /// Writes only the current glossary, so current must be set.
    /// </summary>
    public override bool 書き出し(string fName)
    {
      return current.書き出し(fName);
    }

    /// <summary>
    /// Leaves no shelf and no current, so the next addition or 登録 creates a default glossary.
    /// </summary>
    public override void クリア()
    {
      for (int i = 0; i < 用語集Count; i++)
      {
        用語棚[i].クリア();
        用語棚[i] = null;
      }
      用語集Count = 0;
      current = null;
    }

    public virtual bool 読み込み(string fName, bool 反転)
    {
      return 読み込み(fName, 反転, null);
    }

    /// <summary>
    /// Fails at the limit. The file is read into a new glossary, reversed when 反転 is set, and the
    /// glossary is shelved only if the read succeeds. lastFile and current are set to it either
    /// way, so after a failed read current is a glossary that is not on the shelf.
    /// </summary>
    public virtual bool 読み込み(string fName, bool 反転, Form form)
    {
      if (用語集Count >= max用語集Count)
      {
        return false;
      }
      cBasic用語集 yg = new cBasic用語集(reps);
      bool answer;
      if (反転)
      {
        answer = yg.反転読み込み(fName, form);
      }
      else
      {
        answer = yg.読み込み(fName, form);
      }
      if (answer)
      {
        用語棚[用語集Count] = yg;
        用語集Count++;
      }
      lastFile = fName;
      current = yg;
      return answer;
    }

    /// <summary>
    /// Shifts later shelves up one slot and nulls the freed last slot, so the slots in use stay
    /// packed. current is cleared only when no shelf remains; otherwise it can still point at the
    /// removed glossary.
    /// </summary>
    public bool 本削除(int i)
    {
      if (i >= 用語集Count)
      {
        return false;
      }
      while (i < 用語集Count - 1)
      {
        用語棚[i] = 用語棚[i + 1];
        i++;
      }
      用語棚[用語集Count - 1] = null;
      用語集Count--;
      if (用語集Count == 0)
      {
        current = null;
      }
      return true;
    }

    /// <summary>
    /// Removes the first shelf whose saveFile equals fName, compared as ordinal strings.
    /// </summary>
    public bool 本削除(String fName)
    {
      if (用語集Count < 1)
      {
        return false;
      }
      int i = 0;
      for (; i < 用語集Count; i++)
      {
        if (用語棚[i].saveFile == fName)
        {
          break;
        }
      }
      if (i >= 用語集Count)
      {
        return false;
      }
      return 本削除(i);
    }

    /// <summary>
    /// Uses the same whole-list offsets as 検索.
    /// </summary>
    public override int indexOf(用語対 yg)
    {
      int totalLen = 0;
      for (int i = 0; i < 用語集Count; i++)
      {
        int answer = 用語棚[i].indexOf(yg);
        if (answer >= 0)
        {
          return answer + totalLen;
        }
        totalLen += 用語棚[i].Length;
      }
      return -1;
    }

  }

}
