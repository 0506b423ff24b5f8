/*
 * Opens a form on a new message-loop thread while closing the calling form. It also runs an
 * external program until it exits and reports whether its exit code was zero.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace CalneRio.NUCLEO
{
    public class TEThreadAbrirFormulario
    {
        public static void AbreFormularioFechandoOAnterior(Form formularioAbrir, Form formularioFechar)
        {
            Thread t = new Thread(() =>
            {
                ThreadAbrirFormulario(formularioAbrir);
            });

            // Windows Forms expects its UI threads in a single-threaded apartment, and the
            // apartment must be set before Start.
            t.SetApartmentState(ApartmentState.STA);
            // As a foreground thread, it keeps the process alive on the new form's loop after the
            // closed form's loop ends.
            t.IsBackground = false;
            t.Start();
            formularioFechar.Close();
        }

        public static void ThreadAbrirFormulario(Form frm1)
        {
            Application.Run(frm1);
        }

        public static bool ExecutaProgramaExterno(String caminhoENomeDoExecutavel, string argumentos)
        {
            System.Diagnostics.Process proc = null;
            bool retorno = false;

            try
            {
                proc = new System.Diagnostics.Process();
                proc.StartInfo.FileName = System.IO.Path.GetFileName(caminhoENomeDoExecutavel);
                proc.StartInfo.WorkingDirectory = System.IO.Path.GetDirectoryName(caminhoENomeDoExecutavel);
                proc.StartInfo.Arguments = argumentos;
                proc.Start();
                // Polls HasExited with no pause, so the calling thread stays busy until the
                // program ends; only exit code 0 gives true.
                while (true)
                {
                    if (proc.HasExited)
                    {
                        if (proc.ExitCode == 0)
                        {
                            retorno = true;
                        }
                        break;
                    }
                }
            }
            catch(Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Close releases the handle whether the program has exited or never started.
                if (proc != null)
                    proc.Close();
            }

            return retorno;
        }
    }
}
