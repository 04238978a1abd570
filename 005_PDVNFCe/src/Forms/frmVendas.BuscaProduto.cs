/*
 * Looks up the product typed or scanned into txtCdProd, checks it against the current sale, prices
 * it and records it as a sale item, with all of the work in BuscaDadosProduto. The method runs a
 * fixed sequence of steps. It resolves the product row, makes sure a sale is open and its
 * integration fields are stored, and fetches the prices and discounts for that sale. It then runs
 * stock, unit and price checks, builds a PDV_VD_IT through the shared objVenda, registers it and
 * applies sale-wide discounts. It reads and writes form-level state such as DadosVendaAtual,
 * lblQtdeProd, intcdit, dblPercDescPDV and the integration objects, and it also writes static
 * state on Program and Venda. Any failed check shows a message, clears txtCdProd and returns
 * early; the finally block still runs on those paths.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.Services.Description;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using WelteTec;
using PDVNFCe.PersistenciaDB;
using PDVNFCe.Basicos;
using PDVNFCe.Lote;

namespace PDVNFCe.Forms
{
    public partial class frmVendas : PDVNFCe.Forms.frmModelo
    {

        /// <summary>
        /// Handles one product entry from start to finish. Each rejection returns before
        /// RegistraProduto, so no item is written for it. The kit path ends after
        /// RegistraProdutosKit. On success the grid is refreshed and the input fields are cleared
        /// for the next scan.
        /// </summary>
        private async void BuscaDadosProduto()
        {
            DataSet dsProd = new DataSet();
            DataSet dsDadosProd = new DataSet();
            Funcionario objFunc = new Funcionario(Objetos.clsObjetos.CN);
            Venda objVenda = new Venda(Objetos.clsObjetos.CN);
            PersistenciaDB.Produtos.Produto objProd = new PersistenciaDB.Produtos.Produto(Objetos.clsObjetos.CN);
            ClassesBD.EST_PROD_DESCONTO_TEMP descontoTemp = null;
            // Reset here and filled again by consultDescTemp further on, so the list only holds
            // the temporary discount rows read during this entry.
            this.consTemp = new List<ClassesBD.EST_PROD_DESCONTO_TEMP>();

            // Recovered lots from an earlier product must not carry over into this one.
            Program.LotesRecuperados = new List<PDVNFCe.Lote.LoteProdutoPDV>();

            this.pnlBaseMsg.Visible = false;
            this.txtObs.Visible = false;
            this.lblObs.Visible = false;

            //somente para registrar o valor original, sem descto, para guardar no item da venda sem o desconto
            double dblVlrDescOferta = 0;

            try
            {
                // Sales that came from tele-sales are blocked only while
                // BLOQUEAR_INCLUSAO_PRODUTOS_PDV_PEDIDO_TELEVENDAS is set; otherwise they go on
                // like any other sale.
                if (booVdTelevendas || Objetos.clsObjetos.booPDVTelevendas)
                {
                    if (Objetos.clsParametros.BLOQUEAR_INCLUSAO_PRODUTOS_PDV_PEDIDO_TELEVENDAS)
                    {
                        clsFuncoes.Advertencia("Venda de origem do Tele Vendas, não é possível adicionar novos produtos.\nPor gentileza cancele e realize um novo pedido na origem!");
                        return;
                    }
                }

                // A configured default seller takes precedence over whichever seller is currently
                // selected, and the label shows that seller's name.
                long cdVendDefault = CD_VEND_DEFAULT;
                if (cdVendDefault > 0)
                {
                    lngCdVend = cdVendDefault;
                    lblNmVendedor.Text = objFunc.GetNomeFuncionario(lngCdVend);
                    lblNmVendedor.Refresh();
                }

                // The seller and branch are set on Reshop before it is bound to objVenda below, so
                // the bound object already carries them.
                Reshop.CodVendedor = lngCdVend.ToString();
                Reshop.NrLoja = Objetos.clsObjetos.intCdFilial.ToString();

                // Binds the form's integration objects to this objVenda instance. They are bound
                // again after the item is registered, before AplicaDescontosVenda runs.
                objVenda.SetBemMaisFidelidade(ref this.BemMaisFidelidade);
                objVenda.SetApiCresceVendas(ref this.ApiCresceVendas);
                objVenda.SetApiPropz(ref this.ApiPropz);
                objVenda.SetApiReShop(ref this.Reshop);

                int intLiberaVdConv = 1;
                int intPercDescFixo = 0;
                int intTpDesc = 0;
                int codTblDesc = 0;
                double dblPercDescProd = 0;
                string dblPesoBalanca = string.Empty;
                long lngCodigoProd = 0;
                string lngCodBarra = string.Empty;
                bool booProdPreVenc = false;
                long lngCodLote = 0;
                // A scale barcode must be 13 characters, start with "2" and have USA_BALANCA
                // enabled. Any other input goes through the normal product lookup.
                bool booProdBalanca = txtCdProd.Text.Length == 13 && txtCdProd.Text.Left(1) == "2" && USA_BALANCA;
				bool AberturaVendaDiretoPDV = false;

                if (booProdBalanca)
                {
                    if (!CALCULO_VENDA_PROD_POR_PESO_OU_QTDE)
                    {
                        // Builds a comma-decimal string from fixed positions. For "2000010015005",
                        // Substring(7,2) is "01" and Substring(9,3) is "500", giving "01,500".
                        // Only this branch also copies the value into the quantity label.
                        dblPesoBalanca = txtCdProd.Text.Substring(7, 2) + "," + txtCdProd.Text.Substring(9, 3);
                        lblQtdeProd.Text = dblPesoBalanca;
                    }
                    else
                    {
                        // Uses the other digit split, 3 then 2. The same code "2000010015005"
                        // gives "015,00", and the quantity label is left unchanged.
                        dblPesoBalanca = txtCdProd.Text.Substring(7, 3) + "," + txtCdProd.Text.Substring(10, 2);
                    }
                }

                // The printer check comes before any database work. When it fails, the input is
                // cleared without a message.
                if (!ECNFs.clsImpSoftwareBasico.VerificaImpressoraAtiva())
                {
                    txtCdProd.Text = string.Empty;
                    this.Enabled = true;
                    txtCdProd.Focus();
                    return;
                }

                // BuscaProduto fills dsProd. From here on only the first row of its first table is
                // used, as the product row dRowProd.
                if (!objProd.BuscaProduto(ref dsProd, txtCdProd.Text, booProdBalanca, dblPesoBalanca.ToDouble()))
                {
                    clsFuncoes.Critica("Produto não encontrado, efetue o diagnóstico na tela principal no menu utilitários/diagnóstico do produto");
                    txtCdProd.Text = string.Empty;
                    this.Enabled = true;
                    txtCdProd.Focus();
                    return;
                }

                // Products flagged flag_direto_pdv = 1 are never registered at the terminal.
                if (dsProd.Tables[0].Rows[0]["flag_direto_pdv"].ToInt32() == 1)
                {
                    clsFuncoes.Critica("Este produto não pode ser registrado diretamente no PDV.\nSolicite ao cliente que se dirija ao balcão.");
                    txtCdProd.Text = string.Empty;
                    txtCdProd.Focus();
                    return;
                }

                // Inactive products (sts_prod = 1) pass only when AutorizacaoUsuarios grants
                // PermitirVendaProdutoInativo to the current user.
                if (dsProd.Tables[0].Rows[0]["sts_prod"].ToInt32() == 1)
                {
                    if (!objUsu.AutorizacaoUsuarios(MovimentoCaixa.lngCdUsu, Objetos.enumOutrosProcedimentos.PermitirVendaProdutoInativo, true, true, false))
                    {
                        this.Enabled = true;
                        clsFuncoes.Critica("Este produto não pode ser registrado no PDV sem autorização,seu cadastro encontra-se inativo.");
                        txtCdProd.Text = string.Empty;
                        txtCdProd.Focus();
                        return;
                    }
                }

                // Pre-expired products are accepted only with a quantity of exactly 1. They are
                // then looked up by the typed barcode and the lot from the product row, with
                // lngCodigoProd left at 0. Every other product is looked up by cd_prod with an
                // empty barcode.
                if (dsProd.Tables[0].Rows[0]["flag_pre_vencidos"].ToInt32() == 1)
                {
                    if (lblQtdeProd.Text.ToDouble() == 1)
                    {
                        if (dsProd.Tables[0].Rows[0]["flag_pre_vencidos"].ToInt32() == 1)
                        {
                            booProdPreVenc = true;
                            lngCodLote = dsProd.Tables[0].Rows[0]["cd_lote"].ToLong();
                            lngCodBarra = this.txtCdProd.Text;
                            lngCodigoProd = 0;
                        }                        
                        else
                        {
                            booProdPreVenc = false;
                            lngCodLote = 0;
                            lngCodigoProd = dsProd.Tables[0].Rows[0]["cd_prod"].ToLong();
                            lngCodBarra = string.Empty;
                        }
                    }
                    else
                    {
                        clsFuncoes.Critica("Este produto não pode ser registrado com quantidade superior a 1.");
                        txtCdProd.Text = string.Empty;
                        txtCdProd.Focus();
                        return;
                    }
                }
                else
                {
                    lngCodigoProd = dsProd.Tables[0].Rows[0]["cd_prod"].ToLong();
                    lngCodBarra = string.Empty;
                }

                // A new PDV_VD is created when no cached sale matches Venda.lngCdVd or its cd_vd
                // is 0. AberturaVendaDiretoPDV records this so it can be passed to
                // AplicaDescontosVenda at the end.
                if (!(this.DadosVendaAtual != null && this.DadosVendaAtual.cd_vd == Venda.lngCdVd) || this.DadosVendaAtual.cd_vd == 0)
                {
                    this.DadosVendaAtual = new ClassesBD.PDV_VD();
					AberturaVendaDiretoPDV = true;
				}

                // getVendaAtual fills DadosVendaAtual from the current sale, so the checks that
                // follow read stored values.
                objVenda.getVendaAtual(ref DadosVendaAtual);

                // When no sale is open, a new one is opened with this terminal's company, branch,
                // till and payment form. A record that already holds a card number is reused
                // rather than replaced, so the card it carries stays on the new sale.
                if (!objVenda.VendaAberta())
                {
					if (DadosVendaAtual.nr_cartao_marka == null)
					{
						this.DadosVendaAtual = new ClassesBD.PDV_VD();

					}					
                    this.DadosVendaAtual.cd_emp = Objetos.clsObjetos.intCdEmp;
                    this.DadosVendaAtual.cd_filial = Objetos.clsObjetos.intCdFilial;
                    this.DadosVendaAtual.cd_cx = Objetos.clsObjetos.intNrCaixa;
                    this.DadosVendaAtual.cd_frm_pgto = intCdFormaPgto;
                    
                    objVenda.DadosVenda = this.DadosVendaAtual;
                    if (!objVenda.AbreVenda(this, false))
                    {
                        clsFuncoes.Critica("Não foi possível abrir venda.");
                        txtCdProd.Text = string.Empty;
                        this.Enabled = true;
                        txtCdProd.Focus();
                        return;
                    }
                }


				// With the bonus integration on, sales from tele-sales that were integrated with
				// it cannot change. Any other sale has crm_bonus_oriundo_orc cleared and stored
				// before the item goes on.
				if (HABILITA_CRM_BONUS)
				{
					if (VerificaSeOriundoTeleVendaEIntegracaoCrmBonus())
					{
						clsFuncoes.Advertencia("Não é possível inserir/remover produtos oriundos do tele-vendas, integrados com CRM-BÔNUS!\r\nCaso necessário, retorne ao Televendas Pedidos, altere o pedido e siga novamente com o processo, ou gere um novo pedido.");
						return;
					}
                    this.DadosVendaAtual.crm_bonus_oriundo_orc = 0;
                    if (!AtualizarDadosVendaCrmBonus(this.DadosVendaAtual))
                    {
                        clsFuncoes.Critica("Não foi possível alterar venda CRM-BÔNUS.\nFalha na base de dados.");
                        return;
                    }
				}

				// The Beltaro platform id is generated once per sale. It is written only while it is
				// still empty, so later items keep the same id.
				if (HABILITA_PLATAFORMA_BELTARO && !booVdTelevendas)
				{
					// An empty check, so only the first item generates and stores the GUID.
					if (String.IsNullOrEmpty(this.DadosVendaAtual.uid_plataforma_beltaro))
					{
                        // registra que a venda é proveniente do PDV via app_lojas
                        string transacaoId = System.Guid.NewGuid().ToString();

                        this.DadosVendaAtual.uid_plataforma_beltaro = transacaoId;
                        if (!AtualizarDadosVendaPlataformaBeltaro(this.DadosVendaAtual))
                        {
                            clsFuncoes.Critica("Não foi possível alterar venda PLATAFORMA BELTARO.\nFalha na base de dados.");
                            return;
                        }
					}
				}

                // Fills in the payment form only when the sale has none and a form was chosen on
                // screen, then stores the change.
                if (DadosVendaAtual.cd_frm_pgto.ToInt32() == 0 && intCdFormaPgto > 0)
                {
                    this.DadosVendaAtual.cd_frm_pgto = intCdFormaPgto;
                    if (!AtualizarDadosVendaFormaPagamento(this.DadosVendaAtual))
                    {
                        clsFuncoes.Critica("Não foi possível alterar venda.Falha na base de dados.");
                        return;
                    }
                }
				//chamar a tela de informar o cpf Telefone na primeira venda
				if (TP_INTEGRACAO_FIDEL == PDVNFCe.Objetos.enumTpIntegracaoFidel.NetPoints)
				{
					// For NetPoints, the CPF/phone dialog opens only while the sale has no card number,
					// which in practice means the first item. The answer (a blank one too) is saved on
					// the sale as its card number and CPF, so the dialog does not open again, and marks
					// the sale as a loyalty sale.
					if (this.DadosVendaAtual.nr_cartao_marka==null)
                    {
						frmCpfNetPoints frmNetPoints = new frmCpfNetPoints(ref this.DadosVendaAtual, "");
						frmNetPoints.ShowDialog(this);
						frmNetPoints = null;
						if (this.DadosVendaAtual.nr_cartao_marka != null)
						{
							this.DadosVendaAtual.cgc_cpf = this.DadosVendaAtual.nr_cartao_marka;
							booVdFidelidade = true;
							if (!GravaDadosVendaAtual(this.DadosVendaAtual))
							{
								clsFuncoes.Critica("Não foi possível alterar venda.Falha na base de dados.");
								return;
							}
						}
					}
            }

                // Declared here because the product row is needed both inside the optional popup
                // block and after it.
                DataRow dRowProd;
               
                //inicio da integração com dermaClub
                    if (Program.ValidaFilialDermaCLub)
                    {
                        // Returns null when the product has no data for this program. The popup is
                        // shown only when data exists and MOSTRAR_INFORMACOES_PRODUTO_PBM is set.
                        DataSet produtosDermaClub = ValidarProdutoInseridoDermaClub(dsProd.Tables[0].Rows[0]["cd_prod"].ToLong());
                        if (produtosDermaClub != null)
                        {
                            if (PDVNFCe.Objetos.clsParametros.MOSTRAR_INFORMACOES_PRODUTO_PBM)
                            {
                                if (Program.ProdutosEnviadosDermaClub)
                                {
                                  // When products were already sent earlier, this flag is raised
                                  // so that finishing the sale needs the connection to be made
                                  // again.
                                  Program.ProdutosEnviadosDermaClubFinalizarVenda = true;
                                        clsFuncoes.Advertencia("ATENÇÃO:\n Você está inserido um novo produto DermaClub, será necessário REFAZER A CONEXÃO\n Utilizando Shift + F7");
                               
                                }                                
                                    dRowProd = dsProd.Tables[0].Rows[0];
                                    frmPopupPBM fPopupPbM = new frmPopupPBM(dRowProd["cd_prod"].ToLong(), dRowProd["ds_prod"].ToString(), produtosDermaClub);
                                    fPopupPbM.ShowDialog();

                                }
                            }
                        }
                //fim da integração com dermaClub

                intcdit = 0;
                // From here dRowProd always holds the product row from BuscaProduto. dRowDadosProd
                // will hold the sale-specific price row.
                dRowProd = dsProd.Tables[0].Rows[0];

                // Set to 1 only when Propz is enabled and the customer either gave a phone number
                // or has a CPF on the API object. BuscaDadosProduto can then return the
                // identified-customer discounts.
                int in_usa_desconto_propz_ident = 0;

                if (Objetos.clsParametros.PROPZ_HABILITADO)
                {
                    if(Venda.clienteInformouTelCRM == 1 || !string.IsNullOrEmpty(ApiPropz.sCgcCpf))
                    {
                        in_usa_desconto_propz_ident = 1;
                    }
                }

                // Prices and discounts depend on the sale's agreement, card, client, the entered
                // quantity and the payment form, so each entry queries them again.
                if (!objProd.BuscaDadosProduto(ref dsDadosProd, lngCodigoProd, lngCodBarra, DadosVendaAtual.cd_conv, DadosVendaAtual.nr_cartao_marka,DadosVendaAtual.cd_cli, lblQtdeProd.Text.ToDouble(), intCdFormaPgto, in_usa_desconto_propz_ident))
                {
                    clsFuncoes.Critica("Produto não encontrado, efetue o diagnóstico na tela principal no menu utilitários/diagnóstico do produto");
                    txtCdProd.Text = string.Empty;
                    this.Enabled = true;
                    txtCdProd.Focus();
                    return;
                }

                DataRow dRowDadosProd = dsDadosProd.Tables[0].Rows[0];

                Objetos.enumTpProd tipoProduto = (Objetos.enumTpProd)PDVNFCe.Basicos.ExtensionMethods.ToInt32(dRowDadosProd["tp_prod"]);
                // Services and manipulated products skip both the negative-stock check and the lot
                // stock check further down.
                bool tipoProdutoAptoValidacaoEstoqueNegativo = tipoProduto != Objetos.enumTpProd.tpProdServico && tipoProduto != Objetos.enumTpProd.tpProdManipulado;
                
                if (!booProdPreVenc)
                {
                    ClassesBD.PDV_VD_IT DadosItensVenda = new ClassesBD.PDV_VD_IT();

                    // itemTemp is the first temporary discount row with a non-zero item id. Only
                    // when one exists does the code try to merge this entry into an existing sale
                    // item.
                    consTemp = consultDescTemp();

                    ClassesBD.EST_PROD_DESCONTO_TEMP itemTemp = consTemp.Find(it => it.cd_it != 0);

                    if (tipoProdutoAptoValidacaoEstoqueNegativo)
                    {
                        if (!PersistenciaDB.Produtos.Produto.ValidePermissaoDeVendaComEstoqueNegativo(dRowProd["cd_prod"].ToLong(), dRowDadosProd["qtde_estoque"].ToDouble(), dblPesoBalanca.ToDouble(),
                        lblQtdeProd.Text.ToDouble(), dRowProd["ds_prod"].ToString()))
                        {
                            txtCdProd.Text = string.Empty;
                            this.Enabled = true;
                            txtCdProd.Focus();
                            return;
                        }
                    }

                    // A sale with a quote number loads its product families before the family
                    // limits below are checked.
                    if (DadosVendaAtual.nr_orc != 0)
                        CarregaFamiliaProdutosORC();

                    // An item of this product with a supplier-funded discount cannot be changed.
                    // The entry stops without clearing the input.
                    if (validaItemInseridoDescVerba(dRowProd["cd_prod"].ToLong()))
                    {
                        clsFuncoes.Informacao("Existe um item desse produto com desconto de verba aplicado, Não é possível alterá-lo. \nDelete e relacione novamente.");
                        return;
                    }

                    // Family limits are tracked only for products with a positive limit. Each
                    // family is added once, keyed by Codigo, and every entry then adds its
                    // quantity.
                    if (dRowDadosProd["qtde_limite_venda_familia"].ToInt32() > 0)
                    {
                        var familia = new FamiliaProdutoF
                        {
                            Codigo = dRowDadosProd["cd_familia"].ToInt32(),
                            LimiteVendas = dRowDadosProd["qtde_limite_venda_familia"].ToInt32()
                        };

                        if (!frmVendas.VendaProcessor.familiasProduto.Any(fp => fp.Codigo == familia.Codigo))
                        {
                            frmVendas.VendaProcessor.familiasProduto.Add(familia);
                        }


              
				        string valor = lblQtdeProd.Text.ToString();

				        decimal valorDecimal = decimal.Parse(valor);
				        // Convert.ToInt32 on a decimal rounds to the nearest even integer on ties.
				        // A quantity of 1.5 counts as 2 and 2.5 counts as 2.
				        int qtdeBipada = Convert.ToInt32(valorDecimal);

				        VendaProcessor.AdicionarProdutoVenda(
                  dRowProd["cd_prod"].ToInt32(),
                  dRowDadosProd["cd_familia"].ToInt32(),
				  qtdeBipada,
                  dRowDadosProd["ds_familia"].ToString());
                    }

                    if (itemTemp != null)
                    {
                        // The merge needs an existing item for this product in normal status. It
                        // applies either when the item has no PBM authorization and no authorized
                        // PBM quantity, or when the sale's PBM type is DermaClub or Nenhum.
                        if (RetornaProdutoVenda(ref DadosItensVenda, dRowProd["cd_prod"].ToLong()))
                        {
                            if (DadosItensVenda.st_it == PDVNFCe.Objetos.enumStProdVd.stNormal)
                            {
                                if (DadosItensVenda.nr_autorizacao_pbm.ToInt32() == 0 && DadosItensVenda.qt_aut_pbm == 0)
                                {
                                    if (dRowProd["cd_prod"].ToLong() == DadosItensVenda.cd_prod)
                                    {
                                        if (DadosItensVenda.qt_it > 0)
                                        {
                                            this.dblqtdeprod = DadosItensVenda.qt_it.ToDouble();
                                        }
                                        // The new quantity is the stored item quantity plus the
                                        // entered one: an item with 2 plus an entry of 1 gives 3.
                                        // intcdit then makes the later registration target that
                                        // same item.
                                        dblqtdeprod = dblqtdeprod + lblQtdeProd.Text.ToDouble();
                                        if (objVenda.AtualizarQtdeItemVenda(ref DadosItensVenda))
                                        {
                                            lblQtdeProd.Text = dblqtdeprod.ToString();
                                            intcdit = DadosItensVenda.cd_it;
                                            // The field is reset only after a successful update,
                                            // so a failed update leaves the summed value in
                                            // dblqtdeprod.
                                            dblqtdeprod = 0;
                                        }
                                    }
                                }
                                else if (DadosVendaAtual.tipo_pbm == Objetos.enumTpConv.DermaClub || DadosVendaAtual.tipo_pbm == Objetos.enumTpConv.Nenhum)
                                {
                                    if (dRowProd["cd_prod"].ToLong() == DadosItensVenda.cd_prod)
                                    {
                                        if (DadosItensVenda.qt_it > 0)
                                        {
                                            this.dblqtdeprod = DadosItensVenda.qt_it.ToDouble();
                                        }
                                        dblqtdeprod = dblqtdeprod + lblQtdeProd.Text.ToDouble();
                                        if (objVenda.AtualizarQtdeItemVenda(ref DadosItensVenda))
                                        {
                                            lblQtdeProd.Text = dblqtdeprod.ToString();
                                            intcdit = DadosItensVenda.cd_it;
                                            dblqtdeprod = 0;
                                        }
                                    }
                                }
                            }
                        }
                    }                  
                }

                // Empty product, branch and company columns in the price row mean the product has
                // no data for this branch, and it is treated as not found.
                if (string.IsNullOrEmpty(dRowDadosProd["cd_prod"].ToString()) && string.IsNullOrEmpty(dRowDadosProd["cd_filial"].ToString()) && string.IsNullOrEmpty(dRowDadosProd["cd_emp"].ToString()))
                {
                    clsFuncoes.Critica("Produto não encontrado, efetue o diagnóstico na tela principal no menu utilitários/diagnóstico do produto");
                    txtCdProd.Text = string.Empty;
                    this.Enabled = true;
                    txtCdProd.Focus();
                    return;
                }

                long codigoProdutoLancado = dRowDadosProd["cd_prod"].ToLong();

                //percentual de desconto fixo vindo da função P_BUSCA_PROD
                if (dRowProd["perc_desc_fix"] != null)
                {
                    intPercDescFixo = dRowProd["perc_desc_fix"].ToInt32();
                }

                // intLiberaVdConv stays at 1 unless the column holds a number.
                if (dRowDadosProd["libera_vd_conv"].IsNumeric())
                {
                    intLiberaVdConv = dRowDadosProd["libera_vd_conv"].ToInt32();
                }

                // preço da realidade
                double dblVlrOferta = dRowDadosProd["vlr_oferta"].ToDouble();
                double dblVlrTabela = dRowDadosProd["vlr_tabela"].ToDouble();
                bool booVerbaDesc = dRowDadosProd["flag_verba_descon"].ToBool();

                // A percentage discount is read only when there is no offer price or the
                // supplier-funded flag is set. With TP_DESC_MIN_OU_MAX = 0 it takes perc_desc.
                // Otherwise it takes maior_perc_desc and falls back to perc_desc when that is 0.
                if ((dblVlrOferta == 0) | booVerbaDesc)
                {
                    if (TP_DESC_MIN_OU_MAX == 0)
                    {
                        dblPercDescProd = dRowDadosProd["perc_desc"].ToDouble();
                    }
                    else
                    {
                        dblPercDescProd = dRowDadosProd["maior_perc_desc"].ToDouble();
                        if (dblPercDescProd == 0)
                        {
                            dblPercDescProd = dRowDadosProd["perc_desc"].ToDouble();
                            dblPercDescProd = dRowDadosProd["perc_desc"].ToDouble();
                        }
                        else
                        {
                            dblPercDescProd = dRowDadosProd["maior_perc_desc"].ToDouble();
                        }
                    }
                }

                // A negative percentage from the database is logged and treated as no discount.
                if (dblPercDescProd < 0)
                {
                    clsFuncoes.LogSistema("Desconto não aplicado devido a taxa de desconto esta com o valor negativo na função P_EST_PROD_DESCONTO.");
                    dblPercDescProd = 0;
                }

                // The discount type and discount table go unchanged to AtualizaDescontoDoItem.
                intTpDesc = dRowDadosProd["tp_desconto"].ToInt32();
                codTblDesc = dRowDadosProd["cd_tbl_desc"].ToInt32();

                double dblPrecoUnit;
                // An offer price wins over the table price. The gap is kept as dblVlrDescOferta:
                // table 20.00 and offer 17.50 give 2.50.
                if (dblVlrOferta > 0)
                {
                    dblPrecoUnit = dblVlrOferta;
                    dblVlrDescOferta = dblVlrTabela - dblVlrOferta;
                }
                else
                {
                    dblPrecoUnit = dblVlrTabela;
                }

                double dblQtdePontoFidel = dRowDadosProd["qtde_ponto_fidel"].ToDouble();

                if (booProdPreVenc)
                {
                    if (tipoProdutoAptoValidacaoEstoqueNegativo)
                    {
                        double qtdeEstoquePreVencido = EstoquePreVencido(dRowProd["cd_prod"].ToLong(), lngCodLote);
                        // The lot must cover the scale quantity, the entered quantity and what is
                        // already in open sales for this product. With a lot stock of 3, an entry
                        // of 1 and 3 already in open sales, the entry is refused.
                        if (qtdeEstoquePreVencido < (dblPesoBalanca.ToDouble() + lblQtdeProd.Text.ToDouble() + PersistenciaDB.Produtos.Produto.TotalProdutosEmVendasAbertas(dRowProd["cd_prod"].ToLong())))
                        {
                            clsFuncoes.Advertencia("Estoque do Lote Insuficiente. \nEstoque Lote Atual :" + qtdeEstoquePreVencido.Formatar("N2"));
                            txtCdProd.Text = string.Empty;
                            this.Enabled = true;
                            txtCdProd.Focus();
                            return;
                        }
                    }  
                }

                //kit - ajuste para venda com cartão fidelidade
                if (dRowProd["flag_prod_kit"].ToInt32() == 1)
                {
                    if (this.Reshop != null)
                    {
                        // Marks Reshop as a PBM sale when the sale's PBM type is anything other
                        // than Interno or Nenhum.
                        if (this.DadosVendaAtual.tipo_pbm != Objetos.enumTpConv.Interno && this.DadosVendaAtual.tipo_pbm != Objetos.enumTpConv.Nenhum)
                        {
                            this.Reshop.SePBM = true;
                        }
                    }

                    //atualiza reshoper
                    if (!RegistraProdutosKit(dRowProd["cd_prod"].ToLong(), lngCdVend, lblQtdeProd.Text.ToDouble(), intLiberaVdConv, "0",0,0))
                    {
                        VerificaVendaEmAndamento();
                        this.Enabled = true;
                        return;
                    }

                    MostraProdutos();
                    this.Enabled = true;
                    return;
                }

                lblDsProd.Text = dRowProd["ds_usual"].ToString();

                // A quantity with a fractional part, such as 1.5 (greater than its floor, 1), is
                // only allowed when the product's tp_un flag is true.
                if (lblQtdeProd.Text.ToDouble() > Math.Floor(lblQtdeProd.Text.ToDouble()))
                {
                    if (!dRowProd["tp_un"].ToBool())
                    {
                        clsFuncoes.Advertencia("Este produto não pode ser vendido em quantidade fracionária.\nCodigo Produto : " + txtCdProd.Text + "\n Descricao Produto:"+ dRowProd["ds_usual"].ToString());
                        txtCdProd.Text = string.Empty;
                        this.Enabled = true;
                        txtCdProd.Focus();
                        return;
                    }

                }
                if (!objProd.DiagnosticoProduto(dRowProd["cd_prod"].ToLong()))
                {
                    clsFuncoes.Advertencia(string.Format("Produto {0} com problema no cadastro, favor efetue o diagnostico.", dRowProd["cd_prod"].ToLong()));
                    txtCdProd.Text = string.Empty;
                    this.Enabled = true;
                    txtCdProd.Focus();
                    return;
                }

                // This zero-price check comes after the kit return, so kits are not subject to it.
                if (dblPrecoUnit == 0)
                {
                    clsFuncoes.Advertencia("Produto sem preço definido para essa filial. \nEfetue o diagnóstico do produto na tela principal no menu utilitários/diagnóstico do produto");
                    txtCdProd.Text = string.Empty;
                    this.Enabled = true;
                    txtCdProd.Focus();
                    return;
                }                

                // dblPercDescPDV is a form field that is only raised here, never lowered: a
                // product percentage above the current screen discount replaces it.
                if (dblPercDescProd > dblPercDescPDV)
                {
                    dblPercDescPDV = dblPercDescProd;
                }

                double dblVlrDesc;
                if (dRowDadosProd["tp_prod"].ToInt32() != PDVNFCe.Objetos.enumTpProd.tpProdBrinde.GetHashCode())
                {
                    // An offer price combined with any percentage discount refuses the item
                    // instead of stacking the two.
                    if (dblPercDescPDV > 0 && dblVlrOferta > 0)
                    {
                        clsFuncoes.Advertencia("Produto em oferta, desconto não permitido.");
                        txtCdProd.Text = string.Empty;
                        this.Enabled = true;
                        txtCdProd.Focus();
                        return;
                    }

                    // For a quantity of 3, a price of 10.00 and 15%, the discount is round(3 ×
                    // 10.00 × 0.15, 2) = 4.50.
                    dblVlrDesc = Math.Round(lblQtdeProd.Text.ToDouble() * dblPrecoUnit * (dblPercDescPDV / 100), 2);
                }
                else
                {
                    // A gift item is discounted down to 0.01 in total. A quantity of 2 at 5.00
                    // gives a discount of 9.99, and the stored percentage becomes 9.99 / 10.00 ×
                    // 100 = 99.9.
                    dblVlrDesc = (lblQtdeProd.Text.ToDouble() * dblPrecoUnit - 0.01);
                    dblPercDescPDV = (dblVlrDesc / (lblQtdeProd.Text.ToDouble() * dblPrecoUnit)) * 100;
                }

                dblVlrDesc = Math.Round(dblVlrDesc, 2);

                lblPrecoProd.Text = dblPrecoUnit.Formatar("N2");
                lblDescProd.Text = dblVlrDesc.Formatar("N2");
                // The total is recomputed from the formatted label texts. With the example above
                // it is 3 × 10.00 − 4.50 = 25.50.
                lblTotProd.Text = (lblQtdeProd.Text.ToDouble() * lblPrecoProd.Text.ToDouble() - lblDescProd.Text.ToDouble()).Formatar("N2");

                string strCdEan = string.Empty;
                // When a Nortadex transaction is open, the Nortadex barcode is used.
                if (objVenda.TransacaoNortadexAberta(DadosVendaAtual))
                    strCdEan = objProd.BuscaCodigoBarrasNortadex(dRowProd["cd_prod"].ToLong());
                else
                    strCdEan = objProd.BuscaCodigoBarras(dRowProd["cd_prod"].ToLong(), false);

                // The barcode is stripped to digits. A pre-expired product keeps that result as it
                // is, without padding or validation.
                if (strCdEan.Length > 0)
                {
                    strCdEan = clsFuncoes.LimpaNumeros(strCdEan);

                    if (!booProdPreVenc)
                    {
                        // Shorter codes are padded to 13 digits by formatting the number with
                        // thirteen zeros, so "7891234" becomes "0000007891234". A code that then
                        // fails validation is dropped.
                        if (strCdEan.Length < 13)
                            strCdEan = strCdEan.ToLong().Formatar(new string('0', 13));
                        if (!objProd.ValidaCodigoBarras(strCdEan, false))
                            strCdEan = string.Empty;                        
                    }
                }

                // With the Gestao or NetPoints integration and a positive point limit, points are
                // worth the item total divided by qtde_ponto_fidel. A 25.50 total at 5 per point
                // gives 5.1. If the customer's 90 plus 6 already in the sale plus 5.1 goes over a
                // limit of 100, the item earns no points.
                if (booVdFidelidade)
                {
                    // Integração GESTAO ou NETPOINTS fidelidade quantidade max. de pontos.
                    if (TP_INTEGRACAO_FIDEL == PDVNFCe.Objetos.enumTpIntegracaoFidel.Gestao || TP_INTEGRACAO_FIDEL == PDVNFCe.Objetos.enumTpIntegracaoFidel.NetPoints)
                    {
                        double dblQtdeLimitePontosFidel = QTDE_LIMITE_PONTOS_FIDEL;
                        if (dblQtdeLimitePontosFidel > 0)
                        {
                            if (dblQtdePontoFidel > 0)
                            {
                                double dblPontosVenda = BuscaQtdePontosVendaAtual();
                                double dblPontosProduto = lblTotProd.Text.ToDouble() / dblQtdePontoFidel;
                                if ((dblPontosCliente + dblPontosVenda + dblPontosProduto) > dblQtdeLimitePontosFidel)
                                {
                                    clsFuncoes.Informacao("Quantidade de pontuação limite atingida. Este produto não será pontuado.");
                                    dblQtdePontoFidel = 0;
                                }
                            }
                        }
                    }
                }

                ClassesBD.PDV_VD_IT DadosProduto = new ClassesBD.PDV_VD_IT();

                DadosProduto.cd_vd = Venda.lngCdVd;
                DadosProduto.cd_emp = Objetos.clsObjetos.intCdEmp;
                DadosProduto.cd_filial = Objetos.clsObjetos.intCdFilial;
                DadosProduto.cd_prod = dRowProd["cd_prod"].ToLong();
                DadosProduto.ds_un_med = dRowProd["ds_un"].ToString();
                DadosProduto.ds_prod_vd = dRowProd["ds_prod"].ToString();
                // The minimum and maximum discount are both taken from perc_desc.
                DadosProduto.perc_desc_min = dRowDadosProd["perc_desc"].ToDouble();
                DadosProduto.perc_desc_max = dRowDadosProd["perc_desc"].ToDouble();

                // With no usable barcode, the product code padded to 13 digits is stored in its
                // place.
                if (strCdEan.Length == 0)
                {
                    DadosProduto.cd_barras = dRowProd["cd_prod"].ToLong().Formatar(new string('0', 13));
                }
                else
                {
                    DadosProduto.cd_barras = strCdEan;
                }
                if (this.DadosVendaAtual.tipo_pbm != Objetos.enumTpConv.Interno && this.DadosVendaAtual.tipo_pbm != Objetos.enumTpConv.Nenhum)
                {
                    if (this.Reshop != null)
                    {
                        this.Reshop.SePBM = true;
                    }
                }

                // AtualizaDescontoDoItem works out the item's values from the quantity rounded to
                // three decimals, the offer gap, the price, the percentage and the discount
                // amount. The log line below reads those values.
                objVenda.AtualizaDescontoDoItem(ref DadosProduto, lblQtdeProd.Text.Formatar("0.000").ToDouble(), dblVlrDescOferta, lblPrecoProd.Text.ToDouble(), dblPercDescPDV, dblVlrDesc, intTpDesc, codTblDesc);

                // A non-zero intcdit comes from the quantity merge above and makes the
                // registration update that item instead of adding a new one.
                if (intcdit > 0)
                {
                    DadosProduto.cd_it = intcdit;
                }

                DadosProduto.cd_vend = lngCdVend;
                DadosProduto.st_it = PDVNFCe.Objetos.enumStProdVd.stNormal;
                DadosProduto.qtde_ponto_fidel = dblQtdePontoFidel;
                DadosProduto.dt_receita = clsFuncoes.GetData().ToDate();
                DadosProduto.libera_vd_conv = intLiberaVdConv;
                DadosProduto.vd_operador = booVdOperador ? 1 : 0;
                DadosProduto.nr_protocolo_manipulado = "0";
                DadosProduto.flag_pre_vencidos = booProdPreVenc ? 1 : 0;
                DadosProduto.flag_direto_caixa = 1;

                clsFuncoes.LogSistema("Registrando Produtos:" + DadosProduto.tx_desc + "\nVlrTotIt:" + DadosProduto.vlr_tot_it + "\n VlrDescIt: " + DadosProduto.vlr_desc_it + "\n VlrLiqIt:" + DadosProduto.vlr_liq_it);

                // The item is handed over through objVenda's state. The finally block clears
                // DadosVendaItem whether registration succeeds or not.
                objVenda.DadosVendaItem = DadosProduto;
                objVenda.FECOP_POR_UF = FECOP_POR_UF;
                objVenda.codCliente = DadosVendaAtual.cd_cli;
                clsFuncoes.LogSistema("Venda FECOP_POR_UF: "+ objVenda.FECOP_POR_UF);

                // The lot code is 0 except for pre-expired products, where it identifies the lot
                // whose stock was checked above.
                if (!objVenda.RegistraProduto(lngCodLote, false, false, true, false))
                {
                    VerificaVendaEmAndamento();
                    this.Enabled = true;
                    return;
                }

                // Stores the registered item's unit values in the temporary discount table. The
                // net unit value is the net total divided by the quantity, so 25.50 for 3 items
                // gives 8.50. A failed write is only logged and does not stop the entry.
                descontoTemp = new ClassesBD.EST_PROD_DESCONTO_TEMP()
                {
                    
                    cd_ctr_vd = Venda.lngCdVd,
                    cd_emp = Objetos.clsObjetos.intCdEmp,
                    cd_filial = Objetos.clsObjetos.intCdFilial,
                    cd_it = objVenda.DadosVendaItem.cd_it,
                    cd_prod = objVenda.DadosVendaItem.cd_prod,
                    qt_it = objVenda.DadosVendaItem.qt_it,
                    vlr_item = objVenda.DadosVendaItem.vlr_it,
                    vlr_item_liq = (objVenda.DadosVendaItem.vlr_liq_it / objVenda.DadosVendaItem.qt_it)
                };

                if (!Objetos.clsObjetos.CN.UpdateOrInsertClass<ClassesBD.EST_PROD_DESCONTO_TEMP>(descontoTemp))
                {
                    PDVNFCe.Basicos.clsFuncoes.LogSistema("Erro ao inserir na tabela EST_PROD_DESCONTO_TEMP");
                }

                // Bound again here because the item registration came after the first binding.
                objVenda.SetBemMaisFidelidade(ref this.BemMaisFidelidade);
                objVenda.SetApiCresceVendas(ref this.ApiCresceVendas);
                objVenda.SetApiPropz(ref this.ApiPropz);
                objVenda.SetApiReShop(ref this.Reshop);
                if (this.UsaBeltaroPromo())
                {
                    objVenda.SetBeltaroPromo(this.BeltaroPromo);
                }

                if (ApiPropz.sCgcCpf != "")
                {
                    lblPropz.Visible = true;
                }

                bool ehDescontoQtde = DadosProduto.tipo_desconto == Objetos.enumTipoDesconto.TipoDescontoQtde.GetHashCode() || DadosProduto.tipo_desconto == Objetos.enumTipoDesconto.PagueLeve.GetHashCode();

                // Sale-wide discounts are skipped only when the branch uses the old quote flow and
                // the item's discount type is quantity-based or pay-less-take-more.
                bool aplicaDescontoFinal = !(FILIAL_UTILIZA_ORC_ANTIGO && ehDescontoQtde);


                if (aplicaDescontoFinal)
                {
                    objVenda.AplicaDescontosVenda(DadosVendaAtual, this, false, AberturaVendaDiretoPDV);
                }

                if (HABILITA_PLATAFORMA_BELTARO && !booVdTelevendas)
                {
                    var oportunidades = new List<PlataformaBeltaro.Controller.OportunidadeInfoDTO>();
                    var descontos = PlataformaBeltaro.PlataformaBeltaroManager.Resolver<PlataformaBeltaro.Controller.PlataformaBeltaroDadosVendaController>().AplicaDescontosVenda(DadosVendaAtual, ref oportunidades);
                    // The flag is combined with OR, so once any item sets it, later items cannot
                    // clear it.
                    PersistenciaDB.Venda.TevePromocaoComBin |= ProdutoComDescontoIxledorMelhorVinculadoABin(descontos, oportunidades);
                }

                if (USA_BELTARO_PROMO)
                {
                    if (this.BELTARO_PROMO_EXIBE_SUGESTAO_PDV && !this.BELTARO_PROMO_EXIBE_SUGESTAO)
                        this.ExibeSugestoes(false);

                    // When sale-wide discounts were skipped, the flag passed here tells
                    // ExibeBeneficiosNaoFinanceiros so.
                    if (objVenda.beltaroPromo.BeneficiosNaoFinanceirosAplicados != null)
                        objVenda.beltaroPromo.ExibeBeneficiosNaoFinanceiros(this, !aplicaDescontoFinal);
                }

                if (ApiCresceVendas.utilizaDescCresceVendas)
                {
                    lblDescAplicado.Text = "Desconto Cresce Vendas";
                    lblDescAplicado.Refresh();
                    lblDescAplicado.Visible = true;
                }

                if (Reshop.utilizaDescReshop)
                {
                    lblDescAplicado.Visible = true;
                    lblAtalhoPromoCode.Visible = true;
                }

                if (!string.IsNullOrEmpty(Objetos.clsObjetos.strCartaoDotz))
                {
                    if (Objetos.clsObjetos.strCartaoDotz.Length > 0)
                    {
                        lblInfoCli.Text = "Cartão/Cpf: " + Objetos.clsObjetos.strCartaoDotz.MascaraCNPJCPF();
                    }
                }
				if (TP_INTEGRACAO_FIDEL == PDVNFCe.Objetos.enumTpIntegracaoFidel.Zoobox)
				{
					if (!string.IsNullOrEmpty(DadosVendaAtual.nr_cartao_marka))
					{
                        lblInfoCli.Text = "CPF/CNPJ: " + DadosVendaAtual.nr_cartao_marka.MascaraCNPJCPF();
                    }
				}
                // The closing steps run only after a successful registration. They validate the
                // item's lot, save the typed code, show the pre-expired popup, clear the
                // operator-sale flag, refresh the grid and clear the product fields.
                this.UtilizaValidacaoDeLoteItem(codigoProdutoLancado);
                GravarEAN(txtCdProd.Text.ToLong());
                ApresentaPopPupPreVencidos(txtCdProd.Text.ToLong());
                booVdOperador = false;
                lblInfoVdOper.Text = string.Empty;
                MostraProdutos();
                ItensComSemReceitaCadastradaGrid();
                LimparProduto();
                txtCdProd.Focus();
                this.Enabled = true;
                this.Refresh();
                this.Update();
                // The satisfaction survey is called only while none has been inserted for this
                // sale.
                if (!VerificaPesquisaSatisfacaoSeJaFoiInserida())
                {
                    ChamarPesqSatisfacao();
                }
            }
            catch (Exception ex)
            {
                // Unexpected errors show their message and refresh the item grid. The form's
                // Enabled state is not changed here.
                clsFuncoes.Critica(ex.Message, ex);
                MostraProdutos();
                txtCdProd.Focus();
            }
            finally
            {
                // Runs on every exit from the try block, including the early returns, so objVenda
                // never keeps a half-built item.
                objVenda.DadosVendaItem = null;
                txtCdProd.Focus();
            }
        }
    }
}
