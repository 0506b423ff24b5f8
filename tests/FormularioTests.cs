/*
 * Runs a first form on its own STA thread and, once it is shown, asks TEThreadAbrirFormulario to
 * open a second form and close the first. The second form must appear on another thread.
 */
using System.Threading;
using System.Windows.Forms;
using CalneRio.NUCLEO;
using Xunit;

public class FormularioTests
{
    [Fact]
    public void AbreONovoFormularioNoutraThreadEFechaOAnterior()
    {
        var anterior = new Form();
        var novo = new Form();
        bool anteriorFechado = false;
        int threadAnterior = 0, threadNovo = 0;
        var novoAberto = new ManualResetEvent(false);
        anterior.FormClosed += (s, e) => anteriorFechado = true;
        anterior.Shown += (s, e) =>
        {
            threadAnterior = Thread.CurrentThread.ManagedThreadId;
            TEThreadAbrirFormulario.AbreFormularioFechandoOAnterior(novo, anterior);
        };
        novo.Shown += (s, e) =>
        {
            threadNovo = Thread.CurrentThread.ManagedThreadId;
            novoAberto.Set();
        };

        var programa = new Thread(() => Application.Run(anterior));
        programa.SetApartmentState(ApartmentState.STA);
        programa.Start();

        Assert.True(novoAberto.WaitOne(20000));
        // Application.Run returns only after its form closes, so this join confirms the first
        // form's loop ended.
        Assert.True(programa.Join(20000));
        Assert.True(anteriorFechado);
        Assert.NotEqual(threadAnterior, threadNovo);
        Assert.True(novo.Visible);
        // The second form lives on another thread, so it is closed through Invoke.
        novo.Invoke(new MethodInvoker(novo.Close));
    }
}
