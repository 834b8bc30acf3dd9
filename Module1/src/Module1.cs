/*
 * Collects the native entry points this module calls (C runtime, Win32 and C++ library routines)
 * beside the static state and helpers that run managed code alongside them. Load and unload
 * bookkeeping is shared through the cja counter: Initialize raises it before dbj, and either
 * Cleanup after a failed load or DomainUnload once per initialized domain lowers it, runs the app
 * exit callbacks and calls dbm when it reaches 0. A GCHandle held in LanguageSupport carries the
 * current stage's failure text, which Initialize reads back when it throws. Lock users call
 * InitializeLock first, which the _initatexit methods need before they allocate their encoded exit
 * lists, and ReleaseLock last. The other helpers stand alone: bit tests on a capability word,
 * GF(2^8) arithmetic and a round loop over a block, CRC-16 and hex-digit decoding, stream-flag
 * setters, and device calls that bracket a read or write with control-mode changes.
 */
using f;
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using System.Resources;
using std;

internal partial class Module1
{
	/// <summary>
	/// FixedAddressValueType keeps each of these statics at one address per app domain, so native
	/// code can hold a pointer to it. This field and the other three Progress.State fields are
	/// written here only by their Reset methods, which set BeginNewProgress.
	/// </summary>
	[FixedAddressValueType]
	internal static f.Progress.State vtableProgress;

	/// <summary>
	/// Cleared to false by ResetInitialized.
	/// </summary>
	[FixedAddressValueType]
	internal static bool isInitialized;

	[FixedAddressValueType]
	internal static f.Progress.State nativeProgress;

	[FixedAddressValueType]
	internal static f.Progress.State processProgress;

	/// <summary>
	/// Claimed with Interlocked.Exchange in DomainUnload: only the caller that swaps 0 for 1 runs
	/// the unload work, so a repeated unload event does nothing until ResetUnloadHandled sets it
	/// back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int unloadHandled;

	/// <summary>
	/// While this is 0, DomainUnload returns at once without touching unloadHandled or the domain
	/// counter; ResetDomainInitialized puts it back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int domainInitialized;

	[FixedAddressValueType]
	internal static f.Progress.State appDomainProgress;

	/// <summary>
	/// Capacity of the app-domain exit list in entries: _initatexit_app_domain sets 32, which is
	/// its 256-byte block divided by 8 bytes per function pointer.
	/// </summary>
	[FixedAddressValueType]
	internal static ulong __exit_list_size_app_domain;

	/// <summary>
	/// Start of the app-domain exit list, stored as returned by EncodePointer, so it has to go
	/// through DecodePointer before it is dereferenced.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitbegin_app_domain;

	/// <summary>
	/// End of the used part of the list; _initatexit_app_domain sets it equal to the start, which
	/// marks the list as empty.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitend_app_domain;

	/// <summary>
	/// Number of outstanding InitializeLock calls. AddLockRef resets it to 0 when it has to create
	/// a fresh lock object, so the first reference makes it 1; ReleaseLockRef calls dcb when it
	/// falls back to 0. Updates are plain ++ and --, not Interlocked.
	/// </summary>
	[FixedAddressValueType]
	internal static int lockRefCount;

	/// <summary>
	/// Raw GCHandle value for the lock; GetLockGCHandle turns it back into a boxed GCHandle when it
	/// is non-null, and SetLock clears it before calling dbz.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static void* lockHandle;

	/// <summary>
	/// Reverses EncodePointer; needed to read back the exit-list start pointers, which are kept in
	/// encoded form.
	/// </summary>
	[DllImport("KERNEL32.dll")]
	[SuppressUnmanagedCodeSecurity]
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	public static extern unsafe void* DecodePointer(void* Ptr);

	/// <summary>
	/// _initatexit_m and _initatexit_app_domain pass their freshly allocated exit-list blocks
	/// through this before storing them.
	/// </summary>
	[DllImport("KERNEL32.dll")]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SuppressUnmanagedCodeSecurity]
	[SecurityCritical]
	public static extern unsafe void* EncodePointer(void* Ptr);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern locale.id* dcs(locale.id* p0, ulong p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* @new(ulong p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int __CxxQueryExceptionSize();

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int __CxxDetectRethrow(void* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void __CxxUnregisterExceptionObject(void* p0, int p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void delete(void* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void dct(void* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int fflush(_iobuf* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int __CxxRegisterExceptionObject(void* p0, void* p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern _iobuf* __iob_func();

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* malloc(ulong p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* calloc(ulong p0, ulong p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void free(void* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* memmove(void* p0, void* p1, ulong p2);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void dcu(sbyte* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void dcv(sbyte* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern exception* dcw(exception* p0, exception* p1);

	/// <summary>
	/// DestroyRuntimeError and DestroyRangeError both end here, passing their error object
	/// reinterpreted as exception*.
	/// </summary>
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void dcx(exception* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void dcy();

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern sbyte* dcz(int p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern sbyte* dda(int p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int CloseHandle(void* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int KillTimer(HWND__* p0, ulong p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int fclose(_iobuf* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int ReleaseMutex(void* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void GetLocalTime(_SYSTEMTIME* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern _iobuf* _wfsopen(char* p0, char* p1, int p2);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern uint WaitForSingleObject(void* p0, uint p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* CreateMutexW(_SECURITY_ATTRIBUTES* p0, int p1, char* p2);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern long _mktime64(tm* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void ddb(bs* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void ddc(bt* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern bo* ddd(bo* p0, bs* p1, [MarshalAs(UnmanagedType.U1)] bool p2, int p3);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void dde(bo* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern sbyte* ddf(bs* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern sbyte* ddg(bs* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern sbyte* ddh(bs* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern sbyte* ddi(bs* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern sbyte* ddj(bs* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void ddk(bs* p0, int p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void ddl(bs* p0, sbyte* p1, sbyte* p2, sbyte* p3);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern sbyte* ddm(bs* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void ddn(bs* p0, int p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void ddo(bs* p0, sbyte* p1, sbyte* p2);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void ddo(bs* p0, sbyte* p1, sbyte* p2, sbyte* p3);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern sbyte* ddp(bs* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern bt* ddq(bt* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern bs* ddr(bs* p0);

	/// <summary>
	/// Standard wide-string copy; the size argument counts wide characters, terminator included.
	/// Get_Report_Name is its caller here.
	/// </summary>
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int wcscpy_s(char* p0, ulong p1, char* p2);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int fseek(_iobuf* p0, int p1, int p2);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern ulong fwrite(void* p0, ulong p1, ulong p2, _iobuf* p3);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* dds(ulong p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void ddt(_Container_base0* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool ddu(ios_base* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int ddv(ios_base* p0);

	/// <summary>
	/// Three-argument form: SetLeft, SetRight, SetFixed and SetHex each pass one flag value
	/// together with a mask that contains that value as one of its bits.
	/// </summary>
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int ddw(ios_base* p0, int p1, int p2);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern long ddx(ios_base* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern long ddx(ios_base* p0, long p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void ddy(bt* p0, int p1, [MarshalAs(UnmanagedType.U1)] bool p2);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern bs* ddz(bt* p0);

	/// <summary>
	/// dea has four overloads on bo*, told apart only by the second argument's type (int, uint,
	/// ushort, double), so the caller's argument type decides which one runs.
	/// </summary>
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern bo* dea(bo* p0, int p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern bo* dea(bo* p0, uint p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern sbyte deb(bt* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern bo* dec(bt* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void ded(bo* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern bo* dee(bo* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int deg(bs* p0, sbyte p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern long deh(bs* p0, sbyte* p1, long p2);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern sbyte deb(bt* p0, sbyte p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int strcpy_s(sbyte* p0, ulong p1, sbyte* p2);

	/// <summary>
	/// Standard re-entrant tokenizer: the third argument keeps the scan position between calls, and
	/// later calls pass null as the first argument to continue the same string.
	/// </summary>
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern sbyte* strtok_s(sbyte* p0, sbyte* p1, sbyte** p2);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool dei();

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern eo* dej(eo* p0, long p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int strncpy_s(sbyte* p0, ulong p1, sbyte* p2, ulong p3);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int strncmp(sbyte* p0, sbyte* p1, ulong p2);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern ulong dek(locale.id* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void dem(locale._Locimp* p0, locale.facet* p1, ulong p2);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool den(codecvt_base* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int deo(bm* p0, int* p1, sbyte* p2, sbyte* p3, sbyte** p4, char* p5, char* p6, char** p7);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern bm* dep(bm* p0, ulong p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern ulong deq(locale.facet** p0, locale* p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void der(bm* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool des(ios_base* p0);

	/// <summary>
	/// Two-argument form, used by SetUppercase with the value 4 and no mask.
	/// </summary>
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int ddw(ios_base* p0, int p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern bq* det(bq* p0, sbyte* p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int deu(bs* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int dew(bs* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern bo* dea(bo* p0, ushort p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern bo* dea(bo* p0, double p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void dex(bn* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern bn* dey(bn* p0, sbyte* p1, long p2);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void dez(bu* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int dfa(br* p0, int* p1, sbyte* p2, sbyte* p3, sbyte** p4, sbyte* p5, sbyte* p6, sbyte** p7);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int dfb(br* p0, int* p1, sbyte* p2, sbyte* p3, sbyte** p4, sbyte* p5, sbyte* p6, sbyte** p7);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int dfc(bs* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern sbyte* dfd(bs* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern sbyte* dfe(bs* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void dff(bt* p0, int p1, [MarshalAs(UnmanagedType.U1)] bool p2);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern bn* dfg(bn* p0, bs* p1, [MarshalAs(UnmanagedType.U1)] bool p2, int p3);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool dfh(bn* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern bu* dfi(bu* p0, bs* p1, int p2);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int dfj(br* p0, int* p1, sbyte* p2, sbyte* p3, sbyte** p4);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern locale* dfk(bs* p0, locale* p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void dfl(bs* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void dfl(bs* p0, sbyte** p1, sbyte** p2, int* p3, sbyte** p4, sbyte** p5, int* p6);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern sbyte dfm(bt* p0, sbyte p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern ulong dfn(locale.facet** p0, locale* p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern int _setmode(int p0, int p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int memcpy_s(void* p0, ulong p1, void* p2, ulong p3);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int _fileno(_iobuf* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int _waccess(char* p0, int p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void _lock_file(_iobuf* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int setvbuf(_iobuf* p0, sbyte* p1, int p2, ulong p3);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern char* wcsrchr(char* p0, [MarshalAs(UnmanagedType.U2)] char p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int fsetpos(_iobuf* p0, long* p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int fgetc(_iobuf* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int _fseeki64(_iobuf* p0, long p1, int p2);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* memchr(void* p0, int p1, ulong p2);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int fgetpos(_iobuf* p0, long* p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern sbyte* strstr(sbyte* p0, sbyte* p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int ungetc(int p0, _iobuf* p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void _unlock_file(_iobuf* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern _iobuf* dfo(char* p0, int p1, int p2);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern locale._Locimp* dfp([MarshalAs(UnmanagedType.U1)] bool p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern locale._Locimp* dfq();

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern locale._Locimp* dfr(locale._Locimp* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void dfs(int p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void dft(int p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern exception* dcw(exception* p0, sbyte** p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern eo* dfu(eo* p0, long p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern bad_cast* dfv(bad_cast* p0, sbyte* p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int feof(_iobuf* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int fputc(int p0, _iobuf* p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int _wcsicmp(char* p0, char* p1);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int strcat_s(sbyte* p0, ulong p1, sbyte* p2);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern long _time64(long* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int _localtime64_s(tm* p0, long* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* _getFiberPtrId();

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _amsg_exit(int p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void __security_init_cookie();

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void Sleep(uint p0);

	/// <summary>
	/// Called only from ExitCallback, and there only while cjd is set.
	/// </summary>
	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _cexit();

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

	[DllImport("", EntryPoint = "", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void terminate();

	/// <summary>
	/// Empty body: this two-argument delete releases nothing, unlike the one-argument extern above.
	/// </summary>
	internal unsafe static void delete(void* pointer, void* place)
	{
	}

	internal unsafe static void DestroyRuntimeError(runtime_error* error)
	{
		// The pointer is reinterpreted, not adjusted, so dcx receives the same address as the
		// runtime_error; DestroyRangeError does the same for range_error.
		dcx((exception*)error);
	}

	/// <summary>
	/// Tests whether command cmd is available according to capability word code, one bit per
	/// command: 1 and 18 share bit 0, 2 and 19 bit 1, 3 and 20 bit 2, 4 to 6 use bits 3 to 5, 11
	/// uses bit 26, and 32 to 35 use bits 19, 17, 18 and 16. Example: cmd 19 with code 0x2 gives
	/// (0x2 &gt;&gt; 1) &amp; 1 = 1, so true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsItemSupported(byte cmd, uint code)
	{
		switch (cmd)
		{
		case 1:
		case 18:
			return (code & 1) != 0;
		case 2:
		case 19:
			return ((code >> 1) & 1) != 0;
		case 3:
		case 20:
			return ((code >> 2) & 1) != 0;
		case 4:
			return ((code >> 3) & 1) != 0;
		case 5:
			return ((code >> 4) & 1) != 0;
		case 6:
			return ((code >> 5) & 1) != 0;
		case 9:
		case 10:
		case 36:
			// Commands 9, 10 and 36 report false whatever code holds.
			return false;
		case 11:
			return ((code >> 26) & 1) != 0;
		case 32:
			return ((code >> 19) & 1) != 0;
		case 33:
			return ((code >> 17) & 1) != 0;
		case 34:
			return ((code >> 18) & 1) != 0;
		case 35:
			return ((code >> 16) & 1) != 0;
		default:
			// Unlisted commands, 0 and 7 for example, count as supported without code being read.
			return true;
		}
	}

	/// <summary>
	/// Counterpart of IsItemSupported for disable bits: a set bit means disabled, so the result is
	/// true when the bit is 0. For 1 to 6 (18 to 20 sharing as before) the bit is the support bit
	/// plus 8, bits 8 to 13; for 32 to 35 it is bits 23, 21, 22 and 20. Example: cmd 1 with code
	/// 0x101 is supported (bit 0) but bit 8 is also set, so this returns false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsItemNotDisabled(byte cmd, uint code)
	{
		switch (cmd)
		{
		case 1:
		case 18:
			return ((code >> 8) & 1) == 0;
		case 2:
		case 19:
			return ((code >> 9) & 1) == 0;
		case 3:
		case 20:
			return ((code >> 10) & 1) == 0;
		case 4:
			return ((code >> 11) & 1) == 0;
		case 5:
			return ((code >> 12) & 1) == 0;
		case 6:
			return ((code >> 13) & 1) == 0;
		case 9:
		case 10:
		case 36:
			return false;
		case 32:
			return ((code >> 23) & 1) == 0;
		case 33:
			return ((code >> 21) & 1) == 0;
		case 34:
			return ((code >> 22) & 1) == 0;
		case 35:
			return ((code >> 20) & 1) == 0;
		// Command 11 has a support bit but no disable bit, so it lands here and is never reported
		// disabled; 9, 10 and 36 still return false above.
		default:
			return true;
		}
	}

	internal unsafe static void DestroyString(bl* str)
	{
		// Passes true and 0 to clk; DestroyUniformityItem makes the same call on its item.
		clk(str, true, 0uL);
	}

	internal unsafe static void DestroyWideString(bp* str)
	{
		// Same pattern as DestroyString, for the bp type through clm.
		clm(str, true, 0uL);
	}

	/// <summary>
	/// Multiplies x by y in GF(2^8) reduced by the polynomial whose low byte is 0x1B (x^8 + x^4 +
	/// x^3 + x + 1). Only the low five bits of y are used, so bits of y above 16 are ignored.
	/// Example: x = 0x57, y = 0x13 (bits 0, 1 and 4) gives 0x57 ^ 0xAE ^ 0x07 = 0xFE.
	/// </summary>
	internal static byte GfMultiply(byte x, byte y)
	{
		// Doubling step: shift left and, when x's top bit was 1 (x >> 7 is 1), XOR in 0x1B; the
		// byte cast drops bit 8. For x = 0x57 the top bit is 0, so x2 = 0xAE.
		byte x2 = (byte)((x << 1) ^ ((x >> 7) * 0x1B));
		// Same doubling again: 0xAE has its top bit set, so 0x15C becomes 0x5C ^ 0x1B = 0x47; the
		// next two steps give 0x8E and then 0x07.
		byte x4 = (byte)((x2 << 1) ^ ((x2 >> 7) * 0x1B));
		byte x8 = (byte)((x4 << 1) ^ ((x4 >> 7) * 0x1B));
		byte x16 = (byte)((x8 << 1) ^ ((x8 >> 7) * 0x1B));
		// Each bit of y selects one of x, 2x, 4x, 8x, 16x by multiplying it by 0 or 1, and the
		// chosen terms are XORed, which is addition in this field.
		return (byte)(((y & 1) * x) ^ (((y >> 1) & 1) * x2) ^ (((y >> 2) & 1) * x4) ^ (((y >> 3) & 1) * x8) ^ (((y >> 4) & 1) * x16));
	}

	/// <summary>
	/// Runs a fixed round sequence on state with key: cmi with index 10, then cme, cmf and cmi with
	/// 9, then nine passes of cmh, cme, cmf and cmi with indices 8 down to 0. cmi is therefore
	/// called eleven times, with 10, 9, 8, ..., 0, and cmh only inside the loop.
	/// </summary>
	internal unsafe static void DecryptBlock(e.dc* state, byte* key)
	{
		cmi(10, state, key);
		byte round = 9;
		cme(state);
		cmf(state);
		cmi(9, state, key);
		do
		{
			cmh(state);
			cme(state);
			cmf(state);
			// Adding byte.MaxValue (255) to a byte wraps to round - 1, so this passes 8 on the
			// first pass and 0 on the last; the loop ends once round is 0 after that call.
			cmi(round += byte.MaxValue, state, key);
		}
		while (round != 0);
	}

	/// <summary>
	/// Has the shape of a timer callback (window, message, timer id, tick time) but ignores every
	/// argument and only calls cmx.
	/// </summary>
	internal unsafe static void TimerCallback(HWND__* hwnd, uint message, ulong timerId, uint time)
	{
		cmx();
	}

	internal static void set_print_en([MarshalAs(UnmanagedType.U1)] bool enable)
	{
		tp_print_en = enable;
	}

	internal static void set_log_level(int level)
	{
		tp_log_level = level;
	}

	internal unsafe static void set_log_fclose()
	{
		// Closes the log stream if one is open and clears tp_fp, so a second call finds null and
		// does nothing.
		if (tp_fp != null)
		{
			fclose(tp_fp);
			tp_fp = null;
		}
	}

	internal unsafe static void ReleaseStream(ec* stream)
	{
		cng(stream, 2, 1);
	}

	/// <summary>
	/// Builds a flag word from _Mode bit by bit; file is not read. Bit 1 clear adds 4, bit 2 clear
	/// adds 2, bit 8 set adds 8 and bit 4 set adds 0x10. Examples: _Mode 3 gives 0, _Mode 1 gives
	/// 2, _Mode 0 gives 6, _Mode 0xE gives 4 | 8 | 0x10 = 0x1C.
	/// </summary>
	internal unsafe static int ConvertOpenMode(ed* file, int _Mode)
	{
		int flags = 0;
		// This assignment replaces the 0 above, so flags starts as 4 or 0 depending only on bit 1.
		flags = (((_Mode & 1) == 0) ? 4 : 0);
		if ((_Mode & 2) == 0)
		{
			flags |= 2;
		}
		if ((_Mode & 8) != 0)
		{
			flags |= 8;
		}
		if ((_Mode & 4) != 0)
		{
			// Bit 4 moves up to 0x10, while bit 8 above keeps its own value, so the result is not
			// a plain copy of _Mode.
			flags |= 0x10;
		}
		return flags;
	}

	internal unsafe static ios_base* SetLeft(ios_base* _Iosbase)
	{
		// 448 is 64 | 128 | 256; the 64 passed here is one bit of that mask, and SetRight passes
		// 128 with the same mask.
		ddw(_Iosbase, 64, 448);
		// Returns its argument unchanged, as SetFixed, SetHex, SetRight and SetUppercase also do,
		// so calls can be chained.
		return _Iosbase;
	}

	internal unsafe static void RemoveFreqHandle(void* _handle)
	{
		// cob runs before the null test, so it is also handed a null pointer when _handle is null;
		// only delete is skipped in that case.
		cob((freq_item*)_handle);
		if (_handle != null)
		{
			delete(_handle);
		}
	}

	/// <summary>
	/// Runs two _is_Freq_Data_Pass checks, one with 4 and dump1 and one with 5 and dump2, then
	/// Find_Best_PostIdle over both dumps, and returns true only if both checks passed.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool _is_Dump_Data_Pass(ec* oss, freq_item* items, int window, int window_sum_range, int* dump1, int dump1_size, int* dump2, int dump2_size)
	{
		bool passed = _is_Freq_Data_Pass(oss, items, 4, dump1, dump1_size);
		// The call sits left of && so it runs even when the first check failed; with the operands
		// swapped it would be skipped whenever passed is already false.
		passed = _is_Freq_Data_Pass(oss, items, 5, dump2, dump2_size) && passed;
		// Runs whatever the two checks returned; window and window_sum_range are used only here.
		Find_Best_PostIdle(oss, items, dump1, dump1_size, dump2, dump2_size, window, window_sum_range);
		return passed;
	}

	internal unsafe static void DestroyContainer(em* container)
	{
		coj(container);
	}

	internal unsafe static void DestroyRangeError(range_error* error)
	{
		dcx((exception*)error);
	}

	internal unsafe static ios_base* SetFixed(ios_base* _Iosbase)
	{
		// 12288 is 4096 | 8192, and 8192 is the bit of that mask passed here.
		ddw(_Iosbase, 8192, 12288);
		return _Iosbase;
	}

	internal unsafe static ios_base* SetHex(ios_base* _Iosbase)
	{
		// 3584 is 512 | 1024 | 2048, and 2048 is the bit of that mask passed here.
		ddw(_Iosbase, 2048, 3584);
		return _Iosbase;
	}

	internal unsafe static ios_base* SetRight(ios_base* _Iosbase)
	{
		ddw(_Iosbase, 128, 448);
		return _Iosbase;
	}

	internal unsafe static ios_base* SetUppercase(ios_base* _Iosbase)
	{
		ddw(_Iosbase, 4);
		return _Iosbase;
	}

	internal unsafe static void DestroySentry(bn.sentry* sentry)
	{
		// The sentry pointer is reinterpreted as its _Sentry_base and handed to crs.
		crs((std.bn._Sentry_base*)sentry);
	}

	internal unsafe static void DestroyUniformityItem(uniformity_item* item)
	{
		// uniformity_item is reinterpreted as bl* and torn down with the same clk arguments
		// DestroyString uses.
		clk((bl*)item, true, 0uL);
	}

	internal unsafe static void Get_Report_Name(void* _handle, char* buf, int buf_size)
	{
		// _handle is read as a wide string and copied into buf; buf_size is the capacity in wide
		// characters including the terminator.
		wcscpy_s(buf, (ulong)buf_size, (char*)_handle);
	}

	internal unsafe static bl* MoveAssignString(bl* target, bl* _Right)
	{
		// Self-assignment is skipped; otherwise clk would release target before cnq reads _Right,
		// which would be the same object.
		if (target != _Right)
		{
			clk(target, true, 0uL);
			cnq(target, _Right);
		}
		return target;
	}

	internal unsafe static bl* AssignString(bl* target, bl* _Right)
	{
		if (target != _Right)
		{
			// Copies through clj with offset 0 and count ulong.MaxValue; self-assignment is
			// skipped by the test above.
			clj(target, _Right, 0uL, ulong.MaxValue);
		}
		return target;
	}

	internal unsafe static int CodecvtUnshift(fr* codecvt, int* _State, sbyte* _First2, sbyte* _Last2, sbyte** _Mid2)
	{
		*(long*)_Mid2 = (long)_First2;
		// No shift sequence is written: *_Mid2 is set to _First2, meaning zero bytes produced, and
		// 0 is codecvt_base's ok result. _State and _Last2 are not read.
		return 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CodecvtAlwaysNoconv(fr* codecvt)
	{
		// Reports that conversion is not a no-op, so callers go through the conversion functions.
		return false;
	}

	internal unsafe static int CodecvtMaxLength(fr* codecvt)
	{
		// Reported upper bound on external bytes per converted character.
		return 6;
	}

	internal unsafe static int CodecvtEncoding(fr* codecvt)
	{
		// An encoding result of 0 means the number of bytes per character is not fixed.
		return 0;
	}

	/// <summary>
	/// Stores the raw character pointer as the iterator's only word; the container pointer is
	/// ignored. MakeVectorIterator and MakeWideStringIterator do the same for uint* and char*.
	/// </summary>
	internal unsafe static bh* MakeStringIterator(bh* iterator, sbyte* _Parg, _Container_base0* _Pstring)
	{
		*(long*)iterator = (long)_Parg;
		return iterator;
	}

	internal unsafe static ey* MakeVectorIterator(ey* iterator, uint* _Parg, _Container_base0* _Pvector)
	{
		*(long*)iterator = (long)_Parg;
		return iterator;
	}

	internal unsafe static bi* MakeWideStringIterator(bi* iterator, char* _Parg, _Container_base0* _Pstring)
	{
		*(long*)iterator = (long)_Parg;
		return iterator;
	}

	/// <summary>
	/// Puts the three values in ascending order in place, comparing them as unsigned 32-bit
	/// numbers; _Pred is never called. Example: (5, 1, 3) becomes (1, 5, 3) after the first swap,
	/// then 3 &lt; 5 moves 5 to the end giving (1, 3, 5). (3, 2, 1) becomes (2, 3, 1), then (2, 1,
	/// 3), then (1, 2, 3).
	/// </summary>
	internal unsafe static void SortThree(uint* _First, uint* _Mid, uint* _Last, fj _Pred)
	{
		// Values are read through int* and cast to uint, so 0xFFFFFFFF sorts after every other
		// value rather than before 0.
		uint mid = (uint)(*(int*)_Mid);
		uint first = (uint)(*(int*)_First);
		if ((mid < first) ? true : false)
		{
			uint temp = mid;
			*(int*)_Mid = (int)first;
			*(int*)_First = (int)temp;
		}
		// Second pass: with first <= mid now holding, a smaller last is swapped into mid and then
		// checked once more against first.
		uint last = (uint)(*(int*)_Last);
		if ((last < (uint)(*(int*)_Mid)) ? true : false)
		{
			uint moved = last;
			*(int*)_Last = *(int*)_Mid;
			*(int*)_Mid = (int)moved;
			uint newFirst = (uint)(*(int*)_First);
			if ((moved < newFirst) ? true : false)
			{
				*(int*)_Mid = (int)newFirst;
				*(int*)_First = (int)moved;
			}
		}
	}

	/// <summary>
	/// Maps a packed version word to a flag of 3, 6 or 0. major is bits 16 to 23 and version keeps
	/// bits 8 to 23, dropping the low byte and anything above bit 23. Examples: 0x010602 has major
	/// 1 but version 0x10600, so 3; 0x060100 has major 6, so 6; 0x010900 matches nothing, so 0.
	/// </summary>
	internal static byte get_protocol_ver_flag(uint ver)
	{
		uint major = (ver >> 16) & 0xFF;
		uint version = ver & 0xFFFF00;
		if (major == 3 || version == 0x10600 || version == 0x10700)
		{
			return 3;
		}
		// Reached only when neither rule for 3 matched; 6 needs major 6 or version 0x10800, and
		// anything else gives 0.
		if (major != 6 && version != 0x10800)
		{
			return 0;
		}
		return 6;
	}

	/// <summary>
	/// Folds one byte into a CRC-16 in reflected form: bits leave at the low end and 0x8408 (0x1021
	/// bit-reversed) is XORed in whenever a 1 drops out. The starting crc comes from the caller.
	/// Example: crc 0 with byte 0x01 steps through 0x8408, 0x4204, 0x2102, 0x1081, 0x8C48, 0x4624,
	/// 0x2312 and ends at 0x1189.
	/// </summary>
	internal static ushort UpdateCrc16(ushort crc, byte newbyte)
	{
		crc = (ushort)(crc ^ newbyte);
		for (sbyte bit = 0; bit < 8; bit = (sbyte)(bit + 1))
		{
			if (((uint)crc & 1u) != 0)
			{
				crc = (ushort)((crc >> 1) ^ 0x8408u);
			}
			else
			{
				crc = (ushort)((int)crc >> 1);
			}
		}
		return crc;
	}

	/// <summary>
	/// Returns false only for ASCII A-Z, a-z and 0-9; every other byte, including all negative
	/// sbyte values from 0x80 up, gives true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsNotAlphaNumeric(sbyte c)
	{
		bool result = default(bool);
		// The digit test adds 208, which wraps in a byte: '0' (48) becomes 0 and '9' (57) becomes
		// 9, while '/' (47) becomes 255 and ':' (58) becomes 10, so one unsigned compare covers
		// both ends of the range.
		if ((c >= 65 && c <= 90) || (c >= 97 && c <= 122) || (byte)(c + 208) <= 9u)
		{
			result = false;
		}
		else
		{
			result = true;
		}
		return result;
	}

	internal unsafe static int api_write_data_v3(void* handle)
	{
		// Sends command 21 with argument 0 through api_protocol_set_cmd and returns its status
		// unchanged.
		return api_protocol_set_cmd(handle, 21, 0L);
	}

	internal unsafe static int api_read_mp_result(void* handle)
	{
		// Control mode 3 is set for the read and mode 0 afterwards, whatever _api_read_mp_result
		// returned; that result is what the method returns.
		api_set_ctrl_mode(handle, 3, false, true);
		int result = _api_read_mp_result(handle);
		api_set_ctrl_mode(handle, 0, false, true);
		return result;
	}

	internal unsafe static int api_write_mp_result(void* handle, mp_station* mp)
	{
		// Same bracketing as api_read_mp_result: mode 3 around _api_write_mp_result, then mode 0.
		api_set_ctrl_mode(handle, 3, false, true);
		int result = _api_write_mp_result(handle, mp);
		api_set_ctrl_mode(handle, 0, false, true);
		return result;
	}

	/// <summary>
	/// Runs the entry steps in a fixed order and stops at the first one that fails. A failure of
	/// veltero_set_bridge_int returns its own negative code, a failure of any later step returns 1,
	/// and 0 means every step succeeded. veltero_i2c_use_bus runs twice, before and after
	/// veltero_i2c_49_bus.
	/// </summary>
	internal unsafe static int veltero_enter_dbbus(welrovik_ts_device* dev, uint ice_mode_i2c_address)
	{
		int result = veltero_set_bridge_int(dev, false);
		// Only this first step's code is passed through; the later steps' codes are collapsed to
		// 1.
		if (result < 0)
		{
			return result;
		}
		if (veltero_enter_serial_dbg(dev, ice_mode_i2c_address) < 0)
		{
			result = 1;
		}
		else if (veltero_wait_cpu(dev, ice_mode_i2c_address) < 0)
		{
			result = 1;
		}
		else if (veltero_i2c_use_bus(dev, ice_mode_i2c_address) < 0)
		{
			result = 1;
		}
		else if (veltero_i2c_49_bus(dev, ice_mode_i2c_address) < 0)
		{
			result = 1;
		}
		else if (veltero_i2c_use_bus(dev, ice_mode_i2c_address) < 0)
		{
			result = 1;
		}
		else if (veltero_enable_16_to_32_mode(dev, ice_mode_i2c_address) < 0)
		{
			result = 1;
		}
		else if (veltero_read_chip_id(dev, ice_mode_i2c_address) < 0)
		{
			result = 1;
		}
		else
		{
			// Last step: returning 0 here is the only success path.
			if (veltero_set_dbbus_id(dev, ice_mode_i2c_address) >= 0)
			{
				return 0;
			}
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Decodes one hex digit without branches: 0-9 give 0 to 9, A-F and a-f give 10 to 15, anything
	/// else gives -1. Each (a - b) &gt;&gt; 8 is -1 (all ones) when a &lt; b and 0 otherwise,
	/// because the operands stay within 0..255, so the terms act as range masks.
	/// </summary>
	internal static int HexCharValue(byte ch)
	{
		// Clearing bit 5 maps a-f onto A-F; other bytes may change too but then fail the letter
		// range test that follows.
		int upper = ch & 0xDF;
		// The first term yields upper - 54 (11 to 16) only when upper is 65 to 70, the second
		// yields ch - 47 (1 to 10) only when ch is 48 to 57; at most one is nonzero and the final
		// -1 shifts the result. Examples: '7' (55) gives 0 + 8 - 1 = 7, 'b' (98, upper 66) gives
		// 12 + 0 - 1 = 11, 'g' (upper 71) gives 0 + 0 - 1 = -1.
		return (((64 - upper) >> 8) & ((upper - 71) >> 8) & (upper - 54)) + (((ch - 58) >> 8) & ((47 - ch) >> 8) & (ch - 47)) - 1;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsOutsideLoaderLock()
	{
		// uint.MaxValue means no DllMain reason has been recorded and counts as outside the loader
		// lock; reasons 0 and 1 (process detach and attach) count as inside; any other reason
		// counts as outside.
		if (__native_dllmain_reason != uint.MaxValue)
		{
			if (__native_dllmain_reason != 1 && __native_dllmain_reason != 0)
			{
				return true;
			}
			return false;
		}
		return true;
	}

	internal static void ThrowNestedLoadException(Exception innerException, Exception nestedException)
	{
		// Carries both the exception that stopped loading and the one raised while cleaning up
		// after it; nestedException may be null.
		throw new ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
	}

	internal static void ThrowLoadException(string errorMessage)
	{
		throw new ModuleLoadException(errorMessage);
	}

	internal static void ThrowLoadException(string errorMessage, Exception innerException)
	{
		throw new ModuleLoadException(errorMessage, innerException);
	}

	internal static void RegisterUninitializer(EventHandler handler)
	{
		// Adds the handler to the module uninitializer's list; RegisterUnloadEvents uses this for
		// DomainUnload.
		ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
	}

	[SecuritySafeCritical]
	internal unsafe static int KeepAliveCallback(void* cookie)
	{
		// cookie is ignored; int.MaxValue is boxed for KeepAlive and the method returns 0 on every
		// call.
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	[SecuritySafeCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool NeedsInitialization()
	{
		// True when dar() holds and ciw is false, or when das() holds, ciz is false and
		// __native_startup_state is 0. ExitCallback clears ciw and ciz, so after it runs this can
		// report true again.
		if (dar() && !ciw)
		{
			return true;
		}
		if ((das() && !ciz) && (ulong)__native_startup_state == 0)
		{
			return true;
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool GetInitFlag()
	{
		return ciy;
	}

	internal static void ResetDomainInitialized()
	{
		domainInitialized = 0;
	}

	internal static void ResetUnloadHandled()
	{
		unloadHandled = 0;
	}

	internal static void ResetInitialized()
	{
		isInitialized = false;
	}

	/// <summary>
	/// Each Reset*Progress method puts one of the four progress fields back to BeginNewProgress.
	/// </summary>
	internal static void ResetVtableProgress()
	{
		vtableProgress = f.Progress.State.BeginNewProgress;
	}

	internal static void ResetProcessProgress()
	{
		processProgress = f.Progress.State.BeginNewProgress;
	}

	internal static void ResetAppDomainProgress()
	{
		appDomainProgress = f.Progress.State.BeginNewProgress;
	}

	internal static void ResetNativeProgress()
	{
		nativeProgress = f.Progress.State.BeginNewProgress;
	}

	[SecurityCritical]
	internal unsafe static void InitializeDefaultDomain(LanguageSupport* support)
	{
		// Set before dav so that a later GetHandleTarget on this holder, as Initialize's catch
		// does, reports this stage's text if dav throws.
		SetHandleTarget((hu*)support, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		dav();
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void RegisterUnloadEvents(LanguageSupport* support)
	{
		// The text is replaced before registering, so a failure in RegisterUninitializer reports
		// the unload-registration stage.
		SetHandleTarget((hu*)support, "The C++ module failed to load during registration for the unload events.\n");
		RegisterUninitializer(DomainUnload);
	}

	[SecurityCritical]
	internal static void RunAppExitCallbacks()
	{
		// Shared by DomainUnload and Cleanup, each of which calls it after decrementing cja.
		_app_exit_callback();
	}

	[SecurityCritical]
	internal unsafe static int ExitCallback(void* cookie)
	{
		// Runs _exit_callback, then clears ciw and ciz; returns 0 on every path.
		_exit_callback();
		ciw = false;
		// _cexit and the state reset run only when cjd is set, and cjd is cleared right after, so
		// a second ExitCallback skips them.
		if (cjd)
		{
			_cexit();
			__native_startup_state = __enative_startup_state.__uninitialized;
			cjd = false;
		}
		ciz = false;
		return 0;
	}

	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	[PrePrepareMethod]
	internal static void DomainUnload(object source, EventArgs arguments)
	{
		// Runs once per initialized domain: domainInitialized is tested first, so a domain that
		// never finished initializing does not consume the unloadHandled flag, and the Exchange
		// lets only the first caller through.
		if (domainInitialized != 0 && Interlocked.Exchange(ref unloadHandled, 1) == 0)
		{
			// Interlocked.Decrement returns the new count atomically, so only the caller whose
			// decrement reaches 0 runs dbm.
			bool lastDomain = Interlocked.Decrement(ref cja) == 0;
			RunAppExitCallbacks();
			if (lastDomain)
			{
				dbm();
			}
		}
	}

	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DebuggerStepThrough]
	internal unsafe static void Cleanup(LanguageSupport* support, Exception innerException)
	{
		// Undoes the count taken by Initialize after a failed load: same decrement, callbacks and
		// final dbm as DomainUnload, but without the domainInitialized and unloadHandled checks.
		// Any exception here is rethrown as a nested load exception that also carries
		// innerException, the error that made the load fail.
		try
		{
			bool lastDomain = Interlocked.Decrement(ref cja) == 0;
			RunAppExitCallbacks();
			if (lastDomain)
			{
				dbm();
			}
		}
		catch (Exception ex)
		{
			ThrowNestedLoadException(innerException, ex);
		}
		catch
		{
			// Catches throws that are not System.Exception, so the nested exception gets no second
			// inner exception.
			ThrowNestedLoadException(innerException, null);
		}
	}

	[SecurityCritical]
	internal unsafe static LanguageSupport* ConstructLanguageSupport(LanguageSupport* support)
	{
		// Gives the support object a fresh GCHandle with no target; SetHandleTarget later puts
		// stage messages in it and DestroyLanguageSupport frees it.
		AllocHandle((hu*)support);
		return support;
	}

	[SecurityCritical]
	internal unsafe static void DestroyLanguageSupport(LanguageSupport* support)
	{
		FreeHandle((hu*)support);
	}

	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DebuggerStepThrough]
	internal unsafe static void Initialize(LanguageSupport* support)
	{
		// Sets the generic failure text, counts this domain in cja, then runs dbj. On any
		// exception the count is undone through Cleanup, but only if it was taken, and a
		// ModuleLoadException is thrown with the holder's current text and the original error.
		bool counted = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			SetHandleTarget((hu*)support, "The C++ module failed to load.\n");
			// The increment and the counted flag sit in the finally of an empty try inside a
			// constrained region, so they run together without being split by a thread abort; a
			// Cleanup without the matching increment would leave cja one too low.
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				Interlocked.Increment(ref cja);
				counted = true;
			}
			dbj(support);
		}
		catch (Exception ex)
		{
			// Without this check, a failure before the increment would make Cleanup decrement a
			// count this call never added.
			if (counted)
			{
				Cleanup(support, ex);
			}
			// GetHandleTarget returns whatever text was set last, possibly by a later stage inside
			// dbj, not necessarily the one set at the top of this method.
			ThrowLoadException(GetHandleTarget((hu*)support), ex);
		}
		catch
		{
			if (counted)
			{
				Cleanup(support, null);
			}
			ThrowLoadException(GetHandleTarget((hu*)support), null);
		}
	}

	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal unsafe static hu* AllocHandle(hu* holder)
	{
		// Allocates a normal GCHandle with a null target; its IntPtr value is stored in the first
		// 8 bytes of holder.
		IntPtr handlePointer = (IntPtr)GCHandle.Alloc(null);
		*(long*)holder = (long)handlePointer.ToPointer();
		return holder;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeHandle(hu* holder)
	{
		// Frees the handle stored in holder and then zeroes the slot, so the holder no longer
		// carries the freed handle value.
		IntPtr handlePointer = new IntPtr(*(long*)holder);
		GCHandle handle = (GCHandle)handlePointer;
		handle.Free();
		*(long*)holder = 0L;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static hu* SetHandleTarget(hu* holder, string t)
	{
		IntPtr handlePointer = new IntPtr(*(long*)holder);
		GCHandle handle = (GCHandle)handlePointer;
		// Only the target changes; the handle value in holder stays the same, so each stage can
		// overwrite the message in turn.
		handle.Target = t;
		return holder;
	}

	[SecuritySafeCritical]
	internal unsafe static string GetHandleTarget(hu* holder)
	{
		IntPtr handlePointer = new IntPtr(*(long*)holder);
		GCHandle handle = (GCHandle)handlePointer;
		// A null target returns null; a target of another type would throw InvalidCastException.
		return (string)handle.Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static ValueType GetLockGCHandle()
	{
		// Returns the lock's GCHandle boxed as ValueType, or null when lockHandle is null, so
		// callers can tell the two cases apart.
		if (lockHandle != null)
		{
			IntPtr handlePointer = new IntPtr(lockHandle);
			return (ValueType)GCHandle.FromIntPtr(handlePointer);
		}
		return null;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void SetLock(object value)
	{
		// lockHandle is cleared before value is handed to dbz.
		lockHandle = null;
		dbz(value);
	}

	[SecuritySafeCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsLockCreated()
	{
		// The lock counts as created exactly when dca() returns non-null.
		if (dca() != null)
		{
			return true;
		}
		return false;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void AddLockRef()
	{
		// Creates the lock object on first use and restarts the count at 0, so the first call
		// leaves lockRefCount at 1 and each further call adds one.
		if (!IsLockCreated())
		{
			SetLock(new object());
			lockRefCount = 0;
		}
		lockRefCount++;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void ReleaseLockRef()
	{
		// Every call decrements; dcb runs only when the count lands exactly on 0, so a count
		// pushed below 0 does not trigger it.
		lockRefCount--;
		if (lockRefCount == 0)
		{
			dcb();
		}
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void EnterLock()
	{
		// When no lock exists dca() is null and Monitor.Enter throws ArgumentNullException;
		// TryEnterLock checks first.
		Monitor.Enter(dca());
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void ExitLock()
	{
		Monitor.Exit(dca());
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryEnterLock()
	{
		// Enters only when a lock exists and reports whether it did; false means nothing was
		// entered, so the caller has nothing to exit.
		bool result = false;
		if (IsLockCreated())
		{
			EnterLock();
			result = true;
		}
		return result;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryExitLock()
	{
		// Leaves the lock when one exists; returns false without touching Monitor when there is
		// none.
		bool result = false;
		if (IsLockCreated())
		{
			ExitLock();
			result = true;
		}
		return result;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool InitializeLock()
	{
		// Adds a reference, creating the lock if needed, and reports whether a lock now exists;
		// both _initatexit methods allocate their lists only when this is true.
		AddLockRef();
		return IsLockCreated();
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void ReleaseLock()
	{
		ReleaseLockRef();
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static int _initatexit_m()
	{
		// Sets up the exit list in cjl, cjm and cjk when InitializeLock reports a lock: 256 bytes
		// hold 32 function pointers of 8 bytes, so cjk is 32. Returns 1 on success and 0 when no
		// lock exists.
		bool expected = true;
		int result = 0;
		if (InitializeLock() == expected)
		{
			// The block is stored encoded, and cjm gets the same encoded value so start equals
			// end, an empty list. Marshal.AllocHGlobal throws OutOfMemoryException rather than
			// returning null.
			cjl = (delegate*<void>*)EncodePointer(Marshal.AllocHGlobal(256).ToPointer());
			cjm = cjl;
			cjk = 32uL;
			result = 1;
		}
		return result;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static int _initatexit_app_domain()
	{
		// Same setup as _initatexit_m for the app-domain fields, but returns 1 on every path,
		// including when no lock exists and nothing was allocated.
		bool expected = true;
		if (InitializeLock() == expected)
		{
			__onexitbegin_app_domain = (delegate*<void>*)EncodePointer(Marshal.AllocHGlobal(256).ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32uL;
		}
		return 1;
	}

	internal unsafe static void TidyFacets(_Fac_tidy_reg_t* registration)
	{
		// Pops nodes off the list headed by cjr until it is empty; an empty list does nothing, and
		// registration is not read. The first 8 bytes of each node hold the next pointer.
		if (cjr != null)
		{
			do
			{
				_Fac_node* node = cjr;
				// The head advances before the node is passed to dcl and deleted, so cjr never
				// points at a node that has already been released.
				cjr = *(_Fac_node**)cjr;
				dcl(node);
				delete(node);
			}
			while (cjr != null);
		}
	}

	internal unsafe static void RegisterFacetTidy()
	{
		// Registers dco's address with _atexit_m as a plain function pointer.
		_atexit_m((delegate*<void>)(&dco));
	}

	[DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle()
	{
		// Resolves the handle through the ThisModule type, so the result is the module that
		// contains ThisModule.
		return typeof(ThisModule).Module.ModuleHandle;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
	{
		// Treats the function pointer's value as a metadata method token: the cast through IntPtr
		// to int keeps its low 32 bits. ResolveMethodHandle looks that token up in this module,
		// and GetFunctionPointer returns the method's callable entry address.
		return (delegate*<void*>)GetThisModuleHandle().ResolveMethodHandle((int)(IntPtr)(void*)methodToken).GetFunctionPointer().ToPointer();
	}
}
