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
            ButtonConfirma = true;
            ButtonFecha = true;
        }

        /// <summary>
        /// Tecla S: o serviço e o valor informados vão para o cupom não fiscal de serviços (RPS), que
        /// frmFinalizaRecebimentos recebe, grava e imprime; desistindo, o recibo é cancelado.
        /// </summary>
        public override void Confirma()
        {
            double valor = txtVlrServico.Text.ToDouble();
            var servico = new PDV_CUPOM_NAO_FISCAL_EST_RPS_IT { cd_ctr_it = 1, cd_prod = txtCdServico.Text.ToLong(), qt_it = 1, vlr_unitario = valor, vlr_total = valor, tipo_imposto = 10 };
            if (servico.cd_prod <= 0 || valor <= 0)
            {
                clsFuncoes.Advertencia("Informe o serviço e o seu valor.");
                return;
            }

            ReciboProvisorioServicos objRps = new ReciboProvisorioServicos();
            // Sem venda, o recibo (o seu cliente) faz as vezes dela no EST_RPS, como EnviaServicoSemTela faz com a venda.
            if ((!objRps.VerificaCNFeRpsPendente() && !objRps.AbreCupomNaoFiscalRps()) || !objRps.AdicionaServicoAoPdvCupomNaoFiscal(servico)
                || !objRps.AdicionaServicoAoEstRps(servico, new PDV_VD { cd_cli = objRps.DadosCupomNaoFiscal.cd_cli }))
            {
                clsFuncoes.Critica("Não foi possível lançar o serviço no recibo provisório.");
                objRps.CancelaRps();
                return;
            }
            using (frmFinalizaRecebimentos frm = new frmFinalizaRecebimentos(enumTpCupomNaoFiscal.TpRecbtoServicos, "Serviço: " + servico.cd_prod))
            {
                frm.ShowDialog(this);
                if (!frm.Confirmou)
                    objRps.CancelaRps();
            }
            Close();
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
