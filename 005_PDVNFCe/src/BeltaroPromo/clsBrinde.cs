/*
 * Passes gift records to clsImpressoes.ImpressaoBrinde for printing, with one overload for a list
 * and one for a single record; each call creates its own clsImpressoes and returns its result
 * unchanged.
 */
using PDVNFCe.Basicos;
using System.Collections.Generic;
using static PDVNFCe.Objetos.clsObjetos;

namespace PDVNFCe.BeltaroPromo
{
    public class clsBrinde
    {


        public clsBrinde()
        {

        }

        public bool ImprimirBrinde(List<dtoBrinde> listaBrindes)
        {
            clsImpressoes im = new clsImpressoes();

            return im.ImpressaoBrinde(listaBrindes);
        }

        public bool ImprimirBrinde(dtoBrinde brindes)
        {
            clsImpressoes im = new clsImpressoes();

            return im.ImpressaoBrinde(brindes);
        }
    }
}
