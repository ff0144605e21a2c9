namespace JamaicanInterfaces {
	/// <summary>
	/// 単語を切る処理。
	/// 形態素解析の技術が隠蔽されることになりました。
	/// </summary>
	public interface WordBreaker{
		/// <summary>
		/// 指定した文字ポジションに一番近くてマウスポインタにもっとも近い検索対象の
		/// 原語を切り取る
		/// </summary>
		/// <param name="原文"></param>
		/// <param name="文字カレット位置"></param>
		void Split(string 原文, int 文字カレット位置, int マウスカーソル位置, string ハイライト文字);
		/// <summary>
		/// ベーシックな单语切り分けのみ行います。インデックスを考えなければならないときはこちらで。
		/// </summary>
		/// <param name="原文"></param>
		void Split(string 原文);
		/// <summary>
		/// 本来的に使わない場所を除いて正規化します。
		/// ex.アルファベットの小文字
		/// metaWordsにおいてもmetaword.wordでの正規化を行います。
		/// wordsは別。
		/// </summary>
		void Normalize();
		/// <summary>
		/// 指定した文字ポジションに一番近い单语インデックスを指定した
		/// </summary>
		int 文字カレットのある単語のインデックス {
			get;
		}

		metaWord[] metaWords {
			get;
		}

		int サーチの対象となる最初の単語のインデックス {
			get;
		}

		int サーチの対象となる終わりの単語のインデックス {
			get;
		}

		/// <summary>
		/// Indexer over the split words, alongside metaWords.
		/// </summary>
		metaWord this [int index] {
			get;
		}

		string[] words{
			get;
		}
		void Clear();

		void Remove無視単語();

	}

}
