/*
 * Captures a call record. On first load the page fills the campaign list and pre-fills the
 * account, mobile, skill and agent fields. Three cascading drop-downs then narrow the choice from
 * campaign to sub-campaign to call type, and each level is reloaded through clsFill from the ID
 * selected above it. Choosing a call type is what saves the record: once none of the three lists
 * is on its "Select" placeholder, the handler runs the sp_CallData_InsertData procedure with the
 * text fields and the selected item texts. Validation messages and errors share one modal popup
 * label.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using OfficeOpenXml;


namespace QuabeTo
{
    public partial class CRMList : System.Web.UI.Page
    {
        /// <summary>
        /// Each Fill method replaces this with a new clsFill, so no state carries over from one
        /// list load to the next.
        /// </summary>
        clsFill objfill;
        /// <summary>
        /// The page instance builds this connection from myConnectionString, and it starts closed.
        /// Only the call-type handler opens it; clsFill receives just its connection string and
        /// manages its own connections.
        /// </summary>
        SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["myConnectionString"].ToString());
        protected void Page_Load(object sender, EventArgs e)
        {
            // This block runs only on the first request, so postbacks from the drop-downs neither
            // rebind the campaign list nor overwrite the values posted back in the text boxes.
            if (!IsPostBack)
            {
                FillCampaign();
                if ((Request.QueryString["Contact"] != null && !string.IsNullOrEmpty(Request.QueryString["Contact"])))
                {
                    // A non-empty Contact parameter switches these three fields to fixed literal
                    // values. The Contact value itself is not read.
                    txtAccountCode.Text = "IN01222221234";
                    txtMobile.Text = "050000000";
                    txtSkill.Text = "AG";
                }
                // A non-empty AgentName in the query string wins over the session value. In that
                // case the other fields keep whatever the Contact check above set.
                if ((Request.QueryString["AgentName"] != null && !string.IsNullOrEmpty(Request.QueryString["AgentName"])))
                {
                    txtAgent.Text = Request.QueryString["AgentName"];
                }
                else
                {
                    // The `as string` cast turns a missing or non-string session entry into null,
                    // so this check covers both cases. This path also sets the fixed field values,
                    // even when no Contact parameter was given.
                    if (!string.IsNullOrEmpty(Session["AgentName"] as string))
                    {
                        txtAgent.Text = Session["AgentName"].ToString();
                        txtAccountCode.Text = "IN01222221234";
                        txtMobile.Text = "050000000";
                        txtSkill.Text = "AG";
                    }
                }
            }
        }
        /// <summary>
        /// DataBind replaces the list items with the table rows. The placeholder is inserted after
        /// binding, so index 0 is always "Select" with value "0", which is the index the call-type
        /// handler checks.
        /// </summary>
        public void FillCampaign()
        {
            objfill = new clsFill();
            DataTable dt = new DataTable();
            string _conStr = conn.ConnectionString;
            objfill.FillCampaign(dt, _conStr);

            ddlCampaign.DataSource = dt;
            ddlCampaign.DataTextField = "Campaign";
            ddlCampaign.DataValueField = "ID";
            ddlCampaign.DataBind();
            ddlCampaign.Items.Insert(0, new ListItem("Select", "0"));
        }
        public void FillSubCampaign()
        {
            objfill = new clsFill();
            DataTable dt = new DataTable();
            string _conStr = conn.ConnectionString;
            // When the "Select" placeholder is chosen, its value "0" converts to campaign ID 0.
            // Picking a campaign whose ID is 3 loads the sub-campaigns with Camp_ID 3.
            objfill.FillSubCampaign(dt, _conStr, Convert.ToInt32(ddlCampaign.SelectedValue));

            ddlSubCamp.DataSource = dt;
            ddlSubCamp.DataTextField = "SubCampaign";
            ddlSubCamp.DataValueField = "ID";
            ddlSubCamp.DataBind();
            ddlSubCamp.Items.Insert(0, new ListItem("Select", "0"));
        }
        public void FillServices()
        {
            objfill = new clsFill();
            DataTable dt = new DataTable();
            string _conStr = conn.ConnectionString;
            // The services for the chosen sub-campaign are what feed the call-type list.
            objfill.FillServices(dt, _conStr, Convert.ToInt32(ddlSubCamp.SelectedValue));

            ddlCallType.DataSource = dt;
            ddlCallType.DataTextField = "Services";
            ddlCallType.DataValueField = "ID";
            ddlCallType.DataBind();
            ddlCallType.Items.Insert(0, new ListItem("Select", "0"));
        }
        protected void ddlCampaign_SelectedIndexChanged(object sender, EventArgs e)
        {
            FillSubCampaign();
        }

        protected void ddlSubCamp_SelectedIndexChanged(object sender, EventArgs e)
        {
            FillServices();
        }

        /// <summary>
        /// The record is saved when the call-type selection changes, not from a button. The three
        /// checks run in list order, so the popup names the first list still on its placeholder.
        /// </summary>
        protected void ddlCallType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ddlCampaign.SelectedIndex == 0)
            {
                mpPopup.Show();
                lblMP.Text = "Please select Campaign";
                ddlCampaign.Focus();
                return;
            }
            else if (ddlSubCamp.SelectedIndex == 0)
            {
                mpPopup.Show();
                lblMP.Text = "Please select SubCampaign";
                ddlSubCamp.Focus();
                return;
            }
            else if (ddlCallType.SelectedIndex == 0)
            {
                mpPopup.Show();
                lblMP.Text = "Please select CallType";
                ddlCallType.Focus();
                return;
            }
            else
            {
                // The connection is opened before the try block, so the catch below handles only
                // failures from building or executing the command.
                if (conn != null && conn.State == ConnectionState.Closed)
                {
                    conn.Open();
                }
                try
                {
                    using (SqlCommand cmd = new SqlCommand("sp_CallData_InsertData", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.Add("@AccountCode", SqlDbType.VarChar).Value = txtAccountCode.Text;
                        cmd.Parameters.Add("@Contact", SqlDbType.VarChar).Value = txtMobile.Text;
                        cmd.Parameters.Add("@Skill", SqlDbType.VarChar).Value = txtSkill.Text;
                        // Campaign and sub-campaign are sent as their display texts, not their ID
                        // values.
                        cmd.Parameters.Add("@Campaign", SqlDbType.VarChar).Value = ddlCampaign.SelectedItem.Text;
                        cmd.Parameters.Add("@SubCampaign", SqlDbType.VarChar).Value = ddlSubCamp.SelectedItem.Text;
                        // A bound service whose text is empty is sent as SQL NULL rather than as
                        // an empty string.
                        if (!string.IsNullOrEmpty(ddlCallType.SelectedItem.Text))
                        {
                            cmd.Parameters.Add("@CallType", SqlDbType.VarChar).Value = ddlCallType.SelectedItem.Text;
                        }
                        else
                        {
                            cmd.Parameters.Add("@CallType", SqlDbType.VarChar).Value = DBNull.Value;

                        }
                        cmd.Parameters.Add("@AgentName", SqlDbType.VarChar).Value = txtAgent.Text;
                        cmd.Parameters.Add("@SrNo", SqlDbType.VarChar).Value = "";

                        cmd.Connection = conn;
                        cmd.ExecuteNonQuery();
                        // The connection is closed on success here and on failure in the catch, so
                        // neither path leaves it open.
                        conn.Close();
                    }
                }
                catch (Exception ex)
                {
                    conn.Close();
                    // The raw exception message is shown to the user inside the same popup used
                    // for validation messages.
                    lblMP.Text = "Error. " + ex.Message;
                    mpPopup.Show();
                }
            }
        }
    }
}
