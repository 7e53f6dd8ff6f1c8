<%@ WebHandler Language="C#" CodeBehind="StartProcess.ashx.cs" Class="Stubs.Seeyon.StartProcess" %>
