using System.Text;

/// <summary>
/// The server's answer to a RequestHelper request: HTTP status and body.
/// </summary>
public class ServerResponse
{
    public int status;

    public byte[] bytes;

    /// <summary>
    /// The server's clock when it answered (UTC ticks of the HTTP Date header; 0 without one), and the local
    /// clock (DateTime.UtcNow.Ticks) when the answer arrived.
    /// </summary>
    public long serverTicks;

    public long localTicks;

    public ServerResponse(int status, byte[] bytes)
    {
        this.status = status;
        this.bytes = bytes;
    }

    /// <summary>
    /// The body as UTF-8 text.
    /// </summary>
    public string Text
    {
        get { return Encoding.UTF8.GetString(bytes); }
    }

    /// <summary>
    /// Makes the answer's clock the game's time of the server: UIDataManager's serverTicks and localTicks, from
    /// which the game reads the server's time now (DateTime.UtcNow.Ticks - localTicks + serverTicks).
    /// </summary>
    public void SetServerTime()
    {
        if (serverTicks != 0)
        {
            UIDataManager.Instance.serverTicks = serverTicks;
            UIDataManager.Instance.localTicks = localTicks;
        }
    }
}
