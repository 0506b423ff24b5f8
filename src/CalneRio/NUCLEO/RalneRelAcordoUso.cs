/*
 * Supplies an end-user licence text as one fixed Portuguese string. The string is built from
 * literals joined with CRLF line breaks and is returned unchanged on every call. There is no input
 * and no shared state, so every call gives an equal result and callers may ask for it in any
 * order.
 */
using System;

namespace CalneRio.NUCLEO
{
    /// <summary>
    /// Static, so it is never instantiated. It holds no fields and only the one text-returning
    /// method.
    /// </summary>
    public static class RalneRelAcordoUso
    {
        /// <summary>
        /// Returns the licence text for the RalneRel program that the text itself names. Because
        /// nothing in the method varies, a caller that needs the text several times can keep the
        /// first result instead of calling again.
        /// </summary>
        public static string EULAGerenciadorDeSenhas()
        {
            // Declared before the region and assigned exactly once inside it. The return after the
            // region relies on that single assignment, so deleting the assignment would leave the
            // variable unassigned and the file would not build.
            String str_EULA;
            #region
            // Each literal piece ends with "\r\n" and is joined to the next with "+". A paragraph
            // gap is a separate "\r\n" piece, so paragraphs are split by one empty line. Quoted
            // names use typographic quotes, which need no escaping; a plain ASCII double quote
            // would have to be written as \". The accented letters are stored as typed, so the
            // source file must stay in an encoding that keeps them intact. The line holding one
            // space and the run of empty lines at the end are part of the value too.
            str_EULA = "LICENÇA DE SOFTWARE FEEMIUM\r\n" +
"\r\n" +
"CONTRATO DE LICENÇA\r\n" +
"\r\n" +
"TERMOS E CONDIÇÕES GERAIS\r\n" +
"\r\n" +
"Esse é o contrato de Licença de Usuário Final do Software Freemium “RalneRel – Pauta eletrônica individual”.\r\n" +
"Esse “Contrato” é entre Renato Prado Moreira, “Licenciador”, pessoa física, e você como usuário final (o “Licenciado”). Ele entra em vigor mediante a aceitação do Contrato pelo Licenciado ou o download do software Freemium “RalneRel – Pauta eletrônica individual”. Por meio destes termos de contrato regulamento o uso dos serviços oferecidos por este software aplicativo, disponível em <http://www.pautaindividual.example>, e dispõe sobre suas condições gerais. Observe que o Licenciador pode modificar os termos e condições deste Contrato de acordo.\r\n" +
"\r\n" +
"Este Web Site <http://www.pautaindividual.example> contém software para ser baixado que não necessita de pagamento de qualquer taxa de licença. O dono dos direitos autorais e Licenciador do software que você baixou é de propriedade de Renato Prado Moreira. Esta Licença Freemium é um contrato legal obrigacional entre o indivíduo que baixar o software (Você) e o Licenciador. Este Software é de direitos autorais e o dono dos direitos autorais reivindica qualquer direito exclusivo para tal software exceto no que for licenciado para os usuários de acordo com este documento e sujeito a estrita obediência aos termos desta licença de Freemium.\r\n" +
"\r\n" +
"Embora uma taxa de licença não seja paga para o uso de tal software Freemium isso não quer dizer que não há condições para o uso deste software. Como uma condição para conceder a você uma licença para usar este software Freemium que está disponível neste site http://www.pautaindividual.example você concorda com todos os seguintes termos e condições ao executar download e instalação desse software Freemium. Se você falhar em obedecer a qualquer destes termos e condições colocadas neste, sua licença para usar este software será imediatamente e automaticamente revogada sem qualquer notificação ou outra ação pelo dono dos direitos Autorais. Será concedido a você uma licença não exclusiva para utilizar o software baixado, sujeito a obediência a todos os termos e condições desta licença de software Freemium. É concedido a você uma licença para a porção de objeto do software que pode ser lida por uma máquina.\r\n" +
"\r\n" +
"O Usuário não terá nenhum direito de propriedade no e para o software. O Usuário está ciente e concorda que o licenciador retem todos os direitos autorais e todos os outros diretos de propriedade no e para o software referenciado.\r\n" +
"\r\n" +
"O uso do escopo desta licença estará livre de cobrança e nenhuma taxa de direito autorais ou taxas de licenciamento serão pagas pelo Usuário. O uso fora do escopo desta licença irá constituir no infringimento de direitos autorais. O Usuário aceita o Software Freemium “DO JEITO QUE É” e com todas as suas funcionalidades básicas como está construído e suas possíveis falhas e nenhuma representação e garantias são feitas ao Usuário em relação a qualquer aspecto do software.\r\n" +
"\r\n" +
"O licenciador recusa qualquer e todas as garantias expressas ou implícitas, relativas ao Software, incluindo, mas não limitada a qualquer garantia ou adaptação para um propósito particular ou com propósito de venda.\r\n" +
"\r\n" +
"O licenciador não será responsável por quaisquer danos, prejuízos ou danos causados direta ou indiretamente pelo uso do software, incluindo, mas, não limitado a danos incidentais, por falha de hardware, mau uso do software e possíveis bugs. Os dados gerados durante o uso do software são de responsabilidade do Usuário, sendo que o licenciador não se responsabiliza pela perda desses, mesmo durante as atualizações.\r\n" +
"\r\n" +
"Esta licença de software Freemium deverá ser interpretada sob pena as leis do Brasil, fórum de Vitória – ES. O Usuário concorda que todas as controvérsias pertinentes ao Software e/ou a este contrato será levada a corte. O Usuário por meio desta se submete a jurisdição de tal corte. Entretanto, as cortes federais localizadas em (Estado/Pais) terão jurisdição sobre alegação de direitos autorais trazidos pelo licenciador e o Usuário por meio desta submete-se a jurisdição da corte federal localizada no Estado do Espírito Santo. \r\n" +
"\r\n" +
"A falha do licenciador em reforçar quaisquer direitos nessa ou seus direitos autorais no software não serão interpretados como tendo emendado este contrato ou fugido de quaisquer direitos do licenciador por meio desta ou sob a guarnição da lei federal ou estadual. O usuário reconhece que não poderá exigir do licenciador indenização de qualquer natureza, supostamente, oriunda da falta de disponibilidade, continuidade e infalibilidade dos serviços oferecidos por ele.\r\n" +
"\r\n" +
"O uso do sistema é fornecido sem garantia implícita ou expressa quanto a erros, perda de informações ou qualquer outro evento causado pela má utilização por parte do usuário. O usuário se compromete a não utilizar o produto para meios ilícitos ou que prejudique interesse de terceiros, respeitando a ética, a moral e os bons costumes assim como com lei e regulamento local, estadual e nacional.\r\n" +
"\r\n" +
"O licenciador pode a qualquer tempo, suspender ou retirar a licença de uso caso haja desrespeito às regras de conteúdo aqui estabelecidas ou as normas legais em vigor, sem qualquer responsabilidade na utilização pelo cliente.\r\n" +
"\r\n" +
"O licenciador, em hipótese alguma será responsável pelo conteúdo, não sendo, portanto, estas informações revisadas em momento algum. A responsabilidade pelas informações do SOFTWARE é sempre do usuário. O usuário declara estar ciente que o licenciador não tem, nem terá, qualquer responsabilidade, perante o usuário ou a terceiros, pelos prejuízos, danos patrimoniais ou morais de qualquer natureza resultante da má utilização do sistema. \r\n" +
"\r\n" +
"O licenciador é isento de toda e qualquer responsabilidade, a qualquer título, modo e natureza, que reflita em prejuízo, perdas e danos, lucros cessantes ou emergentes, que sejam relacionados ao uso e/ou desempenho do SOFTWARE, decorrentes de problemas advindos dos equipamentos, instalações físicas, incluindo, mas não se limitando às instalações elétricas, bem como manipulação/uso indevido por parte de usuários ou qualquer outro evento originado pelo usuário.\r\n" +
"\r\n" +
"O licenciador não se responsabiliza pela ocorrência de caso fortuito ou força maior, assim compreendido o fato natural ou humano que, de forma imprevisível e inesperada, possa(m) acarretar problemas ao funcionamento do programa, num futuro próximo ou remoto, já que o desenvolvimento tecnológico é extremamente dinâmico.\r\n" +
"\r\n" +
"TERMOS E CONDIÇÕES DE USO ESPECÍFICOS\r\n" +
"\r\n" +
"1 Definições.\r\n" +
"\r\n" +
"Esta Licença se refere ao programa “RalneRel – Pauta eletrônica individual”.\r\n" +
"\r\n" +
"1.1 - © Copyright é o direito exclusivo do autor de reproduzir sua obra (literária, artística ou científica). Representa os direitos exclusivos concedidos aos criadores de obras originais, concedendo-lhes o monopólio legal sobre suas criações. Abarca uma série de direitos, incluindo a reprodução, distribuição, exibição pública e a preparação de trabalhos derivados.  O Copyright proíbe a reprodução da obra original por qualquer meio, no caso de não haver autorização prévia para tal.\r\n" +
"\r\n" +
"1.2 - Programa é um conjunto de instruções, incluindo as especificações e manual, se houver, que se executados em computador ou equipamento semelhante realiza uma ou mais tarefas específicas.\r\n" +
"\r\n" +
"1.3 - Licenciador é o detentor dos direitos autorais de um software. Para fins desse termo de licença, o licenciador é Renato Prado Moreira.\r\n" +
"\r\n" +
"1.4 - Licenciado é a pessoa, particular, autorizado apenas para baixar e executar o software a fim de realizar seu trabalho.\r\n" +
"\r\n" +
"1.5 - Modificar uma obra significa copiar ou adaptar, para si ou para terceiros, toda ou parte da obra de uma forma que exija permissão de direitos autorais; também, fazer uma cópia exata resultando numa versão modificada da obra original. A permissão de modificar é o processo pelo qual um detentor de direitos autorais concede permissão a terceiros para adaptar, modificar ou transformar uma obra protegida por direitos autorais.\r\n" +
"\r\n" +
"1.6 - Uma “Obra original” significa o Programa não modificado, ou seja, cujo código fonte, ou a GUI ou suas funcionalidades, não foram modificados por pessoa diversa do Licenciador, detentor dos direitos autorais.\r\n" +
"\r\n" +
"1.7 - Propagar uma obra significa copiar, distribuir ou disponibilizar ao público a versão original ou modificada da obra, sem permissão, tornando você direta ou indiretamente responsável por violação da lei de direitos autorais aplicável, exceto executá-la em um computador. Indicar o software para que outras pessoas também o instalem e utilizem não é propagação.\r\n" +
"\r\n" +
"1.8 - Transmitir uma obra significa qualquer propagação que permita que outras partes, pessoas ou grupos façam ou recebam cópias. A simples utilização do software pelo licenciado não significa que está transmitindo a obra. Baixar o software do site oficial para instalação e uso particular também não significa transmissão.\r\n" +
"\r\n" +
"1.9 GUI (Interface Gráfica do Usuário) é um conjunto de controles visuais exibidos pelo software para interação do usuário com as funcionalidades disponibilizadas pelo mesmo, a fim de executar tarefas específicas conforme as especificações do software.\r\n" +
"\r\n" +
"\r\n" +
"2. Código-fonte.\r\n" +
"\r\n" +
"2.1 - Código fonte constitui-se de todos as instruções escritas utilizando-se de uma ou mais linguagens de programação, que exigem compilação para gerar o código executável do software. Inclui também instruções de baixo ou alto nível compiladas em linguagem intermediária que pode ser executada numa máquina virtual através de um interpretador. Além de bibliotecas próprias, criadas para auxiliar a execução das tarefas pelo software e a própria GUI.\r\n" +
"\r\n" +
"2.2 - Código objeto consiste na transformação do código, utilizando um compilador, de forma que possa ser executado diretamente ou linkeditado para gear um executável que roda em máquina específica.\r\n" +
"\r\n" +
"3. Permissões básicas.\r\n" +
"\r\n" +
"3.1 Todos os direitos concedidos sob esta Licença são concedidos pelo prazo em que o software ou programa exigir atualizações, e são irrevogáveis desde que as condições declaradas forem atendidas. Esta Licença afirma explicitamente a permissão para executar o programa não modificado a fim de realizar seu trabalho utilizando-se das funcionalidades oferecidas pelo software. Após o software solicitar atualização sua licença estará expirada até que você atualize o software.\r\n" +
"\r\n" +
"3.2 - Você pode executar SEM propagar, alterar ou transmitir a obra original e suas versões consequentes. Propagar, alterar ou transmitir a obra implica, automaticamente, na perda da licença e consiste em violações dos direitos autorais conforme esse termo de licença. Este termo o proíbe de fazer quaisquer cópias desse material protegido por direitos autorais fora do relacionamento entre o Licenciador o você, o Licenciado.\r\n" +
"\r\n" +
"3.3 - É proibido modificar, melhorar, estender, usar de engenharia reversa, decompilar, compilar, recompilar, obter o código fonte, ceder ou transmitir o código fonte, ou, de qualquer outra forma, alterar o software do seu atual estado de origem, incluindo suas versões posteriores. O Usuário, licenciado, não poderá distribuir, copiar, publicar, designar, vender, barganhar, conduzir, transferir, prometer, alugar ou conceder quaisquer outros direitos para o uso do software.\r\n" +
"\r\n" +
"3.4 - A obtenção da obra original de outras fontes diversas do site oficial, <https://www.pautaindividual.example>, para fins diversos de executar o software, conforme os itens 3.2, 3.3 e os demais itens desse acordo, também constitui violação dos diretos autorais.\r\n" +
"\r\n" +
"4 Das coberturas\r\n" +
"\r\n" +
"4.1 – O Licenciador não está obrigado a oferecer suporte ao Licenciado. Também, o requisito de fornecer informações de instalação não inclui uma exigência em fornecer serviço de suporte, garantia ou atualizações para uma obra.\r\n" +
"\r\n" +
"4.2 – O Licenciado pode enviar dúvidas e sugestões através do site ou do software. Entretanto, o Licenciador não está obrigado a responder as dúvidas ou atender as sugestões dos licenciados.\r\n" +
"\r\n" +
"4.3 – A licença de uso desse software não cobre ou dá garantia de recuperação de dados ou informações perdidas, decorrente do uso do software, bugs nele existentes, uso indevido, falhas de hardware ou sistema operacional, catástrofes, ou qualquer outra anomalia que implique nessas perdas.\r\n" +
"\r\n" +
"5. Rescisão.\r\n" +
"\r\n" +
"5.1 – A Rescisão ocorrera ao ser infringido os direitos autorais do Licenciador, de acordo com os termos constantes nesse acordo de licença. Infringir qualquer termo desse acordo de licença implica violações dos direitos autorais, o rescinde automaticamente a licença fornecida (direito de executar o software e usufruir de suas funcionalidades), deixando quem o fizer sujeitos a sanções de acordo com as leis.\r\n" +
"\r\n" +
" 6. Licenciamento automático de destinatários downstream.\r\n" +
"\r\n" +
"6.1 – Ninguém pode transmitir essa obra, devendo ser obtida através do site oficial, www.pautaindividual.example. A obtenção da obra através do site oficial, e sua respectiva instalação, fornece uma licença ao usuário final, do licenciador original, para executar o programa e realizar seu trabalho através das funcionalidades oferecidas pelo software.\r\n" +
"\r\n" +
"6.2 – Organizações públicas, privadas e não governamentais NÃO tem o direito de obter essa obra para utilização na instituição. Este software é licenciado apenas para uso individual.\r\n" +
"\r\n" +
"6.3 – Ninguém pode impor quaisquer outras restrições ao exercício do direito concedido ou afirmado sob essa licença. Por exemplo, ninguém pode cobrar taxa sob essa licença, e você ou qualquer um que seja licenciado não pode iniciar litígios (incluindo uma reconvenção ou uma reconvenção em uma ação judicial), alegando qualquer reivindicação de patente violada ao usar esse software.\r\n" +
"\r\n" +
" 7. Patentes.\r\n" +
"\r\n" +
"7.1 – Um contribuidor é um detentor de direitos autorais que autoriza o uso do Programa ou de uma obra na qual o Programa é baseado. O trabalho assim realizado é chamado de “versão do colaborador”. Essa obra foi construída de forma individual pelo Licenciador, logo não admite contribuidores, nem qualquer reivindicação do direito de patente por pessoas que se passem por colaboradores.\r\n" +
"\r\n" +
"7.2 – Também, nenhuma outra pessoa, grupo ou organização pode reivindicar direitos de patente relativa ao software.\r\n" +
"\r\n" +
"8.2 – Se forem impostas condições a você (seja por ordem judicial, acordo ou de outra forma) que contradigam as condições desta Licença, elas não isentam você das condições desta Licença.\r\n" +
"\r\n" +
"FIM DOS TERMOS E CONDIÇÕES.\r\n" +
" \r\n" +
"\r\n" +
"\r\n" +
"\r\n" +
"\r\n" +
"\r\n" +
"\r\n" +
"\r\n" +
"\r\n" +
"\r\n" +
"\r\n" +
"\r\n" +
"\r\n" +
"\r\n" +
"\r\n" +
"\r\n" +
"\r\n" +
"\r\n" +
"\r\n" +
"\r\n";
            


            #endregion
            // Nothing is trimmed, so the value ends with the trailing empty lines and a final
            // CRLF. A caller that compares this text with a stored copy must keep those characters
            // as well.
            return str_EULA;
        }
    }
}
