// Stand-in for the AnySDK platform SDK (anysdk): reads the message that a plugin callback carries.
using System.Collections.Generic;
using Newtonsoft.Json;

namespace anysdk
{
    public class AnySDKUtil
    {
        // A callback message is a JSON object of strings, e.g. {"code":"2","msg":"..."}.
        public static Dictionary<string, string> stringToDictionary(string msg)
        {
            return JsonConvert.DeserializeObject<Dictionary<string, string>>(msg);
        }
    }
}
