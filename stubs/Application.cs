// Stand-in for the GeneXus .NET runtime (GeneXus.Classes): the context and procedure
// members this project calls, nothing more. Not GeneXus's code.
using System;
using System.Collections.Generic;
using GeneXus.Data;

namespace GeneXus.Application
{
   public interface IGxContext
   {
      short Gx_err { get; set; }
      LocalUtil localUtil { get; }
      IDictionary<string, IGxDataStore> DataStores { get; }
      void SetDefaultTheme( string theme );
      void SetSubmitInitialConfig( IGxContext context );
      IGxDataStore GetDataStore( string name );
      void CommitDataStores( string name );
      void CloseConnections( );
      string GetPhysicalPath( );
      string GetMessage( string id, string defaultText );
   }

   public class GxContext : IGxContext
   {
      public short Gx_err { get; set; }
      public LocalUtil localUtil { get; } = new LocalUtil();
      public IDictionary<string, IGxDataStore> DataStores { get; } = new Dictionary<string, IGxDataStore>();

      // No themes in a command-line program.
      public void SetDefaultTheme( string theme ) { }

      // A submitted object loads its own data stores in its constructor.
      public void SetSubmitInitialConfig( IGxContext context ) { }

      public IGxDataStore GetDataStore( string name )
      {
         return DataStores[name];
      }

      public void CommitDataStores( string name )
      {
         foreach (IGxDataStore ds in DataStores.Values)
            ds.Commit();
      }

      public void CloseConnections( )
      {
         foreach (IGxDataStore ds in DataStores.Values)
            ds.Close();
      }

      public string GetPhysicalPath( )
      {
         return AppContext.BaseDirectory;
      }

      public string GetMessage( string id, string defaultText )
      {
         return String.IsNullOrEmpty(defaultText) ? id : defaultText;
      }
   }

   public class LocalUtil
   {
      // Date formats 0..5: MDY, DMY, YMD with a two-digit year, then the same with four.
      public string DToC( DateTime date, int format, string sep )
      {
         string y = format >= 3 ? date.ToString("yyyy") : date.ToString("yy");
         string m = date.ToString("MM"), d = date.ToString("dd");
         switch (format % 3)
         {
            case 0: return m + sep + d + sep + y;
            case 1: return d + sep + m + sep + y;
            default: return y + sep + m + sep + d;
         }
      }

      public DateTime YMDToD( int year, int month, int day )
      {
         return new DateTime(year, month, day);
      }
   }

   public class msglist
   {
      public void addItem( string message )
      {
         Console.WriteLine(message);
      }
   }
}

namespace GeneXus.Procedure
{
   using GeneXus.Application;

   public abstract class GXProcedure
   {
      protected IGxContext context;
      protected bool IsMain;
      protected msglist GX_msglist = new msglist();

      // Ends the object's run; the process goes on.
      protected void exitApplication( ) { }

      public virtual void initialize( ) { }
   }
}
