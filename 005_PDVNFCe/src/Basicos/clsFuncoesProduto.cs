/*
 * Answers product questions for the point of sale by querying est_prod, est_prod_cpl and the
 * current sale's items through clsObjetos.CN.getReg. Each query reads the first row of the first
 * result table. Every method catches its own errors and returns a neutral value instead (false, -1
 * or 0), so a caller cannot tell a negative answer from a failed query. ItemComDigitacaoReceita
 * also sets the shared static requerReceituario, which callers read after it runs.
 * GetParametrosCadastroReceita is the guarded entry to it for positive product codes.
 */
using PDVNFCe.Objetos;
using System;
using System.Reflection;
using System.Text;

namespace PDVNFCe.Basicos
{
    public static class clsFuncoesProduto
    {
        /// <summary>
        /// Set only by ItemComDigitacaoReceita when its query succeeds. Every early return leaves
        /// the previous product's value in place, so read it right after that call.
        /// </summary>
        public static bool requerReceituario = false;
        public static bool EhProdutoFarmaceutico(long codigoProduto)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                System.Data.DataSet ds = new System.Data.DataSet();

                sb.Clear();
                // The NCM test is a case-insensitive prefix match on "30" done in SQL: an NCM of
                // '30049099' gives 1 and '21069030' gives 0. Unlike the other lookups, only
                // cd_prod filters the rows, with no company filter.
                sb.AppendFormat(@"
                select case
                            when ncm_prod ilike '30%'
                            then 1
                            else 0
                        end as eh_prod_farmc
                from est_prod
                where cd_prod = {0}",
                codigoProduto);

                if (!clsObjetos.CN.getReg(ref ds, sb, 1))
                {
                    clsFuncoes.Advertencia("Falha ao consultar o NCM do produto.");
                    return false;
                }

                // If getReg succeeds but returns no row, Rows[0] throws, and the catch below
                // alerts the operator and returns false.
                bool ehProdutoFarmaceutico = ds.Tables[0].Rows[0]["eh_prod_farmc"].ToBool();

                return ehProdutoFarmaceutico;
                
            }
            catch (Exception ex)
            {
                // Errors are shown to the operator and logged with the method name and the full
                // exception, then reported as false.
                clsFuncoes.Critica($"Falha ao validar o NCM do produto: {ex.Message}");
                clsFuncoes.LogSistema($"Falha no método {MethodBase.GetCurrentMethod().Name}", false, false);
                clsFuncoes.LogSistema(ex.ToString(), false, false);
                return false;
            }
        }

        public static bool TemControleSNGPC(long codigoProduto)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                System.Data.DataSet ds = new System.Data.DataSet();

                sb.Clear();
                // Filters by company and product, but not by branch.
                sb.AppendFormat(@"
                select controle_sngpc
                from est_prod
                where     cd_emp = {0}
                          and cd_prod = {1}", clsObjetos.intCdEmp, codigoProduto);

                if (!clsObjetos.CN.getReg(ref ds, sb, 1))
                {
                    clsFuncoes.Advertencia("Falha ao consultar se o produto possui controle SNGPC.");
                    return false;
                }

                // Any failure path also yields false, the same answer as for a product without
                // SNGPC control.
                bool temControleSNGPC = ds.Tables[0].Rows[0]["controle_sngpc"].ToBool();

                return temControleSNGPC;
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema($"Falha no método {MethodBase.GetCurrentMethod().Name}", false, false);
                clsFuncoes.Critica(string.Format("Falha ao consultar se o produto possui controle SNGPC.", ex.Message));
                clsFuncoes.LogSistema(ex.ToString(), false, false);
                return false;
            }
        }

        public static bool TemControleLote(long codigoProduto)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                System.Data.DataSet ds = new System.Data.DataSet();

                sb.Clear();
                // Unlike the SNGPC lookup, this one also filters by the current branch. A product
                // with no row for this branch therefore ends in false.
                sb.AppendFormat(@"
                select ctr_lote
                from est_prod
                where     cd_emp = {0}
                          and cd_filial = {1}
                          and cd_prod = {2}",
                clsObjetos.intCdEmp, clsObjetos.intCdFilial, codigoProduto);

                if (!clsObjetos.CN.getReg(ref ds, sb, 1))
                {
                    clsFuncoes.Advertencia("Falha ao consultar se o produto possui controle de lote.");
                    return false;
                }

                bool temControleLote = ds.Tables[0].Rows[0]["ctr_lote"].ToBool();

                return temControleLote;
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema($"Falha no método {MethodBase.GetCurrentMethod().Name}", false, false);
                clsFuncoes.Critica(string.Format("Falha ao consultar se o produto possui controle de lote.", ex.Message));
                clsFuncoes.LogSistema(ex.ToString(), false, false);
                return false;
            }
        }

        /// <summary>
        /// Takes company and branch as arguments instead of reading them from clsObjetos. It
        /// returns -1 on any failure, so callers must treat -1 as unknown and never as a real type.
        /// </summary>
        public static int TipoProduto(int codEmpresa, int codFilial, long codigoProduto)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                System.Data.DataSet ds = new System.Data.DataSet();

                sb.Clear();
                sb.AppendFormat(@"
                select 
                    tp_prod 
                from est_prod_cpl where cd_emp = {0} and cd_filial = {1} and cd_prod = {2}",
                codEmpresa, codFilial, codigoProduto);

                if (!clsObjetos.CN.getReg(ref ds, sb, 1))
                {
                    clsFuncoes.Advertencia("Falha ao consultar tipo do produto(est_prod_cpl).");
                    return -1;
                }

                int tipoProduto = ds.Tables[0].Rows[0]["tp_prod"].ToInt32();

                return tipoProduto;
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema($"Falha no método {MethodBase.GetCurrentMethod().Name}", false, false);
                clsFuncoes.Critica(string.Format("Falha ao consultar tipo do produto(est_prod_cpl)..", ex.Message));
                clsFuncoes.LogSistema(ex.ToString(), false, false);
                return -1;
            }
        }


        /// <summary>
        /// Finds the product of item numeroItem in the current sale (Venda.lngCdVd), but only when
        /// that item has a PBM authorization number. Otherwise, or on error, it returns 0.
        /// </summary>
        public static long RetornarCodigoProduto(int numeroItem)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                System.Data.DataSet ds = new System.Data.DataSet();
                sb.Append(" SELECT * FROM pdv_vd_it");
                sb.Append(" WHERE pdv_vd_it.cd_emp = " + clsObjetos.intCdEmp);
                sb.Append(" AND pdv_vd_it.cd_filial = " + clsObjetos.intCdFilial);
                sb.Append(" AND pdv_vd_it.cd_vd = " + PersistenciaDB.Venda.lngCdVd.ToString());
                sb.Append(" AND pdv_vd_it.cd_it = " + numeroItem);
                // Together these conditions exclude null and empty values, plus any value not
                // greater than '0' by text comparison. So '0' is excluded, while '123' and '0012'
                // pass.
                sb.Append(" AND nr_autorizacao_pbm <> '' ");
                sb.Append(" AND nr_autorizacao_pbm is not null ");
                sb.Append(" AND nr_autorizacao_pbm > '0' ");



                if (!clsObjetos.CN.getReg(ref ds, sb, 1))
                {
                    // A failed getReg is treated like a missing authorized item, and no message is
                    // shown.
                    return 0;
                }


                long codigoProduto = ds.Tables[0].Rows[0]["cd_prod"].ToLong();

                return codigoProduto;
                
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema($"Falha no método {MethodBase.GetCurrentMethod().Name}", false, false);
                clsFuncoes.LogSistema(ex.ToString(), false, false);
                return 0;
            }
        }


        public static bool GetParametrosCadastroReceita(long codigoProduto = 0)
        {
            try
            {
                // Zero or negative codes return false without querying, which leaves
                // requerReceituario unchanged.
                if (codigoProduto <= 0)
                    return false;

                return ItemComDigitacaoReceita(codigoProduto);
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema($"Falha no método {MethodBase.GetCurrentMethod().Name}", false, false);
                clsFuncoes.LogSistema(ex.ToString(), false, false);

                return false;
            }       
        }

        #region receituario
        /// <summary>
        /// Returns true when the product is controlled, SNGPC-controlled or requires a
        /// prescription, meaning prescription entry applies. requerReceituario separately marks the
        /// case where only the prescription flag is set.
        /// </summary>
        public static bool ItemComDigitacaoReceita(long codigoProduto)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                System.Data.DataSet ds = new System.Data.DataSet();

                sb.Clear();
                sb.AppendFormat(@"
                select flag_produto_controlado, controle_sngpc, flag_requer_receit
                    from est_prod
                where cd_emp = {0}
                  and cd_prod = {1}",
                clsObjetos.intCdEmp, codigoProduto);

                if (!clsObjetos.CN.getReg(ref ds, sb, 1))
                {
                    // A failed query returns false before the field is assigned.
                    return false;
                }              

                // Example: prescription required, not controlled and no SNGPC sets the field true.
                // If the product is also controlled, the field is set false, though the method
                // still returns true below.
                if(ds.Tables[0].Rows[0]["flag_requer_receit"].ToBool() && 
                    !ds.Tables[0].Rows[0]["flag_produto_controlado"].ToBool() && 
                    !ds.Tables[0].Rows[0]["controle_sngpc"].ToBool())
                {
                    requerReceituario = true;
                }
                else
                {
                    requerReceituario = false;
                }

                if (ds.Tables[0].Rows[0]["flag_produto_controlado"].ToBool() ||
                    ds.Tables[0].Rows[0]["controle_sngpc"].ToBool() ||
                    ds.Tables[0].Rows[0]["flag_requer_receit"].ToBool())
                {
                    //ir para disponibilização do receituário
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                // Errors are only logged, with no operator message, and the result reads as no
                // prescription entry needed.
                clsFuncoes.LogSistema($"Falha no método {MethodBase.GetCurrentMethod().Name}", false, false);
                clsFuncoes.LogSistema(ex.ToString(), false, false);
                return false;
            }
        }
        #endregion
    }
}
