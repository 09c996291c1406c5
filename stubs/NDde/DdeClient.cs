// Stand-in for the DDE client library (NDde), namespace NDde.Client. There is no DDE here: a client
// "connects" to its service and topic, and each command it executes is kept, in order, in
// ExecutedCommands ("service|topic|command"), for the host that plays Excel to read.
using System.Collections.Generic;

namespace NDde.Client
{
    public class DdeClient
    {
        /// <summary>Every command executed by any client, as "service|topic|command".</summary>
        public static readonly List<string> ExecutedCommands = new List<string>();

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

        /// <summary>Executes a command; returns 0 when it was sent, non-zero when the client is not connected.</summary>
        public int TryExecute(string command, int timeout)
        {
            if (!_connected)
                return 1;
            lock (ExecutedCommands)
                ExecutedCommands.Add(_service + "|" + _topic + "|" + command);
            return 0;
        }
    }
}
