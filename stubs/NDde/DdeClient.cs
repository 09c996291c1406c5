// Stand-in for the DDE client library (NDde), namespace NDde.Client. There is no DDE here: a client
// connects to a service and topic, and each command it executes goes to the server registered under that
// service in this process (NDde.Server; the host that plays Excel registers "EXCEL"), which carries it out.
using NDde.Server;

namespace NDde.Client
{
    public class DdeClient
    {
        private readonly string _service;
        private readonly string _topic;
        private bool _connected;

        public DdeClient(string service, string topic)
        {
            _service = service;
            _topic = topic;
        }

        public void Connect()
        {
            _connected = true;
        }

        public void Disconnect()
        {
            _connected = false;
        }

        /// <summary>Executes a command on the service's server; returns 0 when it was processed, non-zero when the
        /// client is not connected, no server has the service or the server did not process it.</summary>
        public int TryExecute(string command, int timeout)
        {
            DdeServer server = _connected ? DdeServer.Find(_service) : null;
            return server != null && server.Execute(new DdeConversation(_service, _topic), command) == ExecuteResult.Processed ? 0 : 1;
        }
    }
}
