/*
 * Loads lookup lists into DataTables supplied by the caller. Each method builds a SqlCommand on a
 * new, unopened connection from the given connection string and runs it through a SqlDataAdapter,
 * whose Fill opens and closes that connection itself and adds the result rows to dt. The command
 * and adapter live in instance fields, so every call replaces those of the previous call. Several
 * methods choose their WHERE clause from a type string compared exactly against "Inbound". The
 * selected column names are the names pages bind to; for example, CRMList binds "Campaign" as text
 * and "ID" as value.
 */
using System;
using System.Linq;
using System.Web;
using System.Data;
using System.Data.SqlClient;

namespace QuabeTo
{
    public class clsFill
    {
        /// <summary>
        /// Every method of one instance shares these two fields, and each call overwrites them with
        /// its own command and adapter.
        /// </summary>
        SqlCommand Cmd;
        SqlDataAdapter sda;
        /// <summary>
        /// DISTINCT returns each active category once, however many status rows share it.
        /// </summary>
        public void FillCategory(DataTable dt, string ConnectionString)
        {
            SqlConnection Con = new SqlConnection(ConnectionString);
            Cmd = new SqlCommand("select distinct Category from  tbl_CallStatus where Active='Y'", Con);
            sda = new SqlDataAdapter(Cmd);
            // For a table without a primary key, Fill appends rows. Passing a table that already
            // holds rows therefore leaves the old rows in place, with the new ones after them.
            sda.Fill(dt);

        }
        public void FillComplaintStatus(DataTable dt, string ConnectionString)
        {
            SqlConnection Con = new SqlConnection(ConnectionString);
            // Rows are ordered by ID, so the list follows table ID order rather than alphabetical
            // order.
            Cmd = new SqlCommand("select Comp_Status from  tbl_CompStatus order by ID asc", Con);
            sda = new SqlDataAdapter(Cmd);
            sda.Fill(dt);

        }
        public void FillComplaintNature(DataTable dt, string ConnectionString)
        {
            SqlConnection Con = new SqlConnection(ConnectionString);
            Cmd = new SqlCommand("select Nature from  tbl_CompNature order by ID asc", Con);
            sda = new SqlDataAdapter(Cmd);
            sda.Fill(dt);
        }
        /// <summary>
        /// Returns the statuses of one category in ID order. A null cat is sent as an empty string
        /// rather than as a null parameter value, so it matches only rows whose Category is empty.
        /// </summary>
        public void FillCallStatus(DataTable dt, string ConnectionString, string cat)
        {
            SqlConnection Con = new SqlConnection(ConnectionString);
            Cmd = new SqlCommand("select CallStatus from  tbl_CallStatus where Category=@cat order by ID asc", Con);
            Cmd.Parameters.AddWithValue("@cat", cat ?? "");
            sda = new SqlDataAdapter(Cmd);
            sda.Fill(dt);
        }
        public void FillCompChannel(DataTable dt, string ConnectionString)
        {
            SqlConnection Con = new SqlConnection(ConnectionString);
            Cmd = new SqlCommand("select Channel from  tbl_ComplaintChannel order by ID asc", Con);
            sda = new SqlDataAdapter(Cmd);
            sda.Fill(dt);
        }
        public void FillEmirate(DataTable dt, string ConnectionString)
        {
            SqlConnection Con = new SqlConnection(ConnectionString);
            Cmd = new SqlCommand("select Emirate from  tbl_Emirate order by ID asc", Con);
            sda = new SqlDataAdapter(Cmd);
            sda.Fill(dt);
        }
        public void FillNationality(DataTable dt, string ConnectionString)
        {
            SqlConnection Con = new SqlConnection(ConnectionString);
            // `order by 1` sorts by the first selected column, Nationality, not by ID.
            Cmd = new SqlCommand("select Nationality,Nationality_Desc from  tbl_Nationality  order by 1 asc", Con);
            sda = new SqlDataAdapter(Cmd);
            sda.Fill(dt);
        }
        public void FillTime(DataTable dt, string ConnectionString, DateTime dates, string showroom)
        {
            SqlConnection Con = new SqlConnection(ConnectionString);
            Cmd = new SqlCommand("select ID, TimeZone from TBL_TimeMaster where ID  not in (select TimeID from  tbl_TimeTransaction WHERE Booking_Date = cast(@dates as date) and Showroom=@showroom) order by ID asc", Con);
            Cmd.Parameters.Add("@dates", SqlDbType.DateTime2).Value = dates;
            Cmd.Parameters.AddWithValue("@showroom", showroom ?? "");
            sda = new SqlDataAdapter(Cmd);
            sda.Fill(dt);
        }
        public void FillTimeData(DataTable dt, string ConnectionString)
        {
            SqlConnection Con = new SqlConnection(ConnectionString);
            // There is no booking filter and no ORDER BY, so every slot is returned in whatever
            // order the server produces.
            Cmd = new SqlCommand("select ID, TimeZone from TBL_TimeMaster ", Con);
            sda = new SqlDataAdapter(Cmd);
            sda.Fill(dt);
        }
        public void Fill_AGTime(DataTable dt, string ConnectionString)
        {
            SqlConnection Con = new SqlConnection(ConnectionString);
            // Only slots flagged active are returned; Fill_AGTime_vtc below runs the same query
            // without the active filter.
            Cmd = new SqlCommand("select ID, Timing_Slot from tbl_AG_Timings where active='Y'", Con);
            sda = new SqlDataAdapter(Cmd);
            sda.Fill(dt);
        }
        public void Fill_AGTime_vtc(DataTable dt, string ConnectionString)
        {
            SqlConnection Con = new SqlConnection(ConnectionString);
            Cmd = new SqlCommand("select ID, Timing_Slot from tbl_AG_Timings ", Con);
            sda = new SqlDataAdapter(Cmd);
            sda.Fill(dt);
        }

        /// <summary>
        /// Applies the same day-and-showroom exclusion as FillTime, but against tbl_AG_Timings and
        /// tbl_AGTimeTransaction. Results are further limited to IDs 2 through 10, so an unbooked
        /// slot outside that range never appears.
        /// </summary>
        public void Fill_AGTimeCarWash(DataTable dt, string ConnectionString, DateTime dates, string showroom)
        {
            SqlConnection Con = new SqlConnection(ConnectionString);
            Cmd = new SqlCommand("select ID, Timing_Slot from tbl_AG_Timings where ID  not in (select TimeID from  tbl_AGTimeTransaction WHERE Booking_Date = cast(@dates as date) and Showroom = @showroom) AND ID in (2,3,4,5,6,7,8,9,10) ", Con);
            Cmd.Parameters.Add("@dates", SqlDbType.DateTime2).Value = dates;
            Cmd.Parameters.AddWithValue("@showroom", showroom ?? "");
            sda = new SqlDataAdapter(Cmd);
            sda.Fill(dt);
        }
        public void FillCallType(DataTable dt, string ConnectionString)
        {
            SqlConnection Con = new SqlConnection(ConnectionString);
            Cmd = new SqlCommand("select ID,CallType from tbl_CallType", Con);
            sda = new SqlDataAdapter(Cmd);
            sda.Fill(dt);
        }
        public void FillMonth(DataTable dt, string ConnectionString)
        {
            SqlConnection Con = new SqlConnection(ConnectionString);
            Cmd = new SqlCommand("select ID,MonthNo,MonthName from tbl_Month", Con);
            sda = new SqlDataAdapter(Cmd);
            sda.Fill(dt);
        }
        public void FillLeadChannel(DataTable dt, string ConnectionString)
        {
            SqlConnection Con = new SqlConnection(ConnectionString);
            Cmd = new SqlCommand("select ID,LeadChannel from tbl_LeadChannel", Con);
            sda = new SqlDataAdapter(Cmd);
            sda.Fill(dt);
        }
        /// <summary>
        /// CRMList binds this result with Campaign as the text and ID as the value.
        /// </summary>
        public void FillCampaign(DataTable dt, string ConnectionString)
        {
            SqlConnection Con = new SqlConnection(ConnectionString);
            Cmd = new SqlCommand("select ID,Campaign from tbl_Campaign", Con );
            sda = new SqlDataAdapter(Cmd);
            sda.Fill(dt);
        }
        /// <summary>
        /// The integer ID is written into the query text between quotes. CRMList passes the
        /// selected campaign ID here, which is 0 when the "Select" item is chosen.
        /// </summary>
        public void FillSubCampaign(DataTable dt, string ConnectionString,int Campid)
        {
            SqlConnection Con = new SqlConnection(ConnectionString);
            Cmd = new SqlCommand("select ID,Camp_ID,SubCampaign from tbl_SubCampaign where Camp_ID='" + Campid + "' ", Con);
            sda = new SqlDataAdapter(Cmd);
            sda.Fill(dt);
        }
        public void FillComplaintCampaign(DataTable dt, string ConnectionString, int Campid)
        {
            SqlConnection Con = new SqlConnection(ConnectionString);
            // Same shape and filter as FillSubCampaign, but the rows come from
            // tbl_ComplaintCampaign.
            Cmd = new SqlCommand("select ID,Camp_ID,SubCampaign from tbl_ComplaintCampaign where Camp_ID='" + Campid + "' ", Con);
            sda = new SqlDataAdapter(Cmd);
            sda.Fill(dt);
        }
        public void FillServices(DataTable dt, string ConnectionString, int SubCampid)
        {
            SqlConnection Con = new SqlConnection(ConnectionString);
            // Returns the services of one sub-campaign. CRMList binds the Services column into its
            // call-type drop-down.
            Cmd = new SqlCommand("select ID,SubCamp_ID,Services from tbl_AGServiceMaster where SubCamp_ID='" + SubCampid + "' ", Con);
            sda = new SqlDataAdapter(Cmd);
            sda.Fill(dt);
        }
        public void FillAGCallStatus(DataTable dt, string ConnectionString)
        {
            SqlConnection Con = new SqlConnection(ConnectionString);
            // Unlike FillAGServiceCallStatus, there is no type switch here; the only filter is the
            // Active flag.
            Cmd = new SqlCommand("select STATUSID,Category,CallStatus from AG_CallStatus where Active='Y'", Con);
            sda = new SqlDataAdapter(Cmd);
            sda.Fill(dt);
        }
        public void FillAGCallStatus_VTC(DataTable dt, string ConnectionString)
        {
            SqlConnection Con = new SqlConnection(ConnectionString);
            // Returns a fixed set of four status IDs, regardless of the Active flag.
            Cmd = new SqlCommand("select STATUSID,Category,CallStatus from AG_CallStatus where STATUSID IN (3,6,10,18)", Con);
            sda = new SqlDataAdapter(Cmd);
            sda.Fill(dt);
        }
        public void FillAGDisStatus(DataTable dt, string ConnectionString)
        {
            SqlConnection Con = new SqlConnection(ConnectionString);
            Cmd = new SqlCommand("select * from tbl_AGDisQualified ", Con);
            sda = new SqlDataAdapter(Cmd);
            sda.Fill(dt);
        }
        /// <summary>
        /// Inbound selects rows flagged in [IN], which is bracketed because IN is a T-SQL keyword.
        /// Any type other than exactly "Inbound" takes the out branch, which also leaves out IDs 2
        /// and 4.
        /// </summary>
        public void FillAGDisStatusSelling(DataTable dt, string ConnectionString, string type)
        {
            SqlConnection Con = new SqlConnection(ConnectionString);
            if (type == "Inbound")
            {
                Cmd = new SqlCommand("select * from tbl_DisUsed WHERE [IN]='Y' ", Con);
            }
            else
            {
                Cmd = new SqlCommand("select * from tbl_DisUsed WHERE out='Y' AND ID not IN (2,4)", Con);
            }
            sda = new SqlDataAdapter(Cmd);
            sda.Fill(dt);
        }
        /// <summary>
        /// Compared with the selling variant, inbound here excludes ID 4 and outbound excludes ID
        /// 8.
        /// </summary>
        public void FillAGDisStatusBuying(DataTable dt, string ConnectionString, string type)
        {
            SqlConnection Con = new SqlConnection(ConnectionString);
            if (type == "Inbound")
            {
                Cmd = new SqlCommand("select * from tbl_DisUsed WHERE [IN]='Y' AND ID NOT IN (4)", Con);
            }
            else
            {
                Cmd = new SqlCommand("select * from tbl_DisUsed WHERE out='Y' AND ID NOT IN (8)", Con);
            }
            sda = new SqlDataAdapter(Cmd);
            sda.Fill(dt);
        }
        public void FillAGDisUsedStatus(DataTable dt, string ConnectionString)
        {
            SqlConnection Con = new SqlConnection(ConnectionString);
            // Every row of tbl_DisUsed is returned, with neither the [IN] nor the out filter.
            Cmd = new SqlCommand("select * from tbl_DisUsed", Con);
            sda = new SqlDataAdapter(Cmd);
            sda.Fill(dt);
        }
        /// <summary>
        /// The two branches filter on different columns: Inbound uses Type, and every other type
        /// string uses entity.
        /// </summary>
        public void FillAGServiceCallStatus(DataTable dt, string ConnectionString, string type)
        {
            SqlConnection Con = new SqlConnection(ConnectionString);
            if (type == "Inbound")
            {
                Cmd = new SqlCommand("select STATUSID,Category,CallStatus from AG_CallStatus where Type='IN'", Con);
            }
            else
            {
                Cmd = new SqlCommand("select STATUSID,Category,CallStatus from AG_CallStatus where entity='AGCarService'", Con);
            }
            sda = new SqlDataAdapter(Cmd);
            sda.Fill(dt);
        }
        /// <summary>
        /// Inbound excludes StatusID 20, which the buying variant below keeps. The outbound queries
        /// of the two methods are identical.
        /// </summary>
        public void FillUsedCar_SellingCallStatus(DataTable dt, string ConnectionString, string type)
        {
            SqlConnection Con = new SqlConnection(ConnectionString);
            if (type == "Inbound")
            {
                Cmd = new SqlCommand("select STATUSID,Category,CallStatus from AG_CallStatus where UsedCarIN='Y' and StatusID not in (20)", Con);
            }
            else
            {
                Cmd = new SqlCommand("select STATUSID,Category,CallStatus from AG_CallStatus where UsedCarOUT='Y'", Con);
            }
            sda = new SqlDataAdapter(Cmd);
            sda.Fill(dt);
        }
        public void FillUsedCar_BuyingCallStatus(DataTable dt, string ConnectionString, string type)
        {
            SqlConnection Con = new SqlConnection(ConnectionString);
            if (type == "Inbound")
            {
                Cmd = new SqlCommand("select STATUSID,Category,CallStatus from AG_CallStatus where UsedCarIN='Y'", Con);
            }
            else
            {
                Cmd = new SqlCommand("select STATUSID,Category,CallStatus from AG_CallStatus where UsedCarOUT='Y'", Con);
            }
            sda = new SqlDataAdapter(Cmd);
            sda.Fill(dt);
        }
        public void FillAGCampaign(DataTable dt, string ConnectionString)
        {
            SqlConnection Con = new SqlConnection(ConnectionString);
            Cmd = new SqlCommand("select ID, AGCamp from tbl_AGCamp", Con);
            sda = new SqlDataAdapter(Cmd);
            sda.Fill(dt);
        }

        public void FillAGBranch(DataTable dt, string ConnectionString)
        {
            SqlConnection Con = new SqlConnection(ConnectionString);
            Cmd = new SqlCommand("select ID,Branch,Emirate from tbl_AGBranch", Con);
            sda = new SqlDataAdapter(Cmd);
            sda.Fill(dt);
        }
        public void FillAGBranch_VTC(DataTable dt, string ConnectionString)
        {
            SqlConnection Con = new SqlConnection(ConnectionString);
            // Only the branches with IDs 1 and 6 are returned.
            Cmd = new SqlCommand("select ID,Branch,Emirate from tbl_AGBranch WHERE ID IN (1,6)", Con);
            sda = new SqlDataAdapter(Cmd);
            sda.Fill(dt);
        }
        public void FillAGUsedCarBranch(DataTable dt, string ConnectionString, string Type)
        {
            SqlConnection Con = new SqlConnection(ConnectionString);
            // A null Type is sent as an empty string, so it matches only branches with an empty
            // Type.
            Cmd = new SqlCommand("select ID,Branch,Type from tbl_UsedCarBranch where Type=@Type", Con);
            Cmd.Parameters.AddWithValue("@Type", Type ?? "");
            sda = new SqlDataAdapter(Cmd);
            sda.Fill(dt);
        }
        public void FillEXBranch(DataTable dt, string ConnectionString)
        {
            SqlConnection Con = new SqlConnection(ConnectionString);
            Cmd = new SqlCommand("select ID,Branch from tbl_EXBranch", Con);
            sda = new SqlDataAdapter(Cmd);
            sda.Fill(dt);
        }
        public void FillAGSection(DataTable dt, string ConnectionString)
        {
            SqlConnection Con = new SqlConnection(ConnectionString);
            Cmd = new SqlCommand("select ID,Section from tbl_AGSection ", Con);
            sda = new SqlDataAdapter(Cmd);
            sda.Fill(dt);
        }
        public void FillAGCallRemarks(DataTable dt, string ConnectionString)
        {
            SqlConnection Con = new SqlConnection(ConnectionString);
            Cmd = new SqlCommand("select ID,Call_Remarks from AG_CallRemarks ", Con);
            sda = new SqlDataAdapter(Cmd);
            sda.Fill(dt);
        }
        public void FillAGVTC(DataTable dt, string ConnectionString)
        {
            SqlConnection Con = new SqlConnection(ConnectionString);
            Cmd = new SqlCommand("select ID,TestingType from AG_VTCMaster ", Con);
            sda = new SqlDataAdapter(Cmd);
            sda.Fill(dt);
        }
        public void FillAG_Dealership(DataTable dt, string ConnectionString, string cat)
        {
            SqlConnection Con = new SqlConnection(ConnectionString);
            // Returns the sub-categories of one trading category; a null cat is sent as an empty
            // string.
            Cmd = new SqlCommand("select ID,Category,Sub_Category from tbl_AG_Trading_Types where Category=@cat ", Con);
            Cmd.Parameters.AddWithValue("@cat", cat ?? "");
            sda = new SqlDataAdapter(Cmd);
            sda.Fill(dt);
        }
        public void FillEx_CallStatus(DataTable dt, string ConnectionString)
        {
            SqlConnection Con = new SqlConnection(ConnectionString);
            // The IN list does not set the row order, and there is no ORDER BY, so rows come back
            // in server order.
            Cmd = new SqlCommand("select ID,Status from Exceed_CallStatus where id in (10,9,11,12)", Con);
            sda = new SqlDataAdapter(Cmd);
            sda.Fill(dt);
        }
        /// <summary>
        /// The comparison with "Inbound" and "Outbound" is case-sensitive; "inbound" matches
        /// neither branch.
        /// </summary>
        public void FillEx_CallStatusSales(DataTable dt, string ConnectionString, string Type)
        {
            SqlConnection Con = new SqlConnection(ConnectionString);
            if (Type == "Inbound")
            {
                Cmd = new SqlCommand("select ID,Status from Exceed_CallStatus where Inbound='Y'", Con);
            }
            else if (Type == "Outbound")
            {
                Cmd = new SqlCommand("select ID,Status from Exceed_CallStatus where Outbound='Y'", Con);
            }
            sda = new SqlDataAdapter(Cmd);
            sda.Fill(dt);
        }
        /// <summary>
        /// Only the status column is returned. The Type value in each query is a literal chosen by
        /// the branch, not a parameter.
        /// </summary>
        public void FillEx_DisStatus(DataTable dt, string ConnectionString, string Type)
        {
            SqlConnection Con = new SqlConnection(ConnectionString);
            if (Type == "Inbound")
            {
                Cmd = new SqlCommand("select status from tbl_galveria_disqualified where Type='Inbound'", Con);
            }
            else if (Type == "Outbound")
            {
                Cmd = new SqlCommand("select status from tbl_galveria_disqualified where Type='Outbound'", Con);
            }
            sda = new SqlDataAdapter(Cmd);
            sda.Fill(dt);
        }
    }
}
