// Stand-in for the report library that the two programs import: the output file of a render.
using System.IO;

namespace GrapeCity.ActiveReports.Rendering.IO
{
    public class FileStreamProvider
    {
        private readonly DirectoryInfo _folder;
        private readonly string _name;

        public FileStreamProvider(DirectoryInfo folder, string name)
        {
            _folder = folder;
            _name = name;
        }

        /// <summary>When false, writing over an existing file throws IOException.</summary>
        public bool OverwriteOutputFile { get; set; }

        internal Stream OpenPdf()
        {
            _folder.Create();
            return new FileStream(Path.Combine(_folder.FullName, _name + ".pdf"), OverwriteOutputFile ? FileMode.Create : FileMode.CreateNew);
        }
    }
}
