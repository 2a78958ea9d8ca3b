<%@ WebHandler Language="C#" Class="Meeting.Ashx.Emeetingprogress" %>
