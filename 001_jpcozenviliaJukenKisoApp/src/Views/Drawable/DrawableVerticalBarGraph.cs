/*
 * Draws a bar chart of daily solved-question counts, serving as both the GraphicsView and its own
 * IDrawable. Draw reads RecentData and picks a vertical maximum: the next multiple of 40, kept
 * between 40 and 1000. It then draws guide lines, axis labels, date labels and one rounded bar per
 * entry. All helpers change colour, font and dash state on the same canvas, so each step sets the
 * style it needs first. The layout uses fixed offsets: the plot spans 130 units from y 40 down to
 * y 170, with date labels below it.
 */
using jp.co.zenvilia.JukenKisoApp.Definitions;
using jp.co.zenvilia.KzemiApiClient.Api.Aws.Responses;
using jp.co.zenvilia.KzemiApiClient.Utils;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;

namespace jp.co.zenvilia.JukenKisoApp.Views.Drawable;

/// <summary>
/// 縦棒グラフ描画クラス
/// </summary>
public class DrawableVerticalBarGraph : GraphicsView, IDrawable
{
    #region 定数

    /// <summary>
    /// グラフ領域上余白
    /// </summary>
    private const float PADDING_TOP = 20f;

    /// <summary>
    /// グラフ領域下余白
    /// </summary>
    private const float PADDING_BOTTOM = 10f;

    /// <summary>
    /// グラフ領域左余白
    /// </summary>
    private const float PADDING_LEFT = 0f;

    /// <summary>
    /// グラフ領域右余白
    /// </summary>
    private const float PADDING_RIGHT = 0f;

    /// <summary>
    /// グラフ領域高さ
    /// </summary>
    private const float BAR_GRAPH_MAX_HEIGHT = 130f;

    /// <summary>
    /// 縦軸ラベル領域幅
    /// </summary>
    private const float VERTICAL_AXIS_LABEL_WIDTH = 30f;

    /// <summary>
    /// 縦軸ラベル領域高さ
    /// </summary>
    private const float VERTICAL_AXIS_LABEL_HEIGHT = 21f;

    /// <summary>
    /// グラフ領域固定テキスト高さ
    /// </summary>
    private const float VERTICAL_AXIS_LABEL_FIXED_TEXT_HEIGHT = 20f;


    /// <summary>
    /// 横軸ラベル領域高さ
    /// </summary>
    private const float HORIZONTAL_AXIS_LABEL_HEIGHT = 20f;

    /// <summary>
    /// 縦軸ラベル最大値：初期値
    /// </summary>
    private const int VERTICAL_AXIS_LABEL_BASIS_VALUE = 40;

    /// <summary>
    /// 縦軸ラベル最大値：上限
    /// </summary>
    private const int VERTICAL_AXIS_LABEL_LIMIT_MAX_VALUE = 1000;

    #endregion 定数

    /// <summary>
    /// 直近1週間の勉強履歴
    /// </summary>
    public List<GetHistoryDataApiResponseRecentData> RecentData = new();

    /// <summary>
    /// グラフ領域の幅
    /// </summary>
    private readonly float graphMaxWidth = (float) (DeviceDisplay.Current.MainDisplayInfo.Width / DeviceDisplay.Current.MainDisplayInfo.Density);

    #region メソッド

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public DrawableVerticalBarGraph(){
        // Setting Drawable to this makes the view call its own Draw. The fixed height of 200
        // leaves room for the date labels, which start at y 170 and are 20 high.
        Drawable = this;
        HeightRequest = 200.0;
    }

    /// <summary>
    /// グラフ全体を描画する
    /// </summary>
    /// <param name="canvas">ICanvasオブジェクト</param>
    /// <param name="dirtyRect">無効領域</param>
    public void Draw(ICanvas canvas, RectF dirtyRect)
    {
        // The guard matters beyond an empty chart, because Max on an empty list would throw.
        // Replacing RecentData triggers no repaint in this class; a redraw needs the view to be
        // invalidated.
        if(RecentData == null || RecentData.Count <= 0)
        {
            //データがない場合は何も描画しない
            return;
        }
        
        //グラフ領域の幅を設定する
        float graphAreaWidth = dirtyRect.Width;
        //グラフ領域の上からのラベル描画開始位置を設定する
        float graphAreaTopLabelDrawingTop = 40f;
        //グラフ領域の左からのラベル描画開始位置を設定する
        float graphAreaLeftLabelDrawingLeft = VERTICAL_AXIS_LABEL_WIDTH;

        //横軸をグラフ領域に描画する
        GenerateHorizontalAxisLine(ref canvas, graphAreaLeftLabelDrawingLeft, graphAreaTopLabelDrawingTop, graphAreaWidth);

        //縦軸の最大値を算出する
        int finalDay = RecentData.Max(x => x.DoneCount);
        // Example: daily counts of 12, 55 and 30 give a maximum of 55, so the axis tops out at 80
        // and the guide labels read 20, 40, 60 and 80.
        int verticalAxisMaxValue = GetVerticalAxisMaxValue(finalDay);

        //縦軸のラベルをグラフ領域に描画する
        GenerateVerticalAxisLabel(ref canvas, graphAreaTopLabelDrawingTop, verticalAxisMaxValue);

        //日付ラベルを描画する幅を設定する
        float dateAreaWidth = graphAreaWidth - graphAreaLeftLabelDrawingLeft;
        // Each entry gets one seventh of the width to the right of the 30-unit label column. A
        // 390-wide view gives 360 / 7, about 51.4 per day, however many entries RecentData holds.
        float dateWidth = dateAreaWidth / 7;

        //横軸のラベルをグラフ領域に描画する
        GenerateHorizontalAxis(ref canvas, graphAreaLeftLabelDrawingLeft, dateWidth);

        //棒グラフをグラフ領域に描画する
        GenerateBarGraph(ref canvas, graphAreaLeftLabelDrawingLeft, dateWidth, verticalAxisMaxValue, graphAreaTopLabelDrawingTop);

    }

    /// <summary>
    /// Canvasの線描画のスタイルを設定する
    /// </summary>
    /// <param name="canvas">ICanvasオブジェクト</param>
    private void SetCanvasStrokeLine(ref ICanvas canvas)
    {
        canvas.StrokeColor = Colors.LightGray;
        canvas.StrokeSize = 1f;
    }

    /// <summary>
    /// Canvasの線描画のスタイルを設定する(破線)
    /// </summary>
    /// <param name="canvas">ICanvasオブジェクト</param>
    private void SetCanvasStrokeBreakLine(ref ICanvas canvas)
    {
        SetCanvasStrokeLine(ref canvas);
        // Builds on the solid style and adds a 4-on, 4-off dash, which stays set on the canvas
        // until something clears it.
        canvas.StrokeDashPattern = new float[] { 4, 4 };
    }

    /// <summary>
    /// 横軸ラベルのフォント設定
    /// </summary>
    /// <param name="canvas">ICanvasオブジェクト</param>
    private void SetHorizontalAxisTextFont(ref ICanvas canvas)
    {
        canvas.FontColor = Color.FromArgb("#707070");
        canvas.FontSize = 10f;
        canvas.Font = Microsoft.Maui.Graphics.Font.DefaultBold;
    }

    /// <summary>
    /// 縦軸ラベルのフォント設定
    /// </summary>
    /// <param name="canvas">ICanvasオブジェクト</param>
    private void SetVerticalAxisTextFont(ref ICanvas canvas)
    {
        canvas.FontColor = Color.FromArgb("#707070");
        canvas.FontSize = 10f;
        canvas.Font = Microsoft.Maui.Graphics.Font.DefaultBold;
    }

    /// <summary>
    /// 棒グラフの線のスタイルを設定する
    /// </summary>
    /// <param name="canvas">ICanvasオブジェクト</param>
    private void SetCanvasStrokeBar(ref ICanvas canvas)
    {
        canvas.StrokeColor = AppColor.PrimaryRed;
        canvas.FillColor = AppColor.PrimaryRed;
        canvas.StrokeSize = 1f;
        // Clearing the dash pattern is needed because the guide lines drawn earlier leave the 4-4
        // dash on the canvas, and the bar outline would inherit it.
        canvas.StrokeDashPattern = null;
    }

    /// <summary>
    /// 横軸線を描画する
    /// </summary>
    /// <param name="canvas">ICanvasオブジェクト</param>
    /// <param name="graphLeft">グラフ領域左基準</param>
    /// <param name="graphTop">グラフ領域上基準</param>
    /// <param name="graphAreaWidth">グラフ領域幅</param>
    private void GenerateHorizontalAxisLine(ref ICanvas canvas, float graphLeft, float graphTop, float graphAreaWidth)
    {
        // The solid line marks zero at graphTop + 130. The dashed lines sit at quarter steps of
        // the 130-unit height, measured from the top: +32.5 is three quarters of the maximum, +65
        // half, +97.5 one quarter and +0 the maximum itself.
        SetCanvasStrokeLine(ref canvas);
        // 0
        canvas.DrawLine(graphLeft, graphTop + BAR_GRAPH_MAX_HEIGHT, graphAreaWidth, graphTop + BAR_GRAPH_MAX_HEIGHT);

        SetCanvasStrokeBreakLine(ref canvas);
        // 25%
        canvas.DrawLine(graphLeft, graphTop + 32.5f, graphAreaWidth, graphTop + 32.5f);
        // 50%
        canvas.DrawLine(graphLeft, graphTop + 65f, graphAreaWidth, graphTop + 65f);
        // 75%
        canvas.DrawLine(graphLeft, graphTop + 97.5f, graphAreaWidth, graphTop + 97.5f);
        // 100%
        canvas.DrawLine(graphLeft, graphTop, graphAreaWidth, graphTop);
    }
    
    /// <summary>
    /// 横軸目盛り線を描画する
    /// </summary>
    /// <param name="canvas">ICanvasオブジェクト</param>
    /// <param name="graphLeft">グラフ領域左基準</param>
    /// <param name="dateWidth">日付1つあたりの領域幅</param>
    private void GenerateHorizontalAxis(ref ICanvas canvas, float graphLeft, float dateWidth)
    {
        SetHorizontalAxisTextFont(ref canvas);
        // Labels start at y 170, the zero line, and take 20 units below it. Slot i spans one
        // dateWidth from graphLeft + dateWidth * i, the same slot its bar uses.
        var graphAreaBottomLabelDrawingTop = 170f;
        for(int i = 0; i < RecentData.Count; i++)
        {
            canvas.DrawString(ChangeDateFormat(RecentData[i].Date), graphLeft + dateWidth * i, graphAreaBottomLabelDrawingTop, dateWidth, HORIZONTAL_AXIS_LABEL_HEIGHT, HorizontalAlignment.Center, VerticalAlignment.Center);
        }
    }

    /// <summary>
    /// 本数ラベルを描画する
    /// </summary>
    /// <param name="canvas">ICanvasオブジェクト</param>
    /// <param name="graphTop">グラフ領域上基準</param>
    /// <param name="verticalAxisMaxValue">1週間のdoneCountのMAX値</param>
    private void GenerateVerticalAxisLabel(ref ICanvas canvas, float graphTop, float verticalAxisMaxValue)
    {
        // Each label box starts 10 units (PADDING_BOTTOM) above its guide line and is 21 high, so
        // the text centres near the line. The maximum from Draw is always a multiple of 40 between
        // 40 and 1000, so the quarter values are whole numbers; for example, 40 gives 10, 20, 30
        // and 40.
        SetVerticalAxisTextFont(ref canvas);
        var plotX = 0f;
        var labelWidth = 0;

        // 0
        canvas.DrawString("0", plotX, graphTop + BAR_GRAPH_MAX_HEIGHT - PADDING_BOTTOM, VERTICAL_AXIS_LABEL_WIDTH - labelWidth, VERTICAL_AXIS_LABEL_HEIGHT, HorizontalAlignment.Center, VerticalAlignment.Center);

        // 25%
        canvas.DrawString((verticalAxisMaxValue * 0.25d).ToString(), plotX, graphTop + 97.5f - PADDING_BOTTOM, VERTICAL_AXIS_LABEL_WIDTH - labelWidth, VERTICAL_AXIS_LABEL_HEIGHT, HorizontalAlignment.Center, VerticalAlignment.Center);

        //50%
        canvas.DrawString((verticalAxisMaxValue * 0.5d).ToString(), plotX, graphTop + 65f - PADDING_BOTTOM, VERTICAL_AXIS_LABEL_WIDTH - labelWidth, VERTICAL_AXIS_LABEL_HEIGHT, HorizontalAlignment.Center, VerticalAlignment.Center);

        // 75%
        canvas.DrawString((verticalAxisMaxValue * 0.75d).ToString(), plotX, graphTop + 32.5f - PADDING_BOTTOM, VERTICAL_AXIS_LABEL_WIDTH - labelWidth, VERTICAL_AXIS_LABEL_HEIGHT, HorizontalAlignment.Center, VerticalAlignment.Center);

        // 100%
        canvas.DrawString(verticalAxisMaxValue.ToString(), plotX, graphTop - PADDING_BOTTOM, VERTICAL_AXIS_LABEL_WIDTH - labelWidth, VERTICAL_AXIS_LABEL_HEIGHT, HorizontalAlignment.Center, VerticalAlignment.Center);

        // 縦軸の固定ラベル
        canvas.DrawString("問", plotX, PADDING_BOTTOM, VERTICAL_AXIS_LABEL_WIDTH - labelWidth, VERTICAL_AXIS_LABEL_FIXED_TEXT_HEIGHT, HorizontalAlignment.Center, VerticalAlignment.Center);
    }
      
    /// <summary>
    /// 棒グラフを描画する
    /// </summary>
    /// <param name="canvas">ICanvasオブジェクト</param>
    /// <param name="graphLeft">グラフ領域左基準</param>
    /// <param name="dateWidth">日付1つあたりの領域幅</param>
    /// <param name="verticalAxisMaxValue">縦軸の最大値</param>
    /// <param name="graphTop">グラフ領域上基準</param>
    private void GenerateBarGraph(ref ICanvas canvas, float graphLeft, float dateWidth, float verticalAxisMaxValue, float graphTop) {
        SetCanvasStrokeBar(ref canvas);
        for (int i = 0; i < RecentData.Count; i++)
        {
            // Dividing DoneCount by the float maximum gives a fraction, capped at 1 so a count
            // above the 1000 limit fills the plot without passing it. Example: 30 of 40 gives
            // 0.75, a height of 97.5 and a top of 40 + 130 - 97.5 = 72.5, which meets the guide
            // line at graphTop + 32.5.
            var doneRatio = Math.Min((float)(RecentData[i].DoneCount / verticalAxisMaxValue), 1f);
            var drawHeight = doneRatio * BAR_GRAPH_MAX_HEIGHT;

            //棒グラフの始まりの場所
            var drawTop = graphTop + BAR_GRAPH_MAX_HEIGHT - drawHeight;

            // Bars are inset 8 units on each side of their slot, so each is dateWidth - 16 wide.
            // Only the two top corners are rounded, with radius 4, and the bottom sits flat on the
            // zero line.
            canvas.FillRoundedRectangle(graphLeft + dateWidth * i + 8f, drawTop, dateWidth - 16f, drawHeight, 4f,
                4f, 0f, 0f);
            
        }
    }

    /// <summary>
    /// 縦軸の最大値を取得する
    /// </summary>
    /// <param name="recentlyMaxDoneCount">直近1週間に解いた問題数の内の最大値</param>
    /// <returns>縦軸の最大値</returns>
    /// <remarks>
    ///     ・その値以上で最小の40の倍数の値を算出する（下限値は40、上限値は1000）
    ///     ・例
    ///         (recentlyMaxDoneCount:39 -> _verticalAxisMaxValue:40)
    ///         (recentlyMaxDoneCount:40 -> _verticalAxisMaxValue:40)
    ///         (recentlyMaxDoneCount:399 -> _verticalAxisMaxValue:400)
    ///         (recentlyMaxDoneCount:400 -> _verticalAxisMaxValue:400)
    ///         (recentlyMaxDoneCount:999 -> _verticalAxisMaxValue:1000)
    ///         (recentlyMaxDoneCount:1000 -> _verticalAxisMaxValue:1000)
    ///         (recentlyMaxDoneCount:5000 -> _verticalAxisMaxValue:1000)
    /// </remarks>
    int GetVerticalAxisMaxValue(int recentlyMaxDoneCount)
    {
        // Rounds up to the next multiple of 40, then clamps to 40..1000. A count of 0 divides
        // evenly, gives 0 and is raised to 40; 41 gives (1 + 1) * 40 = 80; 999 gives (24 + 1) * 40
        // = 1000; 5000 divides evenly and is lowered to 1000. A negative count such as -5 gives (0
        // + 1) * 40 = 40.
        var baseValue = VERTICAL_AXIS_LABEL_BASIS_VALUE;
        if (recentlyMaxDoneCount % VERTICAL_AXIS_LABEL_BASIS_VALUE == 0)
        {
            baseValue = recentlyMaxDoneCount;
        }
        else
        {
            baseValue = (recentlyMaxDoneCount / VERTICAL_AXIS_LABEL_BASIS_VALUE + 1) * VERTICAL_AXIS_LABEL_BASIS_VALUE;
        }

        return Math.Min(Math.Max(baseValue, VERTICAL_AXIS_LABEL_BASIS_VALUE), VERTICAL_AXIS_LABEL_LIMIT_MAX_VALUE);
    }

    /// <summary>
    /// dateの変換(yyyy‐MM-dd から M/d を生成)
    /// </summary>
    /// <param name="targetDate">日付</param>
    /// <returns> M/d</returns>
    private string ChangeDateFormat(string targetDate)
    {
        // Accepts only a hyphen-separated year-month-day string, and the output drops leading
        // zeros, so a month and day of 03 and 05 become 3/5. Text that fails to parse yields an
        // empty label, leaving that slot blank while its bar still draws.
        if (DateTimeUtil.TryParseExact(targetDate, "yyyy'-'MM'-'dd", out DateTime date))
        {
            return date.ToString("M/d");
        }
        return string.Empty;
    }

    #endregion メソッド

}
