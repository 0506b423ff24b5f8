/*
 * Creates a sample folder with one text file in the temp directory when no folder is given. It
 * compresses that folder with a password through TEZip, decompresses it into an output folder with
 * the same password, and prints each extracted file with its SHA256 hash.
 */
using System;
using System.IO;
using CalneRio.NUCLEO;

/// <summary>
/// Compacta uma pasta com senha, descompacta-a de novo e mostra o hash SHA256 de um arquivo.
/// Uso: mono Exemplo.exe [pasta]
/// </summary>
class Program
{
    static void Main(string[] args)
    {
        string pasta = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "exemplo_nucleo");
        if (args.Length == 0)
        {
            Directory.CreateDirectory(pasta);
            File.WriteAllText(Path.Combine(pasta, "leia-me.txt"), "Olá, Nucleo!");
        }

        string zip = Path.Combine(Path.GetTempPath(), "exemplo_nucleo.zip");
        string saida = Path.Combine(Path.GetTempPath(), "exemplo_nucleo_saida");
        TEZip.CompressDirectory(pasta, zip, "segredo");
        // Clears the previous run's output so that the listing below shows only the files of this
        // archive.
        if (Directory.Exists(saida))
            Directory.Delete(saida, true);
        TEZip.Decompress(zip, saida, "segredo");
        Console.WriteLine("Compactado em " + zip + " e descompactado em " + saida);

        foreach (string arquivo in Directory.GetFiles(saida, "*", SearchOption.AllDirectories))
        {
            string hash = new Hash(HashProvider.SHA256).GetHash(File.OpenRead(arquivo));
            Console.WriteLine(arquivo.Substring(saida.Length + 1) + "  SHA256 " + hash);
        }
    }
}
