using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CalneRio.NUCLEO;

namespace RalneRel.UTIL
{
    /// <summary>
    /// Caminhos de pastas do sistema e listas de arquivos usados por RalneRelConfiguracoes e TEZip.
    /// </summary>
    public class Arquivos
    {
        public static String ObterCaminhoDaPastaArquivosSystem32()
        {
            return RalneRelArquivosInstalador.ObterCaminhoDaPastaArquivosSystem32();
        }

        public static String ObterCaminhoDaPastaArquivosDeProgramas()
        {
            return RalneRelArquivosInstalador.ObterCaminhoDaPastaArquivosDeProgramas();
        }

        public static String ObterCaminhoDaPastaArquivosDeProgramasX86()
        {
            return RalneRelConfiguracoes.ObterCaminhoDaPastaArquivosDeProgramasX86();
        }

        /// <summary>
        /// Obtém o caminho completo de cada arquivo do diretório e dos seus subdiretórios;
        /// </summary>
        public static List<String> ObtemPahtCompletoENomeArquivosDoDiretorio(String diretorio)
        {
            return Directory.GetFiles(diretorio, "*", SearchOption.AllDirectories).ToList();
        }
    }
}
