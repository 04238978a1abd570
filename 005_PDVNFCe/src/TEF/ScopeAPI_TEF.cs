/*
 * Part of the ScopeAPI class that sets up the Scope TEF connection, turns Scope return codes into
 * readable text and drives a PIX payment through Scope's collection state machine.
 * _ConfiguraComunicacao reads the company, branch and terminal codes, opens Scope and records the
 * outcome in _bTEFConfigurado, which TEFConfigurado exposes. For PIX, ValidaTransacaoAbertaPix
 * makes sure communication or the pinpad is available and that a TEF session is open.
 * GerarPagamentoPix then polls ScopeStatus and answers each collection state until
 * ObtemQrCodePixScope reads the QR code text. Depending on PIX_TIPO_IMPRESSAO, that text is either
 * rendered to a PNG and shown on the pinpad or the collection is moved on. The methods share
 * _intRetTEF, _stColetaScope and the session and configuration flags.
 */
using System.Data;
using System;
using System.Drawing;
using System.Text;
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;
using System.Windows.Forms;
using System.IO;
using PDVNFCe.ClassesBD;
using PDVNFCe.PersistenciaDB;
using PDVNFCe.RecargaCel;
using static PDVNFCe.TEF.ScopeAPI;

namespace PDVNFCe.TEF
{
    public partial class ScopeAPI : iTEF, IDisposable, iRecargaCelular
    {
        /// <summary>
        /// Returns true only when all three identifiers pass validation and ScopeOpen returns 0.
        /// Every failure shows a critical message and returns false, and an exception shows its
        /// message and also returns false.
        /// </summary>
        private bool _ConfiguraComunicacao()
        {
            string strMsg = string.Empty;
            // Reads the terminal id from the checkout-counter record that matches the current
            // company, branch and counter number set just below.
            daPersistClass ClassePersiste = new daPersistClass(clsObjetos.CN);
            PDV_CX tCaixa = new PDV_CX();
            DataSet ds = new DataSet();

            try
            {
                // The company and branch codes come from parameters and are formatted with the
                // "0000" pattern before being checked and passed to ScopeOpen.
                _strEmpresa = clsParametros.CD_EMP_TEF_SCOPE.Formatar("0000");
                _strFilial = clsParametros.CD_FILIAL_TEF_SCOPE.Formatar("0000");

                tCaixa.cd_emp = clsObjetos.intCdEmp;
                tCaixa.cd_filial = clsObjetos.intCdFilial;
                tCaixa.cd_cx = clsObjetos.intNrCaixa;

                // Only the id_term_tef column is requested. If Get returns false, _strPOS keeps
                // whatever value it already held, and the numeric checks below decide whether that
                // value is usable.
                if (ClassePersiste.Get(ref tCaixa, ref ds, "id_term_tef"))
                {
                    _strPOS = ds.Tables[0].Rows[0]["id_term_tef"].ToString();
                }

                // Cleared before validation, so every early return below leaves the property
                // TEFConfigurado reporting false.
                _bTEFConfigurado = false;

                // Each identifier is checked twice: first that it is numeric, then that it is not
                // zero. Either failure gets the same message, so "0000" is rejected just like a
                // non-numeric value.
                if (!_strEmpresa.IsNumeric())
                {
                    clsFuncoes.Critica("Código da empresa Scope não informado no parametro por filial CD_EMP_TEF_SCOPE.");
                    return false;
                }

                if (_strEmpresa.ToInt32() == 0)
                {
                    clsFuncoes.Critica("Código da empresa Scope não informado no parametro por filial CD_EMP_TEF_SCOPE.");
                    return false;
                }

                if (!_strFilial.IsNumeric())
                {
                    clsFuncoes.Critica("Código da filial Scope não informado no parametro CD_FILIAL_TEF_SCOPE.");
                    return false;
                }

                if (_strFilial.ToInt32() == 0)
                {
                    clsFuncoes.Critica("Código da filial Scope não informado no parametro CD_FILIAL_TEF_SCOPE.");
                    return false;
                }

                // The terminal id is the only identifier read from the database rather than from
                // parameters, so its message points the user to the counter registration.
                if (!_strPOS.IsNumeric())
                {
                    clsFuncoes.Critica("Código do terminal Scope não informado no cadastro do caixa.");
                    return false;
                }

                if (_strPOS.ToInt32() == 0)
                {
                    clsFuncoes.Critica("Código do terminal Scope não informado no cadastro do caixa.");
                    return false;
                }

                if (Convert.ToInt32(_strPOS) == 0)
                {
                    clsFuncoes.Critica("Código do terminal Scope não informado no cadastro do caixa.");
                    return false;
                }

                strMsg = "Inicializando o ScopeTEF...";
                clsFuncoes.LogSistema(strMsg, false, false);

                // Shows the progress text on the label and lets the UI repaint before the
                // ScopeOpen call, which can block.
                ScopeMostraMensagens(strMsg);

                // Writes the exact arguments sent to ScopeOpen to the log, so a bad value can be
                // traced when Scope rejects it.
                strMsg = "ScopeOpen " + Environment.NewLine +
                         "Empresa: " + _strEmpresa + Environment.NewLine +
                         "Filial: " + _strFilial + Environment.NewLine +
                         "PDV: " + _strPOS;
                clsFuncoes.LogSistema(strMsg, false, false);
                                
                // The first argument is the mode string "2", followed by the company, branch and
                // terminal strings in that order. Its return code is kept in _intRetTEF.
                _intRetTEF = ScopeOpen("2", _strEmpresa, _strFilial, _strPOS);

                strMsg = "Retorno ScopeOpen: " + _intRetTEF.ToString();
                clsFuncoes.LogSistema(strMsg, false, false);

                if (_intRetTEF != 0)
                {
                    // Codes 64001 to 64004 report the four ScopeOpen arguments in order, and the
                    // switch names each one. Any other non-zero code is described by
                    // _getDsErroScope. For example, 65032 becomes "SCOPEOPEN: Erro - 65032-POS não
                    // cadastrado ".
                    switch (_intRetTEF)
                    {
                        case 64001:
                            strMsg = "SCOPEOPEN: modo inválido!";
                            break;
                        case 64002:
                            strMsg = "SCOPEOPEN: empresa inválida!";
                            break;
                        case 64003:
                            strMsg = "SCOPEOPEN: filial inválida!";
                            break;
                        case 64004:
                            strMsg = "SCOPEOPEN: POS inválido!";
                            break;
                        default:
                            strMsg = "SCOPEOPEN: Erro - " + _getDsErroScope(_intRetTEF);                            
                            break;
                    }

                    // A non-zero ScopeOpen result ends configuration here, so ScopeSetAplColeta
                    // and ScopeConfigura run only after a successful open.
                    clsFuncoes.Critica(strMsg);
                    return false;
                }

                strMsg = "Definindo API coleta...";
                clsFuncoes.LogSistema(strMsg, false, false);

                strMsg = "ScopeSetAplColeta";
                clsFuncoes.LogSistema(strMsg, false, false);

                // Switches Scope to the collection interface, so the application answers Scope's
                // states itself. GerarPagamentoPix relies on this when it polls ScopeStatus and
                // calls ScopeGetParam and ScopeResumeParam.
                ScopeSetAplColeta();
                
                // Called with id 1 and value 1. Its return code is logged below but does not
                // change the result of this method.
                _intRetTEF = ScopeConfigura(1, 1);

                strMsg = "ScopeConfigura " + Environment.NewLine +
                         "Id: " + (1).ToString() + Environment.NewLine +
                         "Param: " + (1).ToString();
                clsFuncoes.LogSistema(strMsg, false, false);

                strMsg = "Retorno ScopeConfigura: " + _intRetTEF.ToString();
                clsFuncoes.LogSistema(strMsg, false, false);

                // The pinpad text is shown to the operator. The message itself is logged twice,
                // once here and again inside ScopeMostraMensagens.
                strMsg = "Consultando PIN-Pad compartilhado...";
                clsFuncoes.LogSistema(strMsg, false, false);
                
                ScopeMostraMensagens(strMsg);

                // This flag is what ValidaTransacaoAbertaPix checks to decide whether to
                // initialise communication or only to verify the pinpad.
                _bTEFConfigurado = true;

                return _bTEFConfigurado;
            }
            catch (Exception ex)
            {
                // Exceptions from parameter formatting, the database read or the Scope calls are
                // shown as information and treated as a failed configuration.
                clsFuncoes.Informacao(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Updates the status label when one is attached, logs the text and pauses briefly so the
        /// operator can read it. Null _LabelMsg is allowed and only skips the label update.
        /// </summary>
        private void ScopeMostraMensagens(string strMsg)
        {
            // On Linux, the message queue is pumped twice before and twice after the label change,
            // so the new text is painted even though the thread then blocks in Scope calls.
            if (clsFuncoes.getSO() == enumPlataformaSO.Linux)
            {
                System.Windows.Forms.Application.DoEvents();
                System.Windows.Forms.Application.DoEvents();
            }
            if (_LabelMsg != null)
            {
                _LabelMsg.Text = strMsg;
            }
            clsFuncoes.LogSistema(strMsg, false, false);
            // The pause of 0.2 runs on every platform, so each call to this method delays the
            // caller by that amount.
            clsFuncoes.Pausa(0.2, true);
            if (clsFuncoes.getSO() == enumPlataformaSO.Linux)
            {
                System.Windows.Forms.Application.DoEvents();
                System.Windows.Forms.Application.DoEvents();
            }
        }

        /// <summary>
        /// Returns the code, a hyphen and a description, for use inside critical messages. Most
        /// descriptions end with a trailing space, and the one for 258 also starts with a space.
        /// </summary>
        private string _getDsErroScope(int intRetornoScope)
        {
            string _strRetorno = string.Empty;
            // Scope codes fall into several ranges: small values from 3 to 91, a group from 256 to
            // 262, and groups near 64001, 64257, 65024, 65280 and 65535. The texts here are the
            // only meaning the code gives them.
            switch (intRetornoScope)
            {
                case 3:
                    _strRetorno = "Estabelecimento comercial inválido ";
                    break;
                case 6:
                    _strRetorno = "Erro ";
                    break;
                case 9:
                    _strRetorno = "Transação em andamento ";
                    break;
                case 12:
                    _strRetorno = "Transação inválida ";
                    break;
                case 13:
                    _strRetorno = "Valor da transação inválido ";
                    break;
                case 14:
                    _strRetorno = "Cartão inválido ";
                    break;
                case 15:
                    _strRetorno = "Instituição não cadastrada ";
                    break;
                case 19:
                    _strRetorno = "Refaça transação ";
                    break;
                case 30:
                    _strRetorno = "Erro de formato ";
                    break;
                case 31:
                    _strRetorno = "PinPad não configurado corretamente ou Instituição não pertence à rede ";
                    break;
                case 38:
                    _strRetorno = "Excedido o número de tentativas do PIN ";
                    break;
                case 41:
                    _strRetorno = "Cartão extraviado ";
                    break;
                case 43:
                    _strRetorno = "Cartão roubado ";
                    break;
                case 51:
                    _strRetorno = "Saldo insuficiente ";
                    break;
                case 52:
                    _strRetorno = "Conta corrente não cadastrada ";
                    break;
                case 54:
                    _strRetorno = "Cartão vencido ";
                    break;
                case 55:
                    _strRetorno = "Senha incorreta ";
                    break;
                case 56:
                    _strRetorno = "Cartão sem registro ";
                    break;
                case 57:
                    _strRetorno = "Transação não permitida a esse cliente ";
                    break;
                case 60:
                    _strRetorno = "Entrar em contato com a instituição ";
                    break;
                case 61:
                    _strRetorno = "Excedido o limite de saque ";
                    break;
                case 65:
                    _strRetorno = "Excedida a freqüência de saque ";
                    break;
                case 76:
                    _strRetorno = "Cartão bloqueado ";
                    break;
                case 77:
                    _strRetorno = "Pendente de confirmação ";
                    break;
                case 78:
                    _strRetorno = "Transação cancelada ";
                    break;
                case 79:
                    _strRetorno = "Transação não permitida neste ciclo ";
                    break;
                case 80:
                    _strRetorno = "Transação inexistente ";
                    break;
                case 81:
                    _strRetorno = "Transação estornada ";
                    break;
                case 82:
                    _strRetorno = "Chave de criptografia inválida ";
                    break;
                case 83:
                    _strRetorno = "Timeout ";
                    break;
                case 84:
                    _strRetorno = "Logon / Desfazimento ";
                    break;
                case 85:
                    _strRetorno = @"Problema rede local ";
                    break;
                case 86:
                    _strRetorno = @"Transação desfeita ";
                    break;
                case 89:
                    _strRetorno = @"Mensagem enviada pelo Host ";
                    break;
                case 90:
                    _strRetorno = @"Fechamento contábil ";
                    break;
                case 91:
                    _strRetorno = @"Instituição temporariamente fora de operação ";
                    break;
                // Code 256 stands for any alphanumeric response code, and its text tells the
                // reader to fetch the real code with ScopeObtemCampoExt.
                case 256:
                    _strRetorno = "Retorno genérico para códigos alfanuméricos." +
                        "Para obter o exato código alfanumérico retornado é necessário chamar a função ScopeObtemCampoExt() " +
                        "passando o bit equivalente ao código de resposta (ver Obtendo os campos).";
                    break;
                case 257:
                    _strRetorno = @"Cliente com restrição na lista negra local ";
                    break;
                case 258:
                    _strRetorno = @" Já consultou sob mesmo banco e agência ";
                    break;
                case 259:
                    _strRetorno = @"Já consultou sob banco e/ou agência diferente(s) ";
                    break;
                case 260:
                    _strRetorno = @"Código GAR não autorizado ";
                    break;
                case 261:
                    _strRetorno = @"Compre Saque Redecard aprovado parcial ";
                    break;
                case 262:
                    _strRetorno = @"Voucher Redecard aprovado parcial ";
                    break;
                case 64001:
                    _strRetorno = @"Parâmetro 1 inválido ";
                    break;
                case 64002:
                    _strRetorno = @"Parâmetro 2 inválido ";
                    break;
                case 64003:
                    _strRetorno = @"Parâmetro 3 inválido ";
                    break;
                case 64004:
                    _strRetorno = @"Parâmetro 4 inválido ";
                    break;
                case 64005:
                    _strRetorno = @"Parâmetro 5 inválido ";
                    break;
                case 64257:
                    _strRetorno = @"Não foi possível criar a “thread” na coleta de dados ";
                    break;
                case 64258:
                    _strRetorno = @"Erro na montagem do serviço pela API ";
                    break;
                case 64259:
                    _strRetorno = @"Erro ao verificar mensagem – mensagem inválida ";
                    break;
                case 64260:
                    _strRetorno = @"Erro ao montar mensagem ";
                    break;
                case 64261:
                    _strRetorno = @"Erro no arquivo de controle da TEF ";
                    break;
                case 64262:
                    _strRetorno = @"Erro no contexto do arquivo de TEF (não mais utilizado) ";
                    break;
                case 64263:
                    _strRetorno = @"Erro na totalização de TEF ";
                    break;
                case 64264:
                    _strRetorno = @"Erro no arquivo de controle utilizado finalização no ciclo multi-TEF ";
                    break;
                case 64265:
                    _strRetorno = @"Estourou o número máximo de TEF numa sessão multi-TEF ";
                    break;
                case 64266:
                    _strRetorno = @"Não salvou a mensagem de confirmação para o SAB ";
                    break;
                case 64267:
                    _strRetorno = @"Não salvou a mensagem de desfazimento para o SAB ";
                    break;
                case 65024:
                    _strRetorno = @"A transação em andamento – a aplicação deve aguardar ";
                    break;
                case 65025:
                    _strRetorno = @"SCOPE API não foi inicializada corretamente ";
                    break;
                case 65026:
                    _strRetorno = @"SCOPE API já foi inicializada corretamente ";
                    break;
                case 65027:
                    _strRetorno = @"Existe transação suspensa ";
                    break;
                case 65028:
                    _strRetorno = @"Não existe transação suspensa ";
                    break;
                case 65029:
                    _strRetorno = @"API ainda não fez nenhuma transação após a inicialização. A aplicação está tentando " +
                    "obter um handle sem ter feito nenhuma transação desde última conexão com o ScopeSRV ";
                    break;
                case 65030:
                    _strRetorno = @"Logon duplicado ";
                    break;
                case 65031:
                    _strRetorno = "Protocolo não suportado – SCOPE Client com versão de protocolo superior ao SCOPE Server";
                    break;
                case 65032:
                    _strRetorno = @"POS não cadastrado ";
                    break;
                case 65033:
                    _strRetorno = @"Servidor não configurado no arquivo scope.ini ";
                    break;
                case 65034:
                    _strRetorno = "Não há mais PDV’s disponíveis. Erro retornado quando a aplicação passa o caractere “#” " +
                    "como PDV para que o SCOPE Server lhe dê um número de PDV válido, mas não há mais PDV’s disponíveis ";
                    break;
                case 65035:
                    _strRetorno = @"Protocolo incompatível – SCOPE Client com versão de protocolo extremamente antigo (P00, P01 ou P02).";
                    break;
                case 65036:
                    _strRetorno = @"Não pode mais desfazer uma transação que já iniciou o ciclo de finalização – " +
                    "situação que pode ocorrer apos queda de energia ou na inicialização da aplicação.";
                    break;
                case 65037:
                    _strRetorno = @"Não há arquivo com dados da transação anterior salvo ";
                    break;
                case 65280:
                    _strRetorno = "ScopeSrv off-line ou o IP configurado no arquivo scope.ini está apontando para a máquina errada";
                    break;
                case 65281:
                    _strRetorno = @"Instituição off-line ";
                    break;
                case 65282:
                    _strRetorno = @"Transação cancelada pelo operador ou no caso de um estorno via estorno fora do prazo " +
                    "permitido, validade não confere.";
                    break;
                case 65283:
                    _strRetorno = @"Serviço ou BIN não configurado ";
                    break;
                case 65284:
                    _strRetorno = @"Transação já foi cancelada ";
                    break;
                case 65285:
                    _strRetorno = @"Transação não encontrada ";
                    break;
                case 65286:
                    _strRetorno = @"Transação não permite cancelamento ";
                    break;
                case 65287:
                    _strRetorno = @"Dados informados não conferem com a transação original ";
                    break;
                case 65288:
                    _strRetorno = @"Erro no acesso ao banco de dados ";
                    break;
                case 65289:
                    _strRetorno = @"Time-out no acesso ao banco de dados ";
                    break;
                case 65290:
                    _strRetorno = @"Banco de dados off-line ";
                    break;
                case 65291:
                    _strRetorno = @"Transação abortada pelo aplicativo ";
                    break;
                case 65292:
                    _strRetorno = @"Transação não implementada ";
                    break;
                case 65293:
                    _strRetorno = @"Handle inválido (ver Obtendo handle) ";
                    break;
                case 65294:
                    _strRetorno = @"Taxa de serviço é inválida ";
                    break;
                case 65295:
                    _strRetorno = @"Taxa de serviço excede limite ";
                    break;
                case 65296:
                    _strRetorno = @"Dado inválido ";
                    break;
                case 65297:
                    _strRetorno = @"Não existe cupom válido ";
                    break;
                case 65298:
                    _strRetorno = @"Área reservada para o buffer é insuficiente para o SCOPE Client preencher com os dados solicitados";
                    break;
                case 65299:
                    _strRetorno = @"Limite inválido – inferior ao permitido ";
                    break;
                case 65300:
                    _strRetorno = @"Transação desfeita ";
                    break;
                case 65301:
                    _strRetorno = @"Digitação não permitida ";
                    break;
                case 65302:
                    _strRetorno = @"Memória insuficiente ";
                    break;
                case 65303:
                    _strRetorno = @"“Service Code” inválido ";
                    break;
                case 65304:
                    _strRetorno = @"Data inválida ";
                    break;
                case 65305:
                    _strRetorno = @"Cartão vencido ";
                    break;
                case 65306:
                    _strRetorno = @"Cartão inválido ";
                    break;
                case 65307:
                    _strRetorno = @"Desfazimento não disponível ";
                    break;
                case 65308:
                    _strRetorno = @"Erro na impressão do cupom ";
                    break;
                case 65309:
                    _strRetorno = @"Sessão em andamento – a transação solicitada deve ser única numa sessão de TEF, " +
                    "ou seja, não pode ser chamada se há transações na sessão de TEF atual";
                    break;
                case 65310:
                    _strRetorno = @"Transação já efetuada ";
                    break;
                case 65311:
                    _strRetorno = @"Inserir chip do cartão ";
                    break;
                case 65312:
                    _strRetorno = @"Controle obrigatório ";
                    break;
                case 65313:
                    _strRetorno = @"Pré-autorização obrigatória ";
                    break;
                case 65314:
                    _strRetorno = @"Serviço não configurado ";
                    break;
                case 65315:
                    _strRetorno = @"Serviço não definido ";
                    break;
                case 65316:
                    _strRetorno = @"Número de parcelas inválidas ";
                    break;
                case 65317:
                    _strRetorno = @"Valor inválido ";
                    break;
                case 65318:
                    _strRetorno = @"Serviço ou BIN não configurado para Visanet ";
                    break;
                case 65319:
                    _strRetorno = @"Estado de coleta não definido ";
                    break;
                case 65320:
                    _strRetorno = @"Operação não permitida ";
                    break;
                case 65321:
                    _strRetorno = @"CNPJ/CPF inválido ";
                    break;
                case 65322:
                    _strRetorno = @"Primeiro bloco do código de barras está inválido ";
                    break;
                case 65323:
                    _strRetorno = @"Segundo bloco do código de barras está inválido ";
                    break;
                case 65324:
                    _strRetorno = @"Terceiro bloco do código de barras está inválido ";
                    break;
                case 65325:
                    _strRetorno = @"Quarto bloco do código de barras está inválido ";
                    break;
                case 65326:
                    _strRetorno = @"Dados adicionais AID do chip do cartão inexistente ";
                    break;
                case 65328:
                    _strRetorno = @"Autorizador retornou dados inválidos ";
                    break;
                case 65329:
                    _strRetorno = @"Conta não permitida ";
                    break;
                case 65330:
                    _strRetorno = @"Conta vencida ";
                    break;
                case 65331:
                    _strRetorno = @"Não existe resumo ";
                    break;
                case 65332:
                    _strRetorno = @"Código de barra inválido ";
                    break;
                case 65333:
                    _strRetorno = @"Erro na consistência do DAC ";
                    break;
                case 65334:
                    _strRetorno = @"Erro no envio da confirmação ou desfazimento da transação anterior ";
                    break;
                case 65335:
                    _strRetorno = @"Serviço invertido – a aplicação está tentando fazer uma transação de débito com " +
                    "um cartão de crédito ou vice-versa";
                    break;
                case 65336:
                    _strRetorno = @"Cartão não permitido ";
                    break;
                case 65337:
                    _strRetorno = @"Permitido somente a coleta do CPF – consulta de cheque ";
                    break;
                case 65338:
                    _strRetorno = @"Erro interno na execução da coleta ";
                    break;
                case 65339:
                    _strRetorno = @"Lista (de produtos, de medicamentos, etc.) não está disponível. ";
                    break;
                case 65340:
                    _strRetorno = @"Erro de leitura do cartão ";
                    break;
                case 65341:
                    _strRetorno = @"Controle inválido ";
                    break;
                case 65342:
                    _strRetorno = @"Erro ao enviar mensagem para o servidor ";
                    break;
                case 65343:
                    _strRetorno = @"Interface SAB não inicializada ";
                    break;
                case 65344:
                    _strRetorno = @"Erro: dados ainda não disponíveis (SAB) ";
                    break;
                case 65345:
                    _strRetorno = @"Erro: dados indisponíveis (SAB) ";
                    break;
                case 65346:
                    _strRetorno = @"Servidor SAB off-line ";
                    break;
                case 65347:
                    _strRetorno = @"Erro de conexão entre SCOPE e SAB ";
                    break;
                case 65348:
                    _strRetorno = @"Erro no NSU recebido ";
                    break;
                case 65349:
                    _strRetorno = @"Erro no logon do PDV ";
                    break;
                case 65350:
                    _strRetorno = @"Erro no processamento do chip ";
                    break;
                case 65351:
                    _strRetorno = @"Operadora inválida ";
                    break;
                case 65352:
                    _strRetorno = @"Dados, da recarga de celular, não encontrados. ";
                    break;
                case 65353:
                    _strRetorno = @"Transação cancelada pelo cliente ";
                    break;
                case 65360:
                    _strRetorno = @"Transação aprovada off-line ";
                    break;
                case 65361:
                    _strRetorno = @"Versão do banco de dados incompatível ";
                    break;
                case 65362:
                    _strRetorno = @"Cancelamento fora do prazo permitido ";
                    break;
                case 65363:
                    _strRetorno = @"Mensagem inválida ";
                    break;
                case 65364:
                    _strRetorno = @"PIN-Pad não foi aberto ";
                    break;
                case 65365:
                    _strRetorno = @"PIN-Pad já foi aberto – a aplicação abriu o PIN-Pad antes de conectar ao ScpeSRV, " +
                    "mas não deveria ter-lo feito, pois no ScopeCNF está configurado com uso exclusivo do SCOPE";
                    break;
                case 65366:
                    _strRetorno = @"Estado inválido – a aplicação está tentando obter os serviços disponíveis num estado " +
                    "de coleta inadequado";
                    break;
                case 65367:
                    _strRetorno = @"PIN-Pad compartilhado não está configurado, mas a rede exige que seja compartilhado";
                    break;
                case 65368:
                    _strRetorno = @"PIN-Pad compartilhado não trabalha com a versão 2000 da VISA ";
                    break;
                case 65369:
                    _strRetorno = @"Função de uso exclusivo na interface coleta ";
                    break;
                case 65370:
                    _strRetorno = @"Área insuficiente para os atributos do serviço ";
                    break;
                case 65371:
                    _strRetorno = @"O SCOPE está configurado para uso de PIN-Pad compartilhado, mas a aplicação informou que " +
                    "está com o kit Visanet para PIN-Pad";
                    break;
                case 65372:
                    _strRetorno = @"O SCOPE não está configurado para uso de PIN-Pad compartilhado,mas a aplicação informou que " +
                    "está com PIN-Pad compartilhado";
                    break;
                case 65373:
                    _strRetorno = @"Erro ao inicializar periféricos – na interface HLAPI ";
                    break;
                case 65374:
                    _strRetorno = @"Erro ao desmontar a estrutura ISO ";
                    break;
                case 65375:
                    _strRetorno = @"Bandeira não está configurada ";
                    break;
                case 65376:
                    _strRetorno = @"Função indisponível ";
                    break;
                case 65377:
                    _strRetorno = @"Valor mínimo da parcela é inválido ";
                    break;
                case 65378:
                    _strRetorno = @"Valor da consulta Vale Gás ainda não está disponível ";
                    break;
                case 65379:
                    _strRetorno = @"Número de Telefone inválido ";
                    break;
                case 65380:
                    _strRetorno = @"DDD inválido ";
                    break;
                case 65381:
                    _strRetorno = @"Erro Rede – Modelo 2 ";
                    break;
                case 65382:
                    _strRetorno = @"Erro Rede – Modelo 3 ";
                    break;
                case 65383:
                    _strRetorno = @"Confirmação Positiva Inconsistente ";
                    break;
                case 65384:
                    _strRetorno = @"Transação Offline – Permitido apenas reimpressão offline ";
                    break;
                case 65385:
                    _strRetorno = @"Contrato Suspenso ";
                    break;
                case 65535:
                    _strRetorno = @"Erro genérico ";
                    break;
                // An unlisted code has no text, so the code itself becomes the description. For
                // example, 12345 returns "12345-12345".
                default:
                    _strRetorno = intRetornoScope.ToString();
                    break;
            }

            // The numeric code is always prefixed, so callers can log the result even when no
            // description exists.
            return intRetornoScope.ToString() + "-" + _strRetorno;
        } //fim do método _getDsErroScope

        /// <summary>
        /// The body is empty, so disposing releases nothing and leaves _bTEFConfigurado and
        /// _bSessaoTEFAberta as they were.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// True only after _ConfiguraComunicacao completed successfully since it last cleared the
        /// flag.
        /// </summary>
        public bool TEFConfigurado
        {
            get
            {
                return _bTEFConfigurado;
            }
        }

        /// <summary>
        /// Write-only. It sets _bCancelamentoOperador, and no method in this part reads that field.
        /// </summary>
        public bool CancelarOperacao
        {
            set
            {
                _bCancelamentoOperador = value;
            }
        }

        /// <summary>
        /// Returns true when communication or the pinpad is usable and a TEF session is open,
        /// opening one if needed.
        /// </summary>
        private bool ValidaTransacaoAbertaPix()
        {
            // Without prior configuration it calls _InicializaComunicacao. Once configured, it
            // only checks that the pinpad is connected, and a false result from either check stops
            // before any session is opened.
            if (!_bTEFConfigurado)
            {
                if (!_InicializaComunicacao())
                {
                    return false;
                }
            }
            else
            {
                //verifica se está conectado
                if (!VerificaPinpadConectado(true))
                {
                    return false;
                }
            }

            // _bSessaoTEFAberta prevents a second ScopeAbreSessaoTEF call while a session is
            // already open. In that case the method returns true at once.
            if (!_bSessaoTEFAberta)
            {
                _intRetTEF = ScopeAbreSessaoTEF();

                if (_intRetTEF == 0)
                {
                    // The flag is set only when the open returns 0, so a failed open is tried
                    // again on the next call.
                    _bSessaoTEFAberta = true;
                    return true;
                }
                else
                {
                    // The Scope code and its text are added to the message through
                    // _getDsErroScope.
                    clsFuncoes.Critica("Não foi possível abrir sessão Scope TEF para iniciar o pagamento pix." + _getDsErroScope(_intRetTEF));
                    return false;
                }
            }
            else return true;
        }

        /// <summary>
        /// Gives the menu item used to pick the PIX wallet. A non-numeric PIX_SCOPE_CARTEIRA and
        /// any exception both fall back to 1, and exceptions are also logged.
        /// </summary>
        private int RetornaCarteiraPixScope()
        {
            try
            {
                // The value is returned unchecked. GerarPagamentoPix passes it to Convert.ToByte,
                // which throws OverflowException for values outside 0 to 255.
                if (clsParametros.PIX_SCOPE_CARTEIRA.IsNumeric())
                {
                    return clsParametros.PIX_SCOPE_CARTEIRA.ToInt32();
                }
                else return 1;
            }
            catch (System.Exception e)
            {
                clsFuncoes.LogSistema("Erro na rotina RetornaCarteiraPixScope. " + e.Message);
                return 1;
            }
        }

        /// <summary>
        /// Runs the Scope collection state machine for a PIX payment until the QR code is obtained
        /// (true) or the flow is cancelled or times out (false). dadosQrBeltaro receives the QR code
        /// text.
        /// </summary>
        private bool GerarPagamentoPix(ref PDV_NSU_QR_BELTARO dadosQrBeltaro)
        {
            clsFuncoes.LogSistema("ScopeAPI/GerarQrCodePagamentoPix");
            int _intRetorno;
            int intOptionMenu = 0;
            bool _bLoop = true;
            // Polls once per pause of 1, reads ScopeStatus and answers only the states listed. Any
            // other status just polls again, and the loop has no iteration limit, so it ends only
            // on the QR, cancel, timeout or refusal states.
            do
            {
                clsFuncoes.Pausa(1);
                _intRetTEF = ScopeStatus();
                // The polled status is kept as intOptionMenu because ScopeResumeParam needs the
                // state being answered, and _intRetTEF is reused for later calls.
                intOptionMenu = _intRetTEF;

                clsFuncoes.LogSistema("ScopeStatus:" + intOptionMenu.ToString());

                switch (_intRetTEF)
                {
                    // In state 64766 the parameter block is read into _stColetaScope first. The
                    // collection is resumed with an empty value only when that read returns 0,
                    // otherwise the same state is polled again.
                    case 64766:
                        _intRetorno = ScopeGetParam(_intRetTEF, ref _stColetaScope);
                        if (_intRetorno == 0)
                        {
                            _intRetorno = ScopeResumeParam(intOptionMenu,
                                                            "",
                                                            4,
                                                            eACAO_APL.ACAO_PROXIMO_ESTADO);
                        }

                        break;
                    // In state 64564 the amount is sent. vlr_qr_beltaro is formatted with "N2",
                    // for example 1234.5 becomes "1,234.50" or "1.234,50" depending on culture,
                    // and LimpaNumeros is applied before the text goes to Scope.
                    case 64564:
                        _intRetorno = ScopeResumeParam(intOptionMenu,
                                                        clsFuncoes.LimpaNumeros(dadosQrBeltaro.vlr_qr_beltaro.ToString("N2")),
                                                        4,
                                                        eACAO_APL.ACAO_PROXIMO_ESTADO);

                        // The parameter block is re-read after resuming, so _stColetaScope matches
                        // the state Scope has moved to.
                        _intRetorno = ScopeGetParam(_intRetTEF, ref _stColetaScope);

                        break;
                    // State 64767 is resumed with an empty value, and the parameters are then read
                    // for a fresh ScopeStatus call rather than for the answered state.
                    case 64767:
                        _intRetorno = ScopeResumeParam(intOptionMenu,
                                                        "",
                                                        4,
                                                        eACAO_APL.ACAO_PROXIMO_ESTADO);

                        _intRetorno = ScopeGetParam(ScopeStatus(), ref _stColetaScope);
                        break;
                    // State 64647 is a menu. Its items are fetched into a 4096-character buffer,
                    // the configured wallet item is selected, and the state is resumed with "1".
                    // Each step runs only if the one before returned 0.
                    case 64647:
                        var menuInfo = new StringBuilder(4096);
                        _intRetorno = ScopeMenuRecuperaItens(2,
                                                             menuInfo, //Retorna os itens do menu
                                                             4096);

                        if (_intRetorno == 0)
                        {
                            // The wallet number from RetornaCarteiraPixScope, 1 by default, is the
                            // item selected in the menu just fetched.
                            int opcao = RetornaCarteiraPixScope();
                            _intRetorno = ScopeMenuSelecionaItem(Convert.ToByte(opcao));
                        }

                        if (_intRetorno == 0)
                        {
                            _intRetorno = ScopeResumeParam(intOptionMenu,
                                                            "1",
                                                            4,
                                                            eACAO_APL.ACAO_PROXIMO_ESTADO);
                        }
                        break;
                    // State 64755 carries the QR code. ObtemQrCodePixScope stores it in
                    // dadosQrBeltaro.qr_code, and this is the only path that returns true.
                    case 64755:
                        ObtemQrCodePixScope(ref dadosQrBeltaro, intOptionMenu);
                        _bLoop = false;
                        return true;
                    // _getDsErroScope describes 65282 as cancelled by the operator. The user is
                    // told, and the method returns false after the loop.
                    case 65282:
                        clsFuncoes.Informacao("Pagamento PIX cancelado.");
                        _bLoop = false;
                        break;
                    // _getDsErroScope describes 65024 as a transaction in progress that the
                    // application must wait for, so an extra pause of 1.5 runs before the next
                    // poll.
                    case 65024:
                        clsFuncoes.Pausa(1.5);
                        break;
                    // 60929 is reported as a server timeout and ends the flow with false.
                    case 60929:
                        clsFuncoes.Informacao("Timeout Server-NA Scope.");
                        _bLoop = false;
                        break;
                    // A refused authorization shows the message and ends the loop with false.
                    case 65582:
                        clsFuncoes.Informacao("Pagamento Pix Scope não autorizado.");
                        _bLoop = false;
                        break;
                }
            }
            while (_bLoop == true);

            // Reached only when a cancel, timeout or refusal status clears _bLoop.
            return false;
        }

        /// <summary>
        /// Encodes the text as a 200 by 200 QR code bitmap with ZXing. The caller owns the returned
        /// Bitmap and must dispose of it.
        /// </summary>
        private Bitmap CreateQrCode(string data)
        {
            // The text is encoded as UTF-8, and DisableECI stops ZXing from writing an ECI
            // character-set marker into the symbol.
            var options = new ZXing.QrCode.QrCodeEncodingOptions
            {
                CharacterSet = "UTF-8",
                DisableECI = true,
                Width = 200,
                Height = 200,
            };

            var writer = new ZXing.BarcodeWriter
            {
                Format = ZXing.BarcodeFormat.QR_CODE,
                Options = options
            };

            return writer.Write(data);
        }

        /// <summary>
        /// Writes the QR image to filename in the given format. The using block disposes of the
        /// bitmap once it is saved.
        /// </summary>
        private void SaveQrCode(string data, string filename, System.Drawing.Imaging.ImageFormat imgFormat)
        {
            using (var bmp = CreateQrCode(data))
            {
                bmp.Save(filename, imgFormat);
            }
        }

        /// <summary>
        /// Renders the text to QRPIX001.PNG in the current directory, loads that file into the
        /// pinpad's multimedia memory and displays it. If the load fails, the operator is told to
        /// scan from the screen or a printout instead.
        /// </summary>
        private void ImprimirQrCodePixPinpadGertec(string text)
        {
            // The file name and directory here must match the FileName and FilePath given to
            // ScopePPMMFileLoad below, and both are built from Environment.CurrentDirectory.
            string strCaminhoQrCodePix = Path.Combine(Environment.CurrentDirectory, "QRPIX001.PNG"); //caminho do arquivo

            //apaga o arquivo anterior
            if (File.Exists(strCaminhoQrCodePix))
            {
                // An older QR image is removed first, so a failed save cannot leave the previous
                // payment's code to be loaded.
                File.Delete(strCaminhoQrCodePix);
            }

            //cria o PNG nessa pasta
            SaveQrCode(text,
                              strCaminhoQrCodePix,
                              System.Drawing.Imaging.ImageFormat.Png);

            // Shows a wait text on the pinpad while the image is loaded. Its return code is
            // overwritten by the load result.
            int intRetorno = ScopePPDisplay("AGUARDE, QRCODE");

            // The structure is passed to native code, so its string fields are explicitly ended
            // with '\0'.
            var stInfo = new stInfoFile();
            stInfo.version = 1;
            // FileNamePP is the name the image gets inside the pinpad, and ScopePPMMDisplayImage
            // below must use the same "QRPIX001".
            stInfo.FileNamePP = "QRPIX001" + '\0';
            // Convert.ToByte on the character '1' gives its character code, 49, not the number 1.
            stInfo.FileType = Convert.ToByte('1');
            stInfo.FileName = "QRPIX001.PNG" + '\0';
            stInfo.FilePath = Environment.CurrentDirectory + '\0';//caminho do arquivo

            // The image is shown only when the load returns 0. The display call's own result is
            // not checked.
            intRetorno = ScopePPMMFileLoad(ref stInfo);

            if (intRetorno == 0)
            {
                intRetorno = ScopePPMMDisplayImage("QRPIX001");
            }
            else
            {
                clsFuncoes.Informacao("Não foi possível carregar o QrCode no pinpad.\nFaça a leitura pela tela ou via impressão.");
            }
        }

        /// <summary>
        /// Reads the QR code text of the transaction in progress into dadosQrBeltaro, then either
        /// shows it on the pinpad (PIX_TIPO_IMPRESSAO 1) or moves the Scope collection on to its
        /// next state.
        /// </summary>
        public void ObtemQrCodePixScope(ref PDV_NSU_QR_BELTARO dadosQrBeltaro, int Estado)
        {
            // Buffer of 4096 characters that ScopeObtemCampoExt3 fills with the requested fields.
            StringBuilder oBufCampo = new StringBuilder(4096);

            int intRetorno = 0;
            int rc = -1;

            //obter campo qr_code pix
            intRetorno = ScopeObtemHandle(ScopeAPI.enumTipoHandleTRN.HDL_TRANSACAO_EM_ANDAMENTO.GetHashCode().ToInt32());

            // Reads from the in-progress transaction handle the fields selected by the
            // _SCO_CARTAO_MAGNETICO mask, with '|' as the separator. Its return code rc is not
            // used afterwards.
            rc = ScopeObtemCampoExt3(intRetorno,
                                                                 0,
                                                                 0,
                                                                 0,
                                                                 _SCO_CARTAO_MAGNETICO,
                                                                 '|',
                                                                 oBufCampo);

            string strNSUQrCode = oBufCampo.ToString();

            // Only the first field is kept. For example, "ABC|XYZ" becomes "ABC", while text
            // without '|' and blank text are left unchanged.
            if (strNSUQrCode.Trim().Length > 0)
            {
                if (!strNSUQrCode.IndexOf('|').Equals(-1))
                    strNSUQrCode = strNSUQrCode.Left(strNSUQrCode.IndexOf('|'));
            }

            // Written through the ref parameter, so the caller's dadosQrBeltaro holds the QR code
            // text when GerarPagamentoPix returns true.
            dadosQrBeltaro.qr_code = strNSUQrCode;

            // With PIX_TIPO_IMPRESSAO 1 the code is shown on the pinpad. Any other value skips the
            // image and resumes the collection instead.
            if (clsParametros.PIX_TIPO_IMPRESSAO == 1)
            {
                ImprimirQrCodePixPinpadGertec(dadosQrBeltaro.qr_code);
            }
            else
            {
                // Reads the parameters of the current collection state and, on 0, resumes state
                // Estado with an empty value, then reads the parameters again so _stColetaScope
                // reflects the next state.
                intRetorno = ScopeGetParam(_intRetTEF, ref _stColetaScope);
                if (intRetorno == 0)
                {
                    intRetorno = ScopeResumeParam(Estado,
                                                    "",
                                                    4,
                                                    eACAO_APL.ACAO_PROXIMO_ESTADO);
                }

                intRetorno = ScopeGetParam(_intRetTEF, ref _stColetaScope);
            }


        }
    }
}
