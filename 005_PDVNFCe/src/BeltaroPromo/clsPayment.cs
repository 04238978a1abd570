/*
 * Turns the current sale's payment code into a payment DTO: a nonzero code sets id to its digits
 * and plan to the matching enum name, while a zero code returns the DTO with neither set.
 */
using System;
using System.Text;
using ZalreRo.Objetos;
using PDVNFCe.ClassesBD;
using PDVNFCe.BeltaroPromo.DTO;

namespace PDVNFCe.BeltaroPromo
{
    public class clsPayment
    {
        public dtoPayment ObtenhaPagamento(PDV_VD dadosVendaAtual)
        {            
            dtoPayment pagto = new dtoPayment();

            StringBuilder str = new StringBuilder();
            System.Data.DataSet ds = new System.Data.DataSet();

            //Preenche dados do pagamento
            if(dadosVendaAtual.cd_frm_pgto != 0)
            {
                pagto.id = dadosVendaAtual.cd_frm_pgto.ToString();
                // Upper-casing before Replace strips the prefix whatever its case, so a member
                // named FpCartao becomes CARTAO; a code with no matching enum member yields its
                // digits.
                pagto.plan = ((enumFormaPagamento)dadosVendaAtual.cd_frm_pgto).ToString().ToUpper().Replace("FP", "");                
            }

            return pagto;
        }        
    }
}
