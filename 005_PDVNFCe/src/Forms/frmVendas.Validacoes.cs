/*
 * Holds the sale screen's checks and clean-up steps: whether the form may close, cancelling an
 * empty or current sale and the items of a kit, totalling active items, enforcing value limits
 * that require buyer identification or a full address, flagging pending cancelled-sale records,
 * the closing-time countdown, grid keyboard moves, and the discount and lot hooks. Most database
 * reads build SQL from clsObjetos.intCdEmp, clsObjetos.intCdFilial and Venda.lngCdVd, so those
 * must already point at the current company, branch and sale. ValidaLimitesEmissao sends each sale
 * to exactly one of three validators, and the consumer path may open frmIdentificaConsumidor and
 * write its result back through AtualizarDadosVenda. Problems are reported with clsFuncoes dialogs
 * and a false return rather than with exceptions.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using ExtensionMethods = PDVNFCe.Basicos.ExtensionMethods;

namespace PDVNFCe.Forms {
    public partial class frmVendas : frmModelo {

        /// <summary>
        /// Returns false, keeping the form open, in three cases: booBloqueiaTeclas is set,
        /// VendaAberta reports an open sale, or the operator answers No. It returns true only when
        /// all three checks pass. The key-lock check comes first, so while keys are locked no sale
        /// query or dialog is shown.
        /// </summary>
        public override bool Fechar() {
            Venda
                _Venda = new Venda(Objetos.clsObjetos.CN);

            if (booBloqueiaTeclas) {
                return false;
            }

            if (_Venda.VendaAberta()) {
                clsFuncoes.Informacao("Existe uma Venda aberta. \nPor favor finalize ou cancele a venda atual.");
                return false;
            }

            //Pergunta se deseja realmente deseja sair da venda atual.
            if (clsFuncoes.Pergunta("Deseja sair da tela de vendas?") == DialogResult.No) {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Counts every item row of sale Venda.lngCdVd. There is no st_it filter, so cancelled
        /// items count too. Only a count of 0 cancels and clears the sale. If the query itself
        /// fails, nothing is changed.
        /// </summary>
        void VerificaVendaEmAndamento() {
            System.Text.StringBuilder
                _Sql = new System.Text.StringBuilder();
            DataSet
                _Ds = new DataSet();

            _Sql.Clear();

            // coalesce guarantees a numeric qt_itens, so the comparison below never sees a null.
            _Sql.Append(" SELECT coalesce(count(1),0) as qt_itens");
            _Sql.Append(" FROM pdv_vd_it");
            _Sql.Append(" WHERE cd_emp = " + clsObjetos.intCdEmp.ToString());
            _Sql.Append(" AND cd_filial = " + clsObjetos.intCdFilial.ToString());
            _Sql.Append(" AND cd_vd = " + Venda.lngCdVd.ToString());

            if (clsObjetos.CN.getReg(ref _Ds, _Sql, 1)) {
                if (ExtensionMethods.ToInt32(_Ds.Tables[0].Rows[0]["qt_itens"]) == 0) {
                    // CancelaVenda already calls Limpar when it succeeds. This Limpar still clears
                    // the screen when the cancellation fails and returns early.
                    CancelaVenda();
                    Limpar();
                }
            }
        }
        /// <summary>
        /// Returns true only when a budget is loaded, no itemTemp is given and codigoProd appears
        /// among the cd_prod rows of budget codigoOrc. Example: codigoOrc 5 with rows 90 and 100
        /// and codigoProd 100 returns true at the second row; codigoProd 80 returns false.
        /// </summary>
        bool VerificaItemOrcamento(long codigoProd = 0, long codigoOrc = 0, EST_PROD_DESCONTO_TEMP itemTemp = null) {
            System.Text.StringBuilder
                _Sql = new System.Text.StringBuilder();
            DataSet
                _Ds = new DataSet();

            // The guard reads the form field lngCdOrc, but the query filters by the codigoOrc
            // argument, which defaults to 0.
            if (lngCdOrc == 0) {
                return false;
            }

            if (itemTemp != null) {
                return false;
            }

            _Sql.Clear();
            _Sql.Append($@" SELECT cd_prod FROM est_orc_cpl
                              WHERE cd_emp = {clsObjetos.intCdEmp}
                              AND cd_filial = {clsObjetos.intCdFilial}
                              AND cd_orc = {codigoOrc}
                              ORDER BY cd_it ");

            if (clsObjetos.CN.getReg(ref _Ds, _Sql, 1)) {

                // A plain linear scan: the first matching row returns true at once, so duplicate
                // product rows in the budget make no difference.
                foreach (DataRow linha in _Ds.Tables[0].Rows) {
                    if (ExtensionMethods.ToLong(linha["cd_prod"]) == codigoProd && itemTemp == null) {
                        return true;
                    }
                }

                return false;


            } else

                return false;
        }
        /// <summary>
        /// Loads the current sale, fills in a missing note number and series, and calls
        /// CancelaVendaEmAndamento. Lot rows are removed and the screen cleared only after that
        /// call succeeds. On failure the operator is warned and the sale data and lots are left as
        /// they were.
        /// </summary>
        void CancelaVenda() {
            PDV_VD _ClasseVd = new PDV_VD();
            Venda _Venda = new Venda(Objetos.clsObjetos.CN);

            long nr_nota = 0;
            string serie_nf = string.Empty;

            _Venda.getVendaAtual(ref _ClasseVd, false);

            //Caso a venda esteja em branco, sai fora.
            if (_ClasseVd.cd_vd == 0) {
                return;
            }
            else {
                // Both fields are replaced together even if only one is missing. For example,
                // nr_ecf 123 with a blank series takes both values from BuscaNumeroNotaAtual.
                if (_ClasseVd.nr_ecf == 0 || String.IsNullOrWhiteSpace(_ClasseVd.cd_nf_serie)) {
                    _Venda.BuscaNumeroNotaAtual(ref nr_nota, ref serie_nf);

                    _ClasseVd.nr_ecf = nr_nota;
                    _ClasseVd.cd_nf_serie = serie_nf;
                }
            }

            // The cancelling user is always recorded as 1 here, and uid_plataforma_beltaro is
            // blanked before the sale data is handed to Venda.
            _ClasseVd.cd_usu_cancel = 1;
            _ClasseVd.uid_plataforma_beltaro = string.Empty;

            _Venda.DadosVenda = _ClasseVd;

            if (!_Venda.CancelaVendaEmAndamento(true, true, false)) {
                clsFuncoes.Advertencia("Não foi possível cancelar a venda em andamento.");
                return;
            }

            // Runs only after a successful cancellation, so a failed attempt leaves the lot rows
            // in place for a retry.
            _Venda.RemoverPDV_VD_IT_LOTE(_ClasseVd.cd_vd);

            Limpar();
        }

        /// <summary>
        /// Cancels every item of the current sale that shares cd_seq_kit with the given value. Each
        /// item is loaded by its full key, marked stCancelado and passed to CancelaProduto. The
        /// first failure stops the loop, and items cancelled before it stay cancelled.
        /// </summary>
        void CancelaItensRegistradosKit(double dblCdSeqKit) {
            System.Text.StringBuilder
                _Sql = new System.Text.StringBuilder();
            DataSet
                _Ds = new DataSet();

            #region Seleciona itens do kit.

            _Sql.Append(" SELECT pdv_vd_it.cd_it");
            _Sql.Append(" FROM pdv_vd_it");
            _Sql.Append(" WHERE pdv_vd_it.cd_emp = " + clsObjetos.intCdEmp.ToString());
            _Sql.Append(" AND pdv_vd_it.cd_filial = " + clsObjetos.intCdFilial.ToString());
            _Sql.Append(" AND pdv_vd_it.cd_vd = " + Venda.lngCdVd.ToString());
            _Sql.Append(" AND pdv_vd_it.cd_seq_kit = " + dblCdSeqKit.ToString());

            // A failed or empty selection ends the method with a message, and no item is touched.
            if (!clsObjetos.CN.getReg(ref _Ds, _Sql, 1)) {
                clsFuncoes.Critica("Itens do Kit não encontrados para efetuar o cancelamento.");

                return;
            }

            #endregion

            foreach (DataRow linha in _Ds.Tables[0].Rows) {
                // A new Venda is built for each item, so each CancelaProduto call sees only that
                // item in DadosVendaItem.
                Venda _Venda = new Venda(clsObjetos.CN);
                PDV_VD_IT _VdItem = new PDV_VD_IT();
                _VdItem.cd_emp = clsObjetos.intCdEmp;
                _VdItem.cd_filial = clsObjetos.intCdFilial;
                _VdItem.cd_vd = Venda.lngCdVd;
                _VdItem.cd_it = ExtensionMethods.ToInt32(linha["cd_it"]);

                // Only the key fields set above are known at this point. getReg<PDV_VD_IT> is
                // expected to fill the rest of the row, and the status change is made on that
                // loaded copy.
                if (!clsObjetos.CN.getReg<PDV_VD_IT>(ref _VdItem, 1)) {
                    clsFuncoes.Critica("Dados do item não encontrado.");

                    return;
                }

                _VdItem.st_it = enumStProdVd.stCancelado;
                _VdItem.cd_usu_cancel = 1;

                _Venda.DadosVendaItem = _VdItem;

                if (!_Venda.CancelaProduto()) {
                    clsFuncoes.Critica("Não foi possível cancelar item.");

                    return;
                }
            }
        }
        /// <summary>
        /// Acts only when formGraphics is not null: it re-enables, focuses and shows the form, then
        /// puts the caret in txtCdProd. If any step throws, it falls back to focusing the form and
        /// the product field.
        /// </summary>
        void SetaFocoTela() {
            try {
                if (formGraphics != null) {

                    this.Enabled = true;
                    this.Focus();
                    this.Show();
                    txtCdProd.Focus();
                }
            }
            catch (Exception) {
                this.Focus();
                txtCdProd.Focus();
            }
        }
        /// <summary>
        /// Sums vlr_liq_it plus vlr_frete_rat over the active items of the current sale. The status
        /// filter uses the numeric value of enumStatusItem.Ativo. Example: items of 50.00 with 5.00
        /// freight and 20.00 with no freight give 75.00. A failed query or a sale with no active
        /// items gives 0.
        /// </summary>
        double RetornaValorProdVenda() {
            Venda
                _Venda = new Venda(Objetos.clsObjetos.CN);
            System.Text.StringBuilder _Sql = new System.Text.StringBuilder();
            DataSet _Ds = new DataSet();
            double dblValEntrada = 0;

            _Sql.Append(" SELECT COALESCE(SUM(pdv_vd_it.vlr_liq_it + pdv_vd_it.vlr_frete_rat),0) as Valor ");
            _Sql.Append(" FROM pdv_vd_it");
            _Sql.Append(" WHERE pdv_vd_it.cd_emp = " + clsObjetos.intCdEmp.ToString());
            _Sql.Append(" AND pdv_vd_it.cd_filial = " + clsObjetos.intCdFilial.ToString());
            _Sql.Append(" AND pdv_vd_it.cd_vd = " + Venda.lngCdVd.ToString());
            _Sql.Append(" AND pdv_vd_it.st_it = " + enumStatusItem.Ativo.GetHashCode().ToString());

            if (!clsObjetos.CN.getReg(ref _Ds, _Sql, 1)) {
                return dblValEntrada;
            }

            // The aggregate yields one row, so the loop adds a single value. It still works
            // unchanged if more rows come back.
            foreach (DataRow linha in _Ds.Tables[0].Rows) {
                dblValEntrada += ExtensionMethods.ToDouble(linha["Valor"]);
            }

            return dblValEntrada;
        }
        /// <summary>
        /// Returns true, allowing the sale, when every limit is non-positive or the current sale
        /// cannot be read. Otherwise exactly one check applies: the NFSe limit on an NFSe register,
        /// the NFCe limit when the sale carries a document number, and the consumer tiers for all
        /// other sales. Example: NFCe 5000, no-ID 1000, NFSe 0, consumer 2000, and a 1500 sale with
        /// no document goes to ValidarConsumidorFinal and hits the no-ID tier.
        /// </summary>
        bool ValidaLimitesEmissao(double ValorVenda) {
            PDVNFCe.ClassesBD.PDV_VD dadosVenda = new PDVNFCe.ClassesBD.PDV_VD();
            PDVNFCe.PersistenciaDB.Venda venda = new PDVNFCe.PersistenciaDB.Venda(PDVNFCe.Objetos.clsObjetos.CN);
            PDVNFCe.PersistenciaDB.Cliente cliente = new PDVNFCe.PersistenciaDB.Cliente(PDVNFCe.Objetos.clsObjetos.CN);
            
            double valorMaximoEmissaoNFCe = PDVNFCe.Objetos.clsParametros.LIMITE_EMISSAO_NFCE;
            double valorMaximoEmissaoNFCeSemIdentificacao = PDVNFCe.Objetos.clsParametros.LIMITE_NFCE_SEM_CPF_CNPJ;
            double valorMaximoEmissaoNFSe = PDVNFCe.Objetos.clsParametros.LIMITE_EMISSAO_NFSE;
            double valorMaximoConsumidorFinal = VLR_MAX_CONSUMIDOR_FINAL;

            if (TodosLimitesInvalidos(valorMaximoEmissaoNFCe, valorMaximoEmissaoNFCeSemIdentificacao, valorMaximoEmissaoNFSe, valorMaximoConsumidorFinal))
                return true;

            if (!venda.getVendaAtual(ref dadosVenda, false))
                return true;

            if (IS_CAIXA_NFSE)
                return ValidarNFSe(ValorVenda, valorMaximoEmissaoNFSe);

            // A document string that parses to 0, such as all zeros, counts as no document.
            bool possuiCpfCnpj = !string.IsNullOrEmpty(dadosVenda.cgc_cpf) && dadosVenda.cgc_cpf.ToLong() > 0;
            if (possuiCpfCnpj)
                return ValidarNFCe(ValorVenda, valorMaximoEmissaoNFCe);

            return ValidarConsumidorFinal(ValorVenda, valorMaximoConsumidorFinal, valorMaximoEmissaoNFCeSemIdentificacao, dadosVenda);
        }
        /// <summary>
        /// Is true only when every limit passed is zero or negative. One positive limit is enough
        /// to keep the checks running.
        /// </summary>
        private bool TodosLimitesInvalidos(params double[] limites) {
            return limites.All(limite => limite <= 0);
        }
        /// <summary>
        /// A limit of zero or less disables this check, and the comparison is strict. With a limit
        /// of 3000, a 3000.00 sale passes and a 3000.01 sale is blocked.
        /// </summary>
        private bool ValidarNFSe(double valorVenda, double valorMaximoEmissaoNFSe) {
            if (valorVenda > valorMaximoEmissaoNFSe && valorMaximoEmissaoNFSe > 0) {
                MostrarMensagemDeCritica("NFSe", valorMaximoEmissaoNFSe, "LIMITE_EMISSAO_NFSE");
                return false;
            }
            return true;
        }
        /// <summary>
        /// Same rule as the NFSe check. With a limit of 5000, a sale of exactly 5000 is allowed and
        /// anything above it shows the message and returns false.
        /// </summary>
        private bool ValidarNFCe(double valorVenda, double valorMaximoEmissaoNFCe) {
            if (valorVenda > valorMaximoEmissaoNFCe && valorMaximoEmissaoNFCe > 0) {
                MostrarMensagemDeCritica("NFCe", valorMaximoEmissaoNFCe, "LIMITE_EMISSAO_NFCE");
                return false;
            }
            return true;
        }
        /// <summary>
        /// Checks two tiers, and the consumer limit is tested first, so it wins when both are
        /// exceeded. In either tier the operator must identify the buyer in
        /// frmIdentificaConsumidor. The sale passes only if a non-zero document is entered, no CNPJ
        /// block applies and AtualizarDadosVenda succeeds. A sale below both positive limits
        /// returns true without a dialog.
        /// </summary>
        private bool ValidarConsumidorFinal(
            double valorVenda,
            double valorMaximoConsumidorFinal,
            double valorMaximoEmissaoNFCeSemIdentificacao,
            PDV_VD dadosVenda
        ) {
            if (valorVenda > valorMaximoConsumidorFinal && valorMaximoConsumidorFinal > 0) {

                MostrarMensagemDeCritica("Consumidor Final", valorMaximoConsumidorFinal, "VLR_MAX_CONSUMIDOR_FINAL");

                // dadosVenda goes to the dialog by ref, and the checks after ShowDialog read
                // whatever cgc_cpf it holds once the dialog closes.
                using (var identificaConsumidor = new frmIdentificaConsumidor(ref dadosVenda, false)) {
                    identificaConsumidor.ShowDialog(this);

                    if (!string.IsNullOrEmpty(dadosVenda.cgc_cpf) && dadosVenda.cgc_cpf.ToLong() > 0) {

                        // The identified client code replaces cd_cli only when the dialog returned
                        // a positive code. Otherwise the sale keeps its current client.
                        if (identificaConsumidor.cd_cli_identificado > 0)
                            dadosVenda.cd_cli = identificaConsumidor.cd_cli_identificado;

                        // With the block on, a CNPJ found by EhCnpj in any of the three fields
                        // stops the sale. The fields are trimmed with ?. so a null field stays
                        // null instead of throwing.
                        if (PDVNFCe.Objetos.clsParametros.BLOQUEIO_EMISSAO_DE_NFCE_PARA_CLIENTE_CNPJ) {
                            string cgc_cpfTrimmed = dadosVenda.cgc_cpf?.Trim();
                            string nr_cartao_marka_trimmed = dadosVenda.nr_cartao_marka?.Trim();
                            string cpf_cliente_parceiro_trimmed = dadosVenda.cpf_cliente_parceiro?.Trim();

                            if (clsFuncoes.EhCnpj(cgc_cpfTrimmed) || clsFuncoes.EhCnpj(nr_cartao_marka_trimmed) || clsFuncoes.EhCnpj(cpf_cliente_parceiro_trimmed)) {
                                clsFuncoes.Advertencia("Não é possível realizar vendas para cliente CNPJ, para emissão de NFCe/MFe/eSAT, ajuste SINIEF nº 11/2025.\n\rGentileza direcionar o cliente ao balcão da loja para que seja emitida a venda diretamente no ORÇAMENTO!");
                                return false;
                            }
                        }
                        // If the database update fails, execution falls through to return false,
                        // so the sale is not finalised on unsaved identification data.
                        if (AtualizarDadosVenda(dadosVenda))
                            return true;
                    }
                }
                return false;
            } else if (valorVenda > valorMaximoEmissaoNFCeSemIdentificacao && valorMaximoEmissaoNFCeSemIdentificacao > 0) {
                MostrarMensagemDeCritica("NFCe Sem Identificação", valorMaximoEmissaoNFCeSemIdentificacao, "LIMITE_NFCE_SEM_CPF_CNPJ");

                using (var identificaConsumidor = new frmIdentificaConsumidor(ref dadosVenda, false)) {
                    identificaConsumidor.ShowDialog(this);

                    if (!string.IsNullOrEmpty(dadosVenda.cgc_cpf) && dadosVenda.cgc_cpf.ToLong() > 0) {
                        if (identificaConsumidor.cd_cli_identificado > 0)
                            dadosVenda.cd_cli = identificaConsumidor.cd_cli_identificado;

                        if (PDVNFCe.Objetos.clsParametros.BLOQUEIO_EMISSAO_DE_NFCE_PARA_CLIENTE_CNPJ) {
                            string cgc_cpfTrimmed = dadosVenda.cgc_cpf?.Trim();
                            string nr_cartao_marka_trimmed = dadosVenda.nr_cartao_marka?.Trim();
                            string cpf_cliente_parceiro_trimmed = dadosVenda.cpf_cliente_parceiro?.Trim();

                            if (clsFuncoes.EhCnpj(cgc_cpfTrimmed) || clsFuncoes.EhCnpj(nr_cartao_marka_trimmed) || clsFuncoes.EhCnpj(cpf_cliente_parceiro_trimmed)) {
                                clsFuncoes.Advertencia("Não é possível realizar vendas para cliente CNPJ, para emissão de NFCe/MFe/eSAT, ajuste SINIEF nº 11/2025.\n\rGentileza direcionar o cliente ao balcão da loja para que seja emitida a venda diretamente no ORÇAMENTO!");
                                return false;
                            }
                        }
                        if (AtualizarDadosVenda(dadosVenda))
                            return true;
                    }
                }
                return false;
            }

            return true;
        }
        /// <summary>
        /// Writes the document, client code and resp_imp_dados_consumidor into the sale row matched
        /// by company, branch, sale and register number. Single quotes in cgc_cpf are doubled so
        /// the SQL literal stays intact, and a null cgc_cpf is written as an empty string. The
        /// result is whatever ExecutaSQL returns.
        /// </summary>
        private bool AtualizarDadosVenda(PDVNFCe.ClassesBD.PDV_VD dadosVenda) {
            string sql = $@"
        UPDATE PDV_VD
        SET cgc_cpf = '{dadosVenda.cgc_cpf?.Replace("'", "''")}',
            cd_cli = {dadosVenda.cd_cli},
            resp_imp_dados_consumidor = '{dadosVenda.resp_imp_dados_consumidor}'
        WHERE cd_emp = {PDVNFCe.Objetos.clsObjetos.intCdEmp} AND cd_filial = {PDVNFCe.Objetos.clsObjetos.intCdFilial} AND cd_vd = {dadosVenda.cd_vd} AND cd_cx = {PDVNFCe.Objetos.clsObjetos.intNrCaixa}";

            return clsObjetos.CN.ExecutaSQL(sql);
        }
        /// <summary>
        /// N2 formats the limit with two decimals and the current culture's group separator, for
        /// example 10000 shows as 10.000,00 under a Brazilian culture.
        /// </summary>
        private void MostrarMensagemDeCritica(string tipo, double valorLimite, string parametro) {
            string mensagem = $@"
        Não é possível finalizar venda.
        Causa: Valor limite para emissão de {tipo} atingido.
        Vendas com valor acima de R$ {valorLimite:N2} será necessário emissão de uma {tipo}.
        Parâmetro: {parametro}";

            clsFuncoes.Critica(mensagem);
        }

        /// <summary>
        /// Applies only when the sale exceeds 10000 and also exceeds a positive
        /// VLR_MAX_CONSUMIDOR_FINAL. For example, 12000 against a limit of 15000, or against a
        /// limit of 0, passes without any checks. When both are exceeded, the sale needs an
        /// identified client that is not the default consumer, plus a complete address on that
        /// client's record.
        /// </summary>
        bool ValidaEnderecoCliente(double valorVenda) {

            #region Exige endereco do cliente em vendas maiores que 10 mil reais.
            if (valorVenda > 10000)  //R$10.000,00
            {
                double dbl_VLR_MAX_CONSUMIDOR_FINAL = VLR_MAX_CONSUMIDOR_FINAL;

                if (dbl_VLR_MAX_CONSUMIDOR_FINAL > 0 & valorVenda > dbl_VLR_MAX_CONSUMIDOR_FINAL) {
                    Venda _Venda = new Venda(Objetos.clsObjetos.CN);
                    Cliente _Cliente = new Cliente(Objetos.clsObjetos.CN);
                    PDV_VD _ClassePVd = new PDV_VD();

                    System.Text.StringBuilder _Msg = new System.Text.StringBuilder();

                    if (!_Venda.getVendaAtual(ref _ClassePVd, false)) {
                        clsFuncoes.Critica("Não foi possível retornar dados da venda para verificar cpf na nota obrigatorio por lei acima de " + valorVenda.ToString() + ".");
                        return false;
                    }

                    // Any one of four conditions rejects the sale: the client is the default
                    // consumer, the document is empty or zero, or resp_imp_dados_consumidor is 0.
                    if (_Cliente.GetClienteConsFinal() == _ClassePVd.cd_cli || string.IsNullOrEmpty(_ClassePVd.cgc_cpf) || _ClassePVd.cgc_cpf.ToLong() == 0 || ExtensionMethods.ToInt32(_ClassePVd.resp_imp_dados_consumidor) == 0) {
                        _Msg.AppendLine("Não é possível finalizar venda.");
                        _Msg.AppendLine("Causa: Cliente não informado.");
                        _Msg.AppendLine("Vendas com valor acima de R$10.000,00 é obrigatório a identificação do cliente com endereço completo.");
                        _Msg.AppendLine("Será necessário cancelar a venda atual e abrir uma nova venda identificando devidamente o cliente.");

                        clsFuncoes.Critica(_Msg.ToString());
                        return false;
                    }

                    System.Data.DataSet _Ds = new System.Data.DataSet();

                    System.Text.StringBuilder _Sql = new System.Text.StringBuilder();
                    _Sql.Clear();

                    // The LEFT JOIN keeps a client whose city is missing or unknown. COALESCE
                    // turns the missing IBGE codes into '' and 0, which the field checks below
                    // reject.
                    _Sql.Append("SELECT COALESCE(glb_cid.cd_municipio_ibge,'') as cd_municipio_ibge,");
                    _Sql.Append("     COALESCE(glb_cid.cd_uf_ibge, 0) as cd_uf_ibge,");
                    _Sql.Append("     rc_cli.cep, glb_cid.uf, rc_cli.bairro,");
                    _Sql.Append("     glb_cid.ds_cid, rc_cli.end_cli");
                    _Sql.Append(" FROM rc_cli");
                    _Sql.Append("     LEFT JOIN glb_cid");
                    _Sql.Append("         ON rc_cli.cd_cid = glb_cid.cd_cid");
                    _Sql.Append(" WHERE rc_cli.cd_emp = " + clsObjetos.intCdEmp.ToString());
                    _Sql.Append(" AND rc_cli.cd_cli = " + _ClassePVd.cd_cli.ToString());

                    if (!clsObjetos.CN.getReg(ref _Ds, _Sql, 1)) {
                        clsFuncoes.Critica("Não foi possível retornar dados do cliente para verificar endereço na nota obrigatorio por lei acima de R$10.000,00.");
                        return false;
                    }

                    // Only the first row is checked. A DBNull column becomes an empty string
                    // through ToString, so null address fields count as missing.
                    DataRow _Dr = _Ds.Tables[0].Rows[0];
                    if (string.IsNullOrEmpty(_Dr["cd_municipio_ibge"].ToString()) || _Dr["cd_uf_ibge"].ToString() == "0" || string.IsNullOrEmpty(_Dr["uf"].ToString()) || string.IsNullOrEmpty(_Dr["bairro"].ToString()) || string.IsNullOrEmpty(_Dr["ds_cid"].ToString()) || string.IsNullOrEmpty(_Dr["end_cli"].ToString())) {

                        _Msg.AppendLine("Não é possivel finalizar venda.");
                        _Msg.AppendLine("Causa: Endereço do cliente incompleto.");
                        _Msg.AppendLine("Em vendas com valores acima de R$10.000,00 é obrigatório informar o endereço completo do cliente.");
                        _Msg.AppendLine("Será necessário atualizar o cadastro do cliente e finalizar a venda novamente.");

                        clsFuncoes.Critica(_Msg.ToString());

                        return false;
                    }
                }
            }
            return true;
            #endregion
        }

        /// <summary>
        /// Above a positive VLR_MAX_CONSUMIDOR_FINAL, the sale needs a non-zero document and a
        /// non-zero resp_imp_dados_consumidor. If either is missing, the identification dialog
        /// opens in its true mode. The result is saved through Venda.AlteraVenda, not the direct
        /// UPDATE used by ValidarConsumidorFinal. A sale that already has both values returns true
        /// with no dialog.
        /// </summary>
        bool ValidaConsumidorFinalVenda(double valorVenda) {
            double dbl_VLR_MAX_CONSUMIDOR_FINAL = VLR_MAX_CONSUMIDOR_FINAL;
            if (dbl_VLR_MAX_CONSUMIDOR_FINAL > 0 && valorVenda > dbl_VLR_MAX_CONSUMIDOR_FINAL) {

                System.Text.StringBuilder _Msg = new System.Text.StringBuilder();
                Venda _Venda = new Venda(Objetos.clsObjetos.CN);
                Cliente _Cliente = new Cliente(Objetos.clsObjetos.CN);
                PDV_VD _ClassePVd = new PDV_VD();

                if (!_Venda.getVendaAtual(ref _ClassePVd, false)) {
                    clsFuncoes.Critica("Não foi possível retornar dados da venda para verificar cpf na nota obrigatorio por lei acima de " + dbl_VLR_MAX_CONSUMIDOR_FINAL.ToString() + ".");
                    return false;
                }

                if (string.IsNullOrEmpty(_ClassePVd.cgc_cpf.Trim()) || _ClassePVd.cgc_cpf.ToLong() == 0 || ExtensionMethods.ToInt32(_ClassePVd.resp_imp_dados_consumidor) == 0) {
                    _Msg.AppendLine("Não é possivel finalizar venda.");
                    _Msg.AppendLine("Causa:Não foi informado o CPF ou CNPJ do cliente.");
                    _Msg.AppendLine("Valores acima de R$:" + dbl_VLR_MAX_CONSUMIDOR_FINAL.ToString() + " é obrigatório a informação do CPF ou CNPJ.");
                    _Msg.AppendLine("Conforme determina o Decreto nº 29907/2009,alterado pelo art 24 do Decreto 31139/2013.");

                    clsFuncoes.Critica(_Msg.ToString());

                    // The dialog is modal, so the checks below run only after the operator closes
                    // it, and they read the values it left in _ClassePVd.
                    frmIdentificaConsumidor _frmIdentifica = new frmIdentificaConsumidor(ref _ClassePVd, true);
                    _frmIdentifica.ShowDialog(this);
                    _frmIdentifica.Dispose();
                    _frmIdentifica.Close();
                    _frmIdentifica = null;

                    if (PDVNFCe.Objetos.clsParametros.BLOQUEIO_EMISSAO_DE_NFCE_PARA_CLIENTE_CNPJ) {
                        string cgc_cpfTrimmed = _ClassePVd.cgc_cpf?.Trim();
                        string nr_cartao_marka_trimmed = _ClassePVd.nr_cartao_marka?.Trim();
                        string cpf_cliente_parceiro_trimmed = _ClassePVd.cpf_cliente_parceiro?.Trim();

                        if (clsFuncoes.EhCnpj(cgc_cpfTrimmed) || clsFuncoes.EhCnpj(nr_cartao_marka_trimmed) || clsFuncoes.EhCnpj(cpf_cliente_parceiro_trimmed)) {
                            clsFuncoes.Advertencia("Não é possível realizar vendas para cliente CNPJ, para emissão de NFCe/MFe/eSAT, ajuste SINIEF nº 11/2025.\n\rGentileza direcionar o cliente ao balcão da loja para que seja emitida a venda diretamente no ORÇAMENTO!");
                            return false;
                        }
                    }
                    // Identification is checked again after the dialog. Closing it without a
                    // document or the resp flag blocks the sale without saving anything.
                    if (_ClassePVd.resp_imp_dados_consumidor == 0 || _ClassePVd.cgc_cpf.ToLong() == 0) {
                        return false;
                    }

                    _Venda.DadosVenda = _ClassePVd;

                    if (!_Venda.AlteraVenda(true)) {
                        return false;
                    }
                }
            }
            return true;
        }

        #region Inutilizacao
        /// <summary>
        /// Runs only when VALIDAR_PENDENCIA_INUTILIZACAO is on. It looks for cancelled sales of
        /// this company, branch and register whose est_nfce_canc row has sts_pend 2, and if one
        /// exists it shows frmPendenciaInutilizacao modally. Any exception is caught and ignored,
        /// so this check never stops the caller.
        /// </summary>
        void VerificaInutilizacaoPendente() {
            try {

                if (Objetos.clsParametros.VALIDAR_PENDENCIA_INUTILIZACAO) {

                    System.Text.StringBuilder
                        _Sql = new System.Text.StringBuilder();
                    DataSet
                        _Ds = new DataSet();

                    _Sql.Append(" SELECT b.sts_pend");
                    _Sql.Append(" FROM pdv_vd a inner join est_nfce_canc b on a.cd_emp = b.cd_emp and a.cd_filial = b.cd_filial and a.cd_vd = b.cd_vd ");
                    _Sql.Append(" WHERE a.cd_emp = " + clsObjetos.intCdEmp.ToString());
                    _Sql.Append(" 	AND a.cd_filial = " + clsObjetos.intCdFilial.ToString());
                    _Sql.Append(" 	AND a.cd_cx = " + clsObjetos.intNrCaixa.ToString());
                    _Sql.Append(" 	AND a.st_vd = " + enumStVd.stCancelada.GetHashCode().ToString());
                    _Sql.Append(" 	AND b.sts_pend = 2");

                    if (!clsObjetos.CN.getReg(ref _Ds, _Sql, 1))
                        return;

                    // The query only returns rows with sts_pend 2, so any row it returns passes
                    // this test and opens the pending form.
                    if (ExtensionMethods.ToLong(_Ds.Tables[0].Rows[0]["sts_pend"]) > 0) {

                        frmPendenciaInutilizacao
                            _frmPend = new frmPendenciaInutilizacao();

                        _frmPend.ShowDialog();
                        _frmPend.Focus();
                        _frmPend = null;
                        // Re-enables the form after the modal dialog closes so the operator can
                        // keep selling.
                        this.Enabled = true;
                    }
                }
            }
            catch (Exception) {
            }
        }
        #endregion

        #region Eventos
        /// <summary>
        /// Does nothing while the form is disabled. During hour 23 it keeps the timer and label on
        /// and shows the minutes left as the distance from minute 59; for example, 23:45 shows 14.
        /// Outside hour 23 it turns the timer off and hides the label, but only if the timer was
        /// still on.
        /// </summary>
        private void fechamentocaixa_Tick(object sender, EventArgs e) {
            if (!this.Enabled) return;

            if (ExtensionMethods.ToDate(clsFuncoes.GetHora()).Hour == 23) {
                if (!fechamentocaixa.Enabled) {
                    fechamentocaixa.Enabled = true;
                    lblFechaCaixa.Visible = true;
                }

                lblFechaCaixa.Text = string.Empty;
                clsFuncoes.Pausa(.4, true);
                lblFechaCaixa.Text += "Faltam " + Math.Abs(ExtensionMethods.ToDate(clsFuncoes.GetHora()).Minute - 59).ToString() + " ,minutos para o fechamento do caixa.";
            }
            else {
                if (!fechamentocaixa.Enabled) return;

                fechamentocaixa.Enabled = false;
                lblFechaCaixa.Text = string.Empty;
                lblFechaCaixa.Visible = false;
            }

        }
        #endregion

        /// <summary>
        /// Up and Down move the selection one row and stop at the first and last rows. Any other
        /// key leaves intNewRow at 0, which selects the first row. An empty grid is left unchanged.
        /// </summary>
        void NavegaGrid(KeyEventArgs e) {
            int intNewRow = 0;

            if (grvProdutos.Rows.Count == 0)
                return;

            if (e.KeyCode == Keys.Up)
                intNewRow = grvProdutos.CurrentRow.Index - 1;
            else if (e.KeyCode == Keys.Down)
                intNewRow = grvProdutos.CurrentRow.Index + 1;

            if ((intNewRow >= 0) && (intNewRow < grvProdutos.Rows.Count)) {
                grvProdutos.CurrentCell = grvProdutos.Rows[intNewRow].Cells[0];
                grvProdutos.Rows[intNewRow].Selected = true;
            }
        }

        /// <summary>
        /// Runs only when Reshop exists and its applied discount type is ambos or reshop, and
        /// VendaAberta(true) finds an open sale. The card number is used as the lookup key before
        /// cgc_cpf. The client lookup, discount application and grid refresh happen only when the
        /// sale has a non-empty nsu_vnd.
        /// </summary>
        void InserirPromoCodeVendas() {
            if (Reshop != null) {
                if (Reshop.TipoDescontoAplicado == PDVNFCe.Objetos.enumMotorDesconto.ambos || Reshop.TipoDescontoAplicado == PDVNFCe.Objetos.enumMotorDesconto.reshop) {
                    PersistenciaDB.Venda _Objeto = new PersistenciaDB.Venda(PDVNFCe.Objetos.clsObjetos.CN);

                    if (_Objeto.VendaAberta(true)) {

                        string _CPFUtilizar = string.Empty;
                        if (_Objeto.DadosVenda != null) {
                            if (string.IsNullOrEmpty(_CPFUtilizar)) _CPFUtilizar = _Objeto.DadosVenda.nr_cartao_marka;
                            if (string.IsNullOrEmpty(_CPFUtilizar)) _CPFUtilizar = _Objeto.DadosVenda.cgc_cpf;

                            if (!string.IsNullOrEmpty(_Objeto.DadosVenda.nsu_vnd)) {
                                Reshop.ConsultaClienteReshop(_CPFUtilizar, this);
                                // Reshop goes to the Venda object by ref after the client lookup,
                                // so AplicaDescReshop works with the data that lookup just loaded.
                                _Objeto.SetApiReShop(ref Reshop);
                                _Objeto.AplicaDescReshop(_Objeto.DadosVenda);
                                MostraProdutos();
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Needs ApiPropz to be set and enabled for the branch, and the current sale to be
        /// readable. Discounts are applied only to sales that are not televendas (nr_ped_televd 0),
        /// and only when an item already carries the TipoDescontoApiPropz type, the sale has
        /// utiliza_desc_propz_orc 1, or clienteInformouTelCRM is 1. Otherwise a warning appears,
        /// but only when Program.chamadoPeloAtalho is set.
        /// </summary>
        void ApresentaTelaDescontosPropz() {

            if (ApiPropz == null || !ApiPropz.estaLiberadoParaFilial) {
                return;
            }
            Venda
                _Venda = new Venda(Objetos.clsObjetos.CN);

            PDV_VD _ClassePVd = new PDV_VD();

            if (!_Venda.getVendaAtual(ref _ClassePVd, false)) {
                return;
            }
            long codVd = _ClassePVd.cd_vd;
            bool feitoPeloTelevendas = _ClassePVd.nr_ped_televd > 0;            
            // Only items with status stNormal are read, so cancelled items never trigger or
            // receive these discounts.
            var itensVd = _Venda.ObtenhaListaDeItensDaVenda(clsObjetos.intCdEmp, clsObjetos.intCdFilial, codVd, enumStProdVd.stNormal, "", false, false, false);
                
            var verificarSeTemDescExclPropz = itensVd.Any(x => x.tipo_desconto == enumTipoDesconto.TipoDescontoApiPropz.GetHashCode());

            var telev = PersistenciaDB.Venda.clienteInformouTelCRM;

            if (!feitoPeloTelevendas && (verificarSeTemDescExclPropz || _ClassePVd.utiliza_desc_propz_orc == 1 || telev == 1)) {
                // VendaAberta(true) is called before AplicaDescPropz because the arguments read
                // _Venda.DadosVenda, which this call is expected to load.
                _Venda.VendaAberta(true);
                _Venda.SetApiPropz(ref ApiPropz);
                _Venda.AplicaDescPropz(_Venda.DadosVenda.cd_vd, _Venda.DadosVenda, this, itensVd);
                MostraProdutos();
                retornarAoPdvTelaMelhorDesconto = _Venda.retornarAoPdvTelaMelhorDesconto;
            } else {
                if (Program.chamadoPeloAtalho) {
                    clsFuncoes.Advertencia("Nenhum produto da lista contém desconto exclusivo propz");
                    // The flag is reset after warning, so a later call not started from the
                    // shortcut stays silent.
                    Program.chamadoPeloAtalho = false;
                }
            }
        }

        void UtilizaValidacaoDeLote()
            => ValidaLote();
        
        void UtilizaValidacaoDeLoteItem(long codigoProduto) {
            ValidaLoteItem(codigoProduto);
        }
        /// <summary>
        /// Dispatches on TP_VALIDACAO_LOTE_PDV. Values 99 and 0 do nothing here. Value 98 inserts a
        /// product lot only when CTR_LOTE_PROD is on. Every other value, such as 5, goes to
        /// InserirLoteProdFarmaceutico.
        /// </summary>
        void ValidaLote() {
            switch (TP_VALIDACAO_LOTE_PDV) {
                case 99: //Não controlado lote e nem produtos farmaceuticos
                    break;

                case 0: //Controla lote
                    break;

                case 98: //Controla  lote, parametro para identificaR se  pode controlar os lotes nas vendas
                    if (clsParametros.CTR_LOTE_PROD) {
                        InserirLoteProduto();
                    }
                    break;

                default: //Controla lote de produto farmacêutico
                    InserirLoteProdFarmaceutico();
                    break;
            }

        }

        
    }
}
