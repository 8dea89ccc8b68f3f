using System;
using System.Runtime.Remoting.Messaging;

namespace Telbeno.Zalsatia.Logger
{
    /// <summary>
    /// The sink that SecurityProperty builds around the next sink of a context-bound object: it
    /// hands every call on and writes the exception of a synchronous call that fails.
    /// </summary>
    public class SecurityAspect : IMessageSink
    {
        /// <summary>The next sink in the chain.</summary>
        private readonly IMessageSink m_NextSink;

        /// <summary>
        /// Initializes a new instance of the <see cref="SecurityAspect" /> class.
        /// </summary>
        /// <param name="nextSink">The next sink in the chain.</param>
        public SecurityAspect(IMessageSink nextSink)
        {
            m_NextSink = nextSink;
        }

        #region Implementation of IMessageSink

        /// <summary>Gets the next sink in the chain.</summary>
        public IMessageSink NextSink
        {
            get { return m_NextSink; }
        }

        /// <summary>
        /// Hands the call on and writes the exception that its reply carries; the reply goes back
        /// unchanged, so the caller still gets the exception.
        /// </summary>
        /// <param name="msg">The call message.</param>
        /// <returns>The reply of the next sink.</returns>
        public IMessage SyncProcessMessage(IMessage msg)
        {
            IMessage reply = m_NextSink.SyncProcessMessage(msg);
            try
            {
                IMethodReturnMessage returnMessage = reply as IMethodReturnMessage;
                if (returnMessage != null && returnMessage.Exception != null)
                {
                    AddInTrace.WriteException(returnMessage.Exception);
                }
            }
            catch (Exception exception)
            {
                AddInTrace.WriteException(exception);
            }
            return reply;
        }

        /// <summary>
        /// Hands the asynchronous call on.
        /// </summary>
        /// <param name="msg">The call message.</param>
        /// <param name="replySink">The sink for the reply.</param>
        /// <returns>The control of the asynchronous call.</returns>
        public IMessageCtrl AsyncProcessMessage(IMessage msg, IMessageSink replySink)
        {
            return m_NextSink.AsyncProcessMessage(msg, replySink);
        }

        #endregion
    }
}
