<%@ Page Language="C#" %>
<% Response.Redirect(Session["name"] == null ? "~/Account/Login.aspx" : "~/dashboard2.aspx", false); %>
