namespace IXLEDEX.Common
{
    /// <summary>
    /// The HTTP method of a RestAPIRestClient request; its name is sent as the method.
    /// </summary>
    public enum HttpVerb
    {
        GET,
        POST
    }
}
