/*
 * Finds example sentences that resemble a selected span of a word-split sentence, and ranks them.
 * Evaluator maps the selection's character range onto a word range. For each candidate sentence it
 * tries every alignment of those words, measures runs of matching words to the left and right, and
 * keeps the best EvaluationInfoEx. It then writes a Level into the candidate's words around that
 * match. MultiEvaluator builds one Evaluator, drops candidate strings that fail a cheap substring
 * check, evaluates the rest and sorts the EvalPair results best first, reporting progress to a
 * callback that can cancel.
 */
using System;
using System.ComponentModel;

namespace 対訳ファイラー
{
  /// <summary>
  /// 文節の類似度の評価に使われるクラス
  /// </summary>
  public class Evaluator
  {
    #region 仕様上限界のスキップ語数
    /// <summary>
    /// Caps the mismatches allowed while scanning outward from a match. On the left it counts every
    /// mismatch; on the right it counts only consecutive ones, since a match resets it.
    /// </summary>
    const int MAX_SKIP = 3;
    #endregion

    #region フィールド
    /// <summary>
    /// Word-split selection sentence; in the partial-match case one of its words has its MetaWord
    /// text replaced by the selected substring.
    /// </summary>
    private readonly SentenceInfo targetSentence_;
    /// <summary>
    /// With lastIndex_, forms the half-open word range [startIndex_, lastIndex_) that candidates
    /// must match.
    /// </summary>
    private readonly int startIndex_;
    private readonly int lastIndex_;
    /// <summary>
    /// False only when the selection lies within a single word and is matched by substring rather
    /// than by MetaWord.IsSame.
    /// </summary>
    private readonly bool matchExact_;
    #endregion

    #region プロパティ
    public int StartIndex { get { return startIndex_; } }
    public int LastIndex { get { return lastIndex_; } }
    public int Length { get { return lastIndex_ - startIndex_; } }
    public SentenceInfo Sentences { get { return targetSentence_; } }
    public bool MatchExact { get { return matchExact_; } }
    #endregion

    #region コンストラクタ
    /// <summary>
    /// Maps the character span [start, start+length) onto the words it touches. Several covered
    /// words are matched exactly, and a span within one word is matched as a substring. An empty
    /// span, or one touching no word, falls back to a single nearby word not flagged
    /// IgnoreFirstTarget.
    /// </summary>
    public Evaluator(SentenceInfo targetSentence, int start, int length)
    {
      targetSentence_ = targetSentence;
      matchExact_ = true;
      // With no sentence, both indices stay 0 and the match stays exact.
      if (targetSentence == null) return;
      // start を含む起始インデックスを決める
      // 起始インデックス
      int i = 0;
      // Skips words ending at or before start; e.g. words (Start 0, Length 3) and (Start 4, Length
      // 6) with start 5 give startIndex_ 1.
      for (; i < targetSentence_.Count
            && targetSentence_[i].Start + targetSentence_[i].Length <= start;
        ++i) ;
      startIndex_ = i;
      // 終了インデックス
      for (; i < targetSentence_.Count
            && start + length > targetSentence_[i].Start;
        ++i) ;
      // The first word starting at or after start+length ends the range, so it is half-open.
      lastIndex_ = i;
      // かならずいずれか1つ以上を覆って終わる。
      if (length != 0 && Length != 0)
      {
        // Two or more covered words keep the exact word-by-word match.
        if (Length != 1)
          return;
        // 単語の一部しか採用されていないのを収める。
        WordInfo tw = targetSentence_[startIndex_];
        // The span starts before the word, so its leading part is cut and start lands on the
        // word's first character.
        if (start < tw.Start)
        {
          // 前を削る。
          length -= (tw.Start - start);
          start = tw.Start;
        }
        // The span runs past the word: for a word at Start 4, Length 6 and start 6, length 10,
        // length becomes 6-(6-4)=4, the word's last four characters.
        if (start + length > (tw.Start + tw.Length))
        {
          // 後を削る。
          length = tw.Length - (start - tw.Start);
        }
        // Any positive remainder, even the whole word, switches to substring matching, and the
        // selected text overwrites this word's MetaWord.word in the shared SentenceInfo.
        if (length > 0)
        {
          // 部分一致。
          matchExact_ = false;
          string newTargetString = targetSentence_.Sentence.Substring(start, length);
          targetSentence_[startIndex_].MetaWord.word = newTargetString; 
          return;
        }
      }
      // 最長単語を含む1文節を取る。
      int last = startIndex_;
      // Fallback: take the first word at or after startIndex_ that is not flagged
      // IgnoreFirstTarget.
      for (; last < targetSentence_.Count 
            && targetSentence_[last].IgnoreFirstTarget; 
        ++last) ;
      // If none lies ahead, search backward from just before startIndex_, and use word 0 if every
      // word is flagged or the sentence is empty.
      if (last == targetSentence_.Count)
      {
        last = startIndex_ - 1;
        for (;last >= 0 && targetSentence_[last].IgnoreFirstTarget;
          --last) ;
        if (last == -1)
          last = 0;
      }
      startIndex_ = last;
      // The fallback range is always exactly one word.
      lastIndex_ = startIndex_ + 1;
    }
    #endregion

    #region メソッド
    /// <summary>
    /// ２つの単語の部分文字列が等価とみなせるかを判定する。
    /// </summary>
    /// <param name="lhs">ひとつめの文字列。</param>
    /// <param name="rhs">ふたつめの文字列。</param>
    /// <returns>等価とみなせる場合は <c>true</c>。</returns>
    static private bool IsEqual(WordInfo lhs, WordInfo rhs)
    {
      // Exact equality is delegated entirely to MetaWord.IsSame.
      return lhs.MetaWord.IsSame(rhs.MetaWord);
    }

    /// <summary>
    /// Slides the selected words over each position i of the candidate. Wherever all Length words
    /// match, it measures context runs for two left and two right offsets and keeps the greatest of
    /// the four combinations. Returns null when no position matches; otherwise it writes Level
    /// values into the candidate's words around the best match.
    /// </summary>
    public EvaluationInfoEx Evaluate(SentenceInfo sentence)
    {
      EvaluationInfoEx result = null;
      // Positions run from 0 to Count-Length, so the window never passes the end, and a candidate
      // shorter than the selection gives no iteration.
      for (int i = 0; i < sentence.Count - Length + 1; ++i)
      {
        // 選択範囲と一致しているかどうかを判定
        int j;
        string target;
        string src;
        for (j = 0; j < Length; ++j)
        {
          if (matchExact_)
          {
            if (!IsEqual(targetSentence_[startIndex_ + j], sentence[i + j]))
              break;
          }
          else
          {
            // inexact match
            target = sentence.Sentence.Substring(sentence[i + j].Start, sentence[i + j].Length);
            // In inexact mode the candidate word must contain the selected text, compared
            // case-insensitively by upper-casing both sides.
            src = targetSentence_[startIndex_ + j].Text.ToUpper();
            if (0 > target.ToUpper().IndexOf(src))
              break;
          }
        }
        // 一致している候補について評価を行う。
        if (j == Length)
        {
          // Index d (0 or 1) is the number of target words just outside the selection skipped
          // before comparing; with d=1 the run list starts with a 0 placeholder.
          int[][] left = new int[2][];
          int[][] right = new int[2][];
          for (int d = 0; d < left.Length; ++d)
          {
            int w = 0;
            int skip = 0;
            System.Collections.ArrayList list = new System.Collections.ArrayList();
            for (int x = 0; x < d; ++x)
              list.Add((int)0);
            // Walks left through both sentences in step; w counts the current run of equal words.
            for (int k = i - 1, l = startIndex_ - d - 1;
              k >= 0 && l >= 0 && skip < MAX_SKIP;
              --k, --l)
            {
              // For an ignored candidate word, ++l cancels the loop's --l so only k moves; the
              // next branch does the same for the target.
              if (sentence[k].Ignore)
              {
                ++l;
                continue;
              }
              if (targetSentence_[l].Ignore)
              {
                ++k;
                continue;
              }
              if (IsEqual(sentence[k], targetSentence_[l]))
              {
                ++w;
              }
              else
              {
                // A mismatch closes the run, counts a skip and holds l, so the extra candidate
                // word is passed over. With d=1, target P Q [sel] and candidate P Q [match], Q
                // against P fails giving [0,0], then P matches, giving the final list [0,0,1];
                // with d=0 the list is [2].
                list.Add(w);
                w = 0;
                ++skip;
                ++l;
              }
            }
            list.Add(w);
            left[d] = new int[list.Count];
            list.CopyTo(left[d]);
            w = 0;
            skip = 0;
            list = new System.Collections.ArrayList();
            for (int x = 0; x < d; ++x)
              list.Add((int)0);
            // Mirrors the left scan, starting after the window and after d skipped target words.
            for (int k = i + Length, l = startIndex_ + Length + d;
              k < sentence.Count 
              && l < targetSentence_.Count 
              && skip < MAX_SKIP;
              ++k, ++l)
            {
              if (sentence[k].Ignore)
              {
                --l;
                continue;
              }
              if (targetSentence_[l].Ignore)
              {
                --k;
                continue;
              }
              if (IsEqual(sentence[k], targetSentence_[l]))
              {
                ++w;
                skip = 0;
              }
              else
              {
                list.Add(w);
                w = 0;
                ++skip;
                --l;
              }
            }
            list.Add(w);
            right[d] = new int[list.Count];
            list.CopyTo(right[d]);
          }
          for (int d = 0; d < left.Length; ++d)
            for (int x = 0; x < right.Length; ++x)
            {
              // The skip flags record whether each list began with the placeholder; i is the
              // window start in the candidate.
              EvaluationInfoEx eval = new EvaluationInfoEx(left[d], (d != 0), right[x], (x != 0), i);
              // Keeps the greater evaluation by the comparison operator of the evaluation types.
              if (result < eval)
                result = eval;
            }
        }
      }
      // Matched words get Level 0, words in the n-th context run outward get n+1, and ignored
      // words get -1.
      if (result != null)
      {
        int loop;
        int index = result.Index - 1;
        // Starts at run 1 when Left.Skip, so the placeholder is not used. Each --index in the loop
        // header passes over the one mismatched word between runs, leaving its Level unchanged.
        for (int i = (result.Left.Skip) ? 1 : 0; i < result.Count && index >= 0; --index, ++i)
        {
          loop = result.Left[i];
          while (loop > 0 && index >= 0)
          {
            if (sentence[index].Ignore)
              sentence[index--].Level = -1;
            else
            {
              sentence[index--].Level = i + 1;
              --loop;
            }           
          }
          // Ignored words after a run also get -1 before the next gap.
          while(index >= 0 && sentence[index].Ignore)
            sentence[index--].Level = -1;
        }
        // The window words themselves are the match.
        for (int i = 0; i < Length; ++i)
          sentence[result.Index + i].Level = 0;
        index = result.Index + Length;
        // The same marking, running rightward from the end of the window.
        for (int i = (result.Right.Skip) ? 1 : 0; i < result.Count && index < sentence.Count; ++index, ++i)
        {
          loop = result.Right[i];

          while (loop > 0 && index < sentence.Count)
          {
            if (sentence[index].Ignore)
              sentence[index++].Level = -1;
            else
            {
              sentence[index++].Level = i + 1;
              --loop;
            }           
          }
          while (index < sentence.Count && sentence[index].Ignore)
            sentence[index++].Level = -1;
        }
      }
      return result;
    }
    #endregion
  }

  /// <summary>
  /// Adds to the base evaluation the candidate word position where the matched window starts;
  /// Evaluate uses it to place Level values.
  /// </summary>
  public class EvaluationInfoEx : EvaluationInfo
  {
    private readonly int index_;
    public int Index { get { return index_; } }

    public EvaluationInfoEx(int[] left, bool leftSkip, int[] right, bool rightSkip, int index)
      : base(left, leftSkip, right, rightSkip)
    {
      index_ = index;
    }

    public EvaluationInfoEx(int[] left, int[] right, int index)
      :base(left, right)
    {
      index_ = index;
    }
  }

  /// <summary>
  /// Progress for the MultiEvaluator loop: Index is the candidate being processed and Length the
  /// total, and setting Cancel stops the loop.
  /// </summary>
  public class EvaluationEventArgs : CancelEventArgs
  {
    private int index_;
    private int length_;
    public int Index { get { return index_; } }
    public int Length { get { return length_; } }
    public EvaluationEventArgs(int index, int length, bool cancel)
      :base(cancel)
    {
      index_ = index;
      length_ = length;
    }
    public EvaluationEventArgs(int index, int length)
    {
      index_ = index;
      length_ = length;
    }
  }

  /// <summary>
  /// 複数文でのEvaluationを行うクラスです
  /// </summary>
  public class MultiEvaluator
  {
    #region EvalPair組み込みクラス
    /// <summary>
    /// コレクション。
    /// Sentence : 対象文
    /// Eval : Evaluation
    /// </summary>
    public class EvalPair : IComparable
    {
      private readonly SentenceInfo sentence_;
      /// <summary>
      /// 対象文
      /// </summary>
      public SentenceInfo Sentence { get { return sentence_; } }
      private readonly EvaluationInfoEx eval_;
      /// <summary>
      /// 評価値
      /// </summary>
      public EvaluationInfoEx Eval { get { return eval_; } }

      private readonly int index_;
      public int Index { get { return index_; } }

      public EvalPair(SentenceInfo sentence, EvaluationInfoEx eval, int index)
      {
        sentence_ = sentence;
        eval_ = eval;
        index_ = index;
      }
      /// <summary>
      /// Orders by evaluation; on a tie, the lower candidate index compares greater, e.g. indices 2
      /// and 5 give +1, so after sorting and reversing, index 2 comes first.
      /// </summary>
      public int CompareTo(object o)
      {
        EvalPair e = o as EvalPair;
        int result = eval_.CompareTo(ReferenceEquals(e, null) ? null : e.Eval);
        if (result != 0)
          return result;
        else
          return -index_.CompareTo(e.Index);
      }
      /// <summary>
      /// Equals and GetHashCode use only the evaluation, while == and the ordering operators also
      /// compare Index through CompareTo.
      /// </summary>
      public override bool Equals(object o)
      {
        EvalPair e = o as EvalPair;
        return eval_.Equals(ReferenceEquals(e, null) ? null : e.Eval);
      }
      public override int GetHashCode()
      {
        return eval_.GetHashCode();
      }

      static public bool operator ==(EvalPair lhs, EvalPair rhs)
      {
        // Null equals only null.
        if (ReferenceEquals(lhs, null))
          return ReferenceEquals(rhs, null);
        return lhs.CompareTo(rhs) == 0;
      }
      static public bool operator !=(EvalPair lhs, EvalPair rhs)
      {
        return !(lhs == rhs);
      }
      static public bool operator <(EvalPair lhs, EvalPair rhs)
      {
        // Uses the overloaded ==, so a null left side is less than any non-null right side.
        if (lhs == null)
          return rhs != null;
        return lhs.CompareTo(rhs) < 0;
      }
      static public bool operator >(EvalPair lhs, EvalPair rhs)
      {
        return rhs < lhs;
      }
      static public bool operator <=(EvalPair lhs, EvalPair rhs)
      {
        return !(lhs > rhs);
      }
      static public bool operator >=(EvalPair lhs, EvalPair rhs)
      {
        return !(lhs < rhs);
      }
    }
    #endregion

    #region フィールド
    private EvalPair[] evals_;
    private readonly Evaluator evaluator_;
    /// <summary>
    /// 評価結果
    /// </summary>
    public EvalPair[] Evals { get { return evals_; } }
    /// <summary>
    /// 評価結果
    /// </summary>
    /// <param name="index">インデックス</param>
    /// <returns></returns>
    public EvalPair this[int index]
    {
      get
      {
        // Out-of-range indexes give null instead of throwing, as does any index when construction
        // produced no results.
        if (0 <= index && index < Count)
          return evals_[index];
        else return null;
      }
    }
    public int Count
    {
      get
      {
        if (evals_ != null)
          return evals_.Length;
        return 0;
      }
    }
    public Evaluator evaluator { get { return evaluator_; } }
    #endregion

    #region コンストラクタ
    /// <summary>
    /// 対訳例文集中の選択範囲に類似した文を求めます。
    /// </summary>
    /// <param name="wb">文節分割にしようするWordBreaker</param>
    /// <param name="target">対訳例文集全体の文字列</param>
    /// <param name="start">選択範囲の最初の位置</param>
    /// <param name="length">選択範囲の長さ</param>
    /// <param name="sentences">対訳例文集の種文列</param>
    /// <param name="ignores">無視する種文列</param>
    public MultiEvaluator(JamaicanInterfaces.WordBreaker wb, string target, int start, int length, string[] sentences 
      , string[] ignores, EvaluationCallBackHandler handler)
    {
      // wb is cleared before each SentenceInfo it splits, both here and for every candidate.
      wb.Clear();
      // 選択文節の評価者を準備
      evaluator_ = new Evaluator(new SentenceInfo(target, wb, ignores), start, length);
      // If the selection yields no words, the evaluator and results both stay null, so Count is 0.
      if (evaluator_.Sentences.MetaWord == null || evaluator_.Sentences.Count == 0)
      {
        // 選択範囲から文節を作ることができなかった。
        evaluator_ = null;
        evals_ = null;
        return;
      }
      System.Collections.ArrayList list = new System.Collections.ArrayList(sentences.Length);
      // Builds one prefilter string per selected word.
      string[] textWords = new string[evaluator_.Length];
      string txt = evaluator_.Sentences.Sentence.ToUpper();
      for (int i = 0; i < evaluator_.Length; ++i)
      {
        WordInfo wi = evaluator_.Sentences[evaluator_.StartIndex + i];
        if (evaluator_.MatchExact)
        {
          string tmp = txt.Substring(wi.Start, wi.Length);
          // Exact words of four or more characters drop their last three, e.g. WALKING to WALK, so
          // WALKS also passes the prefilter; shorter words stay whole.
          if (tmp.Length < 4)
          {
            textWords[i] = tmp;
          }
          else
          {
            textWords[i] = tmp.Substring(0, tmp.Length - 3);
          }
        }
        else
        {
          // A partial match uses the word's Text, the same value Evaluate searches for.
          textWords[i] = wi.Text.ToUpper();
        }
      }

      for (int i = 0; i < sentences.Length; ++i)
      {
        if (handler != null)
        {
          EvaluationEventArgs e = new EvaluationEventArgs(i, sentences.Length);
          handler(e);
          // Cancel breaks out of the loop; candidates already evaluated are still kept and sorted.
          if (e.Cancel)
            break;
        }
        // The two literal marker entries below are skipped before any splitting.
        wb.Clear();
        // 評価者に文を評価させて作ったEvaluationInfoを保存
        if (sentences[i] == "[タブ]" || sentences[i] == "[改行]")
          continue;
        // Each prefilter word must appear in the uppercased candidate in selection order, each
        // search starting where the previous hit began; one miss skips splitting and Evaluate.
        int index = 0;
        string src = sentences[i].ToUpper();
        // 事前にwordが含まれているかどうかを確認
        for (int j = 0; j < textWords.Length; j++)
          if ((index = src.IndexOf(textWords[j], index)) == -1)
            break;
        if (index == -1)
          continue;

        // Evaluate writes Level values into the words of info, which the EvalPair keeps.
        SentenceInfo info = new SentenceInfo(sentences[i], wb, ignores);
        EvaluationInfoEx eval = evaluator_.Evaluate(info);
        if (eval == null)
          continue;
        list.Add(new EvalPair(info, eval, i));
      }
      evals_ = new EvalPair[list.Count];
      list.CopyTo(evals_);
      // An ascending sort followed by Reverse leaves the best evaluation first.
      System.Array.Sort(evals_);
      System.Array.Reverse(evals_);
    }
    #endregion
  }
}
