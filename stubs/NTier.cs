// Stand-in for the GeneXus .NET runtime (GeneXus.Classes): cursors and their provider.
// Each cursor's statement runs for real on the context's PostgreSQL data store.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text.Json;
using GeneXus.Application;
using GeneXus.Data;
using GeneXus.Data.ADO;
using GeneXus.Data.NTier.ADO;
using Npgsql;

namespace GeneXus
{
   public enum GXType { Int16, Int64, Date, DateTime, VarChar }
}

namespace GeneXus.Data.NTier
{
   [Flags]
   public enum GxErrorMask { GX_NOMASK = 0, GX_MASKLOOPLOCK = 1 }

   public enum GxCacheFrequency { OFF = 0 }

   public class ParDef
   {
      public string Name;
      public bool Nullable { get; set; }

      /// <summary>
      /// This stub keeps only the parameter's name and drops the type, length and decimals, which
      /// the GeneXus runtime's ParDef keeps for binding the parameter.
      /// </summary>
      public ParDef( string name, GXType type, int length, int decimals )
      {
         Name = name;
      }
   }

   public interface ICursor
   {
   }

   public interface IDataStoreHelper
   {
      ICursor[] getCursors( );
      void getResults( int cursor, IFieldGetter rslt, Object[] buf );

      // Helpers whose cursors declare ParDefs have none: those are bound from the parms.
      void setParameters( int cursor, IFieldSetter stmt, Object[] parms ) { }
   }

   public abstract class DataStoreHelperBase
   {
   }

   public interface IDataStoreProvider
   {
      void execute( int cursor, Object[] parms );
      int getStatus( int cursor );
      void readNext( int cursor );
      void close( int cursor );
   }

   public static class DataStoreUtil
   {
      // The data stores Default and CouldAPP, from appsettings.json next to the program.
      public static void LoadDataStores( IGxContext context )
      {
         string path = Path.Combine(AppContext.BaseDirectory, "appsettings.json");
         using JsonDocument settings = JsonDocument.Parse(File.ReadAllText(path));
         foreach (JsonProperty store in settings.RootElement.GetProperty("DataStores").EnumerateObject())
            context.DataStores[store.Name] = new GxDataStore(store.Value.GetString());
      }
   }

   public class DataStoreProvider : IDataStoreProvider
   {
      readonly IDataStoreHelper helper;
      readonly Object[][] buffers;
      readonly Cursor[] cursors;
      readonly GxDataStore store;

      public DataStoreProvider( IGxContext context, IDataStoreHelper helper, Object[][] buffers )
      {
         this.helper = helper;
         this.buffers = buffers;
         cursors = Array.ConvertAll(helper.getCursors(), c => (Cursor)c);
         store = (GxDataStore)context.GetDataStore("Default");
      }

      public void execute( int cursor, Object[] parms )
      {
         Cursor c = cursors[cursor];
         Dictionary<string, object> values = new Dictionary<string, object>();
         if (c.def.parmdefs.Length > 0 && c.def.parmdefs[0] is ParDef)
         {
            int k = 0;
            foreach (ParDef p in c.def.parmdefs)
            {
               bool isNull = p.Nullable && (bool)parms[k++];
               values[p.Name] = isNull ? DBNull.Value : parms[k];
               k++;
            }
         }
         else
         {
            helper.setParameters(cursor, new FieldSetter(c.def.parmdefs, values), parms);
         }
         List<string> names = new List<string>();
         using NpgsqlCommand cmd = store.Command(GxDataStore.ToPostgres(c.def.stmt, names), names, values);
         if (c is ForEachCursor)
         {
            c.rows = new List<object[]>();
            using (NpgsqlDataReader reader = cmd.ExecuteReader())
            {
               while (reader.Read())
               {
                  object[] row = new object[reader.FieldCount];
                  reader.GetValues(row);
                  c.rows.Add(row);
               }
            }
            c.position = -1;
            readNext(cursor);
         }
         else
         {
            try
            {
               store.ExecuteUpdate(cmd);
               c.status = 0;
            }
            catch (PostgresException e) when (e.SqlState == PostgresErrorCodes.UniqueViolation)
            {
               c.status = 1;
            }
         }
      }

      public int getStatus( int cursor )
      {
         return cursors[cursor].status;
      }

      public void readNext( int cursor )
      {
         Cursor c = cursors[cursor];
         c.position++;
         if (c.rows == null || c.position >= c.rows.Count)
         {
            c.status = 101;
            return;
         }
         c.status = 0;
         helper.getResults(cursor, new FieldGetter(c.rows[c.position]), buffers[cursor]);
      }

      public void close( int cursor )
      {
         cursors[cursor].rows = null;
      }

      class FieldSetter : IFieldSetter
      {
         readonly Object[] parmdefs;
         readonly Dictionary<string, object> values;

         public FieldSetter( Object[] parmdefs, Dictionary<string, object> values )
         {
            this.parmdefs = parmdefs;
            this.values = values;
         }

         string Name( int id )
         {
            return ((string)((Object[])parmdefs[id - 1])[0]).TrimStart('@', ':');
         }

         public void SetParameter( int id, object value )
         {
            values[Name(id)] = value;
         }

         public void setNull( int id, SqlDbType type )
         {
            values[Name(id)] = DBNull.Value;
         }
      }

      // NULL reads as 0, "" or DateTime.MinValue; wasNull tells it apart.
      class FieldGetter : IFieldGetter
      {
         readonly object[] row;

         public FieldGetter( object[] row )
         {
            this.row = row;
         }

         public bool wasNull( int id )
         {
            return row[id - 1] is DBNull;
         }

         public long getLong( int id )
         {
            return wasNull(id) ? 0 : Convert.ToInt64(row[id - 1]);
         }

         public short getShort( int id )
         {
            return wasNull(id) ? (short)0 : Convert.ToInt16(row[id - 1]);
         }

         public string getString( int id, int size )
         {
            return getVarchar(id);
         }

         public string getVarchar( int id )
         {
            return wasNull(id) ? "" : Convert.ToString(row[id - 1]);
         }

         public DateTime getGXDate( int id )
         {
            return getGXDateTime(id).Date;
         }

         public DateTime getGXDateTime( int id )
         {
            if (row[id - 1] is DateOnly date)
               return date.ToDateTime(TimeOnly.MinValue);
            return wasNull(id) ? DateTime.MinValue : (DateTime)row[id - 1];
         }
      }
   }
}

namespace GeneXus.Data.NTier.ADO
{
   public class CursorDef
   {
      public string name;
      public string stmt;
      public Object[] parmdefs;

      /// <summary>
      /// This stub keeps only the name, the statement and the parameter definitions, so the lock,
      /// hold, block size, cache, nesting and for-first arguments change nothing here; the GeneXus
      /// runtime uses them when it opens and fetches the cursor.
      /// </summary>
      public CursorDef( string name, string stmt, bool current, GxErrorMask errMask, bool hold, Object parent, Object[] parmdefs, int blockSize, GxCacheFrequency cacheFrequency, bool hasNested, bool isForFirst )
         : this(name, stmt, errMask, parmdefs)
      {
      }

      public CursorDef( string name, string stmt, GxErrorMask errMask, Object[] parmdefs )
      {
         this.name = name;
         this.stmt = stmt;
         this.parmdefs = parmdefs;
      }
   }

   public abstract class Cursor : ICursor
   {
      public readonly CursorDef def;
      internal List<object[]> rows;
      internal int position;
      internal int status;

      protected Cursor( CursorDef def )
      {
         this.def = def;
      }
   }

   // Its rows are read whole at execute, so that cursors may nest on one connection.
   public class ForEachCursor : Cursor
   {
      public ForEachCursor( CursorDef def ) : base(def) { }
   }

   // Status 1 after an INSERT that met a duplicate key.
   public class UpdateCursor : Cursor
   {
      public UpdateCursor( CursorDef def ) : base(def) { }
   }
}
