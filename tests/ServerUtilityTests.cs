/*
 * Lays out a different page for each case through Program.LayOutPage, reruns ServerUtility's page
 * reading, and checks the values it sets. On-premise addresses get the organization appended to
 * the server URL, and online ones keep the server URL. A new record's id reads as Guid.Empty, and
 * a page without Xrm leaves the name and URL null.
 */
using System;
using System.Windows.Browser;
using EditableGridSettings.Configurations.Example;
using Xunit;

namespace EditableGridSettings.Configurations.Tests
{
    // ServerUtility reads the page once, in its static constructor: each test runs it again on its own page.
    public class ServerUtilityTests
    {
        private const string RecordId = "{11111111-2222-3333-4444-555555555555}";

        /// <summary>
        /// Clears the three static values first so that a value left by an earlier test cannot
        /// satisfy an assertion. It then invokes the type initializer by reflection, which runs the
        /// static constructor again against the current page.
        /// </summary>
        private static void ReadPage()
        {
            ServerUtility.OrganizationName = null;
            ServerUtility.ServiceUrl = null;
            ServerUtility.EntityId = Guid.Empty;
            typeof(ServerUtility).TypeInitializer.Invoke(null, null);
        }

        [Fact]
        public void OnPremisePageBuildsTheUrlFromTheAddressAndOrganization()
        {
            Program.LayOutPage("http://crmserver:5555/contoso/WebResources/page.html", "contoso", "http://crmserver:5555", RecordId);
            ReadPage();
            Assert.Equal("contoso", ServerUtility.OrganizationName);
            Assert.Equal("http://crmserver:5555/contoso", ServerUtility.ServiceUrl);
            Assert.Equal(new Guid(RecordId), ServerUtility.EntityId);
        }

        [Fact]
        public void OnlinePageTakesTheServerUrlOfTheContext()
        {
            Program.LayOutPage("https://contoso.crm.dynamics.com/WebResources/page.html", "contoso", "https://contoso.crm.dynamics.com", RecordId);
            ReadPage();
            Assert.Equal("https://contoso.crm.dynamics.com", ServerUtility.ServiceUrl);
            Assert.Equal(new Guid(RecordId), ServerUtility.EntityId);
        }

        [Fact]
        public void NewRecordHasAnEmptyId()
        {
            Program.LayOutPage("https://contoso.crm.dynamics.com/WebResources/page.html", "contoso", "https://contoso.crm.dynamics.com", "");
            ReadPage();
            Assert.Equal("contoso", ServerUtility.OrganizationName);
            Assert.Equal(Guid.Empty, ServerUtility.EntityId);
        }

        [Fact]
        public void PageWithoutXrmReadsNothing()
        {
            // HtmlPage.Window is static and shared, and every other test sets Xrm again through
            // LayOutPage before reading.
            HtmlPage.Window.SetProperty("Xrm", null);
            ReadPage();
            Assert.Null(ServerUtility.OrganizationName);
            Assert.Null(ServerUtility.ServiceUrl);
        }
    }
}
