<%-- Stands in for the cloud server: this path serves the web service class named below (stubs/ScmServer). --%>
<%@ WebService Class="ScmServer.Center.DataService, ScmServer" %>
