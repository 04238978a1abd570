/*
 * Turns an OpenCashBack cashback amount into a credit note (NCC) on the current sale. GeraNCC runs
 * a fixed chain: connect to the server, read the next control code, insert the NCC row, confirm it
 * exists, mark it pending and link it to the sale. It stops at the first step that fails and does
 * not undo earlier ones. The steps read DadosVenda for company, branch, user, customer and date,
 * so it must be set first.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using PDVNFCe.WS;
using System;
using System.Data;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Windows.Forms;
using static PDVNFCe.Objetos.clsObjetos;

namespace PDVNFCe.OpenCashBack
{
    public class clsOpenCashBack
    {
        public PDV_VD DadosVenda { get; set; }
        /// <summary>
        /// True whenever WsOrc is set, which both constructors do, so it does not test the
        /// connection.
        /// </summary>
        public bool SqlServerOnline => clsObjetos.WsOrc != null;

        /// <summary>
        /// Also replaces the shared clsObjetos.WsOrc with a new clsOrcSVR, which
        /// VerificaNCCExistente then uses.
        /// </summary>
        public clsOpenCashBack(PDV_VD dadosVenda)
        {
            DadosVenda = dadosVenda;
            WsOrc = new clsOrcSVR();
        }

        /// <summary>
        /// Leaves DadosVenda unset; it must be assigned before GeraNCC is called.
        /// </summary>
        public clsOpenCashBack()
        {
            WsOrc = new clsOrcSVR();
        }

        public bool GeraNCC(double consumeAmount)
        {
            clsConexaoWS ws = new();

            if (!ws.InicializaServidoresWS(enumServidorWS.enumServidorWSOrc))
            {
                clsFuncoes.LogSistema("Falha ao tentar conectar com o servidor. A NCC não pode ser gerada.", false, false);
                clsFuncoes.Informacao("Falha ao tentar conectar com o servidor. A NCC não pode ser gerada.");
                return false;
            }

            long codigoControleNCC = ConsultaProximoCodigoControle();

            // Zero is the failure value returned by ConsultaProximoCodigoControle.
            if (codigoControleNCC == 0)
            {
                clsFuncoes.LogSistema("Falha ao tentar buscar próximo código de controle. A NCC não pode ser gerada.", false, false);
                return false;
            }

            if (!CriaNCC(codigoControleNCC, consumeAmount)) { return false; }
            if (!VerificaNCCExistente(codigoControleNCC)) { return false; }
            if (!AtualizaStatusNCC(codigoControleNCC, enumStNCC.Pendente)) { return false; }
            if (!AdicionaNCCNaVenda(codigoControleNCC, consumeAmount)) { return false; }

            return true;
        }

        /// <summary>
        /// Loads the current sale into a local record and returns the Venda, or returns null after
        /// showing an error.
        /// </summary>
        private Venda BuscaObjVenda()
        {
            var dadosvenda = new PDV_VD();
            Venda vd = new Venda(clsObjetos.CN);

            if (!vd.getVendaAtual(ref dadosvenda, false))
            {
                clsFuncoes.Critica("Dados da venda não encontrado para atualização do valor em NCC.");
                return null;
            }

            return vd;
        }

        private bool CriaNCC(
                    long codigoControleNCC,
                    double valorNCC
                )
        {
            // ToString follows the current culture, so a decimal comma is turned into the point
            // SQL expects: 12,5 becomes 12.5.
            var sValorNCC = valorNCC.ToString().Replace(",", ".");

            // Both the status and the type come from enumTipoNCC, and GetHashCode on an enum gives
            // its underlying integer. The date is written as yyyy-MM-dd text.
            string stringExecute = $@"INSERT INTO PDV_VD_DEV_NCC
                            (
                                CD_CTR_NCC
                                , CD_EMP
                                , CD_FILIAL
                                , VLR_NCC
                                , CD_USU
                                , STS_NCC
                                , TIPO_NCC
                                , CD_CLI
                                , DT_CAD
                            )
                               VALUES
                            (
                                  {codigoControleNCC}
                                , {DadosVenda.cd_emp}
                                , {DadosVenda.cd_filial}
                                , {sValorNCC}
                                , {DadosVenda.cd_usu}
                                , {enumTipoNCC.Pendente.GetHashCode()}
                                , {enumTipoNCC.NCCGeradaPorOpenCashBack.GetHashCode()}
                                , {DadosVenda.cd_cli}
                                , '{DadosVenda.dt_cad:yyyy-MM-dd}'
                            );";

            clsOrcSVR objOrcSVR = new();
            var sucess = objOrcSVR.ExecuteSql(new StringBuilder(stringExecute), -1);

            if (!sucess)
            {
                // Logs the full statement text on failure.
                clsFuncoes.LogSistema(stringExecute, false, false);
            }

            return sucess;
        }

        /// <summary>
        /// Queries the NCC view for the new code in the sale's branch. When the query call fails,
        /// it shows an error and returns false.
        /// </summary>
        private bool VerificaNCCExistente(
                        long codigoControleNCC
                    )
        {
            var stringSQL = $@"SELECT 1
                               FROM v_pdv_vd_dev_ncc
                               WHERE cd_filial = {DadosVenda.cd_filial}
                                 AND cd_ctr_ncc = {codigoControleNCC};";

            DataSet ds = new();

            var sucess = WsOrc.getConsultaSql(ref ds, new StringBuilder(stringSQL), -1);

            if (!sucess)
            {
                clsFuncoes.Critica("NCC não econtrado ou não foi gerado nessa filial.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sets the NCC status through the Venda loaded by BuscaObjVenda; a failure shows a warning
        /// and stops GeraNCC.
        /// </summary>
        private bool AtualizaStatusNCC(
                        long codigoControleNCC,
                        enumStNCC status
                    )
        {
            Venda vd = BuscaObjVenda();

            if (!vd.AtualizaStatusNCCValePresente(status, codigoControleNCC))
            {
                clsFuncoes.Advertencia("Não foi possivel atualizar status NCC no banco MATRIZ para sua utilização.");
                return false;
            }

            return true;

        }

        private bool AdicionaNCCNaVenda(
                long codigoControleNCC,
                double valorNCC
            )
        {
            // Zeroes the sale's OpenCashBack value on DadosVenda before the record is handed to
            // Venda with the new NCC link.
            DadosVenda.vlr_opencashback = 0;
            Venda vd = BuscaObjVenda();
            vd.DadosVenda = DadosVenda;
            // Company and branch come from the global clsObjetos values and the sale code from
            // Venda.lngCdVd, not from DadosVenda.
            vd.DadosVendaNCC = new PDV_VD_NCC
            {
                cd_emp = clsObjetos.intCdEmp,
                cd_filial = clsObjetos.intCdFilial,
                cd_vd = Venda.lngCdVd,
                cd_ctr_ncc = codigoControleNCC,
                vlr_ncc = valorNCC
            };

            if (!vd.AdicionaNCC())
            {
                clsFuncoes.Critica("Náo foi possivel adicionar vínculo da venda com as NCCs.");
                return false;
            }

            return true;
        }

        private long ConsultaProximoCodigoControle()
        {
            // Takes the highest existing code plus one across the whole table, not per branch: if
            // the top code is 41, the new NCC gets 42.
            var stringSQL = $@"SELECT
                               MAX(CD_CTR_NCC) + 1 AS proximoCodigoControle
                            FROM pdv_vd_dev_ncc;";

            DataSet ds = new DataSet();

            // Runs on a new clsOrcSVR rather than on WsOrc.
            bool sucess = new clsOrcSVR().getConsultaSql(ref ds, new StringBuilder(stringSQL), -1);

            if (!sucess)
            {
                clsFuncoes.LogSistema(stringSQL, false, false);
                return 0;
            }

            // Reads the first column of the first row.
            return ds.Tables[0].Rows[0].ItemArray[0].ToLong();
        }
    }
}
