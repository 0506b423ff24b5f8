/*
 * Keeps the settings for installing and running a PostgreSQL database for a password manager. It
 * holds names, database credentials, a service name, a port and paths built under Program Files
 * and System32. Nearly all values are instance fields with get/set properties that do no checks.
 * The paths are computed by field initializers when each instance is constructed, from the static
 * relative folder name and the static tablespace folder names. Those static values are shared by
 * every instance, so changing them affects only instances created afterwards, while paths already
 * built stay as they were.
 */
namespace CalneRio.NUCLEO
{
    /// <summary>
    /// No property recomputes another. For example, setting LocalDeInstalacaoPostgreSQL leaves the
    /// data, bin, executable and tablespace paths pointing at the old folder.
    /// </summary>
    public class TEConfiguracoesGS
    {
        private long id;

        /// <summary>
        /// Static and shared. The instance property NomePastaTableSpace writes it, so a set through
        /// any instance changes it for all of them. It is read only when a new instance builds
        /// localTablespace.
        /// </summary>
        static string nomePastaTableSpace = "tbgs";

        /// <summary>
        /// Static folder names, reached only through the static properties
        /// NomePastaTabelasTableSpace and NomePastaIndicesTableSpace.
        /// </summary>
        static string nomePastaTabelasTableSpace = "tabelas";
        static string nomePastaIndicesTableSpace = "indices";
        private string dataDeRemocaoNocliente;

        private string nomeSistema = "TE - Gerenciador de Senhas";
        private string autorDoSistema = "Paulo Ribeiro Costa";
        private string versaoDoSistema = "0.1";
        private string dataRegistroSistema = "";
        private string dataDeLancamentoSistema = "";
        private string dataDeInstalacaoNoCliente = "";

        /// <summary>
        /// The Program Files folder comes from the RalneRelArquivosInstalador helper, with the
        /// system's own folder appended.
        /// </summary>
        private string localDeInstalacaoDoSistema = RalneRelArquivosInstalador.ObterCaminhoDaPastaArquivosDeProgramas() + "\\TEGerenciadorDeSenhas";
        private string nomeDoDominioDoWindows = "NT AUTHORITY";
        private string nomeDoServicoDeRedeDoWindows = "NetworkService";

        /// <summary>
        /// Resolved by the helper once, when each instance is constructed, not each time the
        /// property is read.
        /// </summary>
        private string nomeECaminhoDoArqvuioNetEXE = RalneRelArquivosInstalador.ObterNomeECaminhoDoAquivoNetEXE();
        private string nomeECaminhoDoArqvuioScEXE = RalneRelArquivosInstalador.ObterNomeECaminhoDoAquivoScEXE();

        private string nomeSuperUsuarioPadrao = "postgres";
        /// <summary>
        /// The value is a keyword from PostgreSQL's list of authentication methods.
        /// </summary>
        private string metodoDeAutenticacao = "trust";
        private string senhaSuperUsuario = "ver";
        private string nomeRole = "UsusarioBdGS";
        private string senhaSenhaRole = "ver";

        private string nomeBaseDados = "TEGE";
        private string nomeTablespace = "tbs_gs";
        /// <summary>
        /// Example: with the defaults it is &lt;ProgramFiles&gt;\TEGEPostgreSQLx32\data\tbgs. It
        /// joins the static relative install folder and the static tablespace folder name as they
        /// are at construction.
        /// </summary>
        private string localTablespace = RalneRelArquivosInstalador.ObterCaminhoDaPastaArquivosDeProgramas() + "\\" + localRelativoDeInstalacaoPostgreSQL + "\\data\\" + nomePastaTableSpace;
        private string servidorLocaParaConexaoPostgreSQL = "localhost";


        private string nomeDoEsquemaDaBaseDeDados = "GS";
        private string nomeUsuarioComum = "ver";
        private string senhaUsuarioComum = "ver";

        private string tipoCodificacao = "UTF8";

        /// <summary>
        /// The same prefix is rebuilt in each of the following paths rather than taken from this
        /// field. Changing this field therefore does not move the data folder, the bin folder or
        /// the executables.
        /// </summary>
        private string localDeInstalacaoPostgreSQL = RalneRelArquivosInstalador.ObterCaminhoDaPastaArquivosDeProgramas() + "\\" + localRelativoDeInstalacaoPostgreSQL;
        private string localDaInstalacaoPostgreSQLPastaData = RalneRelArquivosInstalador.ObterCaminhoDaPastaArquivosDeProgramas() + "\\" + localRelativoDeInstalacaoPostgreSQL + "\\data";
        private string localDaInstalacaoPostgreSQLPastaBin = RalneRelArquivosInstalador.ObterCaminhoDaPastaArquivosDeProgramas() + "\\" + localRelativoDeInstalacaoPostgreSQL + "\\bin";

        /// <summary>
        /// Points at initdb.exe, the PostgreSQL tool that initializes a data directory.
        /// </summary>
        private string nomeECaminhoDoExecutavelQueCriaUsuarioPostgreSQL = RalneRelArquivosInstalador.ObterCaminhoDaPastaArquivosDeProgramas() + "\\" + localRelativoDeInstalacaoPostgreSQL + "\\bin\\initdb.exe";
        /// <summary>
        /// Points at pg_ctl.exe, the PostgreSQL tool for controlling a server, in the same bin
        /// folder.
        /// </summary>
        private string nomeECaminhoDoExecutavelQueInstalaOServicoPostgreSQL = RalneRelArquivosInstalador.ObterCaminhoDaPastaArquivosDeProgramas() + "\\" + localRelativoDeInstalacaoPostgreSQL + "\\bin\\pg_ctl.exe";
        private string nomeECaminhoDoExecutavelPsqlPostgreSQL = RalneRelArquivosInstalador.ObterCaminhoDaPastaArquivosDeProgramas() + "\\" + localRelativoDeInstalacaoPostgreSQL + "\\bin\\psql.exe";
        /// <summary>
        /// Built from the System32 helper. It is separate from nomeECaminhoDoArqvuioNetEXE, which
        /// comes from its own helper, and the two are not kept in step.
        /// </summary>
        private string nomeECaminhoDoExecutavelQueIniciaOServicoPostgreSQL = RalneRelArquivosInstalador.ObterCaminhoDaPastaArquivosSystem32() + "\\net.exe";

        private string nomeArquivoCompactadoPostgreSQL = "TEPostgreSQLx32.zip";
        private string nomeDoServicoPostgreSQL = "TEGEPostgreSQLx32_2";
        /// <summary>
        /// Kept as text, not as a number. 5432 is PostgreSQL's usual default port.
        /// </summary>
        private string portaUsadoPeloServicoPostgreSQL = "5432";

        /// <summary>
        /// An instance property over a static field. A value set here is seen by every instance,
        /// and it is used in the tablespace path of every instance constructed afterwards.
        /// </summary>
        public string NomePastaTableSpace
        {
            get { return nomePastaTableSpace; }
            set { nomePastaTableSpace = value; }
        }
        /// <summary>
        /// Static, so this can be read or changed without an instance. It does not enter any path
        /// built in this class.
        /// </summary>
        public static string NomePastaTabelasTableSpace
        {
            get { return nomePastaTabelasTableSpace; }
            set { nomePastaTabelasTableSpace = value; }
        }
        public static string NomePastaIndicesTableSpace
        {
            get { return nomePastaIndicesTableSpace; }
            set { nomePastaIndicesTableSpace = value; }
        } 
        public  long Id 
        {
            get { return id; }
            set { id = value; }
        }

        public string NomeSistema
        {
            get { return nomeSistema; }
            set { nomeSistema = value; }
        }
        public string AutorDoSistema
        {
            get { return autorDoSistema; }
            set { autorDoSistema = value; }
        }
        public string VersaoDoSistema
        {
            get { return versaoDoSistema; }
            set { versaoDoSistema = value; }
        }
        public string DataRegistroSistema
        {
            get { return dataRegistroSistema; }
            set { dataRegistroSistema = value; }
        }
        public string DataDeLancamentoSistema
        {
            get { return dataDeLancamentoSistema; }
            set { dataDeLancamentoSistema = value; }
        }
        public string DataDeInstalacaoNoCliente
        {
            get { return dataDeInstalacaoNoCliente; }
            set { dataDeInstalacaoNoCliente = value; }
        }
        public string DataDeRemocaoNocliente 
        {
            get { return dataDeRemocaoNocliente; }
            set { dataDeRemocaoNocliente = value; }
        }

        public string SenhaSuperUsuario
        {
            get { return senhaSuperUsuario; }
            set { senhaSuperUsuario = value; }
        }
        public string NomeRole 
        {
            get { return nomeRole; }
            set { nomeRole = value; }
        }
        public string SenhaSenhaRole 
        {
            get { return senhaSenhaRole; }
            set { senhaSenhaRole = value; }
        }

        public string NomeBaseDados
        {
            get { return nomeBaseDados; }
            set { nomeBaseDados = value; }
        }

        public string NomeDoEsquemaDaBaseDeDados
        {
            get { return nomeDoEsquemaDaBaseDeDados; }
            set { nomeDoEsquemaDaBaseDeDados = value; }
        }

        public string NomeUsuarioComum
        {
            get { return nomeUsuarioComum; }
            set { nomeUsuarioComum = value; }
        }
        public string SenhaUsuarioComum
        {
            get { return senhaUsuarioComum; }
            set { senhaUsuarioComum = value; }
        }
        public string TipoCodificacao
        {
            get { return tipoCodificacao; }
            set { tipoCodificacao = value; }
        }
        public string LocalDeInstalacaoDoSistema
        {
            get { return localDeInstalacaoDoSistema; }
            set { localDeInstalacaoDoSistema = value; }
        }
        /// <summary>
        /// Setting this changes only this value. The paths derived from the old install folder stay
        /// unchanged.
        /// </summary>
        public string LocalDeInstalacaoPostgreSQL
        {
            get { return localDeInstalacaoPostgreSQL; }
            set { localDeInstalacaoPostgreSQL = value; }
        }
        public string NomeArquivoCompactadoPostgreSQL
        {
            get { return nomeArquivoCompactadoPostgreSQL; }
            set { nomeArquivoCompactadoPostgreSQL = value; }
        }
        public string LocalDaInstalacaoPostgreSQLPastaData
        {
            get { return localDaInstalacaoPostgreSQLPastaData; }
            set { localDaInstalacaoPostgreSQLPastaData = value; }
        }
        public string LocalDaInstalacaoPostgreSQLPastaBin
        {
            get { return localDaInstalacaoPostgreSQLPastaBin; }
            set { localDaInstalacaoPostgreSQLPastaBin = value; }
        }
        public string NomeECaminhoDoExecutavelQueCriaUsuarioPostgreSQL
        {
            get { return nomeECaminhoDoExecutavelQueCriaUsuarioPostgreSQL; }
            set { nomeECaminhoDoExecutavelQueCriaUsuarioPostgreSQL = value; }
        }
        public string NomeECaminhoDoExecutavelQueInstalaOServicoPostgreSQL
        {
            get { return nomeECaminhoDoExecutavelQueInstalaOServicoPostgreSQL; }
            set { nomeECaminhoDoExecutavelQueInstalaOServicoPostgreSQL = value; }
        }
        public string NomeECaminhoDoExecutavelQueIniciaOServicoPostgreSQL
        {
            get { return nomeECaminhoDoExecutavelQueIniciaOServicoPostgreSQL; }
            set { nomeECaminhoDoExecutavelQueIniciaOServicoPostgreSQL = value; }
        }
        public string NomeDoServicoPostgreSQL 
        {
            get { return nomeDoServicoPostgreSQL; }
            set { nomeDoServicoPostgreSQL = value; }
        }
        public string NomeDoDominioDoWindows 
        {
            get { return nomeDoDominioDoWindows; }
            set { nomeDoDominioDoWindows = value; }
        }
        public string NomeDoServicoDeRedeDoWindows
        {
            get { return nomeDoServicoDeRedeDoWindows; }
            set { nomeDoServicoDeRedeDoWindows = value; }
        }
        public string PortaUsadoPeloServicoPostgreSQL
        {
            get { return portaUsadoPeloServicoPostgreSQL; }
            set { portaUsadoPeloServicoPostgreSQL = value; }
        }

        public string NomeECaminhoDoArqvuioNetEXE
        {
            get { return nomeECaminhoDoArqvuioNetEXE; }
            set { nomeECaminhoDoArqvuioNetEXE = value; }
        }

        public string NomeECaminhoDoArqvuioScEXE
        {
            get { return nomeECaminhoDoArqvuioScEXE; }
            set { nomeECaminhoDoArqvuioScEXE = value; }
        }

        public string MetodoDeAutenticacao
        {
            get { return metodoDeAutenticacao; }
            set { metodoDeAutenticacao = value; }
        }

        public string NomeTablespace
        {
            get { return nomeTablespace; }
            set { nomeTablespace = value; }
        }

        /// <summary>
        /// Independent once the instance is constructed. Later changes to NomePastaTableSpace or
        /// LocalRelativoDeInstalacaoPostgreSQL do not alter it.
        /// </summary>
        public string LocalTablespace
        {
            get { return localTablespace; }
            set { localTablespace = value; }
        }

        public string ServidorLocaParaConexaoPostgreSQL
        {
            get { return servidorLocaParaConexaoPostgreSQL; }
            set { servidorLocaParaConexaoPostgreSQL = value; }
        }

        public string NomeSuperUsuarioPadrao
        {
            get { return nomeSuperUsuarioPadrao; }
            set { nomeSuperUsuarioPadrao = value; }
        }

        public string NomeECaminhoDoExecutavelPsqlPostgreSQL
        {
            get { return nomeECaminhoDoExecutavelPsqlPostgreSQL; }
            set { nomeECaminhoDoExecutavelPsqlPostgreSQL = value; }
        }

        /// <summary>
        /// Declared after the instance fields that read it, but as a static field it is initialized
        /// before any instance is created. Its value is therefore already set when those
        /// initializers run.
        /// </summary>
        static string localRelativoDeInstalacaoPostgreSQL = "TEGEPostgreSQLx32";

        /// <summary>
        /// A new value reaches only instances constructed after the set. Instances that already
        /// exist keep the paths they built.
        /// </summary>
        public static string LocalRelativoDeInstalacaoPostgreSQL
        {
            get { return localRelativoDeInstalacaoPostgreSQL; }
            set { localRelativoDeInstalacaoPostgreSQL = value; }
        }
    }
}
