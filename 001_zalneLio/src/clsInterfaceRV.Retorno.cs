using System.IO;

namespace zalneLio
{
    partial class clsInterfaceRV
    {
        // Apaga o XML temporario gravado para leitura do retorno do WS
        private void ApagaXMLRetorno(string strXmlPath)
        {
            if (File.Exists(strXmlPath)) File.Delete(strXmlPath);
        }
    }
}
