<%@ WebHandler Language="C#" Class="Eps.WebService.WebHandler.TestWebService" %>
