/*
 * Handles loyalty cards for the point-of-sale promotion integration: reading card types, card
 * numbers and point balances from the local database, registering new cards, showing balances to
 * the operator or customer, and recording points earned or spent on each sale item. Most reads
 * build SQL text, run it through the shared connection clsObjetos.CN.getReg and copy rows into
 * dtoCartaoFidelidade or dtoTipoCartao objects, filtering by the current company code. Remote
 * operations (card activation, customer lookup, recharge, balance use) are delegated to
 * clsDescontosPromo and clsPromo, and recharge and balance use both end with a separate commit
 * request. Point recording reads the benefit lists kept on a clsDescontosPromo instance,
 * accumulates per-unit points on its product list and then writes them through clsItem.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using PDVNFCe.Basicos;
using PDVNFCe.Forms;
using PDVNFCe.BeltaroPromo.DTO;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using Npgsql;
using static PDVNFCe.Basicos.Enumerados;

namespace PDVNFCe.BeltaroPromo
{
    /// <summary>
    /// Keeps two pieces of state between calls: the card list from the last remote customer lookup
    /// and the card type list from the last type query, both replaced rather than merged on each
    /// refresh.
    /// </summary>
    public class clsFidelidade
    {
        /// <summary>
        /// Filled only by GetTodosCartoesFidelidadeClienteConsole; GetCartaoFidelidadeById works on
        /// cards taken from it and may overwrite their amount.
        /// </summary>
        private List<dtoCartaoFidelidade> CartoesFidelidade { get; set; }

        /// <summary>
        /// Replaced with a fresh list at the start of each type query, so it reflects only the most
        /// recent query.
        /// </summary>
        public List<dtoTipoCartao> ListaTiposCartao { get; set; }

        public clsFidelidade()
        {
            CartoesFidelidade = new List<dtoCartaoFidelidade>();
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. ab'c
        /// becomes ab''c; null is passed through unchanged.
        /// </summary>
        private static string EscapaSql(string valor)
        {
            return valor == null ? null : valor.Replace("'", "''");
        }

        /// <summary>
        /// Returns the card number stored for a quote (orcamento) of the current company and
        /// branch, or null when the lookup reports nothing found, in which case the miss is only
        /// logged.
        /// </summary>
        public string GetCartaoOrcamento(string cd_orc)
        {
            var strSQL = new StringBuilder();
            var ds = new DataSet();
            string nr_cartao = null;

            strSQL.Append(string.Format(@"select nr_cartao_fidelidade from est_orc_beltaro_promo WHERE est_orc_beltaro_promo.cd_emp= {0} AND est_orc_beltaro_promo.cd_filial={1} AND est_orc_beltaro_promo.cd_orc= {2}",
                clsObjetos.intCdEmp, clsObjetos.intCdFilial, cd_orc.ToLong()));

            // If several rows come back, the loop keeps overwriting nr_cartao, so the value of the
            // last row is returned.
            if (Objetos.clsObjetos.CN.getReg(ref ds, strSQL, 1))
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    nr_cartao = dr["nr_cartao_fidelidade"].ToString();
                }
            }
            else
            {
                clsFuncoes.LogSistema("NR_CARTAO_FIDELIDADE  Não encontrado na tabela EST_ORC_BELTARO_PROMO ");
            }

            return nr_cartao;
        }

        /// <summary>
        /// Produces the descriptions of the active card types, in query row order, as an object
        /// array suitable for filling a combo box.
        /// </summary>
        public object[] GetTipoCartoesCb()
        {
            var dsPromos = GetTipoCartaoCb();
            // The empty array is replaced right away by one sized to the row count; the counter is
            // then reused as the write index.
            object[] tipos_cartoes = new object[0];
            int i = dsPromos.Tables[0].Rows.Count;
            tipos_cartoes = new object[i];
            i = 0;

            foreach (DataRow data in dsPromos.Tables[0].Rows)
            {
                tipos_cartoes[i] = data["ds_tp_cartao"].ToString();
                i++;
            }

            return tipos_cartoes;
        }

        /// <summary>
        /// Queries only active card types (status '1') and returns that DataSet, but the call to
        /// GetTipoCartao at the end rebuilds ListaTiposCartao from every type of the company, so
        /// afterwards the list may hold more entries than the returned rows.
        /// </summary>
        public DataSet GetTipoCartaoCb()
        {
            ListaTiposCartao = new List<dtoTipoCartao>();

            var dsPromos = new DataSet();
            StringBuilder strSQL = new StringBuilder();

            strSQL.Append(string.Format(@"SELECT cd_ctr,cd_tp_cartao, ds_tp_cartao, prefixo_tp_cartao, sts_tp_cartao
                    FROM glb_tp_fidel_linxpromo WHERE cd_emp = {0} AND sts_tp_cartao = '1' ", clsObjetos.intCdEmp));

            if (Objetos.clsObjetos.CN.getReg(ref dsPromos, strSQL, 1))
            {
                foreach (DataRow dr in dsPromos.Tables[0].Rows)
                {
                    dtoTipoCartao tipoCartao = new dtoTipoCartao()
                    {
                        codigoCTR = dr["cd_ctr"].ToLong(),
                        tpCartao = dr["cd_tp_cartao"].ToString(),
                        dsCartao = dr["ds_tp_cartao"].ToString(),
                        prefixoCartao = dr["prefixo_tp_cartao"].ToString(),
                        sts_tp_cartao = dr["sts_tp_cartao"].ToString(),
                    };

                    ListaTiposCartao.Add(tipoCartao);
                }
            }

            // Overwrites the list built in the loop above with the unfiltered type list.
            GetTipoCartao();

            return dsPromos;
        }

        /// <summary>
        /// Loads every card type of the company regardless of status into ListaTiposCartao and
        /// returns the raw DataSet.
        /// </summary>
        public DataSet GetTipoCartao()
        {
            ListaTiposCartao = new List<dtoTipoCartao>();

            string strSQL;

            var dsPromos = new DataSet();

            strSQL = string.Format(@"SELECT cd_ctr, cd_tp_cartao, ds_tp_cartao, prefixo_tp_cartao, sts_tp_cartao
                    FROM glb_tp_fidel_linxpromo WHERE cd_emp = {0} ", clsObjetos.intCdEmp);

            if (Objetos.clsObjetos.CN.getReg(ref dsPromos, new StringBuilder(strSQL), 1))
            {
                foreach (DataRow dr in dsPromos.Tables[0].Rows)
                {
                    dtoTipoCartao tipoCartao = new dtoTipoCartao()
                    {
                        codigoCTR = dr["cd_ctr"].ToLong(),
                        tpCartao = dr["cd_tp_cartao"].ToString(),
                        dsCartao = dr["ds_tp_cartao"].ToString(),
                        prefixoCartao = dr["prefixo_tp_cartao"].ToString(),
                        sts_tp_cartao = dr["sts_tp_cartao"].ToString(),
                    };

                    ListaTiposCartao.Add(tipoCartao);
                }
            }

            return dsPromos;
        }

        /// <summary>
        /// Shows the points of a finished sale in the way chosen by the display parameter: a
        /// non-fiscal receipt, the PIN pad or a message box. Nothing is shown unless loyalty is
        /// enabled, the non-fiscal receipt parameter is on and a CPF is given; every path returns
        /// true.
        /// </summary>
        public bool ImprimirFidelidadeFinalizacaoVenda(string saldoAnterior = null, string saldoAcumulado = null, string cpf = null, string nr_cartao = null)
        {
            double saldoAnteriorValue = saldoAcumulado.Replace(".", ",").ToDouble();
            string stringSaldoAtual = (saldoAnterior.Replace(".", ",").ToDouble() + saldoAcumulado.Replace(".", ",").ToDouble()).ToString("N2") + " pontos";
            // From here saldoAnterior and saldoAcumulado hold display text, not numbers; the
            // numeric decisions use saldoAnteriorValue.
            saldoAnterior = saldoAnterior.Replace(".", ",").ToDouble().ToString("N2") + " pontos";
            saldoAcumulado = saldoAcumulado.Replace(".", ",").ToDouble().ToString("N2") + " pontos";

            if (clsParametrosPromo.BELTARO_PROMO_UTILIZA_FIDELIDADE)
            {
                if (clsParametrosPromo.BELTARO_PROMO_GERA_CUPOM_NAO_FISCAL.ToBool())
                {
                    if (!string.IsNullOrEmpty(cpf))
                    {
                        if (clsParametrosPromo.BELTARO_PROMO_DEMONSTRA_PONTOS == FidelidadeDesconto.cupomNaoFiscal)
                        {
                            var imp = new clsImpressoes();

                            DialogResult resDialog = DialogResult.None;

                            if (saldoAnteriorValue > 0)
                                resDialog = clsFuncoes.PerguntaYNC($"Você ganhou ponto(s) nos cartões Beltaro Promo. Deseja imprimir?");
                            else
                                resDialog = clsFuncoes.PerguntaYNC($"Você trocou ponto(s) nos cartões Beltaro Promo. Deseja imprimir?");

                            if (resDialog == DialogResult.Yes)
                            {
                                bool saiu = false;
                                // Printing repeats until the operator confirms the receipt came
                                // out right (Yes) or gives up (Cancel); answering No prints again,
                                // even after a print error.
                                while (!saiu)
                                {
                                    if (!imp.ImpressaoPontosFidelidadeFinaliza(saldoAnterior, saldoAcumulado, stringSaldoAtual, cpf, nr_cartao, (saldoAnteriorValue > 0)))
                                    {
                                        clsFuncoes.LogSistema("Erro impressão Saldo Cartões Beltaro Promo");
                                        clsFuncoes.Critica("Erro ao realizar a impressão!");
                                    }

                                    resDialog = clsFuncoes.PerguntaYNC("O saldo foi impresso corretamente?");
                                    if (resDialog == DialogResult.Yes || resDialog == DialogResult.Cancel)
                                    {
                                        saiu = true;
                                    }
                                    else if (resDialog == DialogResult.No)
                                    {
                                        saiu = false;
                                    }
                                }
                            }
                        }
                        else if (clsParametrosPromo.BELTARO_PROMO_DEMONSTRA_PONTOS == FidelidadeDesconto.pinPad)
                        {
                            // Without a TEF instance nothing is shown on the PIN pad, and
                            // execution falls through to the final return true.
                            if (clsObjetos.iTEF != null)
                            {
                                if (saldoAnteriorValue > 0)
                                    clsObjetos.iTEF.DisplayMensagem("VOCÊ GANHOU: " + saldoAcumulado + "SALDO ATUAL: " + stringSaldoAtual);
                                else
                                    clsObjetos.iTEF.DisplayMensagem("VOCÊ TROCOU: " + saldoAcumulado + "SALDO ATUAL: " + stringSaldoAtual);

                                return true;
                            }
                        }
                        else if (clsParametrosPromo.BELTARO_PROMO_DEMONSTRA_PONTOS == FidelidadeDesconto.mensagemPdv)
                        {
                            if (saldoAnteriorValue > 0)
                                clsFuncoes.Informacao("CLIENTE " + cpf + " \n SALDO ANTERIOR " + saldoAnterior + " \n SALDO ATUAL " + stringSaldoAtual + " \n SALDO ACUMULADO NESTA VENDA " + saldoAcumulado + " \n NOS CARTÕES FIDELIDADE BELTARO PROMO");
                            else
                                clsFuncoes.Informacao("CLIENTE " + cpf + " \n SALDO ANTERIOR " + saldoAnterior + " \n SALDO ATUAL " + stringSaldoAtual + " \n PONTOS TROCADOS NESTA VENDA " + saldoAcumulado + " \n NOS CARTÕES FIDELIDADE BELTARO PROMO");
                        }
                        else
                        {
                            clsFuncoes.Critica("Parâmetro BELTARO_PROMO_DEMONSTRA_PONTOS inválido! Revise as configurações do sistema.");
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Lists the balance of each given card to the customer. Returns true only after the
        /// receipt print result or after sending the lines to the PIN pad; the message-box setting,
        /// an invalid setting, a missing CPF or disabled parameters show a message and return
        /// false.
        /// </summary>
        public bool ImprimirFidelidade(frmVendas vendas = null, bool saldoAnterior = false, bool saldoAcumulado = false, bool saldoAtual = true, List<dtoCartaoFidelidade> cartoes = null, CustomerDTO customer = null)
        {
            if (clsParametrosPromo.BELTARO_PROMO_UTILIZA_FIDELIDADE)
            {
                // The display lines are built before any parameter check, so cartoes must be
                // non-null whenever loyalty is enabled; customer must be non-null once the
                // non-fiscal receipt parameter is on.
                List<string> p = new List<string>();

                foreach (dtoCartaoFidelidade cartao in cartoes)
                {
                    p.Add("CARTÃO: " + cartao.nr_cartao + " SALDO: " + cartao.amount);
                }

                if (clsParametrosPromo.BELTARO_PROMO_GERA_CUPOM_NAO_FISCAL.ToBool())
                {
                    if (!string.IsNullOrEmpty(customer.cpf))
                    {
                        if (clsParametrosPromo.BELTARO_PROMO_DEMONSTRA_PONTOS == FidelidadeDesconto.cupomNaoFiscal)
                        {
                            var imp = new clsImpressoes();
                            return imp.ImpressaoPontosFidelidade(p, customer.cpf);
                        }
                        else if (clsParametrosPromo.BELTARO_PROMO_DEMONSTRA_PONTOS == FidelidadeDesconto.pinPad)
                        {
                            // Each card line is sent as its own PIN pad message; if there is no
                            // TEF instance the lines are skipped but the method still returns
                            // true.
                            foreach (string s in p)
                            {
                                if (clsObjetos.iTEF != null)
                                {
                                    clsObjetos.iTEF.DisplayMensagem(s);
                                }
                            }

                            return true;
                        }
                        else if (clsParametrosPromo.BELTARO_PROMO_DEMONSTRA_PONTOS == FidelidadeDesconto.mensagemPdv)
                        {
                            clsFuncoes.Informacao("Parâmetro BELTARO_PROMO_DEMONSTRA_PONTOS configurado para não realizar impressão.");
                        }
                        else
                        {
                            clsFuncoes.Critica("Parâmetro BELTARO_PROMO_DEMONSTRA_PONTOS inválido! Revise as configurações do sistema.");
                        }
                    }
                    else
                    {
                        clsFuncoes.Critica("Não foi identificado um cliente com cadastro BeltaroPromo nesta venda!");
                    }
                }
                else
                {
                    clsFuncoes.Critica("Parâmetro BELTARO_PROMO_GERA_CUPOM_NAO_FISCAL desabilitado.");
                }
            }
            else
            {
                clsFuncoes.Critica("Parâmetro BELTARO_PROMO_UTILIZA_FIDELIDADE desabilitado.");
            }

            return false;
        }

        /// <summary>
        /// Registers a customer in the loyalty program. With usouAPIRest the card is activated
        /// through the REST route; otherwise the card is marked CREATE and sent through
        /// FidelizaCliente. Both routes receive the same local timestamp taken once here.
        /// </summary>
        public bool Fideliza(dtoCartaoFidelidade dadosCartao, CustomerDTO customer, bool usouAPIRest)
        {
            var descontos = new clsDescontosPromo();
            var dataAtual = DateTime.Now;

            if (usouAPIRest)
            {
                if (descontos.AtivaCartaoFidelidade(dadosCartao, customer, dataAtual))
                    return true;
                else
                    return false;
            }
            else
            {
                dadosCartao.sts_cartao = "CREATE";

                return descontos.FidelizaCliente(dadosCartao, customer, dataAtual);
            }
        }

        /// <summary>
        /// Returns the most recent card (highest dt_cad) of a customer in the current company. When
        /// nothing is found, or the card number is empty, an empty dtoCartaoFidelidade is returned,
        /// never null.
        /// </summary>
        public dtoCartaoFidelidade GetCartaoFidelidadeItecCliente(string cd_cli)
        {
            string strSQL;
            var cartaoFidelidade = new dtoCartaoFidelidade();
            var ds = new DataSet();

            strSQL = string.Format(@"SELECT dt_cad, 
                            nr_controle_cartao,
                            senha, 
                            dt_fidelizacao,
                            sts_cartao,
                            nr_cartao,
                            flag_fidelidade_beltaro_promo, 
                            cd_ctr_glb_tp_fidel_linxpromo
                       FROM rc_cli_fideli_cartao where cd_cli = '{0}' 
                        AND cd_emp = {1} 
                   ORDER BY dt_cad DESC 
                      LIMIT 1;", EscapaSql(cd_cli), clsObjetos.intCdEmp);

            if (Objetos.clsObjetos.CN.getReg(ref ds, new StringBuilder(strSQL), 1))
            {
                // ToString() on a DataRow value does not return null, so in practice only the
                // empty-string test filters here.
                if (ds.Tables[0].Rows[0]["nr_cartao"].ToString() != null && ds.Tables[0].Rows[0]["nr_cartao"].ToString() != "")
                {
                    cartaoFidelidade.cd_cli = cd_cli;
                    cartaoFidelidade.sts_cartao = ds.Tables[0].Rows[0]["sts_cartao"].ToString();
                    cartaoFidelidade.nr_cartao = ds.Tables[0].Rows[0]["nr_cartao"].ToString();
                    cartaoFidelidade.flag_fidelidade_beltaro_promo = ds.Tables[0].Rows[0]["flag_fidelidade_beltaro_promo"].ToString();

                    // Buscar qtde de pontos em RC_CLI no ITEC
                    cartaoFidelidade.amount = PontosDadosFidelidadeItec(cartaoFidelidade.cd_cli);
                }
            }

            return cartaoFidelidade;
        }

        /// <summary>
        /// For each card in the given list, looks up the customer's local record with the same
        /// number and returns only the cards found with a non-empty number. The points come from
        /// the customer row, so every returned card carries the same amount.
        /// </summary>
        public List<dtoCartaoFidelidade> GetListCartaoFidelidadeItecCliente(List<dtoCartaoFidelidade> dtoCartaoFidelidadesPromo, string cd_cli)
        {
            List<dtoCartaoFidelidade> cartoesFidelidade = new List<dtoCartaoFidelidade>();

            var ds = new DataSet();

            foreach (var item in dtoCartaoFidelidadesPromo)
            {
                // The DataSet is reused across iterations; clearing its tables keeps Tables[0]
                // holding only the current card's result.
                ds.Tables.Clear();

                string strSQL = string.Format(@"SELECT dt_cad, 
                            nr_controle_cartao,
                            senha, 
                            dt_fidelizacao,
                            sts_cartao,
                            nr_cartao,
                            flag_fidelidade_beltaro_promo, 
                            cd_ctr_glb_tp_fidel_linxpromo
                       FROM rc_cli_fideli_cartao where cd_cli = '{0}' 
                        AND nr_cartao = '{1}'
                        AND cd_emp = {2} 
                   ORDER BY dt_cad DESC", EscapaSql(cd_cli), EscapaSql(item.nr_cartao), clsObjetos.intCdEmp);

                if (Objetos.clsObjetos.CN.getReg(ref ds, new StringBuilder(strSQL), 1))
                {
                    if (!string.IsNullOrEmpty(ds.Tables[0].Rows[0]["nr_cartao"].ToString()))
                    {
                        dtoCartaoFidelidade cartaoFidelidade = new dtoCartaoFidelidade
                        {
                            cd_cli = cd_cli,
                            sts_cartao = ds.Tables[0].Rows[0]["sts_cartao"].ToString(),
                            nr_cartao = ds.Tables[0].Rows[0]["nr_cartao"].ToString(),
                            flag_fidelidade_beltaro_promo = ds.Tables[0].Rows[0]["flag_fidelidade_beltaro_promo"].ToString(),
                            amount = PontosDadosFidelidadeItec(cd_cli)
                        };

                        cartoesFidelidade.Add(cartaoFidelidade);
                    }
                }
            }

            return cartoesFidelidade;
        }

        /// <summary>
        /// Returns the cd_tp_cartao of the card type whose control id is cd_ctr, or an empty string
        /// when no row matches. Being static, it can be called from filters without an instance.
        /// </summary>
        public static string GetNomePrefixoFidelidadeCliente(long cd_ctr)
        {
            string strSQL;
            string strRetorno = string.Empty;
            var ds = new DataSet();

            strSQL = string.Format(@"SELECT cd_tp_cartao AS prefixo
                       FROM glb_tp_fidel_linxpromo
                      WHERE cd_emp = {0} 
                        AND cd_ctr = {1} 
                      LIMIT 1;", clsObjetos.intCdEmp, cd_ctr);

            if (Objetos.clsObjetos.CN.getReg(ref ds, new StringBuilder(strSQL), 1))
            {
                if (ds.Tables[0].Rows[0]["prefixo"].ToString() != null && ds.Tables[0].Rows[0]["prefixo"].ToString() != "")
                {
                    strRetorno = ds.Tables[0].Rows[0]["prefixo"].ToString();
                }
            }

            return strRetorno;
        }

        /// <summary>
        /// Returns every local card of a customer flagged for the promotion program, joined with
        /// its card type. type receives the control id of the type as text, and type_promo its
        /// cd_tp_cartao.
        /// </summary>
        public List<dtoCartaoFidelidade> GetTodosCartoesFidelidadeCliente(string cd_cli)
        {
            string strSQL;
            List<dtoCartaoFidelidade> dtoCartaoFidelidades = new List<dtoCartaoFidelidade>();
            var ds = new DataSet();

            // cd_cli is converted with ToLong and placed unquoted, so it must be numeric text.
            strSQL = string.Format(@"SELECT dt_cad, 
                    nr_controle_cartao,
                    senha, 
                    dt_fidelizacao,
                    sts_cartao,
                    nr_cartao,
                    flag_fidelidade_beltaro_promo, 
                    cd_ctr_glb_tp_fidel_linxpromo,
                    glb_tp_fidel_linxpromo.cd_tp_cartao type_promo
                    FROM rc_cli_fideli_cartao
                    INNER JOIN glb_tp_fidel_linxpromo ON glb_tp_fidel_linxpromo.cd_ctr = rc_cli_fideli_cartao.cd_ctr_glb_tp_fidel_linxpromo
                    where rc_cli_fideli_cartao.cd_cli = {0} AND rc_cli_fideli_cartao.cd_emp = {1} AND rc_cli_fideli_cartao.flag_fidelidade_beltaro_promo = '1';",
                    cd_cli.ToLong(), clsObjetos.intCdEmp);

            if (Objetos.clsObjetos.CN.getReg(ref ds, new StringBuilder(strSQL), 1))
            {
                // Only the first row's card number is checked; if it is filled, all rows are
                // copied, including any later row with an empty number.
                if (ds.Tables[0].Rows[0]["nr_cartao"].ToString() != null && ds.Tables[0].Rows[0]["nr_cartao"].ToString() != "")
                {
                    foreach (DataRow cartaoFidelidade in ds.Tables[0].Rows)
                    {
                        dtoCartaoFidelidade getCartaoFidelidade = new dtoCartaoFidelidade();
                        getCartaoFidelidade.cd_cli = cd_cli;
                        getCartaoFidelidade.sts_cartao = cartaoFidelidade["sts_cartao"].ToString();
                        getCartaoFidelidade.nr_cartao = cartaoFidelidade["nr_cartao"].ToString();
                        getCartaoFidelidade.type = cartaoFidelidade["cd_ctr_glb_tp_fidel_linxpromo"].ToString();
                        getCartaoFidelidade.type_promo = cartaoFidelidade["type_promo"].ToString();

                        // Buscar qtde de pontos em RC_CLI no ITEC
                        getCartaoFidelidade.amount = PontosDadosFidelidadeItec(getCartaoFidelidade.cd_cli);

                        dtoCartaoFidelidades.Add(getCartaoFidelidade);
                    }
                }
            }

            return dtoCartaoFidelidades;
        }

        /// <summary>
        /// Asks the remote service for the customer's cards, stores them in CartoesFidelidade and
        /// returns the ones whose status is not INACTIVA, compared in upper case. When the lookup
        /// fails, the field is left as an empty list and an empty list is returned.
        /// </summary>
        public List<dtoCartaoFidelidade> GetTodosCartoesFidelidadeClienteConsole(CustomerDTO customer)
        {
            var clsLoyalty = new clsDescontosPromo();

            CartoesFidelidade = new List<dtoCartaoFidelidade>();

            if (clsLoyalty.ConsultaCliente(customer))
            {
                CartoesFidelidade = clsLoyalty.ListaCartoesFidelidadeDTO;
            }

            return CartoesFidelidade.Where(p => p.sts_cartao.ToUpper() != "INACTIVA").ToList();
        }

        /// <summary>
        /// Picks one card of the customer from the remote list. Order of choice: when the type
        /// filter leaves exactly one card it is returned whatever nr_cartao is; next, an exact
        /// number match; last, a card whose stored number without its first character equals
        /// nr_cartao, e.g. stored "X123" matches "123". Returns null when none applies.
        /// </summary>
        public dtoCartaoFidelidade GetCartaoFidelidadeById(string nr_cartao, long cd_ctr_glb_tp_fidel_linxpromo, bool getSaldo, CustomerDTO customer)
        {
            List<dtoCartaoFidelidade> cartoesCliente = new List<dtoCartaoFidelidade>();
            cartoesCliente = GetTodosCartoesFidelidadeClienteConsole(customer);

            // A positive control id keeps only cards whose type equals that type's cd_tp_cartao;
            // the lambda runs GetNomePrefixoFidelidadeCliente, and so a query, once per card.
            if (cd_ctr_glb_tp_fidel_linxpromo > 0)
            {
                cartoesCliente = cartoesCliente.Where(p => p.type == GetNomePrefixoFidelidadeCliente(cd_ctr_glb_tp_fidel_linxpromo)).ToList();
            }

            if (cartoesCliente.Count == 1)
            {
                // When the balance is not wanted, amount is set to "0" on the object itself, which
                // is also the instance held in CartoesFidelidade.
                if (!getSaldo)
                    cartoesCliente[0].amount = "0";

                return cartoesCliente[0];
            }

            foreach (dtoCartaoFidelidade cartao in cartoesCliente)
            {
                if (cartao.nr_cartao == nr_cartao)
                {
                    if (!getSaldo)
                        cartao.amount = "0";

                    return cartao;
                }
            }

            foreach (dtoCartaoFidelidade cartao in cartoesCliente)
            {
                if (cartao.nr_cartao.Right(cartao.nr_cartao.Length - 1) == nr_cartao)
                {
                    if (!getSaldo)
                        cartao.amount = "0";

                    return cartao;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the customer's point total from the customer table as text, or "0" when the
        /// query reports nothing. The join with the card table requires the customer to have at
        /// least one card row.
        /// </summary>
        public string PontosDadosFidelidadeItec(string cd_cli)
        {
            var strSQL = new StringBuilder();
            var ds = new DataSet();

            strSQL.Append(" SELECT cli.cd_cli, cli.qtde_pontos");
            strSQL.Append(" FROM rc_cli cli");
            strSQL.Append("     INNER JOIN rc_cli_fideli_cartao fidel");
            strSQL.Append("         ON cli.cd_emp = fidel.cd_emp");
            strSQL.Append("         AND cli.cd_cli = fidel.cd_cli");
            strSQL.Append(" WHERE cli.cd_emp = " + clsObjetos.intCdEmp);
            strSQL.Append(" AND cli.cd_cli = " + cd_cli.ToLong());

            if (Objetos.clsObjetos.CN.getReg(ref ds, strSQL, 1))
            {
                DataRow dr = ds.Tables[0].Rows[0];

                // PONTO_SEM_FRACAO selects the whole-number pattern "000"; otherwise the total is
                // formatted with two decimals (N2).
                if (clsParametros.PONTO_SEM_FRACAO)
                    return dr["qtde_pontos"].ToDouble().Formatar("000");
                else
                    return dr["qtde_pontos"].ToDouble().Formatar("N2");
            }

            return "0";
        }

        /// <summary>
        /// Returns true when the exact combination of customer, card number and card type control
        /// id is already stored, and in that case also tells the operator with an information
        /// message.
        /// </summary>
        public bool VerifcaExistenciaCartaoFidelidadePromo(long cd_cli, string nr_cartao, long cd_ctr_glb_tp_fidel_linxpromo)
        {
            var strSQL = new StringBuilder();
            var ds = new DataSet();

            strSQL.Append(" SELECT * ");
            strSQL.Append(" FROM rc_cli_fideli_cartao");
            strSQL.Append(" WHERE rc_cli_fideli_cartao.cd_emp = " + clsObjetos.intCdEmp);
            strSQL.Append(" AND rc_cli_fideli_cartao.cd_cli = " + cd_cli.ToString());
            strSQL.Append(" AND rc_cli_fideli_cartao.nr_cartao = '" + EscapaSql(nr_cartao) + "'");
            strSQL.Append(" AND rc_cli_fideli_cartao.cd_ctr_glb_tp_fidel_linxpromo = " + cd_ctr_glb_tp_fidel_linxpromo.ToString());

            if (Objetos.clsObjetos.CN.getReg(ref ds, strSQL, 1))
            {
                clsFuncoes.Informacao("Este cartão já existe no banco de dados.");
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Stores a new card for the customer. If the same customer, number and type already exist,
        /// nothing is written, the success message flag is cleared and true is returned, so callers
        /// treat a duplicate as success. Otherwise the flag is set and the same INSERT is sent
        /// first to the SQL Server through the web service and then to the local PostgreSQL
        /// connection; if the first write fails, the local one is not attempted.
        /// </summary>
        public bool GravaCartaoFidelidade(dtoCartaoFidelidade cartao, string cd_cli, ref bool exibe_msg_sucesso)
        {
            if (VerifcaExistenciaCartaoFidelidadePromo(cd_cli.ToLong(), cartao.nr_cartao, cartao.codType.ToLong()))
            {
                exibe_msg_sucesso = false;
                return true;
            }

            exibe_msg_sucesso = true;

            // Both dates receive today's date as yyyy-MM-dd: the culture date separator produced
            // by "/" in the pattern is replaced by "-", and the first ten characters are kept. The
            // status is written as 0, the password empty and the program flag '1'.
            string sql = string.Format(@"INSERT INTO rc_cli_fideli_cartao
            (cd_emp,
            cd_cli, 
            dt_cad, 
            cd_usu, 
            senha, 
            dt_fidelizacao,
            sts_cartao,
            nr_cartao, 
            flag_fidelidade_beltaro_promo,
            CD_CTR_GLB_TP_FIDEL_LINXPROMO)
            VALUES(
            {0},
            {1}, 
            '{2}', 
            '{3}',
            '', 
            '{4}',
             0,
            '{5}', 
            '1',
            '{6}');"
            , clsObjetos.intCdEmp, 
            cd_cli.ToLong(),
            DateTime.Today.ToString("yyyy/MM/dd").Replace("/", "-").Substring(0, 10),
            MovimentoCaixa.lngCdUsu,
            DateTime.Today.ToString("yyyy/MM/dd").Replace("/", "-").Substring(0, 10), 
            EscapaSql(cartao.nr_cartao), 
            cartao.codType.ToLong());

            //Salva na tabela do Itec no banco de dados SQL Server
            if (!ExecuteSqlServerNonQuery(sql))
                return false;

            //Salva na tabela do Itec no banco de dados PostegreSQL
            if (!ExecuteNonQuery(sql))
                return false;

            return true;
        }

        /// <summary>
        /// Adds up the points earned in the sale and writes them per item. Benefit points are
        /// spread per unit on the matching products (item points divided by quantity, found by
        /// seq); only benefits with no type or with the sale card's type count. The total is then
        /// stored in CartaoFidelidade.pontosGanhos and the items with points are written with
        /// operation 0. Returns false only when writing fails; with loyalty disabled it returns
        /// true without doing anything.
        /// </summary>
        public bool GravaCreditoPontosBeltaroPromoBaseDados(clsDescontosPromo beltaroPromo, long cd_vd, long cd_ctr_glb_tp_fidel_linxpromo)
        {
            clsItem cls = new clsItem();

            List<ItemDTO> ListaItensBeltaroPromo = new List<ItemDTO>();

            if (clsParametrosPromo.BELTARO_PROMO_UTILIZA_FIDELIDADE)
            {
                #region Pontos gerados em descontos no item
                if (beltaroPromo.ListaBeneficiosAplicados.Count > 0)
                {
                    foreach (var beneficio in beltaroPromo.ListaBeneficiosAplicados)
                    {
                        // Usa os beneficios do cartao de fidelizacao usado na venda
                        if (string.IsNullOrEmpty(beneficio.type) || beneficio.type == beltaroPromo.CartaoFidelidade.type)
                        {
                            foreach (var item in beneficio.items)
                            {
                                // Each benefit item's seq must exist in ListaProdutosDTO;
                                // otherwise FindIndex returns -1 and the indexer throws. Example:
                                // 10 points for a quantity of 2 add 5 points per unit.
                                var index = beltaroPromo.ListaProdutosDTO.FindIndex(x => x.seq == item.seq);
                                beltaroPromo.ListaProdutosDTO[index].points +=item.points / item.qty.ToDouble();
                            }
                        }
                    }                    
                }
                #endregion

                #region Fator de pontos
                if (beltaroPromo.BeneficiosNaoFinanceirosAplicados.PontosFactorCartaoFidelidade.Count > 0)
                {
                    foreach (dtoFactorLoyaltyBenefit item in beltaroPromo.BeneficiosNaoFinanceirosAplicados.PontosFactorCartaoFidelidade)
                    {
                        // Unlike the benefit loop above, the type comparison here ignores case.
                        if (string.IsNullOrEmpty(item.type) || item.type.ToUpper() == beltaroPromo.CartaoFidelidade.type.ToUpper())
                        {
                            foreach (var item2 in item.items)
                            {
                                var index = beltaroPromo.ListaProdutosDTO.FindIndex(x => x.seq == item2.seq);
                                beltaroPromo.ListaProdutosDTO[index].points += item2.points / item2.qty.ToDouble();
                            }
                        }
                    }
                }

                // The total and the write happen in this block only when there are no loyalty
                // point benefits; otherwise the loyalty block below adds those points and does the
                // total and the write once, so the sale is recorded once either way.
                if (beltaroPromo.BeneficiosNaoFinanceirosAplicados.PontosLoyaltyCartaoFidelidade.Count == 0)
                {
                    double totalPontosGanho = 0;
                    foreach (var item in beltaroPromo.ListaProdutosDTO)
                    {
                        if (item.points > 0)
                        {
                            // Per-unit points times quantity rebuild the line total, e.g. 5 points
                            // times quantity "2" give 10; the quantity text is normalised to a dot
                            // before conversion.
                            totalPontosGanho += item.points * item.qty.Replace(",",".").ToDouble();
                            ListaItensBeltaroPromo.Add(item);
                        }
                    }

                    beltaroPromo.CartaoFidelidade.pontosGanhos = totalPontosGanho.ToString();

                    if (ListaItensBeltaroPromo.Count > 0)
                    {
                        // Gera os pontos no PDV_VD_IT do item
                        bool sucesso = cls.InsertPdvVdItBeltaroPromo(ListaItensBeltaroPromo, 0, false, beltaroPromo.CartaoFidelidade.nr_cartao.Right(beltaroPromo.CartaoFidelidade.nr_cartao.Length - 1), cd_vd, cd_ctr_glb_tp_fidel_linxpromo);
                        if (!sucesso) { clsFuncoes.Critica("Erro ao salvar pontos BeltaroPromo na base de dados"); return false; };
                    }
                }
                #endregion

                #region Pontos do Loyalt
                if (beltaroPromo.BeneficiosNaoFinanceirosAplicados.PontosLoyaltyCartaoFidelidade.Count > 0)
                {
                    foreach (dtoLoyaltyBenefit item in beltaroPromo.BeneficiosNaoFinanceirosAplicados.PontosLoyaltyCartaoFidelidade)
                    {
                        if (string.IsNullOrEmpty(item.type) || item.type == beltaroPromo.CartaoFidelidade.type)
                        {
                            foreach (var item2 in item.items)
                            {
                                var index = beltaroPromo.ListaProdutosDTO.FindIndex(x => x.seq == item2.seq);
                                beltaroPromo.ListaProdutosDTO[index].points += item2.points / item2.qty.ToDouble();
                            }
                        }
                    }

                    // Points from the earlier regions are already on the products, so this total
                    // covers benefit, factor and loyalty points together.
                    double totalPontosGanho = 0;
                    foreach (var item in beltaroPromo.ListaProdutosDTO)
                    {
                        if (item.points > 0)
                        {
                            totalPontosGanho += item.points * item.qty.Replace(",",".").ToDouble();

                            ListaItensBeltaroPromo.Add(item);
                        }
                    }

                    beltaroPromo.CartaoFidelidade.pontosGanhos = totalPontosGanho.ToString();

                    if (ListaItensBeltaroPromo.Count > 0)
                    {
                        // Gera os pontos no PDV_VD_IT do item
                        bool sucesso = cls.InsertPdvVdItBeltaroPromo(ListaItensBeltaroPromo, 0, false, beltaroPromo.CartaoFidelidade.nr_cartao.Right(beltaroPromo.CartaoFidelidade.nr_cartao.Length - 1), cd_vd, cd_ctr_glb_tp_fidel_linxpromo);
                        if (!sucesso) { clsFuncoes.Critica("Erro ao salvar pontos BeltaroPromo na base de dados"); return false; };
                    }
                }
                #endregion
            }

            return true;
        }

        /// <summary>
        /// Records the points spent in the sale. Each exchange with a positive used amount spreads
        /// its items' points per unit into usedPoints, the total used is stored in
        /// CartaoFidelidade.pontosUsados, and items with used points are written with operation 1.
        /// Returns false only when writing fails.
        /// </summary>
        public bool GravaDebitoPontosBeltaroPromoBaseDados(clsDescontosPromo beltaroPromo, long cd_vd, long cd_ctr_glb_tp_fidel_linxpromo)
        {
            clsItem cls = new clsItem();

            List<ItemDTO> ListaItensBeltaroPromo = new List<ItemDTO>();

            if (clsParametrosPromo.BELTARO_PROMO_UTILIZA_FIDELIDADE)
            {
                #region Troca de pontos
                if (beltaroPromo.TrocaDePontos.Count > 0)
                {
                    foreach (BeneficioDTO item in beltaroPromo.TrocaDePontos)
                    {
                        if (!string.IsNullOrEmpty(item.usedPoints) && item.usedPoints.ToDouble() > 0)
                        {
                            foreach (var item2 in item.items)
                            {
                                var index = beltaroPromo.ListaProdutosDTO.FindIndex(x => x.seq == item2.seq);
                                // Here the quantity text is normalised to a comma before
                                // conversion, unlike the dot used in the credit method; the same
                                // seq precondition as in the credit method applies.
                                beltaroPromo.ListaProdutosDTO[index].usedPoints += item2.points / item2.qty.Replace(".", ",").ToDouble();
                            }
                        }
                    }
                }
                #endregion

                double totalPontosUsados = 0;
                foreach (var item in beltaroPromo.ListaProdutosDTO)
                {
                    if (item.usedPoints > 0)
                    {
                        totalPontosUsados += item.usedPoints * item.qty.Replace(".", ",").ToDouble();

                        ListaItensBeltaroPromo.Add(item);
                    }
                }

                beltaroPromo.CartaoFidelidade.pontosUsados = totalPontosUsados.ToString();

                if (ListaItensBeltaroPromo.Count > 0)
                {
                    // Atualiza os pontos gerados no PDV_VD_IT do item com o indicador que os pontos foram usados por cupom na nota.
                    bool usaPontosNoCupom = beltaroPromo.TrocaDePontos.Count > 0 ? true : false;
                    bool sucesso = cls.InsertPdvVdItBeltaroPromo(ListaItensBeltaroPromo, 1, usaPontosNoCupom, beltaroPromo.CartaoFidelidade.nr_cartao.Right(beltaroPromo.CartaoFidelidade.nr_cartao.Length - 1), cd_vd, cd_ctr_glb_tp_fidel_linxpromo);
                    if (!sucesso) { clsFuncoes.Critica("Erro ao salvar pontos BeltaroPromo na base de dados"); return false; };
                }
            }

            return true;
        }

        /// <summary>
        /// Runs a write command on the shared local connection and returns its success flag.
        /// </summary>
        private bool ExecuteNonQuery(string sql)
        {
            return Objetos.clsObjetos.CN.ExecutaSQL(new StringBuilder(sql));
        }

        /// <summary>
        /// Sends the command to the server database through the web service client; the -1 argument
        /// is passed through unchanged.
        /// </summary>
        private bool ExecuteSqlServerNonQuery(string query)
        {
            var execWS = new PDVNFCe.WS.clsOrcSVR();

            return execWS.ExecuteSql(new StringBuilder(query), -1);
        }

        /// <summary>
        /// Recharges a card through a request set to finish with init and response on. On success a
        /// separate commit request is sent and its result returned; on failure the same request is
        /// rolled back and false is returned.
        /// </summary>
        public bool RecarregaCartao(string id, double chargeAmount, string type)
        {
            var request = new clsPromo();

            request.DadosPromo.status = "finish";
            request.DadosPromo.init = true;
            request.DadosPromo.response = true;
            if (request.ExtronoRecarregaCartao(id, chargeAmount, type))
            {
                return CommitTransaction();
            }
            else
            {
                request.RollbackTransaction();
                return false;
            }
        }

        /// <summary>
        /// Consumes balance from a card; it differs from the recharge flow only in sending init as
        /// false and calling the balance-consumption operation.
        /// </summary>
        public bool DescontaSaldoCartao(string id, double consumeAmount, string type)
        {
            var request = new clsPromo();

            request.DadosPromo.status = "finish";
            request.DadosPromo.init = false;
            request.DadosPromo.response = true;
            var resp = new dtoCartao();
            if (request.ExtornoDescontaSaldoCartao(id, type, consumeAmount))
            {
                return CommitTransaction();
            }
            else
            {
                request.RollbackTransaction();
                return false;
            }
        }

        /// <summary>
        /// Commits on a new clsPromo instance rather than the one that made the operation, with
        /// status commit and init and response on.
        /// </summary>
        private bool CommitTransaction()
        {
            var request = new clsPromo();

            request.DadosPromo.status = "commit";
            request.DadosPromo.init = true;
            request.DadosPromo.response = true;

            return request.CommitTransaction();
        }
    }
}
