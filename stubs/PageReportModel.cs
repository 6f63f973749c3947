// Stand-in for the report library that the two programs import: the report model that they
// build in code.
using System;
using System.Collections.Generic;
using System.Globalization;
using GrapeCity.Enterprise.Data.DataEngine.Expressions;

namespace GrapeCity.ActiveReports.PageReportModel
{
    public class Report
    {
        public List<DataSource> DataSources { get; } = new List<DataSource>();
        public List<DataSet> DataSets { get; } = new List<DataSet>();
        public Body Body { get; } = new Body();
    }

    public class Body
    {
        public List<Chart> ReportItems { get; } = new List<Chart>();
    }

    public class DataSource
    {
        public string Name { get; set; }
        public ConnectionProperties ConnectionProperties { get; } = new ConnectionProperties();
    }

    public class ConnectionProperties
    {
        public string DataProvider { get; set; }
        public bool IntegratedSecurity { get; set; }
    }

    public class DataSet
    {
        public string Name { get; set; }
        public Query Query { get; set; }
        public List<Field> Fields { get; } = new List<Field>();
    }

    public enum QueryCommandType { Text }

    public class Query
    {
        public string DataSourceName { get; set; }
        public QueryCommandType CommandType { get; set; }
        public ExpressionInfo CommandText { get; set; }
    }

    public class Field
    {
        public Field(string name, string dataField)
        {
            Name = name;
            DataField = dataField;
        }

        public string Name { get; }
        public string DataField { get; }
    }

    /// <summary>A size in points, read from text such as "8in", "12cm" or "1pt".</summary>
    public class Length
    {
        private Length(double points)
        {
            Points = points;
        }

        public double Points { get; }

        public static Length Parse(string text)
        {
            var unit = text.Substring(text.Length - 2);
            // Only in, cm and pt are read here, and any other unit throws FormatException. Report
            // lengths in the library also accept units such as mm and pc.
            var pointsPerUnit = unit == "in" ? 72 : unit == "cm" ? 72 / 2.54 : unit == "pt" ? 1
                : throw new FormatException("Unknown unit in length: " + text);
            return new Length(double.Parse(text.Substring(0, text.Length - 2), CultureInfo.InvariantCulture) * pointsPerUnit);
        }

        public static implicit operator Length(string text) => Parse(text);
    }

    public class Style
    {
        public Border Border { get; set; }
        public string Format { get; set; }
        public string BackgroundColor { get; set; }
    }

    public class Border
    {
        public Length Width { get; set; }
        public string Style { get; set; }
        public string Color { get; set; }
    }

    public enum ChartType { Column }

    public enum ChartSeriesPlotType { Auto, Line }

    public enum Position { Top, Bottom }

    public class Chart
    {
        public string Name { get; set; }
        public string DataSetName { get; set; }
        public ChartType Type { get; set; }
        public Length Width { get; set; }
        public Length Height { get; set; }
        public int ZIndex { get; set; }
        public Title Title { get; set; }
        public PlotArea PlotArea { get; set; }
        public Visibility Visibility { get; } = new Visibility();
        public ValueCategoryAxis CategoryAxis { get; } = new ValueCategoryAxis();

        public List<ValueCategoryAxis> ChartValueAxes { get; } = new List<ValueCategoryAxis>
        {
            new ValueCategoryAxis { Axis = { Name = "Primary", Title = new ChartAxisTitle { Caption = "Values" } } }
        };

        public ValueCategoryAxis ValueAxis => ChartValueAxes[0];
        public ChartSeriesCollection ChartData { get; } = new ChartSeriesCollection();
        public CategoryGroupingCollection CategoryGroupings { get; } = new CategoryGroupingCollection();
        public List<SeriesGrouping> SeriesGroupings { get; } = new List<SeriesGrouping>();
    }

    public class Title
    {
        public string Caption { get; set; }
    }

    public class Visibility
    {
        public string Hidden { get; set; }
    }

    public class PlotArea
    {
        public Style Style { get; set; }
        public Style SeriesLineStyle { get; set; }
    }

    public class ValueCategoryAxis
    {
        public Axis Axis { get; } = new Axis();
    }

    public class Axis
    {
        public string Name { get; set; }
        public bool Visible { get; set; }
        public ChartAxisTitle Title { get; set; }
        public Style Style { get; set; }
        public ExpressionInfo Min { get; set; }
        public ExpressionInfo Max { get; set; }
        public GridLines MajorGridLines { get; set; }
        public GridLines MinorGridLines { get; set; }
    }

    public class ChartAxisTitle
    {
        public string Caption { get; set; }
        public bool Vertical { get; set; }
    }

    public class GridLines
    {
        public bool ShowGridLines { get; set; }
        public Style Style { get; set; }
    }

    public class ChartSeriesCollection : List<ChartSeries>
    {
    }

    public class ChartSeries
    {
        public ChartType Type { get; set; }
        public ChartSeriesPlotType PlotType { get; set; }
        public string ValueAxisName { get; set; }
        public List<DataPoint> DataPoints { get; } = new List<DataPoint>();
    }

    public class DataPoint
    {
        public List<DataValue> DataValues { get; } = new List<DataValue>();
        public DataLabel DataLabel { get; set; }
        public Style Style { get; set; }
        public Marker Marker { get; set; }
    }

    public class DataValue
    {
        public string Name { get; set; }
        public ExpressionInfo Value { get; set; }
    }

    public class DataLabel
    {
        public bool Visible { get; set; }
        public ExpressionInfo Value { get; set; }
        public Style Style { get; set; }
        public Position Position { get; set; }
    }

    public class Marker
    {
        public Length Size { get; set; }
        public Style Style { get; set; }
    }

    public class CategoryGroupingCollection : List<CategoryGrouping>
    {
    }

    public class CategoryGrouping
    {
        public DynamicCategories DynamicCategories { get; } = new DynamicCategories();
    }

    public class DynamicCategories
    {
        public Grouping Grouping { get; } = new Grouping();
        public ExpressionInfo Label { get; set; }
    }

    public class Grouping
    {
        public string Name { get; set; }
        public ExpressionInfo Label { get; set; }
        public List<ExpressionInfo> GroupExpressions { get; } = new List<ExpressionInfo>();
    }

    public class SeriesGrouping
    {
        public List<StaticMember> StaticSeries { get; } = new List<StaticMember>();
    }

    public class StaticMember
    {
        public string Label { get; set; }
    }
}
