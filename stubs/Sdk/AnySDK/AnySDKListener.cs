// Stand-in for the AnySDK platform SDK (anysdk): the game's callback method that a plugin answers,
// called by message on the listener's GameObject on the next frame, as the platform's answers arrive.
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace anysdk
{
    internal class AnySDKListener
    {
        private readonly MonoBehaviour target;
        private readonly string function;

        public AnySDKListener(MonoBehaviour target, string function)
        {
            this.target = target;
            this.function = function;
        }

        public void Answer(int code, string msg)
        {
            if (target != null)
            {
                Dictionary<string, string> result = new Dictionary<string, string>();
                result["code"] = code.ToString();
                result["msg"] = msg;
                target.StartCoroutine(SendNextFrame(JsonConvert.SerializeObject(result)));
            }
        }

        private IEnumerator SendNextFrame(string message)
        {
            yield return null;
            if (target != null)
            {
                target.gameObject.SendMessage(function, message);
            }
        }
    }
}
