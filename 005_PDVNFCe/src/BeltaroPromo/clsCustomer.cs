/*
 * Loads, builds and updates customer data for a sale through the shared CN connection and the
 * intCdEmp and intCdFilial values from clsObjetos. BuscaCliente finds a customer by code or by
 * CPF/CNPJ digits, warns when a CPF/CNPJ is duplicated, and then asks clsFidelidade for the
 * loyalty card. CapturaCliente reads the customer linked to a sale. Both replace the Customer
 * property with their result, and BuscaCliente also fills CartaoFidelidade. AtualizaFlagFidelidade
 * writes the loyalty flags to two stores in a fixed order.
 */
using PDVNFCe.Basicos;
using PDVNFCe.BeltaroPromo.DTO;
using PDVNFCe.PersistenciaDB;
using PDVNFCe.WS;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using static PDVNFCe.Objetos.clsObjetos;

namespace PDVNFCe.BeltaroPromo
{
    public class clsCustomer
    {
        public CustomerDTO Customer { get; set; }
        public List<dtoCartaoFidelidade> CartoesFidelidade { get; set; }
        public dtoCartaoFidelidade CartaoFidelidade { get; set; }

        public clsCustomer()
        {
            Customer = new CustomerDTO();
        }

        /// <summary>
        /// Keeps only the digit characters so the value can sit unquoted in SQL; null becomes
        /// empty, and "12.345-6" becomes "123456".
        /// </summary>
        private static string SqlNumero(string valor)
        {
            return new string((valor ?? "").Where(char.IsDigit).ToArray());
        }

        public CustomerDTO BuscaCliente(string cgc_cpf, long cd_cli = 0)
        {

            // The duplicate check runs only when the argument holds digits, so a lookup by code
            // with an empty CPF skips it.
            if (!string.IsNullOrEmpty(clsFuncoes.LimpaNumeros(cgc_cpf)))
            {
                StringBuilder query_qtd = new StringBuilder();
                DataSet ds_qtd = new DataSet();

                query_qtd.Append($"SELECT count(*) qtd_clientes from rc_cli WHERE cd_emp = {intCdEmp} AND cgc_cpf = '{clsFuncoes.LimpaNumeros(cgc_cpf)}'");

                if (CN.getReg(ref ds_qtd, query_qtd, 1))
                {
                    if (ds_qtd.Tables[0].Rows[0]["qtd_clientes"].IsNumeric())
                    {
                        // A count above one only shows a warning; the lookup below still goes on.
                        if (ds_qtd.Tables[0].Rows[0]["qtd_clientes"].ToLong() > 1)
                        {
                            clsFuncoes.Informacao("Atenção existe mais de 1 cliente com o mesmo CPF/CNPJ (" + cgc_cpf + "). Favor solicitar ajuste ao setor de cadastro de clientes.");
                        }
                    }
                }

            }

            StringBuilder SQL = new StringBuilder();
            DataSet ds = new DataSet();

            Venda persVenda = new Venda(CN);

            // Customer is reset before the query, so a missing row or a failing query returns an
            // empty CustomerDTO rather than the previous customer.
            Customer = new CustomerDTO();

            try
            {
                // A positive customer code takes precedence over the CPF/CNPJ. In the CPF query,
                // ORDER BY cd_cli makes Rows[0] the lowest code, so codes 40 and 17 sharing a CPF
                // give 17.
                if (cd_cli > 0)
                {
                    SQL.Append($"SELECT nm_fant,end_cli,cd_cli,dt_cad,cgc_cpf,email,flag_cli_fidel,dt_cad FROM rc_cli WHERE cd_emp = {intCdEmp} AND cd_cli = " + cd_cli);
                }
                else
                {
                    SQL.Append($"SELECT nm_fant,end_cli,cd_cli,dt_cad,cgc_cpf,email,flag_cli_fidel,dt_cad FROM rc_cli WHERE cd_emp = {intCdEmp} AND cgc_cpf = '{clsFuncoes.LimpaNumeros(cgc_cpf)}' ORDER BY cd_cli");
                }

                if (CN.getReg(ref ds, SQL, 1))
                {

                    Customer = new CustomerDTO();

                    Customer.cd_cli = ds.Tables[0].Rows[0]["cd_cli"].ToString().Trim();
                    Customer.dt_cad = ds.Tables[0].Rows[0]["dt_cad"].ToString().Trim();
                    Customer.cpf = ds.Tables[0].Rows[0]["cgc_cpf"].ToString().Trim();
                    Customer.name = ds.Tables[0].Rows[0]["nm_fant"].ToString().Trim();
                    Customer.address = ds.Tables[0].Rows[0]["end_cli"].ToString().Trim();
                    Customer.email = ds.Tables[0].Rows[0]["email"].ToString().Trim();
                    Customer.flag_fidel = ds.Tables[0].Rows[0]["flag_cli_fidel"].ToString().Trim();


                    // If the card lookup throws or returns null, the catch below drops the error.
                    // Customer then keeps the fields already set but not the beltaro promo flag.
                    clsFidelidade fidelidade = new clsFidelidade();

                    // Also kept in the CartaoFidelidade property, so callers can read the card
                    // after BuscaCliente returns.
                    CartaoFidelidade = fidelidade.GetCartaoFidelidadeItecCliente(Customer.cd_cli);

                    Customer.flag_fidel_linxpromo = CartaoFidelidade.flag_fidelidade_beltaro_promo;

                }

            }
            catch
            {
            }

            return Customer;
        }

        public CustomerDTO CapturaCliente(ClassesBD.PDV_VD dadosVendaAtual)
        {
            CustomerDTO cliente = new CustomerDTO();
            StringBuilder SQL = new StringBuilder();
            DataSet ds = new DataSet();

            // The left join keeps the sale row even when the sale has no customer; the customer
            // columns then come back empty.
            SQL.Append($@"Select rc.cd_cli, rc.cd_preco_clas_cliente, rc.cd_plano_venda, rc.cgc_cpf 
                                from pdv_vd pv left
                                 join rc_cli rc
                                 on pv.cd_cli = rc.cd_cli    
                                   where pv.cd_vd = {dadosVendaAtual.cd_vd} and pv.cd_filial = {intCdFilial} and pv.cd_emp = {intCdEmp}");

            if (CN.getReg(ref ds, SQL, 1))
            {
                // An empty cd_cli means the sale has no linked customer, and the returned DTO
                // stays blank.
                if (ds.Tables[0].Rows[0]["cd_cli"].ToString() != null && ds.Tables[0].Rows[0]["cd_cli"].ToString() != "")
                {
                    cliente.cpf = clsFuncoes.LimpaNumeros(ds.Tables[0].Rows[0]["cgc_cpf"].ToString());
                    cliente.cd_cli = ds.Tables[0].Rows[0]["cd_cli"].ToString();
                    cliente.segment = ds.Tables[0].Rows[0]["cd_preco_clas_cliente"].ToString();
                    cliente.profileCode = ds.Tables[0].Rows[0]["cd_plano_venda"].ToString();
                }
            }

            // Customer is replaced even when nothing was found, so a sale without a customer
            // clears any earlier customer.
            Customer = cliente;

            return Customer;
        }

        /// <summary>
        /// Copies only the code, address, email and rz_cli name; CPF, segment and loyalty flags
        /// keep their defaults.
        /// </summary>
        public CustomerDTO ConverteClienteParaCustomer(dtoClienteSimplificado cliente)
        {
            CustomerDTO customer = new CustomerDTO();

            customer.cd_cli = cliente.cd_cli.ToString();
            customer.address = cliente.end_cli.ToString();
            customer.email = cliente.email.ToString();
            customer.name = cliente.rz_cli.ToString();

            return customer;
        }

        /// <summary>
        /// Sets both loyalty flags to 1, first through clsOrcSVR and then through CN. The CN update
        /// runs only after the first one succeeds, so a first failure leaves both stores untouched,
        /// while a second failure leaves only the clsOrcSVR side changed. Either failure shows an
        /// error message and returns false.
        /// </summary>
        public bool AtualizaFlagFidelidade(string cd_cli)
        {
            string sql = "update rc_cli set flag_cli_fidel = 1, flag_cli_fidel_beltaro_promo = 1 where cd_cli = " + SqlNumero(cd_cli);

            if (!ExecuteSqlServerNonQuery(sql))
            {
                clsFuncoes.Critica("Não foi possivel atualizar dados do cliente");
                return false;
            }
            else if (!ExecuteNonQuery(sql))
            {
                clsFuncoes.Critica("Não foi possivel atualizar dados do cliente");
                return false;
            }

            return true;
        }

        private bool ExecuteNonQuery(string sql)
        {
            return CN.ExecutaSQL(new StringBuilder(sql));
        }

        /// <summary>
        /// Runs the statement through a new clsOrcSVR, passing -1 as the second argument of
        /// ExecuteSql, and returns its success flag.
        /// </summary>
        private bool ExecuteSqlServerNonQuery(string query)
        {
            clsOrcSVR os = new clsOrcSVR();
            return os.ExecuteSql(new StringBuilder(query), -1);
        }
    }
}
