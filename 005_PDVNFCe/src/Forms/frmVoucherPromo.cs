using System.Windows.Forms;
using PDVNFCe.Basicos;
using PDVNFCe.BeltaroPromo;

namespace PDVNFCe.Forms
{
    /// <summary>
    /// Vouchers da venda em andamento (pdv_vd_vouchers): o código lido é validado no Beltaro Promo antes de gravado;
    /// Del tira o voucher selecionado da venda.
    /// </summary>
    public partial class frmVoucherPromo : frmModelo
    {
        private readonly clsVoucher _vouchers = new clsVoucher();

        public frmVoucherPromo(double vlrTotVenda)
        {
            InitializeComponent();
            this.ButtonConfirma = true;
            this.ButtonFecha = true;
            this.UtilizaLogoMarca = true;

            lblTotalVenda.Text = "Total da venda: " + vlrTotVenda.ToString("N2");
            CarregaVouchers();
        }

        /// <summary>
        /// The grid is rebuilt from the vouchers stored for the current sale (Venda.lngCdVd), so it
        /// shows what was saved, not what was typed.
        /// </summary>
        private void CarregaVouchers()
        {
            dgvVouchers.Rows.Clear();
            foreach (var voucher in _vouchers.getVouchersVenda(false, PersistenciaDB.Venda.lngCdVd))
                dgvVouchers.Rows.Add(voucher.barcode, voucher.id, voucher.type);
        }

        private void txtVoucher_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter || txtVoucher.Text.Trim() == "") return;
            e.Handled = true;

            var voucher = _vouchers.ConsultaVoucher(txtVoucher.Text.Trim());
            // A voucher with error set or no barcode is rejected, and no insert is tried.
            if (voucher.error || string.IsNullOrEmpty(voucher.barcode))
                clsFuncoes.Advertencia("Voucher inválido ou já utilizado.");
            else if (!_vouchers.InsertVoucher(voucher, PersistenciaDB.Venda.lngCdVd))
                clsFuncoes.Critica("Não foi possível gravar o voucher na venda.");

            // The field is cleared and the grid reloaded whether the voucher was stored or not.
            txtVoucher.Clear();
            CarregaVouchers();
        }

        private void dgvVouchers_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Delete || dgvVouchers.CurrentRow == null) return;
            e.Handled = true;

            // colCodigo holds the barcode, which DeleteVoucher takes with the sale code. The grid
            // is reloaded even if the delete fails.
            if (!_vouchers.DeleteVoucher(dgvVouchers.CurrentRow.Cells["colCodigo"].Value.ToString(), PersistenciaDB.Venda.lngCdVd))
                clsFuncoes.Critica("Não foi possível excluir o voucher da venda.");
            CarregaVouchers();
        }

        public override void Confirma()
        {
            // Vouchers are already stored on Enter, so confirming only closes.
            this.Close();
        }
    }
}
