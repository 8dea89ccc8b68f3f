namespace Telbeno.Zalsatia.Logger
{
  /// <summary>
  /// An enum class that defines the type of exception we are creating/tracking.
  /// </summary>
  public enum AddInExceptionCode
  {
    /// <summary>Unable to retrieve object from observable repository.</summary>
    UnableRetrieveObject,
    /// <summary>Undefined Object referenced.</summary>
    UndefinedObject,
    /// <summary>Action Not Allowed exception</summary>
    ActionNotAllowed,
    /// <summary>Duplicate object found in repository</summary>
    DuplicateObjFound,
    /// <summary>Can not find object in delection.</summary>
    ObjectNotFound,
    /// <summary>Unable to create repository object</summary>
    UnableCreateObject
  }
}
