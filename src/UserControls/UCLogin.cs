/*
 * Login panel built on UCPanel that adds a remember-password box and five buttons. Each button
 * raises an event for the hosting form, except Login, which calls the web service itself. A
 * successful login whose returned sCode verifies against the product's Activation raises
 * OnActivated, any other success raises OnLogin, and a failure shows the server message. When the
 * panel loads in Offline mode with the Offline button visible, it immediately raises
 * OnSwitchOffline.
 */
using Dratetra.Exam.Encrypt;
using System;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;

namespace Wellazo.Dratetra.Exams.UI.UserControls
{
    public class UCLogin : UCPanel
    {
        public enum ModeType { Login, Offline }

        private readonly CheckBox remember = new CheckBox { Content = "Remember password" };
        private readonly Button offline;

        public event EventHandler OnClosed, OnTryUse, OnBtnRegister, OnSwitchOffline, OnLogin, OnActivated;

        public string User { get => nameBox.Text; set => nameBox.Text = value; }
        public bool RememberPasswordChecked { get => remember.IsChecked == true; set => remember.IsChecked = value; }
        /// <summary>
        /// Online-only mode is stored only as the Offline button's visibility; true collapses the
        /// button.
        /// </summary>
        public bool IsOnlyOnlineMode { get => offline.Visibility != Visibility.Visible; set => offline.Visibility = value ? Visibility.Collapsed : Visibility.Visible; }
        public ModeType Mode { get; set; }

        public UCLogin() : base("User")
        {
            View.Children.Add(remember);
            Button("Login", Login);
            Button("Register", () => OnBtnRegister?.Invoke(this, EventArgs.Empty));
            Button("Try", () => OnTryUse?.Invoke(this, EventArgs.Empty));
            offline = Button("Offline", () => OnSwitchOffline?.Invoke(this, EventArgs.Empty));
            Button("Close", () => OnClosed?.Invoke(this, EventArgs.Empty));
            Loaded += (s, e) =>
            {
                // Skipped when online-only mode has hidden the Offline button.
                if (Mode == ModeType.Offline && !IsOnlyOnlineMode)
                {
                    OnSwitchOffline?.Invoke(this, e);
                }
            };
        }

        public bool CheckNet(out string err)
        {
            // Reports only whether some network connection is up, not whether the server can be
            // reached.
            err = NetworkInterface.GetIsNetworkAvailable() ? null : "The network is unavailable";
            return err == null;
        }

        private void Login()
        {
            var c = PersionVersionEncryptModuleEntry.ImportantClass;
            var r = PersionVersionEncryptModuleEntry.WebAccessor.Login(User, Password);
            if (r.status != 0)
            {
                MessageBox.Show(r.rspMsg);
            }
            else if (r.sCode != null && c.Activation.VerifyRegisterCode(c.ProductId, r.sCode, out _, out _, out _))
            {
                OnActivated?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                OnLogin?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
