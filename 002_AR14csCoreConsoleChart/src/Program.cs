using System;
using System.Collections.Generic;
using System.IO;
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Export.Pdf.Page;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.Enterprise.Data.DataEngine.Expressions;

namespace AR14_cs_CoreConsoleChart
{
    class Program
    {
        static void Main(string[] args)
        {
            var report = new PageReport();

            // Creation of the chart plot area
            var plotArea = new PlotArea {
                
                Style = new Style
                {
                  Border = new Border
                  {
                      Width = "1pt",
                      Style = "Solid",
                      Color = "Black"
                  }
                } 
            };

            // Creation of the line chart
            var chart = new Chart
            {
                Name = "MyChart",
                DataSetName = "Example Data Set",
                PlotArea = plotArea,
                Width = "12cm",
                Height = "8cm",

                Title =  new Title
                {
                      Caption = "Test Line Chart"
                },
                ValueAxis =
                {
                  Axis =
                  {
                      Visible = true,
                      Max = ExpressionInfo.Parse("=ToInt32(500)"),
                      Min = ExpressionInfo.Constant(10),
                      Name = "Y2",
                      Title = new ChartAxisTitle
                      {
                          Caption = "Score",
                          Vertical = false
                      },
                      MajorGridLines = new GridLines
                      {
                          ShowGridLines = true,
                          Style = new Style
                          {
                              Border = new Border
                              {
                                  Width = "1pt",
                                  Style = "Solid",
                                  Color = "Black"
                              }
                          }
                      }
                  }
                },
                CategoryAxis = 
                {
                    Axis = 
                    { 
                        Visible = true,
                        Title = new ChartAxisTitle
                        {
                            Caption = "Person"
                        }
                    }
                }
            };

            // Series creation
            ChartSeriesCollection series = chart.ChartData;

            // Creation of the data source for the chart
            var dataSource = new DataSource
            {
                Name = "ChartData",

                ConnectionProperties =
                {
                    DataProvider = "OBJECT",
                    IntegratedSecurity = false
                }
            };

            var dataSet = new DataSet();
            var query = new Query();
            // This name must match the chart's DataSetName exactly, or the chart is not bound to
            // this data set.
            dataSet.Name = "Example Data Set";
            // The query finds its data source by name, so this ties the data set to the
            // "ChartData" source added below.
            query.DataSourceName = dataSource.Name;
            query.CommandType = QueryCommandType.Text;
            query.CommandText = ExpressionInfo.FromString("Series1"); // Query command

            dataSet.Query = query;

            // The data field name must match the Series1 property of LineDataModel, since the
            // values are read from the objects passed in the event handler.
            var field = new Field("Series1", "Series1");

            // Adding the field to the data set
            dataSet.Fields.Add(field);

            // This maps to the Name property of LineDataModel; it is the field the category
            // grouping uses for its labels and grouping.
            var labelField = new Field("Name", "Name");

            // Adding the field to the data set
            dataSet.Fields.Add(labelField);

            // Adding the data source and data set to the report datasources and datasets
            report.Report.DataSources.Add(dataSource);
            report.Report.DataSets.Add(dataSet);

            // Configuring the chart series
            var chartSeries = new ChartSeries();
            DataPoint point = new DataPoint();

            chartSeries.ValueAxisName = "Y2";
            chartSeries.PlotType = ChartSeriesPlotType.Line;

            // Value configuration
            point.DataValues.Add(new DataValue
            {
                Name = "Series1",
                Value = ExpressionInfo.Parse("=Fields!Series1.Value")
            });
            // The label text is fixed, so every point shows "Scores" rather than its value.
            point.DataLabel = new DataLabel {
                Value = "Scores",
                Visible = true
            };


            point.Marker = new Marker
                {
                    Size = "1pt",
                    Style = new Style
                    {
                        Border = new Border
                        {
                            Width = "1pt",
                            Style = "Solid",
                            Color = "Black"
                        }
                    }
                 };
            // The series has only this one data point definition; it is repeated once for each
            // category group.
            chartSeries.DataPoints.Add(point);

            // Adding the series to the chart
            series.Add(chartSeries);

            // Configuring the chart groupings (colection)
            CategoryGroupingCollection categoryGroupings = chart.CategoryGroupings;

            // Configuring the category grouping
            var categoryGrouping = new CategoryGrouping
            {
                DynamicCategories =
                {
                    Grouping =
                    {
                        Name = "CategoryGroup1",
                        Label = ExpressionInfo.Parse("=Fields!Name.Value"),
                        GroupExpressions = { ExpressionInfo.Parse("=Fields!Name.Value") }
                    },
                    Label = ExpressionInfo.Parse("=Fields!Name.Value")
                }
            };

            // Categories are grouped on Name, so each distinct name gives one point on the line.
            // Two rows with the same name would fall into one category.
            categoryGroupings.Add(categoryGrouping);

            // Configuring the series grouping (collection)
            // Must exist because it cannot be assigned an expression based grouping,
            // cannot be assigned a series level expression and one grouping must be
            // chosen if there are none in the chart.
            chart.SeriesGroupings.Add(new SeriesGrouping()); // By default, if there are no groupings, one series must be added
            // With no expression-based series grouping, this one static member is what makes the
            // single series appear, and its label names that series.
            chart.SeriesGroupings[0].StaticSeries.Add(
            new StaticMember {
                Label = "Series1"
            });
            // Configuring the Z index (order of conponent)
            chart.Visibility.Hidden = "false";
            // The body starts empty here, so the chart gets a z-index of 1, placing it above any
            // item added before it.
            chart.ZIndex = report.Report.Body.ReportItems.Count + 1;
            report.Report.Body.ReportItems.Add(chart);

            // The data for the OBJECT provider is only supplied through this event, so the handler
            // must be attached before Render is called, or the chart gets no rows.
            report.Document.LocateDataSource += Document_LocateDataSource;

            // Creates the export format object
            var settings = new Settings();
            var pdfExtension = new PdfRenderingExtension();

            // Sets the PDF export location, name, and sets the file to be overwritable
            var outputFolder = new DirectoryInfo("D:\\work\\local\\dotnetcore\\SmartReborn\\data");
            var outputProvider = new GrapeCity.ActiveReports.Rendering.IO.FileStreamProvider(outputFolder, "test");
            // An existing file with the same name is replaced, so running the tool again does not
            // stop on the earlier output.
            outputProvider.OverwriteOutputFile = true;

            // Configures the PDF's page dimensions and printed aread
            settings.PageWidth = "13in";
            // An 8in page less 0.5in top and 0.5in bottom leaves 7in (about 17.8cm) of height,
            // which fits the 8cm chart.
            settings.PageHeight = "8in";
            settings.MarginTop = "0.5in";
            settings.MarginBottom = "0.5in";
            settings.MarginLeft = "0.5cm";

            // Renders and exports the file
            report.Document.Render(pdfExtension, outputProvider, settings);

            Console.WriteLine(Path.Combine(outputFolder.FullName, "test.pdf"));
        }

        // Called to locate the data source, initializes the data model, used as data source for the pdf file
        private static void Document_LocateDataSource(object sender, LocateDataSourceEventArgs args)
        {

            // A new list is built on every call, so each render gets the same fixed sample rows.
            List<LineDataModel> dataModel = new List<LineDataModel>();
            dataModel.Add(new LineDataModel()
            {
                Name = "Alex",
                Series1 = 100,
            });
            dataModel.Add(new LineDataModel()
            {
                Name = "Mike",
                Series1 = 200,
            });
            dataModel.Add(new LineDataModel()
            {
                Name = "Will",
                Series1 = 80,
            });
            dataModel.Add(new LineDataModel()
            {
                Name = "Rachel",
                Series1 = 300,
            });
            dataModel.Add(new LineDataModel()
            {
                Name = "Nathan",
                Series1 = 150,
            });
            dataModel.Add(new LineDataModel()
            {
                Name = "Daniel",
                Series1 = 190,
            });

            // These six rows give six categories. Their values, from 80 to 300, all lie inside the
            // axis range of 10 to 500, so no point is clipped.
            args.Data = dataModel;
        }

    }

    /// <summary>
    /// The property names are bound through the Fields!Name and Fields!Series1 expressions, so
    /// renaming a property breaks the chart binding.
    /// </summary>
    class LineDataModel {
        /// <summary>
        /// The defaults mean a row that sets neither property gives an empty category label and a
        /// value of 0.
        /// </summary>
        public string Name { get; set; } = "";
        public int Series1 { get; set; } = 0;
    }
}
