/*
 * Looks up the email of an external company by company id and reception document, reading at most
 * one row. execute copies the inputs to fields and calls initialize, which builds the data store
 * provider around a one-slot buffer. It then calls executePrivate, which runs cursor 0, copies the
 * buffered column to the output and closes the cursor. The helper class below supplies the SQL,
 * binds the two parameters and fills the buffer.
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
   public class getempresaexternaemail : GXProcedure
   {
      public getempresaexternaemail( IGxContext context )
      {
         this.context = context;
         IsMain = false;
      }

      /// <summary>
      /// When no row matches, the output stays the empty string that is set before the query.
      /// </summary>
      public void execute( long aP0_EmpresaId ,
                           string aP1_FERECDocRecep ,
                           out string aP2_EmpresaExternaEmail )
      {
         this.AV8EmpresaId = aP0_EmpresaId;
         this.AV9FERECDocRecep = aP1_FERECDocRecep;
         this.AV10EmpresaExternaEmail = "" ;
         initialize();
         executePrivate();
         aP2_EmpresaExternaEmail=this.AV10EmpresaExternaEmail;
      }

      void executePrivate( )
      {
         /* Using cursor P006K2 */
         pr_default.execute(0, new Object[] {AV8EmpresaId, AV9FERECDocRecep});
         // The loop stops at status 101, which is taken here as no row; with the break below, the
         // body runs at most once.
         while ( (pr_default.getStatus(0) != 101) )
         {
            // getResults has already written the column into slot 0 of this array, the same array
            // handed to the provider in initialize.
            A621EmpresaExternaEmail = P006K2_A621EmpresaExternaEmail[0];
            AV10EmpresaExternaEmail = A621EmpresaExternaEmail;
            /* Exiting from a For First loop. */
            if (true) break;
         }
         pr_default.close(0);
         cleanup();
      }

      public void cleanup( )
      {
         CloseOpenCursors();
         // IsMain is set false in the constructor, so the context's connections are left open for
         // the caller.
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
         P006K2_A621EmpresaExternaEmail = new string[] {""} ;
         A621EmpresaExternaEmail = "";
         pr_default = new DataStoreProvider(context, new GeneXus.Programs.getempresaexternaemail__default(),
            new Object[][] {
                new Object[] {
               P006K2_A621EmpresaExternaEmail
               }
            }
         );
         context.Gx_err = 0;
      }

      private long AV8EmpresaId ;
      private string AV9FERECDocRecep ;
      private string AV10EmpresaExternaEmail ;
      private string A621EmpresaExternaEmail ;
      private IDataStoreProvider pr_default ;
      private string[] P006K2_A621EmpresaExternaEmail ;
   }

   public class getempresaexternaemail__default : DataStoreHelperBase, IDataStoreHelper
   {
      /// <summary>
      /// Static, so the cursor definition is built on the first getCursors call and shared by every
      /// later instance.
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
           Object[] prmP006K2;
           prmP006K2 = new Object[] {
           new Object[] {"@AV8EmpresaId",SqlDbType.Decimal,18,0} ,
           new Object[] {"@AV9FERECDocRecep",SqlDbType.VarChar,120,0}
           };
           // TOP 1 returns a single row even if the company and document pair repeats. NOLOCK
           // reads without waiting on locks, so an uncommitted email can be returned.
           def = new CursorDef[] {
               new CursorDef("P006K2", "SELECT TOP 1 [EmpresaExternaEmail] FROM [EmpresaExterna] WITH (NOLOCK) WHERE [EmpresaId] = @AV8EmpresaId and [EmpresaExternaDocRecep] = @AV9FERECDocRecep ORDER BY [EmpresaId], [EmpresaExternaDocRecep] ",false, GxErrorMask.GX_NOMASK | GxErrorMask.GX_MASKLOOPLOCK, false, this,prmP006K2,1, GxCacheFrequency.OFF ,false,true )
            };
         }
     }

     public void getResults( int cursor ,
                             IFieldGetter rslt ,
                             Object[] buf )
     {
        switch ( cursor )
        {
              // Column 1, the only one selected, goes to slot 0 of the buffer registered in
              // initialize.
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
                 // Indexes are 1-based and follow the order in which executePrivate builds parms:
                 // the company id, then the reception document.
                 stmt.SetParameter(1, (long)parms[0]);
                 stmt.SetParameter(2, (string)parms[1]);
                 return;
        }
     }
  }

}
