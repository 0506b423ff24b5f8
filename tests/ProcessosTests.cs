/*
 * Exercises TEProcessos, TEServicos, TEThreadAbrirFormulario and TEZip on real child processes:
 * starting, finding by folder, restarting and stopping by id or path. It also covers stopping
 * everything launched from one folder, running a program and waiting for it, and deleting a folder
 * while its program runs. Programs come from Caixa.ProgramaNumaPasta, and after starting one each
 * test waits with Caixa.EsperaRodar before acting on it; Terminou confirms the end. CriaServico
 * registers a program as a service through a .servico file in the folder named by NUCLEO_SERVICOS,
 * and ServicosTests uses it too.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using CalneRio.NUCLEO;
using Xunit;

public class ProcessosTests
{
    /// <summary>
    /// Waits up to ten seconds for an exit; GetProcessById throws ArgumentException when no process
    /// has the id, which counts as already ended.
    /// </summary>
    public static bool Terminou(int id)
    {
        try
        {
            return Process.GetProcessById(id).WaitForExit(10000);
        }
        catch (ArgumentException)
        {
            return true;
        }
    }

    /// <summary>
    /// The file holds the program path on its first line and the word servico on the second, and
    /// the returned service name is Svc plus the program's file name.
    /// </summary>
    public static string CriaServico(string programa)
    {
        string servicos = Caixa.PastaTemp();
        // The variable is set for the whole test process, so every later service lookup in the run
        // uses this new folder.
        Environment.SetEnvironmentVariable("NUCLEO_SERVICOS", servicos);
        string nome = "Svc" + Path.GetFileName(programa);
        File.WriteAllLines(Path.Combine(servicos, nome + ".servico"), new[] { programa, "servico" });
        return nome;
    }

    [Fact]
    public void IniciaAchaReiniciaEParaProgramasDeUmaPasta()
    {
        string programa = Caixa.ProgramaNumaPasta();
        string pasta = Path.GetDirectoryName(programa);
        // Only this call passes true as the third argument; the returned id is the one the later
        // lookups must find.
        int id = TEProcessos.StartProgram(programa, "x", true);
        Caixa.EsperaRodar(programa);
        List<Process> todos;
        Assert.Contains(programa, TEProcessos.ObtemListaDeTodosOsNomesDosArquivosEProcessosEmExecucaoNoSistema(out todos));
        Assert.Contains(id, todos.Select(p => p.Id));
        List<string> nomes;
        // Exactly one process runs from the folder, and the out list gives its full file path.
        Assert.Equal(new[] { id }, TEProcessos.ObtemOsProcessoEmExecucaoNumUnicoDiretorio(pasta, out nomes).Select(p => p.Id));
        Assert.Equal(new[] { programa }, nomes);
        // A folder that does not exist raises an Exception rather than giving an empty list.
        Assert.Throws<Exception>(() => TEProcessos.ObtemOsProcessoEmExecucaoNumUnicoDiretorio(Path.Combine(pasta, "nao_existe"), out nomes));

        // Restart ends the old process, checked by Terminou, and starts a new one that is found
        // again by folder.
        TEProcessos.RestartProgram(programa);
        Assert.True(Terminou(id));
        Caixa.EsperaRodar(programa);
        int novo = TEProcessos.ObtemOsProcessoEmExecucaoNumUnicoDiretorio(pasta, out nomes).Single().Id;
        TEProcessos.StopProgram(novo);
        Assert.True(Terminou(novo));
        // Parar pelo caminho não lança o programa: de outra pasta atual, onde ele não seria achado.
        id = TEProcessos.StartProgram(programa, "");
        Caixa.EsperaRodar(programa);
        Environment.CurrentDirectory = Path.GetTempPath();
        TEProcessos.StopProgram(programa);
        Assert.True(Terminou(id));
        // No process has this id, so stopping it throws.
        Assert.Throws<Exception>(() => TEProcessos.StopProgram(Int32.MaxValue));
        Assert.Throws<Exception>(() => TEProcessos.StartProgram(Path.Combine(pasta, "nao_existe"), ""));
        Directory.Delete(pasta, true);
    }

    [Fact]
    public void ParaOsProgramasEServicosDeUmaPasta()
    {
        string programa = Caixa.ProgramaNumaPasta();
        string servico = CriaServico(programa);
        TEServicos.StartService(servico);
        Caixa.EsperaRodar(programa);
        // Um processo por programa da pasta: o outro programa roda fora do gerenciador de serviços.
        string outro = programa + "b";
        // The copy has another file name in the same folder, so the folder holds one service
        // program and one plain process.
        File.Copy(programa, outro);
        int id = TEProcessos.StartProgram(outro, "");
        Caixa.EsperaRodar(outro);
        // Stopping by folder must end both the plain process and the service whose program lives
        // there.
        TEProcessos.PararProgramasExternosEServicosAssociadosAosExecutaveisDeUmDiretorio(Path.GetDirectoryName(programa));
        Assert.True(Terminou(id));
        Assert.False(TEServicos.VerificaSeUmServicoEstaAtivoPorNome(servico));
        List<string> nomes;
        Assert.Empty(TEProcessos.ObtemOsProcessoEmExecucaoNumUnicoDiretorio(Path.GetDirectoryName(programa), out nomes));
    }

    [Fact]
    public void ExecutaUmProgramaEEspera()
    {
        string pasta = Caixa.PastaTemp();
        // /bin/true exits with 0 and /bin/false with 1, which the asserts below expect as true and
        // false.
        File.Copy("/bin/true", Path.Combine(pasta, "verdade"));
        File.Copy("/bin/false", Path.Combine(pasta, "falso"));
        Environment.CurrentDirectory = pasta;
        Assert.True(TEThreadAbrirFormulario.ExecutaProgramaExterno(Path.Combine(pasta, "verdade"), ""));
        Assert.False(TEThreadAbrirFormulario.ExecutaProgramaExterno(Path.Combine(pasta, "falso"), ""));
        Assert.ThrowsAny<Exception>(() => TEThreadAbrirFormulario.ExecutaProgramaExterno(Path.Combine(pasta, "nao_existe"), ""));
        Directory.Delete(pasta, true);
    }

    [Fact]
    public void ApagaPastaComProgramaRodando()
    {
        string programa = Caixa.ProgramaNumaPasta();
        string pasta = Path.GetDirectoryName(programa);
        Directory.CreateDirectory(Path.Combine(pasta, "sub", "fundo"));
        File.WriteAllText(Path.Combine(pasta, "sub", "fundo", "c.txt"), "");
        // The read-only file in a nested folder checks that the unconditional delete also removes
        // protected files deep in the tree, while the running program is ended by it.
        File.SetAttributes(Path.Combine(pasta, "sub", "fundo", "c.txt"), FileAttributes.ReadOnly);
        int id = TEProcessos.StartProgram(programa, "");
        Caixa.EsperaRodar(programa);
        TEZip.DeletaDirESubsIncondicional(pasta);
        Assert.False(Directory.Exists(pasta));
        Assert.True(Terminou(id));
        // With the folder already gone, a second delete throws with a message naming
        // DeletaArquivosIncondicional.
        var e = Assert.Throws<Exception>(() => TEZip.DeletaDirESubsIncondicional(pasta));
        Assert.Equal("Erro! Classe ... Método: DeletaArquivosIncondicional.", e.Message);

        programa = Caixa.ProgramaNumaPasta();
        id = TEProcessos.StartProgram(programa, "");
        Caixa.EsperaRodar(programa);
        // The path is upper-cased and the process is still found, so the match on the file ignores
        // case.
        Assert.Equal(new[] { id }, TEZip.GetProcessesAssociatedToFile(programa.ToUpperInvariant()).Select(p => p.Id));
        TEZip.KillProcessesAssociatedToFile(programa);
        Assert.True(Terminou(id));
        TEZip.DeletaArquivosIncondicional(programa);
        Assert.False(File.Exists(programa));
    }
}
