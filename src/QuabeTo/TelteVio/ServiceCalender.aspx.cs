/*
 * Shows appointments on a calendar. Every request reloads all rows of AG_SchedularData into the
 * socialEvents field during Load, and the calendar's day rendering and selection handlers both
 * filter that table by day. Picking a day lists that day's appointments in GVSearch and shows the
 * matching row of a per-day count view in gvPivot.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;


namespace QuabeTo.TelteVio
{
    public class ServiceCalender : System.Web.UI.Page
    {
        private SqlConnection conn = new SqlConnection(ConfigurationManager.ConnectionStrings["myConnectionString"].ToString());
        /// <summary>
        /// Not kept across requests, so PopulateCalendar must run on every request, postbacks
        /// included, before the calendar renders or raises SelectionChanged.
        /// </summary>
        DataTable socialEvents;

        protected System.Web.UI.WebControls.Calendar Calendar1;
        protected System.Web.UI.WebControls.Label EventDetailsLabel;
        protected System.Web.UI.WebControls.GridView gvPivot;
        protected System.Web.UI.WebControls.GridView GVSearch;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {

            }
            // Outside the IsPostBack check, so the table is rebuilt on every request; Load runs
            // before the control events and the rendering that read it.
            PopulateCalendar();
        }
        protected void Calendar1_DayRender(object sender, DayRenderEventArgs e)
        {
            // Half-open range from midnight of the cell's day to midnight of the next, so
            // appointments at any time of day fall on their date; the invariant MM/dd/yyyy format
            // keeps the # literal independent of the server culture.
            string SqlExpression = "Appointment_Date >= #{0}# AND Appointment_Date < #{1}#";
            DataRow[] rows = socialEvents.Select(String.Format(SqlExpression,
               e.Day.Date.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture), e.Day.Date.AddDays(1).ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture)));

            // One dot image per appointment, each with its time as tooltip; a day with three
            // appointments gets three dots.
            foreach (DataRow r in rows)
            {
                Image img = new Image();
                img.ImageUrl = this.ResolveUrl("Dot.jpg");
                img.ToolTip = r["Appointment_Time"].ToString();
                e.Cell.Controls.Add(img);
                e.Cell.BackColor = System.Drawing.Color.Wheat;
            }

        }
        private void PopulateCalendar()
        {
            string strSearch = "Select *  from AG_SchedularData  order  by Appointment_Date desc";
            SqlCommand cmdSearch = new SqlCommand(strSearch, conn);
            SqlDataAdapter odbcDACategorySearch = new SqlDataAdapter(cmdSearch);
            DataSet dsSearchResult = new DataSet();
            odbcDACategorySearch.Fill(dsSearchResult);
            socialEvents = dsSearchResult.Tables[0];

        }
        /// <summary>
        /// The DateTime parameter is cast to date in the query, so only the calendar date is
        /// compared against Appointment_Date.
        /// </summary>
        private void PopulatePivot(DateTime selected)
        {
            string strSearch = "Select *  from AG_Appointment_Counts_PIVOT where Appointment_Date=cast(@Selected as date)";
            SqlCommand cmdSearch = new SqlCommand(strSearch, conn);
            cmdSearch.Parameters.Add("@Selected", SqlDbType.DateTime).Value = selected;
            SqlDataAdapter odbcDACategorySearch = new SqlDataAdapter(cmdSearch);
            DataSet dsSearchResult = new DataSet();
            odbcDACategorySearch.Fill(dsSearchResult);
            gvPivot.DataSource = dsSearchResult;
            gvPivot.DataBind();
        }

        /// <summary>
        /// Hooks up the calendar handlers and Page_Load before the base Init runs.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }
        /// <summary>
        /// Required method for designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Calendar1.DayRender += new System.Web.UI.WebControls.DayRenderEventHandler(this.Calendar1_DayRender);
            this.Calendar1.SelectionChanged += new System.EventHandler(this.Calendar1_SelectionChanged);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        protected void Calendar1_SelectionChanged(object sender, EventArgs e)
        {
            // Setting RowFilter on DefaultView filters only the view, and socialEvents keeps all
            // its rows; the same half-open day range as in Calendar1_DayRender is used.
            DataView dv = socialEvents.DefaultView;
            string SqlExpression = "Appointment_Date >= #{0}# AND Appointment_Date < #{1}#";
            dv.RowFilter = String.Format(SqlExpression,
               Calendar1.SelectedDate.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture), Calendar1.SelectedDate.AddDays(1).ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture));

            // With no appointments that day both grids are hidden instead of showing empty tables.
            if (dv.Count > 0)
            {
                GVSearch.Visible = true;
                GVSearch.DataSource = dv;
                GVSearch.DataBind();
                gvPivot.Visible = true;
                PopulatePivot(Calendar1.SelectedDate);
            }
            else
            {
                GVSearch.Visible = false;
                gvPivot.Visible = false;
            }
        }

    }


}
