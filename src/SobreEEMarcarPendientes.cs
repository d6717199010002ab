/*
 * Marks pending FEFactura rows of one EmpresaId by writing a two-character FEEstadoEntreEmpresas
 * and sometimes a new FECorreoReceptor. executePrivate makes two passes over rows with
 * FEFacturaEsExterna = 0: first where the state is '', then where it is NULL, because an equality
 * test against '' never matches NULL. Each fetched row is updated at once by its key EmpresaId,
 * FEFechaAlta and FECabId. Rows with FECabEstadoFactura "AE" or "CE" take state and email from
 * S1139, which calls getempresaexternaemail, and all other rows get "NA". The helper class holds
 * the SQL and fills the one-element arrays that initialize registers, and cleanup commits after
 * both passes.
 */
using GeneXus.Application;
using GeneXus.Data.NTier;
using GeneXus.Data.NTier.ADO;
using GeneXus.Data;
using GeneXus.Procedure;
using GeneXus.Utils;
using System.Threading;
using System.Data;
using System;

namespace GeneXus.Programs
{
   /// <summary>
   /// Each instance handles one run: execute or executeSubmit sets AV8EmpresaId, initialize builds
   /// the buffers and pr_default, and executePrivate reads and writes through them. The A*, n* and
   /// AV* fields carry the current row between the loop and S1139.
   /// </summary>
   public class sobreeemarcarpendientes : GXProcedure
   {
      /// <summary>
      /// Standalone entry: creates its own context and loads the data stores; IsMain true makes
      /// cleanup close the connections at the end.
      /// </summary>
      public sobreeemarcarpendientes( )
      {
         context = new GxContext( );
         DataStoreUtil.LoadDataStores( context);
         dsCouldAPP = context.GetDataStore("CouldAPP");
         dsDefault = context.GetDataStore("Default");
         IsMain = true;
         context.SetDefaultTheme("Classic");
      }

      /// <summary>
      /// Used when called with an existing context: shares the caller's context and leaves IsMain
      /// false, so cleanup commits but leaves the caller's connections open.
      /// </summary>
      public sobreeemarcarpendientes( IGxContext context )
      {
         this.context = context;
         IsMain = false;
         dsCouldAPP = context.GetDataStore("CouldAPP");
         dsDefault = context.GetDataStore("Default");
      }

      public void release( )
      {
      }

      /// <summary>
      /// Runs synchronously on this instance. initialize must come before executePrivate because it
      /// creates pr_default and the row buffers. executePrivate ends by calling cleanup, so the
      /// caller does not call it again.
      /// </summary>
      public void execute( long aP0_EmpresaId )
      {
         this.AV8EmpresaId = aP0_EmpresaId;
         initialize();
         executePrivate();
      }

      /// <summary>
      /// Runs asynchronously. A fresh instance built with the parameterless constructor gets its
      /// own context, configured from this one through SetSubmitInitialConfig. It is initialized
      /// here and then executed on a thread-pool thread, so this method returns before any row is
      /// touched.
      /// </summary>
      public void executeSubmit( long aP0_EmpresaId )
      {
         sobreeemarcarpendientes objsobreeemarcarpendientes;
         objsobreeemarcarpendientes = new sobreeemarcarpendientes();
         objsobreeemarcarpendientes.AV8EmpresaId = aP0_EmpresaId;
         objsobreeemarcarpendientes.context.SetSubmitInitialConfig(context);
         objsobreeemarcarpendientes.initialize();
         ThreadPool.QueueUserWorkItem( new WaitCallback( executePrivateCatch ), objsobreeemarcarpendientes);
      }

      /// <summary>
      /// stateInfo is the submitted instance, not this one; any exception is written to the event
      /// log under "Design" and then rethrown.
      /// </summary>
      void executePrivateCatch( object stateInfo )
      {
         try
         {
            ((sobreeemarcarpendientes)stateInfo).executePrivate();
         }
         catch ( Exception e )
         {
            GXUtil.SaveToEventLog("Design", e);
            throw;
         }
      }

      /// <summary>
      /// Opens cursor 0 with AV8EmpresaId and processes each row, then repeats the same steps with
      /// cursor 2. Each row's update runs while its select cursor is still open, and the UPDLOCK
      /// hint in both selects locks the rows read until cleanup commits.
      /// </summary>
      void executePrivate( )
      {
         /* Using cursor P006J2 */
         pr_default.execute(0, new Object[] {AV8EmpresaId});
         // The loop runs until getStatus(0) returns 101. readNext at the end of the body fetches
         // the next row into the P006J2 arrays, which getResults overwrites in place.
         while ( (pr_default.getStatus(0) != 101) )
         {
            // Copies the fetched row out of the shared buffers so the values stay fixed through
            // S1139 and the update; each n* flag is true when its column was NULL.
            A232FEEstadoEntreEmpresas = P006J2_A232FEEstadoEntreEmpresas[0];
            n232FEEstadoEntreEmpresas = P006J2_n232FEEstadoEntreEmpresas[0];
            A310FEFacturaEsExterna = P006J2_A310FEFacturaEsExterna[0];
            n310FEFacturaEsExterna = P006J2_n310FEFacturaEsExterna[0];
            A1EmpresaId = P006J2_A1EmpresaId[0];
            A103FECabEstadoFactura = P006J2_A103FECabEstadoFactura[0];
            n103FECabEstadoFactura = P006J2_n103FECabEstadoFactura[0];
            A27FERECDocRecep = P006J2_A27FERECDocRecep[0];
            n27FERECDocRecep = P006J2_n27FERECDocRecep[0];
            A180FECorreoReceptor = P006J2_A180FECorreoReceptor[0];
            n180FECorreoReceptor = P006J2_n180FECorreoReceptor[0];
            A2FEFechaAlta = P006J2_A2FEFechaAlta[0];
            A3FECabId = P006J2_A3FECabId[0];
            // Only rows whose two-character FECabEstadoFactura is exactly "AE" or "CE" go through
            // the email lookup.
            if ( ( StringUtil.StrCmp(A103FECabEstadoFactura, "AE") == 0 ) || ( StringUtil.StrCmp(A103FECabEstadoFactura, "CE") == 0 ) )
            {
               // S1139 takes the document id and the row's current email from these variables
               // rather than from parameters.
               AV14FERECDocRecep = A27FERECDocRecep;
               AV15OrigFECorreoReceptor = A180FECorreoReceptor;
               /* Execute user subroutine: 'VALIDAR ENVIO' */
               S1139 ();
               if ( returnInSub )
               {
                  pr_default.close(0);
                  this.cleanup();
                  if (true) return;
               }
               // Writes back what S1139 decided. Setting the n* flags to false makes setParameters
               // bind real values, so the email column becomes non-NULL even when the lookup came
               // back blank and the state is "NA".
               A232FEEstadoEntreEmpresas = AV13FEEstadoEntreEmpresas;
               n232FEEstadoEntreEmpresas = false;
               A180FECorreoReceptor = AV12FECorreoReceptor;
               n180FECorreoReceptor = false;
            }
            else
            {
               // Other rows only get state "NA". A180FECorreoReceptor and its null flag still hold
               // the fetched values, so the update rewrites the email unchanged, NULL included.
               A232FEEstadoEntreEmpresas = "NA";
               n232FEEstadoEntreEmpresas = false;
            }
            /* Using cursor P006J3 */
            pr_default.execute(1, new Object[] {n232FEEstadoEntreEmpresas, A232FEEstadoEntreEmpresas, n180FECorreoReceptor, A180FECorreoReceptor, A1EmpresaId, A2FEFechaAlta, A3FECabId});
            pr_default.close(1);
            // After every single-row update, flags FEFactura as changed in the Default store's
            // smart cache.
            dsDefault.SmartCacheProvider.SetUpdated("FEFactura") ;
            pr_default.readNext(0);
         }
         pr_default.close(0);
         /* Using cursor P006J4 */
         pr_default.execute(2, new Object[] {AV8EmpresaId});
         // Second pass over rows whose FEEstadoEntreEmpresas is NULL, using cursors 2 and 3 in the
         // same way. Rows updated in the first pass now hold "FS" or "NA", so they match neither
         // select.
         while ( (pr_default.getStatus(2) != 101) )
         {
            A232FEEstadoEntreEmpresas = P006J4_A232FEEstadoEntreEmpresas[0];
            n232FEEstadoEntreEmpresas = P006J4_n232FEEstadoEntreEmpresas[0];
            A310FEFacturaEsExterna = P006J4_A310FEFacturaEsExterna[0];
            n310FEFacturaEsExterna = P006J4_n310FEFacturaEsExterna[0];
            A1EmpresaId = P006J4_A1EmpresaId[0];
            A103FECabEstadoFactura = P006J4_A103FECabEstadoFactura[0];
            n103FECabEstadoFactura = P006J4_n103FECabEstadoFactura[0];
            A27FERECDocRecep = P006J4_A27FERECDocRecep[0];
            n27FERECDocRecep = P006J4_n27FERECDocRecep[0];
            A180FECorreoReceptor = P006J4_A180FECorreoReceptor[0];
            n180FECorreoReceptor = P006J4_n180FECorreoReceptor[0];
            A2FEFechaAlta = P006J4_A2FEFechaAlta[0];
            A3FECabId = P006J4_A3FECabId[0];
            if ( ( StringUtil.StrCmp(A103FECabEstadoFactura, "AE") == 0 ) || ( StringUtil.StrCmp(A103FECabEstadoFactura, "CE") == 0 ) )
            {
               AV14FERECDocRecep = A27FERECDocRecep;
               AV15OrigFECorreoReceptor = A180FECorreoReceptor;
               /* Execute user subroutine: 'VALIDAR ENVIO' */
               S1139 ();
               if ( returnInSub )
               {
                  pr_default.close(2);
                  this.cleanup();
                  if (true) return;
               }
               A232FEEstadoEntreEmpresas = AV13FEEstadoEntreEmpresas;
               n232FEEstadoEntreEmpresas = false;
               A180FECorreoReceptor = AV12FECorreoReceptor;
               n180FECorreoReceptor = false;
            }
            else
            {
               A232FEEstadoEntreEmpresas = "NA";
               n232FEEstadoEntreEmpresas = false;
            }
            /* Using cursor P006J5 */
            pr_default.execute(3, new Object[] {n232FEEstadoEntreEmpresas, A232FEEstadoEntreEmpresas, n180FECorreoReceptor, A180FECorreoReceptor, A1EmpresaId, A2FEFechaAlta, A3FECabId});
            pr_default.close(3);
            dsDefault.SmartCacheProvider.SetUpdated("FEFactura") ;
            pr_default.readNext(2);
         }
         pr_default.close(2);
         // The updates from both passes are committed here, inside cleanup.
         this.cleanup();
      }

      /// <summary>
      /// Picks the state and the email for the current row. Lookup returns " x@y ": the trimmed
      /// value is non-blank, so the state is "FS" and AV12 keeps the value as returned. Lookup is
      /// blank and the original email is "a@b": the state is "FS" and AV12 becomes "a@b". Both are
      /// blank: the state is "NA" and AV12 keeps the blank lookup result, which the caller then
      /// writes to the row.
      /// </summary>
      protected void S1139( )
      {
         /* 'VALIDAR ENVIO' Routine */
         AV12FECorreoReceptor = "";
         // The lookup uses the procedure's EmpresaId and the row's FERECDocRecep and returns the
         // address through AV12.
         new getempresaexternaemail(context ).execute(  AV8EmpresaId,  AV14FERECDocRecep, out  AV12FECorreoReceptor) ;
         // Trim makes a whitespace-only lookup result count as no address.
         if ( StringUtil.StrCmp(StringUtil.Trim( AV12FECorreoReceptor), "") != 0 )
         {
            AV13FEEstadoEntreEmpresas = "FS";
         }
         else
         {
            // After RTrim, a whitespace-only original email is empty too, so it also leads to
            // "NA".
            if ( ! String.IsNullOrEmpty(StringUtil.RTrim( AV15OrigFECorreoReceptor)) )
            {
               AV13FEEstadoEntreEmpresas = "FS";
               AV12FECorreoReceptor = AV15OrigFECorreoReceptor;
            }
            else
            {
               AV13FEEstadoEntreEmpresas = "NA";
            }
         }
      }

      /// <summary>
      /// Commits under the name "SobreEEMarcarPendientes", closes connections only for a standalone
      /// run, then calls exitApplication. executePrivate calls it on both of its exit paths.
      /// </summary>
      public void cleanup( )
      {
         context.CommitDataStores( "SobreEEMarcarPendientes");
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

      /// <summary>
      /// Must run before executePrivate. Each buffer has one slot because the cursors deliver one
      /// row at a time. The arrays for cursors 0 and 2 are listed in the same order as the buf
      /// indices 0 to 12 that getResults writes, and the two empty arrays stand for update cursors
      /// 1 and 3, which return no rows.
      /// </summary>
      public override void initialize( )
      {
         scmdbuf = "";
         P006J2_A232FEEstadoEntreEmpresas = new string[] {""} ;
         P006J2_n232FEEstadoEntreEmpresas = new bool[] {false} ;
         P006J2_A310FEFacturaEsExterna = new short[1] ;
         P006J2_n310FEFacturaEsExterna = new bool[] {false} ;
         P006J2_A1EmpresaId = new long[1] ;
         P006J2_A103FECabEstadoFactura = new string[] {""} ;
         P006J2_n103FECabEstadoFactura = new bool[] {false} ;
         P006J2_A27FERECDocRecep = new string[] {""} ;
         P006J2_n27FERECDocRecep = new bool[] {false} ;
         P006J2_A180FECorreoReceptor = new string[] {""} ;
         P006J2_n180FECorreoReceptor = new bool[] {false} ;
         P006J2_A2FEFechaAlta = new DateTime[] {DateTime.MinValue} ;
         P006J2_A3FECabId = new long[1] ;
         A232FEEstadoEntreEmpresas = "";
         A103FECabEstadoFactura = "";
         A27FERECDocRecep = "";
         A180FECorreoReceptor = "";
         A2FEFechaAlta = DateTime.MinValue;
         AV14FERECDocRecep = "";
         AV15OrigFECorreoReceptor = "";
         AV13FEEstadoEntreEmpresas = "";
         AV12FECorreoReceptor = "";
         P006J4_A232FEEstadoEntreEmpresas = new string[] {""} ;
         P006J4_n232FEEstadoEntreEmpresas = new bool[] {false} ;
         P006J4_A310FEFacturaEsExterna = new short[1] ;
         P006J4_n310FEFacturaEsExterna = new bool[] {false} ;
         P006J4_A1EmpresaId = new long[1] ;
         P006J4_A103FECabEstadoFactura = new string[] {""} ;
         P006J4_n103FECabEstadoFactura = new bool[] {false} ;
         P006J4_A27FERECDocRecep = new string[] {""} ;
         P006J4_n27FERECDocRecep = new bool[] {false} ;
         P006J4_A180FECorreoReceptor = new string[] {""} ;
         P006J4_n180FECorreoReceptor = new bool[] {false} ;
         P006J4_A2FEFechaAlta = new DateTime[] {DateTime.MinValue} ;
         P006J4_A3FECabId = new long[1] ;
         // The position in the outer array is the cursor index used by pr_default.execute and by
         // getCursors.
         pr_default = new DataStoreProvider(context, new sobreeemarcarpendientes__default(),
            new Object[][] {
                new Object[] {
               P006J2_A232FEEstadoEntreEmpresas, P006J2_n232FEEstadoEntreEmpresas, P006J2_A310FEFacturaEsExterna, P006J2_n310FEFacturaEsExterna, P006J2_A1EmpresaId, P006J2_A103FECabEstadoFactura, P006J2_n103FECabEstadoFactura, P006J2_A27FERECDocRecep, P006J2_n27FERECDocRecep, P006J2_A180FECorreoReceptor,
               P006J2_n180FECorreoReceptor, P006J2_A2FEFechaAlta, P006J2_A3FECabId
               }
               , new Object[] {
               }
               , new Object[] {
               P006J4_A232FEEstadoEntreEmpresas, P006J4_n232FEEstadoEntreEmpresas, P006J4_A310FEFacturaEsExterna, P006J4_n310FEFacturaEsExterna, P006J4_A1EmpresaId, P006J4_A103FECabEstadoFactura, P006J4_n103FECabEstadoFactura, P006J4_A27FERECDocRecep, P006J4_n27FERECDocRecep, P006J4_A180FECorreoReceptor,
               P006J4_n180FECorreoReceptor, P006J4_A2FEFechaAlta, P006J4_A3FECabId
               }
               , new Object[] {
               }
            }
         );
         // Clears the context's error code before the run starts.
         context.Gx_err = 0;
      }

      /// <summary>
      /// A* fields hold the current row's columns and n* fields record whether each was NULL.
      /// AV8EmpresaId is the input, and AV12 to AV15 are working values shared between the loops
      /// and S1139.
      /// </summary>
      private short A310FEFacturaEsExterna ;
      private long AV8EmpresaId ;
      private long A1EmpresaId ;
      private long A3FECabId ;
      private string scmdbuf ;
      private string A232FEEstadoEntreEmpresas ;
      private string A103FECabEstadoFactura ;
      private string AV13FEEstadoEntreEmpresas ;
      private DateTime A2FEFechaAlta ;
      private bool n232FEEstadoEntreEmpresas ;
      private bool n310FEFacturaEsExterna ;
      private bool n103FECabEstadoFactura ;
      private bool n27FERECDocRecep ;
      private bool n180FECorreoReceptor ;
      private bool returnInSub ;
      private string A27FERECDocRecep ;
      private string A180FECorreoReceptor ;
      private string AV14FERECDocRecep ;
      private string AV15OrigFECorreoReceptor ;
      private string AV12FECorreoReceptor ;
      private IGxDataStore dsCouldAPP ;
      private IGxDataStore dsDefault ;
      private IDataStoreProvider pr_default ;
      private string[] P006J2_A232FEEstadoEntreEmpresas ;
      private bool[] P006J2_n232FEEstadoEntreEmpresas ;
      private short[] P006J2_A310FEFacturaEsExterna ;
      private bool[] P006J2_n310FEFacturaEsExterna ;
      private long[] P006J2_A1EmpresaId ;
      private string[] P006J2_A103FECabEstadoFactura ;
      private bool[] P006J2_n103FECabEstadoFactura ;
      private string[] P006J2_A27FERECDocRecep ;
      private bool[] P006J2_n27FERECDocRecep ;
      private string[] P006J2_A180FECorreoReceptor ;
      private bool[] P006J2_n180FECorreoReceptor ;
      private DateTime[] P006J2_A2FEFechaAlta ;
      private long[] P006J2_A3FECabId ;
      private string[] P006J4_A232FEEstadoEntreEmpresas ;
      private bool[] P006J4_n232FEEstadoEntreEmpresas ;
      private short[] P006J4_A310FEFacturaEsExterna ;
      private bool[] P006J4_n310FEFacturaEsExterna ;
      private long[] P006J4_A1EmpresaId ;
      private string[] P006J4_A103FECabEstadoFactura ;
      private bool[] P006J4_n103FECabEstadoFactura ;
      private string[] P006J4_A27FERECDocRecep ;
      private bool[] P006J4_n27FERECDocRecep ;
      private string[] P006J4_A180FECorreoReceptor ;
      private bool[] P006J4_n180FECorreoReceptor ;
      private DateTime[] P006J4_A2FEFechaAlta ;
      private long[] P006J4_A3FECabId ;
   }

   /// <summary>
   /// Holds the four statements and moves values between the procedure's arrays and the database
   /// command.
   /// </summary>
   public class sobreeemarcarpendientes__default : DataStoreHelperBase, IDataStoreHelper
   {
      /// <summary>
      /// The index order 0 to 3 matches pr_default.execute(0..3): two row-by-row selects, each
      /// followed by its single-row update.
      /// </summary>
      public ICursor[] getCursors( )
      {
         cursorDefinitions();
         return new Cursor[] {
          new ForEachCursor(def[0])
         ,new UpdateCursor(def[1])
         ,new ForEachCursor(def[2])
         ,new UpdateCursor(def[3])
       };
    }

    /// <summary>
    /// Static, so it is built by the first cursorDefinitions call and then shared by every
    /// instance.
    /// </summary>
    private static CursorDef[] def;
    private void cursorDefinitions( )
    {
       if ( def == null )
       {
          Object[] prmP006J2;
          prmP006J2 = new Object[] {
          new Object[] {"@AV8EmpresaId",SqlDbType.Decimal,18,0}
          };
          Object[] prmP006J3;
          // Update parameters in bind order: the state as Char of length 2, the email as VarChar
          // of length 80, then the three key columns.
          prmP006J3 = new Object[] {
          new Object[] {"@FEEstadoEntreEmpresas",SqlDbType.Char,2,0} ,
          new Object[] {"@FECorreoReceptor",SqlDbType.VarChar,80,0} ,
          new Object[] {"@EmpresaId",SqlDbType.Decimal,18,0} ,
          new Object[] {"@FEFechaAlta",SqlDbType.DateTime,8,0} ,
          new Object[] {"@FECabId",SqlDbType.Decimal,15,0}
          };
          Object[] prmP006J4;
          prmP006J4 = new Object[] {
          new Object[] {"@AV8EmpresaId",SqlDbType.Decimal,18,0}
          };
          Object[] prmP006J5;
          prmP006J5 = new Object[] {
          new Object[] {"@FEEstadoEntreEmpresas",SqlDbType.Char,2,0} ,
          new Object[] {"@FECorreoReceptor",SqlDbType.VarChar,80,0} ,
          new Object[] {"@EmpresaId",SqlDbType.Decimal,18,0} ,
          new Object[] {"@FEFechaAlta",SqlDbType.DateTime,8,0} ,
          new Object[] {"@FECabId",SqlDbType.Decimal,15,0}
          };
          // Both selects read the same eight columns in the same order, which lets getResults
          // treat cursors 0 and 2 alike. Both updates match a single row by the full key
          // EmpresaId, FEFechaAlta and FECabId.
          def= new CursorDef[] {
              new CursorDef("P006J2", "SELECT [FEEstadoEntreEmpresas], [FEFacturaEsExterna], [EmpresaId], [FECabEstadoFactura], [FERECDocRecep], [FECorreoReceptor], [FEFechaAlta], [FECabId] FROM [FEFactura] WITH (UPDLOCK) WHERE [EmpresaId] = @AV8EmpresaId and [FEFacturaEsExterna] = 0 and [FEEstadoEntreEmpresas] = '' ORDER BY [EmpresaId], [FEFacturaEsExterna], [FEEstadoEntreEmpresas] ",true, GxErrorMask.GX_NOMASK | GxErrorMask.GX_MASKLOOPLOCK, false, this,prmP006J2,1, 0, true, false )
             ,new CursorDef("P006J3", "UPDATE [FEFactura] SET [FEEstadoEntreEmpresas]=@FEEstadoEntreEmpresas, [FECorreoReceptor]=@FECorreoReceptor  WHERE [EmpresaId] = @EmpresaId AND [FEFechaAlta] = @FEFechaAlta AND [FECabId] = @FECabId", GxErrorMask.GX_NOMASK | GxErrorMask.GX_MASKLOOPLOCK,prmP006J3)
             ,new CursorDef("P006J4", "SELECT [FEEstadoEntreEmpresas], [FEFacturaEsExterna], [EmpresaId], [FECabEstadoFactura], [FERECDocRecep], [FECorreoReceptor], [FEFechaAlta], [FECabId] FROM [FEFactura] WITH (UPDLOCK) WHERE ([EmpresaId] = @AV8EmpresaId and [FEFacturaEsExterna] = 0) AND ([FEEstadoEntreEmpresas] IS NULL) ORDER BY [EmpresaId], [FEFacturaEsExterna], [FEEstadoEntreEmpresas] ",true, GxErrorMask.GX_NOMASK | GxErrorMask.GX_MASKLOOPLOCK, false, this,prmP006J4,1, 0, true, false )
             ,new CursorDef("P006J5", "UPDATE [FEFactura] SET [FEEstadoEntreEmpresas]=@FEEstadoEntreEmpresas, [FECorreoReceptor]=@FECorreoReceptor  WHERE [EmpresaId] = @EmpresaId AND [FEFechaAlta] = @FEFechaAlta AND [FECabId] = @FECabId", GxErrorMask.GX_NOMASK | GxErrorMask.GX_MASKLOOPLOCK,prmP006J5)
          };
       }
    }

    /// <summary>
    /// Reads column ordinals 1 to 8 into buf slots 0 to 12 and adds a wasNull flag after each
    /// nullable column. EmpresaId, FEFechaAlta and FECabId get no flag, so column 6
    /// (FECorreoReceptor) lands in buf[9] with its null flag in buf[10].
    /// </summary>
    public void getResults( int cursor ,
                            IFieldGetter rslt ,
                            Object[] buf )
    {
       switch ( cursor )
       {
             case 0 :
                ((string[]) buf[0])[0] = rslt.getString(1, 2);
                ((bool[]) buf[1])[0] = rslt.wasNull(1);
                ((short[]) buf[2])[0] = rslt.getShort(2);
                ((bool[]) buf[3])[0] = rslt.wasNull(2);
                ((long[]) buf[4])[0] = rslt.getLong(3);
                ((string[]) buf[5])[0] = rslt.getString(4, 2);
                ((bool[]) buf[6])[0] = rslt.wasNull(4);
                ((string[]) buf[7])[0] = rslt.getVarchar(5);
                ((bool[]) buf[8])[0] = rslt.wasNull(5);
                ((string[]) buf[9])[0] = rslt.getVarchar(6);
                ((bool[]) buf[10])[0] = rslt.wasNull(6);
                ((DateTime[]) buf[11])[0] = rslt.getGXDate(7);
                ((long[]) buf[12])[0] = rslt.getLong(8);
                return;
             case 2 :
                ((string[]) buf[0])[0] = rslt.getString(1, 2);
                ((bool[]) buf[1])[0] = rslt.wasNull(1);
                ((short[]) buf[2])[0] = rslt.getShort(2);
                ((bool[]) buf[3])[0] = rslt.wasNull(2);
                ((long[]) buf[4])[0] = rslt.getLong(3);
                ((string[]) buf[5])[0] = rslt.getString(4, 2);
                ((bool[]) buf[6])[0] = rslt.wasNull(4);
                ((string[]) buf[7])[0] = rslt.getVarchar(5);
                ((bool[]) buf[8])[0] = rslt.wasNull(5);
                ((string[]) buf[9])[0] = rslt.getVarchar(6);
                ((bool[]) buf[10])[0] = rslt.wasNull(6);
                ((DateTime[]) buf[11])[0] = rslt.getGXDate(7);
                ((long[]) buf[12])[0] = rslt.getLong(8);
                return;
       }
    }

    /// <summary>
    /// parms arrive in the order built in executePrivate: the null flag and value for the state,
    /// the null flag and value for the email, then EmpresaId, FEFechaAlta and FECabId. A non-AE row
    /// whose email was NULL passes parms[2] = true, so parameter 2 is bound as a NULL VarChar and
    /// the column stays NULL.
    /// </summary>
    public void setParameters( int cursor ,
                               IFieldSetter stmt ,
                               Object[] parms )
    {
       switch ( cursor )
       {
             case 0 :
                // The select cursors take only AV8EmpresaId, bound as the first parameter.
                stmt.SetParameter(1, (long)parms[0]);
                return;
             case 1 :
                // A true flag binds NULL and skips the paired value, so parms[1] is read only when
                // parms[0] is false.
                if ((bool)parms[0])
                {
                   stmt.setNull( 1 , SqlDbType.Char );
                }
                else
                {
                   stmt.SetParameter(1, (string)parms[1]);
                }
                if ((bool)parms[2])
                {
                   stmt.setNull( 2 , SqlDbType.VarChar );
                }
                else
                {
                   stmt.SetParameter(2, (string)parms[3]);
                }
                stmt.SetParameter(3, (long)parms[4]);
                stmt.SetParameter(4, (DateTime)parms[5]);
                stmt.SetParameter(5, (long)parms[6]);
                return;
             case 2 :
                stmt.SetParameter(1, (long)parms[0]);
                return;
             case 3 :
                // Same binding as cursor 1, because the two update statements are identical.
                if ((bool)parms[0])
                {
                   stmt.setNull( 1 , SqlDbType.Char );
                }
                else
                {
                   stmt.SetParameter(1, (string)parms[1]);
                }
                if ((bool)parms[2])
                {
                   stmt.setNull( 2 , SqlDbType.VarChar );
                }
                else
                {
                   stmt.SetParameter(2, (string)parms[3]);
                }
                stmt.SetParameter(3, (long)parms[4]);
                stmt.SetParameter(4, (DateTime)parms[5]);
                stmt.SetParameter(5, (long)parms[6]);
                return;
       }
    }

 }

}
