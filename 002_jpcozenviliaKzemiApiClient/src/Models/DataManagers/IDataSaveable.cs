using jp.co.zenvilia.KzemiApiClient.Models.Bundles;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace jp.co.zenvilia.KzemiApiClient.Models.DataManagers
{
    /// <summary>
    /// DataManagerLoaderで書き込みできる情報
    /// </summary>
    public interface IDataSaveable
    {
    }

    /// <summary>
    /// 自身で書き込みを行う情報
    /// </summary>
    public interface IContentSaveable : IDataSaveable
    {
        /// <summary>
        /// 情報を書き込みます。
        /// </summary>
        /// <returns>成功ならtrue</returns>
        Task<bool> SaveAsync();
    }

    /// <summary>
    /// バンドルリクエストで書き込みを行う情報
    /// </summary>
    public interface IBundleSaveable : IDataSaveable
    {
        /// <summary>
        /// 書き込みに必要なリクエスト回数
        /// </summary>
        int SaveCount { get; }

        /// <summary>
        /// index回目に送信するバンドルを返します。
        /// </summary>
        Task<List<IRequestBundle>> GetSaveRequests(int index);

        /// <summary>
        /// index回目の応答が入ったバンドルを受け取ります。
        /// </summary>
        /// <returns>false=以降のリクエストを中止</returns>
        Task<bool> SetSaveResponses(int index, List<IRequestBundle> bundles);
    }
}
