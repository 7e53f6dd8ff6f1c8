<%@ WebService Language="C#" Class="Eps.WebService.OaService.EpsOaService" %>
