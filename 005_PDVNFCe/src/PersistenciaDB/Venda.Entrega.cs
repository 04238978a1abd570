/*
 * Prints a delivery receipt for an order on the configured printer. It reads the customer and
 * delivery address from est_orc (with the city from glb_cid) and the current sale's payment
 * totals. PreencheValorPago turns each nonzero payment into a dynamic entry in a list. The receipt
 * is then printed in order: header, title, address block, amount to pay, payment breakdown,
 * change, signature lines and footer. A failed printer call ends the method early. Any exception
 * is caught and shown through clsFuncoes.Critica.
 */
using System;
using System.Data;
using System.Dynamic;
using PDVNFCe.Basicos;
using PDVNFCe.ECNFs;
using PDVNFCe.Objetos;

namespace PDVNFCe.PersistenciaDB
{
    public partial class Venda
    {
        /// <summary>
        /// lngNrOrc selects the order together with the current company and branch, and dblVlrVenda
        /// is printed as the amount to pay. The method returns nothing and reports problems only
        /// through the log or clsFuncoes.Critica.
        /// </summary>
        public void EmiteComprovanteEntrega(long lngNrOrc, double dblVlrVenda)
        {
            clsFuncoes.LogSistema("Método EmiteComprovanteEntrega###");
            try
            {
                DataSet DsEst_Orc = new DataSet();
                DataSet DsValoresVenda = new DataSet();
                var sqlOrc = new System.Text.StringBuilder();
                var sql = new System.Text.StringBuilder();
                DataRow ValoresVendaRow;
                var listaValoresPagosVendaAtual = new System.Collections.Generic.List<object>();
                var nomeCli = string.Empty;
                var cgfCpfCli = string.Empty;
                var enderecocli = string.Empty;
                var bairrocli = string.Empty;
                var cidade = string.Empty;
                var cep = string.Empty;
                var foneCli = string.Empty;
                var complementoEntrega = string.Empty;
                var pontoRefEntrega = string.Empty;
                double vlrTroco = 0;

                sql.Append(" SELECT est_orc.nm_cli, est_orc.cgc_cpf, est_orc.ender_entg, est_orc.bairro_entg,");
                sql.Append("     glb_cid.ds_cid, glb_cid.uf, est_orc.cep_entg, est_orc.fone_cli,");
                sql.Append("     est_orc.vlr_troco_entrega, est_orc.cond_pgto, est_orc.complemento_entg, est_orc.ponto_ref_entg");
                sql.Append(" FROM est_orc ");
                sql.Append("     LEFT JOIN glb_cid");
                sql.Append("     ON est_orc.cd_cid_entg = glb_cid.cd_cid");
                // Company, branch and order number are concatenated as numeric literals, so the
                // query matches a single order of the current branch.
                sql.Append(" WHERE est_orc.cd_emp = " + clsObjetos.intCdEmp);
                sql.Append(" AND est_orc.cd_filial = " + clsObjetos.intCdFilial);
                sql.Append(" AND est_orc.cd_orc = " + lngNrOrc);

                // If no order data is returned, the method only logs this and prints nothing, not
                // even the header.
                if (!_CnDB.getReg(ref DsEst_Orc, sql, 1))
                {
                    clsFuncoes.LogSistema("Dados para o comprovante de entrega não foi encontrado.");
                    return;
                }

                // Only the first returned row is used.
                var EstOrcC = DsEst_Orc.Tables[0].Rows[0];

                // When the parameter suppresses the document number, cgfCpfCli stays empty, and
                // the CPF/CGC line below is skipped.
                if (!clsParametros.NAO_IMPRIME_CPF_CGC_CLI)
                {
                    if (EstOrcC["cgc_cpf"] != null && EstOrcC["cgc_cpf"].ToString() != "")
                    {
                        cgfCpfCli = clsFuncoes.MascaraCNPJCPF(EstOrcC["cgc_cpf"].ToString());
                    }
                }

                nomeCli = EstOrcC["nm_cli"].ToString().Trim();
                enderecocli = EstOrcC["ender_entg"].ToString().Trim();
                bairrocli = EstOrcC["bairro_entg"].ToString().Trim();
                // Because of the LEFT JOIN, an order with no matching city reads DBNull here,
                // which converts to an empty string, so the line prints as just " - ".
                cidade = EstOrcC["ds_cid"].ToString().Trim() + " - " + EstOrcC["uf"].ToString().Trim();
                cep = EstOrcC["cep_entg"].ToString().Trim();
                foneCli = EstOrcC["fone_cli"].ToString().Trim();

                if (!string.IsNullOrEmpty(EstOrcC["complemento_entg"].ToString()))
                {
                    complementoEntrega = "Complemento: " + EstOrcC["complemento_entg"];
                }

                if (!string.IsNullOrEmpty(EstOrcC["ponto_ref_entg"].ToString()))
                {
                    pontoRefEntrega = "Ponto de refencia: " + EstOrcC["ponto_ref_entg"];
                }

                // When this returns null, no payment rows are collected, and the receipt shows
                // only the payment heading and a change of 0.
                DsValoresVenda = BuscaValoresPagamentoVendaAtual(ref DsValoresVenda);

                if (DsValoresVenda != null)
                {
                    ValoresVendaRow = DsValoresVenda.Tables[0].Rows[0];

                    vlrTroco = ValoresVendaRow["vlr_troco"].ToDouble();

                    // The cash row adds the change back to the stored cash value. For example,
                    // vlr_dinh 50 and vlr_troco 10 print as 60 with two decimals.
                    if (ValoresVendaRow["vlr_dinh"].ToDouble() > 0)
                    {
                        // The first argument is an enumTpFormaPgto code, and its description
                        // becomes the printed label.
                        PreencheValorPago(0,
                            (ValoresVendaRow["vlr_dinh"].ToDouble() + vlrTroco).Formatar("N2"),
                            ref listaValoresPagosVendaAtual);
                    }

                    if (ValoresVendaRow["vlr_conv"].ToDouble() > 0)
                    {
                        PreencheValorPago(4, ValoresVendaRow["vlr_conv"].ToDouble().Formatar("N2"),
                            ref listaValoresPagosVendaAtual);
                    }

                    // Card value is reported once, depending on TP_ADM. A value of 6 goes to code
                    // 5 further down, and any other value goes to code 3 here. Together with the
                    // other checks, this fixes the printed order: cash, 4, 3, 8, 5, 6.
                    if (ValoresVendaRow["vlr_cartao"].ToDouble() > 0 && ValoresVendaRow["TP_ADM"].ToInt32() != 6)
                    {
                        PreencheValorPago(3, ValoresVendaRow["vlr_cartao"].ToDouble().Formatar("N2"),
                            ref listaValoresPagosVendaAtual);
                    }

                    if (ValoresVendaRow["vlr_ncc"].ToDouble() > 0)
                    {
                        PreencheValorPago(8, ValoresVendaRow["vlr_ncc"].ToDouble().Formatar("N2"),
                            ref listaValoresPagosVendaAtual);
                    }

                    if (ValoresVendaRow["vlr_cartao"].ToDouble() > 0 && ValoresVendaRow["TP_ADM"].ToInt32() == 6)
                    {
                        PreencheValorPago(5, ValoresVendaRow["vlr_cartao"].ToDouble().Formatar("N2"), ref listaValoresPagosVendaAtual);
                    }

                    if (ValoresVendaRow["vlr_tickets"].ToDouble() > 0)
                    {
                        PreencheValorPago(6, ValoresVendaRow["vlr_tickets"].ToDouble().Formatar("N2"),
                            ref listaValoresPagosVendaAtual);
                    }
                }

                // The header must print before any body text, and if it fails nothing else is
                // sent.
                if (!clsImpSoftwareBasico.ImprimeCabecalho()) return;

                sqlOrc.Clear();

                // Spooler output is left-aligned, so the title is indented by 16 spaces. Other
                // printers center it through the alignment argument.
                if (clsObjetos.iECNF.Fabricante == enumImpFabricante.Spooler)
                {
                    sqlOrc.Append(new string(' ', 16) + "DADOS PARA ENTREGA");
                    sqlOrc.AppendLine();

                    if (!clsObjetos.iECNF.ImprimeTexto(sqlOrc.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0,
                        enumImpTextAlign.Left)) return;
                }
                else
                {
                    sqlOrc.Append("DADOS PARA ENTREGA");
                    sqlOrc.AppendLine();

                    if (!clsObjetos.iECNF.ImprimeTexto(sqlOrc.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 1, 1,
                        enumImpTextAlign.Center)) return;

                }

                // The same builder is reused for the whole body, so it is cleared after the title
                // has been sent.
                sqlOrc.Clear();

                // Name, document and phone lines appear only when non-empty, and a blank line then
                // separates them from the address.
                if (nomeCli.Length > 0) sqlOrc.AppendLine("Entregar p/: " + nomeCli);
                if (cgfCpfCli.Length > 0) sqlOrc.AppendLine("CPF/CGC: " + cgfCpfCli);
                if (foneCli.Length > 0) sqlOrc.AppendLine("Fone: " + foneCli);
                sqlOrc.AppendLine();

                // The printer's column count drives both the line splitting and the width of the
                // dashed separators.
                var qtdeColunas = clsObjetos.iECNF.getQtdeColImpressora();

                enderecocli = "Endereco: " + enderecocli;

                // A long address is split once at the column count. For example, with 48 columns a
                // 60-character line prints as 48 characters, then the remaining 12 on a second
                // line.
                if (enderecocli.Length > qtdeColunas)
                {
                    sqlOrc.AppendLine(enderecocli.Left(qtdeColunas));
                    sqlOrc.AppendLine(enderecocli.Substring((int)qtdeColunas));
                }
                else
                {
                    sqlOrc.AppendLine(enderecocli);
                }

                // Complement and reference lines exist only when their columns had text, and they
                // are split the same way as the address.
                if (!string.IsNullOrEmpty(complementoEntrega))
                {
                    if (complementoEntrega.Length > qtdeColunas)
                    {
                        sqlOrc.AppendLine(complementoEntrega.Left(qtdeColunas));
                        sqlOrc.AppendLine(complementoEntrega.Substring((int)qtdeColunas));
                    }
                    else
                    {
                        sqlOrc.AppendLine(complementoEntrega);
                    }
                }

                if (!string.IsNullOrEmpty(pontoRefEntrega))
                {
                    if (pontoRefEntrega.Length > qtdeColunas)
                    {
                        sqlOrc.AppendLine(pontoRefEntrega.Left(qtdeColunas));
                        sqlOrc.AppendLine(pontoRefEntrega.Substring((int)qtdeColunas));
                    }
                    else
                    {
                        sqlOrc.AppendLine(pontoRefEntrega);
                    }
                }

                sqlOrc.AppendLine("Bairro : " + bairrocli);
                sqlOrc.AppendLine("Cidade : " + cidade);
                sqlOrc.AppendLine("CEP    : " + cep);

                sqlOrc.AppendLine(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));
                // The third argument is the fill character: spaces for headings and the total,
                // dots for the payment and change rows.
                sqlOrc.AppendLine(clsFuncoes.PreparaTextoRelGerencial("VALOR A PAGAR", dblVlrVenda.Formatar("N2"), ' '));
                sqlOrc.AppendLine(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));

                sqlOrc.AppendLine(clsFuncoes.PreparaTextoRelGerencial("FORMA DE PAGAMENTO", "VALOR R$", ' '));

                // Each item is the ExpandoObject built by PreencheValorPago. DescMoeda and
                // VlrPagto are read dynamically, and VlrPagto is already a formatted string.
                foreach (dynamic item in listaValoresPagosVendaAtual)
                {
                    sqlOrc.AppendLine(clsFuncoes.PreparaTextoRelGerencial((string)item.DescMoeda,
                        Convert.ToString(item.VlrPagto), '.'));
                }

                // The change row is always printed, even when no payment data was found and
                // vlrTroco stayed 0.
                sqlOrc.AppendLine(clsFuncoes.PreparaTextoRelGerencial("TROCO", vlrTroco.Formatar("N2"), '.'));
                sqlOrc.AppendLine(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));
                sqlOrc.AppendLine();
                sqlOrc.AppendLine("Data/Hora: _____/_____/__________");
                sqlOrc.AppendLine();
                sqlOrc.AppendLine();
                sqlOrc.AppendLine("Ass: ___________________________________________");

                // The whole body goes to the printer in one call, after the header and before the
                // footer.
                if (!clsObjetos.iECNF.ImprimeTexto(sqlOrc.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0,
                    enumImpTextAlign.Left)) return;

                if (!clsImpSoftwareBasico.ImprimeRodape(true, false)) return;
            }
            catch (Exception ex)
            {
                // Any exception, such as a column missing from either result set, is reported to
                // the user and not rethrown, so the caller continues.
                clsFuncoes.Critica("Erro ao imprimir o comprovante de entrega. \nErro: " + ex.Message);
            }
        }

        /// <summary>
        /// Adds one payment row to the caller's list as an ExpandoObject with three members.
        /// CodMoeda holds the code, DescMoeda the enumTpFormaPgto description for that code, and
        /// VlrPagto the preformatted value. If building the entry throws, the error is reported and
        /// that row is left out, while the caller goes on with the remaining payments.
        /// </summary>
        public void PreencheValorPago(int codMoeda, string valorPago, ref System.Collections.Generic.List<object> listaValoresPagosVendaAtual)
        {
            try
            {
                dynamic retorno = new ExpandoObject();

                retorno.CodMoeda = codMoeda;
                retorno.DescMoeda = ((enumTpFormaPgto)codMoeda).GetDescription();
                retorno.VlrPagto = valorPago;

                listaValoresPagosVendaAtual.Add(retorno);
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica("Erro ao imprimir o comprovante de entrega.. \nErro: " + ex.Message);
            }
        }
    }
}
