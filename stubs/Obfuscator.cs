// Stand-in for the obfuscator's runtime that the program's files call. It decodes none of the
// program's hidden strings: each call to Merrmku54k throws, so the jobs that need one stop there.
using System;

namespace BdlBdw9kBgyiG5PnhN
{
    public static class N18pWpl91NLPNwNJUY
    {
        /// <summary>
        /// The start-up call placed in constructors; here it does nothing.
        /// </summary>
        public static void jQtaZv3zyMUF5()
        {
        }
    }
}

namespace xf6jHBc8ue09dtA5v9
{
    public static class DWQCMF6DuXaaXdlMPV
    {
        /// <summary>
        /// Would return hidden string number <paramref name="id"/>; none is decoded here.
        /// </summary>
        public static string Merrmku54k(int id)
        {
            throw new NotSupportedException("Hidden string " + id + " is not decoded.");
        }
    }
}
