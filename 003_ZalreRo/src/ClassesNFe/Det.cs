using System;
using System.Collections.Generic;
using ZalreRo.Objetos;

namespace ZalreRo.ClassesNFe
{
    /// <summary>
    /// One item of the note (det): product and taxes.
    /// </summary>
    public class Det
    {
        /// <summary>
        /// Every nested group is created on construction, so callers can set deep fields without
        /// null checks. Unset amounts read as 0.
        /// </summary>
        public Prod Prod = new Prod();
        public imposto Imposto { get; set; } = new imposto();
        /// <summary>
        /// vItem is stored as given; nothing here derives it from Prod or imposto.
        /// </summary>
        public double vItem { get; set; }
    }

    public class Prod
    {
        public int nItem { get; set; }
        public long CdItem { get; set; }
        public string cProd { get; set; }
        public string cEAN { get; set; }
        public string xProd { get; set; }
        public string NCM { get; set; }
        /// <summary>
        /// Because CEST is an int, leading zeros are not held, unlike NCM, which is a string.
        /// </summary>
        public int CEST { get; set; }
        public string cBenef { get; set; }
        public string EXTIPI { get; set; }
        public string CFOP { get; set; }
        public string uCom { get; set; }
        /// <summary>
        /// The quantities and values are doubles, so for example 0.1 + 0.2 gives
        /// 0.30000000000000004. Round them before summing or comparing totals.
        /// </summary>
        public double qCom { get; set; }
        public double vUnCom { get; set; }
        /// <summary>
        /// vProd is stored and not computed here from qCom and vUnCom.
        /// </summary>
        public double vProd { get; set; }
        public string cEANTrib { get; set; }
        public string uTrib { get; set; }
        public double qTrib { get; set; }
        public double vUnTrib { get; set; }
        public double vFrete { get; set; }
        public double vSeg { get; set; }
        public double vDesc { get; set; }
        public double vOutro { get; set; }
        public enumIndicadorTotal indTot { get; set; }
        /// <summary>
        /// Starts as an empty list; no entries means no batch data for the item.
        /// </summary>
        public List<Rastro> rastro { get; set; } = new List<Rastro>();
    }

    public class Rastro
    {
        public string nLote { get; set; }
        public double qLote { get; set; }
        /// <summary>
        /// An unset date stays DateTime.MinValue.
        /// </summary>
        public DateTime dFab { get; set; }
        public DateTime dVal { get; set; }
    }

    public class imposto
    {
        public ICMS ICMS { get; set; } = new ICMS();
        public PIS PIS { get; set; } = new PIS();
        public COFINS COFINS { get; set; } = new COFINS();
        public ISSQN ISSQN { get; set; } = new ISSQN();
        public IBSCBS IBSCBS { get; set; } = new IBSCBS();
    }

    public class ICMS
    {
        public enumOrigemMercadoria orig { get; set; }
        public string CST { get; set; }
        /// <summary>
        /// CST is held as a string and CSOSN as an int, so CSOSN has no "not set" value apart from
        /// 0.
        /// </summary>
        public int CSOSN { get; set; }
        public enumDeterminacaoBaseIcms modBC { get; set; }
        public double vBC { get; set; }
        public double pRedBC { get; set; }
        public double pICMS { get; set; }
        public double vICMS { get; set; }
        public double vBCFCP { get; set; }
        public double pFCP { get; set; }
        public double vFCP { get; set; }
        public enumDeterminacaoBaseIcmsST modBCST { get; set; }
        public double pMVAST { get; set; }
        public double vBCST { get; set; }
        public double pICMSST { get; set; }
        public double vICMSST { get; set; }
        public double vBCFCPST { get; set; }
        public double pFCPST { get; set; }
        public double vFCPST { get; set; }
        public double vBCSTRet { get; set; }
        public double pST { get; set; }
        public double vICMSSubstituto { get; set; }
        public double vICMSSTRet { get; set; }
        public double vBCFCPSTRet { get; set; }
        public double pFCPSTRet { get; set; }
        public double vFCPSTRet { get; set; }
        public double pRedBCEfet { get; set; }
        public double vBCEfet { get; set; }
        public double pICMSEfet { get; set; }
        public double vICMSEfet { get; set; }
        public double vICMSDeson { get; set; }
        public int motDesICMS { get; set; }
        /// <summary>
        /// indDeduzDeson is an int, not an enum, so any value passes here.
        /// </summary>
        public int indDeduzDeson { get; set; }
    }

    public class PIS
    {
        public string CST { get; set; }
        public double vBC { get; set; }
        public double pPIS { get; set; }
        public double vPIS { get; set; }
        public double qBCProd { get; set; }
        public double vAliqProd { get; set; }
    }

    public class COFINS
    {
        public string CST { get; set; }
        public double vBC { get; set; }
        public double pCOFINS { get; set; }
        public double vCOFINS { get; set; }
        public double qBCProd { get; set; }
        public double vAliqProd { get; set; }
        public double vBCProd { get; set; }
    }

    public class ISSQN
    {
        public double vBC { get; set; }
        public double vAliq { get; set; }
        public double vISSQN { get; set; }
        public int cMunFG { get; set; }
        public string cListServ { get; set; }
        public enumIndISS indISS { get; set; }
        public int cMun { get; set; }
        public int cPais { get; set; }
        public bool indIncentivo { get; set; }
    }

    /// <summary>
    /// IBS/CBS group of the tax reform (NT 2025.002).
    /// </summary>
    public class IBSCBS
    {
        public string CST { get; set; }
        public string CClassTrib { get; set; }
        public GIBSCBS GIBSCBS { get; set; } = new GIBSCBS();
    }

    public class GIBSCBS
    {
        public double VBC { get; set; }
        public GIBSUF GIBSUF { get; set; } = new GIBSUF();
        public GIBSMun GIBSMun { get; set; } = new GIBSMun();
        public double VIBS { get; set; }
        public GCBS GCBS { get; set; } = new GCBS();
    }

    public class GIBSUF
    {
        public double PIBSUF { get; set; }
        public GIBSUFGDIF GIBSUFGDIF { get; set; } = new GIBSUFGDIF();
        public GIBSUFGRED GIBSUFGRED { get; set; } = new GIBSUFGRED();
        public double VIBSUF { get; set; }
    }

    public class GIBSUFGDIF
    {
        /// <summary>
        /// Each deferral and reduction group keeps its percentage and value side by side. They are
        /// independent properties, and nothing here keeps them consistent.
        /// </summary>
        public double GIBSUFGDIFPDIF { get; set; }
        public double GIBSUFGDIFVDIF { get; set; }
    }

    public class GIBSUFGRED
    {
        public double PIBSUFREDALIQ { get; set; }
        public double PIBSUFALIQEFET { get; set; }
    }

    public class GIBSMun
    {
        public double PIBSMun { get; set; }
        public GIBSMUNGDIF GIBSMUNGDIF { get; set; } = new GIBSMUNGDIF();
        public GIBSMUNGRED GIBSMUNGRED { get; set; } = new GIBSMUNGRED();
        public double VIBSMun { get; set; }
    }

    public class GIBSMUNGDIF
    {
        public double GIBSMUNGDIFPDIF { get; set; }
        public double GIBSMUNGDIFVDIF { get; set; }
    }

    public class GIBSMUNGRED
    {
        public double PIBSMUNREDALIQ { get; set; }
        public double PIBSMUNALIQEFET { get; set; }
    }

    public class GCBS
    {
        public double PCBS { get; set; }
        public GCBSGDIF GCBSGDIF { get; set; } = new GCBSGDIF();
        public GCBSGRED GCBSGRED { get; set; } = new GCBSGRED();
        public double VCBS { get; set; }
    }

    public class GCBSGDIF
    {
        public double GCBSGDIFPDIF { get; set; }
        public double GCBSGDIFVDIF { get; set; }
    }

    public class GCBSGRED
    {
        public double PCBSREDALIQ { get; set; }
        public double PCBSALIQEFET { get; set; }
    }
}
