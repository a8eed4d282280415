/*
 * Integration tests that drive the site's pages through Browser and check the rendered HTML,
 * redirects, exported files and stored rows. Each test first seeds its own rows with SQL, usually
 * under names from Db.Unique so rows left by other tests do not match. It then signs in, or stays
 * anonymous, and opens or posts pages. Every Post and PostBack rebuilds the form from the page
 * last loaded, so the order of the calls inside a test matters. Several tests finish by reading
 * the tables back to confirm what a save wrote.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace QuabeTo.Tests
{
    public class AgTests
    {
        /// <summary>
        /// Gathers the suffixes after ctl00_ of every li and img id, in page order, joined by
        /// single spaces, so a whole menu is compared as one string and any item the page leaves
        /// out simply drops from it.
        /// </summary>
        static string Items(Browser browser)
        {
            return string.Join(" ", Regex.Matches(browser.Html, @"<(?:li|img) id=""ctl00_(\w+)""").Select(m => m.Groups[1].Value));
        }

        /// <summary>
        /// Each row gives a query string, a login type (null stays anonymous) and the expected
        /// menu. A Complaint call source drops headerimg, ag_list and ag_service. An Agent gets
        /// Outbound, schedular and ag_login on top. Deira and anonymous visitors see only headerimg
        /// ag_newvtc ag_log.
        /// </summary>
        [Theory]
        [InlineData("?Contact=0501&CallSource=Complaint", null, "ag_newservice ag_newused ag_newvtc ag_newdeal ag_newauto ag_log")]
        [InlineData("?Contact=0501&CallSource=AGServices", null, "headerimg ag_list ag_service ag_newservice ag_newused ag_newvtc ag_newdeal ag_newauto ag_log")]
        [InlineData("?Contact=0501", null, "headerimg ag_list ag_service ag_newservice ag_newused ag_newvtc ag_newdeal ag_newauto ag_log")]
        [InlineData("", "Agent", "headerimg ag_list Outbound ag_service schedular ag_newservice ag_newused ag_newvtc ag_newdeal ag_newauto ag_login ag_log")]
        [InlineData("", "Deira", "headerimg ag_newvtc ag_log")]
        [InlineData("", null, "headerimg ag_newvtc ag_log")]
        public void Site1MasterShowsTheItemsOfTheCallOrUser(string query, string loginType, string items)
        {
            // A null login type leaves the browser without a session, so the page renders for an
            // anonymous visitor.
            var browser = loginType == null ? new Browser() : Browser.SignedIn(Db.User(loginType));
            browser.Get("TelteVio/ServiceCalender.aspx" + query);
            Assert.Equal(items, Items(browser));
        }

        [Fact]
        public void CarServiceTeamSeesItsBranchLeadsAndExportsThem()
        {
            string user = Db.User("Deira", "AGService_Deira"), name = Db.Unique("Deira");
            Db.Execute("insert into tbl_AG_Services (Customer_Name, Branch, SubCategory) values ($1, 'Deira', 'Minor Service')", name);
            Db.Execute("insert into tbl_AG_Services (Customer_Name, Branch) values ($1, 'DIP')", name + " dip");
            var browser = Browser.SignedIn(user);
            // Redirects[0] is the first hop taken by the sign-in post, which places this team user
            // on its leads list.
            Assert.Equal("/TelteVio/AG_LeadsList_TeamNew.aspx", browser.Redirects[0]);
            Assert.Contains("value=\"AG Car Service\"", browser.Html);
            Assert.DoesNotContain("ddlSub", browser.Html);
            Assert.Contains(name, browser.Html);
            // The DIP row shares the name as a prefix, so this proves the list is filtered by
            // branch and does not merely omit the name.
            Assert.DoesNotContain(name + " dip", browser.Html);
            Assert.Contains("MainContent_GVSearch", browser.Html);

            // The export replaces Body with the workbook bytes, and Disposition carries the file
            // name built from the entity.
            browser.Post("btnExport");
            Assert.Contains("AG Car Service.xlsx", browser.Disposition);
            Assert.Contains(new Workbook(browser.Body).Cells.Values, c => c.value == name);
        }

        [Fact]
        public void UsedCarBuyerSeesBuyingLeadsInItsGrid()
        {
            string user = Db.User("Buyer_Executive", "AG Used Car"), name = Db.Unique("Buy");
            // One insert adds a Buying Cars row and a Selling Cars row; only the first may appear
            // in the grid.
            Db.Execute("insert into tbl_AG_BuyingCars (Customer_Name, Branch, LeadType) values ($1, 'Buyer_Executive', 'Buying Cars'), ($2, 'Buyer_Executive', 'Selling Cars')", name, name + " sell");
            var browser = Browser.SignedIn(user);
            Assert.Contains("MainContent_gvUsed", browser.Html);
            Assert.DoesNotContain("MainContent_GVSearch", browser.Html);
            Assert.Contains(name, browser.Html);
            Assert.DoesNotContain(name + " sell", browser.Html);
        }

        static string Visible(Browser browser)
        {
            // Reports which of these div ids exist in the markup, in the array's fixed order and
            // not page order, so the expected strings in the theory below follow this order.
            return string.Join(" ", new[] { "carcaresub", "leadtypeSelling", "app", "branch", "make", "year", "plate", "trading1", "UsedCar", "trading", "calltype", "leadchannel", "camptype", "CustStatus", "KnowAbout" }
                .Where(id => browser.Html.Contains("<div id=\"" + id + "\"")));
        }

        [Theory]
        [InlineData("Deira", "AG Car Service", "tbl_AG_Services", "AG Car Service",
            "carcaresub app branch make year plate calltype leadchannel camptype CustStatus KnowAbout")]
        [InlineData("Buyer_Executive", "AG Used Car", "tbl_AG_BuyingCars", "AG Used Car",
            "app branch make year UsedCar calltype leadchannel camptype")]
        [InlineData("VTC", "Vehicle Testing Centre", "tbl_AGVehicleTesting", "Vehicle Testing Centre",
            "app branch make year plate")]
        [InlineData("Parts", "Auto Trading", "tbl_AG_Autodealership", "Auto Trading",
            "make year trading1 trading leadchannel")]
        public void LeadOfAnEntityStoresTheClientsAnswer(string loginType, string entity, string table, string agEntity, string rows)
        {
            string name = Db.Unique("Lead");
            // Some tables need one more column for the page to read the lead: LeadType for buying
            // cars, AG_Entity for auto trading. extra and value must stay paired.
            string extra = table == "tbl_AG_BuyingCars" ? ", LeadType" : table == "tbl_AG_Autodealership" ? ", AG_Entity" : "";
            string value = table == "tbl_AG_BuyingCars" ? ", 'Buying Cars'" : table == "tbl_AG_Autodealership" ? ", 'Auto Trading'" : "";
            // returning SrNo yields the new key, which is then used in the URL and in the checks
            // that follow.
            int srNo = (int)Db.Scalar("insert into " + table + " (Customer_Name" + extra + ") values ($1" + value + ") returning SrNo", name);
            var browser = Browser.SignedIn(Db.User(loginType));
            // Entity is escaped, so "AG Car Service" travels as AG%20Car%20Service. The dates are
            // left empty.
            browser.Get("TelteVio/AGEntitys.aspx?SrNo=" + srNo + "&Entity=" + Uri.EscapeDataString(entity) + "&StartDate=&EndDate=");
            Assert.Contains(name, browser.Html);
            Assert.Equal(rows, Visible(browser));
            browser.Post("btnSave", ("ddlAGTeamStatus", "Booked"), ("txtCallSummary", "visit Sunday"));
            Assert.Contains("submitAndClose();", browser.Html);
            // DataSrNo is compared with srNo.ToString(), so it is held as text. The || joins give
            // "Booked|visit Sunday" only when both fields were stored.
            Assert.Equal("Booked|visit Sunday", Db.Scalar("select ClientStatus || '|' || ClientRemarks from tbl_AG_ClientData where Entity = $1 and DataSrNo = $2", agEntity, srNo.ToString()));
            // Saving the answer also flags the source row with ClientUpdate = 'Y'.
            Assert.Equal("Y", Db.Scalar("select ClientUpdate from " + table + " where SrNo = $1", srNo));
        }

        [Fact]
        public void AutoTradingTeamSeesItsTradingLeads()
        {
            string name = Db.Unique("Trade");
            Db.Execute("insert into tbl_AG_Autodealership (Customer_Name, AG_Entity, TradingType, Branch) values ($1, 'Auto Trading', 'Parts Trading', 'Parts')", name);
            var browser = Browser.SignedIn(Db.User("Parts", "AG Auto Trading"));
            browser.Get("TelteVio/AG_LeadsList_TeamNew.aspx");
            Assert.Contains(name, browser.Html);
        }

        [Fact]
        public void LeadRefusesTheSelectStatus()
        {
            int srNo = (int)Db.Scalar("insert into tbl_AG_Services (Customer_Name) values ('No Status') returning SrNo");
            var browser = Browser.SignedIn(Db.User("Deira"));
            browser.Get("TelteVio/AGEntitys.aspx?SrNo=" + srNo + "&Entity=AG%20Car%20Service");
            // No status is set. FormFields therefore posts the dropdown's first option, which the
            // page rejects while keeping the popup panel displayed.
            browser.Post("btnSave");
            Assert.Contains("Please Select Status", browser.Html);
            Assert.Contains("PanelDiplay2\" style=\"display:block", browser.Html);
            // count(*) is a bigint, hence 0L.
            Assert.Equal(0L, Db.Scalar("select count(*) from tbl_AG_ClientData where DataSrNo = $1", srNo.ToString()));
        }

        [Fact]
        public void AgEntityStoresTheStatusChosenAndReplacesItOnTheNextSave()
        {
            string agent = Db.User("Deira", "AGService_Deira"), name = Db.Unique("Entity");
            int srNo = (int)Db.Scalar("insert into tbl_AG_Services (Customer_Name, SubCategory, Branch, Vehicle_Make, Vehicle_Model) values ($1, 'Car Wash', 'Deira', 'Nissan', 'Patrol') returning SrNo", name);
            var browser = Browser.SignedIn(agent);
            browser.Get("TelteVio/AG_Entity.aspx?SrNo=" + srNo);
            Assert.Contains(name, browser.Html);
            Assert.Contains(">Patrol<", browser.Html);
            browser.Post("btnSave", ("ddlAGTeamStatus", "Contacted"), ("txtCallSummary", "no answer"));
            // After the first save the page sends the agent on by script to the scheduler list for
            // that agent.
            Assert.Contains("window.location='../Schedular/SchedularList.aspx?Agent=" + agent + "'", browser.Html);
            browser.Get("TelteVio/AG_Entity.aspx?SrNo=" + srNo);
            browser.Post("btnSave", ("ddlAGTeamStatus", "Interested"), ("txtCallSummary", "wants a quote"));
            Assert.DoesNotContain("Error.", browser.Html);
            // string_agg joins every row with this DataSrNo. A single entry carrying the second
            // save's values shows that the first row was replaced and not duplicated.
            Assert.Equal("AG Car Service|Car Wash|" + agent + "|wants a quote|Interested",
                Db.Scalar("select string_agg(Entity || '|' || SubEntity || '|' || ClientTeam || '|' || ClientRemarks || '|' || ClientStatus, ',') from tbl_AG_ClientData where DataSrNo = $1", srNo.ToString()));

            browser.Get("TelteVio/AG_LeadsList_TeamNew.aspx");
            // The tempered (?!</tr>) part makes the match begin at the last <tr> before the name.
            // Singleline lets it span lines, so each match is exactly one table row.
            var rows = Regex.Matches(browser.Html, @"<tr>(?:(?!</tr>).)*" + name + ".*?</tr>", RegexOptions.Singleline);
            Assert.Single(rows);
            Assert.Contains("<td>Interested</td>", rows[0].Value);
        }

        [Fact]
        public void OutboundListShowsTheAgentsCountsAndNewLeads()
        {
            string agent = Db.User("Agent"), name = Db.Unique("New");
            int srNo = (int)Db.Scalar("insert into EX_SALESDetails (Customer_Name, agent_name, CallStatus) values ($1, $2, 'Not Called') returning SrNo", name, agent);
            Db.Execute("insert into EX_SALESDetails (Customer_Name, agent_name, CallStatus) values ('Other Agent Lead', 'someone', 'Not Called')");
            Db.Execute("insert into tbl_Exceed_Services (Customer_Name, Agent_Name, DataLoadDate) values ($1, $2, '2024-02-02')", name + " range", agent);
            var browser = Browser.SignedIn(agent);
            browser.Get("TelteVio/Ex_OutboundList.aspx");
            // These rows are inserted after the page was loaded. The counts row checked next comes
            // from that earlier HTML (1 new, 0, 0), while the following postbacks query again and
            // find them.
            Db.Execute("insert into EX_SALESDetails (Customer_Name, agent_name, CallStatus) values ('Follow Lead', $1, '1'), ('Visit Lead', $1, '3')", agent);
            Assert.Contains("<td>" + agent + "</td><td>1</td><td>0</td><td>0</td>", browser.Html);
            browser.PostBack("lnkFollowups");
            Assert.Contains("Follow Lead", browser.Html);
            Assert.DoesNotContain(name, browser.Html);
            // Status '1' lists under follow-ups and '3' under appointments, as the assertions on
            // each postback show.
            browser.PostBack("lnkAppointments");
            Assert.Contains("Visit Lead", browser.Html);
            browser.PostBack("lnkNewLead");
            Assert.Contains(name, browser.Html);
            Assert.DoesNotContain("Other Agent Lead", browser.Html);
            // LinkTarget finds the postback target of the link whose text is the SrNo. Posting it
            // makes the page open the entry page by script.
            browser.PostBack(browser.LinkTarget(srNo.ToString()));
            Assert.Contains("window.open('Ex_Entry.aspx?srno=", browser.Html);
            // The range 2024-02-01 to 2024-02-03 contains the DataLoadDate 2024-02-02 seeded
            // above.
            browser.Post("btndaterange", ("txtrangestart", "2024-02-01"), ("txtrangeend", "2024-02-03"));
            Assert.Contains(name + " range", browser.Html);
        }

        /// <summary>
        /// Adds the sub-campaign under Camp_ID 1 only when no row with that name exists. min(ID)
        /// then returns the same ID every time, even if duplicates already exist.
        /// </summary>
        static int Section(string name)
        {
            Db.Execute("insert into tbl_SubCampaign (Camp_ID, SubCampaign) select 1, $1 where not exists (select 1 from tbl_SubCampaign where Camp_ID = 1 and SubCampaign = $1)", name);
            return (int)Db.Scalar("select min(ID) from tbl_SubCampaign where Camp_ID = 1 and SubCampaign = $1", name);
        }

        [Fact]
        public void SearchFindsCarServiceLeadsByPlateAndOpensAgServices()
        {
            int section = Section("AG Car Service");
            string plate = Db.Unique("P"), agent = Db.User("Agent");
            Db.Execute("insert into tbl_AGServiceMaster (SubCamp_ID, Services) values ($1, 'Minor Service')", section);
            int srNo = (int)Db.Scalar("insert into tbl_AG_Services (Customer_Name, Plate_Number, Agent_Name) values ('Plate Lead', $1, $2) returning SrNo", plate, agent);
            Db.Execute("insert into tbl_AG_Services (Customer_Name, Plate_Number, Agent_Name) values ('Other Plate', 'Z 9', $1)", agent);
            var browser = Browser.SignedIn(agent);
            browser.Get("TelteVio/SearchServices.aspx");
            // Mimics the dropdown's AutoPostBack: an empty argument with the new selection posted.
            // Selecting the section fills the sub-category list with its services.
            browser.PostBack("ddlSections", "", ("ddlSections", section.ToString()));
            Assert.Contains(">Minor Service<", browser.Html);
            browser.PostBack("ddlSections", "", ("ddlSections", "0"));
            Assert.DoesNotContain(">Minor Service<", browser.Html);
            // The section is chosen again before searching, because the search post must carry a
            // sub-category that the list currently holds.
            browser.PostBack("ddlSections", "", ("ddlSections", section.ToString()));
            browser.Post("btnSubmit", ("rdlCheck", "PlateNumber"), ("txtSearchh", plate), ("ddlSubCategory", "Minor Service"));
            Assert.Contains("Plate Lead", browser.Html);
            Assert.DoesNotContain("Other Plate", browser.Html);
            browser.PostBack("lnkSrNo");
            Assert.StartsWith("/TelteVio/AGServices.aspx?srno=" + srNo + "&CallSource=", browser.Redirects[0]);
        }

        [Fact]
        public void SearchAsksForWhatIsMissing()
        {
            var browser = Browser.SignedIn(Db.User("Agent"));
            browser.Get("TelteVio/SearchServices.aspx");
            // The three posts hit the checks in order: no radio chosen, then empty search text,
            // then no sub-category.
            browser.Post("btnSubmit", ("txtSearchh", "x"));
            Assert.Contains("Please check radio buttons", browser.Html);
            browser.Post("btnSubmit", ("rdlCheck", "CustomerName"), ("txtSearchh", ""));
            Assert.Contains("Please enter search detail", browser.Html);
            browser.Post("btnSubmit", ("rdlCheck", "CustomerName"), ("txtSearchh", "x"));
            Assert.Contains("Please select Sub Category", browser.Html);
        }

        [Fact]
        public void CalendarColoursAppointmentDaysAndListsTheChosenOne()
        {
            var today = DateTime.UtcNow.Date;
            // empty is the first of the month, or the 2nd when today is the 1st, so it is never
            // today. The delete below clears the day before, the day itself and the day after, so
            // that day has no appointments.
            var empty = today.Day == 1 ? today.AddDays(1) : today.AddDays(1 - today.Day);
            Db.Execute("delete from tbl_AG_Services where Appointment_Date between $1 and $2", empty.AddDays(-1), empty.AddDays(1));
            Db.Execute("insert into tbl_AG_Services (Customer_Name, Appointment_Date, Timing_Slot, Branch) values ('Calendar Lead', $1, '10:00', 'Sharjah')", today);
            var browser = new Browser();
            browser.Get("TelteVio/ServiceCalender.aspx");
            // The Calendar's postback argument is the day count from 1 January 2000; for example,
            // 31 January 2000 gives 30.
            string day = ((int)(today - new DateTime(2000, 1, 1)).TotalDays).ToString();
            Assert.Matches("background-color:Wheat;[^>]*><a href=\"javascript:__doPostBack\\('ctl00\\$MainContent\\$Calendar1','" + day + "'\\)", browser.Html);
            browser.PostBack("Calendar1", day);
            Assert.Contains("Calendar Lead", browser.Html);
            Assert.Contains("MainContent_gvPivot", browser.Html);
            Assert.Contains("<th scope=\"col\">sharjah</th>", browser.Html);
            Assert.Contains("title=\"10:00\"", browser.Html);
            // The slot image is fetched by a separate anonymous browser and must come back as a
            // JPEG with status OK.
            var dot = new Browser();
            dot.Get(Regex.Match(browser.Html, "<img title=\"10:00\" src=\"([^\"]+)\"").Groups[1].Value);
            Assert.Equal((System.Net.HttpStatusCode.OK, "image/jpeg"), (dot.Status, dot.ContentType));

            // Choosing the empty day must render neither the pivot grid nor the search grid.
            browser.PostBack("Calendar1", ((int)(empty - new DateTime(2000, 1, 1)).TotalDays).ToString());
            Assert.DoesNotContain("MainContent_gvPivot", browser.Html);
            Assert.DoesNotContain("MainContent_GVSearch", browser.Html);
        }
    }
}
