/*
 * Declares a contract for testing whether a chunk matches a sentence at or after a position.
 */
namespace 対訳ファイラー {
    public interface チャンク比較 {
        bool チャンクの一致(string 文, int 開始位置, string チャンク);
        int 一致する位置(string 文, string チャンク);
        int 一致する位置(string 文, string チャンク, int 開始位置);
    }
}
