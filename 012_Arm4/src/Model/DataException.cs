/*
 * Extension methods that turn an exception and its inner exceptions into text, plus several
 * ApplicationException subclasses that all implement INotSendServerException. Each subclass
 * provides the usual parameterless, message, message-plus-inner and serialization constructors.
 * Some of them build their message from a resource string with the supplied argument formatted in.
 */
using System;
using System.Security.Permissions;

namespace Arm4.Model
{
  /// <summary>
  /// Объект, облегчающий обработку ошибок
  /// </summary>
  public static class DataException
  {
    /// <summary>
    /// Детальное строковое представление исключения без стэк трэйса, если есть InnerException - выводит и его
    /// </summary>
    /// <param name="e">Исключение</param>
    /// <returns></returns>
    public static string GetFullDataToString(this Exception e)
    {
      // The result is the outer exception's ToString, then a new line and the inner exception's
      // ToString. Only one inner level is added explicitly.
      return e.InnerException != null
        ? string.Format("{0}{1}{2}", e, Environment.NewLine, e.InnerException)
        : e.ToString();
    }

    /// <summary>
    /// Строковое представление исключения только с сообщениями
    /// если есть InnerException - выводит и его
    /// если InnerException.InnerException -__- и его
    /// </summary>
    /// <param name="e">Исключение</param>
    /// <returns></returns>
    public static string GetFullMessageToString(this Exception e)
    {
      // Only messages are joined, one per line, going at most three levels deep: outer, inner and
      // inner's inner. Deeper exceptions are ignored.
      var msg = e.Message;
      if (e.InnerException != null)
      {
        msg += Environment.NewLine + e.InnerException.Message;
        if (e.InnerException.InnerException != null)
          msg += Environment.NewLine + e.InnerException.InnerException.Message;
      }

      return msg;
    }
  }

  /// <summary>
  /// Ошибки инфо
  /// Ошибка уровня info - не критичные ошибки
  /// </summary>
  [Serializable]
  public class InfoException : ApplicationException, INotSendServerException
  {
    /// <summary>
    /// The parameterless constructor leaves the base class's default message.
    /// </summary>
    public InfoException()
    {
    }

    public InfoException(string message) : base(message)
    {
    }

    public InfoException(string message, Exception inner) : base(message, inner)
    {
    }
    
    /// <summary>
    /// The serialization constructor lets the [Serializable] type be rebuilt from serialized data.
    /// </summary>
    protected InfoException(
      System.Runtime.Serialization.SerializationInfo info,
      System.Runtime.Serialization.StreamingContext context) : base(info, context)
    {
    }
  }

  /// <summary>
  /// Ошибки при загрузке файлов на сервер
  /// </summary>
  [Serializable]
  public class FileUploadException : ApplicationException, INotSendServerException
  {
    public FileUploadException()
    {
    }
    /// <summary>
    /// The argument is a file name, not a message. It is inserted into the FileUploadError resource
    /// text.
    /// </summary>
    public FileUploadException(string fileName) : base(string.Format(Cfg.Properties.Resources.FileUploadError, fileName))
    {
    }

    public FileUploadException(string fileName, Exception inner) : 
      base(string.Format(Cfg.Properties.Resources.FileUploadError, fileName), inner)
    {
    }

    protected FileUploadException(
      System.Runtime.Serialization.SerializationInfo info,
      System.Runtime.Serialization.StreamingContext context) : base(info, context)
    {
    }
  }

  /// <summary>
  /// Ошибки при прерывании процесса
  /// </summary>
  [Serializable]
  public class ProgressAbortException : ApplicationException, INotSendServerException
  {
    /// <summary>
    /// Unlike the other classes here, the parameterless constructor supplies a message, taken from
    /// the ProcessAborted resource.
    /// </summary>
    public ProgressAbortException() : base(Cfg.Properties.Resources.ProcessAborted) { }
    public ProgressAbortException(string message) : base(message) { }

    public ProgressAbortException(string message, Exception inner) : base(message, inner) { }

    protected ProgressAbortException(
      System.Runtime.Serialization.SerializationInfo info,
      System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
  }

  /// <summary>
  /// Ошибки при нехватки места на диске
  /// </summary>
  [Serializable]
  public class NotEnoughSpaceDiskException : ApplicationException, INotSendServerException
  {
    public NotEnoughSpaceDiskException()
    {
    }
    /// <summary>
    /// The disk name is formatted into the TerminalDocumentsViewModel_NoFreeSpace resource text.
    /// </summary>
    public NotEnoughSpaceDiskException(string diskName)
      : base(string.Format(Cfg.Properties.Resources.TerminalDocumentsViewModel_NoFreeSpace, diskName))
    {
    }

    public NotEnoughSpaceDiskException(string diskName, Exception inner)
      : base(string.Format(Cfg.Properties.Resources.TerminalDocumentsViewModel_NoFreeSpace, diskName), inner)
    {

    }
    protected NotEnoughSpaceDiskException(
      System.Runtime.Serialization.SerializationInfo info,
      System.Runtime.Serialization.StreamingContext context) : base(info, context)
    {
    }
  }

  /// <summary>
  /// Ошибки буфера ACL
  /// </summary>
  [Serializable]
  public class AclBufferException : ApplicationException, INotSendServerException
  {
    /// <summary>
    /// Same constructor set as InfoException, with the caller's message used as given.
    /// </summary>
    public AclBufferException()
    {
    }

    public AclBufferException(string message) : base(message)
    {
    }

    public AclBufferException(string message, Exception inner) : base(message, inner)
    {
    }

    protected AclBufferException(
      System.Runtime.Serialization.SerializationInfo info,
      System.Runtime.Serialization.StreamingContext context) : base(info, context)
    {
    }
  }
}
