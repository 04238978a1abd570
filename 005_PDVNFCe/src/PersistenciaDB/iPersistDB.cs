using PDVNFCe.Conexao;
using System;
using System.Collections.Generic;
using System.Data;

namespace PDVNFCe.PersistenciaDB
{
    /// <summary>
    /// Interface para especificar os métodos de persistência
    /// </summary>
    public interface iPersistDB : IDisposable
    {
        /// <summary>
        /// Propriedade para atribuir a interface de conexao
        /// </summary>
        clsDBConexao CnDB
        {
            // Set this before any persistence call, because every operation here runs against this
            // connection and none of the methods takes one as a parameter.
            get;
            // The setter lets one object be moved to another connection, for example to share a
            // single connection across several records during one unit of work.
            set;
        }
 

        /// <summary>
        /// Método para validar dados antes de alterar no banco
        /// </summary>
        /// <returns></returns>
        bool Validate();

        /// <summary>
        /// Método para retornar o próximo ID
        /// </summary>
        /// <returns></returns>
        bool NextID(ref Double dblCodigo);

        /// <summary>
        /// Método para adicionar na base de dados de forma
        /// automatica pegando os campos da classe
        /// </summary>
        /// <returns></returns>
        bool Add();

        /// <summary>
        /// Método para adicionar na base de dados de forma
        /// automatica pegando os campos da classe
        /// </summary>
        /// <param name="dblCodigo"></param>
        /// <returns></returns>
        bool Add(ref Double dblCodigo);

        /// <summary>
        /// Método para editar um determinado campo
        /// do registro no banco
        /// </summary>
        /// <param name="lstCampos"></param>
        /// <param name="lstValores"></param>
        /// <param name="strCrit"></param>
        /// <returns></returns>
        bool Update(List<string> lstCampos, List<object> lstValores, string strCrit);

        /// <summary>
        /// Método para excluir da base de dados
        /// </summary>
        /// <param name="dblCodigo"></param>
        /// <returns></returns>
        bool Delete(Double dblCodigo);

        /// <summary>
        /// Método para obter um registro do banco
        /// de forma dinamica pelo codigo (ID)
        /// </summary>
        /// <param name="dblCodigo"></param>
        /// <returns></returns>
        bool Get(ref DataSet dsRet, Double dblCodigo, string sCampos = "*");
    }
}
