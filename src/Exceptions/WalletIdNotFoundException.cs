using System;
using System.Runtime.Serialization;

namespace Calrevel.Iiko.Pos.Exceptions
{
    /// <inheritdoc />
    /// <summary>
    /// A wallet ID was not found in the point of sale system.
    /// </summary>
    [Serializable]
    public class WalletIdNotFoundException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the WalletIdNotFoundException class.
        /// </summary>
        public WalletIdNotFoundException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the WalletIdNotFoundException class.
        /// </summary>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        public WalletIdNotFoundException(string message) : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the WalletIdNotFoundException class.
        /// </summary>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        /// <param name="innerException">The exception that is the cause of the current exception.</param>
        public WalletIdNotFoundException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the WalletIdNotFoundException with serialized data.
        /// </summary>
        /// <param name="info">The SerializationInfo that contains the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        protected WalletIdNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
