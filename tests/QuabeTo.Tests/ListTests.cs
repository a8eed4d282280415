/*
 * Covers the Schedular lead lists: the signed-out redirect, filtering by agent or by the user's
 * branch and entity, date-range narrowing, Excel export and the outbound update flag. Service rows
 * go into tbl_Appointment, sales rows into tbl_Exceed_Services and outbound rows into
 * Exceed_Outbound. Each name carries a unique tag, so HTML assertions cannot hit rows from other
 * tests. Team lists choose rows by the user's branch rather than the row's agent, so those rows
 * use the placeholder agent "x". Today is fed both to the seeded load times and to the posted
 * range fields.
 */
using System;
using System.Linq;

namespace QuabeTo.Tests
{
    public class ListTests
    {
        /// <summary>
        /// Formatted as yyyy-MM-dd, which matches both the date text boxes and the ::timestamp
        /// casts.
        /// </summary>
        static string Today => DateTime.UtcNow.ToString("yyyy-MM-dd");

        static void Appointment(string name, string agent, string type, string branch, string loaded)
        {
            // A loaded value may carry a time or be a bare date, which the cast reads as midnight.
            Db.Execute("insert into tbl_Appointment (Name, AgentName, Type, Branch, DataLoadDate) values ($1, $2, $3, $4, $5::timestamp)", name, agent, type, branch, loaded);
        }

        static void SalesLead(string name, string agent, string branch, string loaded)
        {
            Db.Execute("insert into tbl_Exceed_Services (Customer_Name, Agent_Name, Branch, DataLoadDate) values ($1, $2, $3, $4::timestamp)", name, agent, branch, loaded);
        }

        [Theory]
        [InlineData("Schedular/Ex_OutList.aspx")]
        [InlineData("Schedular/Ex_ServiceList.aspx")]
        [InlineData("Schedular/Ex_TeamServiceList.aspx")]
        [InlineData("Schedular/Ex_TeamServiceListNew.aspx")]
        [InlineData("Schedular/Ex_SalesList.aspx")]
        [InlineData("Schedular/Ex_TeamSalesList.aspx")]
        [InlineData("Schedular/Ex_TeamSalesListNew.aspx")]
        public void SignedOutVisitorIsSentToLogin(string page)
        {
            var browser = new Browser();
            browser.Get(page);
            // The first redirect goes to the login page, and the final HTML contains its password
            // box, so the redirect was followed.
            Assert.Equal("/Login.aspx", browser.Redirects[0]);
            Assert.Contains("txtPassword", browser.Html);
        }

        [Fact]
        public void ServiceListShowsTheAgentsLeadsOfTheRange()
        {
            string agent = Db.User("Agent"), tag = Db.Unique("S");
            Appointment(tag + " in", agent, "Service", "Dubai", "2024-04-10 09:00");
            Appointment(tag + " early", agent, "Service", "Dubai", "2024-03-31 23:00");
            Appointment(tag + " other", Db.Unique("a"), "Service", "Dubai", "2024-04-10 09:00");
            var browser = Browser.SignedIn(agent);
            browser.Get("Schedular/Ex_ServiceList.aspx");
            // The service list opens with none of the tag's rows. The sales list below instead
            // shows the agent's rows on opening.
            Assert.DoesNotContain(tag, browser.Html);
            // The end day counts in full, because the 09:00 row on it is listed. The 23:00 row on
            // the day before the start is left out, so the start is not widened.
            browser.Post("btndaterange", ("txtrangestart", "2024-04-01"), ("txtrangeend", "2024-04-10"));
            Assert.Contains(tag + " in", browser.Html);
            Assert.DoesNotContain(tag + " early", browser.Html);
            Assert.DoesNotContain(tag + " other", browser.Html);
        }

        [Fact]
        public void SalesListShowsTheAgentsLeadsOnOpeningAndForTheRange()
        {
            string agent = Db.User("Agent"), tag = Db.Unique("L");
            SalesLead(tag + " may", agent, "Dubai", "2024-05-02");
            SalesLead(tag + " june", agent, "Dubai", "2024-06-02");
            SalesLead(tag + " other", Db.Unique("a"), "Dubai", "2024-05-02");
            var browser = Browser.SignedIn(agent);
            browser.Get("Schedular/Ex_SalesList.aspx");
            Assert.Contains(tag + " may", browser.Html);
            Assert.Contains(tag + " june", browser.Html);
            Assert.DoesNotContain(tag + " other", browser.Html);
            browser.Post("btndaterange", ("txtrangestart", "2024-06-01"), ("txtrangeend", "2024-06-30"));
            Assert.Contains(tag + " june", browser.Html);
            Assert.DoesNotContain(tag + " may", browser.Html);
        }

        [Fact]
        public void TeamServiceListsShowTheBranchAndTypeOfTheUser()
        {
            // Login type Abudhabi_Sp with entity "Spare parts" should keep only rows whose branch
            // is Abudhabi and whose type equals the entity.
            string user = Db.User("Abudhabi_Sp", "Spare parts"), tag = Db.Unique("T");
            Appointment(tag + " mine", "x", "Spare parts", "Abudhabi", Today + " 08:00");
            Appointment(tag + " dubai", "x", "Spare parts", "Dubai", Today + " 08:00");
            Appointment(tag + " service", "x", "Service", "Abudhabi", Today + " 08:00");
            Appointment(tag + " old", "x", "Spare parts", "Abudhabi", "2020-01-01");
            var browser = Browser.SignedIn(user);
            foreach (var page in new[] { "Schedular/Ex_TeamServiceList.aspx", "Schedular/Ex_TeamServiceListNew.aspx" })
            {
                browser.Get(page);
                // Before any range is posted, the page without "New" lists the old row and the New
                // page does not.
                Assert.Equal(!page.Contains("New"), browser.Html.Contains(tag + " old"));
                // After today's range is posted, both pages keep only the row that matches branch,
                // type and day.
                browser.Post("btndaterange", ("txtrangestart", Today), ("txtrangeend", Today));
                Assert.Contains(tag + " mine", browser.Html);
                Assert.DoesNotContain(tag + " dubai", browser.Html);
                Assert.DoesNotContain(tag + " service", browser.Html);
                Assert.DoesNotContain(tag + " old", browser.Html);
            }
        }

        [Fact]
        public void TeamSalesListsShowTheBranchOfTheUser()
        {
            string user = Db.User("Dubai_Sales", "Sales"), tag = Db.Unique("B");
            SalesLead(tag + " today", "x", "Dubai", Today + " 10:00");
            SalesLead(tag + " old", "x", "Dubai", "2020-01-01");
            SalesLead(tag + " abudhabi", "x", "Abudhabi", Today + " 10:00");
            var browser = Browser.SignedIn(user);
            browser.Get("Schedular/Ex_TeamSalesList.aspx");
            // The older sales page opens unfiltered by date, so the old row is visible until a
            // range is posted.
            Assert.Contains(tag + " old", browser.Html);
            browser.Post("btndaterange", ("txtrangestart", Today), ("txtrangeend", Today));
            Assert.Contains(tag + " today", browser.Html);
            Assert.DoesNotContain(tag + " old", browser.Html);
            Assert.DoesNotContain(tag + " abudhabi", browser.Html);

            // The New page opens already limited to today, with its date box prefilled with
            // today's text.
            browser.Get("Schedular/Ex_TeamSalesListNew.aspx");
            Assert.DoesNotContain(tag + " old", browser.Html);
            Assert.Contains(tag + " today", browser.Html);
            Assert.Contains("value=\"" + Today + "\"", browser.Html);
            // The row link answers with a window.open script for Ex_Entry. The list stays limited
            // to today and the user's branch across that postback.
            browser.PostBack("lnkSrNo");
            Assert.Contains("window.open('Ex_Entry.aspx?srno=", browser.Html);
            Assert.DoesNotContain(tag + " old", browser.Html);
            Assert.Contains(tag + " today", browser.Html);
            Assert.DoesNotContain(tag + " abudhabi", browser.Html);
        }

        [Theory]
        [InlineData("Schedular/Ex_TeamSalesList.aspx", "Sales.xlsx")]
        [InlineData("Schedular/Ex_TeamSalesListNew.aspx", "Sales.xlsx")]
        [InlineData("Schedular/Ex_TeamServiceList.aspx", "Leads.xlsx")]
        [InlineData("Schedular/Ex_TeamServiceListNew.aspx", "Leads.xlsx")]
        public void ExportDownloadsTheRowsShownAsAWorkbook(string page, string file)
        {
            // One login type, Dubai_Ser, serves every case. The entity follows the page, and
            // branch Dubai matches the seeded row.
            string user = Db.User("Dubai_Ser", page.Contains("Sales") ? "Sales" : "Service"), name = Db.Unique("X");
            if (page.Contains("Sales")) SalesLead(name, "x", "Dubai", Today + " 11:30");
            else Appointment(name, "x", "Service", "Dubai", Today + " 11:30");
            var browser = Browser.SignedIn(user);
            browser.Get(page);
            // The export posts the same range fields, and the response body is an xlsx workbook
            // rather than HTML.
            browser.Post("btnExport", ("txtrangestart", Today), ("txtrangeend", Today));
            Assert.Equal("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", browser.ContentType);
            Assert.Contains("filename=" + file, browser.Disposition);
            var workbook = new Workbook(browser.Body);
            // Cells is keyed by A1-style reference, and each cell exposes a value and a number
            // format. The header row begins with srno.
            Assert.Equal("srno", workbook.Cells["A1"].value);
            Assert.True(workbook.Bordered);
            var nameCell = workbook.Cells.First(c => c.Value.value == name).Key;
            // The trailing digits of the name cell's reference give its row, so "B7" gives "7".
            string row = System.Text.RegularExpressions.Regex.Match(nameCell, @"\d+$").Value;
            // In that row, the load time is the cell with a datetime format whose stored number
            // has a fraction. Excel stores date-times as serial days, so 11:30 is stored as 0.479…
            // of a day.
            var loaded = workbook.Cells.First(c => c.Key.EndsWith(row) && c.Value.format == "yyyy-mm-dd hh:mm:ss" && c.Value.value.Contains('.'));
            // The invariant culture parses "." as the decimal point on any machine. FromOADate
            // turns the serial number back into a DateTime for comparison.
            Assert.Equal(DateTime.Parse(Today + " 11:30"), DateTime.FromOADate(double.Parse(loaded.Value.value, System.Globalization.CultureInfo.InvariantCulture)));
        }

        [Fact]
        public void OutboundRowIsMarkedWhenUpdated()
        {
            string agent = Db.User("Agent");
            // "returning SrNo" hands back the new row's key, which later selects that same row.
            int srNo = (int)Db.Scalar("insert into Exceed_Outbound (AgentName, Customer_Name) values ($1, 'Out Lead') returning SrNo", agent);
            var browser = Browser.SignedIn(agent);
            browser.Get("Schedular/Ex_OutList.aspx");
            Assert.Contains("Out Lead", browser.Html);
            // Edit and then Update on the row should set Updated to "Y" and ClickedDate to a
            // recent time, both of which the query requires.
            browser.PostBack("lnkEdit");
            browser.PostBack("lnkUpdate");
            Assert.Equal("Y", Db.Scalar("select Updated from Exceed_Outbound where SrNo = $1 and ClickedDate > now() - interval '1 day'", srNo));
        }
    }
}
