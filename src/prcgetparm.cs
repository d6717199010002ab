/*
 * Reads the value of a global parameter by name from Parametros, with no company in the key.
 * execute stores the name and calls initialize, which builds the provider around a one-slot
 * buffer. It then calls executePrivate, which runs the cursor, copies the first value to the
 * output and closes the cursor.
 */
using System;
using System.Data;
using GeneXus.Application;
using GeneXus.Data;
using GeneXus.Data.NTier;
using GeneXus.Data.NTier.ADO;
using GeneXus.Procedure;
namespace GeneXus.Programs
{
   public class prcgetparm : GXProcedure
   {
      public prcgetparm( IGxContext context )
      {
         this.context = context;
         IsMain = false;
      }

      /// <summary>
      /// A missing name and a value stored empty both give the empty string.
      /// </summary>
      public void execute( string aP0_ParametroNombre ,
                           out string aP1_ParametroValor )
      {
         this.AV8ParametroNombre = aP0_ParametroNombre;
         this.AV9ParametroValor = "" ;
         initialize();
         executePrivate();
         aP1_ParametroValor=this.AV9ParametroValor;
      }

      void executePrivate( )
      {
         /* Using cursor P001V2 */
         pr_default.execute(0, new Object[] {AV8ParametroNombre});
         // At most one pass: the break ends the loop after the first row, and status 101 is taken
         // as no row.
         while ( (pr_default.getStatus(0) != 101) )
         {
            // Slot 0 of this array was filled by getResults through the provider set up in
            // initialize.
            A601ParametroValor = P001V2_A601ParametroValor[0];
            AV9ParametroValor = A601ParametroValor;
            /* Exiting from a For First loop. */
            if (true) break;
         }
         pr_default.close(0);
         cleanup();
      }

      public void cleanup( )
      {
         CloseOpenCursors();
         // IsMain stays false from the constructor, so the caller's connections remain open.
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
         P001V2_A601ParametroValor = new string[] {""} ;
         A601ParametroValor = "";
         pr_default = new DataStoreProvider(context, new GeneXus.Programs.prcgetparm__default(),
            new Object[][] {
                new Object[] {
               P001V2_A601ParametroValor
               }
            }
         );
         context.Gx_err = 0;
      }

      private string AV8ParametroNombre ;
      private string AV9ParametroValor ;
      private string A601ParametroValor ;
      private IDataStoreProvider pr_default ;
      private string[] P001V2_A601ParametroValor ;
   }

   public class prcgetparm__default : DataStoreHelperBase, IDataStoreHelper
   {
      /// <summary>
      /// Static: built once on the first getCursors call and shared by all instances.
      /// </summary>
      private static CursorDef[] def;
      public ICursor[] getCursors( )
      {
         cursorDefinitions();
         return new Cursor[] {
          new ForEachCursor(def[0])
       };
     }

     private void cursorDefinitions( )
     {
        if ( def == null )
        {
           Object[] prmP001V2;
           // The one parameter is a VarChar of size 40, bound at index 1 in setParameters.
           prmP001V2 = new Object[] {
           new Object[] {"@AV8ParametroNombre",SqlDbType.VarChar,40,0}
           };
           // TOP 1 returns a single row even if a name repeats. NOLOCK reads without waiting for
           // locks, so uncommitted values can be seen.
           def = new CursorDef[] {
               new CursorDef("P001V2", "SELECT TOP 1 [ParametroValor] FROM [Parametros] WITH (NOLOCK) WHERE [ParametroNombre] = @AV8ParametroNombre ORDER BY [ParametroNombre] ",false, GxErrorMask.GX_NOMASK | GxErrorMask.GX_MASKLOOPLOCK, false, this,prmP001V2,1, GxCacheFrequency.OFF ,false,true )
            };
         }
     }

     public void getResults( int cursor ,
                             IFieldGetter rslt ,
                             Object[] buf )
     {
        switch ( cursor )
        {
              // The value column, the only one selected, goes to slot 0 of the buffer.
              case 0 :
                 ((string[]) buf[0])[0] = rslt.getVarchar(1);
                 return;
        }
     }

     public void setParameters( int cursor ,
                                IFieldSetter stmt ,
                                Object[] parms )
     {
        switch ( cursor )
        {
              case 0 :
                 // The name from parms[0] binds to the query's only placeholder.
                 stmt.SetParameter(1, (string)parms[0]);
                 return;
        }
     }
  }

}
