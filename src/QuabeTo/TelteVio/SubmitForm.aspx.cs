/*
 * Code-behind with an empty load handler, so the page's output comes from its markup alone.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Web.SessionState;
using System.Web.Configuration;

namespace QuabeTo.TelteVio
{
    public class SubmitForm : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
