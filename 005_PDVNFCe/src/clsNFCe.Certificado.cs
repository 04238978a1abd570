/*
 * Loads the branch's NFC-e signing data from the database and fills the identification, issuer,
 * recipient, item, payment and extra-information parts of an NFC-e document for one sale.
 * PreencheDadosCertificado reads the certificate row keyed by the current branch code. It copies
 * the tokens, serial, PIN and certificate bytes into the caller's PDV_CX_NFCE and its ref
 * parameters. PreencheDadosMFE queries the branch and client rows and uses global settings in
 * clsObjetos and clsParametros to pick the environment, emission type and issuer identifiers. It
 * then hands items and payments to PreencheItensMFE or PreencheItens, followed by
 * PreenchePagamentos. Both methods signal missing data by returning false, but only the
 * certificate method catches exceptions.
 */
using System;
using System.Data;
using System.Text;
using ZalreRo;
using ZalreRo.ClassesNFe;
using ZalreRo.Objetos;
using PDVNFCe.Objetos;
using PDVNFCe.Conexao;
using PDVNFCe.Basicos;
using System.Linq;
using PDVNFCe.ClassesBD;
using PDVNFCe.PersistenciaDB;

namespace PDVNFCe
{
    public partial class clsNFCe : IDisposable
    {
        /// <summary>
        /// Returns true only when the branch row has a non-empty certificate file, serial, CSC
        /// token, token id and PIN. intLog is passed through to getReg, and any exception is logged
        /// and turned into false.
        /// </summary>
        private bool PreencheDadosCertificado(PDV_CX_NFCE DadosNFCe, ref byte[] ArqCertificado, ref string senhaCertificado, int intLog = 1)
        {
            try
            {
                var strSQL = new StringBuilder();
                var dsCertificado = new DataSet();

                strSQL.Clear();
                strSQL.Append(" SELECT * ");
                strSQL.Append(" FROM pdv_cx_nfce_certificado ");
                strSQL.Append(" WHERE cd_filial = " + clsObjetos.intCdFilial);

                // A failed query is logged here and not shown to the user; the caller only sees
                // false.
                if (!_CnDB.getReg(ref dsCertificado, strSQL, intLog))
                {
                    GravaLog("Erro consulta do certificado.");
                    return false;
                }

                // Only the first row is read; if the query returns no rows, indexing throws and
                // the catch block below logs it and returns false.
                var dRow = dsCertificado.Tables[0].Rows[0];

                if (String.IsNullOrEmpty(dRow["arq_certificado"].ToString().Trim()))
                {
                    return false;
                }

                if (String.IsNullOrEmpty(dRow["serie"].ToString().Trim()))
                {
                    return false;
                }

                // The trimmed value is stored in DadosNFCe before it is tested, so a false return
                // further down can leave DadosNFCe partly filled.
                if (String.IsNullOrEmpty(DadosNFCe.csc_token = dRow["csc_token"].ToString().Trim()))
                {
                    return false;
                }

                if (String.IsNullOrEmpty(DadosNFCe.id_token = dRow["id_token"].ToString().Trim()))
                {
                    return false;
                }

                if (String.IsNullOrEmpty(DadosNFCe.pin_cert = dRow["pintoken"].ToString().Trim()))
                {
                    return false;
                }

                // Company, branch and register codes come from the global session values, not from
                // the certificate row.
                DadosNFCe.cd_emp = clsObjetos.intCdEmp;
                DadosNFCe.cd_filial = clsObjetos.intCdFilial;
                DadosNFCe.cd_cx = clsObjetos.intNrCaixa;

                // The password comes from the same pintoken column as pin_cert but is not trimmed,
                // so surrounding spaces stay in the password.
                senhaCertificado = dRow["pintoken"].ToString();

                DadosNFCe.serial_cert = dRow["serie"].ToString();

                if (String.IsNullOrEmpty(dRow["arq_certificado"].ToString().Trim()))
                {
                    ArqCertificado = null;
                }
                else
                {
                    // The cast expects the column to hold binary data; any other stored type
                    // throws InvalidCastException, which the catch turns into false.
                    ArqCertificado = (Byte[])dRow["arq_certificado"];
                }

                // These two assignments replace the trimmed values stored during validation with
                // the raw column text.
                DadosNFCe.id_token = dRow["id_token"].ToString();
                DadosNFCe.csc_token = dRow["csc_token"].ToString();
                DadosNFCe.ativacao_sat = dRow["ativacao_sat"].ToString();
                DadosNFCe.fabricante_sat = dRow["fabricante_sat"].ToInt32();
                DadosNFCe.sign_sat = dRow["sign_sat"].ToString();

                return true;
            }
            catch (Exception Ex)
            {
                GravaLog(" Não foi possivel encontra dados do certificado digital no banco de dados.\n" +
                "Função PreencheDadosCertificado-Finaliza Venda.\n" + Ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Builds the whole NFC-e body for the sale whose first row is in dsNFCe, filling NFCe in
        /// place. It returns false when branch data is missing or invalid, or when the item or
        /// payment fillers fail. Exceptions are not caught here.
        /// </summary>
        private bool PreencheDadosMFE(ref NFe NFCe, DataSet dsNFCe)
        {
            var objCliente = new Cliente(_CnDB);
            var strSQL = new StringBuilder();
            var dsFilial = new DataSet();
            var dsCliente = new DataSet();
            var objVd = new Venda(_CnDB);
            long lCdCliConsFinal;
            string sIE = String.Empty;

            strSQL.Clear();
            strSQL.Append(" SELECT COALESCE(glb_cid.cd_municipio_ibge,'') as cd_municipio_ibge,");
            strSQL.Append("     COALESCE(glb_cid.cd_uf_ibge, 0) as cd_uf_ibge,");
            strSQL.Append("     COALESCE(prc_filial.cep, '') as cep,");
            strSQL.Append("     COALESCE(prc_filial.cgc, '') as cgc,");
            strSQL.Append("     COALESCE(prc_filial.insc_est,'') as insc_est,");
            strSQL.Append("     COALESCE(prc_filial.insc_muni,'') as insc_muni,");
            strSQL.Append("     COALESCE(prc_filial.tel,'') as tel,");
            strSQL.Append("     glb_cid.uf, prc_filial.bairro, prc_filial.complemento,");
            strSQL.Append("     prc_filial.end_filial, glb_cid.ds_cid, prc_filial.nm_fant, prc_filial.rz_filial");
            strSQL.Append(" FROM prc_filial");
            strSQL.Append("     INNER JOIN glb_cid");
            strSQL.Append("         ON prc_filial.cd_cid = glb_cid.cd_cid");
            strSQL.Append(" WHERE prc_filial.cd_emp = " + clsObjetos.intCdEmp);
            strSQL.Append(" AND prc_filial.cd_filial = " + clsObjetos.intCdFilial);
            // Unlike the client query, a failed branch query stops the method and shows a message
            // to the operator.
            if (!_CnDB.getReg(ref dsFilial, strSQL))
            {
                clsFuncoes.Critica("Dados da filial não encontrados para transmissão da NFCe.");
                return false;
            }

            strSQL.Clear();
            strSQL.Append(" SELECT COALESCE(glb_cid.cd_municipio_ibge,'') as cd_municipio_ibge,");
            strSQL.Append("     COALESCE(glb_cid.cd_uf_ibge, 0) as cd_uf_ibge,");
            strSQL.Append("     rc_cli.cep, rc_cli.cgc_cpf, rc_cli.nm_fant,");
            strSQL.Append("     glb_cid.uf, rc_cli.bairro, rc_cli.complemento, rc_cli.end_cli as endereco,");
            strSQL.Append("     glb_cid.ds_cid, rc_cli.cons_final, '' as email, rc_cli.contribuinte");
            strSQL.Append(" FROM rc_cli");
            strSQL.Append("     LEFT JOIN glb_cid");
            strSQL.Append("         ON rc_cli.cd_cid = glb_cid.cd_cid");
            strSQL.Append(" WHERE rc_cli.cd_emp = " + clsObjetos.intCdEmp);
            // The client code is taken from the first sale row, so dsNFCe must already hold at
            // least one row before this point.
            strSQL.Append(" AND rc_cli.cd_cli = " + dsNFCe.Tables[0].Rows[0]["cd_cli"].ToLong());
            // The result is not checked; an empty client table is handled later by the Rows.Count
            // test, which leaves the recipient unset.
            _CnDB.getReg(ref dsCliente, strSQL);

            var dRowFilial = dsFilial.Tables[0].Rows[0];
            var dRowNFCe = dsNFCe.Tables[0].Rows[0];

            // Branch data is validated before any NFCe field is written, so a false return here
            // leaves the document untouched.
            if (!ValidaDadosFilial(dRowFilial)) return false;

            NFCe.infNFe.Versao = GetVersaoNFCe();

            // cNF is derived from the branch code and the sale's nr_ecf number, and the same
            // nr_ecf becomes the document number nNF.
            NFCe.ide.cNF = GeraNumeroValidoCNf(clsObjetos.intCdFilial, dRowNFCe["nr_ecf"].ToInt32());
            NFCe.ide.nNF = dRowNFCe["nr_ecf"].ToInt32();
            NFCe.ide.serie = dRowNFCe["cd_nf_serie"].ToInt32();
            NFCe.ide.tpNF = enumTipoNFe.tpNFSaida;
            NFCe.ide.cUF = dRowFilial["cd_uf_ibge"].ToInt32();
            NFCe.ide.cMunFG = dRowFilial["cd_municipio_ibge"].ToInt32();
            // The zzz specifier appends the local UTC offset, for example -03:00, after the
            // seconds.
            NFCe.ide.dhEmi = clsFuncoes.GetDataHora(0).ToDate().ToString("yyyy-MM-ddTHH:mm:sszzz");
            NFCe.ide.finNFe = enumFinalidadeNFe.finNFeNORMAL;
            NFCe.ide.idDest = enumDestinoOperacao.idDestInterna;
            NFCe.ide.indFinal = enumConsumidorFinal.indFinalConsumidorFinal;
            NFCe.ide.indPag = enumIndicadorPagamento.indPagPrazo;
            NFCe.ide.indPres = enumPresencaComprador.indPresPresencial;

            NFCe.ide.mod = enumMod.moNFCe;
            NFCe.ide.natOp = "VENDA";

            // Across every branch of this block, tpAmb is production exactly when
            // AMBIENTE_PRODUCAO_NFCE is true, and homologation otherwise. The emitter type and
            // development-kit vendor only change the log text. In the kit-less MFE branch, the
            // production flag is already false, so its inner test always falls to homologation.
            if (clsObjetos.Emissor == enumTipoEmissor.MFE)
            {
                if (clsParametros.AMBIENTE_PRODUCAO_NFCE)
                {
                    clsFuncoes.LogSistema("EM AMBIENTE DE PRODUCAO", false, false);
                    NFCe.ide.tpAmb = enumTipoAmbiente.taProducao;
                }
                else if (clsObjetos.DadosKitDesenvMFE.obtemFabricanteKitDesenvMFE() == enumFabricanteKitDesenvMFE.nenhum)
                {
                    if (!clsObjetos.DadosSessaoMFE.ContingenciaHabilitada() && clsParametros.AMBIENTE_PRODUCAO_NFCE)
                    {
                        clsFuncoes.LogSistema("EM AMBIENTE DE PRODUCAO", false, false);

                        NFCe.ide.tpAmb = enumTipoAmbiente.taProducao;
                    }
                    else
                    {
                        clsFuncoes.LogSistema("MFE EM AMBIENTE DE HOMOLOGACAO NFCE", false, false);

                        NFCe.ide.tpAmb = enumTipoAmbiente.taHomologacao;
                    }
                }
                else
                {
                    clsFuncoes.LogSistema("MFE EM AMBIENTE DE HOMOLOGACAO NFCE", false, false);

                    NFCe.ide.tpAmb = enumTipoAmbiente.taHomologacao;
                }
            }
            else
            {
                if (clsParametros.AMBIENTE_PRODUCAO_NFCE)
                {
                    clsFuncoes.LogSistema("EM AMBIENTE DE PRODUCAO MFE", false, false);

                    NFCe.ide.tpAmb = enumTipoAmbiente.taProducao;
                }
                else
                {
                    clsFuncoes.LogSistema("MFE EM AMBIENTE DE HOMOLOGACAO NFCE", false, false);

                    NFCe.ide.tpAmb = enumTipoAmbiente.taHomologacao;
                }
            }

            // Offline emission copies dhEmi into dhCont so the contingency start matches the issue
            // time.
            if (clsObjetos.EmitirContigenciaSistema)
            {
                NFCe.ide.tpEmis = enumTipoEmissao.teOffLine;
                NFCe.ide.dhCont = NFCe.ide.dhEmi;
                NFCe.ide.xJust = "Contigencia manual por problemas tecnicos";
            }
            else
            {
                NFCe.ide.tpEmis = enumTipoEmissao.teNormal;
            }

            NFCe.ide.procEmi = enumProcessoEmissao.peAplicativoContribuinte;
            NFCe.ide.tpImp = enumTipoImpressao.tiNFCe;

            string strVersao;
            if (clsObjetos.PAF_SC)
            {
                strVersao = clsObjetos.PAF_SC_VERSAO;
            }
            else
            {
                strVersao = clsObjetos.strVersaoPDV;
            }

            // A fixed label is put in front of the version unless EXIBIR_VERSAO_INTERNA is exactly
            // 1. For example, version 1.2 becomes the label followed by 1.2.
            if (!(clsParametros.EXIBIR_VERSAO_INTERNA == 1))
            {
                NFCe.ide.verProc = "NORTE_PDV_" + strVersao;
            }
            else
            {
                NFCe.ide.verProc = strVersao;
            }

            // The bContingOffLine field forces the same offline settings even when the system
            // contingency flag is off.
            if (bContingOffLine)
            {
                NFCe.ide.tpEmis = enumTipoEmissao.teOffLine;
                NFCe.ide.dhCont = NFCe.ide.dhEmi;
                NFCe.ide.xJust = "Contigencia manual por problemas tecnicos";
            }

            // This step must run after both offline settings. When MFE session contingency is
            // enabled or production is off, it switches tpEmis back to normal, but the dhCont and
            // xJust values written above stay in place.
            if (clsObjetos.DadosSessaoMFE.ContingenciaHabilitada() || !clsParametros.AMBIENTE_PRODUCAO_NFCE)
            {
                NFCe.ide.tpEmis = enumTipoEmissao.teNormal;
            }

            string sCNPJPaf;
            // For an MFE emitter with a development-kit vendor, the issuer document comes from the
            // kit. Otherwise it is the branch cgc with only its digits kept.
            if (clsObjetos.Emissor == enumTipoEmissor.MFE)
            {
                if (clsObjetos.DadosKitDesenvMFE.obtemFabricanteKitDesenvMFE() == enumFabricanteKitDesenvMFE.nenhum)
                {
                    sCNPJPaf = dRowFilial["cgc"].ToString().LimpaNumeros();
                }
                else
                {
                    sCNPJPaf = clsObjetos.DadosKitDesenvMFE.ObtemCNPJEmissor();
                }
            }
            else
            {
                sCNPJPaf = dRowFilial["cgc"].ToString().LimpaNumeros();
            }

            // An 11-digit value is treated as a CPF. Any other length, including 14 digits or an
            // empty string, goes to CNPJ.
            if (sCNPJPaf.Length == 11)
                NFCe.emit.CPF = sCNPJPaf;
            else
                NFCe.emit.CNPJ = sCNPJPaf;

            NFCe.emit.xNome = dRowFilial["rz_filial"].ToString();
            NFCe.emit.xFant = dRowFilial["nm_fant"].ToString();

            if (clsObjetos.Emissor == enumTipoEmissor.MFE)
            {
                if (clsObjetos.DadosKitDesenvMFE.obtemFabricanteKitDesenvMFE() == enumFabricanteKitDesenvMFE.nenhum)
                {
                    sIE = dRowFilial["insc_est"].ToString().LimpaNumeros();
                }
                else
                {
                    sIE = clsObjetos.DadosKitDesenvMFE.ObtemInscEstadualEmissor();
                }

                // A 9-digit state registration is left-padded to 12 only for kit-less MFE issuers.
                // For example, 123456789 becomes 000123456789; kit-supplied values are used as
                // they are.
                if ((sIE.Length == 9) && (clsObjetos.DadosKitDesenvMFE.obtemFabricanteKitDesenvMFE() == enumFabricanteKitDesenvMFE.nenhum))
                {
                    sIE = sIE.PadLeft(12, '0');
                    clsFuncoes.LogSistema("strInsEst: " + sIE + " >> obj.DadosKitDesenvMFE.obtemFabricanteKitDesenvMFE(): " + clsObjetos.DadosKitDesenvMFE.obtemFabricanteKitDesenvMFE().ToString(), false, false);
                }
            }
            else
            {
                sIE = dRowFilial["insc_est"].ToString().LimpaNumeros();
            }
            NFCe.emit.IE = sIE;
            // flag_micro_empresa 1 maps to Simples Nacional, 2 maps to Simples Nacional over the
            // sublimit, and any other value to the normal regime.
            if (clsObjetos.Filial.flag_micro_empresa == 1)
            {
                NFCe.emit.CRT = enumCRT.crtSimplesNacional;
            }
            else if (clsObjetos.Filial.flag_micro_empresa == 2)
            {
                NFCe.emit.CRT = enumCRT.crtSimplesNacionalExcessoSublimite;
            }
            else
            {
                NFCe.emit.CRT = enumCRT.crtRegimeNormal;
            }

            NFCe.emit.IEST = String.Empty;

            var strIM = dRowFilial["insc_muni"].ToString().ToUpper();

            // A municipal registration containing ISENTO is kept as uppercased text. Otherwise
            // only its digits are kept, so a mixed value such as 12.345-6 becomes 123456.
            if (strIM.Contains("ISENTO"))
            {
                NFCe.emit.IM = strIM;
            }
            else
            {
                NFCe.emit.IM = dRowFilial["insc_muni"].ToString().LimpaNumeros();
            }

            NFCe.emit.enderEmit.CEP = dRowFilial["cep"].ToString().LimpaNumeros().ToInt32();
            NFCe.emit.enderEmit.cMun = dRowFilial["cd_municipio_ibge"].ToInt32();
            NFCe.emit.enderEmit.fone = dRowFilial["tel"].ToString().LimpaNumeros();
            NFCe.emit.enderEmit.xCpl = dRowFilial["complemento"].ToString();
            // The street number is always sent as 000, because the branch query has no number
            // column.
            NFCe.emit.enderEmit.nro = "000";

            NFCe.emit.enderEmit.xLgr = dRowFilial["end_filial"].ToString();
            NFCe.emit.enderEmit.xBairro = dRowFilial["bairro"].ToString();
            NFCe.emit.enderEmit.xMun = dRowFilial["ds_cid"].ToString();
            NFCe.emit.enderEmit.UF = dRowFilial["uf"].ToString();
            NFCe.emit.enderEmit.cPais = 1058;
            NFCe.emit.enderEmit.xPais = "BRASIL";

            // The generic final-consumer client code is used below to decide whether to fall back
            // to the client record's document.
            lCdCliConsFinal = objCliente.GetClienteConsFinal();

            //Preenchimento do cliente
            clsFuncoes.LogSistema("Método LimpaNumeros: " + dRowNFCe["cgc_cpf"].ToString(), false, false);
            // The document typed on the sale takes priority over the one stored on the client
            // record.
            var strCnpj = dRowNFCe["cgc_cpf"].ToString().LimpaNumeros();


            if (dsCliente.Tables[0].Rows.Count > 0)
            {
                var dRowCli = dsCliente.Tables[0].Rows[0];
                // The fallback runs only when the sale has no usable document (it parses to zero)
                // and the client is not the generic final consumer. For example, a registered
                // client with an empty sale document gets its stored cgc_cpf.
                if ((strCnpj.ToLong() == 0) && (lCdCliConsFinal != dRowNFCe["cd_cli"].ToLong()))
                {
                    strCnpj = dRowCli["cgc_cpf"].ToString().LimpaNumeros();
                }

                clsFuncoes.LogSistema("Inicio ValidaCNPJCPF: " + strCnpj, false, false);
                // The recipient is filled only for a non-zero document that passes ValidaCNPJCPF.
                // Otherwise dest stays empty and the note is issued without an identified buyer.
                if (strCnpj.ToLong() > 0 && clsFuncoes.ValidaCNPJCPF(strCnpj, false))
                {


                    clsFuncoes.LogSistema("dRowCli[nm_fant].ToString(): " + dRowCli["nm_fant"].ToString(), false, false);
                    if (strCnpj.Length == 11)
                    {
                        if (NFCe.ide.tpAmb == enumTipoAmbiente.taProducao)
                        {
                            NFCe.dest.CPF = strCnpj;
                            // The name is taken from the sale's nm_cli, or from the client's
                            // nm_fant when nm_cli is empty. Special characters are removed and the
                            // result is cut to 60 characters.
                            NFCe.dest.xNome = ((dRowNFCe["nm_cli"].ToString() != "") ? dRowNFCe["nm_cli"].ToString() : dRowCli["nm_fant"].ToString()).RemoverCharEspecial().Left(60);
                        }
                        else
                        {
                            NFCe.dest.CPF = strCnpj;
                            // Outside production, the document is still sent but the name is
                            // replaced by the fixed homologation notice.
                            NFCe.dest.xNome = "NF-E EMITIDA EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL";
                        }
                    }
                    else
                    {
                        if (NFCe.ide.tpAmb == enumTipoAmbiente.taProducao)
                        {
                            NFCe.dest.CNPJ = strCnpj;
                            NFCe.dest.xNome = ((dRowNFCe["nm_cli"].ToString() != "") ? dRowNFCe["nm_cli"].ToString() : dRowCli["nm_fant"].ToString()).RemoverCharEspecial().Left(60);
                        }
                        else
                        {
                            NFCe.dest.CNPJ = strCnpj;
                            NFCe.dest.xNome = "NF-E EMITIDA EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL";
                        }
                    }

                    // The contribuinte code is honored only when the QR code version 3 flag is on:
                    // 1 means contributor, 2 means exempt contributor, and anything else means
                    // non-contributor. With the flag off, the recipient is always a
                    // non-contributor.
                    if (clsParametros.HABILITAR_QRCODE_VERSAO_3_NFCE)
                    {
                        if (dsCliente.Tables[0].Rows[0]["contribuinte"].ToString() == "1")
                        {
                            NFCe.dest.indIEDest = enumIndIEDest.Contribuinte;
                        }
                        else if (dsCliente.Tables[0].Rows[0]["contribuinte"].ToString() == "2")
                        {
                            NFCe.dest.indIEDest = enumIndIEDest.ContribuinteIsento;
                        }
                        else
                        {
                            NFCe.dest.indIEDest = enumIndIEDest.NaoContribuinte;
                        }
                    }
                    else
                    {
                        NFCe.dest.indIEDest = enumIndIEDest.NaoContribuinte;
                    }

                    //IDENTIFICAR ENDEREÇO SOMENTE SE VALOR SUPERIOR À 10000.
                    if (dsNFCe.Tables[0].Rows[0]["vlr_to_liq_vd"].ToDouble() > 10000)
                    {
                        // The test is strict, so a sale of exactly 10000 sends no recipient
                        // address, while 10000.01 does; the number is again fixed as 000.
                        NFCe.dest.enderDest.CEP = dRowCli["Cep"].ToString().LimpaNumeros().ToInt32();
                        NFCe.dest.enderDest.cMun = dRowCli["cd_municipio_ibge"].ToInt32();
                        NFCe.dest.enderDest.nro = "000";
                        NFCe.dest.enderDest.xCpl = dRowCli["complemento"].ToString();

                        NFCe.dest.enderDest.xLgr = dRowCli["endereco"].ToString();
                        NFCe.dest.enderDest.xBairro = dRowCli["bairro"].ToString();
                        NFCe.dest.enderDest.xMun = dRowCli["ds_cid"].ToString();
                        NFCe.dest.enderDest.UF = dRowCli["uf"].ToString();
                        NFCe.dest.enderDest.cPais = 1058;
                        NFCe.dest.enderDest.xPais = "BRASIL";
                    }
                }
                clsFuncoes.LogSistema("Fim ValidaCNPJCPF: " + strCnpj, false, false);
            }

            // The MFE item filler is used only when session contingency is off; payments use the
            // same filler in both paths. A false from either filler aborts the build and leaves
            // NFCe partly filled.
            if (!clsObjetos.DadosSessaoMFE.ContingenciaHabilitada())
            {
                clsFuncoes.LogSistema("Método PreencheItensMFE", false, false);
                if (!PreencheItensMFE(ref NFCe, dsNFCe)) return false;

                clsFuncoes.LogSistema("Método PreenchePagamentos", false, false);
                if (!PreenchePagamentos(ref NFCe, dsNFCe)) return false;
            }
            else
            {
                clsFuncoes.LogSistema("Método PreencheItens", false, false);
                if (!PreencheItens(ref NFCe, dsNFCe)) return false;

                clsFuncoes.LogSistema("Método PreenchePagamentos", false, false);
                if (!PreenchePagamentos(ref NFCe, dsNFCe)) return false;
            }

            clsFuncoes.LogSistema("Método GetObservacoesNFCe", false, false);
            // Additional information is built from the sale code in the first sale row, and
            // freight is always set to none.
            NFCe.InfAdic.infCpl = GetObservacoesNFCe(dRowNFCe["cd_vd"].ToLong());
            NFCe.Transp.modFrete = enumModalidadeFrete.mfSemFrete;

            return true;
        }
    }
}
