// Stand-in for the report library that the two programs import: turns a chart and its rows into
// an OxyPlot model.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GrapeCity.ActiveReports.PageReportModel;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;

namespace GrapeCity.ActiveReports.Export.Pdf.Page
{
    internal static class ChartPlot
    {
        private const string CategoryKey = "Categories";

        /// <summary>
        /// Rows are grouped into categories in first-seen order; each DataPoint of a series that
        /// names an existing value axis becomes one plotted series, valued on each category's
        /// first row.
        /// </summary>
        internal static PlotModel Build(Chart chart, IList<Field> fields, IEnumerable<object> rows)
        {
            var categories = chart.CategoryGroupings[0].DynamicCategories;
            var firstRows = rows.GroupBy(row => string.Join("\n", categories.Grouping.GroupExpressions.Select(e => e.Evaluate(row, fields))))
                .Select(group => group.First()).ToList();
            var plotBorder = chart.PlotArea?.Style?.Border;
            var plot = new PlotModel
            {
                Title = chart.Title?.Caption,
                PlotAreaBorderThickness = new OxyThickness(plotBorder?.Width.Points ?? 0),
                PlotAreaBorderColor = ColorOf(plotBorder?.Color),
            };

            var categoryAxis = new CategoryAxis { Key = CategoryKey, Position = AxisPosition.Bottom, Title = chart.CategoryAxis.Axis.Title?.Caption, IsAxisVisible = chart.CategoryAxis.Axis.Visible };
            categoryAxis.Labels.AddRange(firstRows.Select(row => Convert.ToString(categories.Label.Evaluate(row, fields), CultureInfo.InvariantCulture)));
            plot.Axes.Add(categoryAxis);
            foreach (var axis in chart.ChartValueAxes.Select(valueAxis => valueAxis.Axis))
            {
                var major = GridBorder(axis.MajorGridLines);
                var minor = GridBorder(axis.MinorGridLines);
                plot.Axes.Add(new LinearAxis
                {
                    Key = axis.Name,
                    Position = AxisPosition.Left,
                    Title = axis.Title?.Caption,
                    IsAxisVisible = axis.Visible,
                    StringFormat = axis.Style?.Format,
                    Minimum = NumberOf(axis.Min, fields),
                    Maximum = NumberOf(axis.Max, fields),
                    MajorGridlineStyle = LineStyleOf(major),
                    MajorGridlineColor = ColorOf(major?.Color),
                    MajorGridlineThickness = major?.Width.Points ?? 0,
                    MinorGridlineStyle = LineStyleOf(minor),
                    MinorGridlineColor = ColorOf(minor?.Color),
                    MinorGridlineThickness = minor?.Width.Points ?? 0,
                });
            }

            foreach (var series in chart.ChartData.Where(s => chart.ChartValueAxes.Any(a => a.Axis.Name == s.ValueAxisName)))
            {
                foreach (var point in series.DataPoints)
                {
                    var items = firstRows.Select((row, index) => new LabelledItem
                    {
                        Value = Convert.ToDouble(point.DataValues[0].Value.Evaluate(row, fields), CultureInfo.InvariantCulture),
                        CategoryIndex = index,
                        Label = LabelOf(point.DataLabel, row, fields),
                    }).ToList();
                    var labelFormat = point.DataLabel?.Visible == true ? "{Label}" : null;
                    var below = point.DataLabel?.Position == Position.Bottom;
                    if (series.PlotType == ChartSeriesPlotType.Line)
                    {
                        plot.Series.Add(new LineSeries
                        {
                            XAxisKey = CategoryKey,
                            YAxisKey = series.ValueAxisName,
                            ItemsSource = items,
                            Mapping = item => new OxyPlot.DataPoint(((LabelledItem)item).CategoryIndex, ((LabelledItem)item).Value),
                            LabelFormatString = labelFormat,
                            LabelMargin = below ? -(6 + plot.DefaultFontSize) : 6,
                            MarkerType = MarkerType.Circle,
                            MarkerSize = point.Marker?.Size.Points ?? 3,
                            MarkerStroke = ColorOf(point.Marker?.Style?.Border?.Color),
                        });
                    }
                    else
                    {
                        var columns = new BarSeries
                        {
                            XAxisKey = series.ValueAxisName,
                            YAxisKey = CategoryKey,
                            FillColor = ColorOf(point.Style?.BackgroundColor),
                            LabelFormatString = labelFormat,
                            LabelPlacement = below ? LabelPlacement.Base : LabelPlacement.Outside,
                        };
                        columns.Items.AddRange(items);
                        plot.Series.Add(columns);
                    }
                }
            }
            return plot;
        }

        private static string LabelOf(DataLabel label, object row, IList<Field> fields)
        {
            var value = label?.Value?.Evaluate(row, fields);
            var format = label?.Style?.Format;
            return value is IFormattable formattable && format != null
                ? formattable.ToString(format, CultureInfo.InvariantCulture)
                : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static double NumberOf(GrapeCity.Enterprise.Data.DataEngine.Expressions.ExpressionInfo expression, IList<Field> fields) =>
            expression == null ? double.NaN : Convert.ToDouble(expression.Evaluate(null, fields), CultureInfo.InvariantCulture);

        private static Border GridBorder(GridLines lines) => lines?.ShowGridLines == true ? lines.Style?.Border ?? new Border { Width = "1pt" } : null;

        private static LineStyle LineStyleOf(Border border) =>
            border == null ? LineStyle.None : border.Style == "Dotted" ? LineStyle.Dot : LineStyle.Solid;

        /// <summary>A named color such as "Green", or Automatic when none is given.</summary>
        private static OxyColor ColorOf(string name) =>
            name == null ? OxyColors.Automatic : (OxyColor)typeof(OxyColors).GetField(name).GetValue(null);

        /// <summary>A value with the text of its data label, which "{Label}" formats.</summary>
        private sealed class LabelledItem : BarItem
        {
            public string Label { get; set; }
        }
    }
}
