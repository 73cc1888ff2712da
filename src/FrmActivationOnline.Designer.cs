using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Wellazo.Dratetra.Exams.UI.UserControls;

namespace Wellazo.Exams.Dratetra.UI.Forms
{
    partial class FrmActivationOnline
    {
        private void InitializeComponent()
        {
            elemHostLogin = new ElementHost { Dock = DockStyle.Left, Width = 400, Child = ucLogin = new UCLogin() };
            elemHostOffline = new ElementHost { Dock = DockStyle.Fill, Child = UCOnlineActivator = new UCOnlineActivate() };
            Controls.Add(elemHostOffline);
            Controls.Add(elemHostLogin);
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(800, 500);
        }
    }
}
