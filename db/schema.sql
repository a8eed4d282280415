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
