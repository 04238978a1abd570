using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Npgsql;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Objetos;

namespace PDVNFCe.PersistenciaDB
{
    /// <summary>
    /// Integrações da venda: Nortadex, PBMs, Plataforma/Beltaro Promo, Reshop, Propz e DermaClub.
    /// </summary>
    public partial class Venda
    {
        #region :: Atributos ::

        public PDV_VD_NORTADEX DadosVendaNortadex;

        #endregion

        #region :: Propriedades ::

        public PDVNFCe.BeltaroPromo.clsDescontosPromo beltaroPromo
        {
            get { return BeltaroPromo; }
        }

        /// <summary>
        /// A venda teve promoção condicionada a BIN de cartão.
        /// </summary>
        public static bool TevePromocaoComBin { get; set; }

        #endregion

        #region :: Métodos ::

        /// <summary>
        /// A venda tem transação Nortadex aberta (registro em PDV_VD_NORTADEX com transação).
        /// </summary>
        public bool TransacaoNortadexAberta(PDV_VD vd)
        {
            PDV_VD_NORTADEX objNortadex = new PDV_VD_NORTADEX();
            objNortadex.cd_emp = vd.cd_emp;
            objNortadex.cd_filial = vd.cd_filial;
            objNortadex.cd_vd = vd.cd_vd;

            return _CnDB.getReg<PDV_VD_NORTADEX>(ref objNortadex, 1) && !string.IsNullOrEmpty(objNortadex.nr_transacao);
        }

        /// <summary>
        /// Grava DadosVendaNortadex na venda.
        /// </summary>
        public bool GravaDadosVendaNortadex()
        {
            try
            {
                return _CnDB.UpdateOrInsertClass<PDV_VD_NORTADEX>(DadosVendaNortadex, false);
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro em GravaDadosVendaNortadex: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Grava o recebimento em convênio Nortadex: a forma e o valor em DadosVendaNortadex e o
        /// valor do convênio em DadosVenda, com o dinheiro recalculado pelo restante.
        /// </summary>
        public bool AdicionaConvenioNortadex()
        {
            try
            {
                if (!_CnDB.BeginTransacion())
                    return false;

                PDV_VD vd = DadosVenda;
                vd.vlr_dinh = vd.vlr_liq_vd - (vd.vlr_chqs + vd.vlr_cartao + vd.vlr_tickets + vd.vlr_conv + vd.vlr_dup + vd.vlr_ncc + vd.vlr_conv_pbm) - vd.vlr_troco_chq;

                if (_CnDB.UpdateClass<PDV_VD_NORTADEX>(DadosVendaNortadex) && _CnDB.UpdateClass<PDV_VD>(vd))
                {
                    _CnDB.CommitTransacion();
                    return true;
                }

                _CnDB.RollbackTransacion();
                return false;
            }
            catch (Exception ex)
            {
                if (_CnDB.StateTrnOpen) _CnDB.RollbackTransacion();
                clsFuncoes.LogSistema("Erro em AdicionaConvenioNortadex: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Fecha ou confirma a transação Nortadex da venda (lngCdVenda 0 = venda atual). O cupom
        /// vinculado do fechamento vai para os comprovantes da venda.
        /// </summary>
        public bool ConfirmaVendaNortadex(enumNortadex eAcao, long lngCdVenda)
        {
            try
            {
                PDV_VD vd = new PDV_VD();
                PDV_VD_NORTADEX objNortadex = new PDV_VD_NORTADEX();

                vd.cd_emp = objNortadex.cd_emp = clsObjetos.intCdEmp;
                vd.cd_filial = objNortadex.cd_filial = clsObjetos.intCdFilial;
                vd.cd_vd = objNortadex.cd_vd = lngCdVenda > 0 ? lngCdVenda : lngCdVd;

                if (!_CnDB.getReg<PDV_VD>(ref vd, 1) || !_CnDB.getReg<PDV_VD_NORTADEX>(ref objNortadex, 1))
                    return false;

                using (PDVNFCe.Nortadex.clsWsConvenioNortadex objWsNortadex = new PDVNFCe.Nortadex.clsWsConvenioNortadex())
                {
                    objWsNortadex.DadosVenda = vd;
                    objWsNortadex.DadosNortadex = objNortadex;
                    objWsNortadex.SenhaCartao = SenhaNortadex ?? string.Empty;
                    objWsNortadex.lblMsg = LabelMsg;

                    if (eAcao == enumNortadex.Confirmar)
                        return objWsNortadex.ConfirmarTransacao();

                    if (!objWsNortadex.FecharTransacao())
                        return false;

                    return objWsNortadex.CupomVinculado.Trim().Length == 0 ||
                           clsComprovantes.AdicionaComprovante(objWsNortadex.CupomVinculado, ".txt");
                }
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro em ConfirmaVendaNortadex: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// BINs de cartão gravados no orçamento pela Plataforma Beltaro.
        /// </summary>
        public bool GetBinsPlataformaBeltaroOrc(ref DataSet dsBins, long lngCdOrc)
        {
            StringBuilder strSql = new StringBuilder();

            strSql.Append(" SELECT cod_bin FROM est_orc_beltaro_integracao_bins");
            strSql.Append(" WHERE cd_emp = @cd_emp AND cd_filial = @cd_filial AND cd_orc = @cd_orc");

            return _CnDB.getReg(ref dsBins, strSql, ParametrosOrcamento(lngCdOrc), 1);
        }

        /// <summary>
        /// Percentual de desconto pós-PBM do produto e o valor desse desconto sobre o que sobra
        /// ao cliente depois do reembolso e do convênio da PBM.
        /// </summary>
        public void CalculaDescontoPosPBM(Produtos.Produto oProduto, long lngCdOrc, long lngCdProd, double dblQt,
            double dblVlrTotIt, double dblVlrReembolPbm, double dblVlrConvPbm, ref double dblVlrDesc, ref double dblPercDesc)
        {
            oProduto.BuscaDescontosPosPBM(lngCdProd, dblQt, dblVlrTotIt, lngCdOrc, ref dblPercDesc, ref dblVlrDesc);
            dblVlrDesc = Math.Round(dblPercDesc * (dblVlrTotIt - dblVlrReembolPbm - dblVlrConvPbm)) / 100;
        }

        /// <summary>
        /// Valor líquido dos itens autorizados pela PBM na venda atual.
        /// </summary>
        public double getValorLiquidoProdutosPBM()
        {
            return Math.Round(ObtenhaListaDeItensDaVenda(clsObjetos.intCdEmp, clsObjetos.intCdFilial, lngCdVd)
                .Where(x => x.qt_aut_pbm > 0).Sum(x => x.vlr_liq_it), 2);
        }

        /// <summary>
        /// Registra no log os dados PBM (quantidade autorizada e campanha) dos produtos do orçamento.
        /// </summary>
        public static bool ConsultarDadosEstOrcCplPBM(long lngCdOrc)
        {
            DataSet ds = new DataSet();
            StringBuilder strSql = new StringBuilder();

            strSql.Append(" SELECT cd_prod, qt_aut_pbm, id_campanha_pbm FROM est_orc_cpl");
            strSql.Append(" WHERE cd_emp = @cd_emp AND cd_filial = @cd_filial AND cd_orc = @cd_orc");

            if (!clsObjetos.CN.getReg(ref ds, strSql, ParametrosOrcamento(lngCdOrc), 1))
            {
                clsFuncoes.LogSistema("EST_ORC_CPL sem produtos para o orçamento " + lngCdOrc.ToString());
                return false;
            }

            foreach (DataRow dr in ds.Tables[0].Rows)
                clsFuncoes.LogSistema("EST_ORC_CPL PBM: produto " + dr["cd_prod"].ToString() + " qt_aut_pbm " +
                                      dr["qt_aut_pbm"].ToString() + " id_campanha_pbm " + dr["id_campanha_pbm"].ToString());
            return true;
        }

        /// <summary>
        /// Confirma as PBMs de serviço web da venda atual (Farmácia Popular: autorização e
        /// recebimento; o cupom vinculado vai para os comprovantes PBM).
        /// </summary>
        public bool ConfirmaVendaPBMs()
        {
            try
            {
                PDV_VD vd = new PDV_VD();
                if (!getVendaAtual(ref vd))
                    return false;

                // Venda Fidelize: a pré-venda liberada antes do recebimento é confirmada no fechamento.
                if (vd.tp_vd_api == (int)enumTipoVendaConvenioApi.fidelize && !string.IsNullOrEmpty(vd.nr_autorizacao_marka))
                    return new PDVNFCe.Convenio.Fidelize().ConfirmarVenda(ref vd, ObtenhaListaDeItensAtivosDaVenda(false)) && _CnDB.UpdateClass<PDV_VD>(vd);

                if (vd.tipo_pbm != enumTpConv.FarmaciaPopular)
                    return true;

                using (PDVNFCe.WS.clsWSFarmaPop objFarmaPop = new PDVNFCe.WS.clsWSFarmaPop())
                {
                    objFarmaPop.DadosVenda = vd;
                    objFarmaPop.lblMsg = LabelMsg;

                    if (!objFarmaPop.ConfirmarAutorizacao() || !objFarmaPop.ConfirmaRecebimento())
                        return false;

                    return clsComprovantes.AdicionaComprovante(objFarmaPop.CupomVinculado + "\n", "-pbm.txt", true);
                }
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro em ConfirmaVendaPBMs: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Marca a venda de convênio corporativo Funcional com o tipo PBM Funcional Card.
        /// </summary>
        public bool AtualizaTipoPBMFuncionalCorporativo(long lngCdVenda, int intCdCx)
        {
            try
            {
                PDV_VD vd = new PDV_VD();
                vd.cd_emp = clsObjetos.intCdEmp;
                vd.cd_filial = clsObjetos.intCdFilial;
                vd.cd_vd = lngCdVenda;

                if (!_CnDB.getReg<PDV_VD>(ref vd, 1) || vd.cd_cx != intCdCx)
                    return false;

                vd.tipo_pbm = enumTpConv.FuncCard;
                return _CnDB.UpdateClass<PDV_VD>(vd);
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro em AtualizaTipoPBMFuncionalCorporativo: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Aplica os descontos Reshop aos itens da venda e grava os itens alterados.
        /// </summary>
        public bool AplicaDescReshop(PDV_VD vd)
        {
            ValidaDescontosReshop(vd);
            return PersisteProdutosAlterados(ItensVendaAlterados, true);
        }

        /// <summary>
        /// Aplica os descontos Propz aos itens e mostra a tela de melhor desconto.
        /// </summary>
        public void AplicaDescPropz(long lngCdVenda, PDV_VD vd, Form owner, List<PDV_VD_IT> lstItens)
        {
            ValidaDescontosPropz(lngCdVenda, vd, owner, lstItens);
        }

        /// <summary>
        /// Itens normais da venda cujo produto participa de projeto PBM DermaClub.
        /// </summary>
        public List<PDV_VD_IT> ObtenhaListaDeItensDaVendaDermaClub(int intCdEmp, int intCdFilial, long lngCdVenda)
        {
            DataSet ds = new DataSet();
            StringBuilder strSql = new StringBuilder();

            strSql.Append(" SELECT it.* FROM pdv_vd_it it");
            strSql.Append(" WHERE it.cd_emp = @cd_emp AND it.cd_filial = @cd_filial AND it.cd_vd = @cd_vd AND it.st_it = @st_it");
            strSql.Append(" AND EXISTS (SELECT 1 FROM est_pbm_projeto_est_prod eppep");
            strSql.Append("    INNER JOIN est_pbm_projeto_rc_cli_conv epprcc ON eppep.cd_emp = epprcc.cd_emp AND eppep.cd_projeto = epprcc.cd_projeto");
            strSql.Append("    INNER JOIN rc_cli_conv rcc ON rcc.cd_emp = epprcc.cd_emp AND rcc.cd_conv = epprcc.cd_conv");
            strSql.Append("    INNER JOIN rc_cli rc ON rc.cd_cli = rcc.cd_cli AND rc.cd_emp = rcc.cd_emp");
            strSql.Append("    WHERE rc.rot_conv_ext = @rot_conv_ext");
            strSql.Append("    AND eppep.cd_emp = it.cd_emp AND eppep.cd_prod = it.cd_prod)");
            strSql.Append(" ORDER BY it.cd_it");
            NpgsqlParameter[] parametros =
            {
                new NpgsqlParameter("cd_emp", intCdEmp),
                new NpgsqlParameter("cd_filial", intCdFilial),
                new NpgsqlParameter("cd_vd", lngCdVenda),
                new NpgsqlParameter("st_it", (int)enumStProdVd.stNormal),
                new NpgsqlParameter("rot_conv_ext", (int)enumTpConv.DermaClub)
            };

            if (!_CnDB.getReg(ref ds, strSql, parametros, 1))
                return new List<PDV_VD_IT>();

            return _CnDB.DataSetToClassList<PDV_VD_IT>(ds);
        }

        /// <summary>
        /// Grava o NSU host da finalização DermaClub nos itens autorizados da venda.
        /// </summary>
        public bool atualizaItensVendaDermaClub(long lngCdVenda, string strNsuHost)
        {
            List<PDV_VD_IT> lstItens = ObtenhaListaDeItensDaVenda(clsObjetos.intCdEmp, clsObjetos.intCdFilial, lngCdVenda)
                .Where(x => x.qt_aut_pbm > 0).ToList();

            foreach (PDV_VD_IT item in lstItens)
                item.nr_autorizacao_pbm = strNsuHost;

            return lstItens.Count > 0 && PersisteProdutosAlterados(lstItens, false);
        }

        private static NpgsqlParameter[] ParametrosOrcamento(long lngCdOrc)
        {
            return new[]
            {
                new NpgsqlParameter("cd_emp", clsObjetos.intCdEmp),
                new NpgsqlParameter("cd_filial", clsObjetos.intCdFilial),
                new NpgsqlParameter("cd_orc", lngCdOrc)
            };
        }

        #endregion
    }
}
