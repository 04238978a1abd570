using System.Collections.Generic;
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;
using PDVNFCe.SuperTroco.Helpers.Enums;
using PDVNFCe.SuperTroco.Helpers.Json.Models.Response.Prevenda;

namespace PDVNFCe.Forms
{
    /// <summary>
    /// Oferta do SuperTroco na tela (quando não vai ao pinpad): o cliente escolhe um dos valores
    /// sugeridos e informa o CPF. F2 aceita, Esc recusa; o resultado fica em clsObjetos.
    /// </summary>
    public partial class frmSugestaoSuperTroco : frmModelo
    {
        private readonly List<ValorSugerido> _lstValores = new List<ValorSugerido>();
        private readonly MeioSuperTroco _eMeio;

        public frmSugestaoSuperTroco(Prevenda prevendaRetorno, long codigoVenda, MeioSuperTroco eMeio)
        {
            InitializeComponent();
            ButtonConfirma = true;
            ButtonFecha = true;
            _eMeio = eMeio;

            // Only the first query is shown, so Consultas must hold at least one entry.
            Consulta consulta = prevendaRetorno.Platinum.SuperTroco.Consultas[0];
            lblMensagem.Text = consulta.MensagemDisplay;

            // Without a list, the query's own totals become the single option. The list is
            // therefore never empty, and index 0 below is always valid.
            if (consulta.ValoresSugeridos != null && consulta.ValoresSugeridos.Count > 0)
                _lstValores.AddRange(consulta.ValoresSugeridos);
            else
                _lstValores.Add(new ValorSugerido() { Valor = consulta.ValorSuperTrocoSugerido, Premio = consulta.ValorTotalPremio });

            // Rows keep the order of _lstValores, and Confirma picks the value by row index.
            foreach (ValorSugerido v in _lstValores)
                lstValores.Items.Add("R$ " + SuperTroco.Helpers.Functions.FormatacaoFunction.TextoContinuoParaDecimal(v.Valor.ToDouble()).Formatar()
                    + "  -  Prêmio R$ " + SuperTroco.Helpers.Functions.FormatacaoFunction.TextoContinuoParaDecimal(v.Premio.ToDouble()).Formatar());
            lstValores.SelectedIndex = 0;

            txtCpf.Text = new PersistenciaDB.SuperTroco.SuperTroco(clsObjetos.CN).ObtemCpf(codigoVenda);
        }

        public override void Confirma()
        {
            // Mask characters are stripped first, so 123.456.789-09 (14 characters) becomes 11
            // digits.
            string strCpf = txtCpf.Text.LimpaNumeros();

            if (!strCpf.ValidaCNPJCPF(true))
            {
                txtCpf.Focus();
                return;
            }

            clsObjetos.SuperTrocoCpf = strCpf;
            clsObjetos.SuperTrocoSugeridoAceito = _lstValores[lstValores.SelectedIndex];
            clsObjetos.MeioSuperTroco = _eMeio;
            clsObjetos.SuperTrocoAceitacao = SuperTrocoAceitacao.Sim;
            Close();
        }

        /// <summary>
        /// Records the refusal and returns true so the form closes.
        /// </summary>
        public override bool Fechar()
        {
            clsObjetos.SuperTrocoAceitacao = SuperTrocoAceitacao.Nao;
            return true;
        }
    }
}
