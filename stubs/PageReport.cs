// Stand-in for the report library that the two programs import: the report, its document and
// the event that hands the document rows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GrapeCity.ActiveReports.Export.Pdf.Page;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.ActiveReports.Rendering.IO;

namespace GrapeCity.ActiveReports
{
    public class PageReport
    {
        public PageReport()
        {
            Document = new PageDocument(this);
        }

        public Report Report { get; } = new Report();

        public PageDocument Document { get; }
    }

    public class PageDocument
    {
        private readonly PageReport _report;

        internal PageDocument(PageReport report)
        {
            _report = report;
        }

        /// <summary>
        /// Raised during rendering for each chart whose data source uses the OBJECT provider; the
        /// handler sets the rows.
        /// </summary>
        public event EventHandler<LocateDataSourceEventArgs> LocateDataSource;

        public void Render(PdfRenderingExtension extension, FileStreamProvider streamProvider, Settings settings)
        {
            var charts = _report.Report.Body.ReportItems.Select(chart =>
            {
                var dataSet = _report.Report.DataSets.FirstOrDefault(set => set.Name == chart.DataSetName);
                return (chart, ChartPlot.Build(chart, dataSet?.Fields ?? new List<Field>(), Rows(dataSet)));
            }).ToList();
            extension.Render(charts, streamProvider, settings);
        }

        private IEnumerable<object> Rows(DataSet dataSet)
        {
            var source = _report.Report.DataSources.FirstOrDefault(s => s.Name == dataSet?.Query.DataSourceName);
            if (source?.ConnectionProperties.DataProvider != "OBJECT")
            {
                return Enumerable.Empty<object>();
            }
            var args = new LocateDataSourceEventArgs();
            LocateDataSource?.Invoke(this, args);
            return (args.Data as IEnumerable)?.Cast<object>() ?? Enumerable.Empty<object>();
        }
    }

    public class LocateDataSourceEventArgs : EventArgs
    {
        public object Data { get; set; }
    }
}
