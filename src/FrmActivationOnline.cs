using Wellazo.Exams.Dratetra.WebInterface;
using System;
using System.Windows.Forms;
using System.Windows.Input;
using System.IO;
using global::Dratetra.Exam.Encrypt;
using Exam = global::Dratetra.Exam.Base;
using Wellazo.Text;
using Wellazo.Exams.Dratetra.Encryption;
using Wellazo.Exams.Dratetra.Encryption.ServerSide.Service;
using System.Security.Cryptography;
using System.Runtime.InteropServices;


namespace Wellazo.Exams.Dratetra.UI.Forms
{
    public partial class FrmActivationOnline : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Integration.ElementHost elemHostOffline;
        private global::Wellazo.Dratetra.Exams.UI.UserControls.UCOnlineActivate UCOnlineActivator;
        private System.Windows.Forms.Integration.ElementHost elemHostLogin;
        private global::Wellazo.Dratetra.Exams.UI.UserControls.UCLogin ucLogin;

        public bool Directlogin { get; private set; }

        private WebAccessor WebAccessor { get; set; }
        private string Title { get; set; }
        private RijndaelManaged RijndaelManaged { get; set; }

        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HT_CAPTION = 0x2;

        [DllImportAttribute("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        [DllImportAttribute("user32.dll")]
        public static extern bool ReleaseCapture();

        public FrmActivationOnline(WebAccessor webAccessor = null, string title = null, bool directionLogin = false, bool offmode = false, bool isonlineOnly = false)
        {
            Directlogin = directionLogin;
            InitializeComponent();

            this.UCOnlineActivator.IsOnlineOnly = isonlineOnly;

            this.UCOnlineActivator.Title = ucLogin.Title = Title = title;

            this.WebAccessor = webAccessor;
            if (!offmode)
            {
                UCOnlineActivator_OnBtnSwitchOnline(this, null);
            }


            this.UCOnlineActivator.OnActivateClick += new EventHandler(BtnValidate_Click);
            this.UCOnlineActivator.OnCloseClick += new EventHandler(BtnExit_Click);
            this.UCOnlineActivator.OnTryUseClick += new EventHandler(BtnTempUse_Click);

            this.ucLogin.IsOnlyOnlineMode = isonlineOnly;
            this.UCOnlineActivator.OnBtnSwitchOnline += new EventHandler(UCOnlineActivator_OnBtnSwitchOnline);
            this.ucLogin.OnClosed += new EventHandler(BtnExit_Click);
            this.ucLogin.OnSwitchOffline += new EventHandler(UcLogin_OnSwitchOffline);
            this.ucLogin.OnTryUse += new EventHandler(BtnTempUse_Click);
            this.ucLogin.OnBtnRegister += new EventHandler(UcLogin_OnBtnRegister);
            this.ucLogin.OnLogin += new EventHandler(BtnLogin_Click);
            this.ucLogin.OnActivated += new EventHandler(UcLogin_OnActivated);
            this.UCOnlineActivator.OnDragMove += new EventHandler(UCOnlineActivator_OnDragMove);
            this.ucLogin.Mode = webAccessor != null && webAccessor.UserName != null ? global::Wellazo.Dratetra.Exams.UI.UserControls.UCLogin.ModeType.Login : global::Wellazo.Dratetra.Exams.UI.UserControls.UCLogin.ModeType.Offline;

            RijndaelManaged = new RijndaelManaged();

            this.ucLogin.OnDragMove += new EventHandler(UCOnlineActivator_OnDragMove);

            var r = RijndaelManaged;
            r.BlockSize = 128;
            r.KeySize = 128;
            r.Mode = CipherMode.ECB;
            r.Padding = PaddingMode.Zeros;
            var path = Path.Combine(Application.StartupPath, "user.dat");
            if (File.Exists(path))
            {
                var buf = File.ReadAllBytes(path);
                r.Key = MD5.Create().ComputeHash(File.ReadAllBytes(Application.ExecutablePath));
                var v = r.CreateDecryptor().TransformFinalBlock(buf, 0, buf.Length);
                var s = StringHelper.RemoveChars(System.Text.Encoding.ASCII.GetString(v), "\0\r\n");
                var tx = s.IndexOf('=');
                ucLogin.RememberPasswordChecked = tx >= 0 && tx != s.Length - 1;
                if (tx < 0)
                {
                    return;
                }
                if (tx > 0)
                {
                    ucLogin.User = s.Substring(0, tx);
                }

                if (ucLogin.RememberPasswordChecked)
                {
                    ucLogin.Password = s.Replace("\0", "").Trim().Substring(tx + 1);
                }
            }
        }

        private void UCOnlineActivator_OnDragMove(object sender, EventArgs e)
        {
            ReleaseCapture();
            SendMessage(this.Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
        }

        private void UCOnlineActivator_OnBtnSwitchOnline(object sender, EventArgs e)
        {
            Width = 400;
            Height = 500;
        }

        private void BtnValidate_Click(object sender, EventArgs e)
        {
            var err = ActiveOffline(UCOnlineActivator.Card, UCOnlineActivator.Password, out _);
            if (err == null)
            {
                DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show(err);
            }
        }

        private void BtnTempUse_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Retry;
        }

        private void UcLogin_OnBtnRegister(object sender, EventArgs e)
        {
            new FrmMember(WebAccessor, Title).ShowDialog(this);
        }

        private void UcLogin_OnActivated(object sender, EventArgs e)
        {
            PersionVersionEncryptModuleEntry.IsActivation = true;
            DialogResult = DialogResult.OK;
        }

        private void UcLogin_OnSwitchOffline(object sender, EventArgs e)
        {
            Width = 800;
            Height = 500;
        }

        private void BtnExit_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        public static string ActiveOffline(string card, string password, out int itval)
        {
            itval = 0;
            try
            {
                var p = Path.Combine(Application.StartupPath, "key.dat");
                var r = PersionVersionEncryptModuleEntry.WebAccessor.GetOffineActiveCode(PersionVersionEncryptModuleEntry.ImportantClass.ProductId, card, password);
                if (r.status == 0 && r.sCode != null && r.sCode != "null")
                {
                    DateTime now;
                    string spName;
                    int spId;
                    if (PersionVersionEncryptModuleEntry.ImportantClass.Activation.VerifyRegisterCode(PersionVersionEncryptModuleEntry.ImportantClass.ProductId, r.sCode, out now, out spName, out spId))
                    {
                        using (var sw = new StreamWriter(p))
                        {
                            sw.WriteLine(r.sCode);
                        }
                        PersionVersionEncryptModuleEntry.IsActivation = true;
                        itval = spId;
                        return null;
                    }
                    else
                    {
                        r.rspMsg = spName;
                    }
                }

                return r.rspMsg;
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }


        private void BtnLogin_Click(object sender, EventArgs e)
        {
#if !DEBUG
            string err;
            if (this.ucLogin.CheckNet(out err) && !WebAccessor.InvokeParser(WebAccessor.GetCurrentTimeVer(), (x) => x.Data, out err))
            {
                MessageBox.Show(err);
                return;
            }
#endif
            DialogResult = DialogResult.OK;
        }
    }
}
