// Exemplo do programa que chama a WelteTec: com o programa da PBM (Orizon) atendendo na pasta dada (REQ e RESP),
// lista os projetos, captura a pré-autorização, finaliza a venda dos produtos autorizados e cancela a venda.
using System;
using System.Linq;
using WelteTec;
using WelteTec.Objetos;

namespace WelteTec.Exemplo
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            // Exit codes are 2 for missing arguments, 1 when a step is refused, and 0 only when
            // the sale is made and then cancelled.
            if (args.Length < 2)
            {
                Console.WriteLine("Uso: WelteTec.Exemplo.exe <pasta do programa da PBM> <autorização> [projeto]");
                return 2;
            }
            var pbm = new WelteTec { PastaComunicaoPBM = args[0], CNPJEmpresa = "11222333000181", NomeEmpresa = "Farmácia Modelo" };

            RET_Projetos projetos = pbm.Projetos(enumTipoPBM.Orizon);
            Console.WriteLine("Projetos: " + projetos.Status + " " + projetos.Mensagem + string.Join(", ", projetos.Projetos ?? new string[0]));
            // The third argument wins. Otherwise the first listed project is used, or empty when
            // the list is empty or null.
            string projeto = args.Length > 2 ? args[2] : projetos.Projetos?.FirstOrDefault() ?? "";

            RET_Capturar captura = pbm.CapturarPreAutorizacao(enumTipoPBM.Orizon, args[1], "", projeto);
            Console.WriteLine("Captura: " + captura.Status + " " + captura.Mensagem);
            foreach (RET_ProdutosPBM p in captura.ProdutosPBM)
                Console.WriteLine($"  {p.EAN} {p.Descricao} {p.Quantidade} x {p.ValorCliente:0.00} (PMC {p.ValorPMC:0.00})");
            if (captura.Status != "OK") return 1;

            var venda = new ENV_Finalizar { NumeroPDV = 1, NumeroCupom = 123, Autorizacao = captura.NSU, Projeto = projeto };
            // Every captured product is sent back, with the PMC as the coupon value and the
            // customer price as the net value.
            foreach (RET_ProdutosPBM p in captura.ProdutosPBM)
                venda.addProduto(new ENV_ProdutosPBM { EAN = p.EAN, Quantidade = p.Quantidade, ValorCupom = p.ValorPMC, ValorLiquido = p.ValorCliente });
            RET_Finalizar final = pbm.FinalizarPreAutorizacao(enumTipoPBM.Orizon, venda, captura);
            Console.WriteLine("Finalização: " + final.Status + " NSU " + final.NSU + " " + final.Mensagem);
            // The receipt is one string with "@" between lines. A null receipt prints nothing.
            Console.Write((final.Recibo ?? "").Replace("@", Environment.NewLine));
            if (final.Status != "OK") return 1;

            // This cancels by the sale's NSU, not the authorisation, and uses the same PDV and
            // coupon as the sale.
            RET_Cancelar cancela = pbm.CancelarVenda(enumTipoPBM.Orizon, new ENV_Cancelar { NSU = final.NSU, NumeroPDV = 1, NumeroCupom = 123 });
            Console.WriteLine("Cancelamento: " + cancela.Status + " " + cancela.Mensagem);
            return cancela.Status == "OK" ? 0 : 1;
        }
    }
}
