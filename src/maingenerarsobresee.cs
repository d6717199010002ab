/*
 * Command-line entry point that generates SobreEE records for one company's invoices. Main parses
 * the first argument as the company id, using 0 when there is none, and runs execute. It returns 0
 * on success, or 1 after logging and printing an exception. executePrivate first looks the company
 * up with cursor 0. If the company exists, it calls sobreeemarcarpendientes for it, then calls
 * prcgenerarsobreee for each FEFactura row of that company with FEFacturaEsExterna 0 and state
 * 'FS', printing each returned id. cleanup commits the data stores before closing connections, so
 * changes pending on the shared context are committed at the end of the run.
 */
using GeneXus.Application;
using GeneXus.Procedure;
using GeneXus.Data;
using GeneXus.Data.NTier;
using GeneXus.Data.NTier.ADO;
using System;
using System.Data;
using GeneXus.Utils;

namespace GeneXus.Programs {
	public class maingenerarsobresee : GXProcedure
	{
		public static int Main( string[] args )
		{
			try
			{
				long aP0_ParmEmpresaId ;
				if ( 0 < args.Length )
				{
					// NumberUtil.Val parses with "." as the decimal separator, and the cast to
					// long drops any fraction; for example, "15.9" becomes 15.
					aP0_ParmEmpresaId=((long)(NumberUtil.Val( args[0], ".")));
				}
				else
				{
					aP0_ParmEmpresaId=0;
				}
				new maingenerarsobresee().execute(aP0_ParmEmpresaId);
				return 0 ;
			}
			catch ( Exception e )
			{
				GXUtil.SaveToEventLog( "Design", e);
				Console.WriteLine( e.ToString() );
				return 1 ;
			}
		}

		public maingenerarsobresee( )
		{
			context = new GxContext( ) ;
			DataStoreUtil.LoadDataStores( context);
			IsMain = true;
			context.SetDefaultTheme("Classic");
		}

		public void execute( long aP0_ParmEmpresaId )
		{
			this.AV8ParmEmpresaId = aP0_ParmEmpresaId;
			initialize();
			executePrivate();
		}

		void executePrivate( )
		{
			// AV10GXLvl1 marks whether the company row was found, which decides whether the
			// message after the loop is printed.
			AV10GXLvl1 = 0;
			/* Using cursor H00532 */
			pr_default.execute(0, new Object[] {AV8ParmEmpresaId});
			while ( (pr_default.getStatus(0) != 101) )
			{
				A1EmpresaId = H00532_A1EmpresaId[0];
				AV10GXLvl1 = 1;
				// Pending marking runs once, before the invoice scan, with the company id read
				// from the found row.
				new sobreeemarcarpendientes(context ).execute(  A1EmpresaId) ;
				/* Using cursor H00533 */
				pr_default.execute(1, new Object[] {AV8ParmEmpresaId});
				// The invoice cursor is opened inside the company loop and filtered by the
				// parameter id; it is opened only once, because the outer loop breaks after its
				// first row.
				while ( (pr_default.getStatus(1) != 101) )
				{
					A232FEEstadoEntreEmpresas = H00533_A232FEEstadoEntreEmpresas[0];
					n232FEEstadoEntreEmpresas = H00533_n232FEEstadoEntreEmpresas[0];
					A310FEFacturaEsExterna = H00533_A310FEFacturaEsExterna[0];
					n310FEFacturaEsExterna = H00533_n310FEFacturaEsExterna[0];
					A1EmpresaId = H00533_A1EmpresaId[0];
					A3FECabId = H00533_A3FECabId[0];
					A2FEFechaAlta = H00533_A2FEFechaAlta[0];
					// Each qualifying invoice passes its company, its creation date and its
					// FECabId; the new SobreEE id comes back in AV9SobreEEId and is only printed
					// here.
					new prcgenerarsobreee(context ).execute(  A1EmpresaId,  A2FEFechaAlta,  A3FECabId, out  AV9SobreEEId) ;
					Console.WriteLine( "Sobre generado: " + StringUtil.Trim( StringUtil.Str( AV9SobreEEId, 10, 0)));
					// readNext moves to the next invoice, and the loop ends when getStatus reports
					// 101.
					pr_default.readNext(1);
				}
				pr_default.close(1);
				/* Exiting from a For First loop. */
				if (true) break;
			}
			pr_default.close(0);
			// When the id matches no Empresa row, nothing is generated and only this message is
			// printed; Main still returns 0.
			if ( AV10GXLvl1 == 0 )
			{
				Console.WriteLine( "No existe la empresa " + StringUtil.Trim( StringUtil.Str( AV8ParmEmpresaId, 18, 0)));
			}
			cleanup();
		}

		public void cleanup( )
		{
			context.CommitDataStores( "MainGenerarSobresEE");
			CloseOpenCursors();
			if ( IsMain )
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
			H00532_A1EmpresaId = new long[1] ;
			// Each buffer holds one row. The provider refills the buffers on every fetch, and the
			// n-prefixed arrays receive the wasNull flags of the two nullable columns.
			H00533_A232FEEstadoEntreEmpresas = new string[] {""} ;
			H00533_n232FEEstadoEntreEmpresas = new bool[] {false} ;
			H00533_A310FEFacturaEsExterna = new short[1] ;
			H00533_n310FEFacturaEsExterna = new bool[] {false} ;
			H00533_A1EmpresaId = new long[1] ;
			H00533_A3FECabId = new long[1] ;
			H00533_A2FEFechaAlta = new DateTime[] {DateTime.MinValue} ;
			A232FEEstadoEntreEmpresas = "";
			A2FEFechaAlta = DateTime.MinValue;
			pr_default = new DataStoreProvider(context, new GeneXus.Programs.maingenerarsobresee__default(),
				new Object[][] {
					new Object[] {
					H00532_A1EmpresaId
					}
					, new Object[] {
					H00533_A232FEEstadoEntreEmpresas, H00533_n232FEEstadoEntreEmpresas, H00533_A310FEFacturaEsExterna, H00533_n310FEFacturaEsExterna, H00533_A1EmpresaId, H00533_A3FECabId, H00533_A2FEFechaAlta
					}
				}
			);
			context.Gx_err = 0;
		}

		private short AV10GXLvl1 ;
		private short A310FEFacturaEsExterna ;
		private long AV8ParmEmpresaId ;
		private long AV9SobreEEId ;
		private long A1EmpresaId ;
		private long A3FECabId ;
		private string A232FEEstadoEntreEmpresas ;
		private DateTime A2FEFechaAlta ;
		private bool n232FEEstadoEntreEmpresas ;
		private bool n310FEFacturaEsExterna ;
		private IDataStoreProvider pr_default ;
		private long[] H00532_A1EmpresaId ;
		private string[] H00533_A232FEEstadoEntreEmpresas ;
		private bool[] H00533_n232FEEstadoEntreEmpresas ;
		private short[] H00533_A310FEFacturaEsExterna ;
		private bool[] H00533_n310FEFacturaEsExterna ;
		private long[] H00533_A1EmpresaId ;
		private long[] H00533_A3FECabId ;
		private DateTime[] H00533_A2FEFechaAlta ;
	}

	public class maingenerarsobresee__default : GeneXus.Data.NTier.DataStoreHelperBase, GeneXus.Data.NTier.IDataStoreHelper
	{
		private static GeneXus.Data.NTier.ADO.CursorDef[] def;
		public GeneXus.Data.NTier.ICursor[] getCursors( )
		{
			cursorDefinitions();
			GeneXus.Data.NTier.ADO.Cursor[] cursors = new GeneXus.Data.NTier.ADO.Cursor[2];
			cursors[0] = new GeneXus.Data.NTier.ADO.ForEachCursor(def[0]);
			cursors[1] = new GeneXus.Data.NTier.ADO.ForEachCursor(def[1]);
			return cursors ;
		}

		private void cursorDefinitions( )
		{
			if ( def == null )
			{
				 Object[] prmH00532;
				 prmH00532 = new Object[] {
				 new Object[] {"@EmpresaId",SqlDbType.Decimal,18,0}
				 };
				 Object[] prmH00533;
				 prmH00533 = new Object[] {
				 new Object[] {"@AV8ParmEmpresaId",SqlDbType.Decimal,18,0}
				 };
				 // Cursor 1 selects only the company's invoices with FEFacturaEsExterna 0 and
				 // FEEstadoEntreEmpresas 'FS'. Its columns are listed in the order that getResults
				 // reads them.
				 def= new GeneXus.Data.NTier.ADO.CursorDef[] {
					 new GeneXus.Data.NTier.ADO.CursorDef("H00532", "SELECT [EmpresaId] FROM [Empresa] WITH (NOLOCK) WHERE [EmpresaId] = @EmpresaId ORDER BY [EmpresaId] ",false, GxErrorMask.GX_NOMASK | GxErrorMask.GX_MASKLOOPLOCK, false, this,prmH00532,1, GxCacheFrequency.OFF ,true,true ),
					 new GeneXus.Data.NTier.ADO.CursorDef("H00533", "SELECT [FEEstadoEntreEmpresas], [FEFacturaEsExterna], [EmpresaId], [FECabId], [FEFechaAlta] FROM [FEFactura] WITH (NOLOCK) WHERE [EmpresaId] = @AV8ParmEmpresaId and [FEFacturaEsExterna] = 0 and [FEEstadoEntreEmpresas] = 'FS' ORDER BY [EmpresaId], [FEFacturaEsExterna], [FEEstadoEntreEmpresas] ",false, GxErrorMask.GX_NOMASK | GxErrorMask.GX_MASKLOOPLOCK, false, this,prmH00533,100, GxCacheFrequency.OFF ,true,false )
			 };
			}
		}

		public void getResults( int cursor ,
                                IFieldGetter rslt ,
                                Object[] buf )
		{
			switch ( cursor )
			{
					case 0 :
						((long[]) buf[0])[0] = rslt.getLong(1);
						return;
					// The state column is read with a length argument of 2, and each wasNull check
					// comes right after the read of its own column, so it reports that column.
					case 1 :
						((string[]) buf[0])[0] = rslt.getString(1, 2);
						((bool[]) buf[1])[0] = rslt.wasNull(1);
						((short[]) buf[2])[0] = rslt.getShort(2);
						((bool[]) buf[3])[0] = rslt.wasNull(2);
						((long[]) buf[4])[0] = rslt.getLong(3);
						((long[]) buf[5])[0] = rslt.getLong(4);
						((DateTime[]) buf[6])[0] = rslt.getGXDate(5);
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
						stmt.SetParameter(1, (long)parms[0]);
						return;
					case 1 :
						// Both cursors bind the same company id as their only parameter.
						stmt.SetParameter(1, (long)parms[0]);
						return;
			}
		}

	}

}
