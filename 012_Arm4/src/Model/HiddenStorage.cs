using System.IO;
using System.IO.IsolatedStorage;
using System.Text;

namespace Arm4.Model
{
  /// <summary>
  /// Утилиты для работы со скрытым хранилищем
  /// </summary>
  public static class HiddenStorage
  {
    /// <summary>
    /// Получить хранилище данных
    /// </summary>
    public static IsolatedStorageFile GetIsolatedStorageFile()
    {
        // The store is per machine and per assembly, so all users of the machine share the same
        // files.
        return IsolatedStorageFile.GetMachineStoreForAssembly();
    }

    /// <summary>
    /// Чтение всех байтов
    /// </summary>
    /// <param name="store">хранилище</param>
    /// <param name="fileName">файл</param>
    public static byte[] ReadAllBytes(this IsolatedStorageFile store, string fileName)
    {
      using (var stream = store.OpenFile(fileName, FileMode.Open, FileAccess.Read))
      using (var data = new MemoryStream())
      {
        // Copies byte by byte until the stream length; a file of zero length gives an empty array.
        while (stream.Position < stream.Length)
          data.WriteByte((byte)stream.ReadByte());
        return data.ToArray();
      }
    }

    /// <summary>
    /// Запись всех байтов
    /// </summary>
    /// <param name="store">хранилище</param>
    /// <param name="fileName">файл</param>
    /// <param name="data">данные</param>
    public static void WriteAllBytes(this IsolatedStorageFile store, string fileName, byte[] data)
    {
      // FileMode.Create replaces an existing file completely.
      using (var stream = store.OpenFile(fileName, FileMode.Create, FileAccess.Write))
        stream.Write(data, 0, data.Length);
    }

    /// <summary>
    /// Запись текста
    /// </summary>
    /// <param name="store">хранилище</param>
    /// <param name="fileName">файл</param>
    /// <param name="data">данные</param>
    public static void WriteText(this IsolatedStorageFile store, string fileName, string data)
    {
      // A null text writes nothing and leaves any existing file unchanged.
      if (data == null) return;
      // UTF-16 encoding; ReadText must use the same encoding to read the text back.
      var buf = Encoding.Unicode.GetBytes(data);
      store.WriteAllBytes(fileName, buf);
    }

    /// <summary>
    /// Чтение текста
    /// </summary>
    /// <param name="store">хранилище</param>
    /// <param name="fileName">файл</param>
    public static string ReadText(this IsolatedStorageFile store, string fileName)
    {
      var data = store.ReadAllBytes(fileName);
      var text = Encoding.Unicode.GetString(data);
      return text;
    }
  }
}
