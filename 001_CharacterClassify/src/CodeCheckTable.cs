namespace CharacterClassify {
    /// <summary>
    /// 文字種コードテーブル
    /// </summary>
    internal partial class CodeCheckTable {
        /// <summary>  中国語専用文字  </summary>
        internal const uint CHINESE_ONLY_CHARACTER  = 0x00000001;

        /// <summary>  日本語専用文字  </summary>
        internal const uint JAPANESE_ONLY_CHARACTER = 0x00000002;

        /// <summary>  韓国語専用文字  </summary>
        internal const uint KOREAN_ONLY_CHARACTER   = 0x00000004;

        /// <summary>  かな文字  </summary>
        internal const uint KANA_CHARACTER          = 0x01000000;

        /// <summary>  ハングル文字  </summary>
        internal const uint HANGUL_CHARACTER        = 0x02000000;

        /// <summary>  半角文字  </summary>
        internal const uint HALFWIDTH_CHARACTER     = 0x04000000;

        /// <summary>  半角かな文字  </summary>
        internal const uint HALFWIDTH_KANA_CHARACTER    = 
            HALFWIDTH_CHARACTER | KANA_CHARACTER;

        /// <summary>  半角ハングル文字  </summary>
        internal const uint HALFWIDTH_HANGUL_CHARACTER  = 
            HALFWIDTH_CHARACTER | HANGUL_CHARACTER; 

        /// <summary>  ASCII文字  </summary>
        internal const uint ASCII_CHARACTER         = 0x10000000;

        /// <summary>  全角文字  </summary>
        internal const uint FULLWIDTH_CHARACTER     = 0x80000000;

        /// <summary>  全角ascii文字  </summary>
        internal const uint FULLWIDTH_ASCCI_CHARACTER   = 
            FULLWIDTH_CHARACTER | ASCII_CHARACTER; 
    }
}
