/*
 * Exception types for the application. ARMException builds its own Message from a stored text and
 * an optional inner exception. The other two pass their arguments straight to Exception.
 */
using System;
using System.Runtime.Serialization;

namespace Melrevio.Common
{
  /// <summary>
  /// исключения для класса проекции хоадов
  /// </summary>
  [Serializable]
  public class ARMException : Exception
  {

    /// <summary>
    /// These fields, not the base class, hold the text and inner exception that Message reports.
    /// base.InnerException is therefore not set by these constructors.
    /// </summary>
    string message = string.Empty;
    Exception innerexception = null;
    public ARMException()
    {
    }
    protected ARMException(SerializationInfo info, StreamingContext context) : base(info, context)
    {

    }
    public ARMException(string msg)
    {
      message = msg;

    }
    public ARMException(string msg, Exception innerexc)
    {
      message = msg;
      innerexception = innerexc;
    }


    public override string Message
    {

      get
      {
        string message_innerexc = string.Empty;
        // With an inner exception the result is "msg (inner message, newline, inner stack trace)".
        // Without one it is msg alone, which is empty when the parameterless constructor was used.
        if (innerexception != null)
          message_innerexc = innerexception.Message + Environment.NewLine + innerexception.StackTrace;
        if (message_innerexc != string.Empty)
          return message + " (" + message_innerexc + ")";
        return message;
      }
    }

  }
  [Serializable]
  public class ArmLogInitException : Exception
  {
    public ArmLogInitException()
    {
    }

    public ArmLogInitException(string message) : base(message)
    {
    }

    public ArmLogInitException(string message, Exception inner) : base(message, inner)
    {
    }

    protected ArmLogInitException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }

  }
  [Serializable]
  public class BugWindowCallableException : Exception
  {
    public BugWindowCallableException()
    {
    }

    public BugWindowCallableException(string message) : base(message)
    {
    }

    public BugWindowCallableException(string message, Exception inner) : base(message, inner)
    {
    }

  }
}
