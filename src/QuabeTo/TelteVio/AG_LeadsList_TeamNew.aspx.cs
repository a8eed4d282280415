/*
 * Shows a team's lead list for the entity held in the agent's session and lets the agent export
 * those rows to an Excel file. On first load, Page_Load copies the session entity into txtEntity,
 * then calls FillServices to load the sub-service dropdown and fillGrid to run the stored
 * procedure and bind one of five grids. fillGrid keeps its result table in ViewState, and
 * DownloadExcel reads that table, which is why the export button calls fillGrid first. Each grid's
 * RowCommand handler writes a script that opens a detail page in a new window, passing the row's
 * serial number and the entity text. The entity text drives the service code, the procedure
 * parameters, which grid is shown and the download file name.
 */
using OfficeOpenXml;
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace QuabeTo.TelteVio
{
    public partial class AG_LeadsList_Team : System.Web.UI.Page
    {
        /// <summary>
        /// Built once per page instance from the configured string and never opened here;
        /// SqlDataAdapter.Fill opens a closed connection and closes it again.
        /// </summary>
        SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["myConnectionString"].ToString());
        public string agent;
        public string callsource = "";
        clsFill objfill;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs only on the first request. Postbacks rely on ASP.NET restoring txtEntity, the
            // ddlSub selection and the grids from view state.
            if (!IsPostBack)
            {
                // A missing, empty or non-string AgentName sends the user to the login page before
                // any query runs.
                if (!string.IsNullOrEmpty(Session["AgentName"] as string))
                {
                    ViewState["AgentName"] = Session["AgentName"] as string;
                    // Assumes Session Entity is always set together with AgentName, because
                    // calling ToString on a missing value throws.
                    callsource = Session["Entity"].ToString();
                    // Shortens the session value to "Auto Trading", which is the text that every
                    // later comparison in this class tests for. Every other entity value is used
                    // unchanged.
                    if(callsource == "AG Auto Trading")
                    {
                        txtEntity.Text = "Auto Trading";
                    }
                    else
                    {
                        txtEntity.Text = callsource;
                    }
                    // FillServices must run before fillGrid. fillGrid's fallback branch reads
                    // ddlSub.SelectedItem, and that is non-null only once the Select entry has
                    // been inserted.
                    FillServices();
                    fillGrid();
                }
                else
                {
                    Response.Redirect("~/Login.aspx");
                }
            }
        }
        /// <summary>
        /// Maps the entity text to a numeric code (Auto Trading 13, Vehicle Testing Centre 4, Car
        /// Service 1, Used Car 2, Auto Dealership 5) and hands the empty table, connection string
        /// and code to clsFill. It then binds whatever rows come back, using the Services and ID
        /// columns. If no entity matches, the table stays empty and only Select is listed.
        /// </summary>
        public void FillServices()
        {
            objfill = new clsFill();
            DataTable dTblService = new DataTable();
            string strConn = conn.ConnectionString;
            if (txtEntity.Text == "Auto Trading")
            {
                this.ddlSub.Visible = false;
                objfill.FillServices(dTblService, strConn, 13);
            }
            if (txtEntity.Text == "Vehicle Testing Centre")
            {
                this.ddlSub.Visible = false;
                objfill.FillServices(dTblService, strConn, 4);
            }
            if (txtEntity.Text == "AG Car Service")
            {
                this.ddlSub.Visible = false;
                objfill.FillServices(dTblService, strConn, 1);
            }
            if (txtEntity.Text == "AG Used Car")
            {
                this.ddlSub.Visible = false;
                objfill.FillServices(dTblService, strConn, 2);
            }
            if (txtEntity.Text == "AG Auto Dealership")
            {
                this.ddlSub.Visible = false;
                objfill.FillServices(dTblService, strConn, 5);
            }
            ddlSub.DataSource = dTblService;
            ddlSub.DataTextField = "Services";
            ddlSub.DataValueField = "ID";
            ddlSub.DataBind();
            // The Select placeholder at index 0 is the text fillGrid checks for when it sends an
            // empty @SubEntity.
            ddlSub.Items.Insert(0, "Select");
        }
        /// <summary>
        /// For the srno command, this writes a script that opens AGServices.aspx in a new window.
        /// Uri.EscapeDataString encodes each query value, so "AG Car Service" becomes
        /// "AG%20Car%20Service". JavaScriptStringEncode then keeps the whole URL a valid quoted
        /// script string.
        /// </summary>
        protected void GVSearch_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "srno")
            {
                // Assumes the command came from a LinkButton; a command from any other control
                // type makes this cast throw.
                LinkButton lnkbtnresult = (LinkButton)e.CommandSource;
                string SrNo = lnkbtnresult.CommandArgument;
                Response.Write("<script>window.open('" + HttpUtility.JavaScriptStringEncode("AGServices.aspx?srno=" + Uri.EscapeDataString(SrNo) + "&CallSource=" + Uri.EscapeDataString(txtEntity.Text)) + "','_blank');</script>");
            }
        }
        public void fillGrid()
        {
            // An empty entity shows a prompt and skips the query entirely.
            if ((txtEntity.Text == ""))
            {
                lblMessage.Text = "Please select Entity ";
            }
            else
            {
                lblMessage.Text = "";
                try
                {
                    using (SqlCommand cmd = new SqlCommand("sp_AG_EntityTeamList", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // The date range goes to the procedure as raw text, so interpreting its
                        // format is left to the procedure.
                        cmd.Parameters.Add("@StartDate", SqlDbType.VarChar).Value = txtrangestart.Text;
                        cmd.Parameters.Add("@EndDate", SqlDbType.VarChar).Value = txtrangeend.Text;
                        // Uses the same entity codes as FillServices, sent as VarChar. If the
                        // entity text matches none of them, @Entity is not added at all.
                        if (txtEntity.Text == "Auto Trading")
                        {
                            cmd.Parameters.Add("@Entity", SqlDbType.VarChar).Value = 13;
                        }
                        if (txtEntity.Text == "Vehicle Testing Centre")
                        {
                            cmd.Parameters.Add("@Entity", SqlDbType.VarChar).Value = 4;
                        }
                        if (txtEntity.Text == "AG Car Service")
                        {
                            cmd.Parameters.Add("@Entity", SqlDbType.VarChar).Value = 1;
                        }
                        if (txtEntity.Text == "AG Used Car")
                        {
                            cmd.Parameters.Add("@Entity", SqlDbType.VarChar).Value = 2;
                        }
                        if (txtEntity.Text == "AG Auto Dealership")
                        {
                            cmd.Parameters.Add("@Entity", SqlDbType.VarChar).Value = 5;
                        }
                        // Certain entity and login-type pairs force a fixed sub-entity and ignore
                        // the dropdown. For example, entity "AG Used Car" with LoginType
                        // "Sales_Executive" always sends "Selling Cars". This requires Session
                        // LoginType to be set.
                        if (txtEntity.Text == "AG Used Car" && Session["LoginType"].ToString() == "Buyer_Executive")
                        {
                            cmd.Parameters.Add("@SubEntity", SqlDbType.VarChar).Value = "Buying Cars";
                        }
                        else if (txtEntity.Text == "AG Used Car" && Session["LoginType"].ToString() == "Sales_Executive")
                        {
                            cmd.Parameters.Add("@SubEntity", SqlDbType.VarChar).Value = "Selling Cars";
                        }
                        else if (txtEntity.Text == "Auto Trading" && Session["LoginType"].ToString() == "Vehicle")
                        {
                            cmd.Parameters.Add("@SubEntity", SqlDbType.VarChar).Value = "Vehicle Trading";
                        }
                        else if (txtEntity.Text == "Auto Trading" && Session["LoginType"].ToString() == "Parts")
                        {
                            cmd.Parameters.Add("@SubEntity", SqlDbType.VarChar).Value = "Parts Trading";
                        }
                        else if (txtEntity.Text == "AG Auto Dealership" && Session["LoginType"].ToString() == "King-Long")
                        {
                            cmd.Parameters.Add("@SubEntity", SqlDbType.VarChar).Value = "King-Long";
                        }
                        else if (txtEntity.Text == "AG Auto Dealership" && Session["LoginType"].ToString() == "CMC")
                        {
                            cmd.Parameters.Add("@SubEntity", SqlDbType.VarChar).Value = "CMC";
                        }
                        else
                        {
                            // Applies to every other pair: the dropdown selection is sent as the
                            // sub-entity, and the Select placeholder becomes an empty string.
                            if (ddlSub.SelectedItem.Text == "Select")
                            {
                                cmd.Parameters.Add("@SubEntity", SqlDbType.VarChar).Value = "";
                            }
                            else
                            {
                                cmd.Parameters.Add("@SubEntity", SqlDbType.VarChar).Value = ddlSub.SelectedItem.Text;
                            }
                        }
                        // The same LoginType value is also sent as @Branch.
                        cmd.Parameters.Add("@Branch", SqlDbType.VarChar).Value = Session["LoginType"].ToString();
                        DataTable dt = new DataTable();
                        new SqlDataAdapter(cmd).Fill(dt);
                        // Stores the result in ViewState so DownloadExcel can read it on the next
                        // postback. The whole table is serialized into the page, so page size
                        // grows with the number of rows.
                        ViewState["DataTable"] = dt;
                        // Binds and shows exactly one grid for each known entity and hides the
                        // other four. For unknown entity text, no grid is bound and visibility is
                        // left as it was.
                        if (txtEntity.Text == "Vehicle Testing Centre")
                        {
                            gvVTC.DataSource = dt;
                            gvVTC.DataBind();
                            GVSearch.Visible = false;
                            gvUsed.Visible = false;
                            gvDealership.Visible = false;
                            gvVTC.Visible = true;
                            gvTrading.Visible = false;
                        }
                        if (txtEntity.Text == "AG Car Service")
                        {
                            GVSearch.DataSource = dt;
                            GVSearch.DataBind();
                            GVSearch.Visible = true;
                            gvUsed.Visible = false;
                            gvDealership.Visible = false;
                            gvVTC.Visible = false;
                            gvTrading.Visible = false;
                        }
                        if (txtEntity.Text == "AG Used Car")
                        {
                            gvUsed.DataSource = dt;
                            gvUsed.DataBind();
                            GVSearch.Visible = false;
                            gvDealership.Visible = false;
                            gvVTC.Visible = false;
                            gvUsed.Visible = true;
                            gvTrading.Visible = false;

                        }
                        if (txtEntity.Text == "Auto Trading")
                        {
                            gvTrading.DataSource = dt;
                            gvTrading.DataBind();
                            GVSearch.Visible = false;
                            gvUsed.Visible = false;
                            gvVTC.Visible = false;
                            gvDealership.Visible = false;
                            gvTrading.Visible = true;
                        }
                        if (txtEntity.Text == "AG Auto Dealership")
                        {
                            gvDealership.DataSource = dt;
                            gvDealership.DataBind();
                            GVSearch.Visible = false;
                            gvUsed.Visible = false;
                            gvVTC.Visible = false;
                            gvDealership.Visible = true;
                            gvTrading.Visible = false;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure in the query or the binding is shown as text. If it happens
                    // before the ViewState assignment, the previous table stays there and a later
                    // export uses it.
                    lblMessage.Text = "Error. " + ex.Message;
                }
            }
        }
        protected void btndaterange_Click(object sender, EventArgs e)
        {
            // Reruns the query with the current date range and the current dropdown selection.
            fillGrid();
        }
        protected void ddlEntity_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Rebuilds the sub-service list from scratch and inserts a fresh Select entry at the
            // top.
            FillServices();
        }
        /// <summary>
        /// Same pattern as GVSearch_RowCommand, but this one opens AG_Dealership.aspx.
        /// </summary>
        protected void gvDealership_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "srno")
            {
                LinkButton lnkbtnresult = (LinkButton)e.CommandSource;
                string SrNo = lnkbtnresult.CommandArgument;
                Response.Write("<script>window.open('" + HttpUtility.JavaScriptStringEncode("AG_Dealership.aspx?srno=" + Uri.EscapeDataString(SrNo) + "&CallSource=" + Uri.EscapeDataString(txtEntity.Text)) + "','_blank');</script>");
            }
        }

        /// <summary>
        /// Same pattern as GVSearch_RowCommand, but this one opens AG_VehicleTesting.aspx.
        /// </summary>
        protected void gvVTC_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "srno")
            {
                LinkButton lnkbtnresult = (LinkButton)e.CommandSource;
                string SrNo = lnkbtnresult.CommandArgument;
                Response.Write("<script>window.open('" + HttpUtility.JavaScriptStringEncode("AG_VehicleTesting.aspx?srno=" + Uri.EscapeDataString(SrNo) + "&CallSource=" + Uri.EscapeDataString(txtEntity.Text)) + "','_blank');</script>");
            }
        }

        /// <summary>
        /// Besides the serial number and entity, this also passes the dropdown text as Type. When
        /// the placeholder is selected, Type is sent as "Select".
        /// </summary>
        protected void gvUsed_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "srno")
            {
                LinkButton lnkbtnresult = (LinkButton)e.CommandSource;
                string SrNo = lnkbtnresult.CommandArgument;
                Response.Write("<script>window.open('" + HttpUtility.JavaScriptStringEncode("AG_BuyingCars.aspx?srno=" + Uri.EscapeDataString(SrNo) + "&CallSource=" + Uri.EscapeDataString(txtEntity.Text) + "&Type=" + Uri.EscapeDataString(ddlSub.SelectedItem.Text)) + "','_blank');</script>");
            }
        }

        /// <summary>
        /// Same pattern as GVSearch_RowCommand, but this one opens AG_AutoTrading.aspx.
        /// </summary>
        protected void gvTrading_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "srno")
            {
                LinkButton lnkbtnresult = (LinkButton)e.CommandSource;
                string SrNo = lnkbtnresult.CommandArgument;
                Response.Write("<script>window.open('" + HttpUtility.JavaScriptStringEncode("AG_AutoTrading.aspx?srno=" + Uri.EscapeDataString(SrNo) + "&CallSource=" + Uri.EscapeDataString(txtEntity.Text)) + "','_blank');</script>");
            }
        }

        protected void txtEntity_Init(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Refreshes the grid first so the ViewState table matches the current filters before the
        /// file is built from it.
        /// </summary>
        protected void btnExport_Click(object sender, EventArgs e)
        {
            fillGrid();
            DownloadExcel();
        }
        /// <summary>
        /// Builds the workbook from the table fillGrid stored in ViewState. If no query has
        /// succeeded yet, the table is null and nothing is written.
        /// </summary>
        public void DownloadExcel()
        {
            DataTable dt = ViewState["DataTable"] as DataTable;
            if (dt != null)
            {
                using (ExcelPackage package = new ExcelPackage())
                {
                    ExcelWorksheet worksheet = package.Workbook.Worksheets.Add("Sheet1");

                    // Writes column names into row 1 and data into rows 2 to n+1. With 10 rows and
                    // 3 columns, the sheet fills A1:C11.
                    worksheet.Cells.LoadFromDataTable(dt, true);
                    // Walks the header row as well as the data rows and gives every cell in a
                    // DateTime column the date-time format. With 10 rows, row runs from 1 to 11.
                    for (int row = 1; row <= dt.Rows.Count + 1; row++)
                    {
                        for (int col = 1; col <= dt.Columns.Count; col++)
                        {
                            ExcelRange cell = worksheet.Cells[row, col];
                            if (dt.Columns[col - 1].DataType == typeof(DateTime))
                            {
                                cell.Style.Numberformat.Format = "yyyy-mm-dd hh:mm:ss";
                            }
                        }
                    }
                    // Covers the same block as the loaded data, header included, and draws a thin
                    // border on all four sides of each cell.
                    using (ExcelRange range = worksheet.Cells[1, 1, dt.Rows.Count + 1, dt.Columns.Count])
                    {
                        range.Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                        range.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                        range.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                        range.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                    }
                    // Locks on the shared Global.MeasureText object, so only one request at a time
                    // auto-fits columns.
                    lock (Global.MeasureText) worksheet.Cells.AutoFitColumns();
                    Response.Clear();
                    Response.Buffer = true;
                    // The file name is the entity text, so the Used Car entity downloads as "AG
                    // Used Car.xlsx".
                    Response.AddHeader("content-disposition", "attachment;filename=" + txtEntity.Text + ".xlsx");
                    Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                    Response.BinaryWrite(package.GetAsByteArray());
                    Response.Flush();
                    // Response.End stops the rest of the page lifecycle, so no page HTML is
                    // appended after the workbook bytes.
                    Response.End();
                }
            }
        }
    }

}
