using System;
using System.IO;
using Npgsql;

namespace CalneRio.NUCLEO
{
    /// <summary>
    /// Mixes static helpers with instance methods. The instance Cmd methods read no fields, so any
    /// instance returns the same text for the same arguments.
    /// </summary>
    public class TEScriptBaseDadosGS
    {
        /// <summary>
        /// Doubles each single quote so a value can sit inside a '...' SQL literal, so O'Neil
        /// becomes O''Neil. A null stays null, and String.Format renders a null argument as empty
        /// text.
        /// </summary>
        private static string EscapaLiteral(string valor)
        {
            return valor == null ? null : valor.Replace("'", "''");
        }
        /// <summary>
        /// The query returns one row (the table name itself) when the table exists in that schema
        /// and no rows otherwise, so callers must test for a row rather than read a count. Both
        /// names are compared as text exactly as passed, so their case must match the stored names.
        /// </summary>
        public static string CmdExisteTabela(string nomeTabela, string nomeSchema)
        {
            return String.Format("select '{0}' from information_schema.tables where table_schema = '{1}' and table_name = '{0}';", EscapaLiteral(nomeTabela), EscapaLiteral(nomeSchema));
        }
        public static string CmdExisteTablespaceComSuperUsuario(string nomeTablespace, string local)
        {
            // Both name and stored location must match. A path written differently, for example
            // with other slashes or a trailing separator, counts 0. ExecuteQueryForCount reads the
            // COUNT as a long.
            return String.Format("SELECT COUNT(*) from pg_tableSpace where spcname = '{0}' and  pg_tablespace_location(oid) = '{1}';", EscapaLiteral(nomeTablespace), EscapaLiteral(local));
        }
        /// <summary>
        /// Only the location is escaped and quoted as a literal. The tablespace and owner names go
        /// in as bare identifiers, so they must already be valid PostgreSQL identifiers.
        /// </summary>
        public static string CmdCriaTablespaceComSuperUsuario(string nomeTablespace, string nomeSuperusuario, string local)
        {
            return string.Format("CREATE TABLESPACE {0} OWNER {1} LOCATION '{2}';", nomeTablespace, nomeSuperusuario, EscapaLiteral(local));
        }
        /// <summary>
        /// Joins three fragments into one statement. The first ends with no space and the second
        /// starts with one, so the text reads like ... ENCODING = 'UTF8' LC_COLLATE = ...
        /// TABLESPACE = ts CONNECTION LIMIT = -1;. Collation and ctype are fixed literals whatever
        /// the arguments, and -1 sets no connection limit.
        /// </summary>
        public string CmdCriaBaseDeDadosComSuperUsuario(string nomeBase, string nomeSuperusuario, string encoding, string tablespace)
        {
            string cmd = String.Format("CREATE DATABASE {0} WITH OWNER = {1} ENCODING = '{2}'", nomeBase, nomeSuperusuario, EscapaLiteral(encoding)) +
                String.Format(" LC_COLLATE = 'Portuguese_Brazil.1252' LC_CTYPE = 'Portuguese_Brazil.1252' TABLESPACE = {0}", tablespace) +
                " CONNECTION LIMIT = -1;";
            return cmd;
        }
        public string CmdCriaEsquemaBaseDados(string nomeEsquema)
        {
            return String.Format("CREATE SCHEMA {0};", nomeEsquema);
        }
        /// <summary>
        /// NOLOGIN means the role cannot open a session itself. Users are added to it through the
        /// IN ROLE clause of CmdCriaUsuarioRole.
        /// </summary>
        public string CmdCriaRole(string nomeRole)
        {
            return String.Format("CREATE ROLE {0} INHERIT NOLOGIN NOSUPERUSER;", nomeRole);
        }
        public string CmdCriaUsuarioRole(string nomeUsuario, string senha, string nomeRole)
        {
            // IN ROLE makes the new user a member of nomeRole at creation, so the role must
            // already exist (see CmdCriaRole). INHERIT lets the user use that role's privileges
            // without SET ROLE. Only the password is escaped as a literal.
            return String.Format("CREATE USER {0} WITH LOGIN NOSUPERUSER PASSWORD '{1}' INHERIT IN ROLE {2};", nomeUsuario, EscapaLiteral(senha), nomeRole);
        }
        public string CmdConcedeVerOEsquemaDaBaseDeDados(string nomeDoEsquema, string nomeDaRole)
        {
            // USAGE only lets the grantee look up objects in the schema. Rights on the tables
            // themselves come from the CRUD grant.
            return String.Format("GRANT USAGE ON SCHEMA {0} TO {1};", nomeDoEsquema, nomeDaRole);
        }
        public string CmdConcedeCRUDNasTabelasDoEsquemaDaBaseDeDados(string nomeDoEsquema, string nomeDoUsuario)
        {
            // ALL TABLES IN SCHEMA covers only the tables that exist when the grant runs. Tables
            // created later are not covered, so this must run after the table scripts.
            return String.Format("GRANT SELECT,INSERT, UPDATE, DELETE  ON ALL TABLES IN SCHEMA {0} TO {1};", nomeDoEsquema, nomeDoUsuario);
        }
        public string CmdConcedeExecutarFuncoesNasTabelasDoEsquemaDaBaseDeDados(string nomeDaFuncao, string nomeDaRole)
        {
            // The function name is inserted bare. PostgreSQL accepts a name without an argument
            // list only when that name is unique in its schema.
            return String.Format("GRANT EXECUTE ON FUNCTION {0} TO {1};", nomeDaFuncao, nomeDaRole);
        }
        public string CmdCriaTabela_01_SISTEMA(string nomeSchema, string nomeTablespace, string nomeOwner)
        {
            // Fixed DDL for public.SISTEMA in pg_default, owned by postgres. Unquoted names fold
            // to lower case, so the table is stored as sistema, which is the spelling a
            // CmdExisteTabela lookup must use. Dates are kept as varchar(16) text rather than date
            // types.
            return @"-- Table: public.SISTEMA

            -- DROP TABLE public.SISTEMA;

            CREATE TABLE public.SISTEMA
            (
                id integer NOT NULL,
                nome character varying COLLATE pg_catalog.default NOT NULL,
                autor character varying COLLATE pg_catalog.default NOT NULL,
                versao character varying(16) COLLATE pg_catalog.default NOT NULL,
                data_versao character varying(16) COLLATE pg_catalog.default NOT NULL,
                data_alteracao_versao character varying(16) COLLATE pg_catalog.default,
                data_instalacao character varying(16) COLLATE pg_catalog.default NOT NULL,
                data_desinstalacao character varying(16) COLLATE pg_catalog.default NOT NULL,
                instalado boolean NOT NULL,
                CONSTRAINT sistema_pkey PRIMARY KEY (id)
            )

            TABLESPACE pg_default;

            ALTER TABLE public.SISTEMA
            OWNER to postgres;";
        }
        public string CmdCriaTabela_02_USUARIO_SISTEMA()
        {
            // The text holds three statements (create table, change owner, create index). It needs
            // a path that accepts several statements in one command text, such as an Npgsql
            // ExecuteNonQuery. The leading newline and the -- comment lines are ignored by the
            // server.
            return @"
            -- Table: public.USUARIO_SISTEMA
            -- DROP TABLE public.USUARIO_SISTEMA;
            CREATE TABLE public.USUARIO_SISTEMA
            (
                id integer NOT NULL,
                id_usuario integer NOT NULL,
                valor character varying(1000) COLLATE pg_catalog.default NOT NULL,
                tamanho integer NOT NULL,
                com_char_especial boolean NOT NULL,
                data_inclusao character varying(16) COLLATE pg_catalog.default NOT NULL,
                data_alteracao character varying(16) COLLATE pg_catalog.default,
                data_exclusao character varying(16) COLLATE pg_catalog.default,
                situacao_registro character(1) COLLATE pg_catalog.default NOT NULL,
                CONSTRAINT usuario_sistema_pkey PRIMARY KEY(id)
                    USING INDEX TABLESPACE pg_default
            )

            TABLESPACE pg_default;

            ALTER TABLE public.USUARIO_SISTEMA
                OWNER to postgres;
           
            --Index: usuario_sistema_index

            -- DROP INDEX public.usuario_sistema_index;

            CREATE INDEX usuario_sistema_index
                ON public.USUARIO_SISTEMA USING btree
                (id ASC NULLS LAST)
                TABLESPACE pg_default;";
        }
        
        public string CmdCriaTabela_03_ITEM_CRIPTOGRAFADO()
        {
            // The column written LISTA_INICIO_INTERVALOS folds to lista_inicio_intervalos, the
            // same spelling as the table from CmdCriaTabela_07. Here it is a plain varchar column
            // with no foreign key to that table.
            return @"-- Table: public.ITEM_CRIPTOGRAFADO

                        -- DROP TABLE public.ITEM_CRIPTOGRAFADO;

                        CREATE TABLE public.ITEM_CRIPTOGRAFADO
                        (
                            id integer NOT NULL,
                            LISTA_INICIO_INTERVALOS character varying(1000) COLLATE pg_catalog.default NOT NULL,
                            valor_item_criptografado character varying(1000) COLLATE pg_catalog.default NOT NULL,
                            CONSTRAINT item_criptografado_pkey PRIMARY KEY(id)
                        )

                        TABLESPACE pg_default;

                        ALTER TABLE public.ITEM_CRIPTOGRAFADO
                            OWNER to postgres;";
        }

        public string CmdCriaTabela_04_ITEM_RECUPERACAO()
        {
            // Has foreign keys to ITEM_CRIPTOGRAFADO and USUARIO_SISTEMA, so scripts 03 and 02
            // must run before this one. With NO ACTION, deleting a referenced row fails while an
            // ITEM_RECUPERACAO row still points at it.
            return @"--Table: public.ITEM_RECUPERACAO

            -- DROP TABLE public.ITEM_RECUPERACAO;

            CREATE TABLE public.ITEM_RECUPERACAO
            (
                id integer NOT NULL,
                id_item_criptografado integer NOT NULL,
                id_usuario_sistema integer NOT NULL,
                tipo_item_recuperacao character(1) COLLATE pg_catalog.default NOT NULL,
                situacao_item_recuperacao character(1) COLLATE pg_catalog.default NOT NULL,
                data_inclusao character varying(16) COLLATE pg_catalog.default NOT NULL,
                data_alteracao character varying(16) COLLATE pg_catalog.default NOT NULL,
                data_exclusao character varying(16) COLLATE pg_catalog.default NOT NULL,
                situacao_registro character(1) COLLATE pg_catalog.default NOT NULL,
                CONSTRAINT item_recuperacao_pkey PRIMARY KEY (id),
                CONSTRAINT item_recuperacao_item_criptografado FOREIGN KEY (id_item_criptografado)
                    REFERENCES public.ITEM_CRIPTOGRAFADO(id) MATCH SIMPLE
                    ON UPDATE NO ACTION
                    ON DELETE NO ACTION,
                CONSTRAINT item_recuperacao_usuario_sistema FOREIGN KEY(id_usuario_sistema)
                    REFERENCES public.USUARIO_SISTEMA(id) MATCH SIMPLE
                    ON UPDATE NO ACTION
                    ON DELETE NO ACTION
            )

            TABLESPACE pg_default;

            ALTER TABLE public.ITEM_RECUPERACAO
                OWNER to postgres;";
        }

        public string CmdCriaTabela_05_USUARIO()
        {
            // USUARIO must exist before script 06, because SENHA references USUARIO.id. Unlike
            // USUARIO_SISTEMA, all three date columns here are NOT NULL, so an insert must supply
            // alteration and exclusion dates even for a new row.
            return @"-- Table: public.USUARIO

            -- DROP TABLE public.USUARIO;

            CREATE TABLE public.USUARIO
            (
                id integer NOT NULL,
                username character varying(1000) COLLATE pg_catalog.default NOT NULL,
                data_inclusao character varying(16) COLLATE pg_catalog.default NOT NULL,
                data_alteracao character varying(16) COLLATE pg_catalog.default NOT NULL,
                data_exclusao character varying(16) COLLATE pg_catalog.default NOT NULL,
                situacao_registro character varying(1) COLLATE pg_catalog.default NOT NULL,
                CONSTRAINT usuario_pkey PRIMARY KEY(id)
            )

            TABLESPACE pg_default;

            ALTER TABLE public.USUARIO
                OWNER to postgres;";
        }

         public string CmdCriaTabela_06_SENHA()
        {
            // Same columns as USUARIO_SISTEMA plus the foreign key usuario_senha on id_usuario, so
            // every row needs an existing USUARIO id.
            return @"-- Table: public.SENHA

            -- DROP TABLE public.SENHA;

            CREATE TABLE public.SENHA
            (
                id integer NOT NULL,
                id_usuario integer NOT NULL,
                valor character varying(1000) COLLATE pg_catalog.default NOT NULL,
                tamanho integer NOT NULL,
                com_char_especial boolean NOT NULL,
                data_inclusao character varying(16) COLLATE pg_catalog.default NOT NULL,
                data_alteracao character varying(16) COLLATE pg_catalog.default,
                data_exclusao character varying(16) COLLATE pg_catalog.default,
                situacao_registro character(1) COLLATE pg_catalog.default NOT NULL,
                CONSTRAINT senha_pkey PRIMARY KEY(id),
                CONSTRAINT usuario_senha FOREIGN KEY(id_usuario)
                    REFERENCES public.USUARIO(id) MATCH SIMPLE
                    ON UPDATE NO ACTION
                    ON DELETE NO ACTION
            )

            TABLESPACE pg_default;

            ALTER TABLE public.SENHA
                OWNER to postgres;";
        }

        public string CmdCriaTabela_07_LISTA_INICIO_INTERVALOS()
        {
            // One list column capped at 1000 characters, with no foreign key from any table
            // created in this class.
            return @"-- Table: public.LISTA_INICIO_INTERVALOS

            -- DROP TABLE public.LISTA_INICIO_INTERVALOS;

            CREATE TABLE public.LISTA_INICIO_INTERVALOS
            (
                id integer NOT NULL,
                lista character varying(1000) COLLATE pg_catalog.default NOT NULL,
                CONSTRAINT lista_inicio_intervalos_pkey PRIMARY KEY(id)
            )

            TABLESPACE pg_default;

            ALTER TABLE public.LISTA_INICIO_INTERVALOS
                OWNER to postgres;";
        }

        /// <summary>
        /// Joins the given folder with the configured zip name and unpacks into the configured
        /// install folder. The result is whatever TEZip.DescompactaZip returns. A failure is
        /// rethrown with the method name placed before the original message.
        /// </summary>
        public static bool DescompataArquivosPostegreSQL(TEConfiguracoesGS configGs, string diretorioArqvivoZip)
        {
            bool isValidBool = false;
            try
            {
                string nomeCaminhoArquivoCompactadoPostgreSQL = Path.Combine(diretorioArqvivoZip, configGs.NomeArquivoCompactadoPostgreSQL);
                string diretorioDestinoPostgreSQL = configGs.LocalDeInstalacaoPostgreSQL;
                isValidBool = TEZip.DescompactaZip(nomeCaminhoArquivoCompactadoPostgreSQL, diretorioDestinoPostgreSQL);
            }
            catch (Exception e)
            {
                throw new Exception("Erro! Classe: TEScriptBaseDadosGS. Método: DescompataArquivosPostegreSQL. " + e.Message);
            }
            return isValidBool;
        }
        /// <summary>
        /// Grants full rights on the install folder first, so the external program can write the
        /// data folder inside it. The result is the bool from
        /// TEThreadAbrirFormulario.ExecutaProgramaExterno.
        /// </summary>
        public static bool CriaSuperUsuarioPostgreSQL()
        {
            bool isValidBool = false;
            try
            {
                TEConfiguracoesGS configGs = new TEConfiguracoesGS();
                RalneRelArquivosInstalador.PermisaoTotalPasta(Path.GetFullPath(configGs.LocalDeInstalacaoPostgreSQL));

                string nomeComCaminhoDoExecutavelInitDB = Path.GetFullPath(configGs.NomeECaminhoDoExecutavelQueCriaUsuarioPostgreSQL);
                string nomeSuperPadrao = configGs.NomeSuperUsuarioPadrao;
                string metodoAutenticacao = configGs.MetodoDeAutenticacao;
                string codificacao = configGs.TipoCodificacao;

                string nomeDiretorioData = Path.GetFullPath(configGs.LocalDaInstalacaoPostgreSQLPastaData);
                // The arguments follow the initdb form. For example user postgres, method trust,
                // encoding UTF8 and data folder C:\pg\data give -U postgres -A trust -E UTF8 -D
                // "C:\pg\data". Only the data path is quoted, so the other values must not contain
                // spaces.
                string argumento = string.Format("-U {0} -A {1} -E {2} -D \"{3}\"",
                    nomeSuperPadrao, metodoAutenticacao, codificacao, nomeDiretorioData);

                isValidBool = TEThreadAbrirFormulario.ExecutaProgramaExterno(nomeComCaminhoDoExecutavelInitDB, argumento);

            }
            catch (Exception notUsed)
            {
                // The caught exception is not passed on; only this fixed text reaches the caller.
                throw new Exception("Erro! Classe TEScriptBaseDdosGS. Método CriaSuperUsuarioPostgreSQL()" );
            }
            return isValidBool;
        }
        /// <summary>
        /// Builds the same command line as CriaSuperUsuarioPostgreSQL but runs it through
        /// TEProcessos.StartProgram. Success is judged by whether pg_hba.conf then exists in the
        /// data folder, not by any exit code.
        /// </summary>
        public static bool InicializaEstruturaDaPastaDataComUsuarioPostgresSemSenhaPostgreSQL()
        {
            string pg_hba_conf = "pg_hba.conf";
            bool isValidBool = false;
            try
            {
                TEConfiguracoesGS configGs = new TEConfiguracoesGS();
                RalneRelArquivosInstalador.PermisaoTotalPasta(Path.GetFullPath(configGs.LocalDeInstalacaoPostgreSQL));

                string nomeComCaminhoDoExecutavelInitDB = Path.GetFullPath(configGs.NomeECaminhoDoExecutavelQueCriaUsuarioPostgreSQL);
                string nomeSuperPadrao = configGs.NomeSuperUsuarioPadrao;
                string metodoAutenticacao = configGs.MetodoDeAutenticacao;
                string codificacao = configGs.TipoCodificacao;

                string nomeDiretorioData = Path.GetFullPath(configGs.LocalDaInstalacaoPostgreSQLPastaData);
                string argumento = string.Format("-U {0} -A {1} -E {2} -D \"{3}\"",
                    nomeSuperPadrao, metodoAutenticacao, codificacao, nomeDiretorioData);
                // The file check below sees pg_hba.conf only if the program has written it by the
                // time StartProgram returns.
                TEProcessos.StartProgram(nomeComCaminhoDoExecutavelInitDB, argumento, false);
                // Builds a path such as C:\pg\data\pg_hba.conf. A pg_hba.conf left by an earlier
                // run also counts as success.
                pg_hba_conf = nomeDiretorioData + Path.DirectorySeparatorChar + pg_hba_conf;
                if(File.Exists(pg_hba_conf)){
                    isValidBool = true;
                }
            }
            catch (Exception notUsed)
            {
                throw new Exception("Erro! Classe TEScriptBaseDdosGS. Método InicializaEstruturaDaPastaDataComUsuarioPostgresSemSenhaPostgreSQL()" );
            }
            return isValidBool;
        }
        /// <summary>
        /// Asks pg_ctl to register the service and returns the configured service name. If a
        /// service with that name already exists, it is stopped (with 10000 passed to StopServices)
        /// and unregistered first, so running this again replaces the old registration.
        /// </summary>
        public static string CriaERegistraServicoPostgreSQLComComandoPG_CTL()
        {
            
            string nomeComCaminhoDoExecutavelPGCTL;
            string nomeDoServico;
            try
            {
                TEConfiguracoesGS configGs = new TEConfiguracoesGS();
                nomeComCaminhoDoExecutavelPGCTL = Path.GetFullPath(configGs.NomeECaminhoDoExecutavelQueInstalaOServicoPostgreSQL);
                nomeDoServico = configGs.NomeDoServicoPostgreSQL;
                string nomeDoDominio = configGs.NomeDoDominioDoWindows;
                string nomeDoServicoWindow = configGs.NomeDoServicoDeRedeDoWindows;
                string nomeDiretorioData = Path.GetFullPath(configGs.LocalDaInstalacaoPostgreSQLPastaData);
                string argumento;
                string porta = configGs.PortaUsadoPeloServicoPostgreSQL;
                if (TEServicos.VerificaSeExisteServicoPorNome(nomeDoServico))
                {
                    TEServicos.StopServices(nomeDoServico, 10000);
                    DesregistraServicoPostgreSQLComComandoPG_CTL();
                }

                // For example service pgsvc, domain DOM, account svc, data C:\pg\data and port
                // 5433 give register -N "pgsvc" -U "DOM\svc" -D "C:\pg\data" -o "-p 5433" -w. Here
                // -o passes the port option to the server when it starts, and -w makes pg_ctl
                // wait.
                argumento = string.Format("register -N \"{0}\" -U \"{1}\\{2}\" -D \"{3}\" -o \"-p {4}\" -w",
                   nomeDoServico, nomeDoDominio, nomeDoServicoWindow, nomeDiretorioData, porta);

                TEProcessos.StartProgram(nomeComCaminhoDoExecutavelPGCTL, argumento, false);
            }
            catch (Exception expNaoUsada)
            {
                throw new Exception("Erro! Classe TEScriptBaseDdosGS. Método CriaERegistraServicoPostgreSQLComComandoPG_CTL()");
            }
            return nomeDoServico;
        }
        /// <summary>
        /// Runs the same configured pg_ctl executable as registration, with unregister -N and the
        /// configured service name. CriaERegistraServicoPostgreSQLComComandoPG_CTL calls it before
        /// registering again.
        /// </summary>
        public static bool DesregistraServicoPostgreSQLComComandoPG_CTL()
        {
            bool isValid = false;
            string nomeComCaminhoDoExecutavelPGCTL;
            string nomeDoServico;
            string argumento;
            try
            {
                TEConfiguracoesGS configGs = new TEConfiguracoesGS();
                nomeComCaminhoDoExecutavelPGCTL = Path.GetFullPath(configGs.NomeECaminhoDoExecutavelQueInstalaOServicoPostgreSQL);
                nomeDoServico = configGs.NomeDoServicoPostgreSQL;

                argumento = string.Format("unregister -N \"{0}\"",nomeDoServico);
                TEProcessos.StartProgram(nomeComCaminhoDoExecutavelPGCTL, argumento, false);

            }
            catch (Exception expNaoUsada)
            {
                throw new Exception("Erro! Classe TEScriptBaseDdosGS. Método DesregistraERemoveOServicoPostgreSQLComComandoPG_CTL()");
            }
            return isValid;
        }
        /// <summary>
        /// Removes the configured service through TEServicos rather than pg_ctl, passing 10000
        /// along.
        /// </summary>
        public static bool RemoveServicoPostgreSQLComServiceInstaller()
        {
            string nomeDoServico;
            bool isValid = false;
            try
            {
                TEConfiguracoesGS configGs = new TEConfiguracoesGS();
                nomeDoServico = configGs.NomeDoServicoPostgreSQL;

                TEServicos.RemoveServico(nomeDoServico, 10000);

            }
            catch (Exception)
            {
                throw new Exception("Erro! Classe TEScriptBaseDdosGS. Método DesregistraERemoveOServicoPostgreSQLComComandoPG_CTL()");
            }
            return isValid;
        }

        /// <summary>
        /// Passes start "name" to the executable configured for starting the service, so that
        /// program must accept this verb-and-name form, as the Windows net command does.
        /// </summary>
        public static bool InicializaServicoPostgreSQLComComandoNetStartDoWindows()
        {
            bool isValidBool = false;
            string nomeComCaminhoDoExecutavelPGCTL;
            string nomeDoServico;
            try
            {

                TEConfiguracoesGS configGs = new TEConfiguracoesGS();
                nomeComCaminhoDoExecutavelPGCTL = Path.GetFullPath(configGs.NomeECaminhoDoExecutavelQueIniciaOServicoPostgreSQL);
                nomeDoServico = configGs.NomeDoServicoPostgreSQL;
                string argumento = string.Format("start \"{0}\"", nomeDoServico);

                isValidBool = TEThreadAbrirFormulario.ExecutaProgramaExterno(nomeComCaminhoDoExecutavelPGCTL, argumento);
            }
            catch (Exception)
            {
                throw new Exception("Erro! Classe TEScriptBaseDdosGS. Método CriaERegistraServicoPostgreSQL()");
            }
            return isValidBool;
        }
        /// <summary>
        /// Mirrors the start method with the stop verb. It uses the same executable setting, and
        /// its result is the bool from ExecutaProgramaExterno.
        /// </summary>
        public static bool ParaOServicoPostgreSQLComComandoNetStopDoWindows()
        {
            bool isValidBool = false;
            string nomeComCaminhoDoExecutavelPGCTL;
            string nomeDoServico;
            try
            {

                TEConfiguracoesGS configGs = new TEConfiguracoesGS();
                nomeComCaminhoDoExecutavelPGCTL = Path.GetFullPath(configGs.NomeECaminhoDoExecutavelQueIniciaOServicoPostgreSQL);
                nomeDoServico = configGs.NomeDoServicoPostgreSQL;
                string argumento = string.Format("stop \"{0}\"", nomeDoServico);

                isValidBool = TEThreadAbrirFormulario.ExecutaProgramaExterno(nomeComCaminhoDoExecutavelPGCTL, argumento);
            }
            catch (Exception)
            {
                throw new Exception("Erro! Classe TEScriptBaseDdosGS. Método ParaOServicoComComandoNetStartPostgreSQL()");
            }
            return isValidBool;
        }
        /// <summary>
        /// Launches the configured psql with only -h host and -U user. With no -c or -f option,
        /// psql opens an interactive session rather than running a fixed command.
        /// </summary>
        public static bool ConectaAoSuperusuarioPadraoEmLocalhostPostgreSQL()
        {
            bool isValidBool = false;
            string nomeComCaminhoDoPsql;
            string nomeSuperPadrao;
            string nomeLocalHost;
            try
            {
                TEConfiguracoesGS configGs = new TEConfiguracoesGS();
                nomeComCaminhoDoPsql = Path.GetFullPath(configGs.NomeECaminhoDoExecutavelPsqlPostgreSQL);
                nomeSuperPadrao = configGs.NomeSuperUsuarioPadrao;
                nomeLocalHost = configGs.ServidorLocaParaConexaoPostgreSQL;
                string argumento = string.Format("-h {0} -U {1}", nomeLocalHost, nomeSuperPadrao);
                isValidBool = TEThreadAbrirFormulario.ExecutaProgramaExterno(nomeComCaminhoDoPsql, argumento);
            }
            catch (Exception notUsed)
            {
                throw new Exception("Erro! Classe TEScriptBaseDdosGS. Método ConectaAoSuperusuarioPadraoEmLocalhostPostgreSQL()");
            }
            return isValidBool;
        }
        /// <summary>
        /// Builds the same psql command line from the same settings as
        /// ConectaAoSuperusuarioPadraoEmLocalhostPostgreSQL.
        /// </summary>
        public static bool CriaABaseDeDadosDoSistemaEconectaComOUsuarioAdminEmLocalhostPostgreSQL()
        {
            bool isValidBool = false;
            string nomeComCaminhoDoPsql;
            string nomeSuperPadrao;
            string nomeLocalHost;
            try
            {
                TEConfiguracoesGS configGs = new TEConfiguracoesGS();
                nomeComCaminhoDoPsql = Path.GetFullPath(configGs.NomeECaminhoDoExecutavelPsqlPostgreSQL);
                nomeSuperPadrao = configGs.NomeSuperUsuarioPadrao;
                nomeLocalHost = configGs.ServidorLocaParaConexaoPostgreSQL;
                string argumento = string.Format("-h {0} -U {1}", nomeLocalHost, nomeSuperPadrao);
                isValidBool = TEThreadAbrirFormulario.ExecutaProgramaExterno(nomeComCaminhoDoPsql, argumento);
            }
            catch (Exception notUsed)
            {
                throw new Exception("Erro! Classe TEScriptBaseDdosGS. Método ConectaAoSuperusuarioPadraoEmLocalhostPostgreSQL()" );
            }
            return isValidBool;
        }
        /// <summary>
        /// Returns true only when all three folders were newly created. criaDiretorio returns false
        /// for a folder that already exists, so a second run returns false even though every folder
        /// is present. Any creation error surfaces as the fixed message below.
        /// </summary>
        public static bool CriaPastaParaTablespaceComSuperUsuario()
        {

            //Cria a pasta para a tablespace
            TEConfiguracoesGS configGs = new TEConfiguracoesGS();
            string pastaTableSpace = configGs.LocalTablespace;
            // The two subfolders are joined as paths, so they land inside LocalTablespace.
            string pastaTabelaSpaceParaTabelas = Path.Combine(pastaTableSpace, TEConfiguracoesGS.NomePastaTabelasTableSpace);
            string pastaTabelaSpaceParaIndices = Path.Combine(pastaTableSpace, TEConfiguracoesGS.NomePastaIndicesTableSpace);
            bool valor1 = false, valor2 = false, valor3;
            try
            {
                // The parent is created first. If it already existed, valor1 is false and the
                // whole result is false, even when both subfolders are created now.
                valor1 = criaDiretorio(pastaTableSpace);
                valor2 = criaDiretorio(pastaTabelaSpaceParaTabelas);
                valor3 = criaDiretorio(pastaTabelaSpaceParaIndices);
                if ((valor1 & valor2 & valor3) == true)
                {
                    return true;
                }else{
                    return false;
                }
            }
            catch (Exception e)
            {
                throw new Exception("Erro! Método: CriaPastaParaTablespaceComSuperUsuario. Arquivo: TEScriptBaseDadosGS.");
            }

        }

        /// <summary>
        /// Returns true only when it created the folder; false means the folder already existed.
        /// Any IO or permission error becomes an exception with a fixed message.
        /// </summary>
        private static bool criaDiretorio(string diretorio)
        {
            bool isValidBool= false;
            try
            {
                if (Directory.Exists(diretorio))
                {
                    isValidBool = false;
                }
                else
                {
                    Directory.CreateDirectory(diretorio);
                    isValidBool = true;
                }
            }
            catch (Exception e)
            {
                throw new Exception("Erro! Método: CriaDiretorio.");
            }

            return isValidBool;
        }

        public static bool ExisteTablespaceComSuperUsuarioPostgreSQL()
        {
            TEConfiguracoesGS configGs = new TEConfiguracoesGS();

            string nomeHost = "127.0.0.1";
            string porta = configGs.PortaUsadoPeloServicoPostgreSQL;
            string nomeSuperUsuario = configGs.NomeSuperUsuarioPadrao;
            String nomeTablsp = configGs.LocalTablespace;

            String connectionString = "Server=" + nomeHost +
                ";Port=" + porta +
                ";User Id=" + nomeSuperUsuario + ";";

            bool resultado = false;
            string comandoSqlExecutar = CmdExisteTablespaceComSuperUsuario(configGs.NomeTablespace, nomeTablsp);
            try
            {
                // Any count above zero means a match. Name and location together would normally
                // match at most one row.
                if (ExecuteQueryForCount(connectionString, comandoSqlExecutar) > 0)
                {
                    resultado = true;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro! Método: ExisteTablespaceComSuperUsuarioPostgreSQL. " + ex.Message);
            }
            return resultado;

        }

        /// <summary>
        /// Creates the tablespace only when the existence check finds none with the same name and
        /// path. It returns true only in that case and false when the tablespace already existed.
        /// If the name exists with another location, the check fails, CREATE then fails on the
        /// duplicate name, ExecuteQuery shows and rethrows the error, and this method wraps it.
        /// </summary>
        public static bool CriaTablespaceComSuperUsuarioPostgreSQL()
        {
            TEConfiguracoesGS configGs = new TEConfiguracoesGS();

            string nomeHost = "127.0.0.1";
            string porta = configGs.PortaUsadoPeloServicoPostgreSQL;
            string nomeSuperUsuario = configGs.NomeSuperUsuarioPadrao;
            string nomeTblspc = configGs.LocalTablespace;

            String connectionString = "Server=" + nomeHost +
                ";Port=" + porta +
                ";User Id=" + nomeSuperUsuario + ";";

            string comandoSqlParaCriarTablespaceComSuperUsuario = CmdCriaTablespaceComSuperUsuario(configGs.NomeTablespace, nomeSuperUsuario, nomeTblspc);
            bool resultado = false;
            try
            {
                // ExecuteQuery runs outside any transaction. PostgreSQL rejects CREATE TABLESPACE
                // inside a transaction block, so ExecuteQueryComTransacao would not work here. The
                // LOCATION folder must already exist, see CriaPastaParaTablespaceComSuperUsuario.
                if (!ExisteTablespaceComSuperUsuarioPostgreSQL())
                {
                    ExecuteQuery(connectionString, comandoSqlParaCriarTablespaceComSuperUsuario);
                    resultado = true;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro! Método: CriaTablespaceComSuperUsuarioPostgreSQL. " + ex.Message);
            }
            return resultado;
        }

        /// <summary>
        /// Runs the unpack step and then the data-folder step, shows a message box with one OK or
        /// ERRO line for each, and returns only the unpack result.
        /// </summary>
        public static bool RealizaInstalacaoDoPostgreSQL()
        {
            bool instalDescompacta = false;
            bool instalInicializaDiretorio = false;
            string msg = "";

            TEConfiguracoesGS configGs = new TEConfiguracoesGS();
            string diretorioDasInstalacoes = @"D:\01_DADOS_EXTERNOS_AO_BOOT\PROJETOS_TODOS";

            try
            {
                // If this throws, the data-folder step below never runs and is reported as ERRO.
                instalDescompacta = DescompataArquivosPostegreSQL(configGs, diretorioDasInstalacoes);
                instalInicializaDiretorio = InicializaEstruturaDaPastaDataComUsuarioPostgresSemSenhaPostgreSQL();
            }
            catch (Exception )
            {
                // An exception from either step is not propagated: the step that threw keeps its
                // initial false, and an unpack that succeeded is still reported as OK.
                instalInicializaDiretorio = false;
            }
            // For example unpack true and init false give "\n1 - DescompataArquivosPostegreSQL -
            // OK\n2 - InicializaEstruturaDaPastaDataComUsuarioPostgresSemSenhaPostgreSQL - ERRO!".
            msg += (instalDescompacta == true) ? "\n1 - DescompataArquivosPostegreSQL - OK" : "\n1 - DescompataArquivosPostegreSQL - ERRO!";
            msg += (instalInicializaDiretorio == true) ? "\n2 - InicializaEstruturaDaPastaDataComUsuarioPostgresSemSenhaPostgreSQL - OK" : "\n2 - InicializaEstruturaDaPastaDataComUsuarioPostgresSemSenhaPostgreSQL - ERRO!";

            System.Windows.Forms.MessageBox.Show(msg);
            return instalDescompacta;
        }

        public string RealizaInstalacaoCompletaBaseDados()
        {
            string diretorioDasInstalacoes = @"D:\01_DADOS_EXTERNOS_AO_BOOT\PROJETOS_TODOS";

            string msg = "";

            TEConfiguracoesGS configGs = new TEConfiguracoesGS();
            // Unpacks from the same fixed folder as RealizaInstalacaoDoPostgreSQL. A failure here
            // propagates as the exception from DescompataArquivosPostegreSQL before any of the
            // builders below run.
            DescompataArquivosPostegreSQL(configGs, diretorioDasInstalacoes);
            CmdCriaBaseDeDadosComSuperUsuario(configGs.NomeBaseDados, configGs.NomeSuperUsuarioPadrao, configGs.TipoCodificacao, configGs.NomeTablespace);
            CmdCriaEsquemaBaseDados(configGs.NomeDoEsquemaDaBaseDeDados);
            CmdCriaRole(configGs.NomeRole);

            return msg;
        }

        
        /// <summary>
        /// Runs one command inside a transaction and commits it. On any error it rolls back if a
        /// transaction was begun, shows a message box and returns normally, so the error reaches
        /// the user only through that box. The connection is closed in finally on every path.
        /// </summary>
        public static void ExecuteQueryComTransacao(string stringDeConexao, string comandoSql)
        {
            NpgsqlTransaction transaction = null;
            NpgsqlConnection conn = null;
            try
            {
                conn = new NpgsqlConnection(stringDeConexao);
                conn.Open();
                transaction = conn.BeginTransaction();
                NpgsqlCommand comando = new NpgsqlCommand(comandoSql, conn);
                comando.ExecuteNonQuery();
                transaction.Commit();
                return;
            }
            catch (Exception ex)
            {
                // The transaction is still null when Open or BeginTransaction fails, so there is
                // nothing to roll back.
                if (transaction != null)
                {
                    transaction.Rollback();
                }
                System.Windows.Forms.MessageBox.Show("BasePostgreeSqlDal.Erro ao executar o "
                    + "comando: void ExecuteQuery(string comandoSql) " + ex.Message);
                return;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
                conn = null;
            }
        }//fim método

        /// <summary>
        /// Opens a new connection for each call, runs the text with no transaction and closes the
        /// connection in finally. On error it shows the message and then rethrows with throw ex,
        /// which restarts the stack trace at this method; callers such as the tablespace methods
        /// wrap it again.
        /// </summary>
        public static void ExecuteQuery(string stringDeConexao, string comandoSql)
        {
            NpgsqlConnection conn = null;
            try
            {
                conn = new NpgsqlConnection(stringDeConexao);
                conn.Open();
                NpgsqlCommand comando = new NpgsqlCommand(comandoSql, conn);
                comando.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Erro: " + ex.Message);
                throw ex;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
                conn = null;
            }
        }//fim método

        /// <summary>
        /// Returns the first column of the first row as a long, which fits COUNT(*), since
        /// PostgreSQL returns it as bigint. A first value of another type throws
        /// InvalidCastException. A query that returns no rows yields null, and unboxing null to
        /// long throws NullReferenceException. Both are rethrown to the caller.
        /// </summary>
        public static long ExecuteQueryForCount(string stringDeConexao, string comandoSql)
        {
            NpgsqlConnection conn = null;
            long resultado = 0;
            try
            {
                conn = new NpgsqlConnection(stringDeConexao);
                conn.Open();
                NpgsqlCommand comando = new NpgsqlCommand(comandoSql, conn);
                resultado = (long)comando.ExecuteScalar();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
                conn = null;
            }
            return resultado;
        }//fim método

        //fim da classe
    }
}
