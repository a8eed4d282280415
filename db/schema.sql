-- QuabeTo CRM schema (PostgreSQL 15): the tables, views and routines the pages use, named as the code names them.
-- Loaded into a fresh database by run.sh. No seed rows.

create table m_user (
    ID serial primary key,
    UserName varchar(100) not null,
    Password varchar(100) not null,
    LoginType varchar(50),
    Entity varchar(100)
);

-- Agent menus: campaigns an agent may use (Menu, CRMList), the admin's report access, calls logged by the dialler pages.
create table tbl_Campaign (
    ID serial primary key,
    CampID int,
    Campaign varchar(100),
    URL varchar(300)
);

create table tbl_CRMAccess (
    ID serial primary key,
    Camp_ID int,
    AgentName varchar(100)
);

create table t_PortalAccess (
    ID int primary key,
    Campaign varchar(100),
    Agent varchar(100),
    Active varchar(10),
    Type varchar(50)
);

create table tbl_CRMImages (
    ID serial primary key,
    Campaign varchar(100),
    Image varchar(300),
    URL varchar(300)
);

create table tbl_SubCampaign (
    ID serial primary key,
    Camp_ID int,
    SubCampaign varchar(100)
);

create table tbl_AGServiceMaster (
    ID serial primary key,
    SubCamp_ID int,
    Services varchar(100)
);

create table tbl_CallData (
    SrNo serial primary key,
    AccountCode varchar(50),
    AgentName varchar(100),
    Contact varchar(50),
    Skill varchar(50),
    Language varchar(50),
    Disposition varchar(100),
    Name varchar(200),
    Campaign varchar(100),
    SubCampaign varchar(100),
    CallType varchar(100),
    CallDate timestamp default now()
);

-- A blank SrNo logs a new call; otherwise the call of that SrNo gets the values given.
create procedure sp_CallData_Insert(AccountCode varchar default null, AgentName varchar default null,
    Contact varchar default null, Skill varchar default null, SrNo varchar default null, Language varchar default null,
    Disposition varchar default null, Name varchar default null)
language plpgsql as $$
#variable_conflict use_variable
begin
    if coalesce(SrNo, '') = '' then
        insert into tbl_CallData (AccountCode, AgentName, Contact, Skill, Language, Disposition, Name)
        values (AccountCode, AgentName, Contact, Skill, Language, Disposition, Name);
    else
        update tbl_CallData c set AccountCode = AccountCode, AgentName = AgentName, Contact = Contact, Skill = Skill,
            Language = Language, Disposition = Disposition, Name = Name
        where c.SrNo = SrNo::int;
    end if;
end $$;

create procedure sp_CallData_InsertData(AccountCode varchar default null, Contact varchar default null,
    Skill varchar default null, Campaign varchar default null, SubCampaign varchar default null,
    CallType varchar default null, AgentName varchar default null, SrNo varchar default null)
language plpgsql as $$
#variable_conflict use_variable
begin
    if coalesce(SrNo, '') = '' then
        insert into tbl_CallData (AccountCode, Contact, Skill, Campaign, SubCampaign, CallType, AgentName)
        values (AccountCode, Contact, Skill, Campaign, SubCampaign, CallType, AgentName);
    else
        update tbl_CallData c set AccountCode = AccountCode, Contact = Contact, Skill = Skill, Campaign = Campaign,
            SubCampaign = SubCampaign, CallType = CallType, AgentName = AgentName
        where c.SrNo = SrNo::int;
    end if;
end $$;

-- Complaints (Complaint/DashBoard): an agent's complaints and their counts per day.
create table tbl_Complaint (
    SrNo serial primary key,
    Agent_Name varchar(100),
    DataLoadDate timestamp default now(),
    Customer_Name varchar(200),
    Contact varchar(50),
    Nature varchar(100),
    Comp_Status varchar(50)
);

create view vw_ComplaintCounts as
select Agent_Name, DataLoadDate::date as DataLoadDate, count(*) as Recieved,
    count(*) filter (where coalesce(Comp_Status, '') <> 'Closed') as CaseOpen,
    count(*) filter (where Comp_Status = 'Closed') as CaseClosed
from tbl_Complaint
group by Agent_Name, DataLoadDate::date;

-- An empty date bound is no bound; the end date counts whole.
create function in_date_range(value timestamp, StartDate varchar, EndDate varchar)
returns boolean
language sql immutable as $$
    select (coalesce(StartDate, '') = '' or value >= StartDate::date)
       and (coalesce(EndDate, '') = '' or value < EndDate::date + 1)
$$;

-- The agent's complaints loaded within the dates (an empty bound is no bound) that match SearchVar (empty: all).
create function sp_ComplaintGetData(StartDate varchar default null, EndDate varchar default null,
    Agent varchar default null, SearchVar varchar default null)
returns table (SrNo int, Agent_Name varchar, DataLoadDate timestamp, Customer_Name varchar, Contact varchar,
    Nature varchar, Comp_Status varchar)
language sql as $$
    select c.SrNo, c.Agent_Name, c.DataLoadDate, c.Customer_Name, c.Contact, c.Nature, c.Comp_Status
    from tbl_Complaint c
    where c.Agent_Name = Agent and in_date_range(c.DataLoadDate, StartDate, EndDate)
      and (coalesce(SearchVar, '') = '' or c.SrNo::text = SearchVar or c.Customer_Name ilike '%' || SearchVar || '%'
           or c.Contact like '%' || SearchVar || '%')
    order by c.SrNo desc
$$;

-- Exceed service appointments (Complaint/Search, Schedular/SchedularList, Galveria's Service leads).
create table tbl_Appointment (
    SrNo serial primary key,
    AgentName varchar(100),
    Name varchar(200),
    PhoneNumber varchar(50),
    emailid varchar(200),
    Contact_Other varchar(50),
    Language varchar(50),
    Model varchar(100),
    Plate varchar(50),
    VIN varchar(50),
    InquiryType varchar(100),
    CallStatus varchar(100),
    Showroom varchar(100),
    Remarks varchar(1000),
    Nationality varchar(100),
    Description_Hours varchar(1000),
    Service_Contract varchar(100),
    App_Date date,
    App_Time varchar(50),
    App_Status varchar(50),
    Type varchar(50),
    Branch varchar(50),
    ClientUpdate varchar(10),
    DataLoadDate timestamp default now()
);

-- Appointments by the one search value given (Plate, Mobile or VIN); a blank AgentName is every agent's.
create function sp_AppointmentSearch(Plate varchar default null, Mobile varchar default null,
    VIN varchar default null, AgentName varchar default null)
returns setof tbl_Appointment
language sql as $$
    select a.* from tbl_Appointment a
    where (sp_AppointmentSearch.Plate is null or a.Plate = sp_AppointmentSearch.Plate)
      and (Mobile is null or a.PhoneNumber = Mobile)
      and (sp_AppointmentSearch.VIN is null or a.VIN = sp_AppointmentSearch.VIN)
      and (coalesce(sp_AppointmentSearch.AgentName, '') = '' or a.AgentName = sp_AppointmentSearch.AgentName)
    order by a.SrNo
$$;

-- The appointments of a showroom on a day.
create function sp_Sechedular(Date varchar default null, Showroom varchar default null)
returns setof tbl_Appointment
language sql as $$
    select a.* from tbl_Appointment a
    where a.App_Date = nullif(sp_Sechedular.Date, '')::date and a.Showroom = sp_Sechedular.Showroom
    order by a.App_Time, a.SrNo
$$;

-- Sales records (Schedular/Sales).
create table tbl_Nationality (
    Nationality varchar(10) primary key,
    Nationality_Desc varchar(100)
);

create table tbl_SalesDetails (
    SrNo serial primary key, Name varchar(200), EmailId varchar(200), PhoneNumber varchar(50), DOB varchar(50),
    Age varchar(10), Nationality varchar(100), VIN varchar(50), Plate varchar(50), Service_Contract varchar(100),
    Model varchar(100), Variant varchar(100), Color varchar(50), Interior varchar(50), Insurance varchar(100),
    Type varchar(100), Tinting varchar(100), Ceramic varchar(100), Registration varchar(100), Campaign varchar(100),
    PaymentMode varchar(100), PaymentModeDetail varchar(200), BankType varchar(100), SC varchar(100), Qty varchar(10),
    Invoice varchar(100), Date timestamp, CustomerAccount varchar(100), InvoiceAccount varchar(100),
    SalesOrder varchar(100), Voucher varchar(100), ICInvoiceID varchar(100), FTInvoiceStatus varchar(100),
    Details varchar(1000), Currency varchar(10), InvoiceName varchar(100), AgentName varchar(100),
    CallStatus varchar(100), InvoiceDate timestamp, Showroom varchar(100), SalesType varchar(100),
    DeliveryStatus varchar(100), DeliveryDate timestamp, AgeCategory varchar(50)
);

-- A blank SrNo adds a sales record; otherwise the record of that SrNo gets every field given.
create procedure sp_Sales_InsertData(Name varchar default null, EmailId varchar default null,
    PhoneNumber varchar default null, DOB varchar default null, Age varchar default null,
    Nationality varchar default null, VIN varchar default null, Plate varchar default null,
    ServiceContract varchar default null, SrNo varchar default null, Model varchar default null,
    Variant varchar default null, Color varchar default null, Interior varchar default null,
    Insurance varchar default null, Type varchar default null, Tinting varchar default null,
    Ceramic varchar default null, Registration varchar default null, Campaign varchar default null,
    PaymentMode varchar default null, PaymentModeDetail varchar default null, BankType varchar default null,
    SC varchar default null, Qty varchar default null, Invoice varchar default null, Date varchar default null,
    CustomerAccount varchar default null, InvoiceAccount varchar default null, SalesOrder varchar default null,
    Voucher varchar default null, ICInvoiceID varchar default null, FTInvoiceStatus varchar default null,
    Details varchar default null, Currency varchar default null, InvoiceName varchar default null,
    AgentName varchar default null, CallStatus varchar default null, InvoiceDate varchar default null,
    Showroom varchar default null, SalesType varchar default null, DeliveryStatus varchar default null,
    DeliveryDate varchar default null, AgeCategory varchar default null)
language plpgsql as $$
#variable_conflict use_variable
declare
    row_no int := nullif(SrNo, '')::int;
begin
    if row_no is null then
        insert into tbl_SalesDetails (Name) values (Name) returning tbl_SalesDetails.SrNo into row_no;
    end if;
    update tbl_SalesDetails s set Name = Name, EmailId = EmailId, PhoneNumber = PhoneNumber, DOB = DOB, Age = Age,
        Nationality = Nationality, VIN = VIN, Plate = Plate, Service_Contract = ServiceContract, Model = Model,
        Variant = Variant, Color = Color, Interior = Interior, Insurance = Insurance, Type = Type, Tinting = Tinting,
        Ceramic = Ceramic, Registration = Registration, Campaign = Campaign, PaymentMode = PaymentMode,
        PaymentModeDetail = PaymentModeDetail, BankType = BankType, SC = SC, Qty = Qty, Invoice = Invoice,
        Date = Date::timestamp, CustomerAccount = CustomerAccount, InvoiceAccount = InvoiceAccount,
        SalesOrder = SalesOrder, Voucher = Voucher, ICInvoiceID = ICInvoiceID, FTInvoiceStatus = FTInvoiceStatus,
        Details = Details, Currency = Currency, InvoiceName = InvoiceName, AgentName = AgentName,
        CallStatus = CallStatus, InvoiceDate = InvoiceDate::timestamp, Showroom = Showroom, SalesType = SalesType,
        DeliveryStatus = DeliveryStatus, DeliveryDate = DeliveryDate::timestamp, AgeCategory = AgeCategory
    where s.SrNo = row_no;
end $$;

-- Exceed sales leads (Galveria's Sales leads).
create table tbl_Exceed_Services (
    SrNo serial primary key,
    Agent_Name varchar(100),
    Customer_Name varchar(200),
    Contact varchar(50),
    email varchar(200),
    Contact_Other varchar(50),
    Language varchar(50),
    Model varchar(100),
    CarMake varchar(100),
    CarYear varchar(10),
    Line varchar(100),
    Trim varchar(100),
    Process varchar(100),
    Source varchar(100),
    CallStatus varchar(100),
    Preferred_Showroom_Location varchar(100),
    Description varchar(1000),
    LeadStatus varchar(100),
    Lead_ID varchar(50),
    Emirates varchar(100),
    Branch varchar(50),
    ClientUpdate varchar(10),
    DataLoadDate timestamp default now()
);

-- What the client's team (dealer, branch) answered on a lead of an entity.
create table tbl_AG_ClientData (
    ID serial primary key,
    DataSrNo varchar(50),
    Entity varchar(100),
    SubEntity varchar(100),
    ClientTeam varchar(100),
    ClientRemarks varchar(2000),
    ClientStatus varchar(100),
    UpdatedDate timestamp default now()
);

-- A blank ID replaces the answer the lead already has for that entity, or adds one when it has none;
-- otherwise the answer of that ID is replaced.
create procedure sp_AG_ClientInsert(DataSrNo varchar default null, Entity varchar default null,
    SubEntity varchar default null, ClientTeam varchar default null, ClientRemarks varchar default null,
    ClientStatus varchar default null, ID varchar default null)
language plpgsql as $$
#variable_conflict use_variable
begin
    if coalesce(ID, '') = '' then
        select c.ID into ID from tbl_AG_ClientData c where c.DataSrNo = DataSrNo and c.Entity = Entity;
    end if;
    if ID is null then
        insert into tbl_AG_ClientData (DataSrNo, Entity, SubEntity, ClientTeam, ClientRemarks, ClientStatus)
        values (DataSrNo, Entity, SubEntity, ClientTeam, ClientRemarks, ClientStatus);
    else
        update tbl_AG_ClientData c set DataSrNo = DataSrNo, Entity = Entity, SubEntity = SubEntity,
            ClientTeam = ClientTeam, ClientRemarks = ClientRemarks, ClientStatus = ClientStatus, UpdatedDate = now()
        where c.ID = ID::int;
    end if;
end $$;

create view CV_EX_SALES as
select s.*, c.ID as Clientid, c.ClientStatus, c.ClientRemarks
from tbl_Exceed_Services s left join tbl_AG_ClientData c on c.Entity = 'Sales' and c.DataSrNo = s.SrNo::text;

create view CV_EX_SERVICE as
select a.*, c.ID as Clientid, c.ClientStatus, c.ClientRemarks
from tbl_Appointment a left join tbl_AG_ClientData c on c.Entity = 'Service' and c.DataSrNo = a.SrNo::text;

-- Lead lists (Schedular/Ex_*): an agent's leads, or a branch's (Dubai, Abudhabi) of a type (Service, Spare parts),
-- loaded within the dates; the Client lists add what the client's team answered.
create function sp_Ex_ServiceLeadsList(StartDate varchar default null, EndDate varchar default null,
    AgentName varchar default null)
returns setof tbl_Appointment
language sql as $$
    select a.* from tbl_Appointment a
    where a.AgentName = sp_Ex_ServiceLeadsList.AgentName and in_date_range(a.DataLoadDate, StartDate, EndDate)
    order by a.SrNo
$$;

create function sp_Ex_TeamServiceLeadsList(StartDate varchar default null, EndDate varchar default null,
    Type varchar default null, Branch varchar default null)
returns setof tbl_Appointment
language sql as $$
    select a.* from tbl_Appointment a
    where a.Type = sp_Ex_TeamServiceLeadsList.Type and a.Branch = sp_Ex_TeamServiceLeadsList.Branch
      and in_date_range(a.DataLoadDate, StartDate, EndDate)
    order by a.SrNo
$$;

create function sp_Ex_Client_Service(StartDate varchar default null, EndDate varchar default null,
    Type varchar default null, Branch varchar default null)
returns setof CV_EX_SERVICE
language sql as $$
    select a.* from CV_EX_SERVICE a
    where a.Type = sp_Ex_Client_Service.Type and a.Branch = sp_Ex_Client_Service.Branch
      and in_date_range(a.DataLoadDate, StartDate, EndDate)
    order by a.SrNo
$$;

create function sp_Ex_LeadsList(StartDate varchar default null, EndDate varchar default null,
    AgentName varchar default null)
returns setof tbl_Exceed_Services
language sql as $$
    select s.* from tbl_Exceed_Services s
    where s.Agent_Name = AgentName and in_date_range(s.DataLoadDate, StartDate, EndDate)
    order by s.SrNo
$$;

create function sp_Ex_TeamLeadsList(StartDate varchar default null, EndDate varchar default null,
    Branch varchar default null)
returns setof tbl_Exceed_Services
language sql as $$
    select s.* from tbl_Exceed_Services s
    where s.Branch = sp_Ex_TeamLeadsList.Branch and in_date_range(s.DataLoadDate, StartDate, EndDate)
    order by s.SrNo
$$;

create function sp_Ex_Client_Sales(StartDate varchar default null, EndDate varchar default null,
    Branch varchar default null)
returns setof CV_EX_SALES
language sql as $$
    select s.* from CV_EX_SALES s
    where s.Branch = sp_Ex_Client_Sales.Branch and in_date_range(s.DataLoadDate, StartDate, EndDate)
    order by s.SrNo
$$;

-- Outbound leads (Schedular/Ex_OutList); Updated and ClickedDate mark a lead the agent has worked.
create table Exceed_Outbound (
    SrNo serial primary key,
    AgentName varchar(100),
    Customer_Name varchar(200),
    Contact_Number varchar(50),
    Lead_Channel varchar(100),
    Updated varchar(10),
    ClickedDate timestamp,
    DataLoadDate timestamp default now()
);

create function sp_Ex_Outbound_LeadsList(StartDate varchar default null, EndDate varchar default null,
    AgentName varchar default null)
returns setof Exceed_Outbound
language sql as $$
    select o.* from Exceed_Outbound o
    where o.AgentName = sp_Ex_Outbound_LeadsList.AgentName and in_date_range(o.DataLoadDate, StartDate, EndDate)
    order by o.SrNo
$$;

-- AG leads, one table an entity; Branch is the team (login type) a lead is assigned to. Used cars hold buying and
-- selling leads (LeadType), the dealership table dealership and trading leads (AG_Entity).
create table tbl_AG_Services (
    SrNo serial primary key, Agent_Name varchar(100), Customer_Name varchar(200), Contact_Number varchar(50),
    email varchar(200), Contact_Other varchar(50), Language varchar(50), Vehicle_Model varchar(100),
    Vehicle_Make varchar(100), Model_Year varchar(10), Plate_Number varchar(50), Call_Type varchar(100),
    Lead_Channel varchar(100), Call_Status varchar(100), Appointment_Date date, Timing_Slot varchar(50),
    Branch varchar(100), CustStatus varchar(100), AG_Entity varchar(100) default 'AG Car Service',
    SubCategory varchar(100), CarCareSub varchar(100), Call_Remarks varchar(1000), Description varchar(1000),
    KnowAbout varchar(100), Campaign_Type varchar(100), ClientUpdate varchar(10), DataLoadDate timestamp default now()
);

create table tbl_AG_BuyingCars (
    SrNo serial primary key, Agent_Name varchar(100), Customer_Name varchar(200), Contact_Number varchar(50),
    email varchar(200), Contact_Other varchar(50), Language varchar(50), Vehicle_Make varchar(100), Vehicle_Model varchar(100),
    Model_Year varchar(10), Call_Type varchar(100), Lead_Channel varchar(100), CallStatus varchar(100),
    Preferred_Date_Time varchar(50), Branch varchar(100), AG_Entity varchar(100) default 'AG Used Car',
    Campaign_Type varchar(100), Call_Remarks varchar(1000), LeadType varchar(50), Vehicle_Specs varchar(100),
    Mileage varchar(50), Expected_Value varchar(50), ClientUpdate varchar(10), DataLoadDate timestamp default now()
);

create table tbl_AGVehicleTesting (
    SrNo serial primary key, Agent_Name varchar(100), Customer_Name varchar(200), Contact_Number varchar(50),
    email varchar(200), Contact_Other varchar(50), Language varchar(50), make varchar(100), Model varchar(100),
    Model_Year varchar(10), PlateNumber varchar(50), CallStatus varchar(100), AppointmentDate varchar(50),
    AppointmentTime varchar(50),
    Branch varchar(100), TestingType varchar(100), CallRemark varchar(1000), ClientUpdate varchar(10),
    DataLoadDate timestamp default now()
);

create table tbl_AG_Autodealership (
    SrNo serial primary key, Agent_Name varchar(100), Customer_Name varchar(200), Mobile_Number varchar(50),
    email varchar(200), Contact_Other varchar(50), Language varchar(50), make varchar(100), Model varchar(100),
    Year varchar(10), Lead_Channel varchar(100), CallStatus varchar(100), AG_Entity varchar(100),
    DealershipType varchar(100), TradingType varchar(100), Call_Remarks varchar(1000), Units_Sold varchar(10),
    Nationality varchar(100), CallingCountry varchar(100), Source_Country varchar(100), Line varchar(100),
    Trim varchar(100), Branch varchar(100), ClientUpdate varchar(10), DataLoadDate timestamp default now()
);

create view CV_AGCarService as
select s.*, c.ID as Clientid, c.ClientStatus, c.ClientRemarks
from tbl_AG_Services s left join tbl_AG_ClientData c on c.Entity = s.AG_Entity and c.DataSrNo = s.SrNo::text;

create view CV_AGUsedCarBuying as
select s.*, c.ID as Clientid, c.ClientStatus, c.ClientRemarks
from tbl_AG_BuyingCars s left join tbl_AG_ClientData c on c.Entity = s.AG_Entity and c.DataSrNo = s.SrNo::text
where s.LeadType = 'Buying Cars';

create view CV_AGUsedCarSelling as
select s.*, c.ID as Clientid, c.ClientStatus, c.ClientRemarks
from tbl_AG_BuyingCars s left join tbl_AG_ClientData c on c.Entity = s.AG_Entity and c.DataSrNo = s.SrNo::text
where s.LeadType = 'Selling Cars';

create view CV_AG_VTC as
select s.*, c.ID as Clientid, c.ClientStatus, c.ClientRemarks
from tbl_AGVehicleTesting s left join tbl_AG_ClientData c on c.Entity = 'Vehicle Testing Centre' and c.DataSrNo = s.SrNo::text;

create view CV_AG_Dealership as
select s.*, c.ID as Clientid, c.ClientStatus, c.ClientRemarks
from tbl_AG_Autodealership s left join tbl_AG_ClientData c on c.Entity = s.AG_Entity and c.DataSrNo = s.SrNo::text
where s.AG_Entity = 'AG Auto Dealership';

create view CV_AG_Trading as
select s.*, c.ID as Clientid, c.ClientStatus, c.ClientRemarks
from tbl_AG_Autodealership s left join tbl_AG_ClientData c on c.Entity = s.AG_Entity and c.DataSrNo = s.SrNo::text
where s.AG_Entity = 'Auto Trading';

-- A team's leads of an entity (1 car service, 2 used cars, 4 vehicle testing, 5 dealership, 13 trading) loaded within
-- the dates, of the sub-entity given (empty: all).
create view AG_EntityLeads as
select '1' as EntityID, SrNo, Customer_Name, Contact_Number as Contact, SubCategory as SubEntity, Branch, Agent_Name,
    Call_Status as CallStatus, ClientStatus, ClientRemarks, DataLoadDate from CV_AGCarService
union all
select '2', SrNo, Customer_Name, Contact_Number, LeadType, Branch, Agent_Name, CallStatus, c.ClientStatus,
    c.ClientRemarks, DataLoadDate
from tbl_AG_BuyingCars s left join tbl_AG_ClientData c on c.Entity = s.AG_Entity and c.DataSrNo = s.SrNo::text
union all
select '4', SrNo, Customer_Name, Contact_Number, TestingType, Branch, Agent_Name, CallStatus, ClientStatus,
    ClientRemarks, DataLoadDate from CV_AG_VTC
union all
select '5', SrNo, Customer_Name, Mobile_Number, DealershipType, Branch, Agent_Name, CallStatus, ClientStatus,
    ClientRemarks, DataLoadDate from CV_AG_Dealership
union all
select '13', SrNo, Customer_Name, Mobile_Number, TradingType, Branch, Agent_Name, CallStatus, ClientStatus,
    ClientRemarks, DataLoadDate from CV_AG_Trading;

create function sp_AG_EntityTeamList(StartDate varchar default null, EndDate varchar default null,
    Entity varchar default null, SubEntity varchar default null, Branch varchar default null)
returns table (SrNo int, Customer_Name varchar, Contact varchar, SubEntity varchar, Branch varchar,
    Agent_Name varchar, CallStatus varchar, ClientStatus varchar, ClientRemarks varchar, DataLoadDate timestamp)
language sql as $$
    select l.SrNo, l.Customer_Name, l.Contact, l.SubEntity, l.Branch, l.Agent_Name, l.CallStatus, l.ClientStatus,
        l.ClientRemarks, l.DataLoadDate
    from AG_EntityLeads l
    where l.EntityID = Entity and l.Branch = sp_AG_EntityTeamList.Branch
      and (coalesce(sp_AG_EntityTeamList.SubEntity, '') = '' or l.SubEntity = sp_AG_EntityTeamList.SubEntity)
      and in_date_range(l.DataLoadDate, StartDate, EndDate)
    order by l.SrNo
$$;

-- Lead searches (TelteVio/SearchServices) by the one value given; Type/Entity narrow to a sub-category, a blank
-- AgentName is every agent's.
create function sp_AGServiceSearch(CustomerName varchar default null, Mobile varchar default null,
    WorkOrder varchar default null, AgentName varchar default null)
returns setof tbl_AG_Services
language sql as $$
    select s.* from tbl_AG_Services s
    where (CustomerName is null or s.Customer_Name ilike '%' || CustomerName || '%')
      and (Mobile is null or s.Contact_Number = Mobile)
      and (WorkOrder is null or s.Plate_Number = WorkOrder)
      and (coalesce(AgentName, '') = '' or s.Agent_Name = AgentName)
    order by s.SrNo
$$;

create function sp_AGUsedCarSearch(CustomerName varchar default null, Mobile varchar default null,
    Type varchar default null, AgentName varchar default null)
returns setof tbl_AG_BuyingCars
language sql as $$
    select s.* from tbl_AG_BuyingCars s
    where (CustomerName is null or s.Customer_Name ilike '%' || CustomerName || '%')
      and (Mobile is null or s.Contact_Number = Mobile)
      and (coalesce(Type, '') = '' or s.LeadType = Type)
      and (coalesce(AgentName, '') = '' or s.Agent_Name = AgentName)
    order by s.SrNo
$$;

create function sp_AGVTCSearch(CustomerName varchar default null, Mobile varchar default null,
    Type varchar default null, AgentName varchar default null)
returns setof tbl_AGVehicleTesting
language sql as $$
    select s.* from tbl_AGVehicleTesting s
    where (CustomerName is null or s.Customer_Name ilike '%' || CustomerName || '%')
      and (Mobile is null or s.Contact_Number = Mobile)
      and (coalesce(Type, '') = '' or s.TestingType = Type)
      and (coalesce(AgentName, '') = '' or s.Agent_Name = AgentName)
    order by s.SrNo
$$;

create function sp_AG_DealershipSearch(CustomerName varchar default null, Mobile varchar default null,
    Entity varchar default null, AgentName varchar default null)
returns setof tbl_AG_Autodealership
language sql as $$
    select s.* from tbl_AG_Autodealership s
    where (CustomerName is null or s.Customer_Name ilike '%' || CustomerName || '%')
      and (Mobile is null or s.Mobile_Number = Mobile)
      and (coalesce(Entity, '') = '' or s.DealershipType = Entity or s.TradingType = Entity)
      and (coalesce(AgentName, '') = '' or s.Agent_Name = AgentName)
    order by s.SrNo
$$;

-- Car-service appointments (TelteVio/ServiceCalender) and their count per branch for each day.
create view AG_SchedularData as
select SrNo, Customer_Name, Contact_Number, Branch, Appointment_Date::timestamp as Appointment_Date,
    Timing_Slot as Appointment_Time
from tbl_AG_Services where Appointment_Date is not null;

create view AG_Appointment_Counts_PIVOT as
select Appointment_Date,
    count(*) filter (where Branch = 'Deira') as Deira, count(*) filter (where Branch = 'DIP') as DIP,
    count(*) filter (where Branch = 'Mamzar') as Mamzar, count(*) filter (where Branch = 'AlQuoz') as AlQuoz,
    count(*) filter (where Branch = 'Sharjah') as Sharjah, count(*) filter (where Branch = 'RAQ') as RAQ,
    count(*) filter (where Branch = 'AUH') as AUH, count(*) filter (where Branch = 'AlAin') as AlAin,
    count(*) as Total
from tbl_AG_Services where Appointment_Date is not null
group by Appointment_Date;

-- Outbound sales (TelteVio/Ex_OutboundList): each agent's leads by call status.
create table EX_SALESDetails (
    SrNo serial primary key,
    Customer_Name varchar(200),
    Type varchar(100),
    Contact_Number varchar(50),
    agent_name varchar(100),
    Lead_Channel varchar(100),
    CallStatus varchar(50),
    DataLoadDate timestamp default now()
);

create view Ex_Sales_Pivot as
select agent_name, count(*) filter (where CallStatus = 'Not Called') as NewLeads,
    count(*) filter (where CallStatus = '1') as Followups, count(*) filter (where CallStatus = '3') as Appointments
from EX_SALESDetails
group by agent_name;
