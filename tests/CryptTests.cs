/*
 * Checks that Crypt1 encrypts and decrypts under each of its four providers, cuts long DES keys
 * and rejects an unknown provider number. It also checks that Hash gives the same Base64 digests
 * as .NET's own algorithms.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Xunit;

public class CryptTests
{
    [Fact]
    public void CadaProvedorCifraEDecifra()
    {
        for (int i = 1; i <= 4; i++)
        {
            var provedor = (CryptProvider)(i - 1);
            string cifrado = new Crypt1(provedor) { Key = "chave" }.Encrypt("texto secreto");
            Assert.NotEqual("texto secreto", cifrado);
            // The int constructor counts providers from 1, so Crypt1(1) matches provider 0. Equal
            // output for an equal key and text also shows that encryption is deterministic.
            Assert.Equal(cifrado, new Crypt1(i) { Key = "chave" }.Encrypt("texto secreto"));
            Assert.Equal("texto secreto", new Crypt1(provedor) { Key = "chave" }.Decrypt(cifrado));
            Assert.NotEqual("texto secreto", new Crypt1(provedor) { Key = "outra" }.Decrypt(cifrado));
        }
        // The default constructor uses Rijndael.
        Assert.Equal(new Crypt1(CryptProvider.Rijndael) { Key = "k" }.Encrypt("x"), new Crypt1() { Key = "k" }.Encrypt("x"));
    }

    [Fact]
    public void ChaveLongaETruncadaEProvedorDesconhecidoFalha()
    {
        string longa = new string('x', 40);
        string cifrado = new Crypt1(CryptProvider.DES) { Key = longa }.Encrypt("t");
        // A 40-character key of x encrypts like eight x's, so a longer DES key is cut to eight
        // characters.
        Assert.Equal(cifrado, new Crypt1(CryptProvider.DES) { Key = "xxxxxxxx" }.Encrypt("t"));
        Assert.Throws<NullReferenceException>(() => new Crypt1(9));
    }

    [Fact]
    public void CadaProvedorDeHash()
    {
        string[] nomes = { "MD5", "SHA1", "SHA256", "SHA384", "SHA512" };
        for (int i = 0; i < nomes.Length; i++)
        {
            string esperado = Convert.ToBase64String(HashAlgorithm.Create(nomes[i]).ComputeHash(Encoding.UTF8.GetBytes("abc")));
            // HashProvider values 0 to 4 are MD5, SHA1, SHA256, SHA384 and SHA512, in that order.
            Assert.Equal(esperado, new Hash((HashProvider)i).GetHash("abc"));
        }
        Assert.Equal("qZk+NkcGgWq6PiVxeFDCbJzQ2J0=", new Hash().GetHash("abc"));

        string arquivo = Path.GetTempFileName();
        File.WriteAllText(arquivo, "abc");
        var fs = File.OpenRead(arquivo);
        Assert.Equal("kAFQmDzST7DWlj99KOF/cg==", new Hash(HashProvider.MD5).GetHash(fs));
        // GetHash closes the stream it reads.
        Assert.False(fs.CanRead);
        File.Delete(arquivo);
    }
}
