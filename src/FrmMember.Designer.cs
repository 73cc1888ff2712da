using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Wellazo.Dratetra.Exams.UI.UserControls;

namespace Wellazo.Exams.Dratetra.UI.Forms
{
    partial class FrmMember
    {
        private void InitializeComponent()
        {
            elementHost1 = new ElementHost { Dock = DockStyle.Fill, Child = ucRegister1 = new UCRegister() };
            Controls.Add(elementHost1);
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(400, 500);
        }
    }
}
