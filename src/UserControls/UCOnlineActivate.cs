/*
 * Card-and-password panel whose four buttons only raise events for the host form. Card reads
 * UCPanel's shared name box.
 */
using System;
using System.Windows.Controls;

namespace Wellazo.Dratetra.Exams.UI.UserControls
{
    public class UCOnlineActivate : UCPanel
    {
        private readonly Button activate;

        public event EventHandler OnActivateClick, OnTryUseClick, OnBtnSwitchOnline, OnCloseClick;

        public string Card => nameBox.Text;
        /// <summary>
        /// Online-only mode disables the Activate button rather than hiding it.
        /// </summary>
        public bool IsOnlineOnly { get => !activate.IsEnabled; set => activate.IsEnabled = !value; }

        public UCOnlineActivate() : base("Card")
        {
            activate = Button("Activate", () => OnActivateClick?.Invoke(this, EventArgs.Empty));
            Button("Try", () => OnTryUseClick?.Invoke(this, EventArgs.Empty));
            Button("Sign in online", () => OnBtnSwitchOnline?.Invoke(this, EventArgs.Empty));
            Button("Close", () => OnCloseClick?.Invoke(this, EventArgs.Empty));
        }
    }
}
