/*
 * Loads the native book validator from DirBin, using LoadLibrary on Windows and dlopen elsewhere,
 * and binds its RealizarValidacao export to a delegate. CarregarDLLValidador must run first: until
 * then _realizarValidacao is null and RealizarValidacao fails on the call. The return code comes
 * back as ResultadoValidacao, and a path is read from a caller-owned buffer.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Validador.Core.Enums;

namespace Validador.Core.Util
{
    /// <summary>
    /// The unmanaged book validator, loaded from the folder the update delivers it to.
    /// </summary>
    public static class HelperDLLNaoGerenciada
    {
        public const string NomeDLLValidador = "ValidadorLFE.dll";

        /// <summary>
        /// Cdecl with ANSI strings; the caller passes the buffer and its capacity for the returned
        /// path.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        delegate int RealizarValidacaoDelegate(string xmlParametros, StringBuilder caminhoRetorno, int tamanhoCaminhoRetorno);

        /// <summary>
        /// Shared by every call after loading; a later load replaces it.
        /// </summary>
        static RealizarValidacaoDelegate _realizarValidacao;

        [DllImport("kernel32", CharSet = CharSet.Unicode, SetLastError = true)]
        static extern IntPtr LoadLibrary(string caminho);

        [DllImport("kernel32", CharSet = CharSet.Ansi)]
        static extern IntPtr GetProcAddress(IntPtr modulo, string nome);

        [DllImport("libdl.so.2")]
        static extern IntPtr dlopen(string caminho, int modo);

        [DllImport("libdl.so.2")]
        static extern IntPtr dlsym(IntPtr modulo, string nome);

        public static void CarregarDLLValidador()
        {
            var caminho = Path.Combine(HelperEstrutura.DirBin, NomeDLLValidador);
            var windows = Environment.OSVersion.Platform == PlatformID.Win32NT;

            // Mode 2 is RTLD_NOW, so dlopen resolves all of the library's symbols at load time.
            var modulo = windows ? LoadLibrary(caminho) : dlopen(caminho, 2);
            // A missing module and a missing export both end in the same DllNotFoundException.
            var funcao = modulo == IntPtr.Zero ? IntPtr.Zero : windows ? GetProcAddress(modulo, "RealizarValidacao") : dlsym(modulo, "RealizarValidacao");
            if (funcao == IntPtr.Zero)
                throw new DllNotFoundException("Não foi possível carregar o validador " + caminho);

            // The module handle is kept loaded, so the function pointer stays valid for the rest
            // of the process.
            _realizarValidacao = Marshal.GetDelegateForFunctionPointer<RealizarValidacaoDelegate>(funcao);
        }

        public static ResultadoValidacao RealizarValidacao(string xmlParametros, out string caminhoRetorno)
        {
            // The capacity passed next tells the native code how many characters it may write into
            // this buffer.
            var retorno = new StringBuilder(4096);
            // The integer result is cast directly, so the native codes must match the values of
            // ResultadoValidacao.
            var resultado = (ResultadoValidacao)_realizarValidacao(xmlParametros, retorno, retorno.Capacity);
            caminhoRetorno = retorno.ToString();
            return resultado;
        }
    }
}
