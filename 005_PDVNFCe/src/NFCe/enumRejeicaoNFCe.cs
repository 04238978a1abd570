/*
 * Codes for classifying rejections by the kind of NFCe request (issuing, voiding, cancelling) and
 * by the specific numeric status returned.
 */
namespace PDVNFCe.NFCe
{
    public enum enumConceitoRejeicaoNFCe
    {
        EMISSAO = 1,
        INUTILIZACAO = 2,
        CANCELAMENTO = 3
    }

    public enum enumRejeicaoNFCe
    {
        INUTILIZACAO_NUMERO_HOMOLOGADO = 102,
        NUMERACAO_DUPLICIDADE_MESMA_CHAVE = 204,
        NFE_JA_INUTILIZADA = 206,
        INUTILIZACAO_JA_SOLICITADA = 563,
        CANCELAMENTO_DUPLICIDADE = 573,
        NUMERACAO_DUPLICIDADE_CHAVE_DIFERENTE = 539,
        NCM_INEXISTENTE = 778,
        NAO_INFORMADO_RESP_TECNICO = 972,
        EMITIR_CONTINGENCIA = 5001
    }
}
