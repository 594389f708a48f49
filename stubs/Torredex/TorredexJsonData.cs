// Stand-in for the torredex chat SDK's JSON reader (gotyejson): a JSON value, handed on to Newtonsoft.Json.
using Newtonsoft.Json.Linq;

namespace gotyejson
{
    public class TorredexJsonData
    {
        readonly JToken m_Token;

        TorredexJsonData(JToken token)
        {
            m_Token = token;
        }

        public TorredexJsonData this[string key]
        {
            get { return new TorredexJsonData(m_Token[key]); }
        }

        public static explicit operator int(TorredexJsonData data)
        {
            return data.m_Token.Value<int>();
        }

        public static explicit operator string(TorredexJsonData data)
        {
            return data.m_Token.Value<string>();
        }
    }
}
