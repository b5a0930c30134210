using System.Runtime.InteropServices;

namespace Dravitec.Services
{
    /// <summary>
    /// The block exchanged with KEYCHK of the USB authorization key's KeyChk.dll
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public unsafe struct SecureCommunicationBlock
    {
        public fixed byte scb_id[5];
        public ushort func_code;
        public ushort err_code;
        public uint pin;
        public fixed byte prod_id[9];
        public ushort ecl;
        public ushort feature_flags;
    }
}
