/*
 * Turns a namespace prefix into the form that goes in front of a local name: a non-blank prefix
 * gets a colon appended, and a blank one gives an empty string, so callers can concatenate the
 * result with a local name whether or not a prefix exists. execute and executeUdp run the work
 * synchronously: they reset the output, call initialize and then executePrivate. executeSubmit
 * instead queues a fresh instance on the thread pool.
 */
using System;
using GeneXus.Application;
using GeneXus.Data.NTier;
using GeneXus.Procedure;
using GeneXus.XML;
using GeneXus.Utils;
using System.Threading;
using GeneXus.Programs;
using System.Xml.Serialization;
namespace GeneXus.Programs
{
   public class addprefix : GXProcedure
   {
      public addprefix( )
      {
         context = new GxContext( ) ;
         DataStoreUtil.LoadDataStores(context);
         IsMain = true;
         context.SetDefaultTheme("Classic");
      }

      /// <summary>
      /// Shares the caller's context and leaves IsMain false, so cleanup does not close that
      /// context's connections.
      /// </summary>
      public addprefix( IGxContext context )
      {
         this.context = context;
         IsMain = false;
      }

      public void release( )
      {
      }

      public void execute( string aP0_Prefix ,
                           out string aP1_outPrefix )
      {
         this.AV9Prefix = aP0_Prefix;
         this.AV10outPrefix = "" ;
         initialize();
         executePrivate();
         aP1_outPrefix=this.AV10outPrefix;
      }

      public string executeUdp( string aP0_Prefix )
      {
         this.AV9Prefix = aP0_Prefix;
         this.AV10outPrefix = "" ;
         initialize();
         executePrivate();
         aP1_outPrefix=this.AV10outPrefix;
         return AV10outPrefix ;
      }

      public void executeSubmit( string aP0_Prefix ,
                                 out string aP1_outPrefix )
      {
         addprefix objaddprefix;
         objaddprefix = new addprefix();
         objaddprefix.AV9Prefix = aP0_Prefix;
         objaddprefix.AV10outPrefix = "" ;
         objaddprefix.context.SetSubmitInitialConfig(context);
         objaddprefix.initialize();
         // The worker has its own context, seeded from this one by SetSubmitInitialConfig, and
         // runs executePrivate on a pool thread; this method returns without waiting for it.
         ThreadPool.QueueUserWorkItem( new WaitCallback(executePrivateCatch), objaddprefix);
         aP1_outPrefix=this.AV10outPrefix;
      }

      private void executePrivateCatch( Object stateInfo )
      {
         try
         {
            ((addprefix)stateInfo).executePrivate();
         }
         catch ( Exception e )
         {
            GXUtil.SaveToEventLog("Design", e);
            throw e;
         }
      }

      void executePrivate( )
      {
         // RTrim only affects the blank test, so a prefix of spaces counts as blank; a non-blank
         // prefix is appended untrimmed, so "ds" gives "ds:" and "ds " gives "ds :".
         if ( String.IsNullOrEmpty(StringUtil.RTrim( AV9Prefix)) )
         {
            AV10outPrefix = "";
         }
         else
         {
            AV10outPrefix = AV9Prefix+":";
         }
         cleanup();
      }

      public void cleanup( )
      {
         CloseOpenCursors();
         // Only an instance that created its own context closes the connections.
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
         context.Gx_err = 0;
      }

      private string AV9Prefix ;
      private string AV10outPrefix ;
      private string aP1_outPrefix ;
   }

}
