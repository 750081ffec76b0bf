/*
 * Stand-in for the input element class of the Windows COM interop assembly Microsoft.mshtml, which
 * WebCastList1 compiles against. Mono has no mshtml, so nothing reaches this class there, and it
 * has no page to act on.
 */
using System;

namespace mshtml
{
    public class HTMLInputElementClass
    {
        public void click()
        {
            throw new NotSupportedException("mshtml is not available on this platform.");
        }
    }
}
