// Stand-in for NITGEN.SDK.NBioBSP.NBioAPI (Nitgen eNBSP SDK .NET wrapper over NBioBSP.dll), with no reader
// attached: opening the device fails with NBioAPIERROR_DEVICE_OPEN_FAIL, live captures with DEVICE_NOT_OPENED,
// and VerifyMatch compares the two stored text FIRs it is given.
using System;

namespace NITGEN.SDK.NBioBSP
{
    public class NBioAPI
    {
        private const uint INVALID_HANDLE = 0x0001;
        private const uint INVALID_POINTER = 0x0002;
        private const uint DEVICE_OPEN_FAIL = 0x0101;
        private const uint DEVICE_NOT_OPENED = 0x0105;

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
            return DEVICE_OPEN_FAIL;
        }

        public uint CloseDevice(ushort nDeviceID)
        {
            return DEVICE_NOT_OPENED;
        }

        public uint Enroll(out Type.HFIR hNewFIR, Type.FIR_PAYLOAD payload)
        {
            hNewFIR = null;
            return DEVICE_NOT_OPENED;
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
            return DEVICE_NOT_OPENED;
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
