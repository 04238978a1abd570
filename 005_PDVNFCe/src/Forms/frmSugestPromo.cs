using System.Collections.Generic;
using System.Linq;
using PDVNFCe.BeltaroPromo;

namespace PDVNFCe.Forms
{
    /// <summary>
    /// Lista as sugestões do Beltaro Promo com o item, evento, cliente ou pagamento a que se referem (pelo seq).
    /// F2 segue a venda; Esc marca cancela.
    /// </summary>
    public partial class frmSugestPromo : frmModelo
    {
        /// <summary>
        /// Starts true, so closing the form any way other than Confirma counts as cancelling.
        /// </summary>
        public bool cancela { get; private set; } = true;

        public frmSugestPromo(List<SuggestDTO> sugestoes, List<ItemDTO> produtos, List<EventDTO> eventos)
        {
            InitializeComponent();
            this.ButtonConfirma = true;
            this.ButtonFecha = true;
            this.UtilizaLogoMarca = true;

            // sugestoes must not be null. produtos and eventos may be null, which only leaves the
            // reference blank.
            foreach (var sugestao in sugestoes)
            {
                string tipo, referencia;
                switch (sugestao.tipo_sugest)
                {
                    case "item":
                        // Items and events are both matched on seqItem. The first match wins, and
                        // no match gives an empty reference.
                        var produto = produtos?.FirstOrDefault(x => x.seq == sugestao.seqItem);
                        tipo = "Produto";
                        referencia = produto == null ? "" : produto.code + " - " + produto.descricao;
                        break;
                    case "event":
                        var evento = eventos?.FirstOrDefault(x => x.seq == sugestao.seqItem);
                        tipo = "Evento";
                        referencia = evento == null ? "" : evento.type + " " + evento.value;
                        break;
                    case "customer":
                        tipo = "Cliente";
                        referencia = "Cliente da venda";
                        break;
                    // Any other tipo_sugest is shown as a payment.
                    default:
                        tipo = "Pagamento";
                        referencia = "Forma de pagamento";
                        break;
                }
                dgvSugestoes.Rows.Add(tipo, referencia, sugestao.promocao);
            }
        }

        public override void Confirma()
        {
            this.cancela = false;
            this.Close();
        }

        public override bool Fechar()
        {
            this.cancela = true;
            return true;
        }
    }
}
