<%@ WebService Class="ScmServer.Center.DataService, ScmServer" %>
