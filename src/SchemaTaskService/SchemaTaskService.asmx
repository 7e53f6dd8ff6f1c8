<%@ WebService Language="C#" Class="Eps.WebService.SchemaTaskService.SchemaTaskService" %>
