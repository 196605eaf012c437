// Replacement for Tao.OpenGl (no registry serves it): only the GL and GLU functions and constants
// that this project calls, handed on to Mesa's libGL.so.1 and libGLU.so.1.
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Tao.OpenGl
{
    /// <summary>
    /// Each function here has a single signature, taking arrays, a StringBuilder or an IntPtr.
    /// Tao.OpenGl also offers overloads with out, ref or object parameters for many of them, and
    /// calls written against those do not compile against this class.
    /// </summary>
    public static class Gl
    {
        private const string library = "libGL.so.1";

        public const int GL_QUADS = 0x0007;
        public const int GL_SRC_ALPHA = 0x0302;
        public const int GL_ONE_MINUS_SRC_ALPHA = 0x0303;
        public const int GL_VIEWPORT_BIT = 0x0800;
        public const int GL_BLEND = 0x0BE2;
        public const int GL_TEXTURE_1D = 0x0DE0;
        public const int GL_TEXTURE_2D = 0x0DE1;
        public const int GL_UNSIGNED_BYTE = 0x1401;
        public const int GL_INT = 0x1404;
        public const int GL_FLOAT = 0x1406;
        public const int GL_RGB = 0x1907;
        public const int GL_RGBA = 0x1908;
        public const int GL_FLAT = 0x1D00;
        public const int GL_LINEAR = 0x2601;
        public const int GL_TEXTURE_MAG_FILTER = 0x2800;
        public const int GL_TEXTURE_MIN_FILTER = 0x2801;
        public const int GL_TEXTURE_WRAP_S = 0x2802;
        public const int GL_TEXTURE_WRAP_T = 0x2803;
        public const int GL_REPEAT = 0x2901;
        public const int GL_COLOR_BUFFER_BIT = 0x4000;
        public const int GL_BGR_EXT = 0x80E0;
        public const int GL_BGRA_EXT = 0x80E1;
        public const int GL_TEXTURE0 = 0x84C0;
        public const int GL_FRAGMENT_SHADER = 0x8B30;
        public const int GL_VERTEX_SHADER = 0x8B31;
        public const int GL_SAMPLER_1D = 0x8B5D;
        public const int GL_SAMPLER_2D = 0x8B5E;
        public const int GL_INFO_LOG_LENGTH = 0x8B84;
        public const int GL_ACTIVE_UNIFORMS = 0x8B86;
        public const int GL_ACTIVE_UNIFORM_MAX_LENGTH = 0x8B87;
        public const int GL_FRAMEBUFFER_COMPLETE_EXT = 0x8CD5;
        public const int GL_FRAMEBUFFER_UNSUPPORTED_EXT = 0x8CDD;
        public const int GL_COLOR_ATTACHMENT0_EXT = 0x8CE0;
        public const int GL_FRAMEBUFFER_EXT = 0x8D40;

        [DllImport(library)] public static extern void glActiveTexture(int texture);
        [DllImport(library)] public static extern void glAttachShader(int program, int shader);
        [DllImport(library)] public static extern void glBegin(int mode);
        [DllImport(library)] public static extern void glBindFramebufferEXT(int target, int framebuffer);
        [DllImport(library)] public static extern void glBindTexture(int target, int texture);
        [DllImport(library)] public static extern void glBlendFunc(int sfactor, int dfactor);
        [DllImport(library)] public static extern int glCheckFramebufferStatusEXT(int target);
        [DllImport(library)] public static extern void glClear(int mask);
        [DllImport(library)] public static extern void glClearColor(float red, float green, float blue, float alpha);
        [DllImport(library)] public static extern void glColor4f(float red, float green, float blue, float alpha);
        [DllImport(library)] public static extern void glCompileShader(int shader);
        [DllImport(library)] public static extern int glCreateProgram();
        [DllImport(library)] public static extern int glCreateShader(int type);
        [DllImport(library)] public static extern void glDeleteFramebuffersEXT(int n, int[] framebuffers);
        [DllImport(library)] public static extern void glDeleteProgram(int program);
        [DllImport(library)] public static extern void glDeleteShader(int shader);
        [DllImport(library)] public static extern void glDeleteTextures(int n, int[] textures);
        [DllImport(library)] public static extern void glDetachShader(int program, int shader);
        [DllImport(library)] public static extern void glEnable(int cap);
        [DllImport(library)] public static extern void glEnd();
        [DllImport(library)] public static extern void glFramebufferTexture2DEXT(int target, int attachment, int textarget, int texture, int level);
        [DllImport(library)] public static extern void glGenFramebuffersEXT(int n, int[] framebuffers);
        [DllImport(library)] public static extern void glGenTextures(int n, int[] textures);
        [DllImport(library)] public static extern void glGetActiveUniform(int program, int index, int bufSize, int[] length, int[] size, int[] type, StringBuilder name);
        [DllImport(library)] public static extern int glGetError();
        [DllImport(library)] public static extern void glGetProgramInfoLog(int program, int bufSize, int[] length, StringBuilder infoLog);
        [DllImport(library)] public static extern void glGetProgramiv(int program, int pname, int[] parameters);
        [DllImport(library)] public static extern void glGetShaderInfoLog(int shader, int bufSize, int[] length, StringBuilder infoLog);
        [DllImport(library)] public static extern void glGetShaderiv(int shader, int pname, int[] parameters);
        [DllImport(library)] public static extern int glGetUniformLocation(int program, string name);
        [DllImport(library)] public static extern void glLinkProgram(int program);
        [DllImport(library)] public static extern void glOrtho(double left, double right, double bottom, double top, double zNear, double zFar);
        [DllImport(library)] public static extern void glPopAttrib();
        [DllImport(library)] public static extern void glPopMatrix();
        [DllImport(library)] public static extern void glPushAttrib(int mask);
        [DllImport(library)] public static extern void glPushMatrix();
        [DllImport(library)] public static extern void glRotatef(float angle, float x, float y, float z);
        [DllImport(library)] public static extern void glScalef(float x, float y, float z);
        [DllImport(library)] public static extern void glShadeModel(int mode);
        [DllImport(library)] public static extern void glShaderSource(int shader, int count, string[] sources, int[] lengths);
        [DllImport(library)] public static extern void glTexCoord2f(float s, float t);
        [DllImport(library)] public static extern void glTexImage1D(int target, int level, int internalFormat, int width, int border, int format, int type, IntPtr pixels);
        [DllImport(library)] public static extern void glTexImage2D(int target, int level, int internalFormat, int width, int height, int border, int format, int type, IntPtr pixels);
        [DllImport(library)] public static extern void glTexParameterf(int target, int pname, float param);
        [DllImport(library)] public static extern void glTexParameteri(int target, int pname, int param);
        [DllImport(library)] public static extern void glTranslatef(float x, float y, float z);
        [DllImport(library)] public static extern void glUniform1f(int location, float value);
        [DllImport(library)] public static extern void glUniform1i(int location, int value);
        [DllImport(library)] public static extern void glUseProgram(int program);
        [DllImport(library)] public static extern void glVertex2f(float x, float y);
        [DllImport(library)] public static extern void glViewport(int x, int y, int width, int height);
    }

    public static class Glu
    {
        // GLU owns the returned text, so it is copied rather than handed to the marshaller to free.
        [DllImport("libGLU.so.1", EntryPoint = "gluErrorString")]
        private static extern IntPtr ErrorString(int errorCode);

        public static string gluErrorString(int errorCode)
        {
            return Marshal.PtrToStringAnsi(ErrorString(errorCode));
        }
    }
}
