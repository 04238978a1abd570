// Stand-in for Tulpep.NotificationWindow.PopupNotifier: a borderless window at the bottom right of the
// screen with a title and a text, closed after Delay milliseconds or by its close button.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Tulpep.NotificationWindow
{
    public class PopupNotifier : Component
    {
        public string TitleText { get; set; }
        public string ContentText { get; set; }
        public Padding TitlePadding { get; set; }
        public bool IsRightToLeft { get; set; }
        public bool ShowCloseButton { get; set; } = true;
        public Size Size { get; set; } = new Size(400, 100);
        public Color ContentColor { get; set; } = SystemColors.ControlText;
        public Color TitleColor { get; set; } = SystemColors.ControlText;
        public Color BodyColor { get; set; } = SystemColors.Control;
        public Color BorderColor { get; set; } = SystemColors.WindowFrame;
        public Font TitleFont { get; set; } = SystemFonts.CaptionFont;
        public Font ContentFont { get; set; } = SystemFonts.MessageBoxFont;
        public int Delay { get; set; } = 3000;

        public void Popup()
        {
            RightToLeft rtl = IsRightToLeft ? RightToLeft.Yes : RightToLeft.No;
            Form janela = new Form
            {
                FormBorderStyle = FormBorderStyle.None,
                ShowInTaskbar = false,
                TopMost = true,
                StartPosition = FormStartPosition.Manual,
                Size = Size,
                BackColor = BorderColor,
                Padding = new Padding(1),
                RightToLeft = rtl
            };
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            janela.Location = new Point(area.Right - Size.Width, area.Bottom - Size.Height);

            Panel corpo = new Panel { Dock = DockStyle.Fill, BackColor = BodyColor };
            Label conteudo = new Label { Dock = DockStyle.Fill, Text = ContentText, Font = ContentFont, ForeColor = ContentColor, RightToLeft = rtl };
            Label titulo = new Label { Dock = DockStyle.Top, AutoSize = false, Text = TitleText, Font = TitleFont, ForeColor = TitleColor, Padding = TitlePadding, RightToLeft = rtl };
            titulo.Height = TitleFont.Height + TitlePadding.Vertical;
            corpo.Controls.Add(conteudo);
            corpo.Controls.Add(titulo);
            if (ShowCloseButton)
            {
                Button fechar = new Button { Text = "X", FlatStyle = FlatStyle.Flat, Size = new Size(24, 24), ForeColor = TitleColor, BackColor = BodyColor };
                fechar.Location = new Point(IsRightToLeft ? 4 : Size.Width - 30, 4);
                fechar.Click += (s, e) => janela.Close();
                corpo.Controls.Add(fechar);
                fechar.BringToFront();
            }
            janela.Controls.Add(corpo);

            Timer tempo = new Timer { Interval = Math.Max(1, Delay) };
            tempo.Tick += (s, e) => janela.Close();
            janela.FormClosed += (s, e) => { tempo.Dispose(); janela.Dispose(); };
            // The window appears and closes at once, without the fade or slide that the Tulpep
            // notifier plays for AnimationDuration.
            janela.Show();
            tempo.Start();
        }
    }
}
