namespace jp.co.zenvilia.KzemiApiClient.Models.DataManagers
{
    /// <summary>
    /// 情報管理インターフェース
    /// </summary>
    public interface IDataManager
    {
        /// <summary>
        /// 保持している情報を削除します。
        /// </summary>
        void Clear();

        /// <summary>
        /// 情報を保持していればtrue
        /// </summary>
        bool HasData { get; }
    }
}
