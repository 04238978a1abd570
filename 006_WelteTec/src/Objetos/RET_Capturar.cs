/*
 * Result object that a PBM service fills from a consult reply: status, message, NSU, one
 * sub-object per PBM family and the returned products. The constructor gives every property an
 * empty string or a new object, so a result handed back before any reply is parsed has no null
 * members. RET_Produtos exposes the product list as an array.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace WelteTec.Objetos
{
    [ClassInterface(ClassInterfaceType.None)]
    public class RET_Capturar : iRET_Capturar
    {
        public string Status { get; set; }
        public string Mensagem { get; set; }
        public string NSU { get; set; }
        public RET_Capturar_ePharma ePharma { get; set; }
        public RET_Capturar_Vidalink Vidalink { get; set; }
        public RET_Capturar_Funcional Funcional { get; set; }
        public List<RET_ProdutosPBM> ProdutosPBM { get; set; }

        public RET_Capturar()
        {
            Status = string.Empty;
            Mensagem = string.Empty;
            NSU = string.Empty;
            ePharma = new RET_Capturar_ePharma();
            Vidalink = new RET_Capturar_Vidalink();
            Funcional = new RET_Capturar_Funcional();
            ProdutosPBM = new List<RET_ProdutosPBM>();
        }

        /// <summary>
        /// Builds a new array of the list's length and copies the same product objects into it in
        /// list order; an empty list gives an empty array.
        /// </summary>
        public RET_ProdutosPBM[] RET_Produtos()
        {
            RET_ProdutosPBM[] aResult = new RET_ProdutosPBM[ProdutosPBM.Count];

            int iNItens = 0;
            foreach (RET_ProdutosPBM oProduto in ProdutosPBM)
            {
                aResult[iNItens] = oProduto;
                iNItens++;
            }
            return aResult;
        }
    }
}
