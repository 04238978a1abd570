using PDVNFCe.Basicos;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using PDVNFCe.TEF;

namespace PDVNFCe
{
    public partial class mdiMenu
    {
        /// <summary>
        /// Escolhe o gerenciador TEF como frmQrBeltaro.InicializaTEF (Auttar pelo ConfigAuttar do PDV.xml, senão
        /// GERENCIADOR_TEF quando o TEF é dedicado), inicia a comunicação e desfaz as transações que ficaram pendentes.
        /// </summary>
        partial void IniciaTEF()
        {
            var chave = "ConfigAuttar";
            bool booAuttar = clsFuncoes.GetConfig(chave, "Desativado") != "1" &&
                (clsFuncoes.GetConfig(chave, "IP").Trim() != "" || clsFuncoes.GetConfig(chave, "Estabelecimento").Trim() != "" || clsFuncoes.GetConfig(chave, "Terminal") != "");

            if (booAuttar)
                clsObjetos.iTEF = new AuttarAPI();
            else if (clsParametros.TP_TEF == (int)enumTipoTEFPOS.DedicadoPOS || clsParametros.TP_TEF == (int)enumTipoTEFPOS.Dedicado)
                clsObjetos.iTEF = iTEFFactory.Create((enumGerenciadorTEF)clsParametros.GERENCIADOR_TEF);
            else
                return;

            if (!clsObjetos.iTEF.IniciaComunicacao())
            {
                clsFuncoes.Informacao("Não foi possível inicializar o TEF.\n Não será possível efetuar operações através do TEF.");
                // Without the main TEF, DTEF is not started and pending transactions stay
                // untouched.
                return;
            }

            if (clsParametros.UTILIZA_SITEF_COM_DTEF_PIX)
            {
                clsObjetos.iTEF2 = new DtefApi();
                // A DTEF failure only warns; pending transactions are still undone.
                if (!clsObjetos.iTEF2.IniciaComunicacao())
                    clsFuncoes.Informacao("Não foi possível inicializar o SITEF/DTEF.\n Não será possível efetuar operações através do TEF.");
            }

            Cartoes cartoes = new Cartoes(clsObjetos.CN);
            // Repeats until no pending transaction is left; a failed undo ends the loop so one
            // stuck transaction cannot spin forever.
            for (;;)
            {
                // Zeroed on every pass so the cupom type picked below reflects only this check,
                // not the previous one.
                Venda.lngCdVd = 0;
                CupomNaoFiscal.lngCdCtr = 0;
                if (!cartoes.VerificaTransacoesTEFPendentes())
                    break;
                enumTpCupom eTpCupom = Venda.lngCdVd > 0 ? enumTpCupom.CupomFiscal : enumTpCupom.CupomNaoFiscal;
                if (!cartoes.FinalizaTransacoesTEFPendentes(enumCartaoStTEFFinaliza.eStTransacaoTEFCancela, true, enumTpTrnFinalizacaoTEF.Todas, eTpCupom,
                    "DESFEITA NA ABERTURA DO PDV", true, CupomNaoFiscal.lngCdCtr))
                    break;
            }
            // Cleared again so codes left by the last check do not carry into the first sale.
            Venda.lngCdVd = 0;
            CupomNaoFiscal.lngCdCtr = 0;
        }
    }
}
