// Stand-in for AllowAnonymousAttribute of ASP.NET MVC 4 and later (System.Web.Mvc): Mono ships only
// MVC 3, which lacks it, and no registry serves the newer package. A plain marker attribute.
using System;

namespace System.Web.Mvc
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, Inherited = true, AllowMultiple = false)]
    public sealed class AllowAnonymousAttribute : Attribute
    {
    }
}
