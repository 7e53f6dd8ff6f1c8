<%@ Page Language="C#" AutoEventWireup="true" Inherits="Eps.WebService.TestWebService" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>EpsWebService 接口测试</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>方法：<select name="Method" id="Method" data-current="<%: methodName %>"></select> <span id="MethodHelp"></span></p>
        <p>参数：<br /><textarea name="InvokeParam" rows="8" cols="100"><%: invokeParam %></textarea></p>
        <p><input type="submit" value="调用" /></p>
        <p>结果：</p>
        <pre id="InvokeResult"><%: invokeResult %></pre>
    </form>
    <script>
        var methods = <%= json %>;
        var select = document.getElementById("Method");
        methods.forEach(function (m) {
            var o = new Option(m.code + " " + m.text, m.code);
            o.selected = m.code == select.getAttribute("data-current");
            select.add(o);
        });
        select.onchange = function () {
            var x = new XMLHttpRequest();
            x.open("GET", "<%= ResolveUrl("WebHandler/TestWebService.ashx") %>?action=GetMethodHelp&method=" + encodeURIComponent(select.value));
            x.onload = function () { document.getElementById("MethodHelp").textContent = x.responseText; };
            x.send();
        };
    </script>
</body>
</html>
