/*
 * Builds and shows a fixed-width WinForms information dialog with a navy header and drawn logo, a
 * colored highlight line, numbered steps, an optional footer and a close button. Janela lays
 * everything out top-down with a running y coordinate. Each section measures its wrapped text to
 * know how far to advance y, and the final y sets the client height. When PastaPrevia is set, the
 * form is briefly shown, saved as a numbered PNG and closed instead of being shown modally;
 * contadorPrevia numbers these files across calls.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DesligarPC
{
    // Interface das telas informativas e da logo.
    internal static class Ui
    {
        /// <summary>
        /// These three colors are public so callers can pass them as corDestaque; Azul is also used
        /// for the step circles and the button.
        /// </summary>
        public static readonly Color Verde = Color.FromArgb(26, 127, 55);
        public static readonly Color Azul = Color.FromArgb(11, 87, 208);
        public static readonly Color Vermelho = Color.FromArgb(207, 34, 46);
        private static readonly Color Marinho = Color.FromArgb(11, 31, 58);
        private static readonly Color Texto = Color.FromArgb(31, 35, 40);
        private static readonly Color Cinza = Color.FromArgb(89, 99, 110);

        // Quando informada, as telas sao renderizadas em PNG nessa pasta (prova do layout).
        public static string PastaPrevia = null;
        /// <summary>
        /// Incremented before each capture, so successive calls write tela1.png, tela2.png and so
        /// on within one process.
        /// </summary>
        private static int contadorPrevia = 0;

        // Logo projetada: circulo azul com anel de energia e haste central.
        private static void DesenharLogo(Graphics g, Rectangle r)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            using (var fundo = new SolidBrush(Color.FromArgb(30, 80, 150)))
                g.FillEllipse(fundo, r);
            // Every size is a fraction of the rectangle, so the logo scales. For the 56x56 header
            // box at (24,20), the pen is 6.16 wide, the radius is 15.68 and the center is (52,
            // 49.68), which is shifted down 3% of the height.
            using (var pena = new Pen(Color.White, r.Width * 0.11f))
            {
                pena.StartCap = LineCap.Round;
                pena.EndCap = LineCap.Round;
                float raio = r.Width * 0.28f;
                float cx = r.X + r.Width / 2f, cy = r.Y + r.Height / 2f + r.Height * 0.03f;
                // arco aberto no topo (energia)
                g.DrawArc(pena, cx - raio, cy - raio, 2 * raio, 2 * raio, -55, 290);
                // haste central
                g.DrawLine(pena, cx, cy - raio - r.Height * 0.06f, cx, cy - r.Height * 0.02f);
            }
        }

        private static Label Rotulo(string texto, Font fonte, Color cor, int x, int y)
        {
            // AutoSize sizes the label to its text, and the transparent background lets the header
            // color show through.
            return new Label { Text = texto, Font = fonte, ForeColor = cor, AutoSize = true,
                BackColor = Color.Transparent, Location = new Point(x, y) };
        }

        // Janela informativa generica: cabecalho com logo, destaque, lista numerada, rodape e botao.
        public static void Janela(string titulo, string subtitulo, string destaque,
            Color corDestaque, string[] passos, string rodape, string botao)
        {
            Application.EnableVisualStyles();
            var f = new Form();
            f.AutoScaleMode = AutoScaleMode.Dpi;
            f.AutoScaleDimensions = new SizeF(96F, 96F);   // fixa a escala: largura estavel em qualquer DPI
            f.Text = "Desligar PC";
            f.StartPosition = FormStartPosition.CenterScreen;
            f.FormBorderStyle = FormBorderStyle.FixedDialog;
            f.MaximizeBox = false;
            f.MinimizeBox = false;
            f.BackColor = Color.White;
            f.Font = new Font("Segoe UI", 10f);
            // The icon comes from the running executable; if extraction fails, the form keeps its
            // default icon.
            try { f.Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath); } catch { }

            // Cabecalho azul marinho com a logo
            var header = new Panel { Dock = DockStyle.Top, Height = 96, BackColor = Marinho };
            // The logo is repainted on every header paint, as a 56px square inside the 96px
            // header.
            header.Paint += (s, e) => DesenharLogo(e.Graphics, new Rectangle(24, 20, 56, 56));
            header.Controls.Add(Rotulo(titulo, new Font("Segoe UI Semibold", 18f), Color.White, 96, 14));
            header.Controls.Add(Rotulo(subtitulo, new Font("Segoe UI", 9.5f), Color.FromArgb(170, 190, 220), 98, 56));
            f.Controls.Add(header);

            // Content starts 16px below the 96px header.
            int y = 112;
            // Destaque (status em cor forte)
            f.Controls.Add(Rotulo(destaque, new Font("Segoe UI Semibold", 14f), corDestaque, 24, y));
            y += 52;

            // Passos numerados em circulos azuis
            var fontePasso = new Font("Segoe UI", 10f);
            for (int i = 0; i < passos.Length; i++)
            {
                // A per-iteration copy is needed because the for variable i is shared by all
                // iterations; capturing it directly would make every circle show the loop's final
                // value.
                int numero = i + 1;
                var circulo = new Panel { Size = new Size(28, 28), Location = new Point(24, y),
                    BackColor = Color.White };
                circulo.Paint += (s, e) =>
                {
                    e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                    using (var b = new SolidBrush(Azul))
                        e.Graphics.FillEllipse(b, 0, 0, 27, 27);
                    using (var fonteNumero = new Font("Segoe UI Semibold", 10f))
                        TextRenderer.DrawText(e.Graphics, numero.ToString(),
                            fonteNumero, new Rectangle(0, 0, 28, 28),
                            Color.White, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                };
                f.Controls.Add(circulo);
                int largura = 430;
                // Passing a height of 0 with WordBreak returns the height the text needs when
                // wrapped at 430px, so the label can be sized to fit.
                var tamanho = TextRenderer.MeasureText(passos[i], fontePasso, new Size(largura, 0), TextFormatFlags.WordBreak);
                var lb = new Label { Text = passos[i], Font = fontePasso, ForeColor = Texto,
                    AutoSize = false, Location = new Point(64, y + 3),
                    Size = new Size(largura + 2, tamanho.Height + 6) };
                f.Controls.Add(lb);
                // Rows advance at least 36px so the 28px circles never touch; for example, 40px of
                // wrapped text advances y by 58.
                y += Math.Max(36, tamanho.Height + 18);
            }

            // Rodape (quando informado) e botao
            if (!string.IsNullOrEmpty(rodape))
            {
                // A 1px divider from x 24 to 496 keeps the 24px margins of the 520px-wide client
                // area.
                var linha = new Panel { BackColor = Color.FromArgb(209, 217, 224),
                    Location = new Point(24, y + 4), Size = new Size(472, 1) };
                f.Controls.Add(linha);
                var fonteRodape = new Font("Segoe UI", 8.5f);
                var tr = TextRenderer.MeasureText(rodape, fonteRodape, new Size(470, 0), TextFormatFlags.WordBreak);
                var lr = new Label { Text = rodape, Font = fonteRodape, ForeColor = Cinza,
                    AutoSize = false, Location = new Point(24, y + 14),
                    Size = new Size(472, tr.Height + 6) };
                f.Controls.Add(lr);
                // For example, a 30px footer moves y down by 64, covering the divider, the text
                // and the spacing.
                y += tr.Height + 34;
            }

            var btn = new Button();
            btn.Text = botao;
            btn.Font = new Font("Segoe UI Semibold", 10f);
            btn.Size = new Size(128, 38);
            // 368 + 128 = 496, so the button is right-aligned to the 24px margin.
            btn.Location = new Point(368, y + 6);
            btn.FlatStyle = FlatStyle.Flat;
            btn.FlatAppearance.BorderSize = 0;
            btn.BackColor = Azul;
            btn.ForeColor = Color.White;
            btn.Cursor = Cursors.Hand;
            btn.Click += (s, e) => f.Close();
            // Pressing Enter triggers the button and closes the dialog.
            f.AcceptButton = btn;
            f.Controls.Add(btn);

            // The height is the button top (y + 6) plus its 38px height plus a 24px bottom margin.
            f.ClientSize = new Size(520, y + 6 + btn.Height + 24);

            if (PastaPrevia != null)
            {
                // Modo captura: renderiza o formulario em PNG para prova visual do layout.
                f.Show();
                // Pending window messages are processed so the shown form is laid out and painted
                // before it is captured.
                Application.DoEvents();
                // f.Width and f.Height include the border and title bar, so the image shows the
                // whole window.
                var bmp = new Bitmap(f.Width, f.Height);
                f.DrawToBitmap(bmp, new Rectangle(0, 0, f.Width, f.Height));
                bmp.Save(System.IO.Path.Combine(PastaPrevia, "tela" + (++contadorPrevia) + ".png"),
                    System.Drawing.Imaging.ImageFormat.Png);
                bmp.Dispose();
                f.Close();
                return;
            }
            // Outside capture mode the dialog stays above other windows and blocks until closed,
            // then it is disposed.
            f.TopMost = true;
            f.ShowDialog();
            f.Dispose();
        }
    }
}
