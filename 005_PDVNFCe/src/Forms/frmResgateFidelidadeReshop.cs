using System;
using PDVNFCe.Basicos;
using PDVNFCe.Convenio;
using PDVNFCe.Objetos;

namespace PDVNFCe.Forms
{
    /// <summary>
    /// Resgate do saldo Reshop no recebimento: o valor vai até o menor entre saldo monetário, valor a receber e o
    /// limite do programa (quando há); pede a senha do cliente quando o programa exige. Esc não resgata nada.
    /// </summary>
    public partial class frmResgateFidelidadeReshop : frmModelo
    {
        public string senhaResgate { get; private set; } = string.Empty;
        public double vlrResgateFidelidade { get; private set; }

        private readonly ApiReShop.ConsultaCliente _cliente;
        private readonly double _vlrMaximo;

        public frmResgateFidelidadeReshop(ApiReShop.ConsultaCliente cliente, double valorRecebimento)
        {
            InitializeComponent();
            this.ButtonConfirma = true;
            this.ButtonFecha = true;
            this.UtilizaLogoMarca = true;
            this.TipoLetra = enumTipoLetra.Ambos;

            _cliente = cliente;
            // Cap is the smallest of monetary balance, amount to receive and program limit; a
            // limit of 0 or less means no limit. Example: balance 50,00, receivable 80,00, limit
            // 30,00 gives 30,00.
            _vlrMaximo = Math.Min(cliente.SaldoMonetario, valorRecebimento);
            if (cliente.ValorLimiteDesconto > 0) _vlrMaximo = Math.Min(_vlrMaximo, cliente.ValorLimiteDesconto);
            // A negative balance or receivable clamps to 0, and then every typed value is refused.
            if (_vlrMaximo < 0) _vlrMaximo = 0;

            lblCliente.Text = "Cliente: " + cliente.Nome;
            lblSaldo.Text = "Saldo: " + cliente.SaldoAtual.ToString("N2") + " pontos / R$ " + cliente.SaldoMonetario.ToString("N2");
            lblMaximo.Text = "Valor máximo do resgate: R$ " + _vlrMaximo.ToString("N2");
            txtValor.Text = _vlrMaximo.ToString("N2");
            lblSenha.Visible = txtSenha.Visible = cliente.SenhaNoResgate;
        }

        public override void Confirma()
        {
            // Checked on confirm, not in the constructor, so the balance screen still opens for
            // programs without redemption.
            if (!_cliente.PermiteResgate)
            {
                clsFuncoes.Advertencia("O programa de fidelidade do cliente não permite resgate.");
                return;
            }

            double valor = Math.Round(txtValor.Text.ToDouble(), 2);
            // The cap is rounded so that the "N2" value prefilled in txtValor passes. A cap of
            // 12,345 shows 12,35, which would exceed the raw cap.
            if (valor <= 0 || valor > Math.Round(_vlrMaximo, 2))
            {
                clsFuncoes.Advertencia("Informe um valor de resgate entre 0,01 e " + _vlrMaximo.ToString("N2") + ".");
                return;
            }
            if (_cliente.SenhaNoResgate && txtSenha.Text.Trim() == "")
            {
                clsFuncoes.Advertencia("Informe a senha do cliente para o resgate.");
                return;
            }

            // Both results stay empty/0 unless every check passes, so Esc means no redemption.
            vlrResgateFidelidade = valor;
            senhaResgate = txtSenha.Text.Trim();
            this.Close();
        }
    }
}
