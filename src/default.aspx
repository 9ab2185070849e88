<%@ Page Language="C#" %>
<% Response.Redirect("~/dashboard2.aspx", false); %>
