/*
 * Base class for the Bae request bundles, which share Request and Response as their state. A
 * subclass constructor fills Request, the caller sends what GetRequest returns, and the reply text
 * goes to SetResponse. After that the caller may run Validate and read the typed results that
 * subclasses expose from Response. Dispose nulls both Request and Response, so the result readers
 * see null afterwards.
 */
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Requests;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Responses;
using jp.co.zenvilia.KzemiApiClient.Api.Bae.Validation;
using jp.co.zenvilia.KzemiApiClient.Models.Bundles;
using jp.co.zenvilia.KzemiApiClient.Utils;
using System;

namespace jp.co.zenvilia.KzemiApiClient.Api.Bae.Bundles
{
    public abstract class BaeApiRequestBundle<TRequest, TResponse> : IBaeApiRequestBundle
        where TRequest : BaeApiRequestBase
        where TResponse : BaeApiResponseBase
    {
        #region constructor

        protected BaeApiRequestBundle() { }

        #endregion constructor
        #region inner params

        protected TRequest Request { get; set; }
        protected TResponse Response { get; set; }
        public bool IsDisposed { get; private set; }

        #endregion inner params
        #region request id

        /// <summary>
        /// The getter dereferences Request directly. It throws NullReferenceException after
        /// Dispose, or if a subclass constructor never set Request.
        /// </summary>
        public string RequestId
        {
            get => this.Request.Id;
            protected set => this.Request.Id = value;
        }

        #endregion request id

        /// <summary>
        /// Calls StringUtil.CreateGuid on every read; the value is not stored anywhere.
        /// </summary>
        protected string Guid => StringUtil.CreateGuid();

        #region validation, serializer, deserializer

        /// <summary>
        /// レスポンス結果のバリデーション
        /// </summary>
        /// <param name="validator">バリデータ</param>
        public virtual void Validate(IBaeApiResponseValidationDelegate validator)
        {
            // A null validator skips validation entirely. The validator receives Response even
            // when no response has been set yet.
            validator?.EnsureBaeApiResponseValidity(this.Response);
        }

        public virtual BaeApiRequestBase GetRequest()
        {
            return this.Request;
        }

        public virtual void SetResponse(string responseJson)
        {
            // Replaces any earlier response, so only the last reply text is kept.
            this.Response = JsonUtil.DeserializeObject<TResponse>(responseJson, true);
        }

        /// <summary>
        /// Does nothing here. Subclasses override it to copy the id into their params, as
        /// ExamDiagGetRequestBundle does.
        /// </summary>
        public virtual void SetMemberId(string memberId) { }

        /// <summary>
        /// Ordinal comparison of request ids only. The bundle argument must be non-null, and both
        /// sides must still have a Request.
        /// </summary>
        public bool Equals(IRequestBundle bundle)
        {
            return string.Equals(this.RequestId, bundle.RequestId);
        }

        /// <summary>
        /// IsDisposed makes repeated calls no-ops. Managed cleanup runs only on the Dispose() path,
        /// while unmanaged cleanup runs either way before the flag is set.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (!this.IsDisposed)
            {
                if (disposing)
                {
                    this.DisposeManagedObject();
                }
                this.DisposeUnmanagedResource();
                this.IsDisposed = true;
            }
        }

        protected virtual void DisposeManagedObject()
        {
            this.Request = null;
            this.Response = null;
        }
        protected virtual void DisposeUnmanagedResource() { }
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion validation, serializer, deserializer
    }
}
