-- QuabeTo CRM schema (PostgreSQL 15): the tables, views and routines the pages use, named as the code names them.
-- Loaded into a fresh database by run.sh. No seed rows.

create table m_user (
    ID serial primary key,
    UserName varchar(100) not null,
    Password varchar(100) not null,
    LoginType varchar(50),
    Entity varchar(100)
);
