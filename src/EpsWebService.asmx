<%@ WebService Language="C#" Class="Eps.WebService.EpsWebService" %>
