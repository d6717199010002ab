/*
 * Appends a line with the time, the calling program's name and a message to debug.log in the
 * context's physical path.
 */
using System;
using System.IO;
using GeneXus.Application;
using GeneXus.Procedure;
namespace GeneXus.Programs
{
   public class prcdebugfile : GXProcedure
   {
      public prcdebugfile( IGxContext context )
      {
         this.context = context;
         IsMain = false;
      }

      public void execute( string aP0_Pgmname ,
                           string aP1_Mensaje )
      {
         this.AV8Pgmname = aP0_Pgmname;
         this.AV9Mensaje = aP1_Mensaje;
         initialize();
         executePrivate();
      }

      void executePrivate( )
      {
         // The line holds local time to the second, then the name and the message. Ending it with
         // the platform newline makes each call add one line, unless the message has line breaks
         // of its own.
         AV10Linea = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + AV8Pgmname + ": " + AV9Mensaje + Environment.NewLine;
         // AppendAllText creates the file if it is missing and opens and closes it on each call;
         // an I/O failure, such as a locked file, propagates to the caller.
         File.AppendAllText( Path.Combine( context.GetPhysicalPath(), "debug.log"), AV10Linea);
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
         AV10Linea = "";
         context.Gx_err = 0;
      }

      private string AV8Pgmname ;
      private string AV9Mensaje ;
      private string AV10Linea ;
   }

}
