/*
 * Checks and maintains the setup of the current point-of-sale register: its stored record, its
 * note-type flags, the series and numbering of its notes, the technical-responsible data, a
 * diagnostic view and the digital certificate. Every query is scoped by the company, branch and
 * register numbers held in static clsObjetos fields, so those must be set before any method is
 * called. Some methods use the connection passed to the constructor and others use clsObjetos.CN,
 * so both must be ready. Certificadodigital drives the certificate work. It tries the certificate
 * stored in the database first, then mirrors it to certificadodigital.pfx in the working directory
 * and to PDV_CX_NFCE. If that path finds nothing usable, it falls back to a certificate in the
 * current user's personal store, exports it to that file and saves it back to the database.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.ComponentModel;
using System.IO;
using System.Text;

using PDVNFCe.Basicos;
using PDVNFCe.Conexao;
using PDVNFCe.Objetos;
using PDVNFCe.ClassesBD;
using ZalreRo.Objetos;
using clsObjetos = PDVNFCe.Objetos.clsObjetos;

namespace PDVNFCe.PersistenciaDB
{
    /// <summary>
    /// Keeps the connection given at construction and the register record that AlteraCaixa writes.
    /// All other context comes from static clsObjetos and clsParametros values.
    /// </summary>
    public class Caixa
    {
        /// <summary>
        /// Used by the flag queries, the series check, the diagnostic query, AlteraCaixa and the
        /// Validate call in AtualizaCertificadoNoBD. The other methods go through clsObjetos.CN,
        /// which may be a different connection.
        /// </summary>
        private readonly clsDBConexao _CnDB;
        /// <summary>
        /// Only AlteraCaixa reads this, through the DadosCaixa property, so the caller must assign
        /// the property first. GetDadosCaixa fills the caller's own instance, not this field.
        /// </summary>
        private PDV_CX _DadosCaixa;
        private PDV_CX_TERMINAL_POS _DadosTerminalPos;

        internal PDV_CX DadosCaixa
        {
            get { return _DadosCaixa; }
            set { _DadosCaixa = value; }
        }

        public List<object> lstDiagnosticoConfig;

        public Caixa(clsDBConexao ConexaoDB)
        {
            _CnDB = ConexaoDB;
        }

        /// <summary>
        /// The parameter hides the DadosCaixa property, so this fills the caller's object, not the
        /// stored record. The three key fields are overwritten with the current company, branch and
        /// register. daPersistClass on clsObjetos.CN then loads the remaining fields by that key.
        /// The method returns true only when that load reports success.
        /// </summary>
        public bool GetDadosCaixa(ref PDV_CX DadosCaixa)
        {
            try
            {
                DadosCaixa.cd_emp = clsObjetos.intCdEmp;
                DadosCaixa.cd_filial = clsObjetos.intCdFilial;
                DadosCaixa.cd_cx = clsObjetos.intNrCaixa;

                var NewPersist = new daPersistClass(clsObjetos.CN);
                if (NewPersist.Get(ref DadosCaixa))
                    return true;

                return false;
            }
            catch (Exception xError)
            {
                // Any exception, including one raised by a null argument, shows the same "not
                // found" message and yields false, just like a missing row.
                clsFuncoes.Informacao("Dados do cadastro do caixa não encontrados");
                xError = null;
                return false;
            }
        }

        /// <summary>
        /// Reads flag_nfse from the PDV_CX row of the current register and converts it with ToBool.
        /// The key values are integers formatted straight into the filter text.
        /// </summary>
        public bool IsCaixaExclusivoNFSe()
        {
            return _CnDB.RetCampo("PDV_CX", "flag_nfse", string.Format(" cd_emp = {0} and cd_cx = {1} and cd_filial = {2}",
                 clsObjetos.intCdEmp,
                 clsObjetos.intNrCaixa,
                 clsObjetos.intCdFilial)).ToBool();
        }

        /// <summary>
        /// Same lookup as IsCaixaExclusivoNFSe but reads flag_nfce.
        /// </summary>
        public bool IsCaixaExclusivoNFCe()
        {
            return _CnDB.RetCampo("PDV_CX", "flag_nfce", string.Format(" cd_emp = {0} and cd_cx = {1} and cd_filial = {2}",
                 clsObjetos.intCdEmp,
                 clsObjetos.intNrCaixa,
                 clsObjetos.intCdFilial)).ToBool();
        }

        /// <summary>
        /// Returns true only when no series code appears more than once in pdv_cx_est_nf_serie
        /// within the same company and branch. The query has no register filter, so a series shared
        /// by two registers of one branch blocks every register.
        /// </summary>
        public bool VerificaSeriePorCaixa()
        {
            try
            {
                var prmSql = new StringBuilder();
                var ds = new DataSet();

                prmSql.Append("select cd_nf_serie , count(cd_nf_serie) as qt from pdv_cx_est_nf_serie");
                prmSql.Append(" group by cd_emp, cd_filial, cd_nf_serie");
                prmSql.Append(" having count(cd_nf_serie) > 1");
                // A true result from getReg means the grouped query returned at least one row,
                // that is, a duplicate exists, so the answer is false. For example, two rows with
                // the same cd_emp, cd_filial and cd_nf_serie produce one row with qt 2, and the
                // method returns false. No rows returns true.
                if (_CnDB.getReg(ref ds, prmSql, 1))
                {
                    ds.Dispose();
                    prmSql.Clear();
                    prmSql = null;

                    return false;
                }
                else
                {
                    ds.Dispose();
                    prmSql.Clear();
                    prmSql = null;

                    return true;
                }
            }
            catch (Exception erro)
            {
                // An exception also returns false, so callers cannot tell a failed query apart
                // from a duplicate series.
                clsFuncoes.Informacao("Falha ao verificar se a configuração de série dos caixas.\n" + erro.Message);

                return false;
            }
        }

        /// <summary>
        /// Decides whether the register may issue notes. It returns false when the register has no
        /// row in pdv_cx_est_nf_serie. When the BloqueadoDuplicidade setting is SIM, the register
        /// stays blocked unless its series changed or its est_nfce_nr counter has moved past every
        /// number already used. mostrarMensagens controls the critical messages and whether the
        /// blocked setting is cleared.
        /// </summary>
        public bool VerificaNumeracaoNota(bool mostrarMensagens = false)
        {
            try
            {
                var venda = new Venda(clsObjetos.CN);
                var prmSql = new StringBuilder();
                var ds = new DataSet();

                // The LEFT JOIN keeps a series that has no counter row in est_nfce_nr, and
                // coalesce turns its missing cd_nf into 0. Only the first row is read later, so
                // with several series per register the row returned first decides.
                prmSql.AppendFormat(@"
                                                        SELECT
                                                           coalesce(nr.cd_nf, 0) as cd_nf,
                                                           nf.cd_nf_ini,
                                                           nf.cd_nf_serie 
                                                        FROM
                                                            pdv_cx_est_nf_serie nf LEFT JOIN 
   		                                                        est_nfce_nr nr ON  
   			                                                        nr.cd_emp = nf.cd_emp AND
   			                                                        nr.cd_filial = nf.cd_filial AND
   			                                                        nr.cd_nf_serie = nf.cd_nf_serie
                                                        WHERE
                                                           nf.cd_emp = {0} AND 
                                                           nf.cd_filial = {1} AND 
                                                           nf.cd_cx = {2}
                ", clsObjetos.intCdEmp, clsObjetos.intCdFilial, clsObjetos.intNrCaixa);

                // This runs on clsObjetos.CN, not on _CnDB.
                if (!clsObjetos.CN.getReg(ref ds, prmSql, 1))
                {
                    if (mostrarMensagens)
                    {
                        clsFuncoes.Critica("Dados de configuração do caixa para emissão de notas não encontrados.");
                    }
                    return false;
                }

                // The series last saved in the local settings. It is compared with the database
                // series to detect a change.
                string serieArquivo = clsFuncoes.GetConfig(PDVXML.OutrosParametros, PDVXML.SecaoOutrosParametros.SerieNota, true);
                string serieNota = ds.Tables[0].Rows[0]["cd_nf_serie"].ToString();
                long numeroNota = ds.Tables[0].Rows[0]["cd_nf"].ToLong();

                // numeracaoAtual is the higher of the number kept in PDV.xml and the number found
                // in the sales base, which is queried with 0 as first argument. For example,
                // PDV.xml 120 and pdv_vd 118 give 120.
                long numeracaoImpostos = venda.ObtemNumeracaoPDVXML(serieNota);
                long numeracaoPDVVD = venda.ObtemNumeracaoBaseVendas(0, serieNota);
                long numeracaoAtual = Math.Max(numeracaoPDVVD, numeracaoImpostos);

                // The stored setting is parsed as a number and cast to enumRespostaObjetiva. Only
                // SIM triggers the check; any other value, including one outside the enum, lets
                // the method return true.
                enumRespostaObjetiva bloqueadoPorDuplicidade = (enumRespostaObjetiva)(int)clsFuncoes.GetConfig(PDVXML.OutrosParametros, PDVXML.SecaoOutrosParametros.BloqueadoDuplicidade, true).ToLong();
                if (bloqueadoPorDuplicidade == enumRespostaObjetiva.SIM)
                {
                    clsFuncoes.LogSistema(string.Format("SERIE: {0}", serieNota));
                    clsFuncoes.LogSistema(string.Format("NUMERACAO EST_NFCE_NR: {0}", numeroNota));
                    clsFuncoes.LogSistema(string.Format("NUMERACAO PDV_VD: {0}", numeracaoPDVVD));
                    clsFuncoes.LogSistema(string.Format("NUMERACAO PDV.xml: {0}", numeracaoImpostos));

                    // Unblocks when the series differs from the saved one, or when the same series
                    // has an est_nfce_nr counter strictly greater than numeracaoAtual. With
                    // numeracaoAtual 120, a counter of 121 unblocks, while 120 or less keeps the
                    // register blocked.
                    if (serieArquivo != serieNota || (numeroNota > numeracaoAtual && serieArquivo == serieNota))
                    {
                        if (serieArquivo != serieNota)
                        {
                            clsFuncoes.LogSistema(string.Format("A série de emissão de notas foi alterada de '{0}' para '{1}'.", serieArquivo, serieNota));
                        }

                        // The setting is reset to NAO only when mostrarMensagens is true. The
                        // value stored is the integer that GetHashCode yields for this int-backed
                        // enum. Otherwise this call returns true but the setting stays SIM, so the
                        // same test runs again next time.
                        if (mostrarMensagens)
                        {
                            clsFuncoes.SetConfig(PDVXML.OutrosParametros, PDVXML.SecaoOutrosParametros.BloqueadoDuplicidade, enumRespostaObjetiva.NAO.GetHashCode().ToString(), true);
                        }

                        // This information message is shown whether or not mostrarMensagens is
                        // set.
                        clsFuncoes.Informacao("Caixa desbloqueado.");
                    }
                    else
                    {
                        if (mostrarMensagens)
                        {
                            clsFuncoes.Critica("Caixa bloqueado por tentativa de emissão de venda com numeração de nota duplicada.\nFavor solicitar a adequação da numeração de nota para este caixa.");
                        }
                        // The result is false whether or not the critical message was shown.
                        return false;
                    }
                }

                return true;
            }
            catch (Exception erro)
            {
                // Exceptions from reading the row, converting values or reading settings all end
                // here with a message and false.
                clsFuncoes.Critica("Falha ao verificar se a configuração de numeração e série de notas para este caixa.", erro);
                return false;
            }
        }

        /// <summary>
        /// Returns true when INFORMAR_RESPONSAVEL_TECNICO is off. When it is on, CNPJ, contact,
        /// email and phone must all be non-empty. If FLAG_GERAR_TAG_CSRT_XML is also on, IdCSRT and
        /// HashCSRT must be filled too. For example, with both flags on, all four contact fields
        /// filled and HashCSRT empty, the result is false.
        /// </summary>
        public bool VerificaResponsavelTecnico()
        {
            try
            {
                // The trailing flag test makes responsavel false when reporting is off. The final
                // return still yields true in that case through its second operand.
                var responsavel = !string.IsNullOrEmpty(clsObjetos.responsavelTecnico.CNPJ) &&
                    !string.IsNullOrEmpty(clsObjetos.responsavelTecnico.Contato) &&
                    !string.IsNullOrEmpty(clsObjetos.responsavelTecnico.Email) &&
                    !string.IsNullOrEmpty(clsObjetos.responsavelTecnico.Telefone) &&
                    clsParametros.INFORMAR_RESPONSAVEL_TECNICO;

                if ((clsParametros.INFORMAR_RESPONSAVEL_TECNICO && clsParametros.FLAG_GERAR_TAG_CSRT_XML) &&
                    (string.IsNullOrEmpty(clsObjetos.responsavelTecnico.IdCSRT) || string.IsNullOrEmpty(clsObjetos.responsavelTecnico.HashCSRT)))
                {
                    responsavel = false;
                }

                return responsavel || !clsParametros.INFORMAR_RESPONSAVEL_TECNICO;
            }
            catch (Exception ex)
            {
                // An exception, for instance from an unset responsavelTecnico, is only logged; no
                // message reaches the user.
                clsFuncoes.LogSistema(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Runs the diagnostic view for the current branch and register into the caller's DataSet
        /// and returns whether rows were found. The filter uses branch and register only, not
        /// company.
        /// </summary>
        public bool DiagnosticoConfiguracaoCaixa(ref DataSet DsRet)
        {
            try
            {
                var sql = new StringBuilder();
                sql.Clear();

                sql.Append("select * from v_diagnostico_configuracao ");
                sql.Append("where cd_filial =" + clsObjetos.intCdFilial.ToString());
                sql.Append(" and cd_cx =" + clsObjetos.intNrCaixa.ToString());

                if (_CnDB.getReg(ref DsRet, sql, 1))
                {
                    DsRet.Dispose();
                    sql.Clear();
                    sql = null;
                    return true;
                }
                else
                {
                    DsRet.Dispose();
                    sql.Clear();
                    sql = null;
                    return false;
                }
            }
            catch (Exception e)
            {
                clsFuncoes.Informacao("Falha ao verificar a configuração do caixa.\n" + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Returns true at once for the homologation external emitter. Otherwise it loads this
        /// register's PDV_CX_NFCE row and the branch's row in PDV_CX_NFCE_CERTIFICADO. It checks
        /// the stored fields, opens the PFX bytes with the stored PIN, checks expiry, then copies
        /// serial, PIN and tokens into dadosNfce and syncs the local file and table. Any failure on
        /// that path other than the sync step falls back to the installed-certificate search.
        /// Messages pile up in DadosConfigCertificado for the caller.
        /// </summary>
        public bool Certificadodigital(ref List<string> DadosConfigCertificado)
        {
            try
            {
                var ok = false;
                var validado = false;
                var valido = false;

                if (PDVNFCe.Objetos.clsParametros.TP_EMISSOR_EXTERNO == (int)TipoEmissorExterno.Homologacao)
                {
                    return true;
                }

                // Dados do certificado digital no banco de dados
                var dadosCertificadoDigitalBD = new PDV_CX_NFCE_CERTIFICADO
                {
                    cd_filial = clsObjetos.intCdFilial
                };

                var dadosNfce = new PDV_CX_NFCE
                {
                    cd_emp = clsObjetos.intCdEmp,
                    cd_filial = clsObjetos.intCdFilial,
                    cd_cx = clsObjetos.intNrCaixa
                };
                // The result is ignored. When no row exists, dadosNfce keeps only its key fields,
                // and the fallback later searches the store with whatever serial_cert then holds.
                PDVNFCe.Objetos.clsObjetos.CN.getReg<PDV_CX_NFCE>(ref dadosNfce);

                // The certificate row is looked up with only cd_filial set, so every register of
                // one branch reads the same row.
                ok = VerificaCertificadoDigitalNoBD(ref dadosCertificadoDigitalBD);
                if (ok)
                {
                    validado = ValidaCamposCertificadoDigital(ref DadosConfigCertificado, dadosCertificadoDigitalBD);
                    if (validado)
                    {
                        // A wrong PIN or bad bytes make this constructor throw. The catch at the
                        // end then returns false with the exception message, and the
                        // installed-certificate fallback is not tried.
                        var certificado = new X509Certificate2(dadosCertificadoDigitalBD.arq_certificado, dadosCertificadoDigitalBD.pintoken);

                        valido = VerificaValidadeCertificadoDigital(certificado, ref DadosConfigCertificado);
                        if (valido)
                        {
                            // Copying these fields makes the PDV_CX_NFCE row saved by
                            // AtualizaCertificadoLocal describe the same certificate as the
                            // database row.
                            dadosNfce.serial_cert = dadosCertificadoDigitalBD.serie;
                            dadosNfce.pin_cert = dadosCertificadoDigitalBD.pintoken;
                            dadosNfce.id_token = dadosCertificadoDigitalBD.id_token;
                            dadosNfce.csc_token = dadosCertificadoDigitalBD.csc_token;
                            
                            var certificadolocal = AtualizaCertificadoLocal(dadosCertificadoDigitalBD, ref dadosNfce, ref DadosConfigCertificado);
                            if (!certificadolocal)
                            {
                                // A failed file or table sync ends the method with false, with no
                                // fallback to the installed certificate.
                                return false;
                            }
                        }
                    }
                }

                // valido is still false here when the row was missing, a field was empty or the
                // certificate had expired. Messages from the database path stay in the list and
                // appear again in the fallback's logs.
                if (!valido)
                {
                    valido = VerificaCertificadoDigitalArquivoLocal(ref DadosConfigCertificado, ref dadosNfce);
                }
                return valido;
            }
            catch (Exception error)
            {
                DadosConfigCertificado.Add(error.Message);
                return false;
            }
        }


        /// <summary>
        /// Updates the assigned DadosCaixa through daPersistClass on _CnDB. With bControlaTRN true
        /// it begins, commits or rolls back its own transaction. With false, the caller owns the
        /// transaction, and nothing is committed or rolled back here, not even on an exception.
        /// </summary>
        public bool AlteraCaixa(bool bControlaTRN = true)
        {
            bool bRetorno = false;

            try
            {
                if (bControlaTRN)
                    if (!_CnDB.BeginTransacion(true))
                        return false;

                var NewPersist = new daPersistClass(_CnDB);
                if (NewPersist.Update(DadosCaixa, true))
                {
                    NewPersist.Dispose();
                    bRetorno = true;
                }

                // The else pairs with if (bRetorno), so when bControlaTRN is false neither commit
                // nor rollback runs.
                if (bControlaTRN)
                    if (bRetorno)
                        _CnDB.CommitTransacion(true);
                    else
                        _CnDB.RollbackTransacion(true);

                return bRetorno;
            }
            catch (Exception erro)
            {
                // Rolls back only when StateTrnOpen reports an open transaction, as when the
                // exception came after BeginTransacion succeeded.
                if (bControlaTRN)
                    if (_CnDB.StateTrnOpen)
                        _CnDB.RollbackTransacion(true);

                clsFuncoes.Critica(erro.Message, erro);
                clsFuncoes.LogSistema(erro.Message);

                return false;
            }
        }

        /// <summary>
        /// Fills the passed record by the key already set on it, which is only the branch, using
        /// clsObjetos.CN. It returns getReg's success flag.
        /// </summary>
        private bool VerificaCertificadoDigitalNoBD(ref PDV_CX_NFCE_CERTIFICADO dadosCertificadoDigitalBD)
        {
            clsFuncoes.LogSistema("Processamento do certificado digital: Verificando a tabela PDV_CX_NFCE_CERTIFICADO.\r\n");

            var certificadoBD = (PDVNFCe.Objetos.clsObjetos.CN.getReg<PDV_CX_NFCE_CERTIFICADO>(ref dadosCertificadoDigitalBD));
            
            return certificadoBD;
        }

        /// <summary>
        /// Searches the current user's personal store for a certificate whose SerialNumber string
        /// exactly equals dadosNfce.serial_cert, so case and spacing must match. If one is found,
        /// it makes sure certificadodigital.pfx exists, validates the PDV_CX_NFCE fields, checks
        /// expiry and saves the certificate to PDV_CX_NFCE_CERTIFICADO. It returns true only when
        /// validation and expiry pass and that save succeeds.
        /// </summary>
        private bool VerificaCertificadoDigitalArquivoLocal(ref List<string> DadosConfigCertificado, ref PDV_CX_NFCE dadosNfce)
        {
            clsFuncoes.LogSistema("Processamento do Certificado Digital: Verificando o certificado em aqruivo local.");
            bool ok = false;
            bool validado = false;
            bool valido = false;
            byte[] certificadoEmByte = null;
            X509Certificate2 certificado = null;

            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            X509Certificate2Collection certCollection = store.Certificates;
            if (dadosNfce != null)
            {
                foreach (X509Certificate2 cert in certCollection)
                {
                    // Despite the variable name, the match is on the serial number, not the
                    // thumbprint.
                    string thumbPrint = cert.SerialNumber;
                    if (thumbPrint == dadosNfce.serial_cert.ToString())
                    {
                        certificado = cert;
                        break;
                    }
                }
            }

            ok = certificado != null;
            if (ok)
            {
                var caminho = Environment.CurrentDirectory + "\\certificadodigital.pfx";
                try
                {
                    // The file's existence is probed by reading it. Any exception from GetArquivo
                    // is taken to mean the file is missing and leads to exporting the store
                    // certificate.
                    certificadoEmByte = clsFuncoes.GetArquivo(caminho);
                }
                catch (Exception)
                {
                    clsFuncoes.LogSistema($"Processamento do Certificado Digital: Arquivo do certificado (certificadodigital.pfx) não existe. Iniciando sua gravaçãoem {Environment.CurrentDirectory}.");
                    var exportavel = VerificaSeCertificadoEhExportavel(ref DadosConfigCertificado, certificado);

                    if (!exportavel) return false;

                    clsFuncoes.LogSistema("Processamento do Certificado Digital: O arquivo do certificado é exportável.\r\n");

                    // Export to PFX needs an exportable private key, which is checked just above.
                    // pin_cert becomes the file password, so the same PIN opens the file later.
                    certificadoEmByte = certificado.Export(X509ContentType.Pfx, dadosNfce.pin_cert);
                    File.WriteAllBytes(caminho, certificadoEmByte);
                    clsFuncoes.LogSistema($"Processamento do Certificado Digital: Arquivo do certificado (certificadodigital.pfx) salvo com sucesso em {Environment.CurrentDirectory}.");
                }
                
                // This overload trims serial_cert, id_token, csc_token and pin_cert in place on
                // dadosNfce. The trimmed values are the ones saved afterwards.
                validado = ValidaCamposCertificadoDigital(ref DadosConfigCertificado, dadosNfce);

                if (validado)
                {
                    valido = VerificaValidadeCertificadoDigital(certificado, ref DadosConfigCertificado);

                    if (valido)
                    {
                        // AtualizaCertificadoNoBD reads the PFX back from disk, so the file must
                        // exist by now, either found earlier or written just above.
                        var sucesso = AtualizaCertificadoNoBD(ref dadosNfce, ref DadosConfigCertificado);
                        if (!sucesso)
                        {
                            DadosConfigCertificado.Add("Erro ao salvar os dados do certificado.");

                            clsFuncoes.LogSistema("Erro ao salvar os dados do certificado na tabela PDV_CX_NFCE_CERTIFICADO.");

                            return false;
                        }
                    }
                }
            }
            else
            {
                // This branch also runs when dadosNfce is null. All four messages are added
                // together because nothing could be checked.
                DadosConfigCertificado.Add("Serial Certificado nao encontrado (certificado instalado - local).\r\n");
                DadosConfigCertificado.Add("Id Token  Certificado nao encontrado (certificado instalado - local).\r\n");
                DadosConfigCertificado.Add("CSC Token  Certificado nao encontrado (certificado instalado - local).\r\n");
                DadosConfigCertificado.Add("Arquivo do Certificado não encontrado na base de dados e na cadeia de certificado local (certificado instalado - local).\r\n");
                var erros = string.Empty;
                foreach (string erro in DadosConfigCertificado)
                {
                    erros += erro;
                }

                clsFuncoes.LogSistema("Processamento do Certificado Digital: (certificado instalado - local) Certificado digital não encontrado." + erros);
            }

            store.Close();

            ok = valido;

            return ok;
        }

        /// <summary>
        /// Checks the four certificate fields held in PDV_CX_NFCE, trimming each in place. Every
        /// empty field adds its own message and clears passou, so all gaps are reported in one
        /// pass. A string of spaces counts as empty because the trim happens first.
        /// </summary>
        private bool ValidaCamposCertificadoDigital(ref List<string> DadosConfigCertificado, PDV_CX_NFCE dadosCertificadoDigitaEmArquivo)
        {
            clsFuncoes.LogSistema("Processamento do certificado digital: Validando certificado digital salvo em arquivo local.\r\n");
            var passou = true;

            if (dadosCertificadoDigitaEmArquivo == null)
            {
                DadosConfigCertificado.Add("Dados do certificado não encontrados.");
                return false;
            }

            dadosCertificadoDigitaEmArquivo.serial_cert = dadosCertificadoDigitaEmArquivo.serial_cert != null ? dadosCertificadoDigitaEmArquivo.serial_cert.ToString().Trim() : dadosCertificadoDigitaEmArquivo.serial_cert;
            if (string.IsNullOrEmpty(dadosCertificadoDigitaEmArquivo.serial_cert.ToString().Trim()))
            {
                DadosConfigCertificado.Add("Serial Certificado nao encontrado (Certificado instalado - local).");
                passou = false;
            }

            dadosCertificadoDigitaEmArquivo.id_token = dadosCertificadoDigitaEmArquivo.id_token != null ? dadosCertificadoDigitaEmArquivo.id_token.ToString().Trim() : dadosCertificadoDigitaEmArquivo.id_token;
            if (string.IsNullOrEmpty(dadosCertificadoDigitaEmArquivo.id_token.ToString().Trim()))
            {
                DadosConfigCertificado.Add("Id Token  Certificado nao encontrado (Certificado instalado - local).");
                passou = false;
            }

            dadosCertificadoDigitaEmArquivo.csc_token = dadosCertificadoDigitaEmArquivo.csc_token != null ? dadosCertificadoDigitaEmArquivo.csc_token.ToString().Trim() : dadosCertificadoDigitaEmArquivo.csc_token;
            if (string.IsNullOrEmpty(dadosCertificadoDigitaEmArquivo.csc_token.ToString().Trim()))
            {
                DadosConfigCertificado.Add("CSC Token  Certificado nao encontrado (Certificado instalado - local).");
                passou = false;
            }

            dadosCertificadoDigitaEmArquivo.pin_cert = dadosCertificadoDigitaEmArquivo.pin_cert != null ? dadosCertificadoDigitaEmArquivo.pin_cert.ToString().Trim() : dadosCertificadoDigitaEmArquivo.pin_cert;
            if (string.IsNullOrEmpty(dadosCertificadoDigitaEmArquivo.pin_cert.ToString().Trim()))
            {
                DadosConfigCertificado.Add("Senha nao definida para abertura do certificado digital (Certificado instalado - local).");
                passou = false;
            }

            var erros = string.Empty;

            foreach (string erro in DadosConfigCertificado)
            {
                erros += erro;
            }
            
            // The log line joins the whole list, including messages added earlier by other steps,
            // not just this call's findings.
            clsFuncoes.LogSistema("Validação do certificado digital ARQUIVO LOCAL: " + erros);
            return passou;
        }

        /// <summary>
        /// Checks the database row. It needs non-null file bytes, and after trimming in place it
        /// needs non-empty serie, id_token, csc_token and pintoken. For example, a serie of "  "
        /// trims to "" and adds the serial message. All fields are checked before returning, so
        /// every gap is listed.
        /// </summary>
        private bool ValidaCamposCertificadoDigital(ref List<string> DadosConfigCertificado, PDV_CX_NFCE_CERTIFICADO dadosCertificadoDigitalBD)
        {
            clsFuncoes.LogSistema("Processamento do certificado digital: Validando certificado digital salvo no Banco de Dados.\r\n");

            var passou = true;

            if (dadosCertificadoDigitalBD == null)
            {
                DadosConfigCertificado.Add("Dados do certificado não encontrados.");
                return false;
            }

            if (dadosCertificadoDigitalBD.arq_certificado == null)
            {
                DadosConfigCertificado.Add("Campo do arquivo na tabela PDV_CX_NFCE_CERTIFICADO é nulo (certificado no Banco de Dados).");

                clsFuncoes.LogSistema("Campo do arquivo na tabela PDV_CX_NFCE_CERTIFICADO é nulo (certificado no Banco de Dados).");

                passou = false;
            }

            dadosCertificadoDigitalBD.serie = dadosCertificadoDigitalBD.serie != null ? dadosCertificadoDigitalBD.serie.ToString().Trim() : dadosCertificadoDigitalBD.serie;
            if (string.IsNullOrEmpty(dadosCertificadoDigitalBD.serie))
            {
                DadosConfigCertificado.Add("Serial Certificado nao encontrado (certificado no Banco de Dados).");
                passou = false;
            }

            dadosCertificadoDigitalBD.id_token = dadosCertificadoDigitalBD.id_token != null ? dadosCertificadoDigitalBD.id_token.ToString().Trim() : dadosCertificadoDigitalBD.id_token;
            if (string.IsNullOrEmpty(dadosCertificadoDigitalBD.id_token))
            {
                DadosConfigCertificado.Add("Id Token  Certificado nao encontrado (certificado no Banco de Dados).");
                passou = false;
            }

            dadosCertificadoDigitalBD.csc_token = dadosCertificadoDigitalBD.csc_token != null ? dadosCertificadoDigitalBD.csc_token.ToString().Trim() : dadosCertificadoDigitalBD.csc_token;
            if (string.IsNullOrEmpty(dadosCertificadoDigitalBD.csc_token))
            {
                DadosConfigCertificado.Add("CSC Token  Certificado nao encontrado (certificado no Banco de Dados).");
                passou = false;
            }

            dadosCertificadoDigitalBD.pintoken = dadosCertificadoDigitalBD.pintoken != null ? dadosCertificadoDigitalBD.pintoken.ToString().Trim() : dadosCertificadoDigitalBD.pintoken;
            if (string.IsNullOrEmpty(dadosCertificadoDigitalBD.pintoken))
            {
                DadosConfigCertificado.Add("Senha nao definida para abertura do certificado digital (certificado no Banco de Dados).");
                passou = false;
            }

            var erros = string.Empty;

            foreach (string erro in DadosConfigCertificado)
            {
                erros += erro;
            }

            clsFuncoes.LogSistema("Validação do certificado digital BANCO DE DADOS: " + erros);

            return passou;
        }

        /// <summary>
        /// Formats NotAfter as day/month/year and parses it back with ToDate, which drops the time
        /// of day. It then compares with the register's movement date, sDtMovimento. Expiry needs a
        /// strictly earlier date: a certificate whose last day equals the movement date passes, and
        /// it fails one day later.
        /// </summary>
        private bool VerificaValidadeCertificadoDigital(X509Certificate2 certificado, ref List<string> DadosConfigCertificado)
        {
            clsFuncoes.LogSistema("Processamento do certificado digital: Verificando validade do certificado (data de vencimento).\r\n");
            var passou = true;

            var dataCertificado = certificado.NotAfter.FormatarData("dd/MM/yyyy");

            if (!string.IsNullOrEmpty(dataCertificado.Trim()))
            {
                if (dataCertificado.ToDate() < MovimentoCaixa.sDtMovimento.ToDate())
                {
                    DadosConfigCertificado.Add("Certificado expirou. Data de Validade:" + dataCertificado);

                    clsFuncoes.LogSistema("Processamento do certificado digital: Verificando validade do certificado (data de vencimento).\r\n");
                    
                    passou = false;
                }

                // This "valid" log line is written even after expiry was detected just above.
                clsFuncoes.LogSistema("Processamento do certificado digital: Certificado digital válido.\r\n");
            }
            else
            {
                clsFuncoes.LogSistema("Processamento do certificado digital: Data de vencimento vazia ou nula.\r\n");
                passou = false;
            }
            return passou;
        }

        /// <summary>
        /// Builds a certificate row for the branch from the PFX file on disk and the fields in
        /// dadosNfce. It validates the row through daPersistClass on _CnDB, then updates or inserts
        /// it on clsObjetos.CN. Nothing here catches exceptions, so a read or database error
        /// propagates up to the catch in Certificadodigital.
        /// </summary>
        private bool AtualizaCertificadoNoBD(ref PDV_CX_NFCE dadosNfce, ref List<string> DadosConfigCertificado)
        {
            clsFuncoes.LogSistema("Processamento do certificado digital: Atualizando os dados do certificado na tabela PDV_CX_NFCE_CERTIFICADO.\r\n");
            var newCertificadoBD = new PDV_CX_NFCE_CERTIFICADO();
            string caminho = Environment.CurrentDirectory + "\\certificadodigital.pfx";

            newCertificadoBD.arq_certificado = clsFuncoes.GetArquivo(caminho);
            newCertificadoBD.pintoken = dadosNfce.pin_cert;
            newCertificadoBD.id_token = dadosNfce.id_token;
            newCertificadoBD.csc_token = dadosNfce.csc_token;
            newCertificadoBD.cd_filial = dadosNfce.cd_filial;
            newCertificadoBD.serie = dadosNfce.serial_cert;

            var NewPersist = new daPersistClass(_CnDB);

            // A failed Validate stops before any database write and adds a message for the caller.
            if (!NewPersist.Validate(ref newCertificadoBD))
            {
                DadosConfigCertificado.Add("Certificado inconsistente (certificado no Banco de Dados).");

                clsFuncoes.LogSistema("Processamento do certificado digital: Erro na validadçao do certificado, antes de salvar na tabela PDV_CX_NFCE_CERTIFICADO.\r\n");
                NewPersist.Dispose();
                return false;
            }

            // The lookup uses a copy of newCertificadoBD's key, so its only purpose here is to choose
            // between update and insert.
            var certificadoExistente = new PDV_CX_NFCE_CERTIFICADO { cd_filial = newCertificadoBD.cd_filial };
            var banco = PDVNFCe.Objetos.clsObjetos.CN.getReg<PDV_CX_NFCE_CERTIFICADO>(ref certificadoExistente);
            {
                var sucesso = false;

                if (banco)
                {
                    sucesso = PDVNFCe.Objetos.clsObjetos.CN.UpdateClass<PDV_CX_NFCE_CERTIFICADO>(newCertificadoBD, true);

                    if (!sucesso)
                    {
                        DadosConfigCertificado.Add("Erro ao atualizar o certificado no Banco de Dados.");
                        clsFuncoes.LogSistema("Processamento do certificado digital: Erro ao atualizar o certificado na tabela PDV_CX_NFCE_CERTIFICADO.\r\n");
                        NewPersist.Dispose();
                        return false;
                    }
                }
                else
                {
                    sucesso = PDVNFCe.Objetos.clsObjetos.CN.InsertClass<PDV_CX_NFCE_CERTIFICADO>(newCertificadoBD, true, false, true);

                    if (!sucesso)
                    {
                        DadosConfigCertificado.Add("Erro ao salvar o certificado no Banco de Dados.");
                        clsFuncoes.LogSistema("Processamento do certificado digital: Erro ao salvar o certificado na tabela PDV_CX_NFCE_CERTIFICADO.\r\n");
                        NewPersist.Dispose();
                        return false;
                    }
                }
            }

            clsFuncoes.LogSistema("Processamento do certificado digital: Salvo na tabela PDV_CX_NFCE_CERTIFICADO com sucesso.\r\n");

            return true;
        }

        /// <summary>
        /// Writes the database certificate bytes to certificadodigital.pfx only when the file is
        /// missing or its bytes differ, and only then upserts PDV_CX_NFCE. When the file already
        /// matches, neither the file nor the table is touched. Any exception, such as a write or
        /// access error, adds a message and returns false.
        /// </summary>
        private bool AtualizaCertificadoLocal(PDV_CX_NFCE_CERTIFICADO certificado, ref PDV_CX_NFCE dadosNfce, ref List<string> DadosConfigCertificado)
        {
            clsFuncoes.LogSistema("Processamento do certificado digital: Atualizando certificado local (Arquivo certificadodigital.pfx e a tabela PDV_CX_NFCE.\r\n");
            var passou = true;
            string caminho = Environment.CurrentDirectory + "\\certificadodigital.pfx";
            var arquivoCertificado = certificado.arq_certificado;
            try
            {
                clsFuncoes.LogSistema("Processamento do certificado digital: Verificando a existência do arquivo certificadodigital.pfx.\r\n");
                if (!File.Exists(caminho))
                {
                    // arq_certificado is non-null here because the database-field validation
                    // requires it before this method is reached.
                    File.WriteAllBytes(caminho, arquivoCertificado);
                    var sucesso = AtualizaTabelaPdvCxNfce(dadosNfce, ref DadosConfigCertificado);
                    if (!sucesso)
                    {
                        clsFuncoes.LogSistema("Processamento do certificado digital: Erro ao criar o arquivo certificadodigital.pfx.\r\n");
                        return false;
                    }

                    clsFuncoes.LogSistema("Processamento do certificado digital: Arquivo certificadodigital.pfx criado com sucesso.\r\n");
                }
                else
                {
                    using (FileStream fs = File.OpenRead(caminho))
                    {
                        var arquivo = new byte[fs.Length];
                        fs.Read(arquivo, 0, arquivo.Length);
                        fs.Close();
                        fs.Dispose();

                        // SequenceEqual compares length and every byte, so any change in the
                        // stored certificate rewrites the file.
                        if (!arquivoCertificado.SequenceEqual(arquivo))
                        {
                            File.WriteAllBytes(caminho, arquivoCertificado);
                            var sucesso = AtualizaTabelaPdvCxNfce(dadosNfce, ref DadosConfigCertificado);
                            if (!sucesso)
                            {
                                clsFuncoes.LogSistema("Processamento do certificado digital: Erro ao atualizar o arquivo certificadodigital.pfx.\r\n");
                                return false;
                            }
                        }
                        clsFuncoes.LogSistema("Processamento do certificado digital: Arquivo certificadodigital.pfx atualizado com sucesso.\r\n");
                    }
                }
            }
            catch (Exception e)
            {
                DadosConfigCertificado.Add("Falha ao acessar certificado digital.\n " + e.Message);

                clsFuncoes.LogSistema("Processamento do certificado digital: Falha ao acessar certificado digital.\n " + e.Message);
                passou = false;
            }

            return passou;
        }

        /// <summary>
        /// Upserts this register's PDV_CX_NFCE row, which carries the serial, PIN and tokens copied
        /// from the database certificate. A failure adds a message and returns false.
        /// </summary>
        private bool AtualizaTabelaPdvCxNfce(PDV_CX_NFCE dadosNfce, ref List<string> DadosConfigCertificado)
        {
            if (!PDVNFCe.Objetos.clsObjetos.CN.UpdateOrInsertClass<PDV_CX_NFCE>(dadosNfce, true, false, true))
            {
                DadosConfigCertificado.Add("Erro ao salvar os dados do certificado no Banco de Dados.");
                clsFuncoes.LogSistema("Processamento do certificado digital: Erro ao salvar os dados do certificado no Banco de Dados, na tabela PDV_CX_NFCE.\r\n");
                return false;
            }

            clsFuncoes.LogSistema("Processamento do certificado digital: Dados do certificado salvos na tabela PDV_CX_NFCE com sucesso.\r\n");

            return true;
        }

        /// <summary>
        /// Verificar se o certificado pode ser exportado ( Exportar o certificado, tem q marcar o campo KEY SET como exportável)
        /// </summary>
        private bool VerificaSeCertificadoEhExportavel(ref List<string> DadosConfigCertificado, X509Certificate2 certificado)
        {
            clsFuncoes.LogSistema("Processamento do Certificado Digital: Verificando se o certificado é exportável.\r\n");

            // The cast needs the private key to be exposed as an RSACryptoServiceProvider. Any
            // other key type throws here, and the exception reaches the catch in
            // Certificadodigital.
            var csp = (RSACryptoServiceProvider)certificado.PrivateKey;

            var exportavel = csp.CspKeyContainerInfo.Exportable;

            if (!exportavel)
            {
                clsFuncoes.LogSistema("Processamento do Certificado Digital: O arquivo do certificado não é exportável.\r\n");
                // The user sees this warning at once, and the same failure is also added to the
                // message list for the caller.
                clsFuncoes.Advertencia("Reinstale o certificado digital e marque a opção 'MARCAR ESSA CHAVE COMO EXPORTÁVEL' durante a instalação.");
                DadosConfigCertificado.Add("Arquivo do certificado não é exportável.\r\n");
            }

            return exportavel;
        }
    }
}
