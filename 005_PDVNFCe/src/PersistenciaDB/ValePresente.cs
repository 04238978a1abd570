/*
 * Handles gift-card sales as a non-fiscal coupon. The current coupon in DadosCupomNaoFiscal is
 * opened, updated and then copied into a card table through a hand-built SQL insert. Card lookup,
 * recharge and activation are sent to clsPromo, each on a new instance whose DadosPromo status
 * names the step. CommitTransaction and RollbackTransaction end the remote operation in the same
 * way but set init to true. ChecaTipoPagamento selects the payment code stored with the card row.
 */
using System;
using System.Text;
using PDVNFCe.ClassesBD;
using PDVNFCe.Objetos;
using PDVNFCe.Basicos;

using PDVNFCe.BeltaroPromo;

namespace PDVNFCe.PersistenciaDB
{
    public class ValePresente : CupomNaoFiscal
    {


        public ValePresente()
        {
            CnDB = clsObjetos.CN;
        }

        /// <summary>
        /// Picks the payment type with the largest amount on the coupon. For example, cash 50, card
        /// 30 and cheques 20 gives cash. A tie between cash and card goes to the card branch: cash
        /// 40, card 40 and cheques 10 gives card. Any tie with cheques, including all three at
        /// zero, gives cheque.
        /// </summary>
        public enumTpFormaPgto ChecaTipoPagamento()
        {
            if (DadosCupomNaoFiscal.vlr_dinh > DadosCupomNaoFiscal.vlr_cartao)
            {
                if (DadosCupomNaoFiscal.vlr_dinh > DadosCupomNaoFiscal.vlr_chqs)
                {
                    return enumTpFormaPgto.TpFormaPgtoDinheiro;
                }
                else
                {
                    return enumTpFormaPgto.TpFormaPgtoChequeAVista;
                }
            }
            else
            {
                if (DadosCupomNaoFiscal.vlr_cartao > DadosCupomNaoFiscal.vlr_chqs)
                {
                    return enumTpFormaPgto.TpFormaPgtoCartao;
                }
                else
                {
                    return enumTpFormaPgto.TpFormaPgtoChequeAVista;
                }
            }
        }

        /// <summary>
        /// Opens a coupon for the final-consumer customer, with the type set on the line below, and
        /// returns whether AbreCNF succeeded.
        /// </summary>
        public bool AbreCupomNaoFiscal()
        {
            var objCli = new Cliente(clsObjetos.CN);

            DadosCupomNaoFiscal = new PDV_CUPOM_NAO_FISCAL();
            DadosCupomNaoFiscal.tp_cupom_nao_fiscal = enumTpCupomNaoFiscal.TpRecbtoRecarga;
            DadosCupomNaoFiscal.cd_cli = objCli.GetClienteConsFinal();

            return AbreCNF(0);
        }

        public bool AtualizaCupomNaoFiscal(bool bControlaTRN)
        {
            // Turns a null phone number into an empty string before the update.
            DadosCupomNaoFiscal.nr_cel_recarga = DadosCupomNaoFiscal.nr_cel_recarga ?? "";
            return AlteraCNF(bControlaTRN);
        }

        public bool RegistraInformacoesValePresente(string idCartao, string cpf)
        {
            // Swaps the decimal comma for a dot so the amount fits the SQL literal. For example,
            // 12,5 becomes 12.5.
            string valor = DadosCupomNaoFiscal.vlr_to_cupom.ToString().Replace(",", ".");
            // Single quotes are doubled so that the CPF and card id text stays inside its quoted
            // SQL literal.
            string cpfSql = (cpf ?? "").Replace("'", "''");
            string idCartaoSql = (idCartao ?? "").Replace("'", "''");
            string sql = $@"INSERT INTO PDV_CUPOM_NAO_FISCAL_CARTAO_BELTARO_PROMO
                                 ( CD_EMP
                                 , CD_FILIAL
                                 , CD_CX
                                 , CD_CTR
                                 , DT_VENDA
                                 , CPF_CNPJ
                                 , IDENTIFICACAO_CARTAO
                                 , VALOR
                                 , CD_FRM_PGTO
                                 ) VALUES (
                                    {DadosCupomNaoFiscal.cd_emp},
                                    {DadosCupomNaoFiscal.cd_filial},
                                    {DadosCupomNaoFiscal.cd_cx},
                                    {DadosCupomNaoFiscal.cd_ctr},

                                    '{DadosCupomNaoFiscal.dt_cupom.ToString("yyyy-MM-dd")}',
                                    '{cpfSql}',
                                    '{idCartaoSql}',

                                    {valor},
                                    {ChecaTipoPagamento().GetHashCode()}
                                    
                                 );";

            return ExecuteNonQuery(sql);
        }

        public dtoCartao ConsultaCartao(string id, bool permitirCartaoBloqueado, bool silentMode = false)
        {
            clsPromo Promo = new clsPromo();
            Promo.DadosPromo.status = "loyaltyvalidation";
            Promo.DadosPromo.init = false;
            Promo.DadosPromo.response = true;
            dtoCartao dtoCartao = Promo.ConsultaCartao(id, permitirCartaoBloqueado);
            // On success, the returned amount is turned from dot-decimal to comma-decimal form.
            // Error results come back unchanged.
            if (!dtoCartao.error)
            {
                dtoCartao.amount = dtoCartao.amount.Replace(".", ",");
            }
            return dtoCartao;
        }

        public dtoCartao RecarregaCartao(string id, double chargeAmount, string type)
        {
            clsPromo Promo = new clsPromo();
            Promo.DadosPromo.status = "finish";
            Promo.DadosPromo.init = false;
            Promo.DadosPromo.response = true;
            dtoCartao dtoCartao = Promo.RecarregaCartao(id, chargeAmount, type);
            return dtoCartao;
        }

        public dtoCartao AtivaCartao(string id, string type)
        {
            clsPromo Promo = new clsPromo();
            Promo.DadosPromo.status = "loyaltyactivation";
            Promo.DadosPromo.init = false;
            Promo.DadosPromo.response = true;
            dtoCartao dtoCartao = Promo.AtivaCartao(id, type);
            return dtoCartao;
        }

        public bool CommitTransaction()
        {
            clsPromo Promo = new clsPromo();
            Promo.DadosPromo.status = "commit";
            Promo.DadosPromo.init = true;
            Promo.DadosPromo.response = true;
            return Promo.CommitTransaction();
        }

        public bool RollbackTransaction()
        {
            clsPromo Promo = new clsPromo();
            Promo.DadosPromo.status = "rollback";
            Promo.DadosPromo.init = true;
            Promo.DadosPromo.response = true;
            return Promo.RollbackTransaction();
        }

        /// <summary>
        /// Runs the statement on the shared application connection and returns its success flag.
        /// </summary>
        private bool ExecuteNonQuery(string sql)
        {
            return clsObjetos.CN.ExecutaSQL(new System.Text.StringBuilder(sql));
        }

        /// <summary>
        /// Sends the statement to the web service and logs the query text when it fails.
        /// </summary>
        private bool ExecuteSqlServerNonQuery(string query)
        {
            var ws = new WS.clsOrcSVR();
            var retorno = ws.ExecuteSql(new System.Text.StringBuilder(query), -1);

            if (!retorno) clsFuncoes.LogSistema(query, false, false);

            return retorno;
        }
    }
}
