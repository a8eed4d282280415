/*
 * Covers the showroom scheduler list, its row edit and view links, the Sales form and the Galveria
 * lead form. Appointments are seeded as Booked on a given day. Tests that need a quiet day pick a
 * random day in a far future month and filter by showroom. The Sales form either updates the
 * record found by Contact or adds a new one, then moves on by script. Galveria shows fields by
 * Entity and stores the chosen status in tbl_AG_ClientData.
 */
using System;
using System.Text.RegularExpressions;

namespace QuabeTo.Tests
{
    public class SchedularTests
    {
        static int Appointment(string name, string phone, string showroom, DateTime day)
        {
            // day.Date drops the time, so App_Date holds midnight of that day.
            return (int)Db.Scalar("insert into tbl_Appointment (Name, PhoneNumber, Showroom, App_Date, App_Status) values ($1, $2, $3, $4, 'Booked') returning SrNo",
                name, phone, showroom, day.Date);
        }

        [Fact]
        public void SchedulerListsTheShowroomsAppointmentsOfTheDay()
        {
            // The variable showroom holds today's date text, which the start box is expected to
            // show on opening.
            string name = Db.Unique("Today"), showroom = DateTime.UtcNow.Date.ToString("yyyy-MM-dd");
            Appointment(name, "0501", "Sharjah", DateTime.UtcNow);
            Appointment(Db.Unique("Tomorrow"), "0502", "Sharjah", DateTime.UtcNow.AddDays(1));
            Appointment(Db.Unique("Elsewhere"), "0503", "Dubai", DateTime.UtcNow);
            var browser = Browser.SignedIn(Db.User("Ex_ServiceAdvisor"));
            browser.Get("Schedular/SchedularList.aspx");
            Assert.Contains("value=\"" + showroom + "\"", browser.Html);
            // Posting with no showroom chosen is refused with a message.
            browser.Post("btndaterange");
            Assert.Contains("Please select Showroom", browser.Html);
            browser.Post("btndaterange", ("ddlShowroom", "Sharjah"));
            Assert.Contains(name, browser.Html);
            Assert.DoesNotContain("Tomorrow", browser.Html);
            Assert.DoesNotContain("Elsewhere", browser.Html);
            // Clearing the start box removes today's row, so an empty start is not read as today.
            browser.Post("btndaterange", ("ddlShowroom", "Sharjah"), ("txtrangestart", ""));
            Assert.DoesNotContain(name, browser.Html);
        }

        [Fact]
        public void SchedulerRowStatusIsEditedOrCancelled()
        {
            // Next(1, 28) yields days 1 through 27.
            var day = new DateTime(2030, 1, Random.Shared.Next(1, 28));
            int srNo = Appointment(Db.Unique("Edit"), "0504", "Al Ain", day);
            var browser = Browser.SignedIn(Db.User("Ex_ServiceAdvisor"));
            browser.Get("Schedular/SchedularList.aspx");
            browser.Post("btndaterange", ("txtrangestart", day.ToString("yyyy-MM-dd")), ("ddlShowroom", "Al Ain"));
            // Edit$0 and Cancel$0 act on the first grid row. After Cancel, the status drop-down
            // must be gone.
            browser.PostBack("GVSearch", "Edit$0");
            browser.PostBack("GVSearch", "Cancel$0");
            Assert.DoesNotContain("ddlStatus", browser.Html);
            browser.PostBack("GVSearch", "Edit$0");
            // The Update link's postback target is read from the page, and the new status is
            // posted with it. The status is then stored and shown in the grid.
            browser.PostBack(browser.LinkTarget("Update"), "", ("ddlStatus", "Arrived"));
            Assert.Equal("Arrived", Db.Scalar("select App_Status from tbl_Appointment where SrNo = $1", srNo));
            Assert.Contains("<td>Arrived</td>", browser.Html);
        }

        [Fact]
        public void SchedulerViewOpensTheSalesRecordOfThePhone()
        {
            var day = new DateTime(2031, 2, Random.Shared.Next(1, 28));
            string phone = Db.Unique("05"), name = Db.Unique("Buyer");
            Appointment(Db.Unique("View"), phone, "Dubai", day);
            Db.Execute("insert into tbl_SalesDetails (Name, PhoneNumber, Model, Nationality) values ($1, $2, 'Model X', 'Indian')", name, phone);
            // "on conflict do nothing" keeps a single lookup row however many tests insert it.
            Db.Execute("insert into tbl_Nationality values ('IN', 'Indian') on conflict do nothing");
            var browser = Browser.SignedIn(Db.User("Ex_ServiceAdvisor"));
            browser.Get("Schedular/SchedularList.aspx");
            browser.Post("btndaterange", ("txtrangestart", day.ToString("yyyy-MM-dd")), ("ddlShowroom", "Dubai"));
            // View redirects to Sales.aspx keyed by the phone. The record's stored nationality
            // name selects the option whose value is IN, and the Select placeholder stays in the
            // list.
            browser.PostBack("lnkView");
            Assert.StartsWith("/Schedular/Sales.aspx?sn=" + phone + "&agent=", browser.Redirects[0]);
            Assert.Contains("value=\"" + name + "\"", browser.Html);
            Assert.Contains("value=\"Model X\"", browser.Html);
            Assert.Contains("selected=\"selected\" value=\"IN\">Indian</option>", browser.Html);
            Assert.Contains(">Select</option>", browser.Html);

            string agent = Db.Unique("agent");
            browser = new Browser();
            // Unsigned in, the agent comes from the query string, and RedirectUr carries an
            // encoded absolute return address.
            browser.Get("Schedular/SchedularList.aspx?AgentName=" + agent);
            browser.Post("btndaterange", ("txtrangestart", day.ToString("yyyy-MM-dd")), ("ddlShowroom", "Dubai"));
            browser.PostBack("lnkView");
            Assert.StartsWith("/Schedular/Sales.aspx?sn=" + phone + "&agent=" + agent + "&RedirectUr=http%3a%2f%2f", browser.Redirects[0]);
        }

        [Fact]
        public void SalesWithContactSavesItsRecordAndGoesToSubmitForm()
        {
            // The agent name mixes an apostrophe, an ampersand and spaces. It must be stored
            // verbatim but never echoed raw.
            string phone = Db.Unique("05"), agent = Db.Unique("O'Brien & ");
            Db.Execute("insert into tbl_Nationality values ('IN', 'Indian') on conflict do nothing");
            int srNo = (int)Db.Scalar("insert into tbl_SalesDetails (Name, PhoneNumber) values ('Before', $1) returning SrNo", phone);
            var browser = new Browser();
            browser.Get("Schedular/Sales.aspx?AgentName=" + Uri.EscapeDataString(agent) + "&Contact=" + phone);
            // The record found for the contact is shown with its SrNo.
            Assert.Contains(">" + srNo + "<", browser.Html);
            Assert.DoesNotContain("O'Brien &", browser.Html);
            Assert.Contains(">Indian</option>", browser.Html);
            // Saving updates that same SrNo. Nationality is posted as the code IN but stored as
            // its name. AgentName comes from the query, and a script then moves to
            // SubmitForm.aspx.
            browser.Post("btnSave", ("txtName", "After"), ("txtModel", "Patrol"), ("txtInvoiceDate", "2024-05-06"), ("ddlNationality", "IN"));
            Assert.Contains("window.location='SubmitForm.aspx'", browser.Html);
            Assert.Equal("After|Patrol|Indian|2024-05-06|" + agent,
                Db.Scalar("select Name || '|' || Model || '|' || Nationality || '|' || InvoiceDate::date || '|' || AgentName from tbl_SalesDetails where SrNo = $1", srNo));
        }

        [Fact]
        public void SalesOfTheSignedInAgentAddsARecordAndReturnsToTheScheduler()
        {
            var browser = Browser.SignedIn(Db.User("Ex_ServiceAdvisor"));
            string name = Db.Unique("New");
            browser.Get("Schedular/Sales.aspx");
            // Without a Contact, saving inserts a new record and returns to SchedularList. A
            // nationality left unselected is stored as NULL.
            browser.Post("btnSave", ("txtName", name), ("txtMobile", "0509"));
            Assert.Contains("window.location='SchedularList.aspx?Agent=", browser.Html);
            Assert.Equal(1L, Db.Scalar("select count(*) from tbl_SalesDetails where Name = $1 and PhoneNumber = '0509' and Nationality is null", name));
        }

        [Fact]
        public void SalesBadDateShowsTheErrorInThePopup()
        {
            var browser = Browser.SignedIn(Db.User("Ex_ServiceAdvisor"));
            string name = Db.Unique("Bad");
            browser.Get("Schedular/Sales.aspx");
            // The popup panel is hidden on opening. An unparsable delivery date makes it visible
            // with the "Error. " text, and nothing is saved.
            Assert.Contains("id=\"ctl00_MainContent_PanelDiplay2\" style=\"display:none", browser.Html);
            browser.Post("btnSave", ("txtName", name), ("txtDeliveryDate", "not a date"));
            Assert.Contains("id=\"ctl00_MainContent_PanelDiplay2\" style=\"display:block", browser.Html);
            Assert.Matches("lblMP\">Error\\. [^<]+<", browser.Html);
            Assert.Equal(0L, Db.Scalar("select count(*) from tbl_SalesDetails where Name = $1", name));
        }

        /// <summary>
        /// Lists which of the fixed div ids appear, in the array's order, so the expected strings
        /// follow this array and not the page.
        /// </summary>
        static string VisibleRows(Browser browser)
        {
            return string.Join(" ", System.Linq.Enumerable.Where(new[] { "leadid", "plate", "trading1", "carmileage", "desc", "calltype", "leadchannel", "camptype" },
                id => browser.Html.Contains("<div id=\"" + id + "\"")));
        }

        [Fact]
        public void GalveriaSalesLeadStoresTheClientsStatusAndClosesWindow()
        {
            var browser = Browser.SignedIn(Db.User("Dubai_Sales"));
            int srNo = (int)Db.Scalar("insert into tbl_Exceed_Services (Customer_Name, Contact, Lead_ID) values ('Sales Lead', '0505', 'L-77') returning SrNo");
            browser.Get("Schedular/Galveria.aspx?SrNo=" + srNo + "&Entity=Sales&StartDate=2024-01-01&EndDate=2024-12-31");
            Assert.Contains("Sales Lead", browser.Html);
            Assert.Contains("L-77", browser.Html);
            // For entity Sales, only the lead and trading rows plus the shared call rows are
            // shown.
            Assert.Equal("leadid trading1 calltype leadchannel camptype", VisibleRows(browser));
            browser.Post("btnSave", ("ddlAGTeamStatus", "Interested"), ("txtCallSummary", "call back Monday"));
            Assert.Contains("submitAndClose();", browser.Html);
            // DataSrNo holds text, so the join casts SrNo to text. The save also flags
            // ClientUpdate "Y" on the source lead.
            Assert.Equal("Interested|call back Monday|Y", Db.Scalar("select c.ClientStatus || '|' || c.ClientRemarks || '|' || s.ClientUpdate from tbl_AG_ClientData c join tbl_Exceed_Services s on s.SrNo::text = c.DataSrNo where c.Entity = 'Sales' and c.DataSrNo = $1", srNo.ToString()));

            browser.Get("Schedular/Galveria.aspx?SrNo=" + srNo + "&Entity=Sales");
            // Reopening the form preselects the stored status.
            Assert.Contains("selected=\"selected\" value=\"Interested\"", browser.Html);
            browser.Post("btnSave", ("ddlAGTeamStatus", "Booked"));
            // Saving again replaces the status rather than adding a row, so the count stays 1.
            Assert.Equal("1 Booked", Db.Scalar("select count(*) || ' ' || max(ClientStatus) from tbl_AG_ClientData where Entity = 'Sales' and DataSrNo = $1", srNo.ToString()));
        }

        [Fact]
        public void GalveriaServiceLeadShowsItsRowsAndMarksTheAppointment()
        {
            var browser = Browser.SignedIn(Db.User("Dubai_Ser"));
            int srNo = (int)Db.Scalar("insert into tbl_Appointment (Name, PhoneNumber, Plate, Service_Contract) values ('Service Lead', '0506', 'D 123', 'Gold') returning SrNo");
            browser.Get("Schedular/Galveria.aspx?SrNo=" + srNo + "&Entity=Service");
            Assert.Contains("D 123", browser.Html);
            Assert.Contains("Gold", browser.Html);
            Assert.Equal("plate carmileage desc calltype leadchannel camptype", VisibleRows(browser));
            browser.Post("btnSave", ("ddlAGTeamStatus", "Contacted"));
            Assert.Contains("submitAndClose();", browser.Html);
            // For entity Service, the appointment row is the one flagged.
            Assert.Equal("Y", Db.Scalar("select ClientUpdate from tbl_Appointment where SrNo = $1", srNo));
            Assert.Equal("Contacted", Db.Scalar("select ClientStatus from tbl_AG_ClientData where Entity = 'Service' and DataSrNo = $1", srNo.ToString()));
        }

        [Fact]
        public void GalveriaRefusesTheSelectStatus()
        {
            var browser = Browser.SignedIn(Db.User("Dubai_Ser"));
            int srNo = (int)Db.Scalar("insert into tbl_Appointment (Name) values ('No Status') returning SrNo");
            browser.Get("Schedular/Galveria.aspx?SrNo=" + srNo + "&Entity=Service");
            // Saving with the Select status is refused with a message. No close script is sent and
            // no client row is written.
            browser.Post("btnSave");
            Assert.Contains("Please Select Status", browser.Html);
            Assert.DoesNotContain("submitAndClose();", browser.Html);
            Assert.Equal(0L, Db.Scalar("select count(*) from tbl_AG_ClientData where Entity = 'Service' and DataSrNo = $1", srNo.ToString()));
        }
    }
}
