using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Autodesk.Consulting.C3D.Aquaplaning.XML
{
    /// <summary>
    /// Keeps one XML file with a settings record per drawing; dwg is the current drawing's record.
    /// </summary>
    public static class XMLUtils
    {
        public static string xmlFileName = Path.GetTempPath() + "\\DripSettings.xml";
        public static DrawingXML dwg;

        private static List<DrawingXML> drawings = new List<DrawingXML>();
        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(List<DrawingXML>), new XmlRootAttribute("Drawings"));

        public static void DeserializeXMLFile()
        {
            using (StreamReader reader = new StreamReader(xmlFileName))
            {
                drawings = (List<DrawingXML>)serializer.Deserialize(reader);
            }
        }

        public static void SerializeXMLFile()
        {
            using (StreamWriter writer = new StreamWriter(xmlFileName))
            {
                serializer.Serialize(writer, drawings);
            }
        }

        /// <summary>
        /// The loaded record whose element named path holds wildCard, or null.
        /// </summary>
        public static DrawingXML Select_DrawingXML(string path, string wildCard)
        {
            var property = typeof(DrawingXML).GetProperty(path);
            return drawings.Find(d => (property.GetValue(d) as string) == wildCard);
        }

        public static void InitializeObject(string drawingName)
        {
            dwg = new DrawingXML
            {
                DrawingName = drawingName, XCoord = "", YCoord = "", Terminator = "", Intersection = "",
                TextureDepth = "", Intensity = "", DesignSpeed = "", Limit = "", Friction = false
            };
            drawings.Add(dwg);
        }

        /// <summary>
        /// Puts the record in place of its drawing's earlier one and writes the file.
        /// </summary>
        public static void UpdateXMLFileContents(DrawingXML record)
        {
            drawings.RemoveAll(d => d.DrawingName == record.DrawingName);
            drawings.Add(record);
            SerializeXMLFile();
        }
    }
}
