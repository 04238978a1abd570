using System.Collections.Generic;
using System.Linq;
using PDVNFCe.Basicos;
using PDVNFCe.BeltaroPromo;
using PDVNFCe.BeltaroPromo.DTO;

namespace PDVNFCe.Forms
{
    /// <summary>
    /// Cartões fidelidade ativos do cliente no Beltaro Promo. Cartão regional é o cadastrado sem o prefixo do seu
    /// tipo. Na auto-correção, um único cartão possível é escolhido sem abrir a tela.
    /// </summary>
    public partial class frmSelecionaCartaoFidelidade : frmModelo
    {
        public dtoCartaoFidelidade CartaoSelecionado { get; private set; }
        public bool AutoCorrecaoCarregaOracamentoAbrirTela { get; private set; }

        private readonly List<dtoCartaoFidelidade> _cartoes;

        public frmSelecionaCartaoFidelidade(string cpf, string cdCli, bool cartaoEhRegional, bool autoCorrecao)
        {
            InitializeComponent();
            this.ButtonConfirma = true;
            this.ButtonFecha = true;
            this.UtilizaLogoMarca = true;

            lblCliente.Text = "CPF: " + cpf;
            var fidelidade = new clsFidelidade();
            _cartoes = fidelidade.GetTodosCartoesFidelidadeClienteConsole(new CustomerDTO { cpf = clsFuncoes.LimpaNumeros(cpf), cd_cli = cdCli });

            if (cartaoEhRegional)
            {
                // The type list is loaded here to match each card's type case-insensitively.
                fidelidade.GetTipoCartao();
                var regionais = _cartoes.Where(c =>
                {
                    var tipo = fidelidade.ListaTiposCartao.Find(t => t.tpCartao.ToUpper() == (c.type ?? "").ToUpper());
                    // A card whose type is unknown is never regional. A card is regional only when
                    // its number lacks its type's prefix.
                    return tipo != null && !(c.nr_cartao ?? "").StartsWith(tipo.prefixoCartao ?? "");
                }).ToList();
                // If no card is regional, every active card stays selectable.
                if (regionais.Count > 0) _cartoes = regionais;
            }

            foreach (var cartao in _cartoes)
                dgvCartoes.Rows.Add(cartao.nr_cartao, cartao.type, cartao.sts_cartao, (cartao.amount ?? "0").Replace(".", ",").ToDouble().ToString("N2"));

            // With auto-correction and zero cards, nothing is selected and the screen flag is
            // false.
            if (autoCorrecao && _cartoes.Count == 1)
                CartaoSelecionado = _cartoes[0];
            AutoCorrecaoCarregaOracamentoAbrirTela = !autoCorrecao || _cartoes.Count > 1;
        }

        public override void Confirma()
        {
            if (dgvCartoes.CurrentRow == null)
            {
                clsFuncoes.Advertencia("Nenhum cartão fidelidade encontrado para o cliente.");
                return;
            }
            // This relies on grid rows being in _cartoes order, as they were added.
            CartaoSelecionado = _cartoes[dgvCartoes.CurrentRow.Index];
            this.Close();
        }
    }
}
