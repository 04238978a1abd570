/*
 * Describes lookup searches for the point-of-sale screens and opens a modal lookup dialog over the
 * grid they feed. Each search method of clsPesquisas appends search options (mtzPesquisa) and grid
 * column formats (mtzFormato) to the static lists on clsObjetos. It then composes SQL pieces
 * (fields, tables, criterion) filtered by the current company and, where used, branch, and passes
 * them to frmConsPDV, shown modally over the owner form. The lists are emptied only by the
 * clsPesquisas constructor, so each search should run on a fresh instance or entries from earlier
 * searches stay in the lists.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace PDVNFCe.Objetos
{
    /// <summary>
    /// One search option offered in the lookup: a caption, the database column it targets, and the
    /// comparison used.
    /// </summary>
    public class mtzPesquisa
    {
        #region Declaracoes
        public string Descricao { get; set; }
        public string Campo { get; set; }
        /// <summary>
        /// The comparison kind; the values set below are "LIKE", "=" and "=''", with the column
        /// named in Campo.
        /// </summary>
        public string TipoPesq { get; set; }
        #endregion
        public mtzPesquisa(string strDescricao, string strCampo, string strTipoPesq)
        {
            this.Descricao = strDescricao;
            this.Campo = strCampo;
            this.TipoPesq = strTipoPesq;
        }
    }

    /// <summary>
    /// Mnemônico para formato dos dados da coluna da grid
    /// </summary>
    public class mtzFormato
    {
        /// <summary>
        /// Header caption of one grid column; the search methods add one entry per selected SQL
        /// column, in the same order as the field list.
        /// </summary>
        public string Descricao { get; set; }
        /// <summary>
        /// Column width passed with the caption; the search methods use 70 to 300, and 0 for the
        /// hidden-looking columns of the doctor search.
        /// </summary>
        public int Tamanho { get; set; }
        /// <summary>
        /// Display format, empty by default; values like "000000" and "N2" read as .NET numeric
        /// format strings, where "000000" pads 42 to 000042 and "N2" shows two decimals.
        /// </summary>
        public string Formato { get; set; }
        public mtzFormato(string strDescricao, int intTamanho, string strFormato = "")
        {
            this.Descricao = strDescricao;
            this.Tamanho = intTamanho;
            this.Formato = strFormato;
        }
    }

    /// <summary>
    /// Mnemônico para retorno dos dados do form
    /// Os atributos serão os retornos dos dados
    /// </summary>
    public class mtzRetorno
    {
        /// <summary>
        /// Four free string slots; the constructor of clsPesquisas creates the list of these empty,
        /// and no method here fills it.
        /// </summary>
        public string Retorno1 { get; set; }
        public string Retorno2 { get; set; }
        public string Retorno3 { get; set; }
        public string Retorno4 { get; set; }

        public mtzRetorno(string strRetorno1, string strRetorno2, string strRetorno3, string strRetorno4)
        {
            this.Retorno1 = strRetorno1;
            this.Retorno2 = strRetorno2;
            this.Retorno3 = strRetorno3;
            this.Retorno4 = strRetorno4;
        }
    }

    /// <summary>
    /// Builds and opens each lookup; every public method follows the same sequence of filling the
    /// shared lists, composing the query, then blocking on the dialog.
    /// </summary>
    class clsPesquisas
    {
        #region Declarações   
        /// <summary>
        /// Owner window for the modal dialogs; set by the constructor and replaceable through
        /// frmOwner before a search runs.
        /// </summary>
        private System.Windows.Forms.Form _frmOwner;
        public System.Windows.Forms.Form frmOwner
        {
            get
            {
                return this._frmOwner;
            }
            set
            {
                this._frmOwner = value;
            }
        }
        #endregion
        /// <summary>
        /// Replaces the three shared lists with new empty ones, which is the only reset; calling
        /// two search methods on one instance would leave both sets of options and columns in the
        /// lists.
        /// </summary>
        public clsPesquisas(System.Windows.Forms.Form frmOwner)
        {
            clsObjetos.lstPesquisa = new List<mtzPesquisa>();
            clsObjetos.lstFormato = new List<mtzFormato>();
            clsObjetos.lstRetorno = new List<mtzRetorno>();

            this._frmOwner = frmOwner;
        }

        /// <summary>
        /// Operator lookup over glb_usu with no criterion, so every row of that table is listed.
        /// </summary>
        public void Usuarios()
        {
            clsObjetos.lstPesquisa.Add(new mtzPesquisa("Nome operador", "NM_USU", "LIKE"));
            clsObjetos.lstFormato.Add(new mtzFormato("Código", 70, "000000"));
            clsObjetos.lstFormato.Add(new mtzFormato("Operador", 200));

            clsConsulta objConsulta = new clsConsulta();
            objConsulta.strCampos = "cd_usu, nm_usu";
            objConsulta.strTabelas = "glb_usu";
            objConsulta.strCriterio = string.Empty;

            // ShowDialog blocks until the user closes the dialog, so the shared lists stay as
            // filled here for the whole time the dialog is open.
            PDVNFCe.Forms.frmConsPDV frmConsPDV = new PDVNFCe.Forms.frmConsPDV(objConsulta.strCampos, objConsulta.strTabelas, objConsulta.strCriterio);
            frmConsPDV.ShowDialog(this._frmOwner);
            frmConsPDV.Close();
        }

        public void Funcionarios()
        {
            clsObjetos.lstPesquisa.Add(new mtzPesquisa("Nome Funcionário", "NM_FUN", "LIKE"));
            clsObjetos.lstFormato.Add(new mtzFormato("Código", 70, "000000"));
            clsObjetos.lstFormato.Add(new mtzFormato("Nome Funcionário", 200));

            clsConsulta objConsulta = new clsConsulta();
            objConsulta.strCampos = "cd_fun, nm_fun";
            objConsulta.strTabelas = "fp_func";
            // The company code is concatenated as a number into the SQL text, giving for example
            // "cd_emp = 1".
            objConsulta.strCriterio = "cd_emp = " + clsObjetos.intCdEmp;

            PDVNFCe.Forms.frmConsPDV frmConsPDV = new PDVNFCe.Forms.frmConsPDV(objConsulta.strCampos, objConsulta.strTabelas, objConsulta.strCriterio);
            frmConsPDV.ShowDialog(this._frmOwner);
            frmConsPDV.Close();
        }

        /// <summary>
        /// Product lookup, or service lookup when ehServico is true; the flag only changes captions
        /// and adds a product-type filter.
        /// </summary>
        public void Produtos(bool ehServico = false)
        {
            // One parameter read drives both the extra grid formats and the extra price fields,
            // which keeps the two lists the same length (4 columns without it, 6 with it).
            bool relatorioPrecoComOferta = clsParametros.PERMITE_CONS_PRECO_PDV;
            string strDescricao = "Produto";
            // With ehServico true the captions read "Descrição Serviço" and "Nome Usual Serviço"
            // instead of the product wording.
            if (ehServico)
            {
                strDescricao = "Serviço";
            }
            // Search columns are qualified with EST_PROD because the query joins three tables that
            // share key column names.
            clsObjetos.lstPesquisa.Add(new mtzPesquisa("Descrição " + strDescricao, "EST_PROD.DS_PROD", "LIKE"));
            clsObjetos.lstPesquisa.Add(new mtzPesquisa("Nome Usual", "EST_PROD.DS_USUAL", "LIKE"));
            clsObjetos.lstFormato.Add(new mtzFormato("Código", 70, "000000"));
            clsObjetos.lstFormato.Add(new mtzFormato("Descrição " + strDescricao, 200));
            clsObjetos.lstFormato.Add(new mtzFormato("Nome Usual " + strDescricao, 200));
            clsObjetos.lstFormato.Add(new mtzFormato("Estoque", 70, "000"));
            if (relatorioPrecoComOferta)
            {
                clsObjetos.lstFormato.Add(new mtzFormato("Preço", 70, "N2"));
                clsObjetos.lstFormato.Add(new mtzFormato("Oferta", 70, "N2"));
            }

            clsConsulta objConsulta = new clsConsulta();
            // Selected fields map in order to Código, Descrição, Nome Usual and Estoque above.
            objConsulta.strCampos = "est_prod.cd_prod, est_prod.ds_prod, est_prod.ds_usual, est_prod_cpl.qt_est";
            if (relatorioPrecoComOferta)
            {
                objConsulta.strCampos += " ,est_prod_preco.vlr_tabela, est_prod_preco.vlr_oferta";
            }
            // Both joins are INNER, so a product without a complement row or without a price row
            // for this company is left out of the results.
            objConsulta.strTabelas = " est_prod";
            objConsulta.strTabelas += " INNER JOIN est_prod_cpl";
            objConsulta.strTabelas += "     ON est_prod.cd_emp = est_prod_cpl.cd_emp";
            objConsulta.strTabelas += "     AND est_prod.cd_prod = est_prod_cpl.cd_prod";
            objConsulta.strTabelas += " INNER JOIN est_prod_preco";
            objConsulta.strTabelas += "     ON est_prod.cd_emp = est_prod_preco.cd_emp";
            objConsulta.strTabelas += "     AND est_prod.cd_prod = est_prod_preco.cd_prod";
            // Prices are restricted to the current company and branch, and only price rows whose
            // sts_preco is 0 are included.
            objConsulta.strCriterio = " est_prod_preco.cd_emp = " + clsObjetos.intCdEmp;
            objConsulta.strCriterio += " AND est_prod_preco.cd_filial = " + clsObjetos.intCdFilial;
            objConsulta.strCriterio += " AND est_prod_preco.sts_preco = 0";
            if (ehServico)
            {
                // For an enum, GetHashCode returns its underlying integer value, so this compares
                // tp_prod with the numeric value of tpProdServico.
                objConsulta.strCriterio += " AND est_prod_cpl.tp_prod = " + enumTpProd.tpProdServico.GetHashCode();
            }

            PDVNFCe.Forms.frmConsPDV frmConsPDV = new PDVNFCe.Forms.frmConsPDV(objConsulta.strCampos, objConsulta.strTabelas, objConsulta.strCriterio);
            frmConsPDV.ShowDialog(this._frmOwner);
            frmConsPDV.Close();
        }

        /// <summary>
        /// Runs the product lookup with the service captions and type filter.
        /// </summary>
        public void Servicos()
        {
            Produtos(ehServico: true);
        }

        /// <summary>
        /// Shows the items of the current sale, identified by PersistenciaDB.Venda.lngCdVd, as a
        /// full SELECT instead of field, table and criterion pieces.
        /// </summary>
        public void ProdutosVenda()
        {
            clsObjetos.lstPesquisa.Add(new mtzPesquisa("Descrição Produto", "ds_usual", "LIKE"));
            // Six formats match the six output columns cd_it, ds_usual, qt_it, vlr_it, vlr_desc_it
            // and vlr_liq_it of both union branches.
            clsObjetos.lstFormato.Add(new mtzFormato("Item", 70, "000"));
            clsObjetos.lstFormato.Add(new mtzFormato("Descrição do Produto", 200));
            clsObjetos.lstFormato.Add(new mtzFormato("Qtde", 70, "N2"));
            clsObjetos.lstFormato.Add(new mtzFormato("Preço Unitário", 70, "N2"));
            clsObjetos.lstFormato.Add(new mtzFormato("Desconto", 70, "N2"));
            clsObjetos.lstFormato.Add(new mtzFormato("Total", 70, "N2"));

            StringBuilder strconsulta = new StringBuilder();
            strconsulta.Append(" SELECT * ");
            strconsulta.Append(" FROM (");
            // buscando produtos que não são kit
            strconsulta.Append("     SELECT pdv_vd_it.cd_it, est_prod.ds_usual, pdv_vd_it.qt_it,");
            strconsulta.Append("         pdv_vd_it.vlr_it, pdv_vd_it.vlr_desc_it, pdv_vd_it.vlr_liq_it");
            strconsulta.Append("     FROM pdv_vd_it");
            strconsulta.Append("         INNER JOIN est_prod");
            strconsulta.Append("         ON pdv_vd_it.cd_emp = est_prod.cd_emp");
            strconsulta.Append("         AND pdv_vd_it.cd_prod = est_prod.cd_prod");
            strconsulta.Append("     WHERE pdv_vd_it.cd_emp = " + clsObjetos.intCdEmp);
            strconsulta.Append("     AND pdv_vd_it.cd_filial = " + clsObjetos.intCdFilial);
            strconsulta.Append("     AND pdv_vd_it.cd_vd = " + PersistenciaDB.Venda.lngCdVd);
            // A kit code of 0 marks a standalone item, and only items whose status equals
            // stNormal's integer value are listed.
            strconsulta.Append("     AND pdv_vd_it.cd_prod_kit = 0");
            strconsulta.Append("     AND pdv_vd_it.st_it = " + enumStProdVd.stNormal.GetHashCode());
            // buscando produtos que são kit
            strconsulta.Append("     UNION ");
            // Kit components are collapsed into one row per kit: the lowest item number stands for
            // the kit and the kit quantity replaces the component quantity.
            strconsulta.Append("     SELECT min(pdv_vd_it.cd_it) as cd_it, est_prod.ds_usual, pdv_vd_it.qt_it_kit as qt_it,");
            // The unit price is the sum of each component total divided by the kit quantity; two
            // components totalling 10 and 6 in a kit of quantity 2 give 10/2 + 6/2 = 8, the
            // discount is fixed at 0 and the net total is summed.
            strconsulta.Append("         sum(pdv_vd_it.vlr_tot_it/pdv_vd_it.qt_it_kit) as vlr_it, 0 as vlr_desc_it, sum(pdv_vd_it.vlr_liq_it) as vlr_liq_it");
            strconsulta.Append("     FROM pdv_vd_it ");
            strconsulta.Append("         INNER JOIN est_prod");
            strconsulta.Append("         ON pdv_vd_it.cd_emp = est_prod.cd_emp");
            // Joining on cd_prod_kit instead of cd_prod makes the row show the kit product's name,
            // not a component's.
            strconsulta.Append("         AND pdv_vd_it.cd_prod_kit = est_prod.cd_prod");
            strconsulta.Append("     WHERE pdv_vd_it.cd_emp = " + clsObjetos.intCdEmp);
            strconsulta.Append("     AND pdv_vd_it.cd_filial = " + clsObjetos.intCdFilial);
            strconsulta.Append("     AND pdv_vd_it.cd_vd = " + PersistenciaDB.Venda.lngCdVd);
            strconsulta.Append("     AND pdv_vd_it.cd_prod_kit > 0");
            strconsulta.Append("     AND pdv_vd_it.st_it = " + enumStProdVd.stNormal.GetHashCode());
            // Grouping by cd_seq_kit keeps two separate sales of the same kit as two rows, and the
            // union is wrapped as derived table itens so its columns, such as ds_usual in the
            // search option, can be named unqualified.
            strconsulta.Append(" GROUP BY pdv_vd_it.cd_seq_kit, est_prod.ds_usual, pdv_vd_it.qt_it_kit, pdv_vd_it.st_it) as itens");

            // This overload takes the whole statement as a StringBuilder plus an empty string.
            PDVNFCe.Forms.frmConsPDV frmConsPDV = new PDVNFCe.Forms.frmConsPDV(strconsulta, "");
            frmConsPDV.ShowDialog(this._frmOwner);
            frmConsPDV.Close();
        }

        /// <summary>
        /// Client lookup over rc_cli for the current company; booConsOnline is passed through to
        /// the dialog unchanged.
        /// </summary>
        public void Clientes(bool booConsOnline = false)
        {
            clsObjetos.lstPesquisa.Add(new mtzPesquisa("Nome Razão Social", "rz_cli", "LIKE"));
            clsObjetos.lstPesquisa.Add(new mtzPesquisa("Nome Fantasia", "nm_fant", "LIKE"));
            // The CPF/CNPJ option uses "=''" instead of LIKE, unlike the two name options.
            clsObjetos.lstPesquisa.Add(new mtzPesquisa("CGC/CPF", "cgc_cpf", "=''"));
            clsObjetos.lstFormato.Add(new mtzFormato("Código", 70, "000000"));
            clsObjetos.lstFormato.Add(new mtzFormato("Nome", 200));

            clsConsulta objConsulta = new clsConsulta();
            objConsulta.strCampos = "cd_cli, rz_cli";
            objConsulta.strTabelas = "rc_cli";
            objConsulta.strCriterio = "cd_emp = " + clsObjetos.intCdEmp;

            PDVNFCe.Forms.frmConsPDV frmConsPDV = new PDVNFCe.Forms.frmConsPDV(objConsulta.strCampos, objConsulta.strTabelas, objConsulta.strCriterio, 0, booConsOnline);
            frmConsPDV.ShowDialog(this._frmOwner);
            frmConsPDV.Close();
        }

        /// <summary>
        /// Client lookup that also shows the client's agreement, limited to clients whose sts_cli
        /// is 0.
        /// </summary>
        public void ClientesNomeConvenio(bool booConsOnline = false)
        {
            clsObjetos.lstPesquisa.Add(new mtzPesquisa("Nome Razão Social", "cli.rz_cli", "LIKE"));
            clsObjetos.lstPesquisa.Add(new mtzPesquisa("Nome Fantasia", "cli.nm_fant", "LIKE"));
            clsObjetos.lstPesquisa.Add(new mtzPesquisa("CGC/CPF", "cli.cgc_cpf", "LIKE"));
            clsObjetos.lstFormato.Add(new mtzFormato("Código", 70, "000000"));
            clsObjetos.lstFormato.Add(new mtzFormato("Nome", 200));
            clsObjetos.lstFormato.Add(new mtzFormato("CGC/CPF", 100));
            clsObjetos.lstFormato.Add(new mtzFormato("Código Conv.", 70, "000000"));
            clsObjetos.lstFormato.Add(new mtzFormato("Convênio", 200));

            clsConsulta objConsulta = new clsConsulta();
            objConsulta.strCampos = " cli.cd_cli, cli.rz_cli, cli.cgc_cpf, conv.cd_conv, conv.ds_conv";
            objConsulta.strTabelas = " rc_cli cli";
            // A LEFT JOIN keeps clients with no agreement row; for them the agreement code and
            // description come back NULL.
            objConsulta.strTabelas += " LEFT JOIN v_pdv_vd_rc_cli_conv conv";
            objConsulta.strTabelas += "     ON cli.cd_emp = conv.cd_emp";
            objConsulta.strTabelas += "     AND cli.cd_cli = conv.cd_cli";
            objConsulta.strCriterio = " cli.cd_emp = " + clsObjetos.intCdEmp;
            objConsulta.strCriterio += " and cli.sts_cli = 0";

            // Passes the same online flag as Clientes plus further positional arguments whose
            // meaning is defined inside frmConsPDV.
            PDVNFCe.Forms.frmConsPDV frmConsPDV = new PDVNFCe.Forms.frmConsPDV(objConsulta.strCampos, objConsulta.strTabelas, objConsulta.strCriterio, 0, booConsOnline, 0, 3, 2, 3, false);
            frmConsPDV.ShowDialog(this._frmOwner);
            frmConsPDV.Close();
        }

        public void Entidades()
        {
            clsObjetos.lstPesquisa.Add(new mtzPesquisa("Nome da Entidade", "nm_entid", "LIKE"));
            clsObjetos.lstFormato.Add(new mtzFormato("Código", 70, "000000"));
            clsObjetos.lstFormato.Add(new mtzFormato("Nome", 200));

            clsConsulta objConsulta = new clsConsulta();
            objConsulta.strCampos = "cd_entid, nm_entid";
            objConsulta.strTabelas = "est_entidade_doacao";
            objConsulta.strCriterio = "cd_emp = " + clsObjetos.intCdEmp;
            objConsulta.strCriterio += " and sts_entid = 0 ";

            PDVNFCe.Forms.frmConsPDV frmConsPDV = new PDVNFCe.Forms.frmConsPDV(objConsulta.strCampos, objConsulta.strTabelas, objConsulta.strCriterio);
            frmConsPDV.ShowDialog(this._frmOwner);
            frmConsPDV.Close();
        }

        /// <summary>
        /// Lookup of agreement clients from the v_pdv_vd_rc_cli_conv view, split into two disjoint
        /// groups by esp_cli.
        /// </summary>
        public void Conveniados(bool booConvExterno = false)
        {
            clsObjetos.lstPesquisa.Add(new mtzPesquisa("Nome Razão Social", "rz_cli", "LIKE"));
            clsObjetos.lstPesquisa.Add(new mtzPesquisa("Nome Fantasia", "nm_fant", "LIKE"));
            clsObjetos.lstPesquisa.Add(new mtzPesquisa("CGC/CPF", "cgc_cpf", "LIKE"));
            clsObjetos.lstFormato.Add(new mtzFormato("Código", 70, "000000"));
            clsObjetos.lstFormato.Add(new mtzFormato("Nome", 200));
            clsObjetos.lstFormato.Add(new mtzFormato("CGC/CPF", 100));
            clsObjetos.lstFormato.Add(new mtzFormato("Matrícula", 100));
            clsObjetos.lstFormato.Add(new mtzFormato("Convênio", 200));

            clsConsulta objConsulta = new clsConsulta();
            objConsulta.strCampos = "cd_cli, rz_cli, cgc_cpf, matricula, ds_conv";
            objConsulta.strTabelas = "v_pdv_vd_rc_cli_conv";
            objConsulta.strCriterio = "cd_emp = " + clsObjetos.intCdEmp;
            // True lists only rows with esp_cli equal to 3, false lists all others, so one call
            // never returns both groups.
            if (booConvExterno)
            {
                objConsulta.strCriterio += " AND esp_cli = 3";
            }
            else
            {
                objConsulta.strCriterio += " AND esp_cli <> 3";
            }

            PDVNFCe.Forms.frmConsPDV frmConsPDV = new PDVNFCe.Forms.frmConsPDV(objConsulta.strCampos, objConsulta.strTabelas, objConsulta.strCriterio);
            frmConsPDV.ShowDialog(this._frmOwner);
            frmConsPDV.Close();
        }

        /// <summary>
        /// Loyalty-card lookup that always runs with booConsOnline set to true.
        /// </summary>
        public void ClientesFidelidade()
        {
            // The name option searches nm_fant while the grid's name column shows rz_cli.
            clsObjetos.lstPesquisa.Add(new mtzPesquisa("Nome Cliente", "nm_fant", "LIKE"));
            clsObjetos.lstPesquisa.Add(new mtzPesquisa("CPF", "cgc_cpf", "LIKE"));
            clsObjetos.lstFormato.Add(new mtzFormato("Código", 70, "000000"));
            clsObjetos.lstFormato.Add(new mtzFormato("Nome Cliente", 300));
            clsObjetos.lstFormato.Add(new mtzFormato("CPF", 100));
            clsObjetos.lstFormato.Add(new mtzFormato("Número do Cartão", 100));

            clsConsulta objConsulta = new clsConsulta();
            objConsulta.strCampos = "rc_cli.cd_cli, rc_cli.rz_cli, rc_cli.cgc_cpf, rc_cli_fideli_cartao.nr_cartao";
            // The tables are joined through the WHERE criterion on company and client, so a client
            // with several cards appears once per card and a client with none does not appear.
            objConsulta.strTabelas = "rc_cli, rc_cli_fideli_cartao";
            objConsulta.strCriterio = " rc_cli.cd_emp = rc_cli_fideli_cartao.cd_emp";
            objConsulta.strCriterio += " AND rc_cli.cd_cli = rc_cli_fideli_cartao.cd_cli";
            objConsulta.strCriterio += " AND rc_cli.cd_emp = " + clsObjetos.intCdEmp;

            PDVNFCe.Forms.frmConsPDV frmConsPDV = new PDVNFCe.Forms.frmConsPDV(objConsulta.strCampos, objConsulta.strTabelas, objConsulta.strCriterio, booConsOnline: true);
            frmConsPDV.ShowDialog(this._frmOwner);
            frmConsPDV.Close();
        }
        /// <summary>
        /// Credit client lookup with four search options and three grid columns; the caller chooses
        /// whether it runs online.
        /// </summary>
        public void ClienteCrediario(bool _booConsOnline)
        {
            clsObjetos.lstPesquisa.Add(new mtzPesquisa("Nome Cliente", "rz_cli", "LIKE"));
            clsObjetos.lstPesquisa.Add(new mtzPesquisa("Codigo Cliente", "cd_cli", "="));
            clsObjetos.lstPesquisa.Add(new mtzPesquisa("CPF/CNPJ", "cgc_cpf", "LIKE"));
            clsObjetos.lstPesquisa.Add(new mtzPesquisa("Numero Cartao", "nr_cartao", "LIKE"));
            clsObjetos.lstFormato.Add(new mtzFormato("Codigo Cliente", 100));
            clsObjetos.lstFormato.Add(new mtzFormato("Nome Cliente", 300));
            clsObjetos.lstFormato.Add(new mtzFormato("CPF", 100));

            clsConsulta objConsulta = new clsConsulta();

            objConsulta.strCampos = "CD_CLI,RZ_CLI,CGC_CPF";
            objConsulta.strTabelas = "RC_CLI";
            // Appends to whatever a new clsConsulta holds in strCriterio; in C# concatenating a
            // null string acts as an empty one, giving " cd_emp = n".
            objConsulta.strCriterio = objConsulta.strCriterio + " cd_emp = " + clsObjetos.intCdEmp;

            PDVNFCe.Forms.frmConsPDV frmConsPDV = new PDVNFCe.Forms.frmConsPDV(objConsulta.strCampos, objConsulta.strTabelas, objConsulta.strCriterio, 0, _booConsOnline);
            frmConsPDV.ShowDialog(this._frmOwner);
            frmConsPDV.Close();
        }
        /// <summary>
        /// Lookup over EST_RECB_PDV for the current company, with the online flag passed through as
        /// in ClienteCrediario.
        /// </summary>
        public void PesqEmpresasRebtoDiversos(bool _booConsOnline)
        {
            clsObjetos.lstPesquisa.Add(new mtzPesquisa("Nome da Empresa", "DS_PDV_RECB_PDV", "LIKE"));
            clsObjetos.lstFormato.Add(new mtzFormato("Código", 100));
            clsObjetos.lstFormato.Add(new mtzFormato("Nome", 300));
            clsConsulta objConsulta = new clsConsulta();

            objConsulta.strCampos = "CD_RECB_PDV,DS_PDV_RECB_PDV";
            objConsulta.strTabelas = "EST_RECB_PDV";
            objConsulta.strCriterio = objConsulta.strCriterio + " cd_emp = " + clsObjetos.intCdEmp;

            PDVNFCe.Forms.frmConsPDV frmConsPDV = new PDVNFCe.Forms.frmConsPDV(objConsulta.strCampos, objConsulta.strTabelas, objConsulta.strCriterio, 0, _booConsOnline);
            frmConsPDV.ShowDialog(this._frmOwner);
            frmConsPDV.Close();
        }
        /// <summary>
        /// Doctor lookup over GLB_MEDICOS for the current company, limited to rows whose ST_DOC is
        /// 0.
        /// </summary>
        public void Medicos()
        {
            clsObjetos.lstPesquisa.Add(new mtzPesquisa("Nome Medico", "NM_MEDICO", "LIKE"));
            clsObjetos.lstPesquisa.Add(new mtzPesquisa("Codigo Crm Medico", "nr_doc", "=''"));
            clsObjetos.lstFormato.Add(new mtzFormato("Nome_Medico", 200));
            // The captions repeat the SQL aliases used below; three columns are given width 0.
            clsObjetos.lstFormato.Add(new mtzFormato("Nr_Documento", 0));
            clsObjetos.lstFormato.Add(new mtzFormato("UF", 0));
            clsObjetos.lstFormato.Add(new mtzFormato("Documento", 0));

            clsConsulta objConsulta = new clsConsulta();
            // The CASE turns CD_TP_DOC 1, 2 and 3 into CRM, CRO and CRV; with no ELSE, any other
            // code yields NULL in the Documento column.
            objConsulta.strCampos = "NM_MEDICO AS Nome_Medico, NR_DOC AS Nr_Documento, UF_DOC AS UF, CASE CD_TP_DOC WHEN 1 THEN 'CRM' WHEN 2 THEN 'CRO' WHEN 3 THEN 'CRV' END Documento";
            objConsulta.strTabelas = "GLB_MEDICOS";
            objConsulta.strCriterio = objConsulta.strCriterio + " CD_EMP = " + clsObjetos.intCdEmp + " AND ST_DOC = 0";

            // Opened as a doctor search, so all four columns are returned.
            PDVNFCe.Forms.frmConsPDV frmConsPDV = new PDVNFCe.Forms.frmConsPDV(objConsulta.strCampos, objConsulta.strTabelas, objConsulta.strCriterio, ehConsultaMed: true);
            frmConsPDV.ShowDialog(this._frmOwner);
            // This search disposes the dialog after ShowDialog returns and then calls Close,
            // unlike the other searches.
            frmConsPDV.Dispose();
            frmConsPDV.Close();
        }

        /// <summary>
        /// Competitor lookup restricted to active competitors (sts_concor 0) of the current
        /// company.
        /// </summary>
        public void Concorrentes()
        {
            clsObjetos.lstPesquisa.Add(new mtzPesquisa("Nome do Concorrente", "ds_concor", "LIKE"));
            clsObjetos.lstFormato.Add(new mtzFormato("Código", 70, "000000"));
            clsObjetos.lstFormato.Add(new mtzFormato("Nome", 200));

            clsConsulta objConsulta = new clsConsulta();
            objConsulta.strCampos = "glb.cd_concor, glb.ds_concor";
            // The INNER JOIN to the per-branch table, combined with the cd_filial filter below,
            // lists only competitors linked to the current branch.
            objConsulta.strTabelas = "glb_concorrencia glb inner join glb_concorrencia_prc_filial glbf on glb.cd_emp = glbf.cd_emp and glb.cd_concor = glbf.cd_concor";
            objConsulta.strCriterio = "glb.cd_emp = " + clsObjetos.intCdEmp + " and glb.sts_concor = 0 and glbf.cd_filial =" + clsObjetos.intCdFilial;

            PDVNFCe.Forms.frmConsPDV frmConsPDV = new PDVNFCe.Forms.frmConsPDV(objConsulta.strCampos, objConsulta.strTabelas, objConsulta.strCriterio);
            frmConsPDV.ShowDialog(this._frmOwner);
            frmConsPDV.Close();
        }

    }
}
