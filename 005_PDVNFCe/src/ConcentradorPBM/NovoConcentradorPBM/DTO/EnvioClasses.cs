/*
 * Declares the request and reply shapes exchanged with the PBM concentrator, plus a loader that
 * fills a shared list of pre-authorized items. Requests such as Carrinho, EnviarPreAutorizacao,
 * ConfirmaVendaPBMRequest and CancelarVenda reuse the same DadosCliente, DadosFarmacia,
 * DadosGerais and DadosProdutos blocks. The reply types Autorizacao, CancelarVendasRetorno,
 * ConfirmarVendaRetorno and PreAutorizacaoRetorno derive from PbmResponse for their error flag and
 * message. ListaPbmItem.CarregaDoOrcamento reads an orçamento's pre-authorized items from
 * PostgreSQL into the static PbmItem list and the static PbmItem.cpf_cliente, which is
 * process-wide state that every caller sees. TipoPbm converts between the integer type code kept
 * on the orçamento and the name strings carried in tipoPbm fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Npgsql;
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;
using System.Windows.Forms;

namespace PDVNFCe.ConcentradorPBM.NovoConcentradorPBM.DTO
{
    #region CLASSES PBM
    /// <summary>
    /// Sale-confirmation request. It carries the same customer, pharmacy and general blocks as the
    /// other requests, plus the sale data and the list of authorizations to confirm.
    /// </summary>
    public class ConfirmaVendaPBMRequest
    {
        public DadosCliente dadosCliente { get; set; }
        public DadosFarmacia dadosFarmacia { get; set; }
        public DadosGerais dadosGerais { get; set; }
        public DadosVenda dadosVenda { get; set; }
        public List<Autorizacao> autorizacao { get; set; }
        /// <summary>
        /// possuiPBM has no initializer, so it starts false unless set, which is the same value
        /// EnviarPreAutorizacao writes explicitly.
        /// </summary>
        public bool possuiPBM { get; set; }
    }

    /// <summary>
    /// One PBM authorization, used both inside confirmation requests and in ConfirmarVendaRetorno.
    /// It extends PbmResponse but declares its own erro and mensagem.
    /// </summary>
    public class Autorizacao : PbmResponse
    {
        /// <summary>
        /// These two properties hide the inherited erro and mensagem, so there are two separate
        /// copies. A value set through an Autorizacao reference is not seen through a PbmResponse
        /// reference, and the base setter that turns null into an empty string does not run here.
        /// </summary>
        public bool erro { get; set; }
        public string mensagem { get; set; }
        public string createdAt { get; set; }
        public List<DadosProdutos> dadosProdutos { get; set; }
        public string numeroAutorizacao { get; set; }
        public string preAutorizacao { get; set; }
        public int status { get; set; }
        public string numeroSessao { get; set; }
        /// <summary>
        /// nsuHost is nullable, so a missing value stays null rather than becoming 0.
        /// </summary>
        public long? nsuHost { get; set; }
        public string tipoPbm { get; set; }
        public DadosVenda dadosVenda { get; set; }
    }

    /// <summary>
    /// Result for cancelling one authorization: the number, sale date, type name, message and an
    /// integer status.
    /// </summary>
    public class AutorizacaoCancelar
    {
        public string NumeroAutorizacao { get; set; }
        public string DataVenda { get; set; }
        public string tipoPbm { get; set; }
        public string Mensagem { get; set; }
        public Int32 Status { get; set; }
    }

    public class AutorizacaoEnviarNota
    {
        /// <summary>
        /// Each entry pairs an authorization number with a status and a type name. EnviarNota
        /// carries the whole set as a single object.
        /// </summary>
        public List<NumeroAutorizacaoEnviarNota> NumeroAutorizacao { get; set; }
    }

    /// <summary>
    /// Request to cancel pre-authorizations. It holds one CredenciaisPBM alongside the whole
    /// PreAutorizacao list, not one set of credentials per entry.
    /// </summary>
    public class CancelarPreAutorizacao
    {
        public DadosCliente DadosCliente { get; set; }
        public DadosFarmacia DadosFarmacia { get; set; }
        public List<PreAutorizacao> PreAutorizacao { get; set; }
        public CredenciaisPBM CredenciaisPbm { get; set; }
    }

    public class CancelarVenda
    {
        public DadosFarmacia dadosFarmacia { get; set; }
        public DadosGerais dadosGerais { get; set; }
        public List<DadosVendaCancelar> vendasCancelar { get; set; }
    }


    /// <summary>
    /// Reply to a sale cancellation. It returns DadosVendaCancelar items under Vendas, a list of
    /// credentials, and the base error flag and message.
    /// </summary>
    public class CancelarVendasRetorno : PbmResponse
    {
        public DadosFarmacia DadosFarmacia { get; set; }
        public DadosGerais DadosGerais { get; set; }
        public List<DadosVendaCancelar> Vendas { get; set; }
        public List<CredenciaisPBM> CredenciaisPbm { get; set; }
    }

    /// <summary>
    /// Cart request made of customer, pharmacy, product lines and general data.
    /// registroBeneficiario stays null unless beneficiary registration data is supplied.
    /// </summary>
    public class Carrinho
    {
        public DadosCliente dadosCliente { get; set; }
        public DadosFarmacia dadosFarmacia { get; set; }
        public List<DadosProdutos> dadosProdutos { get; set; }
        public DadosGerais dadosGerais { get; set; }
        public PoliticaRegistroBeneficiarioCarrinho registroBeneficiario { get; set; }
    }
    /// <summary>
    /// Every field is a string, including the birth date and permiteContatoTelefonico, whereas
    /// DadosCadastrais holds its phone-contact permission as a nullable bool. The caller decides
    /// the text format.
    /// </summary>
    public class PoliticaRegistroBeneficiarioCarrinho
    {
        public string cpfCartao { get; set; }
        public string nomeCompleto { get; set; }
        public string sexo { get; set; }
        public string dataNascimento { get; set; }
        public string permiteContatoTelefonico { get; set; }
        public string telefoneCelular { get; set; }
        public string telefoneResidencial { get; set; }
        public string email { get; set; }
        public string cep { get; set; }
        public string endereco { get; set; }
        public string numero { get; set; }
        public string complemento { get; set; }
        public string bairro { get; set; }
        public string cidade { get; set; }
        public string uf { get; set; }
    }
    /// <summary>
    /// Dependant registration data attached to a product line. qtdeLimiteDependente is the only
    /// numeric field, and dependenteTitular is text.
    /// </summary>
    public class PoliticaRegistroBeneficiarioDependenteCarrinho
    {
        public int qtdeLimiteDependente { get; set; }
        public string nomeCompleto { get; set; }
        public string sexo { get; set; }
        public string dataNascimento { get; set; }
        public string dependenteTitular { get; set; }
    }

    public class ClientePBM
    {
        /// <summary>
        /// Both flags start false, so a fresh instance reports neither an existing registration nor
        /// a new one until they are set.
        /// </summary>
        public bool ClienteJaCadastrado { get; set; } = false;
        public bool CadastroEfetuado { get; set; } = false;
        public string Mensagem { get; set; }
    }

    /// <summary>
    /// A second confirmation shape with PascalCase names and no sale data or possuiPBM flag;
    /// ConfirmaVendaPBMRequest carries those.
    /// </summary>
    public class ConfirmarVenda
    {
        public DadosGerais DadosGerais { get; set; }
        public DadosFarmacia DadosFarmacia { get; set; }
        public DadosCliente DadosCliente { get; set; }
        public List<Autorizacao> Autorizacao { get; set; }
    }

    public class ConfirmarVendaRetorno : PbmResponse
    {
        public DadosCliente DadosCliente { get; set; }
        public DadosFarmacia DadosFarmacia { get; set; }
        public DadosGerais DadosGerais { get; set; }
        public List<Autorizacao> Autorizacao { get; set; }
        public List<CredenciaisPBM> CredenciaisPbm { get; set; }
        /// <summary>
        /// recibo is a plain list of strings, separate from the Linhas and Texto of DadosRecibo.
        /// </summary>
        public List<String> recibo { get; set; }
    }

    /// <summary>
    /// Access data for one company, branch and PBM type: user, password and URL. The three numeric
    /// keys start at 0 until assigned.
    /// </summary>
    public class CredenciaisPBM
    {
        public Int32 cdEmp { get; set; } = 0;
        public Int32 cdFilial { get; set; } = 0;
        public Int32 cdTpPbm { get; set; } = 0;
        public string tipoPbm { get; set; }
        public string usuario { get; set; }
        public string senha { get; set; }
        public string url { get; set; }
    }

    public class DadosCliente
    {
        public string consultarPor { get; set; }
        public string cpfCartao { get; set; }
        public string cartao { get; set; }
        /// <summary>
        /// permiteCadastramentoAutomatico starts false, and dadosCadastrais and receitaCliente stay
        /// null unless filled.
        /// </summary>
        public bool permiteCadastramentoAutomatico { get; set; } = false;
        public DadosCadastrais dadosCadastrais { get; set; }
        public ReceitaMedicaCliente receitaCliente { get; set; }
    }

    /// <summary>
    /// Customer record with fields named after local database columns. Codes are Int32, and DtCad
    /// is the only DateTime.
    /// </summary>
    public class DadosClienteBD
    {
        public Int32 CdEmp { get; set; }
        public Int32 CdFilial { get; set; }
        public Int32 CdCli { get; set; }
        public string CgcCpf { get; set; }
        public string RzCli { get; set; }
        public string NmFant { get; set; }
        public Int32 SexoCli { get; set; }
        public string EndCli { get; set; }
        public string Bairro { get; set; }
        public string PontoRef { get; set; }
        public string Email { get; set; }
        public Int32 CdCid { get; set; }
        public string Cep { get; set; }
        public string Tel { get; set; }
        public string DddTel { get; set; }
        public DateTime DtCad { get; set; }
        public string Dd1 { get; set; }
        public string Telefone1 { get; set; }
        public Int32 Pessoa { get; set; }
        public Int32 CdUsu { get; set; }
        public Int32 CdFun { get; set; }
        public string ComplementoResidencial { get; set; }
        public string Numero { get; set; }
        public Int32 CdTpCli { get; set; }
        public string Obs { get; set; }
        public string InscEst { get; set; }
        public Int32 CdCidLogra { get; set; }
        public string InscMuni { get; set; }
        public string Rg { get; set; }
        public string RgOrgExp { get; set; }
        public Int32 FlagClienteCrediario { get; set; }
        public Int32 AceitaServicoAtivo { get; set; }
        public Int32 NotCall { get; set; }
        public string MelhorHora { get; set; }
        public Int32 MelhorDia { get; set; }
        public Int32 StsCred { get; set; }
        public string EndCob { get; set; }
        public string BairroCob { get; set; }
        public Int32 CdCidCob { get; set; }
        public string CepCob { get; set; }
        public string NumerCobranca { get; set; }
        public string DddTelCob { get; set; }
        public string TelCob { get; set; }
        /// <summary>
        /// Both lists start empty rather than null, so callers can add phones and addresses without
        /// a null check.
        /// </summary>
        public List<TelefoneBD> ListaTelefonesCliente { get; set; } = new List<TelefoneBD>();
        public List<LogradouroBD> ListaLogradourosCliente { get; set; } = new List<LogradouroBD>();

    }

    public class DadosFarmacia
    {
        /// <summary>
        /// The CNPJ is kept as a string, and the store code is an integer.
        /// </summary>
        public string cnpj { get; set; }
        public Int32 codigoLoja { get; set; }
    }

    public class DadosGerais
    {
        public string canalSolicitacao { get; set; }
        /// <summary>
        /// dataHoraEnvio is a string, so its date format is whatever the caller writes.
        /// </summary>
        public string dataHoraEnvio { get; set; }
        public string identificacaoTerminal { get; set; }
        public string softwareSolicitacao { get; set; }
    }

    public class DadosGeraisConfirmarVendaRetorno
    {
        /// <summary>
        /// DataHoraRetorno is a DateTime, unlike the string timestamps used in the request types.
        /// </summary>
        public DateTime DataHoraRetorno { get; set; }
        public string Mensagem { get; set; }
        public Int32 StatusTransacao { get; set; }
    }

    public class DadosNotaEnviarNota
    {
        public string Chave { get; set; }
        public string DataVenda { get; set; }
    }

    public class DadosProdutosCancelarVenda
    {
        public string CodigoBarras { get; set; }
        /// <summary>
        /// CodProduto is Int64 here, against the string codProduto of DadosProdutos.
        /// </summary>
        public Int64 CodProduto { get; set; }
        public Int32 Quantidade { get; set; }
        public Int32 Status { get; set; }
        public string tipoPbm { get; set; }
        public string Mensagem { get; set; }
    }

    public class DadosRecibo
    {
        public List<string> Linhas { get; set; }
        public string Texto { get; set; }
    }

    public class DadosVenda
    {
        public string numeroCupom { get; set; }
        public string binCartao { get; set; }
        /// <summary>
        /// descontoFinanceiro is the only decimal in this block; the date, card and invoice key
        /// fields are strings.
        /// </summary>
        public decimal descontoFinanceiro { get; set; }
        public string dataHora { get; set; }
        public string formaPagamento { get; set; }
        public string chNF { get; set; }
    }

    public class DadosVendaCancelar
    {
        public string numeroCupom { get; set; }
        public string createdAt { get; set; }
        public string dataHora { get; set; }
        public string codigoTransacao { get; set; }
        public string codigoBarras { get; set; }
        public Int64 codigoProduto { get; set; }
        /// <summary>
        /// qtdDevolvida is decimal while the other quantities are integers, so a fractional
        /// returned amount fits here.
        /// </summary>
        public decimal qtdDevolvida { get; set; }
        public string tipoPbm { get; set; }
        public Int32 status { get; set; }
        public string nomeProduto { get; set; }
        public string tableId { get; set; }
        public string chNf { get; set; }
        public string cnpjProjetoPbm { get; set; }
    }

    public class EnviarNota
    {
        public DadosGerais DadosGerais { get; set; }
        public DadosCliente DadosCliente { get; set; }
        public DadosFarmacia DadosFarmacia { get; set; }
        public AutorizacaoEnviarNota Autorizacao { get; set; }
        public DadosNotaEnviarNota DadosNota { get; set; }
        /// <summary>
        /// Unlike the cart and pre-authorization requests, this one holds a single CredenciaisPBM
        /// rather than a list.
        /// </summary>
        public CredenciaisPBM CredenciaisPbm { get; set; }
    }

    public class EnviarPreAutorizacao
    {
        public DadosCliente dadosCliente { get; set; }
        public DadosFarmacia dadosFarmacia { get; set; }
        public List<DadosProdutos> dadosProdutos { get; set; }
        public DadosGerais dadosGerais { get; set; }
        /// <summary>
        /// possuiPBM starts false, and credenciaisPbm can carry credentials for several PBM types
        /// in one request.
        /// </summary>
        public bool possuiPBM { get; set; } = false;
        public List<CredenciaisPBM> credenciaisPbm { get; set; }
    }


    /// <summary>
    /// Static holder, so PbmItem is a single list for the whole process and not one list per sale
    /// or per caller.
    /// </summary>
    public static class ListaPbmItem
    {
        public static List<PbmItem> PbmItem { get; set; }

        /// <summary>
        /// Com o concentrador v2 ligado, guarda as pré-autorizações dos itens do orçamento carregado
        /// na venda (est_orc_cpl.nr_autr_pbm e a sessão de est_orc_pbm), que o fechamento confirma.
        /// </summary>
        public static void CarregaDoOrcamento(long cdOrc)
        {
            // When the v2 concentrator parameter is off the method returns at once, and PbmItem
            // keeps its previous contents. Those contents are null if no load has run yet.
            if (!clsParametros.ATIVAR_CONCENTRADOR_PBM_V2)
                return;
            // The list is replaced before the query runs, so a failed read leaves an empty list
            // rather than the previous orçamento's items.
            PbmItem = new List<PbmItem>();
            DataSet ds = new DataSet();
            // Item columns come from est_orc_cpl, tipo_pbm comes from the est_orc header, and the
            // session columns come from est_orc_pbm.
            StringBuilder sql = new StringBuilder(" SELECT c.cd_it, c.cd_prod, c.cd_barra, c.vlr_it, c.qt_aut_pbm, c.id_campanha_pbm, c.vlr_pbm, c.nr_autr_pbm, o.tipo_pbm,");
            sql.Append(" p.id_terminal, p.nsu_req, p.numero_sessao, p.cd_projeto_ext, p.cgc_cpf FROM est_orc_cpl c");
            sql.Append(" JOIN est_orc o ON o.cd_emp = c.cd_emp AND o.cd_filial = c.cd_filial AND o.cd_orc = c.cd_orc");
            // This LEFT JOIN matches on company, branch and orçamento only, so the session columns
            // belong to the orçamento and repeat on every item row. They come back NULL when no
            // est_orc_pbm row exists.
            sql.Append(" LEFT JOIN est_orc_pbm p ON p.cd_emp = c.cd_emp AND p.cd_filial = c.cd_filial AND p.cd_orc = c.cd_orc");
            // Only items with a non-empty nr_autr_pbm are loaded, because coalesce treats NULL as
            // empty. ORDER BY cd_it keeps the list in item order.
            sql.Append(" WHERE c.cd_emp = @cd_emp AND c.cd_filial = @cd_filial AND c.cd_orc = @cd_orc AND coalesce(c.nr_autr_pbm, '') <> '' ORDER BY c.cd_it");
            // Company and branch come from clsObjetos.intCdEmp and intCdFilial, and all three keys
            // are passed as Npgsql parameters. If getReg returns false the method stops and leaves
            // the empty list.
            if (!clsObjetos.CN.getReg(ref ds, sql, new[] { new NpgsqlParameter("cd_emp", clsObjetos.intCdEmp), new NpgsqlParameter("cd_filial", clsObjetos.intCdFilial), new NpgsqlParameter("cd_orc", cdOrc) }, 1))
                return;
            // Each row becomes one PbmItem. Fields the query does not select, such as the discount
            // values, both flags, vlr_liq_unit, cd_projeto_pbm and cnpj_projeto_pbm, keep their
            // default values.
            foreach (DataRow r in ds.Tables[0].Rows)
            {
                // Columns are renamed on the way in: id_campanha_pbm becomes id_campanha, vlr_pbm
                // becomes vlr_unit_pbm, and nr_autr_pbm becomes pre_autorizacao. A NULL string
                // column becomes an empty string through DBNull.ToString.
                PbmItem.Add(new PbmItem
                {
                    cd_emp = clsObjetos.intCdEmp, cd_filial = clsObjetos.intCdFilial, cd_orc = (int)cdOrc, cd_it = r["cd_it"].ToInt32(),
                    cd_prod = r["cd_prod"].ToString(), cd_barra = r["cd_barra"].ToString(), vlr_it = r["vlr_it"].ToDecimal(),
                    qt_aut_pbm = r["qt_aut_pbm"].ToInt32(), id_campanha = r["id_campanha_pbm"].ToInt32(), vlr_unit_pbm = r["vlr_pbm"].ToDecimal(),
                    pre_autorizacao = r["nr_autr_pbm"].ToString(), tipo_pbm = r["tipo_pbm"].ToInt32(), id_terminal = r["id_terminal"].ToString(),
                    nsu_req = r["nsu_req"].ToString(), numero_sessao = r["numero_sessao"].ToString(), cd_projeto_ext = r["cd_projeto_ext"].ToInt32(), cgc_cpf = r["cgc_cpf"].ToString()
                });
                // cpf_cliente is static, so the last row with a non-empty cgc_cpf sets it. If no
                // row has one, it keeps whatever value it held before the call.
                if (!string.IsNullOrEmpty(r["cgc_cpf"].ToString()))
                    DTO.PbmItem.cpf_cliente = r["cgc_cpf"].ToString();
            }
        }
    }

    /// <summary>
    /// Local record of one pre-authorized item. tipo_pbm is an integer code, and TipoPbm.GetTipoPbm
    /// turns it into the name carried by the string tipoPbm fields.
    /// </summary>
    public class PbmItem
    {
        public Int32 cd_emp { get; set; }
        public Int32 cd_filial { get; set; }
        public Int32 cd_orc { get; set; }
        public Int32 cd_it { get; set; }
        public string id_terminal { get; set; }
        public string nsu_req { get; set; }
        public string numero_sessao { get; set; }
        public Int32 cd_projeto_ext { get; set; }
        public string cgc_cpf { get; set; }
        public decimal perc_desc_unit_pbm { get; set; }
        public decimal vlr_desc_unit_pbm { get; set; }
        public decimal vlr_unit_pbm { get; set; }
        public Int32 flag_upload_receita_medica { get; set; }
        public Int32 flag_exige_receita_medica { get; set; }
        public Int32 id_campanha { get; set; }
        public string pre_autorizacao { get; set; }
        public Int32 tipo_pbm { get; set; }
        public string cd_barra { get; set; }
        public string cd_prod { get; set; }
        public decimal vlr_it { get; set; }
        public decimal vlr_liq_unit { get; set; }
        public Int32 qt_aut_pbm { get; set; }
        /// <summary>
        /// cpf_cliente and nr_cartao_cli are static: each holds one value shared by every PbmItem
        /// and every caller, not a value per item.
        /// </summary>
        public static string cpf_cliente { get; set; }
        public Int32 cd_projeto_pbm { get; set; }
        public static string nr_cartao_cli { get; set; }
        public string cnpj_projeto_pbm { get; set; }

    }

    /// <summary>
    /// Address record tied to a customer through CdCli and CdEmp. DadosClienteBD keeps several of
    /// these in ListaLogradourosCliente.
    /// </summary>
    public class LogradouroBD
    {
        public Int32 CdCtr { get; set; }
        public Int32 CdCidLogra { get; set; }
        public string DsCid { get; set; }
        public string UF { get; set; }
        public string DsCidLogra { get; set; }
        public string DsTpLogra { get; set; }
        public string CEP { get; set; }
        public string Bairro { get; set; }
        public Int32 CdCid { get; set; }
        public Int32 TipoEnd { get; set; }
        public Int32 CdEmp { get; set; }
        public Int32 CdCli { get; set; }
        public string PontoRef { get; set; }
        public string Complemento { get; set; }
        public string Numero { get; set; }
        public string DestCpfCnpjEntrega { get; set; }

    }

    public class NumeroAutorizacaoEnviarNota
    {
        public string NumeroAutorizacao { get; set; }
        public Int32 Status { get; set; }
        public string tipoPbm { get; set; }
    }

    /// <summary>
    /// Base for reply types. The explicit backing field lets the mensagem setter store an empty
    /// string when null is assigned. A message that was never assigned is still null.
    /// </summary>
    public class PbmResponse
    {
        private bool erroField;

        private string mensagemField;

        public bool erro
        {
            get
            {
                return this.erroField;
            }
            set
            {
                this.erroField = value;
            }
        }

        public string mensagem
        {
            get
            {
                return this.mensagemField;
            }
            set
            {
                this.mensagemField = value ?? string.Empty;
            }
        }
    }

    /// <summary>
    /// One pre-authorization: its code, status, session, nsuHost and type name, with the product
    /// lines and customer it covers.
    /// </summary>
    public class PreAutorizacao
    {
        public List<DadosProdutos> dadosProdutos { get; set; }
        public string preAutorizacao { get; set; }
        public Int32 Status { get; set; }
        public DadosCliente dadosCliente { get; set; }
        public string numeroSessao { get; set; }
        public long? nsuHost { get; set; }
        public string tipoPbm { get; set; }
    }

    public class PreAutorizacaoCancelar
    {
        public string PreAutorizacao { get; set; }
        public string tipoPbm { get; set; }
        public string Mensagem { get; set; }
        public Int32 Status { get; set; }
    }

    /// <summary>
    /// Pre-authorization reply. It carries a list of PreAutorizacao entries and a list of
    /// credentials, plus the base error flag and message.
    /// </summary>
    public class PreAutorizacaoRetorno : PbmResponse
    {
        public DadosCliente dadosCliente { get; set; }
        public DadosFarmacia dadosFarmacia { get; set; }
        public DadosGerais dadosGerais { get; set; }
        public List<PreAutorizacao> preAutorizacao { get; set; }
        public List<CredenciaisPBM> credenciaisPbm { get; set; }
    }

    public class ProjetosPBM
    {
        public Int32 cdCli { get; set; }
        public string rzCli { get; set; }
        public Int32 rotConvExt { get; set; }
        public Int32 cdConv { get; set; }
        public string dsConv { get; set; }
        public Int32 cdProjeto { get; set; }
        public string dsProjeto { get; set; }
        public Int32 cdProjetoExt { get; set; }
        public string projeto { get; set; }
    }

    public class ReceitaMedicaCliente
    {
        public string numeroRegistroConselho { get; set; }
        public string uf { get; set; }
        public string tipoConselho { get; set; }
        public string nomeMedico { get; set; }
        public string dataEmissaoReceita { get; set; }
    }

    public class TelefoneBD
    {
        public Int32 CdTelefone { get; set; }
        public Int32 TipoTelefone { get; set; }
        public Int32 CdCli { get; set; }
        public string DsTelefone { get; set; }
        public string DddTel { get; set; }
    }

    public class TipoPbm
    {
        /// <summary>
        /// The numeric values are the codes held as integers, for example PbmItem.tipo_pbm read
        /// from est_orc.tipo_pbm. Changing or renumbering a member changes how stored codes are
        /// read.
        /// </summary>
        public enum ETipoPbm
        {
            CONVENIOINTERNO = 0,
            PREVSAUDE = 1,
            VIDALINK = 2,
            EPHARMA = 3,
            TRANSACTIONCENTER = 4,
            FARMACIAPOPULAR = 5,
            FUNCIONALCARD = 6,
            PHARMALINK = 7,
            GOODCARD = 8,
            NOVARTIS = 9,
            FLEXMED = 10,
            FARMASEG = 11,
            PBMRAIA = 12,
            AMIL = 13,
            FIDELIZE = 14,
            GLOBALSAUDE = 15,
            DERMACLUB = 16,
            INTERPLAYERS = 17,
        }

        /// <summary>
        /// Enum.ToObject accepts any integer, including undefined ones, so the switch decides the
        /// result. Each of the 18 defined codes returns its member name, for example 0 gives
        /// "CONVENIOINTERNO". Any other value, such as 18 or -1, returns the not-found text.
        /// </summary>
        public static string GetTipoPbm(Int32 codigo)
        {
            ETipoPbm caixaTipoEnvioPBM = (ETipoPbm)Enum.ToObject(typeof(ETipoPbm), codigo);
            switch (caixaTipoEnvioPBM)
            {
                case ETipoPbm.CONVENIOINTERNO:
                    return "CONVENIOINTERNO";
                case ETipoPbm.PREVSAUDE:
                    return "PREVSAUDE";
                case ETipoPbm.VIDALINK:
                    return "VIDALINK";
                case ETipoPbm.EPHARMA:
                    return "EPHARMA";
                case ETipoPbm.TRANSACTIONCENTER:
                    return "TRANSACTIONCENTER";
                case ETipoPbm.FARMACIAPOPULAR:
                    return "FARMACIAPOPULAR";
                case ETipoPbm.FUNCIONALCARD:
                    return "FUNCIONALCARD";
                case ETipoPbm.PHARMALINK:
                    return "PHARMALINK";
                case ETipoPbm.GOODCARD:
                    return "GOODCARD";
                case ETipoPbm.NOVARTIS:
                    return "NOVARTIS";
                case ETipoPbm.FLEXMED:
                    return "FLEXMED";
                case ETipoPbm.FARMASEG:
                    return "FARMASEG";
                case ETipoPbm.PBMRAIA:
                    return "PBMRAIA";
                case ETipoPbm.AMIL:
                    return "AMIL";
                case ETipoPbm.FIDELIZE:
                    return "FIDELIZE";
                case ETipoPbm.GLOBALSAUDE:
                    return "GLOBALSAUDE";
                case ETipoPbm.DERMACLUB:
                    return "DERMACLUB";
                case ETipoPbm.INTERPLAYERS:
                    return "INTERPLAYERS";
                default:
                    return "Tipo PBM não encontrado";
            }
        }

        /// <summary>
        /// Enum.TryParse is case-sensitive and also accepts digit strings. "PREVSAUDE" gives 1,
        /// "prevsaude" gives -1, and "42" gives 42 even though no member has that value. Null,
        /// empty or unknown text, including the not-found text from GetTipoPbm, gives -1.
        /// </summary>
        public static int GetCodigoPbm(string nomePbm)
        {
            if (Enum.TryParse(nomePbm, out ETipoPbm receitaObrigatoria))
            {
                return (int)receitaObrigatoria;
            }
            return -1;
        }
    }

    /// <summary>
    /// Groups authorizations into one list per provider, as named by the four properties. Each list
    /// is null until assigned.
    /// </summary>
    public class VendasPBM
    {
        public List<Autorizacao> ListaFuncional { get; set; }
        public List<Autorizacao> ListaInterplayers { get; set; }
        public List<Autorizacao> ListaEpharma { get; set; }
        public List<Autorizacao> ListaDermaclub { get; set; }
    }
    #endregion
}
