/*
 * Finds a certificate by thumbprint among the current user's certificates and returns its key
 * info. When none matches, it returns an error flag and a message instead. execute seeds the three
 * outputs and calls initialize, which creates the SdtCryptoUtils helper. It then calls
 * executePrivate, which opens the store read-only, searches it and fills either the key info or
 * the error.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using GeneXus.Application;
using GeneXus.Procedure;
namespace GeneXus.Programs
{
   public class getkeyinfocerttp : GXProcedure
   {
      public getkeyinfocerttp( IGxContext context )
      {
         this.context = context;
         IsMain = false;
      }

      public void execute( string aP0_CertificadoThumbPrint ,
                           out SdtXMLKeyInfo aP1_xmlKeyInfo ,
                           out string aP2_errorMsg ,
                           out bool aP3_error )
      {
         this.AV8CertificadoThumbPrint = aP0_CertificadoThumbPrint;
         // On failure the caller still gets this empty key info rather than null.
         this.AV9xmlKeyInfo = new SdtXMLKeyInfo(context) ;
         this.AV10errorMsg = "" ;
         this.AV11error = false ;
         initialize();
         executePrivate();
         aP1_xmlKeyInfo=this.AV9xmlKeyInfo;
         aP2_errorMsg=this.AV10errorMsg;
         aP3_error=this.AV11error;
      }

      void executePrivate( )
      {
         /* The certificate from the current user's personal store. */
         using ( X509Store AV12store = new X509Store(StoreName.My, StoreLocation.CurrentUser) )
         {
            AV12store.Open(OpenFlags.ReadOnly);
            // Passing false for validOnly also returns expired or untrusted certificates. The
            // thumbprint is matched as the certificate's hash in hexadecimal.
            X509Certificate2Collection AV13certificados = AV12store.Certificates.Find(X509FindType.FindByThumbprint, AV8CertificadoThumbPrint, false);
            if ( AV13certificados.Count == 0 )
            {
               AV11error = true;
               AV10errorMsg = "No se encontró el certificado " + AV8CertificadoThumbPrint;
            }
            else
            {
               // When several certificates match, only the first is used.
               AV9xmlKeyInfo = AV14CryptoUtils.keyinfo(AV13certificados[0]);
            }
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
         // Created here rather than in the constructor, so executePrivate relies on initialize
         // having run first.
         AV14CryptoUtils = new SdtCryptoUtils(context);
         context.Gx_err = 0;
      }

      private string AV8CertificadoThumbPrint ;
      private string AV10errorMsg ;
      private bool AV11error ;
      private SdtXMLKeyInfo AV9xmlKeyInfo ;
      private SdtCryptoUtils AV14CryptoUtils ;
   }

}
