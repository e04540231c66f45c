namespace Arm4.Model
{
    /// <summary>
    /// System info versions written as major*10+minor: 21 is 2.1, 31 is 3.1.
    /// </summary>
    internal enum SystemInfoVersion
    {
        V21=21,//Если версия системы информации < 2.1, исключить из списка эмуляции "Входы" сигнал "зафиксировать неисправность ДС БМРС"
        V31=31//Если версия системы информации = 3.1 скрывать сигнал "фиксация неисправности ДС БМРС" в эмуляции
    }
}
