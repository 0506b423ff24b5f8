using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Symmetric algorithms that Crypt1 can use.
/// </summary>
public enum CryptProvider
{
    Rijndael,
    RC2,
    DES,
    TripleDES
}

/// <summary>
/// Hash algorithms that Hash can use.
/// </summary>
public enum HashProvider
{
    MD5,
    SHA1,
    SHA256,
    SHA384,
    SHA512
}

/// <summary>
/// The Crypt class provides rijndael, TripleDES Encryption/Decryption
/// </summary>
public class Crypt1
{

    private CryptProvider _cryptProvider;

    private SymmetricAlgorithm _algorithm;

    /// <summary>
    /// The IV length must equal the cipher's block size: 16 bytes for Rijndael's 128-bit block, and
    /// 8 bytes for the 64-bit blocks of RC2, DES and TripleDES. Decrypt only recovers the text if
    /// it sets the same IV that Encrypt used.
    /// </summary>
    private void SetIV()
    {
        if (_cryptProvider == CryptProvider.Rijndael)
        {
            _algorithm.IV = new byte[] { 0x0F, 0x6F, 0x13, 0x2E, 0x35, 0xC2, 0xCD, 0xF9, 0x05, 0x46, 0x9C, 0xEA, 0xA8, 0x4B, 0x73, 0xCC };

        }
        else
        {
            _algorithm.IV = new byte[] { 0x0F, 0x6F, 0x13, 0x2E, 0x35, 0xC2, 0xCD, 0xF9 };

        }



    }

    public string Key
    {
        get
        {
            return _key;
        }
        set
        {
            _key = value;
        }
    }
    private string _key = string.Empty;

    public Crypt1()
    {
        _algorithm = new RijndaelManaged();
        _algorithm.Mode = CipherMode.CBC;
        _cryptProvider = CryptProvider.Rijndael;
    }

    /// <summary>
    /// A value outside the enum leaves _algorithm null, so the Mode assignment throws.
    /// </summary>
    public Crypt1(CryptProvider cryptProvider)
    {
        switch (cryptProvider)
        {
            case CryptProvider.Rijndael:
                _algorithm = new RijndaelManaged();
                _cryptProvider = CryptProvider.Rijndael;
                break;
            case CryptProvider.RC2:
                _algorithm = new RC2CryptoServiceProvider();
                _cryptProvider = CryptProvider.RC2;
                break;
            case CryptProvider.DES:
                _algorithm = new DESCryptoServiceProvider();
                _cryptProvider = CryptProvider.DES;
                break;
            case CryptProvider.TripleDES:
                _algorithm = new TripleDESCryptoServiceProvider();
                _cryptProvider = CryptProvider.TripleDES;
                break;
        }

        _algorithm.Mode = CipherMode.CBC;
    }

    /// <summary>
    /// 1 to 4 follow the order of CryptProvider. Any other value leaves _algorithm null, and the
    /// Mode assignment below throws NullReferenceException.
    /// </summary>
    public Crypt1(int rand)
    {
        switch (rand)
        {
            case 1:
                _algorithm = new RijndaelManaged();
                _cryptProvider = CryptProvider.Rijndael;
                break;
            case 2:
                _algorithm = new RC2CryptoServiceProvider();
                _cryptProvider = CryptProvider.RC2;
                break;
            case 3:
                _algorithm = new DESCryptoServiceProvider();
                _cryptProvider = CryptProvider.DES;
                break;
            case 4:
                _algorithm = new TripleDESCryptoServiceProvider();
                _cryptProvider = CryptProvider.TripleDES;
                break;
        }

        _algorithm.Mode = CipherMode.CBC;
    }

    /// <summary>
    /// Rewrites _key in place, so Key reads back the padded or truncated value after any Encrypt or
    /// Decrypt. Only LegalKeySizes[0] is used. A null Key throws here.
    /// </summary>
    public virtual byte[] GetKey()
    {
        string saltValue = string.Empty;

        // Before we generate the key, we will need to make sure that our seed
        // is the proper size -- if too large, PasswordDeriveBytes will silently 
        // cut it off, and if smaller, it will pad it with nulls. Both of these
        // cause us to lose the character after/past the 255th character.

        if (_algorithm.LegalKeySizes.Length > 0)
        {
            // A bit size was detected, so we will need to 
            // parse _key which is normally a char value, and see 
            // if our current bit _key size matches or is larger 
            // than the current legal bit _key size.
            int keyBitSize = _key.Length * 8;
            int minSize = _algorithm.LegalKeySizes[0].MinSize;
            int maxSize = _algorithm.LegalKeySizes[0].MaxSize;
            int skipSize = _algorithm.LegalKeySizes[0].SkipSize;

            if (keyBitSize > maxSize)
            {
                // Our key bit size was larger than the legal bit 
                // _key size, so we need to truncate _key the key down
                // to the maximum allowable legal size. We do this to 
                // prevent the PasswordDeriveBytes method from 
                // cutting our key size off at the 255th character, 
                // and potentially generating inconsistent keys from
                // the same password.
                _key = _key.Substring(0, maxSize / 8);
            }
            else if (keyBitSize < maxSize)
            {
                // The _key bit size is smaller than the maximum _key
                // size, so now we pad the _key so that PasswordDeriveBytes 
                // won't cut it off during its own internal processing.  

                // The first pad check is to get our _key up to the 
                // minimum size (if it's smaller).
                int targetSize = (keyBitSize <= minSize) ? minSize :
                    keyBitSize - keyBitSize % skipSize + skipSize;

                if (keyBitSize < targetSize)
                    _key = _key.PadRight(targetSize / 8, '*');
            }

        }

        PasswordDeriveBytes pdb =
                    new PasswordDeriveBytes(_key, Encoding.UTF8.GetBytes(saltValue));
        // Asks for one derived byte per adjusted character. This always yields a legal key length
        // in bytes, such as 16, 24 or 32 for Rijndael.
        return pdb.GetBytes(_key.Length);
    }

    public virtual string Encrypt(string plainText)
    {
        byte[] plainTextBytes = Encoding.UTF8.GetBytes(plainText);
        byte[] keyBytes = GetKey();

        // Key and IV have to be set before CreateEncryptor, because the transform is built from
        // the values current at that moment.
        _algorithm.Key = keyBytes;
        SetIV();

        ICryptoTransform encryptor = _algorithm.CreateEncryptor();

        MemoryStream memStream = new MemoryStream();
        CryptoStream cryptoStream = new CryptoStream(memStream, encryptor, CryptoStreamMode.Write);

        cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
        // Writes the final padded block. Without this, ToArray would miss the last block.
        cryptoStream.FlushFinalBlock();

        byte[] cryptoTextBytes = memStream.ToArray();
        cryptoStream.Close();
        encryptor.Dispose();

        string encodedString = Convert.ToBase64String(cryptoTextBytes, 0, cryptoTextBytes.GetLength(0));

        return encodedString;

    }

    public virtual string Decrypt(string cryptoText)
    {
        // A malformed Base64 string throws FormatException here, outside the try, so the caller
        // gets the exception and not null.
        byte[] cryptoTextBytes = Convert.FromBase64String(cryptoText);
        byte[] keyBytes = GetKey();

        _algorithm.Key = keyBytes;
        SetIV();

        ICryptoTransform decryptor = _algorithm.CreateDecryptor();

        try
        {
            MemoryStream memStream = new MemoryStream(cryptoTextBytes, 0, cryptoTextBytes.Length);
            CryptoStream cryptoStream = new CryptoStream(memStream, decryptor, CryptoStreamMode.Read);
            // Disposing the reader closes the crypto stream and the memory stream under it.
            using (decryptor)
            using (StreamReader streamReader = new StreamReader(cryptoStream))
            {
                return streamReader.ReadToEnd();
            }
        }
        catch
        {
            // A wrong key or bad padding returns null instead of throwing, so callers must test
            // for null.
            return null;
        }

    }
}

/// <summary>
/// The Hash class provides MD5, SHA1, SHA256, SHA384, SHA512 hash.
/// </summary>
public class Hash
{
    private HashAlgorithm _algorithm;

    public Hash()
    {
        _algorithm = new SHA1Managed();
    }

    /// <summary>
    /// A value outside the enum leaves _algorithm null, and GetHash then throws.
    /// </summary>
    public Hash(HashProvider hashProvider)
    {
        switch (hashProvider)
        {
            case HashProvider.MD5:
                _algorithm = new MD5CryptoServiceProvider();
                break;
            case HashProvider.SHA1:
                _algorithm = new SHA1Managed();
                break;
            case HashProvider.SHA256:
                _algorithm = new SHA256Managed();
                break;
            case HashProvider.SHA384:
                _algorithm = new SHA384Managed();
                break;
            case HashProvider.SHA512:
                _algorithm = new SHA512Managed();
                break;
        }
    }

    public string GetHash(string plainText)
    {
        // Text is hashed as UTF-8 and the hash is returned as Base64. Null text throws.
        byte[] plainTextBytes = Encoding.UTF8.GetBytes(plainText);

        byte[] cryptoTextBytes = _algorithm.ComputeHash(plainTextBytes);

        string encodedString = Convert.ToBase64String(cryptoTextBytes, 0, cryptoTextBytes.Length);

        return encodedString;
    }

    /// <summary>
    /// Hashes from the stream's current position to its end, then closes the caller's stream.
    /// </summary>
    public string GetHash(FileStream fileStream)
    {
        byte[] cryptoTextBytes = _algorithm.ComputeHash(fileStream);

        fileStream.Close();

        string encodedString = Convert.ToBase64String(cryptoTextBytes, 0, cryptoTextBytes.Length);

        return encodedString;
    }
}
