/*
 * Wraps JsonConvert.DeserializeObject in two overloads, with and without serializer settings. The
 * order-edit call uses the second one to ignore nulls. Malformed JSON throws from JsonConvert.
 */
using Newtonsoft.Json;

namespace PDVNFCe.OpenCashBack
{
    public class JsonHelper
    {
        public static T DeserializeJson<T>(
                    string jsonString
                )
        {
            T dadosRetornoJson = JsonConvert.DeserializeObject<T>(jsonString);
            return dadosRetornoJson;
        }

        public static T DeserializeJson<T>(string jsonString, JsonSerializerSettings settings)
        {
            T dadosRetornoJson = JsonConvert.DeserializeObject<T>(jsonString, settings);
            return dadosRetornoJson;
        }
    }
}
