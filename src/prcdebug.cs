/*
 * Writes the given message as one line on the console, with no timestamp or caller name.
 */
using System;
using GeneXus.Application;
using GeneXus.Procedure;
namespace GeneXus.Programs
{
   public class prcdebug : GXProcedure
   {
      public prcdebug( IGxContext context )
      {
         this.context = context;
         IsMain = false;
      }

      public void execute( string aP0_Mensaje )
      {
         this.AV8Mensaje = aP0_Mensaje;
         // There is no output parameter; initialize only clears the context error code before the
         // write.
         initialize();
         executePrivate();
      }

      void executePrivate( )
      {
         // A null message prints an empty line rather than throwing.
         Console.WriteLine( AV8Mensaje);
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

      private string AV8Mensaje ;
   }

}
