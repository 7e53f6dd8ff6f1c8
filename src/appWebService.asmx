<%@ WebService Language="C#" Class="Eps.WebService.APPWebService" %>
