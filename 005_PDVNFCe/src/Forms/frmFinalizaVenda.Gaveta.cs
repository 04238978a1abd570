/*
 * Handles the last steps of a sale on the sale-finalization form. It marks the sale and its linked
 * non-fiscal coupon and cheque rows as ready to consolidate, opens the cash drawer when the
 * operator confirms, and shows a customer points popup. It also cancels pending QR and card
 * payments when the sale confirmation fails, and gates the crediário receipt behind a BIN check.
 * That check reads the sale's BINs and card payments and, when no TEF payment exists, asks the
 * operator whether to drop the BINs. The methods share the static Venda.lngCdVd as the current
 * sale code, the clsObjetos.CN connection, the booBloqueiaTeclas flag and the form's amount
 * labels, whose text is parsed as numbers.
 */
using PDVNFCe.Basicos;
using PDVNFCe.Convenio;
using PDVNFCe.ClassesBD;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Tulpep.NotificationWindow;
using zalneLio;
using System.Reflection;
using PDVNFCe.TEF;

namespace PDVNFCe.Forms
{
    public partial class frmFinalizaVenda : frmModelo
    {
        /// <summary>
        /// Reads the current sale's PDV_VD row, sets its flag to ProntoPraConsolidar, runs three
        /// UPDATE statements on the coupon and cheque tables, then writes the PDV_VD row back. Each
        /// step catches and logs its own failure and carries on, so one failed update never stops
        /// the later ones.
        /// </summary>
        private void AtualizaFlagConsolidado(Venda venda)
        {
            clsFuncoes.LogSistema("======================================== Atualização da FLAG_CONSOLIDADO ========================================\r\n");

            clsFuncoes.LogSistema("Atualização Da FLAG_CONSOLIDADO: Tentando recuperar a venda no BD...\r\n");
            // The sale code comes from the static Venda.lngCdVd, not from the venda argument, so
            // the argument only supplies the object to fill.
            var where = string.Format("cd_emp = {0} and cd_filial = {1} and cd_vd = {2} and cd_cx = {3} ",
                   clsObjetos.intCdEmp, clsObjetos.intCdFilial, Venda.lngCdVd, clsObjetos.intNrCaixa);

            bool exibeMsg = false;

            // getReg fills DadosVenda by ref, so it is given an empty PDV_VD when there is none
            // yet.
            if (venda.DadosVenda == null)
            {
                venda.DadosVenda = new PDV_VD();
            }
            clsFuncoes.LogSistema("CD_VD: " + Venda.lngCdVd.ToString());

            // When the read fails, the flag is not set, but the updates below still run with
            // whatever nr_ecf the object holds, and the row is still written back.
            if (!clsObjetos.CN.getReg(ref venda.DadosVenda, 1, where))
            {
                clsFuncoes.Critica("Não foi possível recuperar a venda atual, para atualização de dados.");
                clsFuncoes.LogSistema("Atualização Da FLAG_CONSOLIDADO: Não foi possível recuperar a venda atual, para atualização de dados.\r\n");
            }
            else
            {
                // GetHashCode on an enum returns its underlying integer, so the stored value is
                // the numeric value of ProntoPraConsolidar.
                venda.DadosVenda.flag_consolidado = enumFlagConsolidado.ProntoPraConsolidar.GetHashCode();
            }

            StringBuilder sqlCupomNaoFiscal = new StringBuilder();
            sqlCupomNaoFiscal.Append("UPDATE PDV_CUPOM_NAO_FISCAL SET FLAG_CONSOLIDADO = " + enumFlagConsolidado.ProntoPraConsolidar.GetHashCode().ToString());
            // Ordinary coupons are matched on NR_COO equal to the sale's nr_ecf, so this depends
            // on the read above having succeeded.
            sqlCupomNaoFiscal.Append(" WHERE NR_COO = " + venda.DadosVenda.nr_ecf.ToString());

            try
            {
                clsObjetos.CN.Update(sqlCupomNaoFiscal);
                clsFuncoes.LogSistema("Atualização Da FLAG_CONSOLIDADO: Registros de cupons não fiscais da venda atualizados com sucesso.\r\n");
            }
            catch (Exception e)
            {
                clsFuncoes.Critica("Não foi possível atualizar a FLAG_CONSOLIDADO dos registros de cupom não fiscal da venda.\r\nERRO: " + e.Message);
                clsFuncoes.LogSistema("Atualização Da FLAG_CONSOLIDADO: Não foi possível atualizar a FLAG_CONSOLIDADO dos registros de cupom não fiscal da venda.\r\nERRO: " + e.Message);

            }

            sqlCupomNaoFiscal = new StringBuilder();
            sqlCupomNaoFiscal.Append("UPDATE PDV_CUPOM_NAO_FISCAL SET FLAG_CONSOLIDADO = " + enumFlagConsolidado.ProntoPraConsolidar.GetHashCode().ToString());
            // Donation coupons are linked by CD_VD_DOACAO to the sale code rather than to the
            // coupon number.
            sqlCupomNaoFiscal.Append(" WHERE CD_VD_DOACAO = " + Venda.lngCdVd.ToString());

            try
            {
                clsObjetos.CN.Update(sqlCupomNaoFiscal);
                clsFuncoes.LogSistema("Atualização Da FLAG_CONSOLIDADO: Registros de cupons não fiscais de DOAÇÃO da venda atualizados com sucesso.\r\n");
            }
            catch (Exception e)
            {
                clsFuncoes.Critica("Não foi possível atualizar a FLAG_CONSOLIDADO dos registros de cupom não fiscal de DOAÇÃO da venda.\r\nERRO: " + e.Message);
                clsFuncoes.LogSistema("Atualização Da FLAG_CONSOLIDADO: Não foi possível atualizar a FLAG_CONSOLIDADO dos registros de cupom não fiscal da venda.\r\nERRO: " + e.Message);
            }

            StringBuilder sqlCupomNaoFiscalCheque = new StringBuilder();
            sqlCupomNaoFiscalCheque.Append("UPDATE PDV_CUPOM_NAO_FISCAL_CHQS SET FLAG_CONSOLIDADO = " + enumFlagConsolidado.ProntoPraConsolidar.GetHashCode().ToString());
            // Cheque rows are matched on CD_CTR equal to the sale's nr_ecf.
            sqlCupomNaoFiscalCheque.Append(" WHERE CD_CTR = " + venda.DadosVenda.nr_ecf.ToString());

            try
            {
                clsObjetos.CN.Update(sqlCupomNaoFiscalCheque);
                clsFuncoes.LogSistema("Atualização Da FLAG_CONSOLIDADO: Registros de cheques atualizados.\r\n");
            }
            catch(Exception e)
            {
                clsFuncoes.Critica("Não foi possível atualizar a FLAG_CONSOLIDADO dos registros CHEQUES da venda.\r\nERRO: " + e.Message);
                clsFuncoes.LogSistema("Atualização Da FLAG_CONSOLIDADO: Não foi possível atualizar a FLAG_CONSOLIDADO dos registros na tabela PDV_CUPOM_NAO_FISCAL_CHQS.\r\nERRO: " + e.Message);
            }

            // The sale row is written last, after the coupon and cheque updates, and it is saved
            // whatever their outcome was.
            if (!clsObjetos.CN.UpdateClass<PDV_VD>(venda.DadosVenda, true))
            {
                clsFuncoes.Critica("Não foi possível atualizar a FLAG_CONSOLIDADO da venda.");
                clsFuncoes.LogSistema("Atualização Da FLAG_CONSOLIDADO: Não foi possível atualizar a FLAG_CONSOLIDADO da venda.\r\n");
            }
            else
            {
                clsFuncoes.LogSistema("Atualização Da FLAG_CONSOLIDADO: Venda atualizada com sucesso.\r\n");
            }

            clsFuncoes.LogSistema("======================================== Atualização da FLAG_CONSOLIDADO - FIM ========================================\r\n");
            clsFuncoes.LogSistema("CD_VD: " + Venda.lngCdVd.ToString());
        }


        /// <summary>
        /// Acts only on Linux. It logs the close reason as an integer along with the modifier keys.
        /// It cancels the close when the modifier-key state equals Keys.Alt or Keys.F4. On other
        /// platforms nothing is checked and the form closes normally.
        /// </summary>
        private void frmFinalizaVenda_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (clsFuncoes.getSO() == enumPlataformaSO.Linux)
            {
                clsFuncoes.LogSistema(string.Format("Linux >> frmFinalizaVenda_FormClosing e.CloseReason = {0} ModifierKeys valor = {1}", e.CloseReason.GetHashCode(), ModifierKeys.ToString()));
                if (ModifierKeys == Keys.Alt || ModifierKeys == Keys.F4)
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Only logs the released key and the current key-block flag; it changes no state.
        /// </summary>
        private void frmFinalizaVenda_KeyUp(object sender, KeyEventArgs e)
        {
            clsFuncoes.LogSistema("Tecla pressionada Form Finaliza Vendas: " + e.KeyCode.ToString() + ",Bloqueio Teclas: " + booBloqueiaTeclas.ToString());
        }

        /// <summary>
        /// Builds four lines of balance and points figures from the ApiCresceVendas object and
        /// shows them in a popup titled with the customer name. Any exception, such as one thrown
        /// while reading those properties, is only logged and is never shown to the operator.
        /// </summary>
        private void ApresentaPopupCresceVendas()
        {
            StringBuilder informativo = new StringBuilder();
            PopupNotifier popup = new PopupNotifier();
            informativo.Clear();
            try
            {
                // The leading blank line puts the figures below the title area.
                informativo.AppendLine();
                informativo.AppendFormat(" Balance: {0}", ApiCresceVendas.Balance);
                informativo.AppendLine();
                informativo.AppendFormat(" Pontos: {0} ", ApiCresceVendas.Pontos);
                informativo.AppendLine();
                informativo.AppendFormat(" Total Balance: {0}", ApiCresceVendas.TotalBalance);
                informativo.AppendLine();
                informativo.AppendFormat(" Total Pontos: {0}", ApiCresceVendas.TotalPontos);


                popup.TitleText = "Parabéns Cliente: " + this.ApiCresceVendas.NomeCliente;
                popup.TitlePadding = new Padding(40, 7, 0, 0);
                popup.ContentText = informativo.ToString();
                popup.IsRightToLeft = false;
                popup.ShowCloseButton = true;
                popup.Size = new Size(700, 200);
                popup.ContentColor = Color.FromArgb(255, 178, 0);
                popup.TitleColor = Color.FromArgb(44, 0, 75);
                popup.BodyColor = Color.White; //BRANCO -> Cor de fundo
                popup.BorderColor = Color.White; //BRANCO -> opcional
                popup.TitleFont = new System.Drawing.Font("Dosis", 20F, System.Drawing.FontStyle.Bold);
                popup.ContentFont = new System.Drawing.Font("Dosis", 14F, System.Drawing.FontStyle.Regular);
                // Delay is in milliseconds, so the popup closes by itself after 11 seconds unless
                // the operator closes it first.
                popup.Delay = 11000;
                popup.Popup();
            }
            catch (Exception e)
            {
                clsFuncoes.LogSistema("Erro ao chamar this.ApiCresceVendas Pontuações. /n" + e.Message);
            }
        }

        /// <summary>
        /// Does nothing without a drawer. The answer defaults to Yes, so when
        /// IGNORA_CONFIRMACAO_FINAL_OPERACOES is set the drawer opens without a prompt.
        /// </summary>
        private void AbrirGaveta()
        {
            if (clsObjetos.PossuiGaveta)
            {
                DialogResult rDialog = DialogResult.Yes;
                if (!clsParametros.IGNORA_CONFIRMACAO_FINAL_OPERACOES) {
                    rDialog = clsFuncoes.Pergunta("Deseja  abrir a gaveta?");
                }
                if (rDialog == DialogResult.Yes)
                {
                    clsFuncoes.LogSistema("Chamando Função AbrirGaveta");
                    clsObjetos.iECNF.AbrirGaveta();
                }
            }
        }

        /// <summary>
        /// Same flow as AbrirGaveta, plus a cash rule. When the parameter limits opening to cash
        /// receipts and the cash amount is exactly 0, the method returns without asking. For
        /// example, a card-only sale passing 0 returns at once, while a sale passing 0.01 goes on
        /// to the prompt.
        /// </summary>
        private void AbrirGavetaFinalizacaoVenda(double vlrDinheiroVenda)
        {
            if (clsObjetos.PossuiGaveta)
            {
                if(clsParametros.ABRIR_GAVETA_APENAS_RECEBIMENTO_COM_DINHEIRO && vlrDinheiroVenda == 0)
                {
                    return;
                }
                DialogResult rDialog = DialogResult.Yes;
                if (!clsParametros.IGNORA_CONFIRMACAO_FINAL_OPERACOES) {
                    rDialog = clsFuncoes.Pergunta("Deseja  abrir a gaveta?");
                }
                if (rDialog == DialogResult.Yes)
                {
                    clsFuncoes.LogSistema("Chamando Função AbrirGaveta");
                    clsObjetos.iECNF.AbrirGaveta();
                }
            }
        }

        /// <summary>
        /// Returns the same DataSet filled with the pdv_vd_nfce rows for cd_vd, or null when getReg
        /// reports failure, so callers must test for null.
        /// </summary>
        private DataSet BuscaDadosNF(DataSet dsNF, long cd_vd)
        {
            StringBuilder _sqlNF = new StringBuilder();
            _sqlNF.Append(string.Format(@"select *from pdv_vd_nfce WHERE cd_vd = {0}", cd_vd));

            if (!clsObjetos.CN.getReg(ref dsNF, _sqlNF, 1))
            {
                return null;
            }
            return dsNF;
        }

        /// <summary>
        /// Runs when the sale confirmation fails. When QR is enabled for the branch and the card
        /// amount is above 0, it first tries to confirm the pending QR payments. Only if that fails
        /// does it try to cancel them, and it asks for manual cancellation when both fail.
        /// Exceptions are logged with the method name and full text and are not rethrown.
        /// </summary>
        private void CancelamentoVendaQrBeltaroTefPecNortadex(PDV_VD DadosVenda)
        {
            try
            {
                //Primeiro, cancela os Pagamentos QrBeltaro
                if (QR_BELTARO_LIBERADO_PARA_FILIAL && DadosVenda.vlr_cartao > 0)
                {
                    QrBeltaroApi qrBeltaro = new QrBeltaroApi(ref clsObjetos.CN);
                    //Confirma os pagamentos pendentes
                    if (!qrBeltaro.ConfirmarPagamentosPendentes(enumTpCupom.CupomFiscal))
                    {
                        string statusConsultaTransacao = string.Empty;

                        //aqui ele tenta cancelar os pagamentos, caso não consiga, exibe msg
                        if (!qrBeltaro.CancelarPagamentos(enumTpCupom.CupomFiscal))
                        {
                            clsFuncoes.Critica("Favor realizar o cancelamento do pagamento QrBeltaro manualmente.");
                        }
                    }
                }
                // The TEF cancellation runs whenever the card amount is positive, whatever the QR
                // step returned.
                if (DadosVenda.vlr_cartao > 0)
                {
                    Cartoes cartao = new Cartoes(clsObjetos.CN);
                    //Depois, cancela os pagamentos TEF pendentes
                    clsFuncoes.LogSistema("Cancelando os pagamentos TEF pendentes");
                    // The popup is shown before the cancellation call, so the operator sees the
                    // reason even if FinalizaTransacoesTEFPendentes throws.
                    clsFuncoes.ApresentaPopupCriticas("Falha na confirmação da venda PEC/Nortadex, Venda será cancelada! ", DadosVenda.nr_ecf);
                    cartao.FinalizaTransacoesTEFPendentes(enumCartaoStTEFFinaliza.eStTransacaoTEFCancela,
                                                            true,
                                                            enumTpTrnFinalizacaoTEF.SomentePagamentos,
                                                            enumTpCupom.CupomFiscal,
                                                            "FALHA NA CONFIRMACAO PEC/Nortadex");
                }

            }
            catch (Exception e)
            {
                clsFuncoes.LogSistema(string.Format("Falha no método {0}", MethodBase.GetCurrentMethod().Name));
                clsFuncoes.LogSistema(e.ToString());
            }
        }

        /// <summary>
        /// Returns true, allowing the payment, when the platform is off, when there is no current
        /// sale (code 0 or below), or when the sale has no BINs and no BIN promotion. Otherwise it
        /// needs a TEF payment, or the operator's consent to drop the BINs. For example, a sale
        /// with a BIN and only a cash payment has no TEF row and gets the prompt. Yes returns true
        /// and No returns false.
        /// </summary>
        private bool ValidarBinsSeNecessarioIntegracaoBeltaro()
        {
            if (!HABILITA_PLATAFORMA_BELTARO || Venda.lngCdVd <= 0)
            {
                return true;
            }

            // This instance is used only for database calls; the sale code still comes from the
            // static Venda.lngCdVd.
            var venda = new Venda(clsObjetos.CN);
            DataSet dsPagamentos = new DataSet();

            // Verificar se há BINs na venda
            List<string> bins = venda.ObterBinsGravadosVenda(Venda.lngCdVd);
            // bins?.Any() != true is true for both a null list and an empty one.
            if (bins?.Any() != true && !Venda.TevePromocaoComBin)
            {
                return true;
            }

            // Obter pagamentos
            if (!venda.getPagamentosRecebidosCartao(ref dsPagamentos))
            {
                // A failed load of the payments is treated like having no TEF payment and goes to
                // the same prompt.
                return MostrarMensagemValidacao();
            }

            // Verificar pagamento TEF
            bool pagamentoTef = VerificarPagamentoTEF(dsPagamentos);

            if (!pagamentoTef)
            {
                return MostrarMensagemValidacao();
            }

            return true;
        }

        /// <summary>
        /// Only the first table is examined. The method returns true at the first row whose
        /// tipo_trn is "TEF", ignoring case. A null DataSet, no tables or no matching row all give
        /// false.
        /// </summary>
        private bool VerificarPagamentoTEF(DataSet dsPagamentos)
        {
            if (dsPagamentos?.Tables == null || dsPagamentos.Tables.Count == 0)
            {
                return false;
            }

            foreach (DataRow row in dsPagamentos.Tables[0].Rows)
            {
                // For a DBNull value ToString returns an empty string, so such rows simply do not
                // match.
                string tipoTrn = row["tipo_trn"]?.ToString() ?? string.Empty;
                if (tipoTrn.Equals("TEF", StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Yes removes every BIN of the current sale, refreshes the displayed sale and clears the
        /// promotion flag, then returns true. Any other answer returns false and leaves the BINs in
        /// place.
        /// </summary>
        private bool MostrarMensagemValidacao()
        {
            DialogResult resultado = clsFuncoes.Pergunta(
                "Esta venda possui BINs selecionados.\n\n" +
                "Quando há BINs selecionados, é permitido apenas o pagamento Total ou Parcial via TEF Cartão.\n\n" +
                "Deseja remover os BINs selecionados para continuar com outra forma de pagamento?"
            );

            if (resultado == DialogResult.Yes)
            {
                Venda venda = new Venda(clsObjetos.CN);
                venda.RemoverTodosBinsVenda(Venda.lngCdVd);
                MostraDadosVenda();
                // Clearing the flag is needed because the validation checks it alongside the BIN
                // list. Left set, the next validation would reach the TEF check and prompt again
                // even with no BINs.
                Venda.TevePromocaoComBin = false;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Steps in order: the BIN check, the shortcut parameter, loading the current sale,
        /// BuscaParcelas, checking that the crediário payment form is allowed, deleting earlier
        /// crediário payments, rejecting the final-consumer client, then the modal receipt dialog.
        /// Earlier crediário payments are deleted before the client check, so they are gone even
        /// when the client is then rejected.
        /// </summary>
        private void RecebimentoCrediario()
        {
            if (!ValidarBinsSeNecessarioIntegracaoBeltaro())
            {
                return;
            }
            Cliente cli = new Cliente(clsObjetos.CN);
            Venda venda = new Venda(clsObjetos.CN);
            PDV_VD DadosVenda = new PDV_VD();
            StringBuilder strWhere = new StringBuilder();

            if (!clsParametros.LIBERA_ATALHO_RECEBIMENTO_CREDIARIO)
            {
                return;
            }

            if (!venda.getVendaAtual(ref DadosVenda))
            {
                clsFuncoes.Critica("Não foi possível retornar dados da venda para verificar se é uma venda crediário.");
                return;
            }

            // BuscaParcelas runs before the checks below, so its own error messages can appear
            // even when the receipt is then refused.
            int parcelas = BuscaParcelas(DadosVenda.cd_cli.ToLong());

            if (!venda.ValidaFormaPagamento(enumTpFormaPgto.TpFormaPgtoCrediario))
            {
                clsFuncoes.Advertencia("Recebimento não habilitado para a forma de pagamento crediário.");
                // Only this early exit re-enables the form and key handling; the other returns
                // leave both as they were.
                this.Enabled = true;
                booBloqueiaTeclas = false;
                return;
            }

            if (!venda.ExcluiPagamentosCrediarioAnterior())
            {
                return;
            }

            if (DadosVenda.cd_cli == cli.GetClienteConsFinal())
            {
                clsFuncoes.Critica("Operação não permitida para cliente consumidor final.");
                return;
            }

            // The form stays disabled while the dialog is open and is enabled again as soon as
            // ShowDialog returns.
            this.Enabled = false;
            booBloqueiaTeclas = false;
            // The remaining-amount label is parsed once for each of the two value arguments, so
            // both receive the same number.
            frmRecbtoCrediario f = new frmRecbtoCrediario(parcelas, lblVlrRestante.Text.ToDouble(), lblVlrRestante.Text.ToDouble());
            f.ShowDialog(this);
            this.Enabled = true;
            booBloqueiaTeclas = false;
            this.Refresh();
            this.Update();
            // Totals are recomputed from the saved receipts first, and then the crediário label
            // copies the card label's text.
            TotalizaRecebimentos();
            lblVlrCrediario.Text = lblVlrCartao.Text;
        }

        /// <summary>
        /// Returns 0 or 1, not a count of installments. It reads the client's maximum installments
        /// and minimum installment value for the current company. It returns 0 when the client is
        /// not found, when the remaining amount divided by the minimum value is 2 or more, or on
        /// any exception, which also disables the confirm button. Otherwise it returns 1.
        /// </summary>
        private int BuscaParcelas(long cdCli)
        {
            try
            {
                bool exibeMsg = false;
                StringBuilder strSql = new StringBuilder();
                DataSet rsConsulta = new DataSet();
                DataRow rowCli;
                int booValido = 0;

                strSql.Clear();
                strSql.Append("SELECT CLI_CRED.QTDE_MAX_PARC_VD, CLI_CRED.VLR_MIN_PARC");
                strSql.Append(" FROM V_RC_CLI_CREDIARIO AS CLI_CRED ");
                strSql.Append(" LEFT JOIN RC_CLI ON ");
                strSql.Append(" RC_CLI.CD_EMP=CLI_CRED.CD_EMP AND ");
                strSql.Append(" RC_CLI.CD_CLI=CLI_CRED.CD_CLI ");
                strSql.Append("WHERE CLI_CRED.CD_EMP = " + clsObjetos.intCdEmp);
                strSql.Append(" AND CLI_CRED.CD_CLI=" + cdCli);

                if (!clsObjetos.CN.getReg(ref rsConsulta, strSql, exibeMsg))
                {
                    clsFuncoes.Critica("Cliente não encontrado");
                    return 0;
                }

                // If the query returns a table with no rows, Rows[0] throws and the catch path
                // returns 0.
                rowCli = rsConsulta.Tables[0].Rows[0];
                long valorMaximoParcela = rowCli["QTDE_MAX_PARC_VD"].ToLong();
                double valorMinimoParcela = rowCli["VLR_MIN_PARC"].ToDouble();

                if (valorMaximoParcela > 1)
                {
                    booValido = 0;
                }

                double valorTotalVenda = lblVlrRestante.Text.ToDouble();
                double calculaValorMinimoParcela = 0;
                // Example: 300 remaining with a 100 minimum gives 3 and returns 0, while 150 with
                // a 100 minimum gives 1.5 and returns 1. A 0 minimum with a positive remainder
                // gives infinity and returns 0. With 0 remaining as well it gives NaN, which fails
                // the comparison and returns 1.
                calculaValorMinimoParcela = valorTotalVenda / valorMinimoParcela;

                if (calculaValorMinimoParcela >= 2)
                {
                    return 0;
                }

                return booValido = 1; //aqui passa por todos os filtros
            }
            catch (Exception e)
            {
                clsFuncoes.Critica("Não foi possível retornar dados da venda para verificar a quantidade de parcelas. \n" + e.Message);
                btnConfirma.Enabled = false;
                return 0;
            }

        }

        /// <summary>
        /// Reads a CPF from the pinpad. A null or empty result only tells the operator and leaves
        /// clsObjetos.SuperTrocoCpf unchanged. A value replaces the one stored there, where other
        /// code can read it.
        /// </summary>
        private void capturaCpfPinpad()
        {
            string clienteCpf = CapturaCpfNoPinPad();

            if (string.IsNullOrEmpty(clienteCpf))
            {
                clsFuncoes.Informacao("CPF não foi informado no PinPad");
            }
            else
                clsObjetos.SuperTrocoCpf = clienteCpf;
        }
    }
}
