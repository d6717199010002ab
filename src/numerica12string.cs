/*
 * Formats a whole number as a fixed 12-character text with leading zeros.
 */
using System;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Programs
{
   public class numerica12string : GXProcedure
   {
      public numerica12string( IGxContext context )
      {
         this.context = context;
         IsMain = false;
      }

      public void execute( long aP0_Numero ,
                           out string aP1_Texto )
      {
         this.AV8Numero = aP0_Numero;
         this.AV9Texto = "" ;
         initialize();
         executePrivate();
         aP1_Texto=this.AV9Texto;
      }

      void executePrivate( )
      {
         // Str right-aligns the number in 12 places with no decimals, padding with spaces, and
         // Replace then turns those spaces into zeros. For example, 345 gives "         345" and
         // then "000000000345".
         AV9Texto = StringUtil.Str( AV8Numero, 12, 0).Replace(" ", "0");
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
         context.Gx_err = 0;
      }

      private long AV8Numero ;
      private string AV9Texto ;
   }

}
