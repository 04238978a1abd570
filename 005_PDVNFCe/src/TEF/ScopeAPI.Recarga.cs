/*
 * Bridges the point-of-sale TEF layer to the Scope library for pinpad setup, PBM lists and mobile
 * recharge data, and declares the enums and structs those calls use. The two recharge methods ask
 * Scope to fill the static unmanaged buffer pBuffInt, walk it by hand at fixed byte offsets into
 * _ListaValoresRecarga or _LstOperadoras, and then build the operator prompt text in
 * _stColetaScope.ParamColeta. Because both methods share that one buffer, each Scope call
 * overwrites what the previous one left there. _ScopeRecuperaValoresRecCel must capture the
 * running transaction first, because the network code it reads decides which buffer layout Scope
 * returns. Pinpad checks keep the port and settings reported by Scope in shared fields that later
 * messages read.
 */
#region Imports

using System;

using System.Data;

using System.IO.Ports;
using System.Runtime.InteropServices;
using Tulpep.NotificationWindow;
using System.Windows.Forms;

using PDVNFCe.Objetos;

using PDVNFCe.Basicos;

using static PDVNFCe.TEF.ScopeAPI;
using PDVNFCe.RecargaCel;

#endregion

namespace PDVNFCe.TEF
{
    public partial class ScopeAPI : iTEF, IDisposable, iRecargaCelular
    {
        #region Variáveis Estruturas

        /// <summary>
        /// Static, so one flag is shared by every ScopeAPI instance.
        /// </summary>
        private static bool _bSessaoTEFAberta = false;
        /// <summary>
        /// Allocated once, SZBUFFINT bytes, when the class is first used, and shared by all
        /// instances; the recharge parsers hand it to Scope and then read it back by offset.
        /// </summary>
        private static IntPtr pBuffInt = Marshal.AllocHGlobal(SZBUFFINT);

        /// <summary>
        /// Every value is a single distinct bit, so values can be OR-ed into a request mask, e.g.
        /// NSU_TRN | VL_TRN = 0x6.
        /// </summary>
        public enum enumMascDadosTRN : int
        {
            NR_CARTAO_TRN = 0x00000001, // Nr. do Cartão da Transação
            VL_TRN = 0x00000002, // Valor da Transação (Formatado)
            NSU_TRN = 0x00000004, // NSU da Transação
            HR_CONTAB_TRN = 0x00000008, // Hora da Contabilização da Transação (00:00:00)
            DT_TRN = 0x00000010, // Data da transação (DDMMMAA)
            DT_CONTAB_TRN = 0x00000040, // Data da Contabilização (DDMMMAA)
            NR_CTR_TRN = 0x00200000, // Nr de Controle da transação
            CD_SERVICO_TRN = 0x00080000,
            CD_REDE_TRN = 0x00400000, // Código da Rede Adquirente
            CD_BANDEIRA_TRN = 0x00040000, // Código da Bandeira do Cartão
            NM_REDE_TRN = 0x01000000, // Nome da Rede Adquirente (máx 20 caracteres)
            NM_BANDEIRA_TRN = 0x00800000, // Nome da Bandeira do Cartão (máx. 20 caracteres)
            NR_PARC_TRN = 0x00001000, // Nr. de Parcelas da Transação
            NSU_HOST_TRN = 0x00004000, // NSU Host na Transação
            NR_AUT_TRN = 0x00000100, // Nr. de Autorlizaçào da Transação
            CNPJ_PBMS = 0x20000000, // CNPJ do(s) PBMs que efetuaram a(s) venda(s) com Cartão do PBM
            AUT_CHQ = 0x40000000, // Retorna Autorizaçao da Consulta de Cheques. Obs.: Esse campo sera retornado Somente se a transação de consulta de cheques retornar como aprovada
            RECARGA_DDD = 0x00008000, // Retorna DDD do Celular utilizado na Recarga. Esse campo sera retornado somente Se a transação de Recarga de Celular retornar como aprovada
            RECARGA_NR_TEL = 0x00010000, // Retorna Numero do Celular utilizado na Recarga. Esse campo sera retornado somente Se a transação de Recarga de Celular retornar como aprovada
        }
        /// <summary>
        /// Every field is a string, amounts and dates included, so callers must parse them.
        /// </summary>
        public class clsScopeDadosTRN
        {
            public string sNSU;
            public string sDataTRN;
            public string sDataContabTRN;
            public string sHoraTRN;
            public string sVlrTRN;
            public string sNrControleTRN;
            public string sCodServico;
            public string sNrCartao;
            public string sCodRede;
            public string sNomeRede;
            public string sCdBandeira;
            public string sNomeBandeira;
            public string sNrParcelas;
            public string sNSUHost;
            public string sNrAutorizacao;
            public string sCNPJPBMs;
            public string sAutChqs;
            public string sRecargaDDD;
            public string sRecargaNrTel;
        }

        public enum enumScopeMenuServicos
        {
            ScopeMNU_CREDITO = 1,
            ScopeMNU_DEBITO = 2,
            ScopeMNU_CONSCREDITO = 3,
            ScopeMNU_CANCEL = 4,
            ScopeMNU_CONSCHEQ = 5,
            ScopeMNU_COMPCDC = 6,
            ScopeMNU_GARANTCHEQ = 7,
            ScopeMNU_REIMPCOMPON = 8,
            ScopeMNU_CONSCDC = 9,
            ScopeMNU_RESUMOPER = 10,
            ScopeMNU_PREAUTCRED = 11,
            ScopeMNU_RECARGCELL = 12,
        }

        /// <summary>
        /// The numeric value is the PBM code and the Description attribute is the display name read
        /// through GetDescription; codes are not contiguous, and Interplayers is 0x11, i.e. 17.
        /// </summary>
        public enum enumScopeOperPBM : int
        {
            NaoInformado = -1,
            [System.ComponentModel.Description("EPHARMA")]
            EPharma = 0x01,
            [System.ComponentModel.Description("VIDALINK")]
            VidaLink = 0x02, // vidaLink    - Vida Link Administração E Gerencia De Riscos Ltda -^
            [System.ComponentModel.Description("PREVSAUDE")]
            PrevSaude = 0x03, // prevsaude   - Prev Saude Administradora De Beneficios S/C Ltda
            [System.ComponentModel.Description("FUNCIONAL CARD")]
            FuncCard = 0x04, // funccard    - Funccard Administradora De Cartoes De Beneficios Ltda
            [System.ComponentModel.Description("NOVARTIS")]
            Novartis = 0x06, // Novartis     - Novartis do Brasil Ltda.
            [System.ComponentModel.Description("FLEXMED")]
            FlexMED = 0x07,
            [System.ComponentModel.Description("INTERPLAYERS")]
            Interplayers = 0x11,

        };

        private enum enumScopeTpConvenio : int
        {
            enumScopeTpConvPBM = 0,
            enumScopeTpConvEmpresa = 1
        }

        /// <summary>
        /// HDL_TRANSACAO_EM_ANDAMENTO selects the transaction in progress, as used before reading
        /// recharge values.
        /// </summary>
        private enum enumTipoHandleTRN : int
        {
            HDL_TRANSACAO_ANTERIOR = 0,
            HDL_TRANSACAO_EM_ANDAMENTO = 9
        }

        private enum operacoesErro : int
        {
            OP_INVMODO = 64001,
            OP_INVCOMPANY = 64002,
            OP_INVFILIAL = 64003,
            OP_INVPOS = 64004,
            OP_ALREADYINIT = 65026,
            OP_SERVEROFF = 65280
        }

        public enum eACAO_APL : int
        {
            ACAO_PROXIMO_ESTADO = 0,
            ACAO_ESTADO_ANTERIOR = 1,
            ACAO_CANCELAR = 2,
            ACAO_APL_ERRO = 3
        }

        /// <summary>
        /// Field widths in characters; this layout totals 13+2+8+7*5+1+2+9 = 70.
        /// </summary>
        private enum enumPBMLayoutPadraoComCRM : int
        {
            TamCdEAN = 13,
            TamQtdeProd = 2,
            TamCdConv = 8,
            TamPrecoPMC = 7,
            TamPrecoVenda = 7,
            TamPrecoFabrica = 7,
            TamPrecoAquisicao = 7,
            TamPrecoRepasse = 7,
            TamReservadoFuturo = 1,
            TamMotivoRejeicao = 2,
            TamCRM = 9,
        };

        /// <summary>
        /// Same widths as the layout above but reordered, with the rejection reason after the
        /// quantity and no reserved field, totalling 69 characters.
        /// </summary>
        private enum enumPBMLayout3 : int
        {
            TamCdEAN = 13,
            TamQtdeProd = 2,
            TamMotivoRejeicao = 2,
            TamCdConv = 8,
            TamPrecoPMC = 7,
            TamPrecoVenda = 7,
            TamPrecoFabrica = 7,
            TamPrecoAquisicao = 7,
            TamPrecoRepasse = 7,
            TamCRM = 9,
        };

        /// <summary>
        /// Passed to ScopeRecuperaOperadorasRecCel to pick the operator table format.
        /// </summary>
        private enum eREC_CEL_OPERADORAS_MODELO : byte
        {
            REC_CEL_OPERADORAS_MODELO_1 = 1,
            REC_CEL_OPERADORAS_MODELO_2 = 2
        }

        /// <summary>
        /// Model 3 adds a table of value ranges after the promotional message, which
        /// _ScopeRecuperaValoresRecCel then parses.
        /// </summary>
        public enum eREC_CEL_VALORES_MODELO : byte
        {
            REC_CEL_VALORES_MODELO_1 = 1,
            REC_CEL_VALORES_MODELO_2 = 2,
            REC_CEL_VALORES_MODELO_3 = 3 // INCLUSÃO TOTAL DE FAIXA DE VALORES
        }

        /// <summary>
        /// Each ByValTStr field is a fixed 64-character block marshalled inline; longer text is cut
        /// to fit, with room kept for the terminator.
        /// </summary>
        public struct stCOLETA_MSG
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string MsgOp1;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string MsgOp2;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string MsgCl1;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string MsgCl2;
        }

        /// <summary>
        /// Structs default to sequential layout, so field order, the private bytes included, is the
        /// unmanaged layout; the constants give names to the HabTecla values used in HabTeclas.
        /// </summary>
        public struct stColeta
        {
            public const int BTN_CANCELAR = HabTeclaCancelar;
            public const int BTN_OK = HabTeclaProximo;
            public const int BTN_VOLTAR = HabTeclaRetornar;
            public ushort Bandeira;
            public ushort FormatoDado;
            public ushort HabTeclas;
            public stCOLETA_MSG ParamColeta;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 17)]
            public string WrkKey;
            public ushort PosMasterKey;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
            public string PAN;
            private byte UsaCriotpPinpad;
            private byte IdModoPagto;
            private byte AceitaCartaoDigitado;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 105)]
            public string Reservado;
        }

        public struct stInfoFile
        {
            public int version;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 9)]
            public string FileNamePP;
            public byte FileType;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 257)]
            public string FileName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 321)]
            public string FilePath;
        }

        /// <summary>
        /// Not marshalled as a whole; _ScopeRecuperaOperadorasRecargaCelular fills it field by
        /// field from pBuffInt.
        /// </summary>
        public struct stREC_CEL_ID_OPERADORA
        {
            public byte CodOperCel;
            public string NomeOperCel;
        }

        public struct stREC_CEL_OPERADORAS
        {
            public short NumOperCel;
            public stREC_CEL_ID_OPERADORA[] OperCel;
        }

        public struct stREC_CEL_VALOR
        {
            public string Valor;
            public string Bonus;
            public string Custo;
        }

        /// <summary>
        /// A class, not a struct, so array elements start as null and each one must be created
        /// before use, as the range parser does.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class stREC_CEL_FAIXA_VALORES
        {
            public string ValorMin;
            public string ValorMax;
        }

        /// <summary>
        /// Amount fields hold digit strings in cents, e.g. "1500" means 15.00 when shown.
        /// </summary>
        public struct stREC_CEL_VALORES
        {
            public sbyte TipoValor;

            public string ValorMinimo;
            public string ValorMaximo;
            public sbyte Totvalor;
            public stREC_CEL_VALOR[] TabValores;

            public string MsgPromocional;

            public sbyte TotFaixaValores;
            public stREC_CEL_FAIXA_VALORES[] TabFaixaValores;
        }

        #endregion

        /// <summary>
        /// Closes the pinpad, queries the Scope pinpad settings, and opens the pinpad itself unless
        /// Scope reports exclusive use; returns true only when the query and any open both return
        /// 0.
        /// </summary>
        public bool VerificaPinpadConectado(bool apresentaMsgPinPad = true)
        {
            var sTxt = string.Empty;
            bool bRetorno = false;
            try
            {
                // Fallback closing text, used when the configured message is null or empty.
                String sMsgFinEssGer = "GestaoPDV       Orbe-Sist";

                var sMsgFinalizaçãoEssencial = clsFuncoes.GetConfig(PDVXML.ParametrosCaixa, PDVXML.SecaoCaixa.MensagemPinPadScope, false);

                sMsgFinalizaçãoEssencial = string.IsNullOrEmpty(sMsgFinalizaçãoEssencial) ? sMsgFinEssGer : sMsgFinalizaçãoEssencial;

                // Its return code is overwritten by the query right after, so a close failure does
                // not stop the check.
                _intRetTEF = ScopePPClose(sMsgFinalizaçãoEssencial);

                // Fills the shared configuration, exclusive-use and port fields by reference; the
                // port found here is the default for opening.
                _intRetTEF = ScopeConsultaPP(ref _bytConfigCompartilhado, ref _bytExclusivoScope, ref _bytPorta);

                sTxt = "ScopeConsultaPP " + Environment.NewLine +
                     "Configurado: " + _bytConfigCompartilhado.ToString() + Environment.NewLine +
                     "UsoExclusivoScope: " + _bytExclusivoScope.ToString() + Environment.NewLine +
                     "Porta: " + _bytPorta.ToString();


                clsFuncoes.LogSistema(sTxt, false, false);

                sTxt = "Retorno ScopeConsultaPP: " + _getDsErroScope(_intRetTEF);

                clsFuncoes.LogSistema(sTxt, false, false);


                if (_intRetTEF != 0)
                {
                    sTxt = "ScopeConsultaPP: Erro - " + _getDsErroScope(_intRetTEF);
                    clsFuncoes.Critica(sTxt);
                }

                else
                {
                    // A value of 1 counts as connected straight away; the open step runs only for
                    // other values.
                    if (_bytExclusivoScope == 1)
                        bRetorno = true;
                    else
                    {
                        sTxt = "Abrindo PIN-Pad...";

                        clsFuncoes.LogSistema(sTxt, false, false);
                        ScopeMostraMensagens(sTxt);
                        var sPortaChamado = clsFuncoes.GetConfig(PDVXML.ParametrosCaixa, PDVXML.SecaoCaixa.PortaPinPadScope, false);

                        // A numeric result replaces the port from the query; otherwise the queried
                        // port stays. A value above 255 makes Convert.ToByte throw, which ends in
                        // the catch below.
                        sPortaChamado = clsFuncoes.LimpaNumeros(sPortaChamado);

                        if (sPortaChamado.IsNumeric())
                            _bytPorta = Convert.ToByte(sPortaChamado);

                        _intRetTEF = ScopePPOpenSecure(2, _bytPorta.ToString());

                        sTxt = "ScopePPOpen " + Environment.NewLine + "Porta: " + _bytPorta;

                        clsFuncoes.LogSistema(sTxt, false, false);

                        sTxt = "Retorno ScopePPOpen: " + _getDsErroScope(_intRetTEF);

                        clsFuncoes.LogSistema(sTxt, false, false);

                        if (_intRetTEF != 0)
                        {
                            // Code 31 gets a message listing the queried settings; any other
                            // failure gets the port and the error text.
                            if (_intRetTEF == 31)
                            {
                                sTxt = "Falha ao conectar pinpad." +
                                     "Verifique se o pinpad esta conectado de acordo com as seguintes configurações do Servidor Scope " +
                                     "Config. Compartilhado: " + _bytConfigCompartilhado +
                                     "\nUsoExclusivoScope: " + _bytExclusivoScope +
                                     "\nPorta: COM" + _bytPorta;

                                clsFuncoes.LogSistema(sTxt, false, false);
                            }
                            else
                            {
                                sTxt = "Não foi possível inicializar o pinpad na porta " + _bytPorta;

                                clsFuncoes.LogSistema(sTxt, false, false);

                                sTxt = "ScopePPOpen: Erro - " + _getDsErroScope(_intRetTEF);
                            }

                            ScopeMostraMensagens(sTxt);

                            clsFuncoes.Critica(sTxt);
                        }
                        else
                            bRetorno = true;

                    }
                }

            }
            catch (Exception)
            {
                // Any exception lands here, showing a generic message and returning the result
                // reached so far.
                clsFuncoes.Informacao("Falha ao abrir o pinpad.");
                return bRetorno;
            }
            return bRetorno;
        }

        /// <summary>
        /// Appends rows of code, name and code again, so dtPBMs must already have three compatible
        /// columns or Rows.Add throws. GetHashCode on an int-based enum returns its value, e.g.
        /// EPharma gives 1; Interplayers (17) is added only when the concentrator flag is on, and
        /// NaoInformado is never listed.
        /// </summary>
        public bool ListaPBMs(ref DataTable dtPBMs)
        {
            dtPBMs.Rows.Add(enumScopeOperPBM.EPharma.GetHashCode(), enumScopeOperPBM.EPharma.GetDescription(), enumScopeOperPBM.EPharma.GetHashCode());
            dtPBMs.Rows.Add(enumScopeOperPBM.VidaLink.GetHashCode(), enumScopeOperPBM.VidaLink.GetDescription(), enumScopeOperPBM.VidaLink.GetHashCode());
            dtPBMs.Rows.Add(enumScopeOperPBM.PrevSaude.GetHashCode(), enumScopeOperPBM.PrevSaude.GetDescription(), enumScopeOperPBM.PrevSaude.GetHashCode());
            dtPBMs.Rows.Add(enumScopeOperPBM.FuncCard.GetHashCode(), enumScopeOperPBM.FuncCard.GetDescription(), enumScopeOperPBM.FuncCard.GetHashCode());
            dtPBMs.Rows.Add(enumScopeOperPBM.Novartis.GetHashCode(), enumScopeOperPBM.Novartis.GetDescription(), enumScopeOperPBM.Novartis.GetHashCode());
            dtPBMs.Rows.Add(enumScopeOperPBM.FlexMED.GetHashCode(), enumScopeOperPBM.FlexMED.GetDescription(), enumScopeOperPBM.FlexMED.GetHashCode());

            if(clsParametros.ATIVAR_CONCENTRADOR_PBM_V2)
                dtPBMs.Rows.Add(enumScopeOperPBM.Interplayers.GetHashCode(), "INTERPLAYERS", enumScopeOperPBM.Interplayers.GetHashCode());

            return true;
        }

        #region funções de Recarga de cartão Scope
        /// <summary>
        /// Reads the allowed recharge values for the transaction in progress and writes them into
        /// the operator message. Buffer layout: value type byte at 0, 12-character minimum at 1,
        /// 12-character maximum at 13, count byte at 25, then 36 bytes per value (value, bonus,
        /// cost), a 41-character promotion, and for model 3 a range count plus 24 bytes per range.
        /// With 2 values: entries span 26 to 97, promotion starts at 98, range count at 139, ranges
        /// from 140.
        /// </summary>
        public bool _ScopeRecuperaValoresRecCel(ref clsOperTEF objOperTEF)
        {
            Int32 nRet;

            eREC_CEL_VALORES_MODELO eModeloRec = eREC_CEL_VALORES_MODELO.REC_CEL_VALORES_MODELO_2;

            try
            {
                // Must come first: it fills RespPgto.sCodRede, and that code selects the layout
                // requested below.
                _CapturaDadosTransacao(ref objOperTEF, enumTipoHandleTRN.HDL_TRANSACAO_EM_ANDAMENTO);

                if (objOperTEF.RespPgto.sCodRede.ToInt32() == R_GWCEL)
                    eModeloRec = eREC_CEL_VALORES_MODELO.REC_CEL_VALORES_MODELO_3; //INCLUSÃO TOTAL DE FAIXA DE VALORES

                _ListaValoresRecarga = new stREC_CEL_VALORES();
                nRet = ScopeRecuperaValoresRecCel(eModeloRec, pBuffInt, SZBUFFINT);
                if (nRet != 0)
                    return false;

                // From here nRet is reused as the byte offset into the buffer instead of the
                // return code.
                _ListaValoresRecarga.TipoValor = (sbyte)Marshal.ReadByte(pBuffInt);
                nRet = 1;
                _ListaValoresRecarga.ValorMinimo = Marshal.PtrToStringAnsi(new IntPtr(pBuffInt.ToInt32() + nRet), 12);
                nRet += 12;
                _ListaValoresRecarga.ValorMaximo = Marshal.PtrToStringAnsi(new IntPtr(pBuffInt.ToInt32() + nRet), 12);
                nRet += 12;
                // Reads the byte at the current offset, then moves past it.
                _ListaValoresRecarga.Totvalor = (sbyte)Marshal.ReadByte(new IntPtr(pBuffInt.ToInt32() + nRet++));
                // The count is read as sbyte, so a byte above 127 becomes negative and this
                // allocation throws, ending in the catch.
                _ListaValoresRecarga.TabValores = new stREC_CEL_VALOR[_ListaValoresRecarga.Totvalor];


                for (int n = 0; n < _ListaValoresRecarga.Totvalor; n++)
                {
                    // PtrToStringAnsi with a length reads exactly that many bytes; table entries
                    // are trimmed, while the minimum and maximum are not.
                    _ListaValoresRecarga.TabValores[n].Valor = Marshal.PtrToStringAnsi(new IntPtr(pBuffInt.ToInt32() + nRet), 12).Trim();
                    nRet += 12;
                    _ListaValoresRecarga.TabValores[n].Bonus = Marshal.PtrToStringAnsi(new IntPtr(pBuffInt.ToInt32() + nRet), 12).Trim();
                    nRet += 12;
                    _ListaValoresRecarga.TabValores[n].Custo = Marshal.PtrToStringAnsi(new IntPtr(pBuffInt.ToInt32() + nRet), 12).Trim();
                    nRet += 12;
                }
                _ListaValoresRecarga.MsgPromocional = Marshal.PtrToStringAnsi(new IntPtr(pBuffInt.ToInt32() + nRet), 41);
                nRet += 41;

                if (eModeloRec == eREC_CEL_VALORES_MODELO.REC_CEL_VALORES_MODELO_3)
                {
                    _ListaValoresRecarga.TotFaixaValores = (sbyte)Marshal.ReadByte(new IntPtr(pBuffInt.ToInt32() + nRet++));

                    if (_ListaValoresRecarga.TotFaixaValores > 0)
                    {
                        _ListaValoresRecarga.TabFaixaValores = new stREC_CEL_FAIXA_VALORES[_ListaValoresRecarga.TotFaixaValores];

                        for (int n = 0; n < _ListaValoresRecarga.TotFaixaValores; n++)
                        {
                            _ListaValoresRecarga.TabFaixaValores[n] = new stREC_CEL_FAIXA_VALORES();
                            _ListaValoresRecarga.TabFaixaValores[n].ValorMin = Marshal.PtrToStringAnsi(new IntPtr(pBuffInt.ToInt32() + nRet), 12).Trim();
                            nRet += 12;
                            _ListaValoresRecarga.TabFaixaValores[n].ValorMax = Marshal.PtrToStringAnsi(new IntPtr(pBuffInt.ToInt32() + nRet), 12).Trim();
                            nRet += 12;
                        }
                    }
                }

                // Rebuilt from empty on every call; amounts are in cents and divided by 100, e.g.
                // "1500" becomes 15.00 with "N2".
                _stColetaScope.ParamColeta.MsgOp2 = string.Empty;

                if (_ListaValoresRecarga.ValorMinimo.ToDouble() > 0)
                    _stColetaScope.ParamColeta.MsgOp2 += "\nValor minimo de recarga: " + (_ListaValoresRecarga.ValorMinimo.ToDouble() / 100).ToDouble().Formatar("N2");

                if (_ListaValoresRecarga.ValorMaximo.ToDouble() > 0)
                    _stColetaScope.ParamColeta.MsgOp2 += "\nValor maximo de recarga: " + (_ListaValoresRecarga.ValorMaximo.ToDouble() / 100).ToDouble().Formatar("N2");

                // Only entries with a positive value are listed, and the cost field is not shown.
                foreach (var recargaValores in _ListaValoresRecarga.TabValores)
                {
                    if (recargaValores.Valor.ToDouble() > 0)
                        _stColetaScope.ParamColeta.MsgOp2 += "\nR$" + (recargaValores.Valor.ToDouble() / 100).ToDouble().Formatar("N2") + ":\tBonus = " + (recargaValores.Bonus.ToDouble() / 100).ToDouble().Formatar("N2");
                }

                if (eModeloRec == eREC_CEL_VALORES_MODELO.REC_CEL_VALORES_MODELO_3 && _ListaValoresRecarga.TotFaixaValores > 0)
                {
                    _stColetaScope.ParamColeta.MsgOp2 += "\n\n FAIXA DE VALORES:\n\n";

                    foreach (var recargaFaixaValores in _ListaValoresRecarga.TabFaixaValores)
                    {
                        // Range values are in cents and divided by 100 like the other amounts.
                        if (recargaFaixaValores.ValorMin.ToDouble() > 0 || recargaFaixaValores.ValorMax.ToDouble() > 0)
                            _stColetaScope.ParamColeta.MsgOp2 += "\n     ValorMin = " + (recargaFaixaValores.ValorMin.ToDouble() / 100).ToDouble().Formatar("N2") + "     ValorMax = " + (recargaFaixaValores.ValorMax.ToDouble() / 100).ToDouble().Formatar("N2");
                    }
                }

                // Appended to MsgOp1 without clearing it first, so the promotion follows whatever
                // text MsgOp1 already holds.
                if (_ListaValoresRecarga.MsgPromocional.Trim().Length > 0)
                    _stColetaScope.ParamColeta.MsgOp1 += "\nMensagem promocional: " + _ListaValoresRecarga.MsgPromocional;


                return true;
            }
            catch (Exception ex)
            {
                clsFuncoes.Informacao("Falha ao recuperar valores de recarga de celular.\nErro: " + ex.Message);
                return false;
            }
        }
        /// <summary>
        /// Reads the recharge operator list for the given table model and writes a "code:name" line
        /// per operator into MsgOp2. Buffer layout: a 2-byte count, then 22 bytes per operator, one
        /// code byte followed by a 21-character name; with 3 operators the entries start at offsets
        /// 2, 24 and 46 and end at 68.
        /// </summary>
        private bool _ScopeRecuperaOperadorasRecargaCelular(eREC_CEL_OPERADORAS_MODELO tipoTabela)
        {
            try
            {
                // nRet holds the Scope return code here, then is reused as the byte offset from 2
                // on.
                var nRet = ScopeRecuperaOperadorasRecCel(tipoTabela, pBuffInt, SZBUFFINT);

                if (nRet != 0)
                    return false;

                _LstOperadoras = new stREC_CEL_OPERADORAS();
                // ReadInt16 uses the machine byte order; a negative count makes the array
                // allocation throw, ending in the catch.
                _LstOperadoras.NumOperCel = Marshal.ReadInt16(pBuffInt);
                _LstOperadoras.OperCel = new stREC_CEL_ID_OPERADORA[_LstOperadoras.NumOperCel];

                nRet = 2;

                for (int i = 0; i < _LstOperadoras.NumOperCel; i++)
                {
                    _LstOperadoras.OperCel[i].CodOperCel = Marshal.ReadByte(pBuffInt, nRet++);
                    // Every character '0' in the name becomes a space before trimming.
                    _LstOperadoras.OperCel[i].NomeOperCel = Marshal.PtrToStringAnsi(new IntPtr(pBuffInt.ToInt32() + nRet), 21).Replace('0', ' ').Trim();
                    nRet += 21;
                }

                // Appended rather than assigned, so repeated calls add the prompt again to the
                // existing MsgOp1.
                _stColetaScope.ParamColeta.MsgOp1 += "\nSelecione a operadora";
                _stColetaScope.ParamColeta.MsgOp2 = string.Empty;
                for (int i = 0; i < _LstOperadoras.NumOperCel; i++)
                {
                    // Embedded null characters are removed so each line ends cleanly at the name.
                    _stColetaScope.ParamColeta.MsgOp2 += _LstOperadoras.OperCel[i].CodOperCel.ToString() + ":" + _LstOperadoras.OperCel[i].NomeOperCel.Replace("\0", "") + "\n";
                }

                return true;
            }
            catch (Exception ex)
            {
                clsFuncoes.Informacao("Falha ao recuperar lista de operadoras de celular.\nErro: " + ex.Message);
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Maps a Scope PBM code to the application's agreement type and its display name. The int
        /// is cast without validation, so any code is accepted and unknown codes fall to the
        /// default branch.
        /// </summary>
        public bool RetornaNomePBM(ref int intCdPBM, ref PDVNFCe.Objetos.enumTpConv eTpPBM, ref string sDsPBM)
        {
            try
            {


                var eScopPBM = enumScopeOperPBM.NaoInformado;

                // The initial value above is always replaced by this cast.
                eScopPBM = (enumScopeOperPBM)intCdPBM;
                switch (eScopPBM)
                {
                    case enumScopeOperPBM.NaoInformado:
                        eTpPBM = PDVNFCe.Objetos.enumTpConv.Nenhum;
                        break;
                    case enumScopeOperPBM.EPharma:
                        eTpPBM = PDVNFCe.Objetos.enumTpConv.EPharma;
                        break;
                    case enumScopeOperPBM.VidaLink:
                        eTpPBM = PDVNFCe.Objetos.enumTpConv.VidaLink;
                        break;
                    case enumScopeOperPBM.PrevSaude:
                        eTpPBM = PDVNFCe.Objetos.enumTpConv.PrevSaude;
                        break;
                    case enumScopeOperPBM.FuncCard:
                        eTpPBM = PDVNFCe.Objetos.enumTpConv.FuncCard;
                        break;
                    // Both codes map to the same agreement type.
                    case enumScopeOperPBM.Novartis:
                    case enumScopeOperPBM.FlexMED:
                        eTpPBM = PDVNFCe.Objetos.enumTpConv.TransCenter;
                        break;
                    // Interplayers (17) also lands here, giving Nenhum.
                    default:
                        eTpPBM = PDVNFCe.Objetos.enumTpConv.Nenhum;
                        break;
                }
                // The name comes from the Description attribute of the cast value.
                sDsPBM = eScopPBM.GetDescription();


                return true;
            }
            catch (Exception)
            {
                return false;
            }

            

        }

        public bool EfetuaRecargaCelular(ref clsOperTEF objOperTEF) 
        {
            return _RecargaCelular(ref objOperTEF);
        }

        public bool EfetuaTransacoesDotz(ref clsOperTEF objOperTEF)
        {
            return true;
        }

        /// <summary>
        /// Always false, after telling the operator that check consultation is not available
        /// through Scope.
        /// </summary>
        public bool ConsultaCheques(ref clsOperTEF objOperTEF)
        {
            clsFuncoes.Informacao("Consulta de Cheques não disponível para Scope.");
            return false;
        }

        /// <summary>
        /// Reuses the general FinalizaTransacao with the status given by the caller.
        /// </summary>
        public bool FinalizaRecargaCelular(ref clsOperTEF objOperTEF, enumCartaoStTEFFinaliza eStsFinalizacao)
        {
            return FinalizaTransacao(ref objOperTEF, eStsFinalizacao, false, "", false);
        }

        public bool CancelmentoVendaPbm(ref clsOperTEF objOperTEF)
        {
            return true;
        }

        /// <summary>
        /// The Scope return code is ignored and exceptions are swallowed, so display failures never
        /// reach the caller.
        /// </summary>
        public void DisplayMensagem(string strMensagem)
        {
            try
            {
                var nRet = ScopePPDisplay(strMensagem);
            }
            catch (Exception)
            {

            }
        }

        #region Mensagens e Coletas

        public void AtualizaIPServidorTEF()
        {
            // A null or empty parameter keeps the current server address.
            if (!string.IsNullOrEmpty(clsParametros.IP_SERV_TEF))
                _sEnderecoIP = clsParametros.IP_SERV_TEF;
        }

        #endregion
    }
}
