/*
 * Runs TEScriptBaseDadosGS against a PostgreSQL server on the local machine, reached as user
 * postgres with no password in the connection string. Each test names its table, database or role
 * with a GUID and drops them in a finally block, so a failed assert still cleans up. The first
 * test covers plain commands, counts, a transaction that rolls back and how errors surface. The
 * second runs the table scripts on a new database, and the third unpacks and lays out a local
 * installation from a zip.
 */
using System;
using System.IO;
using CalneRio.NUCLEO;
using Npgsql;
using Xunit;

public class PostgreSQLTests
{
    /// <summary>
    /// No database is named here; the second test appends a Database= part to reach its own
    /// database.
    /// </summary>
    const string Conexao = "Server=127.0.0.1;Port=5432;User Id=postgres;";

    [Fact]
    public void ExecutaComandosNoPostgreSQL()
    {
        // The N format gives 32 hex digits with no hyphens, so the name is a valid unquoted
        // identifier that differs on each run.
        string tabela = "t_" + Guid.NewGuid().ToString("N");
        TEScriptBaseDadosGS.ExecuteQuery(Conexao, "CREATE TABLE " + tabela + " (id integer PRIMARY KEY)");
        try
        {
            TEScriptBaseDadosGS.ExecuteQuery(Conexao, "INSERT INTO " + tabela + " VALUES (1), (2)");
            Assert.Equal(2, TEScriptBaseDadosGS.ExecuteQueryForCount(Conexao, "SELECT COUNT(*) FROM " + tabela));

            TEScriptBaseDadosGS.ExecuteQueryComTransacao(Conexao, "INSERT INTO " + tabela + " VALUES (3)");
            // O segundo comando falha: a transação desfaz o primeiro e a falha só aparece na MessageBox.
            string mensagem = Caixa.Fecha(() => TEScriptBaseDadosGS.ExecuteQueryComTransacao(Conexao,
                "INSERT INTO " + tabela + " VALUES (4); INSERT INTO " + tabela + " VALUES (1)"));
            // 23505 is the PostgreSQL unique violation raised by the duplicate key 1; with row 4
            // undone the count stays at 3.
            Assert.StartsWith("BasePostgreeSqlDal.Erro ao executar o comando: void ExecuteQuery(string comandoSql) 23505", mensagem);
            Assert.Equal(3, TEScriptBaseDadosGS.ExecuteQueryForCount(Conexao, "SELECT COUNT(*) FROM " + tabela));

            PostgresException erro = null;
            // This error both shows a message and is rethrown; 42601 is the PostgreSQL syntax
            // error state, caused by the misspelled keyword.
            mensagem = Caixa.Fecha(() => erro = Assert.Throws<PostgresException>(() => TEScriptBaseDadosGS.ExecuteQuery(Conexao, "SELEC 1")));
            Assert.Equal("42601", erro.SqlState);
            Assert.StartsWith("Erro: 42601", mensagem);
            // The integer result of SELECT 1 is expected to fail the cast that a COUNT(*) result
            // passes.
            Assert.Throws<InvalidCastException>(() => TEScriptBaseDadosGS.ExecuteQueryForCount(Conexao, "SELECT 1"));
        }
        finally
        {
            TEScriptBaseDadosGS.ExecuteQuery(Conexao, "DROP TABLE " + tabela);
        }
        // O local da tablespace é o do Windows, que o catálogo não tem.
        Assert.False(TEScriptBaseDadosGS.ExisteTablespaceComSuperUsuarioPostgreSQL());
    }

    [Fact]
    public void ScriptsDasTabelasRodamEmOrdemNumaBaseNova()
    {
        string nome = "b_" + Guid.NewGuid().ToString("N");
        // Pooling is off so no pooled connection keeps the database open, since DROP DATABASE in
        // the finally block fails while other sessions use it.
        string conexaoBase = Conexao + "Database=" + nome + ";Pooling=false;";
        TEScriptBaseDadosGS.ExecuteQuery(Conexao, "CREATE DATABASE " + nome);
        // The role shares the database's name and receives the grant from the last script.
        TEScriptBaseDadosGS.ExecuteQuery(Conexao, "CREATE ROLE " + nome);
        try
        {
            var script = new TEScriptBaseDadosGS();
            // Um comando que falha mostra a MessageBox e chega aqui como exceção.
            Caixa.Fecha(() =>
            {
                // The seven table scripts run in their numbered order, followed by the grant to
                // the role, each as its own command on the new database.
                foreach (string sql in new[] { script.CmdCriaTabela_01_SISTEMA("", "", ""), script.CmdCriaTabela_02_USUARIO_SISTEMA(),
                    script.CmdCriaTabela_03_ITEM_CRIPTOGRAFADO(), script.CmdCriaTabela_04_ITEM_RECUPERACAO(), script.CmdCriaTabela_05_USUARIO(),
                    script.CmdCriaTabela_06_SENHA(), script.CmdCriaTabela_07_LISTA_INICIO_INTERVALOS(),
                    script.CmdConcedeCRUDNasTabelasDoEsquemaDaBaseDeDados("public", nome) })
                    TEScriptBaseDadosGS.ExecuteQuery(conexaoBase, sql);
            });
            // CmdExisteTabela ends with a semicolon, which is a syntax error inside a subquery, so
            // it is trimmed; the outer COUNT turns its rows into 1 or 0.
            Func<string, long> existe = tabela => TEScriptBaseDadosGS.ExecuteQueryForCount(conexaoBase,
                "SELECT COUNT(*) FROM (" + TEScriptBaseDadosGS.CmdExisteTabela(tabela, "public").TrimEnd(';') + ") t");
            Assert.Equal(1, existe("usuario_sistema"));
            Assert.Equal(0, existe("nao_existe"));
            // One DELETE grant for each of the seven tables created above.
            Assert.Equal(7, TEScriptBaseDadosGS.ExecuteQueryForCount(conexaoBase,
                "SELECT COUNT(*) FROM information_schema.role_table_grants WHERE grantee = '" + nome + "' AND privilege_type = 'DELETE'"));
        }
        finally
        {
            // The database goes first because the grants on its tables keep the role from being
            // dropped while it exists.
            TEScriptBaseDadosGS.ExecuteQuery(Conexao, "DROP DATABASE " + nome);
            TEScriptBaseDadosGS.ExecuteQuery(Conexao, "DROP ROLE " + nome);
        }
    }

    [Fact]
    public void InstalacaoLocalDoPostgreSQL()
    {
        string pasta = Caixa.PastaTemp();
        string origem = Path.Combine(pasta, "origem");
        Directory.CreateDirectory(Path.Combine(origem, "bin"));
        File.WriteAllText(Path.Combine(origem, "bin", "initdb.exe"), "initdb");
        // The call below succeeds when given the folder holding this zip and returns false when
        // given origem, which holds no zip.
        Assert.True(TEZip.CompactaZip(origem, Path.Combine(pasta, "TEPostgreSQLx32.zip")));

        var config = new TEConfiguracoesGS();
        config.LocalDeInstalacaoPostgreSQL = Path.Combine(pasta, "pg");
        Directory.CreateDirectory(config.LocalDeInstalacaoPostgreSQL);
        // The leftover file must be gone after unpacking, so the install folder is cleared first.
        File.WriteAllText(Path.Combine(config.LocalDeInstalacaoPostgreSQL, "antigo.txt"), "");
        Assert.True(TEScriptBaseDadosGS.DescompataArquivosPostegreSQL(config, pasta));
        Assert.Equal("initdb", File.ReadAllText(Path.Combine(config.LocalDeInstalacaoPostgreSQL, "bin", "initdb.exe")));
        Assert.False(File.Exists(Path.Combine(config.LocalDeInstalacaoPostgreSQL, "antigo.txt")));
        Assert.False(TEScriptBaseDadosGS.DescompataArquivosPostegreSQL(config, origem));

        // A pasta de instalação (sem Arquivos de Programas no Mono) fica dentro da pasta temporária.
        TEConfiguracoesGS.LocalRelativoDeInstalacaoPostgreSQL = pasta.TrimStart('/') + "/pg";
        try
        {
            Assert.True(TEScriptBaseDadosGS.CriaPastaParaTablespaceComSuperUsuario());
            Assert.True(Directory.Exists(Path.Combine(pasta, "pg", "data", "tbgs", "tabelas")));
            Assert.True(Directory.Exists(Path.Combine(pasta, "pg", "data", "tbgs", "indices")));
            // A second call returns false once the tables and indices folders exist.
            Assert.False(TEScriptBaseDadosGS.CriaPastaParaTablespaceComSuperUsuario());

            // A pasta D: dos arquivos não existe aqui, e initdb.exe não roda.
            Assert.Equal("\n1 - DescompataArquivosPostegreSQL - ERRO!\n2 - InicializaEstruturaDaPastaDataComUsuarioPostgresSemSenhaPostgreSQL - ERRO!",
                Caixa.Fecha(() => Assert.False(TEScriptBaseDadosGS.RealizaInstalacaoDoPostgreSQL())));
            Assert.Equal("", new TEScriptBaseDadosGS().RealizaInstalacaoCompletaBaseDados());
        }
        finally
        {
            TEConfiguracoesGS.LocalRelativoDeInstalacaoPostgreSQL = "TEGEPostgreSQLx32";
        }
        Directory.Delete(pasta, true);
    }
}
