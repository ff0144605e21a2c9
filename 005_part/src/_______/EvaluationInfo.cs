using System;

namespace 対訳ファイラー
{
  /// <summary>
  /// 選択語の左右で一致した文脈語の連続数（添字 0 が選択語のとなり）と、その評価順序
  /// </summary>
  public class EvaluationInfo : IComparable
  {
    public class Side
    {
      private readonly int[] runs_;
      private readonly bool skip_;
      public bool Skip { get { return skip_; } }
      public int Length { get { return runs_.Length; } }
      /// <summary>
      /// An index past the end reads as 0, so sides of different lengths compare without bounds
      /// checks.
      /// </summary>
      public int this[int i] { get { return (i < runs_.Length) ? runs_[i] : 0; } }
      public Side(int[] runs, bool skip)
      {
        runs_ = runs ?? new int[0];
        skip_ = skip;
      }
    }

    private readonly Side left_;
    private readonly Side right_;
    public Side Left { get { return left_; } }
    public Side Right { get { return right_; } }
    public int Count { get { return Math.Max(left_.Length, right_.Length); } }

    public EvaluationInfo(int[] left, bool leftSkip, int[] right, bool rightSkip)
    {
      left_ = new Side(left, leftSkip);
      right_ = new Side(right, rightSkip);
    }

    public EvaluationInfo(int[] left, int[] right)
      : this(left, false, right, false)
    {
    }

    /// <summary>
    /// 選択語に近い連続ほど重く比べ、同じならスキップのない方を上とする。null は最低。
    /// </summary>
    public int CompareTo(object o)
    {
      EvaluationInfo e = o as EvaluationInfo;
      // Anything that is not an EvaluationInfo, null included, ranks below this one.
      if (ReferenceEquals(e, null))
        return 1;
      int count = Math.Max(Count, e.Count);
      for (int i = 0; i < count; ++i)
      {
        // Sums are compared index by index and the first difference decides, so runs next to the
        // selected word dominate. For example, {3} beats {2,5}.
        int result = (Left[i] + Right[i]).CompareTo(e.Left[i] + e.Right[i]);
        if (result != 0)
          return result;
      }
      int skip = (Left.Skip ? 1 : 0) + (Right.Skip ? 1 : 0);
      int eskip = (e.Left.Skip ? 1 : 0) + (e.Right.Skip ? 1 : 0);
      // The operands are swapped so that fewer skipped sides rank higher.
      return eskip.CompareTo(skip);
    }

    public override bool Equals(object o)
    {
      // Equality includes the skip flags, not only the run sums.
      return CompareTo(o) == 0;
    }

    public override int GetHashCode()
    {
      int h = 0;
      for (int i = 0; i < Count; ++i)
        h = h * 31 + Left[i] + Right[i];
      return h;
    }

    static public bool operator <(EvaluationInfo lhs, EvaluationInfo rhs)
    {
      // A null left side is less than any non-null right side; null < null is false.
      if (ReferenceEquals(lhs, null))
        return !ReferenceEquals(rhs, null);
      return lhs.CompareTo(rhs) < 0;
    }

    static public bool operator >(EvaluationInfo lhs, EvaluationInfo rhs)
    {
      return rhs < lhs;
    }
  }
}
