/*
 * Helpers that work on unmanaged objects through raw pointers, reading and writing fields at fixed
 * byte offsets. They cover stream device adapters that loop or remap read and write results, one
 * zlib inflate step, regex setup and match-result access, freeing of vector and tree storage,
 * worker thread start and stop for download and process jobs, registry and MSI handle helpers, and
 * module startup and shutdown hooks. Every offset must match the native object layout. Several
 * Tidy methods null their pointers after freeing, so a repeat call releases nothing. The startup
 * steps store a failure message before running their work.
 */
using System;
using System.Diagnostics;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;

internal partial class Module1
{
	/// <summary>
	/// Returns its argument unchanged, so the device and the object it wraps share one address.
	/// </summary>
	internal unsafe static boost.iostreams.StreamBufferDevice* Unwrap(boost.iostreams.StreamBufferDevice* t)
	{
		return t;
	}

    internal unsafe static void Close(boost.iostreams.StreamBufferDevice* t, int which)
    {
        // Mode 3 forwards to Close; every other mode has no effect.
        if (which == 3)
        {
            Module1.Close(t);

            return;
        }
        Module1.Unwrap(t);
    }

    /// <summary>
    /// A zero-byte read becomes -1, which marks end of input. Any other count passes through, so 0
    /// gives -1 and 5 gives 5.
    /// </summary>
    internal unsafe static long Read(boost.IOStreamReference* t, sbyte* s, long n)
	{
		long result;
		long value = Module1.Read((std.IOStream*)Module1.GetIOStream(t), s, n);
		if (value != 0L)
		{
			result = value;
		}
		else
		{
			result = -1L;
		}
		return result;
	}

	/// <summary>
	/// Passes the first two 32-bit fields of the buffer, at offsets 0 and 4, to FreeBufferBlock.
	/// </summary>
	internal unsafe static void DestroyBuffer(boost.iostreams.detail.Buffer* a)
	{
		Module1.FreeBufferBlock(*(int*)a, *(int*)((byte*)a + 4));
		return;
	}

	internal unsafe static boost.iostreams.StreamHolderDevice* Unwrap(boost.iostreams.StreamHolderDevice* t)
	{
		return t;
	}

	/// <summary>
	/// Repeats the write until n bytes are done or a call returns -1, then returns the total. With
	/// n = 10, writes of 4 then 6 return 10, while 4 then -1 return 4. The holder is read again
	/// from the shared pointer on every pass, and its stream sits 24 bytes into the holder.
	/// </summary>
	internal unsafe static long Write(boost.iostreams.StreamHolderDevice* a, sbyte* s, long n)
	{
		long written = 0L;
		while (written < n)
		{
			boost.StreamHolderSharedPtr* sharedHolder = *(boost.StreamHolderSharedPtr**)a;
			std.StreamHolder* holder = Module1.GetStreamHolder(sharedHolder);
			long count = Module1.Write((std.IOStream*)((byte*)holder + 24), s + written, n - written);
			if (count == -1L)
			{
				break;
			}
			written += count;
		}
		return written;
	}

	internal unsafe static long Write(boost.iostreams.detail.StreamBufferWrapper* a, sbyte* s, long n)
	{
		return Module1.Write((boost.StreamBufferReference*)a, s, n);
	}

	internal unsafe static void Close(boost.iostreams.detail.StreamBufferWrapper* a)
	{
		Module1.Close((boost.StreamBufferReference*)a);
		return;
	}

	/// <summary>
	/// Swaps the first `position` characters of the target string, at offset 4, for the contents of
	/// s, then sets the position at offset 32 back to 0. The position is cut to 32 bits. A capacity
	/// of 16 or more at offset 20 means s keeps its characters behind a heap pointer; otherwise
	/// they are stored inline. The length is read from offset 16.
	/// </summary>
	internal unsafe static void ReplaceConsumed(boost.iostreams.detail.StringSource* a, std.NarrowStringValue* s)
	{
		std.NarrowStringValue* target = (std.NarrowStringValue*)((byte*)a + 4);
		uint position = (uint)(*(long*)((byte*)a + 32));
		uint size = *(uint*)((byte*)s + 16);
		sbyte* _Ptr = (sbyte*)s;
		if (16u <= *(uint*)((byte*)s + 20))
		{
			_Ptr = *(sbyte**)s;
		}
		Module1.Replace(target, 0u, position, _Ptr, size);
		*(long*)((byte*)a + 32) = 0L;
		return;
	}

	/// <summary>
	/// Runs one inflate step with the finish flag. The in/out pointers are advanced before the
	/// status check, so consumed input and produced output are recorded first. Offset 24 gets 1
	/// when the stream end is reached. The method returns true while data remains and false at the
	/// end.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool Filter(boost.iostreams.detail.ZlibDecompressor* a, sbyte** begin_in, sbyte* end_in, sbyte** begin_out, sbyte* end_out, [MarshalAs(UnmanagedType.U1)] bool flush)
	{
		boost.iostreams.detail.zlib_base* zlib = (boost.iostreams.detail.zlib_base*)a;
		Module1.PrepareZlibBuffers(zlib, begin_in, end_in, begin_out, end_out);
		int status = Module1.Inflate(zlib, Module1.ZlibFinish);
		Module1.UpdateZlibBuffers(zlib, begin_in, begin_out, false);
		Module1.CheckZlibStatus(status);
		byte result = (byte)((status == Module1.ZlibStreamEnd) ? 1 : 0);
		*(byte*)((byte*)a + 24) = result;
		return result == 0;
	}

	internal unsafe static int GetChar(boost.iostreams.detail.StringSource* t)
	{
		return Module1.NextChar(Module1.Unwrap(t));
	}

	/// <summary>
	/// The reference's first field holds the stream buffer pointer.
	/// </summary>
	internal unsafe static std.StreamBuffer* GetStreamBuffer(boost.StreamBufferReference* t)
	{
		return *(std.StreamBuffer**)t;
	}

	/// <summary>
	/// Clears the end flag at offset 24, the same byte Filter sets, so a reused decompressor does
	/// not start out marked as finished.
	/// </summary>
	internal unsafe static void Close(boost.iostreams.detail.ZlibDecompressor* a)
	{
		*(sbyte*)((byte*)a + 24) = 0;
		Module1.ResetZlib((boost.iostreams.detail.zlib_base*)a, false, true);
		return;
	}

	/// <summary>
	/// Mode 3 closes fully, mode 2 syncs the buffer, and any other mode does nothing.
	/// </summary>
	internal unsafe static void Close(boost.StreamBufferReference* t, int which)
	{
		if (which == 3)
		{
			Module1.Close(t);

			return;
		}
		std.StreamBuffer* buffer = Module1.GetStreamBuffer(t);
		if (which == 2)
		{
			Module1.Sync(buffer);
		}
	}

	internal unsafe static boost.iostreams.detail.StringSource* Unwrap(boost.iostreams.detail.StringSource* t)
	{
		return t;
	}

	internal unsafe static boost.iostreams.detail.IOStreamWrapper* Unwrap(boost.iostreams.detail.IOStreamWrapper* t)
	{
		return t;
	}

	/// <summary>
	/// On a zero-byte read, returns -1 if bit 0 of the int at offset 56 is set and 0 otherwise.
	/// Flags of 0x1 give -1, and 0x2 gives 0.
	/// </summary>
	internal unsafe static long Read(boost.iostreams.detail.IOStreamWrapper* t, sbyte* s, long n)
	{
		long result;
		long value = Module1.Read((std.IOStream*)t, s, n);
		if (value != 0L)
		{
			result = value;
		}
		else
		{
			result = ((*(int*)((byte*)t + 56) & 1) != 0) ? -1L : 0L;
		}
		return result;
	}

	internal unsafe static boost.iostreams.IOStreamDevice* Unwrap(boost.iostreams.IOStreamDevice* t)
	{
		return t;
	}

	/// <summary>
	/// The same write loop as the holder overload, except the stream pointer is read from a's first
	/// field on each pass.
	/// </summary>
	internal unsafe static long Write(boost.iostreams.IOStreamDevice* a, sbyte* s, long n)
	{
		long written = 0L;
		while (written < n)
		{
			boost.iostreams.detail.IOStreamWrapper* wrapper = *(boost.iostreams.detail.IOStreamWrapper**)a;
			boost.iostreams.detail.IOStreamWrapper* device = Module1.Unwrap(wrapper);
			long count = Module1.Write((std.IOStream*)device, s + written, n - written);
			if (count == -1L)
			{
				break;
			}
			written += count;
		}
		return written;
	}

	internal unsafe static std.StreamBuffer* Unwrap(std.StreamBuffer* t)
	{
		return t;
	}

	/// <summary>
	/// The flag word at offset 84 always includes 65536, and case-insensitive mode adds 1048576.
	/// Case-sensitive gives 65536 and insensitive gives 1114112. Byte 89 records success as 1 when
	/// AssignRegex returns 0, and the return value is read back from that byte.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool SetRegExp(BoostRegEx* a, char* pszRegExp, [MarshalAs(UnmanagedType.U1)] bool bCaseSensitive)
	{
		*(int*)((byte*)a + 84) = (bCaseSensitive ? 0 : 1048576) | 65536;
		boost.BasicRegex* expression = (boost.BasicRegex*)((byte*)a + 32);
		*(sbyte*)((byte*)a + 89) = (sbyte)((Module1.AssignRegex(expression, pszRegExp, *(uint*)((byte*)a + 84)) == 0u) ? 1 : 0);
		return *(byte*)((byte*)a + 89) != 0;
	}

	/// <summary>
	/// The source must be set before the parameterless Search runs, because Search works on the
	/// stored source.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool Search(BoostRegEx* a, std.WideStringValue* csSource)
	{
		Module1.SetSource(a, csSource);
		return Module1.Search(a);
	}

	/// <summary>
	/// Elements are 12 bytes, counted between the begin and end pointers at offsets 0 and 4. Index
	/// sub+2 is used, so group 0 is element 2. With 5 elements, sub 2 gives element 4, while sub 3
	/// or -3 falls back to the entry stored at offset 16 of the results object.
	/// </summary>
	internal unsafe static boost.SubMatch* GetSubMatch(boost.MatchResults* a, int sub)
	{
		boost.SubMatch* result;
		// Asking for a group from an empty results set while the flag at offset 40 is set calls
		// RaiseLogicError first.
		if (*(byte*)((byte*)a + 40) != 0 && *(int*)a == *(int*)((byte*)a + 4))
		{
			Module1.RaiseLogicError();
		}
		sub += 2;
		int num = (*(int*)((byte*)a + 4) - *(int*)a) / 12;
		if (sub < num && sub >= 0)
		{
			result = (boost.SubMatch*)((byte*)(*(boost.SubMatch**)a) + sub * 12);
		}
		else
		{
			result = (boost.SubMatch*)((byte*)a + 16);
		}
		return result;
	}

	/// <summary>
	/// Element count minus the two leading entries, floored at 0. Five elements give 3, and one
	/// element gives 0. This matches the +2 shift in GetSubMatch.
	/// </summary>
	internal unsafe static uint GetMatchSize(boost.MatchResults* a)
	{
		uint result;
		int count = (*(int*)((byte*)a + 4) - *(int*)a) / 12;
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

	/// <summary>
	/// Releases the shared counter at offset 4 only when it is nonzero. The field is not cleared
	/// afterwards.
	/// </summary>
	internal unsafe static void DestroyRegex(boost.BasicRegex* a)
	{
		int* sharedCount = (int*)((byte*)a + 4);
		if (*sharedCount != 0)
		{
			Module1.ReleaseCounter(*sharedCount);
		}
		return;
	}

	/// <summary>
	/// Uses the wide-string rule: capacity at offset 20 of 8 or more means heap storage. End is the
	/// data pointer plus the length at offset 16, so length 5 gives data + 5 characters.
	/// </summary>
	internal unsafe static std.WideStringIterator* End(std.WideStringValue* a, std.WideStringIterator* iterator)
	{
		char* _Ptr = (char*)a;
		if (8u <= *(uint*)((byte*)a + 20))
		{
			_Ptr = *(char**)a;
		}
		char* _Ptr2 = Module1.Unfancy(_Ptr) + *(int*)((byte*)a + 16);
		*(char**)iterator = _Ptr2;
		return iterator;
	}

	/// <summary>
	/// Same storage test as End, but the iterator is placed at the first character.
	/// </summary>
	internal unsafe static std.WideStringIterator* Begin(std.WideStringValue* a, std.WideStringIterator* iterator)
	{
		char* _Ptr = (char*)a;
		if (8u <= *(uint*)((byte*)a + 20))
		{
			_Ptr = *(char**)a;
		}
		char* _Ptr2 = Module1.Unfancy(_Ptr);
		*(char**)iterator = _Ptr2;
		return iterator;
	}

	internal unsafe static void DestroySharedPtr(boost.NamedSubsSharedPtr* a)
	{
		int* sharedCount = (int*)((byte*)a + 4);
		if (*sharedCount != 0)
		{
			Module1.ReleaseCounter(*sharedCount);
		}
		return;
	}

	internal unsafe static void DestroySubMatchVector(std.SubMatchVector* a)
	{
		Module1.TidySubMatchVector(a);
	}

	/// <summary>
	/// Copies the allocator first, then the characters of _Right. The source pointer is chosen by
	/// the same inline-or-heap test.
	/// </summary>
	internal unsafe static void ConstructWideStringCopy(std.WideStringValue* a, std.WideStringValue* _Right, std.ev __unnamed001)
	{
		Module1.CopyAllocator((std.WideCharAllocator*)a, (std.WideCharAllocator*)_Right);
		uint num = *(uint*)((byte*)_Right + 16);
		char* _Ptr = (char*)_Right;
		if (8u <= *(uint*)((byte*)_Right + 20))
		{
			_Ptr = *(char**)_Right;
		}
		Module1.AssignWideString(a, _Ptr, num);
		return;
	}

	/// <summary>
	/// An empty vector, with first null, is left as is. Otherwise the freed size is the capacity
	/// (end - first) / 12 elements times 12 bytes, and all three pointers are nulled so a second
	/// call frees nothing.
	/// </summary>
	internal unsafe static void TidySubMatchVector(std.SubMatchVector* a)
	{
		boost.SubMatch** first = (boost.SubMatch**)a;
		boost.SubMatch** last = (boost.SubMatch**)((byte*)a + 4);
		boost.SubMatch** end = (boost.SubMatch**)((byte*)a + 8);
		if (*first != null)
		{
			Module1.DestroySubMatchRange(*first, *last, (std.SubMatchAllocator*)a);
			uint size = (uint)(((byte*)*end - (byte*)*first) / 12);
			Module1.delete((void*)*first, size * 12u);
			*first = null;
			*last = null;
			*end = null;
		}
	}

    /// <summary>
    /// Passes first again as the last argument of the longer overload.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool RegexSearch(std.WideStringConstIterator first, std.WideStringConstIterator last, boost.MatchResults* m, boost.BasicRegex* e, boost.regex_constants._match_flags flags)
	{
		return Module1.RegexSearch(first, last, m, e, flags, first);
	}

	internal unsafe static char* Unfancy(char* _Ptr)
	{
		return _Ptr;
	}

	internal unsafe static void CopyAllocator(std.WideCharAllocator* _Left, std.WideCharAllocator* _Right)
	{
		return;
	}

	internal unsafe static void DestroySubMatchRange(boost.SubMatch* _First, boost.SubMatch* _Last, std.SubMatchAllocator* _Al)
	{
		return;
	}

	internal unsafe static void DestroyRecursionVector(std.RecursionInfoVector* a)
	{
		Module1.TidyRecursionVector(a);
	}

	/// <summary>
	/// DestroyMatchResults is called with 1 only when the owned pointer is non-null.
	/// </summary>
	internal unsafe static void DestroyMatchResultsPtr(boost.MatchResultsHolder* a)
	{
		boost.MatchResults* results = *(boost.MatchResults**)a;
		if (results != null)
		{
			Module1.DestroyMatchResults(results, 1u);
		}
	}

	/// <summary>
	/// All three pointers are nulled after freeing, so a second call does nothing.
	/// </summary>
	internal unsafe static void TidyRecursionVector(std.RecursionInfoVector* a)
	{
		boost.re_detail_107400.RecursionInfo** first = (boost.re_detail_107400.RecursionInfo**)a;
		boost.re_detail_107400.RecursionInfo** last = (boost.re_detail_107400.RecursionInfo**)((byte*)a + 4);
		boost.re_detail_107400.RecursionInfo** end = (boost.re_detail_107400.RecursionInfo**)((byte*)a + 8);
		if (*first != null)
		{
			Module1.DestroyRecursionRange(*first, *last, (std.RecursionInfoAllocator*)a);
			// The element size here is 60 bytes, matching the step used in DestroyRecursionRange.
			uint count = (uint)(((byte*)*end - (byte*)*first) / 60);
			Module1.delete((void*)*first, count * 60u);
			*first = null;
			*last = null;
			*end = null;
		}
	}
  
	/// <summary>
	/// Steps 60 bytes at a time until _First equals _Last. The range length must therefore be a
	/// multiple of 60.
	/// </summary>
	internal unsafe static void DestroyRecursionRange(boost.re_detail_107400.RecursionInfo* _First, boost.re_detail_107400.RecursionInfo* _Last, std.RecursionInfoAllocator* _Al)
	{
		while (_First != _Last)
		{
			Module1.DestroyRecursionInfo(_First);
			
            _First = (boost.re_detail_107400.RecursionInfo*)((byte*)_First + 60);
		}
	}

	/// <summary>
	/// The head's field at offset 4 is the root, and a nonzero byte at offset 13 marks the
	/// sentinel. Each pass erases the subtree at offset 8, moves to the node at offset 0, and frees
	/// the node just left. Afterwards the head's three links point back to the head and the count
	/// at offset 4 is 0.
	/// </summary>
	internal unsafe static void ClearTree(std.Tree* a)
	{
		std.TreeValue* tree = (std.TreeValue*)a;
		std.TreeNode* head = *(std.TreeNode**)tree;
		std.TreeNode* node = *(std.TreeNode**)((byte*)head + 4);
		while (*(sbyte*)((byte*)node + 13) == 0)
		{
			Module1.EraseTree(tree, (std.TreeNodeAllocator*)a, *(std.TreeNode**)((byte*)node + 8));
			std.TreeNode* erased = node;
			node = *(std.TreeNode**)node;
			Module1.FreeTreeNode((std.TreeNodeAllocator*)a, erased);
		}
		*(std.TreeNode**)((byte*)head + 4) = head;
		*(std.TreeNode**)head = head;
		*(std.TreeNode**)((byte*)head + 8) = head;
		*(int*)((byte*)tree + 4) = 0;
	}

	/// <summary>
	/// Sets last to first, so the size becomes 0 while the block and capacity are kept.
	/// </summary>
	internal unsafe static void ClearCharVector(std.WideCharVector* a)
	{
		char** first = (char**)a;
		char** last = (char**)((byte*)a + 4);
		Module1.DestroyRange(*first, *last, (std.WideCharAllocator*)a);
		*last = *first;
	}

	internal unsafe static void DestroyElements(std.WideCharVector* a, char* _First, char* _Last)
	{
		Module1.DestroyRange(_First, _Last, (std.WideCharAllocator*)a);
	}

	/// <summary>
	/// Recurses into the subtree at offset 8 and loops down the link at offset 0. It stops when it
	/// reaches a node whose byte at offset 13 is nonzero.
	/// </summary>
	internal unsafe static void EraseTree(std.TreeValue* a, std.TreeNodeAllocator* _Al, std.TreeNode* _Rootnode)
	{
		while (*(sbyte*)((byte*)_Rootnode + 13) == 0)
		{
			Module1.EraseTree(a, _Al, *(std.TreeNode**)((byte*)_Rootnode + 8));

			std.TreeNode* erased = _Rootnode;
			_Rootnode = *(std.TreeNode**)_Rootnode;
			Module1.FreeTreeNode(_Al, erased);
		}
	}

	internal unsafe static void DestroyRange(char* _First, char* _Last, std.WideCharAllocator* _Al)
	{
		return;
	}

	internal unsafe static std.TreeIterator* ConstructTreeIterator(std.TreeIterator* a, std.TreeNode* _Pnode, std.TreeValue* _Plist)
	{
		*(std.TreeNode**)a = _Pnode;
		return a;
	}

	/// <summary>
	/// Frees the old block (capacity times 2 bytes per char), then installs the new one. The caller
	/// must have moved the contents already. For newsize 3 and capacity 8, last is _Newvec + 3 and
	/// end is _Newvec + 8.
	/// </summary>
	internal unsafe static void ChangeArray(std.WideCharVector* a, char* _Newvec, uint _Newsize, uint _Newcapacity)
	{
		char** first = (char**)a;
		char** last = (char**)((byte*)a + 4);
		char** end = (char**)((byte*)a + 8);
		if (*first != null)
		{
			Module1.DestroyRange(*first, *last, (std.WideCharAllocator*)a);
			uint capacity = (uint)(*end - *first);
			Module1.delete((void*)*first, capacity * 2u);
		}
		*first = _Newvec;
		*last = _Newvec + _Newsize;
		*end = _Newvec + _Newcapacity;
	}

	/// <summary>
	/// Uses memmove, so the ranges may overlap. The result is the destination advanced by the
	/// number of characters moved.
	/// </summary>
	internal unsafe static char* UninitializedMove(char* _First, char* _Last, char* _Dest, std.WideCharAllocator* _Al)
	{
		Module1.CopyMemmove(_First, _Last, _Dest);
		return _Dest + (_Last - _First);
	}

	/// <summary>
	/// Frees the 64-byte node at offset 4 when it is nonzero. The slot keeps its old value.
	/// </summary>
	internal unsafe static void FreeTreeHead(std.TreeNodeHolder* a)
	{
		if (*(int*)((byte*)a + 4) != 0)
		{
			Module1.delete((void*)*(std.TreeNode**)((byte*)a + 4), 64u);
		}
		return;
	}

	/// <summary>
	/// Same release as the other overload: a 64-byte node at offset 4, freed only when nonzero.
	/// </summary>
	internal unsafe static void FreeTreeHead(std.TreeHeadHolder* a)
	{
		if (*(int*)((byte*)a + 4) != 0)
		{
			Module1.delete((void*)*(std.TreeNode**)((byte*)a + 4), 64u);
		}
		return;
	}

	/// <summary>
	/// Frees 64 bytes, the same size AllocateTreeHead allocates.
	/// </summary>
	internal unsafe static void FreeTreeNode(std.TreeNodeAllocator* _Al, std.TreeNode* _Ptr)
	{
		Module1.DestroyNodePointer((std.TreeNode**)_Ptr);
		Module1.DestroyNodePointer((std.TreeNode**)((byte*)_Ptr + 4));
		Module1.DestroyNodePointer((std.TreeNode**)((byte*)_Ptr + 8));
		Module1.delete((void*)_Ptr, 64u);
	}

	/// <summary>
	/// The byte count is the pointer difference, so 3 characters move 6 bytes.
	/// </summary>
	internal unsafe static char* CopyMemmove(char* _First, char* _Last, char* _Dest)
	{
		uint bytes = (uint)((byte*)_Last - (byte*)_First);
		Module1.memmove((void*)_Dest, (void*)_First, bytes);
		return (char*)((byte*)_Dest + bytes);
	}

	internal unsafe static void DestroyNodePointer(std.TreeNode** _Obj)
	{
		return;
	}

	/// <summary>
	/// Zeroes the slot before allocating, then stores the new 64-byte node there.
	/// </summary>
	internal unsafe static void AllocateTreeHead(std.TreeHeadHolder* a)
	{
		*(int*)((byte*)a + 4) = 0;
		std.TreeNode* node = (std.TreeNode*)Module1.@new(64u);
		*(std.TreeNode**)((byte*)a + 4) = node;
	}

	internal unsafe static void ConstructNodePointer(std.TreeNode** _Obj, std.TreeNode** source)
	{
		*(int*)_Obj = *(int*)source;
	}

    /// <summary>
    /// Returns false without changes if the thread is already live. Otherwise it stores the URL at
    /// offset 56 and the normalized output path at offset 60, clears the flags at 96 and 97, and
    /// creates the thread. A result of -1 means creation failed. The thread is resumed only after
    /// it is created, and true is returned only in that case.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool Download(CDownloadInstallerFromThread* a, ATL.CString* strUrl, ATL.CString* strOutputFile)
	{
		bool result;
		if (Module1.IsThreadAlive((CTThreadObject*)a))
		{
			ManagedData.g_localLogger.logError("Worker thread is already live in CDownloadInstallerFromThread::Download");
			result = false;
		}
		else
		{
			Module1.AssignCString((ATL.CString*)((byte*)a + 56), strUrl);
			Module1.AssignCString((ATL.CString*)((byte*)a + 60), strOutputFile);
			Module1.IceNormalizePath((ATL.CString*)((byte*)a + 60));
			*(sbyte*)((byte*)a + 97) = 0;
			*(sbyte*)((byte*)a + 96) = 0;
			if (Module1.CreateThread((CTThreadObject*)a) == -1)
			{
				ManagedData.g_localLogger.logError("CDownloadInstallerFromThread::Start Could not create process executer thread");
				
				result = false;
			}
			else
			{
                Module1.ResumeThread((CTThreadObject*)a);
				result = true;
			}
		}
		return result;
	}

	internal unsafe static void Stop(CDownloadInstallerFromThread* a)
	{
		ManagedData.g_localLogger.logInfo("CDownloadInstallerFromThread::Stop");
		// When no thread is live, only the two flags are cleared.
		if (Module1.IsThreadAlive((CTThreadObject*)a))
		{
			Module1.RequestStop((CTThreadObject*)a);
			// Spins until the count reported by ResumeThread falls to 1, then waits in 10 ms sleeps until
			// the thread is no longer live; both loops must finish before the flags below are
			// cleared.
			while (Module1.ResumeThread((CTThreadObject*)a) > 1u)
			{
			}
			while (Module1.IsThreadAlive((CTThreadObject*)a))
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

    /// <summary>
    /// A null value returns 13 with no registry call. Otherwise the length is counted in 2-byte
    /// units up to the zero terminator, and the size passed includes that terminator. For "abc" the
    /// size is (3 + 1) * 2 = 8 bytes.
    /// </summary>
    internal unsafe static int SetStringValue(ATL.CRegKey* a, char* pszValueName, char* pszValue, uint dwType)
    {
        int result;
        int hasValue;
		if (pszValue!=null) { hasValue=1;}
			else { hasValue=0; }
		if(hasValue==0){result=13; }
		else
		{
			char* end = pszValue;
			while (*(short*)end != 0)
			{
				end = (end) + 1;
			}
			uint length = (uint)(end - pszValue);
			result = Module1.RegSetValueExW(*(int*)a, pszValueName, 0u, dwType, (byte*)pszValue, (length + 1u) * 2u);
		}
        return result;
    }

	/// <summary>
	/// Closes the handle only when it is nonzero. The stored value is left in place.
	/// </summary>
	internal unsafe static void DestroyMsiHandle(PMSIHANDLE* a)
	{
		if (*(int*)a != 0)
		{
			Module1.MsiCloseHandle((uint)(*(int*)a));
		}
		return;
	}

	/// <summary>
	/// Closes any handle already held and zeroes the slot, then returns the slot's address for a
	/// caller to fill.
	/// </summary>
	internal unsafe static uint* ResetAndGetAddress(PMSIHANDLE* a)
	{
		if (*(int*)a != 0)
		{
			Module1.MsiCloseHandle((uint)(*(int*)a));
        }
        *(int*)a = 0;
		return (uint*)a;
	}

	/// <summary>
	/// Returns 0 for every message.
	/// </summary>
	internal unsafe static int UIHandler_Progress(MSIUIHANDLERINFO* uih, char* szMessage)
	{
		return 0;
	}

	internal unsafe static void DestroyTree(std.TreeContainer* a)
	{
		std.TreeValue* tree = (std.TreeValue*)a;
		Module1.TidyTree(tree, (std.TreeNodeAllocator*)a);
	}

	/// <summary>
	/// The stop flag at offset 40 is set only when bMarkStopped is true. The method always returns
	/// 0.
	/// </summary>
	internal unsafe static int Stop(CProcessExecuter* a, [MarshalAs(UnmanagedType.U1)] bool bMarkStopped)
	{
		if (bMarkStopped)
		{
			*(int*)((byte*)a + 40) = 1;
		}
		return 0;
	}

	internal unsafe static void DestroyCharVector(std.WideCharVector* a)
	{
		Module1.TidyCharVector(a);
	}

	/// <summary>
	/// Picks the inline or heap characters by the capacity test at offset 20, then searches from
	/// _Off.
	/// </summary>
	internal unsafe static uint Find(std.WideStringValue* a, [MarshalAs(UnmanagedType.U2)] char _Ch, uint _Off)
	{
		uint size = *(uint*)((byte*)a + 16);
		char* _First = (char*)a;
		if (8u <= *(uint*)((byte*)a + 20))
		{
			_First = *(char**)a;
		}
		return Module1.FindChar(_First, size, _Off, _Ch);
	}

	internal unsafe static std.WideCharVectorIterator* ConstructVectorIterator(std.WideCharVectorIterator* a, char* _Parg, std._Container_base0* _Pvector)
	{
		*(char**)a = _Parg;
		return a;
	}

	/// <summary>
	/// Frees capacity times 2 bytes and nulls all three pointers, so a repeat call does nothing.
	/// </summary>
	internal unsafe static void TidyCharVector(std.WideCharVector* a)
	{
		char** first = (char**)a;
		char** last = (char**)((byte*)a + 4);
		char** end = (char**)((byte*)a + 8);
		if (*first != null)
		{
			Module1.DestroyRange(*first, *last, (std.WideCharAllocator*)a);
			uint capacity = (uint)(*end - *first);
			Module1.delete((void*)*first, capacity * 2u);
			*first = null;
			*last = null;
			*end = null;
		}
	}

	internal unsafe static void CopyNodePointer(std.TreeNode** _Obj, std.TreeNode** source)
	{
		*(int*)_Obj = *(int*)source;
	}

	/// <summary>
	/// The process executer lives at offset 112 and is told to stop first. The thread wait follows
	/// only when the int at offset 104 is zero and the thread is live, and it uses the same
	/// two-loop wait as the download Stop.
	/// </summary>
	internal unsafe static void Stop(CStartProcessFromThread* a, [MarshalAs(UnmanagedType.U1)] bool bMarkStopped)
	{
		ManagedData.g_localLogger.logError("CStartProcessFromThread::Stop");
		Module1.Stop((CProcessExecuter*)((byte*)a + 112), bMarkStopped);
		ManagedData.g_localLogger.logError("CStartProcessFromThread::Stop() process executer stopped request");
		if (*(int*)((byte*)a + 104) == 0 && Module1.IsThreadAlive((CTThreadObject*)a))
		{
			Module1.RequestStop((CTThreadObject*)a);
			while (Module1.ResumeThread((CTThreadObject*)a) > 1u)
			{
			}
			while (Module1.IsThreadAlive((CTThreadObject*)a))
			{
				Module1.Sleep(10u);
			}
		}
		return;
	}

	/// <summary>
	/// Schedules DestroyLogger to run at process exit.
	/// </summary>
	internal unsafe static void RegisterLoggerCleanup()
	{
		Module1._atexit_m((delegate*<void>)(&Module1.DestroyLogger));
	}

	/// <summary>
	/// The name argument is ignored, and only the pointer field is zeroed.
	/// </summary>
	internal unsafe static BelsaTra.BaseServices.log4NetNativeWrapper.Log* ConstructLog(BelsaTra.BaseServices.log4NetNativeWrapper.Log* a, ATL.CString* name)
	{
		*(int*)a = 0;
		return a;
	}

	/// <summary>
	/// Frees the object at the pointer field, with size 1, when it is nonzero.
	/// </summary>
	internal unsafe static void DestroyLog(BelsaTra.BaseServices.log4NetNativeWrapper.Log* a)
	{
		if (*(int*)a != 0)
		{
			Module1.delete(*(void**)a, 1u);
		}
		return;
	}

	/// <summary>
	/// Returns true whatever log object is passed. cln through clr all have this same body.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool cln(BelsaTra.BaseServices.log4NetNativeWrapper.Log* a)
	{
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool clo(BelsaTra.BaseServices.log4NetNativeWrapper.Log* a)
	{
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool clp(BelsaTra.BaseServices.log4NetNativeWrapper.Log* a)
	{
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool clq(BelsaTra.BaseServices.log4NetNativeWrapper.Log* a)
	{
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool clr(BelsaTra.BaseServices.log4NetNativeWrapper.Log* a)
	{
		return true;
	}

	/// <summary>
	/// Ignores both the log object and the message. cls through cly all have this same empty body.
	/// </summary>
	internal unsafe static void cls(BelsaTra.BaseServices.log4NetNativeWrapper.Log* a, ATL.CString* msg)
	{
		return;
	}

	internal unsafe static void clt(BelsaTra.BaseServices.log4NetNativeWrapper.Log* a, ATL.CString* msg)
	{
		return;
	}

	internal unsafe static void clu(BelsaTra.BaseServices.log4NetNativeWrapper.Log* a, ATL.CString* msg)
	{
		return;
	}

	internal unsafe static void clv(BelsaTra.BaseServices.log4NetNativeWrapper.Log* a, ATL.CString* msg)
	{
		return;
	}

	internal unsafe static void clw(BelsaTra.BaseServices.log4NetNativeWrapper.Log* a, ATL.CString* msg)
	{
		return;
	}

	internal unsafe static void clx(BelsaTra.BaseServices.log4NetNativeWrapper.Log* a, ATL.CString* msg)
	{
		return;
	}

	internal unsafe static void cly(BelsaTra.BaseServices.log4NetNativeWrapper.Log* a, ATL.CString* msg)
	{
		return;
	}

	internal unsafe static PostDllMain* ConstructPostDllMain(PostDllMain* a)
	{
		*(int*)a = 0;
		*(int*)a = AfxIsModuleDll();
		HINSTANCE__* value = AfxGetInstanceHandleHelper();
		*(HINSTANCE__**)((byte*)a + 4) = value;
		// The internal DLL main is called only when the module is a DLL; DestroyPostDllMain uses the
		// same test so attach and detach stay paired.
		if (*(int*)a != 0)
		{
			InternalDllMain(value, 1u, 0);
		}
		return a;
	}

	internal unsafe static void DestroyPostDllMain(PostDllMain* a)
	{
		if (*(int*)a != 0)
		{
			InternalDllMain(*(HINSTANCE__**)((byte*)a + 4), 0u, 0);
		}
		return;
	}

	/// <summary>
	/// Calls RawDllMain with reason 1. No matching detach call is registered here.
	/// </summary>
	internal unsafe static PostRawDllMain* ConstructPostRawDllMain(PostRawDllMain* a)
	{
		RawDllMain(0, 1u, 0);
		return a;
	}

	/// <summary>
	/// Pairs the reason-1 call with DetachRawDllMain, which calls reason 0 at exit.
	/// </summary>
	internal unsafe static void AttachRawDllMain()
	{
        RawDllMain(0, 1u, 0);
		Module1._atexit_m((delegate*<void>)(&Module1.DetachRawDllMain));
	}

	internal unsafe static void DetachRawDllMain()
	{
		RawDllMain(0, 0u, 0);
		return;
	}

	/// <summary>
	/// Returns 0, the continue-search result for an exception filter, for any record whose code
	/// differs from the constant. For a matching record, the record and context pointers are stored
	/// as the current exception before terminate is called.
	/// </summary>
	[SecurityCritical, ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success), SecurityPermission(SecurityAction.Assert, UnmanagedCode = true)]
	internal unsafe static int CppExceptionFilter(_EXCEPTION_POINTERS* pExPtrs)
	{
		EHExceptionRecord* _Src = *(EHExceptionRecord**)pExPtrs;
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

	internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException)
	{
		throw new ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
	}

	internal static void ThrowModuleLoadException(string errorMessage)
	{
		throw new ModuleLoadException(errorMessage);
	}

	internal static void ThrowModuleLoadException(string errorMessage, Exception innerException)
	{
		throw new ModuleLoadException(errorMessage, innerException);
	}

	internal static void RegisterModuleUninitializer(EventHandler handler)
	{
		ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
	}

	/// <summary>
	/// Reads the 32-bit first field, the two 16-bit fields at offsets 4 and 6, then the eight bytes
	/// at offsets 8 to 15.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static Guid FromGUID(_GUID* guid)
	{
		byte* bytes = (byte*)guid;
		return new Guid((uint)(*(int*)guid), *(ushort*)(bytes + 4), *(ushort*)(bytes + 6), bytes[8], bytes[9], bytes[10], bytes[11], bytes[12], bytes[13], bytes[14], bytes[15]);
	}

    /// <summary>
    /// True only when the native DLL-main reason exceeds 1, so 2 gives true and 0 or 1 give false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool __scrt_is_safe_for_managed_code()
	{
		int result;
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

    /// <summary>
    /// The cookie is ignored, and 0 is always returned.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static int DoNothing(void* cookie)
	{
		GC.KeepAlive(int.MaxValue);

		return 0;
	}

	/// <summary>
	/// &amp;&amp; binds tighter than ||. The result is true when per-process initializers exist and
	/// azr is false, or when native initializers exist, azy is false and the native startup state
	/// is 0.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	[SecuritySafeCritical]
	internal static bool IsManagedStartupNeeded()
	{
		int result;
		if (Module1.HasPerProcessInitializers() && !Module1.azr || Module1.HasNativeInitializers() && !Module1.azy && (int)Module1.__scrt_current_native_startup_state == 0)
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
		return Module1.azp;
	}

	/// <summary>
	/// cmv and cmw set their fields to 0, cmx sets azw to false, and cmy through cnb reset their
	/// fields to Progress.NotStarted.
	/// </summary>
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

	/// <summary>
	/// The message is set before CallInDefaultDomain, so a failure there can carry it.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static void InitializeDefaultAppDomain(LanguageSupport* a)
	{
		Module1.SetStartupMessage((MessageHandle *)a, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		Module1.CallInDefaultDomain();
		return;
	}

	[DebuggerStepThrough, SecurityCritical]
	internal unsafe static void InitializeUninitializer(LanguageSupport* a)
	{
		Module1.SetStartupMessage((MessageHandle *)a, "The C++ module failed to load during registration for the unload events.\n");
		RegisterModuleUninitializer(new EventHandler(Module1.DomainUnload));
		return;
	}

	[SecurityCritical]
	internal static void RunAppExitCallbacks()
	{
		_app_exit_callback();
		return;
	}

	/// <summary>
	/// Runs the exit callback and clears azr. When azv is set, it also runs _cexit, marks native
	/// startup uninitialized and clears azv. azy is always cleared. With azr and azy false,
	/// IsManagedStartupNeeded can return true again.
	/// </summary>
	[SecurityCritical]
	internal unsafe static int UninitializeDefaultDomain(void* cookie)
	{
		_exit_callback();
		Module1.azr = false;
		if (Module1.azv)
		{
			_cexit();

			Module1.__scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
			Module1.azv = false;
		}
		Module1.azy = false;
		return 0;
	}
}
