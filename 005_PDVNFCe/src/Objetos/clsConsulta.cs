using System.Data;

namespace PDVNFCe.Objetos
{
    // Parts of a SELECT (fields, tables, criteria, order) and its result, passed by ref to getReg.
    public class clsConsulta
    {
        public string strCampos = string.Empty;
        public string strTabelas = string.Empty;
        public string strCriterio = string.Empty;
        public string strOrdem = string.Empty;
        public DataSet dsRet = new DataSet();
    }
}
