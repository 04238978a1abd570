using Npgsql;
using PDVNFCe.ClassesBD;
using PDVNFCe.Conexao;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static PDVNFCe.Tests.Apoio;

namespace PDVNFCe.Tests
{
    public class DadosTests : IDisposable
    {
        private const string Base = "pdvnfce_test_dados";
        private const string Servidor = "Server=127.0.0.1;Port=5432;User Id=pdv;Password=pdv;";

        public DadosTests()
        {
            Executa("postgres", "DROP DATABASE IF EXISTS " + Base);
            Executa("postgres", "CREATE DATABASE " + Base);
            Executa(Base, File.ReadAllText(Path.Combine(Raiz(), "005_PDVNFCe/db/schema.sql")));

            clsObjetos.intCdEmp = 1;
            clsObjetos.intCdFilial = 1;
            clsObjetos.intNrCaixa = 1;
            clsObjetos.CN = new clsDBConexao(TipoBD.pgSQL, "127.0.0.1", "5432", Base, "pdv", "pdv");
            clsObjetos.CN.OpenConnection(false);
            Venda.lngCdVd = 0;
        }

        // A base com os dados da retaguarda, a filial e o operador 2: a venda que a tela de vendas abriria.
        private Venda NovaVenda()
        {
            Executa(Base, File.ReadAllText(Path.Combine(Raiz(), "stubs/db/retaguarda.sql")));
            clsParametros.CarregaParametros();
            var filial = new PRC_FILIAL { cd_emp = 1, cd_filial = 1 };
            clsObjetos.CN.getReg(ref filial);
            clsObjetos.Filial = filial;
            MovimentoCaixa.lngCdUsu = 2;
            return new Venda(clsObjetos.CN) { DadosVenda = new PDV_VD() };
        }

        [Fact]
        public void Venda_abre_registra_dois_produtos_muda_quantidade_cancela_um_item_e_refaz_os_totais()
        {
            var venda = NovaVenda();

            Responde(() =>
            {
                Assert.True(venda.AbreVenda(null, false));
                PDV_VD_IT dipirona = Registra(venda, 100, 2, 8.90, 0);
                PDV_VD_IT gaze = Registra(venda, 200, 1, 5.50, 0);
                Assert.True(venda.AtualizarQtdeItemVenda(ref gaze));
                Registra(venda, 200, 3, 5.50, gaze.cd_it);
                dipirona.st_it = enumStProdVd.stCancelado;
                dipirona.cd_usu_cancel = 2;
                venda.DadosVendaItem = dipirona;
                Assert.True(venda.CancelaProduto());
            });

            Assert.Equal("1 1 2 -1 1 16.5 16.5 16.5", Consulta("SELECT concat_ws(' ', cd_vd, cd_cx, cd_usu, st_vd, cd_cli, vlr_tot_prod::float, vlr_vd::float, vlr_liq_vd::float) FROM pdv_vd"));
            Assert.Equal("1 100 2 2 17.8|2 200 1 3 16.5", Consulta("SELECT string_agg(concat_ws(' ', cd_it, cd_prod, st_it, qt_it::float, vlr_liq_it::float), '|' ORDER BY cd_it) FROM pdv_vd_it"));
        }

        [Theory]
        [InlineData(1, 7)]
        [InlineData(2, 0)]
        [InlineData(3, 9)]
        public void Venda_aberta_e_a_venda_em_andamento_do_proprio_caixa(int caixa, long cdVd)
        {
            Executa(Base, "INSERT INTO pdv_vd (cd_emp, cd_filial, cd_vd, cd_cx, st_vd) VALUES (1, 1, 5, 1, 0), (1, 1, 7, 1, -1), (1, 1, 8, 2, 1), (1, 1, 9, 3, -1), (1, 2, 10, 2, -1)");
            clsObjetos.intNrCaixa = caixa;

            Assert.Equal(cdVd > 0, new Venda(clsObjetos.CN).VendaAberta(false));
            Assert.Equal(cdVd, Venda.lngCdVd);
        }

        private static PDV_VD_IT Registra(Venda venda, long cdProd, double qt, double preco, int cdIt)
        {
            var item = new PDV_VD_IT { cd_emp = 1, cd_filial = 1, cd_vd = Venda.lngCdVd, cd_prod = cdProd, cd_it = cdIt, st_it = enumStProdVd.stNormal,
                cd_barras = cdProd.ToString("0000000000000"), ds_un_med = "UN", nr_protocolo_manipulado = "0", dt_receita = DateTime.Today };
            venda.AtualizaDescontoDoItem(ref item, qt, 0, preco, 0, 0, 0, 0);
            venda.DadosVendaItem = item;
            Assert.True(venda.RegistraProduto(0, false, false, true, false));
            return venda.DadosVendaItem;
        }

        [Fact]
        public void Movimento_do_operador_abre_e_o_dinheiro_em_caixa_soma_a_venda_em_dinheiro()
        {
            Executa(Base, "INSERT INTO glb_usu (cd_usu, nm_usu, sit) VALUES (7, 'ANA', 0); INSERT INTO glb_usu_filial VALUES (7, 1);" +
                " INSERT INTO fp_func (cd_fun, pri_nm) VALUES (7, 'ANA');" +
                " INSERT INTO pdv_mov_diario_operador (cd_emp, cd_filial, cd_cx, cd_mov, st_mov) VALUES (1, 1, 1, 4, 1), (1, 1, 2, 9, 0)");
            var mov = new MovimentoCaixa(clsObjetos.CN);
            // PDV_MOV_DIARIO_OPERADOR e DadosMovOperador são internos: montados como frmAbrirMovOperador os monta.
            object dados = Activator.CreateInstance(typeof(MovimentoCaixa).Assembly.GetType("PDVNFCe.ClassesBD.PDV_MOV_DIARIO_OPERADOR"), true);
            foreach (var v in new (string, object)[] { ("cd_emp", 1), ("cd_filial", 1), ("cd_cx", 1), ("cd_oper", 7L), ("vl_abert", 50.0),
                ("dt_mov", new DateTime(2026, 12, 13)), ("st_mov", enumStsMovOperador.StsMovimentoAberto) })
                dados.GetType().GetProperty(v.Item1).SetValue(dados, v.Item2);
            typeof(MovimentoCaixa).GetProperty("DadosMovOperador", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(mov, dados);

            Assert.True(mov.AbrirMovimentoOperador());

            Assert.Equal("1 5 7 0 50.0000", Consulta("SELECT concat_ws(' ', cd_cx, cd_mov, cd_oper, st_mov, vl_abert) FROM pdv_mov_diario_operador WHERE cd_oper = 7"));
            Assert.Equal(5, MovimentoCaixa.lngCdMovimento);
            Assert.Equal("ANA", MovimentoCaixa.sNomeOperador);
            DateTime ultimo = DateTime.MinValue;
            Assert.True(MovimentoCaixa.ObtemDataUltimoMovimento(ref ultimo));
            Assert.Equal(new DateTime(2026, 12, 13), ultimo);

            Executa(Base, "INSERT INTO pdv_vd (cd_emp, cd_filial, cd_vd, cd_cx, cd_mov, st_vd, vlr_dinh, vlr_troco) VALUES" +
                " (1, 1, 1, 1, 5, 0, 25, 5), (1, 1, 2, 1, 5, 1, 99, 0), (1, 1, 3, 1, 4, 0, 99, 0);" +
                " INSERT INTO pdv_cupom_nao_fiscal (cd_emp, cd_filial, cd_cx, cd_ctr, cd_mov, tp_cupom_nao_fiscal, st_cupom, vlr_dinh) VALUES" +
                " (1, 1, 1, 1, 5, 5, 0, 20), (1, 1, 1, 2, 5, 4, 0, 10), (1, 1, 1, 3, 5, 4, 2, 80)");
            Assert.Equal(65, mov.RetornaValorDinheiroEmCaixa());
        }

        [Fact]
        public void Classe_de_tabela_grava_altera_e_le_pela_chave_com_o_proximo_codigo()
        {
            Executa(Base, "INSERT INTO pdv_comprovantes_armazenados (cd_emp, cd_filial, cd_cx, cd_vd) VALUES (1, 1, 1, 3), (1, 1, 2, 8)");
            var comp = new PDV_COMPROVANTES_ARMAZENADOS { cd_emp = 1, cd_filial = 1, cd_cx = 1, comprovante_arm = new[] { "VIA 1" }, tp_comp = 2 };

            var persist = new daPersistClass(clsObjetos.CN);

            Assert.True(persist.Add(ref comp));
            Assert.Equal(4, comp.cd_vd);
            comp.comprovante_arm = new[] { "VIA 1", "VIA 2" };
            Assert.True(persist.Update(comp));

            var lido = new PDV_COMPROVANTES_ARMAZENADOS { cd_emp = 1, cd_filial = 1, cd_cx = 1, cd_vd = 4 };
            Assert.True(persist.Get(ref lido));
            Assert.Equal(new[] { "VIA 1", "VIA 2" }, lido.comprovante_arm);
            Assert.Equal(2, lido.tp_comp);
        }

        [Fact]
        public void Dois_itens_com_o_mesmo_lote_do_orcamento_e_a_mesma_quantidade_guardam_cada_um_o_seu_lote()
        {
            var venda = NovaVenda();
            Executa(Base, "INSERT INTO est_orc_cpl_lote (cd_emp, cd_filial, cd_orc, cd_it, cd_prod, cd_lote, nr_lote, qtde_lote, dt_fabr, dt_valid) VALUES" +
                " (1, 1, 5, 1, 100, 7, 'L7', 2, '2026-01-01', '2028-01-01'), (1, 1, 5, 2, 100, 7, 'L7', 2, '2026-01-01', '2028-01-01')");

            Responde(() =>
            {
                Assert.True(venda.AbreVenda(null, false));
                venda.DadosVenda.nr_orc = 5;
                Executa(Base, "UPDATE pdv_vd SET nr_orc = 5");
                Registra(venda, 100, 2, 8.90, 0);
                Registra(venda, 100, 2, 8.90, 0);
            });

            Assert.Equal("1 7 2|2 7 2", Consulta("SELECT string_agg(concat_ws(' ', cd_it, cd_lote, qtde_lote::float), '|' ORDER BY cd_it) FROM pdv_vd_it_lote"));
        }

        [Fact]
        public void Classe_de_tabela_vira_DataSet_com_a_linha_dos_seus_valores()
        {
            System.Data.DataRow lote = clsObjetos.CN.ClassToDataSet(new PDV_VD_IT_LOTE { cd_vd = 7, cd_it = 2, nr_lote = "L9" }).Tables[0].Rows.Cast<System.Data.DataRow>().Single();
            Assert.Equal("7 2 L9", lote["cd_vd"] + " " + lote["cd_it"] + " " + lote["nr_lote"]);

            System.Data.DataRow venda = clsObjetos.CN.ClassToDataSet(new PDV_VD { cd_vd = 7, protocolo_merck = "M7" }).Tables[0].Rows.Cast<System.Data.DataRow>().Single();
            Assert.Equal("7 M7 True", venda["cd_vd"] + " " + venda["protocolo_merck"] + " " + venda.IsNull("validade_merck"));
        }

        [Fact]
        public void Item_de_CST_10_com_FCP_e_FCP_ST_leva_os_dois_valores()
        {
            var fcp = PersistenciaDB.Produtos.Imposto.GetDadosFcp(100, 200, 0, "10", false, 2, 1, 0);

            Assert.Equal(2, fcp.VlrFcp);
            Assert.Equal(2, fcp.VlrFcpSt);
        }

        [Fact]
        public void Chave_que_o_banco_gravou_volta_ao_objeto_mesmo_com_outro_caixa_gravando_em_seguida()
        {
            // Outro caixa grava o seu comprovante logo depois do INSERT deste.
            Executa(Base, "CREATE FUNCTION outro_caixa() RETURNS trigger LANGUAGE plpgsql AS $$ BEGIN IF NEW.tp_comp = 2 THEN" +
                " INSERT INTO pdv_comprovantes_armazenados (cd_emp, cd_filial, cd_cx, cd_vd, tp_comp) VALUES (1, 1, 1, NEW.cd_vd + 1, 1); END IF; RETURN NEW; END $$;" +
                " CREATE TRIGGER outro_caixa AFTER INSERT ON pdv_comprovantes_armazenados FOR EACH ROW EXECUTE FUNCTION outro_caixa()");
            var comp = new PDV_COMPROVANTES_ARMAZENADOS { cd_emp = 1, cd_filial = 1, cd_cx = 1, cd_vd = 4, comprovante_arm = new[] { "VIA 1" }, tp_comp = 2 };
            var persist = new daPersistClass(clsObjetos.CN);

            Assert.True(persist.Add(ref comp, true, true));
            Assert.Equal(4, comp.cd_vd);
            comp.comprovante_arm = new[] { "VIA 1", "VIA 2" };
            Assert.True(persist.Update(comp));

            Assert.Equal("4 2|5", Consulta("SELECT string_agg(concat_ws(' ', cd_vd, array_length(comprovante_arm, 1)), '|' ORDER BY cd_vd) FROM pdv_comprovantes_armazenados"));
        }

        [Fact]
        public void Venda_alterada_grava_a_validade_Merck_com_a_hora()
        {
            Executa(Base, "INSERT INTO pdv_vd (cd_emp, cd_filial, cd_vd, cd_cx, st_vd, protocolo_merck) VALUES (1, 1, 7, 1, 0, 'M7')");
            var venda = new PDV_VD { cd_emp = 1, cd_filial = 1, cd_vd = 7 };
            var persist = new daPersistClass(clsObjetos.CN);

            Assert.True(persist.Get(ref venda));
            venda.validade_merck = new DateTime(2026, 3, 4, 14, 40, 30);
            Assert.True(persist.Update(venda));

            Assert.Equal("M7 2026-03-04 14:40:30", Consulta("SELECT concat_ws(' ', protocolo_merck, validade_merck) FROM pdv_vd"));
        }

        [Fact]
        public void Base_SQLite_cria_as_tabelas_e_acha_a_situacao_da_NFCe_gravada()
        {
            ConexaoSqLite.CriarBancoSQLite();
            ConexaoSqLite.CriarTabelaSQlite();
            var venda = new PDV_VD { cd_vd = 42, dt_vd = DateTime.Today, nr_ecf = 15, cd_nf_serie = "1" };
            ConexaoSqLite.Add(new PDV_NFCE_CONTROLE_SQLITE { cd_vd = 42, dt_vd = DateTime.Today, numero_nf = 15, serie = "1", chave = "CH42", status_id = 1 });

            var nfce = ConexaoSqLite.GetNFCe(venda);
            Assert.NotNull(nfce);
            Assert.Equal("CH42", nfce.chave);

            nfce.status_id = 100;
            nfce.aut_nfce = "135000000000042";
            ConexaoSqLite.Update(nfce);
            Assert.Equal("135000000000042", ConexaoSqLite.GetNFCe(venda).aut_nfce);
        }

        [Fact]
        public void Limpeza_do_SQLite_deixa_so_as_notas_de_hoje_nos_dois_formatos_de_data()
        {
            ConexaoSqLite.CriarBancoSQLite();
            ConexaoSqLite.CriarTabelaSQlite();
            // O dia anterior é o último do mês passado, de dia do mês maior que o de hoje.
            DateTime hoje = DateTime.Today, antes = hoje.AddDays(-hoje.Day);
            string banco = (string)typeof(ConexaoSqLite).GetField("nomePasta", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            using (var cn = new SQLiteConnection("Data Source=" + banco + "; Version=3;"))
            {
                cn.Open();
                new SQLiteCommand("DELETE FROM PDV_NFCE_CONTROLE_SQLITE", cn).ExecuteNonQuery();
                foreach (DateTime dia in new[] { hoje, antes })
                {
                    ConexaoSqLite.Add(new PDV_NFCE_CONTROLE_SQLITE { cd_vd = dia.Day, dt_vd = dia, numero_nf = dia.Day, serie = "1" });
                    // Linhas de versões anteriores: a data no formato antigo que a limpeza também compara.
                    var antigo = new SQLiteCommand("INSERT INTO PDV_NFCE_CONTROLE_SQLITE (cd_vd, dt_vd) VALUES (@cd_vd, @dt_vd)", cn);
                    antigo.Parameters.AddWithValue("@cd_vd", dia.Day);
                    antigo.Parameters.AddWithValue("@dt_vd", dia.ToString("dd/MM/yyyy HH:mm:ss"));
                    antigo.ExecuteNonQuery();
                }

                ConexaoSqLite.DeleteDadosDiasAnteriorSqlite();

                Assert.Equal(hoje.ToString("yyyy-MM-dd") + "|" + hoje.ToString("dd/MM/yyyy HH:mm:ss"),
                    new SQLiteCommand("SELECT group_concat(dt_vd, '|') FROM (SELECT dt_vd FROM PDV_NFCE_CONTROLE_SQLITE ORDER BY length(dt_vd))", cn).ExecuteScalar());
            }
        }

        [Fact]
        public void Base_SQLite_no_Linux_nao_fica_gravavel_por_qualquer_usuario()
        {
            // O sudo que a criação das tabelas chama: aqui só executa o comando.
            string dir = Path.Combine(Path.GetTempPath(), "sudo_" + Guid.NewGuid().ToString("N")), path = Environment.GetEnvironmentVariable("PATH");
            string banco = (string)typeof(ConexaoSqLite).GetField("nomePasta", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "sudo"), "#!/bin/sh\nexec \"$@\"\n");
            ConexaoSqLite.CriarBancoSQLite();
            Shell("chmod 755 " + dir + "/sudo; chmod 644 " + banco);
            Environment.SetEnvironmentVariable("PATH", dir + ":" + path);
            try { ConexaoSqLite.CriarTabelaSQlite(); }
            finally { Environment.SetEnvironmentVariable("PATH", path); Directory.Delete(dir, true); }

            Assert.Equal("644", Shell("stat -c %a " + banco));
        }

        public void Dispose()
        {
            clsObjetos.CN.CloseConnection();
            NpgsqlConnection.ClearAllPools();
            Executa("postgres", "DROP DATABASE IF EXISTS " + Base);
        }

        /// <summary>Runs the action closing every message box it opens; their texts fail the test.</summary>
        private static void Responde(Action acao)
        {
            var mensagens = new System.Collections.Generic.List<string>();
            EventHandler fecha = (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    var campo = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    mensagens.Add(campo != null ? (string)campo.GetValue(f) : f.Text);
                    f.Close();
                }
            };
            Application.Idle += fecha;
            try { acao(); }
            finally { Application.Idle -= fecha; }
            Assert.Empty(mensagens);
        }

        private static string Shell(string comando)
        {
            using (var p = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("/bin/sh", "-c \"" + comando + "\"") { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                string saida = p.StandardOutput.ReadToEnd().Trim();
                p.WaitForExit();
                return saida;
            }
        }

        private static string Raiz()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "005_PDVNFCe/db/schema.sql")))
                dir = Path.GetDirectoryName(dir);
            return dir;
        }

        private static string Consulta(string sql)
        {
            using (var cn = new NpgsqlConnection(Servidor + "Database=" + Base))
            using (var cmd = new NpgsqlCommand(sql, cn))
            {
                cn.Open();
                return Convert.ToString(cmd.ExecuteScalar());
            }
        }
    }
}
