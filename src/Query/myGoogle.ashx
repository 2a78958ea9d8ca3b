<%@ WebHandler Language="C#" Class="Meeting.Query.myGoogle" %>
