/*
 * Reads the signed XML stored for one invoice, keyed by company, registration date and header id.
 * It returns that XML trimmed and without a leading XML declaration. execute copies the keys to
 * fields and calls initialize, which builds the data store provider around a one-slot buffer. It
 * then calls executePrivate, which runs the cursor, processes the first row and closes the cursor.
 * The helper class holds the SQL and binds the three keys in order.
 */
using System;
using System.Data;
using GeneXus.Application;
using GeneXus.Data;
using GeneXus.Data.NTier;
using GeneXus.Data.NTier.ADO;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Programs
{
   public class getxmlfirmadosinsobre : GXProcedure
   {
      public getxmlfirmadosinsobre( IGxContext context )
      {
         this.context = context;
         IsMain = false;
      }

      public void execute( long aP0_EmpresaId ,
                           DateTime aP1_FEFechaAlta ,
                           long aP2_FECabId ,
                           out string aP3_FEXMLFirmado )
      {
         this.AV8EmpresaId = aP0_EmpresaId;
         this.AV9FEFechaAlta = aP1_FEFechaAlta;
         this.AV10FECabId = aP2_FECabId;
         // Stays empty when no invoice row matches all three keys.
         this.AV11FEXMLFirmado = "" ;
         initialize();
         executePrivate();
         aP3_FEXMLFirmado=this.AV11FEXMLFirmado;
      }

      void executePrivate( )
      {
         /* Using cursor P001X2 */
         pr_default.execute(0, new Object[] {AV8EmpresaId, AV9FEFechaAlta, AV10FECabId});
         // A single pass: the break at the end of the body stops the loop after the first row.
         while ( (pr_default.getStatus(0) != 101) )
         {
            A190FEXMLFirmado = P001X2_A190FEXMLFirmado[0];
            // Trimming first keeps leading whitespace from hiding a declaration from the
            // five-character prefix test below.
            AV11FEXMLFirmado = StringUtil.Trim( A190FEXMLFirmado);
            /* Without its XML declaration: it goes inside the envelope. */
            if ( StringUtil.StrCmp(StringUtil.Substring( AV11FEXMLFirmado, 1, 5), "<?xml") == 0 )
            {
               // Substring counts from 1 while IndexOf counts from 0, so IndexOf("?>")+3 is the
               // position just past the declaration. In <?xml version="1.0"?><CFE/> the "?>" is at
               // index 19, and the text resumes at position 22 with <CFE/>. Using Len as the count
               // reaches at least to the end of the text, and Trim then drops a line break left
               // after the declaration.
               AV11FEXMLFirmado = StringUtil.Trim( StringUtil.Substring( AV11FEXMLFirmado, AV11FEXMLFirmado.IndexOf("?>")+3, StringUtil.Len( AV11FEXMLFirmado)));
            }
            /* Exiting from a For First loop. */
            if (true) break;
         }
         // The cursor is closed after the single read and before cleanup.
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
         P001X2_A190FEXMLFirmado = new string[] {""} ;
         A190FEXMLFirmado = "";
         pr_default = new DataStoreProvider(context, new GeneXus.Programs.getxmlfirmadosinsobre__default(),
            new Object[][] {
                new Object[] {
               P001X2_A190FEXMLFirmado
               }
            }
         );
         context.Gx_err = 0;
      }

      private long AV8EmpresaId ;
      private DateTime AV9FEFechaAlta ;
      private long AV10FECabId ;
      private string AV11FEXMLFirmado ;
      private string A190FEXMLFirmado ;
      private IDataStoreProvider pr_default ;
      private string[] P001X2_A190FEXMLFirmado ;
   }

   public class getxmlfirmadosinsobre__default : DataStoreHelperBase, IDataStoreHelper
   {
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
           Object[] prmP001X2;
           // The date is bound as DateTime, so the stored FEFechaAlta must equal it exactly, time
           // included, not merely fall on the same day.
           prmP001X2 = new Object[] {
           new Object[] {"@AV8EmpresaId",SqlDbType.Decimal,18,0} ,
           new Object[] {"@AV9FEFechaAlta",SqlDbType.DateTime,8,0} ,
           new Object[] {"@AV10FECabId",SqlDbType.Decimal,15,0}
           };
           // The query has no TOP clause; the break in executePrivate is what limits the read to
           // the first row returned.
           def = new CursorDef[] {
               new CursorDef("P001X2", "SELECT [FEXMLFirmado] FROM [FEFactura] WITH (NOLOCK) WHERE [EmpresaId] = @AV8EmpresaId and [FEFechaAlta] = @AV9FEFechaAlta and [FECabId] = @AV10FECabId ORDER BY [EmpresaId], [FEFechaAlta], [FECabId] ",false, GxErrorMask.GX_NOMASK | GxErrorMask.GX_MASKLOOPLOCK, false, this,prmP001X2,1, GxCacheFrequency.OFF ,false,true )
            };
         }
     }

     public void getResults( int cursor ,
                             IFieldGetter rslt ,
                             Object[] buf )
     {
        switch ( cursor )
        {
              // The single selected column, number 1 in the row, goes to slot 0 of the buffer
              // registered in initialize.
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
                 // Positions are 1-based and follow the order of parms: the company, the date,
                 // then the header id.
                 stmt.SetParameter(1, (long)parms[0]);
                 stmt.SetParameter(2, (DateTime)parms[1]);
                 stmt.SetParameter(3, (long)parms[2]);
                 return;
        }
     }
  }

}
