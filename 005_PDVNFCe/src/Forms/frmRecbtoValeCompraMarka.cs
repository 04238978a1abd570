using System.Windows.Forms;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;

namespace PDVNFCe.Forms
{
    /// <summary>
    /// Resgate de saldo Marka (ou Zoobox) como vale compras: o valor, limitado ao restante e ao
    /// saldo de resgate do cliente, vai para vlr_tickets da venda. O vínculo com a autorização
    /// Marka é gravado no envio da venda (clsMarkaSRV.AdicionaVendaMarka).
    /// </summary>
    public partial class frmRecbtoValeCompraMarka : frmModelo
    {
        private readonly double _dblVlrMaximo;

        public frmRecbtoValeCompraMarka(double dblVlrRestante)
        {
            InitializeComponent();
            ButtonConfirma = true;
            ButtonFecha = true;

            _dblVlrMaximo = dblVlrRestante;
            if (!string.IsNullOrEmpty(clsObjetos.strsaldoresgateMarka) && clsObjetos.strsaldoresgateMarka.ToDouble() < _dblVlrMaximo)
            {
                _dblVlrMaximo = clsObjetos.strsaldoresgateMarka.ToDouble();
            }
            lblSaldo.Text = "Saldo para resgate: " + clsObjetos.strsaldoresgateMarka.ToDouble().Formatar() + "   Restante: " + dblVlrRestante.Formatar();
            txtValor.Text = _dblVlrMaximo.Formatar();
        }

        private void txtValor_KeyPress(object sender, KeyPressEventArgs e)
        {
            clsFuncoes.SoNumeros(e, enumVirgulaPonto.ConvertePontoVirgula);
        }

        public override void Confirma()
        {
            double dblValor = txtValor.Text.ToDouble();
            Venda venda = new Venda(clsObjetos.CN);
            PDV_VD dadosVenda = new PDV_VD();

            if (dblValor < 0 || dblValor > _dblVlrMaximo)
            {
                clsFuncoes.Advertencia("Valor inválido. Máximo: " + _dblVlrMaximo.Formatar());
                return;
            }
            if (!venda.getVendaAtual(ref dadosVenda, false))
            {
                clsFuncoes.Critica("Dados da venda não encontrado para atualização do valor em vale compras.");
                return;
            }

            dadosVenda.vlr_tickets = dblValor;
            venda.DadosVenda = dadosVenda;
            if (!venda.AlteraVenda(true))
            {
                clsFuncoes.Critica("Não foi possível gravar o vale compras na venda.");
                return;
            }
            Close();
        }
    }
}
