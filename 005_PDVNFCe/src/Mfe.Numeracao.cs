/*
 * Records emitted fiscal notes and their link to the current sale in the database, advances the
 * stored number for a note series, and appends timestamped contingency entries to a daily log
 * file. The three database methods share the _CnDB connection and take company and branch codes
 * from clsObjetos. Each one turns any exception into a logged false return instead of throwing.
 */
using ZalreRo.ClassesNFe;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Conexao;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using System;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Timers;
using System.Web;
using System.Windows.Forms;
using System.Xml.Serialization;
using Image = System.Drawing.Image;

namespace PDVNFCe
{
    public partial class Mfe : IDisposable
    {
        /// <summary>
        /// Builds one row from the note's series and number plus the given protocol, key and XML,
        /// and adds it through daPersistClass. Returns false if the add fails or throws.
        /// </summary>
        bool AdicionaNFCe(NFe NFe, string chave, string protoco, string datarecebimento, string xml)
        {
            EST_NFCE_ENV cNFCeENV = new EST_NFCE_ENV();
            try
            {
                DateTime dataHora = clsFuncoes.GetDataHora(0).ToDate();

                cNFCeENV.cd_emp = clsObjetos.intCdEmp;
                cNFCeENV.cd_filial = clsObjetos.intCdFilial;

                cNFCeENV.cd_nf_serie = NFe.ide.serie.ToString();
                cNFCeENV.cd_nf = NFe.ide.nNF;
                cNFCeENV.aut_nfce = protoco;
                cNFCeENV.chv_nfce = chave;

                cNFCeENV.ds_motivo = "Emissao MFE Ceara - SAT";

                cNFCeENV.dt_cad = dataHora;
                // A protocol equal to the empty string marks the row pending (1). Any other value,
                // including null, gives 0.
                cNFCeENV.sts_pend = protoco != "" ? 0 : 1;
                cNFCeENV.xml_nfce = xml;

                daPersistClass _daPersistClass = new daPersistClass(_CnDB);
                if (!_daPersistClass.Add(ref cNFCeENV, false, false, true))
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema(ex.Message);
                clsFuncoes.LogSistema(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Links the sale held in Venda.lngCdVd to the note's authorization, key and contingency
        /// reason. Unlike AdicionaNFCe, a failure here also passes the exception message to
        /// clsFuncoes.Critica.
        /// </summary>
        bool AdicionaVinculoNFCe(string strAutNFCe, string strChvNFCe, string strMotiboContg, string strProtInulNfce = "")
        {
            PDV_VD_NFCE pDV_VD_NFCE = new PDV_VD_NFCE();
            try
            {
                pDV_VD_NFCE.cd_emp = clsObjetos.intCdEmp;
                pDV_VD_NFCE.cd_filial = clsObjetos.intCdFilial;
                pDV_VD_NFCE.cd_vd = Venda.lngCdVd;
                pDV_VD_NFCE.aut_nfce = strAutNFCe;
                pDV_VD_NFCE.chv_nfce = strChvNFCe;
                pDV_VD_NFCE.ds_motivo_contg = strMotiboContg;
                pDV_VD_NFCE.protinutil_nfce = strProtInulNfce;
                daPersistClass _daPersistClass = new daPersistClass(_CnDB);
                if (!_daPersistClass.Add(ref pDV_VD_NFCE, false, false, true))
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema(ex.Message);
                clsFuncoes.LogSistema(ex.ToString());
                clsFuncoes.Critica(ex.Message.ToString());
                return false;
            }
        }


        /// <summary>
        /// Reads the series' counter row, falls back to intNrNf when the stored number is zero,
        /// then saves that number plus one through MovimentoCaixa.
        /// </summary>
        public bool AtualizaNumeracaoNota(string strSerie, int intNrNf)
        {
            try
            {
                MovimentoCaixa cls_MovCaixa = new MovimentoCaixa(_CnDB);

                EST_NFCE_NR pSE_NR_NFCe = new EST_NFCE_NR();
                bool boUpdate = false;
                pSE_NR_NFCe.cd_emp = clsObjetos.intCdEmp;
                pSE_NR_NFCe.cd_filial = clsObjetos.intCdFilial;
                pSE_NR_NFCe.cd_nf_serie = strSerie;
                // When getReg finds an existing row, boUpdate tells AtualizaNumeroNFCe to change
                // that row rather than add a new one.
                if (_CnDB.getReg(ref pSE_NR_NFCe, 1, ""))
                {
                    boUpdate = true;
                }
                // With no row or a zero counter and intNrNf 150, the value stored is 151. A stored
                // 200 becomes 201 and intNrNf is ignored.
                if (pSE_NR_NFCe.cd_nf == 0)
                    pSE_NR_NFCe.cd_nf = intNrNf.ToLong();
                pSE_NR_NFCe.cd_nf = pSE_NR_NFCe.cd_nf + 1;
                cls_MovCaixa.DadosNFCeNr = pSE_NR_NFCe;

                if (!cls_MovCaixa.AtualizaNumeroNFCe(boUpdate))
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema(ex.Message);
                clsFuncoes.LogSistema(ex.ToString());
                return false;
            }

        }

        //Log de Contingencia para a CAIXA 
        public void LogContingencia(string strDsOperacao)
        {
            try
            {
                string sPath = Environment.CurrentDirectory + "/Logs";
                string sPathName = Environment.CurrentDirectory + "/Logs/Contingencia-" + DateTime.Now.FormatarData("yyyy-MM-dd") + ".dmp";
                string sPathHora = DateTime.Now.FormatarData("yyyy-MM-dd HH:mm:ss") + " - ";
                if (!Directory.Exists(sPath))
                    Directory.CreateDirectory(sPath);
                // Splitting on '\n' writes each line of a multi-line message as its own log line.
                string[] lines = strDsOperacao.Split('\n');


                // FileMode.Append creates the file if it is missing and writes at its end.
                // UTF8Encoding(false) writes no byte-order mark.
                FileStream fs = new FileStream(sPathName, FileMode.Append);
                Encoding x = new UTF8Encoding(false);
                StreamWriter sw = new StreamWriter(fs, x);

                foreach (var item in lines)
                {
                    sw.WriteLine(sPathHora + item.Trim());
                    // After the first line, the timestamp prefix is replaced by spaces of the same
                    // length, so continuation lines line up under the first line's text.
                    sPathHora = new string(' ', sPathHora.Length);
                }

                sw.Close();
                fs.Close();
            }
            catch (Exception)
            {
            }
        }

    }
}
