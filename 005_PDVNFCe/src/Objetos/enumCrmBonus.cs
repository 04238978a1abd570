/*
 * CrmBonus environment selection and send-status states for records.
 */
namespace PDVNFCe.Objetos
{
    public enum eTipoAmbienteUtilizacaoCrmBonus
    {
        Homologacao = 0,
        Producao = 1,
        Outro = 2,
    }

    public enum eTipoStatusEnvioCrmBonus
    {
        Pendente = 0,
        AguardandoEnvio = 1,
        Enviado = 2
    }
}
