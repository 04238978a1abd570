using System;
using System.Text;
using System.Data;
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;
using PDVNFCe.Conexao;
using PDVNFCe.Forms;
using PDVNFCe.ClassesBD;

namespace PDVNFCe.PersistenciaDB
{
    class Usuario : IDisposable
    {
        private clsDBConexao _CnDB;

        /// <summary>
        /// Get/Set
        /// </summary>
        public clsDBConexao CnDB
        {
            set { _CnDB = value; }
            get { return _CnDB; }
        }

        #region Declaração de Variaveis

        public GLB_AUTR_CONC DadosAutr;
        public bool _cancelar = false;
        public bool _autorizacao = false;
        private long _lngUsuarioAutorizacao;

        #endregion

        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="ConexaoDB">Conexão de banco de dados</param>
        public Usuario(clsDBConexao ConexaoDB)
        {
            _CnDB = ConexaoDB;
        }

        public bool Cancelar
        {
            set { _cancelar = value; }
            get { return _cancelar; }
        }

        public bool Autorizacao
        {
            set { _autorizacao = value; }
            get { return _autorizacao; }
        }

        public long UsuarioAutorizacao
        {
            get { return _lngUsuarioAutorizacao; }
        }

        /// <summary>
        /// Retorna informações da tabela de usuários
        /// </summary>
        /// <param name="dsRet">Retorno ds</param>
        /// <param name="dblCodigo">Codigo</param>
        /// <param name="sCampos">Campos a retornar</param>
        public bool Get(ref DataSet dsRet, double dblCodigo, string sCampos = "*")
        {
            if (_CnDB.getReg(ref dsRet, "glb_usu", sCampos, "cd_usu=" + dblCodigo.ToString(), "cd_usu", 0))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Retorna informações da tabela de usuários
        /// </summary>
        /// <param name="dsRet">Retorno ds</param>
        /// <param name="dblCodigo">Codigo</param>
        /// <param name="sCampos">Campos a retornar</param>
        public bool GetUsuarioFilial(ref DataSet dsRet, double dblCodigo, string sCampos = "*")
        {
            StringBuilder strSql = new StringBuilder();

            strSql.Append(" SELECT " + sCampos);
            strSql.Append(" FROM glb_usu");
            strSql.Append(" INNER JOIN glb_usu_filial");
            strSql.Append("     ON glb_usu.cd_usu = glb_usu_filial.cd_usu");
            strSql.Append(" WHERE glb_usu.cd_usu = " + dblCodigo.ToString());
            strSql.Append(" AND glb_usu_filial.cd_filial = " + clsObjetos.intCdFilial.ToString());
            strSql.Append(" ORDER BY glb_usu.cd_usu");

            if (_CnDB.getReg(ref dsRet, strSql, 1))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Retorna informações da tabela de usuários que tem a digital cadastrada
        /// </summary>
        /// <param name="dsRet">Retorno ds</param>
        /// <param name="sCampos">Campos a retornar</param>
        /// <param name="codigoCliente">Código do Cliente</param>
        /// <returns>bool</returns>
        public bool GetUsuarioFilialDigital(ref DataSet dsRet, string sCampos = "*", long codigoCliente = 0)
        {
            StringBuilder strSql = new StringBuilder();

            if (codigoCliente == 0)
            {
                if (clsParametros.TIPO_LEITOR_BIOMETRICO == enumFabricanteLeitorBiometrico.CIDBio)
                {
                    strSql.Append(" SELECT GLB_USU.cd_usu as codigoPessoa,glb_usu_biometria.biometria,GLB_USU.senha,GLB_USU.nm_usu ");
                    strSql.Append(" FROM GLB_USU INNER JOIN glb_usu_biometria ON GLB_USU.cd_usu = glb_usu_biometria.cd_usu");
                    strSql.Append(" WHERE not glb_usu_biometria.biometria is null and glb_usu_biometria.biometria <> '' ");
                    strSql.Append(" ORDER BY GLB_USU.cd_usu ");
                }
                else
                {
                    strSql.Append(" SELECT glb_usu.cd_usu as codigoPessoa,glb_usu.biometria,glb_usu.senha,glb_usu.nm_usu ");
                    strSql.Append(" FROM glb_usu");
                    strSql.Append(" INNER JOIN glb_usu_filial");
                    strSql.Append("     ON glb_usu.cd_usu = glb_usu_filial.cd_usu");
                    strSql.Append(" WHERE not glb_usu.biometria is null and glb_usu.biometria <> '' ");
                    strSql.Append(" AND glb_usu_filial.cd_filial = " + clsObjetos.intCdFilial.ToString());
                    strSql.Append(" ORDER BY glb_usu.cd_usu ");
                }
            }
            else
            {
                strSql.AppendFormat(@"SELECT 
                                          RC_CLI.CD_CLI as codigoPessoa,
                                          RC_CLI_BIOMETRIA.biometria,
                                          RC_CLI.SENHA,
                                          RC_CLI.NM_FANT
                                        FROM
                                          RC_CLI
                                          INNER JOIN RC_CLI_BIOMETRIA ON RC_CLI.CD_CLI = RC_CLI_BIOMETRIA.CD_CLI
                                          AND RC_CLI.CD_EMP = RC_CLI_BIOMETRIA.CD_EMP
                                        WHERE
                                          RC_CLI.CD_CLI = {0}", codigoCliente); 
            }
            
            if (_CnDB.getReg(ref dsRet, strSql, 1))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Retorna digitais de cliente
        /// </summary>
        /// <param name="dsRet">Retorno ds</param>
        /// <param name="codigoCliente">Codigo do Cliente</param>
        public bool GetDigitaisCliente(ref DataSet dsRet, long codigoCliente)
        {
            StringBuilder strSql = new StringBuilder();

            strSql.AppendFormat(@"SELECT DISTINCT
                                coalesce(RC_CLI_BIOMETRIA.MAO_BIOMETRIA, '') MAO,
                                coalesce(RC_CLI_BIOMETRIA.DEDO_BIOMETRIA, '') DEDO
                                FROM
                                RC_CLI
                                INNER JOIN RC_CLI_BIOMETRIA ON RC_CLI.CD_CLI = RC_CLI_BIOMETRIA.CD_CLI
                                AND RC_CLI.CD_EMP = RC_CLI_BIOMETRIA.CD_EMP
                                WHERE
                                MAO_BIOMETRIA <> '' AND DEDO_BIOMETRIA <> '' AND RC_CLI.CD_CLI = {0}", codigoCliente);

            if (_CnDB.getReg(ref dsRet, strSql, 1))
            {
                return true;
            }

            return false;

        }

        public static bool identificacaoClienteCadastrada(long codigoCliente, enumTipoIdentificacaoCliUsu tipoIdentificacao, long codigoConvenio)
        {
            if (clsParametros.TP_CAPTURA_SENHA_CONV != (int)enumTipoEntradaSenhaConv.leitorBiometrico
                && tipoIdentificacao == enumTipoIdentificacaoCliUsu.biometria)
            {
                return false;
            }

            StringBuilder strSql = new StringBuilder();
            DataSet retorno = new DataSet();

            if (codigoConvenio > 0)
            {

                if (tipoIdentificacao == enumTipoIdentificacaoCliUsu.senha)
                {
                    strSql.AppendFormat(@"SELECT
                                            CASE                                            
                                                WHEN SENHA IS NOT NULL
                                                    AND SENHA != ''
                                                    AND (COALESCE(exige_senha_compra, 0) = 1 OR COALESCE(flag_requer_senha, 0) = 1)
                                                THEN 1
                                            
                                                WHEN ((COALESCE(exige_senha_compra, 0) = 0)
                                                    OR (exige_senha_compra is null))
                                                    AND 
                                                     ((COALESCE(flag_requer_senha, 0) = 0)
                                                    OR (flag_requer_senha is null))
                                                THEN 1

                                                ELSE 0
                                            END AS identificacaoValida
                                        FROM v_pdv_vd_rc_cli_conv
                                        WHERE cd_cli = {0}
                                              AND cd_conv = {1}", codigoCliente, codigoConvenio);
                }
                else if (tipoIdentificacao == enumTipoIdentificacaoCliUsu.biometria)
                {
                    strSql.AppendFormat(@"SELECT
                                        CASE
                                            WHEN RC_CLI_BIOMETRIA.biometria IS NOT NULL
                                                AND RC_CLI_BIOMETRIA.biometria != ''
                                                AND (COALESCE(exige_senha_compra, 0) = 1 OR COALESCE(flag_requer_senha, 0) = 1)
                                            THEN 1

                                             WHEN ((COALESCE(exige_senha_compra, 0) = 0)
                                                    OR (exige_senha_compra is null))
                                                    AND 
                                                     ((COALESCE(flag_requer_senha, 0) = 0)
                                                    OR (flag_requer_senha is null))
                                             THEN 1

                                            ELSE 0
                                        END AS identificacaoValida
                                    FROM v_pdv_vd_rc_cli_conv
                                    LEFT JOIN RC_CLI_BIOMETRIA
                                        ON v_pdv_vd_rc_cli_conv.CD_CLI = RC_CLI_BIOMETRIA.CD_CLI
                                            AND v_pdv_vd_rc_cli_conv.CD_EMP = RC_CLI_BIOMETRIA.CD_EMP
                                    WHERE v_pdv_vd_rc_cli_conv.CD_CLI = {0}
                                             AND v_pdv_vd_rc_cli_conv.cd_conv = {1}", codigoCliente, codigoConvenio);
                }

            }
            else
            {
                
                if (tipoIdentificacao == enumTipoIdentificacaoCliUsu.senha)
                {
                    strSql.AppendFormat(@"SELECT
                                            CASE                                            
                                                WHEN RC_CLI.SENHA IS NOT NULL
                                                    AND RC_CLI.SENHA != ''
                                                    AND COALESCE(RC_CLI.exige_senha_compra, 0) = 1
                                                THEN 1
                                            
                                                WHEN (COALESCE(RC_CLI.exige_senha_compra, 0) = 0)
                                                    OR (RC_CLI.exige_senha_compra is null) 
                                                THEN 1

                                                ELSE 0
                                            END AS identificacaoValida
                                        FROM RC_CLI
                                        WHERE RC_CLI.CD_CLI = {0}", codigoCliente);
                }
                else if (tipoIdentificacao == enumTipoIdentificacaoCliUsu.biometria)
                {
                    strSql.AppendFormat(@"SELECT
                                            CASE
                                                WHEN RC_CLI_BIOMETRIA.biometria IS NOT NULL
                                                    AND RC_CLI_BIOMETRIA.biometria != ''
                                                    AND COALESCE(RC_CLI.exige_senha_compra, 0) = 1 
                                                THEN 1

                                                WHEN (COALESCE(RC_CLI.exige_senha_compra, 0) = 0)
                                                    OR (RC_CLI.exige_senha_compra is null) 
                                                THEN 1

                                                ELSE 0
                                            END AS identificacaoValida
                                        FROM RC_CLI
                                        LEFT JOIN RC_CLI_BIOMETRIA
                                            ON RC_CLI.CD_CLI = RC_CLI_BIOMETRIA.CD_CLI
                                                AND RC_CLI.CD_EMP = RC_CLI_BIOMETRIA.CD_EMP
                                        WHERE RC_CLI.CD_CLI = {0}", codigoCliente);
                }
            }

            if (clsObjetos.CN.getReg(ref retorno, strSql, 1))
            {
                bool dadoClienteJaCadastrado = Convert.ToBoolean(retorno.Tables[0].Rows[0]["identificacaoValida"].ToBool());
                return dadoClienteJaCadastrado;
            }
            else
            {
                return false;
            }
        }
        
        /// <summary>
        /// Retorna a senha de uma determinado usuario
        /// </summary>
        /// <param name="dblCdUsu">Codigo Usuario</param>
        /// <param name="strData">Data</param>
        /// <returns>string</returns>
        public string GetSenhaUsuario(double dblCdUsu, string strData = "")
        {
            DataSet dsRetUsu = new DataSet();

            if (dblCdUsu == 1)
            {
                DateTime dt;

                if (strData == "")
                    dt = Convert.ToDateTime(clsObjetos.CN.getDataDB());
                else
                    dt = Convert.ToDateTime(strData);

                string strAlfa;
                double dblVlrNumTempo = dt.ToOADate();
                double dblVlrNum, dblVlrNumPar;

                int intDiaAtual = dt.Day;
                int intMarAtual = dt.Month;
                int intMMAAtual = dt.Year;

                strAlfa = "0123456789abcdefghijklmnopqrstuvwyxz";
                dblVlrNum = dblVlrNumTempo + (intDiaAtual * intMarAtual);

                if (intDiaAtual % 2 == 0)
                {
                    dblVlrNumPar = ((intMMAAtual - intMarAtual).ToString() + intMarAtual.ToString() + intDiaAtual.ToString()).ToDouble();
                    strAlfa = strAlfa.strReverse();
                }
                else
                {
                    dblVlrNumPar = ((intMMAAtual - intDiaAtual).ToString() + intMarAtual.ToString() + intMMAAtual.ToString()).ToDouble();
                }

                if ((intDiaAtual + intMarAtual) <= strAlfa.Length)
                    strAlfa = strAlfa.Substring((intDiaAtual + intMarAtual) - 1, 1);
                else
                    strAlfa = string.Empty;

                if (intMarAtual % 2 == 0)
                {
                    return (Math.Abs(dblVlrNum - dblVlrNumPar)).ToString() + strAlfa;
                }
                else
                {
                    return strAlfa + (Math.Abs(dblVlrNum + dblVlrNumPar)).ToString();
                }
            }
            else
            {
                if (!Get(ref dsRetUsu, dblCdUsu, "senha"))
                    return "";

                return clsFuncoes.DeCrypt(dsRetUsu.Tables[0].Rows[0]["senha"].ToString());
            }
        }

        /// <summary>
        /// Pede autorização a todos os usuários vinculados ao grupo pré-definido
        /// </summary>
        /// <param name="lngCdUsu">Codigo do Usuario Logado</param>
        /// <param name="eCodProced">Código da Classe Autorza</param>
        /// <param name="booPedirAutr">Pede Autorização caso Usuario Logado não esteja no grupo</param>
        /// <param name="booSemprePedirAutr">Sempre Pede Autorização</param>
        /// <returns>bool</returns>
        public bool AutorizacaoUsuarios(long lngCdUsu, enumOutrosProcedimentos eCodProced, bool booPedirAutr, bool booSemprePedirAutr = false, bool booVerificaAutrLib = true)
        {
            StringBuilder strBusca = new StringBuilder();
            DataSet ds = new DataSet();
            Venda venda = new Venda(clsObjetos.CN);

            if (eCodProced.GetHashCode() == 0)
            {
                clsFuncoes.Advertencia("Informe o código de outros procedimentos.");
                return false;
            }

            if (booVerificaAutrLib && venda.VendaAberta(false))
            {
                if (venda.VerificaProcedimentoJaLiberado(eCodProced))
                {
                    return true;
                }
            }

            if (booSemprePedirAutr)
            {
                frmAutorizacao objAut = new frmAutorizacao(eCodProced);
                objAut.ShowDialog();
                _autorizacao = objAut.Autorizado;
                _cancelar = objAut._Cancelar;

                if (!objAut.Autorizado)
                    return false;

                if (!GravaAutorizacoesVenda(eCodProced, objAut.CodUsuario))
                {
                    clsFuncoes.Critica("Não foi possível gravar a autorização do procedimento.");
                    return false;
                }

                _lngUsuarioAutorizacao = objAut.CodUsuario;

                return true;
            }

            if (UsuarioTodosPrivilegios(lngCdUsu))
                return true;

            strBusca.Clear();

            ds = new DataSet();

            strBusca.Append(" SELECT glb_usu_grp.cd_grp");
            strBusca.Append(" FROM glb_usu_grp");
            strBusca.Append("     INNER JOIN glb_grp_usu_autr");
            strBusca.Append("     ON glb_usu_grp.cd_grp = glb_grp_usu_autr.cd_grp");
            strBusca.Append(" WHERE glb_usu_grp.cd_usu = " + lngCdUsu.ToString());
            strBusca.Append(" AND glb_grp_usu_autr.cd_procd = " + eCodProced.GetHashCode().ToString());
            //=1 por enquanto, é o único TIPO de procedimento
            strBusca.Append(" AND glb_grp_usu_autr.tp_procd = 1");

            if (!_CnDB.getReg(ref ds, strBusca, 1))
            {
                clsFuncoes.Advertencia("Usuário não autorizado.");

                if (booPedirAutr)
                {
                    frmAutorizacao objAut = new frmAutorizacao(eCodProced);
                    objAut.ShowDialog();
                    _autorizacao = objAut.Autorizado;
                    _cancelar = objAut._Cancelar;

                    if (!objAut.Autorizado)
                        return false;

                    _lngUsuarioAutorizacao = objAut.CodUsuario;

                    return true;
                }

                return false;
            }

            if (booPedirAutr)
            {
                if (!GravaAutorizacoesVenda(eCodProced, lngCdUsu))
                {
                    clsFuncoes.Critica("Não foi possível gravar a autorização do procedimento.");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Grava autorizações
        /// </summary>
        /// <param name="eOutrProcd">Codigo Outros Procedimento</param>
        /// <param name="lngUsuAutr">Codigo Usuario</param>
        public bool GravaAutorizacoesVenda(enumOutrosProcedimentos eOutrProcd, long lngUsuAutr)
        {
            Venda venda = new Venda(_CnDB);

            if (!venda.VendaAberta(false))
                return true;
            if (!venda.VendaAbertaExiste())
                return true;

            PDV_VD_GLB_PROCD_OUTR_LIB objDados = new PDV_VD_GLB_PROCD_OUTR_LIB();
            objDados.cd_emp = clsObjetos.intCdEmp;
            objDados.cd_filial = clsObjetos.intCdFilial;
            objDados.cd_vd = Venda.lngCdVd;
            objDados.cd_outr_procd = eOutrProcd.GetHashCode();

            //Verifica se já foi lançado essa liberação
            if (_CnDB.getReg<PDV_VD_GLB_PROCD_OUTR_LIB>(ref objDados, 1))
                return true;

            objDados.cd_usu = lngUsuAutr;
            venda.DadosVendaProcd = (PDV_VD_GLB_PROCD_OUTR_LIB)objDados;

            if (!venda.GravaLiberacoesProcedimentoVenda())
                return false;

            return true;
        }

        /// <summary>
        /// Retorna Nome do Operador
        /// </summary>
        /// <param name="lngCdOperador">Código Operador</param>
        /// <returns>string</returns>
        public string GetNomeOperador(long lngCdOperador, int booGeraLog = 1)
        {
            StringBuilder strCon = new StringBuilder();
            DataSet ds = new DataSet();

            if (lngCdOperador == 0)
            {
                return string.Empty;
            }


            strCon.Append(" SELECT fp_func.pri_nm, glb_usu.sit");
            strCon.Append(" FROM glb_usu");
            strCon.Append(" INNER JOIN glb_usu_filial");
            strCon.Append("     ON glb_usu.cd_usu = glb_usu_filial.cd_usu");
            strCon.Append(" INNER JOIN fp_func");
            strCon.Append("     ON fp_func.cd_fun = glb_usu.cd_usu");
            strCon.Append(" WHERE glb_usu.cd_usu = " + lngCdOperador.ToString());
            strCon.Append(" AND glb_usu_filial.cd_filial = " + clsObjetos.intCdFilial.ToString());

            if (!_CnDB.getReg(ref ds, strCon, booGeraLog))
            {
                clsFuncoes.Advertencia("Operador não cadastrado ou não está vinculado a essa filial.");
                return string.Empty;
            }

            if (ds.Tables[0].Rows[0]["sit"].ToInt32() == 1)
            {
                clsFuncoes.Advertencia("Operador inativo.");
                return string.Empty;
            }

            return ds.Tables[0].Rows[0]["pri_nm"].ToString();
        }

        /// <summary>
        /// Retorna se Usuário tem todos os privilegios
        /// </summary>
        /// <param name="lngCdUsu">Codigo Usuario</param>
        /// <returns>bool</returns>
        public bool UsuarioTodosPrivilegios(long lngCdUsu)
        {
            StringBuilder strBusca = new StringBuilder();
            DataSet ds = new DataSet();

            strBusca.Append(" SELECT glb_grp_usu.td_priv");
            strBusca.Append(" FROM glb_grp_usu");
            strBusca.Append("     INNER JOIN glb_usu_grp");
            strBusca.Append("     ON glb_grp_usu.cd_grp = glb_usu_grp.cd_grp");
            strBusca.Append(" WHERE glb_grp_usu.td_priv = 1");
            strBusca.Append(" AND glb_usu_grp.cd_usu = " + lngCdUsu.ToString());

            if (_CnDB.getReg(ref ds, strBusca, 1))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Adiciona um vinculo de autorizações
        /// </summary>
        /// <returns>bool</returns>
        public bool AdicionaAutorizacao()
        {
            bool booRetorno = false;

            try
            {
                if (!_CnDB.BeginTransacion(true))
                {
                    return false;
                }

                daPersistClass daData = new daPersistClass(_CnDB);

                if (daData.Add(ref DadosAutr, true, false, true))
                {
                    daData.Dispose();
                    booRetorno = true;
                }


                if (booRetorno)
                {
                    _CnDB.CommitTransacion(true);
                }
                else
                {
                    _CnDB.RollbackTransacion(true);
                }


                return booRetorno;
            }
            catch (Exception Exc)
            {
                if (_CnDB.StateTrnOpen)
                {
                    _CnDB.RollbackTransacion(true);
                }

                clsFuncoes.Critica(Exc.Message, Exc);
                return false;
            }
        }

        public void Dispose()
        {
        }
    }
}
