using System;
using jp.co.zenvilia.KzemiApiClient.Debugs;
using Microsoft.Maui.Controls;

namespace jp.co.zenvilia.JukenKisoApp.ViewModels.Base
{
	/// <summary>
	/// View-ViewModel間でデータをバインドするViewModelの基底クラス
	/// </summary>
	public class BaseViewModel : BindableObject, IDisposable
	{
		/// <summary>
		/// デバッガー
		/// </summary>
		protected KzemiDebugger Debugger;

		/// <summary>
		/// 廃棄状態か
		/// </summary>
		protected bool IsDisposed { get; private set; }

		/// <summary>
		/// コンストラクター
		/// </summary>
		public BaseViewModel()
		{
			Debugger = KzemiDebugger.Get(this);
		}

		/// <summary>
		/// 破棄処理
		/// </summary>
		/// <param name="disposing">解体有無</param>
		protected virtual void Dispose(bool disposing)
		{
			if (!this.IsDisposed)
			{
				// The flag is set on the first call only; repeat calls do nothing, and derived
				// classes should check IsDisposed before releasing resources.
				this.IsDisposed = true; // 2回以上呼ばれない様に先に設定
			}
		}

		/// <summary>
		/// 破棄する
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			// This is called after Dispose(true) so that a finalizer in a derived class does not
			// run a second time for an object already disposed.
			GC.SuppressFinalize(this);
		}
	}
}
