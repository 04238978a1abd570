/*
 * Prints a cancellation receipt for a non-fiscal RPS on the receipt printer, and formats a
 * municipal activity number according to a configured layout. GerarImpressaoCancelamentoRPS reads
 * the RPS's first item with its product description, then the branch's city and state, and sends a
 * fixed sequence of text lines to clsObjetos.iECNF, ending with a partial paper cut. It relies on
 * shared state: the clsObjetos.CN connection, the clsObjetos.Filial branch record, the printer
 * object and MovimentoCaixa.lngCdUsu for the seller. FormatarNumeroAtividade strips separators,
 * reapplies the layout chosen by clsParametros.NFSE_FORMATO_VALOR_ATIVIDADE, and returns its input
 * unchanged when an error occurs.
 */
using System;
using System.Text;
using PDVNFCe.ClassesBD;
using PDVNFCe.Objetos;
using PDVNFCe.Basicos;

namespace PDVNFCe.PersistenciaDB
{
    public partial class CupomNaoFiscal
    {
        /// <summary>
        /// Builds the cancellation receipt for estRps.id from one item row, so only the first item
        /// of a multi-item RPS appears on paper; any exception from the queries or the printer
        /// calls reaches the caller through the catch block.
        /// </summary>
        public Boolean GerarImpressaoCancelamentoRPS(EST_RPS estRps)
        {
            Boolean blnRet = false;

            try
            {
                System.Data.DataSet ds = new System.Data.DataSet();
                StringBuilder strSql = new StringBuilder();
                String strDsCidade = String.Empty;
                String strUF = String.Empty;
                // The user object is only needed later, to look up the seller's name for the
                // "Vendedor" line.
                PDVNFCe.PersistenciaDB.Usuario objUsu = new Usuario(clsObjetos.CN);
                String strDsUs = String.Empty;
                
                // Stays null unless the item query returns a row, and that null is what stops the
                // method before anything is printed.
                EST_RPS_IT esRpsTtem = null;

                strSql.Append("  SELECT p.ID, p.CD_PROD, p.QTD_SERV, p.VLR_UNITARIO, p.VLR_DESCONTO, p.VLR_TOTAL, r.ds_usual ");
                strSql.Append("   FROM EST_RPS_IT p");
                strSql.Append("   INNER JOIN	est_prod r ON " );
                strSql.Append("   r.cd_prod = p.cd_prod ");
                strSql.Append(string.Format("  WHERE p.RPS_ID = {0} ", estRps.id));

                // Only row 0 of the first table is read, so additional item rows returned by the
                // join are ignored.
                if (clsObjetos.CN.getReg(ref ds, strSql, 1))
                {
                    esRpsTtem = new EST_RPS_IT()
                    {
                        id = Convert.ToInt64(ds.Tables[0].Rows[0]["ID"]),
                        CD_PROD = Convert.ToInt32(ds.Tables[0].Rows[0]["CD_PROD"]),
                        QTD_SERV = Convert.ToInt32(ds.Tables[0].Rows[0]["QTD_SERV"]),
                        VLR_UNITARIO = Convert.ToDouble(ds.Tables[0].Rows[0]["VLR_UNITARIO"]),
                        VLR_DESCONTO = Convert.ToDouble(ds.Tables[0].Rows[0]["VLR_DESCONTO"]),
                        VLR_TOTAL = Convert.ToDouble(ds.Tables[0].Rows[0]["VLR_TOTAL"])
                    };

                    // The product's ds_usual text is kept separately because EST_RPS_IT has no
                    // field for it; it becomes the description column.
                    strDsUs = Convert.ToString(ds.Tables[0].Rows[0]["ds_usual"]);
                }

                // When no item was found, the method returns false before sending any text to the
                // printer.
                if (esRpsTtem != null)
                {
                    // The same StringBuilder serves as both SQL buffer and print buffer, so each
                    // block must Clear it first or text from the previous block would be printed
                    // again.
                    strSql.Clear();
                    strSql.Append(string.Format(" SELECT ds_cid, uf FROM glb_cid WHERE cd_cid = {0} ", clsObjetos.Filial.cd_cid));
                    // If the city lookup finds no row, strDsCidade and strUF stay empty and the
                    // address line prints with blank fields after the commas.
                    if (clsObjetos.CN.getReg(ref ds, strSql, 1))
                    {
                        strDsCidade = Convert.ToString(ds.Tables[0].Rows[0]["ds_cid"]);
                        strUF = Convert.ToString(ds.Tables[0].Rows[0]["uf"]);
                    }

                    strSql.Clear();
                    strSql.AppendLine(clsObjetos.Filial.rz_filial.Trim());
                    clsObjetos.iECNF.ImprimeTexto(strSql.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 1, enumImpTextAlign.Center, 7, false, false);

                    strSql.Clear();
                    strSql.Append("CNPJ: " + clsFuncoes.MascaraCNPJCPF(clsObjetos.Filial.cgc) + " ");
                    strSql.Append("IM: " + clsObjetos.Filial.insc_muni);
                    clsObjetos.iECNF.ImprimeTexto(strSql.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Center, 7, false, false);

                    strSql.Clear();
                    strSql.AppendLine(clsObjetos.Filial.end_filial);
                    strSql.Append(clsObjetos.Filial.bairro + ", " + strDsCidade + ", " + strUF);
                    clsObjetos.iECNF.ImprimeTexto(strSql.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Center, 7, false, false);

                    strSql.Clear();
                    strSql.Append("TELEFONE: " + clsObjetos.Filial.tel);
                    clsObjetos.iECNF.ImprimeTexto(strSql.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Center, 7, false, false);

                    strSql.Clear();
                    // Separator lines take their width from the printer's column count, so they
                    // fill exactly one printed line on any paper width.
                    strSql.Append(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));
                    clsObjetos.iECNF.ImprimeTexto(strSql.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Center, 7, false, false);


                    strSql.Clear();
                    strSql.Append("COMPROVANTE NÃO FISCAL CANCELADO");
                    clsObjetos.iECNF.ImprimeTexto(strSql.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Center, 7, false, false);

                    strSql.Clear();
                    strSql.Append(string.Format("Número do documento: {0}",  estRps.id));
                    clsObjetos.iECNF.ImprimeTexto(strSql.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Center, 7, false, false);

                    strSql.Clear();
                    // The seller is the operator currently held in MovimentoCaixa.lngCdUsu, not a
                    // user stored on the RPS itself.
                    strSql.Append(string.Format("Vendedor: {0} - {1}", MovimentoCaixa.lngCdUsu, objUsu.GetNomeOperador(MovimentoCaixa.lngCdUsu, 1)));
                    clsObjetos.iECNF.ImprimeTexto(strSql.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Center, 7, false, false);

                    strSql.Clear();
                    strSql.Append(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));
                    clsObjetos.iECNF.ImprimeTexto(strSql.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Center, 7, false, false);

                    strSql.Clear();
                    strSql.Append("RECEBIMENTO DE SERVIÇOS");
                    clsObjetos.iECNF.ImprimeTexto(strSql.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Center, 7, false, false);

                    strSql.Clear();
                    strSql.Append(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));
                    clsObjetos.iECNF.ImprimeTexto(strSql.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Center, 7, false, false);

                    strSql.Clear();
                    // The gap between date and time is the column count minus 30; with 48 columns
                    // that is 18 spaces, and below 30 columns the negative count makes the string
                    // constructor throw. Date and time text follow the current culture.
                    strSql.Append("EMISSÃO: " + DateTime.Now.ToShortDateString() + new string(' ', clsObjetos.iECNF.getQtdeColImpressora() - 30) + "HORA: " + DateTime.Now.ToShortTimeString());
                    clsObjetos.iECNF.ImprimeTexto(strSql.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Left, 7, false, false);

                    strSql.Clear();
                    // The header widths match the item line below: a 21-character description,
                    // then two 8-character value fields, each followed by a space.
                    strSql.Append("DESCRIÇÃO " + new string(' ', 10) + "|VLR BRT |DESCTO |VLR SERV");
                    clsObjetos.iECNF.ImprimeTexto(strSql.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Left, 7, false, false);

                    strSql.Clear();
                    strSql.Append(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));
                    clsObjetos.iECNF.ImprimeTexto(strSql.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Center, 7, false, false);

                    strSql.Clear();
                    // Each field is padded and then cut to a fixed width, for example 1234.5
                    // prints as "1234.50 " and 123456.78 is cut to "123456.7", so the columns line
                    // up under the header.
                    strSql.Append(strDsUs.PadRight(21, ' ').Substring(0, 21) + " ");
                    strSql.Append(esRpsTtem.VLR_UNITARIO.ToString("0.00").PadRight(8, ' ').Substring(0, 8) + " ");
                    strSql.Append(esRpsTtem.VLR_DESCONTO.ToString("0.00").PadRight(8, ' ').Substring(0, 8) + " ");
                    strSql.Append(esRpsTtem.VLR_TOTAL.ToString("0.00"));
                    clsObjetos.iECNF.ImprimeTexto(strSql.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Left, 7, false, false);

                    strSql.Clear();
                    strSql.Append(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));
                    clsObjetos.iECNF.ImprimeTexto(strSql.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Center, 7, false, false);

                    strSql.Clear();
                    // Padding left to the column count right-aligns the total; with 40 columns and
                    // a total of 150, "Total     150.00" is 16 characters, so 24 spaces are placed
                    // before it.
                    strSql.AppendLine(("Total     " + esRpsTtem.VLR_TOTAL.ToString("0.00")).PadLeft(clsObjetos.iECNF.getQtdeColImpressora(), ' '));
                    clsObjetos.iECNF.ImprimeTexto(strSql.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Left, 7, false, false);

                    strSql.Clear();
                    strSql.AppendLine(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));
                    clsObjetos.iECNF.ImprimeTexto(strSql.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Center, 7, false, false);

                    strSql.Clear();
                    strSql.AppendLine("Consulta NFS-E");
                    clsObjetos.iECNF.ImprimeTexto(strSql.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 1, enumImpTextAlign.Center, 7, false, false);

                    strSql.Clear();
                    strSql.AppendLine("https://www.issnetonline.com.br/aparecida/online/login/login.aspx");
                    clsObjetos.iECNF.ImprimeTexto(strSql.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Center, 7, false, false);

                    strSql.Clear();
                    strSql.AppendLine(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));
                    clsObjetos.iECNF.ImprimeTexto(strSql.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Center, 7, false, false);

                    strSql.Clear();
                    // The partial cut ends the receipt once every line has been sent.
                    clsObjetos.iECNF.AcionaCortePapel(enumImpTpCortePapel.TpCorteParcial);
                }
                else
                {
                    return false;
                }
              
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return blnRet;

        }

        /// <summary>
        /// Removes dots, commas and dashes, then rebuilds the number in one of four layouts; any
        /// other parameter value returns an empty string.
        /// </summary>
        private string FormatarNumeroAtividade(string NumeroAtividade)
        {
            try
            {
                string StrRet = string.Empty, pStrNumeroAtividade = string.Empty;

                // With input "02.063" this gives "02063", which is the starting point for all four
                // layouts below.
                pStrNumeroAtividade = NumeroAtividade.Replace(".", "").Replace(",", "").Replace("-", "");

                if (clsParametros.NFSE_FORMATO_VALOR_ATIVIDADE == 1)
                {
                    //Digitar somente um número sem traços, sem pontos e sem zero a esquerda. Exemplo: 2063
                    if (pStrNumeroAtividade.StartsWith("0"))
                        pStrNumeroAtividade = pStrNumeroAtividade.Substring(1, pStrNumeroAtividade.Length - 1);

                    StrRet = pStrNumeroAtividade;
                }
                else if (clsParametros.NFSE_FORMATO_VALOR_ATIVIDADE == 2)
                {
                    //Digitar somente um número sem traço, sem pontos e com zeros a esquerda. Exemplo: 02063
                    if (!pStrNumeroAtividade.StartsWith("0"))
                        pStrNumeroAtividade = "0" + pStrNumeroAtividade;

                    StrRet = pStrNumeroAtividade;
                }
                else if (clsParametros.NFSE_FORMATO_VALOR_ATIVIDADE == 3)
                {
                    //Digitar somente números sem traço, com pontos e com zeros a esquerda. Exemplo: 02.063
                    if (!pStrNumeroAtividade.StartsWith("0"))
                        pStrNumeroAtividade = "0" + pStrNumeroAtividade;

                    // The dot goes after the second character: "2063" becomes "02063" and then
                    // "02.063". A one-digit input such as "5" gives "05.".
                    StrRet = pStrNumeroAtividade.Substring(0, 2) + "." + pStrNumeroAtividade.Substring(2, pStrNumeroAtividade.Length - 2);
                }
                else if (clsParametros.NFSE_FORMATO_VALOR_ATIVIDADE == 4)
                {
                    //Digitar os números com ponto e sem zero a esquerda. Exemplo: 2.063
                    if (pStrNumeroAtividade.StartsWith("0"))
                        pStrNumeroAtividade = pStrNumeroAtividade.Substring(1, pStrNumeroAtividade.Length - 1);

                    // The dot goes after the first character, so "02063" becomes "2063" and then
                    // "2.063". An empty value makes Substring throw, and the catch block handles
                    // it.
                    StrRet = pStrNumeroAtividade.Substring(0, 1) + "." + pStrNumeroAtividade.Substring(1, pStrNumeroAtividade.Length - 1);
                }
             
                return StrRet;

            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro na rotina FormatarNumeroAtividade 'nr_serv_mun do serviço' da Impressão do RPS." + ex.Message, false, false);
                // On any failure, including a null argument, the error is logged and the original
                // unformatted value is returned, so printing can continue.
                return NumeroAtividade;
            }
        }
    }
}
