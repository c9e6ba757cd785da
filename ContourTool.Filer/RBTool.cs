/*
 * Checks for a hardware protect key through a native library, calling the 32-bit or 64-bit DLL
 * entry point according to IntPtr.Size. LicenseCheckRB runs InitRB, which formats the shared
 * packet, initializes it, sets standalone mode, turns the terminal-service check off and finds the
 * first key for a developer ID. It then reads a 16-bit word for an application number and turns
 * the outcome into a return code and a message. All native calls share the static ApiPacket and
 * leave their result in Status, which GetLastStatusStrRB turns into text.
 */
using System;
using System.Runtime.InteropServices;

namespace ContourTool.Filer
{
    public static class RBTool
    {
        /// <summary>
        /// Caption of the license error dialog shown in Filer.Save.
        /// </summary>
        public static string ProductName = "RBTool";
        #region staticな変数
        /// <summary>
        /// プロテクトキーにアクセスするためのAPIパケット用の配列
        /// </summary>
        private static UInt32[] ApiPacket = new UInt32[(1028 / 4) + 1];
        /// <summary>
        /// APIパケットのサイズ(Byte単位)
        /// </summary>
        private const int SPRO_APIPACKET_SIZE = 1028;
        /// <summary>
        /// プロテクトキーへの直前のAPI呼び出しの結果
        /// </summary>
        private static int Status = -999;
        /// <summary>
        /// API呼び出しの成功を示す定数
        /// </summary>
        private const int SP_SUCCESS = 0;
        /// <summary>
        /// ライセンス管理機能との通信先の設定に使用する。
        /// RNBO_SPN_LOCAL 同一マシン上のライセンス管理機能
        /// RNBO_STANDALONE ライセンスサーバーと通信を行わないモード
        /// </summary>
        private const string RNBO_SPN_LOCAL = "RNBO_SPN_LOCAL";
        /// <summary>
        /// This is the only mode InitRB passes to SetContactServer, and on 32-bit that call is
        /// skipped.
        /// </summary>
        private const string RNBO_STANDALONE = "RNBO_STANDALONE";
        /// <summary>
        /// Sent to CheckTerminalService by InitRB; 32-bit processes skip that call.
        /// </summary>
        private const UInt32 SP_TERM_SERV_CHECK_OFF = 0;

        /// <summary>
        /// GetLastStatusStrRB indexes this array directly by Status, so each entry's position must
        /// equal its code: index 3 is UNIT_NOT_FOUND and index 12 is ERR_DRIVER_NOT_INSTALLED. The
        /// UNKNOWN(nnn) entries keep the later names at their positions.
        /// </summary>
        private static string[] ErrMsg = {
                       "SUCCESS",
                       "INVALID_FUNCTION_CODE",
                       "INVALID_PACKET",
                       "UNIT_NOT_FOUND" ,
                       "ACCESS_DENIED"  ,
                       "INVALID_MEMORY_ADDRESS"   ,
                       "INVALID_ACCESS_CODE"      ,
                       "PORT_IS_BUSY"   ,
                       "WRITE_NOT_READY"    ,
                       "NO_PORT_INSTALLED"      ,
                       "ALREADY_ZERO"   ,
                       "UNKNOWN(011)"   ,
                       "ERR_DRIVER_NOT_INSTALLED"  ,
                       "IO_COMMUNICATIONS_ERROR"   ,
                       "UNKNOWN(014)"   ,
                       "PACKET_TOO_SMALL"  ,
                       "INVALID_PARAMETER" ,
                       "MEM_ACCESS_ERROR"  ,
                       "VERSION_NOT_SUPPORTED" ,
                       "OS_NOT_SUPPORTED"  ,
                       "QUERY_TOO_LONG"    ,
                       "INVALID_COMMAND"   ,
                       "UNKNOWN(022)"   ,
                       "UNKNOWN(023)"   ,
                       "UNKNOWN(024)"   ,
                       "UNKNOWN(025)"   ,
                       "UNKNOWN(026)"   ,
                       "UNKNOWN(027)"   ,
                       "UNKNOWN(028)"   ,
                       "MEM_ALIGNMENT_ERROR"   ,
                       "DRIVER_IS_BUSY"    ,
                       "PORT_ALLOCATION_FAILURE"   ,
                       "PORT_RELEASE_FAILURE"  ,
                       "UNKNOWN(033)"   ,
                       "UNKNOWN(034)"   ,
                       "UNKNOWN(035)"   ,
                       "UNKNOWN(036)"   ,
                       "UNKNOWN(037)"   ,
                       "UNKNOWN(038)"   ,
                       "ACQUIRE_PORT_TIMEOUT"  ,
                       "UNKNOWN(040)"   ,
                       "UNKNOWN(041)"   ,
                       "SIGNAL_NOT_SUPPORTED"  ,
                       "UNKNOWN(043)"   ,
                       "UNKNOWN_MACHINE"   ,
                       "SYS_API_ERROR" ,
                       "UNIT_IS_BUSY"  ,
                       "INVALID_PORT_TYPE" ,
                       "INVALID_MACH_TYPE" ,
                       "INVALID_IRQ_MASK"  ,
                       "INVALID_CONT_METHOD"   ,
                       "INVALID_PORT_FLAGS"    ,
                       "INVALID_LOG_PORT_CFG"  ,
                       "INVALID_OS_TYPE"   ,
                       "INVALID_LOG_PORT_NUM"  ,
                       "UNKNOWN(055)"   ,
                       "INVALID_ROUTER_FLGS"   ,
                       "INIT_NOT_CALLED"   ,
                       "DRVR_TYPE_NOT_SUPPORTED"   ,
                       "FAIL_ON_DRIVER_COMM"   ,
                       "SERVER_PROBABLY_NOT_UP"    ,
                       "UNKNOWN_HOST"  ,
                       "SENDTO_FAILED" ,
                       "SOCKET_CREATION_FAILED"    ,
                       "NORESOURCES"   ,
                       "BROADCAST_NOT_SUPPORTED"   ,
                       "BAD_SERVER_MESSAGE"    ,
                       "NO_SERVER_RUNNING" ,
                       "NO_NETWORK"    ,
                       "NO_SERVER_RESPONSE"    ,
                       "NO_LICENSE_AVAILABLE"  ,
                       "INVALID_LICENSE"   ,
                       "INVALID_OPERATION" ,
                       "BUFFER_TOO_SMALL"  ,
                       "INTERNAL_ERROR"    ,
                       "PACKET_ALREADY_INITIALIZED"    ,
                       "PROTOCOL_NOT_INSTALLED"    ,
                       "UNKNOWN(077)"   ,
                       "UNKNOWN(078)"   ,
                       "UNKNOWN(079)"   ,
                       "UNKNOWN(080)"   ,
                       "UNKNOWN(081)"   ,
                       "UNKNOWN(082)"   ,
                       "UNKNOWN(083)"   ,
                       "UNKNOWN(084)"   ,
                       "UNKNOWN(085)"   ,
                       "UNKNOWN(086)"   ,
                       "UNKNOWN(087)"   ,
                       "UNKNOWN(088)"   ,
                       "UNKNOWN(089)"   ,
                       "UNKNOWN(090)"   ,
                       "UNKNOWN(091)"   ,
                       "UNKNOWN(092)"   ,
                       "UNKNOWN(093)"   ,
                       "UNKNOWN(094)"   ,
                       "UNKNOWN(095)"   ,
                       "UNKNOWN(096)"   ,
                       "UNKNOWN(097)"   ,
                       "UNKNOWN(098)"   ,
                       "UNKNOWN(099)"   ,
                       "UNKNOWN(100)"   ,
                       "NO_LEASE_FEATURE"  ,
                       "LEASE_EXPIRED" ,
                       "COUNTER_LIMIT_REACHED" ,
                       "NO_DIGITAL_SIGNATURE"  ,
                       "SYS_FILE_CORRUPTED"    ,
                       "STRING_BUFFER_TOO_LONG"    ,
                       "INVALID_DEV_CODE"  ,
                       "DEVID_DOES_NOT_MATCH"  ,
                       "DEVICE_SHARING_DETECTED"   ,
                       "SERVER_VERSION_NOT_SUPPORTED"  ,
                       "FILE_NOT_FOUND"    ,
                       "PATH_TOO_LONG"     ,
                       "SOFT_DB_CORRUPT"   ,
                       "SOFT_DB_RESTORE_DETECTED"  ,
                       "PRST_DATA_CORRUPT"     ,
                       "SECURITY_RUNTIME_NOT_DETECTED" ,
                       "TIME_TAMPER_DETECTED"  ,
                       "END_DATE_REACHED"  ,
                       "START_DATE_NOT_REACHED"    ,
                       "HOST_ID_ERROR" ,
                       "LIC_INVALID"   ,
                       "LIC_RUN_TIME_ERROR"    ,
                       "LIC_MEMORY_CORRUPTED"  ,
                       "NOT_ENOUGH_MEMORY" ,
                       "IP_ADDRESS_BLOCKED"    ,
                       "SERVER_OUT_OF_WORKING_TIME",
                        "SECURITY_RUNTIME_VERSION_MISMATCH"
            };
        #endregion

        #region アプリのために使用する関数

        /// <summary>
        /// ライセンス確認を行う。
        /// </summary>
        static public int LicenseCheckRB(int anAppNo, out string aMessage)
        {
            // Passes a fixed developer ID, so callers only choose the application number.
            return LicenseCheckRB(anAppNo,out aMessage, 0xBD54);
        }

        /// <summary>
        /// ライセンス確認を行う。
        /// </summary>
        static public int LicenseCheckRB(int anAppNo, out string aMessage, int aDevID)
        {
            int iAdress;
            int iData;
            int iRet;
            int iResult;

            // Return codes: -1 driver missing, -2 key not found, -3 other init failure, -4 read
            // failure, -5 word is zero, -6 exception. A word other than 0 or 0xFFFF is returned as
            // it is, and 0 comes back for 0xFFFF or for anAppNo of 0 or less. Callers treat only
            // negative values as failure. The -5 and positive returns leave aMessage empty.
            aMessage = "";
            try
            {
                iResult = InitRB(aDevID);
                // 12 and 58 are the ErrMsg positions of ERR_DRIVER_NOT_INSTALLED and
                // DRVR_TYPE_NOT_SUPPORTED, and both get the request to install the driver.
                if(iResult == 12 || iResult == 58)
                {
                    aMessage = "Sentinelシステムドライバをインストールして下さい";
                    return -1;
                }

                // Code 3, UNIT_NOT_FOUND, gets its own return value -2, though its message is the
                // same as in the -3 case.
                if( iResult == 3 )
                {
                    aMessage = "プロテクトキーを装着して下さい\n装着済みの場合はSentinelシステムドライバを再インストールして下さい";
                    return -2;
                }
                else if (iResult != SP_SUCCESS)
                {
                    aMessage = "プロテクトキーを装着して下さい\n装着済みの場合はSentinelシステムドライバを再インストールして下さい";
                    return -3;
                }

                // With anAppNo of 0 or less no word is read, so finding the key alone returns 0.
                if ( anAppNo > 0 )
                {
                    // Slots start at 16 and are 2 apart: application 1 reads 16, 3 reads 20 and 4
                    // reads 22.
                    iAdress = 16 + (anAppNo - 1) * 2;
                    iRet = ReadRB(iAdress, out iData);
                    if (iRet != SP_SUCCESS)
                    {
                        aMessage = string.Format("プロテクトキーの読み取り失敗({0})", GetLastStatusStrRB() );
                        return -4;
                    }
                    else if (iData == 0)
                    {
                        return -5;
                    }
                    else if (iData != 0xFFFF)
                    {
                        // Values from 1 to 65534 are returned and count as success for callers;
                        // 0xFFFF falls through to the final return 0.
                        return iData;
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception thrown along the way, including from the native calls, becomes -6,
                // with the exception text in the message.
                aMessage = "内部エラー(" + e.Message + ")";
                return -6;
            }
            return 0;
        }
        #endregion

        #region プロテクトキーの制御を行う関数
        /// <summary>
        /// プロテクトキーにアクセスするための事前処理
        /// 引数にデベロッパIDを指定する。
        /// </summary>
        private static int InitRB(int aDevID)
        {
            // The packet is formatted again on every check, and the size passed is the array's
            // byte length, 258 words times 4 = 1032.
            Status = RBTool.RNBOsproFormatPacket(ApiPacket, (UInt16)(ApiPacket.Length * 4));
            if (Status != SP_SUCCESS)
            {
                return Status;
            }
            // Each step stores its result in Status and returns at the first nonzero one, so after
            // a failure Status holds the failing step's code.
            Status = RBTool.RNBOsproInitialize(ApiPacket);
            if (Status != SP_SUCCESS)
            {
                return Status;
            }
            Status = RBTool.RNBOsproSetContactServer(ApiPacket, RNBO_STANDALONE);
            if (Status != SP_SUCCESS)
            {
                return Status;
            }
            Status = RBTool.RNBOsproCheckTerminalService(ApiPacket, SP_TERM_SERV_CHECK_OFF);
            if (Status != SP_SUCCESS)
            {
                return Status;
            }
            // Finding the key is the last step, and its result is returned whether it succeeded or
            // not.
            Status = RBTool.RNBOsproFindFirstUnit(ApiPacket, (UInt16)aDevID);

            return Status;
        }

        /// <summary>
        /// プロテクトキーのデータを読み取る。
        /// </summary>
        private static int ReadRB(int anAdress, out int aData)
        {
            ushort uData;
            // The address is narrowed to UInt16 and the word read is widened to int, so aData lies
            // from 0 to 65535.
            Status = RBTool.RNBOsproRead(ApiPacket, (UInt16)(anAdress), out uData);
            aData = Convert.ToInt32(uData);
            return Status;
        }
        /// <summary>
        /// 最後に発行したAPIの処理結果を返す
        /// </summary>
        /// <returns>処理結果がErrMsgの範囲外の場合は未定義と表記したものを返す</returns>
        private static String GetLastStatusStrRB()
        {
            // Native results are UInt16, so after any call Status is 0 or more. Only the initial
            // -999 reaches the not-yet-called branch, and codes past the end of the table, such as
            // 200, get the undefined-code text.
            if (RBTool.Status >= 0 && RBTool.Status < ErrMsg.Length){
                return RBTool.ErrMsg[RBTool.Status];
            }
            else if( RBTool.Status < 0 )
            {
                return "APIがまだ呼ばれていません";
            }
            else
            {
                return "未定義のエラーコード(" + RBTool.Status + ")です";
            }
        }

        #region RNBO用のメソッドが32ビットと64ビットで違うので、いずれかを選択して呼び出すようにする必要があるもの
        /// <summary>
        /// Each wrapper picks the import by pointer size, where 4 bytes means a 32-bit process, and
        /// both imports share one entry point name.
        /// </summary>
        private static UInt16 RNBOsproFormatPacket(UInt32[] thePacket, UInt16 thePacketSize)
        {
            if (IntPtr.Size == 4)
                return RNBOsproFormatPacket_32(thePacket, thePacketSize);
            else
                return RNBOsproFormatPacket_64(thePacket, thePacketSize);
        }
        /// <summary>
        /// [Out] copies what the native side writes back into the managed array, which is how
        /// formatting fills ApiPacket.
        /// </summary>
        [DllImport("sx32w.dll", EntryPoint = "RNBOsproFormatPacket")]
        private static extern UInt16 RNBOsproFormatPacket_32([Out] UInt32[] thePacket, [In] UInt16 thePacketSize);
        [DllImport("sx32w_64.dll", EntryPoint = "RNBOsproFormatPacket")]
        private static extern UInt16 RNBOsproFormatPacket_64([Out] UInt32[] thePacket, [In] UInt16 thePacketSize);


        private static UInt16 RNBOsproInitialize(UInt32[] thePacket)
        {
            if (IntPtr.Size == 4)
                return RNBOsproInitialize_32(thePacket);
            else
                return RNBOsproInitialize_64(thePacket);
        }
        [DllImport("sx32w.dll", EntryPoint = "RNBOsproInitialize")]
        private static extern UInt16 RNBOsproInitialize_32([Out] UInt32[] thePacket);
        [DllImport("sx32w_64.dll", EntryPoint = "RNBOsproInitialize")]
        private static extern UInt16 RNBOsproInitialize_64([Out] UInt32[] thePacket);

        /// <summary>
        /// On 32-bit no native call is made and success is reported, so InitRB goes on; this entry
        /// point has no 32-bit import.
        /// </summary>
        private static UInt16 RNBOsproSetContactServer(UInt32[] thPacket, string serverName)
        {
            if (IntPtr.Size == 4)
                return 0; // 仕様
            else
                return RNBOsproSetContactServer_64(thPacket, serverName);
        }
        [DllImport("sx32w_64.dll", EntryPoint = "RNBOsproSetContactServer")]
        private static extern UInt16 RNBOsproSetContactServer_64([In] UInt32[] thPacket, [In] string termserv);

        /// <summary>
        /// Same 32-bit shortcut as SetContactServer; the 64-bit import receives
        /// SP_TERM_SERV_CHECK_OFF from InitRB.
        /// </summary>
        private static UInt16 RNBOsproCheckTerminalService(UInt32[] thPacket, UInt32 termserv)
        {
            if (IntPtr.Size == 4)
                return 0; // 仕様
            else
                return RNBOsproCheckTerminalService_64(thPacket, termserv);
        }
        [DllImport("sx32w_64.dll", EntryPoint = "RNBOsproCheckTerminalService")]
        private static extern UInt16 RNBOsproCheckTerminalService_64([In] UInt32[] thPacket, [In] UInt32 termserv);

        /// <summary>
        /// InitRB calls this last, after the packet has been formatted, initialized and configured.
        /// </summary>
        private static UInt16 RNBOsproFindFirstUnit(UInt32[] thPacket, UInt16 devleoperID)
        {
            if (IntPtr.Size == 4)
                return RNBOsproFindFirstUnit_32(thPacket, devleoperID);
            else
                return RNBOsproFindFirstUnit_64(thPacket, devleoperID);
        }
        [DllImport("sx32w.dll", EntryPoint = "RNBOsproFindFirstUnit")]
        private static extern UInt16 RNBOsproFindFirstUnit_32([In] UInt32[] thPacket, [In] UInt16 devleoperID);
        [DllImport("sx32w_64.dll", EntryPoint = "RNBOsproFindFirstUnit")]
        private static extern UInt16 RNBOsproFindFirstUnit_64([In] UInt32[] thPacket, [In] UInt16 devleoperID);


        /// <summary>
        /// Used only by ReadRB; the word comes back through the out parameter and the status
        /// through the return value.
        /// </summary>
        private static UInt16 RNBOsproRead(UInt32[] thePacket, UInt16 address, out UInt16 data)
        {
            if (IntPtr.Size == 4)
                return RNBOsproRead_32(thePacket, address, out data);
            else
                return RNBOsproRead_64(thePacket, address, out data);
        }
        [DllImport("sx32w.dll", EntryPoint = "RNBOsproRead")]
        private static extern UInt16 RNBOsproRead_32([In] UInt32[] thePacket, [In] UInt16 address, out UInt16 data);
        [DllImport("sx32w_64.dll", EntryPoint = "RNBOsproRead")]
        private static extern UInt16 RNBOsproRead_64([In] UInt32[] thePacket, [In] UInt16 address, out UInt16 data);

        #endregion


        #endregion
    }
}
