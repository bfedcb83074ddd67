// Stand-in for Silverlight's System.Windows.Browser, the HTML bridge to the hosting page, which no registry serves.
// The host's side (the example and the tests) lays out the page with SetProperty; functions are Func<object[], object>.
using System.Collections.Generic;

namespace System.Windows.Browser
{
    public class ScriptObject
    {
        private readonly Dictionary<string, object> _properties = new Dictionary<string, object>(StringComparer.Ordinal);

        public object GetProperty(string name)
        {
            object value;
            return _properties.TryGetValue(name, out value) ? value : null;
        }

        public void SetProperty(string name, object value)
        {
            _properties[name] = value;
        }

        public object Invoke(string name, params object[] args)
        {
            var function = GetProperty(name) as Func<object[], object>;
            if (function == null)
                throw new InvalidOperationException("The page has no function \"" + name + "\"");
            return function(args);
        }
    }

    public class HtmlWindow : ScriptObject
    {
    }

    public class HtmlDocument : ScriptObject
    {
        public Uri DocumentUri { get; set; }
    }

    public static class HtmlPage
    {
        public static HtmlWindow Window { get; } = new HtmlWindow();
        public static HtmlDocument Document { get; } = new HtmlDocument();
    }
}
