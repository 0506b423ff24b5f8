/*
 * Controls Windows services through ServiceController (start, stop and restart) and
 * ServiceInstaller (removal), and finds services by name or by the id of their host process with
 * WMI queries on Win32_Service. Each control method first reads the current status and acts only
 * when the service is in the state that method expects. It then blocks in WaitForStatus for at
 * most the given timeout. Every method catches any failure and throws a new Exception with fixed
 * text, and most of them append the original message. The directory lookup joins process discovery
 * in TEProcessos with the per-process WMI lookup defined here.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.ServiceProcess;

namespace CalneRio.NUCLEO
{
    /// <summary>
    /// Holds no state: every member is static and creates its own ServiceController, installer or
    /// WMI searcher on each call.
    /// </summary>
    public class TEServicos
    {
        /// <summary>
        /// Starts the service only when it is Stopped; in any other state, such as StartPending or
        /// Paused, the call returns at once without waiting. With the default 10000 ms the call
        /// blocks for up to 10 seconds, after which WaitForStatus throws and the catch wraps the
        /// exception.
        /// </summary>
        public static void StartService(string serviceName, int timeoutMilliseconds = 10000)
        {
            // The controller is built before the try, so an exception from the constructor itself
            // reaches the caller without the wrapper; a well-formed name that is not installed
            // fails later, inside the try.
            ServiceController service = new ServiceController(serviceName);
            try
            {
                TimeSpan timeout = TimeSpan.FromMilliseconds(timeoutMilliseconds);
                service.Refresh();
                if (service.Status == ServiceControllerStatus.Stopped)
                {
                    service.Start();
                    // A timeout throws even though Start was accepted, so a slow service is
                    // reported as an error while it may still finish starting.
                    service.WaitForStatus(ServiceControllerStatus.Running, timeout);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro! Classe: TEServicos. Método: StartService." + ex.Message);
            }
        }

        /// <summary>
        /// Counterpart of StartService: stops the service only when it is Running, so a Paused or
        /// pending service makes the call return at once.
        /// </summary>
        public static void StopService(string serviceName, int timeoutMilliseconds = 10000)
        {
            ServiceController service = new ServiceController(serviceName);
            try
            {
                TimeSpan timeout = TimeSpan.FromMilliseconds(timeoutMilliseconds);
                service.Refresh();
                if (service.Status == ServiceControllerStatus.Running)
                {
                    service.Stop();
                    service.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro! Classe: TEServicos. Método: StopService." + ex.Message);
            }
        }

        /// <summary>
        /// Runs the same steps on a controller the caller owns; it is neither created nor disposed
        /// here.
        /// </summary>
        public static void StopService(ServiceController service, int timeoutMilliseconds = 10000)
        {
            try
            {
                TimeSpan timeout = TimeSpan.FromMilliseconds(timeoutMilliseconds);
                // The controller may carry a status cached by an earlier query, so Refresh is what
                // lets the Running check see the current state.
                service.Refresh();
                if (service.Status == ServiceControllerStatus.Running)
                {
                    service.Stop();
                    service.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro! Classe: TEServicos. Método: StopService." + ex.Message);
            }
        }

        /// <summary>
        /// Goes through every installed service and stops each one whose name matches nomeServico,
        /// ignoring case, and whose listed status is Running. Each match gets the full timeout in
        /// turn.
        /// </summary>
        public static void StopServices(string nomeServico, int timeoutMilliseconds = 10000)
        {
            try
            {
                ServiceController sc = new ServiceController(nomeServico);
                TimeSpan timeout;
                foreach (ServiceController serv in ServiceController.GetServices().ToList())
                {
                    // This match ignores case, while
                    // ObtemAListaDeTodosOsServicosAtivosComOMesmoNome compares names exactly.
                    if (serv.ServiceName.Equals(nomeServico, StringComparison.OrdinalIgnoreCase)
                        && serv.Status == ServiceControllerStatus.Running)
                    {
                        timeout = TimeSpan.FromMilliseconds(timeoutMilliseconds);
                        serv.Refresh();
                        serv.Stop();
                        serv.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
                    }   
                }
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("Erro! Classe: {0}. Metodo: {1}. {2}", new object[] { "TEServicos", "StopServices", ex.Message }));
            }
        }

        /// <summary>
        /// Stops the service unless it is already Stopped, then starts it, and returns true when
        /// the status read at the end is Running. Failures, timeouts included, throw instead of
        /// returning false.
        /// </summary>
        public static bool RestartService(string serviceName, int timeoutMilliseconds = 10000)
        {
            ServiceController service = new ServiceController(serviceName);
            bool retorno = false;
            try
            {
                // The tick count taken before the stop lets the start wait use only what is left
                // of one shared timeout budget.
                int millisec1 = Environment.TickCount;
                TimeSpan timeout = TimeSpan.FromMilliseconds(timeoutMilliseconds);

                service.Refresh();
                if (service.Status != ServiceControllerStatus.Stopped)
                {
                    service.Stop();
                    service.WaitForStatus(ServiceControllerStatus.Stopped, timeout);

                    int millisec2 = Environment.TickCount;
                    // Example: with 10000 ms and a stop that took 3200 ms, the start gets 6800 ms,
                    // so stop and start together stay within the single timeout.
                    timeout = TimeSpan.FromMilliseconds(timeoutMilliseconds - (millisec2 - millisec1));

                    service.Start();
                    service.WaitForStatus(ServiceControllerStatus.Running, timeout);
                }
                else
                {
                    // When the service was already stopped it is started, and waited on like the
                    // branch above, so the Running check below sees the started service.
                    service.Start();
                    service.WaitForStatus(ServiceControllerStatus.Running, timeout);
                }

                if (service.Status.Equals(ServiceControllerStatus.Running))
                {
                    retorno = true;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro! Classe: TEServicos. Método: StopService." + ex.Message);
            }
            return retorno;
        }

        /// <summary>
        /// Removes the service's registration through ServiceInstaller.Uninstall; the service name
        /// is the only property set, and a context is supplied below.
        /// </summary>
        public static void RemoveServico(String serviceName, int timeoutMilliseconds = 10000)
        {
            System.ServiceProcess.ServiceInstaller serviceInstall = new ServiceInstaller();
            try
            {
                serviceInstall.ServiceName = serviceName;
                // The installer logs through its context, so it needs one before Uninstall.
                serviceInstall.Context = new System.Configuration.Install.InstallContext();
                serviceInstall.Uninstall(null);
            }
            catch (Exception ex)
            {
                throw new Exception("Erro! Classe: TEServicos. Método: StopService." + ex.Message);
            }
        }

        /// <summary>
        /// Returns one controller for each service that WMI reports as hosted by the process, since
        /// one process can host several services. When none match it returns null, not an empty
        /// list, so callers must test for null.
        /// </summary>
        public static List<ServiceController> ObtemListaDeTodosOsServicosAssociadosAUmProcessoPorId(int processId)
        {
            ManagementObjectCollection collection = null;
            List<ServiceController> lService = null;
            try
            {
                // Example: id 1234 gives SELECT * FROM Win32_Service WHERE ProcessId ="1234". Id 0
                // matches every stopped service, because WMI reports 0 as the ProcessId of a
                // service that is not running.
                ManagementObjectSearcher searcher =
                    new ManagementObjectSearcher("SELECT * FROM Win32_Service WHERE ProcessId =\"" + processId + "\"");
                collection = searcher.Get();

                if(collection != null && collection.Count > 0)
                {
                    lService = collection.Cast<ManagementObject>()
                        .Select(mo => new ServiceController(mo["Name"].ToString())).ToList();  
                }
                
            }
            catch(Exception ex)
            {
                throw new Exception("Erro! Classe: TEServicos. Método: ObtemListaDeTodosOsServicosAssociadosAUmProcessoPorId." + ex.Message);
            }

            return lService;
        }

        /// <summary>
        /// Runs the same WMI query and returns only the Name of the first match, or null when the
        /// process hosts no service. When several services are hosted, the one returned depends on
        /// the order WMI yields them. The thrown message carries none of the original error.
        /// </summary>
        public static string ObtemNomeServicoPorIdProcesso(int processId)
        {
            ManagementObjectCollection collection = null;
            string nomeService = null;
            try
            {
                ManagementObjectSearcher searcher =
                    new ManagementObjectSearcher("SELECT * FROM Win32_Service WHERE ProcessId =\"" + processId + "\"");
                collection = searcher.Get();

                if (collection != null && collection.Count > 0)
                {
                    nomeService = collection.Cast<ManagementObject>().First()["Name"].ToString();
                }
            }
            catch (Exception)
            {
                throw new Exception("Erro! Classe: TEServicos. Método: ObtemNomeServicoPorIdProcesso.");
            }

            return nomeService;
        }

        /// <summary>
        /// Matches running processes only by file name, without folder or extension, so
        /// C:\Apps\tool.exe looks at every process named tool, wherever its executable lives.
        /// </summary>
        public static string ObtemNomeServicoPorNomeArquivoExecutavel(string nomeCompletoExecutavel, string argumentos, bool maximizado)
        {
            string nomeServico = null;
            try
            {
                // Asks WMI which service runs each running process of the executable; nothing is
                // launched, since a program started here is never a service. Null when none is.
                foreach (Process processo in Process.GetProcessesByName(System.IO.Path.GetFileNameWithoutExtension(nomeCompletoExecutavel)))
                {
                    // Once a name is found, ?? skips the WMI query for the remaining processes, so
                    // the first process that hosts a service decides the result.
                    nomeServico = nomeServico ?? ObtemNomeServicoPorIdProcesso(processo.Id);
                }
            }
            catch(Exception ex)
            {
                throw new Exception("Erro! Classe: TEProcessos. Método: ObtemNomeServicoPorIdProcesso. " + ex.Message);
            }

            return nomeServico;
        }

        /// <summary>
        /// Lists the Running services whose name exactly equals the one resolved from nomeServico;
        /// no match gives an empty list, and an unknown name throws.
        /// </summary>
        public static List<ServiceController> ObtemAListaDeTodosOsServicosAtivosComOMesmoNome(string nomeServico)
        {
            List<ServiceController> lstServicos = null;
            ServiceController sc;
            try
            {
                sc = new ServiceController(nomeServico);
                // sc.ServiceName resolves the given name to the key name; the controller accepts
                // either a service name or a display name, so both forms find the same service. A
                // name that matches no service throws here and is wrapped.
                lstServicos = ServiceController.GetServices().Where(x => 
                x.ServiceName.Equals(sc.ServiceName) 
                && x.Status.Equals(ServiceControllerStatus.Running)).ToList();

            }
            catch(Exception ex)
            {
                throw new Exception(String.Format("Erro! Classe: {0}. Metodo: {1}. {2}",
                    new object[] { "TEServicos", "ObtemAListaDeTodosOsServicosAtivosComOMesmoNome", ex.Message }));
            }
            return lstServicos;
        }

        /// <summary>
        /// 1 - Obtem uma lista de todos os processos rodando no diretoro e em subdiretorios passados por parametro
        /// 2 - Obtem uma lista de Nomes de todos os servcos que estao associado a ID do processo da tarefa<br></br>
        /// PS.: _lstNomeArqProcExecDir = lista retornada com os processos de interesse
        /// PS2.: - O método é bom, porém, existe servicos que possuem nomes diferentes do executavel
        /// que criou o serviço, sendo, nesse caso o método NÃO vai conseguir obter o nome do serviço,
        /// que está associado ao processo, pois, a pesquisa de serviço por nome vai obter NULL, já que
        /// não existe serviço para esse executavel com aquele nome. Ex.: nome do executavel = "SI010.exe",
        /// nome do serviço = "SiUNIX" 
        /// </summary>
        /// <param name="diretorio"></param>
        /// <param name="_lstNomeArqProcExecDir"></param>
        /// <returns></returns>
        public static List<ServiceController> ObtemListaDeNomesDosServicosAssociadoAosArquivosDeUmDiretorio(
            string diretorio, out List<Process> lstNomeArqProcExecDir)
        {
            List<String> _lstNomeArq;
            // An out parameter needs a value on every return path, including the early return for
            // a missing folder, so it is cleared first.
            lstNomeArqProcExecDir = null;
            List<ServiceController> lstNomesServicosAssociadosAoArq;
            List<ServiceController> lstNomesServicosAssociadosAoArqTodos = 
                new List<ServiceController>();
            
            try
            {
                // A missing folder returns null, while an existing folder with no matching process
                // or service returns an empty list.
                if (!System.IO.Directory.Exists(diretorio))
                    return null;

                /// Obtem os processos em execução (abertos)
                lstNomeArqProcExecDir =
                    TEProcessos.ObtemOsProcessoEmExecucaoNumUnicoDiretorio(diretorio, out _lstNomeArq);

                /// Se todos os processos foram encontrados<br></br>
                /// Obtem os serviços que estao associados a esses processos<br></br>
                /// Adciona os serviços numa lista final 
                if (lstNomeArqProcExecDir != null && lstNomeArqProcExecDir.Count > 0)
                {
                    foreach (Process p in lstNomeArqProcExecDir)
                    {
                        // Each process's services are appended to one list; the helper returns
                        // null when a process hosts none, which is why the check below is needed.
                        lstNomesServicosAssociadosAoArq = 
                            TEServicos.ObtemListaDeTodosOsServicosAssociadosAUmProcessoPorId(p.Id);

                        if (lstNomesServicosAssociadosAoArq != null && lstNomesServicosAssociadosAoArq.Count > 0)
                        {
                            lstNomesServicosAssociadosAoArqTodos.AddRange(lstNomesServicosAssociadosAoArq);
                        }        
                    }
                }
            }
            catch (Exception)
            {
                throw new Exception("Erro! Classe: TEThreadAbrirFormulario. Classe: ObtemNomeServicoAssociadoAUmDiretorio");
            }

            return lstNomesServicosAssociadosAoArqTodos;
        }

        /// <summary>
        /// Compares the name, ignoring case, against ServiceName only, so a display name gives
        /// false here.
        /// </summary>
        public static bool VerificaSeExisteServicoPorNome(String nomeServico)
        {
            ServiceController sc;
            try
            {
                sc = new ServiceController(nomeServico);
                return ServiceController.GetServices().FirstOrDefault(s => s.ServiceName
                    .Equals(nomeServico, StringComparison.OrdinalIgnoreCase)) != null;
            }
            catch (Exception )
            {
                throw new Exception("Erro! Classe: TEServicos. Método: VerificaSeExisteServicoPorNome.");
            }
        }

        /// <summary>
        /// The ?. yields null for a name that is not installed, and null == true is false;
        /// otherwise the result is whether the status read while listing is Running.
        /// </summary>
        public static bool VerificaSeUmServicoEstaAtivoPorNome(String nomeServico)
        { 
            ServiceController sc;
            try
            {
                sc = new ServiceController(nomeServico);
                // A service that is not installed is not running.
                return 
                ServiceController.GetServices()
                .FirstOrDefault(s => s.ServiceName.Equals(nomeServico, StringComparison.OrdinalIgnoreCase))
                ?.Status.Equals(ServiceControllerStatus.Running) == true;
            }
            catch (Exception)
            {
                throw new Exception("Erro! Classe: TEServicos. Método: VerificaSeExisteServicoPorNome.");
            }
        }
    }
}
