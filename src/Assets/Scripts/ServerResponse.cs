using System.Text;

/// <summary>
/// The server's answer to a RequestHelper request: HTTP status and body.
/// </summary>
public class ServerResponse
{
    public int status;

    public byte[] bytes;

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
}
