/*
 * Sets up the nested script objects that a CRM form page exposes under window.Xrm and sets the
 * page address. It then prints the three values ServerUtility takes from that page.
 */
using System;
using System.Windows.Browser;

namespace EditableGridSettings.Configurations.Example
{
    // The hosting CRM form's part: lays out window.Xrm.Page on the browser stand-in, then prints what ServerUtility reads.
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Exactly four arguments are required; any other count prints the usage line and exits
            // with code 2 before the page is touched.
            if (args.Length != 4)
            {
                Console.Error.WriteLine("usage: ADDRESS ORG SERVER_URL RECORD_ID");
                return 2;
            }
            // The page must be laid out before the first ServerUtility access below, because that
            // access runs its static constructor, which reads the page only once.
            LayOutPage(args[0], args[1], args[2], args[3]);
            Console.WriteLine(ServerUtility.OrganizationName);
            Console.WriteLine(ServerUtility.ServiceUrl);
            Console.WriteLine(ServerUtility.EntityId);
            return 0;
        }

        public static void LayOutPage(string address, string organizationName, string serverUrl, string recordId)
        {
            var context = new ScriptObject();
            // Each page function ignores its argument array and returns the string captured here.
            context.SetProperty("getOrgUniqueName", new Func<object[], object>(a => organizationName));
            context.SetProperty("getServerUrl", new Func<object[], object>(a => serverUrl));
            var entity = new ScriptObject();
            entity.SetProperty("getId", new Func<object[], object>(a => recordId));
            var data = new ScriptObject();
            data.SetProperty("entity", entity);
            var page = new ScriptObject();
            page.SetProperty("context", context);
            page.SetProperty("data", data);
            var xrm = new ScriptObject();
            xrm.SetProperty("Page", page);
            HtmlPage.Window.SetProperty("Xrm", xrm);
            HtmlPage.Document.DocumentUri = new Uri(address);
        }
    }
}
