using System.Diagnostics;
using System.Windows.Forms;
using System.Security.Principal;

namespace CalneRio.NUCLEO
{
    /// <summary>
    /// Detects administrator rights and, when they are missing, relaunches the program through the
    /// UAC prompt.
    /// </summary>
    public class TEPermissoesUAC
    {

        /* @brief Reabre o programa caso o mesmo não esteja com a permissão de administrador liberada.
        *  @params void
        *  @return bool
        * */
        public static bool RunComPermissaoAdministrador()
        {
            // Relaunches the same executable with the "runas" verb so Windows shows the UAC
            // prompt. If the user declines, Process.Start throws, and the exception leaves this
            // method.
            if (!IsAdministrator())
            {
                var procInfo = new ProcessStartInfo(Process.GetCurrentProcess().MainModule.FileName)
                {
                    Verb = "runas",
                    Arguments = "restart"
                };
                Process.Start(procInfo);
                // Application.Exit only asks the message loops to close. Execution continues, so
                // the call below still returns false for this non-elevated instance.
                Application.Exit();
            }

            return IsAdministrator();
        }

        /* @brief Verifica se o usuário tem poderes ou não de Administrador
        *  @params void
        *  @return bool
        * */
        public static bool IsAdministrator()
        {
            var identidadeAtual = new WindowsPrincipal(WindowsIdentity.GetCurrent());
            return identidadeAtual.IsInRole(WindowsBuiltInRole.Administrator);
        }
    }
}
