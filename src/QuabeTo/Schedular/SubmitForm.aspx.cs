/*
 * Serves the SubmitForm page with an empty load handler, so every request renders only the page's
 * markup.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace QuabeTo.Schedular
{
    public partial class SubmitForm : Page 
    {
        protected void Page_Load(object sender, EventArgs e)
        {
                               
        }

       
    }
   
}
