<%@ Application Codebehind="Global.asax.cs" Inherits="Eps.WebService.Global" Language="C#" %>
