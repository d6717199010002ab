/*
 * Carries a certificate's issuer name and encoded certificate as text; both start as empty
 * strings, not null, until SdtCryptoUtils.keyinfo sets them.
 */
using System;
using GeneXus.Application;
namespace GeneXus.Programs
{
   public class SdtXMLKeyInfo
   {
      public SdtXMLKeyInfo( IGxContext context )
      {
         this.context = context;
      }

      public string gxTpr_X509issuername { get; set; } = "";

      /* The certificate, DER in base64. */
      public string gxTpr_X509certificate { get; set; } = "";

      protected IGxContext context ;
   }

}
