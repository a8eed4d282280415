/*
 * Covers the campaign menu, the dialler call pages, MenuCategory and CRMList. The dialler pages
 * read the call from the query string (AccountCode, Contact, Skill, AgentName) without any
 * sign-in. They log a tbl_CallData row on opening, and btnSave writes the disposition. Their
 * buttons redirect to a list when no Contact is given, and otherwise answer with a window.open
 * script whose query carries the call values. CRMList is a cascade: choosing a campaign fills
 * sub-campaigns, choosing a sub-campaign fills call types, and choosing a call type logs the whole
 * choice.
 */
using System;

namespace QuabeTo.Tests
{
    public class MenuTests
    {
        static int Campaign(string name, string url, string agent)
        {
            // The id lies between 100000 and int.MaxValue, which keeps it away from small ids.
            int campId = new Random().Next(100000, int.MaxValue);
            Db.Execute("insert into tbl_Campaign (CampID, Campaign, URL) values ($1, $2, $3)", campId, name, url);
            // The access row links the campaign to the agent. The menu lists only campaigns that
            // have such a row for the signed-in agent.
            Db.Execute("insert into tbl_CRMAccess (Camp_ID, AgentName) values ($1, $2)", campId, agent);
            return campId;
        }

        [Fact]
        public void MenuListsTheAgentsCampaignsAndOpensTheChosenOne()
        {
            string agent = Db.User("Agent"), name = Db.Unique("Camp");
            Campaign(name, "WebForm1.aspx", agent);
            Campaign(Db.Unique("Other"), "SyncTest.aspx", Db.Unique("someone"));
            var browser = new Browser();
            browser.SignIn(agent, "pw");
            browser.Get("Menu.aspx");
            Assert.Contains("alt=\"" + name + "\"", browser.Html);
            Assert.DoesNotContain("alt=\"Other", browser.Html);
            // btnApprove redirects to the listed campaign's URL.
            browser.Post("btnApprove");
            Assert.Equal("/WebForm1.aspx", browser.Redirects[0]);
        }

        [Fact]
        public void AdminOpensTheReportOfThePortalAccess()
        {
            // The shared admin user is created only when it does not exist yet, so reruns do not
            // duplicate it.
            Db.Execute("insert into m_user (UserName, Password, LoginType) select 'admin', 'pw', 'Admin' where not exists (select 1 from m_user where UserName = 'admin')");
            string report = Db.Unique("Report");
            int campId = Campaign(report, "SyncTest.aspx", "admin");
            Db.Execute("insert into t_PortalAccess (ID, Campaign, Agent, Active, Type) values ($1, $2, 'admin', 'Y', 'Report')", campId, report);
            // For admin, the expected redirect is the image row's URL, WebForm1.aspx, and not the
            // campaign's own URL.
            Db.Execute("insert into tbl_CRMImages (Campaign, Image, URL) values ($1, '', 'WebForm1.aspx')", report);
            var browser = new Browser();
            browser.SignIn("admin", "pw");
            browser.Get("Menu.aspx");
            browser.Post("btnApprove");
            Assert.Equal("/WebForm1.aspx", browser.Redirects[0]);
        }

        [Theory]
        [InlineData("CRM_Menu.aspx")]
        [InlineData("CRM_MenuNoComp.aspx")]
        public void DiallerCallIsLoggedThenSaveStoresDisposition(string page)
        {
            string contact = Db.Unique("05"), agent = Db.Unique("agent");
            Db.Execute("insert into tbl_CallData (Contact, Name) values ($1, 'Known Name')", contact);
            var browser = new Browser();
            // Skill AG_AR should show and store the language Arabic. The name already stored for
            // the contact is prefilled into the page.
            browser.Get(page + "?AccountCode=AC7&Contact=" + contact + "&Skill=AG_AR&AgentName=" + agent);
            Assert.Contains(">Arabic<", browser.Html);
            Assert.Contains("value=\"Known Name\"", browser.Html);
            // The row logged on opening already holds the language, name and account code under
            // this agent.
            Assert.Equal("Arabic|Known Name|AC7", Db.Scalar("select Language || '|' || Name || '|' || AccountCode from tbl_CallData where AgentName = $1", agent));

            // Saving changes the row logged on opening instead of adding one. The count of 2 is
            // the seeded row plus that logged row.
            browser.Post("btnSave", ("ddlDisp", "Call Back"), ("txtCustName", "New Name"));
            Assert.Contains("Data Submitted Successfully", browser.Html);
            Assert.Equal("Call Back|New Name", Db.Scalar("select Disposition || '|' || Name from tbl_CallData where Contact = $1 order by SrNo desc limit 1", contact));
            Assert.Equal(2L, Db.Scalar("select count(*) from tbl_CallData where Contact = $1", contact));
        }

        [Fact]
        public void SkillWithoutLanguageAndEmptyDispositionStoreNothing()
        {
            string contact = Db.Unique("05"), agent = Db.Unique("agent");
            var browser = new Browser();
            // Skill "AG" has no language suffix. Saving with nothing chosen should leave Language,
            // Disposition and Name as SQL NULL, not as empty text.
            browser.Get("CRM_Menu.aspx?AccountCode=AC8&Contact=" + contact + "&Skill=AG&AgentName=" + agent);
            browser.Post("btnSave");
            Assert.Equal(1L, Db.Scalar("select count(*) from tbl_CallData where Contact = $1 and Language is null and Disposition is null and Name is null", contact));
        }

        [Theory]
        [InlineData("CRM_Menu.aspx", "Ex_Sales", "/Schedular/Ex_SalesList.aspx?CallSource=Ex_SalesLeads")]
        [InlineData("CRM_MenuNoComp.aspx", "Ex_Service", "/Schedular/Ex_ServiceList?CallSource=Ex_ServiceLeads")]
        [InlineData("CRM_MenuOld.aspx", "btnMinor", "/TelteVio/SearchServices.aspx?CallSource=Minor%20Service")]
        [InlineData("MenuCategory.aspx?CallSource=AGCarCare", "AGCareCare", "/TelteVio/SearchServices.aspx?CallSource=AGCarCare")]
        [InlineData("MenuCategory.aspx?CallSource=AGUsedCars", "SellingCars", "/TelteVio/SearchBuySell.aspx?CallSource=SellingCars")]
        public void ButtonWithoutContactRedirectsToTheList(string page, string button, string target)
        {
            var browser = new Browser();
            browser.Get(page);
            // Without a Contact, each button redirects straight to its list, carrying its
            // CallSource.
            browser.Post(button);
            Assert.Equal(target, browser.Redirects[0]);
        }

        [Fact]
        public void ButtonWithContactOpensTheEntryPage()
        {
            var browser = new Browser();
            browser.Get("CRM_Menu.aspx?AccountCode=AC9&Contact=0509&Skill=EN&AgentName=" + Db.Unique("agent"));
            browser.Post("Ex_Service");
            // With a Contact, the page answers with a script that opens the entry page in a new
            // window, carrying the account, agent, contact and button's CallSource.
            Assert.Contains("window.open('Schedular/E_Appointment.aspx?AccountCode=AC9&AgentName=", browser.Html);
            Assert.Contains("&Contact=0509&CallSource=Ex_Service','_blank')", browser.Html);
        }

        [Theory]
        [InlineData("CRM_Menu.aspx?AccountCode=AC9&Skill=EN&", "Ex_Service")]
        [InlineData("CRM_MenuNoComp.aspx?AccountCode=AC9&Skill=EN&", "Ex_Service")]
        [InlineData("CRM_MenuOld.aspx?", "btnMinor")]
        [InlineData("MenuCategory.aspx?CallSource=AGServices&", "MinorService")]
        public void QueryValuesAreShownAndPassedOnEncoded(string page, string button)
        {
            var browser = new Browser();
            // The agent name contains an apostrophe, an ampersand and spaces. It must not appear
            // raw in the HTML.
            browser.Get(page + "Contact=0509&AgentName=" + Uri.EscapeDataString("O'Brien & Co"));
            Assert.DoesNotContain("O'Brien &", browser.Html);
            browser.Post(button);
            // When passed on, the name is form-encoded: spaces become "+", the apostrophe "%27"
            // and the ampersand "%26".
            Assert.Contains("AgentName=O%27Brien+%26+Co&Contact=", browser.Html);
        }

        [Fact]
        public void MenuWithoutAgentNameOpensTheEntryPageAndAutoTradingIsLoggedAsSuch()
        {
            var browser = new Browser();
            browser.Get("MenuCategory.aspx?CallSource=AGUsedCars&Contact=0508");
            browser.Post("BuyingCars");
            // With no AgentName in the query, the script still carries an empty "AgentName="
            // parameter.
            Assert.Contains("AG_BuyingCars.aspx?AgentName=&Contact=0508&CallSource=BuyingCars", browser.Html);
            browser.Get("CRM_Menu.aspx?AccountCode=AC9&Contact=0509&AgentName=" + Db.Unique("agent"));
            browser.Post("AGAuto");
            // The AGAuto button's CallSource is the text "AG Auto Trading", spaces included, not
            // the button id.
            Assert.Contains("&CallSource=AG Auto Trading','_blank')", browser.Html);
        }

        [Theory]
        [InlineData("CRM_Menu.aspx")]
        [InlineData("CRM_MenuNoComp.aspx")]
        public void FailedSaveIsShownAsAnError(string page)
        {
            string contact = Db.Unique("05");
            var browser = new Browser();
            browser.Get(page + "?AccountCode=AC7&Contact=" + contact + "&Skill=EN&AgentName=" + Db.Unique("agent"));
            // A 250-character name is expected to make the save fail. The page then shows an alert
            // beginning "Error. " and no success message.
            browser.Post("btnSave", ("txtCustName", new string('x', 250)));
            Assert.Contains("window.alert('Error. ", browser.Html);
            Assert.DoesNotContain("Data Submitted Successfully", browser.Html);
        }

        [Fact]
        public void MenuCategoryShowsOnlyTheSectionOfTheCallSource()
        {
            var browser = new Browser();
            // MenuCategory renders only the section of its CallSource. Buttons from the other
            // sections are absent.
            browser.Get("MenuCategory.aspx?CallSource=AGUsedCars");
            Assert.Contains("BuyingCars", browser.Html);
            Assert.DoesNotContain("MinorService", browser.Html);
            Assert.DoesNotContain("AGCareCare", browser.Html);
            Assert.DoesNotContain("Vehicle Testing Centre", browser.Html);
        }

        [Fact]
        public void CrmListCascadesAndLogsTheChosenCallType()
        {
            string agent = Db.User("Agent"), camp = Db.Unique("Camp"), sub = Db.Unique("Sub"), service = Db.Unique("Svc");
            int campaignId = (int)Db.Scalar("insert into tbl_Campaign (Campaign) values ($1) returning ID", camp);
            int subId = (int)Db.Scalar("insert into tbl_SubCampaign (Camp_ID, SubCampaign) values ($1, $2) returning ID", campaignId, sub);
            int serviceId = (int)Db.Scalar("insert into tbl_AGServiceMaster (SubCamp_ID, Services) values ($1, $2) returning ID", subId, service);
            var browser = new Browser();
            browser.SignIn(agent, "pw");
            browser.Get("CRMList.aspx");
            // The signed-in agent's name is prefilled.
            Assert.Contains("value=\"" + agent + "\"", browser.Html);
            // PostBack takes the event target, the argument and the posted fields. Selecting a
            // campaign fires the postback that fills the sub-campaign list.
            browser.PostBack("ddlCampaign", "", ("ddlCampaign", campaignId.ToString()));
            Assert.Contains(">" + sub + "<", browser.Html);
            browser.PostBack("ddlSubCamp", "", ("ddlSubCamp", subId.ToString()));
            Assert.Contains(">" + service + "<", browser.Html);
            browser.PostBack("ddlCallType", "", ("ddlCallType", serviceId.ToString()));
            // The logged row joins the three chosen names with fixed AccountCode, Contact and
            // Skill values that the page supplies itself.
            Assert.Equal(camp + "|" + sub + "|" + service + "|IN01222221234|050000000|AG",
                Db.Scalar("select Campaign || '|' || SubCampaign || '|' || CallType || '|' || AccountCode || '|' || Contact || '|' || Skill from tbl_CallData where AgentName = $1", agent));
        }

        [Fact]
        public void CrmListRefusesThePlaceholderAndShowsAFailedLog()
        {
            string agent = Db.User("Agent");
            int campaignId = (int)Db.Scalar("insert into tbl_Campaign (Campaign) values ($1) returning ID", Db.Unique("Camp"));
            int subId = (int)Db.Scalar("insert into tbl_SubCampaign (Camp_ID, SubCampaign) values ($1, 'Sub') returning ID", campaignId);
            int serviceId = (int)Db.Scalar("insert into tbl_AGServiceMaster (SubCamp_ID, Services) values ($1, 'Svc') returning ID", subId);
            var browser = Browser.SignedIn(agent);
            browser.Get("CRMList.aspx");
            browser.PostBack("ddlCampaign", "", ("ddlCampaign", campaignId.ToString()));
            browser.PostBack("ddlSubCamp", "", ("ddlSubCamp", subId.ToString()));
            // Switching back to the placeholder 0 empties the sub-campaign list. A call type
            // chosen afterwards is refused with a message, and no row is written.
            browser.PostBack("ddlCampaign", "", ("ddlCampaign", "0"));
            Assert.DoesNotContain(">Sub<", browser.Html);
            browser.PostBack("ddlCallType", "", ("ddlCallType", serviceId.ToString()));
            Assert.Contains("Please select Campaign", browser.Html);
            Assert.Equal(0L, Db.Scalar("select count(*) from tbl_CallData where AgentName = $1", agent));

            browser.PostBack("ddlCampaign", "", ("ddlCampaign", campaignId.ToString()));
            browser.PostBack("ddlSubCamp", "", ("ddlSubCamp", subId.ToString()));
            // A 60-character account code makes the log insert fail. An error is shown and the row
            // count stays zero.
            browser.PostBack("ddlCallType", "", ("ddlCallType", serviceId.ToString()), ("txtAccountCode", new string('1', 60)));
            Assert.Contains("Error. ", browser.Html);
            Assert.Equal(0L, Db.Scalar("select count(*) from tbl_CallData where AgentName = $1", agent));
        }
    }
}
