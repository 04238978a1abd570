/*
 * Fills an electronic consumer invoice object for MFE transmission from the current branch, the
 * sale's client and the sale row in dsNFCe. The branch and client are read first; the
 * identification, issuer, recipient and MFE header blocks are then set from them and from global
 * settings. Items and payments are delegated to either this class or clsNFCe, depending on whether
 * MFE session contingency is enabled. The object is filled in place through ref, so a false return
 * can leave it partly populated.
 */
using ZalreRo.ClassesNFe;
using ZalreRo.Objetos;
using PDVNFCe.Basicos;
using PDVNFCe.Conexao;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using System;
using System.Data;
using System.Linq;
using System.Text;

namespace PDVNFCe
{
    public partial class Mfe : IDisposable
    {
        /// <summary>
        /// Reads dsNFCe.Tables[0].Rows[0] as the sale. Returns false when the branch row is missing
        /// or invalid, or when the items or payments step fails; returns true only after every
        /// block is filled.
        /// </summary>
        private Boolean PreencheDados(ref ZalreRo.ClassesNFe.NFe NFCe, DataSet dsNFCe)
        {
            PDVNFCe.PersistenciaDB.Cliente pCliente = new PDVNFCe.PersistenciaDB.Cliente(_CnDB);
            StringBuilder strSql = new StringBuilder();
            DataSet pDados = new DataSet();
            DataSet pDadosCli = new DataSet();
            PDVNFCe.PersistenciaDB.Venda pVenda = new PDVNFCe.PersistenciaDB.Venda(_CnDB);
            long lngClieConsumidorFinal;
            string strIE = string.Empty;

            strSql.Clear();
            strSql.Append(" SELECT COALESCE(glb_cid.cd_municipio_ibge,'') as cd_municipio_ibge,");
            strSql.Append("     COALESCE(glb_cid.cd_uf_ibge, 0) as cd_uf_ibge,");
            strSql.Append("     COALESCE(prc_filial.cep, '') as cep,");
            strSql.Append("     COALESCE(prc_filial.cgc, '') as cgc,");
            strSql.Append("     COALESCE(prc_filial.insc_est,'') as insc_est,");
            strSql.Append("     COALESCE(prc_filial.insc_muni,'') as insc_muni,");
            strSql.Append("     COALESCE(prc_filial.tel,'') as tel,");
            strSql.Append("     glb_cid.uf, prc_filial.bairro, prc_filial.complemento,");
            strSql.Append("     prc_filial.end_filial, glb_cid.ds_cid, prc_filial.nm_fant, prc_filial.rz_filial");
            strSql.Append(" FROM prc_filial");
            strSql.Append("     INNER JOIN glb_cid");
            strSql.Append("         ON prc_filial.cd_cid = glb_cid.cd_cid");
            strSql.Append(" WHERE prc_filial.cd_emp = " + clsObjetos.intCdEmp.ToString());
            strSql.Append(" AND prc_filial.cd_filial = " + clsObjetos.intCdFilial.ToString());

            // A missing branch row stops the method before the client query runs, after showing a
            // message to the operator.
            if (!_CnDB.getReg(ref pDados, strSql, 1))
            {
                clsFuncoes.Critica("Dados da filial não encontrados para transmissão da NFCe.");
                return false;
            }

            #region cliente

            // Unlike the branch query, a missing client does not stop the method; the recipient
            // block further down only runs when this query returned a row.
            strSql.Clear();
            strSql.Append(" SELECT COALESCE(glb_cid.cd_municipio_ibge,'') as cd_municipio_ibge,");
            strSql.Append("     COALESCE(glb_cid.cd_uf_ibge, 0) as cd_uf_ibge,");
            strSql.Append("     rc_cli.cep, rc_cli.cgc_cpf, rc_cli.nm_fant,");
            strSql.Append("     glb_cid.uf, rc_cli.bairro, rc_cli.complemento, rc_cli.end_cli as endereco,");
            strSql.Append("     glb_cid.ds_cid, rc_cli.cons_final, '' as email");
            strSql.Append(" FROM rc_cli");
            strSql.Append("     LEFT JOIN glb_cid");
            strSql.Append("         ON rc_cli.cd_cid = glb_cid.cd_cid");
            strSql.Append(" WHERE rc_cli.cd_emp = " + clsObjetos.intCdEmp.ToString());
            strSql.Append(" AND rc_cli.cd_cli = " + dsNFCe.Tables[0].Rows[0]["cd_cli"].ToLong().ToString());
            _CnDB.getReg(ref pDadosCli, strSql, 1);

            #endregion cliente

            // Taken only after getReg succeeded above, so the branch table is known to hold a row
            // here.
            DataRow rowF = pDados.Tables[0].Rows[0];
            DataRow rowNota = dsNFCe.Tables[0].Rows[0];

            if (!ValidaDadosFilial(rowF))
                return false;

            NFCe.infNFe.Versao = GetVersaoNFCe();

            // The numeric code is derived from the branch code and the sale's ECF number, which
            // also becomes the invoice number.
            NFCe.ide.cNF = clsNFCe.GeraNumeroValidoCNf(clsObjetos.intCdFilial, rowNota["nr_ecf"].ToInt32());
            NFCe.ide.nNF = rowNota["nr_ecf"].ToInt32();
            NFCe.ide.serie = rowNota["cd_nf_serie"].ToInt32();
            NFCe.ide.tpNF = enumTipoNFe._1Saida;
            NFCe.ide.cUF = rowF["cd_uf_ibge"].ToInt32();
            NFCe.ide.cMunFG = rowF["cd_municipio_ibge"].ToInt32();
            // The zzz specifier appends the local UTC offset, for example "-03:00", after the
            // seconds.
            NFCe.ide.dhEmi = clsFuncoes.GetDataHora().ToDate().ToString("yyyy-MM-ddTHH:mm:sszzz");
            NFCe.ide.finNFe = enumFinalidadeNFe._1NFeNormal;
            NFCe.ide.idDest = enumDestinoOperacao._1OperacaonaMesmaUF;
            NFCe.ide.indFinal = enumConsumidorFinal._1NF3eConsumidordeNF3e;
            NFCe.ide.indPag = enumIndicadorPagamento._1Pagamentoaprazo;
            NFCe.ide.indPres = enumPresencaComprador._1Operacaopresencial;
            NFCe.ide.mod = enumMod._65NFCeModeloE;
            NFCe.ide.natOp = "VENDA";
            // Environment choice: the production flag alone decides production in both branches;
            // every other case is logged and sent as homologation.
            if (clsObjetos.Emissor == enumTipoEmissor.MFE)
            {
                if (clsParametros.AMBIENTE_PRODUCAO_NFCE)
                {
                    clsFuncoes.LogSistema("EM AMBIENTE DE PRODUCAO");
                    NFCe.ide.tpAmb = enumTipoAmbiente.Producao;
                }
                else if (clsObjetos.DadosKitDesenvMFE.obtemFabricanteKitDesenvMFE() == enumFabricanteKitDesenvMFE.bematech && !clsObjetos.DadosSessaoMFE.ContingenciaHabilitada() && clsParametros.AMBIENTE_PRODUCAO_NFCE)
                {
                    clsFuncoes.LogSistema("EM AMBIENTE DE PRODUCAO");
                    NFCe.ide.tpAmb = enumTipoAmbiente.Producao;
                }
                else
                {
                    clsFuncoes.LogSistema("MFE EM AMBIENTE DE HOMOLOGACAO NFCE");
                    NFCe.ide.tpAmb = enumTipoAmbiente.Homologacao;
                }
            }
            else
            {
                if (clsParametros.AMBIENTE_PRODUCAO_NFCE)
                {
                    clsFuncoes.LogSistema("EM AMBIENTE DE PRODUCAO MFE");
                    NFCe.ide.tpAmb = enumTipoAmbiente.Producao;
                }
                else
                {
                    clsFuncoes.LogSistema("MFE EM AMBIENTE DE HOMOLOGACAO NFCE");
                    NFCe.ide.tpAmb = enumTipoAmbiente.Homologacao;
                }
            }
            // System-wide contingency marks the note as offline contingency, reusing the emission
            // time as the contingency start and a fixed justification.
            if (clsObjetos.EmitirContigenciaSistema)
            {
                NFCe.ide.tpEmis = enumTipoEmissao.ContingenciaOffLine;
                NFCe.ide.dhCont = NFCe.ide.dhEmi;
                NFCe.ide.xJust = "Contigencia manual por problemas tecnicos";
            }
            else
            {
                NFCe.ide.tpEmis = enumTipoEmissao.Normal;
            }

            NFCe.ide.procEmi = enumProcessoEmissao.AplicativoContribuinte;
            // The print type is set to the offline NFCe value regardless of the emission type
            // chosen above.
            NFCe.ide.tpImp = enumTipoImpressao._4NFCeEmitidaemAmbienteOffLine;
            NFCe.ide.verProc = "ITEC_PDV_" + clsObjetos.strVersaoPDV;

            // The instance flag applies the same offline contingency settings as the system-wide
            // flag.
            if (bContingOffLine)
            {
                NFCe.ide.tpEmis = enumTipoEmissao.ContingenciaOffLine;
                NFCe.ide.dhCont = NFCe.ide.dhEmi;
                NFCe.ide.xJust = "Contigencia manual por problemas tecnicos";
            }

            // Runs after both contingency blocks and overrides them: with MFE session contingency
            // enabled or outside production, the emission type ends up Normal even if an offline
            // flag was set.
            if (clsObjetos.DadosSessaoMFE.ContingenciaHabilitada() || !clsParametros.AMBIENTE_PRODUCAO_NFCE)
            {
                NFCe.ide.tpEmis = enumTipoEmissao.Normal;
            }

            string strCNPJ = "";
            if (clsObjetos.Emissor == enumTipoEmissor.MFE)
            {
                // Without a development kit the tax number comes from the branch record (as in
                // clsNFCe.Dados); a kit supplies its own issuer number, and likewise the state
                // registration below.
                strCNPJ = clsObjetos.DadosKitDesenvMFE.obtemFabricanteKitDesenvMFE() == enumFabricanteKitDesenvMFE.nenhum ? clsFuncoes.LimpaNumeros(rowF["cgc"].ToString()) : clsObjetos.DadosKitDesenvMFE.ObtemCNPJEmissor();
            }
            else
            {
                strCNPJ = clsFuncoes.LimpaNumeros(rowF["cgc"].ToString());
            }

            // Eleven digits is treated as an individual's CPF; any other length, such as a
            // fourteen-digit company number, goes to CNPJ.
            if (strCNPJ.Length == 11)
                NFCe.emit.CPF = strCNPJ;
            else
                NFCe.emit.CNPJ = strCNPJ;

            NFCe.emit.xNome = rowF["rz_filial"].ToString();
            NFCe.emit.xFant = rowF["nm_fant"].ToString();

            if (clsObjetos.Emissor == enumTipoEmissor.MFE)
            {
                strIE = clsObjetos.DadosKitDesenvMFE.obtemFabricanteKitDesenvMFE() == enumFabricanteKitDesenvMFE.nenhum ? clsFuncoes.LimpaNumeros(rowF["insc_est"].ToString()) : clsObjetos.DadosKitDesenvMFE.ObtemInscEstadualEmissor();
            }
            else
            {
                strIE = clsFuncoes.LimpaNumeros(rowF["insc_est"].ToString());
            }
            NFCe.emit.IE = strIE;

            // flag_micro_empresa 1 gives Simples Nacional, 2 gives Simples Nacional over the
            // sublimit, and any other value gives the normal regime.
            if (clsObjetos.Filial.flag_micro_empresa == 1)
                NFCe.emit.CRT = enumCRT.SimplesNacional;
            else if (clsObjetos.Filial.flag_micro_empresa == 2)
                NFCe.emit.CRT = enumCRT.SimplesNacionalExcessodesublimite;
            else
            {
                NFCe.emit.CRT = enumCRT.RegimeNormal;
            }

            NFCe.emit.IEST = string.Empty;

            // Uppercased first so an exempt marker in any letter case is kept as text; any other
            // value is passed through LimpaNumeros instead.
            string strIM = rowF["insc_muni"].ToString().ToUpper();
            if (strIM.Contains("ISENTO"))
            {
                NFCe.emit.IM = strIM;
            }
            else
            {
                NFCe.emit.IM = clsFuncoes.LimpaNumeros(strIM);
            }

            // The street number is always sent as "000", and the country is fixed to code 1058
            // with the name BRASIL.
            NFCe.emit.enderEmit.CEP = clsFuncoes.LimpaNumeros(rowF["cep"].ToString()).ToInt32();
            NFCe.emit.enderEmit.cMun = rowF["cd_municipio_ibge"].ToInt32();
            NFCe.emit.enderEmit.fone = clsFuncoes.LimpaNumeros(rowF["tel"].ToString());
            NFCe.emit.enderEmit.xCpl = rowF["complemento"].ToString();
            NFCe.emit.enderEmit.nro = "000";
            NFCe.emit.enderEmit.xLgr = rowF["end_filial"].ToString();
            NFCe.emit.enderEmit.xBairro = rowF["bairro"].ToString();
            NFCe.emit.enderEmit.xMun = rowF["ds_cid"].ToString();
            NFCe.emit.enderEmit.UF = rowF["uf"].ToString();
            NFCe.emit.enderEmit.cPais = 1058;
            NFCe.emit.enderEmit.xPais = "BRASIL";

            // informações do cliente
            lngClieConsumidorFinal = pCliente.GetClienteConsFinal();
            // The document typed on the sale takes priority over the one registered for the
            // client.
            string strCliCpfCnpj = clsFuncoes.LimpaNumeros(rowNota["cgc_cpf"].ToString());
            if (pDadosCli.Tables[0].Rows.Count > 0)
            {
                DataRow rowCliente = pDadosCli.Tables[0].Rows[0];

                // Fallback example: a sale with an empty cgc_cpf (ToLong gives 0) for client 57,
                // which is not the generic final consumer, uses rc_cli.cgc_cpf instead; the
                // generic final consumer never gets this fallback.
                if (strCliCpfCnpj.ToLong() == 0 && rowNota["cd_cli"].ToLong() != lngClieConsumidorFinal)
                {
                    strCliCpfCnpj = clsFuncoes.LimpaNumeros(rowCliente["cgc_cpf"].ToString());
                }

                //Valida se o CPF é válido
                if (strCliCpfCnpj.ToLong() > 0 && clsFuncoes.ValidaCNPJCPF(strCliCpfCnpj))
                {
                    // As with the issuer, eleven digits means CPF and any other length is placed
                    // in CNPJ.
                    if (strCliCpfCnpj.Length == 11)
                    {
                        if (NFCe.ide.tpAmb == enumTipoAmbiente.Producao)
                        {
                            NFCe.dest.CPF = strCliCpfCnpj;
                            // The name typed on the sale wins over the client's trade name; after
                            // special characters are removed it is cut to 60 characters, so a
                            // 75-character name keeps its first 60.
                            string strNomeDest = clsFuncoes.RemoverCharEspecial(rowNota["nm_cli"].ToString() != "" ?
                             rowNota["nm_cli"].ToString() : rowCliente["nm_fant"].ToString());
                            NFCe.dest.xNome = strNomeDest.Substring(0, Math.Min(60, strNomeDest.Length));
                        }
                        else
                        {
                            NFCe.dest.CPF = strCliCpfCnpj;
                            // Outside production the real name is replaced by the fixed
                            // homologation text while the document is still sent.
                            NFCe.dest.xNome = "NF-E EMITIDA EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL";
                        }
                    }
                    else
                    {
                        if (NFCe.ide.tpAmb == enumTipoAmbiente.Producao)
                        {
                            NFCe.dest.CNPJ = strCliCpfCnpj;
                            string strNomeDest = clsFuncoes.RemoverCharEspecial(rowNota["nm_cli"].ToString() != "" ?
                            rowNota["nm_cli"].ToString() : rowCliente["nm_fant"].ToString());
                            NFCe.dest.xNome = strNomeDest.Substring(0, Math.Min(60, strNomeDest.Length));
                        }
                        else
                        {
                            NFCe.dest.CNPJ = strCliCpfCnpj;
                            NFCe.dest.xNome = "NF-E EMITIDA EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL";
                        }
                    }

                    // Every identified recipient is declared a non-contributor, whatever its
                    // registration.
                    NFCe.dest.indIEDest = enumIndIEDest._9NoContribuinte;

                    //endereco do destinatario
                    if (dsNFCe.Tables[0].Rows[0]["vlr_to_liq_vd"].ToDouble() > 10000d)
                    {
                        NFCe.dest.enderDest.CEP = clsFuncoes.LimpaNumeros(rowCliente["Cep"].ToString()).ToInt32();
                        NFCe.dest.enderDest.cMun = rowCliente["cd_municipio_ibge"].ToInt32();
                        NFCe.dest.enderDest.nro = "000";
                        NFCe.dest.enderDest.xCpl = rowCliente["complemento"].ToString();
                        NFCe.dest.enderDest.xLgr = rowCliente["endereco"].ToString();
                        NFCe.dest.enderDest.xBairro = rowCliente["bairro"].ToString();
                        NFCe.dest.enderDest.xMun = rowCliente["ds_cid"].ToString();
                        NFCe.dest.enderDest.UF = rowCliente["uf"].ToString();
                        NFCe.dest.enderDest.cPais = 1058;
                        NFCe.dest.enderDest.xPais = "BRASIL";
                    }
                }
            }

            // Follows the same kit rule as the issuer data: without a kit, the software house
            // number comes from the global settings.
            NFCe.Mfe.CNPJSoftwareHouse = clsObjetos.DadosKitDesenvMFE.obtemFabricanteKitDesenvMFE() == enumFabricanteKitDesenvMFE.nenhum ? clsObjetos.CNPJSoftwareHouse : clsObjetos.DadosKitDesenvMFE.ObtemCNPJSoftwareHouse();
            NFCe.Mfe.CodigoAtivacaoSAT = rowNota["cod_ativacao_mfe"].ToString();
            // Any non-empty municipal registration, including the exempt text kept above, takes
            // the first branch; the else branch leaves RegTribISSQNSAT untouched.
            if (NFCe.emit.IM.Length > 0)
            {
                NFCe.Mfe.RegTribISSQNSAT = RegTribISSQN.PrestadordeServicosdoMunicipioouRegimedeNormal;
                NFCe.Mfe.IndRatISSQN = IndRatISSQN.Nao;
            }
            else
            {
                NFCe.Mfe.IndRatISSQN = IndRatISSQN.Sim;
            }
            // The register number is formatted with the three-digit pattern; the activation code
            // and signature above come from the sale row.
            NFCe.Mfe.NumeroCaixa = clsObjetos.intNrCaixa.Formatar("000");
            NFCe.Mfe.SignACSAT = rowNota["signacmfe"].ToString();
            // This field is filled from the state IBGE code.
            NFCe.Mfe.UnidadeFederativaCodigo = rowF["cd_uf_ibge"].ToString();

            // Only used in the contingency branch below, where clsNFCe supplies items and payments
            // in place of this class.
            clsNFCe pNFCe = new clsNFCe(clsObjetos.CN);

            // Either fill step returning false stops the method with items or payments possibly
            // half written into NFCe.
            if (clsObjetos.DadosSessaoMFE.ContingenciaHabilitada() == false)
            {
                // itens
                #region itens

                if (!PreencheItens(ref NFCe, dsNFCe))
                    return false;

                #endregion itens
                // pagamentos
                #region pagamentos

                if (!PreenchePagamentos(ref NFCe, dsNFCe))
                    return false;

                #endregion pagamentos
            }
            else
            {
                // itens
                #region itens

                if (!pNFCe.PreencheItens(ref NFCe, dsNFCe))
                    return false;

                #endregion itens
                // pagamentos
                #region pagamentos

                if (!pNFCe.PreenchePagamentos(ref NFCe, dsNFCe))
                    return false;

                #endregion pagamentos
            }

            // The additional information text is built from the sale code and is only reached
            // after items and payments succeeded.
            NFCe.InfAdic.infCpl = GetObservacoesNFCe(rowNota["cd_vd"].ToLong());

            // The note is always sent without transport.
            NFCe.Transp.modFrete = enumModalidadeFrete._9SemOcorrenciadeTransporte;

            return true;
        }
    }
}
