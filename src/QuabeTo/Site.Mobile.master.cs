/*
 * Mobile master page code-behind with an empty load handler.
 */
using System;

namespace QuabeTo
{
    public partial class Site_Mobile : System.Web.UI.MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
