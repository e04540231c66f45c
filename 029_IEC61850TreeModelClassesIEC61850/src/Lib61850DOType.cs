namespace IEC61850TreeModel.Classes.IEC61850Project
{
    /// <summary>
    /// Типы данных узлов DataObject. В лиметированное нотации.
    /// </summary>
    /// <seealso cref="Lib61850DAList" />
    public class Lib61850DOType : Lib61850DAList
    {
        /// <summary>
        /// The CDC name, later parsed to CDCEnum, so it must match an enum member.
        /// </summary>
        public string Cdc;
    }
}
