/*
 * Searches an agent's customer records in one of four sections, each backed by its own stored
 * procedure and its own result grid. The section drop-down is filled on first load, and picking a
 * section refills the sub-category drop-down. The submit button checks the inputs, calls the
 * procedure for the chosen section with the search text under the parameter named by the radio
 * choice, and shows only that section's grid. Row commands in the grids open the matching detail
 * page, either by redirect or in a new window. The agent name is taken from the session on first
 * load and read from ViewState afterwards.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Security.Cryptography;
using System.Web.SessionState;
using System.Web.Configuration;
namespace QuabeTo.TelteVio
{
    public class SearchServices : System.Web.UI.Page
    {
        /// <summary>
        /// Shared by btnSubmit_Click, which opens and closes it itself, and by the clsFill calls,
        /// which receive only its connection string.
        /// </summary>
        private SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["myConnectionString"].ToString());
        public string agent;
        clsFill objfill;

        protected System.Web.UI.WebControls.TextBox txtSearchh;
        protected System.Web.UI.WebControls.DropDownList ddlSections;
        protected System.Web.UI.WebControls.DropDownList ddlSubCategory;
        protected System.Web.UI.WebControls.Button btnSubmit;
        protected System.Web.UI.WebControls.RadioButtonList rdlCheck;
        protected System.Web.UI.WebControls.Label lblMessage;
        protected System.Web.UI.WebControls.GridView GVSearch;
        protected System.Web.UI.WebControls.GridView gvUsed;
        protected System.Web.UI.WebControls.GridView gvVTC;
        protected System.Web.UI.WebControls.GridView gvDealership;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Runs before the session check, so the section list is filled even on a request
                // that is about to be redirected to login.
                FillAGEntity();
                if (!string.IsNullOrEmpty(Session["AgentName"] as string))
                {
                    // btnSubmit_Click reads the agent name from ViewState on postbacks, so this
                    // copy must exist before any search.
                    this.ViewState["AgentName"] = Session["AgentName"] as string;
                }
                else
                {
                    Response.Redirect("~/Login.aspx");
                }
            }
        }
        /// <summary>
        /// Fills ddlSections through clsFill.FillSubCampaign, passing the connection string and the
        /// value 1; the table is then bound by its SubCampaign and ID columns, so the call must
        /// supply both. A "Select" item with value "0" is put first, so a fresh list starts on that
        /// placeholder.
        /// </summary>
        public void FillAGEntity()
        {
            objfill = new clsFill();
            DataTable dtbl = new DataTable();
            string strConn = this.conn.ConnectionString;
            objfill.FillSubCampaign(dtbl, strConn, 1);
            ddlSections.DataSource = dtbl;
            ddlSections.DataTextField = "SubCampaign";
            ddlSections.DataValueField = "ID";
            ddlSections.DataBind();
            ddlSections.Items.Insert(0, new ListItem("Select", "0"));
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (rdlCheck.SelectedValue == "")
            {
                lblMessage.Text = "Please check radio buttons";
                return;
            }
            else
            {
                lblMessage.Text = "";
                if (txtSearchh.Text == "")
                {
                    lblMessage.Text = "Please enter search detail";
                    return;
                }
                else
                {
                    lblMessage.Text = "";
                    // "Select" is the placeholder that FillServices inserts at index 0, so it is
                    // compared by its text.
                    if (ddlSubCategory.SelectedItem.Text == "Select")
                    {
                        lblMessage.Text = "Please select Sub Category";
                        return;
                    }
                    else
                    {
                        lblMessage.Text = "";
                        // Opened here because the commands run inside the branches below; Fill
                        // leaves an already open connection open, so the conn.Close after the
                        // branches is what closes it.
                        if (conn.State == ConnectionState.Closed)
                        {
                            conn.Open();
                        }
                        // Branches compare the display text of the chosen section, so renaming a
                        // section in the data changes which branch, if any, runs.
                        if (ddlSections.SelectedItem.Text == "AG Car Service")
                        {
                            using (SqlCommand cmddisp = new SqlCommand("sp_AGServiceSearch", conn))
                            {
                                cmddisp.CommandType = CommandType.StoredProcedure;
                                // Only the parameter for the chosen search kind is added; the
                                // procedure is called without the other two. Because the search
                                // text was checked as non-empty above, the parameter added here
                                // gets the typed text.
                                if (rdlCheck.SelectedValue == "CustomerName")
                                {
                                    if (!string.IsNullOrEmpty(txtSearchh.Text))
                                    {
                                        cmddisp.Parameters.Add("@CustomerName", SqlDbType.VarChar).Value = txtSearchh.Text;
                                    }
                                    else
                                    {
                                        cmddisp.Parameters.Add("@CustomerName", SqlDbType.VarChar).Value = "";
                                    }
                                }
                                if (rdlCheck.SelectedValue == "PhoneNumber")
                                {
                                    if (!string.IsNullOrEmpty(txtSearchh.Text))
                                    {
                                        cmddisp.Parameters.Add("@Mobile", SqlDbType.VarChar).Value = txtSearchh.Text;
                                    }
                                    else
                                    {
                                        cmddisp.Parameters.Add("@Mobile", SqlDbType.VarChar).Value = "";
                                    }
                                }
                                // AG Car Service is the only section where PlateNumber is matched,
                                // and the typed text goes into @WorkOrder.
                                if (rdlCheck.SelectedValue == "PlateNumber")
                                {
                                    if (!string.IsNullOrEmpty(txtSearchh.Text))
                                    {
                                        cmddisp.Parameters.Add("@WorkOrder", SqlDbType.VarChar).Value = txtSearchh.Text;
                                    }
                                    else
                                    {
                                        cmddisp.Parameters.Add("@WorkOrder", SqlDbType.VarChar).Value = "";
                                    }
                                }
                                // No sub-category parameter is sent for this section, even though
                                // a sub-category must still be picked to reach this point.
                                cmddisp.Parameters.Add("@AgentName", SqlDbType.VarChar).Value = this.ViewState["AgentName"].ToString();
                                SqlDataAdapter da = new SqlDataAdapter(cmddisp);
                                DataTable dt = new DataTable();
                                da.Fill(dt);
                                // Exactly one of the four result grids is shown after a search:
                                // the one for the section just searched.
                                gvUsed.Visible = false;
                                gvDealership.Visible = false;
                                GVSearch.Visible = true;
                                gvVTC.Visible = false;
                                GVSearch.DataSource = dt;
                                GVSearch.DataBind();
                            }

                        }
                        else if (ddlSections.SelectedItem.Text == "AG Used Car")
                        {
                            using (SqlCommand cmddisp = new SqlCommand("sp_AGUsedCarSearch", conn))
                            {
                                cmddisp.CommandType = CommandType.StoredProcedure;
                                // Here PlateNumber has no branch, so that choice sends only @Type
                                // and @AgentName.
                                if (rdlCheck.SelectedValue == "CustomerName")
                                {
                                    if (!string.IsNullOrEmpty(txtSearchh.Text))
                                    {
                                        cmddisp.Parameters.Add("@CustomerName", SqlDbType.VarChar).Value = txtSearchh.Text;
                                    }
                                    else
                                    {
                                        cmddisp.Parameters.Add("@CustomerName", SqlDbType.VarChar).Value = "";
                                    }
                                }
                                if (rdlCheck.SelectedValue == "PhoneNumber")
                                {
                                    if (!string.IsNullOrEmpty(txtSearchh.Text))
                                    {
                                        cmddisp.Parameters.Add("@Mobile", SqlDbType.VarChar).Value = txtSearchh.Text;
                                    }
                                    else
                                    {
                                        cmddisp.Parameters.Add("@Mobile", SqlDbType.VarChar).Value = "";
                                    }
                                }
                                // The test is on the search text, which is already known to be
                                // non-empty, so @Type always gets the sub-category text here.
                                if (!string.IsNullOrEmpty(txtSearchh.Text))
                                {
                                    cmddisp.Parameters.Add("@Type", SqlDbType.VarChar).Value = ddlSubCategory.SelectedItem.Text;
                                }
                                else
                                {
                                    cmddisp.Parameters.Add("@Type", SqlDbType.VarChar).Value = "";
                                }
                                cmddisp.Parameters.Add("@AgentName", SqlDbType.VarChar).Value = this.ViewState["AgentName"].ToString();
                                SqlDataAdapter da = new SqlDataAdapter(cmddisp);
                                DataTable dt = new DataTable();
                                da.Fill(dt);
                                gvUsed.Visible = true;
                                gvDealership.Visible = false;
                                GVSearch.Visible = false;
                                gvVTC.Visible = false;
                                gvUsed.DataSource = dt;
                                gvUsed.DataBind();
                            }

                        }
                        else if (ddlSections.SelectedItem.Text == "Vehicle Testing Center")
                        {
                            using (SqlCommand cmddisp = new SqlCommand("sp_AGVTCSearch", conn))
                            {
                                cmddisp.CommandType = CommandType.StoredProcedure;
                                // Parameters are built as in the AG Used Car branch; only the
                                // procedure and the grid differ.
                                if (rdlCheck.SelectedValue == "CustomerName")
                                {
                                    if (!string.IsNullOrEmpty(txtSearchh.Text))
                                    {
                                        cmddisp.Parameters.Add("@CustomerName", SqlDbType.VarChar).Value = txtSearchh.Text;
                                    }
                                    else
                                    {
                                        cmddisp.Parameters.Add("@CustomerName", SqlDbType.VarChar).Value = "";
                                    }
                                }
                                if (rdlCheck.SelectedValue == "PhoneNumber")
                                {
                                    if (!string.IsNullOrEmpty(txtSearchh.Text))
                                    {
                                        cmddisp.Parameters.Add("@Mobile", SqlDbType.VarChar).Value = txtSearchh.Text;
                                    }
                                    else
                                    {
                                        cmddisp.Parameters.Add("@Mobile", SqlDbType.VarChar).Value = "";
                                    }
                                }
                                if (!string.IsNullOrEmpty(txtSearchh.Text))
                                {
                                    cmddisp.Parameters.Add("@Type", SqlDbType.VarChar).Value = ddlSubCategory.SelectedItem.Text;
                                }
                                else
                                {
                                    cmddisp.Parameters.Add("@Type", SqlDbType.VarChar).Value = "";
                                }
                                cmddisp.Parameters.Add("@AgentName", SqlDbType.VarChar).Value = this.ViewState["AgentName"].ToString();
                                SqlDataAdapter da = new SqlDataAdapter(cmddisp);
                                DataTable dt = new DataTable();
                                da.Fill(dt);
                                gvUsed.Visible = false;
                                gvDealership.Visible = false;
                                GVSearch.Visible = false;
                                gvVTC.Visible = true;
                                gvVTC.DataSource = dt;
                                gvVTC.DataBind();
                            }

                        }
                        else if (ddlSections.SelectedItem.Text == "AG Auto Dealership")
                        {
                            using (SqlCommand cmddisp = new SqlCommand("sp_AG_DealershipSearch", conn))
                            {
                                cmddisp.CommandType = CommandType.StoredProcedure;
                                if (rdlCheck.SelectedValue == "CustomerName")
                                {
                                    if (!string.IsNullOrEmpty(txtSearchh.Text))
                                    {
                                        cmddisp.Parameters.Add("@CustomerName", SqlDbType.VarChar).Value = txtSearchh.Text;
                                    }
                                    else
                                    {
                                        cmddisp.Parameters.Add("@CustomerName", SqlDbType.VarChar).Value = "";
                                    }
                                }
                                if (rdlCheck.SelectedValue == "PhoneNumber")
                                {
                                    if (!string.IsNullOrEmpty(txtSearchh.Text))
                                    {
                                        cmddisp.Parameters.Add("@Mobile", SqlDbType.VarChar).Value = txtSearchh.Text;
                                    }
                                    else
                                    {
                                        cmddisp.Parameters.Add("@Mobile", SqlDbType.VarChar).Value = "";
                                    }
                                }
                                // The test is on the section text, which is "AG Auto Dealership"
                                // in this branch, so @Entity always gets the sub-category text.
                                if (!string.IsNullOrEmpty(ddlSections.SelectedItem.Text))
                                {
                                    cmddisp.Parameters.Add("@Entity", SqlDbType.VarChar).Value = ddlSubCategory.SelectedItem.Text;
                                }
                                else
                                {
                                    cmddisp.Parameters.Add("@Entity", SqlDbType.VarChar).Value = "";
                                }
                                cmddisp.Parameters.Add("@AgentName", SqlDbType.VarChar).Value = this.ViewState["AgentName"].ToString();
                                SqlDataAdapter da = new SqlDataAdapter(cmddisp);
                                DataTable dt = new DataTable();
                                da.Fill(dt);
                                gvUsed.Visible = false;
                                gvDealership.Visible = true;
                                GVSearch.Visible = false;
                                gvVTC.Visible = false;
                                gvDealership.DataSource = dt;
                                gvDealership.DataBind();
                            }

                        }
                        // Reached after any of the four branches or none, closing the connection
                        // opened above.
                        conn.Close();
                    }
                }
            }
        }


        /// <summary>
        /// Redirects to AGServices.aspx for the clicked record. The section text is wrapped in
        /// single quotes that become part of the CallSource value, so AG Car Service arrives as 'AG
        /// Car Service' with the quotes.
        /// </summary>
        protected void GVSearch_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "srno")
            {
                string lstUrl = Convert.ToString(Request.UrlReferrer);

                //Find Clicked Linkbutton
                LinkButton lb = (LinkButton)e.CommandSource;
                //Find CommsndArgument from LinBbutton
                string srnumber = lb.CommandArgument;
                Response.Redirect("AGServices.aspx?srno=" + srnumber+ "&CallSource='"+ddlSections.SelectedItem.Text+"'");
            }

        }
        /// <summary>
        /// Refills ddlSubCategory for the chosen section, passing the section's ID value to
        /// clsFill.FillServices. The Services column serves as both text and value, and a "Select"
        /// item is put first for btnSubmit_Click to detect. When the placeholder section is chosen,
        /// its value "0" is passed as 0.
        /// </summary>
        public void FillServices()
        {
            objfill = new clsFill();
            DataTable dtbl = new DataTable();
            string strConn = this.conn.ConnectionString;
            objfill.FillServices(dtbl, strConn,Convert.ToInt32(ddlSections.SelectedValue));
            ddlSubCategory.DataSource = dtbl;
            ddlSubCategory.DataTextField = "Services";
            ddlSubCategory.DataValueField = "Services";
            ddlSubCategory.DataBind();
            ddlSubCategory.Items.Insert(0, "Select");

        }
        /// <summary>
        /// Each change of section rebuilds the sub-category list, which drops the previous
        /// sub-category choice.
        /// </summary>
        protected void ddlSections_SelectedIndexChanged(object sender, EventArgs e)
        {
            FillServices();
        }


        /// <summary>
        /// Opens AG_BuyingCars.aspx for the clicked used-car record in a new window by writing a
        /// script into the response, with CallSource set to AG Used Car.
        /// </summary>
        protected void gvUsed_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "srno")
            {
                string lstUrl = Convert.ToString(Request.UrlReferrer);

                //Find Clicked Linkbutton
                LinkButton lb = (LinkButton)e.CommandSource;
                //Find CommsndArgument from LinBbutton
                string srnumber = lb.CommandArgument;
                //Open Edit Form in another browser window
                Response.Write("<script>window.open('AG_BuyingCars.aspx?srno=" + srnumber + "&CallSource=AG Used Car','_blank');</script>");
            }
        }

        /// <summary>
        /// Same pattern as gvUsed_RowCommand but opens AG_VehicleTesting.aspx; the CallSource
        /// passed is also AG Used Car.
        /// </summary>
        protected void gvVTC_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "srno")
            {
                string lstUrl = Convert.ToString(Request.UrlReferrer);

                //Find Clicked Linkbutton
                LinkButton lb = (LinkButton)e.CommandSource;
                //Find CommsndArgument from LinBbutton
                string srnumber = lb.CommandArgument;
                //Open Edit Form in another browser window
                Response.Write("<script>window.open('AG_VehicleTesting.aspx?srno=" + srnumber + "&CallSource=AG Used Car','_blank');</script>");
            }
        }

        /// <summary>
        /// Same pattern again, opening AG_Dealership.aspx, and CallSource is again AG Used Car.
        /// </summary>
        protected void gvDealership_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "srno")
            {
                string lstUrl = Convert.ToString(Request.UrlReferrer);

                //Find Clicked Linkbutton
                LinkButton lb = (LinkButton)e.CommandSource;
                //Find CommsndArgument from LinBbutton
                string srnumber = lb.CommandArgument;
                //Open Edit Form in another browser window
                Response.Write("<script>window.open('AG_Dealership.aspx?srno=" + srnumber + "&CallSource=AG Used Car','_blank');</script>");
            }
        }
    }
}
