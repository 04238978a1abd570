using System;
using System.Text;
using System.Data;
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;
using PDVNFCe.Conexao;
using PDVNFCe.WS;
using System.Linq;

namespace PDVNFCe.PersistenciaDB
{
    class Orcamento
    {
        private clsDBConexao _CnDB;

        public clsDBConexao CnDB
        {
            set { _CnDB = value; }
            get { return _CnDB; }
        }

        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="ConexaoDB">Conexão de banco de dados</param>
        public Orcamento(clsDBConexao ConexaoDB)
        {
            _CnDB = ConexaoDB;
        }

        public bool RemoveVinculoCestaOrcamento(long lngCdOrc)
        {
            bool bRetorno = false;

            try
            {
                string strSqlWhere = string.Empty;
                DataSet ds = new DataSet();

                strSqlWhere = " cd_emp = " + clsObjetos.intCdEmp.ToString();
                strSqlWhere = strSqlWhere + " AND cd_filial = " + clsObjetos.intCdFilial.ToString();
                strSqlWhere = strSqlWhere + " AND cd_orc = " + lngCdOrc.ToString();

                //Verifica se existe o vinculo
                if (!_CnDB.getReg(ref ds, "est_orc_cesta_est_orc", "cd_orc", strSqlWhere))
                {                    
                    bRetorno = true;                    
                }

                bRetorno = _CnDB.Delete("est_orc_cesta_est_orc", strSqlWhere);
            }
            catch (Exception Exc)
            {
                clsFuncoes.Informacao("Não foi possível remover o vínculo do orçamento com a cesta.");
                bRetorno = false;
            }

            return bRetorno;
        }

        public bool AlteraStatusOrcamento(long lngCdOrc, byte statusOrc)
        {
            clsFuncoes.LogSistema("Metodo AlteraStatusOrcamento() na Classe Orcamento ======####");

            try
            {
                StringBuilder strCon = new StringBuilder();
                strCon.AppendFormat("UPDATE est_orc SET ");
                strCon.AppendFormat("sts_orc = '{0}' ", statusOrc);
                strCon.AppendFormat(",nr_coo = {0} ", 0);

                strCon.AppendFormat(" WHERE cd_emp = {0} AND cd_filial = {1} AND cd_orc = {2} ", clsObjetos.intCdEmp, clsObjetos.intCdFilial, lngCdOrc);

                if (!_CnDB.ExecutaSQL(strCon))
                {
                    throw new Exception("Não foi possível alterar status do orcamento.");
                }

                return true;
            }
            catch (Exception Exc)
            {
                clsFuncoes.Critica(Exc.Message);
                return false;
            }
        }

        public bool VerificaOrcamentoPBMTEF(int tipoPbm)
        {
            bool PbmTef = false;
            
            try
            {
                switch ((enumTpConv)tipoPbm)
                {
                    //guarda flag de pbm com tef.
                    case enumTpConv.VidaLink:
                    case enumTpConv.EPharma:
                    case enumTpConv.TransCenter:
                    case enumTpConv.FuncCard:
                        if (clsParametros.GERENCIADOR_PBM == enumGerenciadorPBM.TEF)
                            PbmTef = true;
                        break;
                    case enumTpConv.PrevSaude:
                        PbmTef = true;
                        break;
                    default:
                        break;
                }

                return PbmTef;

            }

            catch (Exception)
            {
                return PbmTef;
            }
        }
        
        public bool BuscaOrcamentoPeloNumeroCesta(string sNrCesta, ref long lngCdOrc)
        {
            StringBuilder strCon = new StringBuilder();
            DataSet ds1 = new DataSet();

            try
            {
                long lngNrCesta;
                if (!long.TryParse(sNrCesta.Trim(), out lngNrCesta))
                {
                    return false;
                }

                strCon.Append(" SELECT est_orc.cd_orc");
                strCon.Append(" FROM est_orc_cesta inner join est_orc_cesta_est_orc ");
                strCon.Append(" on est_orc_cesta.cd_cesta=est_orc_cesta_est_orc.cd_cesta ");
                strCon.Append("inner join est_orc ");
                strCon.Append(" on est_orc_cesta_est_orc.cd_emp=est_orc.cd_emp");
                strCon.Append(" and est_orc_cesta_est_orc.cd_filial=est_orc.cd_filial");
                strCon.Append(" and est_orc_cesta_est_orc.cd_orc=est_orc.cd_orc");
                strCon.Append(" WHERE est_orc_cesta_est_orc.cd_emp = " + clsObjetos.intCdEmp.ToString());
                strCon.Append(" AND est_orc_cesta_est_orc.cd_filial = " + clsObjetos.intCdFilial.ToString());
                strCon.Append(" AND est_orc_cesta.nr_cesta=" + lngNrCesta.ToString());
                strCon.Append(" AND (est_orc.sts_orc='0' or est_orc.sts_orc='3')");

                if (!clsObjetos.CN.getReg(ref ds1, strCon, 1))
                {
                    return false;
                }

                lngCdOrc = (ds1.Tables[0].Rows[0]["cd_orc"]).ToLong();

                return true;
            }
            catch (Exception Exc)
            {
                clsFuncoes.Informacao("Falha ao buscar número do orçamento.\nExcecao: " + Exc.Message);
                return false;
            }
        }

        public bool VerificaEtapaOrcamentoTelevendas(long lngNrPed)
        {
            Usuario usuario = new Usuario(clsObjetos.CN);
            StringBuilder strCon = new StringBuilder();
            DataSet dsOrcamento = new DataSet();
            
            //Orçamento foi gerado por outro sistema
            if (lngNrPed == 0)
                return true;
            
            if (clsParametros.FLAG_NAO_CONFIRMA_ETAPA_ORC_TELEV)
                return true;

            WS.clsConexaoWS WSDados = new WS.clsConexaoWS();

            if (!WSDados.InicializaServidoresWS(enumServidorWS.enumServidorWSTelevendas))
            {
                clsFuncoes.Critica("Não foi possível estabelecer comunicação com o servidor de televendas.");
                return false;
            }

            strCon.Append(" SELECT orig_orc, nr_ped_televd, cd_orc");
            strCon.Append(" FROM est_orc");
            strCon.Append(" WHERE cd_emp = " + clsObjetos.intCdEmp.ToString());
            strCon.Append(" AND cd_filial = " + clsObjetos.intCdFilial.ToString());
            strCon.Append(" AND nr_ped_televd=" + lngNrPed.ToString());

            if (!clsObjetos.CN.getReg(ref dsOrcamento, strCon, 1))
            {
                return true;
            }

            if ((dsOrcamento.Tables[0].Rows[0]["orig_orc"]).ToInt32() != 1)
                return true;
            
            string Senha = usuario.GetSenhaUsuario(MovimentoCaixa.lngCdUsu);
            if (!clsObjetos.WsTele.ValidaConferido(lngNrPed, MovimentoCaixa.lngCdUsu, Senha, clsObjetos.intCdEmp, clsObjetos.intCdFilial))
            {                
                return false;
            }

            return true;
        }
    }
}
