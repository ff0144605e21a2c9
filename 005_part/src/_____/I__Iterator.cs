namespace 対訳ローダ
{
    /// <summary>
    /// 対訳を順次参照するための List Enumeratorっぽいオブジェクト
    /// </summary>
    public interface I対訳Iterator {
        /// <summary>
        /// 走査対象の変更対象を返します
        /// </summary>
        対訳Target OriginalTarget { get; }
        /// <summary>
        /// 走査対象の変更対象毎の対応テキストを取得、設定します
        /// </summary>
        string Text { get; set; }
        /// <summary>
        /// 走査対象の行番号（開始位置）を取り出します
        /// </summary>
        int Line { get; }
        /// <summary>
        /// 走査対象の変更対象を取得
        /// </summary>
        対訳Target Target { get; }
        /// <summary>
        /// 走査処理が先頭行にあるかどうか
        /// </summary>
        bool FirstLine { get; }
        /// <summary>
        /// 走査処理が最終行にあるかどうか
        /// </summary>
        bool LastLine { get; }
        /// <summary>
        /// 次の走査対象を設定する
        /// </summary>
        /// <returns>次の走査対象が存在するならtrue</returns>
        bool Next();
        /// <summary>
        /// 最初の走査対象を取得
        /// </summary>
        対訳Target FirstTarget { get; }
    }
}
