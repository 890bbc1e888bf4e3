<%@ Application Codebehind="Global.asax.cs" Inherits="HomeShop.MvcApplication" Language="C#" %>
