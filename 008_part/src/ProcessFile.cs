/*
 * Converts an unprocessed translation file. A modal dialog collects the input path, the output
 * path and a keep-tabs-and-newlines flag. process then splits the input into sentences through
 * cEng原文テキスト and writes one per line to the output. Reps is optional, and every call through it is
 * null-checked. While the work runs the main form is disabled and Application.DoEvents keeps
 * windows painting; the finally block re-enables the form, hides progress and disposes the dialog
 * on every path past Cancel.
 */
using System;
using System.IO;
using JamaicanInterfaces;
using System.Windows.Forms;

namespace 原文と訳文 {
    public class ProcessFile {
        private Reps reps_;
        private bool defaultTabStatus_;
        private Form mainForm_;
        public ProcessFile(Form mainForm,Reps reps,bool defaultTabStatus) {
            reps_=reps;
            defaultTabStatus_=defaultTabStatus;
            mainForm_=mainForm;

        }
        public Reps reps {
            get {
                return reps_;
            }
        }
        public bool DefaultTabStatus {
            get {
                return defaultTabStatus_;
            }
        }
        public Form MainForm {
            get {
                return mainForm_;
            }
        }
        public void process() {
            ProcessFileOption option=new ProcessFileOption(defaultTabStatus_);
            // Cancel returns before the progress window is shown or the form is disabled, so
            // nothing needs restoring. The dialog is disposed once it has been read.
            if(option.ShowDialog(mainForm_)==DialogResult.Cancel) {
                option.Dispose();
                return;
            }
            cEng原文テキスト cEngText=new cEng原文テキスト();
            cEngText.reps=reps_;
            if(reps_!=null)
                reps.Progress.Show();
            if(mainForm_!=null)
                mainForm_.Enabled=false;
            try {
                string[] result=cEngText.文章に分割(option.InputFileName,option.KeepTabAndNewLine);
                // The writer uses the encoding detected while reading the input. Append false
                // overwrites an existing file, which the dialog has already asked about.
                using(StreamWriter sw=new StreamWriter(option.OutputFileName,false,cEngText.Encoding)) {
                    string t=Path.GetFileNameWithoutExtension(option.OutputFileName);
                    for(int i=0;i<result.Length;i++) {
                        if(i%1000==0) {
                            if(reps_!=null)
                                reps_.Progress.setLine(t+"\r\n書き出し中..."+i+" / "+result.Length);
                            Application.DoEvents();
                        }
                        sw.WriteLine(result[i]);
                    }
                }
            }
            catch(Exception ) {
                // Failures while splitting the input land here too, and they get the same
                // write-error message; the exception itself is dropped.
                MessageBox.Show(mainForm_,option.OutputFileName+" の書き出し中にエラーが発生しました。");
            }
            finally {
                if(mainForm_!=null) {
                    // Focus is given back only after re-enabling, because a disabled form cannot
                    // take focus.
                    mainForm_.Enabled=true;
                    mainForm_.Focus();
                }
                if(reps_!=null)
                    reps.Progress.Hide();
                option.Dispose();
            }
        }

    }

    /// <summary>
    /// ProcessFileOption の概要の説明です。
    /// </summary>
    public class ProcessFileOption : System.Windows.Forms.Form {
        #region Members
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button browseInputFileName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button browseOutputFileName;
        private System.Windows.Forms.CheckBox checkKeepTabAndNewLine;
        private System.Windows.Forms.Button convert;
        private System.Windows.Forms.Button cancel;
        private System.Windows.Forms.TextBox textInputFileName;
        private System.Windows.Forms.TextBox textOutputFileName;

        private bool keepTabAndNewLine_;
        private System.Windows.Forms.Label label30;
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.Container components = null;
        #endregion
        /// <summary>
        /// Both paths start empty and change only in the TextChanged handlers; the browse buttons
        /// reach them by setting the box text.
        /// </summary>
        private string inputFileName_=string.Empty;
        private string outputFileName_=string.Empty;

        #region Properties etc
        public string InputFileName {
            get {
                return inputFileName_;
            }
        }
        public string OutputFileName {
            get {
                return outputFileName_;
            }
        }
        public bool KeepTabAndNewLine {
            get {
                return keepTabAndNewLine_;
            }
        }
        #endregion

        #region Constructors
        public ProcessFileOption(bool keepTabAndNewLine) {
            //
            // Windows フォーム デザイナ サポートに必要です。
            //
            InitializeComponent();
            // The field is set directly because assigning Checked its current value raises no
            // CheckedChanged, so the handler would not copy it.
            keepTabAndNewLine_=keepTabAndNewLine;
            checkKeepTabAndNewLine.Checked=keepTabAndNewLine_;

        }

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose( bool disposing ) {
            if( disposing ) {
                if(components != null) {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #endregion

        #region Designer generated code
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent() {
            this.label1 = new System.Windows.Forms.Label();
            this.textInputFileName = new System.Windows.Forms.TextBox();
            this.browseInputFileName = new System.Windows.Forms.Button();
            this.browseOutputFileName = new System.Windows.Forms.Button();
            this.textOutputFileName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.checkKeepTabAndNewLine = new System.Windows.Forms.CheckBox();
            this.convert = new System.Windows.Forms.Button();
            this.cancel = new System.Windows.Forms.Button();
            this.label30 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(136, 15);
            this.label1.TabIndex = 0;
            this.label1.Text = "未加工の訳文ファイル名：";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            // 
            // textInputFileName
            // 
            this.textInputFileName.Location = new System.Drawing.Point(147, 14);
            this.textInputFileName.MaxLength = 260;
            this.textInputFileName.Name = "textInputFileName";
            this.textInputFileName.Size = new System.Drawing.Size(240, 19);
            this.textInputFileName.TabIndex = 1;
            this.textInputFileName.Text = "";
            this.textInputFileName.TextChanged += new System.EventHandler(this.textInputFileName_TextChanged);
            // 
            // browseInputFileName
            // 
            this.browseInputFileName.Location = new System.Drawing.Point(397, 14);
            this.browseInputFileName.Name = "browseInputFileName";
            this.browseInputFileName.Size = new System.Drawing.Size(48, 22);
            this.browseInputFileName.TabIndex = 2;
            this.browseInputFileName.Text = "参照...";
            this.browseInputFileName.Click += new System.EventHandler(this.browseInputFileName_Click);
            // 
            // browseOutputFileName
            // 
            this.browseOutputFileName.Location = new System.Drawing.Point(397, 46);
            this.browseOutputFileName.Name = "browseOutputFileName";
            this.browseOutputFileName.Size = new System.Drawing.Size(48, 22);
            this.browseOutputFileName.TabIndex = 5;
            this.browseOutputFileName.Text = "参照...";
            this.browseOutputFileName.Click += new System.EventHandler(this.browseOutputFileName_Click);
            // 
            // textOutputFileName
            // 
            this.textOutputFileName.Location = new System.Drawing.Point(147, 46);
            this.textOutputFileName.MaxLength = 260;
            this.textOutputFileName.Name = "textOutputFileName";
            this.textOutputFileName.Size = new System.Drawing.Size(240, 19);
            this.textOutputFileName.TabIndex = 4;
            this.textOutputFileName.Text = "";
            this.textOutputFileName.TextChanged += new System.EventHandler(this.textOutputFileName_TextChanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 46);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(136, 15);
            this.label2.TabIndex = 3;
            this.label2.Text = "加工後の訳文ファイル名：";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            // 
            // checkKeepTabAndNewLine
            // 
            this.checkKeepTabAndNewLine.Location = new System.Drawing.Point(17, 77);
            this.checkKeepTabAndNewLine.Name = "checkKeepTabAndNewLine";
            this.checkKeepTabAndNewLine.Size = new System.Drawing.Size(119, 20);
            this.checkKeepTabAndNewLine.TabIndex = 6;
            this.checkKeepTabAndNewLine.Text = "タブ・改行を保持";
            this.checkKeepTabAndNewLine.CheckedChanged += new System.EventHandler(this.checkKeepTabAndNewLine_CheckedChanged);
            // 
            // convert
            // 
            this.convert.Enabled = false;
            this.convert.Location = new System.Drawing.Point(156, 129);
            this.convert.Name = "convert";
            this.convert.Size = new System.Drawing.Size(70, 24);
            this.convert.TabIndex = 7;
            this.convert.Text = "OK";
            this.convert.Click += new System.EventHandler(this.convert_Click);
            // 
            // cancel
            // 
            this.cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancel.Location = new System.Drawing.Point(236, 129);
            this.cancel.Name = "cancel";
            this.cancel.Size = new System.Drawing.Size(70, 24);
            this.cancel.TabIndex = 8;
            this.cancel.Text = "キャンセル";
            // 
            // label30
            // 
            this.label30.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label30.Location = new System.Drawing.Point(19, 112);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(425, 2);
            this.label30.TabIndex = 41;
            // 
            // ProcessFileOption
            // 
            this.AcceptButton = this.convert;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.CancelButton = this.cancel;
            this.ClientSize = new System.Drawing.Size(464, 168);
            this.Controls.Add(this.label30);
            this.Controls.Add(this.cancel);
            this.Controls.Add(this.convert);
            this.Controls.Add(this.checkKeepTabAndNewLine);
            this.Controls.Add(this.browseOutputFileName);
            this.Controls.Add(this.textOutputFileName);
            this.Controls.Add(this.textInputFileName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.browseInputFileName);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProcessFileOption";
            this.ShowInTaskbar = false;
            this.Text = "未加工の訳文を加工";
            this.ResumeLayout(false);

        }
        #endregion
        /// <summary>
        /// Accepts a non-empty file name without invalid path characters whose directory part, if
        /// present, exists. For example, "out.txt" passes with no directory check, while
        /// "C:\nodir\out.txt" fails when C:\nodir is missing.
        /// </summary>
        private static bool pathIsValid(string s) {
            if(s==string.Empty)
                return false;
            string path=Path.GetDirectoryName(s);
            string fn=Path.GetFileName(s);
            if(path!=string.Empty&&(!Directory.Exists(path)))
                return false;
            if((fn==string.Empty)||(fn.IndexOfAny(Path.InvalidPathChars)!=-1))
                return false;
            return true;
        }
        /// <summary>
        /// OK is enabled only when the input file exists and the output path passes pathIsValid. An
        /// exception from the Path calls, such as one caused by illegal characters, counts as not
        /// ready.
        /// </summary>
        private bool getConvertEnabledCondition() {
            try {
                bool r=File.Exists(inputFileName_)&&pathIsValid(outputFileName_);
                return r;
            }
            catch(Exception ) {
                return false;
            }
        }
        private void textInputFileName_TextChanged(object sender, System.EventArgs e) {
            inputFileName_=textInputFileName.Text;
            convert.Enabled=getConvertEnabledCondition();
        }

        private void textOutputFileName_TextChanged(object sender, System.EventArgs e) {
            outputFileName_=textOutputFileName.Text;
            convert.Enabled=getConvertEnabledCondition();
        }

        private void browseInputFileName_Click(object sender, System.EventArgs e) {
            OpenFileDialog d=new OpenFileDialog();
            d.FileName=inputFileName_;
            d.Filter="未加工の訳文ファイル(*.txt)|*.txt";
            if(d.ShowDialog(this)==DialogResult.OK) {
                // Setting Text raises TextChanged, which updates inputFileName_ and the OK button.
                // The caret then moves to the end so the file-name end of a long path stays
                // visible.
                textInputFileName.Text=d.FileName;
                textInputFileName.SelectionStart=textInputFileName.TextLength;
            }
        }

        private void browseOutputFileName_Click(object sender, System.EventArgs e) {
            SaveFileDialog d=new SaveFileDialog();
            d.FileName=outputFileName_;
            d.Filter="加工後の訳文ファイル(*.txt)|*.txt";
            if(d.ShowDialog(this)==DialogResult.OK) {
                textOutputFileName.Text=d.FileName;
                textOutputFileName.SelectionStart=textOutputFileName.TextLength;
            }

        }

        private void convert_Click(object sender, System.EventArgs e) {
            // Answering No leaves DialogResult unset, so the dialog stays open for another output
            // name.
            if(File.Exists(outputFileName_)) {
                if(MessageBox.Show(this,outputFileName_+"は存在します。\r\n置き換えますか？","確認",MessageBoxButtons.YesNo)==DialogResult.No)
                    return;
            }
            // Setting DialogResult closes the modal dialog, and ShowDialog in process returns OK.
            DialogResult=DialogResult.OK;
        }

        private void checkKeepTabAndNewLine_CheckedChanged(object sender, System.EventArgs e) {
            keepTabAndNewLine_=checkKeepTabAndNewLine.Checked;
        }
    }
}
