<%@ WebService Language="C#" Class="Eps.WebService.EPSStatService" %>
