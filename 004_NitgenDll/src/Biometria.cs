/*
 * Wraps the NBioBSP fingerprint SDK to capture and compare fingerprint templates held as text.
 * Cadastrar and the one-argument Comparar each create their own NBioAPI instance, open the reader
 * with automatic device selection, do one operation and close the reader. The two-argument
 * Comparar matches two stored templates without opening the reader. Results come back as strings
 * (a template, "OK" or one of the message constants) or as a bool.
 */
using System;
using NITGEN.SDK.NBioBSP;

namespace Nitgen.Dll
{
	public class Biometria
    {
        /// <summary>
        /// These messages are also return values, so callers of Cadastrar must compare the result
        /// against them to tell an error from a captured template.
        /// </summary>
        public const string IniciarLeitor = "Erro ao iniciar leitor biométrico.";
        public const string FecharLeitor = "Erro ao fechar leitor biométrico.";
        public const string Verificacao = "Erro na comparação entre digitais.";
        public const string Leitura = "Erro na leitura da digital.";
        public const string DigitalNaoConfere = "Digital não confere.";

        public string Cadastrar()
        {
            NBioAPI m_NBioAPI = new NBioAPI();

            NBioAPI.Type.HFIR hNewFIR;
            NBioAPI.Type.FIR_TEXTENCODE m_TextFIR;
            string ret;

            if (m_NBioAPI.OpenDevice(NBioAPI.Type.DEVICE_ID.AUTO) == NBioAPI.Error.NONE)
            {
                if (m_NBioAPI.Enroll(out hNewFIR, null) != NBioAPI.Error.NONE)
                {
                    ret = Leitura;

                }
                else
                {
                    // The enrolled handle is converted to text, and that text is the value
                    // returned and later passed to Comparar.
                    m_NBioAPI.GetTextFIRFromHandle(hNewFIR, out m_TextFIR, true);
                    ret = m_TextFIR.TextFIR;
                }

                // A close failure overwrites the earlier result, so even a successful capture is
                // then reported only as FecharLeitor.
                if (m_NBioAPI.CloseDevice(NBioAPI.Type.DEVICE_ID.AUTO) != NBioAPI.Error.NONE)
                {
                    ret = FecharLeitor;
                }
            }
            else
            {
                ret = IniciarLeitor;
            }

            return ret;
        }

        public string Comparar(string strBiometria)
        {
            // Stays "OK" only when Verify succeeds, the finger matches and the reader closes
            // without error.
            string ret = "OK";
            bool blnResult;
            NBioAPI m_NBioAPI = new NBioAPI();
            NBioAPI.Type.FIR_TEXTENCODE m_TextFIR = new NBioAPI.Type.FIR_TEXTENCODE();

            if (m_NBioAPI.OpenDevice(NBioAPI.Type.DEVICE_ID.AUTO) == NBioAPI.Error.NONE)
            {
                
                m_TextFIR.TextFIR = strBiometria;
                NBioAPI.Type.FIR_PAYLOAD m_Payload = new NBioAPI.Type.FIR_PAYLOAD();
                // Verify reads a live finger from the open reader and compares it with the
                // supplied template, setting blnResult.
                if (m_NBioAPI.Verify(m_TextFIR, out blnResult, m_Payload) != NBioAPI.Error.NONE)
                {
                    ret = Verificacao;
                }
                else
                {
                    if (blnResult == false)
                    {
                        ret = DigitalNaoConfere;
                    }
                }

                // As in Cadastrar, a close failure replaces any match or mismatch result.
                if (m_NBioAPI.CloseDevice(NBioAPI.Type.DEVICE_ID.AUTO) != NBioAPI.Error.NONE)
                {
                    ret = FecharLeitor;
                }
            }
            else
            {
                ret = IniciarLeitor;
            }

            return ret;
        }

        public bool Comparar(string strBiometria1, string strBiometria2)
        {
            bool retorno = true;
            bool blnResult;
            NBioAPI m_NBioAPI = new NBioAPI();
            
            NBioAPI.Type.FIR_TEXTENCODE m_TextFIR1 = new NBioAPI.Type.FIR_TEXTENCODE();
            m_TextFIR1.TextFIR = strBiometria1;
            NBioAPI.Type.FIR_TEXTENCODE m_TextFIR2 = new NBioAPI.Type.FIR_TEXTENCODE();
            m_TextFIR2.TextFIR = strBiometria2;

            NBioAPI.Type.FIR_PAYLOAD m_Payload = new NBioAPI.Type.FIR_PAYLOAD();
            
            // VerifyMatch compares the two text templates directly, with no live capture.
            uint ret = m_NBioAPI.VerifyMatch(m_TextFIR1, m_TextFIR2, out blnResult, m_Payload);
            m_NBioAPI.CloseDevice(NBioAPI.Type.DEVICE_ID.AUTO);

            // An SDK error and a mismatch both give false, so the caller cannot tell them apart.
            if (ret != NBioAPI.Error.NONE)
            {
                retorno = false;
            }
            else
            {
                if (blnResult == false)
                {
                    retorno = false;
                }
            }

            return retorno;
        }
	}
}
