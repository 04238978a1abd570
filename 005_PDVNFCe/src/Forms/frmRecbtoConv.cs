using System;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Convenio;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;

namespace PDVNFCe.Forms
{
    /// <summary>
    /// Recebimento em convênio: valor e parcelas gravados na venda (vlr_conv, qt_parc_conv),
    /// dentro do limite liberado para o convênio. Um novo valor substitui o anterior.
    /// </summary>
    public partial class frmRecbtoConv : frmModelo
    {
        private readonly double _dblVlrMaximo;
        private readonly PDV_VD _dadosVenda = new PDV_VD();
        private readonly Venda _venda = new Venda(clsObjetos.CN);

        /// <summary>
        /// Convênio Consignet (frmFinalizaVenda já testou a comunicação): a venda é consignada na folha do conveniado.
        /// </summary>
        internal ApiConsignet Consignet { get; set; }

        public frmRecbtoConv(double dblVlrLiqVenda, double dblVlrRestante, double dblVlrConvPbm)
        {
            InitializeComponent();
            ButtonConfirma = true;
            ButtonFecha = true;

            PDV_VD dadosVenda = _dadosVenda;
            _venda.getVendaAtual(ref dadosVenda, false);
            // A new value replaces the old one, so the amount already in convenio counts as free
            // again. Example: 40.00 still owed plus 60.00 in vlr_conv gives a ceiling of 100.00,
            // which is also the value suggested in the field.
            _dblVlrMaximo = dblVlrRestante + _dadosVenda.vlr_conv;
            lblVlrVenda.Text = "Valor da venda: " + dblVlrLiqVenda.Formatar();
            txtValor.Text = _dblVlrMaximo.Formatar();
            txtParcelas.Text = "1";
        }

        private void txtNumerico_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only the value field takes a decimal separator, with a typed point turned into a
            // comma; the installment field takes digits only.
            clsFuncoes.SoNumeros(e, sender == txtValor ? enumVirgulaPonto.ConvertePontoVirgula : enumVirgulaPonto.Nenhum);
        }

        public override void Confirma()
        {
            double dblValor = txtValor.Text.ToDouble();
            DataTable dtLimite = _venda.getValorMaximoPermitidoEmConvenio();

            if (dblValor <= 0 || dblValor > _dblVlrMaximo)
            {
                clsFuncoes.Advertencia("Valor do convênio inválido. Máximo: " + _dblVlrMaximo.Formatar());
                return;
            }
            if (txtParcelas.Text.ToInt32() < 1)
            {
                clsFuncoes.Advertencia("Informe a quantidade de parcelas.");
                return;
            }
            // With no limit table, no convenio limit applies. Otherwise only the first row counts.
            // A convenio not released for sales refuses any value, though the message still shows
            // vlr_max_conv.
            if (dtLimite != null && (!dtLimite.Rows[0]["libera_vd_conv"].ToBool() || dblValor > dtLimite.Rows[0]["vlr_max_conv"].ToDouble()))
            {
                clsFuncoes.Advertencia("Valor acima do permitido para o convênio: " + dtLimite.Rows[0]["vlr_max_conv"].ToDouble().Formatar());
                return;
            }

            // Consignation comes before vlr_conv is written, so a refused or failed consignation
            // leaves the sale unchanged. Without communication, the value is recorded with no
            // consignation.
            if (Consignet != null && !Consignet.VendaSemComunicacao && !ConsignaFolhaConsignet(dblValor))
                return;

            _dadosVenda.vlr_conv = dblValor;
            _dadosVenda.qt_parc_conv = txtParcelas.Text.ToInt32();
            _venda.DadosVenda = _dadosVenda;

            if (!_venda.AdicionaConvenio())
            {
                clsFuncoes.Critica("Não foi possível efetuar o recebimento em convênio.");
                return;
            }
            Close();
        }

        /// <summary>
        /// Consulta a margem do conveniado, recusa valor acima dela e consigna o valor em folha nas parcelas
        /// informadas; o contrato e a folha de desconto ficam na venda.
        /// </summary>
        private bool ConsignaFolhaConsignet(double dblValor)
        {
            // Um novo valor substitui o anterior: a consignação anterior é quitada antes.
            if (!string.IsNullOrEmpty(_dadosVenda.nr_contrato_consignet) && !Consignet.QuitaConsignacao(_dadosVenda, "VALOR DO CONVENIO ALTERADO"))
            {
                clsFuncoes.Critica("Consignet: " + Consignet.MsgRetorno);
                return false;
            }
            if (!Consignet.ConsultaSaldo(_dadosVenda.cd_cli, _dadosVenda.cd_conv))
            {
                if (!Consignet.VendaSemComunicacao)
                    clsFuncoes.Critica("Consignet: " + Consignet.MsgRetorno);
                // If the balance query fails but leaves VendaSemComunicacao set, the sale goes on
                // without consignation and without a message.
                return Consignet.VendaSemComunicacao;
            }
            double dblMargem = Consignet.GetSaldo().ToDouble();
            if (dblValor > dblMargem)
            {
                clsFuncoes.Advertencia("Valor acima da margem consignável: " + dblMargem.Formatar());
                return false;
            }
            int intParcelas = txtParcelas.Text.ToInt32();
            // The value per installment has two decimals and a dot. Example: 100.00 in 3 gives
            // "33.33".
            string strVlrParcela = Math.Round(dblValor / intParcelas, 2).ToString("0.00", CultureInfo.InvariantCulture);
            if (!Consignet.ConsignaFolha(_dadosVenda, intParcelas.ToString(), strVlrParcela))
            {
                clsFuncoes.Critica("Consignet: " + Consignet.MsgRetorno);
                return false;
            }
            // Kept on the sale so that a later change of value quits this contract first. If
            // saving the receipt below fails, the contract stays here, and a retry in this form
            // quits it before consigning again.
            _dadosVenda.nr_contrato_consignet = Consignet.GetContrato();
            _dadosVenda.folha_desconto_consignet = Consignet.GetFolhaDesconto();

            // Guardado como comprovante do convênio da venda, para a reimpressão (F7 opção 3).
            PDV_COMPROVANTES_ARMAZENADOS comprovante = new PDV_COMPROVANTES_ARMAZENADOS
            {
                cd_emp = _dadosVenda.cd_emp,
                cd_filial = _dadosVenda.cd_filial,
                cd_cx = _dadosVenda.cd_cx,
                cd_vd = _dadosVenda.cd_vd.ToInt32(),
                comprovante_arm = new[] { "CONSIGNET - CONTRATO " + _dadosVenda.nr_contrato_consignet + "\nFOLHA DE DESCONTO " + _dadosVenda.folha_desconto_consignet + "\nPARCELAS " + intParcelas },
                dt_cad = clsFuncoes.GetData().ToDate(),
                dt_vd = _dadosVenda.dt_vd,
                tp_comp = 2
            };
            return _venda.AdicionaComprovanteTefPbm(ref comprovante, true);
        }
    }
}
