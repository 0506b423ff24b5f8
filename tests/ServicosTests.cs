/*
 * Walks one service through its life with TEServicos: lookup, start, queries by process and by
 * name, stop, restart and removal. It then checks that every operation on the removed service
 * throws. The service is built by ProcessosTests.CriaServico around a program from Caixa, so its
 * process is found through TEZip by the program file. A second test shows that a service whose
 * program file is missing fails to start.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using CalneRio.NUCLEO;
using Xunit;

public class ServicosTests
{
    [Fact]
    public void IniciaConsultaParaReiniciaERemoveUmServico()
    {
        string programa = Caixa.ProgramaNumaPasta();
        string nome = ProcessosTests.CriaServico(programa);
        // Lookup by name ignores case: the upper-case form still finds the service.
        Assert.True(TEServicos.VerificaSeExisteServicoPorNome(nome.ToUpper()));
        Assert.False(TEServicos.VerificaSeUmServicoEstaAtivoPorNome(nome));
        TEServicos.StartService(nome);
        // Starting a service that was just started is accepted without an error.
        TEServicos.StartService(nome);
        Caixa.EsperaRodar(programa);
        Assert.True(TEServicos.VerificaSeUmServicoEstaAtivoPorNome(nome));

        var processo = TEZip.GetProcessesAssociatedToFile(programa).Single();
        Assert.Equal(nome, TEServicos.ObtemNomeServicoPorIdProcesso(processo.Id));
        Assert.Equal(new[] { nome }, TEServicos.ObtemListaDeTodosOsServicosAssociadosAUmProcessoPorId(processo.Id).Select(s => s.ServiceName));
        int proprio = Process.GetCurrentProcess().Id;
        // For a process that runs no service, here the test runner itself, both lookups give null
        // rather than an empty result.
        Assert.Null(TEServicos.ObtemNomeServicoPorIdProcesso(proprio));
        Assert.Null(TEServicos.ObtemListaDeTodosOsServicosAssociadosAUmProcessoPorId(proprio));
        Assert.Equal(new[] { nome }, TEServicos.ObtemAListaDeTodosOsServicosAtivosComOMesmoNome(nome).Select(s => s.ServiceName));
        // O serviço é achado pelo processo do seu programa, que continua rodando.
        Assert.Equal(nome, TEServicos.ObtemNomeServicoPorNomeArquivoExecutavel(programa, "", false));
        Assert.True(TEServicos.VerificaSeUmServicoEstaAtivoPorNome(nome));

        TEServicos.StopService(nome);
        Assert.False(TEServicos.VerificaSeUmServicoEstaAtivoPorNome(nome));
        Assert.True(ProcessosTests.Terminou(processo.Id));
        // After the stop, the list of active services with this name is empty, not null.
        Assert.Empty(TEServicos.ObtemAListaDeTodosOsServicosAtivosComOMesmoNome(nome));
        Assert.True(TEServicos.RestartService(nome));
        // RestartService returns true both from the stopped state and when the service is already
        // running.
        Assert.True(TEServicos.RestartService(nome));
        // A lower-case name still stops the service.
        TEServicos.StopServices(nome.ToLower());
        Assert.False(TEServicos.VerificaSeUmServicoEstaAtivoPorNome(nome));
        TEServicos.StartService(nome);
        TEServicos.StopService(new ServiceController(nome));
        Assert.False(TEServicos.VerificaSeUmServicoEstaAtivoPorNome(nome));

        TEServicos.RemoveServico(nome);
        Assert.False(TEServicos.VerificaSeExisteServicoPorNome(nome));
        var e = Assert.Throws<Exception>(() => TEServicos.StartService(nome));
        // The message starts with the class and method and then carries the underlying error about
        // the missing service.
        Assert.StartsWith("Erro! Classe: TEServicos. Método: StartService.Service " + nome + " was not found", e.Message);
        Assert.Throws<Exception>(() => TEServicos.StopService(nome));
        Assert.Throws<Exception>(() => TEServicos.RestartService(nome));
        Assert.Throws<Exception>(() => TEServicos.RemoveServico(nome));
        Assert.False(TEServicos.VerificaSeUmServicoEstaAtivoPorNome(nome));
    }

    [Fact]
    public void ServicoCujoProgramaNaoExisteNaoInicia()
    {
        string nome = ProcessosTests.CriaServico(Path.Combine(Caixa.PastaTemp(), "nao_existe"));
        // The call with 300 as its second argument fails with the same class and method prefix and
        // leaves the service inactive.
        var e = Assert.Throws<Exception>(() => TEServicos.StartService(nome, 300));
        Assert.StartsWith("Erro! Classe: TEServicos. Método: StartService.", e.Message);
        Assert.False(TEServicos.VerificaSeUmServicoEstaAtivoPorNome(nome));
    }
}
