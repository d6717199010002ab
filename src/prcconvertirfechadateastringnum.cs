/*
 * Turns a date into eight digits, year then month then day, ignoring the time of day.
 */
using System;
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Programs
{
   public class prcconvertirfechadateastringnum : GXProcedure
   {
      public prcconvertirfechadateastringnum( IGxContext context )
      {
         this.context = context;
         IsMain = false;
      }

      public void execute( DateTime aP0_Fecha ,
                           out string aP1_FechaStr )
      {
         this.AV8Fecha = aP0_Fecha;
         this.AV9FechaStr = "" ;
         initialize();
         executePrivate();
         aP1_FechaStr=this.AV9FechaStr;
      }

      void executePrivate( )
      {
         // The parts are packed as year*10000 + month*100 + day and written in 8 places, with
         // spaces made zeros. For year 987, month 3 and day 5 this gives 9870000 + 300 + 5 =
         // 9870305, written " 9870305" and returned as "09870305".
         AV9FechaStr = StringUtil.Str( DateTimeUtil.Year( AV8Fecha)*10000+DateTimeUtil.Month( AV8Fecha)*100+DateTimeUtil.Day( AV8Fecha), 8, 0).Replace(" ", "0");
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

      private DateTime AV8Fecha ;
      private string AV9FechaStr ;
   }

}
