/*
 * Turns a return code from BeltaroPromo into a message for the operator. ReportError takes the
 * code as a string, picks a fixed Portuguese text for it in one switch, and hands that text to
 * clsFuncoes.Critica. For the XML-level codes, and for 9001 and 9002, it also writes the text
 * through clsFuncoes.LogSistema with both flags false. Codes that are not listed fall to a default
 * that puts the raw code in front of a generic text. Nothing is returned, so the caller gets no
 * signal of which branch ran.
 */
using System.Dynamic;
using Newtonsoft.Json;
using PDVNFCe.BeltaroPromo.DTO;
using System.Web;
using PDVNFCe.Basicos;

namespace PDVNFCe.BeltaroPromo.engine
{
    /// <summary>
    /// The class has no fields, so ReportError keeps no state between calls and every instance
    /// behaves the same.
    /// </summary>
    public class clsMotorPromo
    {
        /// <summary>
        /// The code is matched as an exact string, so "02", " 2" or "0003" do not reach the cases
        /// for "2" or "3" and land in default instead. Callers must pass codes without padding or
        /// spaces. A null code matches no case either and lands in default too. There null
        /// concatenates as empty text, so the message starts with a space.
        /// </summary>
        private void ReportError(string codRetorno)
        {
            // Case order has no effect because every label is a distinct constant, which is why
            // 9007 can sit among the 95xx codes. C# rejects a duplicate label at compile time, so
            // a code that is already listed cannot be added a second time. Only one branch runs
            // per call, and each ends with break.
            switch (codRetorno)
            {
                // "000" is a three-character code kept apart from the numeric server codes. It
                // only raises the alert and writes nothing through LogSistema, unlike the
                // XML-level codes below. A plain "0" would not match it.
                case "000":
                    clsFuncoes.Critica("ERRO URL BELTARO PROMO: Não foi possível obter comunicação com o Beltaro Promo, verificar com Suporte.");
                    break;
                // From here through 8299 each case logs first and alerts second, with the same
                // text in both calls apart from 2002. The \n inside the text splits it into two
                // lines wherever it is shown. If Critica throws, the log entry has already been
                // written.
                case "2": //Err_XML_SessionNotInited A inicialização da sessão não foi autorizada por qualquer módulo. Consulte o log do BeltaroPromo para obter mais informações.
                    clsFuncoes.LogSistema("Erro de comunicação com BeltaroPromo. \nERRO XML BELTARO PROMO A sessão não foi inicializada ou não existe.", false, false);
                    clsFuncoes.Critica("Erro de comunicação com BeltaroPromo. \nERRO XML BELTARO PROMO A sessão não foi inicializada ou não existe.");
                    break;
                case "3": //Err_XML_ValidationError Indica que um ou mais dados enviados na mensagem não são válidos.
                    clsFuncoes.LogSistema("Erro de comunicação com BeltaroPromo. \nERRO XML BELTARO PROMO Erro de validação na mensagem.", false, false);
                    clsFuncoes.Critica("Erro de comunicação com BeltaroPromo. \nERRO XML BELTARO PROMO Erro de validação na mensagem.");
                    break;
                case "2001": //Err_XML_EvaluateError Erro genérico acionado por mensagens internas do BeltaroPromo.
                    clsFuncoes.LogSistema("Erro de comunicação com BeltaroPromo. \nERRO XML BELTARO PROMO Erro de avaliação.", false, false);
                    clsFuncoes.Critica("Erro de comunicação com BeltaroPromo. \nERRO XML BELTARO PROMO Erro de avaliação.");
                    break;
                case "2002": //Err_XML_NoMap Não existe um mapa válido para calcular o ticket ou a mensagem recebida. Tente novamente mais tarde.
                    clsFuncoes.LogSistema("Erro de comunicação com BeltaroPromo. \nERRO XML BELTARO PROMO Não existe um mapa válido para calcular o ticket ou a mensagem recebida.", false, false);
                    // The alert text here leaves out the "ERRO XML BELTARO PROMO" prefix that the log
                    // line keeps, so the two messages differ for this code.
                    clsFuncoes.Critica("Erro de comunicação com BeltaroPromo. \n Não existe um mapa válido para calcular o ticket ou a mensagem recebida.");
                    break;
                case "2003": //Err_XML_SessionInUse A sessão está sendo usada no momento da conexão.
                    clsFuncoes.LogSistema("Erro de comunicação com BeltaroPromo. \nERRO XML BELTARO PROMO A sessão está em uso.", false, false);
                    clsFuncoes.Critica("Erro de comunicação com BeltaroPromo. \nERRO XML BELTARO PROMO A sessão está em uso.");
                    break;
                case "2004": //Err_XML_SessionCheckFatal Erro de hash ao tentar instanciar a sessão.
                    clsFuncoes.LogSistema("Erro de comunicação com BeltaroPromo. \nERRO XML BELTARO PROMO Erro de instanciação da sessão geral.", false, false);
                    clsFuncoes.Critica("Erro de comunicação com BeltaroPromo. \nERRO XML BELTARO PROMO Erro de instanciação da sessão geral.");
                    break;
                case "2005": //Err_XML_SessionTimedOut Tempo limite da sessão. A sessão expirou.
                    clsFuncoes.LogSistema("Erro de comunicação com BeltaroPromo. \nERRO XML BELTARO PROMO Tempo limite da sessão. A sessão expirou.", false, false);
                    clsFuncoes.Critica("Erro de comunicação com BeltaroPromo. \nERRO XML BELTARO PROMO Tempo limite da sessão. A sessão expirou.");
                    break;
                case "4001": //Err_XML_EvaluateFailed A avaliação da sugestão falhou.
                    clsFuncoes.LogSistema("Erro de comunicação com BeltaroPromo. \nERRO XML BELTARO PROMO A avaliação da sugestão falhou.", false, false);
                    clsFuncoes.Critica("Erro de comunicação com BeltaroPromo. \nERRO XML BELTARO PROMO A avaliação da sugestão falhou.");
                    break;
                case "8297": //Err_XML_MessageEmpty Indica que o corpo da mensagem está vazio.
                    clsFuncoes.LogSistema("Erro de comunicação com BeltaroPromo. \nERRO XML BELTARO PROMO Indica que o corpo da mensagem está vazio.", false, false);
                    clsFuncoes.Critica("Erro de comunicação com BeltaroPromo. \nERRO XML BELTARO PROMO Indica que o corpo da mensagem está vazio.");
                    break;
                case "8298": //Err_XML_CorrelationError Se você solicitar recuperar a transação original, mas não enviar o que é.
                    clsFuncoes.LogSistema("Erro de comunicação com BeltaroPromo. \nERRO XML BELTARO PROMO Se você solicitar recuperar a transação original, mas não enviar o que é.", false, false);
                    clsFuncoes.Critica("Erro de comunicação com BeltaroPromo. \nERRO XML BELTARO PROMO Se você solicitar recuperar a transação original, mas não enviar o que é.");
                    break;
                case "8299": //Err_XML_CustomError Erro genérico no envio para o PROMO central.
                    clsFuncoes.LogSistema("Erro de comunicação com BeltaroPromo. \nERRO XML BELTARO PROMO Erro genérico no envio para o PROMO central.", false, false);
                    clsFuncoes.Critica("Erro de comunicação com BeltaroPromo. \nERRO XML BELTARO PROMO Erro genérico no envio para o PROMO central.");
                    break;
                // From 9101 onward most codes only call Critica; none of the voucher codes writes
                // to the log.
                case "9101":
                    clsFuncoes.Critica("Voucher não encontrado!");
                    break;
                // 9001 and 9002 reverse the usual order: Critica runs before LogSistema, so if
                // Critica throws or never returns, the log line is not written.
                case "9001":
                    clsFuncoes.Critica("Existia uma transação pendente! Tente novamente.");
                    clsFuncoes.LogSistema("Existia uma transação pendente! Tente novamente.", false, false);
                    break;
                case "9002":
                    clsFuncoes.Critica("Não existe uma transação pendente!");
                    clsFuncoes.LogSistema("Não existe uma transação pendente!", false, false);
                    break;
                case "9003":
                    clsFuncoes.Critica("As informações de uma transação anterior foram solicitadas, mas o identificador da mesma não foi relatado.");
                    break;
                case "9004":
                    clsFuncoes.Critica("As informações de uma transação anterior foram solicitadas, mas a transação não existe.");
                    break;
                case "9005":
                    clsFuncoes.Critica("Indica que o console está no modo offline.");
                    break;
                case "9006":
                    clsFuncoes.Critica("Trabalho de conclusão de transação");
                    break;
                case "9102":
                    clsFuncoes.Critica("Voucher já consumido!");
                    break;
                case "9103":
                    clsFuncoes.Critica("Voucher/Cupom Inativo!");
                    break;
                case "9104":
                    clsFuncoes.Critica("Tipo de Voucher/Cupom não encontrado!");
                    break;
                case "9105":
                    clsFuncoes.Critica("O Voucher/Cupom está expirado!");
                    break;
                case "9106":
                    clsFuncoes.Critica("O Voucher/Cupom alcançou seu máximo de utilizações!");
                    break;
                case "9107":
                    clsFuncoes.Critica("O cupom foi indicado e nenhum cliente foi relatado!");
                    break;
                case "9108":
                    clsFuncoes.Critica("O tipo de cupom não está ativo!");
                    break;
                case "9109":
                    clsFuncoes.Critica("O valor enviado não corresponde ao valor do cupom!");
                    break;
                case "9110":
                    clsFuncoes.Critica("Voucher não usado! O voucher inserido na transação não participou de nenhuma promoção.");
                    break;

                // 9201 is the only 92xx code handled; its text sends the operator to the system
                // parameters before support.
                case "9201":
                    clsFuncoes.Critica("Cabeçalho da transação não encontrado. Corrija os parâmetros do sistema, caso o erro persista procure o suporte.");
                    break;

                // 9500 uses one message for two opposite situations, a card number already in use
                // or a card not found, so the alert does not tell the operator which one occurred.
                case "9500":
                    clsFuncoes.Critica("Já existe cartão fidelidade com este número, ou cartão não foi encontrado!");
                    break;
                case "9501":
                    clsFuncoes.Critica("Cartão de fidelidade desativado!");
                    break;
                case "9502":
                    clsFuncoes.Critica("Cartão de fidelidade cancelado!");
                    break;
                case "9007":
                    clsFuncoes.Critica("Verifique os dados enviados!");
                    break;
                case "9503":
                    clsFuncoes.Critica("Tipo de cartão de fidelidade não encontrado! \n Verifique as configurações no console da aplicação." );
                    break;
                case "9504":
                    clsFuncoes.Critica("Tipo de cartão não ativo!");
                    break;
                case "9505":
                    clsFuncoes.Critica("Tipo de cartão não recarregável!");
                    break;
                case "9506":
                    clsFuncoes.Critica("O cartão já tem um cliente associado!");
                    break;
                case "9507":
                    clsFuncoes.Critica("O status do cartão enviado não existe.");
                    break;
                case "9508":
                    clsFuncoes.Critica("O cartão não se aplica ao benefício!");
                    break;
                case "9509":
                    clsFuncoes.Critica("O cartão requer um cliente!");
                    break;
                case "9510":
                    clsFuncoes.Critica("Cartão não autorizado!");
                    break;
                case "9516":
                    clsFuncoes.Critica("O saldo inserido é maior que o limite do saldo!");
                    break;

                case "9603":
                    clsFuncoes.Critica("Cliente inexistente!");
                    break;


                // Unlike most messages, this text carries its own code, so the operator sees 9999
                // even though the default branch is not used.
                case "9999":
                    clsFuncoes.Critica("9999: Erro inesperado no Servidor BeltaroPromo");
                    break;
                // Any code without its own case, for example "1234", produces "1234 Erro
                // inesperado, consulte o suporte.". This branch does not log. An empty string
                // gives the same text with a leading space.
                default:
                    clsFuncoes.Critica(codRetorno + " Erro inesperado, consulte o suporte.");
                    break;
            }
        }


    }
}
