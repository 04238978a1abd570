namespace PDVNFCe.Forms
{
    partial class frmFinalizaVenda
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblCorDinheiro = new System.Windows.Forms.Label();
            this.txtVlrDinheiro = new System.Windows.Forms.TextBox();
            this.lblCorCheque = new System.Windows.Forms.Label();
            this.lblVlrCheque = new System.Windows.Forms.TextBox();
            this.lblCorCartao = new System.Windows.Forms.Label();
            this.lblVlrCartao = new System.Windows.Forms.TextBox();
            this.lblCorValeCompra = new System.Windows.Forms.Label();
            this.lblVlrValeCompra = new System.Windows.Forms.TextBox();
            this.lblCorConvenio = new System.Windows.Forms.Label();
            this.lblVlrConvenio = new System.Windows.Forms.TextBox();
            this.lblCorDescontoF8 = new System.Windows.Forms.Label();
            this.lblVlrDescVenda = new System.Windows.Forms.TextBox();
            this.lblCorDuplicata = new System.Windows.Forms.Label();
            this.txtVlrDuplicata = new System.Windows.Forms.TextBox();
            this.lblCorNCC = new System.Windows.Forms.Label();
            this.lblVlrNCC = new System.Windows.Forms.TextBox();
            this.lblCorValePresente = new System.Windows.Forms.Label();
            this.lblVlrCartoesPromo = new System.Windows.Forms.TextBox();
            this.lblCorCrediario = new System.Windows.Forms.Label();
            this.lblVlrCrediario = new System.Windows.Forms.TextBox();
            this.lblCorOpencashback = new System.Windows.Forms.Label();
            this.txtBoxOpencashbackValue = new System.Windows.Forms.TextBox();
            this.lblF12 = new System.Windows.Forms.Label();
            this.lblOpencashbackValue = new System.Windows.Forms.Label();
            this.lblMsgSaldoOpencashback = new System.Windows.Forms.Label();
            this.lblCrmBonus = new System.Windows.Forms.Label();
            this.txtCrmBonus = new System.Windows.Forms.TextBox();
            this.lblVlrTotVenda = new System.Windows.Forms.TextBox();
            this.lblVlrLiqVenda = new System.Windows.Forms.TextBox();
            this.lblVlrPBM = new System.Windows.Forms.Label();
            this.lblVlrTotRec = new System.Windows.Forms.Label();
            this.lblVlrRestante = new System.Windows.Forms.Label();
            this.lblVlrTroco = new System.Windows.Forms.Label();
            this.lblVlrSuperTroco = new System.Windows.Forms.Label();
            this.LBL_DOACAO = new System.Windows.Forms.Label();
            this.lblFormaPgto = new System.Windows.Forms.Label();
            this.lblMsg = new System.Windows.Forms.Label();
            this.lblModoContg = new System.Windows.Forms.Label();
            this.lblCorLiberado = new System.Windows.Forms.Label();
            this.lblLiberado = new System.Windows.Forms.Label();
            this.lblCorBloqueado = new System.Windows.Forms.Label();
            this.lblBloqueado = new System.Windows.Forms.Label();
            this.pnlSaldoFidelidade = new System.Windows.Forms.Panel();
            this.picSaldoFidelidade = new System.Windows.Forms.PictureBox();
            this.picDescontosSaldo = new System.Windows.Forms.PictureBox();
            this.lblFidelidadeValorAtual = new System.Windows.Forms.Label();
            this.lblFidelidadeValorVenda = new System.Windows.Forms.Label();
            this.lblFidelidadeValorNovo = new System.Windows.Forms.Label();
            this.pnlPontosFidelidade = new System.Windows.Forms.Panel();
            this.picPontosFidelidade = new System.Windows.Forms.PictureBox();
            this.picFidelValor = new System.Windows.Forms.PictureBox();
            this.picDescontosVenda = new System.Windows.Forms.PictureBox();
            this.lblFidelidadePontoAtual = new System.Windows.Forms.Label();
            this.lblFidelidadePontoVenda = new System.Windows.Forms.Label();
            this.lblFidelidadePontoNovo = new System.Windows.Forms.Label();
            this.pnlSaldoValor = new System.Windows.Forms.Panel();
            this.lblFidelidadeQtdeValorVenda = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // lblCorDinheiro
            this.lblCorDinheiro.Name = "lblCorDinheiro";
            this.lblCorDinheiro.Location = new System.Drawing.Point(180, 90);
            this.lblCorDinheiro.Size = new System.Drawing.Size(16, 22);
            this.lblCorDinheiro.Text = "";
            this.lblCorDinheiro.BackColor = System.Drawing.Color.Transparent;
            // txtVlrDinheiro
            this.txtVlrDinheiro.Name = "txtVlrDinheiro";
            this.txtVlrDinheiro.Location = new System.Drawing.Point(200, 90);
            this.txtVlrDinheiro.Size = new System.Drawing.Size(120, 22);
            this.txtVlrDinheiro.ReadOnly = true;
            this.txtVlrDinheiro.Enter += new System.EventHandler(this.txtVlrDinheiro_Enter);
            this.txtVlrDinheiro.Leave += new System.EventHandler(this.txtVlrDinheiro_Leave);
            this.txtVlrDinheiro.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtVlrDinheiro_KeyPress);
            // lblCorCheque
            this.lblCorCheque.Name = "lblCorCheque";
            this.lblCorCheque.Location = new System.Drawing.Point(180, 118);
            this.lblCorCheque.Size = new System.Drawing.Size(16, 22);
            this.lblCorCheque.Text = "";
            this.lblCorCheque.BackColor = System.Drawing.Color.Transparent;
            // lblVlrCheque
            this.lblVlrCheque.Name = "lblVlrCheque";
            this.lblVlrCheque.Location = new System.Drawing.Point(200, 118);
            this.lblVlrCheque.Size = new System.Drawing.Size(120, 22);
            this.lblVlrCheque.ReadOnly = true;
            // lblCorCartao
            this.lblCorCartao.Name = "lblCorCartao";
            this.lblCorCartao.Location = new System.Drawing.Point(180, 146);
            this.lblCorCartao.Size = new System.Drawing.Size(16, 22);
            this.lblCorCartao.Text = "";
            this.lblCorCartao.BackColor = System.Drawing.Color.Transparent;
            // lblVlrCartao
            this.lblVlrCartao.Name = "lblVlrCartao";
            this.lblVlrCartao.Location = new System.Drawing.Point(200, 146);
            this.lblVlrCartao.Size = new System.Drawing.Size(120, 22);
            this.lblVlrCartao.ReadOnly = true;
            // lblCorValeCompra
            this.lblCorValeCompra.Name = "lblCorValeCompra";
            this.lblCorValeCompra.Location = new System.Drawing.Point(180, 174);
            this.lblCorValeCompra.Size = new System.Drawing.Size(16, 22);
            this.lblCorValeCompra.Text = "";
            this.lblCorValeCompra.BackColor = System.Drawing.Color.Transparent;
            // lblVlrValeCompra
            this.lblVlrValeCompra.Name = "lblVlrValeCompra";
            this.lblVlrValeCompra.Location = new System.Drawing.Point(200, 174);
            this.lblVlrValeCompra.Size = new System.Drawing.Size(120, 22);
            this.lblVlrValeCompra.ReadOnly = true;
            // lblCorConvenio
            this.lblCorConvenio.Name = "lblCorConvenio";
            this.lblCorConvenio.Location = new System.Drawing.Point(180, 202);
            this.lblCorConvenio.Size = new System.Drawing.Size(16, 22);
            this.lblCorConvenio.Text = "";
            this.lblCorConvenio.BackColor = System.Drawing.Color.Transparent;
            // lblVlrConvenio
            this.lblVlrConvenio.Name = "lblVlrConvenio";
            this.lblVlrConvenio.Location = new System.Drawing.Point(200, 202);
            this.lblVlrConvenio.Size = new System.Drawing.Size(120, 22);
            this.lblVlrConvenio.ReadOnly = true;
            // lblCorDescontoF8
            this.lblCorDescontoF8.Name = "lblCorDescontoF8";
            this.lblCorDescontoF8.Location = new System.Drawing.Point(180, 230);
            this.lblCorDescontoF8.Size = new System.Drawing.Size(16, 22);
            this.lblCorDescontoF8.Text = "";
            this.lblCorDescontoF8.BackColor = System.Drawing.Color.Transparent;
            // lblVlrDescVenda
            this.lblVlrDescVenda.Name = "lblVlrDescVenda";
            this.lblVlrDescVenda.Location = new System.Drawing.Point(200, 230);
            this.lblVlrDescVenda.Size = new System.Drawing.Size(120, 22);
            this.lblVlrDescVenda.ReadOnly = true;
            // lblCorDuplicata
            this.lblCorDuplicata.Name = "lblCorDuplicata";
            this.lblCorDuplicata.Location = new System.Drawing.Point(180, 258);
            this.lblCorDuplicata.Size = new System.Drawing.Size(16, 22);
            this.lblCorDuplicata.Text = "";
            this.lblCorDuplicata.BackColor = System.Drawing.Color.Transparent;
            // txtVlrDuplicata
            this.txtVlrDuplicata.Name = "txtVlrDuplicata";
            this.txtVlrDuplicata.Location = new System.Drawing.Point(200, 258);
            this.txtVlrDuplicata.Size = new System.Drawing.Size(120, 22);
            this.txtVlrDuplicata.ReadOnly = true;
            this.txtVlrDuplicata.Enter += new System.EventHandler(this.txtVlrDuplicata_Enter);
            this.txtVlrDuplicata.Leave += new System.EventHandler(this.txtVlrDuplicata_Leave);
            this.txtVlrDuplicata.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtVlrDuplicata_KeyPress);
            // lblCorNCC
            this.lblCorNCC.Name = "lblCorNCC";
            this.lblCorNCC.Location = new System.Drawing.Point(180, 286);
            this.lblCorNCC.Size = new System.Drawing.Size(16, 22);
            this.lblCorNCC.Text = "";
            this.lblCorNCC.BackColor = System.Drawing.Color.Transparent;
            // lblVlrNCC
            this.lblVlrNCC.Name = "lblVlrNCC";
            this.lblVlrNCC.Location = new System.Drawing.Point(200, 286);
            this.lblVlrNCC.Size = new System.Drawing.Size(120, 22);
            this.lblVlrNCC.ReadOnly = true;
            // lblCorValePresente
            this.lblCorValePresente.Name = "lblCorValePresente";
            this.lblCorValePresente.Location = new System.Drawing.Point(180, 314);
            this.lblCorValePresente.Size = new System.Drawing.Size(16, 22);
            this.lblCorValePresente.Text = "";
            this.lblCorValePresente.BackColor = System.Drawing.Color.Transparent;
            // lblVlrCartoesPromo
            this.lblVlrCartoesPromo.Name = "lblVlrCartoesPromo";
            this.lblVlrCartoesPromo.Location = new System.Drawing.Point(200, 314);
            this.lblVlrCartoesPromo.Size = new System.Drawing.Size(120, 22);
            this.lblVlrCartoesPromo.ReadOnly = true;
            // lblCorCrediario
            this.lblCorCrediario.Name = "lblCorCrediario";
            this.lblCorCrediario.Location = new System.Drawing.Point(180, 342);
            this.lblCorCrediario.Size = new System.Drawing.Size(16, 22);
            this.lblCorCrediario.Text = "";
            this.lblCorCrediario.BackColor = System.Drawing.Color.Transparent;
            // lblVlrCrediario
            this.lblVlrCrediario.Name = "lblVlrCrediario";
            this.lblVlrCrediario.Location = new System.Drawing.Point(200, 342);
            this.lblVlrCrediario.Size = new System.Drawing.Size(120, 22);
            this.lblVlrCrediario.ReadOnly = true;
            // lblCorOpencashback
            this.lblCorOpencashback.Name = "lblCorOpencashback";
            this.lblCorOpencashback.Location = new System.Drawing.Point(180, 370);
            this.lblCorOpencashback.Size = new System.Drawing.Size(16, 22);
            this.lblCorOpencashback.Text = "";
            this.lblCorOpencashback.BackColor = System.Drawing.Color.Transparent;
            // txtBoxOpencashbackValue
            this.txtBoxOpencashbackValue.Name = "txtBoxOpencashbackValue";
            this.txtBoxOpencashbackValue.Location = new System.Drawing.Point(200, 370);
            this.txtBoxOpencashbackValue.Size = new System.Drawing.Size(120, 22);
            this.txtBoxOpencashbackValue.ReadOnly = true;
            // lblF12
            this.lblF12.Name = "lblF12";
            this.lblF12.Location = new System.Drawing.Point(330, 342);
            this.lblF12.Size = new System.Drawing.Size(40, 22);
            this.lblF12.Text = "F12";
            this.lblF12.BackColor = System.Drawing.Color.Transparent;
            // lblOpencashbackValue
            this.lblOpencashbackValue.Name = "lblOpencashbackValue";
            this.lblOpencashbackValue.Location = new System.Drawing.Point(330, 370);
            this.lblOpencashbackValue.Size = new System.Drawing.Size(90, 22);
            this.lblOpencashbackValue.Text = "";
            this.lblOpencashbackValue.BackColor = System.Drawing.Color.Transparent;
            // lblMsgSaldoOpencashback
            this.lblMsgSaldoOpencashback.Name = "lblMsgSaldoOpencashback";
            this.lblMsgSaldoOpencashback.Location = new System.Drawing.Point(20, 398);
            this.lblMsgSaldoOpencashback.Size = new System.Drawing.Size(720, 20);
            this.lblMsgSaldoOpencashback.Text = "";
            this.lblMsgSaldoOpencashback.BackColor = System.Drawing.Color.Transparent;
            // lblCrmBonus
            this.lblCrmBonus.Name = "lblCrmBonus";
            this.lblCrmBonus.Location = new System.Drawing.Point(20, 420);
            this.lblCrmBonus.Size = new System.Drawing.Size(170, 22);
            this.lblCrmBonus.Text = "CRM Bônus";
            this.lblCrmBonus.BackColor = System.Drawing.Color.Transparent;
            this.lblCrmBonus.Visible = false;
            // txtCrmBonus
            this.txtCrmBonus.Name = "txtCrmBonus";
            this.txtCrmBonus.Location = new System.Drawing.Point(200, 420);
            this.txtCrmBonus.Size = new System.Drawing.Size(120, 22);
            this.txtCrmBonus.ReadOnly = true;
            this.txtCrmBonus.Visible = false;
            // lblVlrTotVenda
            this.lblVlrTotVenda.Name = "lblVlrTotVenda";
            this.lblVlrTotVenda.Location = new System.Drawing.Point(600, 90);
            this.lblVlrTotVenda.Size = new System.Drawing.Size(160, 22);
            this.lblVlrTotVenda.ReadOnly = true;
            // lblVlrLiqVenda
            this.lblVlrLiqVenda.Name = "lblVlrLiqVenda";
            this.lblVlrLiqVenda.Location = new System.Drawing.Point(600, 118);
            this.lblVlrLiqVenda.Size = new System.Drawing.Size(160, 22);
            this.lblVlrLiqVenda.ReadOnly = true;
            // lblVlrPBM
            this.lblVlrPBM.Name = "lblVlrPBM";
            this.lblVlrPBM.Location = new System.Drawing.Point(600, 146);
            this.lblVlrPBM.Size = new System.Drawing.Size(160, 22);
            this.lblVlrPBM.Text = "0,00";
            this.lblVlrPBM.BackColor = System.Drawing.Color.Transparent;
            // lblVlrTotRec
            this.lblVlrTotRec.Name = "lblVlrTotRec";
            this.lblVlrTotRec.Location = new System.Drawing.Point(600, 174);
            this.lblVlrTotRec.Size = new System.Drawing.Size(160, 22);
            this.lblVlrTotRec.Text = "0,00";
            this.lblVlrTotRec.BackColor = System.Drawing.Color.Transparent;
            // lblVlrRestante
            this.lblVlrRestante.Name = "lblVlrRestante";
            this.lblVlrRestante.Location = new System.Drawing.Point(600, 202);
            this.lblVlrRestante.Size = new System.Drawing.Size(160, 22);
            this.lblVlrRestante.Text = "0,00";
            this.lblVlrRestante.BackColor = System.Drawing.Color.Transparent;
            // lblVlrTroco
            this.lblVlrTroco.Name = "lblVlrTroco";
            this.lblVlrTroco.Location = new System.Drawing.Point(600, 230);
            this.lblVlrTroco.Size = new System.Drawing.Size(160, 22);
            this.lblVlrTroco.Text = "0,00";
            this.lblVlrTroco.BackColor = System.Drawing.Color.Transparent;
            // lblVlrSuperTroco
            this.lblVlrSuperTroco.Name = "lblVlrSuperTroco";
            this.lblVlrSuperTroco.Location = new System.Drawing.Point(600, 258);
            this.lblVlrSuperTroco.Size = new System.Drawing.Size(160, 22);
            this.lblVlrSuperTroco.Text = "0,00";
            this.lblVlrSuperTroco.BackColor = System.Drawing.Color.Transparent;
            // LBL_DOACAO
            this.LBL_DOACAO.Name = "LBL_DOACAO";
            this.LBL_DOACAO.Location = new System.Drawing.Point(600, 286);
            this.LBL_DOACAO.Size = new System.Drawing.Size(160, 22);
            this.LBL_DOACAO.Text = "0,00";
            this.LBL_DOACAO.BackColor = System.Drawing.Color.Transparent;
            // lblFormaPgto
            this.lblFormaPgto.Name = "lblFormaPgto";
            this.lblFormaPgto.Location = new System.Drawing.Point(20, 430);
            this.lblFormaPgto.Size = new System.Drawing.Size(740, 20);
            this.lblFormaPgto.Text = "";
            this.lblFormaPgto.BackColor = System.Drawing.Color.Transparent;
            // lblMsg
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Location = new System.Drawing.Point(20, 455);
            this.lblMsg.Size = new System.Drawing.Size(740, 40);
            this.lblMsg.Text = "";
            this.lblMsg.BackColor = System.Drawing.Color.Transparent;
            // lblModoContg
            this.lblModoContg.Name = "lblModoContg";
            this.lblModoContg.Location = new System.Drawing.Point(20, 500);
            this.lblModoContg.Size = new System.Drawing.Size(200, 20);
            this.lblModoContg.Text = "MODO CONTINGÊNCIA";
            this.lblModoContg.BackColor = System.Drawing.Color.Transparent;
            this.lblModoContg.Visible = false;
            this.lblModoContg.ForeColor = System.Drawing.Color.Red;
            // lblCorLiberado
            this.lblCorLiberado.Name = "lblCorLiberado";
            this.lblCorLiberado.Location = new System.Drawing.Point(230, 500);
            this.lblCorLiberado.Size = new System.Drawing.Size(20, 20);
            this.lblCorLiberado.Text = "";
            this.lblCorLiberado.BackColor = System.Drawing.Color.Transparent;
            // lblLiberado
            this.lblLiberado.Name = "lblLiberado";
            this.lblLiberado.Location = new System.Drawing.Point(255, 500);
            this.lblLiberado.Size = new System.Drawing.Size(90, 20);
            this.lblLiberado.Text = "Liberado";
            this.lblLiberado.BackColor = System.Drawing.Color.Transparent;
            // lblCorBloqueado
            this.lblCorBloqueado.Name = "lblCorBloqueado";
            this.lblCorBloqueado.Location = new System.Drawing.Point(350, 500);
            this.lblCorBloqueado.Size = new System.Drawing.Size(20, 20);
            this.lblCorBloqueado.Text = "";
            this.lblCorBloqueado.BackColor = System.Drawing.Color.Transparent;
            // lblBloqueado
            this.lblBloqueado.Name = "lblBloqueado";
            this.lblBloqueado.Location = new System.Drawing.Point(375, 500);
            this.lblBloqueado.Size = new System.Drawing.Size(90, 20);
            this.lblBloqueado.Text = "Bloqueado";
            this.lblBloqueado.BackColor = System.Drawing.Color.Transparent;
            // pnlSaldoFidelidade
            this.pnlSaldoFidelidade.Name = "pnlSaldoFidelidade";
            this.pnlSaldoFidelidade.Location = new System.Drawing.Point(420, 330);
            this.pnlSaldoFidelidade.Size = new System.Drawing.Size(170, 95);
            this.pnlSaldoFidelidade.Visible = false;
            // picSaldoFidelidade
            this.picSaldoFidelidade.Name = "picSaldoFidelidade";
            this.picSaldoFidelidade.Location = new System.Drawing.Point(0, 0);
            this.picSaldoFidelidade.Size = new System.Drawing.Size(170, 95);
            // picDescontosSaldo
            this.picDescontosSaldo.Name = "picDescontosSaldo";
            this.picDescontosSaldo.Location = new System.Drawing.Point(0, 0);
            this.picDescontosSaldo.Size = new System.Drawing.Size(170, 95);
            this.picDescontosSaldo.Visible = false;
            // lblFidelidadeValorAtual
            this.lblFidelidadeValorAtual.Name = "lblFidelidadeValorAtual";
            this.lblFidelidadeValorAtual.Location = new System.Drawing.Point(5, 5);
            this.lblFidelidadeValorAtual.Size = new System.Drawing.Size(160, 20);
            this.lblFidelidadeValorAtual.Text = "";
            this.lblFidelidadeValorAtual.BackColor = System.Drawing.Color.Transparent;
            // lblFidelidadeValorVenda
            this.lblFidelidadeValorVenda.Name = "lblFidelidadeValorVenda";
            this.lblFidelidadeValorVenda.Location = new System.Drawing.Point(5, 30);
            this.lblFidelidadeValorVenda.Size = new System.Drawing.Size(160, 20);
            this.lblFidelidadeValorVenda.Text = "";
            this.lblFidelidadeValorVenda.BackColor = System.Drawing.Color.Transparent;
            // lblFidelidadeValorNovo
            this.lblFidelidadeValorNovo.Name = "lblFidelidadeValorNovo";
            this.lblFidelidadeValorNovo.Location = new System.Drawing.Point(5, 55);
            this.lblFidelidadeValorNovo.Size = new System.Drawing.Size(160, 20);
            this.lblFidelidadeValorNovo.Text = "";
            this.lblFidelidadeValorNovo.BackColor = System.Drawing.Color.Transparent;
            // pnlPontosFidelidade
            this.pnlPontosFidelidade.Name = "pnlPontosFidelidade";
            this.pnlPontosFidelidade.Location = new System.Drawing.Point(600, 330);
            this.pnlPontosFidelidade.Size = new System.Drawing.Size(170, 95);
            this.pnlPontosFidelidade.Visible = false;
            // picPontosFidelidade
            this.picPontosFidelidade.Name = "picPontosFidelidade";
            this.picPontosFidelidade.Location = new System.Drawing.Point(0, 0);
            this.picPontosFidelidade.Size = new System.Drawing.Size(170, 95);
            // picFidelValor
            this.picFidelValor.Name = "picFidelValor";
            this.picFidelValor.Location = new System.Drawing.Point(0, 0);
            this.picFidelValor.Size = new System.Drawing.Size(170, 95);
            this.picFidelValor.Visible = false;
            // picDescontosVenda
            this.picDescontosVenda.Name = "picDescontosVenda";
            this.picDescontosVenda.Location = new System.Drawing.Point(0, 0);
            this.picDescontosVenda.Size = new System.Drawing.Size(170, 95);
            this.picDescontosVenda.Visible = false;
            // lblFidelidadePontoAtual
            this.lblFidelidadePontoAtual.Name = "lblFidelidadePontoAtual";
            this.lblFidelidadePontoAtual.Location = new System.Drawing.Point(5, 5);
            this.lblFidelidadePontoAtual.Size = new System.Drawing.Size(160, 20);
            this.lblFidelidadePontoAtual.Text = "";
            this.lblFidelidadePontoAtual.BackColor = System.Drawing.Color.Transparent;
            // lblFidelidadePontoVenda
            this.lblFidelidadePontoVenda.Name = "lblFidelidadePontoVenda";
            this.lblFidelidadePontoVenda.Location = new System.Drawing.Point(5, 30);
            this.lblFidelidadePontoVenda.Size = new System.Drawing.Size(160, 20);
            this.lblFidelidadePontoVenda.Text = "";
            this.lblFidelidadePontoVenda.BackColor = System.Drawing.Color.Transparent;
            // lblFidelidadePontoNovo
            this.lblFidelidadePontoNovo.Name = "lblFidelidadePontoNovo";
            this.lblFidelidadePontoNovo.Location = new System.Drawing.Point(5, 55);
            this.lblFidelidadePontoNovo.Size = new System.Drawing.Size(160, 20);
            this.lblFidelidadePontoNovo.Text = "";
            this.lblFidelidadePontoNovo.BackColor = System.Drawing.Color.Transparent;
            // pnlSaldoValor
            this.pnlSaldoValor.Name = "pnlSaldoValor";
            this.pnlSaldoValor.Location = new System.Drawing.Point(420, 330);
            this.pnlSaldoValor.Size = new System.Drawing.Size(170, 95);
            this.pnlSaldoValor.Visible = false;
            // lblFidelidadeQtdeValorVenda
            this.lblFidelidadeQtdeValorVenda.Name = "lblFidelidadeQtdeValorVenda";
            this.lblFidelidadeQtdeValorVenda.Location = new System.Drawing.Point(5, 30);
            this.lblFidelidadeQtdeValorVenda.Size = new System.Drawing.Size(160, 20);
            this.lblFidelidadeQtdeValorVenda.Text = "";
            this.lblFidelidadeQtdeValorVenda.BackColor = System.Drawing.Color.Transparent;
            // frmFinalizaVenda
            this.pnlSaldoFidelidade.Controls.Add(this.lblFidelidadeValorAtual);
            this.pnlSaldoFidelidade.Controls.Add(this.lblFidelidadeValorVenda);
            this.pnlSaldoFidelidade.Controls.Add(this.lblFidelidadeValorNovo);
            this.pnlSaldoFidelidade.Controls.Add(this.picDescontosSaldo);
            this.pnlSaldoFidelidade.Controls.Add(this.picSaldoFidelidade);
            this.pnlPontosFidelidade.Controls.Add(this.lblFidelidadePontoAtual);
            this.pnlPontosFidelidade.Controls.Add(this.lblFidelidadePontoVenda);
            this.pnlPontosFidelidade.Controls.Add(this.lblFidelidadePontoNovo);
            this.pnlPontosFidelidade.Controls.Add(this.picDescontosVenda);
            this.pnlPontosFidelidade.Controls.Add(this.picFidelValor);
            this.pnlPontosFidelidade.Controls.Add(this.picPontosFidelidade);
            this.pnlSaldoValor.Controls.Add(this.lblFidelidadeQtdeValorVenda);
            this.pnlPrincipal.Controls.Add(this.lblCorDinheiro);
            this.pnlPrincipal.Controls.Add(this.txtVlrDinheiro);
            this.pnlPrincipal.Controls.Add(this.lblCorCheque);
            this.pnlPrincipal.Controls.Add(this.lblVlrCheque);
            this.pnlPrincipal.Controls.Add(this.lblCorCartao);
            this.pnlPrincipal.Controls.Add(this.lblVlrCartao);
            this.pnlPrincipal.Controls.Add(this.lblCorValeCompra);
            this.pnlPrincipal.Controls.Add(this.lblVlrValeCompra);
            this.pnlPrincipal.Controls.Add(this.lblCorConvenio);
            this.pnlPrincipal.Controls.Add(this.lblVlrConvenio);
            this.pnlPrincipal.Controls.Add(this.lblCorDescontoF8);
            this.pnlPrincipal.Controls.Add(this.lblVlrDescVenda);
            this.pnlPrincipal.Controls.Add(this.lblCorDuplicata);
            this.pnlPrincipal.Controls.Add(this.txtVlrDuplicata);
            this.pnlPrincipal.Controls.Add(this.lblCorNCC);
            this.pnlPrincipal.Controls.Add(this.lblVlrNCC);
            this.pnlPrincipal.Controls.Add(this.lblCorValePresente);
            this.pnlPrincipal.Controls.Add(this.lblVlrCartoesPromo);
            this.pnlPrincipal.Controls.Add(this.lblCorCrediario);
            this.pnlPrincipal.Controls.Add(this.lblVlrCrediario);
            this.pnlPrincipal.Controls.Add(this.lblCorOpencashback);
            this.pnlPrincipal.Controls.Add(this.txtBoxOpencashbackValue);
            this.pnlPrincipal.Controls.Add(this.lblF12);
            this.pnlPrincipal.Controls.Add(this.lblOpencashbackValue);
            this.pnlPrincipal.Controls.Add(this.lblMsgSaldoOpencashback);
            this.pnlPrincipal.Controls.Add(this.lblCrmBonus);
            this.pnlPrincipal.Controls.Add(this.txtCrmBonus);
            this.pnlPrincipal.Controls.Add(this.lblVlrTotVenda);
            this.pnlPrincipal.Controls.Add(this.lblVlrLiqVenda);
            this.pnlPrincipal.Controls.Add(this.lblVlrPBM);
            this.pnlPrincipal.Controls.Add(this.lblVlrTotRec);
            this.pnlPrincipal.Controls.Add(this.lblVlrRestante);
            this.pnlPrincipal.Controls.Add(this.lblVlrTroco);
            this.pnlPrincipal.Controls.Add(this.lblVlrSuperTroco);
            this.pnlPrincipal.Controls.Add(this.LBL_DOACAO);
            this.pnlPrincipal.Controls.Add(this.lblFormaPgto);
            this.pnlPrincipal.Controls.Add(this.lblMsg);
            this.pnlPrincipal.Controls.Add(this.lblModoContg);
            this.pnlPrincipal.Controls.Add(this.lblCorLiberado);
            this.pnlPrincipal.Controls.Add(this.lblLiberado);
            this.pnlPrincipal.Controls.Add(this.lblCorBloqueado);
            this.pnlPrincipal.Controls.Add(this.lblBloqueado);
            this.pnlPrincipal.Controls.Add(this.pnlSaldoFidelidade);
            this.pnlPrincipal.Controls.Add(this.pnlPontosFidelidade);
            this.pnlPrincipal.Controls.Add(this.pnlSaldoValor);
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Name = "frmFinalizaVenda";
            this.ButtonConfirma = true;
            System.Windows.Forms.Label lblLegenda0 = new System.Windows.Forms.Label() { Text = "Total da venda", Location = new System.Drawing.Point(420, 90), Size = new System.Drawing.Size(170, 22), BackColor = System.Drawing.Color.Transparent };
            this.pnlPrincipal.Controls.Add(lblLegenda0);
            System.Windows.Forms.Label lblLegenda1 = new System.Windows.Forms.Label() { Text = "Valor líquido", Location = new System.Drawing.Point(420, 118), Size = new System.Drawing.Size(170, 22), BackColor = System.Drawing.Color.Transparent };
            this.pnlPrincipal.Controls.Add(lblLegenda1);
            System.Windows.Forms.Label lblLegenda2 = new System.Windows.Forms.Label() { Text = "PBM", Location = new System.Drawing.Point(420, 146), Size = new System.Drawing.Size(170, 22), BackColor = System.Drawing.Color.Transparent };
            this.pnlPrincipal.Controls.Add(lblLegenda2);
            System.Windows.Forms.Label lblLegenda3 = new System.Windows.Forms.Label() { Text = "Total recebido", Location = new System.Drawing.Point(420, 174), Size = new System.Drawing.Size(170, 22), BackColor = System.Drawing.Color.Transparent };
            this.pnlPrincipal.Controls.Add(lblLegenda3);
            System.Windows.Forms.Label lblLegenda4 = new System.Windows.Forms.Label() { Text = "Restante", Location = new System.Drawing.Point(420, 202), Size = new System.Drawing.Size(170, 22), BackColor = System.Drawing.Color.Transparent };
            this.pnlPrincipal.Controls.Add(lblLegenda4);
            System.Windows.Forms.Label lblLegenda5 = new System.Windows.Forms.Label() { Text = "Troco", Location = new System.Drawing.Point(420, 230), Size = new System.Drawing.Size(170, 22), BackColor = System.Drawing.Color.Transparent };
            this.pnlPrincipal.Controls.Add(lblLegenda5);
            System.Windows.Forms.Label lblLegenda6 = new System.Windows.Forms.Label() { Text = "Super troco", Location = new System.Drawing.Point(420, 258), Size = new System.Drawing.Size(170, 22), BackColor = System.Drawing.Color.Transparent };
            this.pnlPrincipal.Controls.Add(lblLegenda6);
            System.Windows.Forms.Label lblLegenda7 = new System.Windows.Forms.Label() { Text = "Doação", Location = new System.Drawing.Point(420, 286), Size = new System.Drawing.Size(170, 22), BackColor = System.Drawing.Color.Transparent };
            this.pnlPrincipal.Controls.Add(lblLegenda7);
            System.Windows.Forms.Label lblRotulo0 = new System.Windows.Forms.Label() { Text = "Dinheiro (F3)", Location = new System.Drawing.Point(20, 90), Size = new System.Drawing.Size(155, 22), BackColor = System.Drawing.Color.Transparent };
            this.pnlPrincipal.Controls.Add(lblRotulo0);
            System.Windows.Forms.Label lblRotulo1 = new System.Windows.Forms.Label() { Text = "Cheque (F4)", Location = new System.Drawing.Point(20, 118), Size = new System.Drawing.Size(155, 22), BackColor = System.Drawing.Color.Transparent };
            this.pnlPrincipal.Controls.Add(lblRotulo1);
            System.Windows.Forms.Label lblRotulo2 = new System.Windows.Forms.Label() { Text = "Cartão (F5)", Location = new System.Drawing.Point(20, 146), Size = new System.Drawing.Size(155, 22), BackColor = System.Drawing.Color.Transparent };
            this.pnlPrincipal.Controls.Add(lblRotulo2);
            System.Windows.Forms.Label lblRotulo3 = new System.Windows.Forms.Label() { Text = "Vale compras (F6)", Location = new System.Drawing.Point(20, 174), Size = new System.Drawing.Size(155, 22), BackColor = System.Drawing.Color.Transparent };
            this.pnlPrincipal.Controls.Add(lblRotulo3);
            System.Windows.Forms.Label lblRotulo4 = new System.Windows.Forms.Label() { Text = "Convênio (F7)", Location = new System.Drawing.Point(20, 202), Size = new System.Drawing.Size(155, 22), BackColor = System.Drawing.Color.Transparent };
            this.pnlPrincipal.Controls.Add(lblRotulo4);
            System.Windows.Forms.Label lblRotulo5 = new System.Windows.Forms.Label() { Text = "Desconto (F8)", Location = new System.Drawing.Point(20, 230), Size = new System.Drawing.Size(155, 22), BackColor = System.Drawing.Color.Transparent };
            this.pnlPrincipal.Controls.Add(lblRotulo5);
            System.Windows.Forms.Label lblRotulo6 = new System.Windows.Forms.Label() { Text = "Duplicata (F9)", Location = new System.Drawing.Point(20, 258), Size = new System.Drawing.Size(155, 22), BackColor = System.Drawing.Color.Transparent };
            this.pnlPrincipal.Controls.Add(lblRotulo6);
            System.Windows.Forms.Label lblRotulo7 = new System.Windows.Forms.Label() { Text = "NCC (F10)", Location = new System.Drawing.Point(20, 286), Size = new System.Drawing.Size(155, 22), BackColor = System.Drawing.Color.Transparent };
            this.pnlPrincipal.Controls.Add(lblRotulo7);
            System.Windows.Forms.Label lblRotulo8 = new System.Windows.Forms.Label() { Text = "Cartões promo (F11)", Location = new System.Drawing.Point(20, 314), Size = new System.Drawing.Size(155, 22), BackColor = System.Drawing.Color.Transparent };
            this.pnlPrincipal.Controls.Add(lblRotulo8);
            System.Windows.Forms.Label lblRotulo9 = new System.Windows.Forms.Label() { Text = "Crediário (F12)", Location = new System.Drawing.Point(20, 342), Size = new System.Drawing.Size(155, 22), BackColor = System.Drawing.Color.Transparent };
            this.pnlPrincipal.Controls.Add(lblRotulo9);
            System.Windows.Forms.Label lblRotulo10 = new System.Windows.Forms.Label() { Text = "Opencashback", Location = new System.Drawing.Point(20, 370), Size = new System.Drawing.Size(155, 22), BackColor = System.Drawing.Color.Transparent };
            this.pnlPrincipal.Controls.Add(lblRotulo10);
            this.picPrincipal.SendToBack();
            this.KeyPreview = true;
            this.Load += new System.EventHandler(this.frmFinalizaVenda_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmFinalizaVenda_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmFinalizaVenda_KeyUp);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmFinalizaVenda_FormClosing);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
