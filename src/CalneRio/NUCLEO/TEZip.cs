/*
 * Builds and extracts zip archives, using System.IO.Compression for plain archives and SharpZipLib
 * for password-protected ones, and walks folders recursively to collect files. Both SharpZipLib
 * extractors pass each entry path to VerificaCaminhoDentroDaPasta before writing, which throws
 * when the path resolves outside the destination. DescompactaZip first clears an existing
 * destination through the deletion helpers. Those helpers use other classes to grant full
 * permission and stop programs and services tied to the folder's executables, then delete files
 * and folders bottom-up. Failures are reported in different ways: some methods return false, some
 * show a MessageBox and go on, and others throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;
using System.IO;
using ICSharpCode.SharpZipLib.Core;
using System.Windows.Forms;
using System.Diagnostics;

namespace CalneRio.NUCLEO
{
    public class TEZip
    {
        public static bool CompactaZip(String pastaDeEntrada, String pastaDeSaidaComNomeDoArquivoZip)
        {
            bool retorno = false;
            try
            {
                // CreateFromDirectory throws if the output file exists, so an old archive is
                // removed first. Entries are named relative to the input folder, and the folder
                // itself gets no entry.
                if (File.Exists(pastaDeSaidaComNomeDoArquivoZip))
                    File.Delete(pastaDeSaidaComNomeDoArquivoZip);
                
                /// Caminho das pastas
                System.IO.Compression.ZipFile.CreateFromDirectory(pastaDeEntrada, pastaDeSaidaComNomeDoArquivoZip);
                retorno = true;
            }
            catch(Exception)
            {
                return false;
            }
            return retorno;
        }

        /// <summary>
        /// Writes a password-protected zip of the paths the helper lists for pathOrigem, each named
        /// by its path relative to pathOrigem. The loop stops at the first file that fails and
        /// shows that file's name; the using blocks still close both streams.
        /// </summary>
        public static void CompactarZipComSenha(string pathOrigem, string pathDestinoWithFileNameZip, string senha)
        {
            if (File.Exists(pathDestinoWithFileNameZip))
                File.Delete(pathDestinoWithFileNameZip);

            string nomeArq = "";
            using (FileStream fsOut = File.Create(pathDestinoWithFileNameZip))
            {
                using (ZipOutputStream zipStream = new ZipOutputStream(fsOut))
                {
                    try
                    {
                        //defines the level of compression
                        zipStream.SetLevel(3);
                        // Entries added after this point are encrypted with the password.
                        zipStream.Password = senha;

                        List<String> lstNomesArquivos =
                            RalneRel.UTIL.Arquivos.ObtemPahtCompletoENomeArquivosDoDiretorio(pathOrigem);

                        for(int i=0; i<lstNomesArquivos.Count; i++)
                        {
                            nomeArq = lstNomesArquivos[i];
                            FileInfo fi = new FileInfo(nomeArq);
                            // Example: for pathOrigem C:\Dados and file C:\Dados\sub\a.txt,
                            // removing the folder's length plus one separator leaves sub\a.txt,
                            // which CleanName turns into sub/a.txt. Each listed path must start
                            // with pathOrigem followed by one separator.
                            var newEntry = new ICSharpCode.SharpZipLib.Zip.ZipEntry(
                            ICSharpCode.SharpZipLib.Zip.ZipEntry.CleanName(nomeArq.Remove(0, pathOrigem.Length + 1)));
                            newEntry.DateTime = fi.LastWriteTime;
                            newEntry.Size = fi.Length;
                            zipStream.PutNextEntry(newEntry);

                            // Zip the file in buffered chunks
                            // the "using" will close the stream even if an exception occurs
                            byte[] buffer = new byte[4096];
                            using (FileStream streamReader = File.OpenRead(lstNomesArquivos[i]))
                            {
                                StreamUtils.Copy(streamReader, zipStream, buffer);
                            }
                            zipStream.CloseEntry();
                        }
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("Erro" + nomeArq);
                    }
                }
            }
        }

        /// <summary>
        /// Recursive form: adds the files of pathOrigem, then calls itself for each subfolder with
        /// the same zipStream by ref. The output file and stream are created only when the
        /// destination file does not exist yet, so the top call opens them and the recursive calls
        /// reuse them. If the file already exists, the zipStream passed in is used. Nothing here
        /// finishes or closes zipStream, so the caller must close it to complete the archive.
        /// </summary>
        public static void CompactarZipComSenha(ref FileStream fsOut, ref ZipOutputStream zipStream, string pathOrigem, string pathDestinoWithFileNameZip, string senha)
        {
            FileStream fileStreamOut = null;

            if (!File.Exists(pathDestinoWithFileNameZip))
            {
                fileStreamOut = File.Create(pathDestinoWithFileNameZip);
                zipStream = new ZipOutputStream(fileStreamOut);
            }
            
            try
            {
                //defines the level of compression
                zipStream.SetLevel(3);
                zipStream.Password = senha;

                //get all files for the specific directory
                foreach (string fileName in Directory.GetFiles(pathOrigem))
                {
                    // Substring(3) cuts the first three characters, the drive prefix of a path
                    // like C:\Dados\a.txt, which gives Dados/a.txt after CleanName. Entries
                    // therefore keep the full folder path below the drive root.
                    FileInfo fi = new FileInfo(fileName);
                    //Add information from the file to the zip
                    var newEntry = new ICSharpCode.SharpZipLib.Zip.ZipEntry(
                    ICSharpCode.SharpZipLib.Zip.ZipEntry.CleanName(fileName.Substring(3)));

                    newEntry.DateTime = fi.LastWriteTime;
                    newEntry.Size = fi.Length;

                    zipStream.PutNextEntry(newEntry);

                    // Zip the file in buffered chunks
                    // the "using" will close the stream even if an exception occurs
                    byte[] buffer = new byte[4096];
                    using (FileStream streamReader = File.OpenRead(fileName))
                    {
                        StreamUtils.Copy(streamReader, zipStream, buffer);
                    }
                    zipStream.CloseEntry();
                }
                //get all directories for the path passed as parameter
                string[] folders = Directory.GetDirectories(pathOrigem);

                for (int i = 0; i < folders.Length; i++)
                {
                    CompactarZipComSenha(ref fsOut, ref zipStream, folders[i], pathDestinoWithFileNameZip, senha);
                }
            }
            catch (Exception)
            {
                // Each recursion level has its own catch, so an error inside a subfolder shows a
                // message and the parent goes on with its next subfolder.
                MessageBox.Show("Erro");
            }
        }

        /// <summary>
        /// Extracts every entry with the password, creates folders as needed, and moves the
        /// progress bar one step per entry while it is below 100. Returns true after the last
        /// entry; any error shows a message and returns false, leaving the entries already written
        /// on disk.
        /// </summary>
        public static bool DescompactarZipComSenha(string pathOrigemWithFileNameZip, string pathDestino, string senha, ref ProgressBar pgb)
        {
            try
            {
                using (Stream fsInput = File.OpenRead(pathOrigemWithFileNameZip))
                {
                    using (ZipFile zf = new ZipFile(fsInput))
                    {
                        zf.Password = senha;
                        string endFileName = "";
                        string thisFolder = "";


                        foreach (ZipEntry zipEntries in zf)
                        {
                            // Example: pathDestino C:\Saida and entry dir/a.txt give
                            // C:\Saida\dir/a.txt, which becomes C:\Saida\dir\a.txt after the
                            // replace.
                            endFileName = pathDestino + Path.DirectorySeparatorChar + zipEntries.Name;
                            endFileName = endFileName.Replace("/", @"\");
                            // The check runs before any folder or file is created, so an entry
                            // like ../x.txt stops extraction here and is reported by the catch.
                            VerificaCaminhoDentroDaPasta(pathDestino + Path.DirectorySeparatorChar, endFileName);

                            // Zip names separate folders with /, so the text before the last / is
                            // the entry's folder. A folder entry such as dir/ gives dir itself,
                            // and a name with no / goes directly into pathDestino.
                            int lastSlash = zipEntries.Name.LastIndexOf("/");
                            if (lastSlash != -1)
                                thisFolder = pathDestino + Path.DirectorySeparatorChar +
                                    zipEntries.Name.Substring(0, lastSlash);
                            else
                                thisFolder = pathDestino;

                            if (!Directory.Exists(thisFolder))
                                Directory.CreateDirectory(thisFolder);

                            if (pathDestino.Length > 0)
                                if (!Directory.Exists(pathDestino))
                                    Directory.CreateDirectory(pathDestino);


                            byte[] buffer = new byte[4096];

                            // A folder entry has nothing to write: its folder was created above.
                            if (zipEntries.IsFile)
                            {
                                using (Stream zipStream = zf.GetInputStream(zipEntries))
                                {

                                    // File.Create replaces the content of any file that already
                                    // exists at the path.
                                    using (Stream fsOutput = File.Create(endFileName))
                                    {
                                        StreamUtils.Copy(zipStream, fsOutput, buffer);
                                    }
                                }
                            }

                            // The cap is fixed at 100, so the bar's Maximum must be at least 100;
                            // a Value above Maximum makes the setter throw, which ends extraction
                            // through the catch.
                            if (pgb.Value < 100)
                                pgb.Value = pgb.Value + 1;
                        }

                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Erro ao descompactar arquivo: " + ex.Message);
                return false;
            }
        }
        /// <summary>
        /// Criptografa um direotorio
        /// </summary>
        /// <param name="sourceDirectory"></param>
        /// <param name="zipFilePath"></param>
        /// <param name="senha"></param>
        public static void CompressDirectory(string sourceDirectory, string zipFilePath, string senha)
        {
            if (File.Exists(zipFilePath))
                File.Delete(zipFilePath);

            // The ZipOutputStream owns the FileStream from File.Create, so closing it also closes
            // the file.
            using (ZipOutputStream zipOutputStream = new ZipOutputStream(System.IO.File.Create(zipFilePath)))
            {
                
                zipOutputStream.Password = senha;

                zipOutputStream.SetLevel(5); // Defina o nível de compressão (0-9)

                // Every entry is placed under the source folder's own name, as traced at
                // AddDirectoryFilesToZip.
                AddDirectoryFilesToZip(sourceDirectory, zipOutputStream);

                // Finish writes the archive's central directory, without which the zip cannot be
                // read.
                zipOutputStream.Finish();
                zipOutputStream.Close();
            }
        }

        /// <summary>
        /// Adds the files of sourceDirectory, each named from pastaAcima, the folder's own name and
        /// the file name, then recurses with pastaAcima extended by the current folder's name.
        /// Example for C:\Dados holding a.txt and Sub\b.txt: the top call adds Dados\a.txt, and the
        /// call for C:\Dados\Sub gets pastaAcima Dados and adds Dados\Sub\b.txt. A folder with no
        /// files adds no entry, so empty folders are not kept.
        /// </summary>
        public static void AddDirectoryFilesToZip(string sourceDirectory, ZipOutputStream zipOutputStream, string pastaAcima = "")
        {
            string[] files = Directory.GetFiles(sourceDirectory);
            
            foreach (string filePath in files)
            {
                ZipEntry entry = null;
                string nomeArq = System.IO.Path.GetFileName(filePath);
                string pathSemNomeArq = System.IO.Path.GetDirectoryName(filePath);

                // The entry is the path of the folders above (none for the compressed folder), the
                // file's own folder name and the file name, so the folder tree comes back whole.
                entry = new ZipEntry(System.IO.Path.Combine(pastaAcima, System.IO.Path.GetFileName(pathSemNomeArq), nomeArq));
                zipOutputStream.PutNextEntry(entry);

                using (FileStream fs = File.OpenRead(filePath))
                {
                    byte[] buffer = new byte[4096];
                    int bytesRead;
                    while ((bytesRead = fs.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        zipOutputStream.Write(buffer, 0, bytesRead);
                    }
                }
            }

            string[] subDirectories = Directory.GetDirectories(sourceDirectory);
            foreach (string subDirectory in subDirectories)
            {
                // GetDirectoryName of the subfolder is the folder being processed, so that
                // folder's name is what gets appended to pastaAcima.
                AddDirectoryFilesToZip(subDirectory, zipOutputStream, System.IO.Path.Combine(pastaAcima, System.IO.Path.GetFileName(System.IO.Path.GetDirectoryName(subDirectory))));
            }
        }

        /// <summary>
        /// Reads entries in order from a password-protected stream and checks each path against
        /// extractPath. It writes files, creating their folders and replacing existing files, and
        /// turns folder entries into folders. Any error, including a failed check, throws to the
        /// caller and leaves the files already written.
        /// </summary>
        public static void Decompress(string zipFilePath, string extractPath, string senha)
        {
            using (ZipInputStream zipInputStream = new ZipInputStream(System.IO.File.OpenRead(zipFilePath)))
            {
                zipInputStream.Password = senha;

                ZipEntry zipEntry;
                while ((zipEntry = zipInputStream.GetNextEntry()) != null)
                {
                    // Path.Combine returns the entry name alone when it is rooted, so an absolute
                    // entry is caught by the check that follows.
                    string filePath = Path.Combine(extractPath, zipEntry.Name);
                    VerificaCaminhoDentroDaPasta(extractPath, filePath);

                    if (zipEntry.IsFile)
                    {
                        string directory = Path.GetDirectoryName(filePath);
                        if (!Directory.Exists(directory))
                        {
                            Directory.CreateDirectory(directory);
                        }

                        using (FileStream fs = File.Create(filePath))
                        {
                            byte[] buffer = new byte[4096];
                            int bytesRead;
                            // Read returns only the current entry's decompressed data, and 0 at
                            // the end of that entry.
                            while ((bytesRead = zipInputStream.Read(buffer, 0, buffer.Length)) > 0)
                            {
                                fs.Write(buffer, 0, bytesRead);
                            }
                        }
                    }
                    else if (zipEntry.IsDirectory)
                    {
                        Directory.CreateDirectory(filePath);
                    }
                }
            }
        }

        /// <summary>
        /// Resolves both paths to full form, with an empty base meaning the current directory, and
        /// throws IOException unless the target starts with the base plus a separator, ignoring
        /// case. Example: base C:\Saida and entry ..\x.txt resolve to C:\Saida\ and C:\x.txt, which
        /// throws. The added separator keeps C:\Saida2\a.txt from passing as inside C:\Saida.
        /// </summary>
        private static void VerificaCaminhoDentroDaPasta(string pastaBase, string caminho)
        {
            string baseCompleta = Path.GetFullPath(String.IsNullOrEmpty(pastaBase) ? "." : pastaBase);
            if (!baseCompleta.EndsWith(Path.DirectorySeparatorChar.ToString()))
                baseCompleta += Path.DirectorySeparatorChar;

            string caminhoCompleto = Path.GetFullPath(caminho);
            if (!caminhoCompleto.StartsWith(baseCompleta, StringComparison.OrdinalIgnoreCase))
                throw new IOException("Entrada fora da pasta de destino: " + caminho);
        }

        /// <summary>
        /// Deletes an existing output folder and everything in it, then extracts into a fresh one;
        /// ExtractToDirectory throws on a file that already exists, which the deletion avoids. Any
        /// failure returns false.
        /// </summary>
        public static bool DescompactaZip(String pastaDeEntradaComNomeDoArquivoZip, String pastaDeSaida)
        {
            bool retorno = false;
            try
            {
                if (Directory.Exists(pastaDeSaida))
                    DeletaDirESubsIncondicional(pastaDeSaida);

                System.IO.Compression.ZipFile.ExtractToDirectory(pastaDeEntradaComNomeDoArquivoZip, pastaDeSaida);
                retorno = true;
            }
            catch (Exception)
            {
                return false;
            }
            return retorno;
        }

        /// <summary>
        /// Deletes bottom-up: grants full permission, stops programs and services tied to the
        /// folder's executables, deletes its files, recurses into each subfolder, and then removes
        /// the folder itself. Directory.Delete without recursion needs an empty folder, which is
        /// why the contents go first. An error at any depth surfaces as one exception with a fixed
        /// message.
        /// </summary>
        public static void DeletaDirESubsIncondicional(String diretorioRaizADeletar)
        {
            try
            {
                RalneRelArquivosInstalador.PermisaoTotalPasta(diretorioRaizADeletar);
                TEProcessos.PararProgramasExternosEServicosAssociadosAosExecutaveisDeUmDiretorio(diretorioRaizADeletar);
                DeletaArquivosIncondicional(diretorioRaizADeletar);

                List<String> subdiretorios = Directory.GetDirectories(diretorioRaizADeletar).ToList();
                foreach (String it in subdiretorios)
                    DeletaDirESubsIncondicional(it);

                Directory.Delete(diretorioRaizADeletar);

            }
            catch (Exception)
            {
                throw new Exception("Erro! Classe ... Método: DeletaArquivosIncondicional.");
            }
        }

        /// <summary>
        /// Accepts either a folder, deleting only its direct files, or a single file; a path that
        /// is neither does nothing. The permission and stop steps run again for each file before it
        /// is deleted.
        /// </summary>
        public static void DeletaArquivosIncondicional(String diretorioRaizDosArquivos)
        {
            try
            {
                if (Directory.Exists(diretorioRaizDosArquivos))
                {
                    RalneRelArquivosInstalador.PermisaoTotalPasta(diretorioRaizDosArquivos);
                    TEProcessos.PararProgramasExternosEServicosAssociadosAosExecutaveisDeUmDiretorio(diretorioRaizDosArquivos);

                    String[] nomesArq = Directory.GetFiles(diretorioRaizDosArquivos);
                    String[] nomesSubdiretorioRemover = Directory.GetDirectories(diretorioRaizDosArquivos);

                    foreach (String arq in nomesArq)
                    {
                        RalneRelArquivosInstalador.PermisaoTotalPasta(arq);
                        TEProcessos.PararProgramasExternosEServicosAssociadosAosExecutaveisDeUmDiretorio(arq);
                        // File.Delete fails on a read-only file, so the attributes are reset to
                        // Normal first.
                        File.SetAttributes(arq, FileAttributes.Normal);
                        System.IO.File.Delete(arq);
                    }
                }
                else if (File.Exists(diretorioRaizDosArquivos)) 
                {
                    RalneRelArquivosInstalador.PermisaoTotalPasta(diretorioRaizDosArquivos);
                    TEProcessos.PararProgramasExternosEServicosAssociadosAosExecutaveisDeUmDiretorio(diretorioRaizDosArquivos);
                    File.SetAttributes(diretorioRaizDosArquivos, FileAttributes.Normal);
                    File.Delete(diretorioRaizDosArquivos);
                }
            }
            catch (Exception)
            {
                throw new Exception("Erro! Classe ... Método: DeletaArquivosIncondicional.");
            }
        }

        /// <summary>
        /// Kills each process that has the file loaded and waits up to 10 seconds (10 * 1000 ms)
        /// for each one; an exception from Kill reaches the caller and stops the rest.
        /// </summary>
        public static void KillProcessesAssociatedToFile(string file)
        {
            GetProcessesAssociatedToFile(file).ForEach(x =>
            {
                x.Kill();
                x.WaitForExit(10 * 1000);
            });
        }

        /// <summary>
        /// Compares each process's module paths with the file after lowercasing both, so the match
        /// ignores case but needs the same full path. A process's main executable is among its
        /// modules.
        /// </summary>
        public static List<Process> GetProcessesAssociatedToFile(string file)
        {
            return
                Process
                    .GetProcesses()
                    .Where(x =>
                    {
                        // A process whose modules can't be read (another user's or the system's,
                        // or one that has just exited) is passed over.
                        try { return !x.HasExited && x.Modules.Cast<ProcessModule>().ToList().Exists(y => y.FileName.ToLowerInvariant() == file.ToLowerInvariant()); }
                        catch { return false; }
                    })
                    .ToList();
        }

        /// <summary>
        /// Lists every file and folder under the root and writes a zip with one entry for each,
        /// named relative to the root. It shows a message when finished or when it fails.
        /// </summary>
        public static void CriaEAdicionaAraquivoCompactadoZip(String caminhoACompactar, String caminhoSaidaArquivoZip)
        {
            List<String> lstArqEDiretorioACompactar = new List<string>();
            ObtemArquivosDeUmDiretorioESubdiretorios(caminhoACompactar, ref lstArqEDiretorioACompactar);

            FileStream fs = null;
            try
            {
                fs = new FileStream(caminhoSaidaArquivoZip, FileMode.Create);

                System.IO.Compression.ZipArchive archive = new System.IO.Compression.ZipArchive(fs, System.IO.Compression.ZipArchiveMode.Create);

                for (int i = 0; i < lstArqEDiretorioACompactar.Count; i++)
                {
                    // Substring(length + 1) drops the root and its separator: root C:\Dados and
                    // C:\Dados\sub\a.txt give sub\a.txt.
                    if(lstArqEDiretorioACompactar[i].Length > caminhoACompactar.Length)
                    {
                        string nomeArq = lstArqEDiretorioACompactar[i].Substring(caminhoACompactar.Length + 1);

                        // A folder becomes a folder entry named by its path relative to the root,
                        // ending with a separator; a file, with or without an extension, an entry
                        // with its content.
                        if(Directory.Exists(lstArqEDiretorioACompactar[i]))
                            archive.CreateEntry(nomeArq + System.IO.Path.DirectorySeparatorChar);
                        else
                        {
                            System.IO.Compression.ZipFileExtensions.CreateEntryFromFile(archive,
                                lstArqEDiretorioACompactar[i], nomeArq);
                        }
                    }
                }
                // Disposing the archive writes its central directory, which must happen while the
                // file stream is still open.
                archive.Dispose();
                fs.Close();

                MessageBox.Show("Acabou");

            }
            catch (Exception ex)
            {
                // The output file is released even when an entry could not be added.
                if (fs != null)
                    fs.Close();
                MessageBox.Show("Não foi possível criar o arquivo zip nem adicionar arquivos a ele.");
            }
        }

        /// <summary>
        /// Lazily yields the folder's files, then for each subfolder yields the subfolder itself
        /// followed by everything under it, depth first. Errors from reading a folder surface while
        /// the caller iterates.
        /// </summary>
        public static IEnumerable<FileSystemInfo> AllFilesAndFolders(DirectoryInfo dir)
        {
            foreach (System.IO.FileInfo f in dir.GetFiles())
                yield return f;

            foreach (System.IO.DirectoryInfo d in dir.GetDirectories())
            {
                yield return d;
                foreach (System.IO.FileSystemInfo o in AllFilesAndFolders(d))
                    yield return o;
            }
        }

        /// <summary>
        /// Zips only the files from AllFilesAndFolders, each named relative to entrada, so folders
        /// without files leave no entry. The archive is disposed before the file stream, which
        /// completes the zip.
        /// </summary>
        public static void Test(String entrada, String nomeArq)
        {
            DirectoryInfo dirInfo = new DirectoryInfo(entrada);
            using (FileStream fileStream = new FileStream(nomeArq, FileMode.Create))
            using (var archive = new System.IO.Compression.ZipArchive(fileStream, System.IO.Compression.ZipArchiveMode.Create))
            {
                foreach (System.IO.FileInfo fileInfo in AllFilesAndFolders(dirInfo).Where(o => o is System.IO.FileInfo))
                {
                    string entryName = fileInfo.FullName.Substring(dirInfo.FullName.Length + 1);
                    System.IO.Compression.ZipFileExtensions.CreateEntryFromFile(archive, fileInfo.FullName, entryName);
                }
            }
        }

        /// <summary>
        /// Obtem uma lista com o caminho de todos os arquivos e subdiretorios dentro do path passado como parametro
        /// </summary>
        /// <param name="caminhoDir"></param>
        /// <param name="lstArquivos"></param>
        /// <returns></returns>
        public static List<String> ObtemArquivosDeUmDiretorioESubdiretorios(String caminhoDir, ref List<String> lstArquivos)
        {
            //Process all files directly under a directory

            try
            {
                // Appends to the caller's list and returns that same list: a folder's files come
                // first, then each subfolder followed by its own contents.
                foreach (String f in Directory.GetFiles(caminhoDir))
                {
                    lstArquivos.Add(f);
                }

                //Process all subdirectories by recursively calling this routine
                String[] subdirectoryEntries = Directory.GetDirectories(caminhoDir);

                for (int i = 0; i < subdirectoryEntries.Length; i++)
                {
                    string subdir = subdirectoryEntries[i];
                    lstArquivos.Add(subdir);

                    ObtemArquivosDeUmDiretorioESubdiretorios(subdirectoryEntries[i], ref lstArquivos);
                }
            }
            catch (Exception ex)
            {
                // Each recursion level has its own catch, so an unreadable folder shows a message
                // and cuts only its own part of the walk. The list then comes back incomplete with
                // no exception.
                MessageBox.Show("Erro ao ler arquivo");
            }

            return lstArquivos;
        }

        /// <summary>
        /// Writes one path per line and replaces any existing file; an empty list leaves an empty
        /// file.
        /// </summary>
        public static void GravaNomesArquivosDiretorio(string nomeArquivo, List<string> lst)
        {
            string[] nomesArquivos = new string[lst.Count];

            for(int i=0; i<nomesArquivos.Length; i++)
            {
                nomesArquivos[i] = lst[i];
            }
            
            System.IO.File.WriteAllLines(nomeArquivo, nomesArquivos);
        }
    }
}
