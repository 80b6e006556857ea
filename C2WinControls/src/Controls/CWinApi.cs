/*
 * Win32 interop helpers: message constants, structs laid out like their native counterparts, word
 * split/pack helpers, and a user32 SendMessage import.
 */
using System;
using System.Runtime.InteropServices;

namespace C2WinControls.Controls;

public static class CWinApi
{
    public const int WM_NCCALCSIZE = 0x83;
    public const int WM_NCHITTEST = 0x84;

    public struct NCCALCSIZE_PARAMS
    {
        public RECT rect0;
        public RECT rect1;
        public RECT rect2;
        public IntPtr lppos;
    }

    /// <summary>
    /// Field order follows the native RECT, and a struct's default sequential layout keeps it that
    /// way when marshaled.
    /// </summary>
    public struct RECT
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }

    /// <summary>
    /// Shifts right 16 and masks, so 0x00050003 gives 5; the mask also drops sign-extended bits.
    /// </summary>
    public static int HiWord(int dwValue)
    {
        return (dwValue >> 16) & 0xFFFF;
    }

    public static int LoWord(int dwValue)
    {
        return dwValue & 0xFFFF;
    }

    /// <summary>
    /// MakeLParam(3, 5) yields 0x00050003; only the low word is masked before combining.
    /// </summary>
    public static IntPtr MakeLParam(int LoWord, int HiWord)
    {
        return (IntPtr)((HiWord << 16) | (LoWord & 0xffff));
    }

    [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
    public static extern IntPtr SendMessage(
        IntPtr hWnd,
        int Msg,
        IntPtr wParam,
        IntPtr lParam);
}
