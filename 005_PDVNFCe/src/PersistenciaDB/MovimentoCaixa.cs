using System;
using System.Data;
using System.Text;
using Npgsql;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Conexao;
using PDVNFCe.Objetos;

namespace PDVNFCe.PersistenciaDB
{
    /// <summary>
    /// Movimento do operador no caixa (PDV_MOV_DIARIO_OPERADOR) e numeração de NFC-e. Os dados
    /// do movimento aberto ficam nos estáticos, lidos por todo o PDV.
    /// </summary>
    public class MovimentoCaixa
    {
        #region :: Atributos ::

        /// <summary>
        /// Instance methods use the connection given to the constructor; the static methods use
        /// clsObjetos.CN instead.
        /// </summary>
        private readonly clsDBConexao _CnDB;

        #endregion

        #region :: Propriedades ::

        /// <summary>
        /// These statics are set only by AbrirMovimentoOperador and hold the current movement.
        /// Other code reads them, for example the seller on the RPS, the cd_mov filter of
        /// RetornaValorDinheiroEmCaixa and cd_usu in the summary map. Until a movement is opened,
        /// lngCdMovimento is 0.
        /// </summary>
        public static long lngCdUsu { get; set; }
        public static long lngCdMovimento { get; set; }
        public static string sDtMovimento { get; set; } = string.Empty;
        public static string sNomeOperador { get; set; } = string.Empty;

        internal PDV_MOV_DIARIO_OPERADOR DadosMovOperador { get; set; }
        internal EST_NFCE_NR DadosNFCeNr { get; set; }
        internal PRC_FILIAL_SRV_ORC DadosWSOrc { get; set; }
        internal PRC_FILIAL_SRV_TELE DadosWSTele { get; set; }

        #endregion

        public MovimentoCaixa(clsDBConexao CnDB)
        {
            this._CnDB = CnDB;
        }

        #region :: Métodos ::

        /// <summary>
        /// Grava o movimento em DadosMovOperador com o próximo cd_mov do caixa e o torna o
        /// movimento corrente.
        /// </summary>
        public bool AbrirMovimentoOperador()
        {
            try
            {
                double dblCdMov = 0;
                // cd_mov is numbered per company, branch and register, so each register keeps its
                // own sequence.
                string strCrit = "cd_emp = " + DadosMovOperador.cd_emp.ToString() +
                                 " AND cd_filial = " + DadosMovOperador.cd_filial.ToString() +
                                 " AND cd_cx = " + DadosMovOperador.cd_cx.ToString();

                _CnDB.generateNextID(ref dblCdMov, "pdv_mov_diario_operador", "cd_mov", strCrit);
                // A 0 from generateNextID becomes 1, so the first movement of a register is number
                // 1.
                DadosMovOperador.cd_mov = dblCdMov == 0 ? 1 : dblCdMov.ToLong();

                // The statics change only after the insert succeeds, so a failed opening leaves
                // the previous movement current.
                if (!_CnDB.InsertClass(DadosMovOperador, false))
                    return false;

                lngCdMovimento = DadosMovOperador.cd_mov;
                lngCdUsu = DadosMovOperador.cd_oper;
                sDtMovimento = DadosMovOperador.dt_mov.FormatarData("dd/MM/yyyy");
                sNomeOperador = new Usuario(_CnDB).GetNomeOperador(lngCdUsu);
                return true;
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro em AbrirMovimentoOperador: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Grava a abertura do dia (PDV_MOV_CX) do caixa quando a data ainda não foi aberta.
        /// </summary>
        public bool AbrirDia(DateTime dtDia)
        {
            try
            {
                DataSet ds = new DataSet();
                StringBuilder strSql = new StringBuilder();
                // Looks for an opening-of-day row of this register for the same date.
                strSql.Append(" SELECT cd_ctr FROM pdv_mov_cx WHERE cd_emp = @cd_emp AND cd_filial = @cd_filial");
                strSql.Append(" AND cd_cx = @cd_cx AND tp_mov = @tp_mov AND dt_mov = @dt_mov");
                NpgsqlParameter[] parametros =
                {
                    new NpgsqlParameter("cd_emp", clsObjetos.intCdEmp),
                    new NpgsqlParameter("cd_filial", clsObjetos.intCdFilial),
                    new NpgsqlParameter("cd_cx", clsObjetos.intNrCaixa),
                    new NpgsqlParameter("tp_mov", (int)enumTpMovimentacaoCaixa.TpMovAberturaDoDia),
                    new NpgsqlParameter("dt_mov", NpgsqlTypes.NpgsqlDbType.Date) { Value = dtDia.Date }
                };
                // An existing row returns true without inserting, so calling this twice for the
                // same day writes only one opening.
                if (_CnDB.getReg(ref ds, strSql, parametros, 1))
                    return true;

                PDV_MOV_CX objMovCx = new PDV_MOV_CX();
                objMovCx.cd_emp = clsObjetos.intCdEmp;
                objMovCx.cd_filial = clsObjetos.intCdFilial;
                objMovCx.cd_cx = clsObjetos.intNrCaixa;
                // dt_mov is stored without the time so the date lookup above matches it; hr_mov
                // keeps the actual time.
                objMovCx.dt_mov = dtDia.Date;
                objMovCx.hr_mov = DateTime.Now;
                objMovCx.tp_mov = enumTpMovimentacaoCaixa.TpMovAberturaDoDia;
                _CnDB.generateNextID(ref objMovCx);
                return _CnDB.InsertClass(objMovCx);
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro em AbrirDia: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Grava o próximo número de NFC-e da série em DadosNFCeNr.
        /// </summary>
        public bool AtualizaNumeroNFCe(bool booUpdate)
        {
            try
            {
                // booUpdate chooses between rewriting the existing number row of the series and
                // inserting its first row.
                if (booUpdate)
                    return _CnDB.UpdateClass(DadosNFCeNr);
                return _CnDB.InsertClass(DadosNFCeNr, false);
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro em AtualizaNumeroNFCe: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Grava o servidor escolhido (PRC_FILIAL_SRV_ORC/_TELE) com o seu estado; a busca seguinte
        /// ordena por offline, cd_srv.
        /// </summary>
        public bool AtualizaServidoresWSOrc<T>(T objServidor, bool booOffline) where T : class
        {
            try
            {
                // booOffline only adds a log line. The offline state must already be set on
                // objServidor, which is written as it is.
                if (booOffline)
                    clsFuncoes.LogSistema("Nenhum servidor " + typeof(T).Name + " respondeu; gravado como offline.");
                return _CnDB.UpdateClass(objServidor);
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro em AtualizaServidoresWSOrc: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Dinheiro em caixa do movimento corrente: abertura + dinheiro aplicado nas vendas +
        /// suprimentos e recebimentos em dinheiro - sangrias.
        /// </summary>
        public double RetornaValorDinheiroEmCaixa()
        {
            try
            {
                StringBuilder strSql = new StringBuilder();
                DataSet ds = new DataSet();
                // All three sums are limited to the current movement (lngCdMovimento), not to the
                // whole day.
                string strEmpCx = " cd_emp = " + clsObjetos.intCdEmp.ToString() +
                                  " AND cd_filial = " + clsObjetos.intCdFilial.ToString() +
                                  " AND cd_cx = " + clsObjetos.intNrCaixa.ToString() +
                                  " AND cd_mov = " + lngCdMovimento.ToString();

                strSql.Append(" SELECT");
                strSql.Append(" (SELECT COALESCE(SUM(vl_abert), 0) FROM pdv_mov_diario_operador WHERE" + strEmpCx + ") AS vl_abert,");
                strSql.Append(" (SELECT COALESCE(SUM(vlr_dinh), 0) FROM pdv_vd WHERE" + strEmpCx);
                strSql.Append("   AND st_vd = " + ((int)enumStVd.stNormal).ToString() + ") AS vl_vendas,");
                // Cash withdrawals (sangria) subtract; every other normal non-fiscal coupon adds
                // its cash. Example: opening 100.00, cash sales 250.40, supply 50.00, withdrawal
                // 80.00 gives 320.40.
                strSql.Append(" (SELECT COALESCE(SUM(CASE WHEN tp_cupom_nao_fiscal = " + ((int)enumTpCupomNaoFiscal.TpCupomSangriaCaixa).ToString());
                strSql.Append("   THEN -vlr_dinh ELSE vlr_dinh END), 0) FROM pdv_cupom_nao_fiscal WHERE" + strEmpCx + " AND st_cupom = " + ((int)enumStCupomNaoFiscal.stNormal).ToString() + ") AS vl_cnf");

                // A failed query returns 0, which looks the same as an empty drawer.
                if (!_CnDB.getReg(ref ds, strSql, 1))
                    return 0;

                DataRow dr = ds.Tables[0].Rows[0];
                // Rounded to 2 decimals so the double sum doesn't carry cents of floating residue.
                return Math.Round(dr["vl_abert"].ToDouble() + dr["vl_vendas"].ToDouble() + dr["vl_cnf"].ToDouble(), 2);
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro em RetornaValorDinheiroEmCaixa: " + ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// Data do último movimento de operador do caixa.
        /// </summary>
        public static bool ObtemDataUltimoMovimento(ref DateTime dtUltimoMovimento)
        {
            DataSet ds = new DataSet();
            StringBuilder strSql = new StringBuilder();

            strSql.Append(" SELECT MAX(dt_mov) AS dt_mov FROM pdv_mov_diario_operador");
            strSql.Append(" WHERE cd_emp = " + clsObjetos.intCdEmp.ToString());
            strSql.Append(" AND cd_filial = " + clsObjetos.intCdFilial.ToString());
            strSql.Append(" AND cd_cx = " + clsObjetos.intNrCaixa.ToString());

            // MAX returns one row with NULL when the register has no movement. That case returns
            // false and leaves dtUltimoMovimento untouched.
            if (!clsObjetos.CN.getReg(ref ds, strSql, 1) || ds.Tables[0].Rows[0]["dt_mov"] == DBNull.Value)
                return false;

            dtUltimoMovimento = ds.Tables[0].Rows[0]["dt_mov"].ToDate();
            return true;
        }

        /// <summary>
        /// Grava o mapa resumo (PDV_CONSLD_VD) do caixa com as vendas e recebimentos da data.
        /// </summary>
        public static void GravaMapaResumo(DateTime dtMovimento)
        {
            DataSet ds = new DataSet();
            StringBuilder strSql = new StringBuilder();
            // Criteria are per register and date, independent of the current movement.
            string strCrit = " cd_emp = " + clsObjetos.intCdEmp.ToString() +
                             " AND cd_filial = " + clsObjetos.intCdFilial.ToString() +
                             " AND cd_cx = " + clsObjetos.intNrCaixa.ToString();

            // A SELECT made only of scalar subqueries always yields exactly one row, which is why
            // Rows[0] is read directly below.
            strSql.Append(" SELECT");
            // The coupon number range covers every sale of the date except those still in
            // progress, while vlr_vd_liq below counts only normal sales.
            strSql.Append(" (SELECT COALESCE(MIN(cd_nf), 0) FROM pdv_vd WHERE" + strCrit + " AND dt_vd = " + dtMovimento.PreparaData() + " AND st_vd <> " + ((int)enumStVd.stEmAndamento).ToString() + ") AS nr_cupom_ini,");
            strSql.Append(" (SELECT COALESCE(MAX(cd_nf), 0) FROM pdv_vd WHERE" + strCrit + " AND dt_vd = " + dtMovimento.PreparaData() + " AND st_vd <> " + ((int)enumStVd.stEmAndamento).ToString() + ") AS nr_cupom_fim,");
            strSql.Append(" (SELECT COALESCE(SUM(vlr_liq_vd), 0) FROM pdv_vd WHERE" + strCrit + " AND dt_vd = " + dtMovimento.PreparaData() + " AND st_vd = " + ((int)enumStVd.stNormal).ToString() + ") AS vlr_vd_liq,");
            strSql.Append(" (SELECT COALESCE(SUM(vlr_to_cupom), 0) FROM pdv_cupom_nao_fiscal WHERE" + strCrit + " AND dt_cupom = " + dtMovimento.PreparaData() + " AND st_cupom = " + ((int)enumStCupomNaoFiscal.stNormal).ToString());
            // vl_receb leaves out supplies, withdrawals and service receipts; service receipts are
            // totalled separately in vl_serv.
            strSql.Append("   AND tp_cupom_nao_fiscal NOT IN (" + ((int)enumTpCupomNaoFiscal.TpCupomSuprimentoCaixa).ToString() + "," + ((int)enumTpCupomNaoFiscal.TpCupomSangriaCaixa).ToString() + "," + ((int)enumTpCupomNaoFiscal.TpRecbtoServicos).ToString() + ")) AS vl_receb,");
            strSql.Append(" (SELECT COALESCE(SUM(vlr_to_cupom), 0) FROM pdv_cupom_nao_fiscal WHERE" + strCrit + " AND dt_cupom = " + dtMovimento.PreparaData() + " AND st_cupom = " + ((int)enumStCupomNaoFiscal.stNormal).ToString());
            strSql.Append("   AND tp_cupom_nao_fiscal = " + ((int)enumTpCupomNaoFiscal.TpRecbtoServicos).ToString() + ") AS vl_serv");

            clsObjetos.CN.getReg(ref ds, strSql, 1);
            DataRow dr = ds.Tables[0].Rows[0];

            PDV_CONSLD_VD objConsld = new PDV_CONSLD_VD();
            objConsld.cd_emp = clsObjetos.intCdEmp;
            objConsld.cd_filial = clsObjetos.intCdFilial;
            objConsld.cd_cx = clsObjetos.intNrCaixa;
            objConsld.dt_mov = dtMovimento.Date;
            objConsld.nr_cupom_ini = dr["nr_cupom_ini"].ToDouble();
            objConsld.nr_cupom_fim = dr["nr_cupom_fim"].ToDouble();
            objConsld.vlr_vd_liq = dr["vlr_vd_liq"].ToDouble();
            objConsld.vl_receb = dr["vl_receb"].ToDouble();
            objConsld.vl_serv = dr["vl_serv"].ToDouble();
            // The summary is stamped with the operator of the current movement.
            objConsld.cd_usu = lngCdUsu;
            objConsld.dt_cad = clsFuncoes.GetData().ToDate();
            objConsld.flag_consolidado = (int)enumFlagConsolidado.ProntoPraConsolidar;

            // A write failure is only shown to the operator; the method returns nothing the caller
            // could check.
            if (!clsObjetos.CN.UpdateOrInsertClass(objConsld, false))
                clsFuncoes.Critica("Falha ao gravar o mapa resumo.");
        }

        #endregion
    }
}
