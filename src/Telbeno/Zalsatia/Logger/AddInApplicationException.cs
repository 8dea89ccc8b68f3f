/*
 * Carries an AddInExceptionCode beside the usual message and optional inner exception. The code
 * survives serialization because GetObjectData stores it under the key "ExceptionCode" and the
 * protected serialization constructor reads that same key back. Constructors that take no code
 * leave it at the enum's default value.
 */
using System;
using System.Security;
using System.Runtime.Serialization;



namespace Telbeno.Zalsatia.Logger {
    [Serializable()]
    public class AddInApplicationException : Exception {
        /// <summary>
        /// Stays default(AddInExceptionCode) unless a code-taking constructor or the setter assigns
        /// it.
        /// </summary>
        private AddInExceptionCode m_ExceptionCode;

        public AddInExceptionCode ExceptionCode {
            get { return this.m_ExceptionCode; }
            set { this.m_ExceptionCode = value; }
        }

        public AddInApplicationException() { }

        /// <param name="message"></param>
        public AddInApplicationException(string message) : base(message) { }

        /// <param name="codeException"></param>
        /// <param name="message"></param>
        public AddInApplicationException(AddInExceptionCode codeException, string message) : base(message) {
            this.ExceptionCode = codeException;
        }

        /// <param name="message"></param>
        /// <param name="innerException"></param>
        public AddInApplicationException(string message, Exception innerException) : base(message, innerException) { }

        /// <param name="codeException"></param>
        /// <param name="message"></param>
        /// <param name="innerException"></param>
        public AddInApplicationException(AddInExceptionCode codeException, string message, Exception innerException) : base(message, innerException) {
            this.ExceptionCode = codeException;
        }

        /// <param name="info"></param>
        /// <param name="context"></param>
        protected AddInApplicationException(SerializationInfo info, StreamingContext context) : base(info, context) {
            // The key must match the one written in GetObjectData. If the key is missing, GetValue
            // throws a SerializationException, so data serialized without the code cannot be read
            // back.
            this.m_ExceptionCode = (AddInExceptionCode)info.GetValue("ExceptionCode", typeof(AddInExceptionCode));
        }

        /// <param name="info"></param>
        /// <param name="context"></param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            // ExceptionCode is written beside the base state, so it survives a serialization round
            // trip.
            base.GetObjectData(info, context);
            info.AddValue("ExceptionCode", this.m_ExceptionCode);
        }
    }
}
