using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using PDVNFCe.Basicos;
using PDVNFCe.Conexao;
using PDVNFCe.Objetos;

namespace PDVNFCe.PersistenciaDB
{
    /// <summary>
    /// Classe responsavel por todos os cadastros basicos
    /// </summary>
    public class CadastrosBasicos
    {
        private clsDBConexao _CnDB; // Conexao com o Banco

        /// <summary>
        /// Construtor principal da classe
        /// </summary>
        /// <param name="ConexaoDB">Conexão com o Banco</param>
        public CadastrosBasicos(clsDBConexao ConexaoDB)
        {
            _CnDB = ConexaoDB;
        }

        /// <summary>
        /// Atributo responsavel pela conexao com o Banco de Dados
        /// </summary>
        public clsDBConexao CnDB
        {
            get { return _CnDB; }
            set { _CnDB = value; }
        }



        /// <summary>
        /// Busca os dados referentes ao médico
        /// </summary>
        /// <param name="dsRet">Dataset de retorno - passado por referencia</param>
        /// <param name="sCRMCRO">CRM ou CRO do médico</param>
        /// <param name="sUFCRM">UF do CRM ou CRO do médicos</param>
        /// <param name="eTpDocCRMCRO">Objeto que representa o tipo de documento do médico</param>
        public bool getCadMedicos(ref DataSet dsRet, string sCRMCRO, string sUFCRM, enumTpDocCRMCRO eTpDocCRMCRO)
        {
            StringBuilder sbSql = new StringBuilder();
            if (sCRMCRO.Equals("") || sUFCRM.Equals(""))
            {
                return false;
            }
            sbSql.Append(" SELECT cd_emp,cd_ctr,cd_tp_doc,nr_doc,uf_doc,nm_medico,st_doc");
            sbSql.Append(" FROM glb_medicos ");
            sbSql.Append(" WHERE glb_medicos.cd_emp = " + clsObjetos.intCdEmp.ToString());
            // Single quotes are doubled before the values are placed inside SQL string literals.
            sbSql.Append(" AND glb_medicos.nr_doc ='" + sCRMCRO.Replace("'", "''") + "'");
            sbSql.Append(" AND glb_medicos.uf_doc ='" + sUFCRM.Replace("'", "''") + "'");
            sbSql.Append(" AND glb_medicos.cd_tp_doc =" + ((int)eTpDocCRMCRO).ToString());
            // Queries the clinic company held in clsObjetos.intCdEmp; rows are returned through
            // dsRet.
            if (_CnDB.getReg(ref dsRet, sbSql, 1))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Método para retornar o nome da cidade da filial
        /// </summary>
        /// <returns>Nome da cidade</returns>
        public string getConsultaCidade()
        {
            StringBuilder sbSql = new StringBuilder();
            DataSet dsRetCid = new DataSet();
            string vCidade = string.Empty;
            sbSql.Append(" SELECT ds_cid, uf");
            sbSql.Append(" FROM glb_cid");
            sbSql.Append(" WHERE cd_cid = " + clsObjetos.Filial.cd_cid.ToString());
            if (!clsObjetos.CN.getReg(ref dsRetCid, sbSql, 1))
            {
                clsFuncoes.Critica("Dados da Cidade não encontrado.");
                return "";
            }
            vCidade = dsRetCid.Tables[0].Rows[0]["ds_cid"].ToString();
            return vCidade;

        }

        /// <summary>
        /// Método para retornar a UF da cidade da filial na tabela glb_cid
        /// </summary>
        /// <returns>UF da cidade</returns>
        public string getConsultaUF()
        {
            StringBuilder sbSql = new StringBuilder();
            DataSet dsRetUF = new DataSet();
            string vUF = string.Empty;
            sbSql.Append(" SELECT uf ");
            sbSql.Append(" FROM glb_cid ");
            sbSql.Append(" WHERE cd_cid = " + clsObjetos.Filial.cd_cid.ToString());
            if (!clsObjetos.CN.getReg(ref dsRetUF, sbSql, 1))
            {
                clsFuncoes.Critica("Dados da Cidade não encontrado.");
                return "";
            }
            vUF = dsRetUF.Tables[0].Rows[0]["uf"].ToString();
            return vUF;
        }
    }
}
