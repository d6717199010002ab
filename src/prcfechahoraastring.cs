/*
 * Formats a date-time as XML Schema dateTime text, to the second and with no time zone suffix.
 */
using System;
using System.Globalization;
using GeneXus.Application;
using GeneXus.Procedure;
namespace GeneXus.Programs
{
   public class prcfechahoraastring : GXProcedure
   {
      public prcfechahoraastring( IGxContext context )
      {
         this.context = context;
         IsMain = false;
      }

      public void execute( DateTime aP0_FechaHora ,
                           out string aP1_FechaHoraStr )
      {
         this.AV8FechaHora = aP0_FechaHora;
         this.AV9FechaHoraStr = "" ;
         initialize();
         executePrivate();
         aP1_FechaHoraStr=this.AV9FechaHoraStr;
      }

      /// <summary>
      /// The invariant culture fixes the digits and the ':' separator, which a custom format
      /// otherwise takes from the current culture. Fractions of a second are dropped and Kind is
      /// ignored, so UTC and local values print alike.
      /// </summary>
      void executePrivate( )
      {
         /* xs:dateTime */
         AV9FechaHoraStr = AV8FechaHora.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture);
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

      private DateTime AV8FechaHora ;
      private string AV9FechaHoraStr ;
   }

}
