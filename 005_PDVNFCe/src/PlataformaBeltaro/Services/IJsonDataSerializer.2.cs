using System;

namespace PDVNFCe.PlataformaBeltaro.Services
{
    /// <summary>
    /// Interface para serialização/deserialização de JSON agnóstica em relação à biblioteca 
    /// </summary>
    public interface IJsonDataSerializer
    {
        /// <summary>
        /// Converte um objeto para string JSON
        /// </summary>
        /// <typeparam name="T">Tipo do objeto a ser serializado</typeparam>
        /// <param name="obj">Objeto a ser convertido em JSON</param>
        /// <returns>String JSON representando o objeto</returns>
        string Serialize<T>(T obj);

        /// <summary>
        /// Converte uma string JSON para um objeto do tipo especificado
        /// </summary>
        /// <typeparam name="T">Tipo do objeto a ser criado</typeparam>
        /// <param name="json">String JSON a ser convertida</param>
        /// <returns>Objeto do tipo T</returns>
        T Deserialize<T>(string json);
    }
}
