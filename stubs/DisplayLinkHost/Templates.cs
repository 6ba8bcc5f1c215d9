// Stand-in for the display host's templates (Welvanix.DisplayLink.Graphics.Templates, part of the
// host program, which is not ours): a template is a list of items saved as XML; a data text item
// shows one code of one source class.
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Welvanix.DisplayLink.Graphics.Templates
{
    public class Template
    {
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(Template));

        [XmlArrayItem(typeof(TemplateItem))]
        [XmlArrayItem(typeof(DataTextTemplateItem))]
        public List<TemplateItem> Items { get; set; } = new List<TemplateItem>();

        public static Template LoadFromFile(string fileName)
        {
            using (var stream = File.OpenRead(fileName))
            {
                return (Template)Serializer.Deserialize(stream);
            }
        }

        public void SaveToFile(string fileName)
        {
            using (var stream = File.Create(fileName))
            {
                Serializer.Serialize(stream, this);
            }
        }
    }

    public class TemplateItem
    {
    }

    public class DataTextTemplateItem : TemplateItem
    {
        public string SourceClass { get; set; }

        public string Code { get; set; }

        public int? Source { get; set; }

        public int? RepeatOffset { get; set; }
    }
}
