// Android プラットフォームの代役 (stubs/Host): 画面 (文字で表示) と入力 (コマンド)。
// 表示: 今のページ (モーダルが先) の文字、入力欄、スイッチ、ピッカー、ラジオ、項目ビューの項目
// (ItemTemplate から実体化)、WebView の URL。押せるものには番号を付ける。
// 入力: tap N / type N 文字 / pick N 番号 / toggle N / back / tab N / sleep / resume / quit と、
// アプリ側が足すコマンド (Commands)。ダイアログや JavaScript の返答待ちの間は、1 行がその答え。
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

using Microsoft.Maui.Controls.Internals;

namespace jp.co.zenvilia.JukenKisoApp.Host;

/// <summary>
/// 文字の画面とコマンド解釈
/// </summary>
public sealed class HostScreen
{
    //==============================================================================
    #region インスタンス変数

    private readonly HostPlatform platform;
    private readonly List<string> notes = new();
    private readonly List<(string Text, TaskCompletionSource<string> Answer)> prompts = new();

    /// <summary>
    /// 前回の表示で番号を付けたもの (番号 - 1 が添字)
    /// </summary>
    private readonly List<object> targets = new();

    /// <summary>
    /// 表示中の InputTransparent の入れ子の深さ
    /// </summary>
    private int inputTransparentDepth;

    /// <summary>
    /// 項目ビューごとの実体化した項目
    /// </summary>
    private readonly ConditionalWeakTable<object, Dictionary<object, Element>> realized = new();

    /// <summary>
    /// 落ち着いたとみなす無動作時間
    /// </summary>
    public TimeSpan Quiet { get; set; } = TimeSpan.FromMilliseconds(600);

    /// <summary>
    /// 1 ステップを待つ最長時間
    /// </summary>
    public TimeSpan MaxWait { get; set; } = TimeSpan.FromSeconds(60);

    /// <summary>
    /// アプリ側のコマンド (名前 → 引数を受けて UI スレッドで実行)
    /// </summary>
    public Dictionary<string, Action<string>> Commands { get; } = new();

    /// <summary>
    /// ダイアログか JavaScript の返答を待っているか
    /// </summary>
    public bool IsWaitingInput
    {
        get { lock (prompts) return prompts.Count > 0; }
    }

    #endregion インスタンス変数

    internal HostScreen(HostPlatform platform)
    {
        this.platform = platform;
        Commands["back"] = _ => Back();
        Commands["tab"] = arg => Tab(int.Parse(arg));
        Commands["tap"] = arg => Tap(Target<object>(arg));
        // Replaces the whole text in one set, so TextChanged fires once and Completed never fires,
        // unlike typing and pressing Enter on a device.
        Commands["type"] = arg => Target<InputView>(arg).Text = Rest(arg);
        Commands["pick"] = arg => Target<Picker>(arg).SelectedIndex = int.Parse(Rest(arg));
        Commands["toggle"] = arg => Toggle(Target<object>(arg));
        Commands["sleep"] = _ => platform.Sleep();
        Commands["resume"] = _ => platform.Resume();
    }

    //==============================================================================
    #region 実行

    /// <summary>
    /// 1 行を実行し (返答待ちならその答え)、落ち着いた後の画面を返す
    /// </summary>
    public string Execute(string line)
    {
        line = line?.Trim() ?? string.Empty;
        if (!Answer(line))
        {
            int space = line.IndexOf(' ');
            string name = space < 0 ? line : line[..space];
            string arg = space < 0 ? string.Empty : line[(space + 1)..].Trim();
            if (Commands.TryGetValue(name, out var command))
            {
                platform.Loop.Enqueue(() =>
                {
                    try { command(arg); }
                    catch (Exception ex) when (ex is FormatException or InvalidCastException or ArgumentException or InvalidOperationException)
                    {
                        Note($"[error] {line}: {ex.Message}");
                    }
                });
            }
            else if (line.Length > 0)
            {
                Note($"[error] 不明なコマンド: {line}");
            }
        }
        WaitIdle();
        return Render();
    }

    /// <summary>
    /// アプリが落ち着くまで (か返答待ちになるまで) 待つ
    /// </summary>
    public void WaitIdle() => platform.Loop.WaitIdle(Quiet, MaxWait, () => IsWaitingInput);

    /// <summary>
    /// 入力と出力をつないで quit まで回す (標準入出力ならそのままパイプできる)
    /// </summary>
    public void Run(TextReader input, TextWriter output)
    {
        output.WriteLine(Render());
        string line;
        while ((line = input.ReadLine()) != null && line.Trim() != "quit")
        {
            output.WriteLine("> " + line);
            output.WriteLine(Execute(line));
        }
    }

    /// <summary>
    /// 画面に出す通知を足す (ブラウザー、クリップボード、例外など)
    /// </summary>
    public void Note(string text)
    {
        lock (notes) notes.Add(text);
    }

    /// <summary>
    /// 入力で答えを受ける問いを出す
    /// </summary>
    public Task<string> Ask(string text)
    {
        var answer = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
        lock (prompts) prompts.Add((text, answer));
        return answer.Task;
    }

    private bool Answer(string line)
    {
        TaskCompletionSource<string> answer;
        lock (prompts)
        {
            if (prompts.Count == 0) return false;
            answer = prompts[0].Answer;
            prompts.RemoveAt(0);
        }
        answer.SetResult(line);
        return true;
    }

    #endregion 実行

    //==============================================================================
    #region ダイアログ (キー付きサービス)

    internal async Task<bool> ShowAlert(Page page, AlertArguments args)
    {
        var buttons = args.Accept != null ? new[] { args.Accept, args.Cancel } : new[] { args.Cancel };
        string chosen = await Choose($"[alert] {args.Title}\n{args.Message}", buttons);
        return args.Accept != null && chosen == args.Accept;
    }

    internal Task<string> ShowActionSheet(Page page, ActionSheetArguments args)
    {
        var buttons = args.Buttons.Append(args.Destruction).Append(args.Cancel).Where(b => b != null).ToArray();
        return Choose($"[action sheet] {args.Title}", buttons);
    }

    internal async Task<string> ShowPrompt(Page page, PromptArguments args)
    {
        string text = await Ask($"[prompt] {args.Title}\n{args.Message}\n(文字を入力して {args.Accept}、!cancel で {args.Cancel}; 初期値 \"{args.InitialValue}\")");
        return text == "!cancel" ? null : text;
    }

    /// <summary>
    /// ボタンを番号 (1 から) か文字で選ばせる
    /// </summary>
    private async Task<string> Choose(string text, string[] buttons)
    {
        var lines = buttons.Select((b, i) => $"  {i + 1}) {b}");
        while (true)
        {
            string answer = await Ask(text + "\n" + string.Join("\n", lines) + "\n(番号かボタンの文字で答える)");
            if (int.TryParse(answer, out int n) && n >= 1 && n <= buttons.Length) return buttons[n - 1];
            if (buttons.Contains(answer) || buttons.Length == 1) return buttons.Contains(answer) ? answer : buttons[0];
            Note($"[error] 選べるのは 1..{buttons.Length} かボタンの文字: {answer}");
        }
    }

    #endregion ダイアログ

    //==============================================================================
    #region 表示

    /// <summary>
    /// 今の画面 (通知、ページ、返答待ちの問い)
    /// </summary>
    public string Render()
    {
        var sb = new StringBuilder();
        lock (notes)
        {
            notes.ForEach(n => sb.AppendLine(n));
            notes.Clear();
        }
        platform.Loop.Invoke(() =>
        {
            targets.Clear();
            var root = platform.Window?.Page;
            var modals = root?.Navigation.ModalStack ?? (IReadOnlyList<Page>)Array.Empty<Page>();
            if (modals.Count > 0)
            {
                sb.AppendLine($"(モーダル {modals.Count} 枚: {string.Join(" > ", modals.Select(m => Name(Current(m))))}、下に {Name(Current(root))})");
            }
            RenderPage(modals.Count > 0 ? modals[^1] : root, sb);
            return true;
        });
        lock (prompts)
        {
            if (prompts.Count > 0) sb.AppendLine("---").AppendLine(prompts[0].Text);
        }
        return sb.ToString().TrimEnd();
    }

    /// <summary>
    /// 今の画面に見えている T (モーダルが先)
    /// </summary>
    public IEnumerable<T> VisibleViews<T>() where T : Element
    {
        var root = platform.Window.Page;
        var modals = root.Navigation.ModalStack;
        return Descendants(Current(modals.Count > 0 ? modals[^1] : root)).OfType<T>();
    }

    private static Page Current(Page page) => page switch
    {
        NavigationPage nav => Current(nav.CurrentPage),
        TabbedPage tabs => Current(tabs.CurrentPage),
        FlyoutPage flyout => Current(flyout.Detail),
        _ => page,
    };

    private static IEnumerable<Element> Descendants(Element element)
    {
        if (element is VisualElement { IsVisible: false }) yield break;
        yield return element;
        foreach (var child in ((IVisualTreeElement)element).GetVisualChildren().OfType<Element>())
        {
            foreach (var d in Descendants(child)) yield return d;
        }
    }

    private static string Name(Page page) => page == null ? "-" : $"{page.GetType().Name}{(string.IsNullOrEmpty(page.Title) ? "" : " \"" + page.Title + "\"")}";

    private void RenderPage(Page page, StringBuilder sb)
    {
        switch (page)
        {
            case null:
                sb.AppendLine("(ページなし)");
                return;
            case NavigationPage nav:
                RenderPage(nav.CurrentPage, sb);
                return;
            case TabbedPage tabs:
                sb.AppendLine("タブ: " + string.Join("  ", tabs.Children.Select((p, i) => $"[tab {i}]{(p == tabs.CurrentPage ? "*" : "")} {TabTitle(p)}")));
                RenderPage(tabs.CurrentPage, sb);
                return;
            case FlyoutPage flyout:
                RenderPage(flyout.Detail, sb);
                return;
        }
        var stack = page.Navigation.NavigationStack;
        sb.AppendLine($"== {Name(page)} ==" + (stack.Count > 1 ? $"  (戻る先: {string.Join(" > ", stack.Take(stack.Count - 1).Select(Name))})" : ""));
        foreach (var item in page.ToolbarItems)
        {
            sb.AppendLine($"{Number(item)} [{item.Text}] (ツールバー)");
        }
        if (page is ContentPage content) RenderView(content.Content, sb, 0);
    }

    private static string TabTitle(Page page) => string.IsNullOrEmpty(page.Title) && page is NavigationPage nav ? nav.CurrentPage?.Title : page.Title;

    private string Number(object target)
    {
        if (inputTransparentDepth > 0) return "[-]";
        targets.Add(target);
        return $"[{targets.Count}]";
    }

    private void RenderView(Element element, StringBuilder sb, int depth)
    {
        if (element == null || element is VisualElement { IsVisible: false }) return;
        // 入力を素通しするもの (InputTransparent) は押せないので番号を付けない
        bool transparent = element is VisualElement { InputTransparent: true };
        // Every descendant loses its number here, whereas in MAUI a layout whose
        // CascadeInputTransparent is false still lets its children take input.
        if (transparent) inputTransparentDepth++;
        try
        {
            RenderOne(element, sb, depth);
        }
        finally
        {
            if (transparent) inputTransparentDepth--;
        }
    }

    private void RenderOne(Element element, StringBuilder sb, int depth)
    {
        string pad = new string(' ', depth * 2);
        bool tappable = element is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any();
        string tap = tappable ? Number(element) + " " : "";
        switch (element)
        {
            case Label label:
                string text = label.FormattedText?.ToString() ?? label.Text;
                if (!string.IsNullOrEmpty(text) || tappable) sb.AppendLine(pad + tap + text);
                return;
            case Button button:
                sb.AppendLine($"{pad}{Number(button)} [{button.Text}]{(button.IsEnabled ? "" : " (無効)")}");
                return;
            case ImageButton imageButton:
                sb.AppendLine($"{pad}{Number(imageButton)} [画像ボタン {imageButton.AutomationId ?? imageButton.Source?.ToString()}]");
                return;
            case InputView input:
                string value = (input as Entry)?.IsPassword == true && !string.IsNullOrEmpty(input.Text) ? new string('*', input.Text.Length) : input.Text;
                sb.AppendLine($"{pad}{Number(input)} 入力 \"{value}\"{(string.IsNullOrEmpty(input.Placeholder) ? "" : " (" + input.Placeholder + ")")}");
                return;
            case Switch sw:
                sb.AppendLine($"{pad}{Number(sw)} スイッチ {(sw.IsToggled ? "ON" : "OFF")}");
                return;
            case CheckBox check:
                sb.AppendLine($"{pad}{Number(check)} チェック {(check.IsChecked ? "[x]" : "[ ]")}");
                return;
            case Picker picker:
                string selected = picker.SelectedIndex >= 0 ? picker.Items.ElementAtOrDefault(picker.SelectedIndex) : "";
                sb.AppendLine($"{pad}{Number(picker)} ピッカー \"{selected}\" {picker.Title}");
                sb.AppendLine(pad + "   選択肢: " + string.Join(" | ", picker.Items.Select((item, i) => $"{i} {item}")));
                return;
            case RadioButton radio:
                sb.AppendLine($"{pad}{Number(radio)} ({(radio.IsChecked ? "•" : " ")}) {radio.Content as string}");
                if (radio.Content is View radioContent) RenderView(radioContent, sb, depth + 1);
                return;
            case WebView web:
                sb.AppendLine($"{pad}WebView {(web.Source as UrlWebViewSource)?.Url ?? (web.Source is HtmlWebViewSource ? "(HTML)" : "")}");
                return;
            case ActivityIndicator { IsRunning: true }:
                sb.AppendLine(pad + "(読み込み中)");
                return;
            case Image image:
                if (image.Source != null) sb.AppendLine($"{pad}画像 {image.Source}");
                return;
            case ItemsView items:
                RenderItems(items, items.ItemsSource, items.ItemTemplate, sb, depth);
                return;
            case ListView list:
                RenderItems(list, list.ItemsSource, list.ItemTemplate, sb, depth);
                return;
            case TableView table:
                RenderTable(table, sb, depth);
                return;
        }
        if (tappable) sb.AppendLine(pad + tap + "(押せる領域)");
        foreach (var child in ((IVisualTreeElement)element).GetVisualChildren().OfType<Element>())
        {
            RenderView(child, sb, tappable ? depth + 1 : depth);
        }
    }

    /// <summary>
    /// 項目ビューの項目を ItemTemplate から実体化して出す (プラットフォームがするように)
    /// </summary>
    private void RenderItems(VisualElement owner, IEnumerable source, DataTemplate template, StringBuilder sb, int depth)
    {
        string pad = new string(' ', depth * 2);
        var cache = realized.GetValue(owner, _ => new Dictionary<object, Element>());
        var list = source?.Cast<object>().ToList() ?? new List<object>();
        if (owner is StructuredItemsView { Header: View header }) RenderView(header, sb, depth);
        if (list.Count == 0 && owner is ItemsView { EmptyView: string empty }) sb.AppendLine(pad + empty);
        bool selectable = owner is ListView || owner is SelectableItemsView { SelectionMode: not SelectionMode.None };
        for (int i = 0; i < list.Count; i++)
        {
            object item = list[i];
            if (!cache.TryGetValue(item, out var element))
            {
                var chosen = template is DataTemplateSelector selector ? selector.SelectTemplate(item, owner) : template;
                element = chosen?.CreateContent() as Element ?? new Label { Text = item?.ToString() };
                element.BindingContext = item;
                element.Parent = owner;
                cache[item] = element;
            }
            sb.AppendLine($"{pad}{(selectable ? Number((owner, i, item)) : "-")} 項目 {i}:");
            switch (element)
            {
                case TextCell cell:
                    sb.AppendLine($"{pad}  {cell.Text} {cell.Detail}");
                    break;
                case ViewCell cell:
                    RenderView(cell.View, sb, depth + 1);
                    break;
                default:
                    RenderView(element, sb, depth + 1);
                    break;
            }
        }
    }

    /// <summary>
    /// 表の節とテキストセルを出す (セルは番号で押せる: プラットフォームと同じく表のモデルの行選択で Tapped が起きる)
    /// </summary>
    private void RenderTable(TableView table, StringBuilder sb, int depth)
    {
        string pad = new string(' ', depth * 2);
        var model = ((ITableViewController)table).Model;
        for (int section = 0; section < model.GetSectionCount(); section++)
        {
            if (!string.IsNullOrEmpty(model.GetSectionTitle(section))) sb.AppendLine(pad + model.GetSectionTitle(section));
            for (int row = 0; row < model.GetRowCount(section); row++)
            {
                if (model.GetCell(section, row) is TextCell cell) sb.AppendLine($"{pad}{Number((table, section, row))} {cell.Text} {cell.Detail}");
            }
        }
    }

    #endregion 表示

    //==============================================================================
    #region 操作

    private T Target<T>(string arg) where T : class
    {
        string number = arg.Split(' ', 2)[0];
        int n = int.Parse(number);
        if (n < 1 || n > targets.Count) throw new ArgumentException($"番号 {n} はありません");
        return targets[n - 1] as T ?? throw new InvalidCastException($"番号 {n} にはこの操作はできません");
    }

    private static string Rest(string arg)
    {
        var parts = arg.Split(' ', 2);
        return parts.Length > 1 ? parts[1] : string.Empty;
    }

    private static void Tap(object target)
    {
        // A disabled target raises an error, which Execute turns into a note, whereas on a device
        // a tap on a disabled control simply does nothing.
        if (target is VisualElement { IsEnabled: false }) throw new InvalidOperationException("無効になっています");
        switch (target)
        {
            case IButtonController button:
                button.SendPressed();
                button.SendReleased();
                button.SendClicked();
                break;
            case RadioButton radio:
                radio.IsChecked = true;
                break;
            case ToolbarItem item:
                ((IMenuItemController)item).Activate();
                break;
            case (ListView list, int index, object item):
                var cell = list.TemplatedItems.Count > index ? list.TemplatedItems[index] : null;
                list.NotifyRowTapped(index, cell);
                break;
            case (TableView table, int section, int row):
                ((ITableViewController)table).Model.RowSelected(section, row);
                break;
            case (SelectableItemsView items, int _, object item):
                // Multiple mode only adds here; on a device, tapping an item that is already
                // selected removes it from SelectedItems.
                if (items.SelectionMode == SelectionMode.Multiple) items.SelectedItems.Add(item);
                else items.SelectedItem = item;
                break;
            case Switch or CheckBox:
                Toggle(target);
                break;
            case View view when view.GestureRecognizers.OfType<TapGestureRecognizer>().Any():
                var send = typeof(TapGestureRecognizer).GetMethod("SendTapped", BindingFlags.NonPublic | BindingFlags.Instance)!;
                // Every recognizer fires on one tap regardless of NumberOfTapsRequired and
                // Buttons, while on a device a double-tap recognizer does not fire on a single
                // tap.
                foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                {
                    send.Invoke(tap, new object[] { view, null });
                }
                break;
            default:
                throw new InvalidOperationException("押せないものです");
        }
    }

    private static void Toggle(object target)
    {
        switch (target)
        {
            case Switch sw: sw.IsToggled = !sw.IsToggled; break;
            case CheckBox check: check.IsChecked = !check.IsChecked; break;
            default: throw new InvalidCastException("切り替えられないものです");
        }
    }

    /// <summary>
    /// ハードウェアの戻る (ページが処理しなければ、Android 12 以降と同じくアプリはバックグラウンドへ)
    /// </summary>
    private void Back()
    {
        if (!((IWindow)platform.Window).BackButtonClicked())
        {
            Note("[back] ページは処理せず: アプリはバックグラウンドへ (resume で戻る)");
            platform.Sleep();
        }
    }

    private void Tab(int index)
    {
        var page = platform.Window.Page;
        var modals = page.Navigation.ModalStack;
        var top = modals.Count > 0 ? modals[^1] : page;
        while (top is NavigationPage nav) top = nav.CurrentPage;
        if (top is not TabbedPage tabs) throw new InvalidOperationException("タブのある画面ではありません");
        tabs.CurrentPage = tabs.Children[index];
    }

    #endregion 操作
}
