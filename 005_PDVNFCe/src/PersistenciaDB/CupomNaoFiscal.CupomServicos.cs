/*
 * Builds the services section of a non-fiscal receipt as plain text. Service rows come from
 * ConsultaServicosRPS and are first copied into dynamic items in one pass. That pass also decides
 * the spacing for every line. A header, a dash rule sized to the printer's column count, and one
 * formatted line per item follow.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;

using PDVNFCe.Basicos;
using PDVNFCe.Objetos;

namespace PDVNFCe.PersistenciaDB
{
    public partial class CupomNaoFiscal
    {
        public string MontaDadosCupomServicos()
        {
            StringBuilder linhaCupom = new StringBuilder();
            StringBuilder montaColunas = new StringBuilder();

            string cnpjEmpresa = string.Empty;
            string cidadeEnder = string.Empty;
            string vlrTotal = string.Empty;

            int j = 0;
            int k = 0;

            DataSet dados = ConsultaServicosRPS();

            // verifica o numero de colunas da impressora
            int qtdeColImpressora = clsObjetos.iECNF.getQtdeColImpressora();

            bool TemAliquota18 = false;

            List<dynamic> ItensImpressao = new List<dynamic>();

            // Only the first table of the DataSet is read; each row becomes one receipt line.
            foreach (DataRow dr in dados.Tables[0].Rows)
            {
                dynamic addItem = new System.Dynamic.ExpandoObject();

                // cd_prod goes through LimpaNumeros and ToLong, then gets the pattern 0000000, as
                // in the sample 0000251 below.
                addItem.codigo = clsFuncoes.LimpaNumeros(dr["cd_prod"].ToString()).ToLong().Formatar("0000000");
                addItem.descricao = dr["ds_prod"].ToString();
                addItem.quantidade = dr["qt_it"].ToString().Formatar("N2");
                addItem.valorTotal = dr["vlr_total"].ToDouble().Formatar("N2");
                addItem.unidade = "UN";
                addItem.valorUnitario = dr["vlr_unitario"].ToString().Formatar("N2");

                // Once any description reaches 18 characters the flag stays true, so the widening
                // applies to every line, not only the long one.
                if (!TemAliquota18)
                {
                    TemAliquota18 = addItem.descricao.Length >= 18;
                }

                ItensImpressao.Add(addItem);
            }

            montaColunas.Clear();
            montaColunas.AppendLine("Codigo  Servico            Qtde  UN VlUnit VlTotal");
            // The rule's width follows getQtdeColImpressora, while the header text above is fixed.
            montaColunas.AppendLine(new String('-', qtdeColImpressora));

            string EspacoExtra = string.Empty;

            foreach (dynamic Item in ItensImpressao)
            {
                // Reset on each item, so a line gets the single space unless the flag is set.
                EspacoExtra = " ";

                if (TemAliquota18)
                {
                    EspacoExtra = String.Format("{0}", new String(' ', 28));
                }

                // Codigo  Servico            Qtde   UN   VlUnit VlTotal
                // 0000251 TESTE DESC TESTE T  1.00 UN  200.00 200.00
                montaColunas.AppendFormat("{0} {1}{2}{3} {4} {5} {6}",
                         Item.codigo,
                         PreparaDescricaoServicoImpressao(Item.descricao),
                         EspacoExtra,
                         PreparaQtItemServicoImpressao(Item.quantidade.ToString()),
                         Item.unidade.ToString().PadRight(2, ' '),
                         Item.valorUnitario.PadRight(5, ' '),
                         Item.valorTotal.PadRight(6, ' '));
                // AppendFormat adds no line break, so without this every item would run onto one
                // line.
                montaColunas.AppendLine();
            }

            return montaColunas.ToString();
        }
    }
}
