/*
 * Builds the business date JSON-RPC request, either with default params or with a member id and
 * line. It exposes the business date and year-month number as the raw strings the response
 * carries.
 */
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses;
using jp.co.zenvilia.KzemiApiClient.Utils;
using System;
using System.Globalization;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Bundles
{
    public class BizDateGetRequestBundle : BaeApiRequestBundle<BizDateGetRequest, BizDateGetResponse>
    {
        #region コンストラクタ(BizDateGetRequestBundle)

        /// <summary>
        /// MemberID and Line stay at whatever BizDateGetRequestParam defaults them to.
        /// </summary>
        public BizDateGetRequestBundle()
        {
            this.Request = new BizDateGetRequest
            {
                JsonRpc = KzemiApi.Bae.Preference.JsonRPCVersion,
                Id = StringUtil.CreateGuid(),
                Params = new BizDateGetRequestParam(),
            };
        }

        public BizDateGetRequestBundle(string memberId, string line)
        {
            this.Request = new BizDateGetRequest
            {
                JsonRpc = KzemiApi.Bae.Preference.JsonRPCVersion,
                Id = StringUtil.CreateGuid(),
                Params = new BizDateGetRequestParam
                {
                    MemberID = memberId,
                    Line = line
                },
            };
        }

        #endregion コンストラクタ(BizDateGetRequestBundle)


        /// <summary>
        /// Raw text, not parsed. Null until a response with a result is set, and again after
        /// Dispose.
        /// </summary>
        public string BizDateString => this.Response?.Result?.BizDate;
        public string YearMonthNo => this.Response?.Result?.YearMonthNo;


        /// <summary>
        /// Parses the raw date through DateTimeUtil with local time assumed. With no response set,
        /// it hands null to the parser.
        /// </summary>
        [Obsolete]
        public bool TryGetBizDate(out DateTime bizDate)
        {
            return DateTimeUtil.TryParse(this.Response?.Result?.BizDate, DateTimeStyles.AssumeLocal, out bizDate);
        }
    }
}
