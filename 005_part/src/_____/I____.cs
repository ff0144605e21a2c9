/*
 * Declares a search-and-replace contract: search and replace calls plus the mode, case setting and
 * search string they use.
 */
namespace 対訳ローダ {
    public interface I検索置換 {
        検索結果 Search(string str);
        検索結果 Search();
        string Replace(string target);
        string Text { get; }
        void Clear();
        検索モード Mode { get; }
        string 検索文字列 { get; }
        bool IgnoreCase { get; }
        int Adjust { get; }
    }

}
