using UnityEngine;

/// <summary>
/// What every exchange with the server shares: the handler of failures that
/// no caller handles itself, and the behaviour the game started from.
/// </summary>
public static class ExchangeBase
{
    public delegate void ErrorHandler(string error, ExchangeResult result, ExchangeMethod method);

    /// <summary>
    /// Called with the message when an exchange fails and its caller gave no error handler.
    /// </summary>
    public static ErrorHandler errorCallBack;

    /// <summary>
    /// The game's start behaviour, kept alive across scenes.
    /// </summary>
    public static MonoBehaviour carrier;
}
