/*
 * Handles the sale-closing form's non-cash payment options (gift voucher, agreement, duplicate
 * invoice, credit note, promo cards) and the cashback confirmation sent for the sale. Each
 * Recebimento method first runs its own checks on parameters, the current sale and database
 * records. It then opens a modal dialog while the form is disabled, or unlocks an input, and
 * finishes with TotalizaRecebimentos so the totals labels show the new amounts. Those labels are
 * the state shared by all these methods: dialog amounts are read from them, and
 * RetornaDadosPagamento turns them into cents per payment type for
 * EnviarConfirmacaoVendaOpencashback.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json;


using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using PDVNFCe.Basicos;
using PDVNFCe.TEF;
using PDVNFCe.NFCe;
using PDVNFCe.ClassesBD;
using PDVNFCe.Convenio;
using Tulpep.NotificationWindow;
using NITGEN.SDK.NBioBSP;
using PDVNFCe.BeltaroPromo;



namespace PDVNFCe.Forms
{
    public partial class frmFinalizaVenda : frmModelo
    {
        #region Rotinas Específicas dos Recebimentos

        /// <summary>
        /// Receives part of the sale as a voucher. The dialog or API call that runs depends on the
        /// loyalty integration (TP_INTEGRACAO_FIDEL) and the branch discount engine, and the first
        /// matching branch wins.
        /// </summary>
        private void RecebimentoValeCompras()
        {
            if(!ValidarBinsSeNecessarioIntegracaoBeltaro())
                return;

            // When this parameter is true, the customer password is asked only for agreement and
            // store-credit receipts, so this method skips it.
            if(!Objetos.clsParametros.SENHA_CONVENIADO_APENAS_REC_CONVENIO_CREDIARIO)
            {
                if (!ValidaSenhaCliente())
                {
                    return;
                }
            }

            PersistenciaDB.Venda cVenda = new PersistenciaDB.Venda(Objetos.clsObjetos.CN);
             
            // A zero net total means there is nothing to pay, so the method leaves without any
            // message.
            if (Basicos.ExtensionMethods.ToDouble(lblVlrLiqVenda.Text) == 0) //Checando se o valor do cupom está zerado (0)
                return;

            if (!cVenda.ValidaFormaPagamento(Objetos.enumTpFormaPgto.TpFormaPgtoValeCompra, false))
            {
                Basicos.clsFuncoes.Advertencia("Recebimento não habilitado para a forma de pagamento escolhida.");
                return;
            }

            // The form stays disabled while any dialog or API call below runs. Each branch that
            // leaves early must re-enable it, as the unauthorised branch does before returning.
            this.Enabled = false;
            // The Marka path needs clsObjetos.strRetorno to be true, while Zoobox needs no extra
            // flag. With Marka set but strRetorno false, control falls through to the
            // discount-engine or local voucher branches.
            if ((TP_INTEGRACAO_FIDEL == enumTpIntegracaoFidel.Marka && Objetos.clsObjetos.strRetorno == true) || TP_INTEGRACAO_FIDEL == enumTpIntegracaoFidel.Zoobox)
            {
                //Chama o formulário para o recebimento do vale compra
                frmRecbtoValeCompraMarka fRecValeCompras = new frmRecbtoValeCompraMarka(Basicos.ExtensionMethods.ToDouble(lblVlrRestante.Text) + Basicos.ExtensionMethods.ToDouble(lblVlrValeCompra.Text));
                fRecValeCompras.ShowDialog(this);
                fRecValeCompras = null;

                //Recalcula o valor restante
                if (TP_INTEGRACAO_FIDEL == enumTpIntegracaoFidel.Zoobox)
                {
                    TotalizaRecebimentos(false, false);
                    MostraPontosFidelidade();
                }
                else
                {
                    // Shows the point balance after the voucher is used, and after the points this
                    // sale earns. For example, a balance of 100.00 with 30.00 redeemed shows 70.00
                    // now, and 5.00 earned by the sale shows 105.00 as the new balance.
                    lblFidelidadeValorAtual.Text = Basicos.ExtensionMethods.Formatar(Basicos.ExtensionMethods.ToDouble(Objetos.clsObjetos.strsaldoresgateMarka) - Basicos.ExtensionMethods.ToDouble(lblVlrValeCompra.Text), "N2");
                    lblFidelidadeValorNovo.Text = Basicos.ExtensionMethods.Formatar(Basicos.ExtensionMethods.ToDouble(Objetos.clsObjetos.strsaldoresgateMarka) + Basicos.ExtensionMethods.ToDouble(lblFidelidadeValorVenda.Text), "N2");
                }
            }
            else if (MOTOR_DE_DESCONTO_FILIAL == Objetos.enumMotorDesconto.ambos || MOTOR_DE_DESCONTO_FILIAL == Objetos.enumMotorDesconto.reshop)
            {
                //Checa se existe alguma venda aberta para cartao marka
                PersistenciaDB.Venda cVendaReShop = new PersistenciaDB.Venda(Objetos.clsObjetos.CN);

                // Only an open sale is looked up. Without one, no customer query is made, and the
                // form is re-enabled and totalled further down.
                if (cVendaReShop.VendaAberta(true))
                {
                    string sCpfAting = string.Empty;

                    // The customer is identified by the loyalty card number first. The sale's
                    // CPF/CNPJ is used only when that card number is empty.
                    if (string.IsNullOrEmpty(sCpfAting))
                    {
                        sCpfAting = cVendaReShop.DadosVenda.nr_cartao_marka;
                    }

                    if (string.IsNullOrEmpty(sCpfAting))
                    {
                        sCpfAting = cVendaReShop.DadosVenda.cgc_cpf;
                    }

                    if (Reshop != null)
                    {
                        Reshop.ConsultaClienteReshop(sCpfAting, this, true, Basicos.ExtensionMethods.ToDouble(lblVlrRestante.Text) + Basicos.ExtensionMethods.ToDouble(lblVlrValeCompra.Text));
                        // Passes the API object back by ref so that state changed during the
                        // customer query is kept in the form.
                        SetApiReShop(ref Reshop);
                    }
                }
            }
            else
            {
                //Não integrado com Marka e não é o Zoobox
                if (!TROCA_PONTOS_VALE_CP)
                {
                    Basicos.clsFuncoes.Advertencia("Esse tipo de recebimento não está liberado.");
                    this.Enabled = true;
                    return;
                }

                //Chama o formulário para o recebimento do vale compra
                frmRecebtoValeCompras fRecValeCompras = new frmRecebtoValeCompras(Basicos.ExtensionMethods.ToDouble(lblVlrRestante.Text) + Basicos.ExtensionMethods.ToDouble(lblVlrValeCompra.Text), Basicos.ExtensionMethods.ToInt32(lngCdCli));
                fRecValeCompras.ShowDialog(this);
                // Keeps the CPF used in the voucher dialog, so it is still available after the
                // dialog object is released.
                cpfClienteValeCompra = fRecValeCompras._cpfClienteValeCompra;
                fRecValeCompras = null;
            }
            // Re-enabled here for every branch that did not return early.
            this.Enabled = true;

            //Atualiza a tela com os valores alterados
            TotalizaRecebimentos(false, false);
        }

        //Convenio
        private void RecebimentoConvenio()
        {
            // Checks the agreement rules in a fixed order and opens the agreement dialog only if
            // all of them pass. Any failed check shows a message (or only logs) and leaves without
            // changing the receipts. Unlike the other receipts, no customer password is asked
            // here.
            if(!ValidarBinsSeNecessarioIntegracaoBeltaro())
                return;

            PersistenciaDB.Usuario cUsuario = new PersistenciaDB.Usuario(Objetos.clsObjetos.CN);
            PersistenciaDB.Venda cVenda = new PersistenciaDB.Venda(Objetos.clsObjetos.CN);
            ClassesBD.PDV_VD cDadosVenda = new ClassesBD.PDV_VD();
            StringBuilder cmdSQLTipoConvenio = new StringBuilder();
            DataSet dtsReg = new DataSet();
            DataSet dtsCliConv = new DataSet();
            DataSet dtsPdv_VD_CRTO = new DataSet();
            // Running total of the net value of items that cannot be paid through the agreement.
            double dblVlrVendasComprometidas = 0;
            bool booExisteBloqueioProdConvenio = false;
            // Stays APrazo when the agreement row is not found, so a missing record does not block
            // the receipt.
            Objetos.enumTipoConv enumTpConvenio = Objetos.enumTipoConv.APrazo;
            ApiConsignet consignet = null;

            if (Basicos.ExtensionMethods.ToDouble(lblVlrLiqVenda.Text) == 0) //Checando se o valor do cupom está zerado (0)
                return;

            if (!cVenda.getVendaAtual(ref cDadosVenda, false))
            {
                Basicos.clsFuncoes.Critica("Não foi possível retornar dados da venda para verificar se é uma venda convênio.");
                return;
            }
            else
            {
                // For an agreement of this kind, a connection is opened before any other check,
                // and a failed connection stops the receipt. The connected object is handed to the
                // dialog further down.
                if (ApiConsignet.ConvenioEhConsignet(cDadosVenda.cd_emp, cDadosVenda.cd_conv))
                {
                    consignet = new ApiConsignet(this);
                    if (!consignet.TentaConectar())
                    {
                        return;
                    }
                }
            }

            // Nortadex sales that are not under its discount program use their own dialog, and the
            // agreement checks below are skipped.
            if (booVdNortadex && !booVdNortadexProgDesc)
            {
                // Sales of this kind skip every agreement validation below and only open their own
                // dialog. It is given the authorised amount and the agreement amount already
                // received.
                this.Enabled = false;

                frmNortadex fNortadex = new frmNortadex(dblVlrAutNortadex, Basicos.ExtensionMethods.ToDouble(lblVlrConvenio.Text));
                fNortadex.ShowDialog(this);
                fNortadex = null;

                this.Enabled = true;

                //Atualiza a tela com os valores alterados
                TotalizaRecebimentos(false, false);
            }
            else
            {
                // A PBM sale (any plan but none or internal) can close as an agreement only when
                // the parameter allows it.
                if (!PERMITE_VENDA_PBM_CONV && cDadosVenda.tipo_pbm != Objetos.enumTpConv.Nenhum && cDadosVenda.tipo_pbm != Objetos.enumTpConv.Interno)
                {
                    // PERMITE_VENDA_PBM_CONV is what allows a PBM sale, of any type other than
                    // none or internal, to close as an agreement.
                    Basicos.clsFuncoes.Advertencia("Venda PBM não é possível ser fechado como convênio interno.");
                    return;
                }

                //VALIDAR FORMA RECEBIMENTO DE CONVENIO NA OPERADORA
                if (!ValidaFormaRecto("Convenio"))
                {
                    Basicos.clsFuncoes.Advertencia("Forma de recebimento em convênio não liberada!");
                    return;
                }

                if (!cVenda.ValidaFormaPagamento(Objetos.enumTpFormaPgto.TpFormaPgtoConvenio, false))
                {
                    Basicos.clsFuncoes.Advertencia("Recebimento não habilitado para a forma de pagamento escolhida.");
                    return;
                }

                // The blocked-product check runs only when the sale is tied to an agreement. A
                // sale with cd_conv 0 skips it and is stopped later by the cd_conv check.
                if (cDadosVenda.cd_conv > 0)
                {
                    List<ClassesBD.PDV_VD_IT> lstItensDaVenda = cVenda.ObtenhaListaDeItensDaVenda(
                        Objetos.clsObjetos.intCdEmp, 
                        Objetos.clsObjetos.intCdFilial, 
                        cDadosVenda.cd_vd, 
                        enumStProdVd.stNormal, 
                        string.Empty, 
                        false, 
                        false, 
                        false);

                    //VALIDA PRODUTOS BLOQUEADOS CONVENIO\CLIENTE
                    foreach (PDVNFCe.ClassesBD.PDV_VD_IT item in lstItensDaVenda)
                    {
                        // Each item not released for this branch, customer and agreement adds its
                        // net value to the amount that must be paid another way.
                        if (!clsFuncoes.ProdutoLiberadoPagamentoConvenio(Objetos.clsObjetos.intCdFilial, item.cd_prod, cDadosVenda.cd_cli, cDadosVenda.cd_conv, 0))
                        {
                            dblVlrVendasComprometidas += item.vlr_liq_it;
                            booExisteBloqueioProdConvenio = true;
                        }
                    }

                    double dblValorRecebido = Basicos.ExtensionMethods.ToDouble(lblVlrTotRec.Text);
                    // Blocked items minus what has already been received by any means. For
                    // example, 40.00 in blocked items with 25.00 received leaves 15.00, which must
                    // be paid with another method first. With 40.00 received the result is 0 and
                    // the receipt goes on.
                    double dblValorSemRecebimentosConvenio = Math.Round(dblVlrVendasComprometidas - dblValorRecebido, 2);

                    if (booExisteBloqueioProdConvenio)
                    {
                        if (dblValorSemRecebimentosConvenio > 0)
                        {
                            Basicos.clsFuncoes.Advertencia("A venda contém produtos que estão bloqueados para pagamento com convênio." +
                                "\r\nPor favor, finalize a venda utilizando outra forma de pagamento no total de R$ " + dblValorSemRecebimentosConvenio.Formatar("N2") + "!");
                            return;
                        }
                    }
                }


                //VALIDAÇÕES ADICIONAIS
                cmdSQLTipoConvenio.Append(" SELECT tp_conv, flag_imp_compr");
                cmdSQLTipoConvenio.Append(" FROM rc_cli_conv");
                cmdSQLTipoConvenio.Append(" WHERE cd_emp = " + Objetos.clsObjetos.intCdEmp.ToString());
                cmdSQLTipoConvenio.Append(" AND cd_conv = " + cDadosVenda.cd_conv.ToString());
                // Reads the agreement type. If no row comes back, only a log entry is written and
                // the default type is kept.
                if (Objetos.clsObjetos.CN.getReg(ref dtsReg, cmdSQLTipoConvenio, 1))
                    enumTpConvenio = (Objetos.enumTipoConv)dtsReg.Tables[0].Rows[0]["tp_conv"].ToInt32();
                else
                    Basicos.clsFuncoes.LogSistema("Cadastro do convenio não encontrado para verificar flags do convenio.", false);

                // A cash-only agreement, or a sale with no agreement, only shows a warning.
                // Nothing else runs in either case.
                if (enumTpConvenio == Objetos.enumTipoConv.AVista)
                    Basicos.clsFuncoes.Advertencia("Convênio a vista, fechar com outra forma de pagamento.");
                else if (cDadosVenda.cd_conv == 0)
                    Basicos.clsFuncoes.Advertencia("Para recebimentos em convênio deverá ser aberta uma venda convênio.");
                else
                {
                    cmdSQLTipoConvenio.Clear();
                    cmdSQLTipoConvenio.Append(" SELECT sts_cred_conveniado, sts_cred_convenio");
                    cmdSQLTipoConvenio.Append(" FROM v_pdv_vd_rc_cli_conv");
                    cmdSQLTipoConvenio.Append(" WHERE cd_emp = " + Objetos.clsObjetos.intCdEmp.ToString());
                    cmdSQLTipoConvenio.Append(" AND cd_cli = " + cDadosVenda.cd_cli.ToString());
                    cmdSQLTipoConvenio.Append(" AND (cd_conv = " + cDadosVenda.cd_conv.ToString());
                    // Besides the sale's own agreement, the filter also accepts the customer's
                    // agreement rows that match these esp_cli and rot_conv_ext values. Only the
                    // first row returned is read below.
                    cmdSQLTipoConvenio.Append("      or (esp_cli = 3 and rot_conv_ext = 14))");

                    if (!Objetos.clsObjetos.CN.getReg(ref dtsCliConv, cmdSQLTipoConvenio, 1))
                        Basicos.clsFuncoes.Critica("Cadastro do cliente não encontrado");
                    else
                    {
                        // A blocked member can still pay through the agreement, but only when
                        // SOLICITA_AUTORIZACAO_CONVENIO_BLOQUEADO is set and a user authorises it.
                        // If that procedure was already released for this sale, no new question or
                        // authorisation is asked.
                        if (dtsCliConv.Tables[0].Rows[0]["sts_cred_conveniado"].ToString() == "BLOQUEADO")
                        {
                            if (!SOLICITA_AUTORIZACAO_CONVENIO_BLOQUEADO)
                            {
                                Basicos.clsFuncoes.Critica("Conveniado bloqueado para recebimento em convênio.");
                                return;
                            }

                            if (!cVenda.VerificaProcedimentoJaLiberado(Objetos.enumOutrosProcedimentos.DesbloqueioVendaConvenioClienteBloqueado))
                            {

                                if (Basicos.clsFuncoes.Pergunta("Conveniado Bloqueado. \nDeseja continuar?", false) == DialogResult.No)
                                    return;

                                this.Enabled = false;

                                // The form is disabled while the authorisation prompt is open and
                                // re-enabled on both outcomes.
                                if (!cUsuario.AutorizacaoUsuarios(PersistenciaDB.MovimentoCaixa.lngCdUsu, Objetos.enumOutrosProcedimentos.DesbloqueioVendaConvenioClienteBloqueado, true, false, true))
                                {
                                    this.Enabled = true;
                                    return;
                                }

                                this.Enabled = true;
                            }
                        }

                        // A blocked agreement always stops here. Unlike a blocked member, it has
                        // no authorisation path.
                        if (dtsCliConv.Tables[0].Rows[0]["sts_cred_convenio"].ToString() == "BLOQUEADO")
                        {
                            Basicos.clsFuncoes.Advertencia("Este convênio está bloqueado.");
                            return;
                        }

                        cmdSQLTipoConvenio.Clear();
                        cmdSQLTipoConvenio.Append(" SELECT cd_conv");
                        cmdSQLTipoConvenio.Append(" FROM rc_adm_cartao_rc_cli_conv");
                        cmdSQLTipoConvenio.Append(" WHERE cd_emp = " + Objetos.clsObjetos.intCdEmp.ToString());
                        cmdSQLTipoConvenio.Append(" AND cd_conv = " + cDadosVenda.cd_conv.ToString());
                        // If the agreement is linked to a card administrator, it can only be
                        // received through TEF, so this dialog is refused.
                        if (Objetos.clsObjetos.CN.getReg(ref dtsPdv_VD_CRTO, cmdSQLTipoConvenio, 1))
                        {
                            Basicos.clsFuncoes.Critica("Este convênio esta configurado para recebimento somente em TEF.");
                            return;
                        }
                        else
                        {
                            this.Enabled = false;

                            //Chama o formulário para o recebimento do convenio
                            frmRecbtoConv fRecConv = new frmRecbtoConv(Basicos.ExtensionMethods.ToDouble(lblVlrLiqVenda.Text), Basicos.ExtensionMethods.ToDouble(lblVlrRestante.Text), 0D);
                            // Convênio Consignet: o recebimento consulta a margem e consigna a venda em folha.
                            fRecConv.Consignet = consignet;
                            fRecConv.ShowDialog(this);
                            fRecConv = null;

                            this.Enabled = true;

                            //Atualiza a tela com os valores alterados
                            TotalizaRecebimentos(false, false);
                        }
                    }
                }
            }
        }

        //Duplicata
        private void RecebimentoDuplicata()
        {
            // Does not open a dialog. It unlocks the duplicate-invoice amount field so the
            // operator types the value there.
            if(!ValidarBinsSeNecessarioIntegracaoBeltaro())
                return;

            if (!FILIAL_PERMITE_TIPO_PGTO_DUPL_PDV)
            {
                Basicos.clsFuncoes.Advertencia("FILIAL_PERMITE_TIPO_PGTO_DUPL_PDV não habilitado para a filial");
                return;
            }

            if(!PDVNFCe.Objetos.clsParametros.SENHA_CONVENIADO_APENAS_REC_CONVENIO_CREDIARIO)
            {
                if (!ValidaSenhaCliente())
                {
                    return;
                }
            }

            StringBuilder cmdSQLClienteStatus = new StringBuilder();
            DataSet dtsCliente = new DataSet();
            PersistenciaDB.Venda cVenda = new PersistenciaDB.Venda(Objetos.clsObjetos.CN);

            if (Basicos.ExtensionMethods.ToDouble(lblVlrLiqVenda.Text) == 0) //Checando se o valor do cupom está zerado (0)
                return;

            // Points-exchange sales and sales marked as cash-only are refused before the
            // payment-form checks, in that order.
            if (booVdTrocaPontos)
            {
                Basicos.clsFuncoes.Advertencia("Forma de recebimento não liberada para troca de pontos!");
                return;
            }
            else if (booBlqPgtoPrazo)
            {
                Basicos.clsFuncoes.Advertencia("Essa venda foi definida como à vista. \nNão é possível receber em duplicatas.");
                return;
            }
            else if (!ValidaFormaRecto("Duplicata"))
            {
                Basicos.clsFuncoes.Advertencia("Forma de recebimento em duplicata não liberada!");
                return;
            }

            if (!cVenda.ValidaFormaPagamento(Objetos.enumTpFormaPgto.TpFormaPgtoDuplicata, false))
            {
                Basicos.clsFuncoes.Advertencia("Recebimento não habilitado para a forma de pagamento escolhida.");
                return;
            }

            // Loads the sale's customer with the customer's credit status and final-consumer flag.
            // The credit checks below use the first row only.
            cmdSQLClienteStatus.Append(" SELECT pdv_vd.cd_cli, pdv_vd.vlr_dup, rc_cli.sts_cred, rc_cli.cons_final");
            cmdSQLClienteStatus.Append(" FROM pdv_vd");
            cmdSQLClienteStatus.Append("     INNER JOIN rc_cli");
            cmdSQLClienteStatus.Append("         ON pdv_vd.cd_emp = rc_cli.cd_emp");
            cmdSQLClienteStatus.Append("         AND pdv_vd.cd_cli = rc_cli.cd_cli");
            cmdSQLClienteStatus.Append(" WHERE pdv_vd.cd_emp = " + Objetos.clsObjetos.intCdEmp.ToString());
            cmdSQLClienteStatus.Append(" AND pdv_vd.cd_filial = " + Objetos.clsObjetos.intCdFilial.ToString());
            cmdSQLClienteStatus.Append(" AND pdv_vd.cd_vd = " + PersistenciaDB.Venda.lngCdVd.ToString());
            if (!Objetos.clsObjetos.CN.getReg(ref dtsCliente, cmdSQLClienteStatus, 1))
            {
                Basicos.clsFuncoes.Critica("Não foi possível retornar dados do cupom para verificar se é uma venda convênio.");
                return;
            }
            else
            {
                // A final consumer cannot receive a duplicate invoice. The final-consumer check
                // comes before the credit check, so a final consumer with blocked credit gets the
                // final-consumer message.
                if (dtsCliente.Tables[0].Rows[0]["cons_final"].ToInt32() == 1)
                {
                    Basicos.clsFuncoes.Advertencia("Venda aberta para consumidor final, não será possível receber em Duplicata");
                    return;
                }
                else if (dtsCliente.Tables[0].Rows[0]["sts_cred"].ToInt32() == 1)
                {
                    Basicos.clsFuncoes.Advertencia("Este cliente está com status de crédito bloqueado. \nOperação não permitida");
                    return;
                }
                else
                {
                    // Keeps the value before editing in dblVlrDupAnt, so code that handles the
                    // edited field can compare against it.
                    dblVlrDupAnt = Basicos.ExtensionMethods.ToDouble(txtVlrDuplicata.Text);
                    txtVlrDuplicata.ReadOnly = false;

                    // Only an empty or zero field is pre-filled with the remaining amount. A value
                    // typed earlier is kept as it is.
                    if (Basicos.ExtensionMethods.ToDouble(txtVlrDuplicata.Text) == 0)
                        txtVlrDuplicata.Text = Basicos.ExtensionMethods.Formatar(Basicos.ExtensionMethods.ToDouble(lblVlrRestante.Text), "N2");

                    txtVlrDuplicata.Focus();
                }
            }
        }

        //NCC
        private void RecebimentoNCC()
        {
            // Receives part of the sale with a credit note through a modal dialog and then totals
            // the receipts again.
            if(!ValidarBinsSeNecessarioIntegracaoBeltaro())
                return;

            if(!PDVNFCe.Objetos.clsParametros.SENHA_CONVENIADO_APENAS_REC_CONVENIO_CREDIARIO)
            {
                if (!ValidaSenhaCliente())
                {
                    return;
                }
            }

            // The form is disabled before the zero-total check, so that early exit has to
            // re-enable it.
            this.Enabled = false;

            if (Basicos.ExtensionMethods.ToDouble(lblVlrLiqVenda.Text) == 0) //Checando se o valor do cupom está zerado (0)
            {
                this.Enabled = true;
                return;
            }

            //Chama o formulário para o recebimento da NCC
            frmRecbtoNCC fRecNCC = new frmRecbtoNCC(Basicos.ExtensionMethods.ToDouble(lblVlrRestante.Text) + Basicos.ExtensionMethods.ToDouble(lblVlrNCC.Text));
            fRecNCC.ShowDialog(this);
            fRecNCC = null;

            this.Enabled = true;

            //Atualiza a tela com os valores alterados
            TotalizaRecebimentos(false, false);
        }

        /// <summary>
        /// Receives promo cards through a dialog and keeps the cards the dialog used in
        /// CartoesBeltaro. Unlike the other receipts, there is no
        /// ValidarBinsSeNecessarioIntegracaoBeltaro check here.
        /// </summary>
        private void RecebimentoCartaoBeltaro()
        {
            if (!PDVNFCe.Objetos.clsParametros.SENHA_CONVENIADO_APENAS_REC_CONVENIO_CREDIARIO)
            {
                if (!ValidaSenhaCliente())
                {
                    return;
                }
            }

            this.Enabled = false;

            if (Basicos.ExtensionMethods.ToDouble(lblVlrLiqVenda.Text) == 0) //Checando se o valor do cupom está zerado (0)
            {
                this.Enabled = true;
                return;
            }

            // The promo-card amount already entered is added back to the remaining amount. For
            // example, 10.00 remaining and 15.00 on cards gives 25.00.
            double vlrDif = Basicos.ExtensionMethods.ToDouble(lblVlrRestante.Text) + Basicos.ExtensionMethods.ToDouble(lblVlrCartoesPromo.Text);

            //Chama o formulário para o recebimento com cartões Beltaro Promo
            frmRecbtoCartaoBeltaroPromo fRecCartaoBeltaro = new frmRecbtoCartaoBeltaroPromo(BuscaVenda(), vlrDif);
            fRecCartaoBeltaro.ShowDialog(this);
            // The used cards are read after the dialog closes, so the list reflects what the
            // operator confirmed.
            this.CartoesBeltaro = fRecCartaoBeltaro.CartoesUtilizados; 
            fRecCartaoBeltaro = null;

            this.Enabled = true;

            //Atualiza a tela com os valores alterados
            TotalizaRecebimentos(false, false);
        }

        /// <summary>
        /// Envia Token para ser salvo no PDV_VD_OPENCASHBACK e ser usado na proxima tela para confirmação de venda
        /// </summary>
        private void EnviarTokenOpencashback()
        {
            // A false result only shows a message and leaves TokenEnviado unchanged. An exception
            // is logged with its stack trace and not shown to the user.
            string msgFalha = "Falha na chamada TokenDoisFatoresOpenCashBack";
            try
            {
                var resultadoPost = OpenCashBack.OpenCashBackApi.TokenDoisFatoresOpenCashBack(finalizaVendaOpencashbackDto.ExternalId);
                if (resultadoPost)
                {
                    finalizaVendaOpencashbackDto.TokenEnviado = resultadoPost;
                }
                else
                {
                    MessageBox.Show("Ocorreu uma falha ao enviar token de confirmação Opencashback para o celular do cliente");
                }
            }
            catch (Exception ex)
            {
                msgFalha = $"msgFalha: {ex.StackTrace}";
                clsFuncoes.LogSistema(msgFalha, false);
            }

        }
        /// <summary>
        /// Se o cliente possuir cadastro no openchasback, envia informações completas da venda(itens e faz validações)
        /// </summary>
        /// <param name="dadosVendaAtual"></param>
        /// <returns></returns>
        private OpenCashBack.EditSaleResponse EnviarConfirmacaoVendaOpencashback(ClassesBD.PDV_VD dadosVendaAtual)
        {
            // An empty response is returned when anything throws before the API call, so callers
            // always get an object back, even on failure.
            OpenCashBack.EditSaleResponse resultado = new OpenCashBack.EditSaleResponse();
            try
            {
                var paymentMethodsUsed = new List<OpenCashBack.PaymentMethod>();
                // Each positive payment amount shown on the form becomes one payment method, with
                // the type name as Id and the amount in cents.
                RetornaDadosPagamento().ForEach(p =>
                {
                    paymentMethodsUsed.Add(new OpenCashBack.PaymentMethod { Id = p.Item1, Amount = p.Item2 });
                });

                // Criação do EditSaleRequest para informações completas da venda
                OpenCashBack.EditSaleRequest editSaleRequest = new OpenCashBack.EditSaleRequest
                {
                    Status = "done",
                    Cashback = finalizaVendaOpencashbackDto.ValorSaldoUtilizadoClienteCents,
                    PaymentMethods = paymentMethodsUsed,
                    Filial = PDVNFCe.Objetos.clsObjetos.intCdFilial.ToString() + "-" + Objetos.clsObjetos.Filial.rz_filial
                };

                PDVNFCe.PersistenciaDB.Venda cVenda = new PDVNFCe.PersistenciaDB.Venda(Objetos.clsObjetos.CN);
                PDVNFCe.PersistenciaDB.Produtos.Produto cProduto = new PDVNFCe.PersistenciaDB.Produtos.Produto(Objetos.clsObjetos.CN);
                // The items are loaded from the sale id stored in the cashback DTO, not from
                // dadosVendaAtual, which is used for the sale discount and the update below.
                List<ClassesBD.PDV_VD_IT> lstItensDaVenda = cVenda.ObtenhaListaDeItensDaVenda(
                        Objetos.clsObjetos.intCdEmp,
                        Objetos.clsObjetos.intCdFilial,
                        finalizaVendaOpencashbackDto.DadosVendaAtual.cd_vd,
                        Objetos.enumStProdVd.stNormal,
                        "",
                        false,
                        false,
                        false);

                if (lstItensDaVenda != null && lstItensDaVenda.Any())
                {
                    editSaleRequest.Items = new List<OpenCashBack.Item>();
                    foreach (PDVNFCe.ClassesBD.PDV_VD_IT it in lstItensDaVenda)
                    {
                        // Price is the unit value in cents. Quantity is sent as a whole number,
                        // while Total below uses the real quantity.
                        var price = OpenCashBack.DTO.OpenCashBackBase.ConvertToCents(it.vlr_it);

                        editSaleRequest.Items.Add(new OpenCashBack.Item
                        {
                            Id = it.cd_prod.ToString(),
                            Description = it.ds_prod_vd,
                            Price = price,
                            Quantity = it.qt_it.ToInt32(),
                        });

                        // The sale total is built from unit price in cents times the quantity,
                        // so 3 units at 12.50 add 1250 × 3 = 3750 cents and 0.5 unit adds 625.
                        editSaleRequest.Total += (int)Math.Round(it.qt_it * price, MidpointRounding.AwayFromZero);
                        // Item discounts are summed in cents. The sale-level discount is added
                        // once after the loop.
                        editSaleRequest.Discount += PDVNFCe.OpenCashBack.DTO.OpenCashBackBase.ConvertToCents(it.vlr_desc_it);

                    }
                    // The seller is taken from the first item's seller code together with the name
                    // kept in the DTO.
                    editSaleRequest.Seller = lstItensDaVenda[0].cd_vend.ToString() + " - " + finalizaVendaOpencashbackDto.Vendedor;
                }
                // Soma desconto
                editSaleRequest.Discount = editSaleRequest.Discount + OpenCashBack.DTO.OpenCashBackBase.ConvertToCents(dadosVendaAtual.vlr_desc);

                // The request is sent whether or not the customer is registered. The table update
                // that follows runs only for registered customers.
                resultado = OpenCashBack.OpenCashBackApi.EditarPedidoOpenCashBack(editSaleRequest, finalizaVendaOpencashbackDto.ExternalId);


                if (finalizaVendaOpencashbackDto.ClienteTemCadastroNaOpencashback)
                {
                    // Obtendo os valores
                    // Cashback acumulado na venda
                    int.TryParse(resultado.OckSaasOrder?.Customer?.Wallet?.Balance.ToString(), out int limiteUtilizacao);

                    //Cashback utilizado na venda
                    int.TryParse(resultado.OckSaasOrder?.Engine?.Rescue.ToString(), out int cashback);

                    DataSet dtsReg = new DataSet();
                    // Marks the sale's cashback row as confirmed and stores the values returned,
                    // turned back from cents to decimals. A failed update is only logged.
                    string cmdSQL = $@"UPDATE pdv_vd_opencashback 
                                SET CONFIRMADO = 1, 
                                    CASHBACK_ACUMULADO = {OpenCashBack.DTO.OpenCashBackBase.ConvertToDecimal(resultado.CashbackReceived)},
                                    CASHBACK_UTILIZADO = {OpenCashBack.DTO.OpenCashBackBase.ConvertToDecimal(resultado.Cashback)},
                                    CASHBACK_SALDO_TOTAL = {OpenCashBack.DTO.OpenCashBackBase.ConvertToDecimal(limiteUtilizacao)},
                                    CASHBACK_LIMITE_VENDA = {OpenCashBack.DTO.OpenCashBackBase.ConvertToDecimal(cashback)}
                                    WHERE cd_vd = {dadosVendaAtual.cd_vd}";

                    if (!Objetos.clsObjetos.CN.ExecutaSQL(cmdSQL))
                        Basicos.clsFuncoes.LogSistema("Não foi possivel atualizar o status para concluido na tabela PDV_VD_OPENCASHBACK", false);
                }
            }
            catch (Exception ex)
            {
                // Every failure in this method, including the API call and the update, is logged
                // here and not shown to the user.
                Basicos.clsFuncoes.LogSistema($@"Erro ao tentar enviar confirmação de venda para Opencashback. {ex}", false);
            }

            return resultado;
        }

        /// <summary>
        /// Prompts for the token on the PIN pad and returns only its digits. An empty string comes
        /// back when the TEF manager is not Sitef or when the read fails.
        /// </summary>
        private string ConfirmacaoTokenOpencasbackPinPad()
        {
            Basicos.clsFuncoes.Informacao("Aguardando digitação de token no PinPad...");
            int iTpTef = clsParametros.TP_TEF;
            string Token = string.Empty;

            // GetHashCode on an enum gives its underlying integer value, which is then compared
            // with the GERENCIADOR_TEF parameter.
            if (clsParametros.GERENCIADOR_TEF == enumGerenciadorTEF.Sitef.GetHashCode()) // Implementação SITEF
            {
                clsDadosPinPad DadosPinPad = new clsDadosPinPad
                {
                    etpDadosColeta = enumTpDadosColetaPINPAD.TpDadosToken,
                    sDadosDigitados = string.Empty
                };

                // Keyboard keys are blocked while the PIN pad is waiting for input.
                booBloqueiaTeclas = true;

                if (Objetos.clsObjetos.iTEF.LeDadosPinPad(ref DadosPinPad))
                    Token = Basicos.clsFuncoes.LimpaNumeros(DadosPinPad.sDadosDigitados);
            }

            return Token;
        }

        /// <summary>
        /// Cria nova tupa em uma lista com forma de pagamento + valor inserido. Usado para salvar campos como dano Opencashback
        /// </summary>
        /// <param name="paymentType"></param>
        /// <param name="inputValueText"></param>
        /// <param name="detalhesPagamentoLista"></param>
        /// <returns></returns>
        private List<Tuple<string, int>> AdicionarPagamento(string paymentType, string inputValueText, ref List<Tuple<string, int>> detalhesPagamentoLista)
        {
            // Empty and non-positive amounts are left out, so the list holds only payment types
            // that were actually used.
            if (!string.IsNullOrEmpty(inputValueText) && inputValueText.ToDouble() > 0)
            {
                detalhesPagamentoLista.Add(new Tuple<string, int>(paymentType, OpenCashBack.DTO.OpenCashBackBase.ConvertToCents(inputValueText.ToDouble())));
            }
            return detalhesPagamentoLista;
        }

        /// <summary>
        /// Seleciona formas de pagamento na venda e retorna uma lista de tuplas com as formas de pagamento e o valor adicionado no campo
        /// </summary>
        private List<Tuple<string, int>> RetornaDadosPagamento()
        {
            // Checks nine form fields in a fixed order and adds each positive amount as a type
            // name and cents pair. For example, 50.00 cash and 20.00 card give two entries, 5000
            // and 2000.
            List<Tuple<string, int>> detalhesPagamentoLista = new List<Tuple<string, int>>();

            AdicionarPagamento("Dinheiro", this.txtVlrDinheiro.Text, ref detalhesPagamentoLista);
            AdicionarPagamento("Cheque", this.lblVlrCheque.Text, ref detalhesPagamentoLista);
            AdicionarPagamento("Cartoes", this.lblVlrCartao.Text, ref detalhesPagamentoLista);
            AdicionarPagamento("Vale Compra", this.lblVlrValeCompra.Text, ref detalhesPagamentoLista);
            AdicionarPagamento("Convenio", this.lblVlrConvenio.Text, ref detalhesPagamentoLista);
            AdicionarPagamento("Duplicata", this.txtVlrDuplicata.Text, ref detalhesPagamentoLista);
            AdicionarPagamento("NCC", this.lblVlrNCC.Text, ref detalhesPagamentoLista);
            AdicionarPagamento("Cartao Beltaro Promo", this.lblVlrCartoesPromo.Text, ref detalhesPagamentoLista);
            AdicionarPagamento("Crediario", this.lblVlrCrediario.Text, ref detalhesPagamentoLista);

            return detalhesPagamentoLista;
        }

        public void CarregaCartao()
        {            
            // Does the same work as RecebimentoCartaoBeltaro but loads the cards without showing
            // the dialog. Because it is public, it can be called from outside the form's own
            // buttons.
            double vlrDif = Basicos.ExtensionMethods.ToDouble(lblVlrRestante.Text) + Basicos.ExtensionMethods.ToDouble(lblVlrCartoesPromo.Text);

            //Carrega os cartões Beltaro Promo sem exibir a tela
            frmRecbtoCartaoBeltaroPromo fRecCartaoBeltaro = new frmRecbtoCartaoBeltaroPromo(BuscaVenda(), vlrDif);

            fRecCartaoBeltaro.CarregaCartoesSemTela();

            this.CartoesBeltaro = fRecCartaoBeltaro.CartoesUtilizados;
            fRecCartaoBeltaro = null;

            // Enables the form even though this method never disables it, so the caller may have
            // disabled it beforehand.
            this.Enabled = true;

            //Atualiza a tela com os valores alterados
            TotalizaRecebimentos(false, false);
        }

        /// <summary>
        /// Returns the current sale, or null after an error message and a log entry when the sale
        /// cannot be read.
        /// </summary>
        private ClassesBD.PDV_VD BuscaVenda()
        {
            PersistenciaDB.Venda cVenda = new PersistenciaDB.Venda(Objetos.clsObjetos.CN);
            ClassesBD.PDV_VD cDadosVenda = new ClassesBD.PDV_VD();
            if (!cVenda.getVendaAtual(ref cDadosVenda, false))
            {
                Basicos.clsFuncoes.Critica("Não foi possível encontrar a venda atual");
                Basicos.clsFuncoes.LogSistema("BuscaVenda() - Erro buscar a venda para finalizá-la", false);
                return null;
            }

            return cDadosVenda;
        }
        #endregion
    }
}
