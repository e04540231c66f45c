using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography;
using NLog.Config;
using NLog.LayoutRenderers;
using NLog.LayoutRenderers.Wrappers;

namespace Arm4.Model
{
  /// <summary>
  /// https://github.com/NLog/NLog/wiki/Layout-renderers
  /// Когда выключить шифрование нужно поправить в LoggingService
  /// И для удобства поправть тут (строку вывода лога) 
  /// </summary>
  [SuppressMessage("ReSharper", "MemberCanBePrivate.Global")]
  [LayoutRenderer("Encrypt")]
  [AmbientProperty("Encrypt")]
  [ThreadAgnostic]
  public sealed class EncryptLayoutRendererWrapper : WrapperLayoutRendererBase
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="EncryptLayoutRendererWrapper" /> class.
    /// </summary>
    public EncryptLayoutRendererWrapper()
    {
      // Encryption is on by default; a layout must set Encrypt=false to write plain text.
      Encrypt = true;
    }

    /// <summary>
    /// Шифрует ли?
    /// </summary>
    [DefaultValue(true)]
    public bool Encrypt { get; set; }

    /// <inheritdoc />
    protected override string Transform(string text)
    {
      // Every rendered message passes through AesEncryptor, so the log file content is only
      // readable after decryption.
      return Encrypt ? AesEncryptor.EncryptData(text) : text;
    }
  }
}
