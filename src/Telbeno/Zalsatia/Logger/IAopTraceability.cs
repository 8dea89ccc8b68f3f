using System;

namespace Telbeno.Zalsatia.Logger
{
  /// <summary>
  /// An interface that allows AGA methods to be outfitted with the IAopTraceability 
  /// aspect for performance analysis.
  /// </summary>
  public interface IAopTraceability
  {
    /// <summary>
    /// Begin trace of the AOP transaction latency
    /// </summary>
    /// <param name="beginTime">Begin time for the service call.</param>
    /// <param name="threadId">ThreadId for the service call.</param>
    /// <param name="callLevel">Level for the service call.</param>
    /// <param name="typeFunction">Type of function named for the service call.</param>
    /// <param name="preprocessTime">Per service call PreProcessTime </param>
    /// <param name="serviceProcessTime">Per service call ServiceProcessTime </param>
    /// <param name="postProcessTime">Per service call PostProcessTime </param>
    /// <param name="tripTime">Per service call TripTime </param>
    /// <param name="availableRam">RAM available at the time of the call</param>
    /// <param name="availableCpu">CPU utilization at the time of the call</param>
    /// <param name="operatingSystem">OS of the machine</param>
    /// <param name="officeVersion">MS Office</param>
    /// <param name="documentSize">Document Size open when the service call was called.</param>
    /// <param name="citationCount">Citations existing in the document at the time.</param>
    /// <param name="signalCount">Signal existing in the document at the time.</param>
    /// <param name="entityCount">Entities existing in the document at the time.</param>
    void BeginAopTrace(System.DateTime beginTime, 
                       int threadId, 
                       int callLevel, 
                       string typeFunction,
                       TimeSpan preprocessTime,
                       TimeSpan serviceProcessTime,
                       TimeSpan postProcessTime,
                       TimeSpan tripTime,
                       float availableRam, 
                       float availableCpu, 
                       string operatingSystem, 
                       string officeVersion,
                       int documentSize,
                       int citationCount,
                       int signalCount,
                       int entityCount);

    /// <summary>
    /// End trace of the AOP transaction latency
    /// </summary>
    void EndAopTrace(System.DateTime endTime, 
                     int threadId, 
                     int callLevel, 
                     string typeFunction,
                     TimeSpan preprocessTime,
                     TimeSpan serviceProcessTime,
                     TimeSpan postProcessTime,
                     TimeSpan tripTime,
                     float availableRam, 
                     float availableCpu, 
                     string operatingSystem, 
                     string officeVersion, 
                     int documentSize,
                     int citationCount,
                     int signalCount,
                     int entityCount,
                     string returnValue);
  }
}
