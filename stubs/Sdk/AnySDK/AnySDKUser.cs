// Stand-in for the AnySDK platform SDK (anysdk): the user plugin. Sign-in answers at once with a local
// guest account (kLoginSuccess); no platform function (tool bar, exit dialog, ...) is supported.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace anysdk
{
    public class AnySDKUser
    {
        private static AnySDKUser instance;

        private AnySDKListener listener;
        private string userId = string.Empty;

        public static AnySDKUser getInstance()
        {
            if (instance == null)
            {
                instance = new AnySDKUser();
            }
            return instance;
        }

        public void setListener(MonoBehaviour gameObject, string functionName)
        {
            listener = new AnySDKListener(gameObject, functionName);
        }

        public void login()
        {
            userId = GuestId();
            if (listener != null)
            {
                listener.Answer((int)UserActionResultCode.kLoginSuccess, "guest login");
            }
        }

        // The signed-in user's ID; empty before sign-in.
        public string getUserID()
        {
            return userId;
        }

        public bool isFunctionSupported(string functionName)
        {
            return false;
        }

        public void callFuncWithParam(string functionName, List<AnySDKParam> param)
        {
        }

        public void callFuncWithParam(string functionName, AnySDKParam param)
        {
        }

        // "guest_" and a short hash of this machine's name: the same on each run of the same device.
        private static string GuestId()
        {
            byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(Environment.MachineName));
            return "guest_" + Convert.ToHexString(hash, 0, 6).ToLowerInvariant();
        }
    }
}
