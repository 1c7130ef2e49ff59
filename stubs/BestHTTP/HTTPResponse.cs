// Stand-in for BestHTTP's HTTPResponse: the body as text and the headers.
using System.Collections.Generic;

namespace BestHTTP
{
    public class HTTPResponse
    {
        public string DataAsText { get; internal set; }
        public Dictionary<string, List<string>> Headers { get; } = new Dictionary<string, List<string>>();
    }
}
