using System;
using System.Diagnostics;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;

internal partial class Module1
{
	internal unsafe static boost.iostreams.mm* cth(boost.iostreams.mm* t)
	{
		boost.iostreams.mm* result;
		result = t;
		return result;
	}

    internal unsafe static void cei(boost.iostreams.mm* t, int which)
    {
        // Mode 3 forwards to ceq; every other mode has no effect.
        if (which == 3)
        {
            Module1.ceq(t);

            return;
        }
        Module1.cth(t);
    }

    internal unsafe static long cej(boost.kk* t, sbyte* s, long n)
	{
		long result;
		long value = Module1.crs((std.fk*)Module1.cdi(t), s, n);
		if (value != 0L)
		{
			result = value;
		}
		else
		{
			// A zero result from the device is reported as -1 to mark end of input.
			result = -1L;
		}
		return result;
	}

	internal unsafe static void cek(boost.iostreams.detail.ks* a)
	{
		Module1.cbt(*(int*)a, *(int*)((byte*)a + 4));
		return;
	}

	internal unsafe static boost.iostreams.my* cer(boost.iostreams.my* t)
	{
		boost.iostreams.my* result;
		result = t;
		return result;
	}

	internal unsafe static long ces(boost.iostreams.my* a, sbyte* s, long n)
	{
		long num = 0L;
		// Writes until n bytes are accepted; a -1 from the device stops the loop, and the count
		// written so far is returned, so a short count means failure.
		while (num < n)
		{
			boost.kj* ptr = *(boost.kj**)a;
			std.fb* value = Module1.ccr(ptr);
			long num2 = Module1.crq((std.fk*)((byte*)value + 24), s + num, n - num);
			if (num2 == -1L)
			{
				break;
			}
			num += num2;
		}
		return num;
	}

	internal unsafe static long cet(boost.iostreams.detail.lr* a, sbyte* s, long n)
	{
		long result = Module1.cfl((boost.ls*)a, s, n);
		return result;
	}

	internal unsafe static void ceu(boost.iostreams.detail.lr* a)
	{
		Module1.cfm((boost.ls*)a);
		return;
	}

	internal unsafe static void cfe(boost.iostreams.lc.ld* a, std.ez* s)
	{
		std.ez* target = (std.ez*)((byte*)a + 4);
		uint num = (uint)(*(long*)((byte*)a + 32));
		uint size = *(uint*)((byte*)s + 16);
		sbyte* _Ptr = (sbyte*)s;
		// A capacity of 16 or more means the characters live in a heap buffer pointed to by the
		// first field; below that they are stored inline.
		if (16u <= *(uint*)((byte*)s + 20))
		{
			_Ptr = *(sbyte**)s;
		}
		Module1.cff(target, 0u, num, _Ptr, size);
		*(long*)((byte*)a + 32) = 0L;
		return;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool cfg(boost.iostreams.detail.lv* a, sbyte** begin_in, sbyte* end_in, sbyte** begin_out, sbyte* end_out, [MarshalAs(UnmanagedType.U1)] bool flush)
	{
		boost.iostreams.detail.zlib_base* zlib = (boost.iostreams.detail.zlib_base*)a;
		Module1.brv(zlib, begin_in, end_in, begin_out, end_out);
		int status = Module1.bry(zlib, Module1.ala);
		Module1.brw(zlib, begin_in, begin_out, false);
		Module1.brs(status);
		// Success means the compressor reported the end-of-stream status; the return value is the
		// inverse, true while more work remains.
		byte result = (byte)((status == Module1.ali) ? 1 : 0);
		*(byte*)((byte*)a + 24) = result;
		return result == 0;
	}

	internal unsafe static int cfo(boost.iostreams.lc.ld* t)
	{
		int result = Module1.cgg(Module1.cgf(t));
		return result;
	}

	internal unsafe static std.fh* cft(boost.ls* t)
	{
		std.fh* result;
		result = *(std.fh**)t;
		return result;
	}

	internal unsafe static void cgb(boost.iostreams.detail.lv* a)
	{
		*(sbyte*)((byte*)a + 24) = 0;
		Module1.brz((boost.iostreams.detail.zlib_base*)a, false, true);
		return;
	}

	internal unsafe static void cgc(boost.ls* t, int which)
	{
		// Mode 3 closes the device; mode 2 operates on its buffer; other modes do nothing.
		if (which == 3)
		{
			Module1.cfm(t);

			return;
		}
		std.fh* buffer = Module1.cft(t);
		if (which == 2)
		{
			Module1.cgl(buffer);
		}
	}

	internal unsafe static boost.iostreams.lc.ld* cgf(boost.iostreams.lc.ld* t)
	{
		boost.iostreams.lc.ld* result;
		result = t;
		return result;
	}

	internal unsafe static boost.iostreams.detail.lm* cgj(boost.iostreams.detail.lm* t)
	{
		boost.iostreams.detail.lm* result;
		result = t;
		return result;
	}

	internal unsafe static long cgk(boost.iostreams.detail.lm* t, sbyte* s, long n)
	{
		long result;
		long value = Module1.crs((std.fk*)t, s, n);
		if (value != 0L)
		{
			result = value;
		}
		else
		{
			// On a zero read, -1 is returned only when bit 0 of the state at offset 56 is set;
			// otherwise 0 means nothing is available yet.
			result = ((*(int*)((byte*)t + 56) & 1) != 0) ? -1L : 0L;
		}
		return result;
	}

	internal unsafe static boost.iostreams.mz* cgm(boost.iostreams.mz* t)
	{
		boost.iostreams.mz* result;
		result = t;
		return result;
	}

	internal unsafe static long cgn(boost.iostreams.mz* a, sbyte* s, long n)
	{
		long num = 0L;
		while (num < n)
		{
			boost.iostreams.detail.lm* ptr = *(boost.iostreams.detail.lm**)a;
			boost.iostreams.detail.lm* device = Module1.cgj(ptr);
			long num2 = Module1.crq((std.fk*)device, s + num, n - num);
			if (num2 == -1L)
			{
				break;
			}
			num += num2;
		}
		return num;
	}

	internal unsafe static std.fh* cgo(std.fh* t)
	{
		std.fh* result;
		result = t;
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool cgx(BoostRegEx* a, char* pszRegExp, [MarshalAs(UnmanagedType.U1)] bool bCaseSensitive)
	{
		*(int*)((byte*)a + 84) = (bCaseSensitive ? 0 : 1048576) | 65536;
		boost.oh* expression = (boost.oh*)((byte*)a + 32);
		*(sbyte*)((byte*)a + 89) = (sbyte)((Module1.chh(expression, pszRegExp, *(uint*)((byte*)a + 84)) == 0u) ? 1 : 0);
		bool result = *(byte*)((byte*)a + 89) != 0;
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool cgz(BoostRegEx* a, std.fa* csSource)
	{
		Module1.cgy(a, csSource);
		bool result = Module1.cha(a);
		return result;
	}

	internal unsafe static boost.of* chd(boost.oe* a, int sub)
	{
		boost.of* result;
		// Asking for a group from an empty results set while the flag at offset 40 is set calls
		// chm first.
		if (*(byte*)((byte*)a + 40) != 0 && *(int*)a == *(int*)((byte*)a + 4))
		{
			Module1.chm();
		}
		// Group numbers are shifted by 2 because the first two entries of the results array are
		// not user groups; group 0 maps to entry 2.
		sub += 2;
		// Each entry takes 12 bytes, so a 60-byte array holds 5 entries.
		int num = (*(int*)((byte*)a + 4) - *(int*)a) / 12;
		if (sub < num && sub >= 0)
		{
			result = (boost.of*)((byte*)(*(boost.of**)a) + sub * 12);
		}
		else
		{
			// An index outside the array returns the object at offset 16 of the results instead of
			// reading past the end.
			result = (boost.of*)((byte*)a + 16);
		}
		return result;
	}

	internal unsafe static uint che(boost.oe* a)
	{
		uint result;
		int count = (*(int*)((byte*)a + 4) - *(int*)a) / 12;
		// With fewer than two entries there are no user groups, so the count is 0 rather than a
		// negative number wrapped to a large unsigned value.
		if ((uint)count < 2u)
		{
			result = 0u;
		}
		else
		{
			result = (uint)(count - 2);
		}
		return result;
	}

	internal unsafe static void chi(boost.oh* a)
	{
		int* sharedCount = (int*)((byte*)a + 4);
		if (*sharedCount != 0)
		{
			Module1.bsl(*sharedCount);
		}
		return;
	}

	internal unsafe static std.ke* chj(std.fa* a, std.ke* iterator)
	{
		char* _Ptr = (char*)a;
		// For wide strings the inline limit is 8 characters, so the heap pointer is read only when
		// the capacity is at least 8.
		if (8u <= *(uint*)((byte*)a + 20))
		{
			_Ptr = *(char**)a;
		}
		char* _Ptr2 = Module1.chs(_Ptr) + *(int*)((byte*)a + 16);
		*(char**)iterator = _Ptr2;
		return iterator;
	}

	internal unsafe static std.ke* chk(std.fa* a, std.ke* iterator)
	{
		char* _Ptr = (char*)a;
		if (8u <= *(uint*)((byte*)a + 20))
		{
			_Ptr = *(char**)a;
		}
		char* _Ptr2 = Module1.chs(_Ptr);
		*(char**)iterator = _Ptr2;
		return iterator;
	}

	internal unsafe static void chl(boost.oi* a)
	{
		int* sharedCount = (int*)((byte*)a + 4);
		if (*sharedCount != 0)
		{
			Module1.bsl(*sharedCount);
		}
		return;
	}

	internal unsafe static void chn(std.oj* a)
	{
		Module1.chp(a);
	}

	internal unsafe static void cho(std.fa* a, std.fa* _Right, std.ev __unnamed001)
	{
		Module1.cht((std.ft*)a, (std.ft*)_Right);
		uint num = *(uint*)((byte*)_Right + 16);
		char* _Ptr = (char*)_Right;
		if (8u <= *(uint*)((byte*)_Right + 20))
		{
			_Ptr = *(char**)_Right;
		}
		Module1.bpj(a, _Ptr, num);
		return;
	}

	internal unsafe static void chp(std.oj* a)
	{
		boost.of** ptr = (boost.of**)a;
		boost.of** ptr2 = (boost.of**)((byte*)a + 4);
		boost.of** ptr3 = (boost.of**)((byte*)a + 8);
		if (*ptr != null)
		{
			Module1.chu(*ptr, *ptr2, (std.og*)a);
			// Capacity is measured in 12-byte entries, and the same byte size is passed to the
			// release call; the three pointers are nulled so a second call finds nothing to free.
			uint size = (uint)(((byte*)*ptr3 - (byte*)*ptr) / 12);
			Module1.bbq((void*)*ptr, size * 12u);
			*ptr = null;
			*ptr2 = null;
			*ptr3 = null;
		}
	}

    [return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool chq(std.kc first, std.kc last, boost.oe* m, boost.oh* e, boost.regex_constants._match_flags flags)
	{
		bool result = Module1.chq(first, last, m, e, flags, first);
		return result;
	}

	internal unsafe static char* chs(char* _Ptr)
	{
		char* result;
		result = _Ptr;
		return result;
	}

	internal unsafe static void cht(std.ft* _Left, std.ft* _Right)
	{
		return;
	}

	internal unsafe static void chu(boost.of* _First, boost.of* _Last, std.og* _Al)
	{
		return;
	}

	internal unsafe static void chx(std.om* a)
	{
		Module1.cib(a);
	}

	internal unsafe static void chz(boost.oq* a)
	{
		boost.oe* results = *(boost.oe**)a;
		if (results != null)
		{
			Module1.cid(results, 1u);
		}
	}

	internal unsafe static void cib(std.om* a)
	{
		boost.re_detail_107400.ou** ptr = (boost.re_detail_107400.ou**)a;
		boost.re_detail_107400.ou** ptr2 = (boost.re_detail_107400.ou**)((byte*)a + 4);
		boost.re_detail_107400.ou** ptr3 = (boost.re_detail_107400.ou**)((byte*)a + 8);
		if (*ptr != null)
		{
			Module1.cic(*ptr, *ptr2, (std.ot*)a);
			// The element size here is 60 bytes, matching the step used in cic.
			uint count = (uint)(((byte*)*ptr3 - (byte*)*ptr) / 60);
			Module1.bbq((void*)*ptr, count * 60u);
			*ptr = null;
			*ptr2 = null;
			*ptr3 = null;
		}
	}
  
	internal unsafe static void cic(boost.re_detail_107400.ou* _First, boost.re_detail_107400.ou* _Last, std.ot* _Al)
	{
		while (_First != _Last)
		{
			Module1.cie(_First);
			
            _First = (boost.re_detail_107400.ou*)((byte*)_First + 60);
		}
	}

	internal unsafe static void cii(std.pe* a)
	{
		std.pf* ptr = (std.pf*)a;
		std.pg* head = *(std.pg**)ptr;
		std.pg* node = *(std.pg**)((byte*)head + 4);
		// The byte at offset 13 marks the sentinel head; erasing stops there, then the head is
		// linked to itself and the size is set to 0, which leaves an empty tree.
		while (*(sbyte*)((byte*)node + 13) == 0)
		{
			Module1.cim(ptr, (std.ph*)a, *(std.pg**)((byte*)node + 8));
			std.pg* erased = node;
			node = *(std.pg**)node;
			Module1.ciu((std.ph*)a, erased);
		}
		*(std.pg**)((byte*)head + 4) = head;
		*(std.pg**)head = head;
		*(std.pg**)((byte*)head + 8) = head;
		*(int*)((byte*)ptr + 4) = 0;
	}

	internal unsafe static void cij(std.pb* a)
	{
		char** ptr = (char**)a;
		char** ptr2 = (char**)((byte*)a + 4);
		Module1.cio(*ptr, *ptr2, (std.ft*)a);
		*ptr2 = *ptr;
	}

	internal unsafe static void cil(std.pb* a, char* _First, char* _Last)
	{
		Module1.cio(_First, _Last, (std.ft*)a);
	}

	internal unsafe static void cim(std.pf* a, std.ph* _Al, std.pg* _Rootnode)
	{
		// Right subtrees are erased by recursion and left ones by iteration, so stack depth grows
		// only with right-leaning height.
		while (*(sbyte*)((byte*)_Rootnode + 13) == 0)
		{
			Module1.cim(a, _Al, *(std.pg**)((byte*)_Rootnode + 8));

			std.pg* erased = _Rootnode;
			_Rootnode = *(std.pg**)_Rootnode;
			Module1.ciu(_Al, erased);
		}
	}

	internal unsafe static void cio(char* _First, char* _Last, std.ft* _Al)
	{
		return;
	}

	internal unsafe static std.pm* cip(std.pm* a, std.pg* _Pnode, std.pf* _Plist)
	{
		*(std.pg**)a = _Pnode;
		return a;
	}

	internal unsafe static void cir(std.pb* a, char* _Newvec, uint _Newsize, uint _Newcapacity)
	{
		char** ptr = (char**)a;
		char** ptr2 = (char**)((byte*)a + 4);
		char** ptr3 = (char**)((byte*)a + 8);
		if (*ptr != null)
		{
			Module1.cio(*ptr, *ptr2, (std.ft*)a);
			uint num = (uint)(*ptr3 - *ptr);
			// Capacity is counted in 2-byte characters, so the byte count passed to the release
			// call is doubled.
			Module1.bbq((void*)*ptr, num * 2u);
		}
		*ptr = _Newvec;
		*ptr2 = _Newvec + _Newsize;
		*ptr3 = _Newvec + _Newcapacity;
	}

	internal unsafe static char* civ(char* _First, char* _Last, char* _Dest, std.ft* _Al)
	{
		Module1.cjf(_First, _Last, _Dest);
		char* result = _Dest + (_Last - _First);
		return result;
	}

	internal unsafe static void ciy(std.pr* a)
	{
		if (*(int*)((byte*)a + 4) != 0)
		{
			Module1.bbq((void*)*(std.pg**)((byte*)a + 4), 64u);
		}
		return;
	}

	internal unsafe static void ciz(std.pq* a)
	{
		if (*(int*)((byte*)a + 4) != 0)
		{
			Module1.bbq((void*)*(std.pg**)((byte*)a + 4), 64u);
		}
		return;
	}

	internal unsafe static void cje(std.ph* _Al, std.pg* _Ptr)
	{
		Module1.cjg((std.pg**)_Ptr);
		Module1.cjg((std.pg**)((byte*)_Ptr + 4));
		Module1.cjg((std.pg**)((byte*)_Ptr + 8));
		Module1.bbq((void*)_Ptr, 64u);
	}

	internal unsafe static char* cjf(char* _First, char* _Last, char* _Dest)
	{
		// The byte difference lets overlapping ranges be moved with memmove.
		uint num = (uint)((byte*)_Last - (byte*)_First);
		Module1.memmove((void*)_Dest, (void*)_First, num);
		char* result = (char*)((byte*)_Dest + num);
		return result;
	}

	internal unsafe static void cjg(std.pg** _Obj)
	{
		return;
	}

	internal unsafe static void cjh(std.pq* a)
	{
		*(int*)((byte*)a + 4) = 0;
		std.pg* node = (std.pg*)Module1.bca(64u);
		*(std.pg**)((byte*)a + 4) = node;
	}

	internal unsafe static void cji(std.pg** _Obj, std.pg** source)
	{
		*(int*)_Obj = *(int*)source;
	}

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool cjn(CDownloadInstallerFromThread* a, ATL.at* strUrl, ATL.at* strOutputFile)
	{
		bool result;
		// A second Download while the worker is live is rejected rather than overwriting the URL
		// and output path the running thread reads.
		if (Module1.bco((CTThreadObject*)a))
		{
			ManagedData.g_localLogger.logError("Worker thread is already live in CDownloadInstallerFromThread::Download");
			result = false;
		}
		else
		{
			Module1.cox((ATL.at*)((byte*)a + 56), strUrl);
			Module1.cox((ATL.at*)((byte*)a + 60), strOutputFile);
			// The output path is normalized after it is copied into the object, so the worker sees
			// only the normalized form.
			Module1.IceNormalizePath((ATL.at*)((byte*)a + 60));
			*(sbyte*)((byte*)a + 97) = 0;
			*(sbyte*)((byte*)a + 96) = 0;
			if (Module1.bcl((CTThreadObject*)a) == -1)
			{
				ManagedData.g_localLogger.logError("CDownloadInstallerFromThread::Start Could not create process executer thread");
				
				result = false;
			}
			else
			{
                Module1.bcn((CTThreadObject*)a);
				result = true;
			}
		}
		return result;
	}

	internal unsafe static void cjo(CDownloadInstallerFromThread* a)
	{
		ManagedData.g_localLogger.logInfo("CDownloadInstallerFromThread::Stop");
		if (Module1.bco((CTThreadObject*)a))
		{
			Module1.bcm((CTThreadObject*)a);
			// Spins until the count reported by bcn falls to 1, then waits in 10 ms sleeps until
			// the thread is no longer live; both loops must finish before the flags below are
			// cleared.
			while (Module1.bcn((CTThreadObject*)a) > 1u)
			{
			}
			while (Module1.bco((CTThreadObject*)a))
			{
				Module1.Sleep(10u);
			}
		}
		*(sbyte*)((byte*)a + 97) = 0;
		*(sbyte*)((byte*)a + 96) = 0;
		return;
	}

    internal static int _AfxInitManaged()
    {
        int a =
            0
            ;
        
        return a;
    }

    internal unsafe static int cka(ATL.CRegKey* a, char* pszValueName, char* pszValue, uint dwType)
    {
        int result;
        int num;
		if (pszValue!=null) { num=1;}
			else { num=0; }
		// A null value string is refused before the registry call and returns 13 instead of
		// writing an empty value.
		if(num==0){result=13; }
		else
		{
			char* ptr = pszValue;
			// Scans for the null terminator one wide character at a time; the pointer difference
			// is therefore in characters, not bytes.
			while (*(short*)ptr != 0)
			{
				ptr = (ptr) + 1;
			}
			uint num2 = (uint)(ptr - pszValue);
			// Length is passed in bytes and counts the terminating null, so "ab" is sent as 3
			// chars * 2 = 6 bytes; dropping the +1 would store the value without its terminator.
			result = Module1.RegSetValueExW(*(int*)a, pszValueName, 0u, dwType, (byte*)pszValue, (num2 + 1u) * 2u);
		}
        return result;
    }

	internal unsafe static void ckc(PMSIHANDLE* a)
	{
		if (*(int*)a != 0)
		{
			Module1.MsiCloseHandle((uint)(*(int*)a));
		}
		return;
	}

	internal unsafe static uint* ckd(PMSIHANDLE* a)
	{
		if (*(int*)a != 0)
		{
			Module1.MsiCloseHandle((uint)(*(int*)a));
        }
        *(int*)a = 0;
		uint* result;
		result = (uint*)a;
		return result;
	}

	internal unsafe static int UIHandler_Progress(MSIUIHANDLERINFO* uih, char* szMessage)
	{
		int result = 0;
		return result;
	}

	internal unsafe static void ckj(std.pc* a)
	{
		std.pf* ptr = (std.pf*)a;
		Module1.cku(ptr, (std.ph*)a);
	}

	internal unsafe static int ckm(CProcessExecuter* a, [MarshalAs(UnmanagedType.U1)] bool bMarkStopped)
	{
		if (bMarkStopped)
		{
			*(int*)((byte*)a + 40) = 1;
		}
		int result = 0;
		return result;
	}

	internal unsafe static void ckn(std.pb* a)
	{
		Module1.cks(a);
	}

	internal unsafe static uint bof(std.fa* a, [MarshalAs(UnmanagedType.U2)] char _Ch, uint _Off)
	{
		uint size = *(uint*)((byte*)a + 16);
		char* _First = (char*)a;
		if (8u <= *(uint*)((byte*)a + 20))
		{
			_First = *(char**)a;
		}
		uint result = Module1.ckv(_First, size, _Off, _Ch);
		return result;
	}

	internal unsafe static std.qn* ckq(std.qn* a, char* _Parg, std._Container_base0* _Pvector)
	{
		*(char**)a = _Parg;
		return a;
	}

	internal unsafe static void cks(std.pb* a)
	{
		char** ptr = (char**)a;
		char** ptr2 = (char**)((byte*)a + 4);
		char** ptr3 = (char**)((byte*)a + 8);
		if (*ptr != null)
		{
			Module1.cio(*ptr, *ptr2, (std.ft*)a);
			uint num = (uint)(*ptr3 - *ptr);
			Module1.bbq((void*)*ptr, num * 2u);
			*ptr = null;
			*ptr2 = null;
			*ptr3 = null;
		}
	}

	internal unsafe static void ckx(std.pg** _Obj, std.pg** source)
	{
		*(int*)_Obj = *(int*)source;
	}

	internal unsafe static void cle(CStartProcessFromThread* a, [MarshalAs(UnmanagedType.U1)] bool bMarkStopped)
	{
		ManagedData.g_localLogger.logError("CStartProcessFromThread::Stop");
		// The executer is asked to stop before the thread is waited on, so a thread blocked on the
		// process can return.
		Module1.ckm((CProcessExecuter*)((byte*)a + 112), bMarkStopped);
		ManagedData.g_localLogger.logError("CStartProcessFromThread::Stop() process executer stopped request");
		// The worker thread is stopped only when the value at offset 104 is zero; otherwise only
		// the process executer receives the stop request.
		if (*(int*)((byte*)a + 104) == 0 && Module1.bco((CTThreadObject*)a))
		{
			Module1.bcm((CTThreadObject*)a);
			while (Module1.bcn((CTThreadObject*)a) > 1u)
			{
			}
			while (Module1.bco((CTThreadObject*)a))
			{
				Module1.Sleep(10u);
			}
		}
		return;
	}

	internal unsafe static void clj()
	{
		Module1._atexit_m((delegate*<void>)(&Module1.clk));
	}

	internal unsafe static BelsaTra.BaseServices.log4NetNativeWrapper.Log* cll(BelsaTra.BaseServices.log4NetNativeWrapper.Log* a, ATL.at* name)
	{
		*(int*)a = 0;
		return a;
	}

	internal unsafe static void clm(BelsaTra.BaseServices.log4NetNativeWrapper.Log* a)
	{
		if (*(int*)a != 0)
		{
			Module1.delete(*(void**)a, 1u);
		}
		return;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool cln(BelsaTra.BaseServices.log4NetNativeWrapper.Log* a)
	{
		bool result = true;
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool clo(BelsaTra.BaseServices.log4NetNativeWrapper.Log* a)
	{
		bool result = true;
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool clp(BelsaTra.BaseServices.log4NetNativeWrapper.Log* a)
	{
		bool result = true;
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool clq(BelsaTra.BaseServices.log4NetNativeWrapper.Log* a)
	{
		bool result = true;
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool clr(BelsaTra.BaseServices.log4NetNativeWrapper.Log* a)
	{
		bool result = true;
		return result;
	}

	internal unsafe static void cls(BelsaTra.BaseServices.log4NetNativeWrapper.Log* a, ATL.at* msg)
	{
		return;
	}

	internal unsafe static void clt(BelsaTra.BaseServices.log4NetNativeWrapper.Log* a, ATL.at* msg)
	{
		return;
	}

	internal unsafe static void clu(BelsaTra.BaseServices.log4NetNativeWrapper.Log* a, ATL.at* msg)
	{
		return;
	}

	internal unsafe static void clv(BelsaTra.BaseServices.log4NetNativeWrapper.Log* a, ATL.at* msg)
	{
		return;
	}

	internal unsafe static void clw(BelsaTra.BaseServices.log4NetNativeWrapper.Log* a, ATL.at* msg)
	{
		return;
	}

	internal unsafe static void clx(BelsaTra.BaseServices.log4NetNativeWrapper.Log* a, ATL.at* msg)
	{
		return;
	}

	internal unsafe static void cly(BelsaTra.BaseServices.log4NetNativeWrapper.Log* a, ATL.at* msg)
	{
		return;
	}

	internal unsafe static PostDllMain* cmb(PostDllMain* a)
	{
		*(int*)a = 0;
		*(int*)a = AfxIsModuleDll();
		HINSTANCE__* value = AfxGetInstanceHandleHelper();
		*(HINSTANCE__**)((byte*)a + 4) = value;
		// The internal DLL main is called only when the module is a DLL; cmc uses the same test so
		// attach and detach stay paired.
		if (*(int*)a != 0)
		{
			InternalDllMain(value, 1u, 0);
		}
		return a;
	}

	internal unsafe static void cmc(PostDllMain* a)
	{
		if (*(int*)a != 0)
		{
			InternalDllMain(*(HINSTANCE__**)((byte*)a + 4), 0u, 0);
		}
		return;
	}

	internal unsafe static PostRawDllMain* cmf(PostRawDllMain* a)
	{
		RawDllMain(0, 1u, 0);
		return a;
	}

	internal unsafe static void cmg()
	{
        RawDllMain(0, 1u, 0);
		// The detach call is registered at exit so it balances the attach made just above.
		Module1._atexit_m((delegate*<void>)(&Module1.cmh));
	}

	internal unsafe static void cmh()
	{
		RawDllMain(0, 0u, 0);
		return;
	}

	[SecurityCritical, ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success), SecurityPermission(SecurityAction.Assert, UnmanagedCode = true)]
	internal unsafe static int cmi(_EXCEPTION_POINTERS* pExPtrs)
	{
		EHExceptionRecord* _Src = *(EHExceptionRecord**)pExPtrs;
		// Only exceptions whose code matches this C++ exception value are handled; any other code
		// returns 0 so the search continues elsewhere.
		if (*(int*)_Src != -529697949)
		{
			return 0;
		}
		*(EHExceptionRecord**)Module1.__current_exception() = _Src;
		int _Src2 = *(int*)((byte*)pExPtrs + 4);
		*(int*)Module1.__current_exception_context() = _Src2;
		Module1.terminate();
		return 0;
	}

	internal static void cmj(Exception innerException, Exception nestedException)
	{
		throw new ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
	}

	internal static void cmk(string errorMessage)
	{
		throw new ModuleLoadException(errorMessage);
	}

	internal static void cmk(string errorMessage, Exception innerException)
	{
		throw new ModuleLoadException(errorMessage, innerException);
	}

	internal static void cml(EventHandler handler)
	{
		ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
	}

	[SecuritySafeCritical]
	internal unsafe static Guid cmm(_GUID* guid)
	{
		byte* bytes = (byte*)guid;
		// The fields are read at offsets 0, 4, 6 and 8 to 15, matching the layout of a Win32 GUID.
		Guid result = new Guid((uint)(*(int*)guid), *(ushort*)(bytes + 4), *(ushort*)(bytes + 6), bytes[8], bytes[9], bytes[10], bytes[11], bytes[12], bytes[13], bytes[14], bytes[15]);
		return result;
	}

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool __scrt_is_safe_for_managed_code()
	{
		int result;
		// Returns true only after the native DLL entry has progressed past reason 1.
		if (Module1.__scrt_native_dllmain_reason > 1u)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result != 0;
	}

    [SecuritySafeCritical]
    internal unsafe static int cmp(void* cookie)
	{
		GC.KeepAlive(int.MaxValue);

		int result = 0;
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	[SecuritySafeCritical]
	internal static bool cms()
	{
		int result;
		// Managed start-up is needed either when the first check holds and azr is not yet set, or
		// when the second holds, azy is clear and native start-up has not begun.
		if (Module1.cmq() && !Module1.azr || Module1.cmr() && !Module1.azy && (int)Module1.__scrt_current_native_startup_state == 0)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool cmt()
	{
		bool result;
		result = Module1.azp;
		return result;
	}

	internal static void cmv()
	{
		Module1.azt = 0;
		return;
	}

	internal static void cmw()
	{
		Module1.azn = 0;
		return;
	}

	internal static void cmx()
	{
		Module1.azw = false;
		return;
	}

	internal static void cmy()
	{
		Module1.azx = Progress.NotStarted;
		return;
	}

	internal static void cmz()
	{
		Module1.azu = Progress.NotStarted;
		return;
	}

	internal static void cna()
	{
		Module1.azl = Progress.NotStarted;
		return;
	}

	internal static void cnb()
	{
		Module1.azo = Progress.NotStarted;
		return;
	}

	[SecuritySafeCritical]
	internal unsafe static void cnd(LanguageSupport* a)
	{
		Module1.cns((qp *)a, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		Module1.cmu();
		return;
	}

	[DebuggerStepThrough, SecurityCritical]
	internal unsafe static void cnh(LanguageSupport* a)
	{
		Module1.cns((qp *)a, "The C++ module failed to load during registration for the unload events.\n");
		cml(new EventHandler(Module1.cnm));
		return;
	}

	[SecurityCritical]
	internal static void cnj()
	{
		_app_exit_callback();
		return;
	}

	[SecurityCritical]
	internal unsafe static int cnk(void* cookie)
	{
		_exit_callback();
		Module1.azr = false;
		// _cexit runs only when azv shows that native start-up was completed, and azv is then
		// cleared so it cannot run twice.
		if (Module1.azv)
		{
			_cexit();

			Module1.__scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
			Module1.azv = false;
		}
		Module1.azy = false;
		int result = 0;
		return result;
	}
}
