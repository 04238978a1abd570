/*
 * Holds one piece of text with its start and end indices; each instance gets a new Guid.
 */
using System;

namespace PDVNFCe.SuperTroco.Helpers.Dto
{
    public class Fragmento
    {
        public string Texto { get; set; }
        public int IndiceInicial { get; set; }
        public int IndiceFinal { get; set; }
        public Guid FragmentoId = Guid.NewGuid();
    }
}
