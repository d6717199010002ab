-- Tables read and written by the generated cursors. Loading it again keeps the data.
CREATE TABLE IF NOT EXISTS Empresa (
   EmpresaId bigint PRIMARY KEY,
   EmpresaCorreo varchar(120)
);

CREATE TABLE IF NOT EXISTS FEFactura (
   EmpresaId bigint NOT NULL,
   FEFechaAlta date NOT NULL,
   FECabId bigint NOT NULL,
   FEEstadoEntreEmpresas char(2),
   FEFacturaEsExterna smallint,
   FECabEstadoFactura char(2),
   FERECDocRecep varchar(120),
   FECorreoReceptor varchar(80),
   FEEMIRUCEmisor bigint,
   FECabTmstFirma timestamp,
   FECertificadoThumbPrint varchar(160),
   FEAdenda varchar(2000),
   SobreEEId bigint,
   FENroOrdIdEE smallint,
   FEXMLFirmado text,
   PRIMARY KEY (EmpresaId, FEFechaAlta, FECabId)
);

CREATE TABLE IF NOT EXISTS SobreEE (
   EmpresaId bigint NOT NULL,
   SobreEEId bigint NOT NULL,
   SobreEEIdEmisor bigint,
   SobreEEFechaHora timestamp,
   SobreEEFecha date,
   SobreEEXMLGenerado text,
   SobreEEIdReceptor bigint,
   SobreEEEnviado smallint,
   SobreEECantCFE smallint,
   SobreEEEstado varchar(10),
   SobreEEACKSobreRecGen smallint,
   SobreEEACKCFERecGen smallint,
   SobreEEACKSobre varchar(1000),
   SobreEEACKCFE varchar(1000),
   SobreEECorreoOrigen varchar(120),
   SobreEECorreoDestinatario varchar(120),
   SobreEERUTEmisor bigint,
   SobreEERUTReceptor bigint,
   SobreeEENomArch varchar(120),
   PRIMARY KEY (EmpresaId, SobreEEId)
);

-- Global parameters (SOBRE_VERSION, SOBRE_CARATULA_VERSION).
CREATE TABLE IF NOT EXISTS Parametros (
   ParametroNombre varchar(40) PRIMARY KEY,
   ParametroValor varchar(256)
);

-- Per-company parameters (ENVIAEESIEMPRE: 1 sends even when the invoice is not accepted).
CREATE TABLE IF NOT EXISTS EmpresaParametros (
   EmpresaId bigint NOT NULL,
   EmpresaParametroNombre varchar(40) NOT NULL,
   EmpresaParametroValor varchar(256),
   PRIMARY KEY (EmpresaId, EmpresaParametroNombre)
);

-- The e-mail of each receiving company, by its document (RUT).
CREATE TABLE IF NOT EXISTS EmpresaExterna (
   EmpresaId bigint NOT NULL,
   EmpresaExternaDocRecep varchar(120) NOT NULL,
   EmpresaExternaEmail varchar(80),
   PRIMARY KEY (EmpresaId, EmpresaExternaDocRecep)
);
