<%@ WebService Language="C#" Class="Eps.WebService.PushMessge" %>
