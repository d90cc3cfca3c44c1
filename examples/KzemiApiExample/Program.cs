// KzemiApiClient の使い方の例（呼び出し側のコンソールプログラム）。
// 起動: dotnet run --project examples/KzemiApiExample -- サーバーのURL AES暗号化キー AES初期化ベクトル
using jp.co.zenvilia.KzemiApiClient.Api;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Bundles;
using jp.co.zenvilia.KzemiApiClient.Api.Log.Requests;
using jp.co.zenvilia.KzemiApiClient.Api.Self;
using jp.co.zenvilia.KzemiApiClient.Api.Self.Requests;

// The first argument is the base URL that every service below shares: BAE and the log API add
// their own paths to it, while Auth, Aws, the debug log and the Self API use it unchanged.
var url = args[0];
KzemiApi.Auth.Preference.BaseUrl = url;
KzemiApi.Auth.Preference.AppId = "example";
KzemiApi.Aws.Preference.BaseUrl = url;
// The second and third arguments give the AES key and initialization vector for the Aws client.
KzemiApi.Aws.Preference.AesEncryptionKey = args[1];
KzemiApi.Aws.Preference.AesEncryptionInitializeVector = args[2];
KzemiApi.Bae.Preference.EndpointUrl = url + "/bae";
KzemiApi.Bae.Preference.CallerId = "example";
KzemiApi.Log.Preference.BaseUrl = url + "/log/add";
KzemiApi.Log.Preference.CallerId = "example";
KzemiApi.Log.Preference.DebugLogBaseUrl = url;

// ログイン（シードの会員）
await KzemiApi.Auth.LoginAsync("jk0001", "pass0001");
Console.WriteLine($"ログイン: 会員ID {KzemiApi.Auth.UserId}");

// ユーザー情報（Aws）
var userInfo = await KzemiApi.Aws.GetUserInfoAsync(new() { MemberId = KzemiApi.Aws.EncryptedMemberId });
// The ?? fallback prints (未設定) when the response has no settings or no university info, since
// either null ends the chain.
Console.WriteLine($"Aws: サーバー時刻 {await KzemiApi.Aws.GetTimeAsync()}, 志望校 {userInfo.Settings?.UnivInfo?.UnivShortName ?? "(未設定)"}");

// BAE: KVS とニックネームを 1 回のバッチで保存し、KVS を読み直す
var kvsSet = new KvsSetRequestBundle("example", "goal", "合格");
var nickname = new NicknameCreateRequestBundle(KzemiApi.Auth.UserId, "kz", "13", "はなこ");
await KzemiApi.Bae.RequestAsync(kvsSet, nickname);
var kvsGet = new KvsGetRequestBundle("example", "goal");
// The read is a separate request, sent only after the batch above has been awaited, so it comes
// after the write.
await KzemiApi.Bae.RequestAsync(kvsGet);
Console.WriteLine($"BAE: kvs.set {kvsSet.IsExecSucceeded}, nickname.create {nickname.IsExecSucceeded}, kvs.get {kvsGet.Value}");

// Self API（synchro）
var self = new SelfApi();
self.Preference.BaseUrl = url;
var synchro = await self.RequestAsync(new TamamaruSynchroRequest
{
    UserId = KzemiApi.Auth.UserId,
    BizDate = DateTime.Today.ToString("yyyy/MM/dd"),
    Extentions = [new() { AppliID = "example", Key1 = "destination", Value = "東京" }],
});
Console.WriteLine($"Self: 応答コード {synchro.ResponseCode}, 前回の訪問 {synchro.Data.LastVisitDate}, 目的地 {synchro.Data.Destination}");

// デバッグログ
await KzemiApi.Log.RequestAsync(new DebugLogApiRequest());
Console.WriteLine("デバッグログ: 送信しました");

// Logout comes last, after every call that uses the logged-in member's ID.
await KzemiApi.Auth.LogoutAsync();
