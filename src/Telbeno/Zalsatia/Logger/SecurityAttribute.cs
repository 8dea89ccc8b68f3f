using System;
using System.Runtime.Remoting.Activation;
using System.Runtime.Remoting.Contexts;

namespace Telbeno.Zalsatia.Logger
{
    /// <summary>
    /// Used as [Security] on a ContextBoundObject class, puts a SecurityProperty into the context
    /// of each new object of that class, so its calls pass through the SecurityAspect sink.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class SecurityAttribute : ContextAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SecurityAttribute" /> class.
        /// </summary>
        public SecurityAttribute()
            : base("Security")
        {
        }

        /// <summary>
        /// Adds a SecurityProperty to the new context.
        /// </summary>
        /// <param name="ctorMsg">The construction call of the new object.</param>
        public override void GetPropertiesForNewContext(IConstructionCallMessage ctorMsg)
        {
            ctorMsg.ContextProperties.Add(new SecurityProperty());
        }
    }
}
