/*
 * Page code-behind with an empty load handler; no server logic.
 */
using System;

namespace QuabeTo
{
    public partial class SyncTest : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
