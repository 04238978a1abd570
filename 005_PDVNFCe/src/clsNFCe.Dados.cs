/*
 * Builds an outgoing NFC-e for the current sale and holds the helpers that talk to the SEFAZ
 * client object. PreencheDados reads three rows: the branch (filial), the customer (cliente) and
 * the sale (venda). With these and the passed dataset it fills identification, emitter, recipient,
 * transport and notes, and it hands items and payments to PreencheItens and PreenchePagamentos.
 * GeraNumeroValidoCNf builds the eight-digit cNF code from the current day and month and skips a
 * fixed list of rejected patterns. Both SEFAZ queries create a clsItecNFe, set its timeout, and
 * call PreencheDadosPadraoZalreRo first. That method sets up the folders and loads the certificate
 * fields, which are cached between calls.
 */
using IxledorCFe.Classes;
using ZalreRo;
using ZalreRo.ClassesNFe;
using ZalreRo.Objetos;
using PDVNFCe.Basicos;
using PDVNFCe.Conexao;
using PDVNFCe.ClassesBD;
using PDVNFCe.Impressao;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using System;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Runtime.Remoting;
using System.Security.Authentication;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using WelteTec;
using static PDVNFCe.Impressoras.clsImpressora;
using static PDVNFCe.Basicos.clsFuncoes;

namespace PDVNFCe
{
    public partial class clsNFCe : IDisposable
    {
        /// <summary>
        /// Preenche os dados da estrutura da NFCe
        /// </summary>
        /// <param name="NFCe">ItecSat para ser preenchido</param>
        /// <param name="dsNFCe">Dados para preencher o ItecSat</param>
        /// <returns>Booleano informando se preencheu corretamente</returns>
        private bool PreencheDados(ref ZalreRo.ClassesNFe.NFe NFCe, DataSet dsNFCe, bool booDuplicidade = false)
        {
            PDV_VD_ENDERECO clsEndVenda = null;
            StringBuilder sql = new StringBuilder();
            DataSet dsFilial = new DataSet();
            DataSet dsCliente = new DataSet();
            DataSet dsVenda = new DataSet();
            string cnpjCpfCli = string.Empty;

            sql.Clear();
            sql.Append(" SELECT COALESCE(glb_cid.cd_municipio_ibge,'') as cd_municipio_ibge,");
            sql.Append("     COALESCE(glb_cid.cd_uf_ibge, 0) as cd_uf_ibge,");
            sql.Append("     COALESCE(prc_filial.cep, '') as cep,");
            sql.Append("     COALESCE(prc_filial.cgc, '') as cgc,");
            sql.Append("     COALESCE(prc_filial.insc_est,'') as insc_est,");
            sql.Append("     COALESCE(prc_filial.insc_muni,'') as insc_muni,");
            sql.Append("     COALESCE(prc_filial.tel,'') as tel,");
            sql.Append("     glb_cid.uf, prc_filial.bairro, prc_filial.complemento,");
            sql.Append("     prc_filial.end_filial, glb_cid.ds_cid, prc_filial.nm_fant, prc_filial.rz_filial");
            sql.Append(" FROM prc_filial");
            sql.Append("     INNER JOIN glb_cid");
            sql.Append("         ON prc_filial.cd_cid = glb_cid.cd_cid");
            // Company and branch come from the global clsObjetos, so the branch row always belongs
            // to the logged-in register's branch, not to anything in dsNFCe.
            sql.Append(" WHERE prc_filial.cd_emp = " + clsObjetos.intCdEmp.ToString());
            sql.Append(" AND prc_filial.cd_filial = " + clsObjetos.intCdFilial.ToString());
       
            // The last argument of getReg depends on whether a contingency note is being resent. A
            // missing branch row aborts the whole fill with a critical message.
            if (!_CnDB.getReg(ref dsFilial, sql, booReenvContingencia ? 0 : 1))
            {
                Mensagem("Dados da filial não encontrados para transmissão da NFCe.", enumTpMensagem.Critica);
                return false;
            }

            sql.Clear();
            sql.Append("SELECT COALESCE(glb_cid.cd_municipio_ibge,'') as cd_municipio_ibge,");
            sql.Append("       COALESCE(glb_cid.cd_uf_ibge, 0) as cd_uf_ibge,");
            sql.Append("       rc_cli.cep,");
            sql.Append("       rc_cli.cgc_cpf,");
            sql.Append("       rc_cli.nm_fant,");
            sql.Append("       glb_cid.uf,");
            sql.Append("       rc_cli.bairro,");
            sql.Append("       rc_cli.complemento,");
            sql.Append("       rc_cli.end_cli as endereco,");
            sql.Append("       glb_cid.ds_cid,");
            sql.Append("       rc_cli.cons_final,");
            sql.Append("       '' as email,");
            sql.Append("       marketplace_id,");
            sql.Append("        cli_marketplace,");
            sql.Append("        rc_cli.rz_cli,");
            sql.Append("        rc_cli.contribuinte");
            sql.Append("   FROM rc_cli");
            sql.Append("   LEFT JOIN glb_cid");
            sql.Append("     ON rc_cli.cd_cid = glb_cid.cd_cid");
            sql.Append($"  WHERE rc_cli.cd_emp = {clsObjetos.intCdEmp}");
            // The customer key comes from the first row of dsNFCe. LEFT JOIN keeps a customer
            // whose city code has no match, and the COALESCE calls then give an empty municipality
            // and UF code 0.
            sql.Append($"    AND rc_cli.cd_cli = {dsNFCe.Tables[0].Rows[0]["cd_cli"].ToLong()}");

            // This lookup result is not checked. A customer that is not found leaves the table
            // empty, and the recipient block further down is then skipped.
            _CnDB.getReg(ref dsCliente, sql, booReenvContingencia ? 0 : 1);

            sql.Clear();
            sql.Append(" SELECT vlr_frete_tot, nr_ped_televd, tipo_frete ");
            sql.Append(" FROM pdv_vd");
            sql.Append(" WHERE pdv_vd.cd_emp = " + clsObjetos.intCdEmp.ToString());
            sql.Append(" AND pdv_vd.cd_filial = " + clsObjetos.intCdFilial.ToString());
            sql.Append(" AND pdv_vd.cd_cx = " + clsObjetos.intNrCaixa.ToString());
            // The sale is identified by company, branch, register and the current sale code held
            // in PersistenciaDB.Venda. This lookup always uses 1 as its last argument, whether or
            // not a contingency note is being resent.
            sql.Append(" AND pdv_vd.cd_vd = " + PersistenciaDB.Venda.lngCdVd.ToString());

            if (!_CnDB.getReg(ref dsVenda, sql, 1)) { Mensagem("Dados venda não encontrado.", enumTpMensagem.Critica); return false; }

            // Each dataset is read through its first row only.
            DataRow rowFilial = dsFilial.Tables[0].Rows[0];
            DataRow rowNotaFiscal = dsNFCe.Tables[0].Rows[0];
            DataRow rowVenda = dsVenda.Tables[0].Rows[0];

            // Branch data that fails ValidaDadosFilial stops the fill before any field of NFCe is
            // touched.
            if (!ValidaDadosFilial(rowFilial)) return false;

            NFCe.infNFe.Versao = GetVersaoNFCe();
            // The random-like cNF code is derived from the branch code plus the note number
            // (nr_ecf), and the same nr_ecf also becomes nNF.
            NFCe.ide.cNF = GeraNumeroValidoCNf(clsObjetos.intCdFilial, rowNotaFiscal["nr_ecf"].ToInt32());
            NFCe.ide.nNF = rowNotaFiscal["nr_ecf"].ToInt32();
            NFCe.ide.serie = rowNotaFiscal["cd_nf_serie"].ToInt32();
            NFCe.ide.tpNF = enumTipoNFe.tnSaida;
            NFCe.ide.cUF = rowFilial["cd_uf_ibge"].ToInt32();
            NFCe.ide.cMunFG = rowFilial["cd_municipio_ibge"].ToInt32();
            // Emission time is taken from the database server, in UTC. A resend of a contingency
            // note replaces it further down with the sale's own time.
            NFCe.ide.dhEmi = _CnDB.getDataHoraDBUtc("", 0);
            NFCe.ide.finNFe = enumFinalidadeNFe.fnNormal;
            NFCe.ide.idDest = enumDestinoOperacao.doOperacaoInterna;
            NFCe.ide.indFinal = enumConsumidorFinal.cfConsumidorFinal;

            //verifica se é entrega em casa, caso seja informa na presença do comprador que a venda foi feita não
            //estando o comprador no estabelecimento, caso contrario informa que o comprador está presente.

            if ((rowVenda["nr_ped_televd"].ToInt32() > 0 || rowNotaFiscal["tp_orc_entg"].ToInt32() == 1)
                || (clsParametros.UTILIZA_FRETE_NFCE && rowVenda["vlr_frete_tot"].ToDouble() > 0))
            {
                // Marked as home delivery when the sale has a televenda order number, the quote is
                // flagged for delivery (tp_orc_entg = 1), or freight is enabled and the sale
                // carries a freight value above zero. Any other sale is marked as in person.
                NFCe.ide.indPres = enumPresencaComprador.pcEntregaDomicilio;
            }
            else if (clsParametros.UTILIZA_FRETE_NFCE && rowVenda["vlr_frete_tot"].ToDouble() > 0)
            {
                NFCe.ide.indPres = enumPresencaComprador.pcEntregaDomicilio;
            }
            else
                NFCe.ide.indPres = enumPresencaComprador.pcPresencial;

            bool enviaIntermed = false;
            try
            {
                // ENVIA_INTERMED holds a start date. The intermediary indicator is sent only from
                // that date on, and a value that cannot be parsed lands in the catch and turns it
                // off.
                var compararData = Convert.ToDateTime(clsParametros.ENVIA_INTERMED);
                enviaIntermed = clsFuncoes.GetData().ToDate() >= compararData;
                // In São Paulo, system-generated contingency turns the intermediary indicator off.
                // The UF comparison uses the enum's hash code, which for an enum is its underlying
                // numeric value.
                var emiContSist = clsObjetos.EmitirContigenciaSistema && NFCe.ide.cUF == SatUF.SP.GetHashCode();
                if (emiContSist)
                {
                    enviaIntermed = false;
                }
            }
            catch (Exception)
            {
                enviaIntermed = false;
            }

            // Only non-in-person sales get the intermediary indicator. With the branches above,
            // that means delivery sales.
            if (enviaIntermed && NFCe.ide.indPres != enumPresencaComprador.pcNenhum && NFCe.ide.indPres != enumPresencaComprador.pcPresencial)
                NFCe.ide.indIntermed = enumIndicadorIntermediador.iiNenhum;

            NFCe.ide.mod = enumMod.moNFCe;
            NFCe.ide.natOp = "VENDA";

            // The environment flag decides both tpAmb and, further down, whether the recipient
            // name is the real one or the fixed test text.
            if (AMBIENTE_PRODUCAO_NFCE)
            {
                GravaLog("EM AMBIENTE DE PRODUCAO");
                NFCe.ide.tpAmb = enumTipoAmbiente.taProducao;
            }
            else
            {
                GravaLog("EM AMBIENTE DE HOMOLOGACAO");
                NFCe.ide.tpAmb = enumTipoAmbiente.taHomologacao;
            }

            if (clsObjetos.EmitirContigenciaSistema)
            {
                NFCe.ide.tpEmis = enumTipoEmissao.teOffLine;

                // In contingency the contingency start time (dhCont) is the same moment as the
                // emission time, and a justification text is required alongside it.
                NFCe.ide.dhCont = NFCe.ide.dhEmi;

                NFCe.ide.xJust = "Contigencia manual por problemas tecnicos";

                MostraMsg("Emitindo em modo de contigencia...");
            }
            else
                NFCe.ide.tpEmis = enumTipoEmissao.teNormal;

            

            if (booReenvContingencia)
            {
                // When resending a stored sale, the emission time becomes the original sale time
                // (hr_vd). For example, a sale at 2 p.m. resent hours later still carries 2 p.m.
                // Unless this is a duplicate-key retry, the note is also forced into offline
                // contingency with that time as dhCont.
                NFCe.ide.dhEmi = _CnDB.getDataHoraDBUtc(rowNotaFiscal["hr_vd"].FormatarData("yyyy-MM-dd HH:mm:ss"), 0);
                if (!booDuplicidade)
                {
                    NFCe.ide.tpEmis = enumTipoEmissao.teOffLine;
                    NFCe.ide.dhCont = NFCe.ide.dhEmi;
                    NFCe.ide.xJust = "Contigencia manual por problemas tecnicos";
                }
            }

            NFCe.ide.procEmi = enumProcessoEmissao.peAplicativoContribuinte;
            NFCe.ide.tpImp = enumTipoImpressao.ptNFCe;

            string strVersao = String.Empty;
            if (clsObjetos.PAF_SC)
                strVersao = clsObjetos.PAF_SC_VERSAO;
            else
                strVersao = clsObjetos.strVersaoPDV;

            // With EXIBIR_VERSAO_INTERNA equal to 1 the bare version string is sent. Any other
            // value sends it with a fixed prefix. Under PAF_SC the version comes from the
            // PAF-specific field.
            NFCe.ide.verProc = clsParametros.EXIBIR_VERSAO_INTERNA == 1 ? strVersao : $"ITEC_PDV_{strVersao}";

            //caso seja ativado o cfg de 'ContigenciaManual' OU o Mobile esteja manual, coloca em estado de contigencia manual
            if (clsFuncoes.GetConfig("ParametrosCaixa", "ContigenciaManual", false).ToBool() || bContingOffLine)
            {
                NFCe.ide.tpEmis = enumTipoEmissao.teOffLine;

                NFCe.ide.dhCont = NFCe.ide.dhEmi;

                NFCe.ide.xJust = "Contigencia manual por problemas tecnicos";

                MostraMsg("Entrando em modo de contigencia...");
            }

            if (clsObjetos.Emissor == enumTipoEmissor.MFE)
            {
                // With an MFE emitter and a development kit configured, the kit's CNPJ replaces
                // the branch's. Otherwise the branch cgc is used after LimpaNumeros.
                var cnpjCpf = clsObjetos.DadosKitDesenvMFE.obtemFabricanteKitDesenvMFE() == enumFabricanteKitDesenvMFE.nenhum
                    ? rowFilial["cgc"].ToString().LimpaNumeros()
                    : clsObjetos.DadosKitDesenvMFE.ObtemCNPJEmissor();
                // A document of exactly 11 characters is treated as a CPF, and any other length
                // goes to CNPJ. For example, an 11-digit value sets emit.CPF, while a 14-digit
                // value sets emit.CNPJ.
                if (cnpjCpf.Length == 11)
                {
                    NFCe.emit.CPF = cnpjCpf;
                }
                else
                {
                    NFCe.emit.CNPJ = cnpjCpf;
                }

            }
            else
            {
                var cnpjCpf = rowFilial["cgc"].ToString().LimpaNumeros();
                if (cnpjCpf.Length == 11)
                {
                    NFCe.emit.CPF = cnpjCpf;
                }
                else
                {
                    NFCe.emit.CNPJ = cnpjCpf;
                }
            }
            NFCe.emit.xNome = rowFilial["rz_filial"].ToString();
            NFCe.emit.xFant = rowFilial["nm_fant"].ToString();

            if (clsObjetos.Emissor == enumTipoEmissor.MFE)
            {
                NFCe.emit.IE = clsObjetos.DadosKitDesenvMFE.obtemFabricanteKitDesenvMFE() == enumFabricanteKitDesenvMFE.nenhum
                    ? rowFilial["insc_est"].ToString().LimpaNumeros()
                    : clsObjetos.DadosKitDesenvMFE.ObtemInscEstadualEmissor();
            }
            else
            {
                NFCe.emit.IE = rowFilial["insc_est"].ToString().LimpaNumeros();
            }

            // flag_micro_empresa maps 1 to Simples Nacional and 2 to Simples over the sublimit.
            // Any other value, including 0, maps to the normal regime.
            if (clsObjetos.Filial.flag_micro_empresa == 1)
                NFCe.emit.CRT = enumCRT.crtRegimeSimples;

            else if (clsObjetos.Filial.flag_micro_empresa == 2)
                NFCe.emit.CRT = enumCRT.crtSimpleNacionalExcessoSublimite;

            else
                NFCe.emit.CRT = enumCRT.crtRegimeNormal;

            NFCe.emit.IEST = String.Empty;


            if (clsObjetos.Emissor == enumTipoEmissor.MFE)
            {
                // Only for MFE, a municipal registration containing ISENTO is kept as uppercase
                // text instead of going through LimpaNumeros.
                if (rowFilial["insc_muni"].ToString().ToUpper().Contains("ISENTO"))
                    NFCe.emit.IM = rowFilial["insc_muni"].ToString().ToUpper();
                else
                    NFCe.emit.IM = rowFilial["insc_muni"].ToString().LimpaNumeros();
            }
            else
                NFCe.emit.IM = rowFilial["insc_muni"].ToString().LimpaNumeros();

            // The CEP is stored as an integer, so leading zeros are not kept in this field.
            NFCe.emit.enderEmit.CEP = rowFilial["cep"].ToString().LimpaNumeros().ToInt32();
            NFCe.emit.enderEmit.cMun = rowFilial["cd_municipio_ibge"].ToInt32();
            NFCe.emit.enderEmit.fone = rowFilial["tel"].ToString().LimpaNumeros();
            NFCe.emit.enderEmit.xCpl = rowFilial["complemento"].ToString();
            // The street number is always sent as "000", because the branch query has no number
            // column.
            NFCe.emit.enderEmit.nro = "000";
            NFCe.emit.enderEmit.xLgr = rowFilial["end_filial"].ToString();
            NFCe.emit.enderEmit.xBairro = rowFilial["bairro"].ToString();
            NFCe.emit.enderEmit.xMun = rowFilial["ds_cid"].ToString();
            NFCe.emit.enderEmit.UF = rowFilial["uf"].ToString();
            // 1058 is paired with BRASIL as the country code throughout this method.
            NFCe.emit.enderEmit.cPais = 1058;
            NFCe.emit.enderEmit.xPais = "BRASIL";

            // The recipient document starts as the one typed on the sale row.
            cnpjCpfCli = rowNotaFiscal["cgc_cpf"].ToString().LimpaNumeros();

            // The recipient is filled only when the customer row exists. With no customer row,
            // dest stays as the caller passed it.
            if (dsCliente.Tables[0].Rows.Count > 0)
            {
                Cliente clienteDB = new Cliente(clsObjetos.CN);

                DataRow rowCliente = dsCliente.Tables[0].Rows[0];
                if (NFCe.ide.indPres == enumPresencaComprador.pcEntregaDomicilio)
                {
                    // For delivery sales, a missing or invalid document on the sale falls back to
                    // the customer's registered cgc_cpf.
                    if (cnpjCpfCli.ToLong() == 0 || !cnpjCpfCli.ValidaCNPJCPF(false))
                    {  
                        cnpjCpfCli = rowCliente["cgc_cpf"].ToString().LimpaNumeros();
                    }
                }

                // A recipient is identified only by a nonzero document that passes ValidaCNPJCPF.
                // Otherwise dest is left empty and the note goes out without an identified
                // consumer.
                if (cnpjCpfCli.ToLong() > 0 && cnpjCpfCli.ValidaCNPJCPF(false))
                {
                    if (cnpjCpfCli.Length == 11)
                    {
                        if (NFCe.ide.tpAmb == enumTipoAmbiente.taProducao)
                        {
                            NFCe.dest.CPF = cnpjCpfCli;
                            // The name typed on the sale wins over the customer's trade name.
                            // Either one has special characters removed and is cut to 60
                            // characters.
                            NFCe.dest.xNome = (rowNotaFiscal["nm_cli"].ToString() != string.Empty
                                ? rowNotaFiscal["nm_cli"].ToString()
                                : rowCliente["nm_fant"].ToString()).RemoverCharEspecial().Left(60);
                        }
                        else
                        {
                            NFCe.dest.CPF = cnpjCpfCli;
                            // Outside production the real document is kept, but the name is
                            // replaced by the fixed test-environment text.
                            NFCe.dest.xNome = "NF-E EMITIDA EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL";
                        }
                    }
                    else
                    {
                        if (NFCe.ide.tpAmb == enumTipoAmbiente.taProducao)
                        {
                            NFCe.dest.CNPJ = cnpjCpfCli;
                            NFCe.dest.xNome = (rowNotaFiscal["nm_cli"].ToString() != string.Empty
                                ? rowNotaFiscal["nm_cli"].ToString()
                                : rowCliente["nm_fant"].ToString()).RemoverCharEspecial().Left(60);
                        }
                        else
                        {
                            NFCe.dest.CNPJ = cnpjCpfCli;
                            NFCe.dest.xNome = "NF-E EMITIDA EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL";
                        }
                    }

                    // The IE indicator is read from the customer only when
                    // HABILITAR_QRCODE_VERSAO_3_NFCE is on. Contribuinte "1" means taxpayer, "2"
                    // means exempt, and anything else means non-taxpayer. With the parameter off,
                    // every recipient is a non-taxpayer.
                    if (clsParametros.HABILITAR_QRCODE_VERSAO_3_NFCE)
                    {
                        if (dsCliente.Tables[0].Rows[0]["contribuinte"].ToString() == "1")
                        {
                            NFCe.dest.indIEDest = enumIndIEDest.inContribuinte;
                        }
                        else if (dsCliente.Tables[0].Rows[0]["contribuinte"].ToString() == "2")
                        {
                            NFCe.dest.indIEDest = enumIndIEDest.inIsento;
                        }
                        else
                        {
                            NFCe.dest.indIEDest = enumIndIEDest.inNaoContribuinte;
                        }
                    }
                    else
                    {
                        NFCe.dest.indIEDest = enumIndIEDest.inNaoContribuinte;
                    }

                    // The address is sent only for a real customer. That means not the code
                    // returned by GetClienteConsFinal, not 0, and passing ValidaEnderecoCliente.
                    if (clienteDB.GetClienteConsFinal() != rowNotaFiscal["cd_cli"].ToLong())
                    {
                        if (rowNotaFiscal["cd_cli"].ToLong() != 0)
                        {
                            if (ValidaEnderecoCliente(dsCliente))
                            {
                                NFCe.dest.enderDest.CEP = rowCliente["Cep"].ToString().LimpaNumeros().ToInt32();
                                NFCe.dest.enderDest.cMun = rowCliente["cd_municipio_ibge"].ToInt32();
                                NFCe.dest.enderDest.nro = "000";
                                // Each text field has special characters removed and is cut to the
                                // length used here, 60 characters, or 2 for the UF.
                                NFCe.dest.enderDest.xCpl = rowCliente["complemento"].ToString().RemoverCharEspecial().Left(60);
                                NFCe.dest.enderDest.xLgr = rowCliente["endereco"].ToString().RemoverCharEspecial().Left(60);
                                NFCe.dest.enderDest.xBairro = rowCliente["bairro"].ToString().RemoverCharEspecial().Left(60);
                                NFCe.dest.enderDest.xMun = rowCliente["ds_cid"].ToString().RemoverCharEspecial().Left(60);
                                NFCe.dest.enderDest.UF = rowCliente["uf"].ToString().RemoverCharEspecial().Left(2);
                                NFCe.dest.enderDest.cPais = 1058;
                                NFCe.dest.enderDest.xPais = "BRASIL";

                                // A blank or whitespace-only neighbourhood is replaced by fixed
                                // text, so that xBairro is never sent empty.
                                var bairroTrim = NFCe.dest.enderDest.xBairro.Trim();
                                if (bairroTrim == "")
                                {
                                    NFCe.dest.enderDest.xBairro = "NAO INFORMADO";
                                }

                                // The address exactly as sent is saved for this sale in
                                // PDV_VD_ENDERECO, keyed by company, branch, sale and register.
                                clsEndVenda = new PDV_VD_ENDERECO();
                                clsEndVenda.cd_emp = clsObjetos.intCdEmp;
                                clsEndVenda.cd_filial = clsObjetos.intCdFilial;
                                clsEndVenda.cd_vd = PersistenciaDB.Venda.lngCdVd;
                                clsEndVenda.cd_cx = clsObjetos.intNrCaixa;
                                clsEndVenda.cep = NFCe.dest.enderDest.CEP;
                                clsEndVenda.cd_municipio_ibge = NFCe.dest.enderDest.cMun;
                                clsEndVenda.nr_nro = 0;
                                clsEndVenda.complemento = NFCe.dest.enderDest.xCpl;
                                clsEndVenda.end_cli = NFCe.dest.enderDest.xLgr;
                                clsEndVenda.bairro = NFCe.dest.enderDest.xBairro;
                                clsEndVenda.ds_cid = NFCe.dest.enderDest.xMun;
                                clsEndVenda.uf = NFCe.dest.enderDest.UF;
                                clsEndVenda.cd_pais = NFCe.dest.enderDest.cPais;
                                clsEndVenda.ds_pais = NFCe.dest.enderDest.xPais;

                                // A failed save is only logged and does not stop the note from
                                // being built.
                                if (!_CnDB.UpdateOrInsertClass<PDV_VD_ENDERECO>(clsEndVenda, true, false, true))
                                    clsFuncoes.LogSistema("Erro ao inserir dados de endereço na PDV_VD_ENDERECO.");
                            }
                        }
                    }
                }
            }

            // Items and then payments are filled next. Either one failing makes the whole method
            // return false, with NFCe already partly filled.
            if (!PreencheItens(ref NFCe, dsNFCe)) return false;

            if (!PreenchePagamentos(ref NFCe, dsNFCe)) return false;

            if (clsParametros.INFORMAR_RESPONSAVEL_TECNICO)
            {
                PreencheResponsavelTecnico(ref NFCe);
            }

            // Additional info comes from the sale's observations, keyed by the cd_vd of the sale
            // row.
            NFCe.InfAdic.infCpl = GetObservacoesNFCe(rowNotaFiscal["cd_vd"].ToLong()).ToString();

            // The freight mode is cast straight from tipo_frete only when freight is enabled and
            // above zero. Every other sale gets no freight (nada consignado).
            if (clsParametros.UTILIZA_FRETE_NFCE && rowVenda["vlr_frete_tot"].ToDouble() > 0d)
                NFCe.Transp.modFrete = (enumModalidadeFrete)rowVenda["tipo_frete"].ToInt32();
            else
                NFCe.Transp.modFrete = enumModalidadeFrete.mfNadaConsignado;

            // For delivery or charged freight, the branch itself is declared as the carrier, using
            // the same name, document, IE and address as the emitter.
            if (NFCe.ide.indPres == enumPresencaComprador.pcEntregaDomicilio || (clsParametros.UTILIZA_FRETE_NFCE && rowVenda["vlr_frete_tot"].ToDouble() > 0d))
            {
                NFCe.Transp.Transporta.CNPJ = rowFilial["cgc"].ToString().LimpaNumeros();
                NFCe.Transp.Transporta.xNome = rowFilial["rz_filial"].ToString();
                NFCe.Transp.Transporta.IE = rowFilial["insc_est"].ToString().LimpaNumeros();
                NFCe.Transp.Transporta.xEnder = rowFilial["end_filial"].ToString();
                NFCe.Transp.Transporta.xMun = rowFilial["ds_cid"].ToString();
                NFCe.Transp.Transporta.UF = rowFilial["uf"].ToString();
            }
            else if (clsParametros.UTILIZA_FRETE_NFCE && rowVenda["nr_ped_televd"].ToInt32() > 0)
            {
                NFCe.Transp.Transporta.CNPJ = rowFilial["cgc"].ToString().LimpaNumeros();
                NFCe.Transp.Transporta.xNome = rowFilial["rz_filial"].ToString();
                NFCe.Transp.Transporta.IE = rowFilial["insc_est"].ToString().LimpaNumeros();
                NFCe.Transp.Transporta.xEnder = rowFilial["end_filial"].ToString();
                NFCe.Transp.Transporta.xMun = rowFilial["ds_cid"].ToString();
                NFCe.Transp.Transporta.UF = rowFilial["uf"].ToString();
            }

            return true;
        }

        /// <summary>
        /// Função para gerar o numero valido da nota fiscal
        /// </summary>
        /// <param name="cdFilial">Filial que emitiu a nota fiscal</param>
        /// <param name="cdNF">Numero do cupom da nota fiscal</param>
        /// <returns>Retorna o C Numero da Nota Fiscal</returns>
        public static int GeraNumeroValidoCNf(int cdFilial, int cdNF)
        {
            string strcdFilial = clsFuncoes.GetData();
            string strDiaMes = strcdFilial.FormatarData("ddMM");
            // The leading zero of the day is lost when the text is converted to int.
            int cNF = (strDiaMes + (cdFilial + cdNF)).Formatar("00000000").Left(8).ToInt32();

            while (!EhNumeroNotaValido(cNF))
            {
                // Stepping by one moves past a rejected pattern. For example, 11111111 becomes
                // 11111112, which is not on the list.
                cNF = (++cNF).Formatar("00000000").Left(8).ToInt32();
            }

            return (cNF);
        }

        /// <summary>
        /// Função para verificar se o numero da nota fiscal é valido
        /// </summary>
        /// <param name="cNF">C Numero da Nota Fiscal</param>
        /// <returns>Retorna se é valido</returns>
        private static bool EhNumeroNotaValido(int cNF)
        {
            bool ehValido = true;

            switch (cNF)
            {
                case 0:
                case 1234567:
                case 11111111:
                case 12345678:
                case 22222222:
                case 23456789:
                case 33333333:
                case 34567890:
                case 44444444:
                case 45678901:
                case 55555555:
                case 56789012:
                case 66666666:
                case 67890123:
                case 77777777:
                case 78901234:
                case 88888888:
                case 89012345:
                case 90123456:
                case 99999999:
                    ehValido = false;
                    break;
            }

            return (ehValido);
        }

        /// <summary>
        /// Método para consulta o sefaz para saber se a nota foi carregada
        /// </summary>
        /// <param name="xmlNfce">Xml da nota a ser consultada</param>
        /// <returns>Booleano informando se a consulta foi realizada</returns>
        public bool ConsultaNotaSefaz(string xmlNfce)
        {
            bool noError = false;
            try
            {
                var ZalreRo = new clsItecNFe();
                // Timeout comes from EMISSOR_EXTERNO_TIMEOUT, converted to long.
                ZalreRo.Timeout = clsParametros.EMISSOR_EXTERNO_TIMEOUT.ToLong();
                string StrRetorno = string.Empty;

                // The client must get folders, certificate and SAT data before any request, so
                // this setup always runs first.
                PreencheDadosPadraoZalreRo(ref ZalreRo);

                retEnviNFe retorno = ZalreRo.VerificaStatusNFe(xmlNfce, true, ref StrRetorno);

                noError = true;
            }
            catch (Excecao ex)
            {
                // Excecao is rethrown. Other exception types are not caught here and reach the
                // caller unchanged.
                throw ex;
            }

            return noError;
        }

        /// <summary>
        /// Asks SEFAZ for the status of the note with key chaveNota. The emission type is passed as
        /// its numeric enum value, and the response comes back as retEnviNFe. Any exception is
        /// rethrown to the caller.
        /// </summary>
        public retEnviNFe ConsultaCupomFiscalSefaz(string chaveNota, int uf, int tipoAmbiente, enumTipoEmissao tipoEmissao)
        {
            try
            {
                var ZalreRo = new clsItecNFe();
                ZalreRo.Timeout = clsParametros.EMISSOR_EXTERNO_TIMEOUT.ToLong();
                string StrRetorno = string.Empty;

                PreencheDadosPadraoZalreRo(ref ZalreRo);

                return ZalreRo.ConsultaStatusNotaCupomFiscal(chaveNota, uf, tipoAmbiente, tipoEmissao.GetHashCode());
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Método para carregar dados para se comunicar com a sefaz
        /// </summary>
        /// <param name="ZalreRo">Objeto que contem os dados para ser enviado para o sefaz</param>
        /// <returns>Booleano informando se preencheu os dados corretamente</returns>
        private bool PreencheDadosPadraoZalreRo(ref clsItecNFe ZalreRo)
        {
            bool noError = false;
            try
            {
                string strPath = Path.Combine(Environment.CurrentDirectory, "NFCe");
                string strPathXml = Path.Combine(strPath, "xml");

                // caso a pasta destino nao exista, cria
                if (!Directory.Exists(strPath))
                    Directory.CreateDirectory(strPath);

                if (!Directory.Exists(strPathXml))
                    Directory.CreateDirectory(strPathXml);

                PDV_CX_NFCE clsNFCe = new PDV_CX_NFCE();

                // Certificate data is reloaded only when one of the three cached fields is
                // missing. Once all are set, later calls reuse them without touching the database.
                if (ArqCertificado == null || string.IsNullOrEmpty(senhaCertificado) || string.IsNullOrEmpty(serialCertificado))
                {
                    if (!PreencheDadosCertificado(clsNFCe, ref ArqCertificado, ref senhaCertificado, 1))
                    {
                        clsNFCe.cd_emp = clsObjetos.intCdEmp;
                        clsNFCe.cd_filial = clsObjetos.intCdFilial;
                        clsNFCe.cd_cx = clsObjetos.intNrCaixa;

                        // When PreencheDadosCertificado fails, the register's PDV_CX_NFCE row is
                        // read by company, branch and register. Only its certificate serial is
                        // kept from it.
                        if (!_CnDB.getReg<PDV_CX_NFCE>(ref clsNFCe, 1, ""))
                        {
                            clsFuncoes.Critica("Os dados de configuração da NFCe não foram encontrados (PDV_CX_NFCE).");
                            return false;
                        }

                        serialCertificado = clsNFCe.serial_cert;
                    }
                }

                ZalreRo.FolderNFe = strPath;
                ZalreRo.FolderDestinoXml = strPathXml;
                // IndSincrono is always set to 1 here.
                ZalreRo.IndSincrono = 1;
                ZalreRo.SerialCertificado = serialCertificado;
                ZalreRo.ArquivoCertificado = ArqCertificado;
                ZalreRo.certpass = senhaCertificado;

                ZalreRo.SATCNPJSoftwareHouse = clsObjetos.CNPJSoftwareHouse;
                // The SAT values are read from clsNFCe. This method fills that object only through
                // the loads above, so when the cached certificate data is complete it is the new,
                // untouched instance.
                ZalreRo.SATCodigoAtivacao = clsNFCe.ativacao_sat;
                ZalreRo.SATCodigoCaixa = clsObjetos.intNrCaixa;
                ZalreRo.SATFabricante = clsNFCe.fabricante_sat;
                ZalreRo.SATIndRatISSQN = true;
                ZalreRo.SATSignAC = clsNFCe.sign_sat;

                noError = true;
            }
            catch (Excecao ex)
            {
                throw ex;
            }
            return noError;
        }
    }
}
