// Stand-in for the MouseKeyHook library (not served here): Hook.GlobalEvents installs a global
// low-level mouse hook (WH_MOUSE_LL) while its result lives; Dispose removes it.
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Gma.System.MouseKeyHook
{
    /// <summary>
    /// Declares none of the library's mouse or keyboard events, so callers get an object to keep
    /// and dispose but nothing to subscribe to; the hook below raises nothing and only passes each
    /// message on.
    /// </summary>
    public interface IKeyboardMouseEvents : IDisposable
    {
    }

    public static class Hook
    {
        public static IKeyboardMouseEvents GlobalEvents() => new GlobalMouseHook();

        private sealed class GlobalMouseHook : IKeyboardMouseEvents
        {
            private delegate IntPtr HookProc(int code, IntPtr wParam, IntPtr lParam);
            private readonly HookProc _proc;
            private IntPtr _handle;

            public GlobalMouseHook()
            {
                _proc = OnHook;
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                    using (var module = Process.GetCurrentProcess().MainModule)
                        _handle = SetWindowsHookEx(14 /* WH_MOUSE_LL */, _proc, GetModuleHandle(module.ModuleName), 0);
            }

            private IntPtr OnHook(int code, IntPtr wParam, IntPtr lParam) => CallNextHookEx(_handle, code, wParam, lParam);

            public void Dispose()
            {
                if (_handle != IntPtr.Zero) UnhookWindowsHookEx(_handle);
                _handle = IntPtr.Zero;
            }

            [DllImport("user32.dll")] private static extern IntPtr SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hMod, uint threadId);
            [DllImport("user32.dll")] private static extern bool UnhookWindowsHookEx(IntPtr hhk);
            [DllImport("user32.dll")] private static extern IntPtr CallNextHookEx(IntPtr hhk, int code, IntPtr wParam, IntPtr lParam);
            [DllImport("kernel32.dll")] private static extern IntPtr GetModuleHandle(string name);
        }
    }
}
