/*
 * Generic JSON text conversion contract. Implementations must also be disposable.
 */
using System;
namespace PDVNFCe.CrmBonus.Services
{
    public interface IJsonDataSerializer : IDisposable
    {
        string Serialize<T>(T data);
        T Deserialize<T>(string data);
    }
}
