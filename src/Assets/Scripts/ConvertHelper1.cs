using System;
using System.Collections;
using System.IO;
using ProtoBuf;
using UnityEngine;

/// <summary>
/// Protobuf conversions of the game's data, and the exchanges with the game server.
///
/// Exchange protocol: POST {Global.ServerSource}/api/exchange/{ExchangeMethod name} with the request
/// in protobuf as body; the server answers 200 with the response in protobuf as body (an empty body
/// is the empty message), 204 (no content) for null, or an error status with a UTF-8 message as body.
/// Each answer carries the server's clock in its HTTP Date header; the exchange and the login keep it as
/// UIDataManager's serverTicks, with the local clock of its arrival as localTicks.
/// </summary>
public static class ConvertHelper1
{
    /// <summary>
    /// Sends the request for the method on a coroutine of mono, then calls callback with the answer.
    /// On a failure it calls error with the message; without error, ExchangeBase.errorCallBack.
    /// </summary>
    public static void ExchangeData<TReq, TRes>(MonoBehaviour mono, ExchangeMethod method, TReq request, Action<TRes> callback, Action<string> error)
    {
        mono.StartCoroutine(Exchange(method, request, callback, error));
    }

    private static IEnumerator Exchange<TReq, TRes>(ExchangeMethod method, TReq request, Action<TRes> callback, Action<string> error)
    {
        RequestHelper http = RequestHelper.NewRequest(RequestType.POST, Global.ServerSource, "api/exchange/" + method, SerializeToBytes(request));
        http.Send();
        while (!http.isDone)
        {
            yield return null;
        }
        ServerResponse response = http.response;
        if (response == null)
        {
            Fail(method, ExchangeResult.ConnectError, Localization.Get("网络不太给力哦，亲"), error);
            yield break;
        }
        response.SetServerTime();
        if (response.status == 204)
        {
            // No content: the server's null (no guild of the name searched).
            if (callback != null)
            {
                callback(default(TRes));
            }
            yield break;
        }
        if (response.status != 200)
        {
            Fail(method, ExchangeResult.ServerError, response.Text, error);
            yield break;
        }
        TRes result;
        try
        {
            result = DeserializeFromBytes<TRes>(response.bytes);
        }
        catch (Exception e)
        {
            Debug.LogError("Exchange " + method + ": unreadable answer: " + e.Message);
            Fail(method, ExchangeResult.ServerError, Localization.Get("网络不太给力哦，亲"), error);
            yield break;
        }
        if (callback != null)
        {
            callback(result);
        }
    }

    private static void Fail(ExchangeMethod method, ExchangeResult result, string message, Action<string> error)
    {
        if (error != null)
        {
            error(message);
        }
        else if (ExchangeBase.errorCallBack != null)
        {
            ExchangeBase.errorCallBack(message, result, method);
        }
        else
        {
            UITool.ShowFloatMsg(message, 2.0f);
        }
    }

    public static byte[] SerializeToBytes<T>(this T value)
    {
        using (MemoryStream stream = new MemoryStream())
        {
            Serializer.Serialize(stream, value);
            return stream.ToArray();
        }
    }

    public static T DeserializeFromBytes<T>(this byte[] bytes)
    {
        using (MemoryStream stream = new MemoryStream(bytes ?? new byte[0]))
        {
            return Serializer.Deserialize<T>(stream);
        }
    }

    public static T DeserializeFromBase64String<T>(string text)
    {
        return DeserializeFromBytes<T>(Convert.FromBase64String(text));
    }
}
