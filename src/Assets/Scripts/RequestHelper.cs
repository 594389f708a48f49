using System;
using System.Net.Http;
using System.Threading.Tasks;

/// <summary>
/// One HTTP request to the game server. Send starts it on a worker thread; a coroutine
/// waits for isDone and then reads response, which stays null when the server could not be reached.
/// </summary>
public class RequestHelper
{
    private static readonly HttpClient client = new HttpClient();

    private readonly RequestType type;
    private readonly string url;
    private readonly byte[] body;
    private volatile bool done;

    public ServerResponse response { get; private set; }

    public bool isDone
    {
        get { return done; }
    }

    private RequestHelper(RequestType type, string url, byte[] body)
    {
        this.type = type;
        this.url = url;
        this.body = body;
    }

    /// <summary>
    /// A request for server + "/" + path (path may carry a query), with the body a POST sends.
    /// </summary>
    public static RequestHelper NewRequest(RequestType type, string server, string path, byte[] body = null)
    {
        return new RequestHelper(type, server.TrimEnd('/') + "/" + path.TrimStart('/'), body);
    }

    public void Send()
    {
        Task.Run(Run);
    }

    private async Task Run()
    {
        try
        {
            HttpRequestMessage message = new HttpRequestMessage(type == RequestType.POST ? HttpMethod.Post : HttpMethod.Get, url);
            if (type == RequestType.POST)
            {
                message.Content = new ByteArrayContent(body ?? new byte[0]);
            }
            using (HttpResponseMessage answer = await client.SendAsync(message))
            {
                long arrived = DateTime.UtcNow.Ticks;
                ServerResponse read = new ServerResponse((int)answer.StatusCode, await answer.Content.ReadAsByteArrayAsync());
                if (answer.Headers.Date.HasValue)
                {
                    read.serverTicks = answer.Headers.Date.Value.UtcTicks;
                    read.localTicks = arrived;
                }
                response = read;
            }
        }
        catch (Exception)
        {
            response = null;
        }
        done = true;
    }
}
