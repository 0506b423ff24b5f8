// Stand-in for the Windows service manager (System.ServiceProcess, with the installer's
// InstallContext from System.Configuration.Install) under Mono on Linux; not Microsoft's code. Built
// into the library in place of the framework's assemblies when the build is not on Windows, with only
// the members the library calls.
// A service is an entry in the folder that the environment variable NUCLEO_SERVICOS names (by
// default "nucleo_servicos" in the temp folder): the file "<name>.servico", whose first line is the
// program that runs the service and whose second line, if any, holds its arguments. Start runs that
// program as a real process and records its id in "<name>.pid"; the service is Running while that
// process lives.
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus
    {
        Stopped = 1,
        StartPending = 2,
        StopPending = 3,
        Running = 4,
        ContinuePending = 5,
        PausePending = 6,
        Paused = 7
    }

    public class ServiceController
    {
        private readonly string nome;

        public ServiceController(string name)
        {
            nome = name;
        }

        internal static string PastaDosServicos
        {
            get
            {
                string pasta = Environment.GetEnvironmentVariable("NUCLEO_SERVICOS");
                return String.IsNullOrEmpty(pasta) ? Path.Combine(Path.GetTempPath(), "nucleo_servicos") : pasta;
            }
        }

        internal static string ArquivoDoServico(string nome)
        {
            return Path.Combine(PastaDosServicos, nome + ".servico");
        }

        private string ArquivoDoProcesso
        {
            get { return Path.Combine(PastaDosServicos, ServiceName + ".pid"); }
        }

        /// <summary>The entry's own name when it exists (names are matched with case ignored).</summary>
        public string ServiceName
        {
            get
            {
                if (!Directory.Exists(PastaDosServicos))
                {
                    return nome;
                }
                string entrada = Directory.GetFiles(PastaDosServicos, "*.servico")
                    .FirstOrDefault(f => Path.GetFileNameWithoutExtension(f).Equals(nome, StringComparison.OrdinalIgnoreCase));
                return entrada == null ? nome : Path.GetFileNameWithoutExtension(entrada);
            }
        }

        public ServiceControllerStatus Status
        {
            get
            {
                ExigeServico();
                return IdDoProcesso() > 0 ? ServiceControllerStatus.Running : ServiceControllerStatus.Stopped;
            }
        }

        /// <summary>Id of the service's process while it lives, else 0.</summary>
        internal int IdDoProcesso()
        {
            int id;
            if (!File.Exists(ArquivoDoProcesso) || !Int32.TryParse(File.ReadAllText(ArquivoDoProcesso).Trim(), out id))
            {
                return 0;
            }
            try
            {
                return Process.GetProcessById(id).HasExited ? 0 : id;
            }
            catch (ArgumentException)
            {
                return 0;
            }
        }

        public void Refresh()
        {
        }

        public void Start()
        {
            ExigeServico();
            if (IdDoProcesso() > 0)
            {
                throw new InvalidOperationException("Cannot start service " + nome + ": An instance of the service is already running.");
            }
            string[] comando = File.ReadAllLines(ArquivoDoServico(ServiceName));
            var inicio = new ProcessStartInfo(comando[0], comando.Length > 1 ? comando[1] : "") { UseShellExecute = false };
            File.WriteAllText(ArquivoDoProcesso, Process.Start(inicio).Id.ToString());
        }

        public void Stop()
        {
            ExigeServico();
            int id = IdDoProcesso();
            if (id == 0)
            {
                throw new InvalidOperationException("Cannot stop " + nome + " service: The service has not been started.");
            }
            Process processo = Process.GetProcessById(id);
            processo.Kill();
            processo.WaitForExit(10000);
            File.Delete(ArquivoDoProcesso);
        }

        public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
        {
            DateTime limite = DateTime.UtcNow + timeout;
            while (Status != desiredStatus)
            {
                if (DateTime.UtcNow >= limite)
                {
                    throw new TimeoutException("Time out has expired and the operation has not been completed.");
                }
                Thread.Sleep(50);
            }
        }

        public static ServiceController[] GetServices()
        {
            if (!Directory.Exists(PastaDosServicos))
            {
                return new ServiceController[0];
            }
            return Directory.GetFiles(PastaDosServicos, "*.servico")
                .Select(f => new ServiceController(Path.GetFileNameWithoutExtension(f))).ToArray();
        }

        private void ExigeServico()
        {
            if (!File.Exists(ArquivoDoServico(ServiceName)))
            {
                throw new InvalidOperationException("Service " + nome + " was not found on computer '.'.");
            }
        }
    }

    public class ServiceInstaller
    {
        public string ServiceName { get; set; }

        public System.Configuration.Install.InstallContext Context { get; set; }

        /// <summary>Removes the service's entry, logging through Context as an installer does.</summary>
        public void Uninstall(IDictionary savedState)
        {
            Context.LogMessage("Removing service " + ServiceName + "...");
            string entrada = ServiceController.ArquivoDoServico(new ServiceController(ServiceName).ServiceName);
            if (!File.Exists(entrada))
            {
                throw new InvalidOperationException("The specified service does not exist as an installed service.");
            }
            File.Delete(entrada);
        }
    }
}

namespace System.Configuration.Install
{
    /// <summary>An installer's context: here it only writes its log messages to the console.</summary>
    public class InstallContext
    {
        public void LogMessage(string message)
        {
            Console.WriteLine(message);
        }
    }
}
