// Stand-in for the session server behind IxroVex.TormeraServerAPI (a sign-in service): an
// in-process server that knows the servers and accounts its caller registers, creates, pings and
// deletes sessions, and asks the registered session creator for rediscovery when a ping names a
// session it no longer knows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;

namespace IxroVex.TormeraServerAPI
{
    public enum InitSessionResponseType
    {
        Ok,
        CannotReachServer,
        AuthenticationFailure,
        UnknownError,
    }

    public class TormeraLoginAccount
    {
        public TormeraLoginAccount(string username, string password, bool isAnonymous = false)
        {
            Username = username;
            Password = password;
            IsAnonymous = isAnonymous;
        }

        public string Username { get; }
        public string Password { get; }
        public bool IsAnonymous { get; }
    }

    public class SessionData
    {
        public SessionData(string server, string sessionId, string serverVersion)
        {
            Server = server;
            TormeraSessionID = sessionId;
            ServerVersion = serverVersion;
        }

        public string Server { get; }
        public string TormeraSessionID { get; }
        public string ServerVersion { get; }
    }

    public class NewSessionResponse
    {
        public class JsonData
        {
            public string session_id;
            public string server_version;
            public int timeout;
        }

        public NewSessionResponse(InitSessionResponseType responseType)
        {
            ResponseType = responseType;
        }

        public InitSessionResponseType ResponseType { get; }
        public string server;
        public JsonData jsonData;
        public bool IsValidSession => ResponseType == InitSessionResponseType.Ok && jsonData?.session_id != null;
    }

    public static class TormeraServerBaseAPI
    {
        public interface ISessionCreator
        {
            void onErrorNeedsRediscovery(SessionData sessionData);
        }

        /// <summary>Serialises session creation; re-entrant on the same thread.</summary>
        public sealed class SessionInitLock : IDisposable
        {
            private static readonly object gate = new object();

            public SessionInitLock() { Monitor.Enter(gate); }

            public void Dispose() { Monitor.Exit(gate); }
        }

        private static SessionData currentSession;
        internal static readonly Dictionary<string, int> servers = new Dictionary<string, int>();
        internal static readonly Dictionary<string, string> accounts = new Dictionary<string, string>();
        internal static readonly Dictionary<string, string> sessions = new Dictionary<string, string>();

        public static ISessionCreator SessionCreator { get; set; }

        /// <summary>The session id and time of the last ping the server received.</summary>
        public static KeyValuePair<string, string> LastPing { get; internal set; }

        /// <summary>Makes a server reachable; its sessions report the timeout in seconds.</summary>
        public static void RegisterServer(string server, int timeoutSeconds)
        {
            servers[server] = timeoutSeconds;
            DiscoveryAPI.Servers.Add(server);
        }

        public static void RegisterAccount(TormeraLoginAccount account)
        {
            accounts[account.Username] = account.Password;
        }

        /// <summary>The server forgets every session, as after a restart.</summary>
        public static void ForgetSessions()
        {
            sessions.Clear();
        }

        public static SessionData GetCurrentSession() => currentSession;

        public static void SetCurrentSession(SessionData session) => currentSession = session;

        public static string getExpectedFormatUTC(DateTime time) =>
            time.ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", CultureInfo.InvariantCulture);
    }

    public static class DiscoveryAPI
    {
        /// <summary>The server names discovery finds, in order.</summary>
        public static readonly List<string> Servers = new List<string>();

        public static List<string> DiscoverServers(TormeraLoginAccount account) => new List<string>(Servers);
    }

    public static class SessionAPI
    {
        private static int lastSessionNumber;

        public static NewSessionResponse createSession(string server, Dictionary<string, object> sessionParams)
        {
            if (!TormeraServerBaseAPI.servers.TryGetValue(server, out int timeout))
                return new NewSessionResponse(InitSessionResponseType.CannotReachServer);
            string user = (string)sessionParams["username"];
            if (!TormeraServerBaseAPI.accounts.TryGetValue(user, out string password) || password != (string)sessionParams["password"])
                return new NewSessionResponse(InitSessionResponseType.AuthenticationFailure);
            string id = server + "-" + Interlocked.Increment(ref lastSessionNumber);
            TormeraServerBaseAPI.sessions[id] = server;
            return new NewSessionResponse(InitSessionResponseType.Ok)
            {
                server = server,
                jsonData = new NewSessionResponse.JsonData { session_id = id, server_version = "1", timeout = timeout },
            };
        }

        public static void deleteCurrentSession()
        {
            SessionData session = TormeraServerBaseAPI.GetCurrentSession();
            if (session != null)
                TormeraServerBaseAPI.sessions.Remove(session.TormeraSessionID);
        }

        public static void pingCurrentSession(string time)
        {
            SessionData session = TormeraServerBaseAPI.GetCurrentSession();
            if (session == null)
                return;
            TormeraServerBaseAPI.LastPing = new KeyValuePair<string, string>(session.TormeraSessionID, time);
            if (!TormeraServerBaseAPI.sessions.ContainsKey(session.TormeraSessionID))
                TormeraServerBaseAPI.SessionCreator?.onErrorNeedsRediscovery(session);
        }
    }
}
