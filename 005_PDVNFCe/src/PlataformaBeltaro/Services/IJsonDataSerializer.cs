using System;
using Newtonsoft.Json;

namespace PDVNFCe.PlataformaBeltaro.Services
{
    /// <summary>
    /// Serializador de dados JSON
    /// </summary>
    public partial interface IJsonDataSerializer
    {
        /// <summary>
        /// Serializa um objeto para string JSON
        /// </summary>
        /// <typeparam name="T">Tipo do objeto</typeparam>
        /// <param name="obj">Objeto a ser serializado</param>
        /// <returns>String JSON</returns>
        string Serialize<T>(T obj);

        /// <summary>
        /// Deserializa uma string JSON para um objeto
        /// </summary>
        /// <typeparam name="T">Tipo do objeto</typeparam>
        /// <param name="json">String JSON</param>
        /// <returns>Objeto deserializado</returns>
        T Deserialize<T>(string json);
    }
}
