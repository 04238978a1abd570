/*
 * Pairs a cd_prod code with a ds_prod text. Both are settable and stay null or zero until
 * assigned.
 */
using System;

namespace PDVNFCe.Forms
{
    public class GradeProdutosSelecionados
    {
        public GradeProdutosSelecionados()
        {
        }

        public String ds_prod
        {
            get;
            set;
        }

        public long cd_prod
        {
            get;
            set;
        }
    }
}
