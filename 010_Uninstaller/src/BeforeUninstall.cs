/*
 * Decides, before the Windows Installer removal runs, whether uninstalling may go ahead, and
 * releases a fixed-use license registration if the user asks for that. CheckInfoToUninstall reads
 * the install type from the 認証_Installer singleton. For FIXED_USE it asks the user whether to
 * release first, and RevokeToUninstall then sends the release check to the server. Network or
 * server failures go to OnceMoreCheck, which can call RevokeToUninstall again, so retries repeat
 * until release succeeds or the user picks No or Cancel. The returned bool is the go/no-go answer
 * to the caller, which then runs SetRegistryValue and Remove.
 */
using Installer;
using System;
using System.Windows.Forms;
using 認証関連;

namespace Uninstaller
{
    public class BeforeUninstall
    {
        /// <summary>
        /// Created in the constructor and closed by CheckInfoToUninstall through FileClose at the
        /// end of its run.
        /// </summary>
        Logger log = null;
        /// <summary>
        /// Title used for every message box shown by this class.
        /// </summary>
        private string MESSAGEBOX_TITLE = "TraTool";

        public BeforeUninstall()
        {
            this.log = new Logger("UnInstallerの認証Form");
        }

        /// <summary>
        /// Asks the server to release the license and returns true when uninstalling should
        /// proceed. The key and client ID come from the instance argument, but the check itself is
        /// made through 認証_Installer.Instance. Any exception, including one from the dialogs or the
        /// registry write, is swallowed and gives false, which cancels the uninstall.
        /// </summary>
        protected bool RevokeToUninstall(認証_Installer instance)
        {
            // Starts as true, so any result not matched below, OK_DELETE_SUCCESS16 included, lets
            // uninstalling continue.
            bool ret = true;

            try
            {

                this.log.Info("FixUseであって、認証を行う。");
                認証確認.RESULT result = 認証_Installer.Instance.認証チェック(instance.CDKEY, instance.CLIENTID, 認証確認.ACTION.Release);

                switch (result)
                {

                    case 認証確認.RESULT.OK_REGISTURE_SUCCESS:

                        this.log.Info("FixUse解除に成功しました。解除情報を登録します。");
                        // Marks the install type as NONE as soon as the server confirms release
                        // and before the user is asked anything. The release therefore stays
                        // recorded even if the user then declines to uninstall.
                        RegistryTool.INSTANCE.SetRegistry(RegistryTool.INSTALL_TYPE.NONE);

                        this.log.Info("解除情報を登録しました。今、すぐアンインストールしますか。");

                        DialogResult respose = MessageBox.Show("スタンドアロン認証を解除できました。\n続けてTraToolをアンインストールしますか？", MESSAGEBOX_TITLE, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                        // A YesNo box only returns Yes or No. No gives false, which leaves the
                        // program installed but already released.
                        switch (respose)
                        {
                            case DialogResult.Yes:

                                this.log.Info("はい、すぐアンインストールします。");

                                ret = true;

                                break;
                            case DialogResult.No:

                                this.log.Info("いいえ、後でアンインストールします。");

                                ret = false;

                                break;
                        }

                        break;

                    case 認証確認.RESULT.NG_NETWORK:

                        this.log.Info("ERRORBYNETWORK");

                        // The result becomes whatever the retry dialog decides; a Yes there
                        // re-enters this method.
                        ret = OnceMoreCheck(instance, 認証確認.RESULT.NG_NETWORK, this.ERRORBYNETWORK_MSG);

                        break;

                    case 認証確認.RESULT.NG_SERVER_ERROR:

                        this.log.Info("BELVILIN_SERVER_ERROR");

                        ret = OnceMoreCheck(instance, 認証確認.RESULT.NG_SERVER_ERROR, this.BELVILIN_SERVER_ERROR_MSG);

                        break;


                    // Leaves ret at true, so uninstalling continues with no dialog and no registry
                    // change.
                    case 認証確認.RESULT.OK_DELETE_SUCCESS16:

                        break;

                }

            }
            catch
            {
                // A failure anywhere above cancels the uninstall instead of removing the program
                // without a release.
                return false;
            }

            return ret;
        }
        /// <summary>
        /// 認証サーバが正常かどうか認証中に怪しいことになったときに、UIに大してもう一回認証してくださいと尋ねます。
        /// </summary>
        /// <param name="instance"></param>
        /// <param name="result"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        private bool OnceMoreCheck(認証_Installer instance, 認証確認.RESULT result, string errMsg)
        {
            bool ret = true;

            // Each Yes nests one more RevokeToUninstall/OnceMoreCheck pair on the stack. The
            // nesting ends when release succeeds or the user answers No or Cancel.
            DialogResult response = MessageBox.Show(errMsg, MESSAGEBOX_TITLE, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);

            switch (response)
            {
                case DialogResult.Yes:

                    this.log.Info("はい。今、FixUseを解除します。");
                    ret = RevokeToUninstall(instance);

                    if (ret)
                    {
                        this.log.Info("FixUse解除に成功しました。");
                    }

                    break;
                case DialogResult.No:

                    this.log.Info("いいえ、FixUseを解除せずに削除します。");
                    // No skips the release but still lets the uninstall go ahead.
                    ret = true;
                    break;

                case DialogResult.Cancel:

                    this.log.Info("キャンセル。アンインストールを取り消します。");
                    ret = false;
                    break;
            }

            return ret;

        }

        /// <summary>
        /// ネットワークエラーのメッセージ
        /// </summary>
        /// <returns></returns>
        private string ERRORBYNETWORK_MSG
        {
            get
            {
                // Built fresh on each access. The three button hints match the Yes/No/Cancel
                // handling in OnceMoreCheck.
                System.Text.StringBuilder sb = new System.Text.StringBuilder();

                sb.Append(@"スタンドアロン認証を解除できません。");
                sb.Append("\nスタンドアロン認証を解除するには");
                sb.Append("\n必ずインターネットに接続した状態でしてください。");
                sb.Append("\n\n再試行する場合は[はい]、");
                sb.Append("\nスタンドアロン認証を解除しないでアンインストールする場合は[いいえ]、");
                sb.Append("\nアンインストールしない場合は[キャンセル]をクリックしてください。");

                return sb.ToString();
            }

        }
        /// <summary>
        /// 認証サーバのメッセージ
        /// </summary>
        /// <returns></returns>
        private string BELVILIN_SERVER_ERROR_MSG
        {
            get
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();

                sb.Append(@"認証サーバに問題があるため、スタンドアロン認証を解除できません。");
                sb.Append("\n\n再試行する場合は[はい]、");
                sb.Append("\nスタンドアロン認証を解除しないでアンインストールする場合は[いいえ]、");
                sb.Append("\nアンインストールしない場合は[キャンセル]をクリックしてください。");

                return sb.ToString();

            }
        }
        /// <summary>
        /// アンインストール可否のメッセージと、実施
        /// </summary>
        /// <returns></returns>
        public bool CheckInfoToUninstall()
        {
            // Stays true when the registry is flagged broken or the install type is anything other
            // than FIXED_USE, so those installs are removed with no server contact.
            bool ret = true;
            認証_Installer InstallerInstance = 認証_Installer.Instance;

            this.log.Info(InstallerInstance.ToString());

            // When faultFlag is set, initData and the type check are skipped entirely.
            if (InstallerInstance.faultFlag)
            {
                this.log.Info("レジストリが壊れてたままアンインストール。");
            }
            else
            {
                try
                {

                    // Loads the stored data before TYPE is read. Both steps sit inside the try, so
                    // a failure here cancels the uninstall through the catch.
                    InstallerInstance.initData();
                    RegistryTool.INSTALL_TYPE type = InstallerInstance.TYPE;


                    switch (type)
                    {

                        case RegistryTool.INSTALL_TYPE.FIXED_USE:

                            this.log.Info("アンインストールの時、FixUseの場合");

                            System.Text.StringBuilder sb = new System.Text.StringBuilder();

                            sb.Append("このコンピュータのTraToolはスタンドアロン認証でライセンス登録されています。");
                            sb.Append("\n\nスタンドアロン認証を解除してからTraToolをアンインストールすると、");
                            sb.Append("\n他のコンピュータにも現在のライセンスキーでTraToolをインストールできます。");
                            sb.Append("\n他のコンピュータにTraToolをインストールする場合は、スタンドアロン認証を");
                            sb.Append("\n解除してからTraToolをアンインストールしてください。スタンドアロン認証を");
                            sb.Append("\n解除する際には、必ずネットワークに接続した状態で解除してください。");

                            sb.Append("\n\nスタンドアロン認証を解除しないでTraToolをアンインストールすると、");
                            sb.Append("\nこのコンピュータにだけ現在のライセンスキーでTraToolをインストールできます。");

                            sb.Append("\n\nスタンドアロン認証を解除してTraToolをアンインストールする場合は[はい]、\u3000");
                            sb.Append("\nスタンドアロン認証を解除しないでTraToolをアンインストールする場合は[いいえ]、");
                            sb.Append("\nTraToolのアンインストールを中止する場合は、[キャンセル]をクリックしてください。");

                            // Yes releases first and may still cancel, No removes without a
                            // release, and Cancel stops the uninstall.
                            DialogResult response = MessageBox.Show(sb.ToString(), MESSAGEBOX_TITLE, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);

                            switch (response)
                            {
                                case DialogResult.Yes:

                                    this.log.Info("MessageBoxでYesを選択");
                                    ret = RevokeToUninstall(InstallerInstance);
                                    break;
                                case DialogResult.No:
                                    this.log.Info("MessageBoxでNOを選択");
                                    ret = true;
                                    break;
                                case DialogResult.Cancel:
                                    this.log.Info("MessageBoxでCancelを選択");
                                    ret = false;
                                    break;
                            }
                            break;
                    }
                }
                catch (Exception e)
                {
                    this.log.Error("認証失敗 : " + e.Message);
                    ret = false;
                }

            }
            // Reached on both the fault-flag path and the try/catch path, so the log file is
            // closed before the caller starts msiexec.
            this.log.FileClose();
            return ret;

        }

        /// <summary>
        /// アンインストレストを開始する
        /// </summary>
        /// <param name="procName"></param>
        /// <param name="args"></param>
        public void Remove(string procName, string args)
        {

            // Starts the process and returns at once without waiting for it to finish. With
            // EnableRaisingEvents false, no Exited event is raised.
            System.Diagnostics.Process process = new System.Diagnostics.Process();

            process.EnableRaisingEvents = false;
            process.StartInfo.FileName = procName;
            process.StartInfo.Arguments = args;

            process.Start();
        }

        public void SetRegistryValue()
        {
            // Writes the FROM_MENU value name through RegistryTool. Form1 calls this only after
            // CheckInfoToUninstall returns true, and before Remove.
            RegistryTool.INSTANCE.SetRegValueName(RegistryTool.INSTANCE.FROM_MENU);
        }


    }
}
