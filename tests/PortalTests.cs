/*
 * Integration tests against a live portal whose base URL comes from the PORTAL_URL environment
 * variable, plus one offline RSA test. They expect the server to refuse the card and the login, to
 * answer the time query, and to reject a second registration of the same name.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using Wellazo.Exams.Dratetra.Encryption;
using Wellazo.Exams.Dratetra.WebInterface;
using Xunit;

public class PortalTests
{
    private readonly WebAccessor portal = new WebAccessor(Environment.GetEnvironmentVariable("PORTAL_URL"));
    private string err;

    [Fact]
    public void LicenceServerRefusalsReachTheCaller()
    {
        var r = portal.GetOffineActiveCode("P1", "CARD-7", "pw");
        Assert.Equal(1, r.status);
        Assert.Contains("CARD-7", r.rspMsg);
        // Login stores UserName only on status 0, so a refusal leaves it null.
        Assert.Equal(1, portal.Login("ann", "pw").status);
        Assert.Null(portal.UserName);
    }

    [Fact]
    public void ServerCheckPassesOnlyWhenThePortalAnswers()
    {
        Assert.True(portal.InvokeParser(portal.GetCurrentTimeVer(), x => x.Data, out err));
        // Loopback port 9 is expected to refuse the connection, so Invoke returns status -1 with
        // the exception message as err.
        var none = new WebAccessor("http://127.0.0.1:9/");
        Assert.False(none.InvokeParser(none.GetCurrentTimeVer(), x => x.Data, out err));
        Assert.NotEmpty(err);
    }

    [Fact]
    public void RegisterRefusesATakenName()
    {
        // A fresh GUID name lets the first registration succeed on every run.
        var name = Guid.NewGuid().ToString("N");
        Assert.True(portal.InvokeParser(portal.Register(name, "pw"), x => x.Data, out err));
        Assert.False(portal.InvokeParser(portal.Register(name, "pw"), x => x.Data, out err));
        Assert.Contains(name, err);
    }

    [Fact]
    public void CodeNotSignedByTheTrustedKeyIsRefused()
    {
        using (var trusted = new RSACryptoServiceProvider())
        using (var other = new RSACryptoServiceProvider())
        {
            var data = Encoding.UTF8.GetBytes("P1|2026-12-13|3|Agency");
            // The code is signed with a different key pair, so verification fails before the
            // product id is compared.
            var code = Convert.ToBase64String(data) + "." + Convert.ToBase64String(other.SignData(data, "SHA1"));
            Assert.False(new Activation(trusted.ToXmlString(false)).VerifyRegisterCode("P1", code, out _, out var spName, out _));
            Assert.Contains("trusted key", spName);
        }
    }
}
