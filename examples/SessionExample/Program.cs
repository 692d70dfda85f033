using System;
using IxroVex.TormeraServerAPI;
using IxroVex.TormeraSessions;

/// <summary>The installer's session, as the installer derives it.</summary>
class InstallerSession : TormeraSessionBase
{
    public InstallerSession()
    {
        // The anonymous account has an empty password and must be registered, as below, before it
        // can sign in.
        AnonymousAccount = new TormeraLoginAccount("anonymous", "", true);
    }
}

static class Program
{
    static void Main()
    {
        var session = new InstallerSession();
        var account = new TormeraLoginAccount("installer-user", "secret");
        // A session can only be created on a server registered first; 30 is the timeout in seconds
        // its sessions report.
        TormeraServerBaseAPI.RegisterServer("sessions.local", 30);
        TormeraServerBaseAPI.RegisterAccount(account);
        TormeraServerBaseAPI.RegisterAccount(session.AnonymousAccount);
        // Makes pings for a session the server no longer knows call back into this session for
        // rediscovery.
        TormeraServerBaseAPI.SessionCreator = session;

        var result = session.createNewSession(account, false, null, TormeraSessionBase.NewSessionRequestReason.Startup);
        Console.WriteLine($"open as {account.Username}: {result}, account {session.CurrentAccount.Username}, session {TormeraServerBaseAPI.GetCurrentSession().TormeraSessionID}");

        session.PingSession();
        Console.WriteLine($"ping: session {TormeraServerBaseAPI.LastPing.Key} at {TormeraServerBaseAPI.LastPing.Value}");

        var wrongPassword = new TormeraLoginAccount("installer-user", "wrong");
        result = session.createNewSession(wrongPassword, false, null, TormeraSessionBase.NewSessionRequestReason.Startup);
        Console.WriteLine($"open with a wrong password: {result}, account {session.CurrentAccount.Username}, session {TormeraServerBaseAPI.GetCurrentSession().TormeraSessionID}");

        session.CloseTormeraSessions();
        Console.WriteLine($"closed: session {(TormeraServerBaseAPI.GetCurrentSession() == null ? "none" : "still open")}");
    }
}
