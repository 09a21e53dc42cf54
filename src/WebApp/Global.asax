<%@ Application Inherits="CrimePred.WebApp.MvcApplication" Language="C#" %>
