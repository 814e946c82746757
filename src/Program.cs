using System;

namespace DesligarPC
{
    // Ponto de entrada: mostra a tela informativa; com --previa <pasta> salva as telas em PNG nessa pasta.
    internal static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length == 2 && args[0] == "--previa")
                Ui.PastaPrevia = args[1];
            Ui.Janela("Desligar PC", "Tela informativa do programa",
                "Esta janela e apenas informativa", Ui.Azul,
                new[] {
                    "Clique em Fechar ou tecle Enter para fechar esta janela.",
                    "Para salvar as telas em PNG, inicie com --previa <pasta> (a pasta deve existir)."
                },
                "Nada e desligado por esta janela.", "Fechar");
        }
    }
}
