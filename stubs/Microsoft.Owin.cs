// Stand-in for the Microsoft.Owin package (not served: it needs Owin): the request context that the OAuth server
// stand-in (Microsoft.Owin.Security.OAuth.cs) hands to its providers inside System.Web, and PathString.
using System;
using System.Collections.Generic;

namespace Microsoft.Owin
{
    public interface IOwinContext
    {
        IDictionary<string, object> Environment { get; }
        OwinResponse Response { get; }
        T Get<T>(string key);
        IOwinContext Set<T>(string key, T value);
    }

    public class OwinContext : IOwinContext
    {
        public IDictionary<string, object> Environment { get; } = new Dictionary<string, object>();
        public OwinResponse Response { get; } = new OwinResponse();
        public T Get<T>(string key) => Environment.TryGetValue(key, out var value) ? (T)value : default(T);
        public IOwinContext Set<T>(string key, T value) { Environment[key] = value; return this; }
    }

    /// <summary>Headers added here are copied to the HTTP response of the token endpoint.</summary>
    public class OwinResponse
    {
        public IDictionary<string, string[]> Headers { get; } = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
    }

    public struct PathString
    {
        public PathString(string value) { Value = value; }
        public string Value { get; }
    }
}
