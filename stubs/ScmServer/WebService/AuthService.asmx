<%@ WebService Class="ScmServer.Catalog.AuthService, ScmServer" %>
