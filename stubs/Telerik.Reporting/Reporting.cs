// Stand-in for Telerik.Reporting (Telerik Reporting, not served): report documents, data
// sources, report sources and their parameters, and unpacking a .trdp report package.
using System.Collections;
using System.Collections.ObjectModel;
using System.IO;

namespace Telerik.Reporting
{
    public interface IReportDocument
    {
        string DocumentName { get; set; }
    }

    /// <summary>A report definition; the stand-in keeps its name and data source only.</summary>
    public class Report : IReportDocument
    {
        public object DataSource { get; set; }
        public string DocumentName { get; set; }
        public string Name { get; set; }
    }

    /// <summary>Hands a business object or collection to a report.</summary>
    public class ObjectDataSource
    {
        public object DataSource { get; set; }
    }

    public class Parameter
    {
        public Parameter()
        {
        }

        public Parameter(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }
        public object Value { get; set; }
    }

    public class ParameterCollection : Collection<Parameter>
    {
        public void AddRange(IEnumerable<Parameter> parameters)
        {
            foreach (var parameter in parameters)
            {
                Add(parameter);
            }
        }
    }

    public abstract class ReportSource
    {
        public ParameterCollection Parameters { get; } = new ParameterCollection();
    }

    /// <summary>A report source that wraps a report object already in memory.</summary>
    public class InstanceReportSource : ReportSource
    {
        public IReportDocument ReportDocument { get; set; }
    }

    /// <summary>
    /// Reads report packages (.trdp). The stand-in does not interpret the package and returns an
    /// empty report.
    /// </summary>
    public class ReportPackager
    {
        public IReportDocument UnpackageDocument(Stream stream)
        {
            return new Report();
        }
    }
}

namespace Telerik.Reporting.Processing
{
    using System.Drawing.Printing;

    /// <summary>The output of a render: the document bytes, its name and file extension.</summary>
    public class RenderingResult
    {
        public RenderingResult(string documentName, string extension, byte[] documentBytes)
        {
            DocumentName = documentName;
            Extension = extension;
            DocumentBytes = documentBytes;
        }

        public byte[] DocumentBytes { get; }
        public string DocumentName { get; }
        public string Extension { get; }
    }

    /// <summary>
    /// Renders and prints reports. The stand-in has no rendering engine: a render gives an empty
    /// document under the report's name with the format's extension, and printing does nothing.
    /// </summary>
    public class ReportProcessor
    {
        public RenderingResult RenderReport(string format, ReportSource reportSource, Hashtable deviceInfo)
        {
            var name = (reportSource as InstanceReportSource)?.ReportDocument?.DocumentName;
            return new RenderingResult(name, format?.ToLowerInvariant(), System.Array.Empty<byte>());
        }

        public void PrintReport(ReportSource reportSource, PrinterSettings printerSettings)
        {
        }
    }
}
