/*
 * Settings for the POS integration: an enable flag, a private key, a URL and an account id. They
 * also include a confirmation time that defaults to 300, and a list of active terminals, each
 * identified by branch, cash register and serial number.
 */
using System.Collections.Generic;

namespace PDVNFCe.Integracoes.PosConnect.Classes.Config
{
    public class PosConnectConfig
    {
        public bool Habilitado_PDV = false;
        
        public string Chave_Privada = "";

        public string Url_Comunicacao = "";

        public string Id_Conta = "";

        public int Tempo_Confirmacao_Venda = 300;

        public List<PosConnectTerminal> ListaTerminaisAtivos = new List<PosConnectTerminal>();
    }

    public class PosConnectTerminal
    {
        public int Cd_Filial = 0;

        public int Cd_Cx = 0;

        public string Numero_Serie = "";

        public string Descricao = "";
    }
}
