/*
 * Caches one loaded value of type T and records when it was last updated, both overall and per
 * string key, so derived managers can decide whether to reload. A derived class stores its result
 * in Data, calls SetLastUpdate with or without a key, and calls TriggerLoadComplete; later it asks
 * IsChangedDate or IsPassedMinutes whether the cache is stale. Clear drops the data and all
 * timestamps, which makes every staleness check report true again.
 */
using jp.co.zenvilia.KzemiApiClient.Debugs;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace jp.co.zenvilia.KzemiApiClient.Models.DataManagers {

    /// <summary>
    /// 情報管理抽象クラス
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class DataManagerBase<T> : IDataManager where T : class {
        /// <summary>
        /// Clock used in place of DateTime.Now when UseBizDate is on. It is static, so one delegate
        /// is shared by all instances with the same T, and derived classes may replace it.
        /// </summary>
        static protected Func<DateTime> CurrentDateTimeCreator = () => DateTime.Now;

        /// <summary>
        /// 情報インスタンス
        /// </summary>
        protected T? Data;

        /// <summary>
        /// デバッガ
        /// </summary>
        protected KzemiDebugger Debugger { get; private set; }

        /// <summary>
        /// 前回の更新日時
        /// </summary>
        protected DateTime LastUpdateDate = DateTime.MinValue;

        /// <summary>
        /// キーごとの前回の更新日時
        /// </summary>
        protected readonly Dictionary<string, DateTime> LastUpdateDateMap = new();


        /// <summary>
        /// 情報ロードが完了したしたときに送信する
        /// </summary>
        public event EventHandler? LoadComplete;

        /// <summary>
        /// 営業日を使用するかどうか デフォルトOFF
        /// </summary>
        protected bool UseBizDate { get; set; } = false;

        /// <summary>
        /// 初期化
        /// </summary>
        public DataManagerBase() {
            Debugger = KzemiDebugger.Get(this);
        }

        /// <inheritdoc cref="IDataManager.Clear" />
        public virtual void Clear() {
            // Resetting LastUpdateDate to MinValue and emptying the map makes HasData false and
            // makes IsChangedDate and both IsPassedMinutes overloads treat the manager as never
            // loaded.
            Data = null;
            LastUpdateDate = DateTime.MinValue;
            LastUpdateDateMap.Clear();
        }

        /// <summary>
        /// 前回の更新時から日付が変わっているかどうか
        /// </summary>
        /// <returns></returns>
        protected bool IsChangedDate() {

            //使用する日時の変数
            var useDate = DateTime.Now;

            //営業日を利用する設定の場合は、営業日を代入する
            if (UseBizDate) {
                useDate = CurrentDateTimeCreator.Invoke();
            }

            //前回更新日時と日にちが違った場合、真を返す
            if (useDate.Date != LastUpdateDate.Date) {
                // Only the calendar day is compared. An update at 23:50 followed by a check at
                // 00:05 the next day returns true although only 15 minutes passed.
                return true;
            }

            return false;
        }

        /// <summary>
        /// 指定した時間が経っているかどうかを返す
        /// </summary>
        /// <param name="minutes">分</param>
        /// <returns>真：経過した, 偽:まだ未経過</returns>
        protected bool IsPassedMinutes(int minutes) {
            // With minutes 10 and a last update at 12:00, a check at 12:09 returns false and one
            // at 12:10 returns true, since an exactly equal span is not less.
            if (DateTime.Now - LastUpdateDate < TimeSpan.FromMinutes(minutes)) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 指定した時間が経っているかどうかを返す
        /// </summary>
        /// <param name="key"></param>
        /// <param name="minutes">分</param>
        /// <returns>真：経過した, 偽:まだ未経過</returns>
        protected bool IsPassedMinutes(string key, int minutes) {
            // A key never passed to SetLastUpdate counts as expired, so the first check for each
            // key is always true.
            if (!LastUpdateDateMap.ContainsKey(key)) {
                return true;
            }
            if (DateTime.Now - LastUpdateDateMap[key] < TimeSpan.FromMinutes(minutes)) {
                return false;
            }
            return true;
        }

        /// <inheritdoc cref="IDataManager.HasData" />
        public virtual bool HasData { get { return Data != null; } }

        /// <summary>
        /// ロード完了を通知する
        /// </summary>
        protected void TriggerLoadComplete() {
            LoadComplete?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// 前回の更新日時を設定する
        /// </summary>
        /// <param name="key"></param>
        protected void SetLastUpdate(string? key = null) {

            //使用する日時の変数
            var useDate = DateTime.Now;

            //営業日を利用する設定の場合は、営業日を代入する
            if (UseBizDate) {
                useDate = CurrentDateTimeCreator.Invoke();
            }

            // A null or empty key updates the overall timestamp and never the map.
            if (string.IsNullOrEmpty(key)) {
                LastUpdateDate = useDate;
                return;
            }

            if (LastUpdateDateMap.ContainsKey(key)) {
                LastUpdateDateMap[key] = useDate;
                return;
            }

            LastUpdateDateMap.Add(key, useDate);
        }


        /// <summary>
        /// データの出力
        /// </summary>
        [Conditional("DEBUG")]
        protected void PrintData([CallerLineNumber] int callerLineNo = -1, [CallerMemberName] string? callerMethod = null) {
        }

    }
}
