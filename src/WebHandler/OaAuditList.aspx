<%@ Page Language="C#" AutoEventWireup="true" Inherits="Eps.WebService.WebHandler.OaAuditList" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>OA审核字段对照</title>
</head>
<body>
    <form id="form1" runat="server">
        <%= tableStr %>
    </form>
</body>
</html>
