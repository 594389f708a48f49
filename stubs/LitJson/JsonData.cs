// Stand-in for LitJson: a JSON value (object, array, string, number, true/false) held as a Newtonsoft.Json token.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LitJson
{
    public class JsonData
    {
        // Null until a new value is given a key, when it becomes an object.
        private JToken m_token;

        public JsonData()
        {
        }

        internal JsonData(JToken token)
        {
            m_token = token;
        }

        private JsonData(object value)
        {
            m_token = new JValue(value);
        }

        // A member of an object. The JsonData read is a view on the member itself, so keys set through it land in this value.
        public JsonData this[string key]
        {
            get
            {
                JToken member;
                if (!AsObject().TryGetValue(key, out member))
                {
                    throw new KeyNotFoundException("The given key '" + key + "' was not present in the JSON object.");
                }
                return new JsonData(member);
            }
            set
            {
                AsObject()[key] = value == null || value.m_token == null ? JValue.CreateNull() : value.m_token;
            }
        }

        public string ToJson()
        {
            return m_token == null ? string.Empty : m_token.ToString(Formatting.None);
        }

        // A string or number gives its plain text; an object or array its kind.
        public override string ToString()
        {
            if (m_token == null)
            {
                return string.Empty;
            }
            switch (m_token.Type)
            {
                case JTokenType.Object:
                    return "JsonData object";
                case JTokenType.Array:
                    return "JsonData array";
                default:
                    object value = ((JValue)m_token).Value;
                    return value == null ? string.Empty : value.ToString();
            }
        }

        private JObject AsObject()
        {
            if (m_token == null)
            {
                m_token = new JObject();
            }
            JObject obj = m_token as JObject;
            if (obj == null)
            {
                throw new InvalidOperationException("Instance of JsonData is not a dictionary");
            }
            return obj;
        }

        public static implicit operator JsonData(string value)
        {
            return new JsonData((object)value);
        }

        public static implicit operator JsonData(int value)
        {
            return new JsonData((object)value);
        }

        public static explicit operator string(JsonData data)
        {
            return (string)data.m_token;
        }

        public static explicit operator int(JsonData data)
        {
            return (int)data.m_token;
        }

        public static explicit operator bool(JsonData data)
        {
            return (bool)data.m_token;
        }
    }
}
