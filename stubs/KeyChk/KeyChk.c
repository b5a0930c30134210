/*
 * Stand-in for KeyChk.dll, the driver library of the USB authorization key (a device that is not
 * part of these sources). Built with gcc into KeyChk.dll beside the tests. KEYCHK always answers
 * that no key is present, so neither the SA nor the IP licence is ever found.
 */
#include <stdint.h>

#pragma pack(push, 1)
typedef struct
{
    uint8_t scb_id[5];
    uint16_t func_code;
    uint16_t err_code;
    uint32_t pin;
    uint8_t prod_id[9];
    uint16_t ecl;
    uint16_t feature_flags;
} SecureCommunicationBlock;
#pragma pack(pop)

#define ERR_NO_KEY 0x6240

void KEYCHK(SecureCommunicationBlock *scb)
{
    scb->err_code = ERR_NO_KEY;
    scb->feature_flags = 0;
}
