using System;
using System.Collections.Generic;
using ZalreRo.Objetos;

namespace ZalreRo.ClassesNFe
{
    /// <summary>
    /// NFC-e (model 65), layout 4.00, with the sale it belongs to and the SAT/MFE data.
    /// </summary>
    public class NFe
    {
        /// <summary>
        /// Every group starts allocated, so callers can set nested fields without null checks.
        /// </summary>
        public infNFe infNFe { get; set; } = new infNFe();
        public ide ide { get; set; } = new ide();
        public emit emit { get; set; } = new emit();
        public dest dest { get; set; } = new dest();
        /// <summary>
        /// The item list starts empty.
        /// </summary>
        public List<Det> det { get; set; } = new List<Det>();
        public Total Total { get; set; } = new Total();
        public Transp Transp { get; set; } = new Transp();
        /// <summary>
        /// The payment list starts empty.
        /// </summary>
        public List<pag> pag { get; set; } = new List<pag>();
        public InfAdic InfAdic { get; set; } = new InfAdic();
        public infRespTec infRespTec { get; set; } = new infRespTec();
        public protNFe protNFe { get; set; } = new protNFe();
        /// <summary>
        /// This holds a DadosVenda. The sale number itself is CdVenda.CdVenda.
        /// </summary>
        public DadosVenda CdVenda { get; set; } = new DadosVenda();
        public Mfe Mfe { get; set; } = new Mfe();
        /// <summary>
        /// Total.IBSCBSTot is always allocated whatever this flag says.
        /// </summary>
        public bool HabilitaIBS_CBS { get; set; }
    }

    public class infNFe
    {
        /// <summary>
        /// In the layout, the Id is "NFe" followed by the 44-digit access key.
        /// </summary>
        public string ID { get; set; }
        /// <summary>
        /// Decimal, so 4.00 and 4 compare equal.
        /// </summary>
        public decimal Versao { get; set; }
    }

    public class ide
    {
        /// <summary>
        /// NFeEnviarLote reads the first cUF and tpAmb in the written lote to pick the SEFAZ
        /// address, so these two fields decide where the note is sent.
        /// </summary>
        public int cUF { get; set; }
        /// <summary>
        /// In the 4.00 layout this is the 8-digit numeric code that is part of the access key.
        /// </summary>
        public int cNF { get; set; }
        public string natOp { get; set; }
        public enumIndicadorPagamento indPag { get; set; }
        public enumMod mod { get; set; }
        public int serie { get; set; }
        public int nNF { get; set; }
        /// <summary>
        /// Kept as text. The layout wants date, time and UTC offset.
        /// </summary>
        public string dhEmi { get; set; }
        public enumTipoNFe tpNF { get; set; }
        public enumDestinoOperacao idDest { get; set; }
        public int cMunFG { get; set; }
        public enumTipoImpressao tpImp { get; set; }
        public enumTipoEmissao tpEmis { get; set; }
        public enumTipoAmbiente tpAmb { get; set; }
        public enumFinalidadeNFe finNFe { get; set; }
        public enumConsumidorFinal indFinal { get; set; }
        public enumPresencaComprador indPres { get; set; }
        public enumIndicadorIntermediador indIntermed { get; set; }
        public enumProcessoEmissao procEmi { get; set; }
        public string verProc { get; set; }
        /// <summary>
        /// In the layout, dhCont and xJust belong only to contingency emission (tpEmis 9 or 5).
        /// </summary>
        public string dhCont { get; set; }
        public string xJust { get; set; }
    }

    public class emit
    {
        /// <summary>
        /// In the layout the issuer has either CNPJ or CPF, not both.
        /// </summary>
        public string CNPJ { get; set; }
        public string CPF { get; set; }
        public string xNome { get; set; }
        public string xFant { get; set; }
        public enderEmit enderEmit { get; set; } = new enderEmit();
        public string IE { get; set; }
        public string IEST { get; set; }
        public string IM { get; set; }
        public enumCRT CRT { get; set; }
    }

    public class enderEmit
    {
        public string xLgr { get; set; }
        public string nro { get; set; }
        public string xCpl { get; set; }
        public string xBairro { get; set; }
        public int cMun { get; set; }
        public string xMun { get; set; }
        public string UF { get; set; }
        /// <summary>
        /// Stored as int, so a CEP starting with 0 loses that digit. It must be padded to 8 digits
        /// when written.
        /// </summary>
        public int CEP { get; set; }
        public int cPais { get; set; }
        public string xPais { get; set; }
        public string fone { get; set; }
    }

    public class dest
    {
        public string CNPJ { get; set; }
        public string CPF { get; set; }
        public string xNome { get; set; }
        public enderDest enderDest { get; set; } = new enderDest();
        public enumIndIEDest indIEDest { get; set; }
    }

    public class enderDest
    {
        public string xLgr { get; set; }
        public string nro { get; set; }
        public string xCpl { get; set; }
        public string xBairro { get; set; }
        public int cMun { get; set; }
        public string xMun { get; set; }
        public string UF { get; set; }
        /// <summary>
        /// Same as the issuer's CEP: padding to 8 digits is needed.
        /// </summary>
        public int CEP { get; set; }
        public int cPais { get; set; }
        public string xPais { get; set; }
    }

    public class Total
    {
        public ICMSTot ICMSTot { get; set; } = new ICMSTot();
        public ISSQNtot ISSQNtot { get; set; } = new ISSQNtot();
        public IBSCBSTot IBSCBSTot { get; set; } = new IBSCBSTot();
        public double VNFTot { get; set; }
    }

    public class ICMSTot
    {
        /// <summary>
        /// Amounts are double. The layout writes them with two decimals.
        /// </summary>
        public double vBC { get; set; }
        public double vICMS { get; set; }
        public double vICMSDeson { get; set; }
        public double vFCP { get; set; }
        public double vBCST { get; set; }
        public double vST { get; set; }
        public double vFCPST { get; set; }
        public double vFCPSTRet { get; set; }
        public double vProd { get; set; }
        public double vFrete { get; set; }
        public double vSeg { get; set; }
        public double vDesc { get; set; }
        public double vII { get; set; }
        public double vIPI { get; set; }
        public double vIPIDevol { get; set; }
        public double vPIS { get; set; }
        public double vCOFINS { get; set; }
        public double vOutro { get; set; }
        public double vNF { get; set; }
        public double vTotTrib { get; set; }
        public double vBCEfet { get; set; }
        public double vICMSEfet { get; set; }
    }

    public class ISSQNtot
    {
        public double vServ { get; set; }
        public double vBC { get; set; }
        public double vISS { get; set; }
        public double vPIS { get; set; }
        public double vCOFINS { get; set; }
        /// <summary>
        /// Left unset, this is DateTime.MinValue.
        /// </summary>
        public DateTime dCompet { get; set; }
        /// <summary>
        /// Only opSimplesNacional (6) is named. An unset value reads as 0, which has no name.
        /// </summary>
        public enumRegimeTributario cRegTrib { get; set; }
    }

    public class IBSCBSTot
    {
        /// <summary>
        /// The IBS/CBS totals are always allocated, even when the note carries none.
        /// </summary>
        public double VBCIBSCBS { get; set; }
        public GIBSTot GIBS { get; set; } = new GIBSTot();
        public GCBSTot GCBS { get; set; } = new GCBSTot();
    }

    public class GIBSTot
    {
        public GIBSUFTot GIBSUF { get; set; } = new GIBSUFTot();
        public GIBSMunTot GIBSMun { get; set; } = new GIBSMunTot();
        public double VIBS { get; set; }
        public double VCredPres { get; set; }
        public double VCredPresCondSus { get; set; }
    }

    public class GIBSUFTot
    {
        public double VDif { get; set; }
        public double VDevTrib { get; set; }
        public double VIBSUF { get; set; }
    }

    public class GIBSMunTot
    {
        public double VDif { get; set; }
        public double VDevTrib { get; set; }
        public double VIBSMun { get; set; }
    }

    public class GCBSTot
    {
        public double VDif { get; set; }
        public double VDevTrib { get; set; }
        public double VCBS { get; set; }
        public double VCredPres { get; set; }
        public double VCredPresCondSus { get; set; }
    }

    public class Transp
    {
        public enumModalidadeFrete modFrete { get; set; }
        public Transporta Transporta { get; set; } = new Transporta();
    }

    public class Transporta
    {
        public string CNPJ { get; set; }
        public string xNome { get; set; }
        public string IE { get; set; }
        public string xEnder { get; set; }
        public string xMun { get; set; }
        public string UF { get; set; }
    }

    public class InfAdic
    {
        public string infCpl { get; set; }
    }

    public class infRespTec
    {
        public string CNPJ { get; set; }
        public string xContato { get; set; }
        public string email { get; set; }
        public string fone { get; set; }
        public string idCSRT { get; set; }
        public string hashCSRT { get; set; }
    }

    public class protNFe
    {
        /// <summary>
        /// Only the key is kept here. The protocol comes back in retEnviNFe.infProt.
        /// </summary>
        public string chNFe { get; set; }
    }

    /// <summary>
    /// The sale the note belongs to (not a layout group).
    /// </summary>
    public class DadosVenda
    {
        /// <summary>
        /// Sale data kept for the program. It is not part of the layout.
        /// </summary>
        public long CdVenda { get; set; }
        public DateTime DtVenda { get; set; }
    }

    /// <summary>
    /// SAT/MFE data of the issuer used when the note becomes a CF-e.
    /// </summary>
    public class Mfe
    {
        public string CNPJSoftwareHouse { get; set; }
        public string CodigoAtivacaoSAT { get; set; }
        public string SignACSAT { get; set; }
        public string NumeroCaixa { get; set; }
        public string UnidadeFederativaCodigo { get; set; }
        /// <summary>
        /// Left unset, this reads as 0, which is exigAtivNorm. IndRatISSQN reads as Nao.
        /// </summary>
        public RegTribISSQN RegTribISSQNSAT { get; set; }
        public IndRatISSQN IndRatISSQN { get; set; }
    }
}
