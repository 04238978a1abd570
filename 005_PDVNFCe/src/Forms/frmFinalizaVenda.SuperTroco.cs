/*
 * Runs an optional change-donation step, called SuperTroco, when a cash sale is being finished,
 * and reads a CPF from the pinpad. ValidaSuperTroco checks the change amount and the shared
 * acceptance state in clsObjetos. It then authenticates if the stored token is not valid and sends
 * a pre-sale request. It collects the customer's answer and CPF from the pinpad or from a dialog,
 * sends the sale request, and saves the result in the database. The acceptance, accepted value,
 * CPF and payment-medium fields in clsObjetos are shared with other code, so the order in which
 * they are set and read matters.
 */
using System;
using System.Windows.Forms;
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using PDVNFCe.TEF;
using ZalreRo.Objetos;
using System.Net.NetworkInformation;
using PDVNFCe.PersistenciaDB.SuperTroco;
using RestSharp;
using PDVNFCe.SuperTroco.Helpers.Http;
using PDVNFCe.SuperTroco.Helpers.Json.Models.Response.Autenticacao;
using System.Net;
using PDVNFCe.SuperTroco.Helpers.Json.Mock;
using PDVNFCe.SuperTroco.Helpers.Json.Models.Enums;
using PDVNFCe.SuperTroco.Helpers.Json.Models.Request.PreVenda;
using PDVNFCe.SuperTroco.Helpers.Json.Models.Response.Prevenda;
using PDVNFCe.SuperTroco.Helpers.Json.Models.Response.Venda;
using PDVNFCe.SuperTroco.Helpers.Json.Models.Request.Autenticacao;
using PDVNFCe.SuperTroco.Helpers.Json.Models.Request.Venda;
using PDVNFCe.SuperTroco.Domain.Models;
using SuperTrocoAceitacao = PDVNFCe.SuperTroco.Helpers.Enums.SuperTrocoAceitacao;
using ZalreRo;
// ReSharper disable All

namespace PDVNFCe.Forms
{
    public partial class frmFinalizaVenda : PDVNFCe.Forms.frmModelo
    {
        #region >> SuperTrocoSicred

         /// <summary>
         /// Returns true only when the SuperTroco sale was sent, its non-fiscal coupon was opened
         /// and its record was saved. Any other path returns false, including a thrown exception,
         /// which the outer catch turns into a message to the operator.
         /// </summary>
         bool ValidaSuperTroco(double valorTroco, double valorMeioPagamento, double valorTotalVenda, long codigoVenda, string vlrSuperTroco)
        {
            // Null URL or endpoint settings become empty strings, so the HTTP helpers always
            // receive a string.
            string Url = clsObjetos.SuperTrocoIntegracao.UrlDeComunicacao.Uri ?? string.Empty;
            string EndPoint = clsObjetos.SuperTrocoIntegracao.UrlDeComunicacao.EndPoint ?? string.Empty;
            var PinControle = clsObjetos.SuperTrocoIntegracao.PinControle;
            var CNPJ = clsObjetos.SuperTrocoIntegracao.CNPJ;
            var CodigoCaixa = clsObjetos.intNrCaixa.ToString();
            var CodigoOperadorCaixa = MovimentoCaixa.lngCdUsu;

            // A displayed SuperTroco of "0,00" resets acceptance to NaoInformado and clears the
            // label, so the state check below lets a new offer through.
            if (vlrSuperTroco == "0,00")
            {
                clsObjetos.SuperTrocoAceitacao = SuperTrocoAceitacao.NaoInformado;
                lblVlrSuperTroco.Text = "0,00";
            }

            const double valorMinimoParaProsseguir = 10;
            // Change below 10 ends the step with no HTTP call. For example, 9.50 returns false and
            // 10.00 goes on.
            if (valorTroco < valorMinimoParaProsseguir) return false;

            // Once the customer has answered Sim or Nao, later calls stop here until the state is
            // reset to NaoInformado.
            if (clsObjetos.SuperTrocoAceitacao != SuperTroco.Helpers.Enums.SuperTrocoAceitacao.NaoInformado)
            {
                clsFuncoes.LogSistema("Tentativa de validação do SuperTroco mas a aceitação já está aceita ou negada.");
                return false;
            }

            try
            {
                // Both flags must be on. Otherwise the method falls through to return false after
                // this block.
                if (clsObjetos.SuperTrocoIntegracao.SuperTrocoHabilitado && clsObjetos.SuperTrocoIntegracao.SuperTrocoComTroco)
                {
                    PersistenciaDB.SuperTroco.SuperTroco Bus = new PersistenciaDB.SuperTroco.SuperTroco(clsObjetos.CN);

                    var valida = Bus.ValidaAutenticacao();


                    // When the stored token is not valid, the method authenticates again and
                    // stores the returned MID and validity date and time before any pre-sale
                    // request. The .Result call blocks until the request completes.
                    if (!valida)
                    {
                        var autenticacao = Mock.GetAutenticacaoModel(PinControle, CNPJ, CodigoCaixa);

                        var Response = SuperTrocoHttp.AutenticacaoToModel(autenticacao, Url, EndPoint, 30).Result;

                        Bus.AtualizaToken(Response.Platinum.SuperTroco.MID, Response.Platinum.SuperTroco.DataValid, Response.Platinum.SuperTroco.HoraValid);
                    }

                    var mid = clsObjetos.SuperTrocoIntegracao.MID;
                    var operacao = Operacao.CUPOMFISCAL;
                    var meioPagamento = MeioPagamento.DINHEIRO;
                    PersistenciaDB.CupomNaoFiscal Cf = new PersistenciaDB.CupomNaoFiscal(clsObjetos.CN);
                    // The number after the last in-progress non-fiscal coupon is used as the NSU
                    // for both the pre-sale and the sale requests. It is also saved as NsuPdv.
                    string lngCdCNF = (Cf.UltimoCupomNaoFiscal(true, enumStCupomNaoFiscal.stEmAndamento) + 1).ToString();
                    var valorPagamento = (valorMeioPagamento).ToString();
                    var valorTotalPagar = (valorTotalVenda).ToString();
                    var nsu = lngCdCNF;

                    var prevenda = SuperTroco.Helpers.Json.Mock.Mock.GetPreVendaModel(
                        mid, 
                        valorPagamento, 
                        valorTotalPagar, 
                        nsu, 
                        operacao, 
                        meioPagamento, 
                        PinControle, 
                        CNPJ, 
                        CodigoCaixa, 
                        CodigoOperadorCaixa.ToString());

                    Prevenda prevendaRetorno = SuperTrocoHttp.PrevendaToModel(prevenda, Url, EndPoint, 30).Result;

                    // Only response code "00" counts as success. Any other code is logged with its
                    // description and the offer ends.
                    if (prevendaRetorno.Platinum.SuperTroco.CodResposta != "00")
                    {
                        clsFuncoes.LogSistema("A prevenda do SuperTroco retornou uma mensagem de erro: " + prevendaRetorno.Platinum.SuperTroco.DesResposta);
                        return false;
                    }

                    //Aguarda aceitaçao pelo pinPad
                    Boolean erroPinPad = false;
                    try
                    {
                        // Only the first entry of Consultas is used, both for the pinpad message
                        // and for the accepted value and prize.
                        if (clsObjetos.SuperTrocoIntegracao.SuperTrocoOfertaPinPad)
                        {
                            // The form is disabled while waiting on the pinpad, so the operator
                            // cannot act during the customer's answer. It is re-enabled after
                            // the answer, and also when the pinpad call throws.
                            this.Enabled = false;
                            clsFuncoes.Informacao("Aguardando confirmação do cliente via PINPAD");
                            enumRespostaPinpad sugestao = clsObjetos.iTEF.CapturaSimNaoPinPad(prevendaRetorno.Platinum.SuperTroco.Consultas[0].MensagemDisplay);

                            this.Enabled = true;

                            // A Sim stores the acceptance and the suggested value and prize, then
                            // chooses a CPF. If the sale already has a CPF, the pinpad asks
                            // whether to keep it; if not, or if the customer declines it, the CPF
                            // is captured from the pinpad.
                            if (sugestao == enumRespostaPinpad.Sim)
                            {
                                clsObjetos.SuperTrocoAceitacao = SuperTroco.Helpers.Enums.SuperTrocoAceitacao.Sim;
                                clsObjetos.SuperTrocoSugeridoAceito = new SuperTroco.Helpers.Json.Models.Response.Prevenda.ValorSugerido()
                                {
                                    Premio = prevendaRetorno.Platinum.SuperTroco.Consultas[0].ValorTotalPremio,
                                    Valor = prevendaRetorno.Platinum.SuperTroco.Consultas[0].ValorSuperTrocoSugerido
                                };

                                string cpfPre = Bus.ObtemCpf(codigoVenda);
                                dynamic entrouCPfPre = "";
                                if (cpfPre != "")
                                {
                                    entrouCPfPre = clsObjetos.iTEF.CapturaSimNaoPinPad("Continuar o com CPF " + cpfPre + "?");
                                    if (entrouCPfPre == enumRespostaPinpad.Sim)
                                    {
                                        clsObjetos.SuperTrocoCpf = cpfPre;
                                    }
                                    else
                                    {
                                        capturaCpfPinpad();
                                    }
                                }
                                else
                                {
                                    capturaCpfPinpad();
                                }
                            }
                            else
                            {
                                // Any answer other than Sim is treated like a pinpad failure, so
                                // the customer is offered the dialog below instead.
                                erroPinPad = true;

                            }
                        }
                    }
                    catch
                    {
                        this.Enabled = true;
                        erroPinPad = true;

                    }

                    // The dialog is shown when pinpad offers are off or the pinpad path did not
                    // end in Sim. The checks below read only clsObjetos, so whatever the pinpad or
                    // the dialog left there decides the outcome.
                    if (!clsObjetos.SuperTrocoIntegracao.SuperTrocoOfertaPinPad || erroPinPad)
                    {
                        var frmSugestao = new frmSugestaoSuperTroco(
                            prevendaRetorno, codigoVenda, SuperTroco.Helpers.Enums.MeioSuperTroco.DINHEIRO);

                        frmSugestao.ShowDialog(this);
                    }

                    if (clsObjetos.SuperTrocoAceitacao != SuperTroco.Helpers.Enums.SuperTrocoAceitacao.Sim)
                    {
                        clsFuncoes.LogSistema("Cliente negou o SuperTroco.");
                        return false;
                    }

                    // An accepted offer with no CPF still ends with false, and the sale request is
                    // not sent.
                    if (string.IsNullOrEmpty(clsObjetos.SuperTrocoCpf))
                    {
                        clsFuncoes.LogSistema("Cpf está nulo ou em branco.");
                        return false;
                    }

                    var vlrAceito = clsObjetos.SuperTrocoSugeridoAceito.Valor.ToDouble();

                    valorPagamento = (vlrAceito).ToString();
                    nsu = lngCdCNF;
                    meioPagamento = MeioPagamento.DINHEIRO;
                    var cpf = clsObjetos.SuperTrocoCpf;
                    operacao = Operacao.CUPOMFISCAL;


                    // The sale request sends the accepted SuperTroco value as the payment amount,
                    // together with the original payment amount and the sale total.
                    var venda = Mock.GetVendaModel(mid, valorPagamento, nsu, cpf, operacao, meioPagamento, PinControle, CNPJ, CodigoCaixa, CodigoOperadorCaixa.ToString(), valorMeioPagamento.ToString(), valorTotalVenda.ToString());

                    var vendaRetorno = SuperTrocoHttp.VendaToModel(venda, Url, EndPoint, 30).Result;

                    // A non-"00" code throws rather than returning, so the outer catch shows the
                    // failure to the operator as well as logging it.
                    if (vendaRetorno.Platinum.SuperTroco.CodResposta != "00")
                    {
                        clsFuncoes.LogSistema("A venda do SuperTroco retornou uma mensagem de erro: " + vendaRetorno.Platinum.SuperTroco.DesResposta);

                        throw new Exception("A venda do SuperTroco não foi concluída, houve falha no processo.");
                    }

                    var cnstc = new PersistenciaDB.SuperTroco.SuperTrocoCupomNaoFiscal(clsObjetos.CN);

                    lblVlrSuperTroco.Text = PDVNFCe.SuperTroco.Helpers.Functions.FormatacaoFunction.TextoContinuoParaDecimal(vlrAceito).ToString();

                    // For any medium other than CARTAO, the SuperTroco is taken out of the
                    // displayed change. For example, change 25,00 with SuperTroco 5,00 shows
                    // 20,00.
                    if (clsObjetos.MeioSuperTroco != SuperTroco.Helpers.Enums.MeioSuperTroco.CARTAO)
                    {
                        lblVlrTroco.Text = (lblVlrTroco.Text.ToDouble() - lblVlrSuperTroco.Text.ToDouble()).Formatar("N2");
                    }

                    // The accepted value is replaced with the label text, so later readers see the
                    // same formatted amount as the screen.
                    clsObjetos.SuperTrocoSugeridoAceito.Valor = lblVlrSuperTroco.Text;

                    var st = clsObjetos.SuperTrocoSugeridoAceito.Valor.ParaFormatoMoeda().ToDouble();

                    // Opens the non-fiscal coupon for the SuperTroco amount, linked to the current
                    // sale number PersistenciaDB.Venda.lngCdVd.
                    cnstc.AbreCupomNaoFiscal(lblVlrSuperTroco.Text.ToDouble(), PersistenciaDB.Venda.lngCdVd);

                    // CodigoContador is read from the static
                    // PersistenciaDB.CupomNaoFiscal.lngCdCtr after the coupon has been opened.
                    var super = new SuperTrocoModel()
                    {
                        CodigoVenda = PersistenciaDB.Venda.lngCdVd,
                        CodigoEmpresa = clsObjetos.intCdEmp,
                        CodigoFilial = clsObjetos.intCdFilial,
                        CodigoContador = PersistenciaDB.CupomNaoFiscal.lngCdCtr,
                        CodigoCaixa = clsObjetos.intNrCaixa,
                        CodigoFornecedor = clsObjetos.SuperTrocoIntegracao.SuperTrocoCodigoFornecedor,
                        CodigoIntegracao = clsObjetos.SuperTrocoIntegracao.SuperTrocoCodigoIntegracao,
                        CupomImpressao = vendaRetorno.Platinum.SuperTroco.CupomImp,
                        NsuPdv = lngCdCNF
                    };


                    // The remaining change is totalled again before the record is saved. If the
                    // save fails, an exception is thrown, and by then the screen and the coupon
                    // have already changed.
                    TotalizaRestanteTroco(false);
                    if (!Bus.SalvaSuperTroco(super))
                    {
                        string txt = "Erro ao tentar salvar na base os dados da compra no SuperTroco";
                        clsFuncoes.LogSistema(txt);
                        throw new Exception(txt);
                    }

                    // Resets the medium to DINHEIRO after a success, so the next offer starts with
                    // the cash default.
                    clsObjetos.MeioSuperTroco = SuperTroco.Helpers.Enums.MeioSuperTroco.DINHEIRO;
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                clsFuncoes.Critica("Falha durante o processo do SuperTroco. \n" + ex.Message);
                clsFuncoes.LogSistema(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Returns only the digits typed on the pinpad. The result is empty unless the TEF type is
        /// Dedicado or DedicadoPOS, the manager is Sitef, and LeDadosPinPad succeeds.
        /// </summary>
        string CapturaCpfNoPinPad()
        {
            string retorno = string.Empty;

            switch (clsParametros.TP_TEF)
            {
                case (int)enumTipoTEFPOS.DedicadoPOS:
                case (int)enumTipoTEFPOS.Dedicado:
                    {
                        // Com o Gerenciador TEF Sitef, o CPF é lido atraves do PinPad

                        if (clsParametros.GERENCIADOR_TEF == (int)enumGerenciadorTEF.Sitef)
                        {
                            clsDadosPinPad DadosPinPadItem = new clsDadosPinPad();

                            DadosPinPadItem.etpDadosColeta = enumTpDadosColetaPINPAD.TpDadosCPF;

                            DadosPinPadItem.sDadosDigitados = string.Empty;

                            // LeDadosPinPad fills sDadosDigitados through the ref parameter. When
                            // it returns false, the empty default is kept.
                            if (clsObjetos.iTEF.LeDadosPinPad(ref DadosPinPadItem))
                            {
                                retorno = clsFuncoes.LimpaNumeros(DadosPinPadItem.sDadosDigitados);
                            }
                        }
                        break;
                    }
            }
            return retorno;
        }
        #endregion

        #region Disposed

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer's components are released only when disposing is true. The base class
            // is always disposed as well.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
