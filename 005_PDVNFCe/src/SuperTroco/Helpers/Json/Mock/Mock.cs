/*
 * Builds the request objects for four SuperTroco transactions: authentication (G17M), pre-sale
 * (G17A), sale (G17V) and cancellation (G17C). Each factory fills one SuperTroco payload from its
 * arguments and fixed codes. It stamps the payload with the current date and time through
 * DataFunction. It then wraps the payload in a Platinum and a root object, so the JsonProperty
 * attributes on the model classes produce nested platinum.supertroco JSON. The class keeps no
 * state, so the methods can be called in any order, and each call reads DateTime.Now afresh.
 */
using System;
using PDVNFCe.Basicos;
using PDVNFCe.SuperTroco.Helpers.Functions;
using AutenticacaoRequest = PDVNFCe.SuperTroco.Helpers.Json.Models.Request.Autenticacao;
using CancelamentoRequest = PDVNFCe.SuperTroco.Helpers.Json.Models.Request.Cancelamento;
using JsonEnums = PDVNFCe.SuperTroco.Helpers.Json.Models.Enums;
using PreVendaRequest = PDVNFCe.SuperTroco.Helpers.Json.Models.Request.PreVenda;
using VendaRequest = PDVNFCe.SuperTroco.Helpers.Json.Models.Request.Venda;

namespace PDVNFCe.SuperTroco.Helpers.Json.Mock
{
    public static class Mock
    {
        /// <summary>
        /// Only the PIN, CNPJ and PDV vary per call; NsuPdv is fixed at "0" and Operacao at "01".
        /// </summary>
        public static AutenticacaoRequest.Autenticacao GetAutenticacaoModel(string pinControle, string cnpj, string pdv)
        {
            // Every property of the authentication payload is assigned, so none serializes as
            // null. Generico is a single space rather than an empty string. DateTime.Now is read
            // once for the date text and again for the time text.
            var supertroco = new AutenticacaoRequest.SuperTroco
            {
                Transacao = "G17M",
                VersaoPlat = "PLAT_WS31a",
                CNPJ = cnpj,
                Dispositivo = "81",
                Operacao = "01",
                Processamento ="050013",
                Pdv = pdv,
                NsuPdv = "0",
                DataPdv = DataFunction.ExtraiDataTexto(DateTime.Now),
                HoraPdv = DataFunction.ExtraiHoraTexto(DateTime.Now),
                Generico = " ",
                PinControle = pinControle
            };
            var platinum = new AutenticacaoRequest.Platinum
            {
                SuperTroco = supertroco
            };
            var autenticacao = new AutenticacaoRequest.Autenticacao
            {
                Platinum = platinum
            };
            return autenticacao;
        }
        /// <summary>
        /// ValorSuperTroco and CPFCliente are fixed at eleven zeros here, whereas GetVendaModel
        /// takes both from its arguments.
        /// </summary>
        public static PreVendaRequest.PreVenda GetPreVendaModel(string mid, string valorMeioPagamento, string valorCompra, string nsupdv, JsonEnums.Operacao operacao, JsonEnums.MeioPagamento meioPagamento, string pinControle, string cnpj, string pdv, string operador)
        {
            // GetHashCode on an int-backed enum returns its numeric value, so an Operacao member
            // with value 2 gives "2", which is then passed through AdicionaZeroNaFrenteDoTexto;
            // only this factory applies that extension. CPFOperadora left-pads operador with zeros
            // to eleven characters, so "12345" becomes "00000012345". A longer string is left
            // unchanged, and a null operador throws.
            var supertroco = new PreVendaRequest.SuperTroco
            {
                Transacao = "G17A",
                VersaoPlat = "PLAT_WS31a",
                CNPJ = cnpj,
                Dispositivo = "81",
                Operacao = operacao.GetHashCode().ToString().AdicionaZeroNaFrenteDoTexto(),
                Processamento = "050013",
                Pdv = pdv,
                NsuPdv = nsupdv,
                DataPdv = DataFunction.ExtraiDataTexto(DateTime.Now),
                HoraPdv = DataFunction.ExtraiHoraTexto(DateTime.Now),
                Generico = " ",
                PinControle = pinControle,
                ValorSuperTroco = "00000000000",
                CPFOperadora = operador.PadLeft(11, '0'),
                Anterior = "0",
                Moeda = "REA",
                ModoEntrada = "80",
                ValorCompra = valorCompra,
                MeioPagto = meioPagamento.GetHashCode().ToString(),
                ValorMeioPgto = valorMeioPagamento,
                CPFCliente = "00000000000",
                MID = mid
            };
            var platinum = new PreVendaRequest.Platinum
            {
                SuperTroco = supertroco
            };
            var preVenda = new PreVendaRequest.PreVenda
            {
                Platinum = platinum
            };
            return preVenda;
        }
        /// <summary>
        /// Has the same field set as the pre-sale, but the super troco value and the customer CPF
        /// come from the caller.
        /// </summary>
        public static VendaRequest.Venda GetVendaModel(string mid, string valorSuperTroco, string nsupdv, string cpf, JsonEnums.Operacao operacao, JsonEnums.MeioPagamento meioPagamento, string pinControle, string cnpj, string pdv, string operador, string valorMeioPagamento, string valorCompra)
        {
            // Operacao and MeioPagto are the bare enum numbers as text, so value 2 is sent as "2".
            // CPFOperadora is padded to eleven characters exactly as in the pre-sale.
            var supertroco1 = new VendaRequest.SuperTroco
            {
                Transacao = "G17V",
                VersaoPlat = "PLAT_WS31a",
                CNPJ = cnpj,
                Dispositivo = "81",
                Operacao = operacao.GetHashCode().ToString(),
                Processamento = "050013",
                Pdv = pdv,
                NsuPdv = nsupdv,
                DataPdv = DataFunction.ExtraiDataTexto(DateTime.Now),
                HoraPdv = DataFunction.ExtraiHoraTexto(DateTime.Now),
                Generico = " ",
                PinControle = pinControle,
                ValorSuperTroco = valorSuperTroco,
                CPFOperadora = operador.PadLeft(11, '0'),
                Anterior = "0",
                Moeda = "REA",
                ModoEntrada = "80",
                ValorCompra = valorCompra,
                MeioPagto = meioPagamento.GetHashCode().ToString(),
                ValorMeioPgto = valorMeioPagamento,
                CPFCliente = cpf,
                MID = mid
            };
            var platinum1 = new VendaRequest.Platinum
            {
                SuperTroco = supertroco1
            };
            var venda = new VendaRequest.Venda
            {
                Platinum = platinum1
            };
            return venda;
        }
        /// <summary>
        /// nsuPdvCancelamento and valorSuperTroco identify the transaction being cancelled, while
        /// nsupdv fills NsuPdv as in the other requests.
        /// </summary>
        public static CancelamentoRequest.Cancelamento GetCancelamentoModel(string mid, string valorSuperTroco, string nsupdv, string nsuPdvCancelamento, JsonEnums.Operacao operacao, JsonEnums.Revogacao tipoRevogacao, string pinControle, string cnpj, string pdv)
        {
            // Processamento is "010070" here instead of the "050013" used by the other three
            // requests. Generico takes tipoRevogacao.ToString(), which yields the enum member's
            // name rather than its number.
            var supertroco = new CancelamentoRequest.SuperTroco
            {
                Transacao = "G17C",
                VersaoPlat = "PLAT_WS31a",
                CNPJ = cnpj,
                Dispositivo = "81",
                Operacao = operacao.GetHashCode().ToString(),
                Processamento = "010070",
                Pdv = pdv,
                NsuPdv = nsupdv,
                DataPdv = DataFunction.ExtraiDataTexto(DateTime.Now),
                HoraPdv = DataFunction.ExtraiHoraTexto(DateTime.Now),
                NsuPdvCancela = nsuPdvCancelamento,
                ValorSuperTrocoCancela = valorSuperTroco,
                Anterior = "0",
                Generico = tipoRevogacao.ToString(),
                PinControle = pinControle,
                MID = mid
            };
            var platinum = new CancelamentoRequest.Platinum
            {
                SuperTroco = supertroco
            };
            var cancelamento = new CancelamentoRequest.Cancelamento
            {
                Platinum = platinum
            };
            return cancelamento;
        }
    }
}
