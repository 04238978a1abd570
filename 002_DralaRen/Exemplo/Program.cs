// Exemplo do programa que chama a DralaRen: confirma no Farmácia Popular a autorização que o paciente trouxe, com o
// cupom da venda, e confirma o recebimento dos medicamentos vendidos por ela.
using System;

namespace DralaRen.Exemplo
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            // All four arguments are needed. Exit code 2 means wrong usage, 1 means a code not
            // starting with "00", and 0 means success.
            if (args.Length < 4)
            {
                Console.WriteLine("Uso: DralaRen.Exemplo.exe <url do serviço> <autorização> <solicitação da farmácia> <cupom>");
                return 2;
            }
            var fp = new DralaRen();
            fp.SetaUrlFarmaciaPopular(args[0]);
            var usuario = new Usuario { usuarioFarmacia = "FARMACIA01", senhaFarmacia = "fp2024", usuarioVendedor = "VENDEDOR3", senhaVendedor = "1234" };

            RetornoConfirmacao confirmacao = fp.ConfirmarAutorizacao(new Solicitacao { nuAutorizacao = args[1], coSolicitacaoFarmacia = args[2], nuCupomFiscal = args[3] }, usuario);
            Console.WriteLine("Autorização: " + confirmacao.cdCodigo + " " + confirmacao.statusConfirmacao + confirmacao.descMensagemErro);
            // Receipt is confirmed only after the authorization came back with a code starting
            // with "00".
            if (!confirmacao.cdCodigo.StartsWith("00")) return 1;

            fp.clearmedicamento();
            fp.addmedicamento(new Medicamento { coCodigoBarra = "7891000001004", qtAutorizada = 2, vlPrecoSubsidiadoMS = 5.80, vlPrecoSubsidiadoPaciente = 0.65 });
            RetornoRecebimento recebimento = fp.confirmarRecebimento(usuario, new Recebimento { nuAutorizacao = args[1], nuCupomFiscal = args[3] });
            Console.WriteLine("Recebimento: " + recebimento.codigoRetorno + " " + recebimento.statusRecebimento + recebimento.mensagemRetorno);
            // The coupon text uses "@" as its line break; a null coupon prints an empty line.
            Console.WriteLine((recebimento.CupomVinculado ?? "").Replace("@", Environment.NewLine));
            return recebimento.codigoRetorno.StartsWith("00") ? 0 : 1;
        }
    }
}
