using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Conexao;
using PDVNFCe.Objetos;

namespace PDVNFCe.PersistenciaDB
{
    /// <summary>
    /// Núcleo da venda: a venda em andamento do caixa (PDV_VD, st_vd em andamento), seus itens
    /// (PDV_VD_IT) e totais.
    /// </summary>
    public partial class Venda
    {
        #region :: Atributos ::

        public PDV_VD DadosVenda;
        public PDV_VD_IT DadosVendaItem;
        public PDV_VD_TEF DadosVendaTEF;
        public List<PDV_VD_IT> ItensVendaAlterados = new List<PDV_VD_IT>();
        public bool retornarAoPdvTelaMelhorDesconto;
        private bool dtInicioExclusaoIcmsPisCofins;
        private PDVNFCe.Fidelidade.BemMais BemMaisFidelidade;
        private PDVNFCe.Convenio.ApiReShop Reshop;
        private PDVNFCe.Convenio.ApiCresceVendas ApiCresceVendas;
        private PDVNFCe.Convenio.ApiPropz ApiPropz;
        private PDVNFCe.BeltaroPromo.clsDescontosPromo BeltaroPromo;

        #endregion

        #region :: Propriedades ::

        public PDV_VD_GLB_PROCD_OUTR_LIB DadosVendaProcd { get; set; }
        public Label LabelMsg { get; set; }
        public bool FECOP_POR_UF { get; set; }
        public long codCliente { get; set; }
        public bool ContingOffLine { get; set; }
        public string SenhaNortadex { get; set; }

        public static long clienteInformouTelCRM { get; set; }

        /// <summary>
        /// O dinheiro em caixa do movimento passou do valor máximo do parâmetro.
        /// </summary>
        public static bool BloqueiaPdvSangria
        {
            get
            {
                return clsParametros.VALOR_MAX_EM_CAIXA > 0 &&
                       new MovimentoCaixa(clsObjetos.CN).RetornaValorDinheiroEmCaixa() > clsParametros.VALOR_MAX_EM_CAIXA;
            }
        }

        #endregion

        public Venda(clsDBConexao CnDB)
        {
            this._CnDB = CnDB;
        }

        #region :: Métodos ::

        public void SetBemMaisFidelidade(ref PDVNFCe.Fidelidade.BemMais BemMaisFidelidade)
        {
            this.BemMaisFidelidade = BemMaisFidelidade;
        }

        public void SetApiReShop(ref PDVNFCe.Convenio.ApiReShop Reshop)
        {
            this.Reshop = Reshop;
        }

        public void SetApiCresceVendas(ref PDVNFCe.Convenio.ApiCresceVendas ApiCresceVendas)
        {
            this.ApiCresceVendas = ApiCresceVendas;
        }

        public void SetApiPropz(ref PDVNFCe.Convenio.ApiPropz ApiPropz)
        {
            this.ApiPropz = ApiPropz;
        }

        public void SetBeltaroPromo(BeltaroPromo.clsDescontosPromo BeltaroPromo)
        {
            this.BeltaroPromo = BeltaroPromo;
        }

        /// <summary>
        /// Procura a venda em andamento do caixa e guarda seu código em lngCdVd (0 se não há).
        /// Com booCarregaDados a venda fica em DadosVenda.
        /// </summary>
        public bool VendaAberta(bool booCarregaDados = true)
        {
            DataSet ds = new DataSet();
            StringBuilder strSql = new StringBuilder();

            strSql.Append(" SELECT MAX(cd_vd) AS cd_vd FROM pdv_vd");
            strSql.Append(" WHERE cd_emp = " + clsObjetos.intCdEmp.ToString());
            strSql.Append(" AND cd_filial = " + clsObjetos.intCdFilial.ToString());
            strSql.Append(" AND cd_cx = " + clsObjetos.intNrCaixa.ToString());
            strSql.Append(" AND st_vd = " + ((int)enumStVd.stEmAndamento).ToString());

            lngCdVd = 0;
            if (!_CnDB.getReg(ref ds, strSql, 1) || ds.Tables[0].Rows[0]["cd_vd"] == DBNull.Value)
                return false;

            lngCdVd = ds.Tables[0].Rows[0]["cd_vd"].ToLong();

            if (booCarregaDados)
            {
                PDV_VD vd = new PDV_VD();
                if (!getVendaAtual(ref vd))
                    return false;
                DadosVenda = vd;
            }
            return true;
        }

        /// <summary>
        /// A venda de lngCdVd existe e ainda está em andamento.
        /// </summary>
        public bool VendaAbertaExiste()
        {
            PDV_VD vd = new PDV_VD();
            return lngCdVd > 0 && getVendaAtual(ref vd) && vd.st_vd == enumStVd.stEmAndamento;
        }

        /// <summary>
        /// Lê a venda de lngCdVd.
        /// </summary>
        public bool getVendaAtual(ref PDV_VD vd, bool booGeraLog = true)
        {
            if (lngCdVd == 0)
                return false;

            if (vd == null)
                vd = new PDV_VD();
            vd.cd_emp = clsObjetos.intCdEmp;
            vd.cd_filial = clsObjetos.intCdFilial;
            vd.cd_vd = lngCdVd;
            return _CnDB.getReg<PDV_VD>(ref vd, booGeraLog ? 1 : 0);
        }

        /// <summary>
        /// Grava DadosVenda.
        /// </summary>
        public bool AlteraVenda(bool booControlaTransacao = true)
        {
            if (DadosVenda == null)
                return false;

            try
            {
                if (booControlaTransacao && !_CnDB.BeginTransacion())
                    return false;

                bool bRetorno = _CnDB.UpdateClass<PDV_VD>(DadosVenda);

                if (booControlaTransacao)
                {
                    if (bRetorno) _CnDB.CommitTransacion();
                    else _CnDB.RollbackTransacion();
                }
                return bRetorno;
            }
            catch (Exception ex)
            {
                if (booControlaTransacao && _CnDB.StateTrnOpen) _CnDB.RollbackTransacion();
                clsFuncoes.LogSistema("Erro em AlteraVenda: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Itens da venda na situação pedida, na ordem de strOrdem (cd_it se vazia).
        /// </summary>
        public List<PDV_VD_IT> ObtenhaListaDeItensDaVenda(int intCdEmp, int intCdFilial, long lngCdVenda,
            enumStProdVd eStIt = enumStProdVd.stNormal, string strOrdem = "", bool booGeraLog = false, bool booParam2 = false, bool booParam3 = false)
        {
            DataSet ds = new DataSet();
            StringBuilder strSql = new StringBuilder();

            strSql.Append(" SELECT * FROM pdv_vd_it");
            strSql.Append(" WHERE cd_emp = " + intCdEmp.ToString());
            strSql.Append(" AND cd_filial = " + intCdFilial.ToString());
            strSql.Append(" AND cd_vd = " + lngCdVenda.ToString());
            strSql.Append(" AND st_it = " + ((int)eStIt).ToString());
            strSql.Append(" ORDER BY " + (string.IsNullOrEmpty(strOrdem) ? "cd_it" : strOrdem));

            if (!_CnDB.getReg(ref ds, strSql, booGeraLog ? 1 : 0))
                return new List<PDV_VD_IT>();

            return _CnDB.DataSetToClassList<PDV_VD_IT>(ds);
        }

        /// <summary>
        /// Valor do desconto de qt unidades a dblVlrUnit com dblPercDesc %.
        /// </summary>
        public double CalculaValorDesconto(double dblQt, double dblVlrUnit, double dblPercDesc)
        {
            return Math.Round(dblQt * dblVlrUnit * dblPercDesc / 100, 2);
        }

        /// <summary>
        /// Põe no item a quantidade, o preço, o desconto e recalcula seus totais.
        /// </summary>
        public void AtualizaDescontoDoItem(ref PDV_VD_IT item, double dblQt, double dblVlDescOferta, double dblVlrIt,
            double dblPercDesc, double dblVlrDesc, int intTpDesc, int intCdTblDesc)
        {
            item.qt_it = dblQt;
            item.vl_desc_oferta = dblVlDescOferta;
            item.vlr_it = Math.Round(dblVlrIt, 2);
            item.tx_desc = dblPercDesc;
            item.vlr_tot_it = Math.Round(item.vlr_it * dblQt, 2);
            item.vlr_desc_it = Math.Round(dblVlrDesc, 2);
            item.vlr_liq_it = Math.Round(item.vlr_tot_it - item.vlr_desc_it, 2);
            item.tipo_desconto = intTpDesc;
            item.cd_tbl_desc = intCdTblDesc;
        }

        /// <summary>
        /// Grava os itens alterados e, com booAtualizaValores, os totais da venda.
        /// </summary>
        public bool PersisteProdutosAlterados(List<PDV_VD_IT> lstItens, bool booAtualizaValores, bool booControlaTransacao = true)
        {
            try
            {
                if (booControlaTransacao && !_CnDB.BeginTransacion())
                    return false;

                foreach (PDV_VD_IT item in lstItens)
                {
                    if (!_CnDB.UpdateClass<PDV_VD_IT>(item))
                    {
                        if (booControlaTransacao) _CnDB.RollbackTransacion();
                        return false;
                    }
                }

                if (booControlaTransacao)
                    _CnDB.CommitTransacion();

                ItensVendaAlterados.Clear();

                return !booAtualizaValores || AtualizaValoresVenda(false, false);
            }
            catch (Exception ex)
            {
                if (booControlaTransacao && _CnDB.StateTrnOpen) _CnDB.RollbackTransacion();
                clsFuncoes.LogSistema("Erro em PersisteProdutosAlterados: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Recalcula os totais da venda atual pelos itens normais: bruto, descontos dos itens,
        /// valor da venda e líquido (menos o desconto da venda, mais o frete).
        /// </summary>
        public bool AtualizaValoresVenda(bool booVdTelevendas, bool booVendaFuncionalConvenioCorporativo)
        {
            try
            {
                PDV_VD vd = new PDV_VD();
                if (!getVendaAtual(ref vd))
                    return false;

                List<PDV_VD_IT> lstItens = ObtenhaListaDeItensDaVenda(vd.cd_emp, vd.cd_filial, vd.cd_vd);

                vd.vlr_tot_prod = Math.Round(lstItens.Sum(x => x.vlr_tot_it), 2);
                vd.vlr_desc_itens = Math.Round(lstItens.Sum(x => x.vlr_desc_it), 2);
                vd.vlr_vd = Math.Round(lstItens.Sum(x => x.vlr_liq_it), 2);
                vd.vlr_liq_vd = Math.Round(vd.vlr_vd - vd.vlr_desc + vd.vlr_frete_tot, 2);

                DadosVenda = vd;
                return AlteraVenda(!_CnDB.StateTrnOpen);
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro em AtualizaValoresVenda: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Guarda o comprovante TEF/PBM da venda; um segundo comprovante da mesma venda entra
        /// no mesmo registro.
        /// </summary>
        public bool AdicionaComprovanteTefPbm(ref PDV_COMPROVANTES_ARMAZENADOS objComprovante, bool booControlaTransacao)
        {
            try
            {
                PDV_COMPROVANTES_ARMAZENADOS objGravado = new PDV_COMPROVANTES_ARMAZENADOS();
                objGravado.cd_emp = objComprovante.cd_emp;
                objGravado.cd_filial = objComprovante.cd_filial;
                objGravado.cd_cx = objComprovante.cd_cx;
                objGravado.cd_vd = objComprovante.cd_vd;

                if (booControlaTransacao && !_CnDB.BeginTransacion())
                    return false;

                bool bRetorno;
                if (_CnDB.getReg<PDV_COMPROVANTES_ARMAZENADOS>(ref objGravado, 1))
                {
                    objComprovante.comprovante_arm = objGravado.comprovante_arm.Concat(objComprovante.comprovante_arm).ToArray();
                    bRetorno = _CnDB.UpdateClass<PDV_COMPROVANTES_ARMAZENADOS>(objComprovante);
                }
                else
                {
                    bRetorno = _CnDB.InsertClass<PDV_COMPROVANTES_ARMAZENADOS>(objComprovante, false);
                }

                if (booControlaTransacao)
                {
                    if (bRetorno) _CnDB.CommitTransacion();
                    else _CnDB.RollbackTransacion();
                }
                return bRetorno;
            }
            catch (Exception ex)
            {
                if (booControlaTransacao && _CnDB.StateTrnOpen) _CnDB.RollbackTransacion();
                clsFuncoes.LogSistema("Erro em AdicionaComprovanteTefPbm: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Grava a liberação de procedimento em DadosVendaProcd.
        /// </summary>
        public bool GravaLiberacoesProcedimentoVenda()
        {
            try
            {
                return _CnDB.InsertClass<PDV_VD_GLB_PROCD_OUTR_LIB>(DadosVendaProcd, false);
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro em GravaLiberacoesProcedimentoVenda: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// O procedimento já foi liberado na venda atual.
        /// </summary>
        public bool VerificaProcedimentoJaLiberado(enumOutrosProcedimentos eCodProced)
        {
            PDV_VD_GLB_PROCD_OUTR_LIB objLib = new PDV_VD_GLB_PROCD_OUTR_LIB();
            string strCrit = "cd_emp = " + clsObjetos.intCdEmp.ToString() +
                             " AND cd_filial = " + clsObjetos.intCdFilial.ToString() +
                             " AND cd_vd = " + lngCdVd.ToString() +
                             " AND cd_outr_procd = " + eCodProced.GetHashCode().ToString();

            return _CnDB.getReg<PDV_VD_GLB_PROCD_OUTR_LIB>(ref objLib, 1, strCrit);
        }

        /// <summary>
        /// Soma dos cartões (PDV_VD_TEF) da venda atual.
        /// </summary>
        public double getTotalRecebimentoCartoes()
        {
            DataSet ds = new DataSet();
            StringBuilder strSql = new StringBuilder();

            strSql.Append(" SELECT COALESCE(SUM(vl_cartao), 0) AS vl_cartao FROM pdv_vd_tef");
            strSql.Append(" WHERE cd_emp = " + clsObjetos.intCdEmp.ToString());
            strSql.Append(" AND cd_filial = " + clsObjetos.intCdFilial.ToString());
            strSql.Append(" AND cd_vd = " + lngCdVd.ToString());

            if (!_CnDB.getReg(ref ds, strSql, 1))
                return 0;
            return Math.Round(ds.Tables[0].Rows[0]["vl_cartao"].ToDouble(), 2);
        }

        /// <summary>
        /// UF da cidade do cliente.
        /// </summary>
        public string RetornarUFCliente(long lngCdCli)
        {
            DataSet ds = new DataSet();
            StringBuilder strSql = new StringBuilder();

            strSql.Append(" SELECT glb_cid.uf FROM rc_cli");
            strSql.Append(" INNER JOIN glb_cid ON glb_cid.cd_cid = rc_cli.cd_cid");
            strSql.Append(" WHERE rc_cli.cd_emp = " + clsObjetos.intCdEmp.ToString());
            strSql.Append(" AND rc_cli.cd_cli = " + lngCdCli.ToString());

            if (!_CnDB.getReg(ref ds, strSql, 1))
                return string.Empty;
            return ds.Tables[0].Rows[0]["uf"].ToString();
        }

        /// <summary>
        /// Convênio/PBM da venda atual (Nenhum sem venda).
        /// </summary>
        public enumTpConv GetTipoPBMVenda()
        {
            PDV_VD vd = new PDV_VD();
            if (!getVendaAtual(ref vd))
                return enumTpConv.Nenhum;
            return vd.tipo_pbm;
        }

        /// <summary>
        /// Há venda aberta de convênio ou PBM.
        /// </summary>
        public bool VendaConvenioPbmAberta()
        {
            return VendaAberta(false) && GetTipoPBMVenda() != enumTpConv.Nenhum;
        }

        /// <summary>
        /// Primeiro item normal do produto na venda.
        /// </summary>
        public PDV_VD_IT ObtemItemDaVenda(long lngCdProd, PDV_VD vd)
        {
            return ObtenhaListaDeItensDaVenda(vd.cd_emp, vd.cd_filial, vd.cd_vd).FirstOrDefault(x => x.cd_prod == lngCdProd);
        }

        /// <summary>
        /// Apaga os lotes (PDV_VD_IT_LOTE) da venda.
        /// </summary>
        public bool RemoverPDV_VD_IT_LOTE(long lngCdVenda)
        {
            try
            {
                return _CnDB.Delete("pdv_vd_it_lote", "cd_emp = " + clsObjetos.intCdEmp.ToString() +
                                                      " AND cd_filial = " + clsObjetos.intCdFilial.ToString() +
                                                      " AND cd_vd = " + lngCdVenda.ToString());
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro em RemoverPDV_VD_IT_LOTE: " + ex.Message);
                return false;
            }
        }

        #endregion
    }
}
