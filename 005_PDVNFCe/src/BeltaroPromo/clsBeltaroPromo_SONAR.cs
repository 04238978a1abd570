/*
 * Defines the data objects exchanged with the BELTARO PROMO promotion service. It also holds the
 * coupon-printer routines for its vouchers, gifts and loyalty balances, and clsCartaoPromo, which
 * debits promotion card balances and records them as NCC payments of the sale. Every print routine
 * runs the same sequence: header, one text block, then footer, and returns true only when all
 * three calls succeed. For each card, clsCartaoPromo debits the balance remotely through a fresh
 * clsPromo, writes a pending NCC and links it to the sale by company, branch, till, current note
 * number and sale date. It then sets the NCC's status through the sale persistence object,
 * attaches it to the sale, and finally commits or rolls back the remote transaction. Both its
 * constructors replace the shared clsObjetos.WsOrc, which SqlServerOnline tests, and its SQL is
 * built by string interpolation, with single quotes doubled in the caller-supplied text values.
 */
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.ECNFs;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using PDVNFCe.WS;
using RestSharp;
using RestSharp.Authenticators;
using System;
using System.Collections.Generic;
using System.Data;
using System.Security.Cryptography;
using System.Security.Policy;
using System.Text;
using System.Windows.Forms;

namespace PDVNFCe.BeltaroPromo
{
    #region DTOs
    /*******************************
    ** Classe de definição dos Eventos BELTARO
    *******************************/
    public class EventDTO
    {
        public string id { get; set; }
        public string seqItem { get; set; }
        public string type { get; set; }
        public string value { get; set; }
        public int seq { get; set; }
    }

    /*******************************
    ** Classe de definição das informações do Cliente
    *******************************/
    public class CustomerDTO
    {
        public string cd_cli { get; set; }
        public string dt_cad { get; set; }
        public string flag_fidel { get; set; }
        public string flag_fidel_linxpromo { get; set; }
        public string name { get; set; }
        public string cpf { get; set; }
        public string type { get; set; }
        public string segment { get; set; }
        public string address { get; set; }
        public string email { get; set; }
        public int seq { get; set; }
        public string profileCode { get; set; }
        public string creditCampaignCode { get; set; }
        /// <summary>
        /// Holds a dtoCartao, the same shape that clsCartaoPromo reads from ConsultaCartao and
        /// debits in DescontaSaldoCartoes.
        /// </summary>
        public dtoCartao cartao_utilizado_na_venda { get; set; }
    }

    /*******************************
    ** Classe de definição dos resultados do cartão
    *******************************/
    public class dtoCartao
    {
        /// <summary>
        /// The amounts arrive as strings. ConsultaCartao reparses and reformats amount, and
        /// DescontaSaldoCartoes parses consumeAmount, so a consumeAmount that fails to parse is
        /// debited as 0.
        /// </summary>
        public string ack { get; set;}
        /// <summary>
        /// error is the only success flag the card routines check. When it is true, ConsultaCartao
        /// skips reformatting and DescontaSaldoCartoes rolls back and skips the card.
        /// </summary>
        public Boolean error { get; set ;}
        public string amount { get; set; }
        public string consumeAmount { get; set; }
        public string amountChargeLimit { get; set; }
        public string contract { get ; set ; }
        public string customer { get ; set ; }
        public string id { get ; set ; }
        public string seq { get ; set ; }
        public string type { get ; set ; }
        public double chargeAmount { get; set; }
    }

    /*******************************
    ** Classe de definição das Impressões
    *******************************/
    public class clsImpressoes
    {

        #region CONSTRUTOR
        public clsImpressoes() { }
        #endregion



        #region VOUCHERS
        /// <summary>
        /// Faz a Impressão dos VOUCHERS de Cupom Fiscal
        /// </summary>
        /// <param name="ListaVouchers"></param>
        /// <returns></returns>
        public Boolean ImpressaoVoucher(List<VoucherCupomDTO> ListaVouchers)
        {
            // Stays false unless the header, the voucher text and the footer all print, in that
            // order. If the header fails, nothing else is sent to the printer.
            Boolean retorno = false;

            if (clsImpSoftwareBasico.ImprimeCabecalho())
            {
                StringBuilder texto = new StringBuilder();
                texto.AppendLine("BENEFÍCIO NÃO FINANCEIRO");
                texto.AppendLine();
                texto.AppendLine("VOCÊ TEM DIREITO A VOUCHER(s) DE DESCONTO:\n");
                // i counts the vouchers already written, so the separator line goes between
                // vouchers and never before the first one.
                int i = 0;
                foreach (VoucherCupomDTO row in ListaVouchers)
                {
                    if (i > 0) texto.AppendFormat("\n_______________________________________________\n");

                    // Any voucher whose dataImpressao is null, empty or whitespace takes this
                    // branch whatever its format. The ELECTRONIC branch below therefore runs only
                    // for vouchers that also carry dataImpressao text.
                    if (string.IsNullOrWhiteSpace(row.dataImpressao) || (string.IsNullOrEmpty(row.dataImpressao) && row.dataImpressao != string.Empty && row.format != "ELECTRONIC"))
                    {
                        texto.AppendFormat("\nCÓDIGO DO VOUCHER: " + row.barcode.ToString());
                        texto.AppendFormat("\nPROMOÇÃO: " + row.promotionName.ToString());
                    }

                    //Busca o Voucher Eletrônico
                    else if (row.format == "ELECTRONIC")
                    {
                        texto.AppendFormat("\nVOUCHER ELETRÔNICO");
                        texto.AppendFormat("\nCÓDIGO DO VOUCHER: " + row.barcode.ToString());
                        // The value line is printed only when amount is non-empty and converts to
                        // a nonzero number. A zero amount prints just the code and the promotion
                        // name.
                        if (!string.IsNullOrEmpty(row.amount))
                        {
                            if (row.amount.ToDouble() != 0) //VALOR 0 -> BENEFÍCIO COM VOUCHER
                            {
                                texto.AppendFormat("\nVALOR: " + row.amount.ToString());
                            }
                        }
                        texto.AppendFormat("\nPROMOÇÃO: " + row.promotionName.ToString());
                    }
                    else
                    {
                        // A voucher that has dataImpressao text and is not ELECTRONIC prints that
                        // text as it stands, on its own line, instead of the barcode and promotion
                        // name.
                        texto.AppendLine();
                        texto.AppendLine(row.dataImpressao);
                    }
                    i++;
                }
                // The whole block goes out in one ImprimeTexto call, left aligned in the normal
                // font. The footer is attempted only if that call reports success, and the
                // footer's result then decides the return value.
                if (clsObjetos.iECNF.ImprimeTexto(texto.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Left, 0, false, false))
                {
                    if (clsImpSoftwareBasico.ImprimeRodape(true, false, 0, 0, false)) retorno = true;
                }
            }

            return retorno;
        }
        #endregion



        #region BRINDES

        /// <summary>
        /// Imrpessão BRINDES na impressora CUPOM Fiscal
        /// </summary>
        /// <param name="ListaBrindes"></param>
        /// <returns></returns>
        public Boolean ImpressaoBrinde(List<dtoBrinde> ListaBrindes)
        {
            // Same header, text and footer sequence as ImpressaoVoucher. With an empty list, only
            // the fixed heading lines print between the header and the footer.
            Boolean retorno = false;

            if (clsImpSoftwareBasico.ImprimeCabecalho())
            {
                StringBuilder texto = new StringBuilder();
                texto.AppendLine("BENEFÍCIO NÃO FINANCEIRO");
                texto.AppendLine();
                texto.AppendLine("VOCÊ TEM DIREITO A UM BRINDE");
                foreach(dtoBrinde row in ListaBrindes)
                {
                    // Gift entries are appended with no line break between them, unlike the
                    // heading lines above, which use AppendLine.
                    texto.AppendFormat("BRINDE : " + row.giftType.ToString());
                }
                if (clsObjetos.iECNF.ImprimeTexto(texto.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Left, 0, false, false))
                {
                    if (clsImpSoftwareBasico.ImprimeRodape(true, false, 0, 0, false)) retorno = true;
                }
            }

            return retorno;
        }
        #endregion



        #region PONTOS
        public Boolean ImpressaoPontosFidelidade(List<string> ListaCartoes, string Cpf)
        {
            // Prints the Cpf heading and then one line per string in ListaCartoes, each taken as
            // already formatted by the caller. Returns true only after the header, text and footer
            // all succeed.
            Boolean retorno = false;

            if (clsImpSoftwareBasico.ImprimeCabecalho())
            {
                StringBuilder texto = new StringBuilder();
                texto.AppendLine("RELAÇÃO DE PONTOS PARA O  CLIENTE "+Cpf);
                foreach (string row in ListaCartoes)
                {
                    texto.AppendLine(row);
                }
                if (clsObjetos.iECNF.ImprimeTexto(texto.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Left, 0, false, false))
                {
                    if (clsImpSoftwareBasico.ImprimeRodape(true, false, 0, 0, false)) retorno = true;
                }
            }

            return retorno;
        }

        public Boolean ImpressaoPontosFidelidadeFinaliza(string saldoAnterior = null , string saldoAcumulado = null,string saldoAtual = null, string cpf = null,string cartaoFidelidade = null, bool acumulou =true)
        {

            // All parameters are optional. A null one is concatenated as empty text, so its label
            // still prints with nothing after it.
            Boolean retorno = false;

            if (clsImpSoftwareBasico.ImprimeCabecalho())
            {
                StringBuilder texto = new StringBuilder();

                // acumulou changes only the wording of the second balance line, ACUMULADO or
                // UTILIZADO. saldoAcumulado supplies the figure in both cases, and no balance is
                // computed here.
                if (acumulou)
                    texto.AppendLine("CLIENTE " + cpf 
                    + " \n  SALDO ANTERIOR " + saldoAnterior 
                    + " \n  SALDO ACUMULADO NESTA VENDA " + saldoAcumulado 
                    + " \n  SALDO ATUAL " + saldoAtual 
                    + " \n  NO CARTÃO FIDELIDADE: "+ cartaoFidelidade+" BELTARO PROMO");
                else
                    texto.AppendLine("CLIENTE " + cpf
                    + " \n  SALDO ANTERIOR " + saldoAnterior
                    + " \n  SALDO UTILIZADO NESTA VENDA " + saldoAcumulado
                    + " \n  SALDO ATUAL " + saldoAtual
                    + " \n  NO CARTÃO FIDELIDADE: " + cartaoFidelidade+ " BELTARO PROMO");



                if (clsObjetos.iECNF.ImprimeTexto(texto.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Left, 0, false, false))
                {
                    if (clsImpSoftwareBasico.ImprimeRodape(true, false, 0, 0, false)) retorno = true;
                }
            }

            return retorno;
        }

        public Boolean PontosFinalizacaoVenda(string anterior, string acumulado, string saldoAtual, string Cpf)
        {

            // Builds one summary line with embedded newlines from four caller-supplied strings and
            // prints it with the same header, text and footer sequence. No arithmetic is done, so
            // the caller provides every figure ready to print.
            Boolean retorno = false;

            if (clsImpSoftwareBasico.ImprimeCabecalho())
            {
                StringBuilder texto = new StringBuilder();

                texto.AppendLine("CLIENTE "+Cpf+": \n SALDO ANTERIOR "+anterior+ " PONTOS \n PONTOS ACUMULADOS NESTA COMPRA "+acumulado+ " PONTOS \n SALDO ATUAL "+saldoAtual+ " PONTOS");

                if (clsObjetos.iECNF.ImprimeTexto(texto.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Left, 0, false, false))
                {
                    if (clsImpSoftwareBasico.ImprimeRodape(true, false, 0, 0, false)) retorno = true;
                }
            }

            return retorno;
        }

        #endregion


        #region SOBRECARGAS DE METODOS
        /// <summary>
        /// Imrpessão Brindes na Impressora Cupom
        /// </summary>
        /// <param name="brinde"></param>
        /// <returns></returns>
        public Boolean ImpressaoBrinde(dtoBrinde brinde)
        {
            {
                // Single-gift overload with the same heading, text and print sequence as the list
                // version.
                Boolean retorno = false;

                if (clsImpSoftwareBasico.ImprimeCabecalho())
                {
                    StringBuilder texto = new StringBuilder();
                    texto.AppendLine("BENEFÍCIO NÃO FINANCEIRO");
                    texto.AppendLine();
                    texto.AppendLine("VOCÊ TEM DIREITO A UM BRINDE");
                    texto.AppendFormat("BRINDE : " + brinde.giftType.ToString());
                    
                    if (clsObjetos.iECNF.ImprimeTexto(texto.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Left, 0, false, false))
                    {
                        if (clsImpSoftwareBasico.ImprimeRodape(true, false, 0, 0, false)) retorno = true;
                    }
                }

                return retorno;
            }
        }
        #endregion

    }

    /*******************************
    ** Classe de definição dos itens da venda
    *******************************/
    public class ItemDTO
    {
        /// <summary>
        /// flagNewPrice starts at 0 for every new item. Prices, quantities and values travel as
        /// strings, while the point figures points, usedPoints and pointsBenefit are doubles.
        /// </summary>
        public int flagNewPrice { get; set; } = 0;
        public string codeSmall { get; set; }
        public string lote { get; set; }
        public string vencimento { get; set; }
        public string unitaryPrice { get; set; }
        public string xprice { get; set; }
        public string xpriceDescOferta { get; set; }
        public string qty { get; set; }
        public string magnitude { get; set; }
        public string code { get; set; }
        public string brand { get; set; }
        public string supplier { get; set; }
        public string discountable { get; set; }
        public string valueWithTaxes { get; set; }
        public string value { get; set; }
        public int seq { get; set; }
        public string stock { get; set; }
        public string cd_tbl_dsc { get; set; }
        public string cd_it { get; set; }
        public double points { get; set; }
        public double usedPoints { get; set; }
        public double pointsBenefit { get; set; }
        public string level1 { get; set; }
        public string level2 { get; set; }
        public string level3 { get; set; }
        public string level4 { get; set; }
        public string level5 { get; set; }
        public string level6 { get; set; }
        public string level7 { get; set; }
        public string discontinuous { get; set; }
        public string lowTurnover { get; set; }
        public string keyProduct { get; set; }
        public string applyCatalogRedeem { get; set; }
        public string codeBenefit { get; set; }
        public string descricao { get; set; }
        public string valorComBeneficiosAplicados { get; set; }
        public string nomeDaPromocao { get; set; }
        public string somaBeneficiosAplicados { get; set; }
        public string nroBeneficio { get; set; }
        public string displayMessageBeneficio { get; set; }
    }

    /// <summary>
    /// Request header for promotion calls. status, init and response are the fields that
    /// clsCartaoPromo sets through clsPromo.DadosPromo before each lookup, debit, commit or
    /// rollback.
    /// </summary>
    public class PromoDTO
    {
        public bool trx { get; set; }
        public bool response { get; set; }
        public string companyId { get; set; }
        public string store { get; set; }
        public string terminal { get; set; }
        public bool init { get; set; }
        public bool evaluate { get; set; }
        public string mapversion { get; set; }
        public string status { get; set; }
        public bool offline { get; set; }
        public string msgversion { get; set; }


        #region SUGGEST
        public bool suggest { get; set; }
        public string suggestseq { get; set; }
        public string suggestSeqType { get; set; }
        public string selectedOption { get; set; }
        public bool suggestpertype { get; set; }
        public string suggestfiltertype { get; set; }
        public string tenderGroupCode { get; set; }
        public bool suggestextended { get; set; }
        #endregion



        public string canal { get; set; }
        public string storeChhain { get; set; }
        public string formato { get; set; }
        public string zona { get; set; }
        public string subzona { get; set; }

        public string endpoint { get; set; }

        public int cd_emp { get; set; }
        public int cd_filial { get; set; }

        /// <summary>
        /// Defaults come from the running till's globals and promotion parameters: company and
        /// branch codes, till number as terminal, the service endpoint, and whether suggestions are
        /// shown. store and cd_filial both take the branch code, one as text and one as int.
        /// </summary>
        public PromoDTO()
        {
            cd_emp = clsObjetos.intCdEmp;
            companyId = clsParametrosPromo.BELTARO_PROMO_COMPANY;
            cd_filial = clsObjetos.intCdFilial;
            store = clsObjetos.intCdFilial.ToString();
            terminal = clsObjetos.intNrCaixa.ToString();
            endpoint = clsParametrosPromo.URL_BELTARO_PROMO;
            suggest = clsParametrosPromo.BELTARO_PROMO_EXIBE_SUGESTAO_PDV;
        }
    }

    public class SuggestDTO
    {
        public string promocao { get; set; }
        public int seqItem { get; set; }
        public string code { get; set; }
        public string id { get; set; }
        public string tipo_sugest { get; set; }
    }

    /// <summary>
    /// ImpressaoVoucher reads format, dataImpressao, barcode, promotionName and amount from the
    /// response fields.
    /// </summary>
    public class VoucherCupomDTO
    {
        #region TO RESPONSE FUNCTION

        public string amount { get; set; }
        

        public string type { get; set; }
        public string qty { get; set; }
        public string id { get; set; }
        public string barcode { get; set; }
        public bool error { get; set; }
        public bool status { get; set; }
        public int seq { get; set; }
        public string data { get; set; }
        public string format { get; set; }
        public string promotionName { get; set; }
        public string displayMessage { get; set; }
        public string dataImpressao { get; set; }

        #endregion

        #region TO REQUEST FUNCTION
        /// <summary>
        /// Sets just the four request fields. Omitted arguments leave them null, and every response
        /// field keeps its default.
        /// </summary>
        public VoucherCupomDTO(string id = null, string amount = null, string type = null, string qty = null)
        {
            this.id = id;
            this.type = type;
            this.qty = qty;
            this.amount = amount;
        }
        public VoucherCupomDTO() { }
        #endregion
    }
    #endregion


    #region REGRAS DE NEGOCIO SOBRE CARTOES DE CREDITO
    /// <summary>
    /// Classe responsavel por controlar as regras de negócio sobre leitura / utilização atualização do saldo, de cartões de credito
    /// </summary>
    public class clsCartaoPromo
    {
        #region PROPRIEDADES
        /// <summary>
        /// Objeto PDV_VD com cabeçalho da venda.
        /// A venda já pode estar finalizada (CD_VD já preenchido).
        /// </summary>
        public PDV_VD DadosVenda { get; set; }

        /// <summary>
        /// Verifica se o computador está conectado ao SQL-SERVER Matriz ou está sem conexão (Drive Fora, com pendencias)
        /// </summary>
        public bool SqlServerOnline => clsObjetos.WsOrc != null;
        #endregion

        #region CONSTRUTORES
        /// <summary>
        /// Keeps the sale header that feeds the sale-keyed SQL statements. Each construction
        /// installs a new clsOrcSVR in the shared clsObjetos.WsOrc, replacing whatever was there,
        /// so SqlServerOnline reads true afterwards.
        /// </summary>
        public clsCartaoPromo(PDV_VD dadosVenda)
        {
            DadosVenda = dadosVenda;
            clsObjetos.WsOrc = new clsOrcSVR();
        }
        /// <summary>
        /// Utilização apenas para retornar dados do cartão. Sem persistência no banco de dados.
        /// </summary>
        public clsCartaoPromo()
        {
            // Without a sale header, DadosVenda stays null. ConsultaCartao does not read it, while
            // the methods that build sale-keyed SQL do.
            clsObjetos.WsOrc = new clsOrcSVR();
        }
        #endregion

        #region USO EXTERNO
        /// <summary>
        /// Retorna dados do cartão tendo o código do cartão como parametro.
        /// Não realiza qualquer persistência no banco de dados.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="permitirCartaoBloqueado"></param>
        /// <returns></returns>
        public dtoCartao ConsultaCartao(string id, bool permitirCartaoBloqueado)
        {
            // A fresh clsPromo is set up as a non-init loyaltyvalidation request that expects a
            // response. permitirCartaoBloqueado is passed through unchanged.
            clsPromo promo = new clsPromo();

            promo.DadosPromo.status = "loyaltyvalidation";
            promo.DadosPromo.init = false;
            promo.DadosPromo.response = true;

            dtoCartao ret = promo.ConsultaCartao(id, permitirCartaoBloqueado);
            if(!ret.error)
            {
                // On success, amount is parsed and rewritten with two decimals in the current
                // culture. For example, a parsed 12.5 becomes 12,50 under a Brazilian culture or
                // 12.50 under an English one. On error, the card is returned as received.
                ret.amount = ret.amount.ToDouble().ToString("N2");
            }
            return ret;
        }

        /// <summary>
        /// Responsável pela chamada do método que irá realizar o debito do valor lançado no cartão do cliente.
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public double DescontaSaldoCartoes(List<dtoCartao> list)
        {
            // Running total of the debits whose remote commit succeeded. A null or empty list
            // returns 0 without touching the service or the database.
            double valorDebitado = 0;

            if(list != null)
            {
                if(list.Count > 0)
                {
                    foreach (var cartao in list)
                    {
                        // If parsing fails under the current culture, consumeAmount is left at 0,
                        // and that 0 is still sent as the debit.
                        double.TryParse(cartao.consumeAmount, out double consumeAmount);
                        // The remote debit happens first. A card whose result reports error is
                        // rolled back, contributes nothing, and the loop moves on to the next
                        // card.
                        var ret = DescontaSaldoCartao(cartao.id, consumeAmount, cartao.type);
                        if (!ret.error)
                        {
                            // The local NCC code is taken as MAX+1 over pdv_vd_dev_ncc right
                            // before the inserts that use it.
                            long cdControleNCC = ConsultaProximoCodigoControle();
                            if(UtilizaNCC(cdControleNCC, cartao, consumeAmount))
                            {
                                // The remote commit is the last step. If it fails, the NCC link to
                                // the sale is removed, the operator is warned and the remote
                                // transaction is rolled back, so only fully committed cards reach
                                // the total.
                                if(!CommitTransaction())
                                {
                                    if(!RemoveNCC(cdControleNCC))
                                        clsFuncoes.Critica("Houve um erro removendo NCC");

                                    clsFuncoes.Advertencia("Houve um erro ao commitar a transação junto ao Promo");
                                    RollbackTransaction();
                                }
                                else
                                {
                                    // Only after the commit is the card row flagged with UTILIZADO
                                    // = 1 and its amount added. For example, cards of 30 and 20
                                    // where the second commit fails return 30.
                                    MarcaCartaoPromoComoUtilizado(cartao.id, cartao.type, true);
                                    valorDebitado += consumeAmount;
                                }
                            }
                            else
                            {
                                // A failure anywhere in the NCC chain rolls back the remote debit
                                // for this card.
                                RollbackTransaction();
                                clsFuncoes.Advertencia("Houve um erro ao gerar NCC para pagamento");
                            }
                        }
                        //ROLLBACK trans
                        else
                        {
                            RollbackTransaction();
                        }
                    }
                    return valorDebitado;
                }
            }
            return valorDebitado;
        }

        /// <summary>
        /// Responsável por limpar todos os ids de cartões promo vinculados a venda
        /// </summary>
        /// <returns></returns>
        public bool LimpaCartoesPromoDaVenda()
        {
            // Deletes every card row of this sale, matched by company, branch, till, current note
            // number and sale date. The same five-column key is used by
            // AdicionaCartaoPromoNaVenda, MarcaCartaoPromoComoUtilizado and the NCC link table, so
            // the note number must stay the same across these calls.
            string query = $@"DELETE FROM PDV_VD_BELTARO_PROMO
                               WHERE CD_EMP = {DadosVenda.cd_emp}
                                 AND CD_FILIAL = {DadosVenda.cd_filial}
                                 AND CD_CX = {clsObjetos.intNrCaixa}
                                 AND NR_ECF = {GetNrNf()}
                                 AND DT_VD = '{FormataDataSql(DadosVenda.dt_vd)}';";
            return ExecuteSqlServerNonQuery(query);
        }

        /// <summary>
        /// Atualiza a tabela de bancos de dados criando a relação do cartão do BeltaroPromo a venda realizada no computador no PDV
        /// </summary>
        /// <param name="numeroCartaoBeltaroPromo"></param>
        /// <param name="valorBeltaroPromo"></param>
        /// <param name="tipoCartao"></param>
        public bool AdicionaCartaoPromoNaVenda(string numeroCartaoBeltaroPromo, double valorBeltaroPromo, string tipoCartao)
        {
            // double.ToString follows the current culture, so 12.5 may render as 12,5. Replacing
            // the comma gives the SQL literal 12.5.
            string valor = valorBeltaroPromo.ToString().Replace(",", ".");
            // Card number and type pass through EscapaSql, and a null value interpolates as empty
            // text between the quotes.
            string query = $@"INSERT INTO PDV_VD_BELTARO_PROMO( CD_EMP
                                                         , CD_FILIAL
                                                         , CD_CX
                                                         , NR_ECF
                                                         , DT_VD
                                                         , NR_CARTAO_BELTARO_PROMO
                                                         , VLR_BELTARO_PROMO
                                                         , TIPO_CARTAO)
                               VALUES( {DadosVenda.cd_emp}
                                     , {DadosVenda.cd_filial}
                                     , {clsObjetos.intNrCaixa}
                                     , {GetNrNf()}
                                     , '{FormataDataSql(DadosVenda.dt_vd)}'
                                     , '{EscapaSql(numeroCartaoBeltaroPromo)}'
                                     , {valor}
                                     , '{EscapaSql(tipoCartao)}');";
            return ExecuteSqlServerNonQuery(query);
        }

        /// <summary>
        /// Marca nessa filial que o cartão está sendo utilizado
        /// </summary>
        /// <param name="numeroCartaoBeltaroPromo"></param>
        /// <param name="tipoCartao"></param>
        /// <param name="utilizado"></param>
        private bool MarcaCartaoPromoComoUtilizado(string numeroCartaoBeltaroPromo, string tipoCartao, bool utilizado)
        {
            // utilizado true writes 1 and false writes 2. The row is matched by the sale key plus
            // card number and type, so every row with that card and type for this sale is updated.
            string query = $@"UPDATE PDV_VD_BELTARO_PROMO
                               SET UTILIZADO = {(utilizado ? 1 : 2)}
                               WHERE CD_EMP = {DadosVenda.cd_emp}
                                 AND CD_FILIAL = {DadosVenda.cd_filial}
                                 AND CD_CX = {clsObjetos.intNrCaixa}
                                 AND NR_ECF = {GetNrNf()}
                                 AND DT_VD = '{FormataDataSql(DadosVenda.dt_vd)}'
                                 AND NR_CARTAO_BELTARO_PROMO = '{EscapaSql(numeroCartaoBeltaroPromo)}'
                                 AND TIPO_CARTAO = '{EscapaSql(tipoCartao)}'";
            return ExecuteSqlServerNonQuery(query);
        }

        /// <summary>
        /// Cancela NCC geradas pelos cartões do beltaroPromo
        /// </summary>
        public bool LimpaNCCs()
        {
            // This cancels the pending NCCs generated by Beltaro promotion cards that are linked to
            // the current sale of this till.
            string query = $@"UPDATE PDV_VD_DEV_NCC
                               SET STS_NCC = {enumTipoNCC.Cancelada.GetHashCode()}
                               WHERE TIPO_NCC = {enumTipoNCC.NCCGeradaPorCartaoBeltaroPromo.GetHashCode()}
                                 AND STS_NCC = {enumTipoNCC.Pendente.GetHashCode()}
                                 AND CD_EMP = {DadosVenda.cd_emp}
                                 AND CD_FILIAL = {DadosVenda.cd_filial}
                                 AND CD_CTR_NCC IN (SELECT CD_CTR_NCC
                                                      FROM PDV_VD_DEV_NCC_PDV_VD_BELTARO_PROMO
                                                     WHERE CD_EMP = {DadosVenda.cd_emp}
                                                       AND CD_FILIAL = {DadosVenda.cd_filial}
                                                       AND CD_CX = {clsObjetos.intNrCaixa}
                                                       AND NR_ECF = {GetNrNf()}
                                                       AND DT_VD = '{FormataDataSql(DadosVenda.dt_vd)}')";
            // Only NCCs that are still Pendente, are of the Beltaro card type and are listed in
            // the link table under this sale's key are set to Cancelada. NCCs in any other status
            // are left as they are.
            return ExecuteSqlServerNonQuery(query);
        }
        #endregion

        #region FUNCOES DE SUPORTE
        private string FormataDataSql(DateTime dt)
        {
            // Drops the time of day so the value matches DT_VD by calendar date, written year
            // first.
            return dt.ToString("yyyy-MM-dd");
        }
        private string EscapaSql(string valor)
        {
            // Doubles each single quote so the value stays one SQL string literal: a'b becomes
            // a''b. A null input returns null.
            return valor?.Replace("'", "''");
        }
        private long GetNrNf()
        {
            // nrNF starts at 0 and is filled by reference with the current note number, while the
            // series is read and then discarded. Each call queries the number again.
            long nrNF = 0;
            string serieNF = string.Empty;
            Venda persistencia = new Venda(clsObjetos.CN);
            persistencia.BuscaNumeroNotaAtual(ref nrNF, ref serieNF);
            return nrNF;
        }
        private dtoCartao DescontaSaldoCartao(string id, double consumeAmount, string type)
        {
            // status finish with init false marks this as the debit request. The arguments go to
            // clsPromo in the order id, type, amount.
            clsPromo promo = new clsPromo();

            promo.DadosPromo.status = "finish";
            promo.DadosPromo.init = false;
            promo.DadosPromo.response = true;

            dtoCartao ret = new dtoCartao();
            ret = promo.DescontaSaldoCartao(id, type, consumeAmount);

            return ret;
        }

        /// <summary>
        /// Faz o commit das operações
        /// </summary>
        /// <returns></returns>
        private bool CommitTransaction()
        {
            // Commit and rollback both use a fresh clsPromo with init true and differ only in
            // status. The result is whatever clsPromo reports.
            clsPromo promo = new clsPromo();

            promo.DadosPromo.status = "commit";
            promo.DadosPromo.init = true;
            promo.DadosPromo.response = true;

            bool retorno = promo.CommitTransaction();

            return retorno;
        }

        /// <summary>
        /// Faz o rollbacks das transações se já foram realizadas
        /// </summary>
        /// <returns></returns>
        private bool RollbackTransaction()
        {
            // Called after any failed step in DescontaSaldoCartoes; every caller in this class
            // ignores its result.
            clsPromo promo = new clsPromo();

            promo.DadosPromo.status = "rollback";
            promo.DadosPromo.init = true;
            promo.DadosPromo.response = true;

            bool retorno = promo.RollbackTransaction();

            return retorno;
        }

        /// <summary>
        /// Marca o cartao como utilizado, chama o método de criação de NCC
        /// </summary>
        /// <param name="dto"></param>
        /// <param name="consumeAmount"></param>
        private bool UtilizaNCC(long codigoControle, dtoCartao dto, double consumeAmount)
        {
            // Runs four steps in order: insert the pending NCC, link it to the sale, update its
            // status through the sale persistence object, then attach it as payment. The first
            // failure returns false. The two insert failures are reported here, and the later
            // steps show their own messages.
            if(CriaNcc(codigoControle, consumeAmount))
            {
                if(CriaNccValePresenteBeltaroPromo(codigoControle))
                {
                    if(BuscaNcc(codigoControle))
                    {
                        if(ConsomeNcc(codigoControle, consumeAmount))
                        {
                            return true;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    clsFuncoes.Critica("Erro criando NccValePresenteBeltaroPromo");
                    return false;
                }
            }
            else
            {
                clsFuncoes.Critica("Erro criando NCC");
                return false;
            }

            // Reached when ConsomeNcc fails after BuscaNcc succeeded; ConsomeNcc has already shown
            // its error.
            return false;
        }

        /// <summary>
        /// Consulta venda atual e retorna o obj
        /// </summary>
        /// <returns></returns>
        private Venda BuscaObjVenda()
        {
            // The loaded PDV_VD is discarded. Callers receive the Venda persistence object, which
            // they then use for AtualizaStatusNCCValePresente, AdicionaNCC or ExcluiNCC. If the
            // current sale cannot be loaded, an error is shown and null is returned.
            PDV_VD venda = new PDV_VD();

            Venda persistencia = new Venda(clsObjetos.CN);
            if (!persistencia.getVendaAtual(ref venda, false))
            {
                clsFuncoes.Critica("Dados da venda não encontrado para atualização do valor em NCC.");
                return null;
            }
            return persistencia; //PROPRIEDADE DO OBJETO
        }

        /// <summary>
        /// Insere o comando para criar a NCC
        /// </summary>
        /// <param name="valorNCC"></param>
        /// <returns></returns>
        private bool CriaNcc(long codigoControleNCC, double valorNCC)
        {
            // Same comma-to-dot conversion as AdicionaCartaoPromoNaVenda, so 30,5 from ToString is
            // written as 30.5.
            string valor = valorNCC.ToString().Replace(",", ".");
            // Inserts the NCC as Pendente and of the Beltaro card type, owned by the sale's client
            // and user. It is dated with the sale header's dt_cad, not dt_vd.
            string query = $@"INSERT INTO PDV_VD_DEV_NCC( CD_CTR_NCC
                                                      , CD_EMP
                                                      , CD_FILIAL
                                                      , VLR_NCC
                                                      , CD_USU
                                                      , STS_NCC
                                                      , TIPO_NCC
                                                      , CD_CLI
                                                      , DT_CAD)
                               VALUES( {codigoControleNCC}
                                     , {DadosVenda.cd_emp}
                                     , {DadosVenda.cd_filial}
                                     , {valor}
                                     , {DadosVenda.cd_usu}
                                     , {enumTipoNCC.Pendente.GetHashCode()}
                                     , {enumTipoNCC.NCCGeradaPorCartaoBeltaroPromo.GetHashCode()}
                                     , {DadosVenda.cd_cli}
                                     , '{DadosVenda.dt_cad.ToString("yyyy-MM-dd")}'
                                );";
            return ExecuteSqlServerNonQuery(query);
        }

        /// <summary>
        /// Através da NCC gerada localiza na matriz a mesma e atualiza sua sit. no banco principal para uso
        /// </summary>
        private bool BuscaNcc(long codigoControleNCC)
        {
            // Checked first so that no head-office query runs without a connection object. The
            // operator sees an error and the event is logged.
            if (!SqlServerOnline)
            {
                clsFuncoes.Critica("Servidor fora do ar");
                clsFuncoes.LogSistema("Servidor SqlServer offline ao realizar o uso da NCC", false, false);
                return false;
            }

            var query = $@"SELECT cd_ctr_ncc
                                 , vlr_ncc
                                 , cd_cli
                                 , nm_fant
                                 , sts_ncc
                                 , contem_nf
                                 , tipo_ncc
                               FROM v_pdv_vd_dev_ncc
                               WHERE cd_filial = {DadosVenda.cd_filial}
                                 AND cd_ctr_ncc = {codigoControleNCC};";

            var ds = new DataSet();
            // Success is judged by getConsultaSql's return value alone. The returned rows are not
            // inspected, so an empty result still goes on to the status update.
            if (!clsObjetos.WsOrc.getConsultaSql(ref ds, new StringBuilder(query), -1))
            {
                clsFuncoes.Critica("NCC não econtrado ou não foi gerado nessa filial.");
                return false;
            }

            var venda = BuscaObjVenda();
            // Moves the NCC to Pendente through the sale persistence object. On failure, two
            // messages are shown and false is returned.
            if (!venda.AtualizaStatusNCCValePresente(enumStNCC.Pendente, codigoControleNCC))
            {
                clsFuncoes.Advertencia("Não foi possivel atualizar status VALE PRESENTE no banco MATRIZ para sua utilização.");
                clsFuncoes.Informacao("Falha na execução rotina no SQL-SERVER ou sem configuração WEB SERVICE.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Insere as NCC que serão utilizadas como pagamento no total da venda.
        /// </summary>
        /// <param name="codigoControleNCC"></param>
        /// <param name="valorNCC"></param>
        private bool ConsomeNcc(long codigoControleNCC, double valorNCC)
        {
            // The Beltaro card total on the sale header is reset to zero here. The value actually
            // applied travels in the PDV_VD_NCC row built below.
            DadosVenda.vlr_cartoes_beltaro = 0; //CHECAGEM REAL É FEITA NA DADOS VENDA NCC

            // A fresh persistence object receives this instance's sale header and a PDV_VD_NCC row
            // for the current sale code Venda.lngCdVd. Company and branch in that row come from
            // clsObjetos, not DadosVenda.
            var venda = BuscaObjVenda();
            venda.DadosVenda = DadosVenda;
            venda.DadosVendaNCC = new PDV_VD_NCC // PROPRIEDADE DO OBJETO
            {
                cd_emp = clsObjetos.intCdEmp,
                cd_filial = clsObjetos.intCdFilial,
                cd_vd = Venda.lngCdVd,
                cd_ctr_ncc = codigoControleNCC,
                vlr_ncc = valorNCC
            };

            // AdicionaNCC writes the payment link. On failure, the operator sees an error and
            // DescontaSaldoCartoes rolls back the remote debit.
            if (!venda.AdicionaNCC())
            {
                clsFuncoes.Critica("Náo foi possivel adicionar vínculo da venda com as NCC.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Remove a NCC vinculada à venda
        /// </summary>
        /// <param name="codControleNCC"></param>
        private bool RemoveNCC(long codControleNCC)
        {
            // Used only when the remote commit fails. The sale header is copied in first, and
            // ExcluiNCC receives the control code and false.
            var venda = BuscaObjVenda();

            venda.DadosVenda = DadosVenda; // PROPRIEDADE DO OBJETO

            var retorno = venda.ExcluiNCC(codControleNCC,false);
            return retorno;
        }

        private bool CriaNccValePresenteBeltaroPromo(long codigoControleNcc)
        {
            // Writes the link row that LimpaNCCs later uses to find this sale's NCCs. It shares
            // the five-column sale key of PDV_VD_BELTARO_PROMO and adds the NCC code.
            var query = $@"INSERT INTO PDV_VD_DEV_NCC_PDV_VD_BELTARO_PROMO( CD_EMP
                                                                        , CD_FILIAL
                                                                        , CD_CX
                                                                        , NR_ECF
                                                                        , DT_VD
                                                                        , CD_CTR_NCC)
                               VALUES( {DadosVenda.cd_emp}
                                     , {DadosVenda.cd_filial}
                                     , {clsObjetos.intNrCaixa}
                                     , {GetNrNf()}
                                     , '{FormataDataSql(DadosVenda.dt_vd)}'
                                     , {codigoControleNcc});";
            return ExecuteSqlServerNonQuery(query);
        }

        private long ConsultaProximoCodigoControle()
        {
            // MAX(CD_CTR_NCC)+1 over the whole table, across all branches; a highest code of 41
            // yields 42.
            var query = $@"SELECT MAX(CD_CTR_NCC) + 1 AS proximoCodigoControle
                               FROM pdv_vd_dev_ncc;";

            return ExecuteSqlServerQueryFirstRow(query)["proximoCodigoControle"].ToLong();
        }

        private bool ExecuteSqlServerNonQuery(string query)
        {
            // Each statement runs on its own new clsOrcSVR, not the shared WsOrc. On failure, the
            // full query text is written to the system log and false is returned.
            var result = new clsOrcSVR().ExecuteSql(new StringBuilder(query), -1);
            if (!result)
                clsFuncoes.LogSistema(query, false, false);
            return result;
        }
        private DataTable ExecuteSqlServerQuery(string query)
        {
            // On failure, the query is logged and an empty DataTable is returned. On success, the
            // first table of the DataSet is returned.
            var ds = new DataSet();
            DataTable tb = new DataTable();
            var result = new clsOrcSVR().getConsultaSql(ref ds, new StringBuilder(query), -1);
            if (!result)
            {
                clsFuncoes.LogSistema(query, false, false);
                return tb;
            }
            return ds.Tables[0];
        }

        private DataRow ExecuteSqlServerQueryFirstRow(string query)
        {
            // Expects at least one row. On the empty table returned after a failed query, Rows[0]
            // throws IndexOutOfRangeException.
            return ExecuteSqlServerQuery(query).Rows[0];
        }
        #endregion
    }
    #endregion
}
