// Stand-in for the DDE server side of NDde, namespace NDde.Server: a server registers its service name in
// this process (no DDE), and the clients that connect to that service hand it their commands (OnExecute).
using System;
using System.Collections.Generic;

namespace NDde.Server
{
    public abstract class DdeServer : IDisposable
    {
        private static readonly Dictionary<string, DdeServer> registered = new Dictionary<string, DdeServer>(StringComparer.OrdinalIgnoreCase);

        protected DdeServer(string service)
        {
            Service = service;
        }

        public string Service { get; }

        public void Register()
        {
            lock (registered)
                registered[Service] = this;
        }

        public void Unregister()
        {
            lock (registered)
                if (Find(Service) == this)
                    registered.Remove(Service);
        }

        public void Dispose() => Unregister();

        protected virtual ExecuteResult OnExecute(DdeConversation conversation, string command) => ExecuteResult.NotProcessed;

        internal ExecuteResult Execute(DdeConversation conversation, string command) => OnExecute(conversation, command);

        internal static DdeServer Find(string service)
        {
            lock (registered)
                return registered.TryGetValue(service, out DdeServer server) ? server : null;
        }
    }

    public class DdeConversation
    {
        internal DdeConversation(string service, string topic)
        {
            Service = service;
            Topic = topic;
        }

        public string Service { get; }
        public string Topic { get; }
    }

    public enum ExecuteResult
    {
        Processed,
        NotProcessed,
    }
}
