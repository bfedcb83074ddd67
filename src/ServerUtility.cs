/*
 * Reads the hosting page's Xrm context once, in the static constructor, through the browser HTML
 * bridge. It fills the organization name, the service URL and the current record's Guid, in that
 * order. The order is required because the URL choice reads OrganizationName. Each lookup catches
 * its errors and falls back to an empty string or Guid.Empty. If the context object is missing,
 * all three keep their defaults, and the public setters let callers replace them later.
 */
using System;
using System.Windows;
using System.Windows.Browser;

namespace EditableGridSettings.Configurations
{
    public static class ServerUtility
    {
        //Property Fields
        private static string _serviceUrl;
        private static string _organizationName;
        private static Guid _entityId;
        //Properties
        public static string ServiceUrl { get { return _serviceUrl; } set { _serviceUrl = value; } }
        public static string OrganizationName { get { return _organizationName; } set { _organizationName = value; } }
        public static Guid EntityId { get { return _entityId; } set { _entityId = value; } }

        static ServerUtility()
        {
            // A null context skips initialization, leaving both strings null and EntityId set to
            // Guid.Empty.
            ScriptObject pageContext = GetContextObject();
            if (null != pageContext)
            {
                OrganizationName = GetOrganization(pageContext);
                ServiceUrl = GetServerUrl(pageContext);
                EntityId = GetID();
            }
        }

        /// <summary>
        /// Gets the OrganizationName
        /// </summary>
        /// <param name="scriptObject">ScriptObject to read organisationUniqueName property from</param>
        /// <returns>Organization Name as a string</returns>
        static string GetOrganization(ScriptObject scriptObject)
        {
            try
            {
                // The context's getOrgUniqueName is preferred. A window-level
                // organisationUniqueName function is called only when that returns null, and any
                // script error yields an empty string.
                var orgName = scriptObject.Invoke("getOrgUniqueName", new object[0]) != null ? (string)scriptObject.Invoke("getOrgUniqueName", new object[0]) : (string)HtmlPage.Window.Invoke("organisationUniqueName", new object[0]);
                return orgName;
            }
            catch
            {
                return string.Empty;
            }
        }

        static ScriptObject GetContextObject()
        {
            try
            {
                // A missing Xrm or Page object surfaces as an exception here. The catch turns it
                // into null, which makes the constructor skip all three lookups.
                var xrm = (ScriptObject)HtmlPage.Window.GetProperty("Xrm");
                var page = (ScriptObject)xrm.GetProperty("Page");
                var context = (ScriptObject)page.GetProperty("context");
                return context;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the CRM Server URL value from the provided pageContext
        /// </summary>
        /// <param name="pageContext">Page context to search for server url</param>
        /// <returns>String OrganizationServiceUrl</returns>
        static string GetServerUrl(ScriptObject pageContext)
        {
            return GetServerUrlFromContext(pageContext);
        }

        /// <summary>
        /// Gets the CRM Server URL value from the provided ScriptObject pageContext
        /// </summary>
        /// <param name="pageContext">ScriptObject to read getServerUrl method from</param>
        /// <returns>String OrganizationServiceUrl</returns>
        static string GetServerUrlFromContext(ScriptObject pageContext)
        {
            try
            {
                string orgServiceUrl = (string)pageContext.Invoke("getServerUrl", new object[0]);

                Uri DVUrl = HtmlPage.Document.DocumentUri;
                // When the page is addressed under the organization's own host name, or without
                // the name anywhere in it, the context's server URL is used. Otherwise the URL is
                // rebuilt from the current document's scheme, host and port, with the organization
                // name as the path.
                if (isIFDOROnline(OrganizationName))
                {
                    return orgServiceUrl;
                }
                else
                    return DVUrl.Scheme + "://" + DVUrl.Host + ":" + DVUrl.Port + "/" + OrganizationName;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the entity's Record Guid
        /// </summary>
        /// <returns>Entity record Guid</returns>
        static Guid GetID()
        {
            try
            {
                ScriptObject xrm = (ScriptObject)HtmlPage.Window.GetProperty("Xrm");
                ScriptObject page = (ScriptObject)xrm.GetProperty("Page");
                // These checks carry specific messages, but the catch below discards them and
                // returns Guid.Empty.
                if (null == page)
                {
                    throw new InvalidOperationException("Property \"Xrm.Page\" is null");
                }
                ScriptObject data = (ScriptObject)page.GetProperty("data");
                if (null == data)
                {
                    throw new InvalidOperationException("Property \"Xrm.Page.data\" is null");
                }
                ScriptObject entity = (ScriptObject)data.GetProperty("entity");
                if (null == entity)
                {
                    throw new InvalidOperationException("Property \"Xrm.Page.data.entity\" is null");
                }
                // A null or empty id yields Guid.Empty. A non-empty id that is not a valid Guid
                // throws, which also ends in Guid.Empty.
                string entityId = (string)entity.Invoke("getId", new object[0]);
                if (!string.IsNullOrEmpty(entityId))
                    return new Guid(entityId);
                return Guid.Empty;
            }
            catch { return Guid.Empty; }
        }

        /// <summary>
        /// Decides from the document URI alone. If the organization name is the first host label,
        /// the result is true; if the name appears only elsewhere, such as in the path, the result
        /// is false; if the name appears nowhere in the URI, the result is true.
        /// </summary>
        static bool isIFDOROnline(string strOrgname)
        {
            Uri DVUrl = HtmlPage.Document.DocumentUri;

            if (DVUrl.Host.IndexOf(strOrgname) >= 0)
            {
                int iOrgIndex = DVUrl.AbsoluteUri.IndexOf(strOrgname);
                if (iOrgIndex == -1)
                    return false;
                int iFirstDot = DVUrl.Host.IndexOf('.');
                // The first host label is compared case-insensitively with the organization name.
                // A name that merely appears later in the host falls through to the check below.
                if (iFirstDot > 0 && DVUrl.Host.Substring(0, iFirstDot).ToLower() == strOrgname.ToLower()) // incase if case mismatches
                    return true;

            }
            if (DVUrl.AbsoluteUri.IndexOf(strOrgname) == -1)
                return true;
            else return false; // OnPremise
        }

    }


}
