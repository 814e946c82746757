/*
 * Exercises Ui.Janela in two modes: preview mode, where Ui.PastaPrevia names a fresh temporary
 * folder and each call leaves a numbered PNG, and windowed mode, where a timer finds the open form
 * and clicks its accept button so the call can return. Tela compares the folder's files before and
 * after one call to isolate the new image, and Numero and Altura read its sequence number and
 * height. The preview test restores PastaPrevia to null in finally, so later tests open a real
 * window.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DesligarPC.Tests
{
    // Uma so classe: os testes que mexem no estatico Ui.PastaPrevia nunca rodam ao mesmo tempo.
    public class UiTestes
    {
        private static string PastaNova()
        {
            var pasta = Path.Combine(Path.GetTempPath(), "desligarpc-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(pasta);
            return pasta;
        }

        // Mostra uma tela em modo previa e devolve o PNG que ela deixou em Ui.PastaPrevia.
        private static string Tela(string rodape, string passo)
        {
            var antes = Directory.GetFiles(Ui.PastaPrevia);
            Ui.Janela("Desligar PC", "Subtitulo", "Destaque", Ui.Verde, new[] { passo, "Outro passo" }, rodape, "OK");
            // Single throws unless the call added exactly one file, so a screen that saves nothing
            // or several files fails here.
            return Directory.GetFiles(Ui.PastaPrevia).Except(antes).Single();
        }

        private static int Numero(string arquivo)
        {
            // Strips the "tela" prefix from the file name, for example "tela3.png" to "tela3" to
            // "3" to 3.
            return int.Parse(Path.GetFileNameWithoutExtension(arquivo).Substring("tela".Length));
        }

        private static int Altura(string arquivo)
        {
            // Disposing the Bitmap releases its hold on the PNG file.
            using (var bmp = new Bitmap(arquivo))
                return bmp.Height;
        }

        [Fact]
        public void ProgramaComPreviaSalvaTela1ESai()
        {
            var pasta = PastaNova();
            var exe = typeof(Ui).Assembly.Location;
            // Runs the built assembly under mono, quoting both paths so spaces survive.
            using (var p = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" --previa \"" + pasta + "\"")
                { UseShellExecute = false }))
            {
                // If preview mode waited for a click, WaitForExit returns false after 60 seconds.
                Assert.True(p.WaitForExit(60000), "o programa esperou um clique no modo previa");
                Assert.Equal(0, p.ExitCode);
            }
            using (var bmp = new Bitmap(Path.Combine(pasta, "tela1.png")))
                Assert.True(bmp.Width > 0 && bmp.Height > 0);
        }

        [Fact]
        public void PreviaNumeraEmOrdemEAjustaAAltura()
        {
            Ui.PastaPrevia = PastaNova();
            try
            {
                var comRodape = Tela("Rodape", "Passo curto");
                var semRodape = Tela("", "Passo curto");
                // Eight repeats make the step long enough to wrap.
                var longo = Tela("Rodape", string.Join(" ", Enumerable.Repeat("passo que quebra em varias linhas", 8)));

                Assert.Equal(Numero(comRodape) + 1, Numero(semRodape));
                Assert.Equal(Numero(semRodape) + 1, Numero(longo));
                Assert.True(Altura(semRodape) < Altura(comRodape), "sem rodape a tela deveria ser mais baixa");
                Assert.True(Altura(longo) > Altura(comRodape), "um passo que quebra linhas deveria crescer a tela");
            }
            finally
            {
                Ui.PastaPrevia = null;
            }
        }

        [Fact]
        public void JanelaAbertaFechaPeloBotao()
        {
            bool topMost = false, botaoDentro = false;
            // A Forms timer ticks on the UI thread through the message loop that runs while Janela
            // waits, so it may touch the form.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                var f = Application.OpenForms.Cast<Form>().FirstOrDefault();
                // The form or its accept button may not exist yet, so the timer keeps polling
                // every 200 ms.
                if (f == null || f.AcceptButton == null)
                    return;
                // Stopping first prevents a second click on a later tick.
                timer.Stop();
                topMost = f.TopMost;
                botaoDentro = f.ClientRectangle.Contains(((Control)f.AcceptButton).Bounds);
                f.AcceptButton.PerformClick();
            };
            timer.Start();
            Ui.Janela("Desligar PC", "Subtitulo", "Destaque", Ui.Vermelho, new[] { "Passo" }, "Rodape", "Fechar");
            timer.Dispose();
            Assert.True(topMost);
            Assert.True(botaoDentro);
        }
    }
}
