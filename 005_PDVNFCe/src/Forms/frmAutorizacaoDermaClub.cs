using System;
using System.Collections.Generic;
using System.Linq;
using PDVNFCe.Basicos;
using PDVNFCe.ConcentradorPBM;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;

namespace PDVNFCe.Forms
{
    /// <summary>
    /// Mostra os descontos que o concentrador autorizou e, em F2, devolve-os ligados aos itens da venda (pelo EAN)
    /// em listaProdutoComDesconto; fica nula quando o operador sai ou nada foi autorizado.
    /// </summary>
    public partial class frmAutorizacaoDermaClub : frmModelo
    {
        public List<ProdutosDesconto> listaProdutoComDesconto { get; private set; }

        private readonly List<ProdutosDesconto> _autorizados = new List<ProdutosDesconto>();

        /// <summary>
        /// Only discounts that match an item of the current sale are listed, so what is returned
        /// never refers to a product outside the sale.
        /// </summary>
        public frmAutorizacaoDermaClub(ref DermaClub dermaClub, ListaDescontoRetorno listaDesconto, bool escIgnorado)
        {
            InitializeComponent();
            this.ButtonConfirma = true;
            this.ButtonFecha = !escIgnorado;
            this.UtilizaLogoMarca = true;
            this.ignoraESC = escIgnorado;

            var itensVenda = new Venda(clsObjetos.CN).ObtenhaListaDeItensDaVenda(clsObjetos.intCdEmp, clsObjetos.intCdFilial, Venda.lngCdVd);
            foreach (var credencial in listaDesconto.credenciaisStatus ?? new List<CredencialStatusRetorno>())
            {
                // The label is rewritten for each credential, so with several credentials the last
                // name shown wins.
                lblCliente.Text = "Cliente: " + credencial.nome + " " + credencial.sobrenome;
                // Null unit discount or quantity fails the > 0 test, so the .Value reads below
                // cannot meet a null.
                foreach (var desconto in (credencial.itensDesconto ?? new List<ItemDescontoRetorno>()).Where(x => x.descontoUnitario > 0 && x.qtdeAprovada > 0))
                {
                    // The first sale item with the same barcode gets the discount; if the same
                    // barcode appears twice, later items are left out.
                    var item = itensVenda.FirstOrDefault(x => x.cd_barras.ToLong() == desconto.codigoProduto);
                    if (item == null) continue;

                    double preco = desconto.precoUnitario ?? item.vlr_it;
                    double descUnit = desconto.descontoUnitario.Value;
                    // A fractional approved quantity is truncated: 2.7 becomes 2.
                    int qtde = (int)desconto.qtdeAprovada.Value;
                    // With price 10, unit discount 2.5 and quantity 3: percentage 25.00, customer
                    // pays 22.50 (rounded), and ValorDesc is 7.5 (not rounded) unless descTotal is
                    // sent. A zero price gives 0 percent instead of dividing by zero.
                    var produto = new ProdutosDesconto
                    {
                        Autorizado = "S",
                        Produto = item.ds_prod_vd,
                        QuantidadeAprovada = qtde,
                        PrecoTabela = preco,
                        DescontoPBM = descUnit,
                        PercntDescPBM = preco > 0 ? Math.Round(descUnit / preco * 100, 2) : 0,
                        ValorDesc = desconto.descTotal ?? descUnit * qtde,
                        ValorCliente = Math.Round((preco - descUnit) * qtde, 2),
                        CodProd = desconto.codigoProduto.Value,
                        IdCampanha = desconto.idCampanha ?? 0,
                        CodInterno = item.cd_prod
                    };
                    _autorizados.Add(produto);
                    dgvDescontos.Rows.Add(produto.Produto, qtde, preco.ToString("N2"), descUnit.ToString("N2"), produto.PercntDescPBM.ToString("N2"), produto.ValorCliente.ToString("N2"));
                }
            }
        }

        public override void Confirma()
        {
            // With nothing authorized, the list stays null and the form closes after the warning.
            if (_autorizados.Count == 0)
                clsFuncoes.Advertencia("Nenhum produto da venda teve desconto DermaClub autorizado.");
            else
                listaProdutoComDesconto = _autorizados;
            this.Close();
        }
    }
}
