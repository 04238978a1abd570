/*
 * Runs the payment step of the current non-fiscal receipt. The operator types cash directly and
 * enters cheque or card amounts through modal dialogs. The stored receipt holds the amounts: cash
 * is written to it by this form, and after each cheque or card dialog the form re-reads it.
 * TotalizaRecebimentos reloads the stored amounts, and TotalizaRestanteTroco derives the remaining
 * amount and change from the labels. Load must run MostraValores before TotalizaRecebimentos so
 * the target amount is in place. Invoice receipts (TpRecbtoFatura) have an editable, capped target
 * and close without FinalizaCNF, handing the change back through ValorTrocoFatura.
 */
using System;
using System.Windows.Forms;
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;
using PDVNFCe.ClassesBD;
using PDVNFCe.PersistenciaDB;


namespace PDVNFCe.Forms
{
	public class frmFinalizaRecebimentos : frmModelo
	{

		/// <summary>
		/// Receipt type fixed at construction. TpRecbtoFatura takes the editable-target branch in
		/// every calculation; all other types compare against lblVlrTotReceber.
		/// </summary>
		private enumTpCupomNaoFiscal _eTpCupomNaoFiscal;
		/// <summary>
		/// Set to true only after a successful finalization, just before Close. The caller reads it
		/// to know the receipt was paid, and FinalizaCupomNaoFiscal checks it so a second Confirma
		/// cannot finalize twice.
		/// </summary>
		private bool _Confirmou;
		/// <summary>
		/// Filled only on the TpRecbtoFatura path, from lblVlrTroco at confirmation; it stays 0 for
		/// other types.
		/// </summary>
		private double _dlbValorTrocoFatura;
		public bool Confirmou
		{
			get { return _Confirmou; }
			set { _Confirmou = value; }
		}
		/// <summary>
		/// Shortcut key passed in by the caller, replayed in Load once the amounts are loaded, so
		/// the form can open directly into a payment dialog.
		/// </summary>
		KeyEventArgs _eKeyAtalho;
		private string _strMensagem;

		/// <summary>
		/// Assigned only after FinalizaCNF succeeds, so it stays null for invoices and for
		/// cancelled or failed finalizations.
		/// </summary>
		public PDV_CUPOM_NAO_FISCAL cupomGravado;

		private string _cpfClienteValeCompra;
		//Propriedade para o valor de troco quando for fatura
		public double ValorTrocoFatura
		{
			get { return _dlbValorTrocoFatura; }
			set { _dlbValorTrocoFatura = value; }
		}

		private bool _ehFormaPag;
		private bool _controlaTransacao;
		/// <summary>
		/// Upper limit for the typed invoice target. MostraValores sets it to the stored receipt
		/// total, only for TpRecbtoFatura, and txtValortotal_Leave reverts to it when the input is
		/// non-numeric or too high.
		/// </summary>
		private double dblMaxValorRecebimento = 0;
		// While FinalizaCupomNaoFiscal recalculates, a zero remainder must not click Confirma again.
		private bool _finalizando;
		/// <summary>
		/// strMensagem and cpfClienteValeCompra are kept only to be handed to FinalizaCNF.
		/// ehFormaPag makes the cash box read-only, and controlaTransacao is passed on as
		/// bControleTRN.
		/// </summary>
		public frmFinalizaRecebimentos(enumTpCupomNaoFiscal eTpCupomNaoFiscal, string strMensagem = "", KeyEventArgs e = null, bool ehFormaPag = false, string cpfClienteValeCompra = "", bool controlaTransacao = false)
		{
			InitializeComponent();
			_eTpCupomNaoFiscal = eTpCupomNaoFiscal;
			_strMensagem = strMensagem;
			_cpfClienteValeCompra = cpfClienteValeCompra;
			_ehFormaPag = ehFormaPag;
			_controlaTransacao = controlaTransacao;
			clsFuncoes.ControlParent(this.picPrincipal, lblMsg);
			clsFuncoes.ControlParent(this.picPrincipal, txtVlrDinheiro);
			Limpar();
			if (e != null)
			{
				_eKeyAtalho = e;
			}
		}
		/// <summary>
		/// Resets every amount to "0,00" before the receipt is read. Load then fills the real
		/// values.
		/// </summary>
		private void Limpar()
		{
			lblMsg.Text = string.Empty;
			this.lblVlrTotReceber.Text = "0,00";
			this.txtVlrDinheiro.Text = "0,00";
			this.lblVlrCheque.Text = "0,00";
			this.lblVlrCartao.Text = "0,00";
			// Cash is typed only when ehFormaPag is false; otherwise the box just shows the stored
			// cash amount.
			if (this._ehFormaPag == false)
			{
				txtVlrDinheiro.ReadOnly = false;
			}
			else
			{
				txtVlrDinheiro.ReadOnly = true;
			}
			txtVlrDinheiro.BackColor = System.Drawing.Color.White;
			this.lblVlrTotRec.Text = "0,00";
			this.lblVlrRestante.Text = "0,00";
			this.lblVlrTroco.Text = "0,00";
			dblMaxValorRecebimento = 0;
			btnConfirma.Text = "&Confirma (F2)";
		}
		/// <summary>
		/// F3 handler. When cash is zero it pre-fills the remaining amount (remaining 45,00 gives
		/// 45,00 in the box), then focuses the box. The value is saved only when the box loses
		/// focus or Confirma runs.
		/// </summary>
		private void RecebimentoDinheiro()
		{
			if (this._ehFormaPag == false)
			{
				txtVlrDinheiro.ReadOnly = false;
			}
			else
			{
				txtVlrDinheiro.ReadOnly = true;
			}
			if (this.txtVlrDinheiro.Text.ToDouble() == 0)
			{
				this.txtVlrDinheiro.Text = this.lblVlrRestante.Text.ToDouble().Formatar("N2");
			}
			txtVlrDinheiro.Focus();
		}

		/// <summary>
		/// Reads the target from the stored receipt. If no current receipt is found, Confirma is
		/// disabled and the form cannot finish.
		/// </summary>
		private void MostraValores()
		{
			CupomNaoFiscal objCupomNaoFiscal = new CupomNaoFiscal(clsObjetos.CN);
			PDV_CUPOM_NAO_FISCAL objDados = new PDV_CUPOM_NAO_FISCAL();
			//Pega o cupom não fiscal atual
			if ((objCupomNaoFiscal.getCupomNaoFiscalAtual(ref objDados)) == false)
			{
				this.btnConfirma.Enabled = false;
			}
			else
			{
				//Se for fatura compra deixa digitar o valor a pagar.. se já for pago é só os recebimentos.
				if (this._eTpCupomNaoFiscal == enumTpCupomNaoFiscal.TpRecbtoFatura)
				{
					// For invoices the stored total becomes both the initial target and its
					// ceiling, so the operator can lower it but not raise it.
					this.txtValortotal.Text = objDados.vlr_to_cupom.ToDouble().Formatar("N2");
					dblMaxValorRecebimento = objDados.vlr_to_cupom.ToDouble();
					this.txtValortotal.ReadOnly = false;
					this.txtValortotal.Focus();
				}
				else
				{
					// txtValortotal sits over lblVlrTotReceber, so it is hidden here and the
					// read-only label shows the target.
					this.txtValortotal.Visible = false;
					this.txtValortotal.ReadOnly = true;
					this.lblVlrTotReceber.Text = objDados.vlr_to_cupom.ToDouble().Formatar("N2");
				}
			}
		}

		/// <summary>
		/// Cheque is refused for TpRecbtoRecarga. Otherwise the form is disabled while the modal
		/// dialog runs and is re-totalled afterwards, so the labels match the stored receipt.
		/// </summary>
		private void RecebimentoCheque()
		{			
			if (_eTpCupomNaoFiscal == enumTpCupomNaoFiscal.TpRecbtoRecarga)
			{
                clsFuncoes.Informacao("Forma de pagamento não habilitada para esta operação.");
                return;
            }

            this.Enabled = false;
			frmRecbtoCheque frm = new frmRecbtoCheque(enumTpCupom.CupomNaoFiscal, CupomNaoFiscal.lngCdCtr, this.lblVlrRestante.Text.ToDouble(), this.txtValortotal.Text.ToDouble(), false);
			frm.ShowDialog(this);
			this.Enabled = true;
			TotalizaRecebimentos();
		}

		private void txtVlrDinheiro_Enter(object sender, EventArgs e)
		{
			this.txtVlrDinheiro.SelectAll();
		}

		private void txtVlrDinheiro_KeyPress(object sender, KeyPressEventArgs e)
		{
			clsFuncoes.SoNumeros(e, enumVirgulaPonto.ConvertePontoVirgula);
		}

		private void TeclaAtalho(KeyEventArgs e)
		{
			// For invoices, any shortcut first commits the typed target through
			// txtValortotal_Leave, because a key press does not move focus and Leave would not
			// fire.
			if (this._eTpCupomNaoFiscal == enumTpCupomNaoFiscal.TpRecbtoFatura)
			{
				txtValortotal_Leave(null, e);
			}
			switch (e.KeyCode)
			{
				case System.Windows.Forms.Keys.F2:
					// DoEvents lets pending messages run before the click starts finalization.
					Application.DoEvents();
					btnConfirma.PerformClick();
					break;
				case System.Windows.Forms.Keys.F3:
					RecebimentoDinheiro();
					break;
				case System.Windows.Forms.Keys.F4:
					RecebimentoCheque();
					break;
				case System.Windows.Forms.Keys.F5:
					RecebimentoCartao();
					break;
			}
		}

		/// <summary>
		/// Card is refused for recharge only when the BLOQUEIA_CARTAO_RECARGA_CEL_WS parameter is
		/// on. The recharge and donation flags are passed through to the card dialog.
		/// </summary>
		private void RecebimentoCartao()
		{
            if (clsParametros.BLOQUEIA_CARTAO_RECARGA_CEL_WS & _eTpCupomNaoFiscal == enumTpCupomNaoFiscal.TpRecbtoRecarga)
            {
                clsFuncoes.Informacao("Forma de pagamento cartão não habilitada para recebimento de recarga.");
                return;
            }

            this.Enabled = false;
            double vlrRestante = 0;
            var lTpRecbtoRecarga = _eTpCupomNaoFiscal == enumTpCupomNaoFiscal.TpRecbtoRecarga;
			var lTpRecbtoDoacao = _eTpCupomNaoFiscal == enumTpCupomNaoFiscal.TpRecbtoDoacao;

			// For invoices the card amount is taken out of the calculation, so re-entering card
			// pays again what cash and cheque leave open: target 100, cash 30, cheque 20 gives 50.
			if (_eTpCupomNaoFiscal == enumTpCupomNaoFiscal.TpRecbtoFatura)
			{
				vlrRestante = this.txtValortotal.Text.ToDouble() - this.txtVlrDinheiro.Text.ToDouble() -
					this.lblVlrCheque.Text.ToDouble();
			}
			else
			{
				vlrRestante = this.lblVlrRestante.Text.ToDouble();
			}
			
			frmRecbtoCartoes frm = new frmRecbtoCartoes(enumTpCupom.CupomNaoFiscal, vlrRestante,
                lTpRecbtoRecarga, false, false, false, lTpRecbtoDoacao);
            frm.ShowDialog(this);
			this.Enabled = true;
			TotalizaRecebimentos();
		}
		/// <summary>
		/// Checks the labels after totalling. The target must be non-zero and fully covered. An
		/// overpayment is accepted only if cash alone exceeds the target and no other payment was
		/// made; for invoices, card alone exceeding the target is also rejected.
		/// </summary>
		private bool Valida()
		{
			if (this._eTpCupomNaoFiscal == enumTpCupomNaoFiscal.TpRecbtoFatura)
			{
				if (this.txtValortotal.Text.ToDouble() == 0)
				{
					clsFuncoes.Advertencia("Valor da venda inválido.");
					return false;
				}
				else if (this.txtValortotal.Text.ToDouble() > this.lblVlrTotRec.Text.ToDouble())
				{
					clsFuncoes.Advertencia("Valor dos recebimentos menor que o valor à receber.");
					return false;
				}
				else if (this.txtValortotal.Text.ToDouble() < this.lblVlrTotRec.Text.ToDouble())
				{
					if (this.lblVlrCartao.Text.ToDouble() > this.txtValortotal.Text.ToDouble())
					{
						clsFuncoes.Advertencia("Operação não permitida. Valor do recebimento em cartão maior que o valor total.");
						return false;
					}
					else if (this.txtVlrDinheiro.Text.ToDouble() > this.txtValortotal.Text.ToDouble())
					{
						// Example: target 100, cash 120, card 10 gives 130 received; 130 - 120 =
						// 10 > 0, so it is rejected. Cash 120 alone leaves 0 and passes, with 20
						// change.
						if ((this.lblVlrTotRec.Text.ToDouble() - this.txtVlrDinheiro.Text.ToDouble()) > 0)
						{
							clsFuncoes.Advertencia("Valor do dinheiro superior ao valor à receber, não poderá haver outros recebimentos.");
							return false;
						}
					}
				}
			}
			else
			{
				if (this.lblVlrTotReceber.Text.ToDouble() == 0)
				{
					clsFuncoes.Advertencia("Valor da venda inválido.");
					return false;
				}
				else if (this.lblVlrTotReceber.Text.ToDouble() > this.lblVlrTotRec.Text.ToDouble())
				{
					clsFuncoes.Advertencia("Valor dos recebimentos menor que o valor à receber.");
					return false;
				}
				else if (this.lblVlrTotReceber.Text.ToDouble() < this.lblVlrTotRec.Text.ToDouble())
				{
					if (this.txtVlrDinheiro.Text.ToDouble() > this.lblVlrTotReceber.Text.ToDouble())
					{
						if ((this.lblVlrTotRec.Text.ToDouble() - this.txtVlrDinheiro.Text.ToDouble()) > 0)
						{
							clsFuncoes.Advertencia("Valor do dinheiro superior ao valor à receber, não poderá haver outros recebimentos.");
							return false;
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Order matters: the duplicate guard, validation, a fresh total, then the operator's
		/// confirmation. The drawer opens only after the receipt is accepted.
		/// </summary>
		private void FinalizaCupomNaoFiscal()
		{
			CupomNaoFiscal objCupomNaoFiscal = new CupomNaoFiscal(clsObjetos.CN);
			
			// _Confirmou blocks a second pass when a later auto-click or F2 arrives after success.
			if (_Confirmou || Valida() == false)
				return;
			_finalizando = true;
			TotalizaRecebimentos();
			_finalizando = false;
			if (clsFuncoes.Pergunta("Confirma a finalização do cupom de recebimento?") == DialogResult.No)
				return;
			lblMsg.Text = "Finalizando Recebimento...";
			clsFuncoes.LogSistema(lblMsg.Text);
            if (_eTpCupomNaoFiscal == enumTpCupomNaoFiscal.TpRecbtoFatura)
			{
				AbrirGaveta();
				lblMsg.Text = string.Empty;
				this._dlbValorTrocoFatura = this.lblVlrTroco.Text.ToDouble();
				this._Confirmou = true;
                Close();
            }
			else
			{
				if (!objCupomNaoFiscal.FinalizaCNF(this.lblVlrTroco.Text.ToDouble(), this._strMensagem,
					bControleTRN: this._controlaTransacao, _eTpCupomNaoFiscal: _eTpCupomNaoFiscal, cpfClienteValeCompra: _cpfClienteValeCompra))
                {
					// If FinalizaCNF fails the form stays open with _Confirmou false, so the
					// operator can try again.
					return;
                }
				else
				{
					//Carrega o cupom não fiscal para qualquer ação que for necessária
					cupomGravado = objCupomNaoFiscal.DadosCupomNaoFiscal;
				}
				AbrirGaveta();
				lblMsg.Text = string.Empty;
				this._Confirmou = true;
				// Fechada, e não descartada dentro do ShowDialog: descartada, a janela dona ficava desabilitada.
				this.Close();
			}

		}
		#region acoes
		/// <summary>
		/// Only F2 to F5 are forwarded, and all of them go through TeclaAtalho, so the fatura
		/// target commit applies to each.
		/// </summary>
		private void frmFinalizaRecebimentos_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case System.Windows.Forms.Keys.F2:
				case System.Windows.Forms.Keys.F3:
				case System.Windows.Forms.Keys.F4:
				case System.Windows.Forms.Keys.F5:
					TeclaAtalho(e);
					break;
			}
		}

		/// <summary>
		/// Função que Chama totalizadores
		/// </summary>
		/// <remarks></remarks>
		private void TotalizaRecebimentos()
		{
			// The displayed amounts are cleared first, so a missing receipt leaves zeros instead
			// of stale figures.
			PDV_CUPOM_NAO_FISCAL objCnf = new PDV_CUPOM_NAO_FISCAL();
			CupomNaoFiscal objCupomNaoFiscal = new CupomNaoFiscal(clsObjetos.CN);
			txtVlrDinheiro.Text = "0,00";
			lblVlrCheque.Text = "0,00";
			lblVlrCartao.Text = "0,00";
			lblVlrTotRec.Text = "0,00";
			try
			{
				if (objCupomNaoFiscal.getCupomNaoFiscalAtual(ref objCnf) == false)
				{
					clsFuncoes.Informacao("Dados do cupom não fiscal atual não encontrados.");
					return;
				}
				txtVlrDinheiro.Text = objCnf.vlr_dinh.ToDouble().Formatar("N2");
				lblVlrCheque.Text = objCnf.vlr_chqs.ToDouble().Formatar("N2");
				lblVlrCartao.Text = objCnf.vlr_cartao.ToDouble().Formatar("N2");
				// Total received is summed from the formatted label texts, so each part is already
				// rounded to two decimals.
				lblVlrTotRec.Text = (this.txtVlrDinheiro.Text.ToDouble() + this.lblVlrCheque.Text.ToDouble() + this.lblVlrCartao.Text.ToDouble()).Formatar("N2");
				TotalizaRestanteTroco();
				if (this.lblVlrRestante.Text.ToDouble() == 0 && !_finalizando)
				{
					// Reached after any recalculation but the one inside FinalizaCupomNaoFiscal. A
					// zero remainder clicks Confirma, so fully paying with cheque or card finishes
					// the receipt without a key press.
					btnConfirma.PerformClick();
				}
			}
			catch (System.Exception excpt)
			{
				// Any failure is rethrown as Excecao carrying only the message.
				throw new Excecao(excpt.Message);
			}
		}

		/// <summary>
		/// Remaining is the target minus received when short. Change is shown only when the cash
		/// covers the excess: target 100, cash 30, card 80 gives 110 received and 10 change; cash 5
		/// with card 105 gives no change and no remaining.
		/// </summary>
		private void TotalizaRestanteTroco()
		{
			lblVlrRestante.Text = "0,00";
			lblVlrTroco.Text = "0,00";
			//Se for fatura, valida se o valor a pagar é menor que à receber
			if (this._eTpCupomNaoFiscal == enumTpCupomNaoFiscal.TpRecbtoFatura)
			{
				if (this.lblVlrTotRec.Text.ToDouble() < this.txtValortotal.Text.ToDouble())
				{
					lblVlrRestante.Text = (this.txtValortotal.Text.ToDouble() - this.lblVlrTotRec.Text.ToDouble()).Formatar("N2");
				}
				else if (this.lblVlrTotRec.Text.ToDouble() > this.txtValortotal.Text.ToDouble())
				{
					// Change can come only from cash, so an excess paid by cheque or card shows no
					// change.
					if (this.txtVlrDinheiro.Text.ToDouble() >= (this.lblVlrTotRec.Text.ToDouble() - this.txtValortotal.Text.ToDouble()))
					{
						lblVlrTroco.Text = (this.lblVlrTotRec.Text.ToDouble() - this.txtValortotal.Text.ToDouble()).Formatar("N2");
					}
				}
			}
			else
			{
				if (this.lblVlrTotRec.Text.ToDouble() < this.lblVlrTotReceber.Text.ToDouble())
				{
					lblVlrRestante.Text = (this.lblVlrTotReceber.Text.ToDouble() - this.lblVlrTotRec.Text.ToDouble()).Formatar("N2");
				}
				else if (this.lblVlrTotRec.Text.ToDouble() > this.lblVlrTotReceber.Text.ToDouble())
				{
					if (this.txtVlrDinheiro.Text.ToDouble() >= (this.lblVlrTotRec.Text.ToDouble() - this.lblVlrTotReceber.Text.ToDouble()))
					{
						lblVlrTroco.Text = (this.lblVlrTotRec.Text.ToDouble() - this.lblVlrTotReceber.Text.ToDouble()).Formatar("N2");
					}
				}
			}
		}
		#endregion

        /// <summary>
        /// When cash is editable, a typed value is committed first, since F2 leaves focus in the
        /// box and its Leave would not have saved it.
        /// </summary>
        public override void Confirma()
        {
            if (!this.txtVlrDinheiro.ReadOnly)
            {
                this.txtVlrDinheiro_Leave(null, null);
            }
            FinalizaCupomNaoFiscal();
        }

        /// <summary>
        /// MostraValores must run first so the target label or box is filled before the remaining
        /// amount is computed. The stored shortcut then runs against the loaded figures.
        /// </summary>
        private void frmFinalizaRecebimentos_Load(object sender, EventArgs e)
		{
			MostraValores();
			TotalizaRecebimentos();
			if (_eKeyAtalho != null)
			{
				TeclaAtalho(_eKeyAtalho);
			}
		}

		/// <summary>
		/// Normalizes the typed cash to two decimals and writes it to the stored receipt only when
		/// it differs, so leaving without changes does not rewrite the receipt.
		/// </summary>
		private void txtVlrDinheiro_Leave(object sender, EventArgs e)
		{
			//Caso tentem sair sem digitar valores
			if (!(this.txtVlrDinheiro.Text.IsNumeric()))
				this.txtVlrDinheiro.Text = "0,00";

			this.txtVlrDinheiro.Text = this.txtVlrDinheiro.Text.ToDouble().Formatar("N2");

			if (_ehFormaPag == false)
			{
				txtVlrDinheiro.ReadOnly = false;
			}
			else
			{
				txtVlrDinheiro.ReadOnly = true;
			}
			PDV_CUPOM_NAO_FISCAL objCnf = new PDV_CUPOM_NAO_FISCAL();
			CupomNaoFiscal objCupomNaoFiscal = new CupomNaoFiscal(clsObjetos.CN);
			// With ehFormaPag on a TpFaturaCompras receipt that is already fully paid, the cash
			// change is not saved.
			if ((this._eTpCupomNaoFiscal == enumTpCupomNaoFiscal.TpFaturaCompras) && this._ehFormaPag == true && this.lblVlrRestante.Text.ToDouble() == 0)
			{
				clsFuncoes.Advertencia("So é possível finalizar duplicatas na moedas já informada");
				return;
			}
			else if (objCupomNaoFiscal.getCupomNaoFiscalAtual(ref objCnf) == false)
			{
				clsFuncoes.Critica("Cupom não fiscal não encontrado");
				this.txtVlrDinheiro.Text = "0,00";
			}
			else
			{

				if ((objCnf.vlr_dinh != this.txtVlrDinheiro.Text.ToDouble()))
				{
					objCnf.vlr_dinh = this.txtVlrDinheiro.Text.ToDouble();
					objCupomNaoFiscal.DadosCupomNaoFiscal = objCnf;

					// Fatura-purchase and gift-voucher receipts keep their flag_consolidado; other
					// types are marked ProntoPraConsolidar when cash changes.
					if (objCnf.tp_cupom_nao_fiscal != enumTpCupomNaoFiscal.TpFaturaCompras && objCnf.tp_cupom_nao_fiscal != enumTpCupomNaoFiscal.TpValePresente)
					{
						objCupomNaoFiscal.DadosCupomNaoFiscal.flag_consolidado = (int)enumFlagConsolidado.ProntoPraConsolidar;
					}

					if ((objCupomNaoFiscal.AlteraCNF(true)) == false)
					{
						clsFuncoes.Critica("Não foi possível efetuar o recebimento em dinheiro.");
						this.txtVlrDinheiro.Text = "0,00";
					}
					else
					{
						// Re-totalling can auto-click Confirma when the remainder reaches zero.
						TotalizaRecebimentos();
						if ((this._eTpCupomNaoFiscal == enumTpCupomNaoFiscal.TpRecbtoFatura))
						{
							// For invoices with no cash, focus returns to the target box instead
							// of the Confirma button.
							if ((this.txtVlrDinheiro.Text.ToDouble() == 0))
							{
								txtValortotal.SelectAll();
								return;
							}
						}
						btnConfirma.Focus();
					}
				}
			}
		}

		/// <summary>
		/// Commits the invoice target: a non-numeric entry reverts to the maximum, and an amount
		/// above the maximum is reset to it and rejected. A valid amount is written as vlr_to_cupom
		/// when it differs from the stored one.
		/// </summary>
		private void txtValortotal_Leave(object sender, EventArgs e)
		{
			if ((this._eTpCupomNaoFiscal == enumTpCupomNaoFiscal.TpFaturaCompras) && this._ehFormaPag == true && this.lblVlrRestante.Text.ToDouble() == 0)
			{
				clsFuncoes.Advertencia("So é possível finalizar duplicatas na moedas já informada");
				return;
			}
			else if (!(this.txtValortotal.Text.IsNumeric()))
			{
				this.txtValortotal.Text = dblMaxValorRecebimento.ToString();
				clsFuncoes.Critica("Neste campo só e permitido valores numericos.");
				return;
			}
			else if (this.txtValortotal.Text.ToDouble() > dblMaxValorRecebimento)
			{
				var strValorDigitado = this.txtValortotal.Text;
				this.txtValortotal.Text = dblMaxValorRecebimento.ToString();
				TotalizaRecebimentos();
                clsFuncoes.Critica("Valor informado: "+ strValorDigitado.ToDouble().Formatar("N2") +" não pode ser superior ao valor de recebimento. R$: " + dblMaxValorRecebimento);
				return;
			}
			else
			{
				PDV_CUPOM_NAO_FISCAL objCnf = new PDV_CUPOM_NAO_FISCAL();
				CupomNaoFiscal objCupomNaoFiscal = new CupomNaoFiscal(clsObjetos.CN);
				if (objCupomNaoFiscal.getCupomNaoFiscalAtual(ref objCnf) == false)
				{
					clsFuncoes.Critica("Cupom não fiscal não encontrado");
					this.txtValortotal.Text = this.txtValortotal.Text;
					return;
				}
				else
				{
					this.txtValortotal.Text = this.txtValortotal.Text.ToDouble().Formatar("N2");
					if ((objCnf.vlr_to_cupom != this.txtValortotal.Text.ToDouble()))
					{
						objCnf.vlr_to_cupom = this.txtValortotal.Text.ToDouble();
						objCupomNaoFiscal.DadosCupomNaoFiscal = objCnf;

						// Only gift-voucher receipts keep their flag_consolidado when the target
						// changes.
						if (objCnf.tp_cupom_nao_fiscal != enumTpCupomNaoFiscal.TpValePresente)
						{
							objCupomNaoFiscal.DadosCupomNaoFiscal.flag_consolidado = (int)enumFlagConsolidado.ProntoPraConsolidar;
						}

						if ((objCupomNaoFiscal.AlteraCNF(true)) == false)
						{
							clsFuncoes.Critica("Não foi possível efetuar o recebimento parcial.");
							this.txtVlrDinheiro.Text = "0,00";
							return;
						}
						TotalizaRecebimentos();
						this.txtVlrDinheiro.Focus();
					}

					// Runs even when the target was unchanged, so the remaining and change labels
					// always follow the box.
					TotalizaRecebimentos();
				}
			}
		}

		private void txtValortotal_Enter(object sender, EventArgs e)
		{
			this.txtValortotal.SelectAll();
		}

		private void txtValortotal_KeyPress(object sender, KeyPressEventArgs e)
		{
			PDVNFCe.Basicos.clsFuncoes.SoNumeros(e, PDVNFCe.Objetos.enumVirgulaPonto.ConvertePontoVirgula);
		}

		/// <summary>
		/// Opens only on machines with a drawer. The answer defaults to Yes when
		/// IGNORA_CONFIRMACAO_FINAL_OPERACOES skips the question.
		/// </summary>
		private void AbrirGaveta()
		{
			//Executa a abertura da gaveta
			if (clsObjetos.PossuiGaveta)
			{
				var dlgUsuario = DialogResult.Yes;
				if (!clsParametros.IGNORA_CONFIRMACAO_FINAL_OPERACOES)
				{
					dlgUsuario = clsFuncoes.Pergunta("Deseja  abrir a gaveta?");
				}

				if (dlgUsuario == DialogResult.Yes)
				{
					clsFuncoes.LogSistema("Chamando Função AbrirGaveta");
					clsObjetos.iECNF.AbrirGaveta();
				}
			}
		}



        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer component container along with the form.
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFinalizaRecebimentos));
			this.lblMsg = new System.Windows.Forms.Label();
			this.lblVlrTroco = new System.Windows.Forms.Label();
			this.lblVlrRestante = new System.Windows.Forms.Label();
			this.lblVlrTotRec = new System.Windows.Forms.Label();
			this.lblVlrCartao = new System.Windows.Forms.Label();
			this.lblVlrCheque = new System.Windows.Forms.Label();
			this.txtVlrDinheiro = new System.Windows.Forms.TextBox();
			this.lblVlrTotReceber = new System.Windows.Forms.Label();
			this.txtValortotal = new System.Windows.Forms.TextBox();
			this.pnlPrincipal.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlPrincipal
			// 
			this.pnlPrincipal.Controls.Add(this.txtValortotal);
			this.pnlPrincipal.Controls.Add(this.lblVlrTroco);
			this.pnlPrincipal.Controls.Add(this.lblVlrRestante);
			this.pnlPrincipal.Controls.Add(this.lblVlrTotRec);
			this.pnlPrincipal.Controls.Add(this.lblVlrCartao);
			this.pnlPrincipal.Controls.Add(this.lblVlrCheque);
			this.pnlPrincipal.Controls.Add(this.txtVlrDinheiro);
			this.pnlPrincipal.Controls.Add(this.lblVlrTotReceber);
			this.pnlPrincipal.Controls.Add(this.lblMsg);
			this.pnlPrincipal.Location = new System.Drawing.Point(7, 6);
			this.pnlPrincipal.Controls.SetChildIndex(this.picPrincipal, 0);
			this.pnlPrincipal.Controls.SetChildIndex(this.btnConfirma, 0);
			this.pnlPrincipal.Controls.SetChildIndex(this.lblMsg, 0);
			this.pnlPrincipal.Controls.SetChildIndex(this.lblVlrTotReceber, 0);
			this.pnlPrincipal.Controls.SetChildIndex(this.txtVlrDinheiro, 0);
			this.pnlPrincipal.Controls.SetChildIndex(this.lblVlrCheque, 0);
			this.pnlPrincipal.Controls.SetChildIndex(this.lblVlrCartao, 0);
			this.pnlPrincipal.Controls.SetChildIndex(this.lblVlrTotRec, 0);
			this.pnlPrincipal.Controls.SetChildIndex(this.lblVlrRestante, 0);
			this.pnlPrincipal.Controls.SetChildIndex(this.lblVlrTroco, 0);
			this.pnlPrincipal.Controls.SetChildIndex(this.txtValortotal, 0);
			// 
			// picPrincipal
			// 
			this.picPrincipal.BackColor = System.Drawing.Color.Transparent;
			this.picPrincipal.Image = ((System.Drawing.Image)(resources.GetObject("picPrincipal.Image")));
			// 
			// lblMsg
			// 
			this.lblMsg.BackColor = System.Drawing.Color.Transparent;
			this.lblMsg.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblMsg.ForeColor = System.Drawing.Color.Navy;
			this.lblMsg.Location = new System.Drawing.Point(46, 508);
			this.lblMsg.Name = "lblMsg";
			this.lblMsg.Size = new System.Drawing.Size(722, 15);
			this.lblMsg.TabIndex = 63;
			this.lblMsg.Text = "lblMsg";
			// 
			// lblVlrTroco
			// 
			this.lblVlrTroco.BackColor = System.Drawing.Color.White;
			this.lblVlrTroco.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblVlrTroco.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.lblVlrTroco.Location = new System.Drawing.Point(268, 435);
			this.lblVlrTroco.Name = "lblVlrTroco";
			this.lblVlrTroco.Size = new System.Drawing.Size(124, 22);
			this.lblVlrTroco.TabIndex = 84;
			this.lblVlrTroco.Text = "0,00";
			this.lblVlrTroco.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblVlrRestante
			// 
			this.lblVlrRestante.BackColor = System.Drawing.Color.White;
			this.lblVlrRestante.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblVlrRestante.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
			this.lblVlrRestante.Location = new System.Drawing.Point(268, 396);
			this.lblVlrRestante.Name = "lblVlrRestante";
			this.lblVlrRestante.Size = new System.Drawing.Size(124, 22);
			this.lblVlrRestante.TabIndex = 83;
			this.lblVlrRestante.Text = "0,00";
			this.lblVlrRestante.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblVlrTotRec
			// 
			this.lblVlrTotRec.BackColor = System.Drawing.Color.White;
			this.lblVlrTotRec.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblVlrTotRec.ForeColor = System.Drawing.Color.Navy;
			this.lblVlrTotRec.Location = new System.Drawing.Point(268, 356);
			this.lblVlrTotRec.Name = "lblVlrTotRec";
			this.lblVlrTotRec.Size = new System.Drawing.Size(124, 22);
			this.lblVlrTotRec.TabIndex = 82;
			this.lblVlrTotRec.Text = "0,00";
			this.lblVlrTotRec.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblVlrCartao
			// 
			this.lblVlrCartao.BackColor = System.Drawing.Color.White;
			this.lblVlrCartao.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblVlrCartao.ForeColor = System.Drawing.Color.Navy;
			this.lblVlrCartao.Location = new System.Drawing.Point(268, 317);
			this.lblVlrCartao.Name = "lblVlrCartao";
			this.lblVlrCartao.Size = new System.Drawing.Size(124, 22);
			this.lblVlrCartao.TabIndex = 81;
			this.lblVlrCartao.Text = "0,00";
			this.lblVlrCartao.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblVlrCheque
			// 
			this.lblVlrCheque.BackColor = System.Drawing.Color.White;
			this.lblVlrCheque.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblVlrCheque.ForeColor = System.Drawing.Color.Navy;
			this.lblVlrCheque.Location = new System.Drawing.Point(266, 279);
			this.lblVlrCheque.Name = "lblVlrCheque";
			this.lblVlrCheque.Size = new System.Drawing.Size(126, 22);
			this.lblVlrCheque.TabIndex = 80;
			this.lblVlrCheque.Text = "0,00";
			this.lblVlrCheque.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtVlrDinheiro
			// 
			this.txtVlrDinheiro.BackColor = System.Drawing.Color.White;
			this.txtVlrDinheiro.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtVlrDinheiro.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtVlrDinheiro.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtVlrDinheiro.ForeColor = System.Drawing.Color.Navy;
			this.txtVlrDinheiro.Location = new System.Drawing.Point(266, 239);
			this.txtVlrDinheiro.Multiline = true;
			this.txtVlrDinheiro.Name = "txtVlrDinheiro";
			this.txtVlrDinheiro.Size = new System.Drawing.Size(126, 21);
			this.txtVlrDinheiro.TabIndex = 79;
			this.txtVlrDinheiro.Text = "0,00";
			this.txtVlrDinheiro.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtVlrDinheiro.Enter += new System.EventHandler(this.txtVlrDinheiro_Enter);
			this.txtVlrDinheiro.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtVlrDinheiro_KeyPress);
			this.txtVlrDinheiro.Leave += new System.EventHandler(this.txtVlrDinheiro_Leave);
			// 
			// lblVlrTotReceber
			// 
			this.lblVlrTotReceber.BackColor = System.Drawing.Color.White;
			this.lblVlrTotReceber.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblVlrTotReceber.ForeColor = System.Drawing.Color.Navy;
			this.lblVlrTotReceber.Location = new System.Drawing.Point(266, 199);
			this.lblVlrTotReceber.Name = "lblVlrTotReceber";
			this.lblVlrTotReceber.Size = new System.Drawing.Size(124, 22);
			this.lblVlrTotReceber.TabIndex = 78;
			this.lblVlrTotReceber.Text = "0,00";
			this.lblVlrTotReceber.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtValortotal
			// 
			this.txtValortotal.BackColor = System.Drawing.Color.White;
			this.txtValortotal.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtValortotal.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtValortotal.ForeColor = System.Drawing.Color.Navy;
			this.txtValortotal.Location = new System.Drawing.Point(276, 199);
			this.txtValortotal.Multiline = true;
			this.txtValortotal.Name = "txtValortotal";
			this.txtValortotal.Size = new System.Drawing.Size(116, 20);
			this.txtValortotal.TabIndex = 85;
			this.txtValortotal.Text = "0,00";
			this.txtValortotal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtValortotal.Enter += new System.EventHandler(this.txtValortotal_Enter);
			this.txtValortotal.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValortotal_KeyPress);
			this.txtValortotal.Leave += new System.EventHandler(this.txtValortotal_Leave);
			// 
			// frmFinalizaRecebimentos
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.ButtonConfirma = true;
			this.ClientSize = new System.Drawing.Size(831, 631);
			this.Name = "frmFinalizaRecebimentos";
			this.Load += new System.EventHandler(this.frmFinalizaRecebimentos_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmFinalizaRecebimentos_KeyDown);
			this.pnlPrincipal.ResumeLayout(false);
			this.pnlPrincipal.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private System.Windows.Forms.Label lblMsg;
		private System.Windows.Forms.Label lblVlrTroco;
		private System.Windows.Forms.Label lblVlrRestante;
		private System.Windows.Forms.Label lblVlrTotRec;
		private System.Windows.Forms.Label lblVlrCartao;
		private System.Windows.Forms.Label lblVlrCheque;
		/// <summary>
		/// The only editable cash field. Its text is both the entered value and the value re-read
		/// from the receipt.
		/// </summary>
		private System.Windows.Forms.TextBox txtVlrDinheiro;
		private System.Windows.Forms.Label lblVlrTotReceber;
		/// <summary>
		/// The invoice target, editable only for TpRecbtoFatura. It occupies the same place as
		/// lblVlrTotReceber.
		/// </summary>
		private System.Windows.Forms.TextBox txtValortotal;
	}
}
