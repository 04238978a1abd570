using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Npgsql;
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
        public static bool bCancelaPesquisa;
        private static bool bMostrarConfirmacaoCupomEletronico;
        public Form FormFinalizaVenda { get; set; }
        public PDV_VD_ORC DadosVendaOrc { get; set; }
        public PDV_VD_PESQ_ATEND DadosPesquisaAtendimento { get; set; }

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
            strSql.Append(" WHERE cd_emp = @cd_emp AND cd_filial = @cd_filial AND cd_cx = @cd_cx AND st_vd = @st_vd");
            NpgsqlParameter[] parametros =
            {
                new NpgsqlParameter("cd_emp", clsObjetos.intCdEmp),
                new NpgsqlParameter("cd_filial", clsObjetos.intCdFilial),
                new NpgsqlParameter("cd_cx", clsObjetos.intNrCaixa),
                new NpgsqlParameter("st_vd", (int)enumStVd.stEmAndamento)
            };

            lngCdVd = 0;
            if (!_CnDB.getReg(ref ds, strSql, parametros, 1) || ds.Tables[0].Rows[0]["cd_vd"] == DBNull.Value)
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

            return GravaRegistro(DadosVenda, booControlaTransacao, "AlteraVenda");
        }

        // Grava um registro pelo UpdateClass, na transação própria quando booControlaTransacao.
        private bool GravaRegistro<T>(T registro, bool booControlaTransacao, string strMetodo) where T : class
        {
            try
            {
                if (booControlaTransacao && !_CnDB.BeginTransacion())
                    return false;

                bool bRetorno = _CnDB.UpdateClass<T>(registro);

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
                clsFuncoes.LogSistema("Erro em " + strMetodo + ": " + ex.Message);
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
            strSql.Append(" WHERE cd_emp = @cd_emp AND cd_filial = @cd_filial AND cd_vd = @cd_vd AND st_it = @st_it");
            strSql.Append(" ORDER BY " + (string.IsNullOrEmpty(strOrdem) ? "cd_it" : strOrdem));
            NpgsqlParameter[] parametros =
            {
                new NpgsqlParameter("cd_emp", intCdEmp),
                new NpgsqlParameter("cd_filial", intCdFilial),
                new NpgsqlParameter("cd_vd", lngCdVenda),
                new NpgsqlParameter("st_it", (int)eStIt)
            };

            if (!_CnDB.getReg(ref ds, strSql, parametros, booGeraLog ? 1 : 0))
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
        /// Reparte o desconto da venda (vlr_desc) pelos itens em vlr_desc_tot_rat, na proporção do líquido de
        /// cada um; o último leva a sobra do arredondamento. A nota e o cupom tomam o desconto dos itens.
        /// </summary>
        private bool RateiaDescontoVenda()
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("UPDATE pdv_vd_it i SET vlr_desc_tot_rat = CASE WHEN r.ultimo THEN @desc - r.anteriores ELSE r.parte END");
            strSql.Append(" FROM (SELECT cd_it, parte, cd_it = max(cd_it) OVER () AS ultimo,");
            strSql.Append("         COALESCE(sum(parte) OVER (ORDER BY cd_it ROWS BETWEEN UNBOUNDED PRECEDING AND 1 PRECEDING), 0) AS anteriores");
            strSql.Append("       FROM (SELECT cd_it, COALESCE(round(@desc * vlr_liq_it / NULLIF(sum(vlr_liq_it) OVER (), 0), 2), 0) AS parte FROM pdv_vd_it");
            strSql.Append("             WHERE cd_emp = @cd_emp AND cd_filial = @cd_filial AND cd_vd = @cd_vd AND st_it = @st_it) p) r");
            strSql.Append(" WHERE i.cd_emp = @cd_emp AND i.cd_filial = @cd_filial AND i.cd_vd = @cd_vd AND i.cd_it = r.cd_it");
            return _CnDB.ExecutaSQL(strSql, new[]
            {
                new NpgsqlParameter("desc", (decimal)Math.Round(DadosVenda.vlr_desc, 2)),
                new NpgsqlParameter("cd_emp", DadosVenda.cd_emp),
                new NpgsqlParameter("cd_filial", DadosVenda.cd_filial),
                new NpgsqlParameter("cd_vd", DadosVenda.cd_vd),
                new NpgsqlParameter("st_it", (int)enumStProdVd.stNormal)
            });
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
            DataSet ds = new DataSet();
            StringBuilder strSql = new StringBuilder(" SELECT cd_outr_procd FROM pdv_vd_glb_procd_outr_lib WHERE " + CriterioVenda + " AND cd_outr_procd = @cd_outr_procd");

            return _CnDB.getReg(ref ds, strSql, ParametrosVenda(lngCdVd, new NpgsqlParameter("cd_outr_procd", eCodProced.GetHashCode())), 1);
        }

        /// <summary>
        /// Soma dos cartões (PDV_VD_TEF) da venda atual, menos os desfeitos.
        /// </summary>
        public double getTotalRecebimentoCartoes()
        {
            DataSet ds = new DataSet();
            StringBuilder strSql = new StringBuilder();

            strSql.Append(" SELECT COALESCE(SUM(vl_cartao), 0) AS vl_cartao FROM pdv_vd_tef");
            strSql.Append(" WHERE " + CriterioVenda + " AND st_transacao IS DISTINCT FROM @st_cancelada");

            if (!_CnDB.getReg(ref ds, strSql, ParametrosVenda(lngCdVd, new NpgsqlParameter("st_cancelada", (int)enumCartaoStatusTransacaoTEF.Cancelada)), 1))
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
            strSql.Append(" WHERE rc_cli.cd_emp = @cd_emp AND rc_cli.cd_cli = @cd_cli");
            NpgsqlParameter[] parametros =
            {
                new NpgsqlParameter("cd_emp", clsObjetos.intCdEmp),
                new NpgsqlParameter("cd_cli", lngCdCli)
            };

            if (!_CnDB.getReg(ref ds, strSql, parametros, 1))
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
                return _CnDB.ExecutaSQL(new StringBuilder("DELETE FROM pdv_vd_it_lote WHERE " + CriterioVenda), ParametrosVenda(lngCdVenda));
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro em RemoverPDV_VD_IT_LOTE: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Grava DadosVenda como nova venda em andamento do caixa e guarda seu código em lngCdVd.
        /// Com incentivaDotz e sem cartão informado pede o CPF/cartão Dotz do cliente.
        /// </summary>
        public bool AbreVenda(Form owner, bool incentivaDotz, bool booGeraLog = true)
        {
            try
            {
                if (DadosVenda == null)
                    DadosVenda = new PDV_VD();

                if (incentivaDotz && string.IsNullOrEmpty(DadosVenda.nr_cartao_marka))
                {
                    PDV_VD vd = DadosVenda;
                    using (Forms.frmCpfNetPoints frmDotz = new Forms.frmCpfNetPoints(ref vd, "Informe o CPF ou cartão Dotz do cliente."))
                    {
                        frmDotz.ShowDialog(owner);
                        if (!string.IsNullOrEmpty(frmDotz.CartaoFidelidade))
                        {
                            DadosVenda.venda_dotz = true;
                            DadosVenda.nr_cartao_marka = frmDotz.CartaoFidelidade;
                        }
                    }
                }

                DadosVenda.cd_emp = clsObjetos.intCdEmp;
                DadosVenda.cd_filial = clsObjetos.intCdFilial;
                DadosVenda.cd_cx = clsObjetos.intNrCaixa;
                DadosVenda.cd_usu = MovimentoCaixa.lngCdUsu;
                DadosVenda.cd_mov = MovimentoCaixa.lngCdMovimento;
                DadosVenda.dt_vd = string.IsNullOrEmpty(MovimentoCaixa.sDtMovimento) ? clsFuncoes.GetData().ToDate() : MovimentoCaixa.sDtMovimento.ToDate();
                DadosVenda.hr_vd = clsFuncoes.GetDataHora().ToDate();
                DadosVenda.dt_cad = DadosVenda.hr_vd;
                DadosVenda.st_vd = enumStVd.stEmAndamento;
                DadosVenda.vs_pdv = clsObjetos.strVersaoPDV;
                if (DadosVenda.cd_cli == 0)
                    DadosVenda.cd_cli = new Cliente(_CnDB).GetClienteConsFinal();

                PDV_VD vdNova = DadosVenda;
                if (!_CnDB.generateNextID<PDV_VD>(ref vdNova) || !_CnDB.InsertClass<PDV_VD>(vdNova, false, false, booGeraLog))
                    return false;

                lngCdVd = vdNova.cd_vd;
                return true;
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro em AbreVenda: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Emissão fiscal da venda em DadosVenda: toma o número e a série da nota do caixa, emite a
        /// NFC-e (ou MFe) e, autorizada, grava a venda como finalizada e a numeração no PDV.xml.
        /// </summary>
        public bool FinalizaVenda(bool forcarEmissaoPeloPDV)
        {
            try
            {
                long lngNrNota = 0;
                string strSerie = string.Empty;

                if (DadosVenda == null || !BuscaNumeroNotaAtual(ref lngNrNota, ref strSerie))
                    return false;

                DadosVenda.nr_ecf = lngNrNota;
                DadosVenda.cd_nf = lngNrNota;
                DadosVenda.cd_nf_serie = strSerie;
                DadosVenda.vlr_liq_vd = Math.Round(DadosVenda.vlr_vd - DadosVenda.vlr_desc + DadosVenda.vlr_frete_tot, 2);
                if (!RateiaDescontoVenda() || !AlteraVenda())
                    return false;

                bool bEmitiu;
                if (clsObjetos.Emissor == enumTipoEmissor.MFE)
                {
                    bEmitiu = new Mfe(_CnDB).EnviarDadosVenda();
                }
                else
                {
                    clsNFCe NFCe = new clsNFCe(_CnDB);
                    NFCe.ContingOffLine = ContingOffLine;
                    NFCe.lblMsg = LabelMsg;
                    bEmitiu = NFCe.NFCeEnvia(forcarEmissaoPeloPDV);
                }
                if (!bEmitiu)
                    return false;

                // A emissão gravou os dados da nota na venda; são trazidos para DadosVenda.
                PDV_VD vdNota = new PDV_VD();
                if (!getVendaAtual(ref vdNota))
                    return false;
                DadosVenda.nr_ecf = vdNota.nr_ecf;
                DadosVenda.cd_nf = vdNota.cd_nf;
                DadosVenda.chv_nfce = vdNota.chv_nfce;
                DadosVenda.flag_nfce = vdNota.flag_nfce;
                DadosVenda.url_danfe_nfce = vdNota.url_danfe_nfce;
                DadosVenda.inf_cpl_nfce = vdNota.inf_cpl_nfce;
                DadosVenda.tp_emis = vdNota.tp_emis;
                DadosVenda.nr_mfe = vdNota.nr_mfe;
                DadosVenda.st_vd = enumStVd.stNormal;
                if (!AlteraVenda())
                    return false;

                clsFuncoes.SetConfig(PDVXML.OutrosParametros, PDVXML.SecaoOutrosParametros.ProximaNumeracaoNota, (DadosVenda.nr_ecf + 1).ToString(), true);
                clsFuncoes.SetConfig(PDVXML.OutrosParametros, PDVXML.SecaoOutrosParametros.SerieNota, DadosVenda.cd_nf_serie, true);
                return true;
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro em FinalizaVenda: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Cancela a venda em andamento de DadosVenda e seus itens. Com booLiberaOrcamento os
        /// orçamentos vinculados voltam a pendentes.
        /// </summary>
        public bool CancelaVendaEmAndamento(bool booControlaTransacao, bool booLiberaOrcamento, bool booGeraLog = true)
        {
            try
            {
                if (DadosVenda == null)
                {
                    PDV_VD vd = new PDV_VD();
                    if (!getVendaAtual(ref vd, booGeraLog))
                        return false;
                    DadosVenda = vd;
                }
                CancelaVendaFidelize();
                QuitaConsignacaoConsignet();
                if (DadosVenda.cd_usu_cancel == 0)
                    DadosVenda.cd_usu_cancel = MovimentoCaixa.lngCdUsu;
                DadosVenda.st_vd = enumStVd.stCancelada;

                if (booControlaTransacao && !_CnDB.BeginTransacion())
                    return false;

                bool bRetorno = _CnDB.UpdateClass<PDV_VD>(DadosVenda, booGeraLog);
                if (bRetorno && ObtenhaListaDeItensDaVenda(DadosVenda.cd_emp, DadosVenda.cd_filial, DadosVenda.cd_vd).Count > 0)
                {
                    bRetorno = _CnDB.ExecutaSQL(new StringBuilder("UPDATE pdv_vd_it SET st_it = @st_it, cd_usu_cancel = @cd_usu_cancel" +
                        " WHERE cd_emp = @cd_emp AND cd_filial = @cd_filial AND cd_vd = @cd_vd"), new[]
                        {
                            new NpgsqlParameter("st_it", (int)enumStProdVd.stCancelado),
                            new NpgsqlParameter("cd_usu_cancel", DadosVenda.cd_usu_cancel),
                            new NpgsqlParameter("cd_emp", DadosVenda.cd_emp),
                            new NpgsqlParameter("cd_filial", DadosVenda.cd_filial),
                            new NpgsqlParameter("cd_vd", DadosVenda.cd_vd)
                        });
                }
                if (bRetorno && booLiberaOrcamento)
                    bRetorno = AlteraStatusOrcamentos(enumStsOrc.Pendente);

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
                clsFuncoes.LogSistema("Erro em CancelaVendaEmAndamento: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Venda Fidelize liberada (pré-venda ou confirmada): cancelada no Fidelize, que deixa pend_conf_fidelize
        /// em DadosVenda; uma falha é avisada e o cancelamento da venda segue.
        /// </summary>
        private void CancelaVendaFidelize()
        {
            if (DadosVenda.tp_vd_api != (int)enumTipoVendaConvenioApi.fidelize || string.IsNullOrEmpty(DadosVenda.nr_autorizacao_marka))
                return;
            long lngVendaAtual = lngCdVd;
            try
            {
                PDV_VD vendaFidelize = DadosVenda;
                new PDVNFCe.Convenio.Fidelize().CancelaVendaFidelize(ref vendaFidelize);
            }
            catch (Exception ex)
            {
                clsFuncoes.Advertencia(ex.Message);
            }
            lngCdVd = lngVendaAtual;
        }

        /// <summary>
        /// Venda consignada em folha pela Consignet: a consignação é quitada; uma falha é avisada e o cancelamento segue.
        /// </summary>
        private void QuitaConsignacaoConsignet()
        {
            if (string.IsNullOrEmpty(DadosVenda.nr_contrato_consignet))
                return;
            var consignet = new PDVNFCe.Convenio.ApiConsignet(null);
            if (!consignet.QuitaConsignacao(DadosVenda, "CANCELAMENTO DA VENDA " + DadosVenda.cd_vd))
                clsFuncoes.Advertencia("Não foi possível quitar a consignação Consignet: " + consignet.MsgRetorno);
        }

        /// <summary>
        /// Cancela (ou inutiliza) na SEFAZ a nota da venda finalizada em DadosVenda e grava a venda
        /// como cancelada.
        /// </summary>
        public bool CancelaVendaFinalizada(bool ehCancelamentoAutomatico)
        {
            try
            {
                var posConnect = new Integracoes.PosConnect.PosConnect();
                if (!posConnect.ValidaCancelamentoVendaPosConnect(DadosVenda.cd_emp, DadosVenda.cd_filial, DadosVenda.cd_vd))
                    return false;

                EST_NFCE_ENV estEnv = new EST_NFCE_ENV();
                estEnv.cd_emp = DadosVenda.cd_emp;
                estEnv.cd_filial = DadosVenda.cd_filial;
                estEnv.cd_nf = DadosVenda.nr_ecf;
                estEnv.cd_nf_serie = DadosVenda.cd_nf_serie;
                if (!_CnDB.getReg<EST_NFCE_ENV>(ref estEnv, 1))
                    estEnv = null;

                if (!new clsNFCe(_CnDB).CancelaOuInutilizaNota(estEnv, DadosVenda, ehCancelamentoAutomatico))
                    return false;

                CancelaVendaFidelize();
                DadosVenda.st_vd = enumStVd.stCancelada;
                if (!AlteraVenda())
                    return false;

                // O bônus CRM usado na venda e a venda informada ao CRM Bônus também são cancelados.
                if (!string.IsNullOrEmpty(DadosVenda.user_id_crm_bonus))
                {
                    var crmBonus = CrmBonus.CrmBonusManager.Resolver<CrmBonus.Controller.CrmBonusDadosVendaController>();
                    PDV_VD vendaCrm = DadosVenda;
                    crmBonus.CancelaUtilizacaoBonus(ref vendaCrm);
                    crmBonus.CancelaVendasBonus(ref vendaCrm);
                }
                QuitaConsignacaoConsignet();
                posConnect.CancelarPedidosPosConnectVenda(DadosVenda.cd_emp, DadosVenda.cd_filial, DadosVenda.cd_vd);
                return true;
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro em CancelaVendaFinalizada: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Reenvia a inutilização pendente da nota de DadosVenda e grava a venda.
        /// </summary>
        public bool CancelaInutilizacaoPendente()
        {
            try
            {
                if (!new clsNFCe(_CnDB).InutilzarNFCE(DadosVenda.nr_ecf, DadosVenda.cd_nf_serie, DadosVenda.cd_vd, true))
                    return false;
                return AlteraVenda();
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro em CancelaInutilizacaoPendente: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Grava o item de DadosVendaItem (já marcado cancelado pelo chamador) e recalcula a venda.
        /// </summary>
        public bool CancelaProduto()
        {
            try
            {
                if (!_CnDB.BeginTransacion())
                    return false;

                bool bRetorno = _CnDB.UpdateClass<PDV_VD_IT>(DadosVendaItem) && AtualizaValoresVenda(false, false);

                if (bRetorno) _CnDB.CommitTransacion();
                else _CnDB.RollbackTransacion();
                return bRetorno;
            }
            catch (Exception ex)
            {
                if (_CnDB.StateTrnOpen) _CnDB.RollbackTransacion();
                clsFuncoes.LogSistema("Erro em CancelaProduto: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Aplica aos itens da venda os descontos dos programas ligados (Bem Mais, Reshop, Beltaro Promo, Cresce
        /// Vendas, parceiro) e grava os itens alterados; com booDescontosPropz consulta também a Propz.
        /// </summary>
        public void AplicaDescontosVenda(PDV_VD DadosVenda, Form owner = null, bool booDescontosPropz = false, bool booAberturaVendaDiretoPDV = false)
        {
            try
            {
                ItensVendaAlterados.Clear();

                if (BemMaisFidelidade != null)
                {
                    // O CPF da venda chega ao Bem Mais (consulta o cadastro só quando muda).
                    string cpfBemMais = clsFuncoes.LimpaNumeros(DadosVenda.cgc_cpf ?? "");
                    if (cpfBemMais != "" && BemMaisFidelidade.cpfCliente != cpfBemMais)
                        BemMaisFidelidade.cpfCliente = cpfBemMais;
                    foreach (PDV_VD_IT itemVenda in ObtenhaListaDeItensDaVenda(DadosVenda.cd_emp, DadosVenda.cd_filial, DadosVenda.cd_vd))
                    {
                        PDV_VD_IT produtoVenda = itemVenda;
                        if (AplicaDescontoBemMais(ref produtoVenda))
                            ItensVendaAlterados.Add(produtoVenda);
                    }
                }
                if (Reshop != null)
                    ValidaDescontosReshop(DadosVenda);
                if (ApiCresceVendas != null)
                    ValidaDescontosCresceVendas(DadosVenda);

                if (ItensVendaAlterados.Count > 0)
                    PersisteProdutosAlterados(ItensVendaAlterados, true);
                if (BeltaroPromo != null)
                    PersisteProdutosAlterados(BeltaroPromo.AplicaDescontosPromo(true, false, true, DadosVenda, booAberturaVendaDiretoPDV), true);

                // Venda aberta no PDV: a função do banco monta antes os descontos do parceiro.
                if (DadosVenda.cd_parceiro > 0 && booAberturaVendaDiretoPDV)
                    ValidaDescontosParceiro(DadosVenda, true);
                ValidaDescontosParceiro(DadosVenda);

                if (booDescontosPropz && ApiPropz != null)
                    ValidaDescontosPropz(DadosVenda.cd_vd, DadosVenda, owner,
                        ObtenhaListaDeItensDaVenda(DadosVenda.cd_emp, DadosVenda.cd_filial, DadosVenda.cd_vd));
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro em AplicaDescontosVenda: " + ex.Message);
            }
        }

        /// <summary>
        /// Relê a venda atual em DadosVenda.
        /// </summary>
        public bool AtualizaDadosVenda()
        {
            PDV_VD vd = new PDV_VD();
            if (!getVendaAtual(ref vd))
                return false;
            DadosVenda = vd;
            return true;
        }

        /// <summary>
        /// Grava o item de DadosVendaItem.
        /// </summary>
        public bool AlteraVendaItens(bool booControlaTransacao = true)
        {
            return GravaRegistro(DadosVendaItem, booControlaTransacao, "AlteraVendaItens");
        }

        /// <summary>
        /// Retira da venda a linha do item, para que seja registrada de novo com o mesmo cd_it e a
        /// quantidade somada.
        /// </summary>
        public bool AtualizarQtdeItemVenda(ref PDV_VD_IT item)
        {
            try
            {
                string strCrit = " WHERE cd_emp = @cd_emp AND cd_filial = @cd_filial AND cd_vd = @cd_vd AND cd_it = @cd_it";
                PDV_VD_IT it = item;
                Func<NpgsqlParameter[]> parametros = () => new[]
                {
                    new NpgsqlParameter("cd_emp", it.cd_emp),
                    new NpgsqlParameter("cd_filial", it.cd_filial),
                    new NpgsqlParameter("cd_vd", it.cd_vd),
                    new NpgsqlParameter("cd_it", it.cd_it)
                };

                if (!_CnDB.BeginTransacion())
                    return false;

                DataSet ds = new DataSet();
                if (_CnDB.getReg(ref ds, new StringBuilder("SELECT cd_it FROM pdv_vd_it_lote" + strCrit), parametros(), 1))
                    _CnDB.ExecutaSQL(new StringBuilder("DELETE FROM pdv_vd_it_lote" + strCrit), parametros());
                bool bRetorno = _CnDB.ExecutaSQL(new StringBuilder("DELETE FROM pdv_vd_it" + strCrit), parametros());

                if (bRetorno) _CnDB.CommitTransacion();
                else _CnDB.RollbackTransacion();
                return bRetorno;
            }
            catch (Exception ex)
            {
                if (_CnDB.StateTrnOpen) _CnDB.RollbackTransacion();
                clsFuncoes.LogSistema("Erro em AtualizarQtdeItemVenda: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Itens normais da venda atual.
        /// </summary>
        public List<PDV_VD_IT> ObtenhaListaDeItensAtivosDaVenda(bool booGeraLog = true)
        {
            return ObtenhaListaDeItensDaVenda(clsObjetos.intCdEmp, clsObjetos.intCdFilial, lngCdVd, enumStProdVd.stNormal, string.Empty, booGeraLog);
        }

        /// <summary>
        /// Número da nota a emitir e série do caixa (EST_NFCE_NR; sem contador, o número inicial da série).
        /// </summary>
        public bool BuscaNumeroNotaAtual(ref long lngNrNota, ref string strSerie)
        {
            DataSet ds = new DataSet();
            StringBuilder strSql = new StringBuilder();

            strSql.Append(" SELECT nf.cd_nf_serie, nf.cd_nf_ini, COALESCE(nr.cd_nf, 0) AS cd_nf");
            strSql.Append(" FROM pdv_cx_est_nf_serie nf LEFT JOIN est_nfce_nr nr ON nr.cd_emp = nf.cd_emp");
            strSql.Append(" AND nr.cd_filial = nf.cd_filial AND nr.cd_nf_serie = nf.cd_nf_serie");
            strSql.Append(" WHERE nf.cd_emp = @cd_emp AND nf.cd_filial = @cd_filial AND nf.cd_cx = @cd_cx");
            NpgsqlParameter[] parametros =
            {
                new NpgsqlParameter("cd_emp", clsObjetos.intCdEmp),
                new NpgsqlParameter("cd_filial", clsObjetos.intCdFilial),
                new NpgsqlParameter("cd_cx", clsObjetos.intNrCaixa)
            };

            if (!_CnDB.getReg(ref ds, strSql, parametros, 1))
                return false;

            DataRow dr = ds.Tables[0].Rows[0];
            strSerie = dr["cd_nf_serie"].ToString();
            lngNrNota = dr["cd_nf"].ToLong() > 0 ? dr["cd_nf"].ToLong() : Math.Max(dr["cd_nf_ini"].ToLong(), 1);
            return true;
        }

        /// <summary>
        /// Número da próxima nota do caixa (0 sem série configurada).
        /// </summary>
        public long getProximoNumeroNota()
        {
            long lngNrNota = 0;
            string strSerie = string.Empty;
            BuscaNumeroNotaAtual(ref lngNrNota, ref strSerie);
            return lngNrNota;
        }

        /// <summary>
        /// Último número de nota da série gravado no PDV.xml (0 se o arquivo guarda outra série).
        /// </summary>
        public long ObtemNumeracaoPDVXML(string strSerie)
        {
            if (clsFuncoes.GetConfig(PDVXML.OutrosParametros, PDVXML.SecaoOutrosParametros.SerieNota, true) != strSerie)
                return 0;
            return Math.Max(clsFuncoes.GetConfig(PDVXML.OutrosParametros, PDVXML.SecaoOutrosParametros.ProximaNumeracaoNota, true).ToLong() - 1, 0);
        }

        /// <summary>
        /// Maior número de nota da série nas vendas da filial, fora a venda lngCdVdDesconsiderar.
        /// </summary>
        public long ObtemNumeracaoBaseVendas(long lngCdVdDesconsiderar, string strSerie)
        {
            DataSet ds = new DataSet();
            StringBuilder strSql = new StringBuilder();

            strSql.Append(" SELECT cd_nf_serie, MAX(nr_ecf) AS nr_ecf FROM pdv_vd");
            strSql.Append(" WHERE cd_emp = @cd_emp AND cd_filial = @cd_filial AND cd_vd <> @cd_vd");
            strSql.Append(" GROUP BY cd_nf_serie");

            if (!_CnDB.getReg(ref ds, strSql, ParametrosVenda(lngCdVdDesconsiderar), 1))
                return 0;
            DataRow dr = ds.Tables[0].AsEnumerable().FirstOrDefault(x => x["cd_nf_serie"].ToString() == strSerie);
            return dr == null ? 0 : dr["nr_ecf"].ToLong();
        }

        /// <summary>
        /// Código de ativação SAT/MFe do caixa (vazio sem configuração).
        /// </summary>
        public string ConsultaCodigoAtivacaoMfe()
        {
            PDV_CX_NFCE objCxNFCe = new PDV_CX_NFCE();
            objCxNFCe.cd_emp = clsObjetos.intCdEmp;
            objCxNFCe.cd_filial = clsObjetos.intCdFilial;
            objCxNFCe.cd_cx = clsObjetos.intNrCaixa;
            if (!_CnDB.getReg<PDV_CX_NFCE>(ref objCxNFCe, 1))
                return string.Empty;
            return objCxNFCe.ativacao_sat ?? string.Empty;
        }

        /// <summary>
        /// Código de barras do produto.
        /// </summary>
        public string getCodBarras(long lngCdProd)
        {
            return new Produtos.Produto(_CnDB).BuscaCodigoBarras(lngCdProd);
        }

        /// <summary>
        /// A venda atual tem itens de revenda (fora do ISS), com ou sem serviços: há NFC-e a imprimir.
        /// </summary>
        public bool ContemProdutosRevendaAndServicoNaVenda()
        {
            List<PDV_VD_IT> lstItens = ObtenhaListaDeItensAtivosDaVenda(false);
            return lstItens.Any(x => x.tipo_imposto != enumTpImposto.tpImpostoISS);
        }

        /// <summary>
        /// Espera no teclado de pesquisa (porta do PDV.xml, seção TecladoSatisfacao) a nota do
        /// cliente, de 1 a 9, em ret. Falso sem teclado, sem resposta em um minuto ou se o operador
        /// cancelou a pesquisa (bCancelaPesquisa).
        /// </summary>
        public bool ComunicaTecladoPesquisa(ref string ret)
        {
            System.IO.Ports.SerialPort porta = null;
            try
            {
                bCancelaPesquisa = false;
                porta = new System.IO.Ports.SerialPort(clsFuncoes.GetConfig("TecladoSatisfacao", "Porta"),
                                                       clsFuncoes.GetConfig("TecladoSatisfacao", "Velocidade").ToInt32());
                porta.Open();
                porta.DiscardInBuffer();

                if (LabelMsg != null)
                {
                    LabelMsg.Text = "Aguardando resposta da pesquisa de atendimento...";
                    LabelMsg.Refresh();
                }

                DateTime dtLimite = DateTime.Now.AddMinutes(1);
                while (!bCancelaPesquisa && DateTime.Now < dtLimite)
                {
                    // Sob o Mono, ReadExisting sem bytes à espera bloqueia até chegar algum.
                    string strLido = porta.BytesToRead > 0 ? porta.ReadExisting() : string.Empty;
                    char chResp = strLido.FirstOrDefault(c => c >= '1' && c <= '9');
                    if (chResp != default(char))
                    {
                        ret = chResp.ToString();
                        return true;
                    }
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(100);
                }
                return false;
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro em ComunicaTecladoPesquisa: " + ex.Message);
                return false;
            }
            finally
            {
                bCancelaPesquisa = false;
                if (porta != null && porta.IsOpen)
                    porta.Close();
            }
        }

        /// <summary>
        /// Liga ou desliga a confirmação do cupom eletrônico da venda.
        /// </summary>
        public static void MostrarConfirmacaoCupomEletronico(bool booMostrar)
        {
            bMostrarConfirmacaoCupomEletronico = booMostrar;
        }

        /// <summary>
        /// A venda tem orçamento de entrega vinculado.
        /// </summary>
        public bool VendaEntrega(long lngCdVenda)
        {
            DataSet ds = new DataSet();
            return _CnDB.getReg(ref ds, new StringBuilder("SELECT cd_orc FROM pdv_vd_orc WHERE " + CriterioVenda + " AND tp_orc_entg > 0"),
                ParametrosVenda(lngCdVenda), 1);
        }

        /// <summary>
        /// A venda atual veio de um orçamento de entrega.
        /// </summary>
        public bool VerificaSeOrcamentoParaEntrega()
        {
            return VendaEntrega(lngCdVd);
        }

        /// <summary>
        /// Grava o vínculo da venda com o orçamento de DadosVendaOrc.
        /// </summary>
        public bool AdicionaVinculoOrcamento()
        {
            try
            {
                return _CnDB.InsertClass<PDV_VD_ORC>(DadosVendaOrc, false);
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro em AdicionaVinculoOrcamento: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Põe na situação pedida os orçamentos vinculados à venda atual.
        /// </summary>
        public bool AlteraStatusOrcamentos(enumStsOrc eStsOrc)
        {
            DataSet ds = new DataSet();
            if (!_CnDB.getReg(ref ds, new StringBuilder("SELECT cd_orc FROM pdv_vd_orc WHERE " + CriterioVenda), ParametrosVenda(lngCdVd), 1))
                return true;

            Orcamento orcamento = new Orcamento(_CnDB);
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                if (!orcamento.AlteraStatusOrcamento(dr["cd_orc"].ToLong(), (byte)eStsOrc))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Grava a situação do pedido de televendas de DadosVenda e, havendo, a liberação do
        /// procedimento em DadosVendaProcd.
        /// </summary>
        public bool AlteraStsTeleVenda()
        {
            try
            {
                if (!_CnDB.BeginTransacion())
                    return false;

                bool bRetorno = _CnDB.UpdateClass<PDV_VD>(DadosVenda) &&
                                (DadosVendaProcd == null || GravaLiberacoesProcedimentoVenda());

                if (bRetorno) _CnDB.CommitTransacion();
                else _CnDB.RollbackTransacion();
                return bRetorno;
            }
            catch (Exception ex)
            {
                if (_CnDB.StateTrnOpen) _CnDB.RollbackTransacion();
                clsFuncoes.LogSistema("Erro em AlteraStsTeleVenda: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Linhas de strTabela do orçamento de televendas da venda atual (nr_orc), só da moeda
        /// pedida quando intCdMoeda >= 0.
        /// </summary>
        private bool getPagamentosPedidoTelevendas(ref DataSet ds, string strTabela, int intCdMoeda)
        {
            StringBuilder strSql = new StringBuilder();

            strSql.Append(" SELECT pg.* FROM pdv_vd");
            strSql.Append(" INNER JOIN " + strTabela + " pg ON pg.cd_emp = pdv_vd.cd_emp AND pg.cd_filial = pdv_vd.cd_filial AND pg.cd_orc = pdv_vd.nr_orc");
            strSql.Append(" WHERE pdv_vd.cd_emp = @cd_emp AND pdv_vd.cd_filial = @cd_filial AND pdv_vd.cd_vd = @cd_vd");
            if (intCdMoeda >= 0)
                strSql.Append(" AND pg.cd_moeda = @cd_moeda");

            try
            {
                return _CnDB.getReg(ref ds, strSql, ParametrosVenda(lngCdVd, new NpgsqlParameter("cd_moeda", intCdMoeda)), 1);
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro em getPagamentosPedidoTelevendas: " + ex.Message);
                return false;
            }
        }

        public bool getDinhPedidoTelevendas(ref DataSet ds)
        {
            return getPagamentosPedidoTelevendas(ref ds, "est_orc_pag", (int)enumTpFormaPgto.TpFormaPgtoDinheiro);
        }

        public bool getCartaoPedidoTelevendas(ref DataSet ds)
        {
            return getPagamentosPedidoTelevendas(ref ds, "est_orc_pag", (int)enumTpFormaPgto.TpFormaPgtoCartao);
        }

        public bool getConvenioPedidoTelevendas(ref DataSet ds)
        {
            return getPagamentosPedidoTelevendas(ref ds, "est_orc_pag", (int)enumTpFormaPgto.TpFormaPgtoConvenio);
        }

        public bool getCrediarioPedidoTelevendas(ref DataSet ds)
        {
            return getPagamentosPedidoTelevendas(ref ds, "est_orc_pag", (int)enumTpFormaPgto.TpFormaPgtoCrediario);
        }

        public bool getCartoesPedidoTelevendas(ref DataSet ds)
        {
            return getPagamentosPedidoTelevendas(ref ds, "est_orc_pag_cartao", -1);
        }

        public bool getPosPedidoTelevendasCartao(ref DataSet ds)
        {
            return getPagamentosPedidoTelevendas(ref ds, "est_orc_pag_pos", -1);
        }

        public bool getPosPedidoTelevendasPix(ref DataSet ds)
        {
            return getPagamentosPedidoTelevendas(ref ds, "est_orc_pag_pix", -1);
        }

        /// <summary>
        /// Pede o CPF/CNPJ do cliente para o CRM e o liga à venda vd (cliente cadastrado com esse
        /// documento). Falso se nada foi informado.
        /// </summary>
        public bool InformaCrm(ref PDV_VD vd, Form owner)
        {
            string strCpf;
            using (Forms.frmCpfNetPoints frmCpf = new Forms.frmCpfNetPoints(ref vd, ""))
            {
                frmCpf.ShowDialog(owner);
                strCpf = frmCpf.CartaoFidelidade;
            }
            if (string.IsNullOrEmpty(strCpf))
                return false;

            vd.cgc_cpf = strCpf;
            DataSet ds = new DataSet();
            if (new Cliente(_CnDB).Get(ref ds, strCpf, "cd_cli"))
                vd.cd_cli = ds.Tables[0].Rows[0]["cd_cli"].ToLong();
            clienteInformouTelCRM = 1;
            return true;
        }

        /// <summary>
        /// Grava a resposta da pesquisa de atendimento em DadosPesquisaAtendimento.
        /// </summary>
        public bool AdicionaPesquisadeSatisfacao(bool booGeraLog = true)
        {
            try
            {
                return _CnDB.InsertClass<PDV_VD_PESQ_ATEND>(DadosPesquisaAtendimento, false, false, booGeraLog);
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro em AdicionaPesquisadeSatisfacao: " + ex.Message);
                return false;
            }
        }


        #endregion
    }
}
