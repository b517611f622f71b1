// Stand-in for the third-party WinForms chart control (assembly UltraWinChart) that FP112kForm
// uses: only the members the form sets. DataBind() draws the first column of the first table of
// DataSource as a line between Data.MinValue and Data.MaxValue, under TitleTop.Text.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.UltraChart.Resources.Appearance;
using Infragistics.UltraChart.Shared.Styles;

namespace Infragistics.UltraChart.Shared.Styles
{
    public enum ChartType { SplineChart }
    public enum TextOrientation { Horizontal, VerticalLeftFacing }
    public enum AxisRangeType { Automatic, Custom }
    public enum ColorModels { CustomLinear }
    public enum LineDrawStyle { Solid, Dash }
    public enum LineCapStyle { Flat, Custom }
}

namespace Infragistics.UltraChart.Resources.Appearance
{
    public class PaintElement
    {
        public Color Fill { get; set; }
        public Color Stroke { get; set; }
    }
}

namespace Infragistics.Win.UltraWinChart
{
    public class LabelStyle
    {
        public bool Flip { get; set; }
        public StringAlignment HorizontalAlign { get; set; }
        public StringAlignment VerticalAlign { get; set; }
        public string ItemFormatString { get; set; }
        public string FormatString { get; set; }
        public TextOrientation Orientation { get; set; }
        public int OrientationAngle { get; set; }
    }

    public class AxisLabels : LabelStyle
    {
        public readonly LabelStyle SeriesLabels = new LabelStyle();
    }

    public class ScrollScaleAppearance
    {
        public int Height { get; set; }
        public int Width { get; set; }
        public bool Visible { get; set; }
    }

    public class GridLines
    {
        public bool Visible { get; set; }
    }

    public class AxisItem
    {
        public readonly AxisLabels Labels = new AxisLabels();
        public readonly ScrollScaleAppearance ScrollScale = new ScrollScaleAppearance();
        public readonly GridLines MinorGridLines = new GridLines();
        public int Extent { get; set; }
        public double LogBase { get; set; }
        public double TickmarkInterval { get; set; }
        public double RangeMax { get; set; }
        public AxisRangeType RangeType { get; set; }
    }

    public class AxisAppearance
    {
        public readonly AxisItem X = new AxisItem(), X2 = new AxisItem(), Y = new AxisItem(), Y2 = new AxisItem(), Z = new AxisItem(), Z2 = new AxisItem();
    }

    public class SkinAppearance
    {
        public readonly List<PaintElement> PEs = new List<PaintElement>();
    }

    public class ColorAppearance
    {
        public readonly SkinAppearance Skin = new SkinAppearance();
        public Color ColorBegin { get; set; }
        public Color ColorEnd { get; set; }
        public ColorModels ModelStyle { get; set; }
    }

    public class LineStyle
    {
        public LineDrawStyle DrawStyle { get; set; }
        public LineCapStyle StartStyle { get; set; }
        public LineCapStyle EndStyle { get; set; }
        public bool MidPointAnchors { get; set; }
    }

    public class EmptyAppearance
    {
        public readonly LineStyle LineStyle = new LineStyle();
        public bool EnableLineStyle { get; set; }
        public bool EnablePE { get; set; }
        public bool EnablePoint { get; set; }
    }

    public class DataAppearance
    {
        public readonly EmptyAppearance EmptyStyle = new EmptyAppearance();
        public double MinValue { get; set; }
        public double MaxValue { get; set; }
        public bool SwapRowsAndColumns { get; set; }
        public bool UseMinMax { get; set; }
    }

    public class SplineAppearance
    {
        public bool HighLightLines { get; set; }
        public float SplineTension { get; set; }
        public LineCapStyle StartStyle { get; set; }
    }

    public class TitleAppearance
    {
        public string Text { get; set; }
        public bool Visible { get; set; }
        public int Extent { get; set; }
        public Color FontColor { get; set; }
        public StringAlignment HorizontalAlign { get; set; }
    }

    public class TooltipAppearance
    {
        public Font Font { get; set; }
        public PaintElement PE { get; set; }
        public bool UseControl { get; set; }
    }

    public class UltraChart : Control, ISupportInitialize
    {
        public readonly AxisAppearance Axis = new AxisAppearance();
        public readonly ColorAppearance ColorModel = new ColorAppearance();
        public readonly DataAppearance Data = new DataAppearance();
        public readonly SplineAppearance SplineChart = new SplineAppearance();
        public readonly TitleAppearance TitleTop = new TitleAppearance(), TitleBottom = new TitleAppearance(), TitleLeft = new TitleAppearance(), TitleRight = new TitleAppearance();
        public readonly TooltipAppearance Tooltips = new TooltipAppearance();
        private readonly List<double?> points = new List<double?>();

        public ChartType ChartType { get; set; }
        public object DataSource { get; set; }
        public string EmptyChartText { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>
        /// Reads the first column of the first table; row 0 is drawn at the right.
        /// </summary>
        public void DataBind()
        {
            points.Clear();
            DataSet ds = DataSource as DataSet;
            if (ds != null && ds.Tables.Count > 0)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    if (row.RowState == DataRowState.Deleted)
                        continue;
                    points.Insert(0, row.IsNull(0) ? (double?)null : Convert.ToDouble(row[0]));
                }
            }
            Invalidate();
        }

        /// <summary>
        /// Unlike the real chart, this paint reads only TitleTop and Data.MinValue/MaxValue.
        /// ChartType and the axis, colour, spline, tooltip and other title settings are stored but
        /// never drawn.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.Clear(Color.White);
            using (Brush title = new SolidBrush(TitleTop.FontColor))
                g.DrawString(TitleTop.Text ?? "", Font, title, 4, 4);
            Rectangle area = new Rectangle(4, 24, Width - 8, Height - 28);
            g.DrawRectangle(Pens.Gray, area);
            double range = Data.MaxValue - Data.MinValue;
            if (points.Count < 2 || range <= 0)
                return;
            PointF? last = null;
            for (int i = 0; i < points.Count; i++)
            {
                if (points[i] == null)
                {
                    last = null;
                    continue;
                }
                double v = Math.Max(Data.MinValue, Math.Min(Data.MaxValue, points[i].Value));
                PointF p = new PointF(area.Left + area.Width * i / (float)(points.Count - 1),
                    area.Bottom - (float)(area.Height * (v - Data.MinValue) / range));
                if (last != null)
                    g.DrawLine(Pens.Blue, last.Value, p);
                last = p;
            }
        }
    }
}
