/// <summary>
/// HTTP method of a RequestHelper request.
/// </summary>
public enum RequestType
{
    GET,
    POST
}
