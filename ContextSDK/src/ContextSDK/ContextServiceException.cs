/*
 * Declares a serializable exception type whose constructors only forward the message, the inner
 * exception or the serialization data to the base Exception.
 */
using System;

namespace ContextSDK
{
    [Serializable]
    public class ContextServiceException : Exception
    {
        public ContextServiceException()
        {
        }
        
        public ContextServiceException(string message) : base(message)
        {
        }
        
        public ContextServiceException(string message, Exception innerException) : base(message, innerException)
        {
        }
        
        /// <summary>
        /// Runs during deserialization, so the base Exception rebuilds its state from the stored
        /// data.
        /// </summary>
        protected ContextServiceException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }
}
