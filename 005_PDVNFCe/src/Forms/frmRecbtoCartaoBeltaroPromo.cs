/*
 * A payment dialog where the cashier enters promo card identifiers, looks each one up through
 * clsCartaoPromo and lists the cards with a positive balance in dgvCartoes. Each new row's
 * discount defaults to the smaller of the card balance and what is still owed. Edited discounts
 * are checked against the card balance and the remaining amount, and lblRestante shows ValorCompra
 * minus the summed discounts. Confirma (reached from F2 in the key handler) clears the sale's
 * promo cards, registers each grid row again, writes the accepted total to the sale record as
 * vlr_cartoes_beltaro and closes the form. The Load handler closes the form at once when Promo
 * reports the SQL server offline.
 */
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.BeltaroPromo;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PDVNFCe.Forms
{
    public partial class frmRecbtoCartaoBeltaroPromo : PDVNFCe.Forms.frmModelo
    {
        public PDV_VD DadosVenda { get; set; }
        private BeltaroPromo.clsCartaoPromo Promo;
        /// <summary>
        /// Purchase total fixed at construction; every remaining-amount calculation subtracts from
        /// it.
        /// </summary>
        private double ValorCompra;
        /// <summary>
        /// Cached remaining amount, refreshed only by AtualizaValorRestante, so during an edit it
        /// still holds the value from before that edit.
        /// </summary>
        private double ValorRestante;
        /// <summary>
        /// Discount text captured when a cell edit begins; CellValueChanged writes it back when the
        /// new value is rejected. It stays null until the first edit.
        /// </summary>
        private string _oldValue;
        /// <summary>
        /// Output for the caller, filled only by Confirma with the sum of the rows the promo
        /// service accepted.
        /// </summary>
        public double ValorDescontado { get; set; }
        public List<dtoCartao> CartoesUtilizados { get; set; }

        public frmRecbtoCartaoBeltaroPromo(PDV_VD DadosVenda, double valorCompra)
        {
            InitializeComponent();
            //Configura botão de confirma da tela
            ButtonConfirma = true;
            ButtonFecha = false;
            UtilizaLogoMarca = true;
            btnConfirma.BackColor = Color.FromArgb(91, 46, 144);
            btnConfirma.Size = new Size(117, 45);
            btnConfirma.ForeColor = Color.FromArgb(255, 178, 0);
            btnConfirma.Text = @"&Confirma (F2)";
            btnFechar.BackColor = Color.FromArgb(91, 46, 144);
            btnFechar.ForeColor = Color.FromArgb(255, 178, 0);

            this.DadosVenda = DadosVenda;
            Promo = new BeltaroPromo.clsCartaoPromo(DadosVenda);
            ValorCompra = valorCompra;
            // The grid starts empty, so the whole purchase is still owed.
            ValorRestante = valorCompra;
            Promo.LimpaNCCs();
        }

        private void frmRecbtoCartaoBeltaroPromo_Load(object sender, EventArgs e)
        {
            // Returning right after Close and Dispose keeps CarregaCartoes and Focus from running
            // on a disposed form.
            if (!Promo.SqlServerOnline)
            {
                clsFuncoes.Critica("O servidor do orçamentos está fora do ar!");
                clsFuncoes.LogSistema("orcamento-server fora do ar", false);
                Close();
                Dispose();
                return;
            }
            CarregaCartoes();
            tbIdentificacao.Focus();
        }

        /// <summary>
        /// Attached to both the text box and the form's KeyDown, so this one switch handles Enter
        /// and F2.
        /// </summary>
        private void tbIdentificacao_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // Enter first rejects empty or duplicate identifiers, then queries the card.
                case Keys.Return:
                    if (!ValidaTela())
                        break;
                    AdicionaCartao(tbIdentificacao.Text);
                    break;
                case Keys.F2:
                    Confirma();
                    break;
            }
        }

        private void dgvCartoes_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Uses the selected row rather than e.RowIndex; the grid is set to full-row selection
            // without multi-select, so there is at most one such row.
            if (dgvCartoes.SelectedRows.Count <= 0)
                return;
            var value = dgvCartoes.SelectedRows[0].Cells["desconto"].Value;
            if (value == null) return;
            _oldValue = value.ToString(); //Salva o valor digitado antes de realizar os calculos
        }

        private void dgvCartoes_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (dgvCartoes.SelectedRows.Count <= 0)
                return;
            var value = dgvCartoes.SelectedRows[0].Cells["desconto"].Value;

            if (value == null) return;
            if (!double.TryParse(value.ToString(), out var doubleValue))
                return;
            // A value is rejected only when both tests hold: it exceeds the pre-edit remaining
            // amount and the new grid total exceeds ValorCompra. Example: ValorCompra 100 and rows
            // of 60 and 40 leave ValorRestante at 0; raising 40 to 50 gives 50 > 0 and a total of
            // 110 > 100, so the cell goes back to "40".
            if (doubleValue > ValorRestante && CalculaValorDescontado() > ValorCompra) //Caso o valor seja superior que o restante, exclui o super valor digitado
            {
                clsFuncoes.Advertencia("Isso irá exceder o valor restante!");
                dgvCartoes.SelectedRows[0].Cells["desconto"].Value = _oldValue;
                return;
            }
            var amountCardValue = Basicos.ExtensionMethods.ToDouble(dgvCartoes.SelectedRows[0].Cells["amount"].Value); //Consegue o valor do campo amount, fixo do cartão
            // Second limit is the card's own balance: with amount 30, typing 35 is reverted even
            // if the sale still owes more.
            if (doubleValue > amountCardValue)
            {//Caso o valor seja superior que o disponivel no cartão, exlui o super valor digitado
                clsFuncoes.Advertencia("O valor informado é superior ao saldo do cartão!");
                dgvCartoes.SelectedRows[0].Cells["desconto"].Value = _oldValue;
                return;
            }
            // The label is recalculated only after a value passes both limits.
            AtualizaValorRestante();
        }

        private void dgvCartoes_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (dgvCartoes.SelectedRows.Count <= 0)
                return;
            // Only a click on a cell holding the "Remover" text leads to the removal prompt.
            if (dgvCartoes.Rows[e.RowIndex].Cells[e.ColumnIndex].Value != (object)@"Remover") return;
            if (clsFuncoes.Pergunta("Remover o cartão selecionado?") != DialogResult.Yes)
                return;
            dgvCartoes.Rows.Remove(dgvCartoes.Rows[e.RowIndex]);
            AtualizaValorRestante();
        }

        private void dgvCartoes_CellLeave(object sender, DataGridViewCellEventArgs e)
        {
            AtualizaValorRestante();
        }

        public override void Confirma()
        {
            CartoesUtilizados = new List<dtoCartao>();
            ValorDescontado = 0;
            // Clearing the promo cards on the sale before the loop means each confirm rebuilds
            // them from the grid as it stands now.
            Promo.LimpaCartoesPromoDaVenda();
            foreach (DataGridViewRow row in dgvCartoes.Rows)
            {
                string id = row.Cells["id"].Value.ToString();
                double value = Basicos.ExtensionMethods.ToDouble(row.Cells["desconto"].Value);
                string type = row.Cells["type"].Value.ToString();
                // A row the service refuses gets a message and the loop moves on, so
                // ValorDescontado can end up below the grid total.
                if (Promo.AdicionaCartaoPromoNaVenda(id, value, type))
                {
                    CartoesUtilizados.Add(new dtoCartao() { id = id, consumeAmount = value.ToString(), type = type });
                    ValorDescontado += Basicos.ExtensionMethods.ToDouble(row.Cells["desconto"].Value);
                }
                else
                    clsFuncoes.Critica($@"Houve um erro ao inserir o cartão {id}");
            }
          
            //Atualizar valor na VD
            Venda venda = new Venda(clsObjetos.CN);
            // The sale is reloaded by company, branch and Venda.lngCdVd instead of using
            // DadosVenda. If no record is found an exception is thrown and the form stays open.
            PDV_VD dadosVenda = new PDV_VD
            {
                cd_emp = clsObjetos.intCdEmp,
                cd_filial = clsObjetos.intCdFilial,
                cd_vd = Venda.lngCdVd
            };

            if (!clsObjetos.CN.getReg(ref dadosVenda, 1, ""))
            {
                throw new Exception("Dados da venda não encontrado para a atualização do status da impressão.");
            }
            
            // Only vlr_cartoes_beltaro is changed on the reloaded record before AlteraVenda(true).
            // A failed update throws before Close.
            dadosVenda.vlr_cartoes_beltaro = ValorDescontado;
            venda.DadosVenda = dadosVenda;
            if (!venda.AlteraVenda(true))
            {
                throw new Exception("Não foi possivel atualizar a venda");
            }
            Close();
            Dispose();
        }

        private bool ValidaTela()
        {
            if (string.IsNullOrEmpty(tbIdentificacao.Text))
            {
                tbIdentificacao.Focus();
                return false;
            }
            // A duplicate identifier is selected after the message, so the next scan replaces it.
            if (CartaoJaAdicionado(tbIdentificacao.Text))
            {
                clsFuncoes.Critica("Este cartão já foi adicionado!");
                tbIdentificacao.Focus();
                tbIdentificacao.SelectAll();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Metodo que chama o endpoint e adiciona o vale presente a tabela
        /// </summary>
        /// <param name="codigoCartao"></param>
        /// <param name="valor"></param>
        /// <param name="utilizado"></param>
        private void AdicionaCartao(string codigoCartao, double valor = 0, bool utilizado = false)
        {
            // The error flag on the returned dto is the only not-found signal checked here.
            dtoCartao CardsArray = Promo.ConsultaCartao(codigoCartao, false);

            if (CardsArray.error)
            {
                clsFuncoes.Advertencia("Cartão " + codigoCartao + " Beltaro Promo não encontrado!");
            }
            else if (!CardsArray.error)
            {
                double cartaoValor = CardsArray.amount.ToDouble();
                if (cartaoValor <= 0)
                {
                    clsFuncoes.Advertencia("Cartão Beltaro Promo sem saldo!");
                }
                else
                {
                    double valorRestante = CalculaValorRestante();
                    // The default discount is min(balance, remaining). Example: with 80 remaining,
                    // a balance of 50 gives 50 and a balance of 120 gives 80.
                    double valorEmDesconto = cartaoValor < valorRestante ? cartaoValor : valorRestante;
                    // A positive valor argument overrides the default; the Enter path passes only
                    // the code, so it uses the default.
                    valorEmDesconto = valor <= 0 ? valorEmDesconto : valor;
                    var idx = dgvCartoes.Rows.Add();
                    dgvCartoes["id", idx].Value = CardsArray.id;
                    dgvCartoes["type", idx].Value = CardsArray.type;
                    dgvCartoes["amount", idx].Value = CardsArray.amount;
                    // Stored as N2 text; CalculaValorDescontado and CellValueChanged parse it back
                    // into a number.
                    dgvCartoes["desconto", idx].Value = valorEmDesconto.ToString("N2");
                    // Rows marked true here are left out of CalculaValorDescontado.
                    dgvCartoes["utilizado", idx].Value = utilizado;
                    dgvCartoes["remover", idx].Value = "Remover";
                }
            }
            // Runs whether or not a row was added, and the box is cleared for the next scan either
            // way.
            AtualizaValorRestante();
            tbIdentificacao.Clear();
            tbIdentificacao.Focus();
        }

        /// <summary>
        /// Verifica se um id de vale presente ja foi adicionado
        /// </summary>
        /// <param name="id">id do vale presente</param>
        /// <returns>true caso o vale ja tenha sido adicionado</returns>
        private bool CartaoJaAdicionado(string id)
        {
            foreach (DataGridViewRow row in dgvCartoes.Rows)
            {
                // Exact, case-sensitive comparison against the id cell text.
                if (row.Cells["id"].Value.ToString().Equals(id))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Calcula o valor utilizado pelos cartões
        /// </summary>
        /// <returns>valor total utilizado</returns>
        private double CalculaValorDescontado()
        {
            double valor = 0;
            foreach (DataGridViewRow item in dgvCartoes.Rows)
            {
                var value = item.Cells["desconto"].Value;
                // A null utilizado cell counts as not used, so its discount is summed.
                var valueBool = item.Cells["utilizado"].Value != null && (bool)item.Cells["utilizado"].Value;
                if (value != null && !valueBool)
                {
                    valor += value.ToDouble();
                }
            }
            return valor;
        }

        /// <summary>
        /// Calcula o valor restante do pagamento da venda
        /// </summary>
        /// <returns>valor restante do pagamento da venda</returns>
        private double CalculaValorRestante()
        {
            // Example: ValorCompra 100 with discounts 60 and 25 gives 15.
            return ValorCompra - CalculaValorDescontado();
        }

        /// <summary>
        /// Ajusta o valor restante do pagamento 
        /// </summary>
        private void AtualizaValorRestante()
        {
            ValorRestante = CalculaValorRestante();
            lblRestante.Text = @"Valor Restante: R$ " + ValorRestante.ToString("N2");
        }

        /// <summary>
        /// Inicializando o cartões da venda e atualizando o valor restante
        /// </summary>
        public void CarregaCartoes()
        {
            // For now, loading the cards only refreshes the remaining label.
            AtualizaValorRestante();
        }

        /// <summary>
        /// Runs the same server check as Load but never closes the form, so it can be called
        /// without showing it.
        /// </summary>
        public void CarregaCartoesSemTela()
        {
            if (!Promo.SqlServerOnline)
            {
                clsFuncoes.Critica("O servidor do orçamentos está fora do ar!");
                clsFuncoes.LogSistema("orcamento-server fora do ar", false);
            }
            else
            {
                CarregaCartoes();
            }
        }

    }
}
