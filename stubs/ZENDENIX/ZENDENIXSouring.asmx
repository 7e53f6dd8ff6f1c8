<%@ WebService Language="C#" CodeBehind="ZENDENIXSouring.asmx.cs" Class="Stubs.Zendenix.ZENDENIXSouring" %>
