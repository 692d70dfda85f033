/*
 * Manages the client's session with a set of servers. It decides whether a new-session request
 * should go ahead, discovers candidate servers and tries each in turn, then installs the result as
 * the current session through TormeraServerBaseAPI. createNewSession is the entry point: it takes
 * SessionInitLock, compares the session the caller saw with the current one and delegates to
 * discoverServersAndCreateNewSession. A valid session starts a keep-alive timer whose interval
 * comes from the server's timeout, and an invalid or closed session stops it. The server API calls
 * back through onErrorNeedsRediscovery, which re-enters createNewSession.
 */
using System;
using System.Collections.Generic;
using IxroVex.TormeraServerAPI;
using static IxroVex.TormeraServerAPI.SessionAPI;
using log4net;
using BelsaTra.BaseServices.DebugUtils;

namespace IxroVex.TormeraSessions
{
    public abstract class TormeraSessionBase : TormeraServerBaseAPI.ISessionCreator
    {
        protected TormeraSessionBase() { }

        /// <summary>
        /// Decides how createNewSession treats a request. With no current session, only
        /// RequestedByServer is refused, and a value outside this list returns UnknownError.
        /// </summary>
        public enum NewSessionRequestReason
        {
            InternetCheckTimer,
            RequestedByServer,
            AccountChange,
            Startup,
            LicenseChanged,
        }

        /// <summary>
        /// Used when a named account fails authentication, and dereferenced then, so it must be set
        /// before such a login.
        /// </summary>
        public TormeraLoginAccount AnonymousAccount { get; protected set; } = null;

        public TormeraLoginAccount CurrentAccount { get; protected set; } = null;

        /// <summary>
        /// Deletes the session on the server first, then passes null to setCurrentSession, which
        /// stops pinging and clears the current session.
        /// </summary>
        public void CloseTormeraSessions()
        {
            SessionAPI.deleteCurrentSession();
            setCurrentSession(null);
        }

        /// <summary>
        /// Returns true only for a valid response. The timeout is in seconds, so 30 becomes a 30000
        /// ms interval. A timeout below 10 leaves the timer as it was, so a timer that is already
        /// running keeps its old interval.
        /// </summary>
        protected virtual bool setCurrentSession(NewSessionResponse newSessionData)
        {
            if (newSessionData?.IsValidSession ?? false)
            {
                TormeraServerBaseAPI.SetCurrentSession(new SessionData(newSessionData.server,
                    newSessionData.jsonData.session_id, newSessionData.jsonData.server_version));
                if (newSessionData.jsonData.timeout >= 10)
                {
                    pingingInterval = newSessionData.jsonData.timeout * 1000;
                    startPinging();
                }
                return true;
            }
            stopPinging();
            TormeraServerBaseAPI.SetCurrentSession(null);
            return false;
        }

        public InitSessionResponseType createNewSession(TormeraLoginAccount account, bool keepData, SessionData initialSessionData, NewSessionRequestReason reason)
        {
            // A null account means "renew for the current account", as onErrorNeedsRediscovery
            // requests.
            if (account == null) account = CurrentAccount;
            // Without caller session data, the current session's ID is used, so the comparison
            // below matches and the request proceeds.
            string initialRequestSession = initialSessionData?.TormeraSessionID ??
                                           TormeraServerBaseAPI.GetCurrentSession()?.TormeraSessionID ??
                                           string.Empty;
            logger.Info($"New session request for {(account.IsAnonymous ? "anonymous " : "")}'{account.Username}', {(keepData ? "keep data" : "don't keep data")}, initialRequestSession={initialRequestSession}, reason={reason}");
            using (new TormeraServerBaseAPI.SessionInitLock())
            {
                SessionData session = TormeraServerBaseAPI.GetCurrentSession();
                // Offline: a server-requested rediscovery is refused, but user-driven and timer
                // reasons still try to connect.
                if (session == null)
                {
                    switch (reason)
                    {
                        case NewSessionRequestReason.RequestedByServer:
                            logger.Error("createNewSession: Ignore rediscovery requested from server because we already went offline...");
                            return InitSessionResponseType.CannotReachServer;
                        case NewSessionRequestReason.InternetCheckTimer:
                            break;
                        case NewSessionRequestReason.AccountChange:
                            logger.Info("createNewSession: Account change attempt while offline -> will perform the request (probably the user started the action while online)");
                            break;
                        case NewSessionRequestReason.Startup:
                            break;
                        case NewSessionRequestReason.LicenseChanged:
                            logger.Info("createNewSession: License change attempt while offline -> will perform the request");
                            break;
                        default:
                            logger.Info("createNewSession: UNKNOWN REASON!");
                            return InitSessionResponseType.UnknownError;
                    }
                }
                else if (initialRequestSession != session.TormeraSessionID)
                {
                    // The session changed after the caller looked, for example because another
                    // request already renewed it. Only an account change still goes ahead; any
                    // other reason returns Ok without contacting a server.
                    if (reason == NewSessionRequestReason.AccountChange)
                    {
                        if (account == CurrentAccount)
                            logger.Error("createNewSession: request new session for same account with AccountChanged -> should NOT happen!!! but will do the request anyway...");
                        else
                            logger.Info("createNewSession: request new session for different account");
                    }
                    else
                    {
                        logger.Info("createNewSession: skipped session request because session was already changed");
                        return InitSessionResponseType.Ok;
                    }
                }
                // Runs under the lock, so only one discovery and creation happens at a time.
                return discoverServersAndCreateNewSession(account, keepData, reason);
            }
        }


        /// <summary>
        /// old_session_id and keep_data are sent only when a current session exists, so keepData
        /// has no effect on a first login.
        /// </summary>
        protected virtual Dictionary<string, object> getNewSessionParams(string accountUser,
                    string accountPassword, bool keepData)
        {
            Dictionary<string, object> sessionParams = new Dictionary<string, object>();
            sessionParams.Add("username", accountUser);
            sessionParams.Add("password", accountPassword);
            string oldSessionID = TormeraServerBaseAPI.GetCurrentSession()?.TormeraSessionID;
            if (!string.IsNullOrEmpty(oldSessionID))
            {
                sessionParams.Add("old_session_id", oldSessionID);
                sessionParams.Add("keep_data", keepData);
            }
            sessionParams.Add("time", TormeraServerBaseAPI.getExpectedFormatUTC(DateTime.Now));
            return sessionParams;
        }

        private InitSessionResponseType discoverServersAndCreateNewSession(TormeraLoginAccount account, bool keepData, NewSessionRequestReason reason)
        {
            // Starts as CannotReachServer, so an empty server list ends with that code and a
            // cleared session.
            NewSessionResponse newSessionData = new NewSessionResponse(InitSessionResponseType.CannotReachServer);
            using (new ScopedTraceNET("TormeraSession.discoverServersAndCreateNewSession"))
            {
                List<string> servers = DiscoveryAPI.DiscoverServers(account);
                // Servers are tried in discovery order, and the loop stops at the first valid
                // session.
                foreach (var server in servers)
                {
                    DateTime start = DateTime.Now;
                    newSessionData = SessionAPI.createSession(server, getNewSessionParams(account.Username, account.Password, keepData));
                    var time = DateTime.Now - start;
                    logger.Info($"session/new to {server} took {Math.Round(time.TotalSeconds, 2)}s, errorCode={newSessionData.ResponseType.ToString()}");
                    if (!account.IsAnonymous && newSessionData.ResponseType == InitSessionResponseType.AuthenticationFailure)
                    {
                        // During an account change with a live session, the method returns without
                        // calling setCurrentSession, so the existing session and CurrentAccount
                        // stay as they were.
                        if (reason == NewSessionRequestReason.AccountChange && TormeraServerBaseAPI.GetCurrentSession() != null)
                        {
                            logger.Error($"init session failed authentication on {server}, no sense to try on any other servers, we'll keep initial session");
                            return InitSessionResponseType.AuthenticationFailure;
                        }
                        logger.Error($"init session failed authentication on {server}, try fallback to anonymous");
                        using (new ScopedTraceNET("TormeraSession.initSessionAutenthicationFailed_fallbackToAnonymous"))
                        {
                            // The reassignment carries on to the next servers, which are then
                            // tried with the anonymous account and become CurrentAccount if one
                            // succeeds.
                            account = AnonymousAccount;
                            newSessionData = SessionAPI.createSession(server, getNewSessionParams(account.Username,
                                account.Password, keepData));
                        }
                    }
                    if (newSessionData.IsValidSession)
                    {
                        // CurrentAccount changes only on success, so a failed attempt leaves the
                        // previous account recorded.
                        CurrentAccount = account;
                        break;
                    }
                }
            }
            // Installs the last response whether or not it is valid; if none was valid, the
            // current session is cleared and pinging stops.
            setCurrentSession(newSessionData);
            return newSessionData.ResponseType;
        }

        /// <summary>
        /// Passes the failing session so that createNewSession can skip the request if the session
        /// has already been replaced.
        /// </summary>
        void TormeraServerBaseAPI.ISessionCreator.onErrorNeedsRediscovery(SessionData sessionData)
        {
            createNewSession(null, false, sessionData, NewSessionRequestReason.RequestedByServer);
        }

        /// <summary>
        /// In milliseconds; setCurrentSession overwrites it before each call to startPinging.
        /// </summary>
        private int pingingInterval = 200000;
        private System.Timers.Timer pingingTimer = null;
        private void startPinging()
        {
            // The timer is created only once. Every call gives it the current interval and starts it.
            if (pingingTimer == null)
            {
                pingingTimer = new System.Timers.Timer();
                pingingTimer.Elapsed += pingingTimer_Elapsed;
            }
            pingingTimer.Interval = pingingInterval;
            pingingTimer.Start();
        }

        /// <summary>
        /// Drops the timer, so the next startPinging creates a new one with a fresh handler.
        /// </summary>
        private void stopPinging()
        {
            if (pingingTimer != null)
            {
                pingingTimer.Stop();
                pingingTimer = null;
            }
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread and repeats by default, so
        /// pings keep running until stopPinging.
        /// </summary>
        private void pingingTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            PingSession();
        }

        /// <summary>
        /// Public, so callers can also ping on demand outside the timer schedule.
        /// </summary>
        public void PingSession()
        {
            SessionAPI.pingCurrentSession(TormeraServerBaseAPI.getExpectedFormatUTC(DateTime.Now));
        }

        /// <summary>
        /// Static, so all instances write to the same named logger.
        /// </summary>
        protected static ILog logger = LogManager.GetLogger("TormeraSession");
    }
}
