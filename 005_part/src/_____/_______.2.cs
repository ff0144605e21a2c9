/*
 * Collects the sentence pairs whose source contains the source of any word pair, using
 * inflection-aware matching. Both setters must be called before 抽出. A sentence is added once for
 * each word it contains, so it can appear several times in the result.
 */
using WordHash;

namespace 対訳ローダ 
{
	public class 単語を含む文章
	{
    protected 対訳ファイラー.用語対[] 単語集;
    protected 対訳ファイラー.用語対[] 文集;

    protected 対訳ファイラー.英語の語尾変化比較 Ematch;
      
		public 単語を含む文章()
		{
			Ematch = new 対訳ファイラー.英語の語尾変化比較();
		}

    public virtual void 単語集設定(対訳ファイラー.用語対[] x単語集)
    {
      単語集 = x単語集;
    }

    public virtual void 文集設定(対訳ファイラー.用語対[] x文集)
    {
      文集 = x文集;
    }

    public virtual 対訳ファイラー.用語対[] 抽出()
    {
      cGenericQ Q = new cGenericQ();

      int u;
      int s;
      for (u = 0; u < 文集.Length; u++)
      {
        for (s = 0; s < 単語集.Length; s++)
        {
          if (Ematch.一致する位置(文集[u].原語, 単語集[s].原語) >= 0)
          {
            Q.Enqueue(文集[u]);
          }
        }
      }
      対訳ファイラー.用語対[] ans = new 対訳ファイラー.用語対[Q.Count];
      for (int i = 0; i < Q.Count; i++)
      {
        ans[i] = (対訳ファイラー.用語対)Q.getQ(i);
      }
      return ans;
    }
	}
}
