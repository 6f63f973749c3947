// Stand-in for the report library that the two programs import: the PDF export, which hands
// the page to OxyPlot's PdfRenderContext.
using System.Collections.Generic;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.ActiveReports.Rendering.IO;
using OxyPlot;

namespace GrapeCity.ActiveReports.Export.Pdf.Page
{
    public class Settings
    {
        public Length PageWidth { get; set; }
        public Length PageHeight { get; set; }
        public Length MarginTop { get; set; }
        public Length MarginBottom { get; set; }
        public Length MarginLeft { get; set; }
    }

    public class PdfRenderingExtension
    {
        /// <summary>Draws each chart on one page at the top and left margins.</summary>
        internal void Render(IEnumerable<(Chart Chart, PlotModel Plot)> charts, FileStreamProvider streamProvider, Settings settings)
        {
            var context = new PdfRenderContext(settings.PageWidth.Points, settings.PageHeight.Points, OxyColors.White);
            foreach (var (chart, plot) in charts)
            {
                ((IPlotModel)plot).Update(true);
                ((IPlotModel)plot).Render(context, new OxyRect(settings.MarginLeft.Points, settings.MarginTop.Points, chart.Width.Points, chart.Height.Points));
            }
            using (var stream = streamProvider.OpenPdf())
            {
                context.Save(stream);
            }
        }
    }
}
