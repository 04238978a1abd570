/*
 * Holds one product row in plain auto-implemented properties with no logic or validation. The text
 * fields start as null and the numeric fields as zero until a caller assigns them.
 */
using System;

namespace PDVNFCe.Forms
{
    public class GradeProdutosFiltrados
    {
        public GradeProdutosFiltrados()
        {
        }

        public String cd_barras
        {
            get;
            set;
        }

        public String cest
        {
            get;
            set;
        }

        public String ncm
        {
            get;
            set;
        }

        public String descricao
        {
            get;
            set;
        }

        public String unidade
        {
            get;
            set;
        }

        /// <summary>
        /// Stored as double, so amounts are binary floating point and sums of them can carry small
        /// rounding errors.
        /// </summary>
        public double vlr_unit
        {
            get;
            set;
        }

        public double aliquota
        {
            get;
            set;
        }

        public String sit_trib
        {
            get;
            set;
        }

        public String ippt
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
