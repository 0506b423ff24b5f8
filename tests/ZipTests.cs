/*
 * Round-trips folders through the TEZip helpers built on SharpZipLib: zipping with and without a
 * password, the variant that hands back its streams, CompressDirectory and Decompress, listing a
 * folder tree and writing the list to a file, and building an archive with folder entries. Each
 * test starts from Caixa.PastaComArquivos, whose a.txt and sub/b.txt contents ConfereArquivos
 * checks after extraction, and deletes its temporary folders at the end.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CalneRio.NUCLEO;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

public class ZipTests
{
    static void ConfereArquivos(string pasta)
    {
        Assert.Equal("conteudo a", File.ReadAllText(Path.Combine(pasta, "a.txt")));
        Assert.Equal("conteudo b", File.ReadAllText(Path.Combine(pasta, "sub", "b.txt")));
    }

    [Fact]
    public void CompactaEDescompactaSemSenha()
    {
        string origem = Caixa.PastaComArquivos(), destino = Caixa.PastaTemp();
        string zip = Path.Combine(destino, "a.zip"), saida = Path.Combine(destino, "saida");
        Assert.True(TEZip.CompactaZip(origem, zip));
        // Zipping again over an existing archive still succeeds.
        Assert.True(TEZip.CompactaZip(origem, zip));
        Assert.True(TEZip.DescompactaZip(zip, saida));
        ConfereArquivos(saida);
        // A pasta de saída existente é apagada antes.
        File.WriteAllText(Path.Combine(saida, "velho.txt"), "");
        Assert.True(TEZip.DescompactaZip(zip, saida));
        Assert.False(File.Exists(Path.Combine(saida, "velho.txt")));
        // A missing source folder or zip file gives false rather than an exception.
        Assert.False(TEZip.CompactaZip(Path.Combine(origem, "nao_existe"), zip));
        Assert.False(TEZip.DescompactaZip(Path.Combine(origem, "nao_existe.zip"), saida));
        Directory.Delete(origem, true);
        Directory.Delete(destino, true);
    }

    [Fact]
    public void CompactaEDescompactaComSenha()
    {
        string origem = Caixa.PastaComArquivos(), destino = Caixa.PastaTemp();
        string zip = Path.Combine(destino, "s.zip"), saida = Path.Combine(destino, "saida");
        TEZip.CompactarZipComSenha(origem, zip, "senha");
        var barra = new ProgressBar();
        // The bar is passed by ref and moves once per archive entry, so two files give a value of
        // 2.
        Assert.True(TEZip.DescompactarZipComSenha(zip, saida, "senha", ref barra));
        ConfereArquivos(saida);
        Assert.Equal(2, barra.Value);

        // A wrong password is reported both in a message and as false.
        string mensagem = Caixa.Fecha(() => Assert.False(TEZip.DescompactarZipComSenha(zip, saida + "2", "errada", ref barra)));
        Assert.StartsWith("Erro ao descompactar arquivo: ", mensagem);

        // Na versão por referência o chamador fecha o arquivo.
        string zip2 = Path.Combine(destino, "r.zip");
        FileStream fs = null;
        ZipOutputStream zs = null;
        // Both references start null and come back holding the open streams; Finish writes the zip
        // directory and Close closes the file under it, so ZipFile can read the archive.
        TEZip.CompactarZipComSenha(ref fs, ref zs, origem, zip2, "senha");
        zs.Finish();
        zs.Close();
        using (var zf = new ZipFile(zip2))
        {
            Assert.Equal(2, zf.Count);
            // IsCrypted shows the password was applied to the entries.
            Assert.True(zf[0].IsCrypted);
        }
        Directory.Delete(origem, true);
        Directory.Delete(destino, true);
    }

    [Fact]
    public void CompressDirectoryEDecompressDevolvemOsArquivos()
    {
        string origem = Caixa.PastaComArquivos(), destino = Caixa.PastaTemp();
        string zip = Path.Combine(destino, "d.zip");
        TEZip.CompressDirectory(origem, zip, "senha");
        TEZip.Decompress(zip, destino, "senha");
        // The files come out under a folder named like the source folder, so the archive keeps
        // that name as its top level.
        Assert.Equal("conteudo a", File.ReadAllText(Path.Combine(destino, Path.GetFileName(origem), "a.txt")));
        Assert.Equal("conteudo b", File.ReadAllText(Path.Combine(destino, Path.GetFileName(origem), "sub", "b.txt")));
        // A wrong password surfaces as SharpZipLib's ZipException rather than a status value.
        Assert.Throws<ZipException>(() => TEZip.Decompress(zip, Path.Combine(destino, "x"), "errada"));

        // Uma entrada que sai da pasta de destino é recusada.
        string fora = Path.Combine(destino, "fora.zip");
        using (var zs = new ZipOutputStream(File.Create(fora)))
        {
            // Resolved against the extraction folder y, this name points to destino/fora.txt, one
            // level above.
            zs.PutNextEntry(new ZipEntry("../fora.txt"));
            zs.Write(new byte[] { 1 }, 0, 1);
        }
        string pasta = Path.Combine(destino, "y");
        // The archive is not encrypted, so no password is passed.
        Assert.Throws<IOException>(() => TEZip.Decompress(fora, pasta, null));
        Assert.False(File.Exists(Path.Combine(destino, "fora.txt")));
        Directory.Delete(origem, true);
        Directory.Delete(destino, true);
    }

    [Fact]
    public void ListaEGravaOsArquivosDeUmaPasta()
    {
        string origem = Caixa.PastaComArquivos(), destino = Caixa.PastaTemp();
        var lista = new List<string>();
        TEZip.ObtemArquivosDeUmDiretorioESubdiretorios(origem, ref lista);
        // The list holds folders as well as files, in the order a.txt, sub, sub/b.txt, and
        // AllFilesAndFolders must give the same sequence.
        var esperado = new[] { Path.Combine(origem, "a.txt"), Path.Combine(origem, "sub"), Path.Combine(origem, "sub", "b.txt") };
        Assert.Equal(esperado, lista);
        Assert.Equal(esperado, TEZip.AllFilesAndFolders(new DirectoryInfo(origem)).Select(f => f.FullName));
        var vazia = new List<string>();
        // A missing folder shows the message Erro ao ler arquivo and adds nothing to the list.
        Assert.Equal("Erro ao ler arquivo", Caixa.Fecha(() => TEZip.ObtemArquivosDeUmDiretorioESubdiretorios(Path.Combine(origem, "nao_existe"), ref vazia)));
        Assert.Empty(vazia);

        string nomes = Path.Combine(destino, "nomes.txt");
        TEZip.GravaNomesArquivosDiretorio(nomes, lista);
        // One path per line, in list order.
        Assert.Equal(esperado, File.ReadAllLines(nomes));

        string teste = Path.Combine(destino, "t.zip");
        TEZip.Test(origem, teste);
        using (var zf = new ZipFile(teste))
            Assert.Equal(new[] { "a.txt", "sub/b.txt" }, zf.Cast<ZipEntry>().Select(e => e.Name));

        // Cada pasta vira uma entrada de pasta com o caminho relativo; um arquivo sem extensão guarda o conteúdo.
        File.WriteAllText(Path.Combine(origem, "LEIAME"), "sem extensao");
        string criado = Path.Combine(destino, "c.zip");
        // Success is reported by the message Acabou.
        Assert.Equal("Acabou", Caixa.Fecha(() => TEZip.CriaEAdicionaAraquivoCompactadoZip(origem, criado)));
        using (var zf = new ZipFile(criado))
            Assert.Equal(new[] { "LEIAME", "a.txt", "sub/", "sub/b.txt" }, zf.Cast<ZipEntry>().Select(e => e.Name).OrderBy(n => n, System.StringComparer.Ordinal));
        Assert.True(TEZip.DescompactaZip(criado, Path.Combine(destino, "c")));
        ConfereArquivos(Path.Combine(destino, "c"));
        Assert.Equal("sem extensao", File.ReadAllText(Path.Combine(destino, "c", "LEIAME")));
        // A entrada de pasta só cria a pasta.
        var barra = new ProgressBar();
        // Null means no message was shown; a null password reads the unencrypted archive.
        Assert.Null(Caixa.Fecha(() => Assert.True(TEZip.DescompactarZipComSenha(criado, Path.Combine(destino, "s"), null, ref barra))));
        ConfereArquivos(Path.Combine(destino, "s"));
        // Four entries, the folder entry sub/ included, move the bar to 4.
        Assert.Equal(4, barra.Value);
        Assert.Equal("Não foi possível criar o arquivo zip nem adicionar arquivos a ele.",
            Caixa.Fecha(() => TEZip.CriaEAdicionaAraquivoCompactadoZip(origem, Path.Combine(destino, "nao", "c.zip"))));
        Directory.Delete(origem, true);
        Directory.Delete(destino, true);
    }
}
