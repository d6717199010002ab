/*
 * Turns a certificate passed as a plain object into the key-info values carried by an XML
 * signature.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using GeneXus.Application;
namespace GeneXus.Programs
{
   public class SdtCryptoUtils
   {
      public SdtCryptoUtils( IGxContext context )
      {
         this.context = context;
      }

      /* Issuer name and base64 certificate; empty when there is no certificate. */
      public SdtXMLKeyInfo keyinfo( Object certificate )
      {
         SdtXMLKeyInfo keyInfo = new SdtXMLKeyInfo(context);
         // The type pattern fails for null as well as for any other type, which leaves both fields
         // at their empty defaults.
         if ( certificate is X509Certificate2 cert )
         {
            keyInfo.gxTpr_X509issuername = cert.Issuer;
            keyInfo.gxTpr_X509certificate = Convert.ToBase64String(cert.RawData);
         }
         return keyInfo;
      }

      protected IGxContext context ;
   }

}
