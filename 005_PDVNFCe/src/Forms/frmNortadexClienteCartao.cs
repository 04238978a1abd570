using System.Xml;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Nortadex;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;

namespace PDVNFCe.Forms
{
    /// <summary>
    /// Abre no Nortadex a transação de convênio do cartão informado e grava em PDV_VD_NORTADEX o número da
    /// transação para a venda em andamento; Confirmou só quando a transação abriu e foi gravada.
    /// </summary>
    public partial class frmNortadexClienteCartao : frmModelo
    {
        public bool Confirmou { get; private set; }

        private readonly PDV_VD _dadosVenda;

        public frmNortadexClienteCartao(PDV_VD dadosVenda)
        {
            InitializeComponent();
            this.ButtonConfirma = true;
            this.ButtonFecha = true;
            this.UtilizaLogoMarca = true;

            _dadosVenda = dadosVenda;
            // The CPF is prefilled from the sale but stays editable.
            txtCpf.Text = dadosVenda.cgc_cpf;
        }

        public override void Confirma()
        {
            // Both fields are reduced to digits, so a card with no digits counts as empty.
            string cartao = clsFuncoes.LimpaNumeros(txtCartao.Text);
            string cpf = clsFuncoes.LimpaNumeros(txtCpf.Text);
            if (cartao == "")
            {
                clsFuncoes.Advertencia("Informe o cartão do cliente.");
                return;
            }

            XmlDocument retorno;
            using (var wsNortadex = new clsWsConvenioNortadex())
                retorno = wsNortadex.AbrirTransacao(cartao, clsFuncoes.LimpaNumeros(clsObjetos.Filial.cgc), cpf, MovimentoCaixa.lngCdUsu.ToString());
            // With a null reply the form stays open and Confirmou stays false.
            if (retorno == null) return;

            XmlNode no = retorno.SelectSingleNode("ABRIR_TRANSACAO_RET");
            string transacao = no?.SelectSingleNode("TRANSID")?.InnerText.Trim() ?? "";
            // The transaction counts as opened only with STATUS exactly "0" and a non-empty
            // TRANSID. A missing node takes the message path.
            if (no?.SelectSingleNode("STATUS")?.InnerText.Trim() != "0" || transacao == "")
            {
                lblMensagem.Text = no?.SelectSingleNode("MSG")?.InnerText ?? "Transação Nortadex não aberta.";
                return;
            }

            Venda venda = new Venda(clsObjetos.CN);
            venda.DadosVendaNortadex = new PDV_VD_NORTADEX
            {
                cd_emp = _dadosVenda.cd_emp,
                cd_filial = _dadosVenda.cd_filial,
                cd_vd = _dadosVenda.cd_vd,
                nr_cartao = cartao,
                cpf_cgc = cpf,
                nr_transacao = transacao
            };
            // If saving fails, Confirmou stays false even though AbrirTransacao already returned
            // an opened transaction.
            if (!venda.GravaDadosVendaNortadex())
            {
                clsFuncoes.Critica("Não foi possível gravar os dados nortadex na venda.");
                return;
            }

            Confirmou = true;
            this.Close();
        }
    }
}
