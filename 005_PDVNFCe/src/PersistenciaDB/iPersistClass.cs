using PDVNFCe.Conexao;
using System;
using System.Data;
using System.Collections.Generic;

namespace PDVNFCe.PersistenciaDB
{
    /// <summary>
    /// Interface para especificar os métodos de persistência
    /// </summary>
    public interface iPersistClass : IDisposable
    {
        /// <summary>
        /// Método para validar dados antes de alterar no banco
        /// </summary>
        /// <returns></returns>
        bool Validate<T>(ref T objClass) where T : class;

        /// <summary>
        /// Método para retornar o próximo ID
        /// </summary>
        /// <returns></returns>
        bool NextID<T>(ref T objClass) where T : class;

        /// <summary>
        /// Método para adicionar na base de dados de forma
        /// automatica pegando os campos da classe
        /// </summary>
        /// <returns></returns>
        bool Add<T>(ref T objClass, bool bGenerateID = true, bool booIDSequence = false, bool booGeraLog = true) where T : class;

        /// <summary>
        /// Método para alterar na base de dados de forma
        /// automatica pegando os campos da classe
        /// </summary>
        /// <returns></returns>
        bool Update<T>(T objClass, bool booGeraLog = true) where T : class;

        /// <summary>
        /// Método para excluir da base de dados pegando
        /// o campo de ID da classe dinamicamente
        /// </summary>
        /// <returns></returns>
        bool Delete<T>(T objClass) where T : class;

        /// <summary>
        /// Método para obter um registro do banco
        /// de forma dinamica pelo codigo (ID)
        /// </summary>
        /// <returns></returns>
        bool Get<T>(ref T objClass) where T : class;

        /// <summary>
        /// Método para obter um registro do banco
        /// de forma dinamica pelo codigo (ID)
        /// </summary>
        /// <param name="dsRet"></param>
        /// <returns></returns>
        bool Get<T>(ref T objClass, ref DataSet dsRet, string sCampos = "*") where T : class;

        /// <summary>
        /// Método para consultar no banco pela string
        /// </summary>
        /// <param name="objClass"></param>
        /// <param name="dsRet"></param>
        /// <param name="sCampos"></param>
        /// <param name="strCrit"></param>
        /// <returns></returns>
        bool Get<T>(T objClass, ref DataSet dsRet, string sCampos, string strCrit);

        /// <summary>
        /// Método para editar um determinado campo
        /// do registro no banco
        /// </summary>
        /// <param name="lstCampos"></param>
        /// <param name="lstValores"></param>
        /// <param name="strCrit"></param>
        /// <returns></returns>
        bool Update<T>(T objClass, List<string> lstCampos, List<object> lstValores, string strCrit) where T : class;

        /// <summary>
        /// Método para retornar o maior ID
        /// </summary>
        /// <returns></returns>
        bool MaxID<T>(ref T objClass) where T : class;
    }
}
