/*
 * Looks up employees in fp_func through the clsDBConexao passed to the constructor.
 * GetNomeFuncionario joins the employee with its cargo and its user-branch link, filters by the
 * current clsObjetos.intCdFilial, and returns the name only after the status, cargo and branch
 * checks pass. Each failed check shows a warning and yields an empty string. Get copies chosen
 * columns of one employee into a DataSet supplied by the caller.
 */
using PDVNFCe.Basicos;
using PDVNFCe.Conexao;
using PDVNFCe.Objetos;
using System;
using System.Data;
using System.Windows;

namespace PDVNFCe.PersistenciaDB
{
    class Funcionario
    {
        private clsDBConexao _CnDB;
        /// <summary>
        /// Set to true only when a lookup finds an inactive employee. Nothing in this class resets
        /// it, so it stays true for later lookups on the same instance.
        /// </summary>
        private bool _VendedorInativo = false;

        public bool VendedorInativo
        {
            get { return _VendedorInativo; }
            set { _VendedorInativo = value; }
        }

        public clsDBConexao CnDB
        {
            get { return _CnDB; }
            set { _CnDB = value; }
        }

        public Funcionario(clsDBConexao ConexaoDB)
        {
            _CnDB = ConexaoDB;
        }

        public string GetNomeFuncionario(long lngCdFunc)
        {
            // Code zero returns at once, with no query and no warning.
            if (lngCdFunc == 0)
            {
                return String.Empty;
            }

            clsConsulta drConsulta = new clsConsulta();

            drConsulta.strCampos = "a.nm_fun, a.sts_fun,b.tp_cargo,coalesce(c.cd_filial,0) as cd_filial ";

            drConsulta.strTabelas += " fp_func a inner join fp_cargo b on ";
            drConsulta.strTabelas += " a.cd_emp = b.cd_emp and ";
            drConsulta.strTabelas += " a.cd_cargo = b.cd_cargo ";

            drConsulta.strTabelas += " left join glb_usu_filial c on ";
            drConsulta.strTabelas += " a.cd_func_usu = c.cd_usu and ";
            drConsulta.strTabelas += " a.cd_emp = c.cd_emp ";

            drConsulta.strCriterio = "a.cd_fun = " + lngCdFunc.ToString();
            
            // This criterion keeps only rows linked to the current branch, so an employee with no
            // branch link returns no row and is reported as not registered.
            drConsulta.strCriterio += " and c.cd_filial = " + clsObjetos.intCdFilial.ToString();

            // When getReg returns false, the employee is reported as unregistered. Otherwise the
            // checks below read only the first returned row.
            if (!_CnDB.getReg(ref drConsulta.dsRet, drConsulta.strTabelas, drConsulta.strCampos,
                                              drConsulta.strCriterio, "", 0))
            {
                clsFuncoes.Advertencia("Vendedor não Cadastrado.");
                return String.Empty;
            }
            else if (drConsulta.dsRet.Tables[0].Rows[0]["sts_fun"].ToInt32() == enumStVendedor.Inativo.GetHashCode())
            {
                clsFuncoes.Advertencia("Vendedor Inativo.");
                _VendedorInativo = true;
                return String.Empty;
            }
            else
            {
                // With this flag off, the cargo type is not checked.
                if (clsParametros.FLAG_VALIDA_CODIGO_VENDEDOR)
                {
                    if (drConsulta.dsRet.Tables[0].Rows[0]["tp_cargo"].ToInt32() != 1)
                    {
                        clsFuncoes.Advertencia("Não vinculado ao cargo de vendas..");
                        return String.Empty;
                    }
                }

                // The coalesce in the select turns a missing branch into 0, which falls to the
                // else branch.
                if (drConsulta.dsRet.Tables[0].Rows[0]["cd_filial"].ToInt32() > 0)
                {
                    if (drConsulta.dsRet.Tables[0].Rows[0]["cd_filial"].ToInt32() != clsObjetos.intCdFilial)
                    {
                        clsFuncoes.Advertencia("Codigo nao vinculado a esta Filial.");
                        return String.Empty;
                    }
                }
                else
                {
                    clsFuncoes.Advertencia(" Codigo da filial nao vinculado ao usuario da pesquisa.");
                    return String.Empty;
                }
              
                return drConsulta.dsRet.Tables[0].Rows[0]["nm_fun"].ToString();
            }
        }

        /// <summary>
        /// Passes getReg's result straight back, with dsRet filled by getReg. sCampos defaults to
        /// every column, and rows are ordered by cd_fun.
        /// </summary>
        public  bool Get(ref  DataSet dsRet, double dblCodigo, string sCampos = "*")
        {            
            if (_CnDB.getReg(ref dsRet, "fp_func", sCampos,
                        "cd_fun=" + dblCodigo.ToString(), "cd_fun", 0))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
