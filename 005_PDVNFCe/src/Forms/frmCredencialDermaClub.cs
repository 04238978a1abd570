using System.Collections.Generic;
using System.Linq;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.ConcentradorPBM;

namespace PDVNFCe.Forms
{
    /// <summary>
    /// Identifica o cliente (CPF) no PBM DermaClub e consulta no concentrador os descontos dos itens da venda
    /// (pelo EAN); listaDescontoRetorno fica nula sem resposta. A tela fecha após a consulta; Esc só fecha quando não é ignorado.
    /// </summary>
    public partial class frmCredencialDermaClub : frmModelo
    {
        public ListaDescontoRetorno listaDescontoRetorno { get; private set; }

        private readonly DermaClub _dermaClub;
        private readonly List<PDV_VD_IT> _itensVenda;

        public frmCredencialDermaClub(ref DermaClub dermaClub, List<PDV_VD_IT> itensVenda, string cpf, bool escIgnorado)
        {
            InitializeComponent();
            this.ButtonConfirma = true;
            this.ButtonFecha = !escIgnorado;
            this.UtilizaLogoMarca = true;
            this.ignoraESC = escIgnorado;

            _dermaClub = dermaClub;
            _itensVenda = itensVenda;
            txtCpf.Text = cpf;
            foreach (var item in itensVenda)
                dgvItens.Rows.Add(item.cd_prod, item.cd_barras, item.ds_prod_vd, item.qt_it, item.vlr_it.ToString("N2"));
        }

        public override void Confirma()
        {
            string cpf = clsFuncoes.LimpaNumeros(txtCpf.Text);
            if (!clsFuncoes.ValidaCNPJCPF(cpf, false))
            {
                clsFuncoes.Advertencia("Informe um CPF válido.");
                return;
            }

            _dermaClub.AtribuirCliente(cpf);
            listaDescontoRetorno = _dermaClub.ListarDescontos(_itensVenda.Select(x => new ItemCupom
            {
                tipoProduto = 0,
                codigoProduto = x.cd_barras.ToLong(),
                precoUnitario = x.vlr_it,
                qtdeVendida = x.qt_it
            }).ToList());
            if (listaDescontoRetorno?.statusResposta?.codigo == "ERRO")
                clsFuncoes.Advertencia("DermaClub: " + listaDescontoRetorno.statusResposta.mensagem);
            this.Close();
        }
    }
}
