using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.IO;
using System.ServiceProcess;
using System.Linq;

namespace CalneRio.NUCLEO{

    /// <summary>
    /// Starts, stops and finds processes by executable path or process id. Most methods wrap any
    /// failure in a new Exception that carries only the original message.
    /// </summary>
    public class TEProcessos
    {
        /** @brief Obtém todos os processos Executáveis em execução. Retorna uma lista de strings com os nomes compostos dos diretorios e arquivos dos processos em execução. e uma lista com nomes dos Arquivos em execução
       * @params List<Process> : um vetor de Process contendo informações sobre cada Processo do tipo EXECUTÁVEL em execução no momento da chamada da função.
       *  @return List<string> : vetor de Strings de nomes dos processos em execução no momento da chamada da função
       * */
        public static List<string> ObtemListaDeTodosOsNomesDosArquivosEProcessosEmExecucaoNoSistema(out List<Process> lstProcessos)
        {
            List<string> lstProcessosEmExecucao = new List<string>();
            lstProcessos = null;

            try
            {
                lstProcessos = Process.GetProcesses().ToList();

                foreach (Process processo in lstProcessos)
                {
                    // The executable's path comes from the main module. A process that has exited,
                    // or whose module can't be read, is passed over.
                    try
                    {
                        lstProcessosEmExecucao.Add(processo.MainModule.FileName);
                    }
                    catch
                    {
                    }
                }

            }
            catch (Exception e)
            {
                throw new Exception("Erro! Classe: TEGerenciaProgramasExternos. Método: ObtemListaDeTodosOsNomesDosArquivosEProcessosEmExecucaoNoSistema. " + e.Message);
            }

            return lstProcessosEmExecucao;

        }

        /** @brief Inicializa os processos EXECUTÁVEIS passados como parametro string nomeArquivoExecutavel e int argumentos. Retorna o ID do processo. 
       * @params string nomeArquivoExecutavel: nome completo do arquivo com o seu caminho físico no COMPUTADOR ↪ ["C:\xXxX\DiretorioX\NomeDoArquivo.exe"]
       * @params string argumentos : sinalizadores do executável.
       *  @return int
       * */
        public static int StartProgram(string arquivoExeName, string argumentos, bool maximizado = false)
        {
            Process processo = null;

            int identificadorDoProcessoRetornoDaFuncao = -1;

            try
            {
                processo = new Process();
                processo.StartInfo.FileName = System.IO.Path.GetFileName(arquivoExeName);
                processo.StartInfo.WorkingDirectory = System.IO.Path.GetDirectoryName(arquivoExeName);
                processo.StartInfo.Arguments = argumentos;

                if (maximizado)
                {
                    processo.StartInfo.WindowStyle = ProcessWindowStyle.Maximized;
                }
                else
                {
                    processo.StartInfo.WindowStyle = ProcessWindowStyle.Minimized;
                }

                processo.Start();
                identificadorDoProcessoRetornoDaFuncao = processo.Id;
            }
            catch (Exception e)
            {
                throw new Exception("Erro! Classe: TEGerenciaProgramasExternos. Método: StartProgram. " + e.Message);
            }

            return identificadorDoProcessoRetornoDaFuncao;
        }

        /** @brief Stop processos usando o nome e caminho completo de um Arquivo Executável no disco. 
       *  @params string nomeComCaminhoArquivoExecutavel: nome completo e caminho do Arquivo no COMPUTADOR.
       *  @return void
       * */
        public static void StopProgram(string nomeComCaminhoArquivoExecutavel)
        {
            try
            {
                // The process name is the executable's file name without its extension, as in
                // RestartProgram, so nothing is launched to learn it.
                string nomeDoProcesso = System.IO.Path.GetFileNameWithoutExtension(nomeComCaminhoArquivoExecutavel);

                Process[] processos = Process.GetProcessesByName(nomeDoProcesso);

                foreach (var p in processos)
                {
                    try
                    {
                        // Responsive processes get a polite close request, while hung ones are
                        // killed. Errors for processes that have already exited are ignored one by
                        // one.
                        if (p.Responding)
                        {
                            p.CloseMainWindow();
                        }
                        else
                        {
                            p.Kill();
                        }

                    }
                    catch
                    {
                        // Process has closed before it could react or exited already, or it closed so fast that we never identified it as existing
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception("Erro! Classe: TEGerenciaProgramasExternos. Método: StopProgram. " + e.Message);
            }
        }

        /** @brief Stop processos usando o ID do processo
        *  @params int processId: ID do processo
        *  @return Boolean
        * */
        public static bool StopProgram(int processId)
        {
            bool processoFinalizado = false;

            try
            {

                Process pr = Process.GetProcessById(processId);
                pr.Kill();
                // Kill does not wait for the process to exit, so it is waited on, up to 10 s,
                // before HasExited is read.
                pr.WaitForExit(10 * 1000);
                processoFinalizado = pr.HasExited;

            }
            catch (Exception e)
            {
                throw new Exception("Erro! Classe: TEGerenciaProgramasExternos. Método: StopProgram. " + e.Message);
            }

            return processoFinalizado;
        }

        /** @brief Finaliza completamente um processo e o(s) inicia novamente usando apenas o nome completo com o caminho físico do programa EXECUTÁVEL. 
        *  Ou seja, Finaliza todos os processos em execução cujos nomes são iguais ao nome da String  [nomeComCaminhoArquivoExecutavel] e inicializa o programa/processo
        *  associado ao caminho completo do arquivo passado na String [nomeComCaminhoArquivoExecutavel]. 
        * @params string nomeComCaminhoArquivoExecutavel: nome completo do arquivo com o caminho físico no COMPUTADOR ↪ ["C:\xXxX\DiretorioX\NomeDoArquivo.exe"]
        *  @return void
        * */
        public static void RestartProgram(string nomeComCaminhoArquivoExecutavel, int timeoutMilliseconds = 10000)
        {
            string argumentoExecutavel = "";
            Process processoIniciado = null;
            bool programaMaximizado = false;

            try
            {
                var startTime = Environment.TickCount;

                Process[] processosCujoCaminhoEArquivoForEsteParametro_nomeComCaminhoArquivoExecutavel = Process.GetProcessesByName(System.IO.Path.GetFileNameWithoutExtension(nomeComCaminhoArquivoExecutavel));

                foreach (Process processo in processosCujoCaminhoEArquivoForEsteParametro_nomeComCaminhoArquivoExecutavel)
                {
                    try
                    {
                        processo.Refresh();
                        if (!processo.HasExited)
                        {
                            // StartInfo of enumerated processes does not reflect how they were
                            // launched. Arguments are usually empty and the style is usually not
                            // Maximized, so the restart is normally minimized with no arguments.
                            programaMaximizado = processo.StartInfo.WindowStyle.Equals(ProcessWindowStyle.Maximized);
                            argumentoExecutavel = processo.StartInfo.Arguments;

                            if (processo.Responding)
                            {
                                processo.CloseMainWindow();
                            }
                            else
                            {
                                processo.Kill();
                            }
                            // The new instance starts only after the old one has ended, or the
                            // timeout, counted from the start of the restart, has run out.
                            processo.WaitForExit(Math.Max(0, timeoutMilliseconds - (Environment.TickCount - startTime)));

                        }

                    }
                    catch (InvalidOperationException)
                    {
                        // Process is already exited
                    }
                }

                processoIniciado = new Process();
                processoIniciado.StartInfo.FileName = System.IO.Path.GetFileName(nomeComCaminhoArquivoExecutavel);
                processoIniciado.StartInfo.WorkingDirectory = System.IO.Path.GetDirectoryName(nomeComCaminhoArquivoExecutavel);
                processoIniciado.StartInfo.Arguments = argumentoExecutavel;

                if (programaMaximizado)
                {
                    processoIniciado.StartInfo.WindowStyle = ProcessWindowStyle.Maximized;
                }
                else
                {
                    processoIniciado.StartInfo.WindowStyle = ProcessWindowStyle.Minimized;
                }

                processoIniciado.Start();

                int identificadorDoProcessoRetornoDaFuncao = processoIniciado.Id;

            }
            catch (Exception e)
            {
                // The message names StopProgram even though this is RestartProgram.
                throw new Exception("Erro! Classe: TEGerenciaProgramasExternos. Método: StopProgram. " + e.Message);
            }

        }

        /** @brief Obtém o nome de um processo usando o nome completo com o caminho físico do programa EXECUTÁVEL. O processo é iniciado e finalizado em seguida.
        * @params string nomeCompletoArquivoExecutavel: nome completo do arquivo com o caminho físico no COMPUTADOR ↪ ["C:\xXxX\DiretorioX\NomeDoArquivo.exe"]
        * @params string argumentos : sinalizadores do executável.
        *  @return string
        * */
        public static string ObtemNomeDoProcessoPorNomeDoExecutavel(string nomeCompletoArquivoExecutavel, string argumentos)
        {
            string nomeProcesso = null;

            try
            {
                int processId = TEProcessos.StartProgram(nomeCompletoArquivoExecutavel, argumentos);
                Process processoIniciado = Process.GetProcessById(processId);

                nomeProcesso = processoIniciado.ProcessName;

                processoIniciado.Kill();
            }
            catch (Exception e)
            {
                throw new Exception("Erro! Classe TEProcessos. Método: ObtemNomeDoProcessoPorNomeDoExecutavel" + e.Message);
            }

            return nomeProcesso;
        }


        /** @brief Obtem em quais processos os arquivos de um diretorio estão em execucão
        * @params string diretorio Diretório cujos arquivos são verificados
        * @params List<string> lstNomeArqExecDir Carrega os arquivos(com diretórios) abertos
        *  @return List<Process> Devolve 1 processo para cada arquivo(com diretórios) encontrado
        * */
        public static List<Process> ObtemOsProcessoEmExecucaoNumUnicoDiretorio(string diretorio, out List<string> lstNomeArqExecDir)
        {
            lstNomeArqExecDir = new List<string>();
            List<Process> lstProcessosEmExecucao = new List<Process>();
            List<Process> lstProcessos = null;
            List<string> lstNomesArquivos = null;
            Process processo = null;

            try
            {
                // Holds full paths, and matching below is exact and case-sensitive against
                // each process's executable path (MainModule.FileName).
                List<string> lstNomeArquivosDoDiretorios = Directory.GetFiles(diretorio).ToList();

                lstNomesArquivos = ObtemListaDeTodosOsNomesDosArquivosEProcessosEmExecucaoNoSistema(out lstProcessos);

                foreach (string nomeArqDiretorio in lstNomeArquivosDoDiretorios)
                {
                    if (lstNomesArquivos.Contains(nomeArqDiretorio))
                    {
                        lstNomeArqExecDir.Add(nomeArqDiretorio);
                        processo = lstProcessos.FirstOrDefault(x =>
                        {
                            try { return x.MainModule.FileName.Equals(nomeArqDiretorio); }
                            catch { return false; }
                        });

                        if (processo != null)
                        {
                            lstProcessosEmExecucao.Add(processo);
                        }

                    }
                }

            }
            catch (Exception e)
            {
                // A folder that can't be listed is an error, not a folder where nothing runs.
                throw new Exception("Erro! Classe: TEProcessos. Método: ObtemOsProcessoEmExecucaoNumUnicoDiretorio. " + e.Message);
            }
            return lstProcessosEmExecucao;
        }


        /** @brief Obtem o nome dos serviços. Depois, os PARA e mata seus processos. 
       *  @params void
       *  @return void
       * */

        public static void PararProgramasExternosEServicosAssociadosAosExecutaveisDeUmDiretorio(string caminhoENomeDaPastaOuArquivo, int timeOutMilisegundos = 10000)
        {
            List<Process> lstProcessos = new List<Process>();
            // Called outside the try, so its exceptions are not wrapped.
            List<ServiceController> lstNomeServicosAtualmenteRodandoNumDiretorio = TEServicos.ObtemListaDeNomesDosServicosAssociadoAosArquivosDeUmDiretorio(caminhoENomeDaPastaOuArquivo, out lstProcessos);

            try
            {
                // Services are stopped before their processes, so that a service cannot restart a
                // process that was just killed.
                if (lstNomeServicosAtualmenteRodandoNumDiretorio != null && lstNomeServicosAtualmenteRodandoNumDiretorio.Count > 0)
                {
                    foreach (var servicoNumDiretorio in lstNomeServicosAtualmenteRodandoNumDiretorio)
                    {
                        TEServicos.StopService(servicoNumDiretorio.ServiceName, timeOutMilisegundos);
                    }
                }


                if (lstProcessos != null && lstProcessos.Count > 0)
                {
                    foreach (var processo in lstProcessos)
                    {
                        // A service's process has already ended with its service above.
                        if (!processo.HasExited)
                        {
                            TEProcessos.StopProgram(processo.Id);
                        }
                    }

                }

            }
            catch (Exception e)
            {
                throw new Exception("Erro! Classe: TEProcessos. Método: StopProgram. " + e.Message);
            }

        }



    }


}
