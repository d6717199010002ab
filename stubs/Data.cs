// Stand-in for the GeneXus .NET runtime (GeneXus.Classes): data stores and field access.
// SQL Server is not available here: every statement runs on PostgreSQL through Npgsql.
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using Npgsql;

namespace GeneXus.Data
{
   public interface IGxDataStore
   {
      GxSmartCacheProvider SmartCacheProvider { get; }
      void Commit( );
      void Close( );
   }

   // No query cache here, so there is nothing to mark as stale.
   public class GxSmartCacheProvider
   {
      public void SetUpdated( string table ) { }
   }

   public interface IFieldGetter
   {
      long getLong( int id );
      short getShort( int id );
      string getString( int id, int size );
      string getVarchar( int id );
      DateTime getGXDate( int id );
      DateTime getGXDateTime( int id );
      bool wasNull( int id );
   }

   public interface IFieldSetter
   {
      void SetParameter( int id, object value );
      void setNull( int id, SqlDbType type );
   }
}

namespace GeneXus.Data.ADO
{
   using GeneXus.Data;

   // One connection and one transaction per data store and context.
   public class GxDataStore : IGxDataStore
   {
      readonly string connectionString;
      NpgsqlConnection connection;
      NpgsqlTransaction transaction;

      public GxDataStore( string connectionString )
      {
         this.connectionString = connectionString;
      }

      public GxSmartCacheProvider SmartCacheProvider { get; } = new GxSmartCacheProvider();

      public NpgsqlCommand Command( string sql, IList<string> names, IDictionary<string, object> values )
      {
         if (connection == null)
         {
            connection = new NpgsqlConnection(connectionString);
            connection.Open();
         }
         transaction ??= connection.BeginTransaction();
         NpgsqlCommand cmd = new NpgsqlCommand(sql, connection, transaction);
         foreach (string name in names)
            cmd.Parameters.Add(new NpgsqlParameter { Value = values[name] ?? DBNull.Value });
         return cmd;
      }

      // An update that fails rolls back only itself, as on SQL Server.
      public int ExecuteUpdate( NpgsqlCommand cmd )
      {
         transaction.Save("gx_update");
         try
         {
            int rows = cmd.ExecuteNonQuery();
            transaction.Release("gx_update");
            return rows;
         }
         catch (PostgresException)
         {
            transaction.Rollback("gx_update");
            throw;
         }
      }

      public void Commit( )
      {
         transaction?.Commit();
         transaction = null;
      }

      public void Close( )
      {
         transaction?.Dispose();
         transaction = null;
         connection?.Dispose();
         connection = null;
      }

      // Rewrites the SQL Server forms of the generated cursors for PostgreSQL and turns
      // @Name and :Name placeholders into $n, one per distinct name, in order of use.
      public static string ToPostgres( string sql, List<string> names )
      {
         sql = Regex.Replace(sql, @"^\s*DECLARE\s+\w+\s+CURSOR\s+FOR\s+", "");
         sql = Regex.Replace(sql, @"\[(\w+)\]", "$1");
         sql = Regex.Replace(sql, @"\s*WITH\s*\((NOLOCK|UPDLOCK)\)", "", RegexOptions.IgnoreCase);
         Match top = Regex.Match(sql, @"^SELECT\s+TOP\s+(\d+)\s+", RegexOptions.IgnoreCase);
         if (top.Success)
            sql = "SELECT " + sql.Substring(top.Length).TrimEnd() + " LIMIT " + top.Groups[1].Value;
         return Regex.Replace(sql, @"(?<![\w@:])[@:](\w+)", m =>
         {
            int i = names.IndexOf(m.Groups[1].Value);
            if (i < 0)
            {
               names.Add(m.Groups[1].Value);
               i = names.Count - 1;
            }
            return "$" + (i + 1);
         });
      }
   }
}
