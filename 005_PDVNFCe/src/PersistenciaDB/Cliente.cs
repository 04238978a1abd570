/*
 * Reads customer data for the point of sale from the database: loyalty point balances, lookups by
 * customer code or tax id, the default walk-in customer, the customer tied to a PBM agreement, the
 * purchase password check, agreement debt and the agreement limit already used. Most methods build
 * SQL text around the company code in clsObjetos.intCdEmp and run it through the connection passed
 * to the constructor. When an online flag is set, some methods send the query through
 * clsObjetos.WsOrc instead. Several methods compare the customer against GetClienteConsFinal,
 * which throws when the default customer parameter is not set, so those methods throw too. Several
 * lookups return 0 or false when nothing is found, and the external points method also writes
 * points back to the sale items and sale header through Venda.
 */
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Conexao;
using PDVNFCe.Forms;
using PDVNFCe.Objetos;
using PDVNFCe.WS;
using System;
using System.Linq;
using System.Text;
using System.Data;
using static PDVNFCe.Basicos.clsFuncoes;
using static PDVNFCe.Objetos.clsObjetos;
using System.Windows.Forms;

namespace PDVNFCe.PersistenciaDB
{
    public class Cliente
    {
        /// <summary>
        /// Connection used for most local queries; GetClienteCliPbm and the points integration also
        /// use the global clsObjetos.CN.
        /// </summary>
        private readonly clsDBConexao _CnDB;

        public Cliente(clsDBConexao ConexaoDB)
        {
            this._CnDB = ConexaoDB;
        }

        /// <summary>
        /// Builds the date text embedded in SQL literals; only year, month and day are kept, so any
        /// time of day is dropped from the filter.
        /// </summary>
        private string FormataDataSql(DateTime dt)
        {
            return dt.ToString("yyyy-MM-dd");
        }

        #region Regras com pontos fidelidade RC_CLI

        /// <summary>
        /// Buscar a quantidade de pontos fidelidade do cliente.
        /// </summary>
        /// <param name="strCodCli"></param>
        /// <param name="dblQtPontos"></param>
        /// <returns></returns>
        public bool getQtdePontosFidelidade(enumTpConsFidel eTpConsFidel, string sValorCriterio, ref double dblQtPontos)
        {
            // Returns true only when a row was read; unknown lookup kinds, a code that does not
            // parse or a failed lookup inform the user and return false with dblQtPontos left at
            // 0.
            bool booRetorno = false;

            try
            {

                DataSet dsRetorno = new DataSet();
                string sCampos = String.Empty, sTabelas = String.Empty;
                string sCriterio = String.Empty;
                StringBuilder strSelect = new StringBuilder();

                // ISNULL makes a customer with no points stored read as 0 instead of null.
                sCampos = "ISNULL(RC_CLI.QTDE_PONTOS,0) AS QTDE_PONTOS";
                dblQtPontos = 0;

                switch (eTpConsFidel)
                {
                    // Card lookup joins customer to card on company and customer code, then
                    // filters by card number; single quotes are doubled so the value stays inside
                    // the literal, e.g. A'1 is sent as 'A''1'.
                    case enumTpConsFidel.TpConsPorCartao:
                        sTabelas = "RC_CLI,RC_CLI_FIDELI_CARTAO";
                        sCriterio = "RC_CLI.CD_EMP=RC_CLI_FIDELI_CARTAO.CD_EMP AND ";
                        sCriterio += "RC_CLI.CD_CLI=RC_CLI_FIDELI_CARTAO.CD_CLI ";
                        sCriterio += "AND RC_CLI.CD_EMP=" + clsObjetos.intCdEmp.ToString();
                        sCriterio += " AND RC_CLI_FIDELI_CARTAO.NR_CARTAO='" + sValorCriterio.ToString().Replace("'", "''") + "'";
                        break;
                    case enumTpConsFidel.TpConsPorCdCli:
                        long lngCdCliCons;
                        // The customer code must parse as a long; "12a" fails here and no query is
                        // run.
                        if (!long.TryParse(sValorCriterio, out lngCdCliCons))
                        {
                            Informacao("Cadastro do cliente não localizado para busca da quantidade de pontos.");
                            return booRetorno;
                        }
                        sTabelas = "RC_CLI";
                        sCriterio = "RC_CLI.CD_EMP=" + clsObjetos.intCdEmp.ToString() + " AND RC_CLI.CD_CLI=" + lngCdCliCons.ToString();
                        break;
                    default:
                        Informacao("Tipo de consulta de pontos fidelidade não disponível.");
                        return booRetorno;
                }

                // Only the first row of the result is read below, so a card linked to several
                // customers yields the first one returned.
                if (!this._CnDB.getReg(ref dsRetorno, sTabelas, sCampos, sCriterio, ""))
                {
                    Informacao("Cadastro do cliente não localizado para busca da quantidade de pontos.");
                    return booRetorno;
                }

                // With PONTO_SEM_FRACAO the value goes through its text form with Formatar("000")
                // before conversion instead of being converted directly.
                if (clsParametros.PONTO_SEM_FRACAO)
                {
                    dblQtPontos = dsRetorno.Tables[0].Rows[0]["QTDE_PONTOS"].ToString().Formatar("000").ToDouble();
                }
                else
                {
                    dblQtPontos = dsRetorno.Tables[0].Rows[0]["QTDE_PONTOS"].ToDouble();
                }

                return true;
            }
            catch (Exception Ex)
            {
                // Every exception, including ones from the message boxes, is rethrown as Excecao
                // with the original message appended with no separator.
                throw new Excecao("Falha ao buscar quantidade de pontos fidelidade." + Ex.Message);
            }
        }
        #endregion

        #region Consulta na Marka
        public bool getConsultaClienteMarka(long codcliente, enumTpConsFidel etpConsfidel)
        {
            if (codcliente == this.GetClienteConsFinal())
            {
                return true;
            }

            return true;
        }
        #endregion

        #region Obter cliente.
        /// <summary>
        /// Obter o código do cliente, baseado no seu CPF/CNPJ. É necessário que o cliente tenha um cadastro na matriz.
        /// </summary>
        /// <param name="dsRet"></param>
        /// <param name="dblCodigo"></param>
        /// <param name="sCampos"></param>
        /// <param name="booConsOnline"></param>
        /// <returns></returns>
        public bool Get(ref DataSet dsRet, double dblCodigo, string sCampos = "*", bool booConsOnline = false)
        {
            // Company and customer code filter shared by the online and local paths.
            string strCriterio = $"cd_emp = {clsObjetos.intCdEmp} AND cd_cli = {dblCodigo}";

            // Online path sends a full SELECT, ordered by cd_cli, through the WsOrc web service
            // instead of the local connection.
            if (booConsOnline)
            {
                StringBuilder strSelect = new StringBuilder();
                strSelect.Append("SELECT " + sCampos + " FROM rc_cli where " + strCriterio + " ORDER BY cd_cli");

                if (clsObjetos.WsOrc.getConsultaSql(ref dsRet, strSelect, -1))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            // Local path passes table, fields and criterion separately to getReg with no ordering.
            if (this._CnDB.getReg(ref dsRet, "rc_cli", sCampos, strCriterio))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Obter o código do cliente, baseado no seu CPF/CNPJ. É necessário que o cliente tenha um cadastro na matriz.
        /// </summary>
        /// <param name="dsRet"></param>
        /// <param name="sCPFCGC"></param>
        /// <param name="sCampos"></param>
        /// <returns></returns>
        public bool Get(ref DataSet dsRet, string sCPFCGC, string sCampos = "*")
        {
            // Only customers with sts_cli = 0 match; ordering by cd_cli means that when a tax id
            // has several such customers the lowest code comes first in the result.
            if (this._CnDB.getReg(ref dsRet, "rc_cli", sCampos, $"cd_emp = {clsObjetos.intCdEmp} AND cgc_cpf = '{sCPFCGC?.Replace("'", "''")}' AND sts_cli = 0", "cd_cli"))
            {
                return true;
            }

            return false;
        }
        #endregion

        /// <summary>
        /// Obter o código do cliente padrão para uma venda.
        /// </summary>
        /// <returns></returns>
        public long GetClienteConsFinal()
        {
            // CD_CLI_PADRAO must be positive; 0 or a negative value throws, and that exception
            // reaches every caller that compares against the default customer.
            long lngCdCli;

            lngCdCli = clsParametros.CD_CLI_PADRAO;

            if (lngCdCli > 0)
            {
                return lngCdCli;
            }
            else
            {
                throw new Exception("Cliente padrão não configurado.\nSolicite ao o cadastramento deste parâmetro.");
            }
        }

        /// <summary>
        /// Obter o código do cliente convenio.
        /// </summary>
        /// <returns></returns>
        public long GetClienteCliPbm(Form frmOwner, enumTpConv eTpConv)
        {
            clsConsulta consulta = new clsConsulta();
            DataSet dsResultado = new DataSet();
            bool fezLogLoja = true;
            long lngCdCli = 0;
            string logicaClienteCons = string.Empty;

            // The auto-select flag is coalesced to 0 so rows without it sort and compare as not
            // automatic.
            consulta.strCampos = $@"cd_cli, rz_cli, cd_conv, ds_conv, coalesce(rot_conv_ext_auto_pdv,0) rot_conv_ext_auto_pdv ";
            consulta.strTabelas = $@"v_rc_cli_conv_pbm";
            consulta.strCriterio = $@"cd_emp = {clsObjetos.intCdEmp}";
            // The enum value is matched through GetHashCode, which for an int-based enum equals
            // its numeric value.
            consulta.strCriterio += $@" AND rot_conv_ext = {eTpConv.GetHashCode()}";

            // Descending order on the auto flag puts rows flagged 1 first; no row warns the user
            // and returns 0.
            if (!clsObjetos.CN.getReg(ref dsResultado, consulta.strTabelas, consulta.strCampos, consulta.strCriterio, $@"coalesce(rot_conv_ext_auto_pdv,0) desc"))
            {
                clsFuncoes.Advertencia($@"Cadastro do cliente da PBM {eTpConv.GetDescription()} não encontrado.");
                return 0;
            }

            DataRowCollection drCliente = dsResultado.Tables[0].Rows;
            // With several rows the first is taken without asking only when its auto flag is 1,
            // e.g. flags 1,0 pick the first row while flags 0,0 show the selection dialog; a
            // single row is used directly.
            if (drCliente.Count > 1)
            {
                if (drCliente[0]["rot_conv_ext_auto_pdv"].ToInt32() == 1)
                {
                    lngCdCli = drCliente[0]["cd_cli"].ToLong();
                }
                else
                {
                    //Log
                    LogSistema("Apresentou tela frmListaClientesEncontrados PBM", false, false);

                    // The dialog is modal over frmOwner, and the chosen row is read from
                    // ClienteSelecionado after it closes.
                    frmListaClientesEncontrados frmListaCli = new frmListaClientesEncontrados(dsResultado, frmListaClientesEncontrados.tipoExibicao.clientePBM);
                    frmListaCli.ShowDialog(frmOwner);
                    DataRow drLinhaAberta = frmListaCli.ClienteSelecionado;

                    lngCdCli = drLinhaAberta["cd_cli"].ToLong();
                }
            }
            else
            {
                lngCdCli = drCliente[0]["cd_cli"].ToLong();
            }

            //Log
            LogSistema($@"Código pbm selecionado pelo cliente: {lngCdCli}", false, false);


            return lngCdCli;
        }

        /// <summary>
        /// Obter a consulta a ser feita para validar a senha do cliente.
        /// </summary>
        /// <returns></returns>
        public string GetConsultaValidaSenhacliente()
        {
            // An empty string means no password check: no current sale, the default customer, a
            // delivery quote, a failed lookup, the flag off or a sale already released by the
            // agreement.
            PDV_VD oVenda = new PDV_VD();
            Venda dVenda = new Venda(clsObjetos.CN);
            StringBuilder slSql = new StringBuilder();
            DataSet dsSenhaCli = new DataSet();

            // The current sale supplies the customer code and the agreement release flag used
            // below.
            if (!dVenda.getVendaAtual(ref oVenda, false))
            {
                return "";
            }

            if (oVenda.cd_cli.ToLong() == this.GetClienteConsFinal())    // se for o cliente final nao faz a verificacao
                return "";

            if (!dVenda.VerificaSeOrcamentoParaEntrega())
            {
                slSql.Clear();
                slSql.Append($@" SELECT exige_senha_compra,senha");
                slSql.Append($@" FROM rc_cli");
                slSql.Append($@" WHERE cd_emp = {clsObjetos.intCdEmp}");
                slSql.Append($@" AND cd_cli = {oVenda.cd_cli}");

                if (!this._CnDB.getReg(ref dsSenhaCli, slSql, 1))
                {
                    return "";
                }

                // The stored password is returned only when exige_senha_compra is non-zero and
                // flag_conv_lib_senha is not 1.
                if ((dsSenhaCli.Tables[0].Rows[0]["exige_senha_compra"].ToInt32() != 0) && (oVenda.flag_conv_lib_senha != 1))
                {
                    return dsSenhaCli.Tables[0].Rows[0]["senha"].ToString();
                }
                else
                {
                    return ""; // retorna vazio
                }
            }
            else
                return "";
        }
        /// <summary>
        /// Busca o limite de credito do senior e verifica se o cliente eh algum dependente
        /// </summary>
        /// <param name="lngCdCli"></param>
        /// <param name="cdConvenio"></param>
        /// <param name="codClienteTitular"></param>
        /// <returns></returns>
        public double BuscaValorDebitoClienteConvenio(long lngCdCli, long cdConvenio, ref long codClienteTitular)
        {
            StringBuilder sbSql = new StringBuilder();
            DataSet dsRetBusca = new DataSet();
            // Defaults to the customer itself, so the caller gets its own code unless the
            // titular-limit case below applies.
            codClienteTitular = lngCdCli;

            sbSql.Append(" SELECT vlr_deb, flag_dependente_comp_limite_titular, ehDependente, cd_cli_titular");
            sbSql.Append(" FROM v_pdv_vd_rc_cli_conv");
            sbSql.Append(" WHERE cd_emp = " + clsObjetos.intCdEmp);
            sbSql.Append(" AND cd_cli = " + lngCdCli);
            sbSql.Append(" AND cd_conv = " + cdConvenio);

            // A failed or empty lookup returns 0 debt and leaves codClienteTitular at lngCdCli.
            if (!this._CnDB.getReg(ref dsRetBusca, sbSql, 1))
            {
                return 0;
            }
            else
            {
                DataRow drRow = dsRetBusca.Tables[0].Rows[0];

                // Both flags must hold to switch to the titular, e.g. dependent 15 sharing the
                // limit of titular 7 gives codClienteTitular 7; vlr_deb is returned from the same
                // row either way.
                if (drRow["ehDependente"].ToBool())
                {
                    if (drRow["flag_dependente_comp_limite_titular"].ToBool())
                    {
                        codClienteTitular = drRow["cd_cli_titular"].ToLong();
                    }
                }

                return drRow["vlr_deb"].ToDouble();
            }
        }

        public double getPontosFidelidade(long lngCdCli, bool booConsOnline)
        {
            StringBuilder sbSql = new StringBuilder();
            DataSet dsRetBusca = new DataSet();

            // The default customer never has points, so 0 is returned without querying; this call
            // throws if no default customer is set.
            if (lngCdCli == this.GetClienteConsFinal()) return 0;

            if (booConsOnline)
            {
                clsConexaoWS clsCWS = new clsConexaoWS();

                // The online path first brings up the quote server; if that fails it logs and
                // returns 0 instead of falling back to the local database.
                if (!clsCWS.InicializaServidoresWS(enumServidorWS.enumServidorWSOrc))
                {
                    LogSistema("Servidor orçamento fora do ar.");
                    return 0;
                }

                sbSql.Append(" SELECT ISNULL(rc_cli.qtde_pontos,0) as qtde_pontos");
                sbSql.Append(" FROM rc_cli");
                sbSql.Append(" WHERE rc_cli.cd_emp = " + clsObjetos.intCdEmp);
                sbSql.Append(" AND rc_cli.cd_cli = " + lngCdCli);

                if (!clsObjetos.WsOrc.getConsultaSql(ref dsRetBusca, sbSql))
                    return 0;
            }
            else
            {
                // Same query as the online path but with coalesce for the local database.
                sbSql.Append(" SELECT coalesce(rc_cli.qtde_pontos,0) as qtde_pontos");
                sbSql.Append(" FROM rc_cli");
                sbSql.Append(" WHERE rc_cli.cd_emp = " + clsObjetos.intCdEmp);
                sbSql.Append(" AND rc_cli.cd_cli = " + lngCdCli);

                if (!this._CnDB.getReg(ref dsRetBusca, sbSql, 1))
                    return 0;
            }

            // Only the first row is read; the filter on company and customer code targets one
            // customer.
            return dsRetBusca.Tables[0].Rows[0]["qtde_pontos"].ToDouble();


        }

        #region INTEGRAÇÃO DOTZ
        public double getPontosIntegracaoDotz(long lngCodVenda = 0)
        {
            StringBuilder sbSql = new StringBuilder();
            DataSet dsRetBusca = new DataSet();
            Venda dVenda = new Venda(CN);
            PDV_VD oVdDotz = new PDV_VD();
            DataSet dsRetPdvIt = new DataSet();
            StringBuilder slSql = new StringBuilder();
            double dblSoma = 0;



            // Sale code 0 or an integration type other than the external one returns 0 without
            // writing anything.
            if (lngCodVenda == 0)
            {
                return 0;
            }
            if (!(clsParametros.TP_INTEGRACAO_FIDEL == enumTpIntegracaoFidel.Dotz))
            {
                return 0;
            }

            // Per-product normal and extra points come from a table function called with the
            // branch and the sale code.
            sbSql.Append(" SELECT cd_prod,pontos_normais,pontos_extra ");
            sbSql.Append(" FROM ufd_est_prod_tbl_fidel_externo ");
            sbSql.Append(" (" + clsObjetos.intCdFilial + "," + lngCodVenda + ")");

            if (!this._CnDB.getReg(ref dsRetBusca, sbSql, 1))
                return 0;


            // Items are read for the sale in the static Venda.lngCdVd, while the points above came
            // from lngCodVenda.
            slSql.Clear();
            slSql.Append("select cd_prod,cd_filial,cd_emp, cd_vd,cd_it from pdv_vd_it ");
            slSql.Append(" where cd_emp = " + clsObjetos.intCdEmp);
            slSql.Append(" and cd_filial = " + clsObjetos.intCdFilial);
            slSql.Append(" and cd_vd = " + Venda.lngCdVd + " order by cd_prod");

            if (!clsObjetos.CN.getReg(ref dsRetPdvIt, slSql, 1))
            {
                LogSistema("Dados da venda não encontrado, para gravar pontuacao Dotz.");
            }

            // Each item is compared to each points row by cd_prod, so every match reloads the full
            // item, updates its points and adds them to dblSoma.
            foreach (System.Data.DataRow drPdvit in dsRetPdvIt.Tables[0].Rows)
            {
                foreach (System.Data.DataRow drSql in dsRetBusca.Tables[0].Rows)
                {
                    if (drPdvit["cd_prod"].ToInt32() == drSql["cd_prod"].ToInt32())
                    {
                        PDV_VD_IT oVDIT = new PDV_VD_IT { };
                        oVDIT.cd_emp = drPdvit["cd_emp"].ToInt32();
                        oVDIT.cd_filial = drPdvit["cd_filial"].ToInt32();
                        oVDIT.cd_vd = drPdvit["cd_vd"].ToLong();
                        oVDIT.cd_prod = drPdvit["cd_prod"].ToInt32();
                        oVDIT.cd_it = drPdvit["cd_it"].ToInt32();
                        if (!this._CnDB.getReg(ref oVDIT, 1, ""))
                        {
                            throw new Exception("Dados do produto não encontrado para o cancelamento.");
                        }

                        // Points are rounded to whole numbers with Math.Round, which rounds halves
                        // to even: 2.5 becomes 2 and 3.5 becomes 4; normal 10.4 and extra 2.6 add
                        // 13 to the total.
                        oVDIT.qtde_ponto_fidel = Math.Round(drSql["pontos_normais"].ToDouble(), 0); // cast double
                        oVDIT.qtde_pontos_fidel_adicional = Math.Round(drSql["pontos_extra"].ToDouble(), 0); // cast double
                        LogSistema("Pontos Total por item :" + oVDIT.qtde_ponto_fidel.ToString() + oVDIT.qtde_pontos_fidel_adicional.ToString());
                        dblSoma += Math.Round(oVDIT.qtde_ponto_fidel + oVDIT.qtde_pontos_fidel_adicional, 2);
                        dVenda.DadosVendaItem = oVDIT;

                        // A failed item save is only logged; the loop goes on and the points still
                        // count in the total.
                        if (!dVenda.AlteraVendaItens(false))
                        {
                            LogSistema("Não foi possível gravar pontos Dotz na tabela de venda.");
                        }
                    }
                }

            }




            // The sale header is found by company, branch, register and the static sale code, then
            // gets the rounded total.
            oVdDotz.cd_emp = clsObjetos.intCdEmp;
            oVdDotz.cd_filial = clsObjetos.intCdFilial;
            oVdDotz.cd_cx = clsObjetos.intNrCaixa;
            oVdDotz.cd_vd = Venda.lngCdVd;
            if (!this._CnDB.getReg(ref oVdDotz, 1, ""))
            {
                LogSistema("Dados da venda não encontrado, para gravar pontuacao Dotz.");
            }

            oVdDotz.qtde_pontos_fidel_externo = Math.Round(dblSoma, 0);
            LogSistema("Pontos Total:" + dblSoma.ToString());
            dVenda.DadosVenda = oVdDotz;

            // A failed header save is only logged and the total is still returned.
            if (!dVenda.AlteraVenda(false))
            {
                LogSistema("Não foi possível gravar pontos Dotz na tabela de venda.");
            }

            return Math.Round(dblSoma, 0);
        }
        #endregion




        #region Prepara dataset


        /// <summary>
        /// Builds an empty DataSet named Cliente with one table of 13 string columns and no rows,
        /// ready to be filled with customer lookup results.
        /// </summary>
        public static DataSet PreparaDataSetConsultaCliente()
        {
            string sCampos = "cd_cli,cgc_cpf,rz_cli,sts_cli,end_cli,bairro,ds_cid,uf,nr_cartao,cd_conv,ds_conv,tpVendaApi,tpVendaApiDescricao";
            DataSet dsCliente = new DataSet("Cliente");
            DataTable dtCliente = dsCliente.Tables.Add("Cliente");

            foreach (string coluna in sCampos.Split(','))
            {
                dtCliente.Columns.Add(coluna, typeof(string));
            }
            return dsCliente;
        }
        #endregion

        /// <summary>
        /// Metodo que busca o valor utilizado do limite do cliente.
        /// </summary>
        /// <param name="conveniado">Codigo do cliente.</param>
        /// <param name="convenio">Codigo do conveniado</param>
        /// <param name="flaglimite">paramentro de limite</param>
        /// <param name="dataabre">Datetimepicker de abertura.</param>
        /// <param name="datafecha">DatetimePicker de fechamento</param>
        /// <param name="valortotal">Parametro de periodo</param>
        /// <returns></returns>
        public double GetValorLimiteUtilizadoCliConv(long conveniado, long convenio, long flaglimite, DateTime dataabre, DateTime datafecha,
            bool valortotal = false, bool consultaOnline = false)
        {
            // Stays 0 when the query fails, so a failed lookup reads as no limit used.
            double valoratual = 0;
            StringBuilder sbSql = new StringBuilder();
            sbSql.Clear();
            // Three query forms: online through the monthly view, online on the sale tables, or
            // local on the sale tables.
            if(consultaOnline)
            {
                if (clsParametros.CONS_CONV_ONLINE_VIEW)
                {                    
                    // The view path subtracts credit notes and ignores flaglimite.
                    sbSql.Append($@"SELECT ROUND(COALESCE(SUM(COALESCE(V.VLR_CONV, 0.00) - COALESCE(V.VLR_CRED_NCC , 0.00)), 0.00), 2)
                                     AS VALOR_UTILIZADO FROM V_VALOR_LIMITE_UTILIZADO_CONVENIO_MENSAL V
                                     WHERE CD_EMP = {clsObjetos.intCdEmp} AND CD_CLI = {conveniado} AND CD_CONV = {convenio}");

                    if (!valortotal)
                    {
                        // Equal dates widen the window to one month before through that date; an
                        // opening after the closing keeps only dates from the opening onward;
                        // otherwise both dates bound it.
                        if (datafecha == dataabre)
                        {
                            sbSql.Append($" and dt_fecha between '{this.FormataDataSql(dataabre.AddMonths(-1))}' and '{this.FormataDataSql(datafecha)}'");
                        }
                        else if (dataabre > datafecha)
                        {
                            sbSql.Append($" and dt_fecha >= '{this.FormataDataSql(dataabre)}'");
                        }
                        else
                        {
                            sbSql.Append($" and dt_fecha between '{this.FormataDataSql(dataabre)}' and '{this.FormataDataSql(datafecha)}';");
                        }
                    }
                }
                else
                {
                    sbSql.Append("select ");
                    // The left join keeps sales with no credit row, and coalesce counts their
                    // missing credit as 0.
                    sbSql.Append("Round(Sum(Coalesce(venda.vlr_conv, 0.00) - Coalesce(c.vlr_cred, 0.00)), 2) as valor_utilizado ");
                    sbSql.Append("from ");
                    sbSql.Append("rc_vd_conv venda ");
                    sbSql.Append("left join rc_vd_conv_cred c on venda.cd_ctr = c.cd_ctr ");
                    sbSql.Append("where ");
                    sbSql.Append($"venda.cd_conv = {convenio} ");
                    sbSql.Append($"and venda.cd_cli = {conveniado} ");
                    sbSql.Append($"and venda.cd_emp = {clsObjetos.intCdEmp} ");
                    // flaglimite 1 counts closing statuses 0, 5 and 7; any other value counts only
                    // status 0.
                    sbSql.Append($"and venda.st_fechvd_conv in ({(flaglimite == 1 ? "0,5,7" : "0")}) ");

                    if (!valortotal)
                    {
                        // Here equal dates keep everything up to that date, unlike the view path,
                        // which goes back one month.
                        if (datafecha == dataabre)
                        {
                            sbSql.Append($"and venda.dt_fecha <= '{this.FormataDataSql(datafecha)}'");
                        }
                        else if (dataabre > datafecha)
                        {
                            sbSql.Append($"and venda.dt_fecha >= '{this.FormataDataSql(dataabre)}'");
                        }
                        else
                        {
                            sbSql.Append($"and venda.dt_fecha between '{this.FormataDataSql(dataabre)}' and '{this.FormataDataSql(datafecha)}'");
                        }
                    }
                }
            }
            else
            {
                sbSql.Append("select ");
                sbSql.Append("Round(Sum(Coalesce(venda.vlr_conv, 0.00) - Coalesce(c.vlr_cred, 0.00)), 2) as valor_utilizado ");
                sbSql.Append("from ");
                sbSql.Append("rc_vd_conv venda ");
                sbSql.Append("left join rc_vd_conv_cred c on venda.cd_ctr = c.cd_ctr ");
                sbSql.Append("where ");
                sbSql.Append($"venda.cd_conv = {convenio} ");
                sbSql.Append($"and venda.cd_cli = {conveniado} ");
                sbSql.Append($"and venda.cd_emp = {clsObjetos.intCdEmp} ");
                sbSql.Append($"and venda.st_fechvd_conv in ({(flaglimite == 1 ? "0,5,7" : "0")}) ");

                if (!valortotal)
                {
                    if (datafecha == dataabre)
                    {
                        sbSql.Append($"and venda.dt_fecha <= '{this.FormataDataSql(datafecha)}';");
                    }
                    else if (dataabre > datafecha)
                    {
                        sbSql.Append($"and venda.dt_fecha >= '{this.FormataDataSql(dataabre)}';");
                    }
                    else
                    {
                        sbSql.Append($"and venda.dt_fecha between '{this.FormataDataSql(dataabre)}' and '{this.FormataDataSql(datafecha)}';");
                    }
                }
            }
            

            DataSet dsRet = new DataSet();
            // The online flag is passed with the SQL text to getReg, and only the first row is
            // read.
            if (this._CnDB.getReg(ref dsRet, sbSql, consultaOnline))
            {
                System.Data.DataRow retrow = dsRet.Tables[0].Rows[0];

                valoratual = retrow["valor_utilizado"].ToDouble();
            }

            return valoratual;
        }

        //SE TEVE ERRO PARANA A CONEXAO PARA NAO TRAVAR A CONSULTA
        public double GetValorLimiteUtilizadoMensalCliConvOnLine(long codCliente, long codConvenio)
        {
            // A failure at any step, including a query error, returns 0.
            try
            {
                StringBuilder sbSql = new StringBuilder();
                DataSet dsRetorno = new DataSet();

                sbSql.Append($@"SELECT ROUND(COALESCE(SUM(COALESCE(V.VLR_CONV, 0.00) - COALESCE(V.VLR_CRED_NCC , 0.00)), 0.00), 2) 
                                AS VLR_CONV FROM V_VALOR_LIMITE_UTILIZADO_CONVENIO_MENSAL V 
                                WHERE CD_EMP = {clsObjetos.intCdEmp} AND CD_CLI = {codCliente} AND CD_CONV = {codConvenio}");

                // The true argument sends this query to the online source; the total adds VLR_CONV
                // from every returned row.
                if (_CnDB.getReg(ref dsRetorno, sbSql, true))
                {
                    var total = 0D;

                    var regsitros = dsRetorno.Tables[0].Rows;

                    foreach (DataRow registro in regsitros)
                    {
                        total += registro["VLR_CONV"].ToDouble();
                    }

                    return total;
                }

                return 0;
            }
            catch (Exception)
            {
                return 0;
            }
        }


    }
}
