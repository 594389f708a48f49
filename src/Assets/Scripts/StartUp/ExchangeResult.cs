/// <summary>
/// Why an exchange with the server failed.
/// </summary>
public enum ExchangeResult
{
    /// <summary>The server could not be reached or gave no answer.</summary>
    ConnectError,
    /// <summary>The server answered with an error status and a message.</summary>
    ServerError
}
