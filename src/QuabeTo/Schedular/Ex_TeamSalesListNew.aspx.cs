/*
 * Lists client sales for one branch over a date range, and exports the rows as an Excel file. On
 * the first request it needs AgentName in session, otherwise it redirects to login; it then sets
 * both date boxes to today's UTC date and loads the grid. Every postback runs LoadData in
 * Page_Load before any button handler, and the date and export buttons run it again. LoadData maps
 * LoginType to a branch, runs sp_Ex_Client_Sales, keeps the DataTable in ViewState["DataTable"]
 * and binds GVSearch. DownloadExcel turns that stored table into a workbook and sends it as the
 * whole response.
 */
#region

using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;
using OfficeOpenXml;
using OfficeOpenXml.Style;
using QuabeTo.TelteVio;

#endregion

namespace QuabeTo.TelteVio
{
    public partial class Ex_TeamSalesListNew : Page
    {
        private clsFill objfill;
        /// <summary>
        /// Fill opens and closes this connection on each query.
        /// </summary>
        private SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["myConnectionString"].ToString());
        public string callsource = "";
        public string agent;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The session check runs only on the first request; postbacks go straight to LoadData.
            if (!this.IsPostBack)
            {
                if (!string.IsNullOrEmpty(Session["AgentName"] as string))
                {
                    this.ViewState["AgentName"] = Session["AgentName"] as string;

                    // Set the date range values in txtrangestart and txtrangeend.
                    DateTime currentDateTime = DateTime.UtcNow.Date;
                    // Both boxes get the same yyyy-MM-dd value, so the first listing asks for the
                    // current UTC day only.
                    txtrangestart.Text = currentDateTime.ToString("yyyy-MM-dd");
                    txtrangeend.Text = currentDateTime.ToString("yyyy-MM-dd");
                    LoadData();
                }
                else
                {
                    Response.Redirect("~/Login.aspx");
                }
            }
            else
            {
                // This reload uses whatever the user typed in the boxes; a missing LoginType here
                // throws inside LoadData and shows as an error message.
                LoadData();
            }
        }


        protected void GVSearch_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "srno")
            {
                string url = Request.UrlReferrer.ToString();
                var lnk = (LinkButton)e.CommandSource;
                string id = lnk.CommandArgument;
                // Opens the entry page for the clicked row in a new tab, with a fixed CallSource.
                Response.Write("<script>window.open('Ex_Entry.aspx?srno=" + id + "&CallSource=Ex_SalesLeads','_blank');</script>");
            }
        }
        public void LoadData()
        {
            try
            {
                // The branch stays an empty string when LoginType matches none of the six values
                // below.
                string type = "";
                using (SqlCommand cmd = new SqlCommand("sp_Ex_Client_Sales", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add("@StartDate", SqlDbType.VarChar).Value = txtrangestart.Text;
                    cmd.Parameters.Add("@EndDate", SqlDbType.VarChar).Value = txtrangeend.Text;
                    // Each Sales, Ser and Sp login maps to its city, so Dubai_Ser gives Dubai and
                    // Abudhabi_Sp gives Abudhabi.
                    if(Session["LoginType"].ToString() == "Dubai_Sales")
                    {
                        type = "Dubai";
                    }
                    else if(Session["LoginType"].ToString() == "Abudhabi_Sales")
                    {
                        type = "Abudhabi";
                    }
                    else if(Session["LoginType"].ToString() == "Abudhabi_Ser")
                    {
                        type = "Abudhabi";
                    }
                    else if(Session["LoginType"].ToString() == "Dubai_Ser")
                    {
                        type = "Dubai";
                    }
                    else if(Session["LoginType"].ToString() == "Dubai_Sp")
                    {
                        type = "Dubai";
                    }
                    else if(Session["LoginType"].ToString() == "Abudhabi_Sp")
                    {
                        type = "Abudhabi";
                    }
                    cmd.Parameters.Add("@Branch", SqlDbType.VarChar).Value = type;
                    DataTable dt = new DataTable();
                    using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                    {
                        da.Fill(dt);
                    }
                    // DownloadExcel exports this table, so the file reflects the most recent
                    // successful query.
                    ViewState["DataTable"] = dt;
                    
                    GVSearch.DataSource = dt;
                    GVSearch.DataBind();
                }
            }
            catch (Exception ex)
            { lblMessage.Text = "Error. " + ex.Message; }
        }
        protected void btndaterange_Click(object sender, EventArgs e)
        {
            LoadData();
        }

        protected void btnExport_Click(object sender, EventArgs e)
        {
            // This query runs after the one in Page_Load for the same postback, with the same date
            // boxes.
            LoadData(); // Ensure the data is loaded before exporting
            DownloadExcel();
        }

        // Method to download the Excel file
        public void DownloadExcel()
        {
            // When no table is stored the method writes nothing and the page renders normally.
            DataTable dt = ViewState["DataTable"] as DataTable;
            if (dt != null)
            {
                using (ExcelPackage excelPackage = new ExcelPackage())
                {
                    ExcelWorksheet worksheet = excelPackage.Workbook.Worksheets.Add("Sheet1");
                    // Row 1 is the header and data fills rows 2 to Count+1; for example, 5 rows
                    // and 3 columns fill A1:C6.
                    worksheet.Cells.LoadFromDataTable(dt, true); // true for first row as header

                    // Set date column format
                    for (int row = 1; row <= dt.Rows.Count + 1; row++)
                    {
                        for (int col = 1; col <= dt.Columns.Count; col++)
                        {
                            var cell = worksheet.Cells[row, col];
                            // Sheet columns start at 1 and DataTable columns at 0, so col - 1
                            // picks the matching column; DateTime columns get a date-time format
                            // down their full height.
                            if (dt.Columns[col - 1].DataType == typeof(DateTime))
                            {
                                cell.Style.Numberformat.Format = "yyyy-mm-dd hh:mm:ss";
                            }
                        }
                    }

                    // Apply border style to the entire data range
                    using (var range = worksheet.Cells[1, 1, dt.Rows.Count + 1, dt.Columns.Count])
                    {
                        // The border spans the header plus data, from A1 to the last row and
                        // column, for example A1:C6.
                        range.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                        range.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                        range.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                        range.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                    }

                    // Auto fit columns
                    lock (Global.MeasureText) worksheet.Cells.AutoFitColumns();

                    // Clear Response before sending binary data
                    Response.Clear();
                    Response.Buffer = true;
                    // Each export is offered as the fixed file name Sales.xlsx.
                    Response.AddHeader("content-disposition", "attachment;filename=Sales.xlsx");
                    Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                    Response.BinaryWrite(excelPackage.GetAsByteArray());
                    Response.Flush();
                    // End stops the page, so no rendered markup is appended after the workbook
                    // bytes.
                    Response.End();
                }
            }
        }
    }
}
