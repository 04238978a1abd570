/*
 * Holds fixed user-facing messages with a helper that joins them, and a drawer-opening routine.
 * The drawer routine runs only when clsObjetos.PossuiGaveta is true. It asks the operator for
 * confirmation unless clsParametros.IGNORA_CONFIRMACAO_FINAL_OPERACOES is set, then logs and calls
 * AbrirGaveta on clsObjetos.iECNF.
 */
namespace PDVNFCe.Basicos
{
    /// <summary>
    /// Métodos para compor mensagem do sistema
    /// </summary>
    internal static class MensagemSistema
    {
        /// <summary>
        /// Starts with a newline, so appending it to a main message puts the retry prompt on its
        /// own line.
        /// </summary>
        public const string CLIQUE_EM_OK_PROSSEGUIR = "\nClique em OK para tentar novamente.";

        #region Metodos para mensagem de reinicio do sistema

        /// <summary>
        /// Utilizado para efetuar o reinício do sistema, para pegar os parâmetros atualizados;
        /// Esta mensagem deve ser concatenada com a mensagem principal;
        /// </summary>
        public const string REVITALIZACAO_SISTEMA = "O sistema será reiniciado.";

        public const string FALHA_AO_OBTER_DADOS_CERT_DIGITAL = "Os dados de configuração da NFCe não foram encontrados (PDV_CX_NFCE).";

        public const string REVITALIZACAO_SISTEMA_RECONFIGURACAO_NFCE = "O sistema será reiniciado para a reconfiguração dos dados de emissão de NFCe.";

        public const string CAIXA_BLOQUEADO_DUPLICIDADE = "Caixa bloqueado por tentativa de emissão de venda com numeração de nota duplicada.\nFavor solicitar a adequação da numeração de nota para este caixa.";

        public const string LIBERACAO_CANCELAMENTO_SEM_PROTOCOLO = "O cancelamento foi liberado sem o protocolo de confirmação da SEFAZ (PERMITE_CANCELAR_CUPOM_SEM_PROTOCOLO) parâmetro por empresa.";

        public const string FALHA_CANCELAMENTO_NOTA = "A NFCe não pôde ser cancelada.";
        
        public const string FALHA_INUTILIZACAO_NOTA = "A numeração não pôde ser inutilizada.";

        public const string FALHA_AO_GRAVAR_INUTILIZACAO = "Não foi possível gravar os dados da inutilização.";

        public const string FALHA_AO_VINCULAR_INUTILIZACAO_VENDA = "Não foi possível vincular a inutilização com a venda cancelada.";

        public const string FALHA_AO_BUSCAR_DADOS_NFCE = "Não foi possivel buscar os dados da NFCe para o cancelamento.";

        public const string FALHA_AO_GRAVAR_CANCELAMENTO = "Nao foi possível gravar os dados do cancelamento da NFCe.";

        public const string FALHA_EMITIR_CUPOM_CANCELAMENTO_EFETIVADO = "Não foi possível emitir comprovante do cancelamento, porém a nota foi cancelada normalmente.";
        #endregion


        #region Métodos para montar a mensagem do sistema

        /// <summary>
        /// Plain concatenation with no separator. For example,
        /// UneMensagens(FALHA_CANCELAMENTO_NOTA, CLIQUE_EM_OK_PROSSEGUIR) gives "A NFCe não pôde
        /// ser cancelada.\nClique em OK para tentar novamente."
        /// </summary>
        public static string UneMensagens(string primeiraMensagem, string segundaMensagem)
        {
            return string.Format("{0}{1}", primeiraMensagem, segundaMensagem);
        }

        #endregion
    }

    /// <summary>
    /// Classe utilizada para efetuar a abertura da gaveta de dinheiro.
    /// Obs: CASO NÃO TENHA GAVETA DESTA CLASSE, PASSAR O PARAMETRO 0 (ZERO) MANUALMENTE NO BANCO DE DADOS
    /// </summary>
    internal static class OperacaoGaveta
    {
        public static void AbreGaveta()
        {
            if (PDVNFCe.Objetos.clsObjetos.PossuiGaveta)
            {
                // Defaults to Yes so the drawer opens without a prompt when confirmation is
                // configured to be skipped.
                System.Windows.Forms.DialogResult rtnResult = System.Windows.Forms.DialogResult.Yes;

                if (!PDVNFCe.Objetos.clsParametros.IGNORA_CONFIRMACAO_FINAL_OPERACOES)
                {
                    rtnResult = clsFuncoes.Pergunta("Deseja  abrir a gaveta?", false);
                }

                // Any answer other than Yes leaves the drawer closed and writes no log entry.
                if (rtnResult == System.Windows.Forms.DialogResult.Yes)
                {
                    clsFuncoes.LogSistema("Chamando Função AbrirGaveta", false, false);

                    PDVNFCe.Objetos.clsObjetos.iECNF.AbrirGaveta();
                }
            }


        }
    }  
}
