/*
 * Records the fiscal outcome of a sale and routes its receipt printing. A status code can be
 * written straight into PDV_VD_NFCE. A cancellation or inutilization result is saved into the
 * EST_NFCE_CANC row for the sale, either updated or inserted. Every database step goes through the
 * shared _CnDB connection and is scoped by the company and branch held in clsObjetos. EmiteDANFE
 * sends a sale to the SAT or the NFC-e printing path according to its emission type.
 */
using System;
using WelteTec;
using ZalreRo;
using ZalreRo.ClassesNFe;
using PDVNFCe.Basicos;
using PDVNFCe.Conexao;
using PDVNFCe.Objetos;
using zalneLio;
using PDVNFCe.ClassesBD;
using PDVNFCe.PersistenciaDB;
using PDVNFCe.Properties;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Security.Policy;

namespace PDVNFCe
{
    public partial class clsNFCe : IDisposable
    {
        /// <summary>
        /// Writes cod_stat onto the sale's row and returns the result of ExecutaSQL; any exception
        /// is logged and reported as false.
        /// </summary>
        public bool GravarCodStatPdvVdNfce(Int64 cd_vd, string cod_stat)
        {
            try
            {
                // A null status becomes an empty string, and each single quote is doubled so the
                // value stays inside its SQL literal.
                string strSQL = "UPDATE PDV_VD_NFCE SET COD_STAT = '" + (cod_stat ?? "").Replace("'", "''") + "' WHERE cd_emp = " + clsObjetos.intCdEmp.ToString() + " AND cd_filial = " + clsObjetos.intCdFilial.ToString() + " AND cd_vd = " + cd_vd.ToString();
                return _CnDB.ExecutaSQL(strSQL);
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro na rotina GravarCodStatPdvVdNfce. " + ex.Message);
                return false;
            }
            
        }

        /// <summary>
        /// Fills one EST_NFCE_CANC record from either the cancellation event or the inutilization
        /// return, chosen by eTpCancel, then updates or inserts it.
        /// </summary>
        public bool AdicionaCancelamentoNFCe(enumTpCancel eTpCancel, Int64 lngCdVd, infEvento protCanc, retInutNFe protInut, bool EmitidoPainel = false, bool booGeraLog = true, enumTpEmis eTpEmis = enumTpEmis.TpEmisNormal)
        {
            EST_NFCE_CANC recNFCeCanc = new EST_NFCE_CANC();
            // Set by the lookup below; it decides between Update and Add at the end.
            bool RegistroEncontrado = false;
            try
            {
                int IndiceInicio = 0,
                    TamanhoXml = 0;
                recNFCeCanc.cd_emp = clsObjetos.intCdEmp;
                recNFCeCanc.cd_filial = clsObjetos.intCdFilial;
                recNFCeCanc.cd_vd = lngCdVd;
                // The lookup fills recNFCeCanc by company, branch and sale, so fields this method
                // does not assign keep their stored values.
                if (_CnDB.getReg<EST_NFCE_CANC>(ref recNFCeCanc))
                    RegistroEncontrado = true;
                if (eTpCancel == enumTpCancel.Cancelamento)
                {
                    // The stored XML is cut to start at the procEventoNFe element. For example, a
                    // 100-character string with that tag at index 21 gives TamanhoXml 79, and the
                    // last 79 characters are kept.
                    IndiceInicio = protCanc.xmlCanc.IndexOf("<procEventoNFe");
                    TamanhoXml = protCanc.xmlCanc.Length - IndiceInicio;
                    recNFCeCanc.chv_nfce = protCanc.chNFe;
                    recNFCeCanc.aut_canc = protCanc.nProt;
                    recNFCeCanc.ds_motivo = clsFuncoes.TrataEcondingStringEspeciais(protCanc.xMotivo);
                    recNFCeCanc.dt_emis = protCanc.dhRegEvento.ToDate();
                    recNFCeCanc.tp_canc = eTpCancel;
                    // For panel or SAT emissions the full XML is kept, and sts_pend and dt_atu are
                    // not set here.
                    if (!EmitidoPainel && (eTpEmis != enumTpEmis.TpEmisSAT))
                    {
                        // A zero index means the string already starts at procEventoNFe and is kept
                        // as pending; -1 means the element is absent, and then the whole string is
                        // stored with sts_pend 2 instead of 0.
                        if (IndiceInicio >= 0)
                        {
                            recNFCeCanc.xml_canc = protCanc.xmlCanc.Substring(IndiceInicio, TamanhoXml);
                            recNFCeCanc.sts_pend = 0; //Todos os status iniciam como pendente de envio ao servidor
                            recNFCeCanc.dt_atu = DateTime.Now;
                        }
                        else
                        {
                            recNFCeCanc.xml_canc = protCanc.xmlCanc;
                            recNFCeCanc.sts_pend = 2;
                            recNFCeCanc.dt_atu = DateTime.Now;
                        }
                    }
                    else
                        recNFCeCanc.xml_canc = protCanc.xmlCanc;
                }
                else
                {
                    IndiceInicio = protInut.xmlInut.IndexOf("<procInutNFe");
                    TamanhoXml = protInut.xmlInut.Length - IndiceInicio;
                    recNFCeCanc.chv_nfce = protInut.chNFe;
                    recNFCeCanc.aut_canc = protInut.nProt;
                    recNFCeCanc.ds_motivo = clsFuncoes.TrataEcondingStringEspeciais(protInut.xMotivo);
                    // An empty receipt time is replaced by the current date and time, so ToDate
                    // always has a value to parse.
                    if (string.IsNullOrEmpty(protInut.dhRecbto))
                        protInut.dhRecbto = clsFuncoes.GetDataHora();
                    recNFCeCanc.dt_emis = protInut.dhRecbto.ToDate();
                    recNFCeCanc.tp_canc = eTpCancel;
                    if (!EmitidoPainel)
                    {
                        // An index of 0 would yield the whole string either way, so only a later
                        // tag position trims the XML.
                        if (IndiceInicio > 0)
                        {
                            recNFCeCanc.xml_canc = protInut.xmlInut.Substring(IndiceInicio, TamanhoXml);
                        }
                        else
                            recNFCeCanc.xml_canc = protInut.xmlInut;
                    }
                    else
                        recNFCeCanc.xml_canc = protInut.xmlInut;
                    if (protInut.nProt != "" && protInut.cStat == "102")//Cancelamento de Inutilização homologado
                    {
                        // Only this outcome clears flag_consolidado; the other outcomes leave it
                        // as loaded.
                        recNFCeCanc.sts_pend = 0;
                        recNFCeCanc.flag_consolidado = 0;
                        recNFCeCanc.dt_atu = DateTime.Now;
                    }
                    else if (protInut.nProt != "" && protInut.cStat == "563")//Cancelamento de Inutilização já homologado
                    {
                        recNFCeCanc.sts_pend = 2;
                        recNFCeCanc.dt_atu = DateTime.Now;
                    }
                    else
                    {
                        recNFCeCanc.sts_pend = 2;
                        recNFCeCanc.dt_atu = DateTime.Now;
                    }
                }
                daPersistClass daPersist = new daPersistClass(_CnDB);
                if (RegistroEncontrado)
                {
                    if (!daPersist.Update(recNFCeCanc, booGeraLog))
                        return false;
                }
                else
                {
                    // Add takes the record by ref, so it may change the record during the insert.
                    if (!daPersist.Add(ref recNFCeCanc, false, false, booGeraLog))
                        return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                // booGeraLog chooses the log target; both the message and the full exception text
                // are written.
                if (booGeraLog)
                {
                    GravaLog(ex.Message);
                    GravaLog(ex.ToString());
                }
                else
                {
                    LogContingencia(ex.Message);
                    LogContingencia(ex.ToString());
                }
                return false;
            }
        }

        /// <summary>
        /// Passes every argument, including the ref flag ReimpressaoCred, to EmiteSAT when tp_emis
        /// is SAT, and to EmiteNFCE otherwise.
        /// </summary>
        public bool EmiteDANFE(ref bool ReimpressaoCred, Int64 _lngCdVd, bool Reimpressaoconv = false, Int32 intNrCaixaConv = 0, bool ReimpressaoDANFE = false, enumTpEmis tp_emis = enumTpEmis.TpEmisNormal)
        {
            if (tp_emis == enumTpEmis.TpEmisSAT)
                return EmiteSAT(ref ReimpressaoCred, _lngCdVd, Reimpressaoconv, intNrCaixaConv, ReimpressaoDANFE);
            else
                return EmiteNFCE(ref ReimpressaoCred, _lngCdVd, Reimpressaoconv, intNrCaixaConv, ReimpressaoDANFE);
        }
    }
}
