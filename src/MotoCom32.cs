/*
 * Declares static P/Invoke bindings to the native MotoCom32.dll exports, plus a nested enum of
 * numeric constants, so managed code can call the library directly. No managed logic sits in
 * between: each method forwards its arguments to the export of the same name and returns that
 * export's short result unchanged. Every import except BscOpen takes a short nCid as its first
 * argument; BscOpen instead takes a path and a mode and returns a short. Buffers cross as ref
 * byte, out double or out short, which pass only the address of one element, so callers hand in
 * the first element of an array they own and size.
 */
using System;
using System.Runtime.InteropServices;

namespace MotoCom32CS
{
	/// <summary>
	/// The class has no fields, so it holds no managed state and its members share nothing; any
	/// state across calls lives inside the native library.
	/// </summary>
	public class MotoCom32
	{
		/// <summary>
		/// The DLL is found and loaded when one of its methods is first called, not when the class
		/// loads. If it can't be found, that call throws DllNotFoundException, and an export absent
		/// from the DLL throws EntryPointNotFoundException on its first call. No CallingConvention
		/// is set, so the platform default applies to every import here.
		/// </summary>
		[DllImport("MotoCom32.dll")]
		public static extern short BscCancel(short nCid);

		[DllImport("MotoCom32.dll")]
		public static extern short BscChangeTask(short nCid, short task);

		[DllImport("MotoCom32.dll")]
		public static extern short BscClose(short nCid);

		/// <summary>
		/// h_buf and d_buf each go across as the address of a single byte, so the caller passes ref
		/// arr[0] of each array. No length goes with either one, so each array must already be
		/// large enough for whatever the native side reads or writes.
		/// </summary>
		[DllImport("MotoCom32.dll")]
		public static extern short BscCommand(short nCid, ref byte h_buf, ref byte d_buf, short fforever);

		[DllImport("MotoCom32.dll")]
		public static extern short BscConnect(short nCid);

		[DllImport("MotoCom32.dll")]
		public static extern short BscContinueJob(short nCid);

		[DllImport("MotoCom32.dll")]
		public static extern short BscConvertJobP2R(short nCid, ref byte name, ref byte framename);

		[DllImport("MotoCom32.dll")]
		public static extern short BscConvertJobR2P(short nCid, ref byte name, short cv_type, ref byte var_no);

		/// <summary>
		/// out double p passes the address of one double. To exchange several values, the caller
		/// passes out arr[0] of a double array. Because double is blittable, the element is pinned
		/// and its address is handed over, so native writes land in the array itself. Nothing tells
		/// the native side how long that array is.
		/// </summary>
		[DllImport("MotoCom32.dll")]
		public static extern short BscDCIGetPos(short nCid, out short type, out short rconf, out double p);

		[DllImport("MotoCom32.dll")]
		public static extern short BscDCIGetPos2(short nCid, out short type, out short rconf, out double p, out short axisNum);

		/// <summary>
		/// s is a byte address with no length attached, so the array behind it must already be big
		/// enough for anything written into it.
		/// </summary>
		[DllImport("MotoCom32.dll")]
		public static extern short BscDCIGetVarData(short nCid, out short type, out short rconf, out double p, ref byte s);

		/// <summary>
		/// Compared with BscDCIGetVarData, rconf widens from a 2-byte short to a 4-byte int and an
		/// axisNum output is added. out arguments must match their declared type exactly, so a
		/// short variable won't compile here.
		/// </summary>
		[DllImport("MotoCom32.dll")]
		public static extern short BscDCIGetVarDataEx(short nCid, out short type, out int rconf, out double p, ref byte s, out short axisNum);

		[DllImport("MotoCom32.dll")]
		public static extern short BscDCILoadSave(short nCid, short timec);

		[DllImport("MotoCom32.dll")]
		public static extern short BscDCILoadSaveOnce(short nCid);

		/// <summary>
		/// As with the get calls, p is the address of a double, so the caller passes the first
		/// element of the array holding the values to send.
		/// </summary>
		[DllImport("MotoCom32.dll")]
		public static extern short BscDCIPutPos(short nCid, short type, short rconf, out double p);

		[DllImport("MotoCom32.dll")]
		public static extern short BscDCIPutPos2(short nCid, short type, short rconf, out double p, short axisNum);

		[DllImport("MotoCom32.dll")]
		public static extern short BscDCIPutVarData(short nCid, short type, short rconf, out double p, ref byte s);

		[DllImport("MotoCom32.dll")]
		public static extern short BscDCIPutVarDataEx(short nCid, short type, int rconf, out double p, ref byte s, short axisNum);

		[DllImport("MotoCom32.dll")]
		public static extern short BscDeleteJob(short nCid);

		[DllImport("MotoCom32.dll")]
		public static extern short BscDisConnect(short nCid);

		/// <summary>
		/// dsize is a 4-byte int, so the value written back can be at most 2,147,483,647.
		/// </summary>
		[DllImport("MotoCom32.dll")]
		public static extern short BscDiskFreeSizeGet(short nCid, short dno, out int dsize);

		[DllImport("MotoCom32.dll")]
		public static extern short BscDownLoad(short nCid, ref byte fname);

		/// <summary>
		/// bool nFlg uses the default 4-byte Win32 BOOL marshaling, so true arrives as 1 and false
		/// as 0.
		/// </summary>
		[DllImport("MotoCom32.dll")]
		public static extern short BscDownLoadEx(short nCid, ref byte fname, ref byte srcPath, bool nFlg);

		[DllImport("MotoCom32.dll")]
		public static extern short BscEnforcedClose(short nCid);

		/// <summary>
		/// size is the only length the native side receives for fname, so it must not exceed
		/// fname's array length. With a byte[256] and size 256, all 256 bytes are available to the
		/// call.
		/// </summary>
		[DllImport("MotoCom32.dll")]
		public static extern short BscFindFirst(short nCid, ref byte fname, short size);

		[DllImport("MotoCom32.dll")]
		public static extern short BscFindFirstMaster(short nCid, ref byte fname, short size);

		[DllImport("MotoCom32.dll")]
		public static extern short BscFindNext(short nCid, ref byte fname, short size);

		[DllImport("MotoCom32.dll")]
		public static extern short BscFindNextMaster(short nCid, ref byte fname, short size);

		[DllImport("MotoCom32.dll")]
		public static extern short BscGetCartPos(short nCid, ref byte framename, short isex, out int rconf, out short toolno, out double p);

		[DllImport("MotoCom32.dll")]
		public static extern short BscGetCtrlGroup(short nCid, out short groupinf, out short taskinf);

		/// <summary>
		/// The Dx variant declares robtask and stattask as int, while the Xrc variant uses short.
		/// Since out types must match exactly, each needs variables of its own width.
		/// </summary>
		[DllImport("MotoCom32.dll")]
		public static extern short BscGetCtrlGroupDx(short nCid, out int robtask, out int stattask, out short taskinf);

		[DllImport("MotoCom32.dll")]
		public static extern short BscGetCtrlGroupXrc(short nCid, out short robtask, out short stattask, out short taskinf);

		[DllImport("MotoCom32.dll")]
		public static extern short BscGetError(short nCid);

		[DllImport("MotoCom32.dll")]
		public static extern short BscGetError2(short nCid);

		[DllImport("MotoCom32.dll")]
		public static extern short BscGetFirstAlarm(short nCid, out short data);

		[DllImport("MotoCom32.dll")]
		public static extern short BscGetFirstAlarmS(short nCid, out short data, ref byte s);

		[DllImport("MotoCom32.dll")]
		public static extern short BscGetNextAlarm(short nCid, out short data);

		[DllImport("MotoCom32.dll")]
		public static extern short BscGetNextAlarmS(short nCid, out short data, ref byte s);

		[DllImport("MotoCom32.dll")]
		public static extern short BscGetPulsePos(short nCid, out double p);

		/// <summary>
		/// bsize is the only capacity the native side is given for bufptr. Being a short, it tops
		/// out at 32,767. The count in plengets comes back through its own address.
		/// </summary>
		[DllImport("MotoCom32.dll")]
		public static extern short BscGets(short nCid, ref byte bufptr, short bsize, out short plengets);

		[DllImport("MotoCom32.dll")]
		public static extern short BscGetStatus(short nCid, out short d1, out short d2);

		[DllImport("MotoCom32.dll")]
		public static extern short BscGetUFrame(short nCid, ref byte ufname, out double p);

		/// <summary>
		/// type and varno are passed by value. pos receives results through its address, so passing
		/// the first element of a double array lets more than one value come back.
		/// </summary>
		[DllImport("MotoCom32.dll")]
		public static extern short BscGetVarData(short nCid, short type, short varno, out double pos);

		[DllImport("MotoCom32.dll")]
		public static extern short BscGetVarData2(short nCid, short type, short varno, out double pos);

		[DllImport("MotoCom32.dll")]
		public static extern short BscGetVarDataEx(short nCid, short type, short varno, out double pos, ref byte s, out short axisNum);

		[DllImport("MotoCom32.dll")]
		public static extern short BscHoldOff(short nCid);

		[DllImport("MotoCom32.dll")]
		public static extern short BscHoldOn(short nCid);

		[DllImport("MotoCom32.dll")]
		public static extern short BscHostGetVarData(short nCid, short type, short varno, out double pos, ref byte s);

		[DllImport("MotoCom32.dll")]
		public static extern short BscHostGetVarDataM(short nCid, short type, short varno, short num, out double pos);

		[DllImport("MotoCom32.dll")]
		public static extern short BscHostPutVarData(short nCid, short type, short varno, out double dat, ref byte s);

		[DllImport("MotoCom32.dll")]
		public static extern short BscHostPutVarDataM(short nCid, short type, short varno, short num, out double pos);

		[DllImport("MotoCom32.dll")]
		public static extern short BscImov(short nCid, ref byte vtype, double spd, ref byte framename, short toolno, out double p);

		[DllImport("MotoCom32.dll")]
		public static extern short BscImovEx(short nCid, ref byte vtype, double spd, ref byte framename, short toolno, out double p, short axisNum);

		[DllImport("MotoCom32.dll")]
		public static extern short BscInBytes(short nCid);

		[DllImport("MotoCom32.dll")]
		public static extern short BscIsAlarm(short nCid);

		[DllImport("MotoCom32.dll")]
		public static extern short BscIsCtrlGroup(short nCid);

		[DllImport("MotoCom32.dll")]
		public static extern short BscIsCtrlGroupDx(short nCid, out int robtask, out int stattask);

		[DllImport("MotoCom32.dll")]
		public static extern short BscIsCtrlGroupXrc(short nCid, out short robtask, out short stattask);

		[DllImport("MotoCom32.dll")]
		public static extern short BscIsCycle(short nCid);

		[DllImport("MotoCom32.dll")]
		public static extern short BscIsError(short nCid);

		[DllImport("MotoCom32.dll")]
		public static extern short BscIsErrorCode(short nCid);

		[DllImport("MotoCom32.dll")]
		public static extern short BscIsHold(short nCid);

		[DllImport("MotoCom32.dll")]
		public static extern short BscIsJobLine(short nCid);

		[DllImport("MotoCom32.dll")]
		public static extern short BscIsJobName(short nCid, ref byte jobname, short size);

		[DllImport("MotoCom32.dll")]
		public static extern short BscIsJobStep(short nCid);

		[DllImport("MotoCom32.dll")]
		public static extern short BscIsLoc(short nCid, short ispulse, out short rconf, out double p);

		[DllImport("MotoCom32.dll")]
		public static extern short BscIsPlayMode(short nCid);

		[DllImport("MotoCom32.dll")]
		public static extern short BscIsRemoteMode(short nCid);

		[DllImport("MotoCom32.dll")]
		public static extern short BscIsRobotPos(short nCid, ref byte framename, short isex, out short rconf, out short toolno, out double p);

		[DllImport("MotoCom32.dll")]
		public static extern short BscIsServo(short nCid);

		[DllImport("MotoCom32.dll")]
		public static extern short BscIsTaskInf(short nCid);

		[DllImport("MotoCom32.dll")]
		public static extern short BscIsTaskInfDx(short nCid);

		[DllImport("MotoCom32.dll")]
		public static extern short BscIsTaskInfXrc(short nCid);

		[DllImport("MotoCom32.dll")]
		public static extern short BscIsTeachMode(short nCid);

		[DllImport("MotoCom32.dll")]
		public static extern short BscJobWait(short nCid, short time);

		[DllImport("MotoCom32.dll")]
		public static extern short BscMDSP(short nCid, ref byte ptr);

		/// <summary>
		/// Three byte buffers (movtype, vtype, framename) and the double buffer p all go by
		/// address. spd, rconf and toolno are passed by value.
		/// </summary>
		[DllImport("MotoCom32.dll")]
		public static extern short BscMov(short nCid, ref byte movtype, ref byte vtype, double spd, ref byte framename, short rconf, short toolno, out double p);

		/// <summary>
		/// The Ex forms of Mov, Movj and Movl widen rconf from short to int and append a short
		/// axisNum; the other arguments keep the same order.
		/// </summary>
		[DllImport("MotoCom32.dll")]
		public static extern short BscMovEx(short nCid, ref byte movtype, ref byte vtype, double spd, ref byte framename, int rconf, short toolno, out double p, short axisNum);

		[DllImport("MotoCom32.dll")]
		public static extern short BscMovj(short nCid, double spd, ref byte framename, short rconf, short toolno, out double p);

		[DllImport("MotoCom32.dll")]
		public static extern short BscMovjEx(short nCid, double spd, ref byte framename, int rconf, short toolno, out double p, short axisNum);

		[DllImport("MotoCom32.dll")]
		public static extern short BscMovl(short nCid, ref byte vtype, double spd, ref byte framename, short rconf, short toolno, out double p);

		[DllImport("MotoCom32.dll")]
		public static extern short BscMovlEx(short nCid, ref byte vtype, double spd, ref byte framename, int rconf, short toolno, out double p, short axisNum);

		/// <summary>
		/// This is the only import without an nCid parameter. path goes as the address of its first
		/// byte, with no length. mode is a short, so a PACKET value passed here needs an explicit
		/// cast, e.g. (short)PACKET.ETHERNET is 16.
		/// </summary>
		[DllImport("MotoCom32.dll")]
		public static extern short BscOpen(ref byte path, short mode);

		[DllImport("MotoCom32.dll")]
		public static extern short BscOPLock(short nCid);

		[DllImport("MotoCom32.dll")]
		public static extern short BscOPUnLock(short nCid);

		[DllImport("MotoCom32.dll")]
		public static extern short BscOutBytes(short nCid);

		[DllImport("MotoCom32.dll")]
		public static extern short BscPMov(short nCid, ref byte movtype, ref byte vtype, double spd, short toolno, out double p);

		[DllImport("MotoCom32.dll")]
		public static extern short BscPMovEx(short nCid, ref byte movtype, ref byte vtype, double spd, short toolno, out double p, short axisNum);

		[DllImport("MotoCom32.dll")]
		public static extern short BscPMovj(short nCid, double spd, short toolno, out double p);

		[DllImport("MotoCom32.dll")]
		public static extern short BscPMovjEx(short nCid, double spd, short toolno, out double p, short axisNum);

		[DllImport("MotoCom32.dll")]
		public static extern short BscPMovl(short nCid, ref byte vtype, double spd, short toolno, out double p);

		[DllImport("MotoCom32.dll")]
		public static extern short BscPMovlEx(short nCid, ref byte vtype, double spd, short toolno, out double p, short axisNum);

		/// <summary>
		/// length is the only size that travels with bufptr, since just the first byte's address is
		/// passed.
		/// </summary>
		[DllImport("MotoCom32.dll")]
		public static extern short BscPuts(short nCid, ref byte bufptr, short length);

		[DllImport("MotoCom32.dll")]
		public static extern short BscPutUFrame(short nCid, ref byte ufname, out double p);

		[DllImport("MotoCom32.dll")]
		public static extern short BscPutVarData(short nCid, short type, short varno, out double dat);

		[DllImport("MotoCom32.dll")]
		public static extern short BscPutVarData2(short nCid, short type, short varno, out double dat, short axisNum);

		[DllImport("MotoCom32.dll")]
		public static extern short BscPutVarDataEx(short nCid, short type, short varno, out double dat, ref byte s, short axisNum);

		[DllImport("MotoCom32.dll")]
		public static extern short BscReadAlarmS(short nCid, out short data, ref byte s);

		/// <summary>
		/// stat is the address of one short, so to cover more than one value it has to be the first
		/// element of a short array. BscReadIO2 widens startadd to int, lifting the 32,767 ceiling
		/// a short start address imposes.
		/// </summary>
		[DllImport("MotoCom32.dll")]
		public static extern short BscReadIO(short nCid, short startadd, short ionum, out short stat);

		[DllImport("MotoCom32.dll")]
		public static extern short BscReadIO2(short nCid, int startadd, short ionum, out short stat);

		[DllImport("MotoCom32.dll")]
		public static extern short BscReConnect(short nCid);

		[DllImport("MotoCom32.dll")]
		public static extern short BscReset(short nCid);

		[DllImport("MotoCom32.dll")]
		public static extern short BscReStartJob(short nCid);

		[DllImport("MotoCom32.dll")]
		public static extern short BscSelectJob(short nCid, ref byte name);

		[DllImport("MotoCom32.dll")]
		public static extern short BscSelectMode(short nCid, short mode);

		[DllImport("MotoCom32.dll")]
		public static extern short BscSelLoopCycle(short nCid);

		[DllImport("MotoCom32.dll")]
		public static extern short BscSelOneCycle(short nCid);

		[DllImport("MotoCom32.dll")]
		public static extern short BscSelStepCycle(short nCid);

		[DllImport("MotoCom32.dll")]
		public static extern short BscServoOff(short nCid);

		[DllImport("MotoCom32.dll")]
		public static extern short BscServoOn(short nCid);

		[DllImport("MotoCom32.dll")]
		public static extern short BscSetBreak(short nCid, short flg);

		[DllImport("MotoCom32.dll")]
		public static extern short BscSetCom(short nCid, short port, int baud, short parity, short clen, short stp);

		[DllImport("MotoCom32.dll")]
		public static extern short BscSetCondBSC(short nCid, short timerA, short timerB, short rtyR, short rtyW);

		[DllImport("MotoCom32.dll")]
		public static extern short BscSetCtrlGroup(short nCid, short groupno);

		[DllImport("MotoCom32.dll")]
		public static extern short BscSetCtrlGroupDx(short nCid, int groupno1, int groupno2);

		[DllImport("MotoCom32.dll")]
		public static extern short BscSetCtrlGroupXrc(short nCid, short groupno1, short groupno2);

		[DllImport("MotoCom32.dll")]
		public static extern short BscSetEServer(short nCid, ref byte IPaddr);

		[DllImport("MotoCom32.dll")]
		public static extern short BscSetEServerMode(short nCid, ref byte IPaddr, short Mode);

		/// <summary>
		/// hWnd is an IntPtr, so it is pointer-sized in both 32- and 64-bit processes. IntPtr.Zero
		/// passes a null handle.
		/// </summary>
		[DllImport("MotoCom32.dll")]
		public static extern short BscSetEther(short nCid, ref byte IPaddr, short mode, IntPtr hWnd);

		[DllImport("MotoCom32.dll")]
		public static extern short BscSetLineNumber(short nCid, short line);

		[DllImport("MotoCom32.dll")]
		public static extern short BscSetMasterJob(short nCid);

		[DllImport("MotoCom32.dll")]
		public static extern short BscStartJob(short nCid);

		/// <summary>
		/// sz is the only unsigned size in the class, a ushort from 0 to 65,535, so a buffer length
		/// above 65,535 can't be expressed. hpt, dpt and rbuf each pass only a first-byte address.
		/// </summary>
		[DllImport("MotoCom32.dll")]
		public static extern short BscStatus(short nCid, ref byte hpt, ref byte dpt, ushort sz, ref byte rbuf);

		[DllImport("MotoCom32.dll")]
		public static extern short BscUpLoad(short nCid, ref byte fname);

		[DllImport("MotoCom32.dll")]
		public static extern short BscUpLoadEx(short nCid, ref byte fname, ref byte desPath, bool nFlg);

		/// <summary>
		/// Like BscReadIO, stat goes by address and startadd is a short. BscWriteIO2 takes an int
		/// start address instead.
		/// </summary>
		[DllImport("MotoCom32.dll")]
		public static extern short BscWriteIO(short nCid, short startadd, short ionum, out short stat);

		[DllImport("MotoCom32.dll")]
		public static extern short BscWriteIO2(short nCid, int startadd, short ionum, out short stat);

		/// <summary>
		/// Each Ex2 import inserts a short ctype right after nCid and otherwise keeps the arguments
		/// of BscImovEx, BscMovEx or BscPutUFrame respectively.
		/// </summary>
		[DllImport("MotoCom32.dll")]
		public static extern short BscImovEx2(short nCid, short ctype, ref byte vtype, double spd, ref byte framename, short toolno, out double p, short axisNum);

		[DllImport("MotoCom32.dll")]
		public static extern short BscMovEx2(short nCid, short ctype, ref byte movtype, ref byte vtype, double spd, ref byte framename, int rconf, short toolno, out double p, short axisNum);

		[DllImport("MotoCom32.dll")]
		public static extern short BscPutUFrameEx2(short nCid, short ctype, ref byte ufname, out double p);

		/// <summary>
		/// The enum's underlying type is int and it carries no [Flags] attribute. The low members
		/// share bits (HSLSERVER 3 is COM 1 OR LPT 2), so of all the values only ETHERNET, ESERVER
		/// and ESERVER_NO_LINGER, at 16, 256 and 4096, are single bits.
		/// </summary>
		public enum PACKET
		{
			COM = 0x01,
			LPT = 0x02,
			HSLSERVER = 0x03,
			HSLCLIENT = 0x04,
			ETHERNET = 0x10,
			/// <summary>
			/// 0x100 is 256 and 0x1000 below is 4096. Every member fits in a short (maximum
			/// 32,767), so casting any of them to short keeps its value.
			/// </summary>
			ESERVER = 0x100,
			ESERVER_NO_LINGER = 0x1000
		}
	}
}
