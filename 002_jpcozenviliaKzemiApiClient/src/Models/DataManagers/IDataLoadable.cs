using jp.co.zenvilia.KzemiApiClient.Models.Bundles;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace jp.co.zenvilia.KzemiApiClient.Models.DataManagers
{
    /// <summary>
    /// DataManagerLoaderで読み込みできる情報
    /// </summary>
    public interface IDataLoadable
    {
    }

    /// <summary>
    /// 自身で読み込みを行う情報
    /// </summary>
    public interface IContentLoadable : IDataLoadable
    {
        /// <summary>
        /// 情報を読み込みます。
        /// </summary>
        /// <returns>成功ならtrue</returns>
        Task<bool> LoadAsync();
    }

    /// <summary>
    /// バンドルリクエストで読み込みを行う情報
    /// </summary>
    public interface IBundleLoadable : IDataLoadable
    {
        /// <summary>
        /// 読み込みに必要なリクエスト回数
        /// </summary>
        int LoadCount { get; }

        /// <summary>
        /// index回目に送信するバンドルを返します。
        /// </summary>
        Task<List<IRequestBundle>> GetLoadRequests(int index);

        /// <summary>
        /// index回目の応答が入ったバンドルを受け取ります。
        /// </summary>
        /// <returns>false=以降のリクエストを中止</returns>
        Task<bool> SetLoadResponses(int index, List<IRequestBundle> bundles);
    }
}
