/*
 * Lets an operator find a customer by CPF/CNPJ, code or part of the name and link a loyalty card
 * of a chosen type to that customer, both in the promotions service and in the local base. Leaving
 * any search box or clicking Pesquisar runs BuscaClientes, which queries RC_CLI; one hit goes
 * through CarregaCliente and ClienteExisteCosolePromo, while several hits open a picker whose CPF
 * goes through ConfirmaCpf. Choosing a card type fills the prefix and number boxes, and Fidelizar
 * runs ValidaNovoCartao, then Fideliza and FidelizaCliente, which closes the form on success.
 * Customer, ListaTiposCartao and CartoesFidelidade are shared by these methods, so a customer must
 * be loaded and the card types read before a card can be linked.
 */
using PDVNFCe.BeltaroPromo;
using PDVNFCe.BeltaroPromo.DTO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using PDVNFCe.Objetos;
using PDVNFCe.Basicos;
using static PDVNFCe.Basicos.ExtensionMethods;
using System.Text;

namespace PDVNFCe.Forms

{
    public partial class frmFidelidadeBeltaroPromo : frmModelo
    {
        /// <summary>
        /// The loaded customer. CarregaCliente and CadastrarNovoClienteIxledor replace it, and
        /// Fideliza, the grid, printing and the card type handler read it. The constructors set it
        /// to an empty object so Customer.name can be read before any search.
        /// </summary>
        private CustomerDTO Customer { get; set; }
        /// <summary>
        /// Each constructor sets only one of FormularioVendas or MidiMenu; whichever is set becomes
        /// the owner of the modal dialogs this form opens.
        /// </summary>
        private frmVendas FormularioVendas { get; set; }
        private dtoClienteSimplificado Cliente { get; set; }
        private mdiMenu MidiMenu { get; set; }
        /// <summary>
        /// Cards returned by the last successful service query, passed unchanged to the printout.
        /// </summary>
        private List<dtoCartaoFidelidade> CartoesFidelidade { get; set; }
        /// <summary>
        /// Card types read by CarregaTiposCartao; matched by dsCartao against the combo text and by
        /// tpCartao against the type returned for each card.
        /// </summary>
        private List<dtoTipoCartao> ListaTiposCartao { get; set; }
        /// <summary>
        /// Last values of an automatic search (one raised by leaving a box), kept so the same query
        /// is not run again on every focus change.
        /// </summary>
        private string _valida_cd_cli { get; set; }
        private string _valida_cgc_cpf { get; set; }
        private string _valida_nome { get; set; }
        /// <summary>
        /// Passed to clsFidelidade.Fideliza; nothing in this class sets it, so it stays false.
        /// </summary>
        private bool UsouApiRest = false;
        /// <summary>
        /// Filled by GravaCartaoFidelidade through ref; decides whether Fideliza shows the success
        /// message.
        /// </summary>
        private bool exibe_msg_sucesso = false;
        public frmFidelidadeBeltaroPromo(frmVendas vendas)
        {           
            InitializeComponent();
            ButtonConfirma = true;
            ButtonFecha = false;
            UtilizaLogoMarca = true;
            btnConfirma.BackColor = System.Drawing.Color.FromArgb(91, 46, 144);
            btnConfirma.Size = new System.Drawing.Size(117, 45);
            btnConfirma.ForeColor = System.Drawing.Color.FromArgb(255, 178, 0);
            btnConfirma.Text = "&Confirma (F2)";
            btnFechar.BackColor = System.Drawing.Color.FromArgb(91, 46, 144);
            btnFechar.ForeColor = System.Drawing.Color.FromArgb(255, 178, 0);
            this.FormularioVendas = vendas;
            Customer = new CustomerDTO();
            // Must run before anything reads ListaTiposCartao. Selecting the placeholder at index
            // 0 raises SelectedIndexChanged with "Selecione", which only clears the card boxes.
            CarregaTiposCartao();
            TbBuscaCPF.Focus();
            tbNrCartao.Text = "";
            // Tab order becomes CPF, then Código, then Nome, replacing the designer values.
            TbBuscaCPF.TabIndex = 1;
            TbBuscaNome.TabIndex = 3;
            TbBuscaCodigo.TabIndex = 2;
            // Printing waits until CarregaGridView lists at least one card; Fidelizar waits until
            // a customer is loaded and a card type chosen.
            btnImprimir.Enabled = false;
            btnFidelizar.Enabled = false;
        }

        /// <summary>
        /// Same setup as the sales-screen constructor, with the menu as dialog owner.
        /// </summary>
        public frmFidelidadeBeltaroPromo(mdiMenu vendas)
        {
            InitializeComponent();
            ButtonConfirma = true;
            ButtonFecha = false;
            UtilizaLogoMarca = true;
            btnConfirma.BackColor = System.Drawing.Color.FromArgb(91, 46, 144);
            btnConfirma.Size = new System.Drawing.Size(117, 45);
            btnConfirma.ForeColor = System.Drawing.Color.FromArgb(255, 178, 0);
            btnConfirma.Text = "&Confirma (F2)";
            btnFechar.BackColor = System.Drawing.Color.FromArgb(91, 46, 144);
            btnFechar.ForeColor = System.Drawing.Color.FromArgb(255, 178, 0);
            this.MidiMenu = vendas;
            this.Customer = new CustomerDTO();
            CarregaTiposCartao();
            btnImprimir.Enabled = clsParametrosPromo.BELTARO_PROMO_DEMONSTRA_PONTOS == 2 ? false : true;
            TbBuscaCPF.Focus();
            // Printing starts disabled here too, whatever the parameter gave, until the grid shows
            // cards.
            btnImprimir.Enabled = false;
            btnFidelizar.Enabled = false;
        }

        /// <summary>
        /// Reached from F2 and Escape in the form key handler; closes the form without linking
        /// anything.
        /// </summary>
        public override void Confirma()
        {
            base.Dispose();
            this.Close();
        }

        /// <summary>
        /// Opens the simplified registration dialog modally. Only when it reports a completed
        /// registration are Cliente and Customer replaced with the new data; the returned flag
        /// tells ConfirmaCpf whether to go on with the service registration.
        /// </summary>
        private bool CadastrarNovoClienteIxledor()
        {
            Cliente = new dtoClienteSimplificado();
            clsCustomer cls = new clsCustomer();
            frmCadastroSimplificado form = new frmCadastroSimplificado();
            if (FormularioVendas != null)
                form.ShowDialog(FormularioVendas);
            else
                form.ShowDialog(MidiMenu);

            if (form.CadastroRealizado)
            {
                Cliente = form.ClienteCadastrado;
                Customer = cls.ConverteClienteParaCustomer(form.ClienteCadastrado);
            }

            return form.CadastroRealizado;
        }

        /// <summary>
        /// Registers the current Customer in the promotions service. Every caller in this form
        /// ignores the result and shows the customer data anyway.
        /// </summary>
        private bool CadastrarClientePromo()
        {
            clsCustomer cls = new clsCustomer();
            clsDescontosPromo dc = new clsDescontosPromo();
            return dc.CadastraCliente(Customer);
        }

        /// <summary>
        /// Runs only when the digits of the CPF box form a valid CPF/CNPJ; otherwise nothing
        /// happens. A locally known customer already flagged is shown only if flag_fidel_linxpromo
        /// converts to true and the service knows them. A known customer not flagged is registered
        /// in the service if absent, or has the local flag updated if present, then shown. An
        /// unknown customer goes through the registration dialog first.
        /// </summary>
        private void ConfirmaCpf()
        {
            if (clsFuncoes.ValidaCNPJCPF(clsFuncoes.LimpaNumeros(TbBuscaCPF.Text), true))
            {
                if (ClienteExisteBase())
                {
                    CarregaCliente();
                    // flag_fidel holds the trimmed flag_cli_fidel column, so only the exact text
                    // "1" counts as flagged.
                    if (this.Customer.flag_fidel == "1")
                    {
                        if (Customer.flag_fidel_linxpromo.ToBool())
                        {
                            if (ClienteExisteCosolePromo())                                                              
                                CarregaDadosParaTela();
                        }
                    }
                    else
                    {
                        if (!ClienteExisteCosolePromo())
                        {
                            CadastrarClientePromo();                            
                        }
                        else
                        {
                            clsCustomer cs = new clsCustomer();
                            cs.AtualizaFlagFidelidade(Customer.cd_cli);
                        }                                                
                        CarregaDadosParaTela();
                    }
                }
                else
                {
                    if (CadastrarNovoClienteIxledor())
                    {
                        CadastrarClientePromo();
                        CarregaDadosParaTela();
                    }
                }
            }            
        }

        /// <summary>
        /// The loaded customer's CPF must equal the digits now in the CPF box, so editing the box
        /// after loading blocks linking until the customer is searched again.
        /// </summary>
        private void Fideliza()
        {
            if (Customer != null && Customer.cpf == clsFuncoes.LimpaNumeros(TbBuscaCPF.Text))
            {
                // tbNrCartao has a 14-digit mask with a space prompt; only its digits decide
                // whether a number was typed.
                if (!string.IsNullOrEmpty(clsFuncoes.LimpaNumeros(tbNrCartao.Text)))
                {
                    if (FidelizaCliente())
                    {
                        // The flag comes from GravaCartaoFidelidade during FidelizaCliente.
                        if (exibe_msg_sucesso)
                        {
                            clsFuncoes.Informacao($"Cliente {Customer.name} Fidelizado no Beltaro Promo com Sucesso!");
                        }
                        tbNrCartao.Text = "";
                        LimpaCampos();
                        // A successful link clears the screen and closes the form.
                        this.Close();
                    }
                }
                else
                    clsFuncoes.Critica("Insira um número de cartão manualmente ou gere um cartão para prosseguir!");
            }
            else
                clsFuncoes.Critica("Selecione um cliente válido!");
        }

        /// <summary>
        /// Writes the loaded customer back into the search boxes. Setting index 0 raises
        /// SelectedIndexChanged only when another type was selected, and that clears the prefix, so
        /// Fidelizar is enabled here only when a prefix is still in its box.
        /// </summary>
        public void CarregaDadosParaTela()
        {
            TbBuscaCPF.Text = Customer.cpf;
            TbBuscaNome.Text = Customer.name;
            TbBuscaCodigo.Text = Customer.cd_cli;
            cbTipoCartao.SelectedIndex = 0;
            if (!string.IsNullOrEmpty(tbPrefixo.Text)) btnFidelizar.Enabled = true;          
        }

        /// <summary>
        /// Rebuilds the grid from the given cards. The type cell shows "codigoCTR - dsCartao" of
        /// the local type whose tpCartao matches the card type ignoring case; ValidaNovoCartao
        /// later splits that text on '-'.
        /// </summary>
        private void CarregaGridView(List<dtoCartaoFidelidade> cartoes)
        {
            dgvVouchers.Rows.Clear();
            if (cartoes.Count > 0)
            {
                foreach (var cartao in cartoes)
                {
                    var linha = dgvVouchers.Rows.Add();
                    string Descricao = "";
                    try
                    {
                        // Find returns null when no local type matches, and the next line then
                        // throws, which leads to the catch below.
                        dtoTipoCartao cartaotp = ListaTiposCartao.Find(x => x.tpCartao.ToUpper() == cartao.type.ToUpper());
                        Descricao = cartaotp.codigoCTR + " - " + cartaotp.dsCartao;
                    }
                    catch
                    {
                        // A row marked "Inválido" also makes ValidaNovoCartao refuse any new card
                        // for this customer.
                        clsFuncoes.Critica($"Não foram encontrados dados válidos na base local, para o tipo de cartão retornado do beltaro promo. Verifique o cadastro de tipos de cartão.");
                        Descricao = "Inválido";
                        btnFidelizar.Enabled = false;
                    }
                    try
                    {
                        dgvVouchers["type", linha].Value = Descricao;
                        dgvVouchers["nr_cartao", linha].Value = cartao.nr_cartao.ToString();
                        dgvVouchers["amount", linha].Value = cartao.amount.Replace(".", ",").ToDouble().ToString("N2");
                        dgvVouchers["sts", linha].Value = cartao.sts_cartao.ToString();
                    }
                    catch
                    {

                    }
                }
                // Enabled whenever at least one card was listed, even if some rows are marked
                // invalid.
                btnImprimir.Enabled = true;
            }
            else
                btnImprimir.Enabled = false;
        }

        /// <summary>
        /// Checks only whether a local customer exists for the CPF digits. Any exception is logged
        /// and counted as not found, which sends ConfirmaCpf into the registration dialog.
        /// </summary>
        private bool ClienteExisteBase()
        {
            string cpf = clsFuncoes.LimpaNumeros(TbBuscaCPF.Text);
            PersistenciaDB.Cliente cliente = new PersistenciaDB.Cliente(clsObjetos.CN);
            DataSet ds = new DataSet();
            try
            {
                cliente.Get(ref ds, cpf, "nm_fant");
                return ds.Tables[0].Rows.Count > 0;
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro na rotina ClienteExisteBase: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Uses the given document, or the CPF box when none is given, keeping only digits.
        /// Customer is replaced only when a row comes back; when Get fails or returns no rows a
        /// message is shown and the previous Customer stays.
        /// </summary>
        public bool CarregaCliente(string strCnpjCpf = null)
        {
            DataSet dsCliente = new DataSet();
            var cliente = new PersistenciaDB.Cliente(PDVNFCe.Objetos.clsObjetos.CN);
            var CnpjCpf = clsFuncoes.LimpaNumeros(string.IsNullOrEmpty(strCnpjCpf) ? TbBuscaCPF.Text : strCnpjCpf);
            bool ret = false;
            if (cliente.Get(ref dsCliente, CnpjCpf, "nm_fant,end_cli,cd_cli,dt_cad,cgc_cpf,email,flag_cli_fidel,dt_cad,flag_cli_fidel_beltaro_promo"))
            {
                if (dsCliente.Tables[0].Rows.Count > 0)
                {
                    ret = true;
                    Customer = new CustomerDTO();
                    Customer.cd_cli = dsCliente.Tables[0].Rows[0]["cd_cli"].ToString().Trim();
                    Customer.dt_cad = dsCliente.Tables[0].Rows[0]["dt_cad"].ToString().Trim();
                    Customer.flag_fidel = dsCliente.Tables[0].Rows[0]["flag_cli_fidel"].ToString().Trim();
                    Customer.flag_fidel_linxpromo = dsCliente.Tables[0].Rows[0]["flag_cli_fidel_beltaro_promo"].ToString().Trim();
                    Customer.cpf = dsCliente.Tables[0].Rows[0]["cgc_cpf"].ToString().Trim();
                    Customer.name = dsCliente.Tables[0].Rows[0]["nm_fant"].ToString().Trim();
                    Customer.address = dsCliente.Tables[0].Rows[0]["end_cli"].ToString().Trim();
                    Customer.email = dsCliente.Tables[0].Rows[0]["email"].ToString().Trim();
                    return true;
                }
                else
                    clsFuncoes.Critica("Cliente inativo! Atualizar cadastro.");
            }
            else
            {
                clsFuncoes.Critica("Cliente não encontrado!");
            }
            return ret;
        }

        /// <summary>
        /// Asks the promotions service about the current Customer. On success the returned cards
        /// become CartoesFidelidade and fill the grid; on failure both keep their previous
        /// contents.
        /// </summary>
        private bool ClienteExisteCosolePromo()
        {
            clsDescontosPromo ePromo = new clsDescontosPromo();
            if (ePromo.ConsultaCliente(Customer))
            {
                CartoesFidelidade = ePromo.ListaCartoesFidelidadeDTO;
                CarregaGridView(ePromo.ListaCartoesFidelidadeDTO);
                return true;
            }
            return false;
        }

        private void TbCpf_Leave(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Builds the full number as prefix plus number: prefix "123" and number "4567" give
        /// "1234567". Links it remotely first, then saves it locally without the prefix, then
        /// updates the customer's loyalty flag; any failed step returns false.
        /// </summary>
        private bool FidelizaCliente()
        {
            string nrCartao = tbPrefixo.Text + tbNrCartao.Text;
            if (!string.IsNullOrEmpty(clsFuncoes.RemoverCharEspecial(nrCartao)))
            {
                // ValidaNovoCartao already refused an empty combo and the placeholder before this
                // runs.
                var nomeTipo = cbTipoCartao.SelectedItem.ToString();
                var tpCartao = ListaTiposCartao.Find(x => x.dsCartao == nomeTipo);
                dtoCartaoFidelidade cartao = new dtoCartaoFidelidade()
                {
                    codType = tpCartao.codigoCTR.ToString(),
                    type = tpCartao.tpCartao,
                    nr_cartao = nrCartao,
                };
                clsFidelidade cf = new clsFidelidade();
                clsCustomer cc = new clsCustomer();
                
                if (cf.Fideliza(cartao, Customer, UsouApiRest))
                {
                    // Removes the prefix only when the number is longer than it and starts with
                    // it: "1234567" with prefix "123" is saved as "4567", while "1234" with prefix
                    // "999" is saved unchanged.
                    if (tpCartao.prefixoCartao.Length < cartao.nr_cartao.Length)
                    {
                        if (cartao.nr_cartao.Substring(0, tpCartao.prefixoCartao.Length) == tpCartao.prefixoCartao)
                        {
                            cartao.nr_cartao = cartao.nr_cartao.Remove(0, tpCartao.prefixoCartao.Length);
                        }
                        else
                        {
                            cartao.nr_cartao = cartao.nr_cartao;
                        }
                    }
                    else
                    {
                        cartao.nr_cartao = cartao.nr_cartao;
                    }

                    if (cf.GravaCartaoFidelidade(cartao, Customer.cd_cli, ref exibe_msg_sucesso))
                    {
                        if (cc.AtualizaFlagFidelidade(Customer.cd_cli))
                        {
                            return true;
                        }
                        else
                            clsFuncoes.Critica("Erro ao atualizar dados do cliente na base");
                    }
                    else
                        clsFuncoes.Critica("Erro ao atualizar dados do cartão na base");
                }

                // Reached when the remote link fails, or after a local save error was already
                // reported.
                return false;
            }
            else
            {
                clsFuncoes.Critica("Preencha um número para o cartão!");
                return false;
            }
        }

        /// <summary>
        /// Clears only the three search boxes; the automatic-search cache is untouched.
        /// </summary>
        private void LimpaFiltro()
        {
            TbBuscaCPF.Text = "";
            TbBuscaCodigo.Text = "";
            TbBuscaNome.Text = "";
        }

        /// <summary>
        /// Also clears the card boxes and the grid. Resetting the combo to the placeholder disables
        /// Fidelizar through SelectedIndexChanged whenever another type was selected.
        /// </summary>
        private void LimpaCampos()
        {
            LimpaFiltro();
            tbNrCartao.Text = "";
            tbPrefixo.Text = "";
            TbBuscaCPF.Focus();
            cbTipoCartao.SelectedIndex = 0;
            dgvVouchers.Rows.Clear();
        }

        private void btnFidelizar_Click(object sender, EventArgs e)
        {
            if (ValidaNovoCartao())
                Fideliza();
        }

        /// <summary>
        /// Refuses the placeholder, a type the customer already holds and any customer with a row
        /// marked "Inválido". The held type is read from the grid text: "5 - Ouro" splits into "5 "
        /// and " Ouro", and "Ouro" is compared with the combo text.
        /// </summary>
        private bool ValidaNovoCartao()
        {
            var dsTipo = cbTipoCartao.Text;
            if (string.IsNullOrEmpty(dsTipo) || dsTipo == "Selecione")
            {
                clsFuncoes.Critica("Selecione um tipo de cartão válido!");
                return false;
            }
            else
            {
                //verifica se o cliente já está fidelizado neste cartão
                try
                {
                    foreach (DataGridViewRow r in dgvVouchers.Rows)
                    {
                        var str = r.Cells[0].Value.ToString().Split('-');
                        if (str.Count() > 1)
                        {
                            if (dsTipo == str[1].Trim())
                            {
                                clsFuncoes.Critica("O cliente já possui um cartão deste tipo, selecione outro.");
                                cbTipoCartao.Focus();
                                return false;
                            }
                        }
                        if (r.Cells[0].Value.ToString() == "Inválido")
                        {
                            clsFuncoes.Critica("Não é possível fidelizar um cliente que tenha dados inválidos nos tipos de cartão já cadastrados!");
                            cbTipoCartao.Focus();                            
                            return false;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception while scanning, such as an empty cell, is only logged and the
                    // card is accepted.
                    clsFuncoes.LogSistema(ex.ToString());
                }
                return true;
            }
        }

        /// <summary>
        /// Puts the "Selecione" placeholder at index 0 and the service descriptions after it, then
        /// takes ListaTiposCartao from the same clsFidelidade instance after GetTipoCartoesCb has
        /// run. On failure the error is logged and the list may stay unset.
        /// </summary>
        private void CarregaTiposCartao()
        {
            clsFidelidade cf = new clsFidelidade();
            try
            {
                cbTipoCartao.Items.Clear();
                cbTipoCartao.Items.Add("Selecione");
                cbTipoCartao.Items.AddRange(cf.GetTipoCartoesCb());
                ListaTiposCartao = cf.ListaTiposCartao;
                cbTipoCartao.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("" + ex.Message.ToString());               
            }
        }

        /// <summary>
        /// A real type puts its prefix in tbPrefixo and copies the customer code into tbNrCartao as
        /// the starting card number. Fidelizar is enabled only when a customer name is loaded; the
        /// placeholder clears both boxes and disables it.
        /// </summary>
        private void cbTipoCartao_SelectedIndexChanged(object sender, EventArgs e)
        {
            var dsTipo = cbTipoCartao.SelectedItem.ToString();
            if (dsTipo != "Selecione")
            {
                var cartao = ListaTiposCartao.Find(x => x.dsCartao == dsTipo);
                tbPrefixo.Text = cartao.prefixoCartao;
                tbPrefixo.Refresh();
                tbNrCartao.Text = TbBuscaCodigo.Text;
                tbNrCartao.Refresh();
                
                if(Customer.name != null) btnFidelizar.Enabled = true;

                if (btnFidelizar.Enabled) btnFidelizar.Focus();
                else tbPrefixo.Focus();
            }
            else
            {
                tbPrefixo.Text = "";
                tbNrCartao.Text = "";
                btnFidelizar.Enabled = false;
            }
        }
        /// <summary>
        /// Tells BuscaClientes to skip an automatic search whose name, CPF and code equal the last
        /// automatic one; a button search never skips. Tabbing from CPF to Código to Nome without
        /// editing therefore runs the query once.
        /// </summary>
        private bool ConferePesquisaRedundante(bool action_button, string nome, string cpf, string codigo)
        {
            if (!action_button)
            {
                if (_valida_nome == nome && _valida_cgc_cpf == cpf && _valida_cd_cli == codigo)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// A button search empties the cache so the next automatic search always runs; an automatic
        /// search stores its values for the next comparison.
        /// </summary>
        private void ValidarPesquisaRedundante(bool action_button, string nome, string cpf, string codigo)
        {
            if (action_button)
            {
                _valida_cd_cli = "";
                _valida_cgc_cpf = "";
                _valida_nome = "";
            }
            else
            {
                _valida_cd_cli = codigo;
                _valida_cgc_cpf = cpf;
                _valida_nome = nome;
            }
        }
        /// <summary>
        /// Prints the cards from the last service query for the loaded customer.
        /// </summary>
        private void btnImprimir_Click(object sender, EventArgs e)
        {            
            clsFidelidade cf = new clsFidelidade();
            cf.ImprimirFidelidade(null, false, false, true, CartoesFidelidade, Customer);            
        }

        /// <summary>
        /// CPF and code keep only digits, the name is used as typed. The grid and card boxes are
        /// cleared even when all three are empty, in which case only a button search shows a
        /// warning.
        /// </summary>
        private void BuscaClientes(bool action_button)
        {
            string nome = TbBuscaNome.Text;
            string cpf = clsFuncoes.LimpaNumeros(TbBuscaCPF.Text);
            string codigo = clsFuncoes.LimpaNumeros(TbBuscaCodigo.Text);

            if (ConferePesquisaRedundante(action_button, nome, cpf, codigo))
                return;

            ValidarPesquisaRedundante(action_button, nome, cpf, codigo);

            dgvVouchers.Rows.Clear();
            dgvVouchers.Refresh();
            tbPrefixo.Text = "";
            tbNrCartao.Text = "";
            if (string.IsNullOrEmpty(nome) && string.IsNullOrEmpty(cpf) && string.IsNullOrEmpty(codigo))
            {
                if (action_button)
                {
                    clsFuncoes.Critica("Para consultar clientes informar pelo menos um campo.\nInforme o código, cpf ou parte do nome.");
                }
                return;
            }

            // At least one field is filled by now, so WHERE is always followed by a condition.
            // Filters are joined with AND; in the name, backslashes and single quotes are doubled,
            // so "D'Ávila" becomes 'D''Ávila'. The code is compared as text through CONCAT, and
            // LIMIT 200 caps the rows.
            var sql = new StringBuilder("SELECT CD_CLI AS codigo, NM_FANT AS nome, CGC_CPF AS cpf FROM RC_CLI WHERE ");

            List<string> sb = new List<string>();
            if (!string.IsNullOrEmpty(nome))
                sb.Add("NM_FANT LIKE '%" + nome.Replace("\\", "\\\\").Replace("'", "''") + "%'");

            if (!string.IsNullOrEmpty(codigo))
                sb.Add("CONCAT(CD_CLI) = '" + codigo + "'");

            if (!string.IsNullOrEmpty(cpf))
                sb.Add("CGC_CPF = '" + cpf + "'");

            if (sb.Count >= 1)
                sql.Append(string.Join(" AND ", sb));

            sql.Append(" ORDER BY CD_CLI");
            sql.Append(" LIMIT 200;");

            DataSet ds = new DataSet();

            // When getReg reports failure the operator is told nothing was found and the card type
            // goes back to the placeholder.
            if (!clsObjetos.CN.getReg(ref ds, sql, 1))
            {
                clsFuncoes.Informacao("Cliente não encontrado!");
                ds.Dispose();
                cbTipoCartao.SelectedIndex = 0;
            }
            else
            {
                // Several rows open a picker with the same filters. A chosen CPF goes through
                // ConfirmaCpf; a cancelled picker leaves CPF null and only returns focus.
                if (ds.Tables[0].Rows.Count > 1)
                {
                    frmCpfCliente f = new frmCpfCliente(codigo, cpf, nome);
                    if (FormularioVendas != null)
                        f.ShowDialog(FormularioVendas);
                    else
                        f.ShowDialog(MidiMenu);

                    if (f.CPF != null)
                    {
                        TbBuscaCPF.Text = f.CPF;
                        ConfirmaCpf();
                    }
                    else
                        TbBuscaCPF.Focus();
                }
                else if (ds.Tables[0].Rows.Count == 1)
                {
                    // A single row fills all three boxes before CarregaCliente reloads by the CPF
                    // box.
                    TbBuscaCPF.Text = ds.Tables[0].Rows[0]["cpf"].ToString();
                    TbBuscaCodigo.Text = ds.Tables[0].Rows[0]["codigo"].ToString();
                    TbBuscaNome.Text = ds.Tables[0].Rows[0]["nome"].ToString();
                    if (CarregaCliente())
                    {
                        // Same sync as ConfirmaCpf, except that a flagged customer is shown
                        // whenever the service knows them, without checking flag_fidel_linxpromo.
                        if (Customer.flag_fidel == "1")
                        {
                            if (ClienteExisteCosolePromo())
                            {
                                CarregaDadosParaTela();
                            }
                        }
                        else
                        {
                            if (ClienteExisteCosolePromo())
                            {
                                clsCustomer cs = new clsCustomer();
                                cs.AtualizaFlagFidelidade(Customer.cd_cli);
                            }
                            else
                            {
                                CadastrarClientePromo();
                            }
                            CarregaDadosParaTela();
                        }
                        // With no cards yet, selecting the first real type raises
                        // SelectedIndexChanged, which fills the prefix and number and enables
                        // Fidelizar.
                        if (this.dgvVouchers.Rows.Count == 0)
                        {
                            if (this.cbTipoCartao.Items.Count > 1)
                            {          
                                this.cbTipoCartao.SelectedIndex = 1;
                            }
                        }
                    }                        
                    else
                        LimpaCampos();
                }
            }
        }
        /// <summary>
        /// Enter moves focus to the search button, and leaving the box then raises Leave, which
        /// runs the automatic search.
        /// </summary>
        private void TbBuscaCPF_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                btnPesquisa.Focus();            
        }

        private void TbBuscaCodigo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                btnPesquisa.Focus();            
        }

        private void TbBuscaNome_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                btnPesquisa.Focus();            
        }

        private void btnPesquisa_Click(object sender, EventArgs e)
        {
            BuscaClientes(true);
        }
        private void TbBuscaCodigo_KeyPress(object sender, KeyPressEventArgs e)
        {
            
        }

        /// <summary>
        /// F2 and Escape both close the form; F6 clears the filters, card boxes and grid.
        /// </summary>
        private void frmFidelidadeBeltaroPromo_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.F2:
                    Confirma();
                    break;

                case Keys.F6:
                    LimpaCampos();
                    break;

                case Keys.Escape:
                    Confirma();
                    break;
            }
        }

        /// <summary>
        /// Each search box runs an automatic search on Leave, which the cache skips when nothing
        /// changed.
        /// </summary>
        private void TbBuscaCPF_Leave(object sender, EventArgs e)
        {
            BuscaClientes(false);
        }

        private void TbBuscaNome_Leave(object sender, EventArgs e)
        {
            BuscaClientes(false);
        }

        private void TbBuscaCodigo_Leave(object sender, EventArgs e)
        {
            BuscaClientes(false);
        }
    }
}
