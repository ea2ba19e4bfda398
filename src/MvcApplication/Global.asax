<%@ Application Inherits="RENRIRA.Web45.MvcApplication" Language="C#" %>
