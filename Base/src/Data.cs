/*
 * Acts on a reply frame that ReadData.GetData has checked. Byte 5 selects the message, and only
 * two replies change state: an information reply, which feeds InfoAboutDevice and the State flags,
 * and a 0x82 reply, which feeds nIndexData and bAesSet.
 */
using System;
using Программатор_DALDARA;
using System.Windows.Forms;

namespace Base
{
    class Data
    {
        private InfoDevice DeviceInfo;

        public void DATA(byte[] byArray)
        {
            try
            {
                // Byte 4 is zero in frames without data, as in the acknowledgements ReadData
                // builds; such frames are ignored.
                if (byArray[4] != 0)
                {
                    switch (byArray[5])
                    {
                        case (byte)MSG.MSG_ERROR: break;
                        case 0x82:
                            //AesSet
                            if (State.bAesSetLoad)
                            {
                                State.nIndexData++;
                                State.bAesSet = true;
                            }
                            break;
                        case (byte)MSG.MSG_RESET: break;
                        case 0xFA: break;

                        case 0xFB: break;
                        case (byte)MSG.MSG_INFO_GET:
                            // Bytes 6 to 11 carry the six fields; a frame shorter than 12 bytes
                            // throws, and the catch logs it.
                            DeviceInfo.nTypyDevice = (byArray[6]);
                            DeviceInfo.nCounterSh = (byArray[7]);
                            DeviceInfo.nNumberRevisionProgramSoft = (byArray[8]);
                            DeviceInfo.nNumberProgramSoft = (byArray[9]);
                            DeviceInfo.nNumberRevisionDevice = (byArray[10]);
                            DeviceInfo.nNumberRevisionHardware = (byArray[11]);
                            InfoAboutDevice.SetInfoDevice(DeviceInfo);

                            if (State.bGetInfoSystem)
                            {
                                State.bUpdateInfoOnForm = true;
                            }
                            State.bGetInfoSystem = false;
                            break;
                    }
                }

            }
            catch (Exception ex)
            {
                CError.WriteErrorFile(ex);
                MessageBox.Show(ex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
