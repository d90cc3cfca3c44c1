/*
 * Builds a general contents request keyed by an application id and up to three keys. Callers can
 * read or change those params before the request is sent, and the returned value list is exposed.
 */
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses;
using jp.co.zenvilia.KzemiApiClient.Utils;
using System.Collections.Generic;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Bundles
{
    public class GeneralContentsGetRequestBundle : BaeApiRequestBundle<GeneralContentsGetRequest, GeneralContentsGetResponse>
    {
        #region constuctor

        /// <summary>
        /// The shorter overloads chain to the four-key constructor with string.Empty for missing
        /// keys. For example, new(app, "a") sends Key2 = "" and Key3 = "", never null.
        /// </summary>
        public GeneralContentsGetRequestBundle(string appliId, string key1) : this(appliId, key1, string.Empty, string.Empty)
        {
        }
        public GeneralContentsGetRequestBundle(string appliId, string key1, string key2) : this(appliId, key1, key2, string.Empty)
        {
        }
        public GeneralContentsGetRequestBundle(string appliId, string key1, string key2, string key3)
        {
            this.Request = new GeneralContentsGetRequest
            {
                JsonRpc = KzemiApi.Bae.Preference.JsonRPCVersion,
                Id = StringUtil.CreateGuid(),
                Params = new GeneralContentsGetRequestParam
                {
                    AppliID = appliId,
                    Key1 = key1,
                    Key2 = key2,
                    Key3 = key3,
                },
            };
        }

        #endregion constuctor

        #region params

        /// <summary>
        /// Getters use null-conditional access and return null after Dispose. Setters dereference
        /// Request.Params directly and throw NullReferenceException then.
        /// </summary>
        public string AppliID
        {
            get => this.Request?.Params?.AppliID;
            set => this.Request.Params.AppliID = value;
        }
        public string Key1
        {
            get => this.Request?.Params?.Key1;
            set => this.Request.Params.Key1 = value;
        }
        public string Key2
        {
            get => this.Request?.Params?.Key2;
            set => this.Request.Params.Key2 = value;
        }
        public string Key3
        {
            get => this.Request?.Params?.Key3;
            set => this.Request.Params.Key3 = value;
        }

        #endregion params

        #region result

        /// <summary>
        /// Null until SetResponse has run with a result present.
        /// </summary>
        public IList<ValuesParam> Values => this.Response?.Result?.Values;

        #endregion result
    }
}
