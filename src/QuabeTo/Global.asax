<%@ Application Codebehind="Global.asax.cs" Inherits="QuabeTo.Global" Language="C#" %>
