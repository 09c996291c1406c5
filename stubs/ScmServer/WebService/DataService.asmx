<%@ WebService Class="ScmServer.Catalog.DataService, ScmServer" %>
