/*
 * Holds the RalneRel settings as public static fields, all filled by the static constructor the
 * first time the class is used: fixed folders under a Documents path, folders built from Program
 * Files and System32 lookups, file names joined onto those folders, and numeric limits. Each full
 * file name is built from the folder and name fields as they are at that moment. Reassigning a
 * folder or name field later therefore leaves the matching full-name field as it was.
 * DeletaTodasAsPastasDoCalneRio reads four of these folder fields and removes those folders from
 * disk.
 */
using System;
using System.IO;

namespace CalneRio.NUCLEO
{
    /// <summary>
    /// Everything read from outside goes through the public static fields, and they are plain
    /// writable fields with no checks. A caller can overwrite any of them at any time, and the
    /// other fields built from it will not follow.
    /// </summary>
    public class RalneRelConfiguracoes
    {
        private long id ;

        public static string nomeSistema; 
    
        private string autorDoSistema = "Paulo Ribeiro Costa";

        private string versaoDoSistema = "1.0";
        private string dataRegistroSistema = "";

        private string dataDeLancamentoSistema = "";

        private string dataDeInstalacaoNoCliente = "";

        private string dataDeRemocaoNocliente;



        /// <summary>
        /// Read only once, by the static constructor, when it builds NomeCompletoArquivoBaseDados.
        /// </summary>
        public static string NomeArquivoBaseDados; 

        public static string LocalDeInstalacaoDoSistema; 

        public static string VersaoDoSoftware; 


        public static   string LocalDaBaseDeDados;

        public static string NomeCompletoArquivoBaseDados;

        public static string NomeArquivoBaseDadosDeploy;

        public static string LocalDeInstalacaoDoSistemaDeploy;

        public static string LocalDaBaseDeDadosDeploy;

        public static string NomeCompletoArquivoBaseDadosDeploy;
        
        public static string LocalDeBackupBaseDados;


        public static string LocalDoArquivoTextoContador;

        public static string NomeCompletoArquivoTextoContador;

        public static string LocalInstalacaoCalneRio;

        public static string LocalArquivoTextoComCaminhoDeInstalacaoDoIsntalador;

        public static string NomeCompletoLocalArquivoTextoComCaminhoDeInstalacaoDoIsntalador;

        public static string LocalDoArquivoTextoExecutavelAberto;

        public static string NomeCompletoArquivoTextoLocalDoExecutavelAberto;

        public static string LocalArquivoBatBloqueiaEDesbloqueiaPasta;

        public static string NomeArquivoBatBloqueiaPasta;
        public static string NomeArquivoBatDesbloqueiaPasta;
        public static string NomeArquivoBatBloqueiaEDesebloqueiaPasta;

        public static string NomeCompletoArquivoBatBloqueiaPasta;
        public static string NomeCompletoArquivoBatDesbloqueiaPasta;
        public static string NomeCompletoArquivoBatDesbloqueiaEDesbloqueiaPasta;

        public static string NomePastaCriadaPeloArquivoBat;

        public static string PasswordDesbloqueioArquivoBat;

        public static string Host;

        public static int porta;

        public static string email;

        //Máximo De Diretorios no Sistema
        public static int QtdDiretoriosSistema;

        /// <summary>
        /// The static constructor sets this equal to QtdDiretoriosSistema, so both start at 100.
        /// Changing either one afterwards does not change the other.
        /// </summary>
        public static int QtdArquivosSistema;

        public static int TamanhoDosNomesDosDiretorioSistema;

        public static int TamanhoArrStrDiretorioSistema;

        public static int TamanhoTextoArquivoSistema;

        public static int TamanhoNomeArquivoSistema;

        /// <summary>
        /// Built from year, month, day and 23:59:59, so it marks the last second of that day. Its
        /// DateTime.Kind is Unspecified, which means it is neither UTC nor local time.
        /// </summary>
        public static DateTime DataExpiracaoVersaoSistema;

        //Backup
        public static int NumeroDeCopiasDeBackupBaseDados;

        /// <summary>
        /// Runs once, before the first access to any static member. The order of the assignments
        /// matters: each base field (NomeArquivoBaseDados, LocalDeInstalacaoDoSistemaDeploy,
        /// LocalDoArquivoTextoContador and so on) is set before the line that builds a full path
        /// from it. If any helper call here throws, the runtime raises a
        /// TypeInitializationException, and every later use of the class fails.
        /// </summary>
        static RalneRelConfiguracoes()
        {
            nomeSistema = "RalneRel - Pauta Eletrônica Individual";
            NomeArquivoBaseDados = "RalneRelBaseDados.sqlite";
            // This gets the root of the system drive, not a program folder. For example, a
            // SystemDirectory of C:\Windows\system32 gives C:\.
            LocalDeInstalacaoDoSistema = LocalInstalacaoDoSistema();
            VersaoDoSoftware = "1.0";
            LocalDaBaseDeDados = "C:\\Users\\UsuarioExemplo\\Documents\\RalneRel\\RalneRel\\BaseDados";
            NomeCompletoArquivoBaseDados = string.Format("C:\\Users\\UsuarioExemplo\\Documents\\RalneRel\\RalneRel\\BaseDados\\{0}", NomeArquivoBaseDados);

            NomeArquivoBaseDadosDeploy = "RalneRelBaseDados.sqlite";
            // Uses this class's own ProgramFiles lookup. The fields below use the lookups in
            // RalneRel.UTIL.Arquivos instead.
            LocalDeInstalacaoDoSistemaDeploy = ObterCaminhoDaPastaArquivosDeProgramas() + "\\CalbeDor\\RalneRel";
            LocalDaBaseDeDadosDeploy = LocalDeInstalacaoDoSistemaDeploy + "\\BaseDados\\";
            // The directory already ends with a separator, so "{0}" appends only the file name,
            // e.g. "...\RalneRel\BaseDados\" + "RalneRelBaseDados.sqlite".
            NomeCompletoArquivoBaseDadosDeploy = string.Format(LocalDaBaseDeDadosDeploy + "{0}", NomeArquivoBaseDadosDeploy);

            // Comes from RalneRel.UTIL.Arquivos, not from this class's own helpers. The deletion
            // routine below removes this folder.
            LocalDeBackupBaseDados = RalneRel.UTIL.Arquivos.ObterCaminhoDaPastaArquivosSystem32() + "\\tempDB";

            LocalDoArquivoTextoContador = RalneRel.UTIL.Arquivos.ObterCaminhoDaPastaArquivosSystem32() + "\\Contador";
            // Uses Path.DirectorySeparatorChar where the other lines write "\\" directly. On
            // Windows both give the same backslash.
            NomeCompletoArquivoTextoContador = LocalDoArquivoTextoContador + Path.DirectorySeparatorChar + "contador.txt";

            LocalInstalacaoCalneRio = RalneRel.UTIL.Arquivos.ObterCaminhoDaPastaArquivosDeProgramas() + "\\CalneRio";
            LocalArquivoTextoComCaminhoDeInstalacaoDoIsntalador = RalneRel.UTIL.Arquivos.ObterCaminhoDaPastaArquivosDeProgramasX86() + "\\LOCAL_INSTALADOR";
            NomeCompletoLocalArquivoTextoComCaminhoDeInstalacaoDoIsntalador = LocalArquivoTextoComCaminhoDeInstalacaoDoIsntalador + "\\local_instalador.txt";

            LocalDoArquivoTextoExecutavelAberto = RalneRel.UTIL.Arquivos.ObterCaminhoDaPastaArquivosDeProgramas() + "\\tempLocal";
            NomeCompletoArquivoTextoLocalDoExecutavelAberto = LocalDoArquivoTextoExecutavelAberto + "\\local.txt";

            LocalArquivoBatBloqueiaEDesbloqueiaPasta = "C:\\Users\\UsuarioExemplo\\Documents\\RalneRel\\RalneRel";
            NomeArquivoBatBloqueiaPasta = "Bloqueia2.bat";
            NomeArquivoBatDesbloqueiaPasta = "Desbloqueia2.bat";
            NomeArquivoBatBloqueiaEDesebloqueiaPasta = "BloqueiaEDesbloqueiaPasta.bat";
            NomeCompletoArquivoBatBloqueiaPasta = string.Format(LocalArquivoBatBloqueiaEDesbloqueiaPasta + "\\{0}", NomeArquivoBatBloqueiaPasta);
            NomeCompletoArquivoBatDesbloqueiaPasta = string.Format(LocalArquivoBatBloqueiaEDesbloqueiaPasta + "\\{0}", NomeArquivoBatDesbloqueiaPasta);
            NomeCompletoArquivoBatDesbloqueiaEDesbloqueiaPasta = string.Format(LocalArquivoBatBloqueiaEDesbloqueiaPasta + "\\{0}", NomeArquivoBatBloqueiaEDesebloqueiaPasta);
            NomePastaCriadaPeloArquivoBat = "Private";
            PasswordDesbloqueioArquivoBat = "<SENHA_DESBLOQUEIO>";

            // The directory count that also sets QtdArquivosSistema on the next line.
            QtdDiretoriosSistema = 100;
            QtdArquivosSistema = QtdDiretoriosSistema;
            TamanhoDosNomesDosDiretorioSistema = 10;
            TamanhoArrStrDiretorioSistema = 10;
            TamanhoTextoArquivoSistema = 512;
            TamanhoNomeArquivoSistema = 10;

            DataExpiracaoVersaoSistema = new DateTime(2025, 3, 31, 23, 59, 59);

            NumeroDeCopiasDeBackupBaseDados = 5;
        }

        /*
        * @brief Retorna o path da unidade do disco principal do sistema operacional
        * @params void
        * @return String
        * */
        public static string LocalInstalacaoDoSistema()
        {
            // Example: C:\Windows\system32 gives C:\, with the trailing separator kept.
            return System.IO.Path.GetPathRoot(System.Environment.SystemDirectory);
        }

        public static string ObterCaminhoDaPastaArquivosDeProgramas()
        {
            // Gives the Program Files folder of the running process. For a 32-bit process on
            // 64-bit Windows, this is the x86 folder.
            return Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
        }

        public static string ObterCaminhoDaPastaArquivosDeProgramasX86()
        {
            // Gives the 32-bit Program Files folder.
            return Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86);
        }

        /* @brief Deleta todas as pastas do programa e os arquivos das bases de dados. 
        *  @params void
        *  @return bool
        *  */
        public static bool DeletaTodasAsPastasDoCalneRio()
        {
            // The folders are checked and deleted in a fixed order, each with its full contents,
            // and a folder that does not exist is skipped. If one deletion throws, the folders
            // before it are already gone and the ones after it are kept. The database folders are
            // not among the folders removed.
            try
            {
                if (Directory.Exists(LocalDeBackupBaseDados))
                {
                    Directory.Delete(LocalDeBackupBaseDados, true);
                }

                if (Directory.Exists(LocalDoArquivoTextoContador))
                {
                    Directory.Delete(LocalDoArquivoTextoContador, true);
                }

                if (Directory.Exists(LocalDoArquivoTextoExecutavelAberto))
                {
                    Directory.Delete(LocalDoArquivoTextoExecutavelAberto, true);
                }

                if (Directory.Exists(LocalArquivoTextoComCaminhoDeInstalacaoDoIsntalador))
                {
                    Directory.Delete(LocalArquivoTextoComCaminhoDeInstalacaoDoIsntalador, true);
                }

                // Reached only when all four checks have run. The method never returns false,
                // because every failure leaves through the catch below.
                return true;
            }
            catch (Exception e)
            {
                // Only the message is carried over, with the method name in front and no separator
                // between them. The original exception is not attached as an inner exception.
                throw new Exception("DeletaTodasAsPastas()" + e.Message);
            }

        }
    }
}
