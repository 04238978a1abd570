/*
 * Looks up, validates and updates product records for the point of sale by composing SQL text and
 * handing it to a connection object. Most methods read only the first returned row and fall back
 * to a default such as 0, "0", "000", an empty string or null when nothing comes back. Most
 * queries filter by the company and branch held in the shared clsObjetos state, so that state must
 * be set before these methods run. Instance members use the connection passed to the constructor,
 * while the static members and several instance ones go through clsObjetos.CN. A scanned code
 * travels from BuscaProduto into BuscaCodigoProdutoPeloCodigoBarras, whose result decides which
 * product query BuscaProduto builds. Other groups cover the registration checklist left in
 * lstDiagnostico, EAN check digits and PLU formatting, per-lot stock reads and updates for SNGPC
 * items, virtual-pack and post-PBM discounts, stock-limit checks that count open sales, and a
 * credit reservation sent through a separate quote service.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Conexao;
using PDVNFCe.Objetos;
using PDVNFCe.WS;

namespace PDVNFCe.PersistenciaDB.Produtos
{
    /// <summary>
    /// Apart from lstDiagnostico, an instance keeps only the two service objects set in the
    /// constructor; every other value a query needs comes from the arguments or from clsObjetos.
    /// </summary>
    public class Produto
    {
        /// <summary>
        /// Filled only by DiagnosticoProduto, which replaces it with a new list on each call. It is
        /// null until the first call and holds only the messages for the last product checked, so
        /// callers read it after that call returns.
        /// </summary>
        public List<string> lstDiagnostico;
        private readonly clsDBConexao _CnDB;
        /// <summary>
        /// Used only by BuscaCreditoIcmsStPisCofins, whose query runs through this service rather
        /// than through _CnDB.
        /// </summary>
        private readonly clsOrcSVR _servicoOrcamento;

        /// <summary>
        /// Stores the given connection for the instance queries and creates one quote-service
        /// object per instance. No query runs here.
        /// </summary>
        public Produto(clsDBConexao ConexaoDB)
        {
            _CnDB = ConexaoDB;
            _servicoOrcamento = new clsOrcSVR();
        }

        /// <summary>
        /// Fills drRet with the code and usual description of products that have a complement
        /// record for the current company and branch, optionally narrowed by a description prefix.
        /// The result is whatever the reader overload of _CnDB.getReg reports; that call gets false
        /// as its third argument.
        /// </summary>
        public bool getProdutosPequisa(ref IDataReader drRet, string sDsProduto = "")
        {
            StringBuilder strSQL = new StringBuilder();
            if (!sDsProduto.Equals(""))
            {
                // Turns the search text into an extra WHERE clause. Single quotes are doubled so
                // the text stays inside the literal, and the trailing percent signs make ilike a
                // case-insensitive prefix match, e.g. "dip" becomes AND est_prod.ds_usual ilike
                // 'dip%%%'. An empty argument adds no filter and lists every complemented product
                // of the branch.
                sDsProduto = " AND est_prod.ds_usual ilike '" + sDsProduto.Replace("'", "''") + "%%%'";
            }

            strSQL.Append(" SELECT est_prod.cd_prod,est_prod.ds_usual");
            strSQL.Append(" FROM est_prod ");
            strSQL.Append("     INNER JOIN est_prod_cpl");
            strSQL.Append("          ON est_prod.cd_emp = est_prod_cpl.cd_emp");
            strSQL.Append("          AND est_prod.cd_prod = est_prod_cpl.cd_prod");
            // The inner join above drops products that have no est_prod_cpl row for the branch
            // taken from clsObjetos.
            strSQL.Append(" WHERE est_prod_cpl.cd_emp = " + clsObjetos.intCdEmp.ToString());
            strSQL.Append(" AND est_prod_cpl.cd_filial =" + clsObjetos.intCdFilial.ToString());
            // Appended last so that the optional filter, which begins with AND, extends the WHERE
            // built above.
            strSQL.Append(sDsProduto);
            // O REGISTRO FOI ENCONTRADO?
            if (_CnDB.getReg(ref drRet, strSQL, false))
            {
                // SIM
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Resolves a typed or scanned code to a product row in dsRet and returns false when
        /// nothing is found. For scale labels, the embedded product code is cut out of the label
        /// first. The code is then tried as a barcode and, failing that, as a plain product code.
        /// Which SELECT runs depends on that outcome and on the digit count of the resolved number.
        /// Only the barcode join returns real FLAG_PRE_VENCIDOS and CD_LOTE values; the other two
        /// queries return 0 for both.
        /// </summary>
        public bool BuscaProduto(ref DataSet dsRet, string strCdProd, bool booProdBalanca = false, double dblPesoBalanca = 0.0)
        {
            StringBuilder strSQL = new StringBuilder();
            string strCodigoProd = string.Empty;
            long lngCdProd;
            bool booCalculaDigito = false;
            // Trimmed first because the scale branch cuts the code by character position.
            strCdProd = strCdProd.Trim();

            // Produto de balança
            // Desconsidera o digito 0 (balança)
            // Pega os 4 próximos digitos (codigo)
            // Se não for produto de balança pega o codigo de barras
            if (booProdBalanca)
            {
                // A scale item needs a weight, so a zero weight shows a warning and stops before
                // any lookup.
                if (dblPesoBalanca == 0)
                {
                    clsFuncoes.Advertencia("Peso do produto zerado. Solicite nova pesagem.");
                    return false;
                }

                // The parameter picks how many characters after the first label character form the
                // product code: "0" or empty means 4, "1" means 5 and "2" means 6. Any other value
                // matches no branch and leaves the code empty before padding. The label must be
                // longer than that count, or Substring throws ArgumentOutOfRangeException.
                string strQtdeDigitosProdBalanca = clsParametros.QTDE_DIGITOS_COD_PROD_BALANCA;

                if (strQtdeDigitosProdBalanca != "")
                {
                    // Example with "0": for the label "2012340005678", index 0 is skipped and
                    // "0123" is taken.
                    if (strQtdeDigitosProdBalanca == "0")
                    {
                        // 4 digitos
                        strCodigoProd = strCdProd.Substring(1, 4);
                    }
                    else if (strQtdeDigitosProdBalanca == "1")
                    {
                        //5 digitos
                        strCodigoProd = strCdProd.Substring(1, 5);
                    }
                    else if (strQtdeDigitosProdBalanca == "2")
                    {
                        //6 digitos
                        strCodigoProd = strCdProd.Substring(1, 6);
                    }
                }
                else
                {
                    // 4 digitos
                    strCodigoProd = strCdProd.Substring(1, 4);
                }

                // Left-pads to 13 characters, so "0123" becomes "0000000000123". The barcode
                // lookup for scale items converts this back to the plain number 123.
                strCodigoProd = new String('0', 13 - strCodigoProd.Length) + strCodigoProd;
            }
            else
            {
                strCodigoProd = strCdProd;
            }

            // booMostraMsg is false, so a miss here is silent. The scale flag makes the lookup
            // compare CD_BARRA with the unpadded number instead of the 13-digit form.
            lngCdProd = BuscaCodigoProdutoPeloCodigoBarras(strCodigoProd, false, booProdBalanca);
            // Não encontrou o produto pelo código de barras tenta buscar pelo CD_PROD
            if (lngCdProd == 0)
            {
                // No barcode row matched, so the code itself is taken as CD_PROD (123 in the scale
                // example) and booCalculaDigito routes to the product-code query.
                lngCdProd = strCodigoProd.ToLong();
                booCalculaDigito = true;
            }
            // Quando o produto não existe no cadastro de código de barras, não tem como saber se o produto é de caixa fechada a melhor opção
            // é desconsiderar este tipo de venda e sugerir o cadastro
            // ELSE -> se o código foi informado pelo código de barras é possível saber se o produto é de caixa fechada e retornar o valor correto.
            if (booCalculaDigito)
            {
                // Product-code path: there is no barcode row, so closed-box or pre-expired
                // information is unknown and both columns are returned as 0. The left join keeps
                // the product even when its sales unit has no row; DS_UN and TP_UN then come back
                // null.
                strSQL.Append(
                    string.Format(@" SELECT EST_PROD.*, EST_PROD_UN_MED.DS_UN, EST_PROD_UN_MED.TP_UN, 0 AS FLAG_PRE_VENCIDOS, 0 AS CD_LOTE
                                  FROM EST_PROD
                                  LEFT JOIN EST_PROD_UN_MED
                                  ON EST_PROD.CD_EMP = EST_PROD_UN_MED.CD_EMP
                                  AND EST_PROD.CD_UN_VD = EST_PROD_UN_MED.CD_CTR_UN
                                  WHERE EST_PROD.CD_EMP = {0}
                                  AND EST_PROD.CD_PROD =  {1}", clsObjetos.intCdEmp, lngCdProd));
            }
            else
            {
                // Monta validando se o CD BARRA está na tabela EST_PROD_CD_BARRA e é do produto selecionado.
                //Caso o código da busca seja de um produto que tenha cadastro no código de barra diferente do produto geral,
                //haverá join para buscar o código adequado.
                if ((lngCdProd.ToString().TrimStart(new char[] { '0' })).Length < 13)
                {
                    // A number with fewer than 13 digits is treated as a product code, and the
                    // query text is the same as on the product-code path. For example, a barcode
                    // row pointing to CD_PROD 4567 lands here.
                    strSQL.Append(
                    string.Format(@" SELECT EST_PROD.*, EST_PROD_UN_MED.DS_UN, EST_PROD_UN_MED.TP_UN, 0 AS FLAG_PRE_VENCIDOS, 0 AS CD_LOTE
                                      FROM EST_PROD
                                      LEFT JOIN EST_PROD_UN_MED
                                      ON EST_PROD.CD_EMP = EST_PROD_UN_MED.CD_EMP
                                      AND EST_PROD.CD_UN_VD = EST_PROD_UN_MED.CD_CTR_UN
                                      WHERE EST_PROD.CD_EMP =  {0}
                                      AND EST_PROD.CD_PROD = {1}", clsObjetos.intCdEmp, lngCdProd));
                }
                else
                {
                    // One way to reach this branch is a barcode row flagged as pre-expired, for
                    // which BuscaCodigoProdutoPeloCodigoBarras returns the barcode number itself.
                    // This query re-joins EST_PROD_CD_BARRA on that number formatted to 13 digits
                    // and adds the pre-expired flag. It also adds the lot code through the lot
                    // table keyed by EAN. Because of the inner join, no row comes back if the
                    // barcode is not registered.
                    strSQL.Append(
                    string.Format(@" SELECT EST_PROD.*, EST_PROD_UN_MED.DS_UN, EST_PROD_UN_MED.TP_UN,EST_PROD_CD_BARRA.FLAG_PRE_VENCIDOS,EST_PROD_REM_PRE_VENC_IT_LOTE.CD_LOTE
                                      FROM EST_PROD
                                      INNER JOIN EST_PROD_CD_BARRA
                                      ON EST_PROD.CD_EMP = EST_PROD_CD_BARRA.CD_EMP
                                      AND EST_PROD.CD_PROD = EST_PROD_CD_BARRA.CD_PROD
                                      LEFT JOIN EST_PROD_UN_MED
                                      ON EST_PROD.CD_EMP = EST_PROD_UN_MED.CD_EMP
                                      AND EST_PROD.CD_UN_VD = EST_PROD_UN_MED.CD_CTR_UN
                                      LEFT JOIN EST_PROD_REM_PRE_VENC_IT_LOTE 
                                      ON EST_PROD_REM_PRE_VENC_IT_LOTE.CD_EMP = EST_PROD_CD_BARRA.CD_EMP 
                                      AND EST_PROD_REM_PRE_VENC_IT_LOTE.EAN = EST_PROD_CD_BARRA.CD_BARRA 
                                      WHERE EST_PROD.CD_EMP = {0}
                                       AND EST_PROD_CD_BARRA.CD_BARRA = '{1}'", clsObjetos.intCdEmp, lngCdProd.Formatar("0000000000000")));
                }

            }

            // Busca o produto
            if (!_CnDB.getReg(ref dsRet, strSQL, 1))
            {
                // NÃO
                return false;
            }
            // True only when getReg reported a row for the chosen query.
            return true;
        }

        /// <summary>
        /// Static, so it can be called without an instance; it uses the connection passed in rather
        /// than _CnDB. Returns null when the product has no merchandise-tree row, or when the query
        /// throws, in which case the error is logged and not raised. Callers must therefore check
        /// for null.
        /// </summary>
        public static ArvoreMercadologicaProduto BuscaArvMercPorProduto(long lngCdProd, clsDBConexao dbConection)
        {
            StringBuilder strSQL = new StringBuilder();
            DataSet dsRet = new DataSet();
            ArvoreMercadologicaProduto arvoreMercadologicaProduto = null;
            try
            {
                //recupera dados da arvore mercadologica do produto
                strSQL.Append(" SELECT cd_emp, cd_prod, cd_arv_merc_linha, cd_arv_merc_categ, cd_mc, cd_arv_merc_familia ");
                strSQL.Append(" FROM est_prod_est_arv_mercadologica");
                strSQL.AppendFormat(" WHERE cd_emp = {0}", clsObjetos.intCdEmp);
                strSQL.AppendFormat(" AND cd_prod = {0}", lngCdProd);
                // Only the first returned row is mapped into the result object.
                if (dbConection.getReg(ref dsRet, strSQL, 1))
                {
                    arvoreMercadologicaProduto = new ArvoreMercadologicaProduto();
                    arvoreMercadologicaProduto.codEmpresa = dsRet.Tables[0].Rows[0]["cd_emp"].ToInt32();
                    arvoreMercadologicaProduto.codProduto = dsRet.Tables[0].Rows[0]["cd_prod"].ToLong();
                    arvoreMercadologicaProduto.codLinha = dsRet.Tables[0].Rows[0]["cd_arv_merc_linha"].ToLong();
                    arvoreMercadologicaProduto.codCategoria = dsRet.Tables[0].Rows[0]["cd_arv_merc_categ"].ToLong();
                    arvoreMercadologicaProduto.codMarca = dsRet.Tables[0].Rows[0]["cd_mc"].ToLong();
                    arvoreMercadologicaProduto.codFamilia = dsRet.Tables[0].Rows[0]["cd_arv_merc_familia"].ToLong();
                }
            }
            catch (Exception e)
            {
                clsFuncoes.LogSistema("Erro na função BuscaArvMercPorProduto.\n" + e.Message);
            }


            return arvoreMercadologicaProduto;
        }

        /// <summary>
        /// Calls the database function p_est_prod_descontos with the agreement, loyalty card,
        /// customer, quantity and payment form, and reads its rows into dsRet. The two branches
        /// differ only in the product argument and the flag that follows the card. A non-empty
        /// barcode string replaces lngCdProd and sets that flag to 1; otherwise lngCdProd is sent
        /// with 0. Returns false when the function yields no row.
        /// </summary>
        public bool BuscaDadosProduto(ref DataSet dsRet, long lngCdProd, string lngCodBarra, long lngCdConv, string strCartaoFidel, long lngCdCli, double dblQtde, int intFormaPgto, int in_usa_desconto_propz_ident = 0)
        {
            StringBuilder strSQL = new StringBuilder();

            // Monta a consulta do produto
            if (lngCodBarra != "")
            {
                // The barcode text is parsed to a number and sent in the product position, e.g.
                // "7891234567895" becomes 7891234567895.
                lngCdProd = lngCodBarra.ToLong();
                if (string.IsNullOrEmpty(strCartaoFidel))
                    strCartaoFidel = "0";

                strSQL.Append(" SELECT *");
                strSQL.Append(" FROM p_est_prod_descontos");
                // Arguments are positional and the format indexes are out of order: {6} is the
                // quantity, {9} the constant 3, {7} the payment form and {8} the discount-use
                // flag. The resulting call is (company, branch, product, agreement, 'card', 1,
                // customer, 'quantity', 3, 0, 0, payment form, 0, 0, flag). The quantity's comma
                // is replaced with a dot, so under a decimal-comma culture 1,5 becomes '1.5'.
                // Quotes in the card text are doubled.
                strSQL.AppendFormat("({0},{1},{2},{3},'{4}',1,{5},{6},{9},0,0,{7},0,0,{8})", clsObjetos.intCdEmp, clsObjetos.intCdFilial, lngCdProd, lngCdConv, strCartaoFidel.Replace("'", "''"), lngCdCli, "'" + dblQtde.ToString().Replace(",", ".") + "'", intFormaPgto, in_usa_desconto_propz_ident, 3);

                if (!_CnDB.getReg(ref dsRet, strSQL, 1))
                {
                    return false;
                }
            }
            else
            {
                if (string.IsNullOrEmpty(strCartaoFidel))
                    strCartaoFidel = "0";

                strSQL.Append(" SELECT *");
                strSQL.Append(" FROM p_est_prod_descontos");
                // Same argument list as the barcode branch, except that the sixth argument is 0
                // and lngCdProd is sent unchanged.
                strSQL.AppendFormat("({0},{1},{2},{3},'{4}',0,{5},{6},{9},0,0,{7},0,0,{8})", clsObjetos.intCdEmp, clsObjetos.intCdFilial, lngCdProd, lngCdConv, strCartaoFidel.Replace("'", "''"), lngCdCli, "'" + dblQtde.ToString().Replace(",", ".") + "'", intFormaPgto, in_usa_desconto_propz_ident, 3);

                if (!_CnDB.getReg(ref dsRet, strSQL, 1))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Cadastro básico de produtos
        /// </summary>
        /// <param name="lngCdProd">Codigo da produto procurado</param>
        /// <returns>Se o produto possui cadastro básico</returns>
        public bool DiagnosticoProduto(long lngCdProd)
        {
            // Runs one query that joins the product with its sales unit, branch complement, tax
            // code and active price (STS_PRECO = 0). Each part is then checked in turn, and an
            // "OK" or problem line is added to lstDiagnostico. The result is false if any check
            // fails; an inactive or blocked status only adds a line. The list is recreated before
            // the zero check, so a zero code or a missing product returns false with an empty
            // list.
            try
            {
                StringBuilder strSQL = new StringBuilder();
                DataSet dsProd = new DataSet();

                bool booRetStatus = true;

                //Zera a lista de mensagens
                lstDiagnostico = new List<string>();

                if (lngCdProd == 0)
                    return false;

                //Busca do dados do produto
                strSQL.Append(
                    string.Format(@"SELECT EST_PROD.CD_PROD, EST_PROD.NCM_PROD, EST_PROD_UN_MED.CD_CTR_UN, EST_PROD_CPL.CD_PROD AS CPL_CD_PROD,
                                 EST_PROD_CPL.PERC_ICMS_N_CONT_ESTA,EST_TRIB.CD_TRIB,EST_TRIB.CD_TRIB_FC,EST_PROD_PRECO.CD_PROD AS PRECO_CD_PROD,
                                 EST_PROD_PRECO.VLR_TABELA,EST_PROD_PRECO.VLR_OFERTA,EST_PROD.NR_CEST,EST_PROD_CPL.TP_PROD,EST_PROD.NR_SERV,
                                 EST_PROD.STS_PROD, EST_PROD_CPL.CD_CST_PIS, EST_PROD_CPL.CD_CST_COFINS 
                                 FROM EST_PROD
                                 LEFT JOIN EST_PROD_UN_MED
                                 ON EST_PROD.CD_UN_VD= EST_PROD_UN_MED.CD_CTR_UN
                                 LEFT JOIN EST_PROD_CPL
                                 ON EST_PROD.CD_EMP = EST_PROD_CPL.CD_EMP
                                 AND EST_PROD.CD_PROD = EST_PROD_CPL.CD_PROD
                                 AND EST_PROD_CPL.CD_FILIAL = {0}
                                 LEFT JOIN EST_TRIB
                                 ON EST_PROD_CPL.CD_TRIB_VD = EST_TRIB.CD_TRIB
                                 LEFT JOIN EST_PROD_PRECO
                                 ON EST_PROD_CPL.CD_EMP = EST_PROD_PRECO.CD_EMP
                                 AND EST_PROD_CPL.CD_FILIAL = EST_PROD_PRECO.CD_FILIAL
                                 AND EST_PROD_CPL.CD_PROD = EST_PROD_PRECO.CD_PROD
                                 AND EST_PROD_PRECO.STS_PRECO = 0
                                 WHERE EST_PROD.CD_EMP = {1}
                                 AND EST_PROD.CD_PROD = {2}", clsObjetos.intCdFilial, clsObjetos.intCdEmp, lngCdProd));

                //Busca o produto
                if (!_CnDB.getReg(ref dsProd, strSQL, 1))
                    return false;

                //Verifica se há alguma pendencia
                DataRow dr = dsProd.Tables[0].Rows[0];

                //Unidade de venda não encontrada
                if (!dr["cd_ctr_un"].IsNumeric())
                {
                    // The left join leaves CD_CTR_UN null when the sales unit is not registered,
                    // and a null value fails IsNumeric.
                    lstDiagnostico.Add("Cadastro de Unidade de Medida - Não encontrado");
                    booRetStatus = false;
                }
                else
                {
                    lstDiagnostico.Add("Cadastro de Unidade de Medida - OK");
                }

                //NCM inválido
                if (dr["ncm_prod"].ToString().Length == 0)
                {
                    lstDiagnostico.Add("NCM do produto - Não encontrado");
                    booRetStatus = false;
                }
                else if (dr["ncm_prod"].ToString().Length != 8)
                {
                    // The NCM must be exactly 8 characters; empty and wrong-length values fail
                    // with different messages, e.g. a 7-character value is reported as invalid.
                    lstDiagnostico.Add("NCM do produto - Inválido");
                    booRetStatus = false;
                }
                else
                {
                    lstDiagnostico.Add("NCM do produto - OK");
                }

                //Cadastro complementar não encontrado 
                if (!dr["cpl_cd_prod"].IsNumeric())
                {
                    // CPL_CD_PROD is null when the product has no complement row for the current
                    // branch, because the join is filtered by CD_FILIAL.
                    lstDiagnostico.Add("Cadastro Complementar - Não encontrado");
                    booRetStatus = false;
                }
                else
                {
                    lstDiagnostico.Add("Cadastro Complementar - OK");
                }

                //Tributação não encontrada
                if (!dr["cd_trib"].IsNumeric() || dr["cd_trib"].ToInt32() == 0)
                {
                    // A missing tax row and a tax code of 0 both count as not found.
                    lstDiagnostico.Add("Tributação do produto - Não encontrada");
                    booRetStatus = false;
                }
                else
                {
                    lstDiagnostico.Add("Tributação do produto - OK");
                    // Validação se o produto sai como nao tributado e o % de icms do pdv é zero e aliq. icms da loja é zero
                    if (dr["cd_trib_fc"].ToString().Right(2) == "00")
                    {
                        // Extra check once the tax code passes. The store default ICMS is reported
                        // missing, and the result fails, when all of these hold: CD_TRIB_FC ends
                        // in "00", PERC_ICMS_N_CONT_ESTA is 0, the branch aliq_icms is 0 and
                        // flag_micro_empresa is not 1. That line is added only on failure; if any
                        // condition is not met, nothing is written.
                        if (dr["perc_icms_n_cont_esta"].ToDouble() == 0)
                        {
                            if (clsObjetos.Filial.aliq_icms == 0)
                            {
                                if (clsObjetos.Filial.flag_micro_empresa != 1)
                                {
                                    lstDiagnostico.Add("Icms Padrão da Loja - Não cadastrado");
                                    booRetStatus = false;
                                }
                            }
                        }
                    }
                }

                //Preco não encontrado
                if (!dr["preco_cd_prod"].IsNumeric())
                {
                    // PRECO_CD_PROD is null when the branch has no active price row for the
                    // product.
                    lstDiagnostico.Add("Preço do produto - Não encontrado");
                    booRetStatus = false;
                }
                else
                {
                    //Preco zerado
                    if (dr["vlr_tabela"].ToDouble() == 0 && dr["vlr_oferta"].ToDouble() == 0)
                    {
                        // A price row passes as long as either the table value or the offer value
                        // is non-zero; both at zero fails.
                        lstDiagnostico.Add("Preço de oferta e preco de tabela do produto zerado");
                        booRetStatus = false;
                    }
                    else
                    {
                        lstDiagnostico.Add("Preço do produto - OK");
                    }
                }

                //Se for produto de serviço, checa o nr_serv
                if (dr["tp_prod"].ToInt32() == 10)
                {
                    //Numero de serviço não encontrado
                    if (clsFuncoes.LimpaNumeros(dr["nr_serv"].ToString()).ToLong() == 0)
                    {
                        // Applies only when TP_PROD is 10. NR_SERV passes through
                        // clsFuncoes.LimpaNumeros and must convert to a non-zero number, so an
                        // empty field fails.
                        lstDiagnostico.Add("Numero serviço do produto - Não encontrado");
                        booRetStatus = false;
                    }
                    else
                    {
                        lstDiagnostico.Add("Numero serviço do produto - OK");
                    }
                }

                // A null STS_PROD fails. Values 1 and 2 add a status line without changing the
                // result, 0 adds the active line, and any other number adds nothing.
                if (!dr["sts_prod"].IsNumeric())
                {
                    lstDiagnostico.Add("Status do produto - Não encontrado");
                    booRetStatus = false;
                }
                else
                {
                    //Status do produto
                    if (dr["sts_prod"].ToInt32() == 1)
                    {
                        lstDiagnostico.Add("Produto Inativo.");
                    }
                    else if (dr["sts_prod"].ToInt32() == 2)
                    {
                        lstDiagnostico.Add("Produto bloqueado.");
                    }
                    else if (dr["sts_prod"].ToInt32() == 0)
                    {
                        lstDiagnostico.Add("Produto Ativo - Ok.");
                    }
                }

                // The PIS and COFINS CST codes are checked only when the emitter is MFE, and each
                // must convert to a non-zero number.
                if (clsObjetos.Emissor == enumTipoEmissor.MFE)
                {
                    //Cst Pis não encontrado
                    if (clsFuncoes.LimpaNumeros(dr["cd_cst_pis"].ToString()).ToLong() == 0)
                    {
                        lstDiagnostico.Add("Codigo de Cst Pis do produto - Não encontrado");
                        booRetStatus = false;
                    }
                    else
                    {
                        lstDiagnostico.Add("Codigo de Cst Pis do produto - OK");
                    }

                    //Cst Cofins não encontrado
                    if (clsFuncoes.LimpaNumeros(dr["cd_cst_cofins"].ToString()).ToLong() == 0)
                    {
                        lstDiagnostico.Add("Codigo de Cst Cofins do produto - Não encontrado");
                        booRetStatus = false;
                    }
                    else
                    {
                        lstDiagnostico.Add("Codigo de Cst Cofins do produto - OK");
                    }
                }

                // False if any failing check above set it; the details are in lstDiagnostico.
                return booRetStatus;
            }
            catch (Exception ex)
            {

                // Any exception, such as a column missing from the result, is reported through
                // clsFuncoes.Critica and the method returns false. lstDiagnostico keeps the lines
                // added before the failure.
                clsFuncoes.Critica(ex.Message, ex);
                return false;
            }
        }

        /// <summary>
        /// Checks an EAN-style check digit. The code is left-padded to 13 digits, the first 12 are
        /// weighted 1,3,1,3… from the left, and the last digit must equal the distance from that
        /// sum up to the next multiple of ten. Padding keeps the weights aligned with the check
        /// digit, so 8- and 12-digit codes are checked the same way; e.g. a 12-digit code gains one
        /// leading zero, and its first digit gets weight 3.
        /// </summary>
        public bool ValidaCodigoBarras(string strCdBarras, bool booMostraMsg = false)
        {
            //CodigoBarra inválido
            if (strCdBarras.ToLong() <= 0)
            {
                // Any code that ToLong turns into 0 or less shows a warning even when booMostraMsg
                // is false; only the check-digit failure below honours that flag.
                clsFuncoes.Advertencia("Código de barras inválido!");
                return false;
            }

            strCdBarras = strCdBarras.ToLong().Formatar(new String('0', 13));
            string strPreCd; // precd
            double dblCD; // cd
            double dblCdValidacao; // cdvalidacao
            double dblMeiaDz; // conv
            double dblDigito; // d

            //  Pega o último digito (que se não for zero informa erro no preenchimento)
            dblDigito = Convert.ToInt32(strCdBarras.Right(1));
            //Limpa os zeros
            strCdBarras = clsFuncoes.LimpaNumeros(strCdBarras);

            //Desconsidera o último digito
            strPreCd = strCdBarras.Left(12);

            // Inicia calculando a soma dos pares(se tamanho == 13, se não os impares).
            dblCdValidacao = 0;
            // Worked example for "4006381333931": the weighted sum of 400638133393 is
            // 4+0+0+18+3+24+1+9+3+9+9+9 = 89.
            int multiplicador = 1;
            for (int i = 0; i < strPreCd.Length; i++)
            {
                dblCdValidacao += Convert.ToInt32(strPreCd.Substring(i, 1)) * multiplicador;
                if (multiplicador == 1)
                {
                    multiplicador = 3;
                }
                else
                {
                    multiplicador = 1;
                }
            }

            // Soma com a dezena
            dblMeiaDz = (int)(dblCdValidacao / 10) + 1;
            //  Arredonda para a próxima dezena
            dblCD = dblMeiaDz * 10 - dblCdValidacao;

            // Caso o valor seja 10 o dígito é zero
            if (dblCD == 10)
                dblCD = 0;

            // Continuing the example: 89/10 truncated is 8, plus 1 gives 9, and 9×10 − 89 = 1.
            // That matches the last digit 1, so the code is accepted. A sum that is already a
            // multiple of ten, such as 80, yields 10 and therefore needs check digit 0.
            if (dblDigito != dblCD)
            {
                if (booMostraMsg)
                    clsFuncoes.Advertencia("Código de barras inválido!");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns a barcode registered for the product, preferring one that is not a closed-box
        /// EAN and differs from the product code padded to 13 digits. Only when booMostraMsg is
        /// true and that search finds nothing does a second query accept any barcode of the
        /// product; if both come back empty, the absence is logged. With booMostraMsg false, an
        /// empty string can be returned silently.
        /// </summary>
        public string BuscaCodigoBarras(long lngCdProd, bool booMostraMsg = false)
        {

            StringBuilder strSQL = new StringBuilder();
            DataSet dsRet = new DataSet();
            string strCodBarras = String.Empty;
            // Builds the product code padded to 13 digits, e.g. 123 becomes "0000000000123", so a
            // barcode row that merely repeats the product code is skipped. A code with more than
            // 13 digits gives a negative count, and the String constructor throws.
            string strZero = new String('0', 13 - lngCdProd.ToString().Length) + lngCdProd.ToString();

            strSQL.Append(
                string.Format(@" SELECT CD_BARRA
                              FROM EST_PROD_CD_BARRA
                              WHERE EAN_CAIXA_FECHADA != 1
                              AND CD_EMP = {0}
                              AND CD_PROD = {1}
                              AND TRIM(CD_BARRA) <> '{2}'", clsObjetos.intCdEmp, lngCdProd, strZero));

            // Busca o código de barras
            if (_CnDB.getReg(ref dsRet, strSQL, 1))
            {
                // Only the first returned row is used.
                strCodBarras = dsRet.Tables[0].Rows[0]["cd_barra"].ToString();
            }

            // Código de barras em branco?
            if (booMostraMsg && (strCodBarras.Length == 0))
            {
                // SIM
                // Efetua a consulta de novo com outros parâmetros
                strSQL.Clear();

                // Limpa o DataSet
                dsRet = new DataSet();

                // The retry drops both filters, so it can return a closed-box EAN or the padded
                // product code.
                strSQL.Append(" SELECT cd_barra");
                strSQL.Append(" FROM est_prod_cd_barra");
                strSQL.Append(" WHERE cd_emp = " + clsObjetos.intCdEmp.ToString());
                strSQL.Append(" AND cd_prod = " + lngCdProd.ToString());

                // Busca o código de barras
                if (_CnDB.getReg(ref dsRet, strSQL, 1))
                    strCodBarras = dsRet.Tables[0].Rows[0]["cd_barra"].ToString();
            }

            // Código de barras em branco?
            if (booMostraMsg && (strCodBarras.Length == 0))
                clsFuncoes.LogSistema("Produto sem código de barras no cadastro.");

            // Retorna o código de barras
            return strCodBarras;
        }

        /// <summary>
        /// Retorna o código do produto pelo código de barras
        /// </summary>
        /// <param name="strCdBarra">Código de barras</param>
        public long BuscaCodigoProdutoPeloCodigoBarras(string strCdBarra, bool booMostraMsg = false, bool booProdBalanca = false, bool booCheckoutPreVencOrc = false)
        {
            // Maps a barcode to a product code, returning 0 when no row matches. For a barcode
            // flagged as pre-expired outside a pre-expired quote checkout, the barcode number
            // itself is returned instead of CD_PROD. BuscaProduto then recognises that number by
            // its digit count and queries through the barcode table. With booMostraMsg true, a
            // miss shows a warning that names the code.
            StringBuilder strSQL = new StringBuilder();
            DataSet dsRet = new DataSet();
            long lngCodPro = 0;

            strSQL.Append(string.Format(@" SELECT CD_PROD,FLAG_PRE_VENCIDOS 
                              FROM EST_PROD_CD_BARRA 
                              WHERE CD_EMP = {0}", clsObjetos.intCdEmp));
            if (!booProdBalanca)
            {
                // Normal codes are compared in their 13-digit zero-padded form, e.g. "789123" is
                // looked up as '0000000789123'.
                strSQL.Append(" AND CD_BARRA = '" + strCdBarra.ToLong().Formatar("0000000000000") + "'");
            }
            else
            {
                // Scale codes are compared as the plain number, so "0000000000123" is looked up as
                // '123'.
                strSQL.Append(" AND CD_BARRA = '" + strCdBarra.ToLong().ToString() + "'");
            }

            if (_CnDB.getReg(ref dsRet, strSQL, 1))
            {
                // Only the first matching row is examined.
                if (dsRet.Tables[0].Rows[0]["flag_pre_vencidos"].ToLong() == 1)
                {
                    if (booCheckoutPreVencOrc)
                    {
                        lngCodPro = dsRet.Tables[0].Rows[0]["cd_prod"].ToLong();
                    }
                    else
                    {
                        // Returning the parsed barcode, e.g. 7891234567895, rather than the
                        // product's own code is what later sends BuscaProduto to its barcode join.
                        lngCodPro = strCdBarra.ToLong();
                    }
                }
                else
                {
                    lngCodPro = dsRet.Tables[0].Rows[0]["cd_prod"].ToLong();
                }
            }
            // A barcode row whose CD_PROD is 0 also triggers this warning, because the check looks
            // only at the result.
            if (booMostraMsg && (lngCodPro == 0))
            {
                clsFuncoes.Advertencia("Código do produto não localizado com este código de barras " + strCdBarra);
            }

            return lngCodPro;
        }

        /// <summary>
        /// Finds the product whose PLU_PROD matches the given code in a five-digits, hyphen,
        /// one-digit layout, returning 0 when none matches. The input passes through
        /// clsFuncoes.LimpaNumeros first.
        /// </summary>
        public long BuscaCodigoProdutoPeloPLU(string strCdPLU)
        {
            StringBuilder strSQL = new StringBuilder();
            DataSet dsRet = new DataSet();
            long lngCodPro = 0;

            string plu = clsFuncoes.LimpaNumeros(strCdPLU);

            if (plu.Length > 0)
            {
                plu = plu.ToLong().Formatar("000000");
                // The number is padded to six digits and its last digit is split off after a
                // hyphen, e.g. "1234" → "001234" → "00123-4".
                plu = plu.Left(plu.Length - 1).ToLong().Formatar("00000") + "-" + plu.Right(1);
            }

            strSQL.Append(" SELECT est_prod.cd_prod");
            strSQL.Append(" FROM est_prod");
            strSQL.Append(" WHERE est_prod.cd_emp = " + clsObjetos.intCdEmp.ToString());
            // When the cleaned input is empty, the layout step above is skipped and the input is
            // compared as it is.
            strSQL.Append(" AND est_prod.plu_prod = '" + plu + "'");

            // Busca o código
            if (_CnDB.getReg(ref dsRet, strSQL, 1))
            {
                // SIM
                lngCodPro = dsRet.Tables[0].Rows[0]["cd_prod"].ToLong();
            }

            return lngCodPro;
        }
        /// <summary>
        ///Cria um dataset com os dados de tributação do produto
        /// </summary>
        /// <param name="dsProd">Parametro de retorno</param>
        /// <param name="lngCdProd">CD_PROD</param>
        /// <returns>Retorna se a consulta foi efetuada com sucesso</returns>
        public bool getDadosTributacaoProduto(ref DataSet dsProd, long lngCdProd)
        {
            // Reads the tax fields of one product for the current company and branch from the view
            // v_pdv_vd_est_prod into dsProd; false means no row. Any exception is rethrown as
            // Excecao with the original message appended, so callers see that type rather than the
            // underlying one.
            try
            {
                StringBuilder strSQL = new StringBuilder();

                strSQL.Append(" select cd_prod, ds_prod, qt_est, cd_trib_vd, perc_icms_n_cont_esta, ");
                strSQL.Append("        perc_red_vd, vlr_tabela, vlr_oferta, cd_trib_fc,");
                strSQL.Append("        tp_prod,flag_prod_kit,tx_imposto,ncm_prod,");
                strSQL.Append("        icms, subs_trib,icms_rd,isento,subs_trib_ant,flag_outros,tipo_regime_empresa, ");
                strSQL.Append("        perc_fcp, cd_benef, motivo_desonerado_icms, icms_desonerado,origem_produto, ");
                strSQL.Append("        nr_cest,  perc_fecop_st,  perc_fecop_ret,   perc_red_base_calc_efet,  ");
                strSQL.Append("        perc_icms_efet, perc_icms_ret, ncm_prod, vlr_base_calc_efet, vlr_icms_efet, prod_excessao_fecop,");
                strSQL.Append("        cd_trib_fc_farm_popular, cd_benef_farm_popular, motivo_desonerado_icms_farm_popular, icms_desonerado_farm_popular");
                strSQL.Append(" from v_pdv_vd_est_prod");
                strSQL.Append(" where cd_emp = " + clsObjetos.intCdEmp.ToString());
                strSQL.Append(" and cd_filial = " + clsObjetos.intCdFilial.ToString());
                strSQL.Append(" and cd_prod = " + lngCdProd.ToString());

                if (!_CnDB.getReg(ref dsProd, strSQL, 1))
                {
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                throw new Excecao("Não foi possivel retornar dados da tributação do produto. \n" + e.Message);

            }


        }

        /// <summary>
        /// Reads the product's federal (national and importer), state and municipal rates from
        /// v_pdv_imposto_ibpt into dsProd. The filter is company and product only; UF comes back as
        /// a column.
        /// </summary>
        public bool getDadosDeOlhoNoImposto(ref DataSet dsProd, long lngCdProd)
        {
            try
            {
                StringBuilder strSQL = new StringBuilder();

                strSQL.Append(" select v.cd_emp,v.cd_prod,v.uf,");
                strSQL.Append(" v.perc_aliq_federal_nacional,v.perc_aliq_federal_importador,");
                strSQL.Append(" v.perc_aliq_estadual,v.perc_aliq_municipal,");
                // A null origin is returned as 0, so callers can convert it directly.
                strSQL.Append(" coalesce(v.origem_produto,0) as origem_produto");
                strSQL.Append(" from v_pdv_imposto_ibpt as v");
                strSQL.Append(" where v.cd_emp = " + clsObjetos.intCdEmp.ToString());
                strSQL.Append(" and v.cd_prod = " + lngCdProd.ToString());

                if (!_CnDB.getReg(ref dsProd, strSQL, 1))
                {
                    return false;
                }

                return true;

            }
            catch (Exception e)
            {
                // As in getDadosTributacaoProduto, a failure surfaces as Excecao carrying the
                // original message.
                throw new Excecao("Não foi possível retornar dados do produto da lei de olho no imposto . \n" + e.Message);

            }
        }

        //Verifica se o produto faz parte de algum projeto pbm
        public bool ProdutoFazParteProjetoPbm(long CdProd)
        {
            // True when at least one PBM project row lists the product. A query error is logged
            // and treated as not belonging to any project.
            try
            {
                StringBuilder strSQL = new StringBuilder();
                DataSet dsRet = new DataSet();

                strSQL.Append(" SELECT cd_prod ");
                strSQL.Append(" FROM EST_PBM_PROJETO_EST_PROD ");
                strSQL.Append(" WHERE cd_emp = " + clsObjetos.intCdEmp.ToString());
                // limit 1 stops after the first match, since only existence matters.
                strSQL.Append(" AND cd_prod = " + CdProd.ToString() + "  limit 1");

                if (_CnDB.getReg(ref dsRet, strSQL, 1))
                {
                    return true;
                }

                return false;
            }
            catch (Exception e)
            {
                clsFuncoes.LogSistema("Erro na rotina ProdutoFazParteProjetoPbm. " + e.Message);
                return false;
            }

        }

        /// <summary>
        /// Formata o codigo do produtos da caixa fechada para impressão através da função "principal_cod_barra"
        /// </summary>
        /// <param name="lngCdProd">Codigo do produto à ser consultado</param>
        /// <returns>Retorna o código do produto formatado</returns>
        public string VerificaCodigoBarrasProdutoCaixaFechada(long lngCdProd)
        {
            // Decides what to print for a product. Blister products, and products with no barcode
            // row outside closed-box EANs, get the code padded to six digits, e.g. 123 → "000123";
            // every other product gets "******". Only Excecao from the lookup is caught, logged
            // with the product code and rethrown; other exception types pass through unlogged.
            if (!this.ProdutoEhBlister(lngCdProd))
            {
                try
                {
                    clsConsulta consulta = new clsConsulta();
                    consulta.strCampos = "ean_caixa_fechada, cd_barra";
                    consulta.strTabelas = "est_prod_cd_barra";
                    consulta.strCriterio = string.Format(@" ean_caixa_fechada != 1 
                                                              AND cd_emp = {0}
                                                              AND cd_prod = {1} ", clsObjetos.intCdEmp, lngCdProd);
                    if (this._CnDB.getReg(ref consulta.dsRet, consulta.strTabelas, consulta.strCampos, consulta.strCriterio, "", 1))
                    {
                        return "******";
                    }
                }
                catch (Excecao excecao)
                {
                    clsFuncoes.LogSistema("Erro ao chamar a função Produto.VerificaCodigoBarrasProdutoCaixaFechada: " + lngCdProd.ToString());
                    throw excecao;
                }
            }
            return lngCdProd.Formatar("000000");
        }

        /// <summary>
        /// True when the product row has FLAG_PRODUTO_BLISTER = 1. Errors are logged and leave the
        /// result false, so a failed lookup counts as "not blister" and the caller goes on to its
        /// barcode check.
        /// </summary>
        public bool ProdutoEhBlister(long lngCdProd)
        {
            bool blnRetorno = false;
            try
            {
                clsConsulta consulta = new clsConsulta();
                consulta.strCampos = " 1 as ehBlister";
                consulta.strTabelas = "est_prod";
                consulta.strCriterio = string.Format(@"     cd_emp = {0}
                                                       AND cd_prod = {1} 
                                                       AND flag_produto_blister = 1", clsObjetos.intCdEmp, lngCdProd);
                blnRetorno = this._CnDB.getReg(ref consulta.dsRet, consulta.strTabelas, consulta.strCampos, consulta.strCriterio, "", 1);
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro ao chamar a função Produto.ProdutoEhBlister: " + ex);
            }
            return blnRetorno;
        }

        /// <summary>
        /// Procura o próximo preço programado para o produto
        /// </summary>
        /// <returns></returns>
        public double BuscaPrecoProgramado(long lngCdProd)
        {
            // Returns VLR_PROD from a scheduled price whose due date is today or later, or 0 when
            // there is none. The date comes from clsFuncoes.GetData, formatted by PreparaData, and
            // the first returned row is used.
            StringBuilder strSQL = new StringBuilder();
            DataSet dsRet = new DataSet();

            strSQL.Append(" SELECT vlr_prod");
            strSQL.Append(" FROM est_prod_preco_prg");
            strSQL.Append(" WHERE cd_emp = " + clsObjetos.intCdEmp.ToString());
            strSQL.Append(" AND dt_vencto >= " + clsFuncoes.GetData().PreparaData());
            strSQL.Append(" AND cd_prod = " + lngCdProd.ToString());

            if (!_CnDB.getReg(ref dsRet, strSQL, 1))
            {
                return 0;
            }

            return dsRet.Tables[0].Rows[0]["vlr_prod"].ToDouble();
        }
        /// <summary>
        /// Busca o tipo da UN de venda do produto
        /// </summary>
        /// <returns>Tipo da UN</returns>
        public int BuscaTipoUN(long lngCdProd)
        {
            // Returns the sales unit's TP_UN, or 0 when the product or its unit row is missing;
            // the inner join drops products that have no unit.
            StringBuilder strSQL = new StringBuilder();
            DataSet dsRet = new DataSet();

            strSQL.Append(" SELECT est_prod_un_med.tp_un");
            strSQL.Append(" FROM est_prod");
            strSQL.Append("     INNER JOIN est_prod_un_med");
            strSQL.Append("     ON est_prod.cd_emp = est_prod_un_med.cd_emp");
            strSQL.Append("     AND est_prod.cd_un_vd = est_prod_un_med.cd_ctr_un");
            strSQL.Append(" WHERE est_prod_un_med.cd_emp = " + clsObjetos.intCdEmp.ToString());
            strSQL.Append(" AND est_prod.cd_prod = " + lngCdProd.ToString());

            // Efetua a consulta e verifica se foi efetuada com suceso
            if (!_CnDB.getReg(ref dsRet, strSQL, 1))
                return 0;
            else if (dsRet.Tables[0].Rows[0]["tp_un"] == null)
                return 0;
            else
                return dsRet.Tables[0].Rows[0]["tp_un"].ToInt32();
        }

        /// <summary>
        /// Descrição do produto
        /// </summary>
        /// <param name="lngCdProd">Codigo do produto</param>
        /// <returns>Descrição do produto</returns>
        public string BuscaDescricaoProd(string lngCdProd, bool bDsUsual = false)
        {
            // Returns the product description, or an empty string when the product is not found.
            // True reads DS_PROD and false reads DS_USUAL, and both arrive under the column name
            // ds_prod. The code arrives as text and is parsed with ToLong before going into the
            // query.
            StringBuilder strSQL = new StringBuilder();
            DataSet dsRet = new DataSet();

            strSQL.Append(" SELECT ");
            if (bDsUsual)
            {
                strSQL.Append(" est_prod.ds_prod");
            }
            else
            {
                strSQL.Append(" est_prod.ds_usual as ds_prod");
            }

            strSQL.Append(" FROM est_prod");
            strSQL.Append(" WHERE est_prod.cd_emp = " + clsObjetos.intCdEmp.ToString());
            strSQL.Append(" AND est_prod.cd_prod = " + lngCdProd.ToLong().ToString());

            // Efetua a consulta e verifica se foi efetuada com suceso
            if (!_CnDB.getReg(ref dsRet, strSQL, 1))
                return "";
            else
                return dsRet.Tables[0].Rows[0]["ds_prod"].ToString();
        }

        /// <summary>
        /// Valor da TABELA do produto
        /// </summary>
        /// <param name="lngCdProd">Codigo do produto</param>
        /// <returns>Valor de tabela do produto</returns>
        public string BuscaValorTabelaProduto(long lngCdProd)
        {
            // Returns the table price rounded in SQL to two places and formatted with "N2", which
            // uses the current culture's separators; e.g. 1234.5 prints as "1,234.50" under an
            // English culture. A missing price row returns "000".
            StringBuilder strSQL = new StringBuilder();
            DataSet dsRet = new DataSet();

            strSQL.Append(" SELECT round(vlr_tabela,2) vlr_tabela ");
            strSQL.Append(" FROM est_prod_preco ");
            strSQL.Append(" WHERE est_prod_preco.cd_emp = " + clsObjetos.intCdEmp.ToString());
            strSQL.Append(" AND est_prod_preco.cd_filial = " + clsObjetos.intCdFilial.ToString());
            strSQL.Append(" AND est_prod_preco.cd_prod = " + lngCdProd.ToString());

            // Efetua a consulta e verifica se foi efetuada com suceso
            if (!_CnDB.getReg(ref dsRet, strSQL, 1))
                return "000";
            else
                return dsRet.Tables[0].Rows[0]["vlr_tabela"].ToDouble().ToString("N2");
        }

        /// <summary>
        /// Returns the branch cost, rounded in SQL to two places, as the raw text of the value
        /// without N2 formatting; returns "000" when no complement row exists.
        /// </summary>
        public string BuscaValorCustoProduto(long lngCdProd)
        {
            StringBuilder strSQL = new StringBuilder();
            DataSet dsRet = new DataSet();

            strSQL.Append(" SELECT round(vlr_custo,2) vlr_custo ");
            strSQL.Append(" FROM est_prod_cpl ");
            strSQL.Append(" WHERE est_prod_cpl.cd_emp = " + clsObjetos.intCdEmp.ToString());
            strSQL.Append(" AND est_prod_cpl.cd_filial = " + clsObjetos.intCdFilial.ToString());
            strSQL.Append(" AND est_prod_cpl.cd_prod = " + lngCdProd.ToString());

            // Efetua a consulta e verifica se foi efetuada com suceso
            if (!_CnDB.getReg(ref dsRet, strSQL, 1))
                return "000";
            else
                return dsRet.Tables[0].Rows[0]["vlr_custo"].ToString();
        }

        /// <summary>
        /// Busca o controle de PMC do cadastro do produto
        /// </summary>
        /// <param name="lngCdProd">Codigo do produto</param>
        /// <returns>Valor do Código PMC do produto</returns>
        public int BuscaCtrPmcProduto(long lngCdProd)
        {
            // Returns CTR_PMC as an integer, or 0 when the product is not found.
            StringBuilder strSQL = new StringBuilder();
            DataSet dsRet = new DataSet();

            strSQL.Append(" SELECT ctr_pmc ");
            strSQL.Append(" FROM est_prod ");
            strSQL.Append(" WHERE est_prod.cd_emp = " + clsObjetos.intCdEmp.ToString());
            strSQL.Append(" AND est_prod.cd_prod = " + lngCdProd.ToString());

            // Efetua a consulta e verifica se foi efetuada com suceso
            if (!_CnDB.getReg(ref dsRet, strSQL, 1))
            {
                return 0;
            }
            return dsRet.Tables[0].Rows[0]["ctr_pmc"].ToInt32();
        }

        /// <summary>
        /// Returns the line code as text, or "0" when the product is missing. A null column gives
        /// an empty string, because DBNull converts to "".
        /// </summary>
        public string BuscaLinhaProduto(long lngCdProd)
        {
            StringBuilder strSQL = new StringBuilder();
            DataSet dsRet = new DataSet();

            strSQL.Append(" SELECT cd_arv_merc_linha ");
            strSQL.Append(" FROM est_prod ");
            strSQL.Append(" WHERE est_prod.cd_emp = " + clsObjetos.intCdEmp.ToString());
            strSQL.Append(" AND est_prod.cd_prod = " + lngCdProd.ToString());

            // Efetua a consulta e verifica se foi efetuada com suceso
            if (!_CnDB.getReg(ref dsRet, strSQL, 1))
                return "0";
            else
                return dsRet.Tables[0].Rows[0]["cd_arv_merc_linha"].ToString();
        }

        /// <summary>
        /// Valor da OFERTA do produto
        /// </summary>
        /// <param name="lngCdProd">Codigo do produto</param>
        /// <returns>Valor de oferta do produto</returns>
        public string BuscaValorOfertaProduto(long lngCdProd)
        {
            // Returns the offer value, rounded in SQL, as raw text without the N2 formatting used
            // for the table price; returns "000" when no price row exists.
            StringBuilder strSQL = new StringBuilder();
            DataSet dsRet = new DataSet();

            strSQL.Append(" SELECT round(vlr_oferta,2) vlr_oferta ");
            strSQL.Append(" FROM est_prod_preco ");
            strSQL.Append(" WHERE est_prod_preco.cd_emp = " + clsObjetos.intCdEmp.ToString());
            strSQL.Append(" AND est_prod_preco.cd_filial = " + clsObjetos.intCdFilial.ToString());
            strSQL.Append(" AND est_prod_preco.cd_prod = " + lngCdProd.ToString());

            // Efetua a consulta e verifica se foi efetuada com suceso
            if (!_CnDB.getReg(ref dsRet, strSQL, 1))
                return "000";
            else
                return dsRet.Tables[0].Rows[0]["vlr_oferta"].ToString();
        }

        /// <summary>
        /// Estoque do produto na filial
        /// </summary>
        /// <param name="lngCdProd">Codigo do produto</param>
        /// <returns>Quantidade em estoque do produto</returns>
        public double BuscaEstoqueProduto(long lngCdProd)
        {
            // Returns the branch stock quantity from EST_PROD_CPL, or 0 when no complement row
            // exists, which looks the same to callers as a real zero stock.
            StringBuilder strSQL = new StringBuilder();
            DataSet dsRet = new DataSet();

            strSQL.Append(" SELECT est_prod_cpl.qt_est");
            strSQL.Append(" FROM est_prod_cpl");
            strSQL.Append(" WHERE est_prod_cpl.cd_emp = " + clsObjetos.intCdEmp.ToString());
            strSQL.Append(" AND est_prod_cpl.cd_filial = " + clsObjetos.intCdFilial.ToString());
            strSQL.Append(" AND est_prod_cpl.cd_prod = " + lngCdProd.ToString());

            // Efetua a consulta e verifica se foi efetuada com suceso
            if (!_CnDB.getReg(ref dsRet, strSQL, 1))
                return 0;
            else
                return dsRet.Tables[0].Rows[0]["qt_est"].ToDouble();
        }

        /// <summary>
        /// Ger Estoque e Codigo do Lote de Produtos Pre Vencidos
        /// </summary>
        /// <param name="strCodProdBarra"></param>
        /// <param name="codLote"></param>
        /// <param name="qtEstoque"></param>
        /// <returns></returns>
        public bool BuscaEstoqueELoteProdutoPreVencido(string strCodProdBarra, ref long codLote, ref double qtEstoque)
        {
            // Finds the lot linked to a pre-expired EAN and returns its code and quantity through
            // the ref parameters. Both are reset to 0 first, so a false result leaves them zeroed.
            // Only the first matching row is read.
            StringBuilder strSQL = new StringBuilder();
            DataSet dsRet = new DataSet();
            codLote = 0;
            qtEstoque = 0;
            strSQL.Append(" SELECT A.CD_LOTE, A.QTDE_LOTE FROM");
            strSQL.Append(" EST_PROD_CPL_LOTE AS A INNER JOIN EST_PROD_REM_PRE_VENC_IT_LOTE AS B ON");
            strSQL.Append("     A.CD_EMP = B.CD_EMP AND");
            strSQL.Append("     A.CD_FILIAL = B.CD_FILIAL AND");
            strSQL.Append("     A.CD_LOTE = B.CD_LOTE");
            strSQL.Append(" WHERE A.CD_EMP = " + clsObjetos.intCdEmp.ToString());
            strSQL.Append(" AND A.CD_FILIAL = " + clsObjetos.intCdFilial.ToString());
            // RIGHT(code, LENGTH(B.EAN)) compares the stored EAN with the same number of trailing
            // characters of the input, so a stored "7891234567895" matches the input
            // "07891234567895". A null input is treated as empty, and quotes are doubled.
            strSQL.AppendFormat(" AND B.EAN = RIGHT('{0}', LENGTH(B.EAN))", (strCodProdBarra ?? "").Replace("'", "''"));
            // Efetua a consulta e verifica se foi efetuada com suceso
            if (!_CnDB.getReg(ref dsRet, strSQL, 1))
            {
                return false;
            }
            else
            {
                codLote = dsRet.Tables[0].Rows[0]["CD_LOTE"].ToLong();
                qtEstoque = dsRet.Tables[0].Rows[0]["QTDE_LOTE"].ToDouble();
                return true;
            }
        }
        /// <summary>
        /// Ger Estoque e Codigo do Lote de Produtos especificos do SNGPC
        /// </summary>
        /// <param name="codProd"></param>
        /// <param name="dicionarioLotes"></param>
        public void BuscaEstoqueELoteProdutoSNGPC(long codProd, ref Dictionary<long, double> dicionarioLotes)
        {
            // Adds to the caller's dictionary each unexpired lot of the product in the current
            // branch that still has units left. The key is the lot code and the value is QTDE_PROD
            // − QTDE_LOTE, e.g. 10 and 7 give 3. The query orders by validity date, but a
            // Dictionary does not guarantee enumeration order. Nothing is added when the query
            // returns no row.
            StringBuilder strSQL = new StringBuilder();
            DataSet dsRet = new DataSet();
            strSQL.Append("   SELECT EPCL.CD_LOTE, (EPCL.QTDE_PROD - EPCL.QTDE_LOTE) AS QTDE_PROD");
            strSQL.Append("   FROM EST_PROD_CPL_LOTE AS EPCL ");
            // NATURAL JOIN links the two sides on every column name they share; the subquery
            // carries CD_PROD and NR_REG_MS for this product only.
            strSQL.Append(string.Format("  NATURAL JOIN (SELECT CD_PROD, NR_REG_MS FROM EST_PROD WHERE CD_PROD = {0} ) AS EP ", codProd));
            strSQL.Append(string.Format("  WHERE EPCL.CD_EMP = {0} ", clsObjetos.intCdEmp));
            strSQL.Append(string.Format("  AND EPCL.CD_FILIAL = {0} ", clsObjetos.intCdFilial));
            strSQL.Append(string.Format("  AND CD_PROD = {0} ", codProd));
            strSQL.Append("   AND EPCL.DT_VALID >= CURRENT_TIMESTAMP");
            strSQL.Append("   AND (EPCL.QTDE_PROD - EPCL.QTDE_LOTE) > 0");
            strSQL.Append("   ORDER BY EPCL.DT_VALID");

            // Efetua a consulta e verifica se foi efetuada com suceso
            if (!_CnDB.getReg(ref dsRet, strSQL, 1))
            {

            }
            else
            {
                foreach (DataRow dr in dsRet.Tables[0].Rows)
                {
                    // Dictionary.Add throws ArgumentException for a key that is already present.
                    // The caller must therefore pass a dictionary without these lot codes, and the
                    // query must not repeat a lot.
                    dicionarioLotes.Add(dr["CD_LOTE"].ToLong(), dr["QTDE_PROD"].ToDouble());
                }
            }
        }

        /// <summary>
        /// Reads QTDE_PROD of one specific unexpired lot, matched by both lot code and lot number,
        /// and requires a positive quantity. Logs and returns 0 when no row matches. The caller
        /// passes this as estoqueAtual to BaixaEstoqueNovoSNGPC, where 0 skips the update.
        /// </summary>
        private double BuscaQTDEProdProdutoSNGPC(long codProd, long cdLote, string numeroLote)
        {
            string sql = string.Empty;
            DataSet dsRet = new DataSet();
            sql = string.Format(@"SELECT EPCL.CD_LOTE, EPCL.QTDE_PROD  
                        FROM EST_PROD_CPL_LOTE AS EPCL 
                        NATURAL JOIN (SELECT CD_PROD, NR_REG_MS FROM EST_PROD WHERE CD_PROD = {0} ) AS EP 
                        WHERE EPCL.CD_EMP = {1} 
                        AND EPCL.CD_FILIAL = {2} 
                        AND CD_PROD = {3} 
                        AND NR_LOTE = '{4}'
                        AND CD_LOTE = {5}
                        AND EPCL.DT_VALID >= CURRENT_TIMESTAMP
                        AND EPCL.QTDE_PROD > 0
                        ORDER BY EPCL.DT_VALID ", codProd, clsObjetos.intCdEmp, clsObjetos.intCdFilial, codProd, (numeroLote ?? "").Replace("'", "''"), cdLote);
            if (!_CnDB.getReg(ref dsRet, new StringBuilder(sql), 1))
            {
                clsFuncoes.LogSistema("Não encontrou QTDELoteProdutoSNGPC !");
                return 0;
            }
            return dsRet.Tables[0].Rows[0]["QTDE_PROD"].ToDouble();
        }

        /// <summary>
        /// Same lookup but returns QTDE_LOTE and accepts zero. It also returns 0 when nothing
        /// matches, so a missing lot and a lot with nothing recorded against it look the same.
        /// </summary>
        private double BuscaQTDELoteProdutoSNGPC(long codProd, long cdLote, string numeroLote)
        {
            string sql = string.Empty;
            DataSet dsRet = new DataSet();
            sql = string.Format(@"SELECT EPCL.CD_LOTE, EPCL.QTDE_LOTE 
                        FROM EST_PROD_CPL_LOTE AS EPCL 
                        NATURAL JOIN (SELECT CD_PROD, NR_REG_MS FROM EST_PROD WHERE CD_PROD = {0} ) AS EP 
                        WHERE EPCL.CD_EMP = {1} 
                        AND EPCL.CD_FILIAL = {2} 
                        AND CD_PROD = {3} 
                        AND NR_LOTE = '{4}'
                        AND CD_LOTE = {5}
                        AND EPCL.DT_VALID >= CURRENT_TIMESTAMP
                        AND EPCL.QTDE_LOTE >= 0
                        ORDER BY EPCL.DT_VALID ", codProd, clsObjetos.intCdEmp, clsObjetos.intCdFilial, codProd, (numeroLote ?? "").Replace("'", "''"), cdLote);
            if (!_CnDB.getReg(ref dsRet, new StringBuilder(sql), 1))
            {
                clsFuncoes.LogSistema("Não encontrou QTDELoteProdutoSNGPC !");
                return 0;
            }
            return dsRet.Tables[0].Rows[0]["QTDE_LOTE"].ToDouble();
        }
        /// <summary>
        /// Fixar a baixa o Estoque e Codigo do Lote de Produtos especificos de SNGPC na venda
        /// </summary>
        /// <param name="DadosVenda"></param>
        /// <param name="codProd"></param>
        /// <param name="tipoAtualizacao"></param>
        public void BaixaEstoqueELoteProdutoSNGPC(PDV_VD DadosVenda, long codProd, enumTpAtualizacaoEstoque tipoAtualizacao)
        {
            // For each lot recorded on the sale's quote (EST_ORC_CPL_LOTE for DadosVenda.nr_orc
            // and this product), reads the lot's current QTDE_PROD and QTDE_LOTE. It passes them,
            // with the quote's quantity, to BaixaEstoqueNovoSNGPC, which writes the new QTDE_LOTE.
            // A quote without lot rows is only logged. Exceptions from the update propagate, so a
            // later lot can fail after earlier lots were already written.
            StringBuilder strSQL = new StringBuilder();
            DataSet dsRet = new DataSet();
            DataSet dsLotes = new DataSet();
            //Consulta de lote no orçamento
            strSQL.Clear();
            strSQL.Append("  SELECT cd_prod,cd_lote, qtde_lote , dt_fabr, dt_valid, nr_lote");
            strSQL.Append("  FROM est_orc_cpl_lote");
            strSQL.Append(string.Format(" WHERE cd_emp = {0} ", clsObjetos.intCdEmp));
            strSQL.Append(string.Format(" AND cd_filial = {0} ", clsObjetos.intCdFilial));
            strSQL.Append(string.Format(" AND cd_orc = {0} ", DadosVenda.nr_orc));
            strSQL.Append(string.Format(" AND cd_prod = {0} ", codProd));
            // Efetua a consulta e verifica se foi efetuada com suceso
            if (_CnDB.getReg(ref dsLotes, strSQL, 1))
            {
                foreach (DataRow dr in dsLotes.Tables[0].Rows)
                {
                    // Arguments are evaluated left to right, so for each lot the QTDE_PROD query
                    // runs before the QTDE_LOTE query; both use the lot code and number from the
                    // quote row.
                    BaixaEstoqueNovoSNGPC(DadosVenda, tipoAtualizacao, BuscaQTDEProdProdutoSNGPC(codProd, dr["cd_lote"].ToLong(), dr["nr_lote"].ToString()), dr["qtde_lote"].ToDouble(), dr["cd_lote"].ToLong(), dr["nr_lote"].ToString(), BuscaQTDELoteProdutoSNGPC(codProd, dr["cd_lote"].ToLong(), dr["nr_lote"].ToString()));
                }
            }
            else
            {
                clsFuncoes.LogSistema("Não encontrou dados na tabela EST_ORC_CPL_LOTE!");
            }
        }

        /// <summary>
        /// Updates QTDE_LOTE of one lot, which the SNGPC queries treat as the amount already taken
        /// (available stock is QTDE_PROD − QTDE_LOTE). A sale adds the quote quantity and a
        /// reversal subtracts it. Nothing is written when estoqueAtual is 0, which happens when the
        /// lot row was not found, has expired or has no units. The WHERE uses the company and
        /// branch of DadosVenda, while the reads that produced the inputs used clsObjetos.
        /// </summary>
        private void BaixaEstoqueNovoSNGPC(PDV_VD DadosVenda, enumTpAtualizacaoEstoque tipoAtualizacao, double estoqueAtual, double qtdeLoteOrc, long cdLote, string numeroLote, double qtdeLote)
        {
            Produto cProd = new Produto(_CnDB);
            List<string> camposUpdate = new List<string>();
            List<object> valoresUpdate = new List<object>();
            string strWhere;
            //Informaçõesde lote e estoque
            long lngCdLote = cdLote;
            double estLote = estoqueAtual;
            clsFuncoes.LogSistema(string.Format("Quantidade de Estoque Lote Atual do produto sem alteração EST_PROD_CPL_LOTE: {0}", estLote));
            camposUpdate.Clear();
            valoresUpdate.Clear();
            if (estLote == 0)
            { /*não faz nada*/ }
            else
            {
                camposUpdate.Add("qtde_lote");
                if (tipoAtualizacao == enumTpAtualizacaoEstoque.estorno)
                {
                    // Reversal example: QTDE_LOTE 7 and a quote quantity of 2 give 5.
                    double estLoteAtualizacao = qtdeLote - qtdeLoteOrc;
                    valoresUpdate.Add(estLoteAtualizacao);
                }
                else
                {

                    if (clsParametros.SNGPC_CONFRONTA_QUANTIDADE_LOTE_VENDA)
                    {
                        // With the confrontation parameter on, the quote quantity may not exceed
                        // what is left. For example, QTDE_PROD 10 and QTDE_LOTE 7 leave 3, so a
                        // quantity of 4 throws and stops the sale, while 2 passes.
                        double estLoteLimite = estLote - qtdeLote;
                        if (qtdeLoteOrc > estLoteLimite)
                        {
                            throw new Exception("Não foi possível prosseguir com a venda quantidade de estoque Lote atual idisponível.!");
                        }
                    }
                    // Sale example continued: 7 + 2 stores 9 in QTDE_LOTE.
                    double estLoteAtualizacao = qtdeLote + qtdeLoteOrc;
                    valoresUpdate.Add(estLoteAtualizacao);
                }
                //WHERE DA ATUALIZAÇÃO DE ESTOQUE LOTE
                strWhere = string.Format(" CD_EMP = {0} ", DadosVenda.cd_emp);
                strWhere += string.Format(" AND CD_FILIAL = {0} ", DadosVenda.cd_filial);
                strWhere += string.Format(" AND CD_LOTE = {0} ", lngCdLote);
                // A null lot number is treated as empty, and quotes in it are doubled.
                strWhere += " AND NR_LOTE = '" + (numeroLote ?? "").Replace("'", "''") + "' ";

                // A failed update throws, which stops the caller's loop over the remaining lots.
                if (!_CnDB.Update("EST_PROD_CPL_LOTE", camposUpdate, valoresUpdate, strWhere, true))
                {
                    throw new Exception("Não foi possível efetuar baixa de estoque dos produtos.");
                }
            }
        }

        /// <summary>
        /// Ger Estoque e Codigo do Lote de Produtos
        /// </summary>
        /// <param name="strCodProdBarra"></param>
        /// <param name="codLote"></param>
        public void BuscaEstoqueELoteProduto(string strCodProdBarra, ref long codLote)
        {
            // Wrapper that keeps only the lot code. codLote is 0 when no pre-expired lot matches,
            // and the quantity read is discarded.
            double qtEstoque = 0;
            BuscaEstoqueELoteProdutoPreVencido(strCodProdBarra, ref codLote, ref qtEstoque);
        }

        /// <summary>
        /// Applies virtual-pack discounts to the current sale (Venda.lngCdVd); a header discount
        /// beyond its promotional part blocks them. Otherwise p_est_pack_virtual lists the
        /// discounted products. Each one's normal items are tagged with the campaign and the store
        /// discount type, and the absolute discount values are summed. A positive total is written
        /// as both vlr_desc and vlr_desc_promo of the sale header. Returns lblVlrDescVenda
        /// unchanged when skipped or when nothing qualifies, the total when applied, and 0 after
        /// any exception, which is only logged.
        /// </summary>
        public double BuscaPackVirtualProduto(double lblVlrDescVenda = 0, double lblVlrDescPromo = 0)
        {
            try
            {
                StringBuilder strSQL = new StringBuilder();
                DataSet dsRet = new DataSet();
                double valorDescontoTotalProdutos = 0;
                List<string> camposUpdate = new List<string>();
                List<object> valoresUpdate = new List<object>();
                string strWhere;

                //verifico se tem desconto promocional no cabeçalho, pois não vamos gerar o desconto pack virtual se tiver
                if ((lblVlrDescVenda - lblVlrDescPromo) > 0)
                {
                    // Example: a sale discount of 5.00 with 2.00 promotional leaves 3.00, so packs
                    // are not applied and 5.00 is returned.
                    clsFuncoes.LogSistema("Desconto pack virtual não foi aplicado por conter desconto no cabeçalho da venda.\n" + ((double)(lblVlrDescVenda - lblVlrDescPromo)));
                    return lblVlrDescVenda;
                }

                strSQL.Clear();

                strSQL.Append("SELECT * FROM p_est_pack_virtual");
                // The arguments are company, branch, register, current sale and the constant 1.
                strSQL.Append("(" + clsObjetos.intCdEmp.ToString() + "," + clsObjetos.intCdFilial.ToString() + "," + clsObjetos.intNrCaixa.ToString() + "," + Venda.lngCdVd.ToString() + "," + 1.ToString() + ")");

                // Efetua a consulta e verifica se foi efetuada com suceso
                if (!_CnDB.getReg(ref dsRet, strSQL, 1))
                {
                    // No pack applies, so the header discount passed in is returned unchanged.
                    return lblVlrDescVenda;
                }
                //laço para aplicar os descontos do tipo DESCONTO LOJA nos itens da venda
                foreach (DataRow dr in dsRet.Tables[0].Rows)
                {
                    //Campos usados para realizar o update na PDV_VD_IT
                    strWhere = string.Empty;
                    camposUpdate.Clear();
                    valoresUpdate.Clear();

                    //aplicaçao dos campos que serão setados no update
                    camposUpdate.Add("cd_tbl_desc");
                    camposUpdate.Add("tp_tbl_desc");
                    // The campaign code records which pack caused the discount on the item.
                    valoresUpdate.Add(dr["cd_campanha_adic"].ToInt32()); //Campanha que deu origem ao desconto
                    valoresUpdate.Add((int)enumTipoDesconto.TipoDescontoLoja); //Desconto Loja


                    // Monta o critério de pesquisa
                    strWhere = " cd_emp = " + clsObjetos.intCdEmp.ToString();
                    strWhere = strWhere + " AND cd_filial = " + clsObjetos.intCdFilial.ToString();
                    // Every normal item of the product in the current sale is marked.
                    strWhere = strWhere + " AND cd_vd = " + Venda.lngCdVd.ToString();
                    strWhere = strWhere + " AND cd_prod = " + dr["cd_prod"]?.ToString();
                    strWhere = strWhere + " AND st_it = " + ((int)enumStProdVd.stNormal).ToString();

                    // Executa a atualização e verifica se foi efetuada com suceso
                    if (!_CnDB.Update("pdv_vd_it", camposUpdate, valoresUpdate, strWhere, true))
                    {
                        // A failed item update is only logged, so the header total below can still
                        // include this row's discount.
                        clsFuncoes.LogSistema("Não foi possível efetuar atualizacao dos rateios do pack virtual.");
                    }

                    // Both branches add the absolute value, so negative and positive discounts
                    // count alike; e.g. −2.50 and 1.00 sum to 3.50.
                    if (dr["vlr_desconto"].ToDouble() < 0)
                    {
                        valorDescontoTotalProdutos += Math.Abs(dr["vlr_desconto"].ToDouble());
                    }
                    else
                    {
                        valorDescontoTotalProdutos += dr["vlr_desconto"].ToDouble();
                    }
                }

                // The header is loaded and rewritten only when some discount was found. The load
                // uses clsObjetos.CN, while the item updates above used _CnDB.
                if (valorDescontoTotalProdutos > 0)
                {
                    PDV_VD dadosVenda = new PDV_VD();
                    Venda cVenda = new Venda(clsObjetos.CN);

                    dadosVenda.cd_emp = clsObjetos.intCdEmp;
                    dadosVenda.cd_filial = clsObjetos.intCdFilial;
                    dadosVenda.cd_vd = Venda.lngCdVd;

                    // Busca a venda
                    if (!clsObjetos.CN.getReg(ref dadosVenda, 1))
                    {
                        // Thrown into the outer catch, so a missing sale header returns 0 even
                        // though items may already be tagged.
                        throw new Exception("Dados da venda não encontrado.");
                    }
                    if ((lblVlrDescVenda - lblVlrDescPromo) > 0)
                    {
                        dadosVenda.vlr_desc = (lblVlrDescVenda - lblVlrDescPromo) + valorDescontoTotalProdutos.ToDouble();
                        dadosVenda.vlr_desc_promo = (lblVlrDescVenda - lblVlrDescPromo) + valorDescontoTotalProdutos.ToDouble();//atualizando valor original do cabeçalho da venda
                    }
                    else
                    {
                        // The pack total replaces both header fields rather than adding to the
                        // values the header held.
                        dadosVenda.vlr_desc = valorDescontoTotalProdutos.ToDouble();
                        dadosVenda.vlr_desc_promo = valorDescontoTotalProdutos.ToDouble();//atualizando valor original do cabeçalho da venda
                    }

                    clsFuncoes.LogSistema("Valor DadosVenda.vlr_desc :" + dadosVenda.vlr_desc.ToString());

                    cVenda.DadosVenda = dadosVenda;

                    // Atualiza a venda.
                    if (!cVenda.AlteraVenda(true))
                        throw new Exception("Não foi possível aplicar desconto.");
                }

                clsFuncoes.LogSistema("Desconto pack virtual valores: " + valorDescontoTotalProdutos.ToString());
                return valorDescontoTotalProdutos;
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Desconto pack virtual Exception: " + ex.Message);
                return 0;
            }

        }

        /// <summary>
        /// Reads the post-PBM discount percentage for a product and quantity from
        /// p_est_prod_descontos and returns it through percDescPosPBM; VlrDescPosPBM is set to 0 on
        /// every path. When no row is found, or an exception occurs, both outputs are set to 0 and
        /// the event is logged.
        /// </summary>
        public void BuscaDescontosPosPBM(long cdprod, double qtProd, double vlrProd, long cdorc, ref double percDescPosPBM, ref double VlrDescPosPBM)
        {
            try
            {
                StringBuilder strSQL = new StringBuilder();
                DataSet dsRet = new DataSet();

                strSQL.Clear();

                strSQL.Append(" SELECT perc_desc_pos_pbm");
                strSQL.Append(" FROM p_est_prod_descontos");
                // This call has 13 arguments: company, branch and product, then fixed zeros and
                // '0', the quantity (with a dot as decimal separator) in the eighth position, and
                // the constant 3 in the ninth.
                strSQL.AppendFormat("({0},{1},{2},0,'0',0,0,{3},{4},0,0,0,0)", clsObjetos.intCdEmp, clsObjetos.intCdFilial, cdprod, qtProd.ToString().Replace(",", "."), 3);


                // Efetua a consulta e verifica se foi efetuada com suceso
                if (_CnDB.getReg(ref dsRet, strSQL, 1))
                {
                    percDescPosPBM = dsRet.Tables[0].Rows[0][0].ToString().Replace(".", ",").ToDouble();
                    // A value below 1 is taken as a fraction and scaled to percent, e.g. 0.15
                    // becomes 15; values of 1 and above are kept as they are.
                    if (percDescPosPBM < 1)
                    {
                        percDescPosPBM = percDescPosPBM * 100;
                    }
                    VlrDescPosPBM = 0;
                    clsFuncoes.LogSistema(" Valor calculado: " + VlrDescPosPBM.ToString() + " Percentual: " + percDescPosPBM.Formatar("N2"));
                }
                else
                {
                    percDescPosPBM = 0;
                    VlrDescPosPBM = 0;
                    clsFuncoes.LogSistema(" Valor desconto pos pbm nao foi calculado.");
                }
            }
            catch (Exception e)
            {
                clsFuncoes.LogSistema($"Erro ao consultar desconto pós-PBM: {e}");
                percDescPosPBM = 0;
                VlrDescPosPBM = 0;
            }
        }

        /// <summary>
        /// Runs the kit-items query for sale CdVd. DsRet is replaced only when a row comes back, so
        /// on false the caller's DataSet is left as it was.
        /// </summary>
        public bool BuscaProdKitVirtual(ref DataSet DsRet, long CdVd)
        {
            StringBuilder Sql = new StringBuilder();
            DataSet dt = new DataSet();
            ConsultaItensKit(ref Sql, CdVd);

            if (!_CnDB.getReg(ref dt, Sql, 1))
            {
                return false;
            }
            else
            {
                DsRet = dt;
                return true;
            }

        }

        /// <summary>
        /// Builds the query that lists a sale's kit items (CD_PROD_KIT &gt; 0 and ST_IT = 1) and
        /// returns it through Sql. The inner query groups by kit sequence. The outer query merges
        /// entries with the same product, description, unit price and tax type, summing quantities
        /// and values. IMPRIMIR_ITENS_KIT decides whether the component products or the kit product
        /// itself are listed.
        /// </summary>
        private void ConsultaItensKit(ref StringBuilder Sql, long CdVd)
        {
            StringBuilder strSQL = new StringBuilder();
            if (clsParametros.IMPRIMIR_ITENS_KIT)
            {
                // Component variant: each component appears with its sale description and its own
                // QT_IT.
                strSQL.Append(" SELECT cd_prod,ds_usual as ds_prod, sum(qt_it) as qt_it, vlr_it, sum(vlr_liq_it) as vlr_liq_it, ");
                strSQL.Append(" sum(vlr_desc_it) vlr_desc_it, sum(vlr_tot_it) as vlr_tot_it, sum( vlr_desc_tot_rat ) as vlr_desc_tot_rat, tipo_imposto");
                strSQL.Append(" FROM(SELECT  pdv_vd_it.cd_prod, ");
                strSQL.Append("              pdv_vd_it.ds_prod_vd as ds_usual,");
                strSQL.Append("              pdv_vd_it.qt_it                                           AS qt_it,");
                // Unit price per kit: item totals are divided by the kit quantity and summed
                // within the kit sequence; e.g. a kit sold twice whose components total 40.00
                // gives 20.00.
                strSQL.Append("              Round(Sum(pdv_vd_it.vlr_tot_it / pdv_vd_it.qt_it_kit), 2) AS vlr_it,");
                strSQL.Append("              Sum(pdv_vd_it.vlr_desc_it)                                AS vlr_desc_it,");
                strSQL.Append("              Sum(pdv_vd_it.vlr_desc_tot_rat )                          AS vlr_desc_tot_rat ,");
                strSQL.Append("              Sum(pdv_vd_it.vlr_liq_it)                                 AS vlr_liq_it,");
                strSQL.Append("              Sum(pdv_vd_it.vlr_tot_it)                                 AS vlr_tot_it,");
                strSQL.Append("              pdv_vd_it.tipo_imposto                                    AS tipo_imposto");
                strSQL.Append("       FROM   pdv_vd_it");
                strSQL.Append("              INNER JOIN est_prod");
                strSQL.Append("                      ON pdv_vd_it.cd_emp = est_prod.cd_emp");
                strSQL.Append("                         AND pdv_vd_it.cd_prod_kit = est_prod.cd_prod");
                strSQL.Append("       WHERE  pdv_vd_it.cd_emp = " + clsObjetos.intCdEmp.ToString());
                strSQL.Append("              AND pdv_vd_it.cd_filial =" + clsObjetos.intCdFilial.ToString());
                strSQL.Append("              AND pdv_vd_it.cd_vd = " + CdVd.ToString());
                strSQL.Append("              AND pdv_vd_it.cd_prod_kit > 0");
                strSQL.Append("              AND pdv_vd_it.st_it = 1");
                strSQL.Append("       GROUP  BY pdv_vd_it.cd_seq_kit,");
                strSQL.Append("                 pdv_vd_it.cd_prod,");
                strSQL.Append("                 pdv_vd_it.ds_prod_vd,");
                strSQL.Append("                 pdv_vd_it.qt_it,");
                strSQL.Append("                 pdv_vd_it.tipo_imposto");
                strSQL.Append("                 ) as itens ");
                // Entries merge only when the rounded unit price also matches, so the same product
                // sold at two prices stays on two lines.
                strSQL.Append("       GROUP BY  ds_usual,cd_prod, vlr_it, tipo_imposto");

            }
            else
            {
                // Kit variant: the kit is found through CD_PROD_KIT joined to EST_PROD, so each
                // kit appears once per sequence, with QT_IT_KIT as quantity and its components'
                // values summed. Two identical one-unit kits at 20.00 merge into one line with
                // quantity 2 and total 40.00.
                strSQL.Append(" SELECT cd_prod,ds_usual as ds_prod, sum(qt_it) as qt_it, vlr_it, sum(vlr_liq_it) as vlr_liq_it, ");
                strSQL.Append(" sum(vlr_desc_it) vlr_desc_it, sum(vlr_tot_it) as vlr_tot_it, sum( vlr_desc_tot_rat ) as vlr_desc_tot_rat, tipo_imposto");
                strSQL.Append(" FROM(SELECT  est_prod.cd_prod, ");
                strSQL.Append("              est_prod.ds_usual,");
                strSQL.Append("              pdv_vd_it.qt_it_kit                                       AS qt_it,");
                strSQL.Append("              Round(Sum(pdv_vd_it.vlr_tot_it / pdv_vd_it.qt_it_kit), 2) AS vlr_it,");
                strSQL.Append("              Sum(pdv_vd_it.vlr_desc_it)                                AS vlr_desc_it,");
                strSQL.Append("              Sum(pdv_vd_it.vlr_desc_tot_rat )                          AS vlr_desc_tot_rat ,");
                strSQL.Append("              Sum(pdv_vd_it.vlr_liq_it)                                 AS vlr_liq_it,");
                strSQL.Append("              Sum(pdv_vd_it.vlr_tot_it)                                 AS vlr_tot_it,");
                strSQL.Append("              pdv_vd_it.tipo_imposto                                    AS tipo_imposto");
                strSQL.Append("       FROM   pdv_vd_it");
                strSQL.Append("              INNER JOIN est_prod");
                strSQL.Append("                      ON pdv_vd_it.cd_emp = est_prod.cd_emp");
                strSQL.Append("                         AND pdv_vd_it.cd_prod_kit = est_prod.cd_prod");
                strSQL.Append("       WHERE  pdv_vd_it.cd_emp = " + clsObjetos.intCdEmp.ToString());
                strSQL.Append("              AND pdv_vd_it.cd_filial =" + clsObjetos.intCdFilial.ToString());
                strSQL.Append("              AND pdv_vd_it.cd_vd = " + CdVd.ToString());
                strSQL.Append("              AND pdv_vd_it.cd_prod_kit > 0");
                strSQL.Append("              AND pdv_vd_it.st_it = 1");
                strSQL.Append("       GROUP  BY pdv_vd_it.cd_seq_kit,");
                strSQL.Append("                 est_prod.cd_prod,");
                strSQL.Append("                 est_prod.ds_usual,");
                strSQL.Append("                 pdv_vd_it.qt_it_kit,");
                strSQL.Append("                 pdv_vd_it.tipo_imposto");
                strSQL.Append("                 ) as itens ");
                strSQL.Append("       GROUP BY  ds_usual,cd_prod, vlr_it, tipo_imposto");
            }



            // The caller's builder reference is replaced with the new one, not appended to.
            Sql = strSQL;
        }
        /// <summary>
        /// Verificar se possui alguma liberação de venda com estoque negativo.
        /// </summary>
        public static bool PermiteVendaEstoqueNegativo()
        {
            // Asks the authorization routine whether the cashier in MovimentoCaixa.lngCdUsu may
            // sell with negative stock, and returns its answer.
            Usuario u = new Usuario(clsObjetos.CN);

            if (!u.AutorizacaoUsuarios(MovimentoCaixa.lngCdUsu, enumOutrosProcedimentos.PermitirVendaProdutoEstoqueNegativo, true, true, true))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Realiza a validação de venda estorno negativo 
        /// </summary>
        /// <param name="codProduto">Código do produto</param>
        /// <param name="qtdeEstoque">Quantidade do estoque no momento da venda</param>
        /// <param name="pesoBalanca">Peso capturado na balança</param>
        /// <param name="qtdeProdutoVendaAtual">Quantidade de produtos envolvidos na venda</param>
        /// <returns>Retorna a validação do estoque atualizado</returns>
        public static bool ValidePermissaoDeVendaComEstoqueNegativo(long codProduto, double qtdeEstoque, double pesoBalanca, double qtdeProdutoVendaAtual, string dsProduto = "")
        {

            bool blnRetorno = true;
            string msg = string.Empty;
            double newLimite = 0;
            // Projected stock after this sale and every item of the product in in-progress sales;
            // e.g. stock 5, weight 0, quantity 3 and 4 in open sales give −2.
            // TotalProdutosEmVendasAbertas also writes those open sales to the log.
            double newEstoque = qtdeEstoque - (pesoBalanca + qtdeProdutoVendaAtual + TotalProdutosEmVendasAbertas(codProduto));

            // With VD_EST_ZERADO at 0, the limit stays 0, so any projection below zero blocks.
            // Otherwise a positive SALDO_LIMITE_PARA_ESTOQUE_NEGATIVO is made negative and used as
            // the floor. A zero limit makes the floor equal to the projection, which never blocks.
            long newEstoqueZerado = clsParametros.VD_EST_ZERADO;
            if (newEstoqueZerado != 0)
            {
                //Caso Saldo zerado, negativa todas as vendas que geraram o estoque.
                //Saldo Neg. Normal. Aplica o Limite de saldo - Parametro DESCONTAR_CAIXA_ABERTO_TOTAL_PRODUTO_ESTOQUE
                newLimite = clsParametros.SALDO_LIMITE_PARA_ESTOQUE_NEGATIVO;
                if (newLimite == 0)
                {
                    newLimite = newEstoque;
                }
                else
                {
                    // Example: a limit of 10 becomes −10, so −2 passes; a limit of 1 becomes −1,
                    // so −2 blocks.
                    newLimite = newLimite > 0 ? newLimite * -1 : newLimite;
                }
            }

            //PODE VENDER O PRODUTO PARAMETRO: VD_EST_ZERADO - 1?
            if (newLimite > newEstoque)
            {
                // When blocked, the message shows the current stock in N2 format and the limit, or
                // a not-informed text when the limit is 0.
                blnRetorno = false;
                msg = string.Format("Estoque do produto{0} insuficiente. \n Estoque Atual : {1} \n Limite de Saldo Negativo: {2}", " " + dsProduto, qtdeEstoque.Formatar("N2"), newLimite == 0 ? "Não informado." : newLimite.ToString());

                if (clsParametros.SOLICITAR_AUTORIZACAO_PARA_LIBERACAO_PRODUTO_SEM_ESTOQUE)
                {
                    // With authorization enabled, the operator can ask for a release. Answering no
                    // keeps the result false; answering yes returns whatever
                    // PermiteVendaEstoqueNegativo decides.
                    if (clsFuncoes.Pergunta(msg + "\n\nDeseja solicitar permissão de liberação?", false) == System.Windows.Forms.DialogResult.Yes)
                    {
                        blnRetorno = Produto.PermiteVendaEstoqueNegativo();
                    }
                }
                else
                {
                    // Without the authorization option, the sale is refused with a critical
                    // message and the open sales are logged again.
                    clsFuncoes.Critica(msg);
                    AddLogProdutosEmVendasAbertas(codProduto);
                }
            }

            return blnRetorno;
        }

        /// <summary>
        /// Calcula o total de produtos em aberto. Outras vendas que ainda não foram gravadas no caixa.
        /// </summary>
        /// <param name="lngCdProd">Códido do Produto</param>
        /// <returns>Retorna a quantidade total de produtos em vendas abertas no caixa</returns>
        public static double TotalProdutosEmVendasAbertas(long lngCdProd)
        {
            // Sums QT_IT of the product's normal items across in-progress sales of the branch on
            // every register. COALESCE makes the sum 0 rather than null when no item matches.
            StringBuilder strSQL = new StringBuilder();
            DataSet dsRet = new DataSet();

            strSQL.Append(string.Format(@" SELECT COALESCE(SUM(PDV_VD_IT.QT_IT),0) AS QTDE
                              FROM PDV_VD
                              INNER JOIN PDV_VD_IT
                              ON PDV_VD.CD_EMP = PDV_VD_IT.CD_EMP
                              AND PDV_VD.CD_FILIAL = PDV_VD_IT.CD_FILIAL
                              AND PDV_VD.CD_VD = PDV_VD_IT.CD_VD
                              WHERE PDV_VD.CD_EMP =  {0}
                              AND PDV_VD.CD_FILIAL =  {1}
                              AND PDV_VD.ST_VD =  {2}
                              AND PDV_VD_IT.ST_IT = {3}
                              AND PDV_VD_IT.CD_PROD = {4} ", clsObjetos.intCdEmp, clsObjetos.intCdFilial, (int)enumStVd.stEmAndamento, (int)enumStProdVd.stNormal, lngCdProd));

            if (!clsObjetos.CN.getReg(ref dsRet, strSQL, 1))
            {
                return 0;
            }


            // Logs each contributing sale whenever the query succeeds, so every stock check writes
            // these lines.
            AddLogProdutosEmVendasAbertas(lngCdProd);

            return dsRet.Tables[0].Rows[0]["QTDE"].ToDouble();
        }

        public static bool VerificaSeTemItensValePresenteOrc(long codigoOrcamento)
        {
            // True when the quote contains the product configured as CD_PROD_VALE_COMPRA.
            DataSet listaOrcamentos = new DataSet();
            StringBuilder query = new StringBuilder();
            query.AppendFormat($"SELECT cd_prod FROM est_orc_cpl ");
            query.AppendFormat($"WHERE cd_emp = {clsObjetos.intCdEmp} AND cd_filial = {clsObjetos.intCdFilial} AND cd_orc = {codigoOrcamento} and cd_prod = {clsParametros.CD_PROD_VALE_COMPRA};");

            if (!clsObjetos.CN.getReg(ref listaOrcamentos, query, 1))
            {
                return false;
            }

            return true;
        }

        public bool ObtemLotesItemVenda(ref DataSet retornoConsultaLote, int CodEmpresa, int CodFilial, long CodVenda, int CodItem)
        {
            StringBuilder query = new StringBuilder();

            // The DataSet is recreated before the query, so the caller's previous content is
            // discarded even when no lot is found.
            retornoConsultaLote = new DataSet();

            query.Clear();
            query.AppendFormat($" SELECT cd_lote, qtde_lote, nr_lote, dt_valid, dt_fabr " +
                                           $"FROM pdv_vd_it_lote" +
                                           $" WHERE cd_emp = {CodEmpresa} AND" +
                                                 $" cd_filial = {CodFilial} AND" +
                                                 $" cd_vd = {CodVenda} AND" +
                                                 $" cd_it = {CodItem}");

            return clsObjetos.CN.getReg(ref retornoConsultaLote, query, 1);
        }

        public bool ValidaQuantidadeLotesInformados(int CodEmpresa, int CodFilial, long CodVenda, int CodItem, double qtdItens)
        {
            StringBuilder query = new StringBuilder();
            DataSet dss = new DataSet();

            query.Clear();
            // True only when the lots recorded for the item add up exactly to qtdItens; e.g. lots
            // of 2 and 3 pass for qtdItens 5 and fail for 4. When the item has no lot rows, the
            // inner GROUP BY yields no row at all, so COALESCE never applies and the result is
            // false even for a zero quantity.
            query.AppendFormat($" SELECT QT.qtde_lote FROM " +
                                            $" ( SELECT sum(qtde_lote) as qtde_lote" +
                                               $" FROM pdv_vd_it_lote" +
                                               $" WHERE cd_emp = {CodEmpresa} AND" +
                                                     $" cd_filial = {CodFilial} AND" +
                                                     $" cd_vd = {CodVenda} AND" +
                                                     $" cd_it = {CodItem}" +
                                               $" GROUP BY cd_emp, cd_filial, cd_vd, cd_it) AS QT" +
                                          $" WHERE COALESCE(QT.qtde_lote, 0) = {qtdItens}");

            return clsObjetos.CN.getReg(ref dss, query, 1);
        }

        public bool ExisteReceitaProd(int CodEmpresa, int CodFilial, long CodVenda, int CodItem, long prod)
        {
            StringBuilder query = new StringBuilder();
            DataSet dss = new DataSet();

            query.Clear();
            // True when at least one prescription row exists for the item and product.
            query.AppendFormat($" SELECT *" +
                                               $" FROM pdv_vd_it_rec" +
                                               $" WHERE cd_emp = {CodEmpresa} AND" +
                                                     $" cd_filial = {CodFilial} AND" +
                                                     $" cd_vd = {CodVenda} AND" +
                                                     $" cd_it = {CodItem} AND" +
                                                     $" cd_prod = {prod}" +
                                         "");

            return clsObjetos.CN.getReg(ref dss, query, 1);
        }

        public void RemoverProdutosDescTemp()
        {
            try
            {
                // Deletes temporary discount rows whose sale, linked through CD_CTR_VD, belongs to
                // this register, is dated before today and is no longer in progress. Rows of
                // today's sales or of sales still open are kept. Errors are logged and not raised.
                StringBuilder query = new StringBuilder();
                query.Append($@"DELETE FROM EST_PROD_DESCONTO_TEMP TP 
                           WHERE EXISTS 
                           (SELECT 1 FROM PDV_VD VD 
                           WHERE TP.CD_CTR_VD = VD.CD_VD 
                           AND TP.CD_EMP = VD.CD_EMP 
                           AND TP.CD_FILIAL = VD.CD_FILIAL 
                           AND VD.DT_VD < {clsFuncoes.GetData().PreparaData()}
                           AND VD.ST_VD <> {(int)enumStVd.stEmAndamento}
                           AND VD.CD_CX = {clsObjetos.intNrCaixa})");

                this._CnDB.ExecutaSQL(query);
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema(ex.Message);
            }
        }

        static void AddLogProdutosEmVendasAbertas(long codProduto)
        {
            try
            {
                // Writes one log block for each normal item of the product found in in-progress
                // sales of the branch, ordered by register and sale, so the source of an open-sale
                // quantity can be traced. Errors are logged with the method name and not raised.
                StringBuilder strSQL = new StringBuilder();
                DataSet dsRet = new DataSet();
                // The quantity is cast to integer for the log only; the stock check uses the sum
                // from TotalProdutosEmVendasAbertas.
                strSQL.Append($@" SELECT 
                                    PDV_VD.cd_emp, 
                                    PDV_VD.cd_filial, 
                                    PDV_VD.cd_cx, 
                                    PDV_VD.cd_vd, 
                                    PDV_VD.st_vd, 
                                    PDV_VD.dt_vd, 
                                    PDV_VD.hr_vd, 
                                    PDV_VD_IT.cd_vend, 
                                    PDV_VD_IT.cd_prod, 
                                    PDV_VD_IT.ds_prod_vd, 
                                    COALESCE(CAST(PDV_VD_IT.QT_IT AS INTEGER), 0) AS QT_IT
                                  FROM PDV_VD
                                    INNER JOIN PDV_VD_IT
                                            ON PDV_VD.CD_EMP = PDV_VD_IT.CD_EMP AND 
                                               PDV_VD.CD_FILIAL = PDV_VD_IT.CD_FILIAL AND 
                                               PDV_VD.CD_VD = PDV_VD_IT.CD_VD
                                  WHERE PDV_VD.CD_EMP =  {clsObjetos.intCdEmp}
                                    AND PDV_VD.CD_FILIAL =  {clsObjetos.intCdFilial}
                                    AND PDV_VD.ST_VD =  {(int)enumStVd.stEmAndamento}
                                    AND PDV_VD_IT.ST_IT = {(int)enumStProdVd.stNormal}
                                    AND PDV_VD_IT.CD_PROD = {codProduto} 
                                  ORDER BY PDV_VD.cd_cx, PDV_VD.cd_vd; ");

                if (clsObjetos.CN.getReg(ref dsRet, strSQL, 1))
                {
                    foreach (DataRow dr in dsRet.Tables[0].Rows)
                    {
                        clsFuncoes.LogSistema($@"*****Inicio ProdutosEmVendasAbertas***********
                                                PDV_VD.cd_emp: {dr["cd_emp"].ToLong()} 
                                                PDV_VD.cd_filial: {dr["cd_filial"].ToLong()} 
                                                PDV_VD.cd_cx: {dr["cd_cx"].ToLong()} 
                                                PDV_VD.cd_vd: { dr["cd_vd"].ToLong()} 
                                                PDV_VD.st_vd: {dr["st_vd"]}
                                                PDV_VD.dt_vd: {dr["dt_vd"]}
                                                PDV_VD.hr_vd: {dr["hr_vd"]} 
                                                PDV_VD_IT.cd_vend: {dr["cd_vend"].ToLong()} 
                                                PDV_VD_IT.cd_prod: {dr["cd_prod"].ToLong()}
                                                PDV_VD_IT.ds_prod_vd: {dr["ds_prod_vd"]} 
                                                PDV_VD_IT.qt_it: {dr["QT_IT"]}
                                                ********Fim ProdutosEmVendasAbertas***********");
                    }
                }
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema($"Falha no método: {(System.Reflection.MethodBase.GetCurrentMethod().Name)} {ex.Message}");
            }
        }

        public string BuscaCodigoBarrasNortadex(long lngCdProd)
        {
            try
            {
                // Returns a barcode for the Nortadex flow. The first query reads the largest
                // barcode not flagged as pre-expired, but returns a row only when the product also
                // has a branch complement row and a merchandise-line row. Only when that query
                // returns no row does a plain lookup take any barcode of the product. A missing
                // code is logged and returned as empty, and an exception also gives an empty
                // string.
                StringBuilder strSQL = new StringBuilder();
                DataSet dsRet = new DataSet();
                string strCodBarrasNortadex = string.Empty;

                strSQL.Append(string.Format($@" select
	                                    A.CD_EMP,
	                                    A.CD_FILIAL,
	                                    A.CD_PROD,
	                                    A.VLR_CUSTO,
	                                    B.CD_ARV_MERC_LINHA,
	                                    C.DS_ARV_MERC_LINHA,
	                                    C.DS_SIGLA_LINHA,
	                                    (select
		                                    MAX(CD_BARRA)
	                                     from
		                                    EST_PROD_CD_BARRA
	                                     where
		                                     CD_EMP = A.CD_EMP and CD_PROD = A.CD_PROD and FLAG_PRE_VENCIDOS = 0 
                                         ) CD_BARRA
                                    from
	                                    EST_PROD_CPL as A
                                    inner join EST_PROD_EST_ARV_MERCADOLOGICA as B on 
                                            A.CD_EMP = B.CD_EMP and A.CD_PROD = B.CD_PROD
                                    inner join EST_ARV_MERC_LINHA as C on
	                                        B.CD_EMP = C.CD_EMP and B.CD_ARV_MERC_LINHA = C.CD_ARV_MERC_LINHA
                                    where
	                                    A.CD_EMP = {clsObjetos.intCdEmp} and 
                                        A.CD_FILIAL = {clsObjetos.intCdFilial} and 
                                        A.CD_PROD = {lngCdProd}"));

                // Busca o código de barras
                if (_CnDB.getReg(ref dsRet, strSQL, 1))
                {
                    // MAX over no barcodes is null, which ToString turns into an empty string. The
                    // fallback does not run in that case, because a row was returned.
                    strCodBarrasNortadex = dsRet.Tables[0].Rows[0]["cd_barra"].ToString();
                }
                else
                {
                    // Efetua a consulta e busca o codigo de barras padrão
                    strSQL.Clear();

                    // Limpa o DataSet
                    dsRet = new DataSet();

                    strSQL.Append(" SELECT cd_barra");
                    strSQL.Append(" FROM est_prod_cd_barra");
                    strSQL.Append(" WHERE cd_emp = " + clsObjetos.intCdEmp.ToString());
                    strSQL.Append(" AND cd_prod = " + lngCdProd.ToString());

                    // Busca o código de barras
                    if (_CnDB.getReg(ref dsRet, strSQL, 1))
                        strCodBarrasNortadex = dsRet.Tables[0].Rows[0]["cd_barra"].ToString();
                }

                // Empty after both attempts, or empty from a null MAX.
                if (strCodBarrasNortadex.Length == 0)
                    clsFuncoes.LogSistema("Produto sem código de barras no cadastro Nortadex.");

                return strCodBarrasNortadex;
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema($"BuscaCodigoBarrasNortadex: { ex.Message.ToString() }");
                return string.Empty;
            }
        }

        public bool VerificaFlagsDeducaoIcms(int cfop)
        {
            // A cfop of 5102 returns false without any query.
            if (cfop == 5102)
            {
                return false;
            }

            DataSet dsTotalFlags = new DataSet();
            StringBuilder query = new StringBuilder();

            query.AppendLine("WITH CalculatedFlags AS (");
            query.AppendLine("    SELECT ");
            query.AppendLine("        COALESCE(FLAG_DEDUZ_ICMS_RET_BASE_PIS_COFINS_SAIDA, 0) +");
            query.AppendLine("        COALESCE(FLAG_DEDUZ_FCP_BASE_PIS_COFINS_SAIDA, 0) +");
            query.AppendLine("        COALESCE(FLAG_DEDUZ_FCP_RET_BASE_PIS_COFINS_SAIDA, 0) +");
            query.AppendLine("        COALESCE(FLAG_DEDUZ_ICMS_EFET_BASE_PIS_COFINS_SAIDA, 0) +");
            query.AppendLine("        COALESCE(FLAG_DEDUZ_ICMS_ST_DARE_BASE_PIS_COFINS_SAIDA, 0) +");
            query.AppendLine("        COALESCE(FLAG_DEDUZ_ICMS_ST_BASE_PIS_COFINS_SAIDA, 0) +");
            query.AppendLine("        COALESCE(FLAG_DEDUZ_FCP_ST_BASE_PIS_COFINS_SAIDA, 0) AS TotalFlags");
            query.AppendLine("    FROM GLB_NT_OP ");
            // The code is written with "n0", which inserts the culture's group separator, e.g.
            // 5405 becomes "5.405" under pt-BR and "5,405" under en-US; that text is compared with
            // CD_NT_OP_FC.
            query.AppendLine("    WHERE CD_NT_OP_FC = '" + $"{cfop:n0}" + "'");
            query.AppendLine(")");
            // Adds up the seven deduction flags of each matching operation row, with nulls
            // counting as 0. An aggregate without GROUP BY always yields exactly one row, so
            // DeduzValoresBase is 1 when any row has a positive sum and 0 otherwise, including
            // when no row matches.
            query.AppendLine("SELECT CASE WHEN COUNT(*) > 0 THEN 1 ELSE 0 END AS DeduzValoresBase");
            query.AppendLine("FROM CalculatedFlags");
            query.AppendLine("WHERE TotalFlags > 0;");

            try
            {
                if (!this._CnDB.getReg(ref dsTotalFlags, query, 1))
                {
                    clsFuncoes.LogSistema("Não houve um retorno após executar a consulta da flags DEDUZ ICMS.");
                    return false;
                }

                // A failed query or an exception is logged and returns false, meaning no
                // deduction.
                return dsTotalFlags.Tables[0].Rows[0]["DeduzValoresBase"].ToBool();
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Error: " + System.Reflection.MethodBase.GetCurrentMethod().Name + ex.StackTrace);
                return false;
            }
        }

        public CreditoIcmsStPisCofins BuscaCreditoIcmsStPisCofins(PDV_VD_IT dadosItens)
        {
            // Runs P_RESERVA_CREDITO_ICMS_ST_PIS_COFINS for one sale item and returns its
            // PROT_ICMS_ST and VLR_DEDUZIR as a CreditoIcmsStPisCofins. The arguments are company,
            // branch, the constant 0, sale, quantity, product and item. Returns null when the
            // service reports no result or anything throws; only the first returned row is read.
            DataSet dsRetorno = new DataSet();
            StringBuilder query = new StringBuilder();
            // The quantity is written with a dot as the decimal separator, so the procedure
            // arguments are not split. The call goes through the online quote service, not the
            // local connection.
            query.AppendLine("SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED; ");
            query.AppendLine("EXEC P_RESERVA_CREDITO_ICMS_ST_PIS_COFINS ");
            query.AppendLine($"{dadosItens.cd_emp},");
            query.AppendLine($"{dadosItens.cd_filial},");
            query.AppendLine($"{0},");
            query.AppendLine($"{dadosItens.cd_vd},");
            query.AppendLine(dadosItens.qt_it.ToString().Replace(",", ".") + ",");
            query.AppendLine($"{dadosItens.cd_prod},");
            query.AppendLine($"{dadosItens.cd_it}");
            query.AppendLine(";COMMIT;");
            try
            {
                if (!_servicoOrcamento.getConsultaSql(ref dsRetorno, query, -1))
                {
                    clsFuncoes.LogSistema("Não houve um retorno após executar a procedure P_RESERVA_CREDITO_ICMS_ST_PIS_COFINS online.");
                    return null;
                }
                var resultado = new CreditoIcmsStPisCofins
                {
                    ProtIcmsSt = dsRetorno.Tables[0].Rows[0]["PROT_ICMS_ST"].ToLong(),
                    VlrDeduzir = dsRetorno.Tables[0].Rows[0]["VLR_DEDUZIR"].ToDouble()
                };
                
                return resultado;
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Error: " + System.Reflection.MethodBase.GetCurrentMethod().Name + ex.StackTrace);
                return null;
            }
        }
    }
}
