<%@ WebService Language="C#" CodeBehind="ZENDENIXOrder.asmx.cs" Class="Stubs.Zendenix.ZENDENIXOrder" %>
