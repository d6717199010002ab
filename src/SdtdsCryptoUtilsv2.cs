/*
 * Decodes base64 text into an X509 certificate and returns it as a plain object.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using GeneXus.Application;
namespace GeneXus.Programs
{
   public class SdtdsCryptoUtilsv2
   {
      public SdtdsCryptoUtilsv2( IGxContext context )
      {
         this.context = context;
      }

      /* The certificate in the base64 text, or null when the text holds none. */
      public Object getcertificatefromstring( string text )
      {
         try
         {
            // Null text counts as empty. Bad base64 (FormatException) and bytes that are not a
            // certificate (CryptographicException) both give null; any other exception reaches the
            // caller.
            return X509CertificateLoader.LoadCertificate(Convert.FromBase64String(text ?? ""));
         }
         catch ( Exception e ) when ( e is FormatException || e is CryptographicException )
         {
            return null;
         }
      }

      protected IGxContext context ;
   }

}
