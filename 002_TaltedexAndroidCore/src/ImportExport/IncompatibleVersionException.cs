/*
 * Exception type that carries no message, inner exception or data.
 */
using System;

namespace Taltedex.Android.Core.ImportExport;

internal class IncompatibleVersionException : Exception
{
    public IncompatibleVersionException()
    {
    }
}
