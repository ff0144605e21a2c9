/*
 * Lets the user step through a term dictionary, find pairs the detector `imperf` flags as
 * incomplete against a reference, and then delete those pairs, export them or replace them. The
 * reference is either the same dictionary (`selfCheck`) or a tab-separated file loaded into a
 * reusable comparison dictionary (`otherCheck`). Each search runs the detector and then `不一致情報表示`,
 * which reads `imperf.x` (an index into `yg`) and `imperf.y` (an index into `myRef`). It shows
 * both pairs and caches them in `Atan` and `Btan`. Every button handler works on those positions,
 * may append the pairs to a chunk file, edits a dictionary, and then searches again.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using 対訳ファイラー;
using 対訳ローダ;
using System.IO;
using JamaicanInterfaces;

namespace lantatia
{
    /// <summary>
    /// Keeps no state of its own beyond these fields; the constructor must receive every control
    /// non-null, because it sets handlers and texts on them directly.
    /// </summary>
    public class 辞書Tool
    {
        public Button imperfNext;	// 次の不全を検出
        public Button imperfA;	// Ａ側から授受1
        public Button importB;	// Ｂ側から授受1
        public Button imperfAB;	// ＡＢ両側から不全送り

        public Button self;
        public Button other;

        public Label srcA;
        public Label srcB;
        public Label dstA;
        public Label dstB;
        public Label refFile;	// 参照するファイルを表示
        public Label graveName;   // 使用する不全チャンク名
        public Label OriginFileA;
        public Label OriginFileB;

        public Button DelChunkA;
        public Button DelChunkB;

        /// <summary>
        /// Path of the file that `imperfAB` appends pairs to; null or empty turns writing off, but
        /// deletion still happens.
        /// </summary>
        protected String 臨時不全チャンク;
        /// <summary>
        /// Path of the file that `imperfA` and `importB` append pairs to, with the same
        /// null-or-empty rule.
        /// </summary>
        protected String 臨時同類チャンク;
        //
        #region 変数
        OpenFileDialog openFileDialog1;
        /// <summary>
        /// Pairs at `imperf.x` in `yg` and `imperf.y` in `myRef`, refreshed by each display and
        /// each handler; `DelChunkB` relies on `Btan` from the last display.
        /// </summary>
        protected 用語対 Atan;
        protected 用語対 Btan;
        protected c拡張用語集 yg;	// 自分＝対象辞書
        protected c拡張用語集 myRef;	// 外部参照ファイル
        protected c不全チャンク検出 imperf; // 不全チャンク検出オブジェクト
        protected c拡張用語集 比較辞書;	// 比較用に読み込んだファイルを一時的に格納する

        /// <summary>
        /// Label shown only while the detector runs.
        /// </summary>
        protected Label 検索中表示;
        #endregion     
        //
        #region 初期化
        // コンストラクタ
        public 辞書Tool(Label xsrcA,
            Label xsrcB,
            Label xdstA,
            Label xdstB, Label xrefFile,
            Button ximperfNext, Button ximperfA, Button ximportB, Button ximperfAB,
            OpenFileDialog xopenFileDialog1, Label x検索中表示,
            Label xgraveName, Label xOriginFileA, Label xOriginFileB,
            Button xDelChunkA, Button xDelChunkB,
            Reps reps
            )
        {
            imperfNext = ximperfNext;
            imperfA = ximperfA;
            importB = ximportB;
            imperfAB = ximperfAB;
            graveName = xgraveName;
            OriginFileA = xOriginFileA;
            DelChunkA = xDelChunkA;
            OriginFileB = xOriginFileB;
            DelChunkB = xDelChunkB;

            srcA = xsrcA;
            srcB = xsrcB;
            dstA = xdstA;
            dstB = xdstB;
            this.openFileDialog1 = xopenFileDialog1;
            refFile = xrefFile;

            検索中表示 = x検索中表示;

            // Each button gets one handler here, so the object must be built once per set of
            // buttons or clicks will run twice.
            imperfA.Click += new EventHandler(imperfA_Click);
            importB.Click += new EventHandler(importB_Click);
            imperfNext.Click += new EventHandler(next_Click);
            imperfAB.Click += new EventHandler(imperfAB_Click);
            DelChunkA.Click += new EventHandler(this.DelChunkA_Click);
            DelChunkB.Click += new EventHandler(this.DelChunkB_Click);

            // The comparison dictionary is created once and reused; `otherCheck` clears and
            // reloads it rather than replacing it.
            imperf = new c不全チャンク検出();
            比較辞書 = new c拡張用語集(reps);

            // Starts with the buttons visible and no chunk file, so `graveName` is blank until a
            // path is set through `不全ファイル`.
            検索中の表示おわり();
            臨時不全チャンク = null;
            臨時同類チャンク = null;
            graveName.Text = 臨時不全チャンク;
        }
        #endregion	// 初期化
        //
        #region 不全検出
        //
        // 不全データの検出
        // 検出結果に依存した現記号の表示も行う
        private void 検索中の表示()
        {
            // The chunk path is copied to the label at each search, so a path set through the
            // property shows up on the next search.
            graveName.Text = 臨時不全チャンク;
            imperfNext.Visible = imperfA.Visible = imperfAB.Visible = importB.Visible = false;
            検索中表示.Visible = true;

            // `Update` repaints at once; the search runs on the UI thread, and without this call
            // the hidden buttons and label change would not appear until it ends.
            検索中表示.Update();
        }
        private void 検索中の表示おわり()
        {
            imperfNext.Visible = imperfA.Visible = imperfAB.Visible = importB.Visible = true;
            検索中表示.Visible = false;
        }
        private void 次の不全検出()
        {
            // There is nothing to search without a dictionary or with an empty one; the display is
            // left as it was.
            if (yg == null) return;
            if (yg.Count <= 0) return;

            検索中の表示();
            // The detector keeps its own position and leaves its result in `x`, `y` and
            // `atTheEnd`, which `不一致情報表示` reads next.
            imperf.次の不全検出();
            検索中の表示おわり();

            不一致情報表示();
        }
        #endregion	// 不全検出
        //
        #region 不全送り
        // 不全チャンク送り
        public string 不全ファイル
        {
            get { return this.臨時不全チャンク; }
            set { this.臨時不全チャンク = value; }
        }
        public string 同類ファイル
        {
            get { return this.臨時同類チャンク; }
            set { this.臨時同類チャンク = value; }
        }
        private bool 臨時不全チャンク送り(用語対 yog)
        {
            // With no file name set, pairs are not written and the caller still goes on to delete
            // them. A file that cannot be written is reported, and false keeps the pairs.
            if (臨時不全チャンク == null || 臨時不全チャンク == "") return true;
            //
            StreamWriter fp = null;
            try
            {
                // The file is opened in append mode with the system default encoding and closed
                // after each pair, so each call adds exactly one line.
                fp = new StreamWriter(臨時不全チャンク, true, Encoding.Default);
                // The extension field is written as a third tab-separated column only when it is
                // non-empty: `原語` "a", `訳語` "b", `拡張` "" gives "a\tb".
                if (yog.拡張 != null && yog.拡張 != "")
                {
                    fp.WriteLine(
                        yog.原語 + "\t" +
                        yog.訳語 + "\t" +
                        yog.拡張
                        );
                }
                else
                    fp.WriteLine(
                        yog.原語 + "\t" +
                        yog.訳語
                        );
            }
            catch (System.Exception e)
            {
                // ﾌｧｲﾙを開くのに失敗したとき
                MessageBox.Show(臨時不全チャンク + "\nに書き出せませんでした。", "TraTool", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                // ﾌｧｲﾙを閉じる
                if (fp != null) fp.Close();
            }
            return true;
        }
        /// <summary>
        /// Mirrors `臨時不全チャンク送り` but writes to the same-kind chunk path; it likewise returns true
        /// without writing when no path is set.
        /// </summary>
        private bool 臨時同類チャンク送り(用語対 yog)
        {
            if (臨時同類チャンク == null || 臨時同類チャンク == "") return true;
            //
            StreamWriter fp = null;
            try
            {
                fp = new StreamWriter(臨時同類チャンク, true, Encoding.Default);
                if (yog.拡張 != null && yog.拡張 != "")
                {
                    fp.WriteLine(
                        yog.原語 + "\t" + yog.訳語 + "\t" + yog.拡張
                        );
                }
                else
                    fp.WriteLine(
                        yog.原語 + "\t" + yog.訳語
                        );
            }
            catch (System.Exception e)
            {
                // ﾌｧｲﾙを開くのに失敗したとき
                MessageBox.Show(臨時同類チャンク + "\nに書き出せませんでした。", "TraTool", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                // ﾌｧｲﾙを閉じる
                if (fp != null) fp.Close();
            }
            return true;
        }
        #endregion	// 不全送り
        //
        #region 不一致情報の表示

        public void 不一致情報表示()
        {
            // yg未だ無い
            if (yg == null) return;
            // ボタンをまずあきらめる
            this.imperfAB.Enabled =
                this.DelChunkA.Enabled =
                this.imperfA.Enabled =
                this.DelChunkB.Enabled =
                this.importB.Enabled = false;
            // ファイルの終わり
            if (imperf.atTheEnd)
            {
                // At the end of the file every button stays disabled and the detector is cleared.
                this.srcA.Text = this.srcB.Text = "ファイルの終わりに達しました";
                this.dstA.Text = this.dstB.Text = "ファイルの終わりに達しました";
                imperf.クリア();
                return;
            }
            // 不全関連なし
            if (imperf.x < 0)
            {
                // A negative `x` means no incomplete pair was found; buttons stay disabled and the
                // button labels go back to their neutral texts.
                this.srcA.Text = this.srcB.Text = "該当なし";
                this.dstA.Text = this.dstB.Text = "";
                this.imperfA.Text = "Ａを不全辞書送り↓";
                this.importB.Text = "Ｂを不全辞書送り↓";
                return;
            }
            // ボタンがよみがえる
            this.imperfAB.Enabled =
                this.DelChunkA.Enabled =
                this.imperfA.Enabled =
                        this.DelChunkB.Enabled =
                        this.importB.Enabled = true;
            // 検出された不全を表示する
            this.srcA.Text = yg.get用語対(imperf.x).原語;
            this.dstA.Text = yg.get用語対(imperf.x).訳語;
            this.srcB.Text = myRef.get用語対(imperf.y).原語;
            this.dstB.Text = myRef.get用語対(imperf.y).訳語;

            this.imperfA.Text = "Ａ「" + yg.get用語対(imperf.x).訳語 + "」を同類辞書送り↓";
            this.DelChunkA.Text = "Ａ「" + yg.get用語対(imperf.x).訳語 + "」を削除";
            this.DelChunkB.Text = "Ｂ「" + myRef.get用語対(imperf.y).訳語 + "」を削除";
            // Reference equality tells self-check from comparison. In self-check, B is removed;
            // otherwise B's pair overwrites A, and the labels say which.
            if (yg == myRef)
            {
                this.importB.Text = "Ｂ「" + myRef.get用語対(imperf.y).訳語 + "」を同類辞書送り↓";
                this.imperfAB.Text = "↓ＡＢ両方とも不全チャンク送り↓";
            }
            else
            {
                this.importB.Text = "Ｂ「" + myRef.get用語対(imperf.y).訳語 + "」を取り込む↑";
                this.imperfAB.Text = "↓Ａを不全チャンク送り　Ｂを取り込む↑";
            }

            // The origin file name is updated only when a sub-dictionary is found; otherwise the
            // label keeps its earlier text.
            cBasic用語集 bs = yg.get用語集(imperf.x);
            if (bs != null)
                OriginFileA.Text = Path.GetFileNameWithoutExtension(bs.saveFile);

            bs = myRef.get用語集(imperf.y);
            if (bs != null)
                OriginFileB.Text = Path.GetFileNameWithoutExtension(bs.saveFile);

            Atan = yg.get用語対(imperf.x);
            Btan = myRef.get用語対(imperf.y);

        }
        #endregion	// 不一致情報の表示
        //
        #region 辞書のセットなど
        public void selfCheck(c拡張用語集 xyg)
        {
            this.yg = xyg;
            // Self-check compares the dictionary with itself; the detector gets null as the second
            // dictionary, and the file label is blanked.
            myRef = this.yg;	// 自分の辞書が相手の辞書になる
            refFile.Text = "";
            refFile.BackColor = System.Drawing.Color.Empty;
            refFile.Update();
            imperf.クリア();
            imperf.用語集設定(this.yg, null);

            次の不全検出();
        }
        public void otherCheck(c拡張用語集 xyg)
        {
            this.yg = xyg;
            openFileDialog1.Title = "原稿読み込み";
            openFileDialog1.Filter = "tsv files (*.tsv;*.txt)|*.tsv;*.txt|All files (*.*)|*.*";

            // A cancel keeps the earlier comparison dictionary, which the detector still uses.
            if (DialogResult.Cancel == this.openFileDialog1.ShowDialog())
                return;
            // The comparison dictionary is cleared only after the user confirms a file.
            比較辞書.クリア();
            string path = this.openFileDialog1.FileName;
            if (path == null) return;
            refFile.Text = path;
            refFile.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            refFile.Update();
            比較辞書.読み込み(path, false);
            myRef = 比較辞書;
            // From here on, searches compare `yg` against the loaded file until another check is
            // started.
            imperf.用語集設定(this.yg, myRef);

            次の不全検出();
        }
        #endregion	// dicに関係する作業
        //
        #region ボタンイベント
        private void next_Click(object sender, System.EventArgs e)
        {
            if (yg == null) return;
            次の不全検出();
        }

        private void imperfA_Click(object sender, System.EventArgs e)
        {
            if (yg == null) return;
            if (imperf.x < 0) return;

            if (imperf.x < 0) return;
            // The pairs are read again from the current indices rather than taken from the cache.
            Atan = yg.get用語対(imperf.x);
            Btan = myRef.get用語対(imperf.y);
            // `||` short-circuits: if A cannot be written, B is not written and nothing is
            // deleted; if B fails, A's line is already appended but A stays in the dictionary.
            if (!臨時同類チャンク送り(Atan) || !臨時同類チャンク送り(Btan)) return;

            // A is removed from `yg` by finding its index by value, after both writes succeed.
            int x = yg.indexOf(Atan);
            yg.削除(x);
            次の不全検出();
        }

        private void importB_Click(object sender, System.EventArgs e)
        {
            if (yg == null) return;
            if (imperf.x < 0) return;

            Atan = yg.get用語対(imperf.x);
            Btan = myRef.get用語対(imperf.y);
            if (!臨時同類チャンク送り(Atan) || !臨時同類チャンク送り(Btan)) return;
            // In self-check B's entry at `y` is deleted and A stays; against a file, A's entry at
            // `x` takes B's `原語` and `訳語` (its extension is not passed).
            if (this.yg == this.myRef)
            {
                this.yg.削除(imperf.y);
            }
            else this.yg.置換(Btan.原語, Btan.訳語, imperf.x);
            次の不全検出();
        }
        //
        // ＡＢ両方を処理するやつ
        //
        private void imperfAB_Click(object sender, System.EventArgs e)
        {
            if (yg == null) return;
            if (imperf.x < 0) return;

            Atan = yg.get用語対(imperf.x);
            Btan = myRef.get用語対(imperf.y);
            // Same flow as `importB` but written to the incomplete-chunk file, and in self-check
            // both pairs are removed.
            if (!臨時不全チャンク送り(Atan) || !臨時不全チャンク送り(Btan)) return;

            // After removing x, indices above it shift down, so B is searched for by value instead
            // of using imperf.y. Against another dictionary, B's pair takes A's place.
            if (this.yg == this.myRef)
            {
                yg.削除(imperf.x);
                int x = this.yg.indexOf(Btan);
                yg.削除(x);
            }
            else this.yg.置換(Btan.原語, Btan.訳語, imperf.x);
            次の不全検出();
        }
        //
        public void 辞書ToolClosing()
        {
        }
        /// <summary>
        /// Changes only `yg`; `myRef` and the detector keep their earlier settings until the next
        /// check.
        /// </summary>
        public void 対象辞書設定(c拡張用語集 xyg)
        {
            yg = xyg;
        }
        #endregion	// ボタンイベント

        private void DelChunkA_Click(object sender, EventArgs e)
        {
            if (this.yg == null) return;
            if (imperf.x < 0) return;
            // Deletes A by its index directly and searches again from the detector's position.
            this.yg.削除(imperf.x);
            this.次の不全検出();
        }

        private void DelChunkB_Click(object sender, EventArgs e)
        {
            if (this.yg == null) return;
            // B is found by value from the cached `Btan` and removed from `myRef`; against a file,
            // this edits the loaded comparison dictionary, not `yg`.
            int x = this.myRef.indexOf(Btan);
            this.myRef.削除(x);
            this.次の不全検出();
        }
    }
}
