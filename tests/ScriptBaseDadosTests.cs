/*
 * Checks the exact SQL text the TEScriptBaseDadosGS command builders return, with no database
 * involved. The inputs hold single quotes to show which parts are escaped: values placed inside
 * string literals have each quote doubled, while schema, role, user, tablespace and database names
 * are inserted unquoted as given. The table scripts are only checked for their CREATE TABLE
 * header.
 */
using CalneRio.NUCLEO;
using Xunit;

public class ScriptBaseDadosTests
{
    [Fact]
    public void ComandosSqlEscapamApenasOsLiterais()
    {
        // d'agua appears twice, as the selected value and in the table_name filter, and each
        // becomes d''agua.
        Assert.Equal("select 'd''agua' from information_schema.tables where table_schema = 'public' and table_name = 'd''agua';",
            TEScriptBaseDadosGS.CmdExisteTabela("d'agua", "public"));
        // The C# literal C:\\x'y is the path C:\x'y with one backslash; only the quote is doubled
        // and the backslash is kept.
        Assert.Equal("SELECT COUNT(*) from pg_tableSpace where spcname = 'tb''s' and  pg_tablespace_location(oid) = 'C:\\x''y';",
            TEScriptBaseDadosGS.CmdExisteTablespaceComSuperUsuario("tb's", "C:\\x'y"));
        Assert.Equal("CREATE TABLESPACE tbs OWNER postgres LOCATION 'C:\\d''x';",
            TEScriptBaseDadosGS.CmdCriaTablespaceComSuperUsuario("tbs", "postgres", "C:\\d'x"));

        var script = new TEScriptBaseDadosGS();
        // The encoding is escaped too, while the collation values are fixed text and the
        // connection limit stays -1.
        Assert.Equal("CREATE DATABASE TEGE WITH OWNER = postgres ENCODING = 'UT''F8' LC_COLLATE = 'Portuguese_Brazil.1252' LC_CTYPE = 'Portuguese_Brazil.1252' TABLESPACE = tbs CONNECTION LIMIT = -1;",
            script.CmdCriaBaseDeDadosComSuperUsuario("TEGE", "postgres", "UT'F8", "tbs"));
        Assert.Equal("CREATE SCHEMA GS;", script.CmdCriaEsquemaBaseDados("GS"));
        Assert.Equal("CREATE ROLE r INHERIT NOLOGIN NOSUPERUSER;", script.CmdCriaRole("r"));
        Assert.Equal("CREATE USER u WITH LOGIN NOSUPERUSER PASSWORD 'p''w' INHERIT IN ROLE r;", script.CmdCriaUsuarioRole("u", "p'w", "r"));
        Assert.Equal("GRANT USAGE ON SCHEMA GS TO r;", script.CmdConcedeVerOEsquemaDaBaseDeDados("GS", "r"));
        Assert.Equal("GRANT SELECT,INSERT, UPDATE, DELETE  ON ALL TABLES IN SCHEMA GS TO u;", script.CmdConcedeCRUDNasTabelasDoEsquemaDaBaseDeDados("GS", "u"));
        Assert.Equal("GRANT EXECUTE ON FUNCTION f() TO r;", script.CmdConcedeExecutarFuncoesNasTabelasDoEsquemaDaBaseDeDados("f()", "r"));
        // Only the header with the public schema is checked, so column definitions can change
        // without breaking these asserts.
        Assert.Contains("CREATE TABLE public.SISTEMA", script.CmdCriaTabela_01_SISTEMA("x", "y", "z"));
        Assert.Contains("CREATE TABLE public.USUARIO_SISTEMA", script.CmdCriaTabela_02_USUARIO_SISTEMA());
        Assert.Contains("CREATE TABLE public.ITEM_CRIPTOGRAFADO", script.CmdCriaTabela_03_ITEM_CRIPTOGRAFADO());
        Assert.Contains("CREATE TABLE public.ITEM_RECUPERACAO", script.CmdCriaTabela_04_ITEM_RECUPERACAO());
        Assert.Contains("CREATE TABLE public.USUARIO", script.CmdCriaTabela_05_USUARIO());
        Assert.Contains("CREATE TABLE public.SENHA", script.CmdCriaTabela_06_SENHA());
        Assert.Contains("CREATE TABLE public.LISTA_INICIO_INTERVALOS", script.CmdCriaTabela_07_LISTA_INICIO_INTERVALOS());
    }
}
