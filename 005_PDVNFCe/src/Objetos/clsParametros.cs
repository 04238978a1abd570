using System.Collections.Generic;
using Npgsql;
using PDVNFCe.Basicos;
using System;
using System.Data;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace PDVNFCe.Objetos
{
    /// <summary>
    /// Company and branch parameters (table pdv_parametro), loaded at start by CarregaParametros.
    /// </summary>
    public static class clsParametros
    {
        public static bool ABATER_ICMS_DESONERADO_VALOR_NOTA_FISCAL;
        public static bool ABRIR_GAVETA_APENAS_RECEBIMENTO_COM_DINHEIRO;
        public static string ACESSO_NOME_BANCO_DE_DADOS = "";
        public static string ACESSO_SENHA_BANCO_DE_DADOS = "";
        public static string ACESSO_SERVIDOR_BANCO_DE_DADOS = "";
        public static string ACESSO_USUARIO_BANCO_DE_DADOS = "";
        public static bool AMBIENTE_PRODUCAO_NFCE;
        public static bool AMBIENTE_RECARGA_CEL_WS;
        public static string API_CONVENIO_TOKEN_ACESSO = "";
        public static string API_CONVENIO_URL = "";
        public static bool ATIVAR_CONCENTRADOR_PBM_V2;
        public static bool BELTARO_PROMO_UTILIZA_FIDELIDADE;
        public static bool BLOQUEAR_CONSULTA_PROD_PDV;
        public static bool BLOQUEAR_EXCLUSAO_PRODUTOS_PDV_PEDIDO_TELEVENDAS;
        public static bool BLOQUEAR_INCLUSAO_PRODUTOS_PDV_PEDIDO_TELEVENDAS;
        public static bool BLOQUEIA_CARTAO_RECARGA_CEL_WS;
        public static bool BLOQUEIO_EMISSAO_DE_NFCE_PARA_CLIENTE_CNPJ;
        public static bool BLOQ_LISTA_ESPERA;
        public static bool CALCULO_VENDA_PROD_POR_PESO_OU_QTDE;
        public static long CD_CLI_PADRAO;
        public static int CD_EMP_TEF_SCOPE;
        public static int CD_FILIAL_TEF_SCOPE;
        public static long CD_MOTIVO_TR_PRODUTO;
        public static int CD_MOV_OP_VENDA_PDV;
        public static long CD_PROD_VALE_COMPRA;
        public static long CD_VEND_DEFAULT;
        public static string CODIGO_ACESSO_PEC_NORTADEX = "";
        public static string CONCENTRADOR_DERMACLUB_IP = "";
        public static string CONCENTRADOR_PBM_IP = "";
        public static bool CONSIGNET_ARMAZENAR_SENHA_CONSUMIDOR;
        public static string CONSIGNET_ENDERECO_COMUNICACAO = "";
        public static int CONSIGNET_ETAPA_SOLICITA_SENHA;
        public static bool CONSIGNET_PERMITIR_VENDA_SEM_COMUNICACAO;
        public static string CONSIGNET_SENHA = "";
        public static bool CONSIGNET_SOLICITAR_SENHA;
        public static bool CONSIGNET_SOLICITA_USUARIO_SENHA_ARMAZENADA;
        public static string CONSIGNET_USUARIO = "";
        public static int CONSIGNET_UTILIZA_SENHA_ARMAZENADA;
        public static bool CONS_CONV_ONLINE_VIEW;
        public static bool CONS_ONLINE_SLD_PONTOS_FIDELI;
        public static bool CONTROLE_PONTOS_EXTERNO;
        public static bool CRESCE_VENDAS_LIBERADO_PARA_FILIAL;
        public static string CRESCE_VENDAS_TOKEN = "";
        public static string CRESCE_VENDAS_URL = "";
        public static bool CRESCE_VENDAS_VERIFICA_MELHOR_DESCONTO;
        public static string CRM_BONUS_URL = "";
        public static bool CTR_LOTE_PROD;
        public static bool CUPOM_VINCULADO_OPCIONAL;
        public static bool DESABILITAR_MFE_CEARA_PDV_NFCE;
        public static bool DESCONTO_POS_PBM_MOMENTO_SOLICITAR_SENHA;
        public static bool DOACAO_FAZER_PERGUNTA_DOACAO_TROCO;
        public static bool DOACAO_PERMITIR_DIFERENTES_MOEDAS;
        public static string DOTZ_TOKEN = "";
        public static string DOTZ_URL = "";
        public static bool EMISSAO_NFC_E_CONJUGADA;
        public static string EMISSOR_EXTERNO_TIMEOUT = "";
        public static bool EMITE_COMP_ENTG_DUAS_VIAS;
        public static bool EMITE_COMP_PGTO_FATURA_SIMP;
        public static bool EMITE_INFORMACAO_CUPOM_MANIA;
        public static bool EMITE_INFORMACAO_MINAS_LEGAL;
        public static bool EMITE_MANIPULADO_COMO_SERVICO;
        public static bool EMITE_NM_CPF_CLI_VD_CONV;
        public static bool ENVIAR_CNPJ_RECEB_ID_TERM_PAG_XML_SEFAZ;
        public static bool ENVIAR_DATA_PAG_XML_SEFAZ;
        public static bool ENVIAR_TAG_CARD_PIX_XML_SEFAZ;
        public static string ENVIA_INTERMED = "";
        public static string ENVIA_NOVOS_MEIOS_PAGTO = "";
        public static bool EXIBIR_DESCONTO_ITEM_CUPOM;
        public static int EXIBIR_VERSAO_INTERNA;
        public static bool EXIGE_PROTOCOLO_MANIP;
        public static bool FECOP_POR_UF;
        public static bool FIDELIDADE_BEMMAIS_IMPRIMIR_FILIPETA_CLIENTE;
        public static bool FIDELIDADE_BEMMAIS_LIBERADA_PARA_FILIAL;
        public static decimal FIDELIDADE_BEMMAIS_PERC_DESC_ANIVERSARIO;
        public static decimal FIDELIDADE_BEMMAIS_PERC_DESC_PRIMEIRA_COMPRA;
        public static string FIDELIDADE_BEMMAIS_TOKEN_ACESSO = "";
        public static string FIDELIDADE_BEMMAIS_URL_WEBSERVICE = "";
        public static string FIDELIZE_COD_CONVENIADO = "";
        public static string FIDELIZE_COD_CONVENIO = "";
        public static bool FIDELIZE_LIBERADO_PARA_FILIAL;
        public static string FIDELIZE_NOME_PROGRAMA = "";
        public static string FIDELIZE_URL = "";
        public static bool FILIAL_EMITE_CEST_TODOS_PRODUTOS;
        public static bool FILIAL_EMITE_RPS_PDV;
        public static bool FILIAL_PERMITE_TIPO_PGTO_DUPL_PDV;
        public static bool FILIAL_UTILIZA_ORC_ANTIGO;
        public static bool FLAG_ABRIR_GAVETA_FINALIZACAO_DOACAO;
        public static bool FLAG_ABRIR_GAVETA_FINALIZACAO_VENDA;
        public static bool FLAG_BAIXA_FATURA_OFFLINE;
        public static bool FLAG_DESC_FORMA_PGTO;
        public static bool FLAG_GERAR_TAG_CSRT_XML;
        public static string FLAG_IMP_SALDO_MARKA = "";
        public static bool FLAG_NAO_CONFIRMA_ETAPA_ORC_TELEV;
        public static bool FLAG_N_DESC_VRB_PRC_OFERTA;
        public static bool FLAG_PDV_SEM_VALOR_FISCAL;
        public static bool FLAG_PERGUNTA_IMP_DANFE_PDV_NFCE;
        public static bool FLAG_REGISTRA_DESCONTO_FINAL_VENDA;
        public static bool FLAG_USA_CESTA;
        public static bool FLAG_VALIDA_CODIGO_VENDEDOR;
        public static string FONTE_IBPT = "";
        public static enumGerenciadorPBM GERENCIADOR_PBM;
        public static int GERENCIADOR_TEF;
        public static bool HABILITAR_LAYOUT_SAT_ATUALIZADO;
        public static bool HABILITAR_QRCODE_VERSAO_3_NFCE;
        public static bool HABILITAR_REFORMA_TRIBUTARIA;
        public static bool HABILITAR_TROCA_PONTOS_BELTARO_PROMO_DIRETO_PDV;
        public static bool HABILITA_CRM_BONUS;
        public static bool HABILITA_ENVIO_CUPOM_ELETRONICO;
        public static bool HABILITA_INFO_ADICIONAIS_CUPOM;
        public static bool HABILITA_PLATAFORMA_BELTARO;
        public static bool HOMOLOG_FARM_POPULAR;
        public static bool IDENTIF_CPF_CLI_PDV;
        public static string ID_EMP_MARKA = "";
        public static string ID_FILIAL_MARKA = "";
        public static string ID_LOGIN_MARKA = "";
        public static string ID_LOJA_RECARGA_CEL_WS = "";
        public static bool IGNORAR_SOLICITACAO_SENHA_COMPRA;
        public static bool IGNORA_CONFIRMACAO_FINAL_OPERACOES;
        public static bool IMPRESSAO_SPOOLER_CUPOM_EXPANDIDO;
        public static bool IMPRIME_COMPROVANTE_CLIENTE_QRLINX;
        public static bool IMPRIMIR_ITENS_CANCELADOS_CUPOM;
        public static bool IMPRIMIR_ITENS_KIT;
        public static bool IMPRIMIR_LOGO_PROPRIA;
        public static bool IMP_COD_BARRA_NFCE;
        public static bool IMP_NM_FANT_CUPOM;
        public static bool IMP_NOM_CLI_COMPRADOR_CUPOM;
        public static bool IMP_NRCARTAO_FIDEL;
        public static bool IMP_REL_COMP_ENTG;
        public static bool INFORMAR_RESPONSAVEL_TECNICO;
        public static bool INFORMA_USU_SENHA_VEND_FARM_POPULAR;
        public static int INTEGRACAO_NFSE;
        public static string IP_SERV_TEF = "";
        public static bool LAYOUT_IMPRESSAO_NFCE;
        public static bool LIBERA_ACESSO_POS_CONNECT;
        public static bool LIBERA_ATALHO_RECEBIMENTO_CREDIARIO;
        public static bool LIBERA_HUB_DESCONTOS;
        public static double LIMITE_EMISSAO_NFCE;
        public static double LIMITE_EMISSAO_NFSE;
        public static double LIMITE_NFCE_SEM_CPF_CNPJ;
        public static int MENSAGEM_ALERTA_VALOR_SANGRIA_X_DINHEIRO;
        public static bool MFE_VIA_DLL;
        public static bool MOSTRAR_INFORMACOES_PRODUTO_PBM;
        public static bool MOSTRA_VL_ORC_LST;
        public static enumMotorDesconto MOTOR_DE_DESCONTO_FILIAL;
        public static string MSG_FINAL_CUPOM = "";
        public static string MSG_OBSERVACAO_PDV = "";
        public static string MSG_PROCON = "";
        public static bool NAO_IMPRIME_CPF_CGC_CLI;
        public static bool NAO_PERMITE_AUTORIZACAO_ABERTURA_CAIXA;
        public static int NFSE_FORMATO_VALOR_ATIVIDADE;
        public static int NFSE_REGIME_ESP_TRIBUTACAO;
        public static string NM_USU_FARMACIA_POPULAR = "";
        public static string NM_USU_RECARGA_CEL_WS = "";
        public static string NR_AIDF_E = "";
        public static string NR_PROCESSO_AIDF_E = "";
        public static string OPERADOR_PEC_NORTADEX = "";
        public static int PDV_LOCAL_BD;
        public static bool PERMITE_ADICIONAR_PROD_VD_PBM;
        public static bool PERMITE_CANCELAR_CUPOM_SEM_PROTOCOLO;
        public static bool PERMITE_CONS_PRECO_PDV;
        public static bool PERMITE_CPF_PDV;
        public static bool PERMITE_DESCONTOS;
        public static bool PERMITE_DESCONTO_CARGOS_PDV;
        public static bool PERMITE_DESCONTO_VERBA_PDV;
        public static bool PERMITE_DESC_ARREDON;
        public static bool PERMITE_DESC_TELEVENDAS_PDV;
        public static bool PERMITE_MESCLAR_ORCAMENTOS;
        public static bool PERMITE_TROCA_RECEBIMENTO_PEDIDOS_TELEVENDAS;
        public static bool PERMITE_TROCO_VENDA_SEM_DINHEIRO;
        public static bool PERMITE_VENDA_PBM_CONV;
        public static bool PESQUISA_DE_SATISFACAO;
        public static bool PIX_IMPRESSAO_LOGO_QR;
        public static string PIX_SCOPE_CARTEIRA = "";
        public static int PIX_TIPO_IMPRESSAO;
        public static string PIX_URL = "";
        public static eTipoAmbienteUtilizacaoIntegracoes PLATAFORMA_BELTARO_AMBIENTE_INTEGRACAO;
        public static string PLATAFORMA_BELTARO_MOTOR_DESCONTO_AMBIENTE_OUTROS = "";
        public static string PLATAFORMA_BELTARO_SENHA_FILIAL_ACESSO = "";
        public static string PLATAFORMA_BELTARO_SENHA_IXLEDOR_ACESSO = "";
        public static int PLATAFORMA_BELTARO_TIMEOUT;
        public static string PLATAFORMA_BELTARO_TOKEN_AMBIENTE_OUTROS = "";
        public static string PLATAFORMA_BELTARO_USUARIO_FILIAL_ACESSO = "";
        public static string PLATAFORMA_BELTARO_USUARIO_IXLEDOR_ACESSO = "";
        public static int PLATAFORMA_BELTARO_VALIDADE_ORCAMENTO;
        public static bool PONTO_SEM_FRACAO;
        public static int PROPZ_ENVIA_TODAS_VENDAS_PDV;
        public static bool PROPZ_HABILITADO;
        public static string PROPZ_NOME_PROGRAMA = "";
        public static string PROPZ_TOKEN = "";
        public static string PROPZ_URL = "";
        public static string PROXY_ENDERECO_RECARGA_WS = "";
        public static string PROXY_LOGIN_RECARGA_WS = "";
        public static string PROXY_PORTA_RECARGA_WS = "";
        public static string PROXY_SENHA_RECARGA_WS = "";
        public static bool QR_BELTARO_AMBIENTE_UTILIZACAO;
        public static bool QR_BELTARO_LIBERADO_PARA_FILIAL;
        public static long QR_BELTARO_TEMPO_LIMITE_OPERACAO;
        public static int QTDE_DIGITOS_CARTAO_FIDELIDADE;
        public static string QTDE_DIGITOS_COD_PROD_BALANCA = "";
        public static double QTDE_LIMITE_PONTOS_FIDEL;
        public static int QTDE_VIAS_COMPR_CONV;
        public static int QTDE_VIAS_COMPR_CRED;
        public static int QTDE_VIAS_COMPR_DOACAO;
        public static int QTDE_VIAS_COMPR_RPS;
        public static bool RECARGA_CEL_WS;
        public static bool REIMPRIMIR_SOMENTE_COMPROVANTE_CONVENIO;
        public static string RESHOP_CONSOLID_BRAND_NAME = "";
        public static string RESHOP_CONSOLID_BRAND_TYPE = "";
        public static string RESHOP_SENHA = "";
        public static string RESHOP_URL = "";
        public static string RESHOP_URL_FIL = "";
        public static string RESHOP_URL_FIL_CONSOLID_VND = "";
        public static string RESHOP_USER = "";
        public static bool RETER_CUPOM_TEF;
        public static int RPS_MODELO_INTEGRACAO;
        public static double SALDO_LIMITE_PARA_ESTOQUE_NEGATIVO;
        public static string SENHA_ACESSO_PEC_NORTADEX = "";
        public static bool SENHA_CONVENIADO_APENAS_REC_CONVENIO_CREDIARIO;
        public static string SENHA_LOGIN_MARKA = "";
        public static string SENHA_RECARGA_CEL_WS = "";
        public static string SENHA_USU_FARMACIA_POPULAR = "";
        public static bool SITEF_LIMITAR_SOMENTE_FINANC_LOJA;
        public static string SITEF_SENHA_BIN = "";
        public static string SITEF_SENHA_CHAVE_ABERTURA = "";
        public static bool SNGPC_CONFRONTA_QUANTIDADE_LOTE_VENDA;
        public static bool SNGPC_CONTROLE_AJUSTE_LOTE;
        public static bool SOLICITAR_AUTORIZACAO_PARA_LIBERACAO_PRODUTO_SEM_ESTOQUE;
        public static bool SOLICITA_AUTORIZACAO_CONVENIO_BLOQUEADO;
        public static bool SOMENTE_1VIA_RECARGA_CEL_WS;
        public static bool SOULINX;
        public static bool SUPORTA_MAIS_DE_UMA_PBM_MESMA_VENDA;
        public static int TEMPO_CONSULTA_CONFIRMACAO_PAGAMENTO_PIX;
        public static enumFabricanteLeitorBiometrico TIPO_LEITOR_BIOMETRICO;
        public static int TP_CAPTURA_SENHA_CONV;
        public static bool TP_CONTROLE_FIDEL;
        public static int TP_DESC_MIN_OU_MAX;
        public static int TP_EMISSOR_EXTERNO;
        public static enumTpIntegracaoFidel TP_INTEGRACAO_FIDEL;
        public static int TP_TEF;
        public static int TP_VALIDACAO_LOTE_PDV;
        public static bool TROCA_PONTOS_VALE_CP;
        public static string URL_API_REST_NFSERVER = "";
        public static string URL_BELTARO_PROMO = "";
        public static string URL_CARTAO_MARKA = "";
        public static string URL_CONSULTA_NFCE = "";
        public static string URL_FAR_POPULAR = "";
        public static string URL_WS_NETPOINTS = "http://webservices.netpoints.com.br/ws/ResgateProdutosServiceEndpointImpl?wsdl";
        public static string URL_FAR_POPULAR_HOMOL = "";
        public static string URL_SERV_CANCEL_NFCE = "";
        public static string URL_SERV_EMIS_NFCE = "";
        public static string URL_SERV_EMIS_VIA_JSON_NFCE = "";
        public static string URL_SERV_INUT_NFCE = "";
        public static bool USA_BALANCA;
        public static bool USA_BELTARO_PROMO;
        public static bool USA_CONSULTA_TELECHEQUE;
        public static bool USA_DESCONTO_PGTO;
        public static bool UTILIZA_CADASTRO_RECEITA;
        public static bool UTILIZA_FRETE_NFCE;
        public static bool UTILIZA_INTEGRACAO_TRICARD;
        public static bool UTILIZA_SITEF_COM_DTEF_PIX;
        public static bool VALIDAR_PENDENCIA_INUTILIZACAO;
        public static bool VALIDAR_USUARIO_POR_BIOMETRIA;
        public static bool VALIDA_NOME_ORCAMENTO_MESCLAR;
        public static bool VALIDA_PERMISSAO_ABERTURA_FUNCOES_ADMINISTRATIVAS_TEF;
        public static bool VALIDA_QTDE_LOTE;
        public static string VALOR_FIXO_FUNDO_DE_CAIXA = "";
        public static double VALOR_INF_SANGRIA;
        public static double VALOR_MAX_EM_CAIXA;
        public static long VD_EST_ZERADO;
        public static bool VERIFICA_PERMISSAO_REIMPRESSAO_CUPOM;
        public static double VLR_MAX_CONSUMIDOR_FINAL;
        public static string WEB_SERVICE_PEC_NORTADEX = "";

        // Valores que o início passa a clsObjetos (mdiMenu): contingência, PAF-SC, caixa de televendas,
        // pastas do MF-e, OpenCashBack e responsável técnico da NFC-e.
        public static bool EMITIR_CONTINGENCIA_SISTEMA;
        public static bool PAF_SC;
        public static string PAF_SC_VERSAO = "";
        public static bool PDV_TELEVENDAS;
        public static string PASTA_INPUT_MFE = "";
        public static string PASTA_OUTPUT_MFE = "";
        public static bool OPENCASHBACK_HABILITADO;
        public static string OPENCASHBACK_URL = "";
        public static string OPENCASHBACK_EMAIL = "";
        public static string OPENCASHBACK_SENHA = "";
        public static string OPENCASHBACK_TERMINAL = "";
        public static string OPENCASHBACK_VERSAO = "";
        public static string RESPONSAVEL_TECNICO_CNPJ = "";
        public static string RESPONSAVEL_TECNICO_CONTATO = "";
        public static string RESPONSAVEL_TECNICO_EMAIL = "";
        public static string RESPONSAVEL_TECNICO_TELEFONE = "";
        public static string RESPONSAVEL_TECNICO_ID_CSRT = "";
        public static string RESPONSAVEL_TECNICO_HASH_CSRT = "";

        /// <summary>
        /// Reads pdv_parametro of clsObjetos.intCdEmp: company rows (cd_filial = 0) first, then the rows of
        /// clsObjetos.intCdFilial, which override them. Each row sets the member of the same name in
        /// clsParametros and clsParametrosPromo; unknown names are ignored.
        /// </summary>
        // Valores iniciais dos membros: o que saiu da base volta a eles na próxima carga.
        private static readonly Dictionary<FieldInfo, object> valoresIniciais = new Dictionary<FieldInfo, object>();

        /// <summary>
        /// Runs after the field initializers above, so it snapshots their values (empty strings,
        /// zero, false and the URL_WS_NETPOINTS address) before any database row is applied. Only
        /// writable public static fields are kept, because const and readonly ones could not be
        /// reset.
        /// </summary>
        static clsParametros()
        {
            // Only these two classes are loaded. A new parameter class must be listed here and
            // also get its own AtribuiParametro call in CarregaParametros, or its fields are
            // neither filled nor reset.
            foreach (Type tipo in new[] { typeof(clsParametros), typeof(clsParametrosPromo) })
                foreach (FieldInfo campo in tipo.GetFields(BindingFlags.Public | BindingFlags.Static))
                    if (!campo.IsInitOnly && !campo.IsLiteral)
                        valoresIniciais[campo] = campo.GetValue(null);
        }

        /// <summary>
        /// Can be called again at any time. Each call starts from the snapshot, so a parameter
        /// deleted from the table goes back to its initial value instead of keeping the one from
        /// the previous load.
        /// </summary>
        public static void CarregaParametros()
        {
            // The reset comes before the query. If getReg or a conversion below throws, the fields
            // are left at initial values or only partly loaded, never mixed with the previous
            // load.
            foreach (KeyValuePair<FieldInfo, object> inicial in valoresIniciais)
                inicial.Key.SetValue(null, inicial.Value);

            DataSet dsParam = null;
            StringBuilder strSql = new StringBuilder();
            strSql.Append("SELECT nm_parametro, vl_parametro FROM pdv_parametro");
            // cd_filial 0 holds the company-wide values. If intCdFilial is also 0, only those rows
            // are read.
            strSql.Append(" WHERE cd_emp = @cd_emp AND cd_filial IN (0, @cd_filial)");
            // Ascending order puts company rows first, and every row simply overwrites its field,
            // so the branch row for the same name wins. For example,
            // ABATER_ICMS_DESONERADO_VALOR_NOTA_FISCAL set to 'N' at cd_filial 0 and 'S' at the
            // branch ends with the branch value. Rows with the same name and the same cd_filial
            // have no defined order between them.
            strSql.Append(" ORDER BY cd_filial");

            // Npgsql matches cd_emp and cd_filial to @cd_emp and @cd_filial without the prefix.
            // The loop reads dsParam.Tables[0] directly, so getReg must leave a DataSet with at
            // least one table.
            clsObjetos.CN.getReg(ref dsParam, strSql, new[] { new NpgsqlParameter("cd_emp", clsObjetos.intCdEmp), new NpgsqlParameter("cd_filial", clsObjetos.intCdFilial) });

            foreach (DataRow row in dsParam.Tables[0].Rows)
            {
                // The name is trimmed and matched ignoring case, so " usa_balanca" sets
                // USA_BALANCA.
                string strNome = row["nm_parametro"].ToString().Trim();
                // Every row is offered to both classes. Names present in both (USA_BELTARO_PROMO,
                // URL_BELTARO_PROMO, BELTARO_PROMO_UTILIZA_FIDELIDADE) set both copies to the same
                // value. Names found in neither class change nothing.
                AtribuiParametro(typeof(clsParametros), strNome, row["vl_parametro"]);
                AtribuiParametro(typeof(clsParametrosPromo), strNome, row["vl_parametro"]);
            }
            // Must follow the loop, since it reads the loaded TP_EMISSOR_EXTERNO. The cast does
            // not check the number: an absent parameter gives 0, and a number with no enum member
            // passes through unchanged.
            clsObjetos.TipoDeEmissorExterno = (TipoDeEmissorExterno)TP_EMISSOR_EXTERNO;
            // Counts rows read, company and branch alike and including unknown names, not fields
            // actually set.
            clsFuncoes.LogSistema("Parâmetros carregados: " + dsParam.Tables[0].Rows.Count);
        }

        private static void AtribuiParametro(Type tipo, string strNome, object valor)
        {
            // With IgnoreCase, GetField throws AmbiguousMatchException if two public static fields
            // of the class differ only in case, so keep names unique ignoring case. Non-public
            // fields such as valoresIniciais are never matched.
            FieldInfo campo = tipo.GetField(strNome, BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase);
            // No match means the row is skipped silently, so a misspelled nm_parametro leaves the
            // initial value. A matched field must be writable, because SetValue on a const or
            // readonly field throws.
            if (campo != null)
                campo.SetValue(null, ConverteValor(valor, campo.FieldType));
        }

        /// <summary>
        /// Turns a vl_parametro cell into the field's type. Parse exceptions are not caught here
        /// and stop CarregaParametros at that row.
        /// </summary>
        private static object ConverteValor(object valor, Type tipo)
        {
            // NULL and DBNull count as an empty value, and surrounding spaces are dropped.
            string strValor = valor == null || valor == DBNull.Value ? "" : valor.ToString().Trim();
            // Strings never become null: an empty or NULL cell gives "".
            if (tipo == typeof(string))
                return strValor;
            // An empty value gives the type's default: false, 0, 0.0, or enum value 0.
            if (strValor.Length == 0)
                return Activator.CreateInstance(tipo);
            if (tipo == typeof(bool))
                return strValor.ToBool();
            // Matches member names ignoring case. A numeric string such as "2" is accepted even
            // when no member has that value.
            if (tipo.IsEnum)
                return Enum.Parse(tipo, strValor, true);
            // A comma is read as the decimal separator, so "12,50" becomes 12.50 for double or
            // decimal. Values with thousands separators fail, since "1.234,56" turns into
            // "1.234.56". Integer fields need plain digits: "30,0" becomes "30.0", and the int or
            // long conversion throws FormatException.
            return Convert.ChangeType(strValor.Replace(',', '.'), tipo, CultureInfo.InvariantCulture);
        }
    }
}
