/*
 * Takes at most one FEFactura row of a company, from a given FEFechaAlta and FECabId onward, and
 * builds an inter-company envelope (SobreEE) around the XML of that row. executePrivate reads the
 * company mail address and opens a locking cursor over FEFactura. It then accepts or rejects the
 * first row according to the ENVIAEESIEMPRE parameter and FECabEstadoFactura. For an accepted row,
 * S11127 builds the envelope header, fetches certificate key info and inserts an empty SobreEE row
 * under a new id. The invoice row is then updated, and when no error was flagged the SobreEE row
 * is locked, filled with the spliced XML, addresses, RUTs and file name, and saved.
 * prcgenerarsobreee__default holds the SQL for the nine cursors and copies fetched columns into
 * the buffers that initialize registers.
 */
using GeneXus;
using System;
using GeneXus.Application;
using GeneXus.Data;
using GeneXus.Data.ADO;
using GeneXus.Data.NTier;
using GeneXus.Data.NTier.ADO;
using GeneXus.Procedure;
using GeneXus.Utils;
namespace GeneXus.Programs {
   /// <summary>
   /// Each entry point copies the inputs into AV fields, calls initialize and then executePrivate.
   /// All working state lives in instance fields, so an instance serves one run at a time, and a
   /// run ends through cleanup.
   /// </summary>
   public class prcgenerarsobreee : GXProcedure
   {
      /// <summary>
      /// Uses the caller's context, so the run shares the caller's data stores and transaction.
      /// IsMain false keeps cleanup from closing the caller's connections.
      /// </summary>
      public prcgenerarsobreee( IGxContext context )
      {
         this.context = context;
         IsMain = false;
         // Both data stores are fetched by name. Only dsDefault is used later, to mark cache
         // entries as updated after writes.
         dsCouldAPP = context.GetDataStore("CouldAPP");
         dsDefault = context.GetDataStore("Default");
      }

      /// <summary>
      /// Standalone entry point: builds its own context and loads its data stores. IsMain true
      /// makes cleanup close the connections at the end of the run.
      /// </summary>
      public prcgenerarsobreee( )
      {
         context = new GxContext( ) ;
         DataStoreUtil.LoadDataStores( context);
         dsCouldAPP = context.GetDataStore("CouldAPP");
         dsDefault = context.GetDataStore("Default");
         IsMain = true;
         context.SetDefaultTheme("Classic");
      }

      public void release( )
      {
      }

      /// <summary>
      /// Synchronous entry point. AV24SobreEEId is zeroed first, so the out value stays 0 when no
      /// envelope id is reserved, for example when key info cannot be obtained in S11127.
      /// </summary>
      public void execute( long aP0_EmpresaId ,
                           DateTime aP1_FEFechaAlta ,
                           long aP2_FECabId ,
                           out long aP3_SobreEEId )
      {
         this.AV8EmpresaId = aP0_EmpresaId;
         this.AV10FEFechaAlta = aP1_FEFechaAlta;
         this.AV11FECabId = aP2_FECabId;
         this.AV24SobreEEId = 0 ;
         // initialize must run before executePrivate. It creates the result buffers and the
         // pr_default cursor provider that every query below depends on.
         initialize();
         executePrivate();
         // The out value is whatever executePrivate left in AV24SobreEEId. It is the reserved
         // envelope id, or 0 after a rejection.
         aP3_SobreEEId=this.AV24SobreEEId;
      }

      /// <summary>
      /// Same flow as execute, but the envelope id is returned as the result and is also kept in
      /// the aP3_SobreEEId field.
      /// </summary>
      public long executeUdp( long aP0_EmpresaId ,
                              DateTime aP1_FEFechaAlta ,
                              long aP2_FECabId )
      {
         this.AV8EmpresaId = aP0_EmpresaId;
         this.AV10FEFechaAlta = aP1_FEFechaAlta;
         this.AV11FECabId = aP2_FECabId;
         this.AV24SobreEEId = 0 ;
         initialize();
         executePrivate();
         aP3_SobreEEId=this.AV24SobreEEId;
         return AV24SobreEEId ;
      }

      /// <summary>
      /// Runs on a thread-pool thread with a separate instance. That instance gets its own context,
      /// configured from this one through SetSubmitInitialConfig, and is initialized before it is
      /// queued.
      /// </summary>
      public void executeSubmit( long aP0_EmpresaId ,
                                 DateTime aP1_FEFechaAlta ,
                                 long aP2_FECabId ,
                                 out long aP3_SobreEEId )
      {
         prcgenerarsobreee objprcgenerarsobreee;
         objprcgenerarsobreee = new prcgenerarsobreee();
         objprcgenerarsobreee.AV8EmpresaId = aP0_EmpresaId;
         objprcgenerarsobreee.AV10FEFechaAlta = aP1_FEFechaAlta;
         objprcgenerarsobreee.AV11FECabId = aP2_FECabId;
         objprcgenerarsobreee.AV24SobreEEId = 0 ;
         objprcgenerarsobreee.context.SetSubmitInitialConfig(context);
         objprcgenerarsobreee.initialize();
         System.Threading.ThreadPool.QueueUserWorkItem( executePrivateCatch,objprcgenerarsobreee);
         aP3_SobreEEId=this.AV24SobreEEId;
      }

      /// <summary>
      /// Thread-pool callback. It runs the queued instance, writes any exception to the event log
      /// under the Design source and rethrows it.
      /// </summary>
      private void executePrivateCatch( Object stateInfo )
      {
         try
         {
            ((prcgenerarsobreee)stateInfo).executePrivate();
         }
         catch ( Exception e )
         {
            GXUtil.SaveToEventLog("Design", e);
            throw ;
         }
      }

      /// <summary>
      /// Main flow. Inputs come from AV8EmpresaId, AV10FEFechaAlta and AV11FECabId, and the result
      /// is left in AV24SobreEEId. Every path reaches cleanup, which commits the changes.
      /// </summary>
      void executePrivate( )
      {
         new prcdebug(context ).execute( "GENERAR SOBRESee") ;
         // Builds a debug line from the inputs: the ids are converted with Str at 18 and 15 digits
         // and trimmed, and the date uses DToC with format 2 and '/' separators.
         AV37Parametros = "Empresa:" + StringUtil.Trim( StringUtil.Str( AV8EmpresaId, 18, 0)) + " Feha Alta:" + context.localUtil.DToC( AV10FEFechaAlta, 2, "/") + " CabId:" + StringUtil.Trim( StringUtil.Str( AV11FECabId, 15, 0)) ;
         new prcdebugfile(context ).execute( "prcGenerarSobreEE", AV37Parametros) ;
         // Resets the envelope content, the first-row flag and the receptor document before the
         // invoice cursor runs. The branches below and S11127 read these values.
         AV16ContenidoSobre = "";
         AV13primerFactura = true;
         AV25FERecDocRecep = "";
         /* Using cursor P001S2 */
         pr_default.execute(0, new Object[] {AV8EmpresaId});
         while ( (pr_default.getStatus(0) != 101) )
         {
            A1EmpresaId = P001S2_A1EmpresaId[0];
            A174EmpresaCorreo = P001S2_A174EmpresaCorreo[0];
            AV39EmpresaCorreo = A174EmpresaCorreo;
            if (true) break;
         }
         pr_default.close(0);
         /* Using cursor P001S3 */
         pr_default.execute(1, new Object[] {AV8EmpresaId, AV10FEFechaAlta, AV11FECabId});
         while ( (pr_default.getStatus(1) != 101) )
         {
            // Copies element 0 of each buffer into the A field and its n null flag. The update
            // cursors below send these same A and n fields back.
            A232FEEstadoEntreEmpresas = P001S3_A232FEEstadoEntreEmpresas[0];
            n232FEEstadoEntreEmpresas = P001S3_n232FEEstadoEntreEmpresas[0];
            A103FECabEstadoFactura = P001S3_A103FECabEstadoFactura[0];
            n103FECabEstadoFactura = P001S3_n103FECabEstadoFactura[0];
            A3FECabId = P001S3_A3FECabId[0];
            A2FEFechaAlta = P001S3_A2FEFechaAlta[0];
            A1EmpresaId = P001S3_A1EmpresaId[0];
            A27FERECDocRecep = P001S3_A27FERECDocRecep[0];
            n27FERECDocRecep = P001S3_n27FERECDocRecep[0];
            A14FEEMIRUCEmisor = P001S3_A14FEEMIRUCEmisor[0];
            n14FEEMIRUCEmisor = P001S3_n14FEEMIRUCEmisor[0];
            A102FECabTmstFirma = P001S3_A102FECabTmstFirma[0];
            n102FECabTmstFirma = P001S3_n102FECabTmstFirma[0];
            A512FECertificadoThumbPrint = P001S3_A512FECertificadoThumbPrint[0];
            n512FECertificadoThumbPrint = P001S3_n512FECertificadoThumbPrint[0];
            A179FEAdenda = P001S3_A179FEAdenda[0];
            n179FEAdenda = P001S3_n179FEAdenda[0];
            A236SobreEEId = P001S3_A236SobreEEId[0];
            n236SobreEEId = P001S3_n236SobreEEId[0];
            A341FENroOrdIdEE = P001S3_A341FENroOrdIdEE[0];
            n341FENroOrdIdEE = P001S3_n341FENroOrdIdEE[0];
            System.Console.WriteLine( "Encontro : " + StringUtil.Str( A1EmpresaId, 18, 0) + " " + context.localUtil.DToC( A2FEFechaAlta, 2, "/") + " " + StringUtil.Str( A3FECabId, 15, 0));
            // The company parameter ENVIAEESIEMPRE is read as a string. It is compared numerically
            // through NumberUtil.Val, with '.' as the decimal separator.
            new prcgetempresaparm(context ).execute( AV8EmpresaId, "ENVIAEESIEMPRE", out  AV42ENVIAEESIEMPRE) ;
            // Acceptance rule: a value of 1 accepts the row whatever FECabEstadoFactura holds. A
            // value of 0 accepts it only when FECabEstadoFactura is 'AE'. Any other numeric value
            // sends the row to the rejection branch.
            if ( ( NumberUtil.Val( AV42ENVIAEESIEMPRE, ".") == Convert.ToDecimal( 1 )) || ( ( NumberUtil.Val( AV42ENVIAEESIEMPRE, ".") == Convert.ToDecimal( 0 )) && StringUtil.StrCmp(A103FECabEstadoFactura, "AE") == 0 ) )
            {
               // Fetches the XML of this invoice by its three key columns. S11127 may extract key
               // info from it, and it is later wrapped and appended to the envelope content.
               new getxmlfirmadosinsobre(context ).execute( A1EmpresaId, A2FEFechaAlta, A3FECabId, out  AV38FEXMLFirmadoSinSobre) ;
               // Only the first accepted row sets up the envelope. It captures the receptor mail,
               // emitter RUC, receptor document, signature date with its time cleared, and
               // certificate thumbprint. S11127 reads all of these, so the assignments must stay
               // before its call.
               if ( AV13primerFactura )
               {
                  System.Console.WriteLine( "primer factura")  ;
                  new getempresaexternaemail(context ).execute( A1EmpresaId, A27FERECDocRecep, out  AV28FECorreoReceptor) ;
                  AV15FEEMIRUCEmisor = A14FEEMIRUCEmisor;
                  AV25FERecDocRecep = A27FERECDocRecep;
                  AV33fechaFirma = DateTimeUtil.ResetTime( A102FECabTmstFirma ) ;
                  AV36CertificadoThumbPrint = A512FECertificadoThumbPrint;
                  /* Execute user subroutine: 'CARGARSOBREEE' */
                  S11127 ();
                  // returnInSub lets the subroutine end the whole procedure. The open invoice
                  // cursor is closed and cleanup commits before the method returns.
                  if ( returnInSub )
                  {
                     pr_default.close(1);
                     cleanup();
                     if (true) return;
                  }
                  // Runs when S11127 could not obtain key info. The row is written back through
                  // cursor 2 with the state, envelope id and order number it was read with, and
                  // the FEFactura cache entry is marked updated. The loop then ends, and AV30error
                  // makes the method print AV29errorMsg instead of filling SobreEE.
                  if ( AV30error )
                  {
                     System.Console.WriteLine( "Error : " + AV30error)  ;
                     /* Using cursor P001S5 */
                     pr_default.execute(2, new Object[] {n232FEEstadoEntreEmpresas, A232FEEstadoEntreEmpresas, n236SobreEEId, A236SobreEEId, n341FENroOrdIdEE, A341FENroOrdIdEE, A1EmpresaId, A2FEFechaAlta, A3FECabId});
                     pr_default.close(2);
                     dsDefault.SmartCacheProvider.SetUpdated("FEFactura") ;
                     if (true) break;
                  }
                  else
                  {
                     // Clears the flag so that a later row would neither rebuild the header nor
                     // reserve another id.
                     AV13primerFactura = false;
                  }
               }
               // A row addressed to a receptor document other than the first one cannot join the
               // envelope. Cursor 3 writes it back with its read values, and the loop stops.
               if ( StringUtil.StrCmp(AV25FERecDocRecep, A27FERECDocRecep) != 0 )
               {
                  System.Console.WriteLine( "Error : cambio de distinatario")  ;
                  /* Using cursor P001S7 */
                  pr_default.execute(3, new Object[] {n232FEEstadoEntreEmpresas, A232FEEstadoEntreEmpresas, n236SobreEEId, A236SobreEEId, n341FENroOrdIdEE, A341FENroOrdIdEE, A1EmpresaId, A2FEFechaAlta, A3FECabId});
                  pr_default.close(3);
                  dsDefault.SmartCacheProvider.SetUpdated("FEFactura") ;
                  if (true) break;
               }
               // The envelope accepts a row while the count is not 1 and the thumbprint matches
               // the one captured from the first row. Otherwise cursor 4 writes the row back with
               // its read values and the loop stops. S11127 resets the count to 0, so the row
               // whose thumbprint was just captured passes this test.
               if ( AV9cantidadFacturas == 1 || StringUtil.StrCmp(AV36CertificadoThumbPrint, A512FECertificadoThumbPrint) != 0 )
               {
                  /* Using cursor P001S9 */
                  pr_default.execute(4, new Object[] {n232FEEstadoEntreEmpresas, A232FEEstadoEntreEmpresas, n236SobreEEId, A236SobreEEId, n341FENroOrdIdEE, A341FENroOrdIdEE, A1EmpresaId, A2FEFechaAlta, A3FECabId});
                  pr_default.close(4);
                  dsDefault.SmartCacheProvider.SetUpdated("FEFactura") ;
                  if (true) break;
               }
               else
               {
                  // Worked example: after S11127 the count is 0, so this row becomes number 1.
                  // A341FENroOrdIdEE gets 1, and the same count later becomes Cantcfe in the
                  // header and SobreEECantCFE.
                  AV9cantidadFacturas = (short)(AV9cantidadFacturas+1);
                  // An Adenda element is added only when FEAdenda is non-blank and not null. For
                  // XML x and adenda a the result is <CFE_Adenda>x<Adenda>a</Adenda></CFE_Adenda>;
                  // for a null or blank adenda it is <CFE_Adenda>x</CFE_Adenda>.
                  if ( String.IsNullOrEmpty(StringUtil.RTrim( A179FEAdenda)) || P001S3_n179FEAdenda[0] )
                  {
                     AV35FEXMLFirmadoSinSobreAdenda = "<CFE_Adenda>" + AV38FEXMLFirmadoSinSobre + "</CFE_Adenda>";
                  }
                  else
                  {
                     AV35FEXMLFirmadoSinSobreAdenda = "<CFE_Adenda>" + AV38FEXMLFirmadoSinSobre + "<Adenda>" + A179FEAdenda + "</Adenda></CFE_Adenda>";
                  }
                  // Appends the wrapped block to the running content that the splice step later
                  // inserts into the serialized envelope.
                  AV16ContenidoSobre = AV16ContenidoSobre + AV35FEXMLFirmadoSinSobreAdenda;
                  GX_msglist.addItem("sobre id generado  " + StringUtil.Str( AV24SobreEEId, 10, 0));
                  // Marks the row with state 'PS', the reserved envelope id and its order number,
                  // with the null flags cleared so cursor 5 writes real values. Cursor 1 excludes
                  // 'PS' rows, so this row is not selected again.
                  A232FEEstadoEntreEmpresas = "PS";
                  n232FEEstadoEntreEmpresas = false;
                  A236SobreEEId = AV24SobreEEId;
                  n236SobreEEId = false;
                  A341FENroOrdIdEE = AV9cantidadFacturas;
                  n341FENroOrdIdEE = false;
               }
            }
            else
            {
               // Rejected row. States 'BE', 'ER' or empty set FEEstadoEntreEmpresas to 'NA', while
               // other states keep the value that was read. Cursor 1 excludes only 'PS' and 'ER',
               // so a row set to 'NA' can be selected again by a later call.
               if ( ( StringUtil.StrCmp(A103FECabEstadoFactura, "BE") == 0 ) || ( StringUtil.StrCmp(A103FECabEstadoFactura, "ER") == 0 ) || ( StringUtil.StrCmp(A103FECabEstadoFactura, "") == 0 ) )
               {
                  A232FEEstadoEntreEmpresas = "NA";
                  n232FEEstadoEntreEmpresas = false;
                  AV29errorMsg = "Comp rechazado o con error";
               }
               else
               {
                  AV29errorMsg = "Comp no se encuentra aceptado";
               }
               // Flagging an error and zeroing the id means no SobreEE row is filled and the
               // caller receives 0.
               AV30error = true;
               AV24SobreEEId = 0;
            }
            /* Using cursor P001S11 */
            pr_default.execute(5, new Object[] {n232FEEstadoEntreEmpresas, A232FEEstadoEntreEmpresas, n236SobreEEId, A236SobreEEId, n341FENroOrdIdEE, A341FENroOrdIdEE, A1EmpresaId, A2FEFechaAlta, A3FECabId});
            pr_default.close(5);
            dsDefault.SmartCacheProvider.SetUpdated("FEFactura") ;
            if (true) break;
         }
         // Closing cursor 1 ends the fetch. The row locks taken by FOR UPDATE remain until the
         // commit in cleanup.
         pr_default.close(1);
         // SobreEE is filled only when no error was flagged. If cursor 1 found no row,
         // AV24SobreEEId is still 0, so cursor 6 looks for a SobreEE row with id 0 and writes
         // nothing when none exists.
         if ( ! AV30error )
         {
            /* Using cursor P001S13 */
            pr_default.execute(6, new Object[] {AV8EmpresaId, AV24SobreEEId});
            // Cursor 6 locks the SobreEE row that S11127 inserted through cursor 8 and exits after
            // the first row. The row is read first so that all its columns are loaded before being
            // overwritten.
            while ( (pr_default.getStatus(6) != 101) )
            {
               A236SobreEEId = P001S13_A236SobreEEId[0];
               n236SobreEEId = P001S13_n236SobreEEId[0];
               A1EmpresaId = P001S13_A1EmpresaId[0];
               A309SobreEEIdEmisor = P001S13_A309SobreEEIdEmisor[0];
               n309SobreEEIdEmisor = P001S13_n309SobreEEIdEmisor[0];
               A238SobreEEFechaHora = P001S13_A238SobreEEFechaHora[0];
               n238SobreEEFechaHora = P001S13_n238SobreEEFechaHora[0];
               A237SobreEEFecha = P001S13_A237SobreEEFecha[0];
               n237SobreEEFecha = P001S13_n237SobreEEFecha[0];
               A196SobreEEXMLGenerado = P001S13_A196SobreEEXMLGenerado[0];
               n196SobreEEXMLGenerado = P001S13_n196SobreEEXMLGenerado[0];
               A239SobreEEIdReceptor = P001S13_A239SobreEEIdReceptor[0];
               n239SobreEEIdReceptor = P001S13_n239SobreEEIdReceptor[0];
               A240SobreEEEnviado = P001S13_A240SobreEEEnviado[0];
               n240SobreEEEnviado = P001S13_n240SobreEEEnviado[0];
               A305SobreEECantCFE = P001S13_A305SobreEECantCFE[0];
               n305SobreEECantCFE = P001S13_n305SobreEECantCFE[0];
               A241SobreEEEstado = P001S13_A241SobreEEEstado[0];
               n241SobreEEEstado = P001S13_n241SobreEEEstado[0];
               A242SobreEEACKSobreRecGen = P001S13_A242SobreEEACKSobreRecGen[0];
               n242SobreEEACKSobreRecGen = P001S13_n242SobreEEACKSobreRecGen[0];
               A243SobreEEACKCFERecGen = P001S13_A243SobreEEACKCFERecGen[0];
               n243SobreEEACKCFERecGen = P001S13_n243SobreEEACKCFERecGen[0];
               A244SobreEEACKSobre = P001S13_A244SobreEEACKSobre[0];
               n244SobreEEACKSobre = P001S13_n244SobreEEACKSobre[0];
               A245SobreEEACKCFE = P001S13_A245SobreEEACKCFE[0];
               n245SobreEEACKCFE = P001S13_n245SobreEEACKCFE[0];
               A306SobreEECorreoOrigen = P001S13_A306SobreEECorreoOrigen[0];
               n306SobreEECorreoOrigen = P001S13_n306SobreEECorreoOrigen[0];
               A248SobreEECorreoDestinatario = P001S13_A248SobreEECorreoDestinatario[0];
               n248SobreEECorreoDestinatario = P001S13_n248SobreEECorreoDestinatario[0];
               A304SobreEERUTEmisor = P001S13_A304SobreEERUTEmisor[0];
               n304SobreEERUTEmisor = P001S13_n304SobreEERUTEmisor[0];
               A303SobreEERUTReceptor = P001S13_A303SobreEERUTReceptor[0];
               n303SobreEERUTReceptor = P001S13_n303SobreEERUTReceptor[0];
               A308SobreeEENomArch = P001S13_A308SobreeEENomArch[0];
               n308SobreeEENomArch = P001S13_n308SobreeEENomArch[0];
               // The header's CFE count and emitter id must be set before serialization so they
               // appear in the XML. Idemisor gets the envelope id cast to int.
               AV14cfe_dgi_gub_uyEnvioCFE.gxTpr_Caratula.gxTpr_Cantcfe = AV9cantidadFacturas;
               A309SobreEEIdEmisor = A236SobreEEId;
               n309SobreEEIdEmisor = false;
               AV14cfe_dgi_gub_uyEnvioCFE.gxTpr_Caratula.gxTpr_Idemisor = (int)(A309SobreEEIdEmisor);
               // The envelope date-time is the first row's signature timestamp with its time
               // cleared. SobreEEFecha is then rebuilt from that value's year, month and day.
               A238SobreEEFechaHora = DateTimeUtil.ResetTime( AV33fechaFirma ) ;
               n238SobreEEFechaHora = false;
               A237SobreEEFecha = context.localUtil.YMDToD( DateTimeUtil.Year( A238SobreEEFechaHora), DateTimeUtil.Month( A238SobreEEFechaHora), DateTimeUtil.Day( A238SobreEEFechaHora));
               n237SobreEEFecha = false;
               // Serializes the envelope under the root EnvioCFE_entreEmpresas in the given
               // namespace and trims the text, so the length used by the splice does not count
               // surrounding blanks.
               AV26sobreXML = StringUtil.Trim( AV14cfe_dgi_gub_uyEnvioCFE.ToXml(false, true, "EnvioCFE_entreEmpresas", "http://cfe.dgi.gub.uy"));
               AV17largoTot = StringUtil.Len( AV26sobreXML);
               // Splice: the invoice content is inserted before the last 25 characters of the
               // serialized text, counting positions from 1. Example: a 300-character XML gives
               // largo 275, so the result is characters 1-275, then the content, then the text
               // from position 276 on.
               AV18largo = AV17largoTot-25;
               AV26sobreXML = StringUtil.Substring( AV26sobreXML, 1, (int)(AV18largo)) + AV16ContenidoSobre + StringUtil.Substring( AV26sobreXML, (int)(AV18largo+1), (int)(AV17largoTot));
               // Cursor 7 binds this value as VarChar with length 2000, and it holds the spliced
               // envelope XML.
               A196SobreEEXMLGenerado = AV26sobreXML;
               n196SobreEEXMLGenerado = false;
               // A newly filled envelope starts with receptor id 0, not sent, an empty state and
               // empty or zero acknowledgement fields. All of their null flags are cleared.
               A239SobreEEIdReceptor = 0;
               n239SobreEEIdReceptor = false;
               A240SobreEEEnviado = 0;
               n240SobreEEEnviado = false;
               A305SobreEECantCFE = AV9cantidadFacturas;
               n305SobreEECantCFE = false;
               A241SobreEEEstado = "";
               n241SobreEEEstado = false;
               A242SobreEEACKSobreRecGen = 0;
               n242SobreEEACKSobreRecGen = false;
               A243SobreEEACKCFERecGen = 0;
               n243SobreEEACKCFERecGen = false;
               A244SobreEEACKSobre = "";
               n244SobreEEACKSobre = false;
               A245SobreEEACKCFE = "";
               n245SobreEEACKCFE = false;
               // The origin mail comes from cursor 0 and the destination mail from
               // getempresaexternaemail. The emitter RUT comes from the first row, and the
               // receptor RUT is FERECDocRecep parsed with NumberUtil.Val and cast to long.
               A306SobreEECorreoOrigen = AV39EmpresaCorreo;
               n306SobreEECorreoOrigen = false;
               A248SobreEECorreoDestinatario = AV28FECorreoReceptor;
               n248SobreEECorreoDestinatario = false;
               A304SobreEERUTEmisor = AV15FEEMIRUCEmisor;
               n304SobreEERUTEmisor = false;
               A303SobreEERUTReceptor = (long)(NumberUtil.Val( AV25FERecDocRecep, "."));
               n303SobreEERUTReceptor = false;
               // The date text and the RUT text come from helper procedures through out
               // parameters. The previous value of GXt_char1 is replaced by the call.
               new prcconvertirfechadateastringnum(context ).execute( A237SobreEEFecha, out  AV32FechaStr) ;
               GXt_char1 = A308SobreeEENomArch;
               new numerica12string(context ).execute( A304SobreEERUTEmisor, out  GXt_char1) ;
               // The file name is 'Sob_' + RUT text + '_' + date text + '_' + envelope id, each
               // part trimmed. With id 57, for example, the name ends in '_57'.
               A308SobreeEENomArch = "Sob_" + StringUtil.Trim( GXt_char1) + "_" + StringUtil.Trim( AV32FechaStr) + "_" + StringUtil.Trim( StringUtil.Str( A236SobreEEId, 10, 0));
               n308SobreeEENomArch = false;
               System.Console.WriteLine( "actualiza sobre")  ;
               /* Using cursor P001S15 */
               pr_default.execute(7, new Object[] {n309SobreEEIdEmisor, A309SobreEEIdEmisor, n238SobreEEFechaHora, A238SobreEEFechaHora, n237SobreEEFecha, A237SobreEEFecha, n196SobreEEXMLGenerado, A196SobreEEXMLGenerado, n239SobreEEIdReceptor, A239SobreEEIdReceptor, n240SobreEEEnviado, A240SobreEEEnviado, n305SobreEECantCFE, A305SobreEECantCFE, n241SobreEEEstado, A241SobreEEEstado, n242SobreEEACKSobreRecGen, A242SobreEEACKSobreRecGen, n243SobreEEACKCFERecGen, A243SobreEEACKCFERecGen, n244SobreEEACKSobre, A244SobreEEACKSobre, n245SobreEEACKCFE, A245SobreEEACKCFE, n306SobreEECorreoOrigen, A306SobreEECorreoOrigen, n248SobreEECorreoDestinatario, A248SobreEECorreoDestinatario, n304SobreEERUTEmisor, A304SobreEERUTEmisor, n303SobreEERUTReceptor, A303SobreEERUTReceptor, n308SobreeEENomArch, A308SobreeEENomArch, A1EmpresaId, n236SobreEEId, A236SobreEEId});
               pr_default.close(7);
               dsDefault.SmartCacheProvider.SetUpdated("SobreEE") ;
               if (true) break;
            }
            pr_default.close(6);
         }
         else
         {
            // On error nothing is written to SobreEE. The printed message comes either from the
            // rejection branch or from the key-info call in S11127.
            System.Console.WriteLine( "Error : " + AV29errorMsg)  ;
         }
         // cleanup commits everything done above, including the SobreEE insert from S11127 and the
         // FEFactura update.
         cleanup();
      }

      /// <summary>
      /// Builds the envelope header in a new AV14 object, resolves certificate key info and
      /// reserves the envelope. It reads AV15FEEMIRUCEmisor, AV25FERecDocRecep, AV33fechaFirma,
      /// AV36CertificadoThumbPrint and AV38FEXMLFirmadoSinSobre, so executePrivate must set them
      /// first. It writes AV9cantidadFacturas, AV21XMLKeyInfo, AV29errorMsg and AV30error, plus
      /// AV24SobreEEId and A236SobreEEId on success.
      /// </summary>
      protected void S11127( )
      {
         /* 'CARGARSOBREEE' Routine */
         AV14cfe_dgi_gub_uyEnvioCFE = new Sdtcfe_dgi_gub_uyEnvioCFEEEVacio(context);
         // GXt_char1 is a shared scratch string for out-string calls and is cleared before each
         // call.
         GXt_char1 = "";
         new numerica12string(context ).execute( AV15FEEMIRUCEmisor, out  GXt_char1) ;
         AV14cfe_dgi_gub_uyEnvioCFE.gxTpr_Caratula.gxTpr_Rucemisor = GXt_char1;
         GXt_char1 = "";
         // The envelope version and the header version come from the SOBRE_VERSION and
         // SOBRE_CARATULA_VERSION parameters.
         new prcgetparm(context ).execute( "SOBRE_VERSION", out  GXt_char1) ;
         AV14cfe_dgi_gub_uyEnvioCFE.gxTpr_Version = GXt_char1;
         GXt_char1 = "";
         new prcgetparm(context ).execute( "SOBRE_CARATULA_VERSION", out  GXt_char1) ;
         AV14cfe_dgi_gub_uyEnvioCFE.gxTpr_Caratula.gxTpr_Version = GXt_char1;
         AV14cfe_dgi_gub_uyEnvioCFE.gxTpr_Caratula.gxTpr_Rutreceptor = AV25FERecDocRecep;
         // The header date is the signature date with its time cleared, turned into text by
         // prcfechahoraastring.
         AV23FechaHoraActual = DateTimeUtil.ResetTime( AV33fechaFirma ) ;
         GXt_char1 = "";
         new prcfechahoraastring(context ).execute( AV23FechaHoraActual, out  GXt_char1) ;
         AV14cfe_dgi_gub_uyEnvioCFE.gxTpr_Caratula.gxTpr_Fecha = StringUtil.Trim( GXt_char1);
         // Restarting the count at 0 here is what makes the first accepted row number 1 in
         // executePrivate.
         AV9cantidadFacturas = 0;
         new prcdebugfile(context ).execute( AV48Pgmname, "GET KEY INFO") ;
         // Key info comes from the certificate thumbprint when one is set, and otherwise is
         // extracted from the invoice XML. Both calls report failure through AV29errorMsg and
         // AV30error.
         if ( ! String.IsNullOrEmpty(StringUtil.RTrim( AV36CertificadoThumbPrint)) )
         {
            new prcdebugfile(context ).execute( AV48Pgmname, "getKeyInfoCertTP") ;
            new getkeyinfocerttp(context ).execute( AV36CertificadoThumbPrint, out  AV21XMLKeyInfo, out  AV29errorMsg, out  AV30error) ;
         }
         else
         {
            new getkeyinfofromcfe(context ).execute( AV38FEXMLFirmadoSinSobre, out  AV21XMLKeyInfo, out  AV29errorMsg, out  AV30error) ;
         }
         // The certificate is copied into the header before the error check, so it is also copied
         // when the lookup reported an error.
         AV14cfe_dgi_gub_uyEnvioCFE.gxTpr_Caratula.gxTpr_X509certificate = AV21XMLKeyInfo.gxTpr_X509certificate;
         if ( ! AV30error )
         {
            // On success a new id comes from getsobreeeid. Cursor 8 inserts a SobreEE row holding
            // only EmpresaId and SobreEEId, which cursor 6 later locks and fills.
            A1EmpresaId = AV8EmpresaId;
            new getsobreeeid(context ).execute(  AV8EmpresaId, out  AV24SobreEEId) ;
            A236SobreEEId = AV24SobreEEId;
            n236SobreEEId = false;
            /* Using cursor P001S17 */
            pr_default.execute(8, new Object[] {A1EmpresaId, n236SobreEEId, A236SobreEEId});
            pr_default.close(8);
            dsDefault.SmartCacheProvider.SetUpdated("SobreEE") ;
            // A status of 1 from the insert cursor sets Gx_err to 1 with the GXM_noupdate message,
            // and any other status clears both. AV30error is not changed, so executePrivate
            // continues either way.
            if ( pr_default.getStatus(8) == 1 )
            {
               context.Gx_err = 1;
               Gx_emsg = context.GetMessage( "GXM_noupdate", "");
            }
            else
            {
               context.Gx_err = 0;
               Gx_emsg = "";
            }
            System.Console.WriteLine( "NO ERROR")  ;
         }
         else
         {
            System.Console.WriteLine( "ERROR")  ;
            System.Console.WriteLine( AV29errorMsg)  ;
         }
      }

      /// <summary>
      /// Commits all data stores under this program's name and closes the connections only when
      /// this instance owns its context (IsMain). It then ends the procedure through
      /// exitApplication.
      /// </summary>
      public void cleanup( )
      {
         context.CommitDataStores( "prcGenerarSobreEE");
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
      /// Creates the one-element arrays that the cursor provider fills for each fetched row and
      /// registers them per cursor index. They are listed in the same order getResults writes them;
      /// update and insert cursors get empty lists. Changing a query's columns requires matching
      /// changes here, in getResults and in the copy lines of executePrivate.
      /// </summary>
      public override void initialize( )
      {
         AV37Parametros = "";
         AV16ContenidoSobre = "";
         AV25FERecDocRecep = "";
         scmdbuf = "";
         P001S2_A1EmpresaId = new long[1] ;
         P001S2_A174EmpresaCorreo = new string[] {""} ;
         A174EmpresaCorreo = "";
         AV39EmpresaCorreo = "";
         P001S3_A232FEEstadoEntreEmpresas = new string[] {""} ;
         P001S3_n232FEEstadoEntreEmpresas = new bool[] {false} ;
         P001S3_A103FECabEstadoFactura = new string[] {""} ;
         P001S3_n103FECabEstadoFactura = new bool[] {false} ;
         P001S3_A3FECabId = new long[1] ;
         P001S3_A2FEFechaAlta = new DateTime[] {DateTime.MinValue} ;
         P001S3_A1EmpresaId = new long[1] ;
         P001S3_A27FERECDocRecep = new string[] {""} ;
         P001S3_n27FERECDocRecep = new bool[] {false} ;
         P001S3_A14FEEMIRUCEmisor = new long[1] ;
         P001S3_n14FEEMIRUCEmisor = new bool[] {false} ;
         P001S3_A102FECabTmstFirma = new DateTime[] {DateTime.MinValue} ;
         P001S3_n102FECabTmstFirma = new bool[] {false} ;
         P001S3_A512FECertificadoThumbPrint = new string[] {""} ;
         P001S3_n512FECertificadoThumbPrint = new bool[] {false} ;
         P001S3_A179FEAdenda = new string[] {""} ;
         P001S3_n179FEAdenda = new bool[] {false} ;
         P001S3_A236SobreEEId = new long[1] ;
         P001S3_n236SobreEEId = new bool[] {false} ;
         P001S3_A341FENroOrdIdEE = new short[1] ;
         P001S3_n341FENroOrdIdEE = new bool[] {false} ;
         A232FEEstadoEntreEmpresas = "";
         A103FECabEstadoFactura = "";
         A2FEFechaAlta = DateTime.MinValue;
         A27FERECDocRecep = "";
         A102FECabTmstFirma = DateTime.MinValue;
         A512FECertificadoThumbPrint = "";
         A179FEAdenda = "";
         AV42ENVIAEESIEMPRE = "";
         AV38FEXMLFirmadoSinSobre = "";
         AV28FECorreoReceptor = "";
         AV33fechaFirma = DateTime.MinValue;
         AV36CertificadoThumbPrint = "";
         AV35FEXMLFirmadoSinSobreAdenda = "";
         AV29errorMsg = "";
         P001S13_A236SobreEEId = new long[1] ;
         P001S13_n236SobreEEId = new bool[] {false} ;
         P001S13_A1EmpresaId = new long[1] ;
         P001S13_A309SobreEEIdEmisor = new long[1] ;
         P001S13_n309SobreEEIdEmisor = new bool[] {false} ;
         P001S13_A238SobreEEFechaHora = new DateTime[] {DateTime.MinValue} ;
         P001S13_n238SobreEEFechaHora = new bool[] {false} ;
         P001S13_A237SobreEEFecha = new DateTime[] {DateTime.MinValue} ;
         P001S13_n237SobreEEFecha = new bool[] {false} ;
         P001S13_A196SobreEEXMLGenerado = new string[] {""} ;
         P001S13_n196SobreEEXMLGenerado = new bool[] {false} ;
         P001S13_A239SobreEEIdReceptor = new long[1] ;
         P001S13_n239SobreEEIdReceptor = new bool[] {false} ;
         P001S13_A240SobreEEEnviado = new short[1] ;
         P001S13_n240SobreEEEnviado = new bool[] {false} ;
         P001S13_A305SobreEECantCFE = new short[1] ;
         P001S13_n305SobreEECantCFE = new bool[] {false} ;
         P001S13_A241SobreEEEstado = new string[] {""} ;
         P001S13_n241SobreEEEstado = new bool[] {false} ;
         P001S13_A242SobreEEACKSobreRecGen = new short[1] ;
         P001S13_n242SobreEEACKSobreRecGen = new bool[] {false} ;
         P001S13_A243SobreEEACKCFERecGen = new short[1] ;
         P001S13_n243SobreEEACKCFERecGen = new bool[] {false} ;
         P001S13_A244SobreEEACKSobre = new string[] {""} ;
         P001S13_n244SobreEEACKSobre = new bool[] {false} ;
         P001S13_A245SobreEEACKCFE = new string[] {""} ;
         P001S13_n245SobreEEACKCFE = new bool[] {false} ;
         P001S13_A306SobreEECorreoOrigen = new string[] {""} ;
         P001S13_n306SobreEECorreoOrigen = new bool[] {false} ;
         P001S13_A248SobreEECorreoDestinatario = new string[] {""} ;
         P001S13_n248SobreEECorreoDestinatario = new bool[] {false} ;
         P001S13_A304SobreEERUTEmisor = new long[1] ;
         P001S13_n304SobreEERUTEmisor = new bool[] {false} ;
         P001S13_A303SobreEERUTReceptor = new long[1] ;
         P001S13_n303SobreEERUTReceptor = new bool[] {false} ;
         P001S13_A308SobreeEENomArch = new string[] {""} ;
         P001S13_n308SobreeEENomArch = new bool[] {false} ;
         A238SobreEEFechaHora = DateTime.MinValue;
         A237SobreEEFecha = DateTime.MinValue;
         A196SobreEEXMLGenerado = "";
         A241SobreEEEstado = "";
         A244SobreEEACKSobre = "";
         A245SobreEEACKCFE = "";
         A306SobreEECorreoOrigen = "";
         A248SobreEECorreoDestinatario = "";
         A308SobreeEENomArch = "";
         // A blank envelope object exists from the start, so the splice step has an object to
         // serialize even when S11127 did not run.
         AV14cfe_dgi_gub_uyEnvioCFE = new Sdtcfe_dgi_gub_uyEnvioCFEEEVacio(context);
         AV26sobreXML = "";
         AV32FechaStr = "";
         AV23FechaHoraActual = DateTime.MinValue;
         GXt_char1 = "";
         AV48Pgmname = "";
         // Holds the key info returned by the lookup in S11127; only its X509 certificate is
         // copied into the header.
         AV21XMLKeyInfo = new SdtXMLKeyInfo(context);
         Gx_emsg = "";
         pr_default = new DataStoreProvider(context, new prcgenerarsobreee__default(),
            new Object[][] {
                new Object[] {
               P001S2_A1EmpresaId, P001S2_A174EmpresaCorreo
               }
               , new Object[] {
               P001S3_A232FEEstadoEntreEmpresas, P001S3_n232FEEstadoEntreEmpresas, P001S3_A103FECabEstadoFactura, P001S3_n103FECabEstadoFactura, P001S3_A3FECabId, P001S3_A2FEFechaAlta, P001S3_A1EmpresaId, P001S3_A27FERECDocRecep, P001S3_n27FERECDocRecep, P001S3_A14FEEMIRUCEmisor,
               P001S3_n14FEEMIRUCEmisor, P001S3_A102FECabTmstFirma, P001S3_n102FECabTmstFirma, P001S3_A512FECertificadoThumbPrint, P001S3_n512FECertificadoThumbPrint, P001S3_A179FEAdenda, P001S3_n179FEAdenda, P001S3_A236SobreEEId, P001S3_n236SobreEEId, P001S3_A341FENroOrdIdEE,
               P001S3_n341FENroOrdIdEE
               }
               , new Object[] {
               }
               , new Object[] {
               }
               , new Object[] {
               }
               , new Object[] {
               }
               , new Object[] {
               P001S13_A236SobreEEId, P001S13_A1EmpresaId, P001S13_A309SobreEEIdEmisor, P001S13_n309SobreEEIdEmisor, P001S13_A238SobreEEFechaHora, P001S13_n238SobreEEFechaHora, P001S13_A237SobreEEFecha, P001S13_n237SobreEEFecha, P001S13_A196SobreEEXMLGenerado, P001S13_n196SobreEEXMLGenerado,
               P001S13_A239SobreEEIdReceptor, P001S13_n239SobreEEIdReceptor, P001S13_A240SobreEEEnviado, P001S13_n240SobreEEEnviado, P001S13_A305SobreEECantCFE, P001S13_n305SobreEECantCFE, P001S13_A241SobreEEEstado, P001S13_n241SobreEEEstado, P001S13_A242SobreEEACKSobreRecGen, P001S13_n242SobreEEACKSobreRecGen,
               P001S13_A243SobreEEACKCFERecGen, P001S13_n243SobreEEACKCFERecGen, P001S13_A244SobreEEACKSobre, P001S13_n244SobreEEACKSobre, P001S13_A245SobreEEACKCFE, P001S13_n245SobreEEACKCFE, P001S13_A306SobreEECorreoOrigen, P001S13_n306SobreEECorreoOrigen, P001S13_A248SobreEECorreoDestinatario, P001S13_n248SobreEECorreoDestinatario,
               P001S13_A304SobreEERUTEmisor, P001S13_n304SobreEERUTEmisor, P001S13_A303SobreEERUTReceptor, P001S13_n303SobreEERUTReceptor, P001S13_A308SobreeEENomArch, P001S13_n308SobreeEENomArch
               }
               , new Object[] {
               }
               , new Object[] {
               }
            }
         );
         // AV48Pgmname is the name passed to prcdebugfile in S11127.
         AV48Pgmname = "prcGenerarSobreEE";
         /* GeneXus formulas. */
         AV48Pgmname = "prcGenerarSobreEE";
         context.Gx_err = 0;
      }

      private short A341FENroOrdIdEE ;
      /// <summary>
      /// Number of XML blocks appended to the envelope. It is reset to 0 in S11127 and copied into
      /// each row's order number, into Cantcfe and into SobreEECantCFE.
      /// </summary>
      private short AV9cantidadFacturas ;
      private short A240SobreEEEnviado ;
      private short A305SobreEECantCFE ;
      private short A242SobreEEACKSobreRecGen ;
      private short A243SobreEEACKCFERecGen ;
      private int GX_INS40 ;
      private long AV8EmpresaId ;
      private long AV11FECabId ;
      /// <summary>
      /// Envelope id reserved by getsobreeeid and returned to the caller. It stays 0 when none was
      /// reserved and is set back to 0 after a rejection.
      /// </summary>
      private long AV24SobreEEId ;
      private long A1EmpresaId ;
      private long A3FECabId ;
      private long A14FEEMIRUCEmisor ;
      private long A236SobreEEId ;
      private long AV15FEEMIRUCEmisor ;
      private long A309SobreEEIdEmisor ;
      private long A239SobreEEIdReceptor ;
      private long A304SobreEERUTEmisor ;
      private long A303SobreEERUTReceptor ;
      /// <summary>
      /// Length of the trimmed serialized envelope, and the splice point 25 characters before its
      /// end.
      /// </summary>
      private long AV17largoTot ;
      private long AV18largo ;
      private string scmdbuf ;
      private string A232FEEstadoEntreEmpresas ;
      private string A103FECabEstadoFactura ;
      private string A241SobreEEEstado ;
      /// <summary>
      /// Scratch string that receives out parameters from the helper procedures.
      /// </summary>
      private string GXt_char1 ;
      private string AV48Pgmname ;
      private string Gx_emsg ;
      private DateTime A102FECabTmstFirma ;
      private DateTime A238SobreEEFechaHora ;
      private DateTime AV23FechaHoraActual ;
      private DateTime AV10FEFechaAlta ;
      private DateTime A2FEFechaAlta ;
      private DateTime AV33fechaFirma ;
      private DateTime A237SobreEEFecha ;
      /// <summary>
      /// True until the first accepted row has set up the envelope header and reserved the id.
      /// </summary>
      private bool AV13primerFactura ;
      /// <summary>
      /// Each n field is the null indicator paired with the A field of the same column. The update
      /// cursors receive it just before the value, and false means the value is written as it
      /// stands.
      /// </summary>
      private bool n232FEEstadoEntreEmpresas ;
      private bool n103FECabEstadoFactura ;
      private bool n27FERECDocRecep ;
      private bool n14FEEMIRUCEmisor ;
      private bool n102FECabTmstFirma ;
      private bool n512FECertificadoThumbPrint ;
      private bool n179FEAdenda ;
      private bool n236SobreEEId ;
      private bool n341FENroOrdIdEE ;
      private bool returnInSub ;
      /// <summary>
      /// Set by the rejection branch or by the key-info call in S11127. When true, no SobreEE data
      /// is written and AV29errorMsg is printed.
      /// </summary>
      private bool AV30error ;
      private bool n309SobreEEIdEmisor ;
      private bool n238SobreEEFechaHora ;
      private bool n237SobreEEFecha ;
      private bool n196SobreEEXMLGenerado ;
      private bool n239SobreEEIdReceptor ;
      private bool n240SobreEEEnviado ;
      private bool n305SobreEECantCFE ;
      private bool n241SobreEEEstado ;
      private bool n242SobreEEACKSobreRecGen ;
      private bool n243SobreEEACKCFERecGen ;
      private bool n244SobreEEACKSobre ;
      private bool n245SobreEEACKCFE ;
      private bool n306SobreEECorreoOrigen ;
      private bool n248SobreEECorreoDestinatario ;
      private bool n304SobreEERUTEmisor ;
      private bool n303SobreEERUTReceptor ;
      private bool n308SobreeEENomArch ;
      /// <summary>
      /// The concatenated CFE_Adenda blocks that the splice step inserts into the serialized
      /// envelope.
      /// </summary>
      private string AV16ContenidoSobre ;
      private string AV38FEXMLFirmadoSinSobre ;
      private string AV35FEXMLFirmadoSinSobreAdenda ;
      private string A196SobreEEXMLGenerado ;
      private string A244SobreEEACKSobre ;
      private string A245SobreEEACKCFE ;
      private string AV26sobreXML ;
      private string AV37Parametros ;
      private string AV25FERecDocRecep ;
      private string A174EmpresaCorreo ;
      private string AV39EmpresaCorreo ;
      private string A27FERECDocRecep ;
      private string A512FECertificadoThumbPrint ;
      private string A179FEAdenda ;
      private string AV42ENVIAEESIEMPRE ;
      private string AV28FECorreoReceptor ;
      private string AV36CertificadoThumbPrint ;
      private string AV29errorMsg ;
      private string A306SobreEECorreoOrigen ;
      private string A248SobreEECorreoDestinatario ;
      private string A308SobreeEENomArch ;
      private string AV32FechaStr ;
      private IGxDataStore dsCouldAPP ;
      private IGxDataStore dsDefault ;
      /// <summary>
      /// Cursor provider created in initialize. Its indices 0 to 8 match the order returned by
      /// prcgenerarsobreee__default.getCursors.
      /// </summary>
      private IDataStoreProvider pr_default ;
      /// <summary>
      /// One-element result buffers filled by getResults for each fetched row; executePrivate
      /// copies element 0 into the matching A and n fields.
      /// </summary>
      private long[] P001S2_A1EmpresaId ;
      private string[] P001S2_A174EmpresaCorreo ;
      private string[] P001S3_A232FEEstadoEntreEmpresas ;
      private bool[] P001S3_n232FEEstadoEntreEmpresas ;
      private string[] P001S3_A103FECabEstadoFactura ;
      private bool[] P001S3_n103FECabEstadoFactura ;
      private long[] P001S3_A3FECabId ;
      private DateTime[] P001S3_A2FEFechaAlta ;
      private long[] P001S3_A1EmpresaId ;
      private string[] P001S3_A27FERECDocRecep ;
      private bool[] P001S3_n27FERECDocRecep ;
      private long[] P001S3_A14FEEMIRUCEmisor ;
      private bool[] P001S3_n14FEEMIRUCEmisor ;
      private DateTime[] P001S3_A102FECabTmstFirma ;
      private bool[] P001S3_n102FECabTmstFirma ;
      private string[] P001S3_A512FECertificadoThumbPrint ;
      private bool[] P001S3_n512FECertificadoThumbPrint ;
      private string[] P001S3_A179FEAdenda ;
      private bool[] P001S3_n179FEAdenda ;
      private long[] P001S3_A236SobreEEId ;
      private bool[] P001S3_n236SobreEEId ;
      private short[] P001S3_A341FENroOrdIdEE ;
      private bool[] P001S3_n341FENroOrdIdEE ;
      private long[] P001S13_A236SobreEEId ;
      private bool[] P001S13_n236SobreEEId ;
      private long[] P001S13_A1EmpresaId ;
      private long[] P001S13_A309SobreEEIdEmisor ;
      private bool[] P001S13_n309SobreEEIdEmisor ;
      private DateTime[] P001S13_A238SobreEEFechaHora ;
      private bool[] P001S13_n238SobreEEFechaHora ;
      private DateTime[] P001S13_A237SobreEEFecha ;
      private bool[] P001S13_n237SobreEEFecha ;
      private string[] P001S13_A196SobreEEXMLGenerado ;
      private bool[] P001S13_n196SobreEEXMLGenerado ;
      private long[] P001S13_A239SobreEEIdReceptor ;
      private bool[] P001S13_n239SobreEEIdReceptor ;
      private short[] P001S13_A240SobreEEEnviado ;
      private bool[] P001S13_n240SobreEEEnviado ;
      private short[] P001S13_A305SobreEECantCFE ;
      private bool[] P001S13_n305SobreEECantCFE ;
      private string[] P001S13_A241SobreEEEstado ;
      private bool[] P001S13_n241SobreEEEstado ;
      private short[] P001S13_A242SobreEEACKSobreRecGen ;
      private bool[] P001S13_n242SobreEEACKSobreRecGen ;
      private short[] P001S13_A243SobreEEACKCFERecGen ;
      private bool[] P001S13_n243SobreEEACKCFERecGen ;
      private string[] P001S13_A244SobreEEACKSobre ;
      private bool[] P001S13_n244SobreEEACKSobre ;
      private string[] P001S13_A245SobreEEACKCFE ;
      private bool[] P001S13_n245SobreEEACKCFE ;
      private string[] P001S13_A306SobreEECorreoOrigen ;
      private bool[] P001S13_n306SobreEECorreoOrigen ;
      private string[] P001S13_A248SobreEECorreoDestinatario ;
      private bool[] P001S13_n248SobreEECorreoDestinatario ;
      private long[] P001S13_A304SobreEERUTEmisor ;
      private bool[] P001S13_n304SobreEERUTEmisor ;
      private long[] P001S13_A303SobreEERUTReceptor ;
      private bool[] P001S13_n303SobreEERUTReceptor ;
      private string[] P001S13_A308SobreeEENomArch ;
      private bool[] P001S13_n308SobreeEENomArch ;
      /// <summary>
      /// Envelope object whose header S11127 fills and whose serialized XML receives the invoice
      /// content.
      /// </summary>
      private Sdtcfe_dgi_gub_uyEnvioCFEEEVacio AV14cfe_dgi_gub_uyEnvioCFE ;
      private SdtXMLKeyInfo AV21XMLKeyInfo ;
      private long aP3_SobreEEId ;
   }

   /// <summary>
   /// Supplies the SQL and parameter definitions for the nine cursors used through pr_default, and
   /// copies fetched columns into the buffers that initialize registers.
   /// </summary>
   public class prcgenerarsobreee__default : DataStoreHelperBase, IDataStoreHelper
   {
      /// <summary>
      /// Returns the cursors in index order: 0, 1 and 6 fetch rows, 2 to 5 and 7 are updates, and 8
      /// is an insert. pr_default.execute(n) refers to these positions, so the order must not
      /// change.
      /// </summary>
      public ICursor[] getCursors( )
      {
         cursorDefinitions();
         return new Cursor[] {
          new ForEachCursor(def[0])
         ,new ForEachCursor(def[1])
         ,new UpdateCursor(def[2])
         ,new UpdateCursor(def[3])
         ,new UpdateCursor(def[4])
         ,new UpdateCursor(def[5])
         ,new ForEachCursor(def[6])
         ,new UpdateCursor(def[7])
         ,new UpdateCursor(def[8])
       };
     }

     /// <summary>
     /// Static, so the definitions are built on first use and then shared by every instance.
     /// </summary>
     private static CursorDef[] def;
     private void cursorDefinitions( )
     {
       if ( def == null )
       {
          Object[] prmP001S2;
          // Each ParDef gives a name, type, length and decimals. Parameters marked Nullable
          // receive a null flag just before their value in the argument arrays passed to
          // pr_default.execute.
          prmP001S2 = new Object[] {
          new ParDef("AV8EmpresaId",GXType.Int64,18,0)
          };
          Object[] prmP001S3;
          prmP001S3 = new Object[] {
          new ParDef("AV8EmpresaId",GXType.Int64,18,0) ,
          new ParDef("AV10FEFechaAlta",GXType.Date,8,0) ,
          new ParDef("AV11FECabId",GXType.Int64,15,0)
          };
          Object[] prmP001S5;
          prmP001S5 = new Object[] {
          new ParDef("A232FEEstadoEntreEmpresas",GXType.VarChar,2,0){Nullable=true} ,
          new ParDef("A236SobreEEId",GXType.Int64,10,0){Nullable=true} ,
          new ParDef("A341FENroOrdIdEE",GXType.Int16,4,0){Nullable=true} ,
          new ParDef("A1EmpresaId",GXType.Int64,18,0) ,
          new ParDef("A2FEFechaAlta",GXType.Date,8,0) ,
          new ParDef("A3FECabId",GXType.Int64,15,0)
          };
          Object[] prmP001S7;
          prmP001S7 = new Object[] {
          new ParDef("A232FEEstadoEntreEmpresas",GXType.VarChar,2,0){Nullable=true} ,
          new ParDef("A236SobreEEId",GXType.Int64,10,0){Nullable=true} ,
          new ParDef("A341FENroOrdIdEE",GXType.Int16,4,0){Nullable=true} ,
          new ParDef("A1EmpresaId",GXType.Int64,18,0) ,
          new ParDef("A2FEFechaAlta",GXType.Date,8,0) ,
          new ParDef("A3FECabId",GXType.Int64,15,0)
          };
          Object[] prmP001S9;
          prmP001S9 = new Object[] {
          new ParDef("A232FEEstadoEntreEmpresas",GXType.VarChar,2,0){Nullable=true} ,
          new ParDef("A236SobreEEId",GXType.Int64,10,0){Nullable=true} ,
          new ParDef("A341FENroOrdIdEE",GXType.Int16,4,0){Nullable=true} ,
          new ParDef("A1EmpresaId",GXType.Int64,18,0) ,
          new ParDef("A2FEFechaAlta",GXType.Date,8,0) ,
          new ParDef("A3FECabId",GXType.Int64,15,0)
          };
          Object[] prmP001S11;
          prmP001S11 = new Object[] {
          new ParDef("A232FEEstadoEntreEmpresas",GXType.VarChar,2,0){Nullable=true} ,
          new ParDef("A236SobreEEId",GXType.Int64,10,0){Nullable=true} ,
          new ParDef("A341FENroOrdIdEE",GXType.Int16,4,0){Nullable=true} ,
          new ParDef("A1EmpresaId",GXType.Int64,18,0) ,
          new ParDef("A2FEFechaAlta",GXType.Date,8,0) ,
          new ParDef("A3FECabId",GXType.Int64,15,0)
          };
          Object[] prmP001S13;
          prmP001S13 = new Object[] {
          new ParDef("AV8EmpresaId",GXType.Int64,18,0) ,
          new ParDef("AV24SobreEEId",GXType.Int64,10,0)
          };
          Object[] prmP001S15;
          prmP001S15 = new Object[] {
          new ParDef("A309SobreEEIdEmisor",GXType.Int64,10,0){Nullable=true} ,
          new ParDef("A238SobreEEFechaHora",GXType.DateTime,8,5){Nullable=true} ,
          new ParDef("A237SobreEEFecha",GXType.Date,8,0){Nullable=true} ,
          new ParDef("A196SobreEEXMLGenerado",GXType.VarChar,2000,0){Nullable=true} ,
          new ParDef("A239SobreEEIdReceptor",GXType.Int64,10,0){Nullable=true} ,
          new ParDef("A240SobreEEEnviado",GXType.Int16,4,0){Nullable=true} ,
          new ParDef("A305SobreEECantCFE",GXType.Int16,4,0){Nullable=true} ,
          new ParDef("A241SobreEEEstado",GXType.VarChar,10,0){Nullable=true} ,
          new ParDef("A242SobreEEACKSobreRecGen",GXType.Int16,4,0){Nullable=true} ,
          new ParDef("A243SobreEEACKCFERecGen",GXType.Int16,4,0){Nullable=true} ,
          new ParDef("A244SobreEEACKSobre",GXType.VarChar,1000,0){Nullable=true} ,
          new ParDef("A245SobreEEACKCFE",GXType.VarChar,1000,0){Nullable=true} ,
          new ParDef("A306SobreEECorreoOrigen",GXType.VarChar,120,0){Nullable=true} ,
          new ParDef("A248SobreEECorreoDestinatario",GXType.VarChar,120,0){Nullable=true} ,
          new ParDef("A304SobreEERUTEmisor",GXType.Int64,12,0){Nullable=true} ,
          new ParDef("A303SobreEERUTReceptor",GXType.Int64,12,0){Nullable=true} ,
          new ParDef("A308SobreeEENomArch",GXType.VarChar,120,0){Nullable=true} ,
          new ParDef("A1EmpresaId",GXType.Int64,18,0) ,
          new ParDef("A236SobreEEId",GXType.Int64,10,0){Nullable=true}
          };
          Object[] prmP001S17;
          prmP001S17 = new Object[] {
          new ParDef("A1EmpresaId",GXType.Int64,18,0) ,
          new ParDef("A236SobreEEId",GXType.Int64,10,0){Nullable=true}
          };
          // Cursor 1 starts at the position (FEFechaAlta, FECabId), with the comparison spelled
          // out with AND/OR. NOWAIT makes a row-lock conflict fail at once instead of waiting.
          // Cursors 2 to 5 share one UPDATE statement, and cursor 8 inserts only the two key
          // columns.
          def= new CursorDef[] {
              new CursorDef("P001S2", "DECLARE GENEXUS_CURSOR_P001S2 CURSOR FOR  SELECT EmpresaId, EmpresaCorreo FROM Empresa WHERE EmpresaId = :AV8EmpresaId ",true, GxErrorMask.GX_NOMASK, false, this,prmP001S2,1, GxCacheFrequency.OFF ,true,false )
             ,new CursorDef("P001S3", "DECLARE GENEXUS_CURSOR_P001S3 CURSOR FOR  SELECT FEEstadoEntreEmpresas, FECabEstadoFactura, FECabId, FEFechaAlta, EmpresaId, FERECDocRecep, FEEMIRUCEmisor, FECabTmstFirma, FECertificadoThumbPrint, FEAdenda, SobreEEId, FENroOrdIdEE FROM FEFactura WHERE EmpresaId = :AV8EmpresaId and ( EmpresaId = :AV8EmpresaId and FEFechaAlta >= :AV10FEFechaAlta and ( FEFechaAlta > :AV10FEFechaAlta or FEFechaAlta = :AV10FEFechaAlta and FECabId >= :AV11FECabId) ) AND (FEFactura.FEEstadoEntreEmpresas <> 'PS' AND FEFactura.FEEstadoEntreEmpresas <> 'ER') ORDER BY EmpresaId, FEFechaAlta, FECabId, FERECDocRecep  FOR UPDATE OF FEFactura NOWAIT",true, GxErrorMask.GX_NOMASK, false, this,prmP001S3,1, GxCacheFrequency.OFF ,true,false )
             ,new CursorDef("P001S5", "UPDATE FEFactura SET FEEstadoEntreEmpresas=:A232FEEstadoEntreEmpresas, SobreEEId=:A236SobreEEId, FENroOrdIdEE=:A341FENroOrdIdEE  WHERE EmpresaId = :A1EmpresaId and FEFechaAlta = :A2FEFechaAlta and FECabId = :A3FECabId", GxErrorMask.GX_NOMASK,prmP001S5)
             ,new CursorDef("P001S7", "UPDATE FEFactura SET FEEstadoEntreEmpresas=:A232FEEstadoEntreEmpresas, SobreEEId=:A236SobreEEId, FENroOrdIdEE=:A341FENroOrdIdEE  WHERE EmpresaId = :A1EmpresaId and FEFechaAlta = :A2FEFechaAlta and FECabId = :A3FECabId", GxErrorMask.GX_NOMASK,prmP001S7)
             ,new CursorDef("P001S9", "UPDATE FEFactura SET FEEstadoEntreEmpresas=:A232FEEstadoEntreEmpresas, SobreEEId=:A236SobreEEId, FENroOrdIdEE=:A341FENroOrdIdEE  WHERE EmpresaId = :A1EmpresaId and FEFechaAlta = :A2FEFechaAlta and FECabId = :A3FECabId", GxErrorMask.GX_NOMASK,prmP001S9)
             ,new CursorDef("P001S11", "UPDATE FEFactura SET FEEstadoEntreEmpresas=:A232FEEstadoEntreEmpresas, SobreEEId=:A236SobreEEId, FENroOrdIdEE=:A341FENroOrdIdEE  WHERE EmpresaId = :A1EmpresaId and FEFechaAlta = :A2FEFechaAlta and FECabId = :A3FECabId", GxErrorMask.GX_NOMASK,prmP001S11)
             ,new CursorDef("P001S13", "DECLARE GENEXUS_CURSOR_P001S13 CURSOR FOR  SELECT SobreEEId, EmpresaId, SobreEEIdEmisor, SobreEEFechaHora, SobreEEFecha, SobreEEXMLGenerado, SobreEEIdReceptor, SobreEEEnviado, SobreEECantCFE, SobreEEEstado, SobreEEACKSobreRecGen, SobreEEACKCFERecGen, SobreEEACKSobre, SobreEEACKCFE, SobreEECorreoOrigen, SobreEECorreoDestinatario, SobreEERUTEmisor, SobreEERUTReceptor, SobreeEENomArch FROM SobreEE WHERE EmpresaId = :AV8EmpresaId and SobreEEId = :AV24SobreEEId ORDER BY EmpresaId, SobreEEId  FOR UPDATE OF SobreEE NOWAIT",true, GxErrorMask.GX_NOMASK, false, this,prmP001S13,1, GxCacheFrequency.OFF ,true,false )
             ,new CursorDef("P001S15", "UPDATE SobreEE SET SobreEEIdEmisor=:A309SobreEEIdEmisor, SobreEEFechaHora=:A238SobreEEFechaHora, SobreEEFecha=:A237SobreEEFecha, SobreEEXMLGenerado=:A196SobreEEXMLGenerado, SobreEEIdReceptor=:A239SobreEEIdReceptor, SobreEEEnviado=:A240SobreEEEnviado, SobreEECantCFE=:A305SobreEECantCFE, SobreEEEstado=:A241SobreEEEstado, SobreEEACKSobreRecGen=:A242SobreEEACKSobreRecGen, SobreEEACKCFERecGen=:A243SobreEEACKCFERecGen, SobreEEACKSobre=:A244SobreEEACKSobre, SobreEEACKCFE=:A245SobreEEACKCFE, SobreEECorreoOrigen=:A306SobreEECorreoOrigen, SobreEECorreoDestinatario=:A248SobreEECorreoDestinatario, SobreEERUTEmisor=:A304SobreEERUTEmisor, SobreEERUTReceptor=:A303SobreEERUTReceptor, SobreeEENomArch=:A308SobreeEENomArch  WHERE EmpresaId = :A1EmpresaId and SobreEEId = :A236SobreEEId", GxErrorMask.GX_NOMASK,prmP001S15)
             ,new CursorDef("P001S17", "INSERT INTO SobreEE(EmpresaId, SobreEEId) VALUES(:A1EmpresaId, :A236SobreEEId)", GxErrorMask.GX_NOMASK,prmP001S17)
          };
       }
    }

    /// <summary>
    /// Copies a fetched row into the buffers of cursor 0, 1 or 6. Column indices are 1-based and
    /// follow the SELECT order, and each nullable column is followed by its wasNull flag. String
    /// lengths such as 2, 120, 160 and 2000 are the read sizes.
    /// </summary>
    public void getResults( int cursor ,
                            IFieldGetter rslt ,
                            Object[] buf )
    {
       switch ( cursor )
       {
             case 0 :
                ((long[]) buf[0])[0] = rslt.getLong(1);
                ((string[]) buf[1])[0] = rslt.getString(2, 120);
                return;
             // FECabId, FEFechaAlta and EmpresaId get no null flag, matching their use as the key
             // of the updates that follow.
             case 1 :
                ((string[]) buf[0])[0] = rslt.getString(1, 2);
                ((bool[]) buf[1])[0] = rslt.wasNull(1);
                ((string[]) buf[2])[0] = rslt.getString(2, 2);
                ((bool[]) buf[3])[0] = rslt.wasNull(2);
                ((long[]) buf[4])[0] = rslt.getLong(3);
                ((DateTime[]) buf[5])[0] = rslt.getGXDate(4);
                ((long[]) buf[6])[0] = rslt.getLong(5);
                ((string[]) buf[7])[0] = rslt.getString(6, 120);
                ((bool[]) buf[8])[0] = rslt.wasNull(6);
                ((long[]) buf[9])[0] = rslt.getLong(7);
                ((bool[]) buf[10])[0] = rslt.wasNull(7);
                ((DateTime[]) buf[11])[0] = rslt.getGXDateTime(8);
                ((bool[]) buf[12])[0] = rslt.wasNull(8);
                ((string[]) buf[13])[0] = rslt.getString(9, 160);
                ((bool[]) buf[14])[0] = rslt.wasNull(9);
                ((string[]) buf[15])[0] = rslt.getString(10, 2000);
                ((bool[]) buf[16])[0] = rslt.wasNull(10);
                ((long[]) buf[17])[0] = rslt.getLong(11);
                ((bool[]) buf[18])[0] = rslt.wasNull(11);
                ((short[]) buf[19])[0] = rslt.getShort(12);
                ((bool[]) buf[20])[0] = rslt.wasNull(12);
                return;
             // Update and insert cursors return no rows, so nothing is copied for them.
             case 2 :
                return;
             case 3 :
                return;
             case 4 :
                return;
             case 5 :
                return;
             // Cursor 6 gives SobreEEId and EmpresaId no null flag, so P001S13_n236SobreEEId keeps
             // the false value set in initialize.
             case 6 :
                ((long[]) buf[0])[0] = rslt.getLong(1);
                ((long[]) buf[1])[0] = rslt.getLong(2);
                ((long[]) buf[2])[0] = rslt.getLong(3);
                ((bool[]) buf[3])[0] = rslt.wasNull(3);
                ((DateTime[]) buf[4])[0] = rslt.getGXDateTime(4);
                ((bool[]) buf[5])[0] = rslt.wasNull(4);
                ((DateTime[]) buf[6])[0] = rslt.getGXDate(5);
                ((bool[]) buf[7])[0] = rslt.wasNull(5);
                ((string[]) buf[8])[0] = rslt.getVarchar(6);
                ((bool[]) buf[9])[0] = rslt.wasNull(6);
                ((long[]) buf[10])[0] = rslt.getLong(7);
                ((bool[]) buf[11])[0] = rslt.wasNull(7);
                ((short[]) buf[12])[0] = rslt.getShort(8);
                ((bool[]) buf[13])[0] = rslt.wasNull(8);
                ((short[]) buf[14])[0] = rslt.getShort(9);
                ((bool[]) buf[15])[0] = rslt.wasNull(9);
                ((string[]) buf[16])[0] = rslt.getVarchar(10);
                ((bool[]) buf[17])[0] = rslt.wasNull(10);
                ((short[]) buf[18])[0] = rslt.getShort(11);
                ((bool[]) buf[19])[0] = rslt.wasNull(11);
                ((short[]) buf[20])[0] = rslt.getShort(12);
                ((bool[]) buf[21])[0] = rslt.wasNull(12);
                ((string[]) buf[22])[0] = rslt.getVarchar(13);
                ((bool[]) buf[23])[0] = rslt.wasNull(13);
                ((string[]) buf[24])[0] = rslt.getVarchar(14);
                ((bool[]) buf[25])[0] = rslt.wasNull(14);
                ((string[]) buf[26])[0] = rslt.getVarchar(15);
                ((bool[]) buf[27])[0] = rslt.wasNull(15);
                ((string[]) buf[28])[0] = rslt.getVarchar(16);
                ((bool[]) buf[29])[0] = rslt.wasNull(16);
                ((long[]) buf[30])[0] = rslt.getLong(17);
                ((bool[]) buf[31])[0] = rslt.wasNull(17);
                ((long[]) buf[32])[0] = rslt.getLong(18);
                ((bool[]) buf[33])[0] = rslt.wasNull(18);
                ((string[]) buf[34])[0] = rslt.getVarchar(19);
                ((bool[]) buf[35])[0] = rslt.wasNull(19);
                return;
             case 7 :
                return;
             case 8 :
                return;
       }
    }

 }

}
