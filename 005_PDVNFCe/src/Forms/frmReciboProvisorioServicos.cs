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
    /// serviços de uma venda num cupom não fiscal de serviços (no modelo de integração 1, também
    /// no EST_RPS), e finaliza o cupom.
    /// </summary>
    public partial class frmReciboProvisorioServicos : frmModelo
    {
        public frmReciboProvisorioServicos()
        {
            InitializeComponent();
            ButtonConfirma = true;
            ButtonFecha = true;
        }

        private void frmReciboProvisorioServicos_Load(object sender, EventArgs e)
        {
            txtCdServico.Focus();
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
            if (!AbreRecibo(objRps) || !objRps.AdicionaServicoAoPdvCupomNaoFiscal(servico)
                || !AdicionaServicoAoEstRps(objRps, servico, new PDV_VD { cd_cli = objRps.DadosCupomNaoFiscal.cd_cli }))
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
                if (!AbreRecibo(objRps))
                {
                    clsFuncoes.LogSistema("RPS: não foi possível abrir o cupom não fiscal de serviços.", false, false);
                    return false;
                }

                foreach (PDV_CUPOM_NAO_FISCAL_EST_RPS_IT servico in listServicos)
                {
                    if (!objRps.AdicionaServicoAoPdvCupomNaoFiscal(servico, venda.DadosVenda)
                        || !AdicionaServicoAoEstRps(objRps, servico, venda.DadosVenda))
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

        // Fora do modelo 0, AbreCupomNaoFiscalRps abre o recibo com o tipo e o cliente que DadosCupomNaoFiscal já tem.
        private static bool AbreRecibo(ReciboProvisorioServicos objRps)
        {
            objRps.DadosCupomNaoFiscal.tp_cupom_nao_fiscal = enumTpCupomNaoFiscal.TpRecbtoServicos;
            objRps.DadosCupomNaoFiscal.cd_cli = new Cliente(clsObjetos.CN).GetClienteConsFinal();
            return objRps.VerificaCNFeRpsPendente() || objRps.AbreCupomNaoFiscalRps();
        }

        // Modelo 0: o serviço fica só nas tabelas RPS do recibo (InsereOuAlteraDadosRPS), nada vai para o EST_RPS.
        // Modelo 1: cada serviço vai para o EST_RPS que AbreCNF abre para a venda RPS; o contador, que AbreCNF troca
        // pelo id do EST_RPS, volta a ser o do recibo.
        private static bool AdicionaServicoAoEstRps(ReciboProvisorioServicos objRps, PDV_CUPOM_NAO_FISCAL_EST_RPS_IT servico, PDV_VD dadosVenda)
        {
            if (clsParametros.RPS_MODELO_INTEGRACAO != 1)
                return true;
            long lngCdCtr = CupomNaoFiscal.lngCdCtr;
            bool aberto = objRps.AbreCNF(IsVendaRPS: true);
            CupomNaoFiscal.lngCdCtr = lngCdCtr;
            return aberto && objRps.AdicionaServicoAoEstRps(servico, dadosVenda);
        }
    }
}
