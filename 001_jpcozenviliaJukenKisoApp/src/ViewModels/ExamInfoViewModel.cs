/*
 * Holds the subject tabs of the exam list page and the selected tab as bindable properties for the
 * view, with no logic of its own.
 */
using System.Collections.ObjectModel;
using jp.co.zenvilia.JukenKisoApp.ViewModels.Base;
using jp.co.zenvilia.JukenKisoApp.ViewModels.Data;
using jp.co.zenvilia.JukenKisoApp.Views.Extensions;
using Microsoft.Maui.Controls;

namespace jp.co.zenvilia.JukenKisoApp.ViewModels {
  public class ExamInfoViewModel : BaseViewModel {
    // バインディング用プロパティ
    public static readonly BindableProperty SubjectsProperty
      = ExBindableProperty.Create<ExamInfoViewModel, ObservableCollection<ExamListPageSubjectTabData>>(
        propertyName: nameof(Subjects),
        defaultBindingMode: BindingMode.Default);
    /// <summary>
    /// The view binds to this collection of subject tabs, which starts without a value.
    /// </summary>
    public ObservableCollection<ExamListPageSubjectTabData> Subjects {
      get { return (ObservableCollection<ExamListPageSubjectTabData>)GetValue(SubjectsProperty); }
      set { SetValue(SubjectsProperty, value); }
    }

    public static readonly BindableProperty SelectedSubjectProperty
      = ExBindableProperty.Create<ExamInfoViewModel, ExamListPageSubjectTabData>(
        propertyName: nameof(SelectedSubject),
        defaultBindingMode: BindingMode.Default);
    /// <summary>
    /// The selected tab, bound with the default binding mode so the view can set it.
    /// </summary>
    public ExamListPageSubjectTabData SelectedSubject {
      get { return (ExamListPageSubjectTabData)GetValue(SelectedSubjectProperty); }
      set { SetValue(SelectedSubjectProperty, value); }
    }

    // コンストラクタ
    public ExamInfoViewModel() {
    }
  }
}
