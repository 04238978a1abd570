using System;
using System.Collections.Generic;
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;

namespace PDVNFCe.Forms
{
    /// <summary>
    /// Recibo provisório de serviços (RPS). EnviaServicoSemTela lança, sem mostrar a tela, os
    /// serviços de uma venda num cupom não fiscal de serviços e no EST_RPS, e finaliza o cupom.
    /// </summary>
    public partial class frmReciboProvisorioServicos : frmModelo
    {
        public frmReciboProvisorioServicos()
        {
            InitializeComponent();
        }

        public bool EnviaServicoSemTela(List<PDV_CUPOM_NAO_FISCAL_EST_RPS_IT> listServicos, Venda venda)
        {
            ReciboProvisorioServicos objRps = new ReciboProvisorioServicos();

            try
            {
                if (!objRps.VerificaCNFeRpsPendente() && !objRps.AbreCupomNaoFiscalRps())
                {
                    clsFuncoes.LogSistema("RPS: não foi possível abrir o cupom não fiscal de serviços.", false, false);
                    return false;
                }

                foreach (PDV_CUPOM_NAO_FISCAL_EST_RPS_IT servico in listServicos)
                {
                    if (!objRps.AdicionaServicoAoPdvCupomNaoFiscal(servico, venda.DadosVenda)
                        || !objRps.AdicionaServicoAoEstRps(servico, venda.DadosVenda))
                    {
                        objRps.CancelaRps();
                        return false;
                    }
                }

                if (!objRps.FinalizaCNF(0, "", 0, true, enumTpCupomNaoFiscal.TpRecbtoServicos))
                {
                    objRps.CancelaRps();
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                clsFuncoes.LogSistema("RPS: " + ex.Message, false, false);
                objRps.CancelaRps();
                return false;
            }
        }
    }
}
