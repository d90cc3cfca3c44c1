/*
 * Unit-tests KzemiApi's clients without a server by registering a ReplyHandler for a made-up host
 * through HttpClientFactory, so that host's requests get a computed or fixed body. The clients and
 * the session are process-wide, so each test sets its own preferences and restores a session
 * before calling. The tests cover how a BAE batch is serialized and its replies are handed out,
 * how the encrypted member id is derived, and the SSO URL round trip.
 */
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using jp.co.zenvilia.KzemiApiClient.Api;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Bundles;
using jp.co.zenvilia.KzemiApiClient.Http;
using Xunit;

namespace jp.co.zenvilia.Tests.Library;

/// <summary>
/// KzemiApi's clients and the signed-in member are process-wide, so these run one at a time.
/// </summary>
[Collection("KzemiApi")]
public class KzemiApiTests
{
    /// <summary>Stands in for a server: answers every request body with reply(body).</summary>
    private sealed class ReplyHandler(Func<string, string> reply) : HttpMessageHandler
    {
        /// <summary>
        /// Reads the whole request body and answers 200 with the reply function's output, so a test
        /// can inspect what was sent and build the reply from it.
        /// </summary>
        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var body = await request.Content.ReadAsStringAsync(cancellationToken);
            return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(reply(body)) };
        }
    }

    [Fact]
    public async Task BaeBatch_CarriesMethodAndParams_AndHandsEachReplyToItsBundle()
    {
        JsonArray sent = null;
        // BAE answers a batch with an array of strings, one JSON-RPC reply each; here the value is the call's kvsKey1.
        HttpClientFactory.GetHttpClient("http://bae.test/rpc", true, new ReplyHandler(body =>
        {
            // The parsed batch is kept so the test can check the serialized calls after the
            // request returns.
            sent = JsonNode.Parse(body).AsArray();
            return JsonSerializer.Serialize(sent.Select(call => new JsonObject
            {
                ["id"] = call["id"].GetValue<string>(),
                ["result"] = new JsonObject { ["kvsValue"] = "value-" + call["params"]["kvsKey1"].GetValue<string>() },
            }.ToJsonString()));
        }));
        KzemiApi.Bae.Preference.CallerId = "caller";
        KzemiApi.Bae.Preference.EndpointUrl = "http://bae.test/rpc";
        // RestoreSession sets the signed-in member without calling the server, and that member id
        // is expected as memberID in each call's params.
        KzemiApi.Auth.RestoreSession("member01", "session", "auth");
        var first = new KvsGetRequestBundle("app", "k1");
        var second = new KvsGetRequestBundle("app", "k2");

        await KzemiApi.Bae.RequestAsync(first, second);

        var call = sent[0].AsObject();
        Assert.Equal("common.kvs.get", call["method"].GetValue<string>());
        // The JSON key is the lowercase "method", and no key named after the C# property "Method"
        // appears.
        Assert.False(call.ContainsKey("Method"));
        Assert.Equal("member01", call["params"]["memberID"].GetValue<string>());
        // Each bundle gets its own reply: the k1 bundle reads value-k1 and the k2 bundle reads
        // value-k2.
        Assert.Equal(("value-k1", "value-k2"), (first.Value, second.Value));
    }

    [Fact]
    public void EncryptedMemberId_IsTheAesOfTheUpperCaseSha256OfTheUserId()
    {
        const string key = "0123456789abcdef0123456789abcdef", iv = "fedcba9876543210";
        KzemiApi.Auth.RestoreSession("member01", "session", "auth");
        KzemiApi.Aws.Preference.AesEncryptionKey = key;
        KzemiApi.Aws.Preference.AesEncryptionInitializeVector = iv;

        using var aes = Aes.Create();
        // The key is the UTF-8 bytes of the 32-character string, so AES-256. The IV is the 16
        // characters of iv.
        aes.Key = Encoding.UTF8.GetBytes(key);
        var hash = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes("member01")));
        // The expected value is the upper-case hex SHA-256 of the user id, encrypted with AES-CBC
        // and the default padding, then Base64-encoded.
        var expected = Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes(hash), Encoding.UTF8.GetBytes(iv)));

        Assert.Equal(expected, KzemiApi.Aws.EncryptedMemberId);
    }

    [Fact]
    public async Task SsoLink_ActivatedWithItsNextUrl_IsClearedWithoutError()
    {
        HttpClientFactory.GetHttpClient("http://auth.test", true, new ReplyHandler(_ => "{\"result\":\"OK\",\"resultcode\":\"ONETIME0000\",\"onetimeid\":\"otk\"}"));
        KzemiApi.Auth.Preference.BaseUrl = "http://auth.test";
        KzemiApi.Auth.Preference.AppId = "app";
        KzemiApi.Auth.RestoreSession("member01", "session", "auth");

        var ssoUrl = await KzemiApi.Auth.CreateSsoUrlAsync("https://next.test/page");

        // The onetime id from the stubbed reply can be recovered from the SSO URL that was built.
        Assert.True(KzemiApi.Auth.TryUnwrapOnetimeId(ssoUrl, out var onetimeId, out _));
        Assert.Equal("otk", onetimeId);
        // Activating the SSO URL for the same next URL must complete without throwing.
        Assert.Null(Record.Exception(() => KzemiApi.Auth.OnSsoUrlActivated("https://next.test/page")));
    }
}
