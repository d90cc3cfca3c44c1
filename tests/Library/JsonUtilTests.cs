/*
 * Checks how JsonUtil serializes and reads LogRecord. Null properties are left out unless
 * ignoreNullValue is false, and properties map to snake_case keys. Key matching is case-sensitive
 * unless ignoreCase is set, and byte input is decoded with the encoding the caller passes.
 */
using jp.co.zenvilia.KzemiApiClient.Api.Log.Data;
using jp.co.zenvilia.KzemiApiClient.Utils;
using System.Text;
using Xunit;

namespace jp.co.zenvilia.Tests.Library;

public class JsonUtilTests
{
    [Fact]
    public void RoundTrip_LeavesNullsOutByDefault_AndWritesThemWhenAsked()
    {
        var record = new LogRecord { UserKey = "member01", ScreenId = "S01" };

        var withoutNulls = JsonUtil.SerializeObject(record);
        var withNulls = JsonUtil.SerializeObject(record, ignoreNullValue: false);

        // The exact string match also fixes the key order as user_key, then screen_id.
        Assert.Equal("{\"user_key\":\"member01\",\"screen_id\":\"S01\"}", withoutNulls);
        Assert.Contains("\"action\":null", withNulls);
        // Both forms must read back the same way, because a missing key and an explicit null both
        // leave Action null.
        foreach (var json in new[] { withoutNulls, withNulls })
        {
            var back = JsonUtil.DeserializeObject<LogRecord>(json);
            Assert.Equal(("member01", "S01", null), (back.UserKey, back.ScreenId, back.Action));
        }
    }

    [Fact]
    public void Deserialize_MatchesNamesIgnoringCase_OnlyWhenAsked()
    {
        const string json = "{\"USER_KEY\":\"member01\"}";

        Assert.Null(JsonUtil.DeserializeObject<LogRecord>(json).UserKey);
        Assert.Equal("member01", JsonUtil.DeserializeObject<LogRecord>(json, ignoreCase: true).UserKey);
    }

    [Fact]
    public async Task DeserializeBytes_ReadsThemInTheGivenEncoding()
    {
        var bytes = Encoding.Unicode.GetBytes("{\"user_key\":\"会員01\"}");

        var record = await JsonUtil.DeserializeObjectAsync<LogRecord>(bytes, Encoding.Unicode);

        Assert.Equal("会員01", record.UserKey);
    }
}
