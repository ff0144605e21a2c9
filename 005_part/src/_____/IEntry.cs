/*
 * Defines the search modes, ordered to match the search combo box, and bit flags that select which
 * parts of a pair are replaced.
 */
using System;

namespace 対訳ローダ {
    /// <summary>
    /// 検索モード。定数値の並びは検索コンボボックスの並びとリンクしています。
    /// </summary>
    public enum 検索モード {
        標準 = 0,
        ワイルドカード,
        正規表現,
        文末無視
    }

    /// <summary>
    /// 対訳の置き換え対象を表す定数。
    /// </summary>
    [Flags]
    public enum 対訳Target {
        原文 = 0x1,
        訳文 = 0x2,
        拡張 = 0x4
    }
}
