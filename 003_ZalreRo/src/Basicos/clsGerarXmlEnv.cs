using System;
using System.Globalization;
using System.IO;
using System.Xml;
using ZalreRo.ClassesNFe;
using ZalreRo.Objetos;

namespace ZalreRo.Basicos
{
    /// <summary>
    /// Writes the XML files sent to SEFAZ (NF-e 4.00, event, inutilização, queries) into the
    /// day's NFe folder (clsObjetos.FolderXml).
    /// </summary>
    public class clsGerarXmlEnv
    {
        private static readonly CultureInfo ci = CultureInfo.InvariantCulture;
        /// <summary>
        /// Shared by every Gerar method and by Tag, so one instance must build one document at a
        /// time; each Gerar call replaces it.
        /// </summary>
        private XmlDocument doc;

        /// <summary>
        /// FileName and XMLString describe the last document saved by this instance.
        /// </summary>
        public string FileName { get; set; }

        public string XMLString { get; set; }

        public void GerarXmlNFe(NFe NFe, bool Contingencia = false, bool EmissorMFE = false)
        {
            // Must run before GerarChave, because tpEmis is one digit of the access key. The
            // caller's NFe is changed.
            if (Contingencia)
            {
                NFe.ide.tpEmis = enumTipoEmissao.Offline;
            }
            string strChave = GerarChave(NFe);
            // The key is written back into the caller's NFe; the Id is "NFe" plus the 44 digits.
            NFe.infNFe.ID = "NFe" + strChave;
            NFe.protNFe.chNFe = strChave;

            doc = new XmlDocument();
            // Elements are appended in call order, so the order of these calls is the element
            // order in the file; keep it matching the NF-e layout.
            XmlElement xNFe = Tag(doc, "NFe");
            XmlElement inf = Tag(xNFe, "infNFe");
            // Two decimals with invariant culture: 4 gives "4.00".
            inf.SetAttribute("versao", NFe.infNFe.Versao.ToString("0.00", ci));
            inf.SetAttribute("Id", NFe.infNFe.ID);

            XmlElement ide = Tag(inf, "ide");
            Tag(ide, "cUF", NFe.ide.cUF);
            Tag(ide, "cNF", NFe.ide.cNF.ToString("00000000"));
            Tag(ide, "natOp", string.IsNullOrEmpty(NFe.ide.natOp) ? "VENDA" : NFe.ide.natOp);
            Tag(ide, "mod", (int)NFe.ide.mod);
            Tag(ide, "serie", NFe.ide.serie);
            Tag(ide, "nNF", NFe.ide.nNF);
            Tag(ide, "dhEmi", NFe.ide.dhEmi);
            Tag(ide, "tpNF", (int)NFe.ide.tpNF);
            Tag(ide, "idDest", (int)NFe.ide.idDest);
            Tag(ide, "cMunFG", NFe.ide.cMunFG);
            Tag(ide, "tpImp", (int)NFe.ide.tpImp);
            Tag(ide, "tpEmis", (int)NFe.ide.tpEmis);
            // Index 43 is the 44th character, the check digit computed by GerarChave.
            Tag(ide, "cDV", strChave.Substring(43));
            Tag(ide, "tpAmb", (int)NFe.ide.tpAmb);
            Tag(ide, "finNFe", (int)NFe.ide.finNFe);
            Tag(ide, "indFinal", (int)NFe.ide.indFinal);
            Tag(ide, "indPres", (int)NFe.ide.indPres);
            // indIntermed is written only when presence is neither pcPresencial nor pcNenhum.
            if (NFe.ide.indPres != enumPresencaComprador.pcPresencial && NFe.ide.indPres != enumPresencaComprador.pcNenhum)
            {
                Tag(ide, "indIntermed", (int)NFe.ide.indIntermed);
            }
            Tag(ide, "procEmi", (int)NFe.ide.procEmi);
            Tag(ide, "verProc", NFe.ide.verProc);
            // Contingency date and justification belong only to non-normal emission and are
            // skipped when blank.
            if (NFe.ide.tpEmis != enumTipoEmissao.Normal)
            {
                Opc(ide, "dhCont", NFe.ide.dhCont);
                Opc(ide, "xJust", NFe.ide.xJust);
            }

            XmlElement emit = Tag(inf, "emit");
            // CNPJ wins when both are filled; otherwise CPF is written even if empty.
            if (!string.IsNullOrEmpty(NFe.emit.CNPJ)) Tag(emit, "CNPJ", NFe.emit.CNPJ); else Tag(emit, "CPF", NFe.emit.CPF);
            Tag(emit, "xNome", NFe.emit.xNome);
            Opc(emit, "xFant", NFe.emit.xFant);
            XmlElement ender = Tag(emit, "enderEmit");
            Endereco(ender, NFe.emit.enderEmit.xLgr, NFe.emit.enderEmit.nro, NFe.emit.enderEmit.xCpl, NFe.emit.enderEmit.xBairro, NFe.emit.enderEmit.cMun,
                NFe.emit.enderEmit.xMun, NFe.emit.enderEmit.UF, NFe.emit.enderEmit.CEP, NFe.emit.enderEmit.cPais, NFe.emit.enderEmit.xPais);
            Opc(ender, "fone", NFe.emit.enderEmit.fone);
            Tag(emit, "IE", NFe.emit.IE);
            Opc(emit, "IEST", NFe.emit.IEST);
            Opc(emit, "IM", NFe.emit.IM);
            Tag(emit, "CRT", (int)NFe.emit.CRT);

            // With no CNPJ and no CPF the whole dest group is left out.
            if (!string.IsNullOrEmpty(NFe.dest.CNPJ) || !string.IsNullOrEmpty(NFe.dest.CPF))
            {
                XmlElement dest = Tag(inf, "dest");
                if (!string.IsNullOrEmpty(NFe.dest.CNPJ)) Tag(dest, "CNPJ", NFe.dest.CNPJ); else Tag(dest, "CPF", NFe.dest.CPF);
                Opc(dest, "xNome", NFe.dest.xNome);
                // The address group depends only on xLgr being filled.
                if (!string.IsNullOrEmpty(NFe.dest.enderDest.xLgr))
                {
                    Endereco(Tag(dest, "enderDest"), NFe.dest.enderDest.xLgr, NFe.dest.enderDest.nro, NFe.dest.enderDest.xCpl, NFe.dest.enderDest.xBairro, NFe.dest.enderDest.cMun,
                        NFe.dest.enderDest.xMun, NFe.dest.enderDest.UF, NFe.dest.enderDest.CEP, NFe.dest.enderDest.cPais, NFe.dest.enderDest.xPais);
                }
                Tag(dest, "indIEDest", (int)NFe.dest.indIEDest);
            }

            foreach (Det item in NFe.det)
            {
                Item(inf, item, NFe.HabilitaIBS_CBS);
            }
            Totais(inf, NFe);

            XmlElement transp = Tag(inf, "transp");
            Tag(transp, "modFrete", (int)NFe.Transp.modFrete);
            // The carrier is written only with a freight mode other than mfSemFrete and a carrier
            // CNPJ.
            if (NFe.Transp.modFrete != enumModalidadeFrete.mfSemFrete && !string.IsNullOrEmpty(NFe.Transp.Transporta.CNPJ))
            {
                XmlElement transporta = Tag(transp, "transporta");
                Tag(transporta, "CNPJ", NFe.Transp.Transporta.CNPJ);
                Opc(transporta, "xNome", NFe.Transp.Transporta.xNome);
                Opc(transporta, "IE", NFe.Transp.Transporta.IE);
                Opc(transporta, "xEnder", NFe.Transp.Transporta.xEnder);
                Opc(transporta, "xMun", NFe.Transp.Transporta.xMun);
                Opc(transporta, "UF", NFe.Transp.Transporta.UF);
            }

            XmlElement pag = Tag(inf, "pag");
            // Change is summed over all payments and written once, after the last detPag, only
            // when positive: 1.50 and 0.25 give "1.75".
            double vTroco = 0;
            foreach (pag p in NFe.pag)
            {
                XmlElement detPag = Tag(pag, "detPag");
                Tag(detPag, "indPag", (int)p.indPag);
                // Two digits: 3 becomes "03".
                Tag(detPag, "tPag", ((int)p.tPag).ToString("00"));
                Opc(detPag, "xPag", p.xPag);
                Tag(detPag, "vPag", D2(p.vPag));
                if (p.dPag.HasValue) Tag(detPag, "dPag", p.dPag.Value.ToString("yyyy-MM-dd"));
                // pixqrlinx counts as a card only when CardPix is set, and the card group also
                // needs tpIntegra above zero.
                bool ehCartao = p.tPag == enumFormaPagamento.CartaoCredito || p.tPag == enumFormaPagamento.CartaoDebito
                    || (p.CardPix && p.tPag == enumFormaPagamento.pixqrlinx);
                if (ehCartao && p.tpIntegra > 0)
                {
                    XmlElement card = Tag(detPag, "card");
                    Tag(card, "tpIntegra", p.tpIntegra);
                    Opc(card, "CNPJ", p.CNPJ);
                    // A zero brand is omitted instead of being written as "00".
                    if (p.tBand != 0) Tag(card, "tBand", ((int)p.tBand).ToString("00"));
                    Opc(card, "cAut", p.cAut);
                    Opc(card, "CNPJReceb", p.CNPJReceb);
                    Opc(card, "idTermPag", p.idTermPag);
                }
                vTroco += p.vTroco;
            }
            if (vTroco > 0) Tag(pag, "vTroco", D2(vTroco));

            if (!string.IsNullOrEmpty(NFe.InfAdic.infCpl))
            {
                Tag(Tag(inf, "infAdic"), "infCpl", NFe.InfAdic.infCpl);
            }
            if (!string.IsNullOrEmpty(NFe.infRespTec.CNPJ))
            {
                XmlElement resp = Tag(inf, "infRespTec");
                Tag(resp, "CNPJ", NFe.infRespTec.CNPJ);
                Tag(resp, "xContato", NFe.infRespTec.xContato);
                Tag(resp, "email", NFe.infRespTec.email);
                Tag(resp, "fone", NFe.infRespTec.fone);
                // idCSRT and hashCSRT are written together or not at all.
                if (!string.IsNullOrEmpty(NFe.infRespTec.hashCSRT))
                {
                    Tag(resp, "idCSRT", NFe.infRespTec.idCSRT);
                    Tag(resp, "hashCSRT", NFe.infRespTec.hashCSRT);
                }
            }
            Salvar(NFe.infNFe.ID + "-nfce.xml");
        }

        public void GerarXMLEvento(DadosenvEvento DadosEvento)
        {
            doc = new XmlDocument();
            XmlElement env = Tag(doc, "envEvento");
            env.SetAttribute("versao", DadosEvento.versao);
            Tag(env, "idLote", DadosEvento.idLote);
            // The file is named after the last event's key; with no events, idLote is used.
            Evento oEvento = null;
            foreach (Evento item in DadosEvento.eventos)
            {
                oEvento = item;
                XmlElement evento = Tag(env, "evento");
                evento.SetAttribute("versao", item.versao);
                XmlElement inf = Tag(evento, "infEvento");
                inf.SetAttribute("Id", item.Id);
                Tag(inf, "cOrgao", item.cOrgao);
                Tag(inf, "tpAmb", (int)item.tpAmb);
                Tag(inf, "CNPJ", item.CNPJ);
                Tag(inf, "chNFe", item.chNFe);
                Tag(inf, "dhEvento", item.dhEvento);
                Tag(inf, "tpEvento", (int)item.tpEvento);
                Tag(inf, "nSeqEvento", item.nSeqEvento);
                Tag(inf, "verEvento", item.verEvento);
                XmlElement det = Tag(inf, "detEvento");
                det.SetAttribute("versao", item.verEvento);
                Tag(det, "descEvento", item.descEvento);
                Tag(det, "nProt", item.nProt);
                Tag(det, "xJust", item.xJust);
            }
            Salvar((oEvento != null ? oEvento.chNFe : DadosEvento.idLote) + "-ped-eve.xml");
        }

        public void GerarXMLInutilizacaoNFe(pedInut DadosPedInut)
        {
            // Stored on the request before the XML is built, so the caller can read it afterwards.
            DadosPedInut.chave = GerarChaveLInutilizacaoPainel(DadosPedInut);
            doc = new XmlDocument();
            XmlElement inut = Tag(doc, "inutNFe");
            inut.SetAttribute("versao", DadosPedInut.versao);
            XmlElement inf = Tag(inut, "infInut");
            inf.SetAttribute("Id", "ID" + DadosPedInut.chave);
            Tag(inf, "tpAmb", (int)DadosPedInut.tpAmb);
            Tag(inf, "xServ", "INUTILIZAR");
            Tag(inf, "cUF", DadosPedInut.cUF);
            Tag(inf, "ano", DadosPedInut.ano);
            Tag(inf, "CNPJ", DadosPedInut.CNPJ);
            Tag(inf, "mod", (int)DadosPedInut.mod);
            Tag(inf, "serie", DadosPedInut.serie);
            Tag(inf, "nNFIni", DadosPedInut.nNFIni);
            Tag(inf, "nNFFin", DadosPedInut.nNFFin);
            Tag(inf, "xJust", DadosPedInut.xJust);
            Salvar(DadosPedInut.chave + "-ped-inu.xml");
        }

        /// <summary>
        /// The 41 digits of the inutilização Id: UF, year, CNPJ, model, series and range.
        /// </summary>
        public string GerarChaveLInutilizacaoPainel(pedInut DadosPedInut)
        {
            // The length is 39 digits plus those of ano; a two-digit year gives 41. Series 1 gives
            // "001" and number 10 gives "000000010".
            return DadosPedInut.cUF.ToString("00") + DadosPedInut.ano + clsFuncoes.LimpaNumeros(DadosPedInut.CNPJ).PadLeft(14, '0')
                + ((int)DadosPedInut.mod).ToString("00") + DadosPedInut.serie.ToString("000")
                + DadosPedInut.nNFIni.ToString("000000000") + DadosPedInut.nNFFin.ToString("000000000");
        }

        public void GerarXMLConsultaNFe(consNFe DadosConsNFe)
        {
            doc = new XmlDocument();
            XmlElement cons = Tag(doc, "consSitNFe");
            cons.SetAttribute("versao", DadosConsNFe.versao);
            Tag(cons, "tpAmb", (int)DadosConsNFe.tpAmb);
            Tag(cons, "xServ", DadosConsNFe.xServ);
            Tag(cons, "chNFe", DadosConsNFe.chNFe);
            Salvar(DadosConsNFe.chNFe + "-ped-sit.xml");
        }

        public void GerarXMLStatusServicoNFe(consStatServ DadosStatServ)
        {
            doc = new XmlDocument();
            XmlElement cons = Tag(doc, "consStatServ");
            cons.SetAttribute("versao", DadosStatServ.versao);
            Tag(cons, "tpAmb", DadosStatServ.tpAmb);
            Tag(cons, "cUF", DadosStatServ.cUF);
            Tag(cons, "xServ", "STATUS");
            // Named to the second, so two requests in the same second share a file and the later
            // one overwrites it.
            Salvar(DateTime.Now.ToString("yyyyMMddHHmmss") + "-ped-sta.xml");
        }

        /// <summary>
        /// Access key: UF, year and month of emission, CNPJ, model, series, number, emission
        /// type, cNF and the mod-11 check digit.
        /// </summary>
        public static string GerarChave(NFe NFe)
        {
            // Invariant parse of dhEmi. DateTime keeps the clock time of the stated offset, so
            // year and month are those of that offset. Unparseable text throws FormatException.
            DateTime dhEmi = DateTimeOffset.Parse(NFe.ide.dhEmi, ci).DateTime;
            // A CPF is also padded to 14 digits with leading zeros.
            string strDoc = clsFuncoes.LimpaNumeros(string.IsNullOrEmpty(NFe.emit.CNPJ) ? NFe.emit.CPF : NFe.emit.CNPJ).PadLeft(14, '0');
            // 2+4+14+2+3+9+1+8 gives 43 digits before the check digit.
            string strChave = NFe.ide.cUF.ToString("00") + dhEmi.ToString("yyMM") + strDoc + ((int)NFe.ide.mod).ToString("00")
                + NFe.ide.serie.ToString("000") + NFe.ide.nNF.ToString("000000000") + ((int)NFe.ide.tpEmis).ToString()
                + NFe.ide.cNF.ToString("00000000");
            // Mod 11 uses weights 2 to 9 from the rightmost digit, restarting at 2 after 9. A
            // remainder of 0 or 1 gives 0; a sum of 105 gives remainder 6 and digit 5.
            int soma = 0;
            int peso = 2;
            for (int i = strChave.Length - 1; i >= 0; i--)
            {
                soma += (strChave[i] - '0') * peso;
                peso = peso == 9 ? 2 : peso + 1;
            }
            int resto = soma % 11;
            return strChave + (resto < 2 ? 0 : 11 - resto);
        }

        private void Item(XmlElement inf, Det item, bool habilitaIBSCBS)
        {
            XmlElement det = Tag(inf, "det");
            det.SetAttribute("nItem", item.Prod.nItem.ToString());
            Prod p = item.Prod;
            XmlElement prod = Tag(det, "prod");
            Tag(prod, "cProd", p.cProd);
            // An empty barcode is sent as "SEM GTIN"; the tributary fields below fall back to the
            // commercial ones.
            Tag(prod, "cEAN", string.IsNullOrEmpty(p.cEAN) ? "SEM GTIN" : p.cEAN);
            Tag(prod, "xProd", p.xProd);
            Tag(prod, "NCM", p.NCM);
            if (p.CEST > 0) Tag(prod, "CEST", p.CEST.ToString("0000000"));
            Opc(prod, "cBenef", p.cBenef);
            Opc(prod, "EXTIPI", p.EXTIPI);
            Tag(prod, "CFOP", p.CFOP);
            Tag(prod, "uCom", p.uCom);
            Tag(prod, "qCom", p.qCom.ToString("0.0000", ci));
            // At least two and at most ten decimals: 1.5 gives "1.50" and 0.123456 gives
            // "0.123456".
            Tag(prod, "vUnCom", p.vUnCom.ToString("0.00########", ci));
            Tag(prod, "vProd", D2(p.vProd));
            Tag(prod, "cEANTrib", string.IsNullOrEmpty(p.cEANTrib) ? (string.IsNullOrEmpty(p.cEAN) ? "SEM GTIN" : p.cEAN) : p.cEANTrib);
            Tag(prod, "uTrib", string.IsNullOrEmpty(p.uTrib) ? p.uCom : p.uTrib);
            Tag(prod, "qTrib", (p.qTrib > 0 ? p.qTrib : p.qCom).ToString("0.0000", ci));
            Tag(prod, "vUnTrib", (p.vUnTrib > 0 ? p.vUnTrib : p.vUnCom).ToString("0.00########", ci));
            if (p.vFrete > 0) Tag(prod, "vFrete", D2(p.vFrete));
            if (p.vSeg > 0) Tag(prod, "vSeg", D2(p.vSeg));
            if (p.vDesc > 0) Tag(prod, "vDesc", D2(p.vDesc));
            if (p.vOutro > 0) Tag(prod, "vOutro", D2(p.vOutro));
            Tag(prod, "indTot", (int)p.indTot);
            foreach (Rastro r in p.rastro)
            {
                XmlElement rastro = Tag(prod, "rastro");
                Tag(rastro, "nLote", r.nLote);
                Tag(rastro, "qLote", r.qLote.ToString("0.000", ci));
                Tag(rastro, "dFab", r.dFab.ToString("yyyy-MM-dd"));
                Tag(rastro, "dVal", r.dVal.ToString("yyyy-MM-dd"));
            }

            imposto imp = item.Imposto;
            XmlElement xImposto = Tag(det, "imposto");
            // An item carries either ISSQN or ICMS, never both; ISSQN wins when it has a base or a
            // service code.
            if (imp.ISSQN.vBC > 0 || !string.IsNullOrEmpty(imp.ISSQN.cListServ))
            {
                XmlElement iss = Tag(xImposto, "ISSQN");
                Tag(iss, "vBC", D2(imp.ISSQN.vBC));
                Tag(iss, "vAliq", D2(imp.ISSQN.vAliq));
                Tag(iss, "vISSQN", D2(imp.ISSQN.vISSQN));
                Tag(iss, "cMunFG", imp.ISSQN.cMunFG);
                Tag(iss, "cListServ", imp.ISSQN.cListServ);
                Tag(iss, "indISS", (int)imp.ISSQN.indISS);
                // The boolean maps to 1 for yes and 2 for no.
                Tag(iss, "indIncentivo", imp.ISSQN.indIncentivo ? 1 : 2);
            }
            else
            {
                Icms(Tag(xImposto, "ICMS"), imp.ICMS);
            }
            PisCofins(Tag(xImposto, "PIS"), "PIS", imp.PIS.CST, imp.PIS.vBC, imp.PIS.pPIS, imp.PIS.vPIS);
            PisCofins(Tag(xImposto, "COFINS"), "COFINS", imp.COFINS.CST, imp.COFINS.vBC, imp.COFINS.pCOFINS, imp.COFINS.vCOFINS);
            // The IBS/CBS group needs the NFe-level switch and a CST on the item.
            if (habilitaIBSCBS && !string.IsNullOrEmpty(imp.IBSCBS.CST))
            {
                XmlElement ibscbs = Tag(xImposto, "IBSCBS");
                Tag(ibscbs, "CST", imp.IBSCBS.CST);
                Tag(ibscbs, "cClassTrib", imp.IBSCBS.CClassTrib);
                GIBSCBS g = imp.IBSCBS.GIBSCBS;
                XmlElement gIBSCBS = Tag(ibscbs, "gIBSCBS");
                Tag(gIBSCBS, "vBC", D2(g.VBC));
                Aliquota(Tag(gIBSCBS, "gIBSUF"), "pIBSUF", g.GIBSUF.PIBSUF, g.GIBSUF.GIBSUFGDIF.GIBSUFGDIFPDIF, g.GIBSUF.GIBSUFGDIF.GIBSUFGDIFVDIF,
                    g.GIBSUF.GIBSUFGRED.PIBSUFREDALIQ, g.GIBSUF.GIBSUFGRED.PIBSUFALIQEFET, "vIBSUF", g.GIBSUF.VIBSUF);
                Aliquota(Tag(gIBSCBS, "gIBSMun"), "pIBSMun", g.GIBSMun.PIBSMun, g.GIBSMun.GIBSMUNGDIF.GIBSMUNGDIFPDIF, g.GIBSMun.GIBSMUNGDIF.GIBSMUNGDIFVDIF,
                    g.GIBSMun.GIBSMUNGRED.PIBSMUNREDALIQ, g.GIBSMun.GIBSMUNGRED.PIBSMUNALIQEFET, "vIBSMun", g.GIBSMun.VIBSMun);
                Tag(gIBSCBS, "vIBS", D2(g.VIBS));
                Aliquota(Tag(gIBSCBS, "gCBS"), "pCBS", g.GCBS.PCBS, g.GCBS.GCBSGDIF.GCBSGDIFPDIF, g.GCBS.GCBSGDIF.GCBSGDIFVDIF,
                    g.GCBS.GCBSGRED.PCBSREDALIQ, g.GCBS.GCBSGRED.PCBSALIQEFET, "vCBS", g.GCBS.VCBS);
            }
        }

        private void Icms(XmlElement icms, ICMS i)
        {
            string orig = ((int)i.orig).ToString();
            // A positive CSOSN selects the Simples Nacional groups and CST is ignored; the early
            // return also skips the desoneração fields.
            if (i.CSOSN > 0)
            {
                // 102, 103, 300 and 400 share ICMSSN102; 500 has its own group; every other CSOSN
                // goes to ICMSSN900.
                string grupo = i.CSOSN == 102 || i.CSOSN == 103 || i.CSOSN == 300 || i.CSOSN == 400 ? "ICMSSN102"
                    : i.CSOSN == 500 ? "ICMSSN500" : "ICMSSN900";
                XmlElement sn = Tag(icms, grupo);
                Tag(sn, "orig", orig);
                Tag(sn, "CSOSN", i.CSOSN);
                if (grupo == "ICMSSN500")
                {
                    Retido(sn, i);
                }
                else if (grupo == "ICMSSN900")
                {
                    Proprio(sn, i);
                }
                return;
            }
            // Padded to two digits, so "0" becomes "00", and null also becomes "00", giving
            // ICMS00.
            string cst = (i.CST ?? "").PadLeft(2, '0');
            // 40, 41 and 50 share ICMS40; any CST not listed goes to ICMS90.
            string nome = cst == "00" || cst == "20" || cst == "60" ? "ICMS" + cst : cst == "40" || cst == "41" || cst == "50" ? "ICMS40" : "ICMS90";
            XmlElement g = Tag(icms, nome);
            Tag(g, "orig", orig);
            Tag(g, "CST", cst);
            if (nome == "ICMS00" || nome == "ICMS90")
            {
                Proprio(g, i);
            }
            else if (nome == "ICMS20")
            {
                Tag(g, "modBC", (int)i.modBC);
                Tag(g, "pRedBC", D4(i.pRedBC));
                Tag(g, "vBC", D2(i.vBC));
                Tag(g, "pICMS", D4(i.pICMS));
                Tag(g, "vICMS", D2(i.vICMS));
            }
            else if (nome == "ICMS60")
            {
                Retido(g, i);
            }
            // Desoneração fields are written only for ICMS20, ICMS40 and ICMS90, and only with a
            // positive value.
            if (i.vICMSDeson > 0 && (nome == "ICMS20" || nome == "ICMS40" || nome == "ICMS90"))
            {
                Tag(g, "vICMSDeson", D2(i.vICMSDeson));
                Tag(g, "motDesICMS", i.motDesICMS);
                Tag(g, "indDeduzDeson", i.indDeduzDeson);
            }
        }

        private void Proprio(XmlElement g, ICMS i)
        {
            Tag(g, "modBC", (int)i.modBC);
            Tag(g, "vBC", D2(i.vBC));
            Tag(g, "pICMS", D4(i.pICMS));
            Tag(g, "vICMS", D2(i.vICMS));
            if (i.pFCP > 0)
            {
                Tag(g, "pFCP", D4(i.pFCP));
                Tag(g, "vFCP", D2(i.vFCP));
            }
        }

        private void Retido(XmlElement g, ICMS i)
        {
            // Each block is written only when its base is positive; with both zero, the group
            // holds just orig and CSOSN or CST.
            if (i.vBCSTRet > 0)
            {
                Tag(g, "vBCSTRet", D2(i.vBCSTRet));
                Tag(g, "pST", D4(i.pST));
                Tag(g, "vICMSSubstituto", D2(i.vICMSSubstituto));
                Tag(g, "vICMSSTRet", D2(i.vICMSSTRet));
            }
            if (i.vBCEfet > 0)
            {
                Tag(g, "pRedBCEfet", D4(i.pRedBCEfet));
                Tag(g, "vBCEfet", D2(i.vBCEfet));
                Tag(g, "pICMSEfet", D4(i.pICMSEfet));
                Tag(g, "vICMSEfet", D2(i.vICMSEfet));
            }
        }

        private void PisCofins(XmlElement pai, string strTributo, string strCST, double vBC, double pAliq, double vTributo)
        {
            string cst = (strCST ?? "").PadLeft(2, '0');
            // Ordinal comparison of two-digit strings orders them like numbers. 01 and 02 map to
            // Aliq, 04 to 09 map to NT, and anything else, 03 and 49 included, maps to Outr. NT
            // carries only the CST.
            string grupo = cst == "01" || cst == "02" ? "Aliq" : string.CompareOrdinal(cst, "04") >= 0 && string.CompareOrdinal(cst, "09") <= 0 ? "NT" : "Outr";
            XmlElement g = Tag(pai, strTributo + grupo);
            Tag(g, "CST", cst);
            if (grupo != "NT")
            {
                Tag(g, "vBC", D2(vBC));
                Tag(g, "p" + strTributo, D4(pAliq));
                Tag(g, "v" + strTributo, D2(vTributo));
            }
        }

        private void Aliquota(XmlElement g, string strTagAliq, double pAliq, double pDif, double vDif, double pRedAliq, double pAliqEfet, string strTagValor, double vTributo)
        {
            Tag(g, strTagAliq, D4(pAliq));
            // gDif and gRed are written only when their percentage is positive.
            if (pDif > 0)
            {
                XmlElement dif = Tag(g, "gDif");
                Tag(dif, "pDif", D4(pDif));
                Tag(dif, "vDif", D2(vDif));
            }
            if (pRedAliq > 0)
            {
                XmlElement red = Tag(g, "gRed");
                Tag(red, "pRedAliq", D4(pRedAliq));
                Tag(red, "pAliqEfet", D4(pAliqEfet));
            }
            Tag(g, strTagValor, D2(vTributo));
        }

        private void Totais(XmlElement inf, NFe NFe)
        {
            XmlElement total = Tag(inf, "total");
            ICMSTot t = NFe.Total.ICMSTot;
            XmlElement icmsTot = Tag(total, "ICMSTot");
            // All nineteen totals are always written, zeros included, in this fixed order.
            foreach (var v in new[] { Tuple.Create("vBC", t.vBC), Tuple.Create("vICMS", t.vICMS), Tuple.Create("vICMSDeson", t.vICMSDeson),
                Tuple.Create("vFCP", t.vFCP), Tuple.Create("vBCST", t.vBCST), Tuple.Create("vST", t.vST), Tuple.Create("vFCPST", t.vFCPST),
                Tuple.Create("vFCPSTRet", t.vFCPSTRet), Tuple.Create("vProd", t.vProd), Tuple.Create("vFrete", t.vFrete), Tuple.Create("vSeg", t.vSeg),
                Tuple.Create("vDesc", t.vDesc), Tuple.Create("vII", t.vII), Tuple.Create("vIPI", t.vIPI), Tuple.Create("vIPIDevol", t.vIPIDevol),
                Tuple.Create("vPIS", t.vPIS), Tuple.Create("vCOFINS", t.vCOFINS), Tuple.Create("vOutro", t.vOutro), Tuple.Create("vNF", t.vNF) })
            {
                Tag(icmsTot, v.Item1, D2(v.Item2));
            }
            if (t.vTotTrib > 0) Tag(icmsTot, "vTotTrib", D2(t.vTotTrib));
            ISSQNtot s = NFe.Total.ISSQNtot;
            if (s.vServ > 0)
            {
                XmlElement issTot = Tag(total, "ISSQNtot");
                Tag(issTot, "vServ", D2(s.vServ));
                Tag(issTot, "vBC", D2(s.vBC));
                Tag(issTot, "vISS", D2(s.vISS));
                Tag(issTot, "vPIS", D2(s.vPIS));
                Tag(issTot, "vCOFINS", D2(s.vCOFINS));
                Tag(issTot, "dCompet", s.dCompet.ToString("yyyy-MM-dd"));
                Tag(issTot, "cRegTrib", (int)s.cRegTrib);
            }
            if (NFe.HabilitaIBS_CBS)
            {
                IBSCBSTot ib = NFe.Total.IBSCBSTot;
                XmlElement ibTot = Tag(total, "IBSCBSTot");
                Tag(ibTot, "vBCIBSCBS", D2(ib.VBCIBSCBS));
                XmlElement gIBS = Tag(ibTot, "gIBS");
                XmlElement uf = Tag(gIBS, "gIBSUF");
                Tag(uf, "vDif", D2(ib.GIBS.GIBSUF.VDif));
                Tag(uf, "vDevTrib", D2(ib.GIBS.GIBSUF.VDevTrib));
                Tag(uf, "vIBSUF", D2(ib.GIBS.GIBSUF.VIBSUF));
                XmlElement mun = Tag(gIBS, "gIBSMun");
                Tag(mun, "vDif", D2(ib.GIBS.GIBSMun.VDif));
                Tag(mun, "vDevTrib", D2(ib.GIBS.GIBSMun.VDevTrib));
                Tag(mun, "vIBSMun", D2(ib.GIBS.GIBSMun.VIBSMun));
                Tag(gIBS, "vIBS", D2(ib.GIBS.VIBS));
                Tag(gIBS, "vCredPres", D2(ib.GIBS.VCredPres));
                Tag(gIBS, "vCredPresCondSus", D2(ib.GIBS.VCredPresCondSus));
                XmlElement gCBS = Tag(ibTot, "gCBS");
                Tag(gCBS, "vDif", D2(ib.GCBS.VDif));
                Tag(gCBS, "vDevTrib", D2(ib.GCBS.VDevTrib));
                Tag(gCBS, "vCBS", D2(ib.GCBS.VCBS));
                Tag(gCBS, "vCredPres", D2(ib.GCBS.VCredPres));
                Tag(gCBS, "vCredPresCondSus", D2(ib.GCBS.VCredPresCondSus));
                // vNFTot is written only with IBS/CBS enabled and a positive value.
                if (NFe.Total.VNFTot > 0) Tag(total, "vNFTot", D2(NFe.Total.VNFTot));
            }
        }

        private void Endereco(XmlElement ender, string xLgr, string nro, string xCpl, string xBairro, int cMun, string xMun, string UF, int CEP, int cPais, string xPais)
        {
            Tag(ender, "xLgr", xLgr);
            Tag(ender, "nro", nro);
            Opc(ender, "xCpl", xCpl);
            Tag(ender, "xBairro", xBairro);
            Tag(ender, "cMun", cMun);
            Tag(ender, "xMun", xMun);
            Tag(ender, "UF", UF);
            // A zero CEP and a zero cPais are left out; CEP keeps leading zeros up to 8 digits.
            if (CEP > 0) Tag(ender, "CEP", CEP.ToString("00000000"));
            if (cPais > 0) Tag(ender, "cPais", cPais);
            Opc(ender, "xPais", xPais);
        }

        private void Salvar(string strNomeArquivo)
        {
            string strPasta = Path.Combine(clsObjetos.FolderXml, "NFe");
            Directory.CreateDirectory(strPasta);
            FileName = Path.Combine(strPasta, strNomeArquivo);
            // Each Gerar method starts a new document, so one declaration is added per file.
            doc.InsertBefore(doc.CreateXmlDeclaration("1.0", "UTF-8", null), doc.DocumentElement);
            // Stops Save from adding indentation, so the file carries no whitespace beyond the
            // element text.
            doc.PreserveWhitespace = true;
            doc.Save(FileName);
            // XMLString includes the XML declaration.
            XMLString = doc.OuterXml;
        }

        private XmlElement Tag(XmlNode pai, string strNome, object valor = null)
        {
            XmlElement el = doc.CreateElement(strNome, clsConstants.consNameSpaceNFe);
            if (valor != null)
            {
                // Values are converted with invariant culture, so decimals use a dot, and then
                // trimmed; a null value leaves an empty element.
                el.InnerText = Convert.ToString(valor, ci).Trim();
            }
            pai.AppendChild(el);
            return el;
        }

        private void Opc(XmlNode pai, string strNome, string strValor)
        {
            // Null, empty and whitespace-only values produce no element.
            if (!string.IsNullOrWhiteSpace(strValor))
            {
                Tag(pai, strNome, strValor);
            }
        }

        private static string D2(double valor)
        {
            // Math.Round defaults to round-half-to-even: 0.125 becomes "0.12", not "0.13".
            return Math.Round(valor, 2).ToString("0.00", ci);
        }

        private static string D4(double valor)
        {
            // Two to four decimals, rounded past the fourth: 18 gives "18.00" and 0.123456 gives
            // "0.1235".
            return valor.ToString("0.00##", ci);
        }
    }
}
