namespace PDVNFCe.SuperTroco.Helpers.Http
{
    /// <summary>
    /// Classe para criar a Autorização para efetuar requisições a API SuperTroco
    /// </summary>
    public static class Autorizacao
    {
        /// <summary>
        /// Método para fazer a autenticação para quem está tentando acessar a API SuperTroco
        /// a string que vai como autenticação para o servidor.
        /// </summary>
        public static string BasicAuth;
    }
}
