using System;

namespace PDVNFCe.PlataformaBeltaro.Services
{
    /// <summary>
    /// Interface para serialização/deserialização de JSON agnóstica em relação à biblioteca 
    /// </summary>
    public partial interface IJsonDataSerializer
    {
    }
}
