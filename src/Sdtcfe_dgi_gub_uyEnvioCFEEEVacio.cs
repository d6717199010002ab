/*
 * Writes the root and cover of an EnvioCFE envelope as XML text. Callers set the version and the
 * Caratula properties, then call ToXml. ToXml opens the root element, adds its version attribute
 * and hands the same writer to Caratula.writexml, which writes the cover element and its six
 * children. No CFE elements are written.
 */
using System;
using System.Text;
using System.Xml;
using GeneXus.Application;
namespace GeneXus.Programs
{
   /* EnvioCFE_entreEmpresas with its Caratula and no CFE yet: prcgenerarsobreee adds them. */
   public class Sdtcfe_dgi_gub_uyEnvioCFEEEVacio
   {
      public Sdtcfe_dgi_gub_uyEnvioCFEEEVacio( IGxContext context )
      {
         this.context = context;
         // Created here so that ToXml can call writexml at once; setting the property to null
         // makes ToXml throw.
         gxTpr_Caratula = new Sdtcfe_dgi_gub_uyEnvioCFEEEVacio_Caratula(context);
      }

      public string gxTpr_Version { get; set; } = "";

      public Sdtcfe_dgi_gub_uyEnvioCFEEEVacio_Caratula gxTpr_Caratula { get; set; }

      public string ToXml( bool includeHeader ,
                           bool includeState ,
                           string name ,
                           string sNameSpace )
      {
         StringBuilder sb = new StringBuilder();
         // OmitXmlDeclaration is the inverse of includeHeader, so false leaves out the XML
         // declaration. Disposing the writer at the end of the using block flushes it into sb
         // before ToString reads it.
         using ( XmlWriter oWriter = XmlWriter.Create(sb, new XmlWriterSettings { OmitXmlDeclaration = ! includeHeader }) )
         {
            oWriter.WriteStartElement(name, sNameSpace);
            oWriter.WriteAttributeString("version", gxTpr_Version);
            // Passing sNameSpace keeps the cover element and its children in the root's namespace.
            gxTpr_Caratula.writexml(oWriter, "Caratula", sNameSpace);
            oWriter.WriteEndElement();
         }
         return sb.ToString();
      }

      protected IGxContext context ;
   }

   public class Sdtcfe_dgi_gub_uyEnvioCFEEEVacio_Caratula
   {
      public Sdtcfe_dgi_gub_uyEnvioCFEEEVacio_Caratula( IGxContext context )
      {
         this.context = context;
      }

      public string gxTpr_Version { get; set; } = "";
      public string gxTpr_Rutreceptor { get; set; } = "";
      public string gxTpr_Rucemisor { get; set; } = "";
      public int gxTpr_Idemisor { get; set; }
      public int gxTpr_Cantcfe { get; set; }
      public string gxTpr_Fecha { get; set; } = "";
      public string gxTpr_X509certificate { get; set; } = "";

      /* The elements in the order of DGI's schema. */
      public void writexml( XmlWriter oWriter ,
                            string sName ,
                            string sNameSpace )
      {
         oWriter.WriteStartElement(sName, sNameSpace);
         oWriter.WriteAttributeString("version", gxTpr_Version);
         oWriter.WriteElementString("RutReceptor", sNameSpace, gxTpr_Rutreceptor);
         oWriter.WriteElementString("RUCEmisor", sNameSpace, gxTpr_Rucemisor);
         // The two integers are written with ToString, so a CantCFE of 3 becomes the text 3 inside
         // its element.
         oWriter.WriteElementString("Idemisor", sNameSpace, gxTpr_Idemisor.ToString());
         oWriter.WriteElementString("CantCFE", sNameSpace, gxTpr_Cantcfe.ToString());
         oWriter.WriteElementString("Fecha", sNameSpace, gxTpr_Fecha);
         // An empty certificate string still produces an empty X509Certificate element; the
         // element is never left out.
         oWriter.WriteElementString("X509Certificate", sNameSpace, gxTpr_X509certificate);
         oWriter.WriteEndElement();
      }

      protected IGxContext context ;
   }

}
