using System;
using System.Runtime.Serialization;

namespace Calrevel.Iiko.Pos.Exceptions
{
    /// <inheritdoc />
    /// <summary>
    /// A Payment Limit was not found in the point of sale system.
    /// </summary>
    [Serializable]
    public class PaymentLimitNotFoundException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the PaymentLimitNotFoundException class.
        /// </summary>
        public PaymentLimitNotFoundException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the PaymentLimitNotFoundException class.
        /// </summary>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        public PaymentLimitNotFoundException(string message) : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the PaymentLimitNotFoundException class.
        /// </summary>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        /// <param name="innerException">The exception that is the cause of the current exception.</param>
        public PaymentLimitNotFoundException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the PaymentLimitNotFoundException with serialized data.
        /// </summary>
        /// <param name="info">The SerializationInfo that contains the serialized object data about the exception being thrown.</param>
        /// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
        protected PaymentLimitNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
