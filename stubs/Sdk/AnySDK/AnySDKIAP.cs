// Stand-in for the AnySDK platform SDK (anysdk): the billing plugin. There is no payment service, so a
// purchase answers PayAnswer (kPayFail: unpaid) unless a test sets it otherwise.
using System.Collections.Generic;
using UnityEngine;

namespace anysdk
{
    public class AnySDKIAP
    {
        // The answer to each purchase; only tests change it.
        public static PayResultCode PayAnswer = PayResultCode.kPayFail;

        private static AnySDKIAP instance;

        private AnySDKListener listener;

        public static AnySDKIAP getInstance()
        {
            if (instance == null)
            {
                instance = new AnySDKIAP();
            }
            return instance;
        }

        public void setListener(MonoBehaviour gameObject, string functionName)
        {
            listener = new AnySDKListener(gameObject, functionName);
        }

        public void payForProduct(Dictionary<string, string> info, string pluginId)
        {
            if (listener != null)
            {
                listener.Answer((int)PayAnswer, PayAnswer == PayResultCode.kPaySuccess ? "paid" : "unpaid");
            }
        }
    }
}
