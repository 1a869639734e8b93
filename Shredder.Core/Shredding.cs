using System;
using System.IO;
using System.Security.Cryptography;

namespace Shredder.Core
{
    /// <summary>
    /// Overwrites files before deleting them, one method for each shredding scheme.
    /// </summary>
    public static class Shredding
    {
        /// <summary>
        /// Set by the window to stop a run. The loops poll it between items; a file that is being
        /// shredded is finished first.
        /// </summary>
        public static bool isCancel;

        #region Patterns

        private const int BufferSize = 64 * 1024;

        /// <summary>
        /// Marks a pass of bytes from the cryptographic generator instead of a fixed pattern.
        /// </summary>
        private static readonly byte[] Random = new byte[0];

        private static readonly byte[] Zeros = { 0x00 };
        private static readonly byte[] Ones = { 0xFF };

        private static readonly byte[][] GutmannPasses =
        {
            Random, Random, Random, Random,
            new byte[] { 0x55 }, new byte[] { 0xAA },
            new byte[] { 0x92, 0x49, 0x24 }, new byte[] { 0x49, 0x24, 0x92 }, new byte[] { 0x24, 0x92, 0x49 },
            new byte[] { 0x00 }, new byte[] { 0x11 }, new byte[] { 0x22 }, new byte[] { 0x33 },
            new byte[] { 0x44 }, new byte[] { 0x55 }, new byte[] { 0x66 }, new byte[] { 0x77 },
            new byte[] { 0x88 }, new byte[] { 0x99 }, new byte[] { 0xAA }, new byte[] { 0xBB },
            new byte[] { 0xCC }, new byte[] { 0xDD }, new byte[] { 0xEE }, new byte[] { 0xFF },
            new byte[] { 0x92, 0x49, 0x24 }, new byte[] { 0x49, 0x24, 0x92 }, new byte[] { 0x24, 0x92, 0x49 },
            new byte[] { 0x6D, 0xB6, 0xDB }, new byte[] { 0xB6, 0xDB, 0x6D }, new byte[] { 0xDB, 0x6D, 0xB6 },
            Random, Random, Random, Random
        };

        #endregion

        #region Schemes

        /// <summary>
        /// British HMG IS5 baseline: one pass of zeros.
        /// </summary>
        public static void ShredBritishHMG1(string path)
        {
            Shred(path, Zeros);
        }

        /// <summary>
        /// British HMG IS5 enhanced: zeros, ones, random.
        /// </summary>
        public static void ShredBritishHMG3(string path)
        {
            Shred(path, Zeros, Ones, Random);
        }

        /// <summary>
        /// Bruce Schneier: ones, zeros, then five random passes.
        /// </summary>
        public static void ShredBruceSchneier(string path)
        {
            Shred(path, Ones, Zeros, Random, Random, Random, Random, Random);
        }

        /// <summary>
        /// Canadian RCMP TSSIT OPS-II: zeros and ones three times over, then random.
        /// </summary>
        public static void ShredCanadianRCMP(string path)
        {
            Shred(path, Zeros, Ones, Zeros, Ones, Zeros, Ones, Random);
        }

        /// <summary>
        /// German VSITR: zeros and ones three times over, then 0xAA.
        /// </summary>
        public static void ShredGermanVSITR(string path)
        {
            Shred(path, Zeros, Ones, Zeros, Ones, Zeros, Ones, new byte[] { 0xAA });
        }

        /// <summary>
        /// Peter Gutmann's 35 passes.
        /// </summary>
        public static void ShredGutmann(string path)
        {
            Shred(path, GutmannPasses);
        }

        /// <summary>
        /// One random pass.
        /// </summary>
        public static void ShredOnePass(string path)
        {
            Shred(path, Random);
        }

        /// <summary>
        /// Russian GOST P50739-95: zeros, random.
        /// </summary>
        public static void ShredRussianGOST(string path)
        {
            Shred(path, Zeros, Random);
        }

        /// <summary>
        /// US DoD 5220.22-M: zeros, ones, random.
        /// </summary>
        public static void ShredUSDoD(string path)
        {
            Shred(path, Zeros, Ones, Random);
        }

        #endregion

        #region Overwrite

        /// <summary>
        /// Overwrites the whole length of the file once for each pass, writing each pass through
        /// to disk before the next, then deletes the file. A missing file or one that cannot be
        /// written throws before anything is changed.
        /// </summary>
        /// <param name="path">the file to shred</param>
        /// <param name="passes">a pattern repeated over the file for each pass, or Random</param>
        private static void Shred(string path, params byte[][] passes)
        {
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Write, FileShare.ReadWrite,
                       BufferSize, FileOptions.WriteThrough))
            using (var generator = RandomNumberGenerator.Create())
            {
                var length = stream.Length;
                var buffer = new byte[BufferSize];
                foreach (var pattern in passes)
                {
                    stream.Position = 0;
                    for (long written = 0; written < length; written += buffer.Length)
                    {
                        var count = (int) Math.Min(buffer.Length, length - written);
                        if (pattern == Random)
                        {
                            generator.GetBytes(buffer);
                        }
                        else
                        {
                            // BufferSize is no multiple of 3, so the three-byte patterns carry on
                            // from the file offset rather than from the start of the buffer.
                            for (var i = 0; i < count; i++)
                            {
                                buffer[i] = pattern[(written + i) % pattern.Length];
                            }
                        }

                        stream.Write(buffer, 0, count);
                    }

                    stream.Flush(true);
                }
            }

            File.Delete(path);
        }

        #endregion
    }
}
