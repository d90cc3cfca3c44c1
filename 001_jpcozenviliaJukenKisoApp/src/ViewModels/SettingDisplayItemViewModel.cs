/*
 * Drives a settings screen where the user picks a university found by a name search, then one of
 * its faculties (gakubu), then a course and a bunri value from radio lists. Selections are held as
 * code strings in bindable properties. The lists are ObservableCollections that are cleared and
 * refilled in place, and display names are looked up from the codes in those lists.
 * LoadDisplayItemsAsync restores saved values in a fixed order: search word, then university list,
 * then faculty list, then radio lists, then CanSubmit. ExportInputValue copies the current
 * selection into the shared UserInfoManager and UserSettingModel instances. OnPropertyChanged
 * keeps CanSubmit in step whenever the course or bunri code changes.
 */
using jp.co.zenvilia.KzemiApiClient.Models.DataManagers;
using jp.co.zenvilia.JukenKisoApp.ViewModels.Base;
using System;
using dataManager = jp.co.zenvilia.JukenKisoApp.Models.DataManagers;
using System.Collections.Generic;
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Data;
using System.Collections.ObjectModel;
using jp.co.zenvilia.JukenKisoApp.ViewModels.Data;
using System.Runtime.CompilerServices;
using System.Linq;
using jp.co.zenvilia.JukenKisoApp.Models;
using System.Threading.Tasks;
using jp.co.zenvilia.JukenKisoApp.Views.Extensions;
using Microsoft.Maui.Controls;

namespace jp.co.zenvilia.JukenKisoApp.ViewModels
{
    public class SettingDisplayItemViewModel : BaseViewModel
    {
        //=========================================================================
        #region 定数
        /// <summary>
        /// 学部検索で、指定なしとして表示する文字列
        /// </summary>
        public const string GAKUBU_NAME_EMPTY = "指定なし";
        #endregion
        //==================================================
        #region Bindableなプロパティ
        /// <summary>大学名の検索ワード</summary>
        public static readonly BindableProperty SearchUnivNameProperty = ExBindableProperty.Create<SettingDisplayItemViewModel, string>(nameof(SearchUnivName), string.Empty, BindingMode.TwoWay);
        /// <summary>大学名の検索ワード</summary>
        public string SearchUnivName
        {
            // Each of these properties stores its value in the BindableObject property store, so
            // every SetValue on a changed value raises PropertyChanged. That is what lets
            // OnPropertyChanged react to the course and bunri codes.
            get { return (string)GetValue(SearchUnivNameProperty); }
            set { SetValue(SearchUnivNameProperty, value); }
        }

        /// <summary>大学選択が有効か</summary>
        public static readonly BindableProperty CanSelectUnivCdProperty = ExBindableProperty.Create<SettingDisplayItemViewModel, bool>(nameof(CanSelectUnivCd), false, BindingMode.TwoWay);
        /// <summary>大学選択が有効か</summary>
        public bool CanSelectUnivCd
        {
            // Set by the update methods to whether the last university search returned any
            // entries.
            get { return (bool)GetValue(CanSelectUnivCdProperty); }
            set { SetValue(CanSelectUnivCdProperty, value); }
        }

        /// <summary>大学コードの選択値</summary>
        public static readonly BindableProperty SelectedUnivCdProperty = ExBindableProperty.Create<SettingDisplayItemViewModel, string>(nameof(SelectedUnivCd), string.Empty, BindingMode.TwoWay);
        /// <summary>大学コードの選択値</summary>
        public string SelectedUnivCd
        {
            get { return (string)GetValue(SelectedUnivCdProperty); }
            set { SetValue(SelectedUnivCdProperty, value); }
        }

        /// <summary>学部選択が有効か</summary>
        public static readonly BindableProperty CanSelectGakubuCdProperty = ExBindableProperty.Create<SettingDisplayItemViewModel, bool>(nameof(CanSelectGakubuCd), false, BindingMode.TwoWay);
        /// <summary>学部選択が有効か</summary>
        public bool CanSelectGakubuCd
        {
            get { return (bool)GetValue(CanSelectGakubuCdProperty); }
            set { SetValue(CanSelectGakubuCdProperty, value); }
        }

        /// <summary>学部コードの選択値</summary>
        public static readonly BindableProperty SelectedGakubuCdProperty = ExBindableProperty.Create<SettingDisplayItemViewModel, string>(nameof(SelectedGakubuCd), string.Empty, BindingMode.TwoWay);
        /// <summary>学部コードの選択値</summary>
        public string SelectedGakubuCd
        {
            get { return (string)GetValue(SelectedGakubuCdProperty); }
            set { SetValue(SelectedGakubuCdProperty, value); }
        }

        /// <summary>大学受験コース(私立、国公立他)の選択値</summary>
        public static readonly BindableProperty SelectedUnivCourseCdProperty = ExBindableProperty.Create<SettingDisplayItemViewModel, string>(nameof(SelectedUnivCourseCd), string.Empty, BindingMode.TwoWay);
        /// <summary>大学受験コース(私立、国公立他)の選択値</summary>
        public string SelectedUnivCourseCd
        {
            get { return (string)GetValue(SelectedUnivCourseCdProperty); }
            set { SetValue(SelectedUnivCourseCdProperty, value); }
        }

        /// <summary>文理コード の選択値</summary>
        public static readonly BindableProperty SelectedBunriCdProperty = ExBindableProperty.Create<SettingDisplayItemViewModel, string>(nameof(SelectedBunriCd), string.Empty, BindingMode.TwoWay);
        /// <summary>文理コード の選択値</summary>
        public string SelectedBunriCd
        {
            get { return (string)GetValue(SelectedBunriCdProperty); }
            set { SetValue(SelectedBunriCdProperty, value); }
        }

        /// <summary>値設定可能かどうか</summary>
        public static readonly BindableProperty CanSubmitProperty = ExBindableProperty.Create<SettingDisplayItemViewModel, bool>(nameof(CanSubmit), false, BindingMode.TwoWay);
        /// <summary>値設定可能かどうか</summary>
        public bool CanSubmit
        {
            // Derived from SelectedUnivCourseCd and SelectedBunriCd; it becomes true only when
            // both are non-empty.
            get { return (bool)GetValue(CanSubmitProperty); }
            set { SetValue(CanSubmitProperty, value); }
        }

        /// <summary>大学受験コース別試験画像(大学受験コース,文理)</summary>
        public static readonly BindableProperty UnivCourseTableImgProperty = ExBindableProperty.Create<SettingDisplayItemViewModel, ImageSource>(nameof(UnivCourseTableImg), null, BindingMode.OneWay);
        /// <summary>大学受験コース別試験画像(大学受験コース,文理)</summary>
        public ImageSource UnivCourseTableImg
        {
            get { return (ImageSource)GetValue(UnivCourseTableImgProperty); }
            set { SetValue(UnivCourseTableImgProperty, value); }
        }
        #endregion//=========================================================================
        #region 大学受験コース, 文理選択表示用データ
        /// <summary>大学リスト</summary>
        public ObservableCollection<PickerValue> UnivList { get; private set; } = new ObservableCollection<PickerValue>();
        /// <summary>学部リスト</summary>
        public ObservableCollection<PickerValue> GakubuList { get; private set; } = new ObservableCollection<PickerValue>();
        /// <summary>大学受験コースリスト</summary>
        public ObservableCollection<RadioValue> UnivCourseList { get; private set; } = new ObservableCollection<RadioValue>();
        /// <summary>文理リスト</summary>
        public ObservableCollection<RadioValue> BunriList { get; private set; } = new ObservableCollection<RadioValue>();

        /// <summary>
        /// Returns null when the code is empty or not in UnivList, because GetDispName is called
        /// without a default.
        /// </summary>
        public string SelectedUnivName {get {
            return GetDispName<PickerValue>(UnivList, SelectedUnivCd);
        }}
        public string SelectedGakubuName {get {
            var dispName = GetDispName<PickerValue>(GakubuList, SelectedGakubuCd);
            // Faculties with no short name are listed under GAKUBU_NAME_EMPTY. This check maps
            // that placeholder back to an empty string, so the placeholder is never exported as a
            // faculty name.
            if(!string.IsNullOrEmpty(dispName) && string.Equals(dispName, GAKUBU_NAME_EMPTY))
            {
                // 学部省略の表示の場合は、空文字を返すようにする
                return string.Empty;
            }
            return dispName;
        }}
        public string SelectedUnivCourseName {get {
            return GetDispName<RadioValue>(UnivCourseList, SelectedUnivCourseCd);
        }}
        public string SelectedBunriName {get {
            return GetDispName<RadioValue>(BunriList, SelectedBunriCd);
        }}
        #endregion

        //==================================================
        #region ctor

        public SettingDisplayItemViewModel()
        {
            // 大学受験コース別試験画像
            this.UnivCourseTableImg = new UriImageSource
            {
                Uri = new Uri(dataManager.DisplayItemMasterManager.Instance.UnivCourseImageUrl),
                CacheValidity = TimeSpan.FromHours(1)
            };
        }
        #endregion

        //==================================================
        #region メソッド

        /// <summary>
        /// 保存されている値で表示文言を読み込む
        /// </summary>
        /// <param name="instance">保存されているユーザー設定</param>
        /// <returns></returns>
        public async Task LoadDisplayItemsAsync(UserSettingModel instance)
        {
            // Passes the saved search word and codes of a stored user setting to the overload
            // below.
            await LoadDisplayItemsAsync(
                savedUnivName: instance.UnivSearchName,
                savedUnivCd: instance.UnivCd,
                savedGakubuCd: instance.GakubuCd,
                savedUnivCourseCd: instance.UnivCourseCd,
                savedBunriCd: instance.BunriCd);
        }

        /// <summary>
        /// 保存されている値で表示文言を読み込む
        /// </summary>
        /// <param name="savedUnivName"></param>
        /// <param name="savedUnivCd"></param>
        /// <param name="savedGakubuCd">指定されていない場合は、未選択状態で表示する</param>
        /// <param name="savedUnivCourseCd"></param>
        /// <param name="savedBunriCd"></param>
        /// <returns></returns>
        public async Task LoadDisplayItemsAsync(string savedUnivName = null, string savedUnivCd = null, string savedGakubuCd = null, string savedUnivCourseCd = null, string savedBunriCd = null)
        {
            // Without a saved search word there is no university list to search, so both pickers
            // are emptied and disabled.
            if (!string.IsNullOrEmpty(savedUnivName))
            {
                // 大学名が設定されている場合
                SearchUnivName = savedUnivName;
                // The saved university code is kept only if the new search results contain it.
                await this.UpdateUnivListAsync(searchUnivName: savedUnivName, selectedUnivCd: savedUnivCd);

                // Checks the code left after that filtering, so a saved university missing from
                // the results leads to an empty faculty list. Inside this branch SelectedUnivCd
                // equals savedUnivCd, so passing savedUnivCd gives the same code.
                if (!string.IsNullOrEmpty(this.SelectedUnivCd))
                {
                    // 大学が選択されている場合、学部も更新する
                    this.UpdateGakubuList(univCd: savedUnivCd, selectedGakubuCd: savedGakubuCd);
                }
                else
                {
                    this.UpdateObservableCollection<PickerValue>(GakubuList, null);
                    CanSelectGakubuCd = false;
                }
            }
            else
            {
                this.UpdateObservableCollection<PickerValue>(UnivList, null);
                CanSelectUnivCd = false;

                this.UpdateObservableCollection<PickerValue>(GakubuList, null);
                CanSelectGakubuCd = false;
            }

            // 大学受験コース、文理の表示更新
            await this.UpdateRadioButtonAsync(selectedUnivCourseCd: savedUnivCourseCd, selectedBunriCd: savedBunriCd);

            // 決定可能なら
            CanSubmit = !string.IsNullOrEmpty(this.SelectedUnivCourseCd) && !string.IsNullOrEmpty(this.SelectedBunriCd);
        }

        /// <summary>
        /// 大学リストを更新
        /// </summary>
        /// <param name="searchUnivName"></param>
        /// <param name="selectedUnivCd"></param>
        /// <returns></returns>
        public async Task UpdateUnivListAsync(string searchUnivName, string selectedUnivCd = null)
        {
            // An empty search word resets both the university and the faculty: lists emptied,
            // codes set to empty and pickers disabled. No data is loaded in this case.
            if (string.IsNullOrEmpty(searchUnivName)) {
                // クリアして終了
                this.UpdateObservableCollection<PickerValue>(UnivList, null);
                SelectedUnivCd = string.Empty;
                CanSelectUnivCd = false;

                this.UpdateObservableCollection<PickerValue>(GakubuList, null);
                SelectedGakubuCd = string.Empty;
                CanSelectGakubuCd = false;
                return;
            }

            // データロードと取得
            dataManager.ExamSearchUnivMasterManager.Instance.SearchUnivName = searchUnivName;
            // The search word is stored on the shared manager instance before the load, and the
            // result list is read from that same instance afterwards.
            await DataManagerLoader.LoadParallel(
                dataManager.ExamSearchUnivMasterManager.Instance
            );
            // A null UnivList gives a null list. Every later use goes through ?. so a null list
            // behaves like an empty one; `list?.Count > 0` is false for null.
            var list = dataManager.ExamSearchUnivMasterManager.Instance.UnivList?
                .Select(item => new PickerValue()
                {
                    Value = item.UnivCd,
                    DispName = item.UnivShortName,
                })
                .ToList();

            // Stays false unless the given code is found. It decides below whether the faculty
            // selection is cleared.
            var selected = false;

            // SelectedUnivCd keeps the given code only when the new list holds it; otherwise it is
            // cleared.
            if (!string.IsNullOrEmpty(selectedUnivCd) && list?.Count > 0)
            {
                // 選択中のコードが検索結果内にあるかどうか
                foreach (var item in list)
                {
                    // The loop does not stop at the first match, so a duplicated code just sets
                    // the same value again.
                    if (string.Equals(item.Value, selectedUnivCd))
                    {
                        selected = true;
                        SelectedUnivCd = selectedUnivCd;
                    }
                }
                if (!selected)
                {
                    SelectedUnivCd = string.Empty;
                }
            }
            else
            {
                SelectedUnivCd = string.Empty;
            }

            // 大学リスト更新
            this.UpdateObservableCollection<PickerValue>(UnivList, list);

            // When the university selection survives, the faculty list and code are left as they
            // were. LoadDisplayItemsAsync rebuilds them afterwards with UpdateGakubuList.
            if (!selected)
            {
                // 学部リストのクリア
                this.UpdateObservableCollection<PickerValue>(GakubuList, null);
                SelectedGakubuCd = string.Empty;
                CanSelectGakubuCd = false;
            }

            // 選択可能状態
            CanSelectUnivCd = list?.Count > 0;
        }

        /// <summary>
        /// Runs synchronously and loads nothing. It reads the faculties for univCd from the data
        /// the university search already loaded into the shared manager.
        /// </summary>
        public void UpdateGakubuList(string univCd, string selectedGakubuCd = null)
        {
            // An empty university code empties and disables the faculty picker.
            if (string.IsNullOrEmpty(univCd))
            {
                // クリアして終了
                this.UpdateObservableCollection<PickerValue>(GakubuList, null);
                CanSelectGakubuCd = false;
                return;
            }

            // 学部リストを取得
            var list = dataManager.ExamSearchUnivMasterManager.Instance.GetGakubuList(univCd)?
                .Select(item => new PickerValue()
                {
                    Value = item.GakubuCd,
                    DispName = !string.IsNullOrEmpty(item.GakubuShortName) ? item.GakubuShortName : GAKUBU_NAME_EMPTY,
                }).ToList();

            // The given faculty code is applied only when the list contains it. With no code
            // given, or an empty list, the selection is reset to empty.
            if (!string.IsNullOrEmpty(selectedGakubuCd) && list?.Count > 0)
            {
                // 選択中のコードが検索結果内にあるかどうか
                foreach (var item in list)
                {
                    if (string.Equals(item.Value, selectedGakubuCd))
                    {
                        SelectedGakubuCd = selectedGakubuCd;
                    }
                }
            }
            else
            {
                SelectedGakubuCd = string.Empty;
            }

            // The list is filled after the code is set, and the picker is enabled only when there
            // is at least one faculty.
            this.UpdateObservableCollection<PickerValue>(GakubuList, list);
            CanSelectGakubuCd = list?.Count > 0;

            // A single faculty is selected automatically when nothing is selected. For example, a
            // university whose only faculty has no short name gets that entry, shown as
            // GAKUBU_NAME_EMPTY, and SelectedGakubuName then returns an empty string.
            if (string.IsNullOrEmpty(this.SelectedGakubuCd) && list?.Count == 1) {
                // 学部が一つしかなかったら、選択状態を最初の要素にする
                SelectedGakubuCd = list[0].Value;
            }
        }

        /// <summary>
        /// Loads the display item master, then rebuilds both radio lists. An entry is marked
        /// selected when its value equals the given code under ordinal string comparison, so a null
        /// code marks no entry.
        /// </summary>
        public async Task UpdateRadioButtonAsync(string selectedUnivCourseCd = null, string selectedBunriCd = null)
        {
            // データロードと取得
            await DataManagerLoader.LoadParallel(
                dataManager.DisplayItemMasterManager.Instance
            );

            // 大学受験コース
            var univCourseList = dataManager.DisplayItemMasterManager.Instance.UnivCourseItems
                .Select(item => new RadioValue
                {
                    Value = item.Value,
                    DispName = item.DispName,
                    IsSelected = string.Equals(item.Value, selectedUnivCourseCd)
                })
                .ToList();

            // The list is refilled before the code is set, so a change notification for the code
            // finds the new entries already present.
            this.UpdateObservableCollection<RadioValue>(UnivCourseList, univCourseList);
            // The given code is stored even if no entry matches it. Setting it triggers
            // OnPropertyChanged, which updates CanSubmit.
            SelectedUnivCourseCd = selectedUnivCourseCd;

            // 文理
            var bunriList = dataManager.DisplayItemMasterManager.Instance.BunriItems
                .Select(item => new RadioValue
                {
                    Value = item.Value,
                    DispName = item.DispName,
                    IsSelected = string.Equals(item.Value, selectedBunriCd)
                })
                .ToList();

            // Same order as for the course list: refill the entries first, then set the code.
            this.UpdateObservableCollection<RadioValue>(BunriList, bunriList);
            SelectedBunriCd = selectedBunriCd;
        }

        /// <summary>
        /// ObservableCollectionの内容を更新する
        /// </summary>
        private void UpdateObservableCollection<TValue>(ObservableCollection<TValue> collection, IList<TValue> items)
            where TValue : FormValue
        {
            // The same collection instance is kept and refilled, so views bound to it stay
            // attached. Each Add raises its own change event. A null or empty list leaves the
            // collection empty.
            collection.Clear();

            if (items != null && items.Count > 0)
            {
                foreach (var item in items)
                {
                    collection.Add(item);
                }
            }
        }

        /// <summary>
        /// 入力した値をスキーマモジュールにセットする
        /// </summary>
        public void ExportInputValue()
        {
            // Writes the codes as they are, but replaces null display names with empty strings. A
            // code missing from its list, or the faculty placeholder, is therefore exported as an
            // empty name next to its code.
            dataManager.UserInfoManager.Instance.UnivCd = SelectedUnivCd;
            dataManager.UserInfoManager.Instance.UnivShortName = SelectedUnivName ?? string.Empty;
            dataManager.UserInfoManager.Instance.GakubuCd = SelectedGakubuCd;
            dataManager.UserInfoManager.Instance.GakubuShortName = SelectedGakubuName ?? string.Empty;
            dataManager.UserInfoManager.Instance.UnivCourseCd = SelectedUnivCourseCd;
            dataManager.UserInfoManager.Instance.BunriCd = SelectedBunriCd;
            // ローカルのアプリ情報用にデータ保持
            UserSettingModel.Instance.UnivCourseName = SelectedUnivCourseName ?? string.Empty;
            UserSettingModel.Instance.BunriName = SelectedBunriName ?? string.Empty;
            
        }

        /// <summary>
        /// Observableなデータのコードから、表示テキストを取得する
        /// </summary>
        /// <param name="collection"></param>
        /// <param name="value"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        private string GetDispName<TValue>(ObservableCollection<TValue> collection, string value, string defaultValue = null)
            where TValue : FormValue
        {
            // Linear search that returns the display name of the first entry whose value matches
            // exactly. An empty collection, an empty code or no match returns defaultValue, which
            // is null for every caller in this class.
            if (collection?.Count > 0 && !string.IsNullOrEmpty(value))
            {
                foreach (var item in collection)
                {
                    if (string.Equals(item.Value, value))
                    {
                        return item.DispName;
                    }
                }
            }
            return defaultValue;
        }
        #endregion

        //==================================================
        #region INotifyPropertyChanged
        /// <summary>
        /// プロパティ変更通知
        /// </summary>
        /// <param name="propertyName"></param>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The base call runs first so bindings see the change before CanSubmit is updated.
            // Setting CanSubmit calls back into this method with its own name, which matches
            // neither check, so the call does not repeat.
            base.OnPropertyChanged(propertyName);
            if (string.Equals(propertyName, SelectedUnivCourseCdProperty.PropertyName)
                || string.Equals(propertyName, SelectedBunriCdProperty.PropertyName))
            {
                // 決定可能判定更新
                CanSubmit = !string.IsNullOrEmpty(this.SelectedUnivCourseCd) && !string.IsNullOrEmpty(this.SelectedBunriCd);
            }
        }
        #endregion
    }
}
