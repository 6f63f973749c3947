/*
 * Builds an ActiveReports page report in code, adds a column chart bound to an object data source,
 * and renders it to a PDF file. Main declares the data source, the dataset fields, the chart, its
 * axes, its series and its category grouping. It subscribes run_locateDataSource to
 * LocateDataSource, so the rows come from that handler at render time rather than from a query.
 * The names tie the parts together: the dataset points at the data source by name, the chart at
 * the dataset, and the series at its value axis. Performance is the row type, and its property
 * names match the dataset field names.
 */
using System;
using System.IO;
using System.Collections;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Export.Pdf.Page;
using GrapeCity.ActiveReports.Rendering.IO;

using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.Enterprise.Data.DataEngine.Expressions;
using PageReportModel = GrapeCity.ActiveReports.PageReportModel;

namespace AR14_CoreConsole_BarChart
{
    class Program
    {
        static void Main(string[] args)

        {
            //Initialize PageReport
            var report = new PageReport();

            //Add DataSource and DataSet
            var ds = new PageReportModel.DataSource() { Name = "BarChart Datasource" };
            // With the OBJECT provider and an empty CommandText, the rows are expected from the
            // LocateDataSource handler attached below.
            ds.ConnectionProperties.DataProvider = "OBJECT";
            var dataSet = new PageReportModel.DataSet() { Name = "BarChart DataSet" };
            // DataSourceName must equal ds.Name exactly, or the dataset is not tied to this
            // source.
            dataSet.Query = new Query() { DataSourceName = "BarChart Datasource", CommandType = QueryCommandType.Text, CommandText = "" };

            //Add Fields
            var field1 = new PageReportModel.Field("Year", "Year");
            // Each field's data field name matches a Performance property, which lets the rows
            // from the handler fill these fields.
            dataSet.Fields.Add(field1);
            var field2 = new PageReportModel.Field("Percentage", "Percentage");
            dataSet.Fields.Add(field2);
            var field3 = new PageReportModel.Field("Percentage2", "Percentage2");
            dataSet.Fields.Add(field3);
            var field4 = new PageReportModel.Field("Type", "Type");
            dataSet.Fields.Add(field4);
            report.Report.DataSources.Add(ds);
            report.Report.DataSets.Add(dataSet);

            //Add data feeder event to execute in runtime
            report.Document.LocateDataSource += run_locateDataSource;

            //Chart Configuration
            var chart1 = new PageReportModel.Chart();
            chart1.Type = ChartType.Column;
            chart1.Name = "BarChart";
            chart1.DataSetName = "BarChart DataSet";
            chart1.Width = Length.Parse("12cm");
            chart1.Height = Length.Parse("8cm");
            chart1.Title = new Title() { Caption = "Test Line Chart" };

            var plotArea = new PageReportModel.PlotArea();
            plotArea.SeriesLineStyle = new Style() { Border = new Border() { Width = "1pt", Style = "Dotted", Color = "Red" } };
            chart1.PlotArea = plotArea;

            //First Axis
            var categoryAxisTitle = new ChartAxisTitle() { Caption = "Year" };
            // The category axis shows the Year labels produced by the category grouping set up
            // further down.
            chart1.CategoryAxis.Axis.Title = categoryAxisTitle;
            chart1.CategoryAxis.Axis.Visible = true;

            var categoryAxisTitle2 = new ChartAxisTitle() { Caption = "Performance" };
            // The Name "Performance" given to this new value axis is what
            // ChartSeries.ValueAxisName refers to below, which binds the series to it.
            var cs = new PageReportModel.ValueCategoryAxis();
            cs.Axis.Title = categoryAxisTitle2;
            cs.Axis.Name = "Performance";
            cs.Axis.MajorGridLines = new GridLines { ShowGridLines = true, Style = new Style { Border = new Border { Width = "1pt", Style = "Solid", Color = "Black" } } };
            cs.Axis.MinorGridLines = new GridLines { ShowGridLines = true, Style = new Style { Border = new Border { Width = "1pt", Style = "Dotted", Color = "Gray" } } };
            // The "0.0%" format turns a value of 0.09 into the label "9.0%".
            cs.Axis.Style = new Style { Format = "0.0%", Border = new Border { Width = "1pt", Style = "Solid", Color = "Black" } };
            cs.Axis.Visible = true;
            // The count is taken from the value axes the new chart already holds, before any
            // change.
            var axisCount = chart1.ChartValueAxes.Count.ToString();
            Console.WriteLine("Axis number is:" + axisCount);

            //Check exist in axes
            Action<PageReportModel.ValueCategoryAxis> ChartValueAxesToBeCheck = (PageReportModel.ValueCategoryAxis axis) =>
            {
                Console.WriteLine("Axis Title is:" + axis.Axis.Title.Caption);
                Console.WriteLine("Axis Name is:" + axis.Axis.Name);
            };
            chart1.ChartValueAxes.ForEach(ChartValueAxesToBeCheck);
            // Removing the first existing value axis before adding cs makes cs replace it. This
            // depends on the chart starting with at least one value axis.
            chart1.ChartValueAxes.RemoveAt(0);

            chart1.ChartValueAxes.Add(cs);

            var chartSeries = new ChartSeries() { ValueAxisName = "Performance" };

            //Two datapoints in one series
            var dp = new PageReportModel.DataPoint();
            dp.DataValues.Add(new DataValue() { Name = "Percentage", Value = ExpressionInfo.Parse("=Fields!Percentage.Value") });
            dp.DataLabel = new DataLabel
            {
                Visible = true,
                Value = ExpressionInfo.Parse("=Fields!Percentage.Value"),
                Style = new Style { Format = "0.0%" },
                Position = (ExpressionInfo.Parse("=Fields!Percentage.Value").CompareTo("0") > 0) ? PageReportModel.Position.Top : PageReportModel.Position.Bottom,
            };
            dp.Style = new Style { Border = new Border { Width = "0.25pt", Style = "Dotted", Color = "Gray" }, BackgroundColor = "Green" };
            // Both data points sit in this one series, so each category gets a green Percentage
            // column and a red Percentage2 column.
            chartSeries.Type = ChartType.Column;
            chartSeries.DataPoints.Add(dp);

            var dp3 = new PageReportModel.DataPoint();
            dp3.DataValues.Add(new DataValue() { Name = "Percentage2", Value = ExpressionInfo.Parse("=Fields!Percentage2.Value") });
            dp3.DataLabel = new DataLabel
            {
                Visible = true,
                Value = ExpressionInfo.Parse("=Fields!Percentage2.Value"),
                Style = new Style { Format = "0.0%" },
                Position = (ExpressionInfo.Parse("=Fields!Percentage2.Value").CompareTo("0") > 0) ? PageReportModel.Position.Top : PageReportModel.Position.Bottom,
            };
            dp3.Style = new Style { Border = new Border { Width = "0.25pt", Style = "Dotted", Color = "Gray" }, BackgroundColor = "Red" };
            chartSeries.DataPoints.Add(dp3);

            chart1.ChartData.Add(chartSeries);

            //Group the axis value by yy value
            var group = chart1.CategoryGroupings;
            // Rows are grouped by Year. The five rows have distinct years, so the chart gets five
            // categories, 2011 to 2015.
            var group1 = new CategoryGrouping();
            group1.DynamicCategories.Grouping.Name = "CategoryGroup1";
            group1.DynamicCategories.Grouping.Label = ExpressionInfo.Parse("=Fields!Year.Value", ExpressionResultType.String);
            group1.DynamicCategories.Label = ExpressionInfo.Parse("=Fields!Year.Value", ExpressionResultType.String);
            group1.DynamicCategories.Grouping.GroupExpressions.Add(ExpressionInfo.Parse("=Fields!Year.Value", ExpressionResultType.String));
            group.Add(group1);

            //add chart to report
            report.Report.Body.ReportItems.Add(chart1);

            //Render the report to PDF
            PdfRenderingExtension rendering = new PdfRenderingExtension();
            // The output file is named from the current time in yyyyMMddHHmmss format, so each run
            // in a different second writes a new file. OverwriteOutputFile lets a rerun within the
            // same second replace it.
            var strp = new FileStreamProvider(new DirectoryInfo(@"D:\work\local\dotnetcore\SmartReborn\data"), DateTime.Now.ToString("yyyyMMddHHmmss"));
            strp.OverwriteOutputFile = true;
            //Page Size Setting
            var setting = new Settings();

            // The 13in by 8in page with half-inch top and bottom margins leaves room for the 12cm
            // by 8cm chart.
            setting.PageWidth = "13in";
            setting.PageHeight = "8in";
            setting.MarginTop = "0.5in";
            setting.MarginBottom = "0.5in";
            setting.MarginLeft = "0.5cm";

            // Rendering needs the data, which raises LocateDataSource and calls
            // run_locateDataSource before the PDF is written.
            report.Document.Render(rendering, strp, setting);
        }

        /// <summary>
        /// The handler never checks which data source is requested, so every lookup receives these
        /// same five rows as an ArrayList.
        /// </summary>
        private static void run_locateDataSource(object sender, LocateDataSourceEventArgs args)
        {
            var rt = new ArrayList();
            var p = new Performance { Percentage = 0.09, Year = "2011", Type = "A", Percentage2 = 0.05 };
            rt.Add(p);
            // A negative Percentage such as -0.02 draws its column below the zero line of the
            // value axis.
            var p1 = new Performance { Percentage = -0.02, Year = "2012", Type = "A", Percentage2 = 0.001 };
            rt.Add(p1);
            var p2 = new Performance { Percentage = 0.072, Year = "2013", Type = "A", Percentage2 = 0.051 };
            rt.Add(p2);
            var p3 = new Performance { Percentage = -0.008, Year = "2014", Type = "A", Percentage2 = -0.006 };
            rt.Add(p3);
            var p4 = new Performance { Percentage = 0.012, Year = "2015", Type = "A", Percentage2 = 0.01 };
            rt.Add(p4);

            args.Data = rt;
        }

    }

    //Dataclass
    class Performance
    {
        /// <summary>
        /// These defaults apply only to properties left unset. Every row built in the handler sets
        /// all four.
        /// </summary>
        public double Percentage { get; set; } = 0.0;

        public double Percentage2 { get; set; } = 0.0;

        public string Type { get; set; } = "A";

        public string Year { get; set; } = "2010";

    }

}
