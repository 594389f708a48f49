// Stand-in for LitJson: reads JSON text into a JsonData, by way of Newtonsoft.Json.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LitJson
{
    public class JsonMapper
    {
        private static readonly JsonSerializerSettings s_settings = new JsonSerializerSettings
        {
            // Dates stay the strings they are in the text.
            DateParseHandling = DateParseHandling.None
        };

        public static JsonData ToObject(string json)
        {
            return new JsonData(JsonConvert.DeserializeObject<JToken>(json, s_settings));
        }
    }
}
