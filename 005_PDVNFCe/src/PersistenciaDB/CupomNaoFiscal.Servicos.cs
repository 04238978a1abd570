/*
 * Supplies two services for a non-fiscal receipt: a text label for its totalizer type, and a query
 * for the service items recorded against the current receipt. The query takes its filter keys from
 * the shared DadosCupomNaoFiscal object. That object must therefore hold the receipt's control,
 * company and branch codes before ConsultaServicosRPS is called.
 */
using PDVNFCe.ClassesBD;
using PDVNFCe.Objetos;
using System.Data;
using System.Linq;
using System.Text;

namespace PDVNFCe.PersistenciaDB
{
    public partial class CupomNaoFiscal
    {

        /// <summary>
        /// Each listed receipt type gets a fixed label, and any other value falls to the default,
        /// the generic "CNF".
        /// </summary>
        public string getDescricaoTotalizadorNaoFiscal(enumTpCupomNaoFiscal etpCNF)
        {
            string sDescricao = string.Empty;

            switch (etpCNF)
            {
                case enumTpCupomNaoFiscal.TpRecbtoFatura:
                    sDescricao = "Recto Parcela";
                    break;
                case enumTpCupomNaoFiscal.TpRecbtoDoacao:
                    sDescricao = "Recto Doacao";
                    break;
                case enumTpCupomNaoFiscal.TpRecbtoDiversos:
                    sDescricao = "Recto Diversos";
                    break;
                case enumTpCupomNaoFiscal.TpRecbtoRecarga:
                    sDescricao = "Recarga Celular";
                    break;
                case enumTpCupomNaoFiscal.TpCupomSuprimentoCaixa:
                    sDescricao = "Suprimentos";
                    break;
                case enumTpCupomNaoFiscal.TpCupomSangriaCaixa:
                    sDescricao = "Sangrias";
                    break;
                case enumTpCupomNaoFiscal.TpCupomNaoFiscalCCD:
                    sDescricao = "CCD";
                    break;
                case enumTpCupomNaoFiscal.TpRecbtoServicos:
                    sDescricao = "Recibo Provisorio de Servicos";
                    break;
                case enumTpCupomNaoFiscal.TpRecbtoFaturaTricard:
                    sDescricao = "Recto Fatura Tricard";
                    break;
                case enumTpCupomNaoFiscal.TpGiftCard:
                    sDescricao = "CNF Gift Card";
                    break;
                default:
                    sDescricao = "CNF";
                    break;
            }
            return sDescricao;
        }
      
        /// <summary>
        /// Returns the receipt's service items, each joined to its product description, or null
        /// when clsObjetos.CN.getReg reports failure.
        /// </summary>
        public System.Data.DataSet ConsultaServicosRPS()
        {
            DataSet dsServcs = new DataSet();
            StringBuilder sbSQL = new StringBuilder();

            sbSQL.Clear();

            sbSQL.Append("SELECT SERV.cd_ctr_it,");
            sbSQL.Append("\t   SERV.cd_prod,");
            sbSQL.Append("\t   PROD.ds_prod,");
            sbSQL.Append("\t   SERV.qt_it,");
            sbSQL.Append("\t   SERV.vlr_unitario,");
            sbSQL.Append("\t   SERV.vlr_desconto,");
            sbSQL.Append("\t   SERV.vlr_total");
            sbSQL.Append(" FROM pdv_cupom_nao_fiscal_est_rps_it SERV ");
            // Because this is an inner join, an item whose cd_prod has no matching row in est_prod
            // is left out of the result.
            sbSQL.Append("\t\tINNER JOIN\test_prod PROD ON ");
            sbSQL.Append("\t\t\tPROD.cd_prod = SERV.cd_prod");
            // The three key values are formatted straight into the SQL text, so each must be set
            // on DadosCupomNaoFiscal before this runs.
            sbSQL.AppendFormat(" WHERE SERV.cd_ctr = {0} ", DadosCupomNaoFiscal.cd_ctr);
            sbSQL.AppendFormat("\t  AND SERV.cd_emp = {0} ", DadosCupomNaoFiscal.cd_emp);
            sbSQL.AppendFormat("\t  AND SERV.cd_filial = {0} ", DadosCupomNaoFiscal.cd_filial);

            // A false result gives null rather than an empty DataSet, so callers must check for
            // null before reading any table.
            if (!clsObjetos.CN.getReg(ref dsServcs, sbSQL, 1))
                return null;

            return dsServcs;
        }

    }
}
