/*
 * Plain data holder with six 64-bit integer properties that tie a company's product to its line,
 * category, brand and family codes.
 */
using System;

namespace PDVNFCe.PersistenciaDB.Produtos
{
    public class ArvoreMercadologicaProduto
    {
        public Int64 codEmpresa { get; set; }
        public Int64 codProduto { get; set; }
        public Int64 codLinha { get; set; }
        public Int64 codCategoria { get; set; }
        public Int64 codMarca { get; set; }
        public Int64 codFamilia { get; set; }
    }
}
