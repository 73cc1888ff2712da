/*
 * Base white panel that stacks a title, a labelled name box and a password box. Subclasses append
 * buttons below these through Button. A left mouse press anywhere on the panel raises OnDragMove
 * for the host.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Wellazo.Dratetra.Exams.UI.UserControls
{
    public class UCPanel : UserControl
    {
        protected readonly StackPanel View;
        protected readonly TextBox nameBox = new TextBox();
        private readonly PasswordBox passwordBox = new PasswordBox();
        private readonly TextBlock title = new TextBlock { FontSize = 20 };

        public event EventHandler OnDragMove;

        public string Title { get => title.Text; set => title.Text = value; }
        public string Password { get => passwordBox.Password; set => passwordBox.Password = value; }

        public UCPanel(string nameLabel)
        {
            Background = Brushes.White;
            Content = View = new StackPanel { Margin = new Thickness(20), Children = { title, new Label { Content = nameLabel }, nameBox, new Label { Content = "Password" }, passwordBox } };
            MouseLeftButtonDown += (s, e) => OnDragMove?.Invoke(this, e);
        }

        /// <summary>
        /// Buttons appear in call order under the existing fields. The click handler ignores the
        /// routed event arguments. The button is returned so callers can change it later.
        /// </summary>
        protected Button Button(string text, Action click)
        {
            var b = new Button { Content = text, Margin = new Thickness(0, 8, 0, 0) };
            b.Click += (s, e) => click();
            View.Children.Add(b);
            return b;
        }
    }
}
