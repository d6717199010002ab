using GeneXus.Procedure;
using GeneXus.Data;
using GeneXus.Data.NTier;
using GeneXus.Data.NTier.ADO;
using System;
using System.Data;

namespace GeneXus.Programs {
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
						stmt.SetParameter(1, (long)parms[0]);
						return;
			}
		}

	}

}
