// Replacement for Tao.Glfw (no registry serves it): the GLFW 2 calls that this project makes,
// handed on to Debian's GLFW 3 (libglfw.so.3). GLFW 2 had one window; it is kept here. Its thread
// calls run on System.Threading threads.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

namespace Tao.Glfw
{
    public static class Glfw
    {
        private const string library = "libglfw.so.3";

        public const int GLFW_PRESS = 1;
        /// <summary>
        /// 256 is GLFW 3's escape key code, which glfwGetKey passes straight on; GLFW 2 and
        /// Tao.Glfw number escape 257.
        /// </summary>
        public const int GLFW_KEY_ESC = 256;
        public const int GLFW_WINDOW = 0x00010001;
        public const int GLFW_FULLSCREEN = 0x00010002;
        public const int GLFW_WAIT = 1;

        private const int GLFW_RED_BITS = 0x00021001;
        private const int GLFW_GREEN_BITS = 0x00021002;
        private const int GLFW_BLUE_BITS = 0x00021003;
        private const int GLFW_ALPHA_BITS = 0x00021004;
        private const int GLFW_DEPTH_BITS = 0x00021005;
        private const int GLFW_STENCIL_BITS = 0x00021006;

        [StructLayout(LayoutKind.Sequential)]
        public struct GLFWvidmode
        {
            public int Width;
            public int Height;
            public int RedBits;
            public int GreenBits;
            public int BlueBits;
            public int RefreshRate;
        }

        public delegate void GLFWthreadfun(IntPtr arg);

        private static IntPtr _window = IntPtr.Zero;
        private static Dictionary<int, Thread> _threads = new Dictionary<int, Thread>();
        private static int _nextThreadId = 1;

        [DllImport(library)] public static extern int glfwInit();
        [DllImport(library)] public static extern void glfwTerminate();
        [DllImport(library)] public static extern double glfwGetTime();
        [DllImport(library)] public static extern void glfwSwapInterval(int interval);

        [DllImport(library)] private static extern void glfwWindowHint(int hint, int value);
        [DllImport(library)] private static extern IntPtr glfwCreateWindow(int width, int height, string title, IntPtr monitor, IntPtr share);
        [DllImport(library)] private static extern void glfwMakeContextCurrent(IntPtr window);
        [DllImport(library)] private static extern void glfwDestroyWindow(IntPtr window);
        [DllImport(library)] private static extern void glfwSwapBuffers(IntPtr window);
        [DllImport(library)] private static extern void glfwPollEvents();
        [DllImport(library)] private static extern int glfwGetKey(IntPtr window, int key);
        [DllImport(library)] private static extern void glfwSetWindowPos(IntPtr window, int x, int y);
        [DllImport(library)] private static extern IntPtr glfwGetPrimaryMonitor();
        [DllImport(library)] private static extern IntPtr glfwGetVideoModes(IntPtr monitor, out int count);

        /// <summary>
        /// Opens the window and makes its context current; returns 1 on success, 0 on failure.
        /// </summary>
        public static int glfwOpenWindow(int width, int height, int redBits, int greenBits, int blueBits,
            int alphaBits, int depthBits, int stencilBits, int mode)
        {
            glfwWindowHint(GLFW_RED_BITS, redBits);
            glfwWindowHint(GLFW_GREEN_BITS, greenBits);
            glfwWindowHint(GLFW_BLUE_BITS, blueBits);
            glfwWindowHint(GLFW_ALPHA_BITS, alphaBits);
            glfwWindowHint(GLFW_DEPTH_BITS, depthBits);
            glfwWindowHint(GLFW_STENCIL_BITS, stencilBits);
            IntPtr monitor = mode == GLFW_FULLSCREEN ? glfwGetPrimaryMonitor() : IntPtr.Zero;
            // Width and height go to GLFW 3 as given, and GLFW 3 refuses zero, so this returns 0
            // there. GLFW 2 chose a default size for zero instead. The title is fixed.
            _window = glfwCreateWindow(width, height, "GLFW Window", monitor, IntPtr.Zero);
            if (_window == IntPtr.Zero)
                return 0;
            glfwMakeContextCurrent(_window);
            return 1;
        }

        public static void glfwCloseWindow()
        {
            if (_window != IntPtr.Zero)
                glfwDestroyWindow(_window);
            _window = IntPtr.Zero;
        }

        public static void glfwSetWindowPos(int x, int y)
        {
            if (_window != IntPtr.Zero)
                glfwSetWindowPos(_window, x, y);
        }

        /// <summary>
        /// Shows the frame and, as GLFW 2 did, polls the window's events.
        /// </summary>
        public static void glfwSwapBuffers()
        {
            glfwSwapBuffers(_window);
            glfwPollEvents();
        }

        public static int glfwGetKey(int key)
        {
            return glfwGetKey(_window, key);
        }

        /// <summary>
        /// Fills the list with the primary monitor's video modes; returns how many were written.
        /// </summary>
        public static int glfwGetVideoModes(GLFWvidmode[] list, int maxCount)
        {
            int count;
            IntPtr modes = glfwGetVideoModes(glfwGetPrimaryMonitor(), out count);
            count = Math.Min(count, maxCount);
            int size = Marshal.SizeOf(typeof(GLFWvidmode));
            for (int i = 0; i < count; i++)
            {
                list[i] = (GLFWvidmode)Marshal.PtrToStructure(new IntPtr(modes.ToInt64() + i * size), typeof(GLFWvidmode));
            }
            return count;
        }

        public static int glfwCreateThread(GLFWthreadfun function, IntPtr arg)
        {
            Thread thread = new Thread(() => function(arg));
            thread.IsBackground = true;
            int id;
            lock (_threads)
            {
                id = _nextThreadId++;
                _threads[id] = thread;
            }
            thread.Start();
            return id;
        }

        /// <summary>
        /// Returns 1 when the thread has ended (waiting for it with GLFW_WAIT), else 0.
        /// </summary>
        public static int glfwWaitThread(int id, int waitMode)
        {
            Thread thread;
            lock (_threads)
            {
                if (!_threads.TryGetValue(id, out thread))
                    return 1;
            }
            if (waitMode == GLFW_WAIT)
                thread.Join();
            if (thread.IsAlive)
                return 0;
            lock (_threads)
            {
                _threads.Remove(id);
            }
            return 1;
        }
    }
}
