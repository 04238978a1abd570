using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PDVNFCe.PlataformaBeltaro.Util
{
    public class ButtonCardPlataformaBeltaro : Button
    {
        public string TituloCard
        {
            get;
            set;
        }

        public string SubTitulo
        {
            get;
            set;
        }

        public List<string> Itens { get; set; } = new List<string>();

        public ButtonCardPlataformaBeltaro()
        {
            FlatStyle = FlatStyle.Flat;
            BackColor = Color.White;
            ForeColor = Color.FromArgb(65, 30, 90);
            Size = new Size(420, 180);
            Font = new Font("Arial", 8F, FontStyle.Regular);
            FlatAppearance.BorderSize = 2;
            TextAlign = ContentAlignment.TopLeft;
            Padding = new Padding(10);
        }

        /// <summary>
        /// The title, subtitle and items are drawn over the base button at fixed offsets (10, 38,
        /// 63, then +20 per item) with no wrapping; on the default 180px height, items past about
        /// the fifth are clipped.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            var g = e.Graphics;
            using (var foreBrush = new SolidBrush(ForeColor))
            {
                int y = 10;

                // The title and subtitle fonts are created and disposed on every paint.
                using (Font titleFont = new Font(
                        Font.FontFamily,
                        12,
                        FontStyle.Bold))
                {
                    g.DrawString(TituloCard, titleFont, foreBrush, 10, y);
                    y += 28;
                }

                using (Font subFont = new Font(
                        Font.FontFamily,
                        9,
                        FontStyle.Regular))
                {
                    g.DrawString(SubTitulo, subFont, foreBrush, 10, y);
                    y += 25;
                }

                foreach (var item in Itens)
                {
                    // Items use the control's own Font, which is 8pt Arial by default.
                    g.DrawString("🔹 " + item, Font, foreBrush, 10, y);
                    y += 20;
                }
            }
        }
    }
}
