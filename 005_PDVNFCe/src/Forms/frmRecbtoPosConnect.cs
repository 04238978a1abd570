using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Integracoes.PosConnect;
using PDVNFCe.Integracoes.PosConnect.Classes.Config;
using PDVNFCe.Integracoes.PosConnect.Classes.ConsultarPedido;
using PDVNFCe.Integracoes.PosConnect.Classes.CriarPedido;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using PDVNFCe.TEF;

namespace PDVNFCe.Forms
{
    /// <summary>
    /// Recebimento no terminal POS pelo PosConnect: o pedido do valor vai ao terminal escolhido e a tela espera
    /// o pagamento até TEMPO_CONFIRMACAO_VENDA segundos; pago, vira transação POS confirmada da venda (PDV_VD_TEF);
    /// sem pagamento no tempo, o pedido é cancelado. O pedido é baixado no fechamento da venda.
    /// </summary>
    public partial class frmRecbtoPosConnect : frmModelo
    {
        /// <summary>
        /// The index matches the 1/2/3 typed in txtTipo, and slot 0 is empty, so no offset is
        /// needed. The lowercased name goes into the order's payment_setup, and the uppercase name
        /// goes to the payment fill and confirmation.
        /// </summary>
        private static readonly string[] Tipos = { "", "DEBIT", "CREDIT", "PIX" };
        private readonly double _dblVlrMaximo;
        /// <summary>
        /// This list is in the same order as the cboTerminal items, so SelectedIndex picks the
        /// serial number.
        /// </summary>
        private readonly List<PosConnectTerminal> _terminais;

        /// <summary>
        /// Abre a tela quando a filial usa o PosConnect e o caixa tem terminal ativo; false deixa o cartão para o TEF.
        /// </summary>
        public static bool Recebe(IWin32Window owner, double dblVlrRestante)
        {
            PosConnect posConnect = new PosConnect();
            posConnect.VerificarFilialHabilitadaPdv();
            posConnect.PreencherListaTerminaisAtivos();
            // Only terminals assigned to this cash register are offered. A true result means the
            // screen was shown, not that anything was paid.
            List<PosConnectTerminal> terminais = clsObjetos.ConfiguracoesPosConnect.ListaTerminaisAtivos.Where(t => t.Cd_Cx == clsObjetos.intNrCaixa).ToList();
            if (!clsObjetos.ConfiguracoesPosConnect.Habilitado_PDV || terminais.Count == 0)
                return false;
            using (frmRecbtoPosConnect frm = new frmRecbtoPosConnect(dblVlrRestante, terminais))
                frm.ShowDialog(owner);
            return true;
        }

        public frmRecbtoPosConnect(double dblVlrRestante, List<PosConnectTerminal> terminais)
        {
            InitializeComponent();
            ButtonConfirma = true;
            ButtonFecha = true;

            _dblVlrMaximo = dblVlrRestante;
            _terminais = terminais;
            cboTerminal.Items.AddRange(terminais.Select(t => (object)(t.Descricao + " - " + t.Numero_Serie)).ToArray());
            // Index 0 exists because Recebe passes only a non-empty list.
            cboTerminal.SelectedIndex = 0;
            txtValor.Text = dblVlrRestante.Formatar();
            txtTipo.Text = "1";
            txtParcelas.Text = "1";
        }

        private void txtNumerico_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only the value field takes a decimal separator, with a point turned into a comma.
            // Type and installments take digits only.
            clsFuncoes.SoNumeros(e, sender == txtValor ? enumVirgulaPonto.ConvertePontoVirgula : enumVirgulaPonto.Nenhum);
        }

        public override void Confirma()
        {
            double dblValor = txtValor.Text.ToDouble();
            int intTipo = txtTipo.Text.ToInt32();
            // Installments apply only to credit. Other types use 1, and a blank or 0 on credit
            // also becomes 1.
            int intParcelas = intTipo == 2 ? Math.Max(1, txtParcelas.Text.ToInt32()) : 1;

            // The valid range is above zero up to the remainder. With 100,00 remaining, 100,00 is
            // accepted and 100,01 is refused.
            if (dblValor <= 0 || dblValor > _dblVlrMaximo)
            {
                clsFuncoes.Advertencia("Valor inválido. Máximo: " + _dblVlrMaximo.Formatar());
                return;
            }
            if (intTipo < 1 || intTipo > 3)
            {
                clsFuncoes.Advertencia("Informe 1 para débito, 2 para crédito ou 3 para PIX.");
                return;
            }

            PosConnect posConnect = new PosConnect();
            // The amount is sent in cents, so 12,34 becomes 1234. Rounding keeps 12,34 × 100 =
            // 1233,999… from truncating to 1233.
            CriarPedidoEnvio pedido = new CriarPedidoEnvio
            {
                customer = posConnect.PreencheClienteVenda(Venda.lngCdVd),
                items = new List<ItemEnvio> { new ItemEnvio { code = Venda.lngCdVd.ToString(), description = "VENDA " + Venda.lngCdVd, amount = (long)Math.Round(dblValor * 100), quantity = 1 } },
                closed = false,
                poi_payment_settings = new Poi_Payment_Settings_Envio
                {
                    visible = true,
                    display_name = "PDV " + clsObjetos.intNrCaixa,
                    print_order_receipt = false,
                    payment_setup = new Payment_Setup_Criar_Pedido { type = Tipos[intTipo].ToLower(), installments = intParcelas, installment_type = "merchant" },
                    devices_serial_number = new List<string> { _terminais[cboTerminal.SelectedIndex].Numero_Serie }
                }
            };

            // The form is disabled until polling ends, so confirm cannot run again. DoEvents in
            // the loop keeps the message repainting.
            this.Enabled = false;
            lblMsg.Text = "Enviando o pedido ao terminal...";
            CriarPedidoResposta resposta = posConnect.CriarPedido(pedido);
            if (resposta == null || !posConnect.CriarPagamentoPosConnectVenda(resposta, Venda.lngCdVd, dblValor))
            {
                this.Enabled = true;
                lblMsg.Text = "";
                clsFuncoes.Critica("Não foi possível enviar o pedido ao terminal POS.");
                return;
            }

            ConsultarPedidoResposta consulta = null;
            // The loop polls about once per second until this deadline. A setting of 60 gives
            // roughly 60 queries, plus the time each request takes.
            DateTime limite = DateTime.Now.AddSeconds(clsObjetos.ConfiguracoesPosConnect.Tempo_Confirmacao_Venda);
            while (true)
            {
                lblMsg.Text = "Aguardando o pagamento no terminal " + _terminais[cboTerminal.SelectedIndex].Descricao + "...";
                Application.DoEvents();
                consulta = posConnect.ConsultarPedido(resposta.id);
                // A payment counts only when the status is paid and there is at least one charge.
                // A null reply just keeps polling until time runs out.
                if (consulta?.status == "paid" && consulta.charges?.Count > 0 || DateTime.Now >= limite)
                    break;
                Thread.Sleep(1000);
            }
            this.Enabled = true;
            lblMsg.Text = "";

            // This check is repeated because the loop also stops on timeout. On timeout the order
            // is cancelled.
            if (consulta?.status != "paid" || !(consulta.charges?.Count > 0))
            {
                posConnect.CancelarPedidoPosConnect(Venda.lngCdVd, resposta.id);
                clsFuncoes.Critica("O pagamento não foi feito no terminal. O pedido foi cancelado.");
                return;
            }

            // When there are several charges, the last one is used.
            Charge pagamento = consulta.charges.Last();
            clsOperTEF objOperTEF = new clsOperTEF(this, enumCartaoTpEscolha.TpCartaoAEscolher);
            objOperTEF.dblValorPgto = dblValor;
            objOperTEF.intNrParc = intParcelas;
            posConnect.PreencheObjetoPagamento(ref objOperTEF, pagamento, Tipos[intTipo]);
            // The payment is confirmed with PosConnect before it is written to the sale. If either
            // step fails, the form stays open.
            if (!posConnect.ConfirmaPagamentoPosConnectVenda(pagamento, Venda.lngCdVd, resposta.id, Tipos[intTipo]) || !GravaTransacao(objOperTEF, resposta.id))
            {
                clsFuncoes.Critica("O pagamento foi feito no terminal, mas não foi possível gravá-lo na venda.");
                return;
            }
            Close();
        }

        /// <summary>
        /// Records the payment as a confirmed POS transaction with its receipt pending. The order
        /// id is kept as the control number and in obs. A missing brand becomes "PIX", and nothing
        /// is added if validation fails.
        /// </summary>
        private bool GravaTransacao(clsOperTEF objOperTEF, string strIdPedido)
        {
            Venda venda = new Venda(clsObjetos.CN);
            venda.DadosVendaTEF = new PDV_VD_TEF()
            {
                cd_emp = clsObjetos.intCdEmp,
                cd_filial = clsObjetos.intCdFilial,
                cd_vd = Venda.lngCdVd,
                cd_adm_cartao = objOperTEF.RespPgto.sCodAdmCartao.ToLong(),
                nr_autorizacao = objOperTEF.RespPgto.sNrAutorizacao,
                cod_modalidade = objOperTEF.RespPgto.sCodModalidade,
                cod_bandeira = objOperTEF.RespPgto.sCodBandeira.ToInt32(),
                vl_cartao = objOperTEF.dblValorPgto,
                nsu_tef = objOperTEF.RespPgto.sNsuTEF.ToLong(),
                trn_pos = (int)enumCartaoTipo.POS,
                gerenciador_tef = clsParametros.GERENCIADOR_TEF,
                qt_parc = objOperTEF.intNrParc,
                ds_bandeira = objOperTEF.RespPgto.sDsBandeira ?? "PIX",
                nr_comprovante = objOperTEF.RespPgto.sNrAutorizacao,
                tipo_transacao = (int)enumCartaoTpTransacaoTEF.TransacaoPgtoTEF,
                st_transacao = (int)enumCartaoStatusTransacaoTEF.Confirmada,
                retorno_tef = 0,
                sts_imp_comp = (int)enumCartaoStatusImpComprovante.Pendente,
                obs = "POS CONNECT " + strIdPedido,
                nr_controle_transacao = strIdPedido,
                dt_transacao = clsFuncoes.GetData(),
                hr_transacao = clsFuncoes.GetHora()
            };
            return venda.ValidaTransacaoTEF() && venda.AdicionaTransacaoTEF(true);
        }
    }
}
