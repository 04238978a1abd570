using PDVNFCe.Basicos;
using PDVNFCe.Objetos;

namespace PDVNFCe.PersistenciaDB
{
    public class clsProdutosOrc
    {
        public string CdBarras { get; set; }
        public long CdProd { get; set; }
        public string CodigoLote { get; set; }
        public string DsProd { get; set; } 
        public double QuantIt { get; set; } 
        public double QuantItLote { get; set; }
        public double VlrPrecoIt { get; set; } 
        public double VlrDescIt { get; set; }
        public double PercDescIt { get; set; }
        public double VlrPrecoTotIt { get; set; }
        public int StatusEst { get; set; }
        public int StatusEstLote { get; set; }
        public double dblPercDescPosPBM { get; set; }
        public double VlrDescPosPBM { get; set; }
        public long TipoDescontoProd { get; set; }
        public string CdBarrasProd { get; set; }
        public double VlrClientePBM { get; set; }
        public double VlrPBM  { get; set; }
        public string sDtReceita { get; set; }
        public string sCRMCRO { get; set; }
        public string sUFCRMCRO { get; set; }
        public string sTpMedicamento { get; set; }
        public string sQtdeReceitada { get; set; }
        public string sReferenciaProdPBM { get; set; }
        public int intTpPrecoCondicaoVenda { get; set; }
        public double dblPrecoNaPBM { get; set; }
        public double dblPrecoPraticado { get; set; }
        public double VlrReembolPbm { get; set; }
        public string sStatusMedicamento { get; set; }
        public string sNossoNumeroMedicamentoPBM { get; set; }
        public double dblPercDesc { get; set; }
        public double dblVlPrecoFabrica { get; set; }
        public double dblVlPrecoAquis { get; set; }
        public double dblVlRepasse { get; set; }
        public string sMotivoRejeicao { get; set; }
        public string sTipoEmbalagem { get; set; }
        public double dblVlPrecoBruto { get; set; }
        public double dblVlPrecoLiquido { get; set; }
        public double dblVlReceberLoja { get; set; }
        public double VlrConvPbm { get; set; }
        public long CdUsuLiberaPosPbm { get; set; }
        public int DescontoAutorizado { get; set; }
        public string sDsTipoDocumentoCRMCRO { get; set; }
    }
}
