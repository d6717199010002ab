/*
 * Extracts signing-certificate key information from an XML document passed in as a string.
 * executePrivate scans the XML for the first node whose name equals its own prefix plus
 * "X509Certificate" and takes that node's value as the certificate text. It turns that text into a
 * certificate object through one crypto utility and asks a second utility for the key info.
 * Exceptions from the key-info step, and a result with an empty issuer name, come back through the
 * error flag and message rather than as an exception. initialize must run before executePrivate,
 * because it creates the reader, both utilities and the program name used in debug logging.
 */
using System;
using GeneXus.Application;
using GeneXus.Data.NTier;
using GeneXus.Procedure;
using GeneXus.XML;
using GeneXus.Utils;
using System.Threading;
using GeneXus.Programs;
using System.Xml.Serialization;
namespace GeneXus.Programs
{
   public class getkeyinfofromcfe : GXProcedure
   {
      public getkeyinfofromcfe( )
      {
         context = new GxContext( ) ;
         DataStoreUtil.LoadDataStores(context);
         IsMain = true;
         context.SetDefaultTheme("Classic");
      }

      public getkeyinfofromcfe( IGxContext context )
      {
         this.context = context;
         IsMain = false;
      }

      public void release( )
      {
      }

      /// <summary>
      /// The outputs start as empty key info, an empty message and a false flag, so every run
      /// returns defined values.
      /// </summary>
      public void execute( string aP0_xmlEntrada ,
                           out SdtXMLKeyInfo aP1_xmlKeyInfo ,
                           out string aP2_errorMsg ,
                           out bool aP3_error )
      {
         this.AV11xmlEntrada = aP0_xmlEntrada;
         this.AV18xmlKeyInfo = new SdtXMLKeyInfo(context) ;
         this.AV20errorMsg = "" ;
         this.AV19error = false ;
         initialize();
         executePrivate();
         aP1_xmlKeyInfo=this.AV18xmlKeyInfo;
         aP2_errorMsg=this.AV20errorMsg;
         aP3_error=this.AV19error;
      }

      /// <summary>
      /// Returns the error flag and hands the key info and the message back through out parameters.
      /// </summary>
      public bool executeUdp( string aP0_xmlEntrada ,
                              out SdtXMLKeyInfo aP1_xmlKeyInfo ,
                              out string aP2_errorMsg )
      {
         this.AV11xmlEntrada = aP0_xmlEntrada;
         this.AV18xmlKeyInfo = new SdtXMLKeyInfo(context) ;
         this.AV20errorMsg = "" ;
         this.AV19error = false ;
         initialize();
         executePrivate();
         aP1_xmlKeyInfo=this.AV18xmlKeyInfo;
         aP2_errorMsg=this.AV20errorMsg;
         aP3_error=this.AV19error;
         return AV19error ;
      }

      public void executeSubmit( string aP0_xmlEntrada ,
                                 out SdtXMLKeyInfo aP1_xmlKeyInfo ,
                                 out string aP2_errorMsg ,
                                 out bool aP3_error )
      {
         getkeyinfofromcfe objgetkeyinfofromcfe;
         objgetkeyinfofromcfe = new getkeyinfofromcfe();
         objgetkeyinfofromcfe.AV11xmlEntrada = aP0_xmlEntrada;
         objgetkeyinfofromcfe.AV18xmlKeyInfo = new SdtXMLKeyInfo(context) ;
         objgetkeyinfofromcfe.AV20errorMsg = "" ;
         objgetkeyinfofromcfe.AV19error = false ;
         objgetkeyinfofromcfe.context.SetSubmitInitialConfig(context);
         objgetkeyinfofromcfe.initialize();
         ThreadPool.QueueUserWorkItem( new WaitCallback(executePrivateCatch), objgetkeyinfofromcfe);
         aP1_xmlKeyInfo=this.AV18xmlKeyInfo;
         aP2_errorMsg=this.AV20errorMsg;
         aP3_error=this.AV19error;
      }

      private void executePrivateCatch( Object stateInfo )
      {
         try
         {
            ((getkeyinfofromcfe)stateInfo).executePrivate();
         }
         catch ( Exception e )
         {
            GXUtil.SaveToEventLog("Design", e);
            throw e;
         }
      }

      void executePrivate( )
      {
         Console.WriteLine( AV11xmlEntrada);
         AV8xmlreader.OpenFromString(AV11xmlEntrada);
         AV9encontro = false;
         // The loop ends when Read returns 0 or when the first matching node sets AV9encontro, so
         // any later certificate in the document is ignored.
         while ( ( AV8xmlreader.Read() != 0 ) && ! AV9encontro )
         {
            if ( AV8xmlreader.NodeType != 2 )
            {
               // The expected name is built from the node's own prefix through addprefix, which
               // shares this context. An unprefixed "X509Certificate" and a prefixed
               // "ds:X509Certificate" therefore both match.
               if ( StringUtil.StrCmp(AV8xmlreader.Name, new addprefix(context).executeUdp( AV8xmlreader.Prefix)+"X509Certificate") == 0 )
               {
                  Console.WriteLine( "Encuentra el Certificado");
                  AV10X509Certificate = AV8xmlreader.Value;
                  AV9encontro = true;
                  Console.WriteLine( "Certificado : ");
                  Console.WriteLine( AV10X509Certificate);
               }
            }
         }
         AV8xmlreader.Close();
         // If no matching node was found, the certificate text is still the empty string set in
         // initialize.
         AV17anyobject = AV13cryptoutilsv2.getcertificatefromstring(AV10X509Certificate);
         try
         {
            new prcdebugfile(context ).execute(  AV23Pgmname,  "en try catch") ;
            // An empty issuer name counts as failure even when keyinfo throws nothing. The flag
            // and the message are set, and the debug line that follows then logs the empty name.
            AV18xmlKeyInfo = AV16CryptoUtils.keyinfo(AV17anyobject);
            if ( StringUtil.StrCmp(AV18xmlKeyInfo.gxTpr_X509issuername, "") == 0 )
            {
               AV19error = true;
               AV20errorMsg = "No se pudo recuperar el certificado";
            }
            new prcdebugfile(context ).execute(  AV23Pgmname,  AV18xmlKeyInfo.gxTpr_X509issuername) ;
         }
         catch ( Exception e )
         {
            // An exception from keyinfo or from either debug call replaces the message with the
            // full exception text and sets the flag; execution then continues to cleanup.
            AV20errorMsg = e.ToString();
            AV19error = true;
         }
         cleanup();
      }

      public void cleanup( )
      {
         CloseOpenCursors();
         if (IsMain)
         {
            context.CloseConnections();
         }
         exitApplication();
      }

      protected void CloseOpenCursors( )
      {
      }

      public override void initialize( )
      {
         AV8xmlreader = new GeneXus.XML.GXXMLReader(context.GetPhysicalPath());
         AV10X509Certificate = "";
         AV17anyobject = new Object();
         AV13cryptoutilsv2 = new SdtdsCryptoUtilsv2(context);
         AV23Pgmname = "";
         AV16CryptoUtils = new SdtCryptoUtils(context);
         // AV23Pgmname labels the entries that prcdebugfile writes.
         AV23Pgmname = "GetKeyinfoFromCFE";
         AV23Pgmname = "GetKeyinfoFromCFE";
         context.Gx_err = 0;
      }

      private string AV23Pgmname ;
      private bool AV19error ;
      private bool AV9encontro ;
      private string AV11xmlEntrada ;
      private string AV10X509Certificate ;
      private string AV20errorMsg ;
      private SdtdsCryptoUtilsv2 AV13cryptoutilsv2 ;
      private SdtCryptoUtils AV16CryptoUtils ;
      private SdtXMLKeyInfo aP1_xmlKeyInfo ;
      private string aP2_errorMsg ;
      private bool aP3_error ;
      private GXXMLReader AV8xmlreader ;
      private Object AV17anyobject ;
      private SdtXMLKeyInfo AV18xmlKeyInfo ;
   }

}
