/*
 * Reads the value of one named parameter for one company from EmpresaParametros. execute stores
 * the company id and parameter name and calls initialize, which wires the data store provider to a
 * one-slot buffer. It then calls executePrivate, which runs the single cursor, copies the first
 * value out and closes the cursor. The helper class defines the query, binds the two values and
 * reads the value column into the buffer.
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
   public class prcgetempresaparm : GXProcedure
   {
      public prcgetempresaparm( IGxContext context )
      {
         this.context = context;
         IsMain = false;
      }

      /// <summary>
      /// The result is empty both when the parameter is missing and when it is stored empty, and
      /// callers cannot tell the two apart.
      /// </summary>
      public void execute( long aP0_EmpresaId ,
                           string aP1_EmpresaParametroNombre ,
                           out string aP2_EmpresaParametroValor )
      {
         this.AV8EmpresaId = aP0_EmpresaId;
         this.AV9EmpresaParametroNombre = aP1_EmpresaParametroNombre;
         this.AV10EmpresaParametroValor = "" ;
         // initialize comes first because it creates pr_default and the buffer that executePrivate
         // reads.
         initialize();
         executePrivate();
         aP2_EmpresaParametroValor=this.AV10EmpresaParametroValor;
      }

      void executePrivate( )
      {
         /* Using cursor P001W2 */
         pr_default.execute(0, new Object[] {AV8EmpresaId, AV9EmpresaParametroNombre});
         // Status 101 is taken as no row, and the break limits the loop to one pass.
         while ( (pr_default.getStatus(0) != 101) )
         {
            // The cursor has already copied the value column into slot 0 of this buffer array.
            A611EmpresaParametroValor = P001W2_A611EmpresaParametroValor[0];
            AV10EmpresaParametroValor = A611EmpresaParametroValor;
            /* Exiting from a For First loop. */
            if (true) break;
         }
         pr_default.close(0);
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
         P001W2_A611EmpresaParametroValor = new string[] {""} ;
         A611EmpresaParametroValor = "";
         pr_default = new DataStoreProvider(context, new GeneXus.Programs.prcgetempresaparm__default(),
            new Object[][] {
                new Object[] {
               P001W2_A611EmpresaParametroValor
               }
            }
         );
         context.Gx_err = 0;
      }

      private long AV8EmpresaId ;
      private string AV9EmpresaParametroNombre ;
      private string AV10EmpresaParametroValor ;
      private string A611EmpresaParametroValor ;
      private IDataStoreProvider pr_default ;
      private string[] P001W2_A611EmpresaParametroValor ;
   }

   public class prcgetempresaparm__default : DataStoreHelperBase, IDataStoreHelper
   {
      /// <summary>
      /// Static: the definition is built on the first getCursors call and reused by every instance
      /// after.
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
           Object[] prmP001W2;
           // The name parameter is declared as a VarChar of size 40. The order of the entries
           // matches the SetParameter indexes.
           prmP001W2 = new Object[] {
           new Object[] {"@AV8EmpresaId",SqlDbType.Decimal,18,0} ,
           new Object[] {"@AV9EmpresaParametroNombre",SqlDbType.VarChar,40,0}
           };
           // TOP 1 returns one row even if a company has the same name twice. NOLOCK reads without
           // waiting on locks, so a value not yet committed can come back.
           def = new CursorDef[] {
               new CursorDef("P001W2", "SELECT TOP 1 [EmpresaParametroValor] FROM [EmpresaParametros] WITH (NOLOCK) WHERE [EmpresaId] = @AV8EmpresaId and [EmpresaParametroNombre] = @AV9EmpresaParametroNombre ORDER BY [EmpresaId], [EmpresaParametroNombre] ",false, GxErrorMask.GX_NOMASK | GxErrorMask.GX_MASKLOOPLOCK, false, this,prmP001W2,1, GxCacheFrequency.OFF ,false,true )
            };
         }
     }

     public void getResults( int cursor ,
                             IFieldGetter rslt ,
                             Object[] buf )
     {
        switch ( cursor )
        {
              // Column 1, the value, goes to slot 0 of the buffer passed in initialize.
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
                 // Index 1 takes the company id and index 2 the name, matching the order of parms
                 // in executePrivate.
                 stmt.SetParameter(1, (long)parms[0]);
                 stmt.SetParameter(2, (string)parms[1]);
                 return;
        }
     }
  }

}
