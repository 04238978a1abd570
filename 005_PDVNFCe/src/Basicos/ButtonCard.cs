/*
 * Draws a white, flat, 300 by 100 card button whose normal rendering is overlaid with three
 * left-aligned text lines in the fore color. The first line is a bold 12-point title, followed by
 * the date range and the bonus text in the control's own font.
 */
using System.Drawing;
using System.Windows.Forms;

namespace PDVNFCe.Basicos
{
	public class ButtonCard : Button
	{
        public string TituloCard { get; set; }
        public string DataInicioFim { get; set; }
        public string BonusValue { get; set; }

        public ButtonCard()
        {
            FlatStyle = FlatStyle.Flat;
            BackColor = Color.White;
            ForeColor = Color.FromArgb(65, 30, 90);
            Size = new Size(300, 100);
            Font = new Font("Arial", 8, FontStyle.Regular);
            FlatAppearance.BorderSize = 2;
            TextAlign = ContentAlignment.TopLeft;
            Padding = new Padding(10);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (var brush = new SolidBrush(ForeColor))
            {
                var graphics = e.Graphics;
                // y starts at 10 and grows by 30 after the title and by 25 after the date, which
                // places the three lines at 10, 40 and 65 pixels.
                int y = 10;

                using (var titleFont = new Font(Font.FontFamily, 12, FontStyle.Bold))
                {
                    graphics.DrawString(TituloCard, titleFont, brush, 10, y);
                    y += 30;
                }

                // A null date or bonus falls back to an empty string before drawing.
                graphics.DrawString(DataInicioFim ?? "", Font, brush, 10, y);
                y += 25;

                graphics.DrawString(BonusValue ?? "", Font, brush, 10, y);
            }
        }
    }
}
