<%@ Application Inherits="DalnoTra.MvcApplication" Language="C#" %>
