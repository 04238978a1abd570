/*
 * Keeps PDV_NSU_QR_BELTARO records in one JSON file in the application base directory. Saving
 * writes a one-element list; the two queries read the whole file and filter it by cd_vd or nr_coo
 * together with cd_cx; deletion removes the file. Every public method catches all exceptions and
 * logs through clsFuncoes.LogSistema, so callers never see an error, and the queries return an
 * empty list instead. Because saving overwrites the file, only the last saved record can be found.
 */
using ZalreRo.Basicos;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace PDVNFCe.ClassesBD
{
    public static class PDV_NSU_QR_BELTARO_Repository
    {
        private static string ObterDiretorioExecutavel()
        {
            // Backslashes become forward slashes, so C:\PDV\ turns into C:/PDV/. The trailing
            // slash means Path.Combine adds no separator of its own.
            return AppDomain.CurrentDomain.BaseDirectory.Replace("\\","/");
        }

        private static string GerarCaminhoArquivo()
        {
            string diretorioExe = ObterDiretorioExecutavel();
            return Path.Combine(diretorioExe, "registros_pdv_nsu_qr_beltaro.json");
        }

        public static void SalvarEmArquivoDadosQrlinx(PDV_NSU_QR_BELTARO registros)
        {
            try
            {
                string caminhoArquivo = GerarCaminhoArquivo();
                // Wrapping the single record in a list keeps the file in the shape the queries
                // deserialize. WriteAllText replaces any earlier content, so earlier records are
                // lost.
                List<PDV_NSU_QR_BELTARO> ListDadosNsu = new List<PDV_NSU_QR_BELTARO> { registros };
                string json = JsonConvert.SerializeObject(ListDadosNsu, Formatting.Indented);
                File.WriteAllText(caminhoArquivo, json);

                clsFuncoes.LogSistema("Dados salvos com sucesso em qr beltaro: " + caminhoArquivo);
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro ao salvar arquivo qr beltaro: " + ex.Message);
            }
        }

        public static List<PDV_NSU_QR_BELTARO> ConsultarPorVendaECaixa(long cd_vd, long cd_cx)
        {
            try
            {
                string caminhoArquivo = GerarCaminhoArquivo();

                // A missing file is logged and treated as zero matches rather than as an error.
                if (!File.Exists(caminhoArquivo))
                {
                    clsFuncoes.LogSistema("Arquivo PorVendaECaixa não encontrado qr beltaro.");

                    return new List<PDV_NSU_QR_BELTARO>();
                }

                string json = File.ReadAllText(caminhoArquivo);
                List<PDV_NSU_QR_BELTARO> registros = JsonConvert.DeserializeObject<List<PDV_NSU_QR_BELTARO>>(json);

                // If the file deserializes to null, Where throws and the catch turns that into an
                // empty list. Every matching record is returned, not just the first.
                return registros.Where(r => r.cd_vd == cd_vd && r.cd_cx == cd_cx).ToList();
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro ao consultar arquivo qr_beltaro: " + ex.Message);
                return new List<PDV_NSU_QR_BELTARO>();
            }
        }

        public static List<PDV_NSU_QR_BELTARO> ConsultarPorCOOECaixa(long nr_coo, long cd_cx)
        {
            try
            {
                string caminhoArquivo = GerarCaminhoArquivo();
                if (!File.Exists(caminhoArquivo))
                {
                    clsFuncoes.LogSistema("Arquivo consulta PorCOOECaixa não encontrado qr beltaro.");

                    return new List<PDV_NSU_QR_BELTARO>();
                }

                string json = File.ReadAllText(caminhoArquivo);
                List<PDV_NSU_QR_BELTARO> registros = JsonConvert.DeserializeObject<List<PDV_NSU_QR_BELTARO>>(json);

                // Same read-and-filter as ConsultarPorVendaECaixa, except that it matches on
                // nr_coo instead of cd_vd.
                return registros.Where(r => r.nr_coo == nr_coo && r.cd_cx == cd_cx).ToList();
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro ao consultar arquivo qr beltaro: " + ex.Message);
                return new List<PDV_NSU_QR_BELTARO>();
            }
        }

        public static void DeletarArquivo()
        {
            try
            {
                string caminhoArquivo = GerarCaminhoArquivo();

                // A missing file is only logged, so calling this more than once does no harm.
                if (File.Exists(caminhoArquivo))
                {
                    File.Delete(caminhoArquivo);

                    clsFuncoes.LogSistema($"Arquivo pdv qr beltaro {caminhoArquivo} deletado com sucesso.");
                }
                else
                {
                    clsFuncoes.LogSistema("Arquivo json não encontrado para deletar qr beltaro.");
                }
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("Erro ao deletar arquivo qr beltaro: " + ex.Message);
            }
        }
    }
}
