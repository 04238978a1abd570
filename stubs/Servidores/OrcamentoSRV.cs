// Stand-in for the central store server OrcamentoSRV (SOAP 1.1, namespace http://web.server.orcamento.lanriren.br/):
// runs the SQL the PDV sends against the back-office database (PostgreSQL, connection string in ORCSRV_BANCO) the way
// the SQL Server behind the real one answers it (EXECUTE proc args, FOR XML RAW/ROOT/ELEMENTS), and settles and
// reverses a customer's invoices in that database (rc_deb_pgto*).
using Npgsql;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Servidores
{
    public class OrcamentoSRV : IServico
    {
        public string Prefixo => "/orcamento-server";

        public static string Banco = Environment.GetEnvironmentVariable("ORCSRV_BANCO")
            ?? "Server=127.0.0.1;Port=5432;User Id=pdv;Password=pdv;Database=pdvnfce";

        private static readonly XNamespace Ns = "http://web.server.orcamento.lanriren.br/";
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";

        public void Atender(HttpListenerContext ctx)
        {
            // Cada clsOrcSVR abre um cliente novo sem fechá-lo: sem manter a conexão, o cliente do Mono não passa de duas por endereço.
            ctx.Response.KeepAlive = false;
            XElement op = XDocument.Parse(Http.Corpo(ctx)).Descendants(Soap + "Body").Elements().First();
            Func<string, string> arg = n => (string)op.Element(n);
            object[] ret;
            try
            {
                using (var cn = new NpgsqlConnection(Banco))
                {
                    cn.Open();
                    Comando(cn, "SET search_path TO dbo, public").ExecuteNonQuery();
                    switch (op.Name.LocalName)
                    {
                        case "getConsultaSql": ret = Consulta(cn, arg("arg0")); break;
                        case "executeSql": ret = new object[] { Comando(cn, Traduz(arg("arg0"))).ExecuteNonQuery() }; break;
                        case "baixarFatura": ret = new object[] { Baixa(cn, op.Element("arg0")) }; break;
                        case "cancelarBaixaFaturaByProtocolo":
                            ret = new object[] { Comando(cn, "UPDATE rc_deb_pgto SET st_estorno = 1, cd_usu_estorno = @u, hist_estorno = @h WHERE hash_protocolo = @p AND st_estorno = 0",
                                ("p", arg("arg0")), ("u", int.Parse(arg("arg1"))), ("h", arg("arg2"))).ExecuteNonQuery() > 0 ? "true" : "false" };
                            break;
                        default: throw new NotSupportedException("Operação " + op.Name.LocalName + " não atendida");
                    }
                }
            }
            catch (Exception ex)
            {
                var falha = new XElement(Soap + "Envelope", new XElement(Soap + "Body", new XElement(Soap + "Fault",
                    new XElement("faultcode", "soap:Server"), new XElement("faultstring", ex.Message))));
                Http.Responde(ctx, 500, "text/xml", falha.ToString(SaveOptions.DisableFormatting));
                return;
            }
            var env = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "xsi", Xsi), new XElement(Soap + "Body",
                new XElement(Ns + (op.Name.LocalName + "Response"), ret.Select(r => new XElement("return", r)))));
            Http.Responde(ctx, 200, "text/xml", env.ToString(SaveOptions.DisableFormatting));
        }

        // resultadoConsulta[]: linha 0 os nomes, linha 1 os tipos (nomes do SQL Server), depois os valores.
        private static object[] Consulta(NpgsqlConnection cn, string sql)
        {
            var forXml = Regex.Match(sql, @"\s+FOR\s+XML\s+RAW\s*\(\s*'(\w+)'\s*\)\s*,\s*ROOT\s*\(\s*'(\w+)'\s*\)\s*,\s*ELEMENTS\s*;?\s*$", RegexOptions.IgnoreCase);
            var tabela = new DataTable();
            using (var da = new NpgsqlDataAdapter(Comando(cn, Traduz(forXml.Success ? sql.Substring(0, forXml.Index) : sql))))
                da.Fill(tabela);
            if (forXml.Success)
            {
                // SQL Server's FOR XML ELEMENTS names each element after the column exactly as the
                // query wrote it. Here every name is upper-cased, and PostgreSQL returns unquoted
                // names in lower case, so the names differ from SQL Server's wherever the query
                // used lower or mixed case.
                var raiz = new XElement(forXml.Groups[2].Value, tabela.Rows.Cast<DataRow>().Select(r => new XElement(forXml.Groups[1].Value,
                    tabela.Columns.Cast<DataColumn>().Where(c => r[c] != DBNull.Value).Select(c => new XElement(c.ColumnName.ToUpperInvariant(), Texto(r[c]))))));
                tabela = new DataTable();
                tabela.Columns.Add("XML_F52E2B61-18A1-11d1-B105-00805F49916B");
                tabela.Rows.Add(raiz.ToString(SaveOptions.DisableFormatting));
            }
            var linhas = new List<object> { Linha(tabela.Columns.Cast<DataColumn>().Select(c => c.ColumnName)), Linha(tabela.Columns.Cast<DataColumn>().Select(c => Tipo(c.DataType))) };
            linhas.AddRange(tabela.Rows.Cast<DataRow>().Select(r => Linha(r.ItemArray.Select(v => v == DBNull.Value ? null : Texto(v)))));
            return linhas.ToArray();
        }

        private static object Linha(IEnumerable<string> valores)
        {
            return valores.Select(v => v == null ? new XElement("str", new XAttribute(Xsi + "nil", "true")) : new XElement("str", v)).ToArray();
        }

        private static string Tipo(Type t)
        {
            if (t == typeof(int) || t == typeof(long) || t == typeof(short)) return "INT";
            if (t == typeof(decimal)) return "NUMERIC";
            if (t == typeof(double) || t == typeof(float)) return "FLOAT";
            if (t == typeof(DateTime)) return "DATETIME";
            return "VARCHAR";
        }

        private static string Texto(object v)
        {
            // SQL Server's FOR XML writes a datetime's milliseconds when they are not zero. This
            // stub always drops them.
            return v is DateTime d ? d.ToString("yyyy-MM-ddTHH:mm:ss") : Convert.ToString(v, CultureInfo.InvariantCulture);
        }

        // O servidor real é SQL Server: EXECUTE proc args vira a chamada da função de mesmo nome; o 0 de
        // "CASE WHEN X > 0 THEN X ELSE 0 END" toma lá o tipo de X (uma data também): aqui fica nulo, que o FOR XML omite.
        private static string Traduz(string sql)
        {
            sql = Regex.Replace(sql, @"(CASE\s+WHEN\s+(\w+)\s*>\s*0\s+THEN\s+\2\s+)ELSE\s+0\s+END", "$1END", RegexOptions.IgnoreCase);
            var exec = Regex.Match(sql.Trim(), @"^EXEC(UTE)?\s+([\w.]+)\s*(.*?);?$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            return exec.Success ? "SELECT * FROM " + exec.Groups[2].Value + "(" + exec.Groups[3].Value + ")" : sql;
        }

        private static NpgsqlCommand Comando(NpgsqlConnection cn, string sql, params (string, object)[] pars)
        {
            var cmd = new NpgsqlCommand(sql, cn);
            foreach (var p in pars) cmd.Parameters.AddWithValue(p.Item1, p.Item2 ?? DBNull.Value);
            return cmd;
        }

        // baixarFatura: registra o pagamento com os créditos recebidos e abate cada fatura do débito em aberto.
        private static XElement[] Baixa(NpgsqlConnection cn, XElement fat)
        {
            Func<XElement, string, string> v = (e, n) => (string)e.Element(n);
            Func<XElement, string, double> d = (e, n) => double.Parse(v(e, n) ?? "0", CultureInfo.InvariantCulture);
            int emp = int.Parse(v(fat, "cdEmp")), filial = int.Parse(v(fat, "cdFilial"));
            using (var trn = cn.BeginTransaction())
            {
                var pgto = Comando(cn, "INSERT INTO rc_deb_pgto (cd_emp, cd_filial, hash_protocolo, dt_pag, vlr_pgto) VALUES (@e, @f, @h, @dt::date, @v) RETURNING cd_ctr_pgto",
                    ("e", emp), ("f", filial), ("h", v(fat, "hashProtocolo")), ("dt", v(fat, "dataBaixa")), ("v", d(fat, "vlrTotalPagto")));
                int cdCtrPgto = Convert.ToInt32(pgto.ExecuteScalar());
                foreach (var c in fat.Elements("rcCreds"))
                    Comando(cn, "INSERT INTO rc_deb_pgto_cred (cd_ctr_pgto, cd_doc, vl_pgto, cd_usu) VALUES (@c, @doc, @v, @u)",
                        ("c", cdCtrPgto), ("doc", int.Parse(v(c, "cdDoc"))), ("v", d(c, "vlPgto")), ("u", int.Parse(v(c, "cdUsu")))).ExecuteNonQuery();
                var itens = new List<XElement>();
                foreach (var f in fat.Elements("faturas"))
                {
                    object deb = Comando(cn, "SELECT cd_rc_deb FROM rc_deb WHERE cd_emp = @e AND nr_fatura = @n", ("e", emp), ("n", v(f, "nrFatura"))).ExecuteScalar();
                    if (deb == null) throw new InvalidOperationException("Fatura " + v(f, "nrFatura") + " não encontrada");
                    Comando(cn, "INSERT INTO rc_deb_pgto_it (cd_ctr_pgto, cd_emp, cd_rc_deb, vlr_pago) VALUES (@c, @e, @d, @v)",
                        ("c", cdCtrPgto), ("e", emp), ("d", Convert.ToInt32(deb)), ("v", d(f, "vlrTotal"))).ExecuteNonQuery();
                    itens.Add(new XElement("faturaPagaItems", new XElement("codDebito", deb), new XElement("fatura", "true"),
                        new XElement("nrFatura", v(f, "nrFatura")), new XElement("vlrPago", v(f, "vlrTotal"))));
                }
                trn.Commit();
                return new[] { new XElement("cdCtrPgto", cdCtrPgto) }.Concat(itens).ToArray();
            }
        }
    }
}
