using Dravitec.Helpers;
using Dravitec.Models;
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Dravitec.Services
{
    /// <summary>
    /// Both public checks pass a product text and number to the native key checker and read its
    /// answer from the block it fills in.
    /// </summary>
    public class KeyCheck
    {
        const string SA_LICENSE_TEXT = "AB3SA";
        const uint SA_LICENSE_NO = 735238611;

        const string IP_LICENSE_TEXT = "AB3IP";
        const uint IP_LICENSE_NO = 2745735680;

        [DllImport("KeyChk.dll", EntryPoint = "KEYCHK", CallingConvention = CallingConvention.StdCall)]
        private static extern void KEYCHK(ref SecureCommunicationBlock scb);

        /// <summary>
        /// Builds a block from the given text and number and has the native call fill it. It then
        /// reads the error code, or the feature flags when checkForUprade is true.
        /// </summary>
        unsafe static private bool CheckSCB(string licText, uint licNo, bool checkForUprade = false)
        {
            var scb = new SecureCommunicationBlock();

            // Zeroing all nine bytes leaves any bytes past a shorter text at zero.
            for (int i = 0; i < 9; i++)
            {
                scb.prod_id[i] = 0;
            }

            var arr1 = ASCIIEncoding.ASCII.GetBytes(licText);
            for (int i = 0, l = arr1.Length; i < l; i++)
            {
                scb.prod_id[i] = arr1[i];
            }

            scb.ecl = 0;
            scb.func_code = 1;

            var arr2 = ASCIIEncoding.ASCII.GetBytes("Kc.6");
            for (int i = 0; i < 4; i++)
            {
                scb.scb_id[i] = arr2[i];
            }
            scb.scb_id[4] = 0;

            scb.err_code = (char)0x6240;

            scb.pin = System.Convert.ToUInt32(licNo);

            try
            {
                // The block is passed by reference, so the native routine's results are read from
                // scb afterwards.
                KEYCHK(ref scb);
            }
            catch(Exception e)
            {
                ExceptionHelper.LogAndThrowException(e);
            }

            // In upgrade mode only feature_flags equal to one counts, and err_code is ignored.
            if (checkForUprade)
                return scb.feature_flags == 0x01;

            return scb.err_code == 0x00;
        }
        /// <summary>
        /// Note - SA license can get IP flavour if "checkForUprade" is true
        /// </summary>
        /// <returns>bool</returns>
        public static bool HasSALicense()
        {
            return CheckSCB(SA_LICENSE_TEXT, SA_LICENSE_NO);
        }

        public static bool HasIPLicense()
        {
            var hasIP = CheckSCB(IP_LICENSE_TEXT, IP_LICENSE_NO);
            // The || skips the second native call when the IP check already passed, so the method
            // returns true when either check passes.
            var hasSAwithUpgradeToIP = hasIP || CheckSCB(SA_LICENSE_TEXT, SA_LICENSE_NO, true);
            if (hasIP)
                return hasIP;

            return hasSAwithUpgradeToIP;
        }
    }
}
