// Stand-in for NITGEN.SDK.NBioBSP.NBioAPI (Nitgen eNBSP SDK .NET wrapper over NBioBSP.dll). The reader is the file
// digital.txt in the working folder (beside the exe when started by stubs/start.sh): no file, no reader (opening the
// device fails with NBioAPIERROR_DEVICE_OPEN_FAIL); its first line names the finger on the reader (empty: no finger).
// A capture (Enroll, Verify) reads that finger and makes its text FIR from it (a SHA-256 of the finger's name);
// Verify compares the captured finger with a stored text FIR, VerifyMatch compares two stored text FIRs.
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace NITGEN.SDK.NBioBSP
{
    public class NBioAPI
    {
        private const uint INVALID_HANDLE = 0x0001;
        private const uint INVALID_POINTER = 0x0002;
        private const uint DEVICE_OPEN_FAIL = 0x0101;
        private const uint DEVICE_NOT_OPENED = 0x0105;
        private const uint CAPTURE_FAIL = 0x0201; // the stand-in's code: no finger on the reader

        private bool aberto;

        public class Error
        {
            public const uint NONE = 0;
        }

        public class Type
        {
            public class DEVICE_ID
            {
                public const ushort AUTO = 0x00FF;
            }

            public class HFIR
            {
                internal string Texto;
            }

            public class FIR_TEXTENCODE
            {
                public string TextFIR;
            }

            public class FIR_PAYLOAD
            {
            }
        }

        public uint OpenDevice(ushort nDeviceID)
        {
            aberto = File.Exists("digital.txt");
            return aberto ? Error.NONE : DEVICE_OPEN_FAIL;
        }

        public uint CloseDevice(ushort nDeviceID)
        {
            if (!aberto)
                return DEVICE_NOT_OPENED;
            aberto = false;
            return Error.NONE;
        }

        // The text FIR of the finger now on the reader, or null when there is none.
        private string Captura()
        {
            string dedo = aberto && File.Exists("digital.txt") ? (File.ReadAllLines("digital.txt").FirstOrDefault() ?? "").Trim() : "";
            if (dedo.Length == 0)
                return null;
            using (var sha = SHA256.Create())
                return "NBFIR" + Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(dedo)));
        }

        public uint Enroll(out Type.HFIR hNewFIR, Type.FIR_PAYLOAD payload)
        {
            hNewFIR = null;
            if (!aberto)
                return DEVICE_NOT_OPENED;
            string fir = Captura();
            if (fir == null)
                return CAPTURE_FAIL;
            hNewFIR = new Type.HFIR { Texto = fir };
            return Error.NONE;
        }

        public uint GetTextFIRFromHandle(Type.HFIR hFIR, out Type.FIR_TEXTENCODE textFIR, bool bIsWide)
        {
            textFIR = null;
            if (hFIR == null)
                return INVALID_HANDLE;
            textFIR = new Type.FIR_TEXTENCODE { TextFIR = hFIR.Texto };
            return Error.NONE;
        }

        public uint Verify(Type.FIR_TEXTENCODE storedFIR, out bool bResult, Type.FIR_PAYLOAD payload)
        {
            bResult = false;
            if (!aberto)
                return DEVICE_NOT_OPENED;
            if (storedFIR == null || storedFIR.TextFIR == null)
                return INVALID_POINTER;
            string fir = Captura();
            if (fir == null)
                return CAPTURE_FAIL;
            bResult = fir == storedFIR.TextFIR;
            return Error.NONE;
        }

        public uint VerifyMatch(Type.FIR_TEXTENCODE capturedFIR, Type.FIR_TEXTENCODE storedFIR, out bool bResult, Type.FIR_PAYLOAD payload)
        {
            bResult = false;
            if (capturedFIR == null || storedFIR == null || capturedFIR.TextFIR == null || storedFIR.TextFIR == null)
                return INVALID_POINTER;
            bResult = string.Equals(capturedFIR.TextFIR, storedFIR.TextFIR, StringComparison.Ordinal);
            return Error.NONE;
        }
    }
}
