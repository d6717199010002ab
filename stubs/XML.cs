// Stand-in for the GeneXus .NET runtime (GeneXus.Classes): the XML reader members this
// project calls, on System.Xml. Not GeneXus's code.
using System.IO;
using System.Xml;

namespace GeneXus.XML
{
   public class GXXMLReader
   {
      XmlReader reader;
      bool pending;

      public short NodeType;
      public string Name = "";
      public string Prefix = "";
      public string Value = "";

      public GXXMLReader( string basePath )
      {
      }

      public void OpenFromString( string xml )
      {
         reader = XmlReader.Create(new StringReader(xml), new XmlReaderSettings { IgnoreWhitespace = true, IgnoreComments = true, IgnoreProcessingInstructions = true });
      }

      // Moves to the next node: 1 an element, with its text as Value; 2 an end tag; 4 other text.
      // Returns 0 at the end, and where the text is no well-formed XML (an empty one too).
      public short Read( )
      {
         try
         {
            if (!pending && !reader.Read())
               return 0;
            pending = false;
            Name = reader.Name;
            Prefix = reader.Prefix;
            Value = reader.Value;
            NodeType = (short)(reader.NodeType == XmlNodeType.Element ? 1 : reader.NodeType == XmlNodeType.EndElement ? 2 : 4);
            if (NodeType == 1 && !reader.IsEmptyElement && reader.Read())
            {
               if (reader.NodeType == XmlNodeType.Text || reader.NodeType == XmlNodeType.CDATA)
                  Value = reader.Value;
               else
                  pending = true;
            }
            return 1;
         }
         catch (XmlException)
         {
            return 0;
         }
      }

      public void Close( )
      {
         reader?.Dispose();
         reader = null;
      }
   }
}
