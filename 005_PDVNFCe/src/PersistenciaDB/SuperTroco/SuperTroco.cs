/*
 * Reads and writes the records that link a sale to a non-fiscal coupon and its SuperTroco
 * transaction, plus the SuperTroco integration settings and the stored MID token, all over one
 * clsDBConexao held in _conexao. Each query is SQL text built with AppendFormat; reads go through
 * getReg and only look at the first row of the first table, and updates go through Update or
 * ExecutaSQL. Failures are written to clsFuncoes.LogSistema and turned into null, empty string or
 * false instead of being thrown. ConfirmacaoSuperTroco chains the sale lookup with the
 * coupon-value lookup. CancelaSuperTrocoPendentesAberturaSistema finds a pending coupon, sends a
 * cancellation through SuperTrocoHttp, stores the reply, cancels the coupon, prints each receipt
 * copy and finally resets the SuperTroco state held in clsObjetos.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using PDVNFCe.Basicos;
using PDVNFCe.Conexao;
using PDVNFCe.Objetos;
using PDVNFCe.SuperTroco.Domain.Models;
using PDVNFCe.SuperTroco.Helpers.Dto;
using PDVNFCe.SuperTroco.Helpers.Functions;
using PDVNFCe.SuperTroco.Helpers.Http;
using PDVNFCe.SuperTroco.Helpers.Json.Mock;
using PDVNFCe.SuperTroco.Helpers.Json.Models.Enums;

namespace PDVNFCe.PersistenciaDB.SuperTroco
{
    /// <summary>
    /// Data-access class for SuperTroco records. Every method runs against the connection given at
    /// construction or later set through Conexao, except CancelaSuperTrocoPendentesAberturaSistema,
    /// which builds its own instances on clsObjetos.CN3 and clsObjetos.CN.
    /// </summary>
    public class SuperTroco
    {
        /// <summary>
        /// Connection used by every query. It can be swapped through Conexao, so later calls run
        /// against the new connection.
        /// </summary>
        private clsDBConexao _conexao;
        public SuperTroco(clsDBConexao ConexaoDB) => _conexao = ConexaoDB;

        public clsDBConexao Conexao
        {
            get { return _conexao; }
            set { _conexao = value; }
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. O'X
        /// becomes O''X. A null input comes back as null, which AppendFormat writes as an empty
        /// string, so the column gets ''.
        /// </summary>
        private static string EscapaAspas(string valor) => valor?.Replace("'", "''");

        /// <summary>
        /// Returns the cgc_cpf stored on the sale row. Gives an empty string when getReg reports no
        /// record, and also when the query throws; callers cannot tell these two cases apart.
        /// </summary>
        public string ObtemCpf(long codigoVenda)
        {
            System.Text.StringBuilder strSQL = new System.Text.StringBuilder();
            DataSet ds = new DataSet();

            try
            {
                strSQL.AppendFormat(@"
                    select 
                        cgc_cpf  
                    from  
                        pdv_vd  
                    where 
                        cd_vd = {0} 
                        limit 1
                        ", codigoVenda);
                // Only when getReg returns true is Rows[0] read; the limit 1 keeps the result to a
                // single row.
                if (_conexao.getReg(ref ds, strSQL, false) == true)
                {
                    DataRow dr = ds.Tables[0].Rows[0];
                    return dr["cgc_cpf"].ToString();
                }
                return string.Empty;
            }
            catch (Exception)
            {
                clsFuncoes.LogSistema($@"Falha ao tentar buscar o CPF da compra atual.", false, false);
                return string.Empty;
            }
        }

        /// <summary>
        /// Fills ValorDinheiro, ValorCupom and HoraCupom on the model passed in, taken from the
        /// pdv_cupom_nao_fiscal row keyed by the model's company, branch, counter and cash-register
        /// codes. The same instance is changed in place and returned. On no row or an exception it
        /// returns null, but any fields already set on the model stay as they were.
        /// </summary>
        public SuperTrocoModel AtualizaSuperTrocoModel(SuperTrocoModel model)
        {
            System.Text.StringBuilder strSQL = new System.Text.StringBuilder();
            DataSet ds = new DataSet();
            try
            {
                strSQL.AppendFormat(@"
                    select 
                        vlr_to_cupom,
                        vlr_dinh,
                        hr_cupom
                    from 
                        pdv_cupom_nao_fiscal
                    where 
                        cd_emp = {0} and
                        cd_filial = {1} and
                        cd_ctr = {2} and
                        cd_cx = {3}
                        ", model.CodigoEmpresa, model.CodigoFilial, model.CodigoContador, model.CodigoCaixa);
                if (_conexao.getReg(ref ds, strSQL, false) == true)
                {
                    DataRow dr = ds.Tables[0].Rows[0];
                    model.ValorDinheiro = dr["vlr_dinh"].ToDouble();
                    model.ValorCupom = dr["vlr_to_cupom"].ToDouble();
                    model.HoraCupom = dr["hr_cupom"].ToDate();
                    return model;
                }
                return null;
            }
            catch (Exception)
            {
                clsFuncoes.LogSistema($@"Falha ao tentar obter o valor do super troco", false, false);
                return null;
            }
        }

        /// <summary>
        /// Finds the SuperTroco record of a sale together with the keys of its non-fiscal coupon.
        /// The flag picks either coupons whose st_cupom is 2 or all others. The model comes back
        /// with company, branch, counter, cash register, both NSUs and both receipt texts;
        /// CodigoVenda is not set. It returns null on no row or on failure.
        /// </summary>
        public SuperTrocoModel VerificaSeVendaAtualPossuiSuperTroco(long codigoVenda, bool SuperTrocoCanelado = false)
        {
            System.Text.StringBuilder strSQL = new System.Text.StringBuilder();
            DataSet ds = new DataSet();

            try
            {
                strSQL.AppendFormat(@"
                    select 
                        pdv_cupom_nao_fiscal_super_troco.cd_emp,
                        pdv_cupom_nao_fiscal_super_troco.cd_filial,
                        pdv_cupom_nao_fiscal_super_troco.cd_ctr,
                        pdv_cupom_nao_fiscal_super_troco.cd_cx,
                        pdv_cupom_nao_fiscal_super_troco.nsu_pdv,
                        pdv_cupom_nao_fiscal_super_troco.nsu_pdv_cancela,
                        pdv_cupom_nao_fiscal_super_troco.cupom_imp,
                        pdv_cupom_nao_fiscal_super_troco.cupom_imp_cancela
                    from 
                        pdv_cupom_nao_fiscal_super_troco 
                     inner join pdv_cupom_nao_fiscal on pdv_cupom_nao_fiscal_super_troco.cd_emp = pdv_cupom_nao_fiscal.cd_emp 
                                and pdv_cupom_nao_fiscal_super_troco.cd_filial = pdv_cupom_nao_fiscal.cd_filial 
                                and pdv_cupom_nao_fiscal_super_troco.cd_cx = pdv_cupom_nao_fiscal.cd_cx 
                                and pdv_cupom_nao_fiscal_super_troco.cd_ctr = pdv_cupom_nao_fiscal.cd_ctr 
                    where 
                        pdv_cupom_nao_fiscal_super_troco.cd_vd = {0} ", codigoVenda);
                // With the flag set, the rows are sorted by cd_ctr descending, so Rows[0] is the
                // record with the highest counter. Without it there is no order by, so if several
                // rows match, the database decides which one comes first.
                if (SuperTrocoCanelado == true)
                {
                    strSQL.Append(" and pdv_cupom_nao_fiscal.st_cupom = 2 order by pdv_cupom_nao_fiscal_super_troco.cd_ctr desc");
                }
                else
                {
                    strSQL.Append(" and pdv_cupom_nao_fiscal.st_cupom <> 2 ");
                }

                if (_conexao.getReg(ref ds, strSQL, false) == true)
                {
                    DataRow dr = ds.Tables[0].Rows[0];

                    // A DBNull column gives an empty string from ToString, so missing NSUs or
                    // receipt texts arrive as "" rather than null; the empty-string check in
                    // CancelaSuperTrocoPendentesAberturaSistema depends on this.
                    SuperTrocoModel superTrocoModel = new SuperTrocoModel
                    {
                        CodigoEmpresa = dr["cd_emp"].ToLong(),
                        CodigoFilial = dr["cd_filial"].ToLong(),
                        CodigoContador = dr["cd_ctr"].ToLong(),
                        CodigoCaixa = dr["cd_cx"].ToLong(),
                        NsuPdv = dr["nsu_pdv"].ToString() ?? "",
                        NsuPdvCancelamento = dr["nsu_pdv_cancela"].ToString() ?? "",
                        CupomImpressao = dr["cupom_imp"].ToString() ?? "",
                        CupomImpressaoCancelamento = dr["cupom_imp_cancela"].ToString() ?? ""
                    };

                    return superTrocoModel;
                }
                return null;
            }
            catch (Exception)
            {
                clsFuncoes.LogSistema($@"Falha ao tentar verificar se há um super troco para a venda atual.", false, false);
                return null;
            }
        }

        /// <summary>
        /// Returns the first SuperTroco record whose coupon has st_cupom = -1 and
        /// tp_cupom_nao_fiscal = 10, with no sale filter and no ordering. Unlike
        /// VerificaSeVendaAtualPossuiSuperTroco, it also reads cd_vd into CodigoVenda, which the
        /// cancellation flow needs to update and reprint that sale's records. It returns null when
        /// nothing matches or the query fails.
        /// </summary>
        public SuperTrocoModel VerificaCupomNaoFiscalAbertoSuperTroco()
        {
            System.Text.StringBuilder strSQL = new System.Text.StringBuilder();
            DataSet ds = new DataSet();

            try
            {
                strSQL.AppendFormat(@"
                    select 
                        pdv_cupom_nao_fiscal_super_troco.cd_emp,
                        pdv_cupom_nao_fiscal_super_troco.cd_filial,
                        pdv_cupom_nao_fiscal_super_troco.cd_ctr,
                        pdv_cupom_nao_fiscal_super_troco.cd_cx,
                        pdv_cupom_nao_fiscal_super_troco.nsu_pdv,
                        pdv_cupom_nao_fiscal_super_troco.cd_vd,
                        pdv_cupom_nao_fiscal_super_troco.nsu_pdv_cancela,
                        pdv_cupom_nao_fiscal_super_troco.cupom_imp,
                        pdv_cupom_nao_fiscal_super_troco.cupom_imp_cancela
                    from 
                        pdv_cupom_nao_fiscal_super_troco 
                     inner join pdv_cupom_nao_fiscal on pdv_cupom_nao_fiscal_super_troco.cd_emp = pdv_cupom_nao_fiscal.cd_emp 
                                and pdv_cupom_nao_fiscal_super_troco.cd_filial = pdv_cupom_nao_fiscal.cd_filial 
                                and pdv_cupom_nao_fiscal_super_troco.cd_cx = pdv_cupom_nao_fiscal.cd_cx 
                                and pdv_cupom_nao_fiscal_super_troco.cd_ctr = pdv_cupom_nao_fiscal.cd_ctr 
                    where 
                        pdv_cupom_nao_fiscal.st_cupom = - 1 AND tp_cupom_nao_fiscal = 10 ");

                if (_conexao.getReg(ref ds, strSQL, false) == true)
                {
                    DataRow dr = ds.Tables[0].Rows[0];

                    SuperTrocoModel superTrocoModel = new SuperTrocoModel
                    {
                        CodigoEmpresa = dr["cd_emp"].ToLong(),
                        CodigoFilial = dr["cd_filial"].ToLong(),
                        CodigoContador = dr["cd_ctr"].ToLong(),
                        CodigoVenda = dr["cd_vd"].ToLong(),
                        CodigoCaixa = dr["cd_cx"].ToLong(),
                        NsuPdv = dr["nsu_pdv"].ToString() ?? "",
                        NsuPdvCancelamento = dr["nsu_pdv_cancela"].ToString() ?? "",
                        CupomImpressao = dr["cupom_imp"].ToString() ?? "",
                        CupomImpressaoCancelamento = dr["cupom_imp_cancela"].ToString() ?? ""
                    };

                    return superTrocoModel;
                }
                return null;
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema($@"Falha VerificaCupomNaoFiscalAbertoSuperTroco." + ex.Message, false, false);
                return null;
            }
        }

        /// <summary>
        /// True only when the first authentication row has a non-empty mid and a dt_hr_expira not
        /// earlier than the local clock. For example, an expiry of 10:00 checked at 09:59 passes,
        /// while a check at 10:01 logs and returns false. A DBNull mid becomes "" and fails. No row
        /// gives false without a log entry.
        /// </summary>
        public bool ValidaAutenticacao()
        {
            StringBuilder strSQL = new StringBuilder();
            DataSet ds = new DataSet();

            try
            {
                strSQL.AppendFormat($@"select * from glb_integra_super_troco_autentica limit 1");

                if (_conexao.getReg(ref ds, strSQL, false) == true)
                {
                    var reader = ds.Tables[0].Rows[0];
                    var token = new { Mid = reader["mid"].ToString(), DataHoraExpiracao = reader["dt_hr_expira"].ToDate() };
                    // The anonymous object is never null, so the ?. operators always reach the
                    // properties; the result rests on the two comparisons alone.
                    if (token?.Mid != string.Empty && token?.DataHoraExpiracao >= DateTime.Now)
                    {
                        return true;
                    }
                    clsFuncoes.LogSistema($@"Mid em branco ou o token está expirado.", false, false);
                    return false;
                }

                return false;
            }
            catch (Exception)
            {
                clsFuncoes.LogSistema($@"Falha ao tentar validar o Mid e a Data de expiração.", false, false);
                return false;
            }
        }

        /// <summary>
        /// Loads the SuperTroco configuration linked to the branch through
        /// glb_integra_super_troco_filial. Only rows with status 1 and flag_habilitado 1 are
        /// considered, so a disabled or inactive setup gives null just like a missing one. On
        /// success it also reads the MID with a second query and publishes the model's Token.
        /// </summary>
        public IntegracaoModel VerificaSeFilialPossuiIntegracaoComSuperTroco(int codigoFilial)
        {
            StringBuilder strSQL = new StringBuilder();
            DataSet ds = new DataSet();

            try
            {
                strSQL.AppendFormat(@"
                    select
	                    flag_habilitado,
	                    operacao_troco,
	                    operacao_outros_meios_pgto,
	                    ist.cd_integra_super_troco as codigo_integracao,
	                    cd_forn_super_troco,
	                    timeout_comunicacao,
                        url_comunicacao,
                        pin_controle_super_troco,
                        usuario_super_troco,
                        senha_super_troco,
                        oferta_pinpad,
                        alerta_cancelamento
                    from
	                    glb_integra_super_troco ist
                    inner join 
	                    glb_integra_super_troco_filial fst on
	                    fst.cd_integra_super_troco = ist.cd_integra_super_troco
                    where
	                    ist.status = 1 and 
	                    ist.flag_habilitado = 1 and 
	                    fst.cd_filial = {0}
                        ", codigoFilial);

                if (_conexao.getReg(ref ds, strSQL, false) == true)
                {
                    DataRow dr = ds.Tables[0].Rows[0];

                    var url = new Url { UrlDeComunicacao = dr["url_comunicacao"].ToString() };

                    // The CNPJ is built from the global clsObjetos.Filial.cgc, not from the
                    // codigoFilial argument: it is "0" followed by what clsFuncoes.LimpaNumeros
                    // returns for that value.
                    var cnpj = $"0{clsFuncoes.LimpaNumeros(clsObjetos.Filial.cgc)}";

                    // codigo_integracao fills both SuperTrocoCodigoIntegracao and
                    // SuperTrocoCodigoConfiguracao. MID comes from ObterToken on the same
                    // connection, so it can be null when the authentication table is empty or that
                    // read fails.
                    IntegracaoModel integralModel = new IntegracaoModel
                    {
                        SuperTrocoAlertaCancelamento = dr["alerta_cancelamento"].ToBool(),
                        SuperTrocoCodigoIntegracao = dr["codigo_integracao"].ToLong(),
                        SuperTrocoCodigoFornecedor = dr["cd_forn_super_troco"].ToLong(),
                        SuperTrocoHabilitado = dr["flag_habilitado"].ToBool(),
                        SuperTrocoComTroco = dr["operacao_troco"].ToBool(),
                        SuperTrocoComOutrosMeiosDePagamentos = dr["operacao_outros_meios_pgto"].ToBool(),
                        SuperTrocoCodigoConfiguracao = dr["codigo_integracao"].ToLong(),
                        SuperTrocoTimeout = dr["timeout_comunicacao"].ToLong(),
                        UrlDeComunicacao = url,
                        CNPJ = cnpj,
                        PinControle = dr["pin_controle_super_troco"].ToString(),
                        Usuario = dr["usuario_super_troco"].ToString(),
                        Senha = dr["senha_super_troco"].ToString(),
                        SuperTrocoOfertaPinPad = dr["oferta_pinpad"].ToBool(),
                        MID = ObterToken()
                    };
                    // Runs after the initializer, so Token is read from the finished model. The
                    // value goes into the static Autorizacao.BasicAuth, where it outlives this
                    // call and is overwritten on each successful lookup.
                    Autorizacao.BasicAuth = integralModel.Token;

                    return integralModel;
                }

                return null;
            }
            catch (Exception)
            {
                clsFuncoes.LogSistema($@"Falha ao tentar verificar se a filial possui integracao com o Super Troco.", false, false);
                return null;
            }
        }

        /// <summary>
        /// Returns the cgc of the prc_filial row for the given branch. An empty string means either
        /// no row or a failed query.
        /// </summary>
        public string ObterCPFIntegracaoComSuperTroco(int codigoFilial)
        {
            StringBuilder strSQL = new StringBuilder();
            DataSet ds = new DataSet();

            try
            {
                strSQL.AppendFormat(@"
                    select 
                        cgc 
                    from 
                        prc_filial 
                    where cd_filial = {0}
                        ", codigoFilial);

                if (_conexao.getReg(ref ds, strSQL, false) == true)
                {
                    DataRow dr = ds.Tables[0].Rows[0];

                    return dr["cgc"].ToString();
                }

                return string.Empty;
            }
            catch (Exception)
            {
                clsFuncoes.LogSistema($@"Falha ao ao buscar o CNPJ da filial para uso nos processos do Super Troco.", false, false);
                return string.Empty;
            }
        }

        /// <summary>
        /// Inserts one pdv_cupom_nao_fiscal_super_troco row from the model and returns whether
        /// ExecutaSQL reported success. A null model returns false without logging.
        /// </summary>
        public bool SalvaSuperTroco(SuperTrocoModel superTrocoModel)
        {
            if (superTrocoModel is null) return false;
            try
            {
                StringBuilder strSQL = new StringBuilder();
                // Only the sale receipt has its store-copy separator replaced by <CORTE> before
                // saving; the cancellation receipt is stored as given. If CupomImpressao is null,
                // Replace throws, and the catch turns that into a logged false.
                superTrocoModel.CupomImpressao = superTrocoModel.CupomImpressao.Replace("#------------ via lojista ------------", "<CORTE>");
                // The four text columns pass through EscapaAspas because they are written inside
                // quotes. nr_ecf starts as '0' and is later set by AtualizaNumeroCupomFiscalSefaz.
                strSQL.AppendFormat(@"
                    insert into pdv_cupom_nao_fiscal_super_troco 
                        (
                            cd_emp, 
                            cd_filial,
                            cd_ctr, 
                            cd_cx, 
                            cd_forn,
                            cd_integra_super_troco,
                            cd_vd,
                            cupom_imp,
                            nsu_pdv,
                            nsu_pdv_cancela,
                            cupom_imp_cancela,
                            nr_ecf
                        )
                    values 
                        (
                            {0},
                            {1},
                            {2},
                            {3},
                            {4},
                            {5},
                            {6},
                            '{7}',
                            '{8}',
                            '{9}',
                            '{10}',
                            '{11}'
                        )", superTrocoModel.CodigoEmpresa, superTrocoModel.CodigoFilial, superTrocoModel.CodigoContador,
                        superTrocoModel.CodigoCaixa, superTrocoModel.CodigoFornecedor, superTrocoModel.CodigoIntegracao,
                        superTrocoModel.CodigoVenda, EscapaAspas(superTrocoModel.CupomImpressao), EscapaAspas(superTrocoModel.NsuPdv),
                    EscapaAspas(superTrocoModel.NsuPdvCancelamento), EscapaAspas(superTrocoModel.CupomImpressaoCancelamento), 0);

                if (!_conexao.ExecutaSQL(strSQL))
                {
                    clsFuncoes.LogSistema($@"Não foi possivel Salvar os dados de SuperTroco.", false, false);
                    return false;
                }

                return true;
            }
            catch (Exception)
            {
                clsFuncoes.LogSistema($@"Falha ao tentar salvar dados do SuperTroco", false, false);
                return false;
            }
        }

        /// <summary>
        /// Returns a model holding only CupomImpressao for the sale's record whose coupon has
        /// st_cupom = 0; all other fields keep their defaults. The sale code is written quoted
        /// here, unlike the other sale lookups. It returns null on no row or failure.
        /// </summary>
        public SuperTrocoModel ObterCupomImpressaoSuperTroco(long codigoVenda)
        {
            StringBuilder strSQL = new StringBuilder();
            DataSet ds = new DataSet();

            try
            {
                strSQL.AppendFormat(@"
                    select 
                        cupom_imp
                    from 
                        pdv_cupom_nao_fiscal_super_troco
                    inner join pdv_cupom_nao_fiscal on pdv_cupom_nao_fiscal_super_troco.cd_emp = pdv_cupom_nao_fiscal.cd_emp 
                                and pdv_cupom_nao_fiscal_super_troco.cd_filial = pdv_cupom_nao_fiscal.cd_filial
                                and pdv_cupom_nao_fiscal_super_troco.cd_cx = pdv_cupom_nao_fiscal.cd_cx
                                and pdv_cupom_nao_fiscal_super_troco.cd_ctr = pdv_cupom_nao_fiscal.cd_ctr
                    where pdv_cupom_nao_fiscal_super_troco.cd_vd = '{0}' and pdv_cupom_nao_fiscal.st_cupom = 0
                        ", codigoVenda);

                if (_conexao.getReg(ref ds, strSQL, false) == true)
                {
                    DataRow dr = ds.Tables[0].Rows[0];

                    SuperTrocoModel superTrocoModel = new SuperTrocoModel
                    {
                        CupomImpressao =  dr["cupom_imp"].ToString()
                    };

                    return superTrocoModel;

                }
                return null;
            }
            catch (Exception)
            {
                clsFuncoes.LogSistema($@"Falha ao tentar buscar o cupom de impressão do SuperTroco.", false, false);
                return null;
            }
        }

        /// <summary>
        /// Returns the mid of the first row in glb_integra_super_troco_autentica. Unlike
        /// ObterCPFIntegracaoComSuperTroco, it returns null rather than an empty string when there
        /// is no row or the read fails; a DBNull mid comes back as "".
        /// </summary>
        public string ObterToken()
        {
            StringBuilder strSQL = new StringBuilder();
            DataSet ds = new DataSet();

            try
            {
                strSQL.AppendFormat(@"
                    select
	                    mid,
                        dt_hr_expira
                    from
	                    glb_integra_super_troco_autentica ist
                        limit 1
                        ");

                if (_conexao.getReg(ref ds, strSQL, false) == true)
                {
                    DataRow dr = ds.Tables[0].Rows[0];

                    string mid = dr["mid"].ToString();

                    return mid;
                }

                return null;
            }
            catch (Exception)
            {
                clsFuncoes.LogSistema($@"Falha ao tentar verificar se a filial possui integracao com o Super Troco.", false, false);
                return null;
            }
        }

        /// <summary>
        /// Stores a new MID and expiry time. All three inputs must be non-empty; otherwise the user
        /// gets a clsFuncoes.Critica message, the event is logged and the result is false. The date
        /// and time texts are first reshaped by the DataFunction helpers into one string, then
        /// parsed, then written back in yyyy-MM-dd HH:mm:ss form.
        /// </summary>
        public bool AtualizaToken(string MID, string data, string hora)
        {
            if (string.IsNullOrEmpty(data) || string.IsNullOrEmpty(hora) || string.IsNullOrEmpty(MID))
            {
                var msgCritica = "O token que recebemos do SuperTroco apresenta problemas.";
                clsFuncoes.Critica(msgCritica);
                clsFuncoes.LogSistema(msgCritica, false, false);
                return false;
            }

            var data_hora_sem_formatar = $@"{DataFunction.FormataDataTextoComHifens(data)} {DataFunction.FormataHoraTextoComDoisPontos(hora)}";

            try
            {
                // DateTime.TryParse uses the current culture, so the reshaped text has to be
                // readable in that culture. A failure raises a Critica message and returns false
                // without touching the table.
                if (!DateTime.TryParse(data_hora_sem_formatar, out DateTime data_hora_com_t))
                {
                    var msgCritica = $@"Falha ao tentar formatar as datas do token do SuperTroco.";
                    clsFuncoes.Critica(msgCritica);
                    clsFuncoes.LogSistema(msgCritica, false, false);
                    return false;
                }
                var data_com_formatacao = data_hora_com_t.FormatarData("yyyy-MM-dd HH:mm:ss");

                StringBuilder strSQL = new StringBuilder();
                DataSet ds = new DataSet();

                // The update has no where clause, so it rewrites every row of the authentication
                // table. The readers above take whichever row comes first.
                strSQL.AppendFormat(@"
                        update 
                            glb_integra_super_troco_autentica 
                        set 
                            mid = '{0}',
	                        dt_hr_expira = '{1}'
                        ", EscapaAspas(MID), data_com_formatacao);

                // Update's return value is not checked. Any non-throwing path sets the in-memory
                // clsObjetos.SuperTrocoIntegracao.MID and returns true, so the cached MID can
                // change even if no row was written.
                _conexao.Update(strSQL);
                clsObjetos.SuperTrocoIntegracao.MID = MID;
                return true;
            }
            catch (Exception)
            {
                clsFuncoes.LogSistema($@"Falha ao tentar atualizar token do SuperTroco", false, false);
                return false;
            }
        }

        /// <summary>
        /// Same validation and date handling as AtualizaToken, but it inserts a new authentication
        /// row instead of rewriting the existing ones. The result depends on ExecutaSQL. The
        /// in-memory MID in clsObjetos is not updated here.
        /// </summary>
        public bool AdicionaToken(string MID, string data, string hora)
        {
            if (string.IsNullOrEmpty(data) || string.IsNullOrEmpty(hora) || string.IsNullOrEmpty(MID))
            {
                var msgCritica = "O token que recebemos do SuperTroco apresenta problemas. e não pôde ser inserido.";
                clsFuncoes.Critica(msgCritica);
                clsFuncoes.LogSistema(msgCritica, false, false);
                return false;
            }

            var data_hora_sem_formatar = $@"{DataFunction.FormataDataTextoComHifens(data)} {DataFunction.FormataHoraTextoComDoisPontos(hora)}";

            try
            {
                if (!DateTime.TryParse(data_hora_sem_formatar, out DateTime data_hora_com_t))
                {
                    var msgCritica = $@"Falha ao tentar formatar as datas do token do SuperTroco.";
                    clsFuncoes.Critica(msgCritica);
                    clsFuncoes.LogSistema(msgCritica, false, false);
                    return false;
                }
                var data_com_formatacao = data_hora_com_t.FormatarData("yyyy-MM-dd HH:mm:ss");

                StringBuilder strSQL = new StringBuilder();
                DataSet ds = new DataSet();

                strSQL.AppendFormat(@"
                        insert into 
                            glb_integra_super_troco_autentica 
                        (
                            mid,
                            dt_hr_expira
                        )
                        values 
                        (
                            '{0}',
	                        '{1}'
                        )
                        ", EscapaAspas(MID), data_com_formatacao);

                if (!_conexao.ExecutaSQL(strSQL))
                {
                    var msgCritica = $@"Falha ao tentar salvar token do SuperTroco.";
                    clsFuncoes.Critica(msgCritica);
                    clsFuncoes.LogSistema(msgCritica, false, false);
                    return false;
                }
                return true;
            }
            catch (Exception)
            {
                clsFuncoes.LogSistema($@"Falha ao tentar atualizar token do SuperTroco", false, false);
                return false;
            }
        }

        /// <summary>
        /// Runs the non-cancelled sale lookup and, when a record exists, fills in the coupon values
        /// through AtualizaSuperTrocoModel on the same model. Null from either step comes back as
        /// null.
        /// </summary>
        public SuperTrocoModel ConfirmacaoSuperTroco(long codigoVenda)
        {
            SuperTrocoModel superTrocoModel = this.VerificaSeVendaAtualPossuiSuperTroco(codigoVenda, false);
            if(superTrocoModel != null)
                return this.AtualizaSuperTrocoModel(superTrocoModel);
            else
                return null;
        }

        /// <summary>
        /// Writes the fiscal coupon number into nr_ecf of every SuperTroco row matching company,
        /// branch and sale. A zero number returns false at once. Otherwise it returns true whenever
        /// Update does not throw, since Update's result is not checked.
        /// </summary>
        public bool AtualizaNumeroCupomFiscalSefaz(long codigoEmpresa, long codigoFilial, long codigoVenda, long numeroCupomFiscalSefaz)
        {
            if (numeroCupomFiscalSefaz == 0) return false;
            try
            {
                StringBuilder strSQL = new StringBuilder();
                DataSet ds = new DataSet();

                strSQL.AppendFormat(@"
                    update 
                        pdv_cupom_nao_fiscal_super_troco 
                    set 
                        nr_ecf = {0}
                    where
                        cd_emp = {1} and
                        cd_filial = {2} and
                        cd_vd = {3}", numeroCupomFiscalSefaz, codigoEmpresa, codigoFilial, codigoVenda);
                _conexao.Update(strSQL);
                return true;
            }
            catch (Exception)
            {
                clsFuncoes.LogSistema($@"Falha ao tentar atualizar token do SuperTroco", false, false);
                return false;
            }
        }      

        /// <summary>
        /// Rewrites cupom_imp_cancela on every row of the sale, after escaping quotes. A sale code
        /// of 0 returns false. Any non-throwing run returns true whatever Update reports.
        /// </summary>
        public bool AtualizaCupomImpressaoCancelamento(long codigoVenda, string cupomImpressaoCancelamento)
        {
            if (codigoVenda == 0) return false;
            try
            {
                StringBuilder strSQL = new StringBuilder();
                DataSet ds = new DataSet();

                strSQL.AppendFormat(@"
                    update 
                        pdv_cupom_nao_fiscal_super_troco 
                    set 
                        cupom_imp_cancela = '{0}'
                    where
                        cd_vd = {1}", EscapaAspas(cupomImpressaoCancelamento), codigoVenda);
                _conexao.Update(strSQL);
                return true;
            }
            catch (Exception)
            {
                clsFuncoes.LogSistema($@"Falha ao tentar salvar o SuperTroco", false, false);
                return false;
            }
        }

        /// <summary>
        /// Same pattern as AtualizaCupomImpressaoCancelamento, but for nsu_pdv_cancela.
        /// </summary>
        public bool AtualizaNsuPdvCancelamento(long codigoVenda, string nsuPdvCancelamento)
        {
            if (codigoVenda == 0) return false;
            try
            {
                StringBuilder strSQL = new StringBuilder();
                DataSet ds = new DataSet();

                strSQL.AppendFormat(@"
                    update 
                        pdv_cupom_nao_fiscal_super_troco 
                    set 
                        nsu_pdv_cancela = '{0}'
                    where
                        cd_vd = {1}", EscapaAspas(nsuPdvCancelamento), codigoVenda);
                _conexao.Update(strSQL);
                return true;
            }
            catch (Exception)
            {
                clsFuncoes.LogSistema($@"Falha ao tentar salvar o SuperTroco", false, false);
                return false;
            }
        }

        /// <summary>
        /// Returns the cancellation receipt of the sale's first record. A sale code of 0 gives an
        /// empty string, no row or a failure gives null, and a DBNull column gives "".
        /// </summary>
        public string ObterCupomImpressaoCancelamento(long codigoVenda)
        {
            if (codigoVenda == 0) return string.Empty;
            StringBuilder strSQL = new StringBuilder();
            DataSet ds = new DataSet();
            try
            {
                strSQL.AppendFormat(@"
                    select
                        cupom_imp_cancela 
                   from
                       pdv_cupom_nao_fiscal_super_troco
                   where 
                        cd_vd = {0}
                   limit 1
                        ", codigoVenda);

                if (_conexao.getReg(ref ds, strSQL, false) == true)
                {
                    DataRow dr = ds.Tables[0].Rows[0];

                    string cupomImpressaoCancelamento = dr["cupom_imp_cancela"].ToString();

                    return cupomImpressaoCancelamento;
                }

                return null;
            }
            catch (Exception)
            {
                clsFuncoes.LogSistema($@"Falha ao buscar cupom de cancelamento do SuperTroco.", false, false);
                return null;
            }
        }

        /// <summary>
        /// Run at system start. It cancels at most one pending SuperTroco transaction, the first
        /// one VerificaCupomNaoFiscalAbertoSuperTroco finds. Each early return below (nothing
        /// pending, deadline passed, reply not approved, record not found, empty receipt, failed
        /// print) leaves the method before ResetaVariaveisSuperTroco runs.
        /// </summary>
        public void CancelaSuperTrocoPendentesAberturaSistema()
        {
            SuperTroco superTrocoPersistencia = new SuperTroco(clsObjetos.CN3);
            SuperTrocoModel superTrocoModel = superTrocoPersistencia.VerificaCupomNaoFiscalAbertoSuperTroco();

            if (superTrocoModel is null) return;

            SuperTrocoModel model = new SuperTrocoModel();

            // Adds ValorCupom, ValorDinheiro and HoraCupom, which the deadline check and the
            // cancellation amount need. The new SuperTrocoModel from the line above is replaced by
            // this result.
            model = superTrocoPersistencia.AtualizaSuperTrocoModel(superTrocoModel);

            // A coupon older than 24 hours is left alone. For example, a coupon from 08:00 the day
            // before, checked at 09:00, is 25 hours old, so the method logs and stops.
            if ((DateTime.Now - model.HoraCupom).TotalHours > 24)
            {
                clsFuncoes.LogSistema($@"O prazo para cancelamento do SuperTroco está vencido.", false, false);
                return;
            }

            // The MID, CNPJ, PIN and URL come from the global clsObjetos.SuperTrocoIntegracao, so
            // they must already be loaded, for example by
            // VerificaSeFilialPossuiIntegracaoComSuperTroco, before this runs.
            var MID = clsObjetos.SuperTrocoIntegracao.MID;
            var CNPJ = clsObjetos.SuperTrocoIntegracao.CNPJ;
            var nrCaixa = clsObjetos.intNrCaixa.ToString();            
            long codigoUsuario = MovimentoCaixa.lngCdUsu;
            var PIN_CONTROLE = clsObjetos.SuperTrocoIntegracao.PinControle;
            var operacao = Operacao.CUPOMFISCAL;

            // The coupon value is sent as an integer count of hundredths, so 12.50 becomes 1250.
            var valorCupom = (model.ValorCupom * 100).ToInt32();
            var cancelamento = Mock.GetCancelamentoModel(MID, valorCupom.ToString(), model.NsuPdv, model.NsuPdv, operacao, Revogacao.CANCELAMENTO, PIN_CONTROLE, CNPJ, nrCaixa);
            var url = clsObjetos.SuperTrocoIntegracao.UrlDeComunicacao.Uri;
            var endPoint = clsObjetos.SuperTrocoIntegracao.UrlDeComunicacao.EndPoint;
            // .Result blocks this thread until the HTTP call ends; 30 is passed as the call's
            // timeout argument.
            var response = SuperTrocoHttp.CancelamentoToModel(cancelamento, url, endPoint, 30).Result;

            // Only the exact reply text TRANSACAO APROVADA counts as approval. Any other reply is
            // logged, and nothing is stored or printed.
            if (response.Platinum.SuperTroco.DesResposta != "TRANSACAO APROVADA")
            {
                clsFuncoes.LogSistema($@"Cancelamento do SuperTroco não aprovado: mensagem: " + response.Platinum.SuperTroco.DesResposta, false, false);
                return;
            }
            // The cancellation receipt and NSU from the reply are saved against the pending
            // record's sale code before the coupon is cancelled, so they stay stored even if the
            // later steps fail.
            superTrocoPersistencia.AtualizaCupomImpressaoCancelamento(superTrocoModel.CodigoVenda, response.Platinum.SuperTroco.CupomImp);
            superTrocoPersistencia.AtualizaNsuPdvCancelamento(superTrocoModel.CodigoVenda, response.Platinum.SuperTroco.NsuPdvCancela);
            //Meio de pagamentos
            SuperTrocoCupomNaoFiscal superTrocoCupomNaoFiscal = new SuperTrocoCupomNaoFiscal(clsObjetos.CN3);
            // Company, branch and cash register come from the globals, while the counter comes
            // from the pending record, which ties the cancellation to that specific coupon.
            superTrocoCupomNaoFiscal.CancelaCupomNaoFiscal(clsObjetos.intCdEmp, clsObjetos.intCdFilial, clsObjetos.intNrCaixa, superTrocoModel.CodigoContador);

            clsFuncoes.LogSistema($@"Método EmiteComprovanteCancelamentoSuperTroco###", false, false);
            try
            {
                // The record is read again, this time on clsObjetos.CN, to get the stored
                // cancellation receipt. With the flag set, only coupons whose st_cupom is 2 are
                // searched, and the highest counter wins.
                superTrocoPersistencia = new SuperTroco(clsObjetos.CN);
                superTrocoModel = superTrocoPersistencia.VerificaSeVendaAtualPossuiSuperTroco(superTrocoModel.CodigoVenda, true);

                if (superTrocoModel is null) return;

                // A receipt missing from the database arrives here as "" because DBNull converts
                // to an empty string, so this check also covers that case.
                if (superTrocoModel.CupomImpressaoCancelamento == string.Empty)
                {
                    clsFuncoes.LogSistema($@"Cupom de cancelamento do SuperTroco em branco.", false, false);
                    return;
                }

                // Splitting on the store-copy separator with StringSplitOptions.None keeps empty
                // pieces. For example, A<separator>B gives two copies, A and B, and text with no
                // separator gives a single copy.
                List<string> vias = superTrocoModel.CupomImpressaoCancelamento.Split(new[] { "#------------ via lojista ------------" }, StringSplitOptions.None).ToList();

                foreach (string via in vias)
                {
                    List<Fragmento> fragmentos = ComprovanteFunction.TrataComprovanteSuperTroco(via);
                    StringBuilder textoImpressao = new StringBuilder();

                    foreach (Fragmento fragmento in fragmentos)
                    {
                        // The first fragment loses its first character and gets a leading space,
                        // so Xabc prints as " abc" and an empty text prints as a single space.
                        // Every other fragment is printed as is, each on its own line.
                        if (ReferenceEquals(fragmento, fragmentos[0]))
                        {
                            if (fragmento.Texto.Length > 0)
                                fragmento.Texto = fragmento.Texto.Remove(0, 1);

                            fragmento.Texto = " " + fragmento.Texto;
                        }
                        textoImpressao.Append(fragmento.Texto);
                        textoImpressao.AppendLine();
                    }

                    // If a copy fails to print, the method returns at once. No further copies are
                    // printed, no paper cut is made, and the SuperTroco state is not reset.
                    if (!clsObjetos.iECNF.ImprimeTexto(textoImpressao.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Left, 0, false, false))
                        return;

                    // A partial paper cut follows each printed copy, so every copy comes out as
                    // its own slip.
                    clsObjetos.iECNF.AcionaCortePapel(enumImpTpCortePapel.TpCorteParcial);
                }
            }
            catch (Exception ex)
            {
                // A print exception is shown to the user, and execution then continues to the
                // reset below.
                clsFuncoes.Critica("Erro ao imprimir comprovante de cancelamento do Super Troco.\nErro: " + ex.Message);
            }

            // Reached only after all copies printed or after a caught exception; it clears the
            // SuperTroco state held in clsObjetos.
            clsObjetos.ResetaVariaveisSuperTroco();
        }
    }
}
