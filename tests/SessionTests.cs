using System.Reflection;
using IxroVex.TormeraServerAPI;
using IxroVex.TormeraSessions;
using Xunit;

/// <summary>
/// All tests share static server state reset in the constructor; the assembly attribute runs them
/// one at a time.
/// </summary>
public class SessionTests
{
    class Session : TormeraSessionBase
    {
        public Session() { AnonymousAccount = new TormeraLoginAccount("anonymous", "", true); }
    }

    static readonly TormeraLoginAccount Alice = new TormeraLoginAccount("alice", "secret");
    readonly Session session = new Session();
    TormeraServerBaseAPI.ISessionCreator Creator => session;

    public SessionTests()
    {
        TormeraServerBaseAPI.SetCurrentSession(null);
        TormeraServerBaseAPI.servers.Clear();
        DiscoveryAPI.Servers.Clear();
        // 30 becomes the 30000 ms ping interval asserted below.
        TormeraServerBaseAPI.RegisterServer("one.local", 30);
        TormeraServerBaseAPI.RegisterAccount(Alice);
        // The anonymous account must be registered so a failed login can fall back to it.
        TormeraServerBaseAPI.RegisterAccount(session.AnonymousAccount);
        TormeraServerBaseAPI.SessionCreator = session;
    }

    InitSessionResponseType Open(TormeraLoginAccount account, TormeraSessionBase.NewSessionRequestReason reason = TormeraSessionBase.NewSessionRequestReason.Startup) =>
        session.createNewSession(account, false, null, reason);

    string CurrentId => TormeraServerBaseAPI.GetCurrentSession()?.TormeraSessionID;

    /// <summary>
    /// Read by reflection; the field is null once pinging stops.
    /// </summary>
    System.Timers.Timer PingTimer =>
        (System.Timers.Timer)typeof(TormeraSessionBase).GetField("pingingTimer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(session);

    [Fact]
    public void OpensSessionForNamedAccountAndStartsPinging()
    {
        Assert.Equal(InitSessionResponseType.Ok, Open(Alice));
        Assert.Same(Alice, session.CurrentAccount);
        Assert.True(TormeraServerBaseAPI.sessions.ContainsKey(CurrentId));
        Assert.True(PingTimer.Enabled);
        Assert.Equal(30000, PingTimer.Interval);
        session.CloseTormeraSessions();
    }

    [Fact]
    public void WrongPasswordFallsBackToAnonymousUnlessAccountChanges()
    {
        var wrong = new TormeraLoginAccount("alice", "wrong");
        Assert.Equal(InitSessionResponseType.Ok, Open(wrong));
        Assert.Same(session.AnonymousAccount, session.CurrentAccount);
        string live = CurrentId;
        // On AccountChange a bad password is reported and the live session is kept.
        Assert.Equal(InitSessionResponseType.AuthenticationFailure, Open(wrong, TormeraSessionBase.NewSessionRequestReason.AccountChange));
        Assert.Equal(live, CurrentId);
        session.CloseTormeraSessions();
    }

    [Fact]
    public void NoServerAnswersClearsSessionAndStopsPinging()
    {
        Open(Alice);
        DiscoveryAPI.Servers.Clear();
        DiscoveryAPI.Servers.Add("down.local");
        Assert.Equal(InitSessionResponseType.CannotReachServer, Open(Alice, TormeraSessionBase.NewSessionRequestReason.InternetCheckTimer));
        Assert.Null(TormeraServerBaseAPI.GetCurrentSession());
        Assert.Null(PingTimer);
    }

    [Fact]
    public void RediscoveryIsDroppedOfflineSkippedWhenReplacedElseRenewed()
    {
        var stale = new SessionData("one.local", "gone", "1");
        Open(Alice);
        session.CloseTormeraSessions();
        // Rediscovery with no open session leaves the client offline.
        Creator.onErrorNeedsRediscovery(stale);
        Assert.Null(TormeraServerBaseAPI.GetCurrentSession());
        Open(Alice);
        string first = CurrentId;
        // A request naming data other than the current session is skipped.
        Assert.Equal(InitSessionResponseType.Ok, session.createNewSession(null, false, stale, TormeraSessionBase.NewSessionRequestReason.RequestedByServer));
        Assert.Equal(first, CurrentId);
        // Rediscovering the current session renews it under a new id and keeps the account.
        Creator.onErrorNeedsRediscovery(TormeraServerBaseAPI.GetCurrentSession());
        Assert.NotEqual(first, CurrentId);
        Assert.Same(Alice, session.CurrentAccount);
        session.CloseTormeraSessions();
    }

    [Fact]
    public void PingSendsUtcTimeAndRenewsSessionTheServerForgot()
    {
        Open(Alice);
        string first = CurrentId;
        session.PingSession();
        Assert.Equal(first, TormeraServerBaseAPI.LastPing.Key);
        // UTC to the second with a trailing Z.
        Assert.Matches(@"^\d{4}-\d\d-\d\dT\d\d:\d\d:\d\dZ$", TormeraServerBaseAPI.LastPing.Value);
        // Makes the server drop every session, so the next ping must open a new one.
        TormeraServerBaseAPI.ForgetSessions();
        session.PingSession();
        Assert.NotNull(CurrentId);
        Assert.NotEqual(first, CurrentId);
        session.CloseTormeraSessions();
    }

    [Fact]
    public void CloseDeletesSessionOnServerAndStopsPinging()
    {
        Open(Alice);
        string id = CurrentId;
        session.CloseTormeraSessions();
        Assert.False(TormeraServerBaseAPI.sessions.ContainsKey(id));
        Assert.Null(TormeraServerBaseAPI.GetCurrentSession());
        Assert.Null(PingTimer);
    }
}
