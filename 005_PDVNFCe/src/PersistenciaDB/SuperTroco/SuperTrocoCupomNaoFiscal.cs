/*
 * Opens, closes and cancels a super-troco non-fiscal receipt by filling the inherited
 * DadosCupomNaoFiscal and calling the base routines AbreCNF, FinalizaCNF and CancelaCNFSuperTroco.
 * Before opening, each open method checks through clsObjetos.CN3 whether the sale already has a
 * super-troco record. If it does, the receipt with that record's counter is cancelled first.
 * Closing records the chosen medium in MeioSuperTroco before finalizing.
 */
using PDVNFCe.Conexao;
using PDVNFCe.Objetos;

namespace PDVNFCe.PersistenciaDB.SuperTroco
{
    public class SuperTrocoCupomNaoFiscal : CupomNaoFiscal
    {
        public SuperTrocoCupomNaoFiscal(clsDBConexao conexao) : base(conexao)
        {
        }

        public bool AbreCupomNaoFiscal(double valorSuperTroco, long cdVenda)
        {
            clsDBConexao conexao = clsObjetos.CN3;

            SuperTroco stCupomNaoFiscal = new SuperTroco(conexao);
            // A non-null result means this sale already has a super-troco receipt, identified by
            // its CodigoContador.
            var data = stCupomNaoFiscal.VerificaSeVendaAtualPossuiSuperTroco(cdVenda, false);

            // The receipt data is set before any cancellation and is not reset by it, so AbreCNF
            // receives these values.
            DadosCupomNaoFiscal.tp_cupom_nao_fiscal = enumTpCupomNaoFiscal.TpSuperTroco;
            DadosCupomNaoFiscal.vlr_dinh = valorSuperTroco;
            DadosCupomNaoFiscal.vlr_to_cupom = valorSuperTroco;
            DadosCupomNaoFiscal.vlr_troco = 0;

            if (data != null)
            {
                try
                {
                    // The empty catch discards cancellation errors, so the new receipt is opened
                    // even if the old one could not be cancelled.
                    CancelaCNFSuperTroco(clsObjetos.intCdEmp, clsObjetos.intCdFilial, clsObjetos.intNrCaixa, data.CodigoContador);
                }
                catch { }
            }

            // Returns the result of AbreCNF directly, with zero as the first argument and the
            // super-troco amount as the last.
            if (AbreCNF(0, false, false, false, false, valorSuperTroco))
                return true;
            else
                return false;
        }

        public bool AbreCupomNaoFiscalCartao(double valorSuperTroco, long cdVenda)
        {
            DadosCupomNaoFiscal.tp_cupom_nao_fiscal = enumTpCupomNaoFiscal.TpSuperTroco;
            // The card version fills vlr_cartao instead of vlr_dinh. Change stays zero, so the
            // receipt total equals the super-troco amount.
            DadosCupomNaoFiscal.vlr_cartao = valorSuperTroco;
            DadosCupomNaoFiscal.vlr_to_cupom = valorSuperTroco;
            DadosCupomNaoFiscal.vlr_troco = 0;

            clsDBConexao conexao = clsObjetos.CN3;

            SuperTroco stCupomNaoFiscal = new SuperTroco(conexao);
            var data = stCupomNaoFiscal.VerificaSeVendaAtualPossuiSuperTroco(cdVenda, false);

            try
            {
                if (data != null)
                {
                    CancelaCNFSuperTroco(clsObjetos.intCdEmp, clsObjetos.intCdFilial, clsObjetos.intNrCaixa, data.CodigoContador);
                }
            }
            catch { }

            if (AbreCNF(0, false, false, false, false, valorSuperTroco))
                return true;
            else
                return false;
        }

        public bool FechaCupomNaoFiscal(double valorSuperTroco, double valorRecebimento, PDVNFCe.SuperTroco.Helpers.Enums.MeioSuperTroco meioSuperTroco = PDVNFCe.SuperTroco.Helpers.Enums.MeioSuperTroco.DINHEIRO)
        {
            MeioSuperTroco = meioSuperTroco;

            // Cash passes 0 as the first FinalizaCNF argument, while card passes the super-troco
            // amount. Any other medium returns false without finalizing.
            if (meioSuperTroco == PDVNFCe.SuperTroco.Helpers.Enums.MeioSuperTroco.DINHEIRO)
            {
                if (FinalizaCNF(0, string.Empty, valorSuperTroco, false, enumTpCupomNaoFiscal.TpSuperTroco, string.Empty))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else if (meioSuperTroco == PDVNFCe.SuperTroco.Helpers.Enums.MeioSuperTroco.CARTAO)
            {
                if (FinalizaCNF(valorSuperTroco, string.Empty, valorSuperTroco, false, enumTpCupomNaoFiscal.TpSuperTroco, string.Empty))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        public bool CancelaCupomNaoFiscal(long codigoEmpresa, long codigoFilial, long codigoCaixa, long contador)
        {
            // Returns the base cancellation result unchanged.
            if (CancelaCNFSuperTroco(codigoEmpresa, codigoFilial, codigoCaixa, contador))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
