/*
 * Computes the next SobreEE number for a company: one more than the highest SobreEEId stored in
 * the SobreEE table for that EmpresaId, or 1 when the company has no rows. executePrivate opens
 * the single cursor defined in getsobreeeid__default, which selects only the top row ordered by
 * SobreEEId descending. It copies the row's columns out of the buffer arrays that initialize
 * registered with the DataStoreProvider, then closes the cursor. The helper class supplies the SQL
 * text, binds the company id and writes the result columns into those arrays.
 */
using System;
using System.Data;
using GeneXus.Application;
using GeneXus.Data;
using GeneXus.Data.NTier;
using GeneXus.Data.NTier.ADO;
using GeneXus.Procedure;
using GeneXus.Utils;
using System.Threading;
using GeneXus.Programs;
namespace GeneXus.Programs
{
   public class getsobreeeid : GXProcedure
   {
      public getsobreeeid( )
      {
         context = new GxContext( ) ;
         DataStoreUtil.LoadDataStores(context);
         dsCouldAPP = context.GetDataStore("CouldAPP");
         dsDefault = context.GetDataStore("Default");
         IsMain = true;
         context.SetDefaultTheme("Classic");
      }

      public getsobreeeid( IGxContext context )
      {
         this.context = context;
         IsMain = false;
         dsCouldAPP = context.GetDataStore("CouldAPP");
         dsDefault = context.GetDataStore("Default");
      }

      public void release( )
      {
      }

      public void execute( long aP0_EmpresaId ,
                           out long aP1_sobreEEId )
      {
         this.AV8EmpresaId = aP0_EmpresaId;
         this.AV10sobreEEId = 0 ;
         initialize();
         executePrivate();
         aP1_sobreEEId=this.AV10sobreEEId;
      }

      public long executeUdp( long aP0_EmpresaId )
      {
         this.AV8EmpresaId = aP0_EmpresaId;
         this.AV10sobreEEId = 0 ;
         initialize();
         executePrivate();
         aP1_sobreEEId=this.AV10sobreEEId;
         return AV10sobreEEId ;
      }

      public void executeSubmit( long aP0_EmpresaId ,
                                 out long aP1_sobreEEId )
      {
         getsobreeeid objgetsobreeeid;
         objgetsobreeeid = new getsobreeeid();
         objgetsobreeeid.AV8EmpresaId = aP0_EmpresaId;
         objgetsobreeeid.AV10sobreEEId = 0 ;
         objgetsobreeeid.context.SetSubmitInitialConfig(context);
         objgetsobreeeid.initialize();
         ThreadPool.QueueUserWorkItem( new WaitCallback(executePrivateCatch), objgetsobreeeid);
         aP1_sobreEEId=this.AV10sobreEEId;
      }

      private void executePrivateCatch( Object stateInfo )
      {
         try
         {
            ((getsobreeeid)stateInfo).executePrivate();
         }
         catch ( Exception e )
         {
            GXUtil.SaveToEventLog("Design", e);
            throw e;
         }
      }

      void executePrivate( )
      {
         // AV13GXLvl1 records whether the cursor produced a row, which decides between the
         // increment and the default of 1.
         AV13GXLvl1 = 0;
         /* Using cursor P001T2 */
         pr_default.execute(0, new Object[] {AV8EmpresaId});
         // The query returns at most one row, and the break leaves after the first row anyway;
         // otherwise the loop stops when getStatus reports 101.
         while ( (pr_default.getStatus(0) != 101) )
         {
            A1EmpresaId = P001T2_A1EmpresaId[0] ;
            A236SobreEEId = P001T2_A236SobreEEId[0] ;
            AV13GXLvl1 = 1;
            // Example: if the highest stored SobreEEId for the company is 41, the result is 42.
            AV10sobreEEId = A236SobreEEId+1 ;
            break;
         }
         pr_default.close(0);
         if ( AV13GXLvl1 == 0 )
         {
            // A company with no SobreEE rows starts numbering at 1.
            AV10sobreEEId = 1 ;
         }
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
         scmdbuf = "";
         P001T2_A1EmpresaId = new long[1] ;
         P001T2_A236SobreEEId = new long[1] ;
         // Each inner array of the second argument lists the buffers for one cursor, in column
         // order. getResults writes row values into these same arrays, so the arrays must exist
         // before the provider is built.
         pr_default = new DataStoreProvider(context, new GeneXus.Programs.getsobreeeid__default(),
            new Object[][] {
                new Object[] {
               P001T2_A1EmpresaId, P001T2_A236SobreEEId
               }
            }
         );
         context.Gx_err = 0;
      }

      private short AV13GXLvl1 ;
      private long AV8EmpresaId ;
      private long AV10sobreEEId ;
      private string scmdbuf ;
      private long A1EmpresaId ;
      private long A236SobreEEId ;
      private IGxDataStore dsCouldAPP ;
      private IGxDataStore dsDefault ;
      private IDataStoreProvider pr_default ;
      private long[] P001T2_A1EmpresaId ;
      private long[] P001T2_A236SobreEEId ;
      private long aP1_sobreEEId ;
   }

   public class getsobreeeid__default : DataStoreHelperBase, IDataStoreHelper
   {
      /// <summary>
      /// The field is static, so the cursor definitions are built once and shared by every
      /// instance.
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
           Object[] prmP001T2;
           prmP001T2 = new Object[] {
           new Object[] {"@AV8EmpresaId",SqlDbType.Decimal,18,0}
           };
           // TOP 1 combined with SobreEEId DESC yields the highest id for the given company; WITH
           // (NOLOCK) reads without taking shared locks.
           def = new CursorDef[] {
               new CursorDef("P001T2", "SELECT TOP 1 [EmpresaId], [SobreEEId] FROM [SobreEE] WITH (NOLOCK) WHERE [EmpresaId] = @AV8EmpresaId ORDER BY [EmpresaId], [SobreEEId] DESC ",false, GxErrorMask.GX_NOMASK | GxErrorMask.GX_MASKLOOPLOCK, false, this,prmP001T2,1, GxCacheFrequency.OFF ,false,true )
            };
         }
     }

     public void getResults( int cursor ,
                             IFieldGetter rslt ,
                             Object[] buf )
     {
        switch ( cursor )
        {
              // Column 1 (EmpresaId) and column 2 (SobreEEId) go into the buffers in the order
              // they were registered in initialize.
              case 0 :
                 ((long[]) buf[0])[0] = rslt.getLong(1);
                 ((long[]) buf[1])[0] = rslt.getLong(2);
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
                 // The only parameter is the company id, cast from the parms array to long.
                 stmt.SetParameter(1, (long)parms[0]);
                 return;
        }
     }
  }

}
