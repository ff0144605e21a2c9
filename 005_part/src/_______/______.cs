/*
 * Loads and saves the translation side of a bilingual glossary as plain text, showing progress
 * through a shared reporter and disabling the owning form while work runs. Reading either fills
 * entries line by line in order or, when most of the first lines carry serial numbers, places each
 * line by its serial, using シリアルを含む用語対 to find the entry. Afterwards, translations past the last
 * filled entry are cleared and empty trailing entries are pruned. Saving writes one translation
 * per line, or joins them into running text with spaces added only where the scripts need them.
 */
using System;
using System.Text;
using System.Windows.Forms;
using JamaicanInterfaces;



namespace 対訳ファイラー {
    /// <summary>
    /// Holds the file dialogs, a serial-number helper and an optional output encoding shared by the
    /// load and save methods; the progress reporter starts as the global one and can be swapped by
    /// SetDialogReporter.
    /// </summary>
    public class 翻訳者渡し分 {//対訳ファイラーに翻訳者を渡す計画用。
        /// <summary>
        /// Characters after which 改行を直して訳文を保存 inserts no space before the next segment, since they
        /// end Japanese clauses or sentences.
        /// </summary>
        private const string 空白なし文末 = "、。，．：；";
        public OpenFileDialog opener;
        public SaveFileDialog saver;
        protected cSerialNumber sno;
        /// <summary>
        /// When set, overrides the glossary's own encoding for both save methods; null means
        /// byg.enc is used, and reading ignores it.
        /// </summary>
        private Encoding enc_;
        public Encoding Encoding
        {
            get { return enc_; }
            set { enc_ = value; }
        }
        /// <summary>
        /// Progress window used by every load and save; it is shown at the start and hidden in
        /// finally, so it closes even when the operation fails.
        /// </summary>
        protected JamaicanInterfaces.Reps reps;


        public 翻訳者渡し分(OpenFileDialog xopener, SaveFileDialog xsaver) {
            this.opener = xopener;
            this.saver = xsaver;
            this.sno = new cSerialNumber();
            reps = Reps.globalReps;
        }



        /// <summary>
        /// Shows the open dialog preset to text files and to fName, or to an empty name when fName
        /// is null, and returns the chosen path, or null if the user cancels.
        /// </summary>
        public string 読み込みファイルの確認(string fName) {
            opener.Title = "訳文読み込み";
            opener.Filter = "text files(*.txt)|*.txt";
            if(fName == null) opener.FileName = "";
            else opener.FileName = fName;
            if (DialogResult.Cancel == opener.ShowDialog()) {
                return null;
            }
            fName = opener.FileName;
            return fName;
        }

        /// <summary>
        /// Same as the three-argument overload, with no form to disable.
        /// </summary>
        public bool 訳文のみ保存(string fName, cBasic用語集 byg) {
            return 訳文のみ保存(fName,byg,null);
        }

        /// <summary>
        /// Writes each entry's 訳語 as its own line, so a file of N lines maps back to N entries when
        /// read in order. If anything throws, it shows an error and returns false; the stream is
        /// closed and the form re-enabled either way.
        /// </summary>
        public bool 訳文のみ保存(string fName, cBasic用語集 byg,Form form)
        {
            System.IO.StreamWriter fn = null;
            bool r = true;
            try {
                reps.Progress.setLine(fName + "\n書き出し中\n");
                reps.Progress.Show();
                if (form != null) form.Enabled = false;
                Application.DoEvents();
                if (enc_ == null)
                {
                    fn = new System.IO.StreamWriter(fName,false,byg.enc);
                }
                else
                {
                    fn = new System.IO.StreamWriter(fName,false,enc_);
                }
                for (int i = 0; i < byg.Length; i++)
                {
                    fn.WriteLine(byg.用語対集[i].訳語);
                    // Refreshes the progress text every 1000 entries (at i = 0, 1000, 2000 ...)
                    // and pumps messages so the window stays responsive without redrawing on every
                    // line.
                    if (i % 1000 == 0)
                    {
                        reps.Progress.setLine(System.IO.Path.GetFileNameWithoutExtension(fName) + "\r\n書き出し中..." + i.ToString());
                        Application.DoEvents();
                    }
                }
            }
            catch (Exception)
            {
                MessageBox.Show(fName+"\nの保存ができませんでした。", "TraTool", MessageBoxButtons.OK, MessageBoxIcon.Error);
                r = false;
            }
            finally {
                if(fn!=null)fn.Close();
                if (form != null)
                {
                    form.Enabled = true; form.Focus();
                }
                reps.Progress.setLine(fName+"\n書き出し終了\n" );
                reps.Progress.Hide();
                Application.DoEvents();
            }
            return r;
        }

        /// <summary>
        /// Returns the index of the entry whose 原語 holds serial ser, or -1. It first guesses that
        /// the serial equals the index and checks that slot. It then scans backward until a serial
        /// below ser shows the target cannot be earlier, and then forward from index-1 until a
        /// serial above ser. For example, with ser = 5 and slot 5 holding serial 7, the backward
        /// scan finds serial 5 at slot 3 and returns 3. Entries whose 原語 yields a negative serial
        /// stop neither scan.
        /// </summary>
        public int シリアルを含む用語対(int ser, cBasic用語集 byg)
        {
            int tSer;
            int index = ser;

            if (ser > byg.Length)
            {
                index = byg.Length - 1;
            }
            else
            {
                用語対 one = byg.用語対集[index];
                if (one != null)
                {
                    tSer = sno.Extract(one.原語);
                    // On this direct hit tSer equals ser, which is also the slot index.
                    if (tSer == ser) return tSer;
                }
            }



                // Serials are expected to rise with the index, which is what lets each scan stop
                // at the first serial on the wrong side.
                for (int i = index - 1; i >= 0; i--)
                {
                    用語対 one = byg.用語対集[i];
                    if (one.原語 != null)
                    {
                        tSer = sno.Extract(one.原語);
                        if (tSer == ser) return i;//シリアル突き合わせ
                        if (tSer >= 0 && tSer < ser)
                        {
                            break;
                            
                        }
                    }
                }
                for (int i = index - 1; i < byg.Length; i++)
                {
                    用語対 one = byg.用語対集[i];
                    if (one.原語 != null)
                    {
                        tSer = sno.Extract(one.原語);
                        if (tSer == ser) return i;//シリアル突き合わせ
                        if (tSer >= 0 && tSer > ser)
                        {
                            break;
                        }
                    }
                }

                return -1;
        }


        /// <summary>
        /// Replaces the progress reporter used by all later loads and saves.
        /// </summary>
        protected void SetDialogReporter(Reps xreps)
        {
            reps = xreps;

        }
        

        /// <summary>
        /// Reads translations from fName into byg and returns false if the file is missing or
        /// reading fails. byg.dirty is set after any attempt on an existing file, even a failed
        /// one.
        /// </summary>
        public bool 訳文のみ読み込み(string fName, cBasic用語集 byg,Form form) {
            if (!(System.IO.File.Exists(fName))) return false;
            System.IO.StreamReader fnr = null;
            int lcount;
            int ser;
            string buff="";
            int res;
            bool uwagaki = false;
            bool serial = false;
            int serCount = 0;
            int nserCount = 0;

            // Whether source lines in byg carry serials decides, in serial placement, how a serial
            // is turned into an index.
            serial =  byg.行番号あり;
            try {
                reps.Progress.setLine(fName+"\n読み込み中\n" );
                reps.Progress.Show();
                if (form!=null) form.Enabled = false;
                Application.DoEvents();
                // Byte-order-mark detection is on, and the Peek forces that detection so
                // CurrentEncoding reflects the file before it is compared.
                fnr = new System.IO.StreamReader(fName, Encoding.Default, true);
                fnr.Peek();
                // When the file's encoding differs, byg.enc is switched to one that can hold both.
                // UTF-16 (code pages 1200/1201) on either side gives Unicode; otherwise UTF-8
                // (65001) on either side gives UTF8; anything else gives Unicode. For example, a
                // glossary in a legacy code page reading a UTF-8 file switches to UTF8.
                if (byg.enc != fnr.CurrentEncoding)
                {
                    if (byg.enc.CodePage == 1200 || fnr.CurrentEncoding.CodePage == 1200 ||
                        byg.enc.CodePage == 1201 || fnr.CurrentEncoding.CodePage == 1201)
                    {
                        byg.enc = Encoding.Unicode;
                    }
                    else if (byg.enc.CodePage == 65001 || fnr.CurrentEncoding.CodePage == 65001)
                    {
                        byg.enc = Encoding.UTF8;
                    }
                    else
                    {
                        byg.enc = Encoding.Unicode;
                    }
                }
                lcount = 0;
                nserCount = 0;
                serCount = 0;
                // Samples up to the first 11 lines; more lines with a positive serial than without
                // selects serial placement (uwagaki). For example, 7 serial lines against 4 plain
                // ones selects it, while a 5-5 tie does not.
                for (int check = 0; check < 11; check++)
                {
                    if (fnr.Peek() < 0) break;
                    string aLine = fnr.ReadLine();
                    ser = sno.Extract(aLine);
                    if (ser>0) serCount++;
                    else nserCount++;
                }
                fnr.Close();


                if (serCount > nserCount) uwagaki = true;


                // Reopens the file so the full pass starts again at the first line after the
                // sample read.
                fnr = new System.IO.StreamReader(fName, Encoding.Default, true);
                int pp = -1;
                // Peek returns -1 at end of file, which ends the loop.
                while (fnr.Peek() > 0)
                {
                    lcount++;
                    if (lcount % 1000 == 0)
                    {
                        reps.Progress.setLine(fName + "\n読み込み中\n" + lcount.ToString());
                        Application.DoEvents();
                    }
                    string aLine = fnr.ReadLine();
                    // In serial placement, lines without a serial of 1 or more, or whose serial
                    // matches no entry, are held in buff and prepended to the next placed line,
                    // with no separator added.
                    if (uwagaki)
                    {
                        ser = sno.Extract(aLine);
                        if (ser < 1)
                        {
                            buff += aLine;
                            continue;
                        }
                        if (serial)
                        {
                            res = シリアルを含む用語対(ser, byg);
                        }
                        else
                        {
                            // Without source serials, serials are taken as 1-based positions, so
                            // serial 1 fills index 0.
                            res = ser - 1;
                        }
                        if (res < 0)
                        {
                            buff += aLine;
                            continue;
                        }
                        // pp is the last index written, so the clean-up keeps the translations read.
                        if (res > pp) pp = res;
                    }
                    else
                    {
                        // In order mode each line fills the next index, starting at 0.
                        pp++;
                        res=pp;
                    }
                    // Lines pointing past the end, or at a null slot, go to 登録 with an empty 原語;
                    // otherwise the existing entry at res keeps its 原語 and only its translation is
                    // replaced.
                    if (res >= byg.Length)
                    {
                        byg.登録("", buff + aLine);
                        buff = "";
                    }
                    else
                    {
                        if (byg.用語対集[res] == null)
                        {
                            byg.登録("", buff + aLine);
                            buff = "";
                        }
                        else
                        {
                            byg.置換(byg.用語対集[res].原語, buff + aLine, res);
                            buff = "";
                        }
                    }
                }

                // Text still buffered after the last line is kept as one more entry rather than
                // dropped.
                if (buff != null && buff != "")
                {
                    byg.登録("", buff);
                }
                // Clears translations in all slots after the highest index filled, so stale text
                // from an earlier load does not remain.
                clean用語集from(pp+1, byg);

                // If the placement used differs from the glossary's serial flag, the flag is
                // cleared.
                if (uwagaki != serial)
                {
                    byg.行番号あり = false;
                }
            }
            catch (Exception)
            {
                MessageBox.Show("対訳の読み込みが出来ませんでした。","対訳ローダ");
                // A negative count marks the failure that makes the method return false.
                lcount = -1;
            }
            finally {
                if(form!=null){
                    form.Enabled = true;form.Focus();
                }
                reps.Progress.setLine(fName+"\n読み込み終了\n" );
                reps.Progress.Hide();
                Application.DoEvents();

                if(fnr!=null)fnr.Close();
            }
            byg.dirty = true;

            if (lcount >= 0) return true;
            return false;
        }

        /// <summary>
        /// Blanks the 訳語 of each non-null entry from index to the end of the array, then deletes
        /// the trailing run of entries whose 原語 is also empty. The first entry from the end that
        /// has a 原語 ends that run; null slots do not end it. For example, with array length 6,
        /// index 3 and 原語 "a", "", "" in slots 3–5, lastIndex walks to 4, slots 5 and 4 are
        /// deleted, and slot 3 keeps "a" with an empty translation.
        /// </summary>
        private void clean用語集from(int index, cBasic用語集 byg)
        {
            if (index < byg.用語対集.Length)
            {
                int lastIndex = byg.用語対集.Length - 1;
                bool trueEnd = true;
                for (int i = byg.用語対集.Length - 1; i >= index; i--)
                {
                    if (byg.用語対集[i] != null)
                    {
                        if (byg.用語対集[i].訳語 != "" && byg.用語対集[i].訳語 != null) byg.用語対集[i].訳語 = "";
                        if (trueEnd)
                        {
                            bool delete = false;
                            // Because the translation was just blanked, deletion here depends only
                            // on 原語 being empty or null.
                            if (byg.用語対集[i].原語 == "" || byg.用語対集[i].原語 == null)
                            {
                                if (byg.用語対集[i].訳語 == "" || byg.用語対集[i].訳語 == null) delete = true;
                            }
                            if (delete)
                            {
                                lastIndex = i;
                            }
                            else
                            {
                                trueEnd = false;
                            }

                        }
                    }
                }
                // Runs only when lastIndex moved below the last slot, then deletes each slot from
                // the end down to lastIndex.
                if (lastIndex != byg.用語対集.Length - 1)
                {
                    for (int i = byg.用語対集.Length - 1; i >= lastIndex; i--)
                    {
                        byg.削除(i);
                    }
                }
            }
        }

        /// <summary>
        /// Writes all translations as one continuous text. Serials are stripped, [改行] becomes CRLF
        /// and [タブ] a tab, and segments are written without line breaks, so these markers alone
        /// decide where lines end. Empty segments are skipped and leave the previous segment
        /// unchanged.
        /// </summary>
        public bool 改行を直して訳文を保存(string fName, cBasic用語集 byg, Form form)
        {
            System.IO.StreamWriter fn = null;
            bool r = true;
            try
            {
                reps.Progress.setLine(fName + "\n書き出し中\n");
                reps.Progress.Show();
                if (form != null)form.Enabled = false;
                Application.DoEvents();
                if (enc_ == null)
                {
                    fn = new System.IO.StreamWriter(fName, false, byg.enc);
                }
                else
                {
                    fn = new System.IO.StreamWriter(fName, false, enc_);
                }
                // Starts as a newline, a Control character, so the first segment never gets a
                // leading space.
                string before = "\n";
                for (int i = 0; i < byg.Length; i++)
                {
                    string newLine = byg.用語対集[i].訳語;
                    newLine = sno.RemoveSerial(newLine);
                    if (newLine != null && newLine != "")
                    {
                        newLine = newLine.Replace("[改行]", "\r\n");
                        newLine = newLine.Replace("[タブ]", "\t");
                        // A single space separates segments by default, as English text needs; the
                        // checks below drop it where the join already has a break or is Japanese.
                        string addChar = " ";
                        // No space follows whitespace, line or control characters, CJK or
                        // fullwidth closing brackets and quotes (U+3000–U+303F, U+FF01–U+FF60), or
                        // the marks in 空白なし文末. For example, a segment ending in "." gets a space
                        // before the next one, while one ending in "。" does not.
                        switch (Char.GetUnicodeCategory(before,before.Length-1))
                        {
                            case System.Globalization.UnicodeCategory.SpaceSeparator:
                            case System.Globalization.UnicodeCategory.LineSeparator:
                            case System.Globalization.UnicodeCategory.Control:
                            case System.Globalization.UnicodeCategory.Format:
                                addChar = "";
                                break;
                            case System.Globalization.UnicodeCategory.ClosePunctuation:
                            case System.Globalization.UnicodeCategory.FinalQuotePunctuation:
                                if ((before[before.Length-1] >= 0x3000 && before[before.Length-1] <= 0x303F) ||
                                    (before[before.Length - 1] >= 0xFF01 && before[before.Length - 1] <= 0xFF60))
                                {
                                    addChar = "";
                                }
                                break;
                            case System.Globalization.UnicodeCategory.OtherPunctuation:
                                int ix = 空白なし文末.IndexOf(before[before.Length-1]);
                                if (ix >= 0) addChar = "";
                                break;
                        }
                        if (addChar != "")
                        {
                            // Even after an ordinary ending, no space is added before a segment
                            // that starts with whitespace or control characters, or with a CJK or
                            // fullwidth opening bracket or quote.
                            switch (Char.GetUnicodeCategory(newLine, 0))
                            {
                                case System.Globalization.UnicodeCategory.SpaceSeparator:
                                case System.Globalization.UnicodeCategory.LineSeparator:
                                case System.Globalization.UnicodeCategory.Control:
                                case System.Globalization.UnicodeCategory.Format:
                                    addChar = "";
                                    break;
                                case System.Globalization.UnicodeCategory.OpenPunctuation:
                                case System.Globalization.UnicodeCategory.InitialQuotePunctuation:
                                    if ((newLine[0] >= 0x3000 && newLine[0] <= 0x303F) ||
                                        (newLine[0] >= 0xFF01 && newLine[0] <= 0xFF60))
                                    {
                                        addChar = "";
                                    }
                                    break;
                            }

                        }
                        newLine = addChar + newLine;
                        // before keeps the whole written segment, space included, and only its
                        // last character is examined next time.
                        before = newLine;
                        fn.Write(newLine);
                    }
                    if (i % 1000 == 0)
                    {
                        reps.Progress.setLine(System.IO.Path.GetFileNameWithoutExtension(fName) + "\r\n書き出し中..." + i.ToString());
                        Application.DoEvents();
                    }
                }
            }
            catch (Exception)
            {
                MessageBox.Show(fName + "\nの書き出しができませんでした。", "TraTool", MessageBoxButtons.OK, MessageBoxIcon.Error);
                r = false;
            }
            finally
            {
                if (fn != null) fn.Close();
                if (form != null) { form.Enabled = true; form.Focus(); }
                reps.Progress.setLine(fName + "\n書き出し終了\n");
                reps.Progress.Hide();
                Application.DoEvents();
            }
            return r;
        }

    }

    /// <summary>
    /// One glossary pair: 原語 is the source, 訳語 the translation and 拡張 extra text. ToString shows
    /// the source, then the indented translation on the next line, and leaves 拡張 out.
    /// </summary>
    public class 用語対 {
        public string 原語;
        public string 訳語;
        public string 拡張;
        public override string ToString() {
            return 原語 + "\n  " + 訳語;
        }
    }
}
