<%@ WebService Class="ScmServer.Center.AuthService, ScmServer" %>
