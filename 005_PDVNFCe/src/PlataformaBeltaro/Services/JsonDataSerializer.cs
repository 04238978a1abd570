/*
 * Wraps Newtonsoft.Json with one settings object built in the constructor. Any serializer error
 * becomes an InvalidOperationException that names the target type and keeps the original as its
 * inner exception.
 */
using System;
using Newtonsoft.Json;

namespace PDVNFCe.PlataformaBeltaro.Services
{
    /// <summary>
    /// Implementação de serialização JSON usando Newtonsoft.Json
    /// </summary>
    public class JsonDataSerializer : IJsonDataSerializer
    {
        private readonly JsonSerializerSettings _settings;

        public JsonDataSerializer()
        {
            // Null properties are left out of the output, dates are written in ISO 8601, and
            // parsed dates are converted to local time.
            _settings = new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore,
                DateFormatHandling = DateFormatHandling.IsoDateFormat,
                DateTimeZoneHandling = DateTimeZoneHandling.Local
            };
        }

        public string Serialize<T>(T obj)
        {
            try
            {
                return JsonConvert.SerializeObject(obj, _settings);
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException($"Erro ao serializar objeto do tipo {typeof(T).Name}: {ex.Message}", ex);
            }
        }

        public T Deserialize<T>(string json)
        {
            try
            {
                // Empty or whitespace-only text, such as an empty HTTP body, yields default(T)
                // instead of an exception; that means null for reference types.
                if (string.IsNullOrWhiteSpace(json))
                    return default(T);

                return JsonConvert.DeserializeObject<T>(json, _settings);
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException($"Erro ao deserializar JSON para o tipo {typeof(T).Name}: {ex.Message}", ex);
            }
        }
    }
}
