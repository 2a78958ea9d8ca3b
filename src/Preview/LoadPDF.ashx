<%@ WebHandler Language="C#" Class="Meeting.Preview.LoadPDF" %>
