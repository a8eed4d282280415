/*
 * Searches appointments by plate, phone number or VIN. The radio list picks which parameter of
 * sp_AppointmentSearch receives the search text, and the returned rows are bound to the grid. On
 * first load the session's agent name is copied into ViewState so it survives postbacks. It is
 * then passed on, with the appointment number and the referring page, when a grid row's link
 * redirects to E_Appointment.aspx.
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
using Microsoft.AspNet.FriendlyUrls.Resolvers;
using System.Data.SqlClient;
using System.Data.OleDb;
using OfficeOpenXml;

namespace TelteVio.Complaint
{
    public partial class Search : System.Web.UI.Page
    {
        /// <summary>
        /// The connection is per page instance; the submit handler opens it and closes it after
        /// each search.
        /// </summary>
        SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["myConnectionString"].ToString());
        public string agent;

        protected void Page_Load(object sender, EventArgs e)
        {
            // ViewState is set only on the first request and then round-trips with every postback.
            if (!IsPostBack)
            {
                // Both query values must be non-empty to take this branch, yet both branches store
                // the session value, not the query-string AgentName. With no session entry this
                // branch stores null, and the redirect later sends an empty Agent.
                if (!string.IsNullOrEmpty(Request.QueryString["AgentName"])
                    && !string.IsNullOrEmpty(Request.QueryString["Contact"]))
                {
                    this.ViewState["AgentName"] = Session["AgentName"] as string;
                }
                else
                {
                    if (!string.IsNullOrEmpty(Session["AgentName"] as string))
                    {
                        this.ViewState["AgentName"] = Session["AgentName"] as string;
                    }
                }
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // An empty SelectedValue means no radio button has been chosen.
            if (rdlCheck.SelectedValue == "")
            {
                lblMessage.Text = "Please check radio buttons";
            }
            else
            {
                lblMessage.Text = "";
                // Only an exactly empty string is rejected here, so a search text made only of
                // spaces still reaches the procedure.
                if (txtSearchh.Text == "")
                {
                    lblMessage.Text = "Please enter search detail";
                }
                else
                {
                    lblMessage.Text = "";

                    // SqlDataAdapter.Fill leaves an already-open connection open, so the
                    // connection is closed explicitly after the fill below.
                    if (conn.State == ConnectionState.Closed)
                    {
                        conn.Open();
                    }

                    using (SqlCommand cmd = new SqlCommand("sp_AppointmentSearch", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;

                        // Set parameter values based on the selected radio button
                        if (rdlCheck.SelectedValue == "Plate")
                        {
                            if (!string.IsNullOrEmpty(txtSearchh.Text))
                            {
                                cmd.Parameters.Add("@Plate", SqlDbType.VarChar).Value = txtSearchh.Text;
                            }
                            else
                            {
                                cmd.Parameters.Add("@Plate", SqlDbType.VarChar).Value = "";
                            }
                        }
                        if (rdlCheck.SelectedValue == "PhoneNumber")
                        {
                            if (!string.IsNullOrEmpty(txtSearchh.Text))
                            {
                                cmd.Parameters.Add("@Mobile", SqlDbType.VarChar).Value = txtSearchh.Text;
                            }
                            else
                            {
                                cmd.Parameters.Add("@Mobile", SqlDbType.VarChar).Value = "";
                            }
                        }
                        if (rdlCheck.SelectedValue == "VIN")
                        {
                            if (!string.IsNullOrEmpty(txtSearchh.Text))
                            {
                                cmd.Parameters.Add("@VIN", SqlDbType.VarChar).Value = txtSearchh.Text;
                            }
                            else
                            {
                                cmd.Parameters.Add("@VIN", SqlDbType.VarChar).Value = "";
                            }
                        }



                        // The agent parameter is sent as an empty string, not as the agent name
                        // held in ViewState.
                        cmd.Parameters.Add("@AgentName", SqlDbType.VarChar).Value = "";

                        SqlDataAdapter sda = new SqlDataAdapter(cmd);
                        DataTable dt = new DataTable();
                        sda.Fill(dt);
                        conn.Close();

                        GVSearch.DataSource = dt;
                        GVSearch.DataBind();
                    }
                }
            }
        }

        /// <summary>
        /// Only the "srno" command is handled; any other row command does nothing.
        /// </summary>
        protected void GVSearch_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "srno")
            {
                // Convert.ToString turns a null referrer Uri into an empty string, so a request
                // without a Referer header produces an empty RedirectUr.
                string UrlReferrer = Convert.ToString(Request.UrlReferrer);
                LinkButton clickedLinkButton = (LinkButton)e.CommandSource;
                string SrNo = clickedLinkButton.CommandArgument;
                // Replace is case-sensitive and changes every "Agent" substring. A referrer ending
                // in ?AgentName=X&Contact=1 becomes ?aName=X&Contact=1 before it is encoded.
                // Response.Redirect ends the current response at this point.
                Response.Redirect("E_Appointment.aspx?sn=" + SrNo + "&Agent=" + HttpUtility.UrlEncode(Convert.ToString(ViewState["AgentName"])) + "&RedirectUr=" + HttpUtility.UrlEncode(UrlReferrer.Replace("Agent", "a")));
            }

        }
    }
}
