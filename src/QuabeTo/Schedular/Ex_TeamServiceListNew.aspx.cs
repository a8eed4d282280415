/*
 * Shows service rows for a date range, entity and branch through its own stored procedure and
 * exports them to Excel. The first GET fills both date boxes with today's UTC date and loads at
 * once. Page_Load also calls loadData on every postback, before any button handler runs, so each
 * date-range click queries twice and each export queries twice before the workbook is built. Every
 * query overwrites ViewState["DataTable"], and DownloadExcel reads that table.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Configuration;
using System.Data;
using OfficeOpenXml.Style;
using OfficeOpenXml;

namespace QuabeTo.Schedular
{
    public partial class Ex_TeamServiceListNew : System.Web.UI.Page
    {
        private SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["myConnectionString"].ToString());
        public string agent;
        public string callsource = "";
        clsFill objfill;
        protected void Page_Load(object sender, EventArgs e)
        {
            
            if (!IsPostBack)
            {
                if (!string.IsNullOrEmpty(Session["AgentName"] as string))
                {
                    ViewState["AgentName"] = Session["AgentName"] as string;

                    // UtcNow.Date is the UTC calendar day, which can differ from the server's
                    // local date near midnight.
                    DateTime today = DateTime.UtcNow.Date;
                    // The yyyy-MM-dd pattern gives a four-digit year, then a two-digit month and
                    // day, and this string is passed to the procedure as @StartDate and @EndDate.
                    txtrangestart.Text = today.ToString("yyyy-MM-dd");
                    txtrangeend.Text = today.ToString("yyyy-MM-dd");
                    loadData();
                }
                else
                {
                    Response.Redirect("~/Login.aspx");
                }
            }
            else
            {
                // On a postback the posted text box values have been loaded by this point, so the
                // grid is rebound with whatever dates the user last entered.
                loadData();
            }
        }

        public void loadData()
        {
            try
            {
                string Branch_Name = "";
                using (SqlCommand cmd = new SqlCommand("sp_Ex_Client_Service", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.Add("@StartDate", SqlDbType.VarChar).Value = txtrangestart.Text;
                    cmd.Parameters.Add("@EndDate", SqlDbType.VarChar).Value = txtrangeend.Text;
                    // A missing Entity or LoginType session value makes ToString throw; the catch
                    // then leaves the grid unbound and the stored table as it was.
                    cmd.Parameters.Add("@Type", SqlDbType.VarChar).Value = Session["Entity"].ToString();
                    // Exact matches only: the three Dubai_ login types map to "Dubai", the three
                    // Abudhabi_ types to "Abudhabi", and anything else sends an empty @Branch.
                    if (Session["LoginType"].ToString() == "Dubai_Sales")
                    {
                        Branch_Name = "Dubai";
                    }
                    else if (Session["LoginType"].ToString() == "Abudhabi_Sales")
                    {
                        Branch_Name = "Abudhabi";
                    }
                    else if (Session["LoginType"].ToString() == "Abudhabi_Ser")
                    {
                        Branch_Name = "Abudhabi";
                    }
                    else if (Session["LoginType"].ToString() == "Dubai_Ser")
                    {
                        Branch_Name = "Dubai";
                    }
                    else if (Session["LoginType"].ToString() == "Dubai_Sp")
                    {
                        Branch_Name = "Dubai";
                    }
                    else if (Session["LoginType"].ToString() == "Abudhabi_Sp")
                    {
                        Branch_Name = "Abudhabi";
                    }
                    
                    cmd.Parameters.Add("@Branch", SqlDbType.VarChar).Value = Branch_Name;
                    DataTable dt = new DataTable();
                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                    da.Fill(dt);
                    
                    // Store the DataTable in ViewState
                    ViewState["DataTable"] = dt;
                    
                    GVSearch.DataSource = dt;
                    GVSearch.DataBind();

                   
                }
            }
            catch (Exception ex)
            {
                
                
            }

        }
        protected void btndaterange_Click(object sender, EventArgs e)
        {
            loadData();
        }

        protected void GVSearch_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "srno")
            {
                
                System.Web.UI.WebControls.LinkButton lnk = (System.Web.UI.WebControls.LinkButton)e.CommandSource;
                string serialnum = lnk.CommandArgument;
                // The new window gets the row's serial number as sn and the same fixed CallSource
                // value as the other lead lists.
                Response.Write("<script>window.open('E_Appointment.aspx?sn="+serialnum+"&CallSource=Ex_ServiceLeads','_blank');</script>");
            }
        }

        protected void btnExport_Click(object sender, EventArgs e)
        {
            // This is the second query on an export postback, because Page_Load has already run
            // loadData with the same dates.
            loadData();
            DownloadExcel();
        }
        public void DownloadExcel()
        {
            DataTable dt = ViewState["DataTable"] as DataTable;
            // A null table, meaning no query has ever succeeded on this page, skips the download,
            // and the page renders normally.
            if (dt != null)
            {
                using (ExcelPackage excelPackage = new ExcelPackage())
                {
                    // Add a worksheet
                    ExcelWorksheet worksheet = excelPackage.Workbook.Worksheets.Add("Sheet1");
                    // The header row is row 1, so data rows run from 2 to Rows.Count + 1; for
                    // example, 10 rows and 5 columns span A1:E11 for the formats and borders
                    // below.
                    worksheet.Cells.LoadFromDataTable(dt, true);

                    // Format date cells
                    for (int rowIndex = 1; rowIndex <= dt.Rows.Count + 1; rowIndex++)
                    {
                        for (int colIndex = 1; colIndex <= dt.Columns.Count; colIndex++)
                        {
                            ExcelRange cell = worksheet.Cells[rowIndex, colIndex];
                            if (dt.Columns[colIndex - 1].DataType == typeof(DateTime))
                            {
                                // The loop also reaches header row 1, but a number format does not
                                // change how a text column name is shown.
                                cell.Style.Numberformat.Format = "yyyy-mm-dd hh:mm:ss";
                            }
                        }
                    }
                    
                    using (ExcelRange range = worksheet.Cells[1, 1, dt.Rows.Count + 1, dt.Columns.Count])
                    {
                        range.Style.Border.Top.Style = ExcelBorderStyle.Thin;
                        range.Style.Border.Bottom.Style = ExcelBorderStyle.Thin;
                        range.Style.Border.Left.Style = ExcelBorderStyle.Thin;
                        range.Style.Border.Right.Style = ExcelBorderStyle.Thin;
                    }
                    // The shared Global.MeasureText lock lets only one request at a time run the
                    // column auto-fit.
                    lock (Global.MeasureText) worksheet.Cells.AutoFitColumns();
                    // Set response properties
                    Response.Clear();
                    // Clear and Buffer make sure only the workbook bytes go out; End stops the
                    // page, so nothing is rendered after the file.
                    Response.Buffer = true;
                    Response.AddHeader("content-disposition", "attachment;filename=Leads.xlsx");
                    Response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                    Response.BinaryWrite(excelPackage.GetAsByteArray());
                    Response.Flush();
                    Response.End();
                }
            }

        }
    }
}
