namespace PDVNFCe.Forms
{
    partial class frmVendas
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labelVenda = new System.Windows.Forms.Label();
            this.lblNrVenda = new System.Windows.Forms.Label();
            this.lblCaixa = new System.Windows.Forms.Label();
            this.lblDataMov = new System.Windows.Forms.Label();
            this.labelModeloImp = new System.Windows.Forms.Label();
            this.lblModeloImp = new System.Windows.Forms.Label();
            this.labelOperador = new System.Windows.Forms.Label();
            this.lblNmOperador = new System.Windows.Forms.Label();
            this.labelVendedor = new System.Windows.Forms.Label();
            this.lblNmVendedor = new System.Windows.Forms.Label();
            this.lblnfHomolog = new System.Windows.Forms.Label();
            this.grvProdutos = new System.Windows.Forms.DataGridView();
            this.Item = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Produto = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Frete = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Qtde = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Unitario = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Desc = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Total = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblInfoCli = new System.Windows.Forms.Label();
            this.lblInfoConv = new System.Windows.Forms.Label();
            this.lblInfoVdOper = new System.Windows.Forms.Label();
            this.txtCdProd = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lblQtdeProd = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblPrecoProd = new System.Windows.Forms.Label();
            this.lblDescProd = new System.Windows.Forms.Label();
            this.lblTotProd = new System.Windows.Forms.Label();
            this.lblDsProd = new System.Windows.Forms.Label();
            this.lblItem = new System.Windows.Forms.Label();
            this.lblTotQtdeItens = new System.Windows.Forms.Label();
            this.lblProd = new System.Windows.Forms.Label();
            this.lblTotQtdeProd = new System.Windows.Forms.Label();
            this.lblDescontoTotal = new System.Windows.Forms.Label();
            this.lblValorTotalDescontos = new System.Windows.Forms.Label();
            this.lblSubTotal = new System.Windows.Forms.Label();
            this.lblTotVenda = new System.Windows.Forms.Label();
            this.lblDescAplicado = new System.Windows.Forms.Label();
            this.lblAtalhoPromoCode = new System.Windows.Forms.Label();
            this.lblVoucherBeltaroPromo = new System.Windows.Forms.Label();
            this.lblPropz = new System.Windows.Forms.Label();
            this.lblModoContg = new System.Windows.Forms.Label();
            this.lblInfSangria = new System.Windows.Forms.Label();
            this.lblFechaCaixa = new System.Windows.Forms.Label();
            this.lblCuponsPendentes = new System.Windows.Forms.Label();
            this.pnlBaseMsg = new System.Windows.Forms.Panel();
            this.lblObs = new System.Windows.Forms.Label();
            this.txtObs = new System.Windows.Forms.TextBox();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.fechamentocaixa = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // labelVenda
            this.labelVenda.Name = "labelVenda";
            this.labelVenda.Location = new System.Drawing.Point(15, 30);
            this.labelVenda.Size = new System.Drawing.Size(60, 20);
            this.labelVenda.Text = "Venda:";
            this.labelVenda.BackColor = System.Drawing.Color.Transparent;
            // lblNrVenda
            this.lblNrVenda.Name = "lblNrVenda";
            this.lblNrVenda.Location = new System.Drawing.Point(75, 30);
            this.lblNrVenda.Size = new System.Drawing.Size(100, 20);
            this.lblNrVenda.Text = "";
            this.lblNrVenda.BackColor = System.Drawing.Color.Transparent;
            // lblCaixa
            this.lblCaixa.Name = "lblCaixa";
            this.lblCaixa.Location = new System.Drawing.Point(185, 30);
            this.lblCaixa.Size = new System.Drawing.Size(120, 20);
            this.lblCaixa.Text = "Caixa:";
            this.lblCaixa.BackColor = System.Drawing.Color.Transparent;
            // lblDataMov
            this.lblDataMov.Name = "lblDataMov";
            this.lblDataMov.Location = new System.Drawing.Point(310, 30);
            this.lblDataMov.Size = new System.Drawing.Size(150, 20);
            this.lblDataMov.Text = "";
            this.lblDataMov.BackColor = System.Drawing.Color.Transparent;
            // labelModeloImp
            this.labelModeloImp.Name = "labelModeloImp";
            this.labelModeloImp.Location = new System.Drawing.Point(470, 30);
            this.labelModeloImp.Size = new System.Drawing.Size(80, 20);
            this.labelModeloImp.Text = "Impressora:";
            this.labelModeloImp.BackColor = System.Drawing.Color.Transparent;
            // lblModeloImp
            this.lblModeloImp.Name = "lblModeloImp";
            this.lblModeloImp.Location = new System.Drawing.Point(550, 30);
            this.lblModeloImp.Size = new System.Drawing.Size(230, 20);
            this.lblModeloImp.Text = "";
            this.lblModeloImp.BackColor = System.Drawing.Color.Transparent;
            // labelOperador
            this.labelOperador.Name = "labelOperador";
            this.labelOperador.Location = new System.Drawing.Point(15, 55);
            this.labelOperador.Size = new System.Drawing.Size(70, 20);
            this.labelOperador.Text = "Operador:";
            this.labelOperador.BackColor = System.Drawing.Color.Transparent;
            // lblNmOperador
            this.lblNmOperador.Name = "lblNmOperador";
            this.lblNmOperador.Location = new System.Drawing.Point(85, 55);
            this.lblNmOperador.Size = new System.Drawing.Size(220, 20);
            this.lblNmOperador.Text = "";
            this.lblNmOperador.BackColor = System.Drawing.Color.Transparent;
            // labelVendedor
            this.labelVendedor.Name = "labelVendedor";
            this.labelVendedor.Location = new System.Drawing.Point(310, 55);
            this.labelVendedor.Size = new System.Drawing.Size(70, 20);
            this.labelVendedor.Text = "Vendedor:";
            this.labelVendedor.BackColor = System.Drawing.Color.Transparent;
            // lblNmVendedor
            this.lblNmVendedor.Name = "lblNmVendedor";
            this.lblNmVendedor.Location = new System.Drawing.Point(380, 55);
            this.lblNmVendedor.Size = new System.Drawing.Size(250, 20);
            this.lblNmVendedor.Text = "";
            this.lblNmVendedor.BackColor = System.Drawing.Color.Transparent;
            // lblnfHomolog
            this.lblnfHomolog.Name = "lblnfHomolog";
            this.lblnfHomolog.Location = new System.Drawing.Point(640, 55);
            this.lblnfHomolog.Size = new System.Drawing.Size(150, 20);
            this.lblnfHomolog.Text = "NFC-e em homologação";
            this.lblnfHomolog.BackColor = System.Drawing.Color.Transparent;
            this.lblnfHomolog.Visible = false;
            this.lblnfHomolog.ForeColor = System.Drawing.Color.Red;
            // grvProdutos
            this.grvProdutos.Name = "grvProdutos";
            this.grvProdutos.Location = new System.Drawing.Point(15, 85);
            this.grvProdutos.Size = new System.Drawing.Size(560, 300);
            this.grvProdutos.AllowUserToAddRows = false;
            this.grvProdutos.AllowUserToDeleteRows = false;
            this.grvProdutos.ReadOnly = true;
            this.grvProdutos.MultiSelect = false;
            this.grvProdutos.RowHeadersVisible = false;
            this.grvProdutos.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grvProdutos.TabStop = false;
            this.grvProdutos.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.Item, this.Produto, this.Frete, this.Qtde, this.Unitario, this.Desc, this.Total });
            // Item
            this.Item.HeaderText = "Item";
            this.Item.Name = "Item";
            this.Item.Width = 45;
            // Produto
            this.Produto.HeaderText = "Produto";
            this.Produto.Name = "Produto";
            this.Produto.Width = 230;
            // Frete
            this.Frete.HeaderText = "Frete";
            this.Frete.Name = "Frete";
            this.Frete.Width = 50;
            // Qtde
            this.Qtde.HeaderText = "Qtde";
            this.Qtde.Name = "Qtde";
            this.Qtde.Width = 50;
            // Unitario
            this.Unitario.HeaderText = "Unitário";
            this.Unitario.Name = "Unitario";
            this.Unitario.Width = 60;
            // Desc
            this.Desc.HeaderText = "Desc.";
            this.Desc.Name = "Desc";
            this.Desc.Width = 55;
            // Total
            this.Total.HeaderText = "Total";
            this.Total.Name = "Total";
            this.Total.Width = 65;
            // lblInfoCli
            this.lblInfoCli.Name = "lblInfoCli";
            this.lblInfoCli.Location = new System.Drawing.Point(15, 390);
            this.lblInfoCli.Size = new System.Drawing.Size(560, 20);
            this.lblInfoCli.Text = "";
            this.lblInfoCli.BackColor = System.Drawing.Color.Transparent;
            // lblInfoConv
            this.lblInfoConv.Name = "lblInfoConv";
            this.lblInfoConv.Location = new System.Drawing.Point(15, 410);
            this.lblInfoConv.Size = new System.Drawing.Size(560, 20);
            this.lblInfoConv.Text = "";
            this.lblInfoConv.BackColor = System.Drawing.Color.Transparent;
            // lblInfoVdOper
            this.lblInfoVdOper.Name = "lblInfoVdOper";
            this.lblInfoVdOper.Location = new System.Drawing.Point(15, 430);
            this.lblInfoVdOper.Size = new System.Drawing.Size(560, 20);
            this.lblInfoVdOper.Text = "";
            this.lblInfoVdOper.BackColor = System.Drawing.Color.Transparent;
            // txtCdProd
            this.txtCdProd.Name = "txtCdProd";
            this.txtCdProd.Location = new System.Drawing.Point(15, 455);
            this.txtCdProd.Size = new System.Drawing.Size(200, 30);
            this.txtCdProd.Font = new System.Drawing.Font("Dosis", 14F, System.Drawing.FontStyle.Bold);
            this.txtCdProd.TabIndex = 0;
            this.txtCdProd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtCdProd_KeyDown);
            // label2
            this.label2.Name = "label2";
            this.label2.Location = new System.Drawing.Point(220, 440);
            this.label2.Size = new System.Drawing.Size(60, 15);
            this.label2.Text = "Qtde";
            this.label2.BackColor = System.Drawing.Color.Transparent;
            // lblQtdeProd
            this.lblQtdeProd.Name = "lblQtdeProd";
            this.lblQtdeProd.Location = new System.Drawing.Point(220, 458);
            this.lblQtdeProd.Size = new System.Drawing.Size(60, 22);
            this.lblQtdeProd.Text = "1";
            this.lblQtdeProd.BackColor = System.Drawing.Color.Transparent;
            // label1
            this.label1.Name = "label1";
            this.label1.Location = new System.Drawing.Point(285, 440);
            this.label1.Size = new System.Drawing.Size(290, 15);
            this.label1.Text = "Preço / Desc. / Total";
            this.label1.BackColor = System.Drawing.Color.Transparent;
            // lblPrecoProd
            this.lblPrecoProd.Name = "lblPrecoProd";
            this.lblPrecoProd.Location = new System.Drawing.Point(285, 458);
            this.lblPrecoProd.Size = new System.Drawing.Size(90, 22);
            this.lblPrecoProd.Text = "";
            this.lblPrecoProd.BackColor = System.Drawing.Color.Transparent;
            // lblDescProd
            this.lblDescProd.Name = "lblDescProd";
            this.lblDescProd.Location = new System.Drawing.Point(380, 458);
            this.lblDescProd.Size = new System.Drawing.Size(90, 22);
            this.lblDescProd.Text = "";
            this.lblDescProd.BackColor = System.Drawing.Color.Transparent;
            // lblTotProd
            this.lblTotProd.Name = "lblTotProd";
            this.lblTotProd.Location = new System.Drawing.Point(475, 458);
            this.lblTotProd.Size = new System.Drawing.Size(100, 22);
            this.lblTotProd.Text = "";
            this.lblTotProd.BackColor = System.Drawing.Color.Transparent;
            // lblDsProd
            this.lblDsProd.Name = "lblDsProd";
            this.lblDsProd.Location = new System.Drawing.Point(15, 492);
            this.lblDsProd.Size = new System.Drawing.Size(560, 24);
            this.lblDsProd.Text = "";
            this.lblDsProd.BackColor = System.Drawing.Color.Transparent;
            // lblItem
            this.lblItem.Name = "lblItem";
            this.lblItem.Location = new System.Drawing.Point(585, 85);
            this.lblItem.Size = new System.Drawing.Size(100, 20);
            this.lblItem.Text = "Itens:";
            this.lblItem.BackColor = System.Drawing.Color.Transparent;
            // lblTotQtdeItens
            this.lblTotQtdeItens.Name = "lblTotQtdeItens";
            this.lblTotQtdeItens.Location = new System.Drawing.Point(690, 85);
            this.lblTotQtdeItens.Size = new System.Drawing.Size(95, 20);
            this.lblTotQtdeItens.Text = "";
            this.lblTotQtdeItens.BackColor = System.Drawing.Color.Transparent;
            // lblProd
            this.lblProd.Name = "lblProd";
            this.lblProd.Location = new System.Drawing.Point(585, 110);
            this.lblProd.Size = new System.Drawing.Size(100, 20);
            this.lblProd.Text = "Quantidade:";
            this.lblProd.BackColor = System.Drawing.Color.Transparent;
            // lblTotQtdeProd
            this.lblTotQtdeProd.Name = "lblTotQtdeProd";
            this.lblTotQtdeProd.Location = new System.Drawing.Point(690, 110);
            this.lblTotQtdeProd.Size = new System.Drawing.Size(95, 20);
            this.lblTotQtdeProd.Text = "";
            this.lblTotQtdeProd.BackColor = System.Drawing.Color.Transparent;
            // lblDescontoTotal
            this.lblDescontoTotal.Name = "lblDescontoTotal";
            this.lblDescontoTotal.Location = new System.Drawing.Point(585, 135);
            this.lblDescontoTotal.Size = new System.Drawing.Size(100, 20);
            this.lblDescontoTotal.Text = "Descontos:";
            this.lblDescontoTotal.BackColor = System.Drawing.Color.Transparent;
            // lblValorTotalDescontos
            this.lblValorTotalDescontos.Name = "lblValorTotalDescontos";
            this.lblValorTotalDescontos.Location = new System.Drawing.Point(690, 135);
            this.lblValorTotalDescontos.Size = new System.Drawing.Size(95, 20);
            this.lblValorTotalDescontos.Text = "";
            this.lblValorTotalDescontos.BackColor = System.Drawing.Color.Transparent;
            // lblSubTotal
            this.lblSubTotal.Name = "lblSubTotal";
            this.lblSubTotal.Location = new System.Drawing.Point(585, 165);
            this.lblSubTotal.Size = new System.Drawing.Size(200, 20);
            this.lblSubTotal.Text = "TOTAL DA VENDA";
            this.lblSubTotal.BackColor = System.Drawing.Color.Transparent;
            // lblTotVenda
            this.lblTotVenda.Name = "lblTotVenda";
            this.lblTotVenda.Location = new System.Drawing.Point(585, 185);
            this.lblTotVenda.Size = new System.Drawing.Size(200, 40);
            this.lblTotVenda.Text = "";
            this.lblTotVenda.BackColor = System.Drawing.Color.Transparent;
            this.lblTotVenda.Font = new System.Drawing.Font("Dosis", 14F, System.Drawing.FontStyle.Bold);
            // lblDescAplicado
            this.lblDescAplicado.Name = "lblDescAplicado";
            this.lblDescAplicado.Location = new System.Drawing.Point(585, 230);
            this.lblDescAplicado.Size = new System.Drawing.Size(200, 20);
            this.lblDescAplicado.Text = "";
            this.lblDescAplicado.BackColor = System.Drawing.Color.Transparent;
            this.lblDescAplicado.Visible = false;
            // lblAtalhoPromoCode
            this.lblAtalhoPromoCode.Name = "lblAtalhoPromoCode";
            this.lblAtalhoPromoCode.Location = new System.Drawing.Point(585, 250);
            this.lblAtalhoPromoCode.Size = new System.Drawing.Size(200, 20);
            this.lblAtalhoPromoCode.Text = "Promo code (Ctrl+X)";
            this.lblAtalhoPromoCode.BackColor = System.Drawing.Color.Transparent;
            this.lblAtalhoPromoCode.Visible = false;
            // lblVoucherBeltaroPromo
            this.lblVoucherBeltaroPromo.Name = "lblVoucherBeltaroPromo";
            this.lblVoucherBeltaroPromo.Location = new System.Drawing.Point(585, 270);
            this.lblVoucherBeltaroPromo.Size = new System.Drawing.Size(200, 20);
            this.lblVoucherBeltaroPromo.Text = "";
            this.lblVoucherBeltaroPromo.BackColor = System.Drawing.Color.Transparent;
            this.lblVoucherBeltaroPromo.Visible = false;
            // lblPropz
            this.lblPropz.Name = "lblPropz";
            this.lblPropz.Location = new System.Drawing.Point(585, 290);
            this.lblPropz.Size = new System.Drawing.Size(200, 20);
            this.lblPropz.Text = "Desconto Propz (Shift+F8)";
            this.lblPropz.BackColor = System.Drawing.Color.Transparent;
            this.lblPropz.Visible = false;
            // lblModoContg
            this.lblModoContg.Name = "lblModoContg";
            this.lblModoContg.Location = new System.Drawing.Point(585, 310);
            this.lblModoContg.Size = new System.Drawing.Size(200, 20);
            this.lblModoContg.Text = "MODO CONTINGÊNCIA";
            this.lblModoContg.BackColor = System.Drawing.Color.Transparent;
            this.lblModoContg.Visible = false;
            this.lblModoContg.ForeColor = System.Drawing.Color.Red;
            // lblInfSangria
            this.lblInfSangria.Name = "lblInfSangria";
            this.lblInfSangria.Location = new System.Drawing.Point(585, 330);
            this.lblInfSangria.Size = new System.Drawing.Size(200, 20);
            this.lblInfSangria.Text = "Realize a sangria do caixa";
            this.lblInfSangria.BackColor = System.Drawing.Color.Transparent;
            this.lblInfSangria.Visible = false;
            this.lblInfSangria.ForeColor = System.Drawing.Color.Red;
            // lblFechaCaixa
            this.lblFechaCaixa.Name = "lblFechaCaixa";
            this.lblFechaCaixa.Location = new System.Drawing.Point(585, 350);
            this.lblFechaCaixa.Size = new System.Drawing.Size(200, 20);
            this.lblFechaCaixa.Text = "Horário de fechamento do caixa";
            this.lblFechaCaixa.BackColor = System.Drawing.Color.Transparent;
            this.lblFechaCaixa.Visible = false;
            this.lblFechaCaixa.ForeColor = System.Drawing.Color.Red;
            // lblCuponsPendentes
            this.lblCuponsPendentes.Name = "lblCuponsPendentes";
            this.lblCuponsPendentes.Location = new System.Drawing.Point(585, 370);
            this.lblCuponsPendentes.Size = new System.Drawing.Size(200, 20);
            this.lblCuponsPendentes.Text = "";
            this.lblCuponsPendentes.BackColor = System.Drawing.Color.Transparent;
            this.lblCuponsPendentes.Visible = false;
            // pnlBaseMsg
            this.pnlBaseMsg.Name = "pnlBaseMsg";
            this.pnlBaseMsg.Location = new System.Drawing.Point(585, 395);
            this.pnlBaseMsg.Size = new System.Drawing.Size(200, 130);
            this.pnlBaseMsg.Visible = false;
            // lblObs
            this.lblObs.Name = "lblObs";
            this.lblObs.Location = new System.Drawing.Point(5, 5);
            this.lblObs.Size = new System.Drawing.Size(190, 18);
            this.lblObs.Text = "Observação";
            this.lblObs.BackColor = System.Drawing.Color.Transparent;
            // txtObs
            this.txtObs.Name = "txtObs";
            this.txtObs.Location = new System.Drawing.Point(5, 25);
            this.txtObs.Size = new System.Drawing.Size(190, 100);
            this.txtObs.Multiline = true;
            this.txtObs.ReadOnly = true;
            this.txtObs.TabStop = false;
            // linkLabel1
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Location = new System.Drawing.Point(585, 530);
            this.linkLabel1.Size = new System.Drawing.Size(200, 20);
            this.linkLabel1.Text = "F1 - Atalhos";
            this.linkLabel1.TabStop = false;
            // fechamentocaixa
            this.fechamentocaixa.Interval = 500;
            this.fechamentocaixa.Tick += new System.EventHandler(this.fechamentocaixa_Tick);
            // frmVendas
            this.pnlBaseMsg.Controls.Add(this.lblObs);
            this.pnlBaseMsg.Controls.Add(this.txtObs);
            this.pnlPrincipal.Controls.Add(this.labelVenda);
            this.pnlPrincipal.Controls.Add(this.lblNrVenda);
            this.pnlPrincipal.Controls.Add(this.lblCaixa);
            this.pnlPrincipal.Controls.Add(this.lblDataMov);
            this.pnlPrincipal.Controls.Add(this.labelModeloImp);
            this.pnlPrincipal.Controls.Add(this.lblModeloImp);
            this.pnlPrincipal.Controls.Add(this.labelOperador);
            this.pnlPrincipal.Controls.Add(this.lblNmOperador);
            this.pnlPrincipal.Controls.Add(this.labelVendedor);
            this.pnlPrincipal.Controls.Add(this.lblNmVendedor);
            this.pnlPrincipal.Controls.Add(this.lblnfHomolog);
            this.pnlPrincipal.Controls.Add(this.grvProdutos);
            this.pnlPrincipal.Controls.Add(this.lblInfoCli);
            this.pnlPrincipal.Controls.Add(this.lblInfoConv);
            this.pnlPrincipal.Controls.Add(this.lblInfoVdOper);
            this.pnlPrincipal.Controls.Add(this.txtCdProd);
            this.pnlPrincipal.Controls.Add(this.label2);
            this.pnlPrincipal.Controls.Add(this.lblQtdeProd);
            this.pnlPrincipal.Controls.Add(this.label1);
            this.pnlPrincipal.Controls.Add(this.lblPrecoProd);
            this.pnlPrincipal.Controls.Add(this.lblDescProd);
            this.pnlPrincipal.Controls.Add(this.lblTotProd);
            this.pnlPrincipal.Controls.Add(this.lblDsProd);
            this.pnlPrincipal.Controls.Add(this.lblItem);
            this.pnlPrincipal.Controls.Add(this.lblTotQtdeItens);
            this.pnlPrincipal.Controls.Add(this.lblProd);
            this.pnlPrincipal.Controls.Add(this.lblTotQtdeProd);
            this.pnlPrincipal.Controls.Add(this.lblDescontoTotal);
            this.pnlPrincipal.Controls.Add(this.lblValorTotalDescontos);
            this.pnlPrincipal.Controls.Add(this.lblSubTotal);
            this.pnlPrincipal.Controls.Add(this.lblTotVenda);
            this.pnlPrincipal.Controls.Add(this.lblDescAplicado);
            this.pnlPrincipal.Controls.Add(this.lblAtalhoPromoCode);
            this.pnlPrincipal.Controls.Add(this.lblVoucherBeltaroPromo);
            this.pnlPrincipal.Controls.Add(this.lblPropz);
            this.pnlPrincipal.Controls.Add(this.lblModoContg);
            this.pnlPrincipal.Controls.Add(this.lblInfSangria);
            this.pnlPrincipal.Controls.Add(this.lblFechaCaixa);
            this.pnlPrincipal.Controls.Add(this.lblCuponsPendentes);
            this.pnlPrincipal.Controls.Add(this.pnlBaseMsg);
            this.pnlPrincipal.Controls.Add(this.linkLabel1);
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Name = "frmVendas";
            this.picPrincipal.SendToBack();
            this.KeyPreview = true;
            this.Load += new System.EventHandler(this.frmVendas_Load);
            this.Activated += new System.EventHandler(this.frmVendas_Activated);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmVendas_KeyDown);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
