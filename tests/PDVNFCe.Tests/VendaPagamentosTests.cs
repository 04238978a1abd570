using Npgsql;
using PDVNFCe.ClassesBD;
using PDVNFCe.Conexao;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using System;
using System.IO;
using Xunit;
using static PDVNFCe.Tests.Apoio;

namespace PDVNFCe.Tests
{
    public class VendaPagamentosTests : IDisposable
    {
        /// <summary>
        /// Unlike the screen tests, this name is fixed, so concurrent runs of this class share and
        /// drop the same database.
        /// </summary>
        private const string Base = "pdvnfce_test_venda_pagamentos";
        private const string Servidor = "Server=127.0.0.1;Port=5432;User Id=pdv;Password=pdv;";

        public VendaPagamentosTests()
        {
            Executa("postgres", "DROP DATABASE IF EXISTS " + Base);
            Executa("postgres", "CREATE DATABASE " + Base);
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "005_PDVNFCe/db/schema.sql")))
                dir = Path.GetDirectoryName(dir);
            Executa(Base, File.ReadAllText(Path.Combine(dir, "005_PDVNFCe/db/schema.sql")));
            // Payment form 3 has one entry in est_forma_pgto_moeda. Card administrators 30 and 31
            // are linked to the brands Mastercard and PIX.
            Executa(Base, "INSERT INTO pdv_vd (cd_emp, cd_filial, cd_vd, cd_cx, st_vd, cd_frm_pgto, vlr_liq_vd) VALUES (1, 1, 10, 1, 0, 3, 200);" +
                " INSERT INTO est_forma_pgto_moeda VALUES (1, 3, 4);" +
                " INSERT INTO rc_adm_cartao (cd_emp, cd_adm_cartao, cd_bandeira_tef) VALUES (1, 30, 2), (1, 31, 700);" +
                " INSERT INTO pos_connect_bandeira VALUES (1, 'Mastercard'), (2, 'PIX');" +
                " INSERT INTO pos_connect_vinculo_bandeira_ixledor VALUES (1, 30, 2), (2, 31, 3)");

            clsObjetos.intCdEmp = 1;
            clsObjetos.intCdFilial = 1;
            clsObjetos.intNrCaixa = 1;
            clsObjetos.CN = new clsDBConexao(TipoBD.pgSQL, "127.0.0.1", "5432", Base, "pdv", "pdv");
            clsObjetos.CN.OpenConnection(false);
            // The Venda methods work on this static current sale number.
            Venda.lngCdVd = 10;
        }

        [Fact]
        public void AdicionaCheque_grava_o_cheque_e_separa_a_vista_de_a_prazo()
        {
            var venda = new Venda(clsObjetos.CN);
            // A cheque due today counts as cash and one due in 30 days counts as term. The totals
            // are 100 + 40 = 140.
            venda.DadosVendaCheque = Cheque(100, DateTime.Today);
            Assert.True(venda.AdicionaCheque());
            venda.DadosVendaCheque = Cheque(40, DateTime.Today.AddDays(30));
            Assert.True(venda.AdicionaCheque());

            PDV_VD vd = VendaGravada();
            Assert.Equal(140, vd.vlr_chqs);
            Assert.Equal(100, vd.vl_chqs_a_vista);
            Assert.Equal(40, vd.vl_chqs_a_prz);
            // nr_ord numbers the cheques of the sale in the order they were added.
            Assert.Equal("1,2", Consulta("SELECT string_agg(nr_ord::text, ',' ORDER BY nr_ord) FROM pdv_vd_chqs"));
        }

        [Fact]
        public void AdicionaNCC_e_ExcluiNCC_refazem_o_total_de_NCC()
        {
            var venda = new Venda(clsObjetos.CN);
            venda.DadosVendaNCC = new PDV_VD_NCC { cd_emp = 1, cd_filial = 1, cd_vd = 10, cd_ctr_ncc = 5, vlr_ncc = 10 };
            Assert.True(venda.AdicionaNCC());
            venda.DadosVendaNCC = new PDV_VD_NCC { cd_emp = 1, cd_filial = 1, cd_vd = 10, cd_ctr_ncc = 6, vlr_ncc = 15 };
            Assert.True(venda.AdicionaNCC());
            Assert.Equal(25, VendaGravada().vlr_ncc);

            // Removing contract 5 leaves 25 − 10 = 15. An unknown contract returns false and
            // leaves the total unchanged.
            Assert.True(venda.ExcluiNCC(5));
            Assert.False(venda.ExcluiNCC(99));
            Assert.Equal(15, VendaGravada().vlr_ncc);
        }

        [Fact]
        public void ExcluiPagamentosCrediarioAnterior_tira_so_o_crediario_do_total_de_cartoes()
        {
            // The card total is 50 + 30 = 80. Only the 50 tied to the crediário comes off,
            // together with its installment, which leaves 30.
            Executa(Base, "INSERT INTO pdv_vd_tef (cd_emp, cd_filial, cd_vd, cd_trn_tef, cd_cx, vl_cartao, trn_pos) VALUES" +
                " (1, 1, 10, 1, 1, 50, 2), (1, 1, 10, 2, 1, 30, 0);" +
                " INSERT INTO pdv_vd_cred (cd_emp, cd_filial, cd_vd, dt_parc, vl_parc) VALUES (1, 1, 10, '2027-01-10', 50)");

            Assert.True(new Venda(clsObjetos.CN).ExcluiPagamentosCrediarioAnterior());

            Assert.Equal(30, VendaGravada().vlr_cartao);
            Assert.Equal("0", Consulta("SELECT count(*) FROM pdv_vd_cred"));
        }

        [Theory]
        [InlineData(3, enumTpFormaPgto.TpFormaPgtoConvenio, true)]
        [InlineData(3, enumTpFormaPgto.TpFormaPgtoCartao, false)]
        [InlineData(0, enumTpFormaPgto.TpFormaPgtoCartao, true)]
        public void ValidaFormaPagamento_segue_as_moedas_da_forma_da_venda(int cdFrmPgto, enumTpFormaPgto moeda, bool aceita)
        {
            // Form 3 accepts convênio but not cartão. Form 0 accepts cartão.
            Executa(Base, "UPDATE pdv_vd SET cd_frm_pgto = " + cdFrmPgto);

            Assert.Equal(aceita, new Venda(clsObjetos.CN).ValidaFormaPagamento(moeda, false));
        }

        [Theory]
        [InlineData("pix", 31)]
        [InlineData("MASTER", 30)]
        [InlineData("ELO", 0)]
        public void RetornaAdmCartaoPosConnect_acha_a_administradora_pelo_nome_da_bandeira(string nome, long adm)
        {
            // The brand name matches without regard to case and by part of the name ("MASTER"
            // finds Mastercard). No match returns 0.
            Assert.Equal(adm, Venda.RetornaAdmCartaoPosConnect(nome));
        }

        [Fact]
        public void getValorMaximoPermitidoEmConvenio_soma_so_os_itens_liberados()
        {
            // Only items with libera_vd_conv = 1 count, giving 30 + 5 = 35. The 70 is left out.
            Executa(Base, "INSERT INTO pdv_vd_it (cd_emp, cd_filial, cd_vd, cd_it, st_it, libera_vd_conv, vlr_liq_it) VALUES" +
                " (1, 1, 10, 1, 1, 1, 30), (1, 1, 10, 2, 1, 0, 70), (1, 1, 10, 3, 1, 1, 5)");

            var limite = new Venda(clsObjetos.CN).getValorMaximoPermitidoEmConvenio();

            Assert.True(Convert.ToBoolean(limite.Rows[0]["libera_vd_conv"]));
            Assert.Equal(35, Convert.ToDouble(limite.Rows[0]["vlr_max_conv"]));
        }

        public void Dispose()
        {
            clsObjetos.CN.CloseConnection();
            NpgsqlConnection.ClearAllPools();
            Executa("postgres", "DROP DATABASE IF EXISTS " + Base);
        }

        /// <summary>
        /// Only the value and the due date vary between the cheques.
        /// </summary>
        private static PDV_VD_CHQS Cheque(double valor, DateTime vencimento)
        {
            return new PDV_VD_CHQS
            {
                cd_emp = 1, cd_filial = 1, cd_vd = 10, nr_chq = "123", sr_chq = "A", ano_chq = "2026",
                vl_chq = valor, dt_emi = DateTime.Today, dt_vencto = vencimento, cd_bc_chq = 1, ag_chq = "1",
                cpf_cgc_emi = "12345678909", nr_cnt_chq = "1", comp_chq = "018", mes_ano_cnt_chq = "01/2020"
            };
        }

        private static PDV_VD VendaGravada()
        {
            var vd = new PDV_VD();
            Assert.True(new Venda(clsObjetos.CN).getVendaAtual(ref vd));
            return vd;
        }

        private static string Consulta(string sql)
        {
            using (var cn = new NpgsqlConnection(Servidor + "Database=" + Base))
            {
                cn.Open();
                using (var cmd = new NpgsqlCommand(sql, cn)) return Convert.ToString(cmd.ExecuteScalar());
            }
        }
    }
}
