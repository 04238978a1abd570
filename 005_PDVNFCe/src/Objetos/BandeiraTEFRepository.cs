/*
 * Exposes one shared, static list of BandeiraTEF entries.
 */
using System.Collections.Generic;

namespace PDVNFCe.Objetos
{
    public static partial class BandeiraTEFRepository
    {
        /// <summary>
        /// Built once at type initialization; every read returns that same list.
        /// </summary>
        public static List<BandeiraTEF> Bandeiras { get; } = BandeiraTEFRepository.listaBandeiras();
    }
}
