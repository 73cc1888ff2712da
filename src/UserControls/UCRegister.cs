/*
 * Registration panel with User and Password fields; its Register and Close buttons only raise
 * events and leave the web call to the host.
 */
using System;

namespace Wellazo.Dratetra.Exams.UI.UserControls
{
    public class UCRegister : UCPanel
    {
        public event EventHandler<EventArgs> OnRegisterClick;
        public event EventHandler OnClose;

        public string User => nameBox.Text;

        public UCRegister() : base("User")
        {
            Button("Register", () => OnRegisterClick?.Invoke(this, EventArgs.Empty));
            Button("Close", () => OnClose?.Invoke(this, EventArgs.Empty));
        }
    }
}
