/*
 * Runs the program's generated objects against the PostgreSQL test database named under
 * DataStores:Default in appsettings.json and checks their effects with plain SQL. Each test works
 * on its own company id, from 101 to 107, and NewCompany first deletes that company's rows, so
 * tests do not share rows and can run again. A test inserts invoices whose XML carries the base64
 * of a self-signed certificate, runs one program through the shared GxContext and reads the
 * results back with State, Envelopes or Sql. The constructor loads the context's data stores
 * before any program runs, and Dispose closes the context's connections.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text.Json;
using GeneXus.Application;
using GeneXus.Data.NTier;
using GeneXus.Programs;
using Npgsql;
using Xunit;

// Each object as the program runs it, on the test database of tests/appsettings.json.
public class SobresEETests : IDisposable
{
   /// <summary>
   /// Every company's EmpresaExterna row carries RutReceptor, so an invoice with the default rut
   /// finds the receiver's email; RucEmisor is stored as a number in FEEMIRUCEmisor and comes back
   /// as text in the caratula and the file name.
   /// </summary>
   const string RucEmisor = "021000000015", RutReceptor = "210000000019";
   /// <summary>
   /// Serves as both the invoice's FEFechaAlta and the envelope date that the caratula and the file
   /// name show.
   /// </summary>
   static readonly DateTime Fecha = new DateTime(2026, 12, 1);
   readonly X509Certificate2 certificate;
   readonly IGxContext context = new GxContext();

   public SobresEETests( )
   {
      using ECDsa key = ECDsa.Create();
      // The validity starts a day back, so the certificate is already valid when the programs read
      // it.
      certificate = new CertificateRequest("CN=Emisor Prueba, O=Empresa", key, HashAlgorithmName.SHA256)
         .CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(30));
      DataStoreUtil.LoadDataStores(context);
      // ON CONFLICT DO NOTHING lets every test's constructor run this insert without a
      // duplicate-key failure; these rows give the 1.0 of the version attributes.
      Sql("INSERT INTO Parametros VALUES ('SOBRE_VERSION', '1.0'), ('SOBRE_CARATULA_VERSION', '1.0') ON CONFLICT DO NOTHING");
   }

   public void Dispose( ) => context.CloseConnections();

   string Base64 => Convert.ToBase64String(certificate.RawData);

   /// <summary>
   /// Reads the same file and key as LoadDataStores, so the raw SQL and the programs work on one
   /// database.
   /// </summary>
   static string ConnectionString( )
   {
      string json = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "appsettings.json"));
      return JsonDocument.Parse(json).RootElement.GetProperty("DataStores").GetProperty("Default").GetString();
   }

   /// <summary>
   /// Opens a new connection for each call and binds the values in order to $1, $2 and so on, with
   /// null sent as DBNull; it returns the first column of the first row, or null when there is
   /// none.
   /// </summary>
   static object Sql( string sql, params object[] values )
   {
      using NpgsqlConnection connection = new NpgsqlConnection(ConnectionString());
      connection.Open();
      using NpgsqlCommand cmd = new NpgsqlCommand(sql, connection);
      foreach (object value in values)
         cmd.Parameters.Add(new NpgsqlParameter { Value = value ?? DBNull.Value });
      return cmd.ExecuteScalar();
   }

   /// <summary>
   /// Clears every row of the company from the five tables; with withEmpresa false the Empresa row
   /// is missing while the EmpresaExterna row still exists.
   /// </summary>
   static void NewCompany( long empresaId, bool withEmpresa = true )
   {
      foreach (string table in new[] { "FEFactura", "SobreEE", "EmpresaExterna", "EmpresaParametros", "Empresa" })
         Sql($"DELETE FROM {table} WHERE EmpresaId = $1", empresaId);
      if (withEmpresa)
         Sql("INSERT INTO Empresa VALUES ($1, 'emisor@example.com')", empresaId);
      Sql("INSERT INTO EmpresaExterna VALUES ($1, $2, 'receptor@example.com')", empresaId, RutReceptor);
   }

   /// <summary>
   /// With prefix "ds" this gives &lt;ds:Signature xmlns:ds=...&gt;, and with "" it gives
   /// &lt;Signature xmlns=...&gt; in the default namespace; certificate "" leaves the
   /// X509Certificate element empty.
   /// </summary>
   static string Cfe( string prefix, string certificate )
   {
      string p = prefix == "" ? "" : prefix + ":", xmlns = prefix == "" ? "xmlns" : "xmlns:" + prefix;
      return "<?xml version=\"1.0\" encoding=\"UTF-8\"?><CFE version=\"1.0\" xmlns=\"http://cfe.dgi.gub.uy\"><eFact><Encabezado/></eFact>"
         + $"<{p}Signature {xmlns}=\"http://www.w3.org/2000/09/xmldsig#\"><{p}KeyInfo><{p}X509Data>"
         + $"<{p}X509Certificate>{certificate}</{p}X509Certificate></{p}X509Data></{p}KeyInfo></{p}Signature></CFE>";
   }

   /// <summary>
   /// FEFacturaEsExterna is always 0, and the signing time is Fecha plus 10.5 hours; the email,
   /// thumbprint and adenda are NULL unless given.
   /// </summary>
   static void Invoice( long empresaId, long cabId, string estadoEntreEmpresas, string estadoFactura, string cfe,
                        string rut = RutReceptor, string correo = null, string thumbprint = null, string adenda = null )
   {
      Sql("INSERT INTO FEFactura (EmpresaId, FEFechaAlta, FECabId, FEEstadoEntreEmpresas, FEFacturaEsExterna, FECabEstadoFactura, "
         + "FERECDocRecep, FECorreoReceptor, FEEMIRUCEmisor, FECabTmstFirma, FECertificadoThumbPrint, FEAdenda, FEXMLFirmado) "
         + "VALUES ($1, $2, $3, $4, 0, $5, $6, $7, $8, $9, $10, $11, $12)",
         empresaId, Fecha, cabId, estadoEntreEmpresas, estadoFactura, rut, correo, long.Parse(RucEmisor),
         Fecha.AddHours(10.5), thumbprint, adenda, cfe);
   }

   /// <summary>
   /// Gives "state|email|envelope id", with a NULL email or id as empty text; "PS||1", for example,
   /// means state PS, no email and envelope 1.
   /// </summary>
   static string State( long empresaId, long cabId ) =>
      (string)Sql("SELECT FEEstadoEntreEmpresas || '|' || COALESCE(FECorreoReceptor, '') || '|' || COALESCE(SobreEEId::text, '') "
         + "FROM FEFactura WHERE EmpresaId = $1 AND FECabId = $2", empresaId, cabId);

   static long Envelopes( long empresaId ) => (long)Sql("SELECT count(*) FROM SobreEE WHERE EmpresaId = $1", empresaId);

   /// <summary>
   /// Returns the envelope id that prcgenerarsobreee assigns, which the tests expect to be 0 where
   /// no envelope is built.
   /// </summary>
   long Generate( long empresaId, long cabId )
   {
      new prcgenerarsobreee(context).execute(empresaId, Fecha, cabId, out long sobreEEId);
      return sobreEEId;
   }

   [Fact]
   public void Main_marks_pending_invoices_and_builds_one_envelope_each( )
   {
      NewCompany(101);
      Invoice(101, 1, "", "AE", Cfe("ds", Base64));
      Invoice(101, 2, null, "AE", Cfe("ds", Base64));
      Invoice(101, 3, null, "BE", Cfe("ds", Base64));

      // Invoices 1 and 2 get ids 1 and 2 in either order, so the states are checked with Contains;
      // invoice 3, status BE, turns NA and gets no envelope.
      Assert.Equal(0, maingenerarsobresee.Main(new[] { "101" }));

      Assert.Equal(2L, Envelopes(101));
      string[] sent = { State(101, 1), State(101, 2) };
      Assert.Contains("PS|receptor@example.com|1", sent);
      Assert.Contains("PS|receptor@example.com|2", sent);
      Assert.Equal("NA||", State(101, 3));
   }

   [Fact]
   public void Main_for_a_company_that_does_not_exist_changes_nothing( )
   {
      NewCompany(102, withEmpresa: false);
      Invoice(102, 1, "", "AE", Cfe("ds", Base64));

      // Without an Empresa row, Main still returns 0, and the invoice keeps its empty state.
      Assert.Equal(0, maingenerarsobresee.Main(new[] { "102" }));

      Assert.Equal("||", State(102, 1));
      Assert.Equal(0L, Envelopes(102));
   }

   [Fact]
   public void Envelope_holds_the_caratula_and_the_cfe_and_the_invoice_becomes_PS( )
   {
      NewCompany(103);
      Invoice(103, 7, "FS", "AE", Cfe("", Base64), adenda: "Orden 15");

      Assert.Equal(1L, Generate(103, 7));

      // The email is empty here because the invoice was already FS; the envelope's recipient still
      // comes from EmpresaExterna.
      Assert.Equal("PS||1", State(103, 7));
      string xml = (string)Sql("SELECT SobreEEXMLGenerado FROM SobreEE WHERE EmpresaId = 103 AND SobreEEId = 1");
      string caratula = $"<Caratula version=\"1.0\"><RutReceptor>{RutReceptor}</RutReceptor><RUCEmisor>{RucEmisor}</RUCEmisor>"
         + $"<Idemisor>1</Idemisor><CantCFE>1</CantCFE><Fecha>2026-12-01T00:00:00</Fecha><X509Certificate>{Base64}</X509Certificate></Caratula>";
      Assert.StartsWith("<EnvioCFE_entreEmpresas version=\"1.0\" xmlns=\"http://cfe.dgi.gub.uy\">" + caratula
         + "<CFE_Adenda><CFE version=\"1.0\"", xml);
      Assert.EndsWith("</CFE><Adenda>Orden 15</Adenda></CFE_Adenda></EnvioCFE_entreEmpresas>", xml);
      // The file name is Sob_, the RUC, the date as yyyyMMdd and the envelope id.
      Assert.Equal("emisor@example.com|receptor@example.com|Sob_021000000015_20261201_1|1",
         Sql("SELECT SobreEECorreoOrigen || '|' || SobreEECorreoDestinatario || '|' || SobreeEENomArch || '|' || SobreEECantCFE FROM SobreEE WHERE EmpresaId = 103"));
   }

   [Fact]
   public void No_envelope_without_a_certificate_in_the_cfe_or_the_store( )
   {
      NewCompany(104);
      Invoice(104, 1, "FS", "AE", Cfe("ds", ""));
      // The thumbprint names a certificate the test never adds to any store, so the lookup finds
      // nothing.
      Invoice(104, 2, "FS", "AE", Cfe("ds", Base64), thumbprint: "00112233445566778899AABBCCDDEEFF00112233");
      Invoice(104, 3, "FS", "AE", null);

      Assert.Equal(0L, Generate(104, 1));
      Assert.Equal(0L, Generate(104, 2));
      Assert.Equal(0L, Generate(104, 3));

      Assert.Equal("FS||", State(104, 1));
      Assert.Equal("FS||", State(104, 2));
      Assert.Equal("FS||", State(104, 3));
      Assert.Equal(0L, Envelopes(104));
   }

   [Fact]
   public void Only_accepted_invoices_are_sent_unless_the_company_sends_always( )
   {
      NewCompany(105);
      Invoice(105, 1, "FS", "CE", Cfe("ds", Base64));
      Invoice(105, 2, "FS", "BE", Cfe("ds", Base64));

      // Status CE leaves the invoice FS, while BE turns it NA; once ENVIAEESIEMPRE is '1', the CE
      // invoice is sent.
      Assert.Equal(0L, Generate(105, 1));
      Assert.Equal("FS||", State(105, 1));
      Assert.Equal(0L, Generate(105, 2));
      Assert.Equal("NA||", State(105, 2));

      Sql("INSERT INTO EmpresaParametros VALUES (105, 'ENVIAEESIEMPRE', '1')");
      Assert.Equal(1L, Generate(105, 1));
      Assert.Equal("PS||1", State(105, 1));
   }

   [Fact]
   public void Marking_sets_FS_with_the_receivers_email_or_NA( )
   {
      NewCompany(106);
      Invoice(106, 1, "", "AE", null);
      Invoice(106, 2, null, "CE", null, rut: "219999999999", correo: "propio@example.com");
      Invoice(106, 3, null, "AE", null, rut: "219999999999");
      Invoice(106, 4, "", "BE", null);
      Invoice(106, 5, "PS", "AE", null);

      // Invoice 2's rut is not in EmpresaExterna, so it keeps its own email, and invoice 3, which
      // has none, turns NA; BE turns NA, and PS stays untouched.
      new sobreeemarcarpendientes(context).execute(106);

      Assert.Equal("FS|receptor@example.com|", State(106, 1));
      Assert.Equal("FS|propio@example.com|", State(106, 2));
      Assert.Equal("NA||", State(106, 3));
      Assert.Equal("NA||", State(106, 4));
      Assert.Equal("PS||", State(106, 5));
   }

   [Fact]
   public void Next_envelope_number_is_one_or_the_highest_plus_one( )
   {
      NewCompany(107);
      new getsobreeeid(context).execute(107, out long first);
      // The ids go in out of order, so the expected 10 comes from the highest, 9, plus one, not
      // from the last row.
      Sql("INSERT INTO SobreEE (EmpresaId, SobreEEId) VALUES (107, 3), (107, 9), (107, 4)");
      new getsobreeeid(context).execute(107, out long next);

      Assert.Equal(1L, first);
      Assert.Equal(10L, next);
   }

   [Theory]
   [InlineData("ds")]
   [InlineData("")]
   public void Key_info_comes_from_the_cfes_certificate( string prefix )
   {
      new getkeyinfofromcfe(context).execute(Cfe(prefix, Base64), out SdtXMLKeyInfo keyInfo, out string errorMsg, out bool error);

      Assert.False(error, errorMsg);
      // A self-signed certificate's issuer equals its subject, so the issuer names the CN and O
      // given above.
      Assert.Equal(certificate.Issuer, keyInfo.gxTpr_X509issuername);
      Assert.Equal(Base64, keyInfo.gxTpr_X509certificate);
   }
}
