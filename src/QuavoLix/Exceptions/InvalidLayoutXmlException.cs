using System;
using System.Runtime.Serialization;

namespace QuavoLix.Exceptions
{
    /// <summary>
    /// Exception indicating that the layout xml is not valid.
    /// </summary>
    public class InvalidLayoutXmlException : Exception
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidLayoutXmlException"/> class.
        /// </summary>
        public InvalidLayoutXmlException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidLayoutXmlException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public InvalidLayoutXmlException(string message) : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidLayoutXmlException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="inner">The inner.</param>
        public InvalidLayoutXmlException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidLayoutXmlException"/> class.
        /// </summary>
        /// <param name="ex">The inner exception.</param>
        public InvalidLayoutXmlException(Exception ex) : base("The provided XML for layout is invalid.", ex)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidLayoutXmlException"/> class.
        /// </summary>
        /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="T:System.Runtime.Serialization.StreamingContext"/> that contains contextual information about the source or destination.</param>
        /// <exception cref="T:System.ArgumentNullException">
        /// The <paramref name="info"/> parameter is null. </exception>
        /// <exception cref="T:System.Runtime.Serialization.SerializationException">
        /// The class name is null or
        /// <see cref="P:System.Exception.HResult"/> is zero (0). </exception>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        protected InvalidLayoutXmlException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
