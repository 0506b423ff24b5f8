/*
 * Exercises RalneRelArquivosInstalador, TEPermissoesUAC and TEConfiguracoesGS under Mono on Linux,
 * where drives are paths such as "/" and Windows programs such as net.exe are absent. The folder
 * tests each make a fresh temp folder with Caixa.PastaTemp and delete it at the end. The
 * PostgreSQL test changes shared settings and puts them back in a finally block.
 */
using System;
using System.IO;
using CalneRio.NUCLEO;
using Xunit;

public class ArquivosInstaladorTests
{
    [Fact]
    public void AcordoDeUsoTrazOTextoDaLicenca()
    {
        string eula = RalneRelAcordoUso.EULAGerenciadorDeSenhas();
        // The license text uses CRLF line breaks, so the check holds on Linux too.
        Assert.StartsWith("LICENÇA DE SOFTWARE FEEMIUM\r\n", eula);
        Assert.Contains("FIM DOS TERMOS E CONDIÇÕES.", eula);
    }

    [Fact]
    public void DiscosEspacoLivreEPastasDeInstalacao()
    {
        string pasta = Caixa.PastaTemp();
        Assert.Contains("Drive: / - Tipo: Fixed - Espaço livre provável: ", RalneRelArquivosInstalador.ObtemDadosDriversPc());
        Assert.Contains("/", RalneRelArquivosInstalador.ObtemDriversPc());
        Assert.Equal("/", RalneRelArquivosInstalador.ObtemDriverDoCaminho(pasta));
        Assert.True(RalneRelArquivosInstalador.ExisteDriverDoCaminho(pasta));
        Assert.True(RalneRelArquivosInstalador.EApenasDriver("/"));
        Assert.False(RalneRelArquivosInstalador.EApenasDriver(pasta));
        // Free space in MB is the byte count shifted right by 20, that is divided by 1,048,576 and
        // rounded down: 5,368,709,120 free bytes give 5120. A path that does not exist gives 0
        // rather than an exception.
        Assert.Equal(new DriveInfo(pasta).AvailableFreeSpace >> 20, RalneRelArquivosInstalador.ObtemEspacoLivreCaminhoMB(pasta));
        Assert.Equal(0, RalneRelArquivosInstalador.ObtemEspacoLivreCaminhoMB(pasta + "/nao_existe"));
        Assert.True(RalneRelArquivosInstalador.ExsiteCaminhoEscolhido(pasta));
        Assert.False(RalneRelArquivosInstalador.ExsiteCaminhoEscolhido(pasta + "/nao_existe"));

        string nova = Path.Combine(pasta, "inst", "prog");
        Assert.True(RalneRelArquivosInstalador.CriaPastaInstalacao(nova));
        Assert.True(Directory.Exists(nova));
        File.WriteAllText(Path.Combine(pasta, "arq"), "");
        // A folder under a plain file cannot be created, and the method answers false instead of
        // throwing.
        Assert.False(RalneRelArquivosInstalador.CriaPastaInstalacao(Path.Combine(pasta, "arq", "x")));

        // Só apaga a pasta vazia, e avisa numa MessageBox.
        RalneRelArquivosInstalador.DestroiPastaVazia(Path.Combine(pasta, "inst"));
        // The parent "inst" still holds "prog", so nothing was removed.
        Assert.True(Directory.Exists(nova));
        // Caixa.Fecha closes the MessageBox and returns its text, which names the removed folder.
        Assert.Equal("Apagou: " + nova, Caixa.Fecha(() => RalneRelArquivosInstalador.DestroiPastaVazia(nova)));
        Assert.False(Directory.Exists(nova));

        Assert.Equal("prog", RalneRelArquivosInstalador.ObtemNomeArquivoExecutavelSemExtensao("/x/prog.exe"));
        // Only the ".exe" extension yields a name; another extension or none gives null.
        Assert.Null(RalneRelArquivosInstalador.ObtemNomeArquivoExecutavelSemExtensao("/x/prog.dll"));
        Assert.Null(RalneRelArquivosInstalador.ObtemNomeArquivoExecutavelSemExtensao("/x/prog"));
        // The name is appended after a backslash, not after the Linux separator.
        Assert.Equal(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + "\\Sistema",
            RalneRelArquivosInstalador.ObterCaminhoDeInstalacaoDoSistema("Sistema"));
        // Sem a pasta de sistema do Windows, net.exe e sc.exe não existem.
        Assert.Equal("", RalneRelArquivosInstalador.ObterNomeECaminhoDoAquivoNetEXE());
        Assert.Equal("", RalneRelArquivosInstalador.ObterNomeECaminhoDoAquivoScEXE());
        Directory.Delete(pasta, true);
    }

    [Fact]
    public void PermissoesDePastaSemAclNoMono()
    {
        string pasta = Caixa.PastaTemp();
        string ausente = Path.Combine(pasta, "nao_existe");
        // A folder that does not exist makes neither call throw; the test passes only if both
        // return.
        RalneRelArquivosInstalador.PermisaoTotalPasta(ausente);
        RalneRelArquivosInstalador.ConcederPermissao(ausente);
        // O Mono recusa ACLs: a falha é engolida, dá false ou chega a quem chamou.
        RalneRelArquivosInstalador.PermisaoTotalPasta(pasta);
        Assert.False(RalneRelArquivosInstalador.PermissaoEscrita(pasta));
        Assert.False(RalneRelArquivosInstalador.PermissaoEscrita(ausente));
        Assert.Throws<PlatformNotSupportedException>(() => RalneRelArquivosInstalador.ConcederPermissao(pasta));
        Directory.Delete(pasta, true);
    }

    [Fact]
    public void PermissaoDeAdministrador()
    {
        // Como root não há novo lançamento pelo UAC.
        Assert.True(TEPermissoesUAC.IsAdministrator());
        Assert.True(TEPermissoesUAC.RunComPermissaoAdministrador());
    }

    [Fact]
    public void ConfiguracoesDoPostgreSQL()
    {
        string programas = RalneRelArquivosInstalador.ObterCaminhoDaPastaArquivosDeProgramas();
        var config = new TEConfiguracoesGS();
        Assert.Equal(programas + "\\TEGEPostgreSQLx32", config.LocalDeInstalacaoPostgreSQL);
        Assert.Equal(programas + "\\TEGEPostgreSQLx32\\data\\tbgs", config.LocalTablespace);
        Assert.Equal(programas + "\\TEGEPostgreSQLx32\\bin\\pg_ctl.exe", config.NomeECaminhoDoExecutavelQueInstalaOServicoPostgreSQL);
        // Only what follows the first programas.Length characters is checked, and it must be
        // exactly "\net.exe".
        Assert.Equal("\\net.exe", config.NomeECaminhoDoExecutavelQueIniciaOServicoPostgreSQL.Substring(programas.Length));
        // Empty, since net.exe is not found on this machine, as checked above for
        // ObterNomeECaminhoDoAquivoNetEXE.
        Assert.Equal("", config.NomeECaminhoDoArqvuioNetEXE);

        // A pasta relativa só muda as instâncias criadas depois; o nome da tablespace vale para todas.
        TEConfiguracoesGS.LocalRelativoDeInstalacaoPostgreSQL = "Outra";
        config.NomePastaTableSpace = "tbx";
        // LocalRelativoDeInstalacaoPostgreSQL is static and the tablespace name holds for every
        // instance, so both are reset even when an assertion fails. Without this, later tests
        // would see "Outra" and "tbx".
        try
        {
            var depois = new TEConfiguracoesGS();
            Assert.Equal(programas + "\\Outra\\data\\tbx", depois.LocalTablespace);
            // An instance made before the change keeps the old relative folder.
            Assert.Equal(programas + "\\TEGEPostgreSQLx32", config.LocalDeInstalacaoPostgreSQL);
            Assert.Equal("tbx", depois.NomePastaTableSpace);
        }
        finally
        {
            TEConfiguracoesGS.LocalRelativoDeInstalacaoPostgreSQL = "TEGEPostgreSQLx32";
            config.NomePastaTableSpace = "tbgs";
        }
    }
}
