/*
 * Exception types for the three header checks. dfuPrefix throws dfuPrefixException on a bad
 * signature, and dfuSuffix throws dfuSuffixException on a bad signature or a CRC mismatch.
 * targetPrefixException is the matching type for the target prefix. Each type adds only the
 * standard Exception constructors.
 */
using System;
using System.Windows.Forms;

namespace DrareRo
{
    [Serializable()]
    public class dfuPrefixException : Exception
    {
        public dfuPrefixException() : base() { }
        public dfuPrefixException(string message) : base(message) { }
        public dfuPrefixException(string message, System.Exception inner)
            : base(message, inner)
        {
        }
    }

    [Serializable()]
    public class dfuSuffixException : Exception
    {
        public dfuSuffixException() : base() { }
        public dfuSuffixException(string message) : base(message) { }
        public dfuSuffixException(string message, System.Exception inner)
            : base(message, inner)
        {
        }
    }

    [Serializable()]
    public class targetPrefixException : Exception
    {
        public targetPrefixException() : base() { }
        public targetPrefixException(string message) : base(message) { }
        public targetPrefixException(string message, System.Exception inner)
            : base(message, inner)
        {
        }
    }

}
