using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CalneRio.NUCLEO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Fecha a MessageBox que a ação abrir e devolve o seu texto (null se nenhuma abriu).
/// </summary>
static class Caixa
{
    public static string Fecha(Action acao)
    {
        string texto = null;
        bool terminou = false;
        var vigia = new Thread(() =>
        {
            while (!terminou && texto == null)
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    var campo = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (campo != null && f.Visible)
                    {
                        texto = (string)campo.GetValue(f);
                        f.BeginInvoke(new Action(f.Close));
                    }
                }
                Thread.Sleep(50);
            }
        }) { IsBackground = true };
        vigia.Start();
        try
        {
            acao();
        }
        finally
        {
            terminou = true;
            vigia.Join();
        }
        return texto;
    }

    public static string PastaTemp()
    {
        string pasta = Path.Combine(Path.GetTempPath(), "nucleo_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(pasta);
        return pasta;
    }

    /// <summary>
    /// Copia o programa espera, com um nome único, para uma pasta nova e a torna a pasta atual: o Mono
    /// acha o nome do programa na pasta atual, e não em WorkingDirectory como o Windows.
    /// </summary>
    public static string ProgramaNumaPasta()
    {
        string pasta = PastaTemp();
        string programa = Path.Combine(pasta, "esp" + Guid.NewGuid().ToString("N").Substring(0, 8));
        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "espera"), programa);
        Environment.CurrentDirectory = pasta;
        return programa;
    }

    /// <summary>
    /// Espera o programa rodar: no Linux um processo novo só mostra o seu executável depois do exec.
    /// </summary>
    public static void EsperaRodar(string programa)
    {
        List<Process> processos;
        for (int i = 0; i < 200 && !TEProcessos.ObtemListaDeTodosOsNomesDosArquivosEProcessosEmExecucaoNoSistema(out processos).Contains(programa); i++)
        {
            Thread.Sleep(50);
        }
    }

    /// <summary>Pasta com a.txt e sub/b.txt.</summary>
    public static string PastaComArquivos()
    {
        string pasta = PastaTemp();
        File.WriteAllText(Path.Combine(pasta, "a.txt"), "conteudo a");
        Directory.CreateDirectory(Path.Combine(pasta, "sub"));
        File.WriteAllText(Path.Combine(pasta, "sub", "b.txt"), "conteudo b");
        return pasta;
    }
}
