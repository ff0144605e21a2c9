/*
 * Walks an array of sentence pairs from a start index, wrapping round back to it, over the source
 * side, the translation side, or both in turn. The factory picks the walker from a flag value of
 * 対訳Target. The base class keeps the array, the start and the step count, and maps the step count
 * to a pair index. Each walker's Next skips null pairs and null texts, and Text reads or writes
 * the current side in place in the shared array.
 */
using System;

namespace 対訳ローダ
{
  /// <summary>
  /// 対訳IteratorCreator は, 対象から I対訳Iterator を生成するファクトリクラスです。
  /// </summary>
  public class 対訳IteratorCreator
  {
    /// <summary>
    /// I対訳Iterator のインスタンスを生成します。
    /// </summary>
    public static I対訳Iterator Create(対訳ファイラー.用語対[] sentences, int startIndex, 対訳Target target, 対訳Target startTarget)
    {
      // target is treated as flags: only 原文, 訳文 or both together give a walker, and any other
      // value gives null. startTarget is used only when both sides are asked for.
      switch (target)
      {
      case 対訳Target.原文:
        return new 原文Iterator(sentences, startIndex);
      case 対訳Target.訳文:
        return new 訳文Iterator(sentences, startIndex);
      case 対訳Target.原文 | 対訳Target.訳文:
        return new 原文と訳文Iterator(sentences, startIndex, startTarget);
      default:
        return null;
      }
    }
  }

  public abstract class 対訳IteratorBase : I対訳Iterator
  {
    protected readonly 対訳ファイラー.用語対[] sentences_;
    protected readonly int startIndex_;
    protected readonly int sentencesCount_;
    /// <summary>
    /// Steps taken from startIndex_; 0 means Next has not been called yet.
    /// </summary>
    protected int index_ = 0;

    protected 対訳IteratorBase(対訳ファイラー.用語対[] sentences, int startIndex)
    {
      sentences_ = sentences;
      startIndex_ = startIndex;
      sentencesCount_ = sentences_.Length;
    }

    public int Line
    {
      get { return (index_ + startIndex_) % sentencesCount_; }
    }

    public abstract 対訳Target OriginalTarget { get; }
    public abstract String Text { get; set; }
    public abstract 対訳Target Target { get; }
    public abstract bool FirstLine { get; }
    public abstract bool LastLine { get; }
    public abstract bool Next();

    public virtual 対訳Target FirstTarget
    {
      get { return Target; }
    }
  }

  public class 原文Iterator : 対訳IteratorBase
  {
    internal 原文Iterator(対訳ファイラー.用語対[] sentences, int startIndex) : base(sentences, startIndex)
    {
    }

    public override 対訳Target OriginalTarget
    {
      get { return 対訳Target.原文; }
    }
    public override String Text
    {
      get { return sentences_[Line].原語; }
      set { sentences_[Line].原語 = value; }
    }
    public override 対訳Target Target
    {
      get { return 対訳Target.原文; }
    }
    public override bool FirstLine
    {
      get { return index_ == 0; }
    }
    public override bool LastLine
    {
      get { return index_ == sentencesCount_; }
    }
    /// <summary>
    /// Steps first and tests afterwards, so the start line is reached last, at index_ ==
    /// sentencesCount_, and any further call returns false.
    /// </summary>
    public override bool Next()
    {
      while (index_ < sentencesCount_)
      {
        index_++;
        // The pair is checked for null before Text reads it.
        if (sentences_[this.Line] != null && this.Text != null)
        {
          return true;
        }
      }
      return false;
    }
  }

  public class 訳文Iterator : 対訳IteratorBase
  {
    internal 訳文Iterator(対訳ファイラー.用語対[] sentences, int startIndex) : base(sentences, startIndex)
    {
    }
    public override 対訳Target OriginalTarget
    {
      get { return 対訳Target.訳文; }
    }
    public override String Text
    {
      get { return sentences_[Line].訳語; }
      set { sentences_[Line].訳語 = value; }
    }
    public override 対訳Target Target
    {
      get { return 対訳Target.訳文; }
    }
    public override bool FirstLine
    {
      get { return index_ == 0; }
    }
    public override bool LastLine
    {
      get { return index_ == sentencesCount_; }
    }
    public override bool Next()
    {
      while (index_ < sentencesCount_)
      {
        index_++;
        if (sentences_[this.Line] != null && this.Text != null)
        {
          return true;
        }
      }
      return false;
    }
  }

  public class 原文と訳文Iterator : 対訳IteratorBase
  {
    private readonly 対訳Target startTarget_;
    private 対訳Target target_;

    internal 原文と訳文Iterator(対訳ファイラー.用語対[] sentences, int startIndex, 対訳Target target) : base(sentences, startIndex)
    {
      // Only a single side is a valid starting side, so the combined flag is rejected.
      if (target != 対訳Target.原文 && target != 対訳Target.訳文)
      {
        throw new ArgumentException("対象が原文でも訳文でもありません", "target");
      }
      target_ = target;
      startTarget_ = target;
    }

    public override 対訳Target OriginalTarget
    {
      get { return 対訳Target.原文 | 対訳Target.訳文; }
    }
    public override String Text
    {
      get
      {
        if (target_ == 対訳Target.原文)
        {
          return sentences_[Line].原語;
        }
        else if (target_ == 対訳Target.訳文)
        {
          return sentences_[Line].訳語;
        }
        else
        {
          return null;
        }
      }
      set
      {
        if (target_ == 対訳Target.原文)
        {
          sentences_[Line].原語 = value;
        }
        if (target_ == 対訳Target.訳文)
        {
          sentences_[Line].訳語 = value;
        }
      }
    }
    public override 対訳Target Target
    {
      get { return target_; }
    }
    public override 対訳Target FirstTarget
    {
      get { return startTarget_; }
    }
    public override bool FirstLine
    {
      get { return index_ == 0 && target_ == startTarget_; }
    }
    public override bool LastLine
    {
      get { return (index_ == sentencesCount_) && (target_ == startTarget_); }
    }
    /// <summary>
    /// Takes source and then translation on each pair, moving to the next pair after the
    /// translation. It stops when it is back at the starting pair and side, which are visited last.
    /// Example: 3 pairs, start 2 on 訳文, gives 原文 and 訳文 of 0, the same of 1, 原文 of 2, then 訳文 of 2,
    /// then false. Starting on 原文, the first call gives the same pair's 訳文.
    /// </summary>
    public override bool Next()
    {
      while(index_ != sentencesCount_ || target_ != startTarget_)
      {
        if (target_ == 対訳Target.原文)
        {
          target_ = 対訳Target.訳文;
        }
        else
        {
          target_ = 対訳Target.原文;
          index_++;
        }
        if (sentences_[this.Line] != null && this.Text != null)
        {
          return true;
        }
      }
      return false;
    }
  }
}
