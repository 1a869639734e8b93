/*
 * Checks that each Shredding method, called by name through reflection, both deletes the file and
 * leaves overwritten bytes behind. A read handle opened beforehand lets the test inspect the final
 * contents. A second test checks that a zero-length file is also removed.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Shredder.Core.Tests
{
    public class ShreddingTests
    {
        /// <summary>
        /// A handle kept open on the file still reads it after the path is gone, so the test sees
        /// what the last pass left on disk.
        /// </summary>
        [Theory]
        [InlineData(nameof(Shredding.ShredBritishHMG1), 0x00)]
        [InlineData(nameof(Shredding.ShredBritishHMG3), -1)]
        [InlineData(nameof(Shredding.ShredBruceSchneier), -1)]
        [InlineData(nameof(Shredding.ShredCanadianRCMP), -1)]
        [InlineData(nameof(Shredding.ShredGermanVSITR), 0xAA)]
        [InlineData(nameof(Shredding.ShredGutmann), -1)]
        [InlineData(nameof(Shredding.ShredOnePass), -1)]
        [InlineData(nameof(Shredding.ShredRussianGOST), -1)]
        [InlineData(nameof(Shredding.ShredUSDoD), -1)]
        public void ShredOverwritesThenDeletes(string method, int lastPass)
        {
            var path = Path.GetTempFileName();
            // 100000 bytes of 0x3C give a known pattern, so any overwrite shows as a difference.
            var original = Enumerable.Repeat((byte) 0x3C, 100000).ToArray();
            File.WriteAllBytes(path, original);

            // FileShare.ReadWrite and Delete let the shredder write to and delete the path while
            // this handle stays open.
            using (var handle = new FileStream(path, FileMode.Open, FileAccess.Read,
                       FileShare.ReadWrite | FileShare.Delete))
            {
                // A null target means the named method must be public and static, taking only the
                // path.
                typeof(Shredding).GetMethod(method).Invoke(null, new object[] { path });

                Assert.False(File.Exists(path));
                var left = new byte[original.Length];
                handle.ReadExactly(left);
                // A lastPass of -1 expects only changed content; 0xAA, for example, requires every
                // byte to equal 0xAA.
                if (lastPass < 0)
                {
                    Assert.NotEqual(original, left);
                }
                else
                {
                    Assert.All(left, b => Assert.Equal(lastPass, b));
                }
            }
        }

        [Fact]
        public void EmptyFileIsDeleted()
        {
            // GetTempFileName leaves a zero-length file, so shredding has nothing to overwrite
            // here.
            var path = Path.GetTempFileName();

            Shredding.ShredGutmann(path);

            Assert.False(File.Exists(path));
        }
    }
}
