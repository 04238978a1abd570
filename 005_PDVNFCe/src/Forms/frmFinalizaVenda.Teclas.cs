/*
 * Handles the keyboard shortcuts of the sale-finishing form and the steps they start: loyalty
 * balance display, each payment entry, manual and series D contingency, and donation from change.
 * frmFinalizaVenda_KeyDown guards against re-entry with booBloqueiaTeclas and passes the function
 * keys, D and T to TeclaAtalho. TeclaAtalho dispatches each key to one Recebimento* routine or a
 * contingency routine. Those routines read amounts from the form's labels, open modal payment
 * dialogs with the form disabled, and then call TotalizaRecebimentos to recompute totals. The
 * flags ehTeclaF2Pressionada, booBloqConfirmaAuto and booContingOffLine are set around
 * btnConfirma.PerformClick so the confirm handler and KeyDown can see how confirmation was
 * triggered. MostraPontosFidelidade picks one loyalty integration from TP_INTEGRACAO_FIDEL and
 * fills the loyalty labels from a web service or from the sale items.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Data;
using System.Linq.Expressions;
using System.Text;
using System.Windows;
using System.Windows.Forms;
using PDVNFCe.Basicos;
using PDVNFCe.BeltaroPromo;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using PDVNFCe.WS;
using WelteTec;

namespace PDVNFCe.Forms
{
    public partial class frmFinalizaVenda : frmModelo
    {
        /// <summary>
        /// Fills the loyalty labels and panels for the current sale according to
        /// TP_INTEGRACAO_FIDEL. It shows nothing in a points-exchange sale or when no loyalty card
        /// number is set. The Dotz and Zoobox branches read their balance from outside. The last
        /// branch computes the points this sale earns from its items in the local database. Where
        /// it applies, it combines them with the client's current balance.
        /// </summary>
        private void MostraPontosFidelidade()
        {
            // sql and dt are only filled and read in the final branch, the one that is neither
            // Dotz nor Zoobox.
            StringBuilder sql = new StringBuilder();
            DataSet dt = new DataSet();

            var cli = new Cliente(clsObjetos.CN);

            // Every branch below depends on this guard, so each one can assume a non-empty card
            // number and a normal sale.
            if (booVdTrocaPontos == true || strNrCartaoFidel == "") return;

            if (TP_INTEGRACAO_FIDEL == enumTpIntegracaoFidel.Dotz)
            {
                if (TP_CONTROLE_FIDEL)
                {
                    // Points for the Dotz integration are looked up by sale code, not by card
                    // number.
                    lblFidelidadeQtdeValorVenda.Text = cli.getPontosIntegracaoDotz(Venda.lngCdVd).ToString();

                    if (booVdTrocaPontos == true || strNrCartaoFidel == "")
                    {
                        return;
                    }
                    else
                    {
                        // With TP_CONTROLE_FIDEL on, only the value icon is shown. When it is off,
                        // both icons are visible.
                        pnlPontosFidelidade.Visible = true;
                        picPontosFidelidade.Visible = false;
                        picFidelValor.Visible = true;
                    }
                }
                else
                {
                    lblFidelidadeQtdeValorVenda.Text = cli.getPontosIntegracaoDotz(Venda.lngCdVd).ToString();
                    if (booVdTrocaPontos == true || strNrCartaoFidel == "")
                    {
                        return;
                    }
                    else
                    {
                        pnlPontosFidelidade.Visible = true;
                        picFidelValor.Visible = true;
                        picPontosFidelidade.Visible = true;
                    }

                }


            }
            else if (TP_INTEGRACAO_FIDEL == enumTpIntegracaoFidel.Zoobox)
            {

                // A new web-service client is stored in the shared clsObjetos.WsZoombox on every
                // call, so other code reading that field sees the latest instance.
                clsObjetos.WsZoombox = new WS.clsZoombox();

                clsObjetos.strsaldoZoombox = clsObjetos.WsZoombox.ConsultaSaldoPorSoap(strNrCartaoFidel).Replace(".", ",").ToDouble().Formatar("N2");

                // A purchase voucher already used in this sale is taken off the shown balance. For
                // example, a balance of 250,00 with a voucher of 30,00 shows 220,00.
                if (lblVlrValeCompra.Text.ToDouble() > 0)
                {
                    clsObjetos.strsaldoZoombox = (clsObjetos.strsaldoZoombox.ToDouble() - lblVlrValeCompra.Text.Replace(".", ",").ToDouble()).Formatar("N2");
                }

                lblFidelidadeQtdeValorVenda.Text = clsObjetos.strsaldoZoombox;
                pnlPontosFidelidade.Visible = true;
                picPontosFidelidade.Visible = false;
                picFidelValor.Visible = true;
            }
            else
            {
                // The SQL computes the points this sale earns. Each normal-status item adds its
                // net value divided by qtde_ponto_fidel, and the sum is rounded to 4 places. For
                // example, items 50/10 and 30/3 give 15. Items with qtde_ponto_fidel of zero are
                // filtered out, so the division never sees zero. With no matching items, coalesce
                // yields 0.
                if (booVdTrocaPontos == true || strNrCartaoFidel == "") return;

                //consulta os pontos da fidelidade
                sql.Append(" SELECT round(coalesce(sum(pdv_vd_it.vlr_liq_it / pdv_vd_it.qtde_ponto_fidel),0),4) as vlr_lit_it");
                sql.Append(" FROM pdv_vd_it");
                sql.Append(" WHERE pdv_vd_it.cd_emp = " + clsObjetos.intCdEmp);
                sql.Append(" AND pdv_vd_it.cd_filial = " + clsObjetos.intCdFilial);
                sql.Append(" AND pdv_vd_it.cd_vd = " + Venda.lngCdVd);
                sql.Append(" AND pdv_vd_it.st_it = " + enumStProdVd.stNormal.GetHashCode());
                sql.Append(" AND pdv_vd_it.qtde_ponto_fidel > 0");

                // If the query fails, the method returns before the Beltaro Promo hiding at the
                // end, so the panels keep their previous state.
                if (!clsObjetos.CN.getReg(ref dt, sql, 1)) return;

                // When points are controlled externally, all of the display logic below is
                // skipped. Only the Beltaro Promo hiding at the end still runs.
                if (!CONTROLE_PONTOS_EXTERNO)
                {
                    // enumTpIntegracaoFidel.Nenhum returns here, which also skips the rounding and
                    // the Beltaro Promo hiding below.
                    if (TP_INTEGRACAO_FIDEL == enumTpIntegracaoFidel.Nenhum)
                    {
                        return;
                    }
                    else if (TP_INTEGRACAO_FIDEL == enumTpIntegracaoFidel.Gestao)
                    {
                        //Consulta do sado na retaguarda
                        if (CONS_ONLINE_SLD_PONTOS_FIDELI)
                        {
                            // With the online balance query on, the current balance comes from
                            // getPontosFidelidade with booConsOnline true. The new balance is
                            // current plus this sale, for example 120,50 + 15,00 = 135,50.
                            // TP_CONTROLE_FIDEL picks whether the value labels or the point labels
                            // carry the numbers.
                            if (TP_CONTROLE_FIDEL)
                            {
                                lblFidelidadeValorAtual.Text = cli.getPontosFidelidade(lngCdCli, booConsOnline: true).ToDouble().Formatar("N2");//BUSCA ONLINE PONTOS CLIENTE
                                lblFidelidadeValorVenda.Text = dt.Tables[0].Rows[0]["vlr_lit_it"].ToDouble().Formatar("N2");
                                lblFidelidadeValorNovo.Text = (lblFidelidadeValorAtual.Text.ToDouble() + lblFidelidadeValorVenda.Text.ToDouble()).Formatar("N2");
                                pnlSaldoFidelidade.Visible = true;
                                picSaldoFidelidade.Visible = false;
                                pnlSaldoValor.Visible = true;
                                lblFidelidadePontoAtual.Visible = false;
                                lblFidelidadePontoVenda.Visible = false;
                                lblFidelidadePontoNovo.Visible = false;
                            }
                            else
                            {
                                // The point labels carry the same current + sale = new sum as the
                                // value branch above, but with pnlSaldoValor hidden.
                                lblFidelidadePontoAtual.Text = cli.getPontosFidelidade(lngCdCli, booConsOnline: true).ToDouble().Formatar("N2");//BUSCA ONLINE PONTOS CLIENTE
                                lblFidelidadePontoVenda.Text = dt.Tables[0].Rows[0]["vlr_lit_it"].ToDouble().Formatar("N2");
                                lblFidelidadePontoNovo.Text = (lblFidelidadePontoAtual.Text.ToDouble() + lblFidelidadePontoVenda.Text.ToDouble()).Formatar("N2");
                                pnlSaldoFidelidade.Visible = true;
                                pnlSaldoValor.Visible = false;
                                picSaldoFidelidade.Visible = true;
                            }
                        }
                        else
                        {
                            // Without the online query, only the points of this sale are shown, as
                            // raw query text. The formatting block further down reformats it.
                            lblFidelidadeQtdeValorVenda.Text = dt.Tables[0].Rows[0]["vlr_lit_it"].ToString();
                            if (TP_CONTROLE_FIDEL)
                            {
                                pnlPontosFidelidade.Visible = true;
                                picPontosFidelidade.Visible = false;
                                picFidelValor.Visible = true;
                            }
                            else
                            {
                                pnlPontosFidelidade.Visible = true;
                                picFidelValor.Visible = false;
                                picPontosFidelidade.Visible = true;
                            }
                        }
                    }
                    else if (TP_INTEGRACAO_FIDEL == enumTpIntegracaoFidel.Marka)
                    {
                        //consulta o saldo de fidelidade da integração marka
                        MostraMsg("Consultando pontos fidelidade Marka...");

                        clsObjetos.WsMarka = new WS.clsMarkaSRV();
                        // If the balance query fails, the failure is logged and the loyalty
                        // pictures and panel are hidden, so no stale balance is shown. On success
                        // the balance is read from clsObjetos.strsaldoresgateMarka, which the call
                        // fills.
                        if (!clsObjetos.WsMarka.BuscaPontosFidelidadeMarka(lngCdCli.ToString(), enumTpConsFidel.TpConsPorCdCli))
                        {
                            clsFuncoes.LogSistema("Consulta saldo marka fora do ar.");
                            pnlPontosFidelidade.Visible = false;
                            picDescontosSaldo.Visible = false;
                            picSaldoFidelidade.Visible = false;
                        }
                        else
                        {
                            // The current balance shown subtracts the voucher used in this sale,
                            // while the new balance and clsObjetos.strPontosTotalFidel add this
                            // sale's points to the untouched balance. For example, a balance of
                            // 100, a voucher of 20 and 5 points give 80 current, 5 sale and 105
                            // new.
                            lblFidelidadeValorAtual.Text = (clsObjetos.strsaldoresgateMarka.ToDouble() - lblVlrValeCompra.Text.ToDouble()).Formatar("N2");
                            lblFidelidadeValorVenda.Text = dt.Tables[0].Rows[0]["vlr_lit_it"].ToDouble().Formatar("N2");
                            lblFidelidadeValorNovo.Text = (clsObjetos.strsaldoresgateMarka.ToDouble() + lblFidelidadeValorVenda.Text.ToDouble()).Formatar("N2");
                            clsObjetos.strPontosTotalFidel = (clsObjetos.strsaldoresgateMarka.ToDouble() + lblFidelidadeValorVenda.Text.ToDouble()).Formatar("N2");
                            pnlSaldoFidelidade.Visible = true;
                            picSaldoFidelidade.Visible = true;
                            picDescontosSaldo.Visible = true;
                            // picDescontosSaldo is brought to the front and aligned with
                            // picSaldoFidelidade so it covers it. The value labels are then raised
                            // above both pictures.
                            picDescontosSaldo.BringToFront();
                            picDescontosSaldo.Left = picSaldoFidelidade.Left;
                            pnlSaldoValor.Visible = false;
                            lblFidelidadePontoAtual.Visible = false;
                            lblFidelidadePontoVenda.Visible = false;
                            lblFidelidadePontoNovo.Visible = false;
                            lblFidelidadeValorAtual.BringToFront();
                            lblFidelidadeValorVenda.BringToFront();
                            lblFidelidadeValorNovo.BringToFront();
                        }

                        MostraMsg("");
                    }
                    else
                    {
                        // Any other integration reads the stored balance without the online query,
                        // and the new balance is current plus this sale's points.
                        lblFidelidadeValorAtual.Text = cli.getPontosFidelidade(lngCdCli, false).ToString();
                        lblFidelidadeValorVenda.Text = dt.Tables[0].Rows[0]["vlr_lit_it"].ToString();
                        lblFidelidadeValorNovo.Text = (lblFidelidadeValorAtual.Text.ToDouble() + lblFidelidadeValorVenda.Text.ToDouble()).ToString();
                        picDescontosSaldo.BringToFront();
                        picDescontosSaldo.Visible = true;
                        if (TP_CONTROLE_FIDEL)
                        {
                            pnlSaldoFidelidade.Visible = true;
                            picSaldoFidelidade.Visible = false;
                            pnlSaldoValor.Visible = true;
                            lblFidelidadePontoAtual.Visible = false;
                            lblFidelidadePontoVenda.Visible = false;
                            lblFidelidadePontoNovo.Visible = false;
                        }
                        else
                        {
                            pnlSaldoFidelidade.Visible = true;
                            pnlSaldoValor.Visible = false;
                            picSaldoFidelidade.Visible = true;
                        }
                    }

                    //valor e pontos sem centavos
                    if (PONTO_SEM_FRACAO == true)
                    {
                        // Without fractions, values are floored before formatting with "000". For
                        // example, 15,75 becomes 15, and the floor applies to negatives as well.
                        lblFidelidadeQtdeValorVenda.Text = Math.Floor(lblFidelidadeQtdeValorVenda.Text.ToDouble()).Formatar("000");
                        lblFidelidadeValorAtual.Text = Math.Floor(lblFidelidadeValorAtual.Text.ToDouble()).Formatar("000");
                        lblFidelidadeValorVenda.Text = Math.Floor(lblFidelidadeValorVenda.Text.ToDouble()).Formatar("000");
                        lblFidelidadeValorNovo.Text = Math.Floor(lblFidelidadeValorNovo.Text.ToDouble()).Formatar("000");
                    }
                    else
                    {
                        // With fractions allowed, the same labels are reparsed and shown with two
                        // decimals.
                        lblFidelidadeQtdeValorVenda.Text = (lblFidelidadeQtdeValorVenda.Text.ToDouble()).Formatar("N2");
                        lblFidelidadeValorAtual.Text = (lblFidelidadeValorAtual.Text.ToDouble()).Formatar("N2");
                        lblFidelidadeValorVenda.Text = (lblFidelidadeValorVenda.Text.ToDouble()).Formatar("N2");
                        lblFidelidadeValorNovo.Text = (lblFidelidadeValorNovo.Text.ToDouble()).Formatar("N2");
                    }
                }

                // When Beltaro Promo handles loyalty, the simple points panel is always hidden,
                // even if a branch above made it visible.
                if (clsParametrosPromo.BELTARO_PROMO_UTILIZA_FIDELIDADE == true)
                {
                    pnlPontosFidelidade.Visible = false;
                    picPontosFidelidade.Visible = false;
                    picFidelValor.Visible = false;
                }
            }
        }

        /// <summary>
        /// Handles KeyDown for the whole form. booBloqueiaTeclas serves as a re-entry guard: while
        /// one shortcut is still running, any further key reaching this handler is marked handled
        /// and dropped. Only F2 to F12, D and T are passed on to TeclaAtalho.
        /// </summary>
        private void frmFinalizaVenda_KeyDown(object sender, KeyEventArgs e)
        {
            if (booBloqueiaTeclas)
            {
                e.Handled = true;
                return;
            }

            // The guard is raised before the shortcut runs and lowered at the end. Routines that
            // open dialogs can therefore count on no second shortcut starting until they finish.
            booBloqueiaTeclas = true;

            switch (e.KeyCode)
            {
                case Keys.F2:
                case Keys.F3:
                case Keys.F4:
                case Keys.F5:
                case Keys.F6:
                case Keys.F7:
                case Keys.F8:
                case Keys.F9:
                case Keys.F10:
                case Keys.F11:
                case Keys.F12:
                case Keys.D:
                case Keys.T:
                    TeclaAtalho(e);
                    break;
                default:
                    break;
            }

            // ehTeclaF2Pressionada is set by TeclaAtalho for F2. If the confirm click it triggered
            // ended with the sale cancelled or confirmed, the form closes and disposes itself
            // here.
            if (ehTeclaF2Pressionada && (_CancelouVenda || _ConfirmouVenda))
            {
                clsFuncoes.LogSistema("Foi tecla F2 pressionada finalização venda.");
                this.Close();
                this.Dispose();
            }

            // The F2 flag is cleared on every key so it never carries over to the next keystroke.
            ehTeclaF2Pressionada = false;

            booBloqueiaTeclas = false;
        }

        /// <summary>
        /// Teclas de atalho da tela.
        /// </summary>
        private void TeclaAtalho(KeyEventArgs e)
        {
            // booBloqConfirmaAuto is raised for F2 and D before any payment field is committed.
            if (e.KeyCode == Keys.F2 || e.KeyCode == Keys.D)
                booBloqConfirmaAuto = true;

            // Editable cash and duplicata fields are committed by running their Leave handlers
            // first, so any amount still being typed is applied before the shortcut acts. The
            // sender passed is null.
            if (!txtVlrDinheiro.ReadOnly) txtVlrDinheiro_Leave(null, e);
            if (!txtVlrDuplicata.ReadOnly) txtVlrDuplicata_Leave(null, e);
            switch (e.KeyCode)
            {
                case Keys.F2:
                    e.Handled = true;
                    ehTeclaF2Pressionada = true;
                    // Confirmation runs through the button's click handler with the F2 flag set.
                    // booBloqConfirmaAuto is lowered once the click returns.
                    btnConfirma.PerformClick();
                    booBloqConfirmaAuto = false;
                    break;
                case Keys.F3:
                    e.Handled = true;
                    // Recebimento em dinheiro
                    RecebimentoDinheiro();
                    break;
                case Keys.F4:
                    e.Handled = true;
                    // Recebimento em cheques
                    RecebimentoCheque();
                    break;
                case Keys.F5:
                    e.Handled = true;
                    // Recebimento em cartoes
                    RecebimentoCartao();
                    break;
                case Keys.F6:
                    e.Handled = true;
                    // Recebimento em vale compras
                    RecebimentoValeCompras();
                    break;
                case Keys.F7:
                    e.Handled = true;
                    // Recebimento em convenio
                    RecebimentoConvenio();
                    break;
                case Keys.F8:
                    e.Handled = true;
                    DescontoVenda();
                    break;
                case Keys.F9:
                    e.Handled = true;
                    // Recebimento em duplicata
                    RecebimentoDuplicata();
                    break;
                case Keys.F10:
                    e.Handled = true;
                    // Recebimento em notas de credito de cliente
                    RecebimentoNCC();
                    break;
                case Keys.F11:
                    e.Handled = true;
                    // F11 only opens the Beltaro card payment when
                    // clsParametrosPromo.USA_BELTARO_PROMO is on. Otherwise it informs the
                    // operator.
                    if (clsParametrosPromo.USA_BELTARO_PROMO)
                        RecebimentoCartaoBeltaro();
                    else
                        clsFuncoes.Informacao("Cartões BeltaroPromo não habilitados para este terminal");
                    break;
                case Keys.F12:
                    e.Handled = true;
                    // Recebimento em crediario
                    RecebimentoCrediario();
                    break;
                case Keys.D:
                    e.Handled = true;
                    // Ctrl+D without Alt is swallowed here. Ctrl+Alt+D reaches ContingenciaOffline,
                    // which requires Ctrl and Alt.
                    if (e.Control == true && e.Alt == false)
                        break;

                    // Under the NewPainel external issuer, D does nothing beyond being marked
                    // handled.
                    if (clsObjetos.TipoDeEmissorExterno != TipoDeEmissorExterno.NewPainel) //Emissor de cupons ao contrário não necessita geração de ROC
                    {
                        // Registro de Nota Serie D
                        ContingenciaOffline(e);
                        booBloqConfirmaAuto = false;
                    }
                    break;
                case Keys.T: //Serie T

                    // T is only marked handled when the issuer is not NewPainel. Otherwise the key
                    // is left unhandled.
                    if (clsObjetos.TipoDeEmissorExterno != TipoDeEmissorExterno.NewPainel) //Emissor de cupons ao contrário não necessita geração de ROC
                    { // Registro de Nota Serie T
                        e.Handled = true;
                        ContingenciaManual();
                    }
                    break;
            }

            // Focus is returned to the form after any shortcut, including ones that opened a
            // dialog.
            this.Focus();
        }

        /// <summary>
        /// Caso haja alguma doação proveninente do troco registra a mesma
        /// </summary>
        private void RegistraDoacao()
        {
            // Records a donation taken from the change. It is refused while VendaAberta(false)
            // reports an open sale.
            Venda vd = new Venda(clsObjetos.CN);

            if (vd.VendaAberta(false))
            {
                clsFuncoes.Informacao("Não é possível efetuar recebimento de doação com a venda aberta.");
                return;
            }

            // The form stays disabled while the donation dialog is open. The dialog gets the
            // client code, the change amount from lblVlrTroco, the value 2 and the user code of
            // the sale, and is disposed by the using block.
            this.Enabled = false;
            //registra caso haja alguma doação proveninete do troco e imprime o cupom
            using (frmDoacao frmDoa = new frmDoacao(lngCdCli, lblVlrTroco.Text.ToDouble(), 2, vd.DadosVenda.cd_usu))
            {
                frmDoa.ShowDialog(this);
            }

            this.Enabled = true;
        }

        /// <summary>
        /// Rotina de ativação do modo de contigencia manual
        /// </summary>
        private void ContingenciaManual()
        {
            // Toggles manual contingency mode. It requires a user authorization for
            // AlterarModoContigenciaPDVNFCe and a non-empty URL_SERV_EMIS_NFCE, and the form is
            // re-enabled on each exit path.
            Usuario objUsu = new Usuario(clsObjetos.CN);

            this.Enabled = false;
            if (!objUsu.AutorizacaoUsuarios(MovimentoCaixa.lngCdUsu, enumOutrosProcedimentos.AlterarModoContigenciaPDVNFCe, true, false, true))
            {
                this.Enabled = true;
                return;
            }

            // With no emission service URL configured, the method returns silently with no
            // message.
            if (string.IsNullOrEmpty(URL_SERV_EMIS_NFCE))
            {
                this.Enabled = true;
                return;
            }

            this.Enabled = true;


            // The ContigenciaManual entry in the till configuration, read with a default of false,
            // decides the direction. If it is off, the operator is asked to enter manual mode; if
            // it is on, to leave it.
            bool existeUEPN = clsFuncoes.GetConfig(PDVXML.ParametrosCaixa, PDVXML.SecaoCaixa.ContigenciaManual, false).ToBool();
            if (existeUEPN == false)
            {
                if (clsFuncoes.Pergunta("Confirma a entrada em contigência manual?", false) == DialogResult.No)
                    return;

                // The mode is stored as the hash code of enumRespostaObjetiva.SIM or NAO, and
                // lblModoContg follows it. Declining either question leaves both unchanged.
                clsFuncoes.SetConfig(PDVXML.ParametrosCaixa, PDVXML.SecaoCaixa.ContigenciaManual, enumRespostaObjetiva.SIM.GetHashCode().ToString());
                clsFuncoes.LogSistema("Entrando em modo de contigencia manual - FinalizaVenda.frm");
                lblModoContg.Visible = true;
            }
            else
            {
                if (clsFuncoes.Pergunta("Confirma a saída da contigência manual?", false) == DialogResult.No)
                    return;

                clsFuncoes.SetConfig(PDVXML.ParametrosCaixa, PDVXML.SecaoCaixa.ContigenciaManual, enumRespostaObjetiva.NAO.GetHashCode().ToString());
                clsFuncoes.LogSistema("Saindo do modo de contigencia manual - FinalizaVenda.frm");
                lblModoContg.Visible = false;
            }
        }

        /// <summary>
        /// Rotina de acesso rapido para ativar modo de contigencia quando problema de comunicação.
        /// </summary>
        private void ContingenciaOffline(KeyEventArgs e)
        {
            // Generates a series D note register by confirming the sale with booContingOffLine
            // set, so the confirm handler takes the offline path. It only proceeds for Ctrl+Alt, a
            // valid licence and an explicit yes.
            try
            {
                if (!e.Control || !e.Alt)
                    return;

                if (!this.ValidaLicenca()) return;

                if (clsFuncoes.Pergunta("Deseja gerar registro de nota serie D?", false) == DialogResult.No)
                    return;

                // The flag is only true for the duration of the click. It is lowered again both
                // here and in the catch, so an exception cannot leave later confirmations in
                // offline mode.
                booContingOffLine = true;
                btnConfirma.PerformClick();
                booContingOffLine = false;

            }
            catch (Exception ex)
            {
                clsFuncoes.Critica("Erro ao gerar o registro de nota serie D. \n" + ex.Message);
                booContingOffLine = false;

            }

        }

        /// <summary>
        /// Efetua o recebimento em dinheiro da venda
        /// </summary>
        private void RecebimentoDinheiro()
        {
            // A payment form may be blocked by card-BIN validation for the Beltaro integration.
            if (!ValidarBinsSeNecessarioIntegracaoBeltaro())
                return;

            // Opens cash entry after the same chain of checks as the other payment forms. A zero
            // net sale value returns without any message.
            Venda objVen = new Venda(clsObjetos.CN);



            // When SENHA_CONVENIADO_APENAS_REC_CONVENIO_CREDIARIO is on, the client password check
            // is skipped for this payment form.
            if (!clsParametros.SENHA_CONVENIADO_APENAS_REC_CONVENIO_CREDIARIO)
            {
                if (!(this.ValidaSenhaCliente()))
                {
                    return;
                }
            }

            if (lblVlrLiqVenda.Text.ToDouble() == 0)
                return;

            if (!ValidaFormaRecto("Dinheiro"))
            {
                clsFuncoes.Advertencia("Forma de recebimento em dinheiro não liberada!");
                return;
            }

            if (!objVen.ValidaFormaPagamento(enumTpFormaPgto.TpFormaPgtoDinheiro, false))
            {
                clsFuncoes.Advertencia("Recebimento não habilitado para a forma de pagamento escolhida.");
                return;
            }

            // The previous cash amount is kept in dblVlrDinhAnt before the field is unlocked. If
            // the field is empty or zero, it is prefilled with the remaining amount, for example
            // 37,90.
            dblVlrDinhAnt = txtVlrDinheiro.Text.ToDouble();
            txtVlrDinheiro.ReadOnly = false;

            if (txtVlrDinheiro.Text.ToDouble() == 0)
            {
                txtVlrDinheiro.Text = lblVlrRestante.Text.ToDouble().Formatar("N2");
            }

            txtVlrDinheiro.Focus();

        }

        /// <summary>
        /// Efetua o recebimento de cheque
        /// </summary>
        private void RecebimentoCheque()
        {
            // Cheque payment is refused in a points-exchange sale. It is allowed when either the
            // cash-cheque or the deferred-cheque payment type is enabled.
            if (!ValidarBinsSeNecessarioIntegracaoBeltaro())
                return;

            if (!clsParametros.SENHA_CONVENIADO_APENAS_REC_CONVENIO_CREDIARIO)
            {
                if (!(this.ValidaSenhaCliente()))
                {
                    return;
                }
            }

            Venda objVen = new Venda(clsObjetos.CN);

            if (lblVlrLiqVenda.Text.ToDouble() == 0)
                return;

            if (booVdTrocaPontos == true)
            {
                clsFuncoes.Advertencia("Forma de recebimento não liberada para troca de pontos!");
                return;
            }

            if (!ValidaFormaRecto("Cheques"))
            {
                clsFuncoes.Advertencia("Forma de recebimento em cheques não liberada!");
                return;
            }

            if (!objVen.ValidaFormaPagamento(enumTpFormaPgto.TpFormaPgtoChequeAVista, false)
                && !objVen.ValidaFormaPagamento(enumTpFormaPgto.TpFormaPgtoChequeAPrazo, false))
            {
                clsFuncoes.Advertencia("Recebimento não habilitado para a forma de pagamento escolhida.");
                return;
            }

            // The cheque dialog gets the sale code, the remaining amount and the sale total.
            // Totals are recomputed afterwards whatever the dialog did.
            this.Enabled = false;
            frmRecbtoCheque frmCheque = new frmRecbtoCheque(enumTpCupom.CupomFiscal, Venda.lngCdVd, lblVlrRestante.Text.ToDouble(), this.lblVlrTotVenda.Text.ToDouble(), false);
            frmCheque.ShowDialog(this);
            frmCheque = null;

            this.Enabled = true;

            TotalizaRecebimentos();

        }

        /// <summary>
        /// Efetua o recebimento de cartao
        /// </summary>
        private void RecebimentoCartao()
        {
            // Card payment follows the same checks as cheques, then first offers the payment to
            // frmRecbtoPosConnect.
            if (!clsParametros.SENHA_CONVENIADO_APENAS_REC_CONVENIO_CREDIARIO)
            {
                if (!(this.ValidaSenhaCliente()))
                {
                    return;
                }
            }

            Venda objVen = new Venda(clsObjetos.CN);

            if (lblVlrLiqVenda.Text.ToDouble() == 0)
                return;

            if (booVdTrocaPontos == true)
            {
                clsFuncoes.Advertencia("Forma de recebimento não liberada para troca de pontos!");
                return;
            }

            if (!ValidaFormaRecto("Cartao"))
            {
                clsFuncoes.Advertencia("Forma de recebimento em cartão não liberada!");
                return;
            }

            if (!objVen.ValidaFormaPagamento(enumTpFormaPgto.TpFormaPgtoCartao, false))
            {
                clsFuncoes.Advertencia("Recebimento não habilitado para a forma de pagamento escolhida.");
                return;
            }
            // With PosConnect on for the branch and a POS terminal on this till, the card is paid on the terminal.
            if (frmRecbtoPosConnect.Recebe(this, lblVlrRestante.Text.ToDouble()))
            {
                TotalizaRecebimentos();
                return;
            }
            this.Enabled = false;
            // The key guard is lowered before the modal dialog opens, so KeyDown does not drop
            // keys that reach this form while it is open.
            booBloqueiaTeclas = false;
            // The dialog is given the remaining amount plus what is already paid by card. For
            // example, 60,00 remaining and 40,00 on card give 100,00.
            frmRecbtoCartoes frmCartao = new frmRecbtoCartoes(enumTpCupom.CupomFiscal, lblVlrRestante.Text.ToDouble() + lblVlrCartao.Text.ToDouble(), false, false, false);
            frmCartao.ShowDialog(this);
            _booEscFormRecebimentoCartao = frmCartao.booEscFormRecebimentoCartao;
            // If the card dialog was closed with Esc, the SuperTroco amount is zeroed. When a
            // suggested SuperTroco offer exists and the acceptance state is anything other than
            // NaoInformado, its Valor is set to zero as well.
            if (_booEscFormRecebimentoCartao == true)
            {
                this.lblVlrSuperTroco.Text = "0,00";
                if (clsObjetos.SuperTrocoAceitacao != PDVNFCe.SuperTroco.Helpers.Enums.SuperTrocoAceitacao.NaoInformado)
                {
                    if (clsObjetos.SuperTrocoSugeridoAceito != null)
                        clsObjetos.SuperTrocoSugeridoAceito.Valor = this.lblVlrSuperTroco.Text;
                }
            }


            // With HABILITA_PLATAFORMA_BELTARO on, the sale data is redisplayed after the card
            // dialog closes.
            if (HABILITA_PLATAFORMA_BELTARO)
            {
                MostraDadosVenda();
            }

            frmCartao.Close();
            this.Focus();

            this.Enabled = true;
            booBloqueiaTeclas = false;
            this.Refresh();
            this.Update();

            // The Esc flag from the card dialog is passed to TotalizaRecebimentos together with
            // false.
            TotalizaRecebimentos(false, _booEscFormRecebimentoCartao);
        }
    }
}
