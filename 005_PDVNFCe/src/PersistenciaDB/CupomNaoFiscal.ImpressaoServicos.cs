/*
 * Builds fixed-width text for service lines on a non-fiscal receipt, and cancels the RPS that is
 * still in progress for the current company and branch. Cancellation first reads the in-progress
 * EST_RPS row into DadosEST_RPS with its status set to cancelled. If QR payments are enabled for
 * the branch, it then cancels them. Next it opens a transaction, updates the CNF and cancels
 * pending TEF transactions. It commits and prints a cancellation receipt only if both succeed, and
 * otherwise rolls back.
 */
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Conexao;
using PDVNFCe.NFCe;
using PDVNFCe.Objetos;
using PDVNFCe.TEF;
using System;
using System.Data;
using System.Text;

namespace PDVNFCe.PersistenciaDB
{
    public partial class CupomNaoFiscal
    {
        #region ----- Funções -----

        private string PreparaDescricaoServicoImpressao(string descricaoServico)
        {
            StringBuilder lsbItens = new StringBuilder();

            // The printer's column count is used only when the description is longer than the
            // default width.
            int qtdeColunasImpressora = clsObjetos.iECNF.getQtdeColImpressora();

            //Tamanho padrao da descricao do servico
            int tamanhoDescricao = 18;
            int tamanhoColunisa = 8;

            //Quando o tamanho da descricao é maior que o máximo permitido
            //muda o máximo para ocupar o espaço disponívels
            if (descricaoServico.Length > tamanhoDescricao)
            {
                // With a 48-column printer the width becomes 48 - 8 + 1 = 41, while descriptions
                // of 18 characters or fewer keep the fixed width of 18.
                tamanhoDescricao = qtdeColunasImpressora - tamanhoColunisa + 1;
            }

            // Padding first makes the text at least tamanhoDescricao long, so short descriptions
            // are filled with spaces before Left cuts the result to that width.
            lsbItens.AppendFormat("{0}",
                (descricaoServico.PadRight(tamanhoDescricao, ' ')).Left(tamanhoDescricao));

            return lsbItens.ToString();
        }

        private string PreparaQtItemServicoImpressao(string qtItem)
        {
            StringBuilder lsbItens = new StringBuilder();

            double qtProduto = qtItem.ToDouble();
            var stringValor = qtProduto.ToString();
            // The length check uses the plain ToString text, but the padding is applied to the
            // N2-formatted text, so a quantity of 2 (plain length 1) is formatted and then padded
            // to 5 characters.
            int tamanholimiteValor = stringValor.Length;
            int tamanhoFixo = 5;

            if (tamanholimiteValor < tamanhoFixo)
            {
                lsbItens.Append(qtProduto.ToDouble().Formatar("N2").PadRight(tamanhoFixo, ' '));
            }else
            {
                lsbItens.Append(qtProduto.ToDouble().Formatar("N2"));
            }
            return lsbItens.ToString();
        }

        public bool CancelaEstRps(bool IsVendaRPS = false)
        {
            bool isOk = false;

            #region ----- Ajusta EST_RPS -----           

            //seta os valores do RPS para atualizar EST_RPS
            DataSet dsDados = new DataSet();
            StringBuilder lSQL = new StringBuilder();
            lSQL.Append(" SELECT * FROM EST_RPS p ");
            lSQL.Append(string.Format(" WHERE p.cd_emp = {0} and p.cd_filial = {1} and p.status = {2} ",
                clsObjetos.intCdEmp,
                clsObjetos.intCdFilial,
                (int)enumStCupomNaoFiscal.stEmAndamento));

            // Only the first returned row is read, so if several rows are in progress for the
            // company and branch, the others are ignored.
            if (clsObjetos.CN.getReg(ref dsDados, lSQL, 1))
            {
                DadosEST_RPS = new EST_RPS
                {
                    id = Convert.ToInt64(dsDados.Tables[0].Rows[0]["id"]),
                    cd_emp = clsObjetos.intCdEmp,
                    cd_filial = clsObjetos.intCdFilial,
                    status = (int)enumStCupomNaoFiscal.stCancelado,
                    vlr_servicos = Convert.ToDouble(dsDados.Tables[0].Rows[0]["vlr_servicos"])
                };
            }
            else
            {
                clsFuncoes.Informacao("Dados do cupom não fiscal não encontrado para cancelamento.");
                return false;
            }

            #endregion ----- Fim Ajusta EST_RPS -----

            #region ----- Cancelamento QR-Lynx -----

            // QR payments are cancelled before the transaction begins, and a failure there stops
            // the cancellation with a message.
            if (clsParametros.QR_BELTARO_LIBERADO_PARA_FILIAL)
            {
                QrBeltaroApi qrBeltaroApi = new QrBeltaroApi(ref clsObjetos.CN);

                if(!qrBeltaroApi.CancelarPagamentos(enumTpCupom.CupomNaoFiscal, 0, false))
                {
                    clsFuncoes.Informacao("Dados do pagamento QrBeltaro para cancelamento do cupom não fiscal não foi encontrado.");
                    return false;
                }
            }

            #endregion ----- Fim Cancelamento QR-Lynx -----

            #region ----- Cancelamento ----            

            // If the transaction cannot start, the method returns false without showing a message.
            if (!CnDB.BeginTransacion(true))
                return false;

            //seta os valores da CNF para atualiza CNF
            if (AlteraCNF(false, IsVendaRPS))
            {
                if (CancelaTransacoesTEFPendentes(false))
                {
                    isOk = true;
                }
            }

            // The commit happens only when both the CNF update and the TEF cancellation succeed.
            if (isOk)
            {
                //finaliza a transacao
                _CnDB.CommitTransacion(true);

                // Printing runs after the commit, so the cancellation stands and true is returned
                // even if printing fails.
                if (this.GerarImpressaoCancelamentoRPS(this.DadosEST_RPS))
                {
                    isOk = true;
                }

                //Zera o Codigo de controle para pegar o ultimo cupom impresso na reimpressao
                lngCdCtr = 0;
            }
            else
            {
                //Desfaz transacao
                _CnDB.RollbackTransacion(true);
                // After rollback, the EST_RPS data loaded above stays in DadosEST_RPS with a
                // cancelled status, although nothing was committed.
                clsFuncoes.Advertencia("Não foi possível cancelar o cupom não fiscal.");
            }
            #endregion ----- Fim Cancelamento ----           

            return isOk;
        }
        #endregion ---- Fim Funções ----

    }
}
