/*
 * Defines an Exception subclass whose three constructors pass any message and inner exception
 * unchanged to the base class.
 */
using System;

namespace PDVNFCe.Basicos
{
    public class StoreCredentialsException : Exception
    {
        public StoreCredentialsException()
        {
        }

        public StoreCredentialsException(string message) : base(message)
        {
        }

        /// <summary>
        /// The wrapped exception becomes InnerException, so handlers can still reach the underlying
        /// cause.
        /// </summary>
        public StoreCredentialsException(string message, Exception innerException) : base(message, innerException)
        {
        }

    }
}
