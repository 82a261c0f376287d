// Stand-in for the native heap of the OCA stack. The managed wrappers were built for a
// 32-bit native library and compute addresses inside native lists as 32-bit integers, so every native object this
// stand-in hands out lives below 2 GB: one block reserved at a low address, handed out in order and zeroed.
using System;
using System.Runtime.InteropServices;

namespace OcaNative
{
    public static unsafe class NativeMemory
    {
        private const int ProtReadWrite = 3;
        private const int MapPrivateAnonymousNoReserve = 0x02 | 0x20 | 0x4000;
        private const long ArenaSize = 256L * 1024 * 1024;

        [DllImport("libc", EntryPoint = "mmap", SetLastError = true)]
        private static extern IntPtr Mmap(IntPtr address, UIntPtr length, int protection, int flags, int fd, IntPtr offset);

        private static readonly object s_lock = new object();
        private static byte* s_next;
        private static byte* s_end;

        private static void Reserve()
        {
            // A hint address in the low 2 GB; the kernel takes it when nothing is mapped there.
            for (long hint = 0x10000000; hint < 0x70000000 && null == s_next; hint += 0x10000000)
            {
                IntPtr block = Mmap((IntPtr)hint, (UIntPtr)(ulong)ArenaSize, ProtReadWrite, MapPrivateAnonymousNoReserve, -1, IntPtr.Zero);
                if (block != (IntPtr)(-1) && (long)block + ArenaSize < 0x7FFFFFFF)
                {
                    s_next = (byte*)block;
                    s_end = s_next + ArenaSize;
                }
            }
            if (null == s_next)
            {
                throw new OutOfMemoryException("no native memory below 2 GB");
            }
        }

        /// <summary>Zeroed native memory of the given size, 8-byte aligned, below 2 GB.</summary>
        public static void* Alloc(long size)
        {
            size = Math.Max(8, (size + 7) & ~7L);
            lock (s_lock)
            {
                if (null == s_next)
                {
                    Reserve();
                }
                if (s_next + size > s_end)
                {
                    throw new OutOfMemoryException("native arena exhausted");
                }
                byte* result = s_next;
                s_next += size;
                return result;
            }
        }

        /// <summary>Memory of the arena is not reused; freeing it is a no-op.</summary>
        public static void Free(void* memory)
        {
        }
    }
}
