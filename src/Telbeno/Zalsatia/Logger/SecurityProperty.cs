using System;
using System.Runtime.Remoting.Contexts;
using System.Runtime.Remoting.Messaging;

namespace Telbeno.Zalsatia.Logger
{
  /// <summary>
  /// A Context level property that instantiates the SecurityAspect sink.
  /// </summary>
  public class SecurityProperty : IContextProperty, IContributeObjectSink
  {
    #region Implementation of IContributeObjectSink

    /// <summary>
    /// When implemented by a context property, gets the message sink chain
    /// that will be used to process service calls on the server.
    /// </summary>
    /// <param name="obj">The object for which the
    /// System.Runtime.Remoting.Contexts.IContributeObjectSink is providing
    /// dynamic properties.</param>
    /// <param name="nextSink">The next sink in the chain.</param>
    /// <returns>The security sink, or <c>null</c> on failure.</returns>
    public IMessageSink GetObjectSink(MarshalByRefObject obj, 
                                      IMessageSink nextSink)
    {
        try
        {
            // A new sink is created for each object. It wraps nextSink, so calls pass through
            // SecurityAspect before continuing down the chain.
            return new SecurityAspect(nextSink);
        }
        catch (Exception exception)
        {
            AddInTrace.WriteException(exception);
            // If the sink cannot be built, null goes back to the remoting infrastructure in place
            // of a sink.
            return null;
        }

    }

    #endregion

    #region Implementation of IContextProperty

    /// <summary>
    /// Gets a value indicating the name of the property - "SecurityProperty"
    /// </summary>
    /// <value>The property name.</value>
    public string Name
    {
        get
        {
            // Remoting identifies context properties by name, so this string must not clash with
            // other properties in the same context.
            return "SecurityProperty";
        }
    }
    #region Freeze, IsNewContextOK methods

    /// <summary>
    /// Freezes the specified context property.
    /// </summary>
    /// <param name="newContext">The new context property.</param>
    public void Freeze(Context newContext)
    {
        // The property holds no state, so there is nothing to lock when the context is frozen.
        ;
    }

    /// <summary>
    /// Determines whether [is new context OK] [the specified new CTX].
    /// </summary>
    /// <param name="newCtx">The new CTX.</param>
    /// <returns>
    /// 	<c>true</c> if [is new context OK] [the specified new CTX];
    /// otherwise, <c>false</c>.
    /// </returns>
    public bool IsNewContextOK(Context newCtx)
    {
        // Any new context is accepted; the false branch is reached only if an exception occurs.
        try
        {
            // This attribure is used by all classes so there is no 
            // context variance
            return true;
        }
        catch (Exception exception)
        {
            AddInTrace.WriteException(exception);
            return false;
        }
    }

    #endregion
    #endregion
  }
}
