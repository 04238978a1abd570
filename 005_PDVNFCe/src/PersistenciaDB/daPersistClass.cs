using PDVNFCe.Conexao;
using PDVNFCe.Basicos;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using static PDVNFCe.Basicos.clsFuncoes;

namespace PDVNFCe.PersistenciaDB
{
    /// <summary>
    /// Generic persistence for entity classes whose type name is the table name; keys and columns
    /// come from the connection's reflection helpers.
    /// </summary>
    public class daPersistClass : iPersistClass, IDisposable
    {
        private readonly clsDBConexao _CnDB;

        public daPersistClass(clsDBConexao ConexaoDB)
        {
            this._CnDB = ConexaoDB;
        }

        /// <summary>
        /// Validar se um objeto está populado como deveria.
        /// </summary>
        public bool Validate<T>(ref T objClass) where T : class
        {
            // All annotation errors are gathered into one message, one per line, before failing.
            StringBuilder sb = new StringBuilder();

            var objValidate = ValidaDataAnotattions.getValidationErros(objClass);
            foreach (var validationResult in objValidate)
            {
                sb.Append(validationResult.ErrorMessage + "\n");
            }

            // Fails by throwing, never by returning false, so callers' false branches on Validate
            // are never taken.
            if (sb.Length > 0)
            {
                throw new Excecao(sb.ToString());
            }
            return true;

        }

        /// <summary>
        /// Mesmo que GenerateID do clsDBConexao, porém com try catch.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="objClass"></param>
        /// <returns></returns>
        public bool NextID<T>(ref T objClass) where T : class
        {
            try
            {
                // The connection fills the new ID into objClass, which is why it is passed by ref.
                if (this._CnDB.generateNextID<T>(ref objClass))
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                LogSistema("Erro:" + ex.Message + "\n" + ex.StackTrace);
                throw new Excecao(ex.Message);
            }
        }

        /// <summary>
        /// Obter o último código de uma tabela.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="objClass"></param>
        /// <returns></returns>
        public bool MaxID<T>(ref T objClass) where T : class
        {
            try
            {
                if (this._CnDB.getMaxID<T>(ref objClass))
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                LogSistema("Erro:" + ex.Message + "\n" + ex.StackTrace);
                throw new Excecao(ex.Message);
            }

        }

        /// <summary>
        /// Inserir dados com as regras de negócio.
        /// </summary>
        /// <remarks>
        /// <para> - Obter o último registro e incrementar 1 no código se booIDSequence = false (EX: PVP_VNC)</para>
        /// <para> - Verificar se os dados preechidos passam nas regras de validação (that's all folks! realmente não tem mais nada) .</para>
        /// <para> - Caso true gravar no banco de dados .</para>
        /// <para> - Caso false retornar falso.</para>
        /// </remarks>
        /// <typeparam name="T"></typeparam>
        /// <param name="objClass">Objeto da classe.</param>
        /// <param name="bGenerateID">True se é para gerar novo código (default true).</param>
        /// <param name="booGeraLog">Se é para exibir o log de insert.</param>
        /// <param name="booIDSequence">True se o SGBD gera os IDs (default false).</param>
        /// <returns></returns>
        public bool Add<T>(ref T objClass, bool bGenerateID = true, bool booIDSequence = false, bool booGeraLog = true) where T : class
        {
            // Order matters: validation, then ID generation, then insert, so an invalid object
            // never uses up an ID.
            bool blnSuccess = false;

            try
            {
                if (!this.Validate<T>(ref objClass))
                {
                    return blnSuccess;
                }

                if (bGenerateID)
                {
                    // When the database generates the ID (booIDSequence), no local ID is taken;
                    // bGenerateID false skips generation entirely.
                    if (!booIDSequence)
                    {
                        if (!this.NextID<T>(ref objClass))
                        {
                            return blnSuccess;
                        }
                    }
                }
                //Gravar no banco de dados
                if (this._CnDB.InsertClass<T>(objClass, bGenerateID, booIDSequence, booGeraLog))
                {
                    if (booIDSequence)
                    {
                        // InsertClass has already set on objClass the key the database gave
                        // this row (INSERT ... RETURNING), so no other insert can change it.
                        blnSuccess = true;
                    }
                    else
                    {
                        blnSuccess = true;
                    }
                }
                return blnSuccess;
            }
            catch (Exception ex)
            {
                // The stack trace is dropped here and only the message is rethrown, with no log,
                // unlike the other methods.
                throw new Excecao(ex.Message);

            }
        }

        /// <summary>
        /// Atualizar dados de uma tabela com as regras de negócio.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="objClass">Objeto da classe.</param>
        /// <param name="booGeraLog">Exibir log de Update do SQL.</param>
        /// <returns></returns>
        public bool Update<T>(T objClass, bool booGeraLog = true) where T : class
        {
            try
            {
                bool blnSuccess = false;

                //Gravar no banco de dados.
                if (this._CnDB.UpdateClass<T>(objClass, booGeraLog))
                {
                    blnSuccess = true;
                }
                else
                {
                    blnSuccess = false;
                }
                return blnSuccess;
            }
            catch (Exception ex)
            {
                LogSistema("Erro:" + ex.Message + "\n" + ex.StackTrace);
                throw new Excecao(ex.Message);
            }
        }
        /// <summary>
        /// Excluir um registro
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="objClass"></param>
        /// <returns></returns>
        public bool Delete<T>(T objClass) where T : class
        {
            try
            {
                //Gerar as PKs
                string strCriterio = this._CnDB.getPrimaryKeys<T>(ref objClass, false);

                if (this._CnDB.Delete(typeof(T).Name, strCriterio))
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                LogSistema("Erro:" + ex.Message + "\n" + ex.StackTrace);
                throw new Excecao(ex.Message);
            }
        }

        /// <summary>
        /// Obter o registro de uma tabela baseado na primary key.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="objClass"></param>
        /// <returns></returns>
        public bool Get<T>(ref T objClass) where T : class
        {
            try
            {
                // The object is filled in place from the row matching its primary key; errors are
                // shown to the user and reported as false.
                if (this._CnDB.getReg<T>(ref objClass, 1, ""))
                {
                    return true;
                }
                return false;
            }
            catch (Exception Ex)
            {
                Informacao(Ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Obter o registro de uma tabela com campos selecionados no DataSet.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="objClass"></param>
        /// <param name="dsRet"></param>
        /// <param name="sCampos"></param>
        /// <returns></returns>
        public bool Get<T>(ref T objClass, ref DataSet dsRet, string sCampos) where T : class
        {
            try
            {
                //Gerar as PKs
                string strCriterio = this._CnDB.getPrimaryKeys<T>(ref objClass, false);

                if (this._CnDB.getReg(ref dsRet, typeof(T).Name, sCampos, strCriterio))
                {
                    return true;
                }
                return false;
            }
            catch (Exception Ex)
            {
                Informacao(Ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Obter o registro de uma tabela com campos selecionados no DataSet.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="objClass"></param>
        /// <param name="dsRet"></param>
        /// <param name="sCampos"></param>
        /// <returns></returns>
        public bool Get<T>(T objClass, ref DataSet dsRet, string sCampos, string strCrit)
        {
            try
            {
                if (this._CnDB.getReg(ref dsRet, typeof(T).Name, sCampos, strCrit))
                {
                    return true;
                }
                return false;
            }
            catch (Exception Ex)
            {
                Informacao(Ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Metodo Update para ser usado quando se não deseja a validação da classe.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="objClass"></param>
        /// <param name="lstCampos"></param>
        /// <param name="lstValores"></param>
        /// <param name="strCrit"></param>
        /// <returns></returns>
        public bool Update<T>(T objClass, List<string> lstCampos, List<object> lstValores, string strCrit) where T : class
        {
            try
            {
                bool blnSuccess = false;

                //Gravar no banco de dados.
                if (this._CnDB.Update(typeof(T).Name, lstCampos, lstValores, strCrit,true))
                {
                    blnSuccess = true;
                }
                else
                {
                    blnSuccess = false;
                }
                return blnSuccess;
            }
            catch (Exception ex)
            {
                LogSistema("Erro:" + ex.Message + "\n" + ex.StackTrace);
                throw new Excecao(ex.Message);
            }
        }

        /// <summary>
        /// Este método garante que os objetos serão devidamente destruídos.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}
