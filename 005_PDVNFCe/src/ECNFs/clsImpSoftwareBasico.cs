/*
 * Prints receipt text through the shared printer object clsObjetos.iECNF and does a few related
 * printer and file tasks. The receipt builders (RegistraSuprimentos, RegistraSangrias,
 * RegistraCNF) all run in the same order: ImprimeCabecalho, then their own body, then
 * ImprimeRodape, which ends with a partial paper cut. Each step collects its text in a
 * StringBuilder and sends it with ImprimeTexto. A failed call usually stops the receipt by
 * returning false, so anything already printed stays on the paper. Branch and field state comes
 * from clsObjetos (branch data, COO number, register number, printer column count) and from
 * clsParametros flags. Separately, the class appends text to a file per day and register, checks
 * the printer's status and hands files to an external process for printing.
 */
using System;
using System.Data;
using System.Text;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;

namespace PDVNFCe.ECNFs
{
    public static class clsImpSoftwareBasico
    {
        /// <summary>
        /// Prints the branch header in five blocks: company name, optional trade name, address, tax
        /// IDs, then date/time with an optional COO number above a dashed rule. Only a failure on
        /// the first two blocks returns false; the later blocks return true even when ImprimeTexto
        /// fails.
        /// </summary>
        public static bool ImprimeCabecalho()
        {
            var strLinha = new StringBuilder();
            var strSql = new StringBuilder();
            var rsCid = new DataSet(); ;
            clsFuncoes.LogSistema("Realizando a impressão do cabecalho...");

            string endCompleto = string.Empty; ;
            strSql.Append(" SELECT ds_cid, uf");
            strSql.Append(" FROM glb_cid");
            strSql.Append(" WHERE cd_cid = " + clsObjetos.Filial.cd_cid.ToString());
            // When getReg succeeds, the first row gives "city-UF", for example ds_cid "Curitiba"
            // and uf "PR" give "Curitiba-PR". Otherwise endCompleto stays empty and the address
            // block prints without a city.
            if (clsObjetos.CN.getReg(ref rsCid, strSql))
            {
                endCompleto = rsCid.Tables[0].Rows[0]["ds_cid"].ToString() + "-" + rsCid.Tables[0].Rows[0]["uf"].ToString();
            }

            // Linha 1: NOME FILIAL
            strLinha.Clear();
            strLinha.AppendLine(clsObjetos.Filial.rz_filial.Trim());
            // The sixth ImprimeTexto argument is 0 under the NFC-e layout and 1 otherwise. The
            // same value is reused for every header block and in the footer.
            int espacosSublinhado = clsParametros.LAYOUT_IMPRESSAO_NFCE ? 0 : 1;
            //Feito conf. documentação do software básico da receita.
            if (!clsObjetos.iECNF.ImprimeTexto(strLinha.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, espacosSublinhado,
                  enumImpTextAlign.Left, 7, true))
                return false;

            // The trade name line is printed only when IMP_NM_FANT_CUPOM is set. It uses the same
            // font and arguments as the company name.
            if (clsParametros.IMP_NM_FANT_CUPOM)
            {
                // Linha 2: NOME FANTASIA
                strLinha.Clear();
                strLinha.Append(clsObjetos.Filial.nm_fant);
                if (!clsObjetos.iECNF.ImprimeTexto(strLinha.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, espacosSublinhado,
                  enumImpTextAlign.Left, 7, true))
                    return false;
            }

            // Linha 3: ENDERECO; BAIRRO – CIDADE-UF; CEP E TELEFONE
            strLinha.Clear();
            // Address, then neighbourhood plus city-UF, then postcode and phone. All three lines
            // go to the printer in one ImprimeTexto call.
            strLinha.AppendLine(clsObjetos.Filial.end_filial);
            strLinha.Append(clsObjetos.Filial.bairro + " ");
            strLinha.AppendLine(endCompleto);
            strLinha.Append("CEP: " + clsObjetos.Filial.cep + "  ");
            strLinha.AppendLine("TEL: " + clsObjetos.Filial.tel);
            //Faz conf.documentação da receita...
            if (!clsObjetos.iECNF.ImprimeTexto(strLinha.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, espacosSublinhado,
                  enumImpTextAlign.Left, 7, true))
                return true;

            // Linha 4: CNPJ; INSCRIÇÃO ESTADUAL; INSCRIÇÃO MUNICIPAL
            strLinha.Clear();
            strLinha.Append("CNPJ: " + clsFuncoes.MascaraCNPJCPF(clsObjetos.Filial.cgc) + " ");
            strLinha.Append("IE: " + clsObjetos.Filial.insc_est + " ");
            strLinha.Append("IM: " + clsObjetos.Filial.insc_muni);
            //Faz conf.documentação da receita...
            if (!clsObjetos.iECNF.ImprimeTexto(strLinha.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, espacosSublinhado,
                  enumImpTextAlign.Left, 7, true))
                return true;

            // Linha 5: DATA, HORA; COO             
            strLinha.Clear();
            // "dd/MM/yyyy HH:mm:ss" is 19 characters and "NR: " plus nine digits is 13, so the
            // padding of columns minus 32 makes the line exactly one printer width. For example,
            // 48 columns give 16 spaces. The printer must report at least 32 columns, or new
            // string throws on a negative count.
            if (clsObjetos.intNrCoo > 0)
            {
                strLinha.AppendLine(clsFuncoes.GetDataHora().FormatarData("dd/MM/yyyy HH:mm:ss") +
                    new string(' ', clsObjetos.iECNF.getQtdeColImpressora() - 32) + "NR: " + clsObjetos.intNrCoo.Formatar("000000000"));
            }
            else
            {
                // Without a COO number only the date/time is printed, padded by the column count
                // minus 30.
                strLinha.AppendLine(clsFuncoes.GetDataHora().FormatarData("dd/MM/yyyy HH:mm:ss") +
                    new string(' ', clsObjetos.iECNF.getQtdeColImpressora() - 30));
            }
            // This dashed rule spans the full printer width and is sent in the same call as the
            // date line.
            strLinha.Append(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));
            //Faz conf.documentação da receita...
            if (!clsObjetos.iECNF.ImprimeTexto(strLinha.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, espacosSublinhado,
                  enumImpTextAlign.Left, 7, false))
                return true;

            return true;
        }

        /// <summary>
        /// Prints the closing block. It has an optional "not a fiscal document" notice or a
        /// linked-receipt reference, a dashed rule, then register, store and time, then a software
        /// line, and ends with a partial cut. With every argument at its default, as the suprimento
        /// and sangria receipts call it, the notice is printed and no reference line is added.
        /// </summary>
        public static bool ImprimeRodape(bool booImpCupomVinc = false, bool alinhaCenter = false, long numeroNotaSefaz = 0, long NrDoacao = 0, bool DocumentoFiscal = false)
        {
            StringBuilder strLinha = new StringBuilder();

            clsFuncoes.LogSistema("Realizando a impressão do rodape.");

            // For a linked receipt, a SEFAZ note number takes precedence over the internal COO. If
            // both are zero, no reference line is added. The reference text is not printed here;
            // it stays in strLinha and goes out together with the dashed rule at the next print
            // call.
            if (booImpCupomVinc)
            {
                if (!DocumentoFiscal)
                {
                    strLinha.AppendLine();
                    strLinha.AppendLine("***NÃO É DOCUMENTO FISCAL***");
                    if (!clsObjetos.iECNF.ImprimeTexto(strLinha.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 1, enumImpTextAlign.Center, 0, false))
                    {
                        return false;
                    }
                    strLinha.Clear();
                }

                if (numeroNotaSefaz > 0)
                {
                    strLinha.AppendLine();
                    strLinha.AppendLine("Comprovante vinculado a Nº Cupom: " + numeroNotaSefaz.Formatar("000000"));
                }
                else if (clsObjetos.intNrCoo > 0)
                {
                    strLinha.AppendLine();
                    strLinha.AppendLine("Comprovante vinculado a Cod.Interno: " + clsObjetos.intNrCoo.Formatar("000000"));
                }
            }
            else
            {
                // The notice is printed and the buffer cleared, then a blank line is queued so
                // that it precedes the dashed rule.
                if (!DocumentoFiscal)
                {
                    strLinha.AppendLine();
                    strLinha.AppendLine("***NÃO É DOCUMENTO FISCAL***");
                    if (!clsObjetos.iECNF.ImprimeTexto(strLinha.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 1, enumImpTextAlign.Center, 0, false))
                    {
                        return false;
                    }
                    strLinha.Clear();
                    strLinha.AppendLine();
                }
            }

            //Faz conf.documentação da receita...
            strLinha.Append(new string('-', clsObjetos.iECNF.getQtdeColImpressora()));
            // The rule and any queued reference line print in condensed font. The other footer
            // lines use the normal font.
            if (!clsObjetos.iECNF.ImprimeTexto(strLinha.ToString(), enumImpTpFonte.TpFonteCondensado, 0, 0, 0, 0, enumImpTextAlign.Left, 7, false))
                return false;

            strLinha.Clear();
            // The donation number is shown only when positive. It is followed by the register and
            // store codes and the current date/time, all on one centred line.
            if (NrDoacao > 0)
            {
                strLinha.AppendFormat("Comprovante : {0} ", NrDoacao.Formatar("000000"));
            }
            strLinha.AppendFormat("Caixa: {0} ", clsObjetos.intNrCaixa.Formatar("000"));
            strLinha.AppendFormat("Loja: {0} ", clsObjetos.intCdFilial.Formatar("000"));
            strLinha.AppendLine(clsFuncoes.GetDataHora().FormatarData("dd/MM/yyyy HH:mm:ss"));

            // Fiscal documents get an extra "issued by" line with the application version,
            // formatted with a ten-zero pattern.
            if (DocumentoFiscal)
            {
                strLinha.AppendLine(string.Format("Emitido por Beltaro Ixledor PDV-NFC-e ({0})",clsObjetos.strVersaoPDV.Formatar(new String('0', 10))));
            }
            int espacosSublinhado = clsParametros.LAYOUT_IMPRESSAO_NFCE ? 0 : 1;
            //Faz conf.documentação da receita...            
            if (!clsObjetos.iECNF.ImprimeTexto(strLinha.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, espacosSublinhado, enumImpTextAlign.Center, 7, false))
            {
                return false;
            }
            strLinha.Clear();

            // The last line is a web address for fiscal documents, and the application name and
            // version for non-fiscal ones. Its print call passes one extra trailing argument
            // (true) that the other calls omit.
            if (DocumentoFiscal)
            {
                strLinha.AppendLine("www.fornecedor-pdv.example/farmacia");
            }
            else
            {
                strLinha.AppendLine(string.Format("Beltaro Ixledor PDV-NFC-e ({0})", clsObjetos.strVersaoPDV.Formatar(new String('0', 10))));
            }

            //Faz conf.documentação da receita...
            if (!clsObjetos.iECNF.ImprimeTexto(strLinha.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, espacosSublinhado, enumImpTextAlign.Center, 7, false, true))
            {
                return false;
            }

            // The cut is requested only after every footer line printed. Its result is not
            // checked, so the method returns true either way.
            PDVNFCe.Objetos.clsObjetos.iECNF.AcionaCortePapel(enumImpTpCortePapel.TpCorteParcial);

            return true;
        }

        /// <summary>
        /// Appends strBuffer as one line to "MFD/yyyyMMdd-CXnnn.mfd" under the current working
        /// directory, so each day and register gets its own file. For example, register 5 writes to
        /// a name ending in "-CX005.mfd". FileMode.Append creates the file when it is missing. The
        /// method returns true or throws on an I/O error.
        /// </summary>
        public static bool AtualizaMFD(string strBuffer)
        {
            string strPath = Environment.CurrentDirectory + "/MFD";
            if (!Directory.Exists(strPath))
                Directory.CreateDirectory(strPath);
            strPath = strPath + "/" + DateTime.Now.FormatarData("yyyyMMdd") + "-CX" + clsObjetos.intNrCaixa.Formatar("000") + ".mfd";
            FileStream arq = new FileStream(strPath, FileMode.Append);
            StreamWriter strm = new StreamWriter(arq);
            strm.WriteLine(strBuffer);
            // Closing the writer flushes the buffered text to the file.
            strm.Close();
            arq.Close();
            return true;
        }

        /// <summary>
        /// Prints a cash suprimento receipt: header, a "non fiscal" title, an optional currency
        /// line, the amount with the operator's name, then the default footer. The operator name
        /// comes from MovimentoCaixa.lngCdUsu. It is looked up after the header has printed and
        /// before any body line is sent.
        /// </summary>
        public static bool RegistraSuprimentos(double dblValor, string sDsformaPagto = "")
        {
            Usuario usuario = new Usuario(clsObjetos.CN);

            if (!ImprimeCabecalho())
                return false;

            var strLinha = new StringBuilder();
            string operador = usuario.GetNomeOperador(MovimentoCaixa.lngCdUsu);

            strLinha.Append("COMPROVANTE NAO FISCAL");
            strLinha.AppendLine();
            if (!clsObjetos.iECNF.ImprimeTexto(strLinha.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 1, 1,
              enumImpTextAlign.Left, 0, false))
                return false;

            // The currency line is skipped when sDsformaPagto is blank or whitespace.
            if (sDsformaPagto.Trim().Length > 0)
            {
                strLinha.Clear();
                strLinha.AppendFormat("Moeda: {0}", sDsformaPagto);
                if (!clsObjetos.iECNF.ImprimeTexto(strLinha.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0,
                  enumImpTextAlign.Left, 0, false))
                    return false;
            }

            strLinha.Clear();
            // The amount is formatted with "N2", so 150 prints with two decimal places.
            strLinha.AppendFormat("Suprimento: {0}", dblValor.Formatar("N2"));
            strLinha.AppendLine();
            strLinha.AppendFormat("Operador: {0} ", operador);
            if (!clsObjetos.iECNF.ImprimeTexto(strLinha.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0,
              enumImpTextAlign.Left, 0, false))
                return false;

            if (!ImprimeRodape())
                return false;

            return true;
        }

        /// <summary>
        /// Prints a cash sangria receipt. It has the same steps as RegistraSuprimentos and adds an
        /// optional closing message before the footer.
        /// </summary>
        public static bool RegistraSangrias(double dblValor, string sDsformaPagto = "", string sMensagemRodape = "")
        {
            Usuario usuario = new Usuario(clsObjetos.CN);

            if (!ImprimeCabecalho())
                return false;

            var strLinha = new StringBuilder();
            string operador = usuario.GetNomeOperador(MovimentoCaixa.lngCdUsu);

            strLinha.Append("COMPROVANTE NAO FISCAL");
            strLinha.AppendLine();
            if (!clsObjetos.iECNF.ImprimeTexto(strLinha.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 1, 1,
              enumImpTextAlign.Left, 0, false))
                return false;

            if (sDsformaPagto.Trim().Length > 0)
            {
                strLinha.Clear();
                strLinha.AppendFormat("Moeda: {0}", sDsformaPagto);
                if (!clsObjetos.iECNF.ImprimeTexto(strLinha.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0,
                  enumImpTextAlign.Left, 0, false))
                    return false;
            }

            strLinha.Clear();
            strLinha.AppendFormat("Sangria: {0}", dblValor.Formatar("N2"));
            strLinha.AppendLine();
            strLinha.AppendFormat("Operador: {0}", operador);
            if (!clsObjetos.iECNF.ImprimeTexto(strLinha.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0,
              enumImpTextAlign.Left, 0, false))
                return false;

            // A non-blank message is printed below a rule two characters shorter than the printer
            // width and is followed by a colon.
            if (sMensagemRodape.Trim().Length > 0)
            {
                strLinha.Clear();
                strLinha.Append(new string('-', clsObjetos.iECNF.getQtdeColImpressora() - 2));
                strLinha.AppendLine();
                if (!clsObjetos.iECNF.ImprimeTexto(strLinha.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0,
                  enumImpTextAlign.Left, 0, false))
                    return false;

                strLinha.Clear();
                strLinha.AppendFormat("{0}:", sMensagemRodape);
                if (!clsObjetos.iECNF.ImprimeTexto(strLinha.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0,
                  enumImpTextAlign.Left, 0, false))
                    return false;

            }

            if (!ImprimeRodape())
                return false;

            return true;
        }

        /// <summary>
        /// Prints a generic non-fiscal receipt. It has a title that varies with booCancelado and
        /// the description, an optional service-receipt block, the payment breakdown, optional
        /// message and CPF sections, and the default footer. For suprimento or sangria descriptions
        /// it also adds a manager signature line and may open the cash drawer afterwards.
        /// </summary>
        public static bool RegistraCNF(ref PDV_CUPOM_NAO_FISCAL objDadosCNF, string sDsTotNaoFiscal, string sMensagemRodape = "",
            bool booCancelado = false, string dadosComplementaresRPS = "", string cpfClienteValeCompra = "")
        {
            Usuario usuario = new Usuario(clsObjetos.CN);

            if (!ImprimeCabecalho())
                return false;

            var strLinha = new StringBuilder();
            string operador = usuario.GetNomeOperador(MovimentoCaixa.lngCdUsu);
            string strCharSeparador = new string('-', clsObjetos.iECNF.getQtdeColImpressora());

            // A cancelled receipt whose description contains "RECARGA" gets a recharge title. Any
            // other cancelled receipt is marked cancelled. Neither cancelled title repeats the
            // description, while a receipt that is not cancelled prints the description in upper
            // case under the title.
            if(booCancelado)
            {
                if (sDsTotNaoFiscal.ToUpper().Contains("RECARGA"))
                {
                    strLinha.Append("COMPROVANTE NAO FISCAL RECARGA ");                   
                }
                else
                {
                    strLinha.Append("COMPROVANTE NAO FISCAL CANCELADO");
                }
            }
            else
            {
                strLinha.AppendLine("COMPROVANTE NAO FISCAL");
                strLinha.AppendLine(sDsTotNaoFiscal.ToUpper());
            }

            if (!clsObjetos.iECNF.ImprimeTexto(strLinha.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 1,
              enumImpTextAlign.Center, 0, false))
                return false;

            strLinha.AppendLine();
            if (!clsObjetos.iECNF.ImprimeTexto(strCharSeparador, enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0,
              enumImpTextAlign.Left, 0, false))
                return false;

            // The description is checked only after the title and separator have printed. A blank
            // value shows a message and returns false, leaving that partial receipt on the paper.
            if (sDsTotNaoFiscal.Trim().Length == 0)
            {
                clsFuncoes.Informacao("Descrição do totalizador não fiscal não informada para a impressão.");
                return false;
            }

            // Service receipts get a heading indented by 13 spaces, then the caller's RPS details
            // between two dashed rules.
            if (objDadosCNF.tp_cupom_nao_fiscal == enumTpCupomNaoFiscal.TpRecbtoServicos)
            {
                if (!clsObjetos.iECNF.ImprimeTexto(new string(' ', 13) + "RECEBIMENTO DE SERVICOS", enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Left, 0, false))
                {
                    return false;
                }
                if (!clsObjetos.iECNF.ImprimeTexto(strCharSeparador, enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Left, 0, false))
                {
                    return false;
                }
                if (!clsObjetos.iECNF.ImprimeTexto(dadosComplementaresRPS, enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Left, 0, false))
                {
                    return false;
                }
                if (!clsObjetos.iECNF.ImprimeTexto(strCharSeparador, enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0, enumImpTextAlign.Left, 0, false))
                {
                    return false;
                }
            }


            strLinha.Clear();

            // Each payment line is printed only when its value is positive. The total line is
            // always printed from vlr_to_cupom.
            if (objDadosCNF.vlr_dinh > 0)
            {
                double dblValorDinheiroTotal = objDadosCNF.vlr_dinh;

                bool ehRecbtoOuFaturaOuDiversosRecarga = EhTipoRecargaOuFaturaOuDiversos(objDadosCNF.tp_cupom_nao_fiscal);
                // For recharge, invoice and miscellaneous receipts the printed cash includes the
                // change. For example, vlr_dinh 50 and vlr_troco 10 print "Dinheiro" as 60, and
                // the Troco line below still prints 10.
                if (objDadosCNF.vlr_troco > 0 && ehRecbtoOuFaturaOuDiversosRecarga)
                {
                    dblValorDinheiroTotal = dblValorDinheiroTotal + objDadosCNF.vlr_troco;
                }

                strLinha.AppendFormat("Dinheiro: {0}", dblValorDinheiroTotal.Formatar("N2"));
                strLinha.AppendLine();
            }


            if (objDadosCNF.vlr_chqs > 0)
            {
                strLinha.AppendFormat("Cheques: {0}", objDadosCNF.vlr_chqs.ToDouble().Formatar("N2"));
                strLinha.AppendLine();
            }

            if (objDadosCNF.vlr_cartao > 0)
            {
                strLinha.AppendFormat("Cartão/PIX: {0}", objDadosCNF.vlr_cartao.ToDouble().Formatar("N2"));
                strLinha.AppendLine();
            }

            if (objDadosCNF.vlr_troco > 0)
            {
                strLinha.AppendFormat("Troco: {0}", objDadosCNF.vlr_troco.ToDouble().Formatar("N2"));
                strLinha.AppendLine();
            }

            strLinha.AppendFormat("Total R$: {0}", objDadosCNF.vlr_to_cupom.Formatar("N2"));

            strLinha.AppendLine();
            strLinha.AppendFormat("Operador: {0}", operador);

            // The description is matched case-insensitively on "SUPRIMENTO" or "SANGRIA", and the
            // same test decides the drawer prompt below.
            if (sDsTotNaoFiscal.ToUpper().Contains("SUPRIMENTO") || sDsTotNaoFiscal.ToUpper().Contains("SANGRIA"))
            {
                strLinha.AppendLine();
                strLinha.AppendLine();

                string strAss = "Ass.Gerente:";
                // "Ass.Gerente:" is 12 characters, so the underscores number the column count
                // minus 12. At 48 columns that is 36 underscores.
                strLinha.AppendFormat("{0} {1}", strAss, new string('_', clsObjetos.iECNF.getQtdeColImpressora() - strAss.Length));
                strLinha.AppendLine();
            }

            if (!clsObjetos.iECNF.ImprimeTexto(strLinha.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0,
              enumImpTextAlign.Left, 0, false))
                return false;

            // The optional message and the optional CPF each get their own rule, two characters
            // narrower than the printer, and each is printed as given.
            if (sMensagemRodape.Trim().Length > 0)
            {
                strLinha.Clear();
                strLinha.Append(new string('-', clsObjetos.iECNF.getQtdeColImpressora() - 2));
                strLinha.AppendLine();
                if (!clsObjetos.iECNF.ImprimeTexto(strLinha.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0,
                  enumImpTextAlign.Left, 0, false))
                    return false;
                strLinha.Clear();
                strLinha.AppendFormat("{0}", sMensagemRodape);
                if (!clsObjetos.iECNF.ImprimeTexto(strLinha.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0,
                   enumImpTextAlign.Left, 0, false))
                    return false;
            }

            if (cpfClienteValeCompra.Trim().Length > 0)
            {
                strLinha.Clear();
                strLinha.Append(new string('-', clsObjetos.iECNF.getQtdeColImpressora() - 2));
                strLinha.AppendLine();
                if (!clsObjetos.iECNF.ImprimeTexto(strLinha.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0,
                  enumImpTextAlign.Left, 0, false))
                    return false;
                strLinha.Clear();
                strLinha.AppendFormat("{0}", cpfClienteValeCompra);
                if (!clsObjetos.iECNF.ImprimeTexto(strLinha.ToString(), enumImpTpFonte.TpFonteNormal, 0, 0, 0, 0,
                   enumImpTextAlign.Left, 0, false))
                    return false;
            }

            if (!ImprimeRodape())
                return false;

            // The drawer step runs only after the footer and cut, so the receipt is complete
            // first. It needs a drawer (PossuiGaveta). The user is asked unless
            // IGNORA_CONFIRMACAO_FINAL_OPERACOES is set, in which case the answer is taken as Yes.
            // The result of AbrirGaveta is not checked.
            if (sDsTotNaoFiscal.ToUpper().Contains("SUPRIMENTO") || sDsTotNaoFiscal.ToUpper().Contains("SANGRIA"))
            {
                if (clsObjetos.PossuiGaveta)
                {
                    DialogResult drConfirmacao = DialogResult.Yes;

                    if (!clsParametros.IGNORA_CONFIRMACAO_FINAL_OPERACOES)
                        drConfirmacao = clsFuncoes.Pergunta("Deseja  abrir a gaveta?");

                    if (drConfirmacao == DialogResult.Yes)
                    {
                        clsFuncoes.LogSistema("Chamando Função AbrirGaveta");
                        clsObjetos.iECNF.AbrirGaveta();
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// True for the recharge, invoice and miscellaneous receipt types, the cases in which cash
        /// is printed with the change added.
        /// </summary>
        private static bool EhTipoRecargaOuFaturaOuDiversos(enumTpCupomNaoFiscal tipoCupom)
        {
            return (tipoCupom == enumTpCupomNaoFiscal.TpRecbtoRecarga || tipoCupom == enumTpCupomNaoFiscal.TpRecbtoFatura
                || tipoCupom == enumTpCupomNaoFiscal.TpRecbtoDiversos);
        }

        /// <summary>
        /// Returns false only for an open cover, missing paper or an exception while reading the
        /// status, and shows a warning or critical message in each case. When the printer is
        /// flagged unavailable, the status is not read and the method returns true.
        /// </summary>
        public static bool VerificaImpressoraAtiva()
        {
            try
            {
                if (clsObjetos.iECNF.ImpressoraNaoDisp) return true;
                int stImp = clsObjetos.iECNF.LeStatus();

                // GetHashCode on an enum gives its underlying integer, which is compared with the
                // raw status code from LeStatus. Any status other than these two counts as ready.
                if (stImp == enumStImpECNF.stTampaAberta.GetHashCode())
                {
                    clsFuncoes.Advertencia("Impressora com a tampa aberta. \nFavor fechá-la para continuar a operação.");
                    return false;
                }
                else if (stImp == enumStImpECNF.stSemPapel.GetHashCode())
                {
                    clsFuncoes.Advertencia("Impressora sem papel. \nFavor repor a bobina para continuar a operação.");
                    return false;
                }

                return true;

            }
            catch (Exception e)
            {

                clsFuncoes.Critica("Não foi possivel capturar o status da impressora. \nErro: " + e.Message, e);
                return false;
            }
        }

        /// <summary>
        /// Only informs the user about low paper and never blocks an operation. Errors are logged
        /// rather than shown.
        /// </summary>
        public static void VerificaPapelImpressora()
        {
            try
            {
                if (clsObjetos.iECNF.ImpressoraNaoDisp) return;
                int stImp = 24;

                if (stImp == enumStImpECNF.stPoucoPapel.GetHashCode())
                {
                    clsFuncoes.Informacao("Impressora com pouco papel. Efetue a troca da bobina.");
                }
            }
            catch (Exception e)
            {
                clsFuncoes.LogSistema("Não foi possivel capturar o status da impressora. \nErro: " + e.Message);
            }
        }

        /// <summary>
        /// Sends a file to print by starting a process with the "Print" verb. The default-printer
        /// destination uses the "/t" switch. Any other destination uses "/p" plus the port read
        /// from the Impressora/PortaImpressora setting, and is rejected with false unless ehSpooler
        /// is true.
        /// </summary>
        public static bool ImprimeArquivoDireto(string caminhoArquivo, enumImpLocalImpressao destinoDaImpressao, bool ehSpooler = false)
        {
            bool retorno = true;

            try
            {
                string argument = string.Empty;
                                                        
                if (destinoDaImpressao == enumImpLocalImpressao.ImpressoraPadrao)
                {                                        
                    argument = string.Format("{0} /t \"{1}\"", "reader.exe", caminhoArquivo);
                }
                else
                {
                    if (ehSpooler)
                    {
                        argument = string.Format("{0} /p \"{1}\" \"{2}\"", "reader.exe", caminhoArquivo,
                                                clsFuncoes.GetConfig("Impressora", "PortaImpressora", false));
                    }
                    else
                    {
                        clsFuncoes.Critica("Impressão não pode ser realizada quando a impressora não é Spooler.\n Verifique o parâmetro IMP_ARQ_EXTERNO_USANDO_SPOOLER.");
                        return false;
                    }
                }

                // The file path is the process target and the built string its arguments. The
                // method returns once the process starts and does not wait for printing to finish.
                // Failures to start are logged and give false.
                var proc = new ProcessStartInfo(caminhoArquivo, argument);
                proc.Verb = "Print";
                Process.Start(proc);
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema(string.Format("Ocorreu um erro ao imprimir o arquivo {0}.\n Com o seguinte retorno:\n {1}", caminhoArquivo, ex.Message));
                retorno = false;
            }

            return retorno;
        }
    }
}
