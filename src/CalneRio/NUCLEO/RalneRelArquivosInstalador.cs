/*
 * Provides Windows installer helpers built on System.IO, Environment and the access-control
 * classes. They list drives and their free space, map a path to its drive root, and build paths
 * under Program Files and System32. They also create or delete folders and read or extend an ACL
 * for the current user. Every method is static and shares no state, so calls can come in any
 * order, and each call queries the file system afresh. Several methods swallow exceptions and
 * return an empty, partial, false or zero value, so a caller cannot always tell a failure from a
 * real negative answer.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;

namespace CalneRio.NUCLEO
{
    /// <summary>
    /// Has no instance state; every member is static, so the class is used only through its type
    /// name.
    /// </summary>
    public class RalneRelArquivosInstalador
    {

        /// <summary>
        /// Obtém lista de dados dos discos;
        /// </summary>
        /// <returns>String</returns>
        public static String ObtemDadosDriversPc()
        {

            // Builds a text report with one line per ready drive, giving its name, its type and
            // two free-space figures in whole megabytes. When no drive is ready the report is an
            // empty string.
            System.IO.DriveInfo[] drives;
            StringBuilder retornoLog = new StringBuilder();
            String nomeDaUnidade = "";
            String TipoDaUnidade = "";
            String strEspacoLivreProvavel = "";
            Int64 espacoLivreProvavel = 0;
            Int64 espacoLivreTotal = 0;
            // Any exception ends the loop silently, but lines already appended are still returned,
            // so the report may be partial with no sign of it.
            try
            {
                drives = System.IO.DriveInfo.GetDrives();
                for (int I = 0; I < drives.Length; I++)
                {
                    // A drive that is not ready, such as an empty optical drive, has no free space to read.
                    if (!drives[I].IsReady)
                        continue;
                    nomeDaUnidade = drives[I].Name;
                    TipoDaUnidade = drives[I].DriveType.ToString();
                    // AvailableFreeSpace counts only the space the current user may use, with disk
                    // quotas applied, while TotalFreeSpace on the next line ignores quotas.
                    // Dividing by 2^20 = 1,048,576 and flooring gives whole MB, for example
                    // 5,000,000,000 bytes → 4768.37 → 4768.
                    espacoLivreProvavel = (long)System.Math.Floor(drives[I].AvailableFreeSpace / System.Math.Pow(2, 20));
                    espacoLivreTotal = (long)System.Math.Floor(drives[I].TotalFreeSpace / System.Math.Pow(2, 20));
                    strEspacoLivreProvavel = "Drive: " + nomeDaUnidade + " - Tipo: " + TipoDaUnidade + " - " +
                                              "Espaço livre provável: " + espacoLivreProvavel + " MB" + " - " +
                                              "Espaço livre total: " + espacoLivreTotal + " MB";
                    retornoLog.AppendLine(strEspacoLivreProvavel);
                }
            }
            catch (Exception)
            {
            }
            return retornoLog.ToString();

        }
        /// <summary>
        /// Obtém lista de discos;
        /// </summary>
        /// <returns>String[]</returns>
        public static String[] ObtemDriversPc()
        {
            System.IO.DriveInfo[] drives;
            // GetDrives runs outside the try, so its exceptions reach the caller. The try only
            // covers copying names such as "C:\" into an array of the same length, and unready
            // drives are included.
            drives = System.IO.DriveInfo.GetDrives();
            String[] driversStr = null;
            try
            {
                driversStr = new string[drives.Length];

                for (int I = 0; I < drives.Length; I++)
                {
                    driversStr[I] = drives[I].Name;
                }
            }
            catch (Exception)
            {
            }
            return driversStr;


        }
        public static String ObtemDriverDoCaminho(String path)
        {
            String driver = "";
            System.IO.DirectoryInfo startPath = new DirectoryInfo(path);
            // DriveInfo reduces the path to its root, so "C:\Temp\App" gives "C:\". A UNC or
            // otherwise unacceptable path makes this constructor throw, and nothing here catches
            // that.
            System.IO.DriveInfo drive = new DriveInfo(path);
            if (!String.IsNullOrEmpty(drive.Name))
            {
                driver = drive.Name;
            }
            return driver;
        }

        public static bool ExisteDriverDoCaminho(String path)
        {
            bool isExistDrive = false;
            String driver = "";
            System.IO.DirectoryInfo startPath = new DirectoryInfo(path);
            System.IO.DriveInfo drive = new DriveInfo(path);
            if (!String.IsNullOrEmpty(drive.Name))
            {
                // Upper-casing is needed because the Equals below is ordinal and case-sensitive. A
                // path typed as "c:\dados" yields "c:\", which becomes "C:\" and then matches the
                // name GetDrives lists.
                driver = drive.Name.ToUpper();
            }
            // The DriveInfo constructor above and this GetDrives call both run outside the try, so
            // their failures throw to the caller instead of returning false.
            System.IO.DriveInfo[] drives = System.IO.DriveInfo.GetDrives();
            try
            {
                // There is no break: the loop scans every drive, and the flag only ever changes
                // from false to true.
                for (int I = 0; I < drives.Length; I++)
                {
                    if (driver.Equals(drives[I].Name))
                    {
                        isExistDrive = true;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return isExistDrive;
        }

        public static bool EApenasDriver(String caminho)
        {
            bool eApenasDriver = false;
            FileInfo fileInfo = new FileInfo(caminho);
            System.IO.DriveInfo drive = new DriveInfo(caminho);
            if (!String.IsNullOrEmpty(drive.Name))
            {
                // FileInfo expands the path to its full form, so the result is true only when
                // nothing follows the root. For example, "C:\" has full name "C:\", which equals
                // the drive name, giving true; "C:\Temp" gives false.
                if (fileInfo.FullName.Equals(drive.Name))
                {
                    eApenasDriver = true;
                }
            }
            return eApenasDriver;

        }
        public static Int64 ObtemEspacoLivreCaminhoMB(String path)
        {
            Int64 espacoLivreProvavel = 0;
            System.IO.DirectoryInfo startPath = new DirectoryInfo(path);
            System.IO.DriveInfo drive = new DriveInfo(path);
            // A missing directory gives 0, the same value as a full disk. The DriveInfo is built
            // before this check, so a path it rejects throws even when the directory does not
            // exist. The MB conversion matches the one in the drive report.
            if (startPath.Exists == true)
            {
                espacoLivreProvavel = (long)System.Math.Floor(drive.AvailableFreeSpace / System.Math.Pow(2, 20));
            }
            return espacoLivreProvavel;
        }
        public static String LocalInstalacaoDoSistema()
        {
            // The root of the System32 folder is the Windows drive root, e.g.
            // "C:\Windows\system32" → "C:\".
            return Path.GetPathRoot(Environment.SystemDirectory);

        }
        public static String ObterCaminhoDaPastaArquivosDeProgramas()
        {
            // For a 32-bit process on 64-bit Windows this returns the Program Files (x86) folder,
            // so the result depends on how the program is built.
            return Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);

        }

        public static String ObterCaminhoDaPastaArquivosSystem32()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.System);

        }

        public static String ObterCaminhoDeInstalacaoDoSistema(String pastaDosistema)
        {
            // Joins the parts with a single backslash, so "RalneRel" gives "C:\Program
            // Files\RalneRel" on a default layout. An argument that starts with a backslash
            // produces a doubled separator.
            return Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\" + pastaDosistema;

        }
        /// <summary>
        /// Busca o NetExe em uma pasta padrão, se existir retorna o caminho e nome do arquivo;
        /// </summary>
        /// <returns>caminho e nome arquivo ou "";</returns>
        public static String ObterNomeECaminhoDoAquivoNetEXE()
        {
            // Returns the full path only if the file is present, otherwise an empty string, so
            // callers must test for "" before using it.
            String caminhoNetExe = Environment.GetFolderPath(Environment.SpecialFolder.System);
            caminhoNetExe += @"\net.exe";
            if (!File.Exists(caminhoNetExe))
            {
                caminhoNetExe = "";
            }

            return caminhoNetExe;
        }
        /// <summary>
        /// Busca o scExe em uma pasta padrão, se existir retorna o caminho e nome do arquivo;
        /// </summary>
        /// <returns>caminho e nome arquivo ou "";</returns>
        public static String ObterNomeECaminhoDoAquivoScEXE()
        {
            // Same contract as the net.exe lookup: a full path when sc.exe exists, otherwise an
            // empty string.
            String caminhoNetExe = Environment.GetFolderPath(Environment.SpecialFolder.System);
            caminhoNetExe += @"\sc.exe";
            if (!File.Exists(caminhoNetExe))
            {
                caminhoNetExe = "";
            }

            return caminhoNetExe;
        }

        /// <summary>
        /// Metodo verifica se caminho informado existe;
        /// </summary>
        /// <param name="path">String caminho;</param>
        /// <returns>bool: true caso exista</returns>
        public static bool ExsiteCaminhoEscolhido(String path)
        {
            bool existe = false;
            // DirectoryInfo.Exists is false for a path that names a file, so only folders count as
            // existing here.
            DirectoryInfo startPath = new DirectoryInfo(path);
            if (startPath.Exists == true)
            {
                existe = true;
            }
            return existe;

        }
        public static bool CriaPastaInstalacao(string caminho)
        {
            bool eCriado = false;
            DirectoryInfo di = null;
            try
            {
                // CreateDirectory also succeeds when the folder already exists and returns it, so
                // true does not mean a new folder was made. Any failure, such as a bad path or
                // missing permission, is caught and gives false.
                di = Directory.CreateDirectory(caminho);
            }
            catch
            {
                return false;
            }
            if (!String.IsNullOrEmpty(di.Name))
            {
                eCriado = true;
            }
            return eCriado;
        }

        /// <summary>
        /// Destrói Pasta se esta estiver vazia;
        /// </summary>
        /// <param name="caminho">String do caminho e/ou nome da pasta;</param>
        public static void DestroiPastaVazia(String caminho)
        {

            try
            {
                // Without the recursive flag, Directory.Delete throws when the folder holds
                // anything. The blocking message box therefore appears only after an empty folder
                // is really removed. That exception, a missing folder and every other error are
                // swallowed.
                Directory.Delete(caminho);
                MessageBox.Show("Apagou: " + caminho);
            }
            catch
            {

            }
        }

        public static void PermisaoTotalPasta(String pasta)
        {
            if (!Directory.Exists(pasta))
            {
                return;
            }
            try
            {

                DirectoryInfo di = new DirectoryInfo(pasta);
                di.GetAccessControl();
                if (di.Exists)
                {
                    // ObjectInherit and ContainerInherit make the new rule flow to files and
                    // subfolders. NoPropagateInherit limits that flow to direct children, not
                    // their descendants.
                    DirectorySecurity ds = di.GetAccessControl();
                    // Full control goes to the current user only, not to every user of the machine.
                    ds.AddAccessRule(
                        new FileSystemAccessRule(
                        WindowsIdentity.GetCurrent().User,
                        FileSystemRights.FullControl,
                        InheritanceFlags.ObjectInherit | InheritanceFlags.ContainerInherit,
                        PropagationFlags.NoPropagateInherit,
                        AccessControlType.Allow));
                    // Writes the changed ACL back to the folder; until this call the added rule
                    // exists only in memory. Failures here are swallowed, so the caller cannot
                    // tell whether the grant took effect.
                    di.SetAccessControl(ds);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// subroutine to determine if the user has permission to write to the
        /// specified file or directory.
        /// </summary>
        /// <param name="diretorio">
        /// String of directory or file name
        /// </param>
        /// <returns>
        /// true if the user has write permissions
        /// </returns>
        public static bool PermissaoEscrita(string diretorio)
        {
            try
            {
                FileSystemSecurity security;
                if (File.Exists(diretorio))
                {
                    security = File.GetAccessControl(diretorio);
                }
                else
                {
                    security = Directory.GetAccessControl(diretorio);
                }
                // Reads both explicit and inherited rules, translated to account names. Identities
                // that cannot be translated stay as SID strings and are handled below.
                var rules = security.GetAccessRules(true, true, typeof(NTAccount));

                var currentuser = new WindowsPrincipal(WindowsIdentity.GetCurrent());
                bool result = false;
                foreach (FileSystemAccessRule rule in rules)
                {
                    // FileSystemRights.Write already covers WriteData, AppendData, WriteAttributes
                    // and WriteExtendedAttributes, so a rule holding any one of those bits counts.
                    if (0 == (rule.FileSystemRights &
                        (FileSystemRights.WriteData | FileSystemRights.Write)))
                    {
                        continue;
                    }

                    // Untranslated identities start with "S-1-" and are checked by SID. All others
                    // are checked by account name through group membership, e.g. BUILTIN\Users.
                    if (rule.IdentityReference.Value.StartsWith("S-1-"))
                    {
                        var sid = new SecurityIdentifier(rule.IdentityReference.Value);
                        if (!currentuser.IsInRole(sid))
                        {
                            continue;
                        }
                    }
                    else
                    {
                        if (!currentuser.IsInRole(rule.IdentityReference.Value))
                        {
                            continue;
                        }
                    }

                    // A matching Deny returns false at once, whatever its position relative to
                    // Allow rules. If no matching Allow rule is found, the result stays false.
                    if (rule.AccessControlType == AccessControlType.Deny)
                        return false;
                    if (rule.AccessControlType == AccessControlType.Allow)
                        result = true;
                }
                return result;
            }
            catch
            {
                // Any failure, such as a missing path or no right to read the ACL, is reported as
                // no write permission.
                return false;
            }
        }

        /// <summary>
        /// Busca extra o nome do arquivo sem extensão;
        /// </summary>
        /// <param name="nomeCompletoArquivo">nome com extensão e/ou caminho do arquivo</param>
        /// <returns>String: nome arquivo sem extensão</returns>
        public static String ObtemNomeArquivoExecutavelSemExtensao(String nomeCompletoArquivo)
        {
            String nomeArquivoSemExtensao = null;
            String extensao = Path.GetExtension(nomeCompletoArquivo);

            // Only a case-insensitive ".exe" extension yields a name: "C:\app\Setup.EXE" →
            // "Setup", while "notes.txt" or a name with no extension gives null.
            if (!String.IsNullOrEmpty(extensao))
            {
                if (extensao.Equals(".exe", StringComparison.OrdinalIgnoreCase))
                {
                    nomeArquivoSemExtensao = Path.GetFileNameWithoutExtension(nomeCompletoArquivo);
                }
            }
            return nomeArquivoSemExtensao;
        }
        public static void ConcederPermissao(String pastaOuArquivo)
        {

            // Returns silently when the path is neither a folder nor a file. Past this point
            // nothing is caught, so failures reading or writing the ACL throw to the caller.
            if (!(Directory.Exists(pastaOuArquivo)) && !(File.Exists(pastaOuArquivo)))
            {
                return;
            }

            // Get the current user
            string currentUser = WindowsIdentity.GetCurrent().Name;

            // Get the ACL (Access Control List) for the file
            FileSecurity fSecurity = File.GetAccessControl(pastaOuArquivo);

            // Create a new FileSystemAccessRule
            FileSystemAccessRule newRule = new FileSystemAccessRule(currentUser, FileSystemRights.Write, AccessControlType.Allow);

            // Add the FileSystemAccessRule to the security settings
            fSecurity.AddAccessRule(newRule);

            // Set the new access settings
            File.SetAccessControl(pastaOuArquivo, fSecurity);
        }
    }
}
