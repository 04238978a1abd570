/*
 * Reverses a recorded invoice payment. When the code field loses focus, Pesquisar validates the
 * input and queries the payments by payment code or by settlement protocol. It fills the labels
 * with per-type totals and keeps the protocol hash and client code in fields. Confirma, the
 * frmModelo override, asks the operator, passes that hash to EstornaBaixa, prints a receipt from
 * the label texts and then clears the screen. The constructor sets the shared clsObjetos.iFat that
 * EstornaBaixa calls only when the web service servers start.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Data;
using PDVNFCe.ClassesBD;
using PDVNFCe.Objetos;
using PDVNFCe.Basicos;
using PDVNFCe.PersistenciaDB;

using PDVNFCe.WS;
using PDVNFCe.ECNFs;

namespace PDVNFCe.Forms
{
    public class frmEstornoFatura : frmModelo
    {
        /// <summary>
        /// Filled by Pesquisar from PROT_ATEND_NO_CRYPT, emptied by Limpar, and handed to
        /// EstornaBaixa by Confirma.
        /// </summary>
        private string _hashDoProtocolo;
        /// <summary>
        /// Filled by Pesquisar from cd_cli and parsed in EstornaBaixa's fallback query; Limpar does
        /// not reset it, so it keeps the last client found.
        /// </summary>
        private string _codigoCliente;

        #region componentes de tela

        private TextBox txtCodPagamentoEst;
        private Label lblVlrTotalEst;
        private Label lblVlrCartaoEst;
        private Label lblVlrChequeEst;
        private Label lblDinhEst;
        private Label dtPagEst;
        private Label lblCodPagamentoEst;
        private Label lblnmcliEst;
        private ComboBox cbo_Pesquisa_Estorno;

        #endregion componentes de tela
        public frmEstornoFatura()
        {
            InitializeComponent();

            // When server start-up fails, only a message is shown and clsObjetos.iFat is left as
            // it was.
            clsConexaoWS cws = new clsConexaoWS();

            //inicializa os servidores WS, usados no processo de Conexao local
            if (!cws.InicializaServidoresWS(enumServidorWS.enumServidorWSOrc))
            {
                clsFuncoes.Critica("Servidor Fora do Ar.");
            }
            else
            {
                //inicializa o objeto com o WS que deve ser utilizado na baixa Faturas
                clsObjetos.iFat = new PDVNFCe.Fatura.clsFaturasWS();
            }

        }

        #region componentes de tela

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The order of the combo items matters: Pesquisar sends the selected index, "0" for
        /// payment code or "1" for protocol, as the search type.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmEstornoFatura));
            this.txtCodPagamentoEst = new System.Windows.Forms.TextBox();
            this.lblVlrTotalEst = new System.Windows.Forms.Label();
            this.lblVlrCartaoEst = new System.Windows.Forms.Label();
            this.lblVlrChequeEst = new System.Windows.Forms.Label();
            this.lblDinhEst = new System.Windows.Forms.Label();
            this.dtPagEst = new System.Windows.Forms.Label();
            this.lblCodPagamentoEst = new System.Windows.Forms.Label();
            this.lblnmcliEst = new System.Windows.Forms.Label();
            this.cbo_Pesquisa_Estorno = new System.Windows.Forms.ComboBox();
            this.pnlPrincipal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlPrincipal
            // 
            this.pnlPrincipal.Controls.Add(this.txtCodPagamentoEst);
            this.pnlPrincipal.Controls.Add(this.lblVlrTotalEst);
            this.pnlPrincipal.Controls.Add(this.lblVlrCartaoEst);
            this.pnlPrincipal.Controls.Add(this.lblVlrChequeEst);
            this.pnlPrincipal.Controls.Add(this.lblDinhEst);
            this.pnlPrincipal.Controls.Add(this.dtPagEst);
            this.pnlPrincipal.Controls.Add(this.lblCodPagamentoEst);
            this.pnlPrincipal.Controls.Add(this.lblnmcliEst);
            this.pnlPrincipal.Controls.Add(this.cbo_Pesquisa_Estorno);
            this.pnlPrincipal.Location = new System.Drawing.Point(7, 7);
            this.pnlPrincipal.Controls.SetChildIndex(this.picPrincipal, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.btnConfirma, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.cbo_Pesquisa_Estorno, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblnmcliEst, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblCodPagamentoEst, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.dtPagEst, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblDinhEst, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblVlrChequeEst, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblVlrCartaoEst, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.lblVlrTotalEst, 0);
            this.pnlPrincipal.Controls.SetChildIndex(this.txtCodPagamentoEst, 0);
            // 
            // picPrincipal
            // 
            this.picPrincipal.BackColor = System.Drawing.Color.Transparent;
            this.picPrincipal.Image = ((System.Drawing.Image)(resources.GetObject("picPrincipal.Image")));
            // 
            // txtCodPagamentoEst
            // 
            this.txtCodPagamentoEst.BackColor = System.Drawing.Color.White;
            this.txtCodPagamentoEst.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtCodPagamentoEst.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCodPagamentoEst.ForeColor = System.Drawing.Color.Navy;
            this.txtCodPagamentoEst.Location = new System.Drawing.Point(196, 191);
            this.txtCodPagamentoEst.Name = "txtCodPagamentoEst";
            this.txtCodPagamentoEst.Size = new System.Drawing.Size(290, 15);
            this.txtCodPagamentoEst.TabIndex = 19;
            this.txtCodPagamentoEst.Text = "CODIGO_PAGAMENTO";
            this.txtCodPagamentoEst.Leave += new System.EventHandler(this.txtCodPagamentoEst_Leave);
            // 
            // lblVlrTotalEst
            // 
            this.lblVlrTotalEst.AutoSize = true;
            this.lblVlrTotalEst.BackColor = System.Drawing.Color.White;
            this.lblVlrTotalEst.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVlrTotalEst.ForeColor = System.Drawing.Color.Navy;
            this.lblVlrTotalEst.Location = new System.Drawing.Point(195, 470);
            this.lblVlrTotalEst.Name = "lblVlrTotalEst";
            this.lblVlrTotalEst.Size = new System.Drawing.Size(105, 16);
            this.lblVlrTotalEst.TabIndex = 18;
            this.lblVlrTotalEst.Text = "VALOR _TOTAL";
            // 
            // lblVlrCartaoEst
            // 
            this.lblVlrCartaoEst.AutoSize = true;
            this.lblVlrCartaoEst.BackColor = System.Drawing.Color.White;
            this.lblVlrCartaoEst.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVlrCartaoEst.ForeColor = System.Drawing.Color.Navy;
            this.lblVlrCartaoEst.Location = new System.Drawing.Point(195, 433);
            this.lblVlrCartaoEst.Name = "lblVlrCartaoEst";
            this.lblVlrCartaoEst.Size = new System.Drawing.Size(112, 16);
            this.lblVlrCartaoEst.TabIndex = 17;
            this.lblVlrCartaoEst.Text = "VALOR_CARTAO";
            // 
            // lblVlrChequeEst
            // 
            this.lblVlrChequeEst.AutoSize = true;
            this.lblVlrChequeEst.BackColor = System.Drawing.Color.White;
            this.lblVlrChequeEst.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVlrChequeEst.ForeColor = System.Drawing.Color.Navy;
            this.lblVlrChequeEst.Location = new System.Drawing.Point(197, 397);
            this.lblVlrChequeEst.Name = "lblVlrChequeEst";
            this.lblVlrChequeEst.Size = new System.Drawing.Size(116, 16);
            this.lblVlrChequeEst.TabIndex = 16;
            this.lblVlrChequeEst.Text = "VALOR _CHEQUE";
            // 
            // lblDinhEst
            // 
            this.lblDinhEst.AutoSize = true;
            this.lblDinhEst.BackColor = System.Drawing.Color.White;
            this.lblDinhEst.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDinhEst.ForeColor = System.Drawing.Color.Navy;
            this.lblDinhEst.Location = new System.Drawing.Point(195, 359);
            this.lblDinhEst.Name = "lblDinhEst";
            this.lblDinhEst.Size = new System.Drawing.Size(121, 16);
            this.lblDinhEst.TabIndex = 15;
            this.lblDinhEst.Text = "VALOR_DINHEIRO";
            // 
            // dtPagEst
            // 
            this.dtPagEst.AutoSize = true;
            this.dtPagEst.BackColor = System.Drawing.Color.White;
            this.dtPagEst.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dtPagEst.ForeColor = System.Drawing.Color.Navy;
            this.dtPagEst.Location = new System.Drawing.Point(194, 321);
            this.dtPagEst.Name = "dtPagEst";
            this.dtPagEst.Size = new System.Drawing.Size(127, 16);
            this.dtPagEst.TabIndex = 14;
            this.dtPagEst.Text = "DATA PAGAMENTO";
            // 
            // lblCodPagamentoEst
            // 
            this.lblCodPagamentoEst.AutoSize = true;
            this.lblCodPagamentoEst.BackColor = System.Drawing.Color.White;
            this.lblCodPagamentoEst.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCodPagamentoEst.ForeColor = System.Drawing.Color.Navy;
            this.lblCodPagamentoEst.Location = new System.Drawing.Point(194, 285);
            this.lblCodPagamentoEst.Name = "lblCodPagamentoEst";
            this.lblCodPagamentoEst.Size = new System.Drawing.Size(149, 16);
            this.lblCodPagamentoEst.TabIndex = 13;
            this.lblCodPagamentoEst.Text = "CODIGO_PAGAMENTO";
            // 
            // lblnmcliEst
            // 
            this.lblnmcliEst.AutoSize = true;
            this.lblnmcliEst.BackColor = System.Drawing.Color.White;
            this.lblnmcliEst.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblnmcliEst.ForeColor = System.Drawing.Color.Navy;
            this.lblnmcliEst.Location = new System.Drawing.Point(193, 246);
            this.lblnmcliEst.Name = "lblnmcliEst";
            this.lblnmcliEst.Size = new System.Drawing.Size(107, 16);
            this.lblnmcliEst.TabIndex = 12;
            this.lblnmcliEst.Text = "NOME_CLIENTE";
            // 
            // cbo_Pesquisa_Estorno
            // 
            this.cbo_Pesquisa_Estorno.BackColor = System.Drawing.Color.White;
            this.cbo_Pesquisa_Estorno.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbo_Pesquisa_Estorno.FormattingEnabled = true;
            this.cbo_Pesquisa_Estorno.Items.AddRange(new object[] {
            "0 - Codigo de Baixa",
            "1 - Protocolo de Baixa"});
            this.cbo_Pesquisa_Estorno.Location = new System.Drawing.Point(193, 152);
            this.cbo_Pesquisa_Estorno.Name = "cbo_Pesquisa_Estorno";
            this.cbo_Pesquisa_Estorno.Size = new System.Drawing.Size(202, 21);
            this.cbo_Pesquisa_Estorno.TabIndex = 11;
            // 
            // frmEstornoFatura
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ButtonConfirma = true;
            this.ClientSize = new System.Drawing.Size(831, 631);
            this.Name = "frmEstornoFatura";
            this.Text = "frmEstornoFatura";
            this.Load += new System.EventHandler(this.frmEstornoFatura_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmEstornoFatura_KeyDow);
            this.pnlPrincipal.ResumeLayout(false);
            this.pnlPrincipal.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picPrincipal)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion componentes de tela

        /// <summary>
        /// Replaces the designer placeholder texts with blanks before the operator starts.
        /// </summary>
        private void frmEstornoFatura_Load(object sender, EventArgs e)
        {
            //inicializa a class com dados de tela
            Limpar();
        }

        /// <summary>
        /// Setting SelectedIndex to -1 forces a new choice of search type, because Valida rejects
        /// -1. Enabling the text box undoes the lock that a successful Pesquisar applies.
        /// </summary>
        private void Limpar()
        {
            //limpa os labels de pesquisa
            txtCodPagamentoEst.Text = string.Empty;
            lblVlrTotalEst.Text = string.Empty;
            lblVlrCartaoEst.Text = string.Empty;
            lblVlrChequeEst.Text = string.Empty;
            lblDinhEst.Text = string.Empty;
            dtPagEst.Text = string.Empty;
            lblCodPagamentoEst.Text = string.Empty;
            lblnmcliEst.Text = string.Empty;
            cbo_Pesquisa_Estorno.SelectedIndex = -1;

            //reabilita campo de pesquisa
            txtCodPagamentoEst.Enabled = true;
            _hashDoProtocolo = string.Empty;
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// F3 clears the screen, but only after the operator answers Yes.
        /// </summary>
        private void frmEstornoFatura_KeyDow(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.F3:
                    if (clsFuncoes.Pergunta("Deseja limpar dados da Pesquisa atual ? ", false) == DialogResult.Yes)
                    {
                        Limpar();
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns true when at least one payment row was found and shown. Every error is reported
        /// here and turned into false, and the Leave handler then clears the form.
        /// </summary>
        private bool Pesquisar()
        {
            try
            {
                if (!Valida())
                {
                    // The wait cursor set here is put back to default by the Limpar that the Leave
                    // handler runs after this false.
                    Cursor = Cursors.WaitCursor;
                    return false;
                }

                DataSet ds = new DataSet();
                Faturas fat = new Faturas();
                double dinheiro = 0;
                double cartao = 0;
                double cheque = 0;
                double Outros = 0;

                // Preset to zero so that a payment type with no rows still shows a value and adds
                // to the total below.
                lblVlrChequeEst.Text = "0,00";
                lblDinhEst.Text = "0,00";
                lblVlrCartaoEst.Text = "0,00";

                // The result is false when the lookup fails, and the table can still be empty on
                // success, so both cases are checked.
                bool ok = fat.getConsultaRecebimentoOnline(ref ds, txtCodPagamentoEst.Text, cbo_Pesquisa_Estorno.SelectedIndex.ToString());

                if (!ok)
                {
                    throw new Exception("Não foram localizados registros de recebimentos para efetuar o estorno.");
                }

                if (ds.Tables[0].Rows.Count == 0)
                {
                    throw new Exception("Não foram encontrados registros de pagamento.");
                }

                // Client, payment code, date, hash and client code come from the first row only.
                DataRow dr = ds.Tables[0].Rows[0];
                txtCodPagamentoEst.Enabled = false;
                lblnmcliEst.Text = dr["RZ_CLI"].ToString();
                lblCodPagamentoEst.Text = dr["CD_CTR_PGTO"].ToString();
                dtPagEst.Text = dr["DT_PAG"].ToDate().FormatarData("dd/MM/yyyy");
                _hashDoProtocolo = dr["PROT_ATEND_NO_CRYPT"].ToString();
                _codigoCliente = dr["cd_cli"].ToString();

                // Sums vl_pgto by CD_DOC: 1 goes to cash, 6 to cheque, 12 to card and 4 to a
                // hidden "other" total, and any other code is ignored. For example, rows (1, 50),
                // (12, 30), (4, 20), (7, 10) show cash 50,00, cheque 0,00, card 30,00 and a total
                // of 100,00.
                foreach (DataRow drRecebimento in ds.Tables[0].Rows)
                {
                    var tpdoc = drRecebimento["CD_DOC"].ToLong();
                    var valor = drRecebimento["vl_pgto"].ToDouble();
                    switch (tpdoc)
                    {
                        case 1: //DINHEIRO
                            dinheiro += valor;
                            lblDinhEst.Text = dinheiro.ToDouble().Formatar("N2");
                            break;
                        case 6:
                            cheque += valor;
                            lblVlrChequeEst.Text = cheque.ToDouble().Formatar("N2");
                            break;
                        case 12:
                            cartao += valor;
                            lblVlrCartaoEst.Text = cartao.ToDouble().Formatar("N2");
                            break;
                        case 4:
                            Outros += valor;
                            break;
                    }

                }
                // The total is rebuilt from the N2-formatted label texts plus the unformatted
                // Outros sum.
                double total = lblDinhEst.Text.ToDouble() + lblVlrChequeEst.Text.ToDouble() + lblVlrCartaoEst.Text.ToDouble() + (Outros);
                lblVlrTotalEst.Text = total.Formatar("N2");
                Refresh();

                return true;
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica(ex.Message, ex);
                return false;
            }
        }

        /// <summary>
        /// Returns true at once in offline mode, and also when the web service reverses the
        /// settlement. When the web service refuses, it finds the open credit receipt for this
        /// company, client and payment date. It then marks the matching non-fiscal coupon as a
        /// manual reversal that is pending and ready to consolidate, and returns true once that
        /// change is saved.
        /// </summary>
        private bool EstornaBaixa(string strhasprotocolo, string sHistCancel)
        {

            try
            {
                PDV_CUPOM_NAO_FISCAL cnf = new PDV_CUPOM_NAO_FISCAL();

                //instancia objeto com métodos de persistencia
                CupomNaoFiscal cnfDB = new CupomNaoFiscal(clsObjetos.CN);
                DataSet ds = new DataSet();
                StringBuilder strSqll = new StringBuilder();

                //caso seja uma baixa off-line, retorna true sem ir até o WebService
                if (clsObjetos.iFat.TpBaixaFatura == enumTipoBaixaFat.offline)
                {
                    return true;
                }

                //tenta efetuar estorno efetivo da baixa
                if (!clsObjetos.iFat.EstornarBaixaFatura(strhasprotocolo, sHistCancel))
                {
                    long codigoCliente;
                    // A client code that does not parse leaves codigoCliente at 0, so the query
                    // then filters on cd_cli = 0.
                    long.TryParse(_codigoCliente, out codigoCliente);

                    //efetua consulta para localizar valor devido
                    strSqll.Clear();
                    strSqll.Append(" SELECT V_RECEBIMENTO_CREDIARIO.*");
                    strSqll.Append(" FROM V_RECEBIMENTO_CREDIARIO");
                    strSqll.Append(" WHERE CD_EMP = " + clsObjetos.intCdEmp.ToString());
                    strSqll.Append(" AND cd_cli = " + codigoCliente.ToString());
                    // The date is read back from the label that Pesquisar filled in dd/MM/yyyy
                    // form.
                    strSqll.Append(" AND DT_CUPOM = " + dtPagEst.Text.PreparaData());
                    strSqll.Append(" AND ST_CUPOM = 0 ");

                    // When no row is returned, the error is reported here and false is returned
                    // without marking any coupon.
                    if (!clsObjetos.CN.getReg(ref ds, strSqll, 1))
                    {
                        clsFuncoes.Critica("Debitos nao localizados para atualizar dados de estorno.");
                        return false;
                    }
                    // Only the first matching receipt is used, and its key fields identify the
                    // coupon to load.
                    DataRow dr = ds.Tables[0].Rows[0];
                    //carrega propriedade do estorno que irá registar o estorno da baixa no arquivo CNF
                    cnf.nr_coo = dr["nr_coo"].ToLong();
                    cnf.cd_ctr = dr["cd_ctr"].ToLong();
                    cnf.cd_emp = dr["cd_emp"].ToInt32();
                    cnf.cd_filial = dr["cd_filial"].ToInt32();
                    cnf.cd_cx = dr["cd_cx"].ToInt32();

                    // A coupon that cannot be loaded or saved raises Excecao, which the catch
                    // below turns into false.
                    if (cnfDB.getCupomNaoFiscalAtual(ref cnf, false, false, false))
                    {

                        cnf.st_cupom = enumStCupomNaoFiscal.stEstornoFaturaManual;
                        cnf.st_pend_estorno = 1;
                        cnf.flag_consolidado = enumFlagConsolidado.ProntoPraConsolidar.GetHashCode();

                        if (!cnfDB.AlteraCNF(true, false))
                        {
                            throw new Basicos.Excecao("Não foi possível sinalizar o estorno pendente.");
                        }
                    }
                    else
                    {
                        throw new Basicos.Excecao("Não foi possível sinalizar o estorno pendente.");
                    }

                }
                else
                {
                    //baixa estornada com sucesso
                    return true;
                }
            }
            catch (Exception ex)
            {
                PDVNFCe.Basicos.clsFuncoes.Critica(ex.ToString());
                return false;
            }
            // Reached only after the pending reversal has been saved on the coupon.
            return true;
        }

        /// <summary>
        /// Checks only the search type and a non-empty search text, and both failures move focus to
        /// the combo. It is shared by Pesquisar and Confirma, so Confirma does not check that a
        /// search succeeded.
        /// </summary>
        private bool Valida()
        {
            if (cbo_Pesquisa_Estorno.SelectedIndex == -1)
            {
                clsFuncoes.Critica("Selecione o tipo de consulta a ser realizado.");
                cbo_Pesquisa_Estorno.Focus();
                return false;
            }

            //verifica se há conteúdo no campo de pesquisa
            if (this.txtCodPagamentoEst.TextLength == 0)
            {

                PDVNFCe.Basicos.clsFuncoes.Critica("O código do pagamento deve ser informado ou protocolo de baixa.");
                cbo_Pesquisa_Estorno.Focus();
                return false;
            }

            return true;
        }


        /// <summary>
        /// Prints a centred title with a dashed rule as wide as the printer's column count, then
        /// the label values left-aligned, then the footer. It stops silently at the first print
        /// call that returns false.
        /// </summary>
        public void EmiteComprovanteEstornoRecebimento()
        {
            StringBuilder sbComprov = new StringBuilder();
            string strLinha;

            if (!clsImpSoftwareBasico.ImprimeCabecalho())
            {
                return;
            }
            sbComprov.AppendLine("COMPROVANTE DE ESTORNO DE BAIXA FATURA");
            strLinha = new string('-', clsObjetos.iECNF.getQtdeColImpressora());
            sbComprov.AppendLine(strLinha);

            if (!clsObjetos.iECNF.ImprimeTexto(sbComprov.ToString(), enumImpTpFonte.TpFonteNormal,
                                 0, 0, 0, 0, enumImpTextAlign.Center, 0, false, false))
            {
                return;
            }
            sbComprov.Clear();

            sbComprov.AppendLine("Cliente: " + lblnmcliEst.Text);
            sbComprov.AppendLine("Cod. Pgto: " + lblCodPagamentoEst.Text);
            sbComprov.AppendLine("Data. Pgto: " + dtPagEst.Text);
            sbComprov.AppendLine("Vlr. Estorno: " + lblVlrTotalEst.Text);
            if (!clsObjetos.iECNF.ImprimeTexto(sbComprov.ToString(), enumImpTpFonte.TpFonteNormal,
                                 0, 0, 0, 0, enumImpTextAlign.Left, 0, false, false))
            {
                return;
            }
            if (!clsImpSoftwareBasico.ImprimeRodape(false, false, 0, 0, false))
            {
                return;
            }

        }

        #region overrided

        /// <summary>
        /// Any exception is caught here and reported, and the cursor is set back to default.
        /// </summary>
        public override void Confirma()
        {
            try
            {
                if (!Valida())
                {
                    Cursor = Cursors.Default;
                    return;
                }

                if (clsFuncoes.Pergunta("Deseja estornar o pagamento ? \n" + lblCodPagamentoEst.Text, false) == DialogResult.No)
                {
                    return;
                }
                // The hash used is the one stored by the last successful Pesquisar.
                if (!EstornaBaixa(_hashDoProtocolo, "Cancelamento manual efetuado pelo Operador"))
                {
                    PDVNFCe.Basicos.clsFuncoes.Critica("Não foi possível efetuar o estorno do recebimento.");
                    return;
                }
                // Printing must come before Limpar, because the receipt reads the label texts that
                // Limpar erases.
                EmiteComprovanteEstornoRecebimento();
                Limpar();
                Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                clsFuncoes.Critica(ex.Message, ex);
            }
        }

        #endregion overrided

        /// <summary>
        /// Leaving the field runs the search. A failed search clears the whole form, including the
        /// search-type choice.
        /// </summary>
        private void txtCodPagamentoEst_Leave(object sender, EventArgs e)
        {
            if (!Pesquisar())
            {
                Limpar();
            }
        }
    }
}
