using Newtonsoft.Json;

namespace PDVNFCe.CrmBonus.Services
{
    /// <summary>
    /// Newtonsoft.Json; null properties are left out of the JSON and an empty reply gives default(T).
    /// </summary>
    public class JsonDataSerializer : IJsonDataSerializer
    {
        private readonly JsonSerializerSettings _settings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };

        public string Serialize<T>(T data)
        {
            return JsonConvert.SerializeObject(data, _settings);
        }

        public T Deserialize<T>(string data)
        {
            if (string.IsNullOrWhiteSpace(data))
                return default(T);

            return JsonConvert.DeserializeObject<T>(data, _settings);
        }

        public void Dispose()
        {
        }
    }
}
