/*
 * DebugString forwards text to kernel32's OutputDebugString, which sends it to any attached
 * debugger or debug viewer.
 */
using System.Runtime.InteropServices;

namespace Common
{
    public static class Log
    {
        [DllImport("kernel32.dll",CharSet=CharSet.Auto)] public static extern void OutputDebugString(string message);

        public static void DebugString(string str)
        {
            OutputDebugString(str);
        }
    }
}
