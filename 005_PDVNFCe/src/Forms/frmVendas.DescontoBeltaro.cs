/*
 * Checks each item added to a sale against a per-family quantity limit and records the accepted
 * items. Both lists are static, so they are shared across calls and across frmVendas instances.
 * Limits must be loaded into familiasProduto before AdicionarProdutoVenda is called.
 */
using PDVNFCe.ClassesBD;
using PDVNFCe.PersistenciaDB;
using PDVNFCe.PlataformaBeltaro.Controller;
using PDVNFCe.PlataformaBeltaro.Request;
using PDVNFCe.PlataformaBeltaro.Response;
using PDVNFCe.PlataformaBeltaro.Services;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace PDVNFCe.Forms
{
    public partial class frmVendas : frmModelo
    {
        #region Desconto Beltaro
        public static class VendaProcessor
        {
            /// <summary>
            /// Grows with every accepted item, and nothing here clears it.
            /// </summary>
            public static List<ProdutoF> produtosVendidos = new List<ProdutoF>();
            /// <summary>
            /// A family with no entry here has no limit applied.
            /// </summary>
            public static List<FamiliaProdutoF> familiasProduto = new List<FamiliaProdutoF>();

            public static void AdicionarProdutoVenda(int codigo, int familia, int quantidade, string dsFamilia)
            {
                var familiaProduto = familiasProduto.FirstOrDefault(fp => fp.Codigo == familia);
                int totalItensFamilia = produtosVendidos.Where(p => p.Familia == familia).Sum(p => p.Quantidade);

                // Example: limit 5, with 3 already sold, adding 3 gives 6 > 5 and throws, while
                // adding 2 reaches exactly 5 and is accepted.
                if (familiaProduto != null && totalItensFamilia + quantidade > familiaProduto.LimiteVendas)
                {
                    // Throwing before the Add leaves the rejected item unrecorded.
                    throw new Exception(
                        $"Família: {familia} - {dsFamilia} com limite de venda em: {familiaProduto.LimiteVendas} unidades."
                    );
                }

                produtosVendidos.Add(
                    new ProdutoF { Codigo = codigo, Familia = familia, Quantidade = quantidade }
                );
            }
        }

        public class ProdutoF
        {
            public int Codigo { get; set; }
            public int Familia { get; set; }
            public int Quantidade { get; set; }
        }

        public class FamiliaProdutoF
        {
            public int Codigo { get; set; }
            public int LimiteVendas { get; set; }
        }
        #endregion
    }
}
