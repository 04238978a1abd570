using System.Collections.Generic;
using System.Linq;
using PDVNFCe.Basicos;
using PDVNFCe.BeltaroPromo;
using PDVNFCe.BeltaroPromo.DTO;

namespace PDVNFCe.Forms
{
    /// <summary>
    /// Mostra as trocas de pontos oferecidas e o saldo do cartão; o operador escolhe se a venda usa a troca
    /// (tipoDesconto 2, ou mantém 3) ou não (0). Esc deixa o tipo como veio e marca cancela.
    /// </summary>
    public partial class frmSelecionaTrocaPontos : frmModelo
    {
        public bool cancela { get; private set; } = true;
        public int tipoDesconto { get; private set; }

        public frmSelecionaTrocaPontos(List<BeneficioDTO> trocaDePontos, List<ItemDTO> produtos, int tipoDescontoAtual, dtoCartaoFidelidade cartao)
        {
            InitializeComponent();
            this.ButtonConfirma = true;
            this.ButtonFecha = true;
            this.UtilizaLogoMarca = true;

            tipoDesconto = tipoDescontoAtual;
            // The box starts checked only when the sale already uses point exchange (2 or 3).
            chkUsarPontos.Checked = tipoDescontoAtual == 2 || tipoDescontoAtual == 3;
            if (cartao != null)
                lblCartao.Text = "Cartão: " + cartao.nr_cartao + "   Saldo: " + (cartao.amount ?? "0").Replace(".", ",").ToDouble().ToString("N2") + " pontos";

            // Only exchanges that consume points are listed. An item whose seq matches no product
            // shows empty code and description.
            foreach (var troca in trocaDePontos.Where(x => (x.usedPoints ?? "").Replace(".", ",").ToDouble() > 0))
            {
                foreach (var item in troca.items)
                {
                    var produto = produtos.FirstOrDefault(x => x.seq == item.seq);
                    dgvTrocas.Rows.Add(produto?.code, produto?.descricao, item.qty, item.points.ToString("N2"),
                                       (item.value ?? "0").Replace(".", ",").ToDouble().ToString("N2"), troca.displayMessage);
                }
            }
        }

        public override void Confirma()
        {
            // Unchecked gives 0. Checked keeps 2 or 3, otherwise becomes 2. Example: 0 checked
            // gives 2; 3 checked stays 3.
            if (!chkUsarPontos.Checked)
                tipoDesconto = 0;
            else if (tipoDesconto != 2 && tipoDesconto != 3)
                tipoDesconto = 2;
            this.cancela = false;
            this.Close();
        }

        public override bool Fechar()
        {
            // Esc leaves tipoDesconto as received and lets the form close.
            this.cancela = true;
            return true;
        }
    }
}
