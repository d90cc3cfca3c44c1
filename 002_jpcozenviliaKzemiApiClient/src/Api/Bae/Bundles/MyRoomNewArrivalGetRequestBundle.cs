/*
 * Builds a MyRoomNewArrivalGet request for one member, line and school year code. The constructor
 * prepares the whole request. NewArrival returns the response result object unchanged. It is null
 * until a Response has been stored, or when that Response has no Result.
 */
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses;
using jp.co.zenvilia.KzemiApiClient.Utils;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Bundles
{
    /// <summary>
    /// MyRoomNewArrivalGet エンドポイント リクエストデータ
    /// </summary>
    /// <since>ver.1.0</since>
    public class MyRoomNewArrivalGetRequestBundle :
        BaeApiRequestBundle<MyRoomNewArrivalGetRequest, MyRoomNewArrivalGetResponse>
    {
        #region Constructors

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="memberId"></param>
        /// <param name="line"></param>
        /// <param name="schoolYearCode"></param>
        public MyRoomNewArrivalGetRequestBundle(string memberId, string line, string schoolYearCode)
        {
            // All three values go into Params exactly as given. The id comes from
            // StringUtil.CreateGuid() and the version from the Bae preference.
            Request = new MyRoomNewArrivalGetRequest
            {
                JsonRpc = KzemiApi.Bae.Preference.JsonRPCVersion,
                Id = StringUtil.CreateGuid(),
                Params = new MyRoomNewArrivalGetRequestParam
                {
                    MemberID = memberId,
                    Line = line,
                    SchoolYearCode = schoolYearCode
                }
            };
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// リザルトプロパティ
        /// </summary>
        public MyRoomNewArrivalGetResponseResult NewArrival => Response?.Result;

        #endregion
    }
}
