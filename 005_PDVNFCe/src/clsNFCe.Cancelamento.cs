/*
 * Cancels or voids (inutiliza) a fiscal receipt after a sale is cancelled. CancelaOuInutilizaNota
 * chooses the route by emitter. SAT sales, and MFE with DLL plus an EST_NFCE_ENV record, go
 * straight to NFCeCancelamento. MFE without both of those either voids in contingency or
 * homologation, or returns the DLL flag. NFC-e goes through ConsultaCupomParaCancelamento, which
 * reads the SQLite control record, falling back to the session's last authorized receipt. It then
 * skips an already cancelled receipt, cancels with the stored protocol, asks SEFAZ for a protocol,
 * or voids the number. Only a successful NFC-e result writes the cancelled status back to SQLite.
 * Two lookup helpers read PIS/COFINS and GTIN barcode data.
 */
using System;
using System.Data;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using ZalreRo;
using ZalreRo.ClassesNFe;
using ZalreRo.Objetos;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Conexao;
using PDVNFCe.Forms;
using PDVNFCe.Impressao;
using PDVNFCe.Objetos;

namespace PDVNFCe
{
    public partial class clsNFCe : IDisposable
    {
        /// <summary>
        /// Fills dsPisCofins from EST_PROD_CPL for the current company and branch. It returns false
        /// for a non-numeric code, a failed query, a zero PIS or COFINS CST, or any exception,
        /// which is also shown through Critica. Example: CST PIS 1 with CST COFINS 0 returns false.
        /// </summary>
        private bool BuscaPisConfins(ref DataSet dsPisCofins, string cdProd)
        {
            try 
            {
                long codigoProduto;
                // Parsing first means only a number is concatenated into the SQL text; a code such
                // as "A1" returns false before any query runs.
                if (!long.TryParse(cdProd, out codigoProduto))
                    return false;

                var Sql = new StringBuilder();
                Sql.Clear();
                Sql.Append("SELECT CD_CST_PIS,PERC_PIS,CST_TP_TRIB_PIS,CD_CST_COFINS,PERC_COFINS,CST_TP_TRIB_COFINS  ");
                Sql.Append("FROM EST_PROD_CPL WHERE CD_EMP = " + clsObjetos.intCdEmp + " AND CD_FILIAL = " + clsObjetos.intCdFilial + " AND CD_PROD = " + codigoProduto);

                if (!_CnDB.getReg(ref dsPisCofins, Sql))
                    return false;

                clsFuncoes.LogSistema("Dados Pis/CofinsPIS:" + dsPisCofins.Tables[0].Rows[0]["CD_CST_PIS"].ToString() + "Cofins" + dsPisCofins.Tables[0].Rows[0]["CD_CST_COFINS"].ToString(), false);

                // Nao validar PIS/COFINS quando estiver em branco, pois caso esteja 00 na ST será calculado o valor como 00
                if (dsPisCofins.Tables[0].Rows[0]["CD_CST_PIS"].ToInt32() == 0 || dsPisCofins.Tables[0].Rows[0]["CD_CST_COFINS"].ToInt32() == 0)
                    return false;

                return true;
            }
            catch (Exception ex)
            { clsFuncoes.Critica(ex.Message); return false; }
        }
        /// <summary>
        /// The order matters: find the control record, stop early if it is already cancelled or
        /// voided, process, then persist the status. Without any record, the sale's number is
        /// voided instead of cancelled.
        /// </summary>
        public bool ConsultaCupomParaCancelamento(PDV_VD dadosVenda, bool  ehCancelamentoAutomatico)
        {
            var sqLite = ObterCupomParaCancelamento(dadosVenda);

            if (sqLite == null)
                return InutilizarNFCE(dadosVenda);

            // Returns true without contacting SEFAZ and without rewriting the record.
            if (IsCupomCanceladoOuInutilizado(sqLite))
                return true;

            bool resultado = ProcessarCancelamentoOuInutilizacao(sqLite, dadosVenda, ehCancelamentoAutomatico);

            // The status is saved only on success, so a failed attempt leaves the record eligible
            // for another try.
            if (resultado)
                AtualizarStatusCanceladoOuInutilizado(sqLite);

            return resultado;
        }


        /// <summary>
        /// Returns the SQLite control record for the sale. If there is none, it falls back to the
        /// receipt authorized in this session, but only when that receipt belongs to this same
        /// sale; otherwise it returns null.
        /// </summary>
        private PDV_NFCE_CONTROLE_SQLITE ObterCupomParaCancelamento(PDV_VD dadosVenda)
        {
            var sqLite = ConexaoSqLite.GetNFCe(dadosVenda);

            // Se não existir no banco, mas o cupom foi emitido nesta sessão, usa a última emitida
            if (sqLite == null && CupomRecemAutorizado(dadosVenda))
                sqLite = clsObjetos.UltimoCupomAutorizado;

            // Log e pausa para garantir leitura completa
            clsFuncoes.GeraLogObjeto(sqLite);
            clsFuncoes.Pausa(1, true);

            return sqLite;
        }

        /// <summary>
        /// Both sale code and sale date must match, so the same code on another date is not taken
        /// as this sale.
        /// </summary>
        private bool CupomRecemAutorizado(PDV_VD dadosVenda)
        {
            return clsObjetos.UltimoCupomAutorizado != null
                && clsObjetos.UltimoCupomAutorizado.cd_vd == dadosVenda.cd_vd
                && clsObjetos.UltimoCupomAutorizado.dt_vd == dadosVenda.dt_vd;
        }

        private bool IsCupomCanceladoOuInutilizado(PDV_NFCE_CONTROLE_SQLITE sqLite)
        {
            return sqLite.status_id == (int)EnumStEnvioSefaz.CanceladoOuInutilizado;
        }

        /// <summary>
        /// Three cases, tried in order: already sent to SEFAZ, so cancel with the record's own key
        /// and protocol; otherwise a protocol found through a SEFAZ query; otherwise void the
        /// number. The boolean result comes from whichever call runs.
        /// </summary>
        private bool ProcessarCancelamentoOuInutilizacao(PDV_NFCE_CONTROLE_SQLITE sqLite, PDV_VD dadosVenda, bool ehCancelamentoAutomatico)
        {
            string chaveNfce = string.Empty;
            string numeroProtocolo = string.Empty;

            // Caso 1: Foi autorizada mas ainda não gerou o protocolo dela
            if (sqLite.status_id == (int)EnumStEnvioSefaz.EnviadoSefaz)
            {
                LogCancelamentoSqLite(sqLite, dadosVenda);
                // Key, protocol and sale code come from the control record, while the cancelling
                // user and emission type come from the sale.
                return NFCeCancelamento(sqLite.chave, sqLite.aut_nfce, dadosVenda.cd_usu_cancel, sqLite.cd_vd, false, dadosVenda.tp_emis, false, ehCancelamentoAutomatico);
            }

            // Caso 2: Tenta buscar protocolo pela chave no banco (controle ou dados da venda)
            else if (BuscaDadosNotaSefaz(sqLite, ref chaveNfce, ref numeroProtocolo, dadosVenda))
            {
                clsFuncoes.LogSistema("Buscando dados Nota Direto Sefaz para cancelamento...", false);
                // Writing the protocol into the record object means the Update after a successful
                // cancellation also stores it.
                sqLite.aut_nfce = numeroProtocolo;
                return NFCeCancelamento(chaveNfce, numeroProtocolo, dadosVenda.cd_usu_cancel, dadosVenda.cd_vd, false, dadosVenda.tp_emis, false, ehCancelamentoAutomatico);
            }

            // Caso 3: Não encontrou protocolo → tenta inutilizar
            else
            {
                clsFuncoes.LogSistema("Inutilizando Nota Sefaz..", false);
                return InutilizarNFCE(dadosVenda);
            }
        }

        private void LogCancelamentoSqLite(PDV_NFCE_CONTROLE_SQLITE sqLite, PDV_VD dadosVenda)
        {
            clsFuncoes.LogSistema("Cancelando Nota Direto SqLite...", false);
            clsFuncoes.LogSistema($"NFCeCancelamento >> chave: {sqLite.chave}, aut_nfce: {sqLite.aut_nfce}, " +
                                  $"cd_usu_cancel: {dadosVenda.cd_usu_cancel}, cd_vd: {sqLite.cd_vd}, tp_emis: {dadosVenda.tp_emis}", false);
        }

        private void AtualizarStatusCanceladoOuInutilizado(PDV_NFCE_CONTROLE_SQLITE sqLite)
        {
            sqLite.status_id = (int)EnumStEnvioSefaz.CanceladoOuInutilizado;
            ConexaoSqLite.Update(sqLite);
        }

        /// <summary>
        /// Thin adapter that feeds the sale's ECF number, series and sale code to InutilzarNFCE.
        /// </summary>
        private bool InutilizarNFCE(PDV_VD dadosVenda)
        {
            return InutilzarNFCE(dadosVenda.nr_ecf, dadosVenda.cd_nf_serie, dadosVenda.cd_vd, false);
        }

        /// <summary>
        /// Queries SEFAZ twice at most: first the control record's key as a normal emission, then
        /// the sale's chv_nfce as a contingency emission. The first non-empty protocol wins and
        /// sets both ref outputs. If neither query yields one, both outputs are left untouched and
        /// the result is false.
        /// </summary>
        private bool BuscaDadosNotaSefaz(PDV_NFCE_CONTROLE_SQLITE sqLite, ref string chaveNfce, ref string numeroProtocolo, PDV_VD DadosVenda)
        {
            clsNFCe nfceController = new clsNFCe(_CnDB);
            bool resultado = false;
            retEnviNFe retorno;
            // For an enum, GetHashCode yields its underlying integer, which is what
            // ConsultaCupomFiscalSefaz receives as the environment code.
            enumTipoAmbiente tpAmb = clsParametros.AMBIENTE_PRODUCAO_NFCE == true ? enumTipoAmbiente.Producao : enumTipoAmbiente.Homologacao;

            retorno = nfceController.ConsultaCupomFiscalSefaz(sqLite.chave, clsFuncoes.ObtemCodigoUFEmissor(), tpAmb.GetHashCode(), enumTipoEmissao.EmitidaNormal);
            clsFuncoes.LogSistema("retornoCupomEmissaoNormal Retornou Protocolo: " + retorno.infProt.nProt , false);
            if (!string.IsNullOrEmpty(retorno.infProt.nProt))
            {
                numeroProtocolo = retorno.infProt.nProt;
                chaveNfce = sqLite.chave;
                clsFuncoes.LogSistema("Chave Sqlite: " + chaveNfce, false);
                return resultado = true;
            }
            else
            {
                retorno = nfceController.ConsultaCupomFiscalSefaz(DadosVenda.chv_nfce, clsFuncoes.ObtemCodigoUFEmissor(), tpAmb.GetHashCode(), enumTipoEmissao.EmitidaContigencia);
                clsFuncoes.LogSistema("retornoCupomEmissaoContigencia Retornou Protocolo: " + retorno.infProt.nProt , false);
                if (!string.IsNullOrEmpty(retorno.infProt.nProt))
                {
                    numeroProtocolo = retorno.infProt.nProt;
                    chaveNfce = DadosVenda.chv_nfce;
                    clsFuncoes.LogSistema("Chave DadosVenda.chv_nfce: " + chaveNfce, false);
                    return resultado = true;
                }
                else return resultado;
            }
        }

        /// <summary>
        /// Kept as a named route so CancelaOuInutilizaNota reads symmetrically with the SAT and MFE
        /// routes.
        /// </summary>
        private bool CancelamentoOuInutilizacaoNFCE(PDV_VD DadosVenda, bool ehCancelamentoAutomatico)
        {
            return ConsultaCupomParaCancelamento(DadosVenda, ehCancelamentoAutomatico);
        }

        private bool CancelamentoOuInutilizacaoSATouMFE(EST_NFCE_ENV estEnv, PDV_VD DadosVenda)
        {
            // Unlike the NFC-e route, this uses the sale's key with the protocol from
            // EST_NFCE_ENV, passes true as the seventh argument, and never does automatic
            // cancellation.
            return NFCeCancelamento(DadosVenda.chv_nfce, estEnv.aut_nfce, DadosVenda.cd_usu_cancel, DadosVenda.cd_vd, false, DadosVenda.tp_emis, true, false);
        }

        /// <summary>
        /// In contingency or outside production it voids the document and returns that result.
        /// Otherwise it makes no call and just returns the flag it was given. Example: production,
        /// no contingency, MFE_VIA_DLL false, so it returns false.
        /// </summary>
        private bool CancelamentoOuInutilizacaoMFE(bool mfeViaDLL)
        {
            Mfe _mfe = new Mfe(clsObjetos.CN);
            //Em contingência ou fora de produção inutiliza o documento
            if (_mfe.ValidaContingenciaMfe() || !clsParametros.AMBIENTE_PRODUCAO_NFCE)
                return _mfe.InutilizaDocumentoNFCeEmContingencia();
            //AQUI INDICA QUE É PRODUCAO E NAO ESTA EM CONTINGENCIA
            return mfeViaDLL;
        }

        public bool CancelaOuInutilizaNota(EST_NFCE_ENV estEnv, PDV_VD DadosVenda, bool ehCancelamentoAutomatico)
        {
            var result = false;
            // Checked only when the emitter is not MFE; for MFE the DLL flag and estEnv decide the
            // route.
            var _SATVD = DadosVenda.tp_emis == enumTpEmis.TpEmisSAT;
            var _MFECFE = clsParametros.MFE_VIA_DLL;
            try
            {
                if (clsObjetos.Emissor != enumTipoEmissor.MFE)
                {
                    if (_SATVD)
                    {
                        clsFuncoes.LogSistema("Cancelando ou Inutilizando Nota Sat...", false);
                        result = CancelamentoOuInutilizacaoSATouMFE(estEnv, DadosVenda);
                    }
                    else
                    {
                        clsFuncoes.LogSistema("Cancelando ou Inutilizando Nota Nfce...", false);
                        result = CancelamentoOuInutilizacaoNFCE(DadosVenda, ehCancelamentoAutomatico);
                    }
                }
                else
                {
                    clsFuncoes.LogSistema("mfeViaDLL: " + _MFECFE.ToString(), false);
                    // Without an EST_NFCE_ENV record, the DLL route cannot supply a protocol, so
                    // it falls through to the in-progress-sale branch.
                    if (_MFECFE && estEnv != null)
                    {
                        clsFuncoes.GeraLogObjeto(estEnv);
                        clsFuncoes.GeraLogObjeto(DadosVenda);
                        clsFuncoes.LogSistema("Cancelando ou Inutilizando Nota MFe via DLL...", false);
                        result = CancelamentoOuInutilizacaoSATouMFE(estEnv, DadosVenda);
                    }
                    else
                    {
                        clsFuncoes.GeraLogObjeto(DadosVenda);
                        clsFuncoes.LogSistema("Cancelando ou Inutilizando Nota MFe Venda Andamento...", false);
                        result = CancelamentoOuInutilizacaoMFE(_MFECFE);
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                // result is still false here, because each branch assigns it only from the call's
                // return value, just before returning.
                clsFuncoes.LogSistema(String.Format("Falha ao inutilizar ou Cancelar nota: {0}", ex.ToString()), false);
                return result;
            }
        }

        /// <summary>
        /// Returns the barcode that est_prod_cd_barra flags as GTIN for the product, read from the
        /// central connection, taking the first row. It returns an empty string when the code is
        /// not numeric, when the query fails, or on any exception; codBarras is used only in the
        /// log text.
        /// </summary>
        private string RetornarCodigoGTIN(string codProd, string codBarras)
        {
            try
            {
                var Sql = new StringBuilder();
                var dsReg = new DataSet();
                long codigoProduto;
                bool produtoValido = long.TryParse(codProd, out codigoProduto);
                // [2024-06-13] Validaçao de inconsistência da nota para cod barras sem GTIN vinculado ao produto.
                Sql.Append("SELECT cd_barra, cd_emp, cd_prod, gtin FROM est_prod_cd_barra ");
                Sql.Append(" WHERE cd_emp = " + clsObjetos.intCdEmp);
                Sql.Append("   AND cd_prod = " + codigoProduto);
                Sql.Append("   AND gtin = " + (int)Enums.enumTpBool.Sim);
                // !produtoValido is tested first, so a code that is not numeric (which leaves
                // codigoProduto at 0) never runs the query.
                if (!produtoValido || !_CnDB.getReg(ref dsReg, Sql, (int)eConn.Central))
                {
                    clsFuncoes.LogSistema($"Não foi possível encontrar produto: " + codProd + " - Cod barras: " + codBarras + " - RetornarCodigoGTIN", false);
                    return string.Empty;
                }
                return dsReg.Tables[0].Rows[0]["cd_barra"].ToString();
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema($"Falha no método {MethodBase.GetCurrentMethod().Name}", false);
                clsFuncoes.LogSistema(ex.ToString(), false);
                return string.Empty;
            }
        }

        /// <summary>
        /// Only suppresses finalization; it releases nothing, including _CnDB.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        public enum enumTpMensagem
        {
            Informacao = 0,
            Advertencia = 1,
            Critica = 2
        }
    }
}
