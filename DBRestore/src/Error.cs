namespace DBRestore
{
    /// <summary>
    /// The error part of a failed API reply.
    /// </summary>
    public class Error
    {
        public string code { get; set; }
        public string message { get; set; }
        public string target { get; set; }
        public object detail { get; set; }
        public InnerError innerError { get; set; }
    }
}
