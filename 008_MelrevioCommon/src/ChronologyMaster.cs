/*
 * Detects clock tampering for licensed order maps by keeping numbered, timestamped records per map
 * as encrypted files in isolated storage. CheckChronology is the entry point. Under a
 * process-local lock it sets DaysLeft to zero when Common.DateTimeIsFake reports a problem or when
 * a stored record lies more than 10 hours in the future. Otherwise it can append a fresh record
 * for each map, then recomputes DaysLeft in VerifyChronology. StorageRecordList is the shared
 * in-memory copy of the records: ReadFromStorage refills it and AddRecordToStorage reloads it
 * before writing. While it is empty, both checks skip their work.
 */
using System;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Threading;
using NLog;

namespace Melrevio.Common
{
  public static class ChronologyMaster
  {
    #region Fields

    /// <summary>
    /// Named mutex, so other processes using the same name are serialised while a record number is
    /// chosen and written.
    /// </summary>
    private static Mutex licMutex = new Mutex(false, "CzgGenerator.Mutex{cb38ffae-d86d-4eb9-8c71-4b7f8e129613}");
    /// <summary>
    /// Records of all maps together, told apart by UniqueID. It is cleared and reloaded by
    /// ReadFromStorage.
    /// </summary>
    private static List<ChronologyRecord> StorageRecordList = new List<ChronologyRecord>();
    /// <summary>
    /// Guards only the body of CheckChronology.
    /// </summary>
    private static Object lockObj = new object();

    #endregion

    #region Properties

    private static Logger Log { get; } = LogManager.GetLogger("Melrevio.CZGGenerator");

    #endregion

    #region Methods

    public static void CheckChronology(bool writeRecord)
    {
      lock (lockObj)
      {
        // Only maps with a positive LicenceValidity get records written or are zeroed on a failed
        // check.
        var usedMaps = LicenseCollector.Maps.Where(x => x.LicenceValidity > 0).ToList();

        if (Common.DateTimeIsFake())
        {
          Log.Trace("License error 2");
          usedMaps.ForEach(x => x.DaysLeft = 0);
          return;
        }
        // Checks stored records against the current time, before any new record is written.
        if (DateTimeIsBehind(usedMaps))
        {
          Log.Trace("License error 6");
          usedMaps.ForEach(x => x.DaysLeft = 0);
          return;
        }
        // Each returned record is added to the list reloaded inside AddRecordToStorage, so the
        // list now includes it.
        if (writeRecord)
        {
          usedMaps.ForEach(x =>
                             {
                               var rr = AddRecordToStorage(x.UniqueID);
                               StorageRecordList.Add(rr);
                             });
        }
        // Verifies all maps, not just usedMaps, so DaysLeft is recomputed for every map whose
        // LicenceValidity is not -1.
        VerifyChronology(LicenseCollector.Maps);
      }
    }
    
    /// <summary>
    /// Returns true as soon as any record of a checked map starts more than 10 hours after now. For
    /// example, a record at 20:00 with the clock at 09:00 the same day is 11 hours ahead, so the
    /// result is true. A gap of 10 hours or less is tolerated.
    /// </summary>
    private static bool DateTimeIsBehind(List<OrderMap> maps)
    {
      if (StorageRecordList.Count == 0)
        return false;
      var now = DateTime.Now;
      foreach (var orderMap in maps.Where(x => x.LicenceValidity != -1))
      {
        var rr = StorageRecordList.Where(r => r.UniqueID == orderMap.UniqueID).ToList();
        foreach (var chronologyRecord in rr)
        {
          if ((now < chronologyRecord.StartDateTime) &&
              ((chronologyRecord.StartDateTime - now).TotalHours > 10))
          {
            return true;
          }
        }
      }
      return false;
    }

    private static void VerifyChronology(List<OrderMap> maps)
    {
      if (!StorageRecordList.Any())
        return;
      maps.Where(x => x.LicenceValidity != -1).ToList().ForEach(x =>
                                                                  {
                                                                    List<ChronologyRecord> rr =
                                                                      StorageRecordList.Where(
                                                                        r => r.UniqueID == x.UniqueID).
                                                                      ToList();
                                                                    rr.Sort(ChronologyRecord.SortByNum);
                                                                    bool ok = true;
                                                                    // Record numbers sorted ascending must run 1, 2, 3
                                                                    // and so on. For example, 1, 2, 4 fails at index 2,
                                                                    // and a duplicate number fails as well.
                                                                    for (int i = 0; i < rr.Count; i++)
                                                                    {
                                                                      if (rr[i].RecNum != i + 1)
                                                                      {
                                                                        ok = false;
                                                                        Log.Trace("License error 3");
                                                                        break;
                                                                      }
                                                                      // A record may start earlier than the one before it
                                                                      // by at most 10 hours. Anything beyond that marks
                                                                      // the chronology as broken.
                                                                      if (i > 0)
                                                                      {
                                                                        if ((rr[i].StartDateTime < rr[i - 1].StartDateTime) &&
                                                                            ((rr[i - 1].StartDateTime - rr[i].StartDateTime).TotalHours > 10))
                                                                        {
                                                                          ok = false;
                                                                          Log.Trace("License error 4");
                                                                          break;
                                                                        }
                                                                      }
                                                                    }
                                                                    // The activation date is LastDateForActivate, moved
                                                                    // back to the start of record number 1 if that is
                                                                    // earlier. For example, with LicenceValidity 30 and
                                                                    // activation 10 days ago, DaysLeft is 20. Any failed
                                                                    // check forces it to 0.
                                                                    x.ActivateDateTime = x.LastDateForActivate;
                             var lr = rr.FirstOrDefault();
                             if (lr != null && x.ActivateDateTime >= lr.StartDateTime)
                               x.ActivateDateTime = lr.StartDateTime;
                             var daysleft = (DateTime.Now.Date - x.ActivateDateTime.Date).Days;
                             x.DaysLeft = x.LicenceValidity - daysleft;
                             if (!ok)
                               x.DaysLeft = 0;
                                                                  });
    }

    public static void ReadFromStorage()
    {
      StorageRecordList.Clear();
      using (var isoStore = Common.GetIsolatedStorageFile())
      {
        // Every file at storage level 1 is treated as one record.
        var isoStoreFiles = HiddenStorage.GetFileNamesByLevel(isoStore, 1, "*").ToList();
        isoStoreFiles.ForEach(x =>
                                {
                                  // A file that cannot be read, decrypted or split into three
                                  // '#'-separated parts is logged and skipped, so one bad file
                                  // does not stop the others loading.
                                  try
                                  {
                                    var encData = HiddenStorage.ReadText(isoStore, x);
                                    encData = Cryptography.Decrypt(encData, "");
                                    var rr = new ChronologyRecord(encData);
                                    StorageRecordList.Add(rr);
                                  }
                                  catch (Exception ex)
                                  {
                                    Log.Warn(Properties.Resources.ChronologyMaster_ReadFromStorage_Ошибка_чтения_файла__ + ex.Message);
                                  }
                                });
      }
    }

    private static ChronologyRecord AddRecordToStorage(string mapId)
    {
      // Reloading and then writing under the mutex keeps record numbers unique for a map across
      // processes.
      licMutex.WaitOne();
      try
      {
        ReadFromStorage();
        using (var isoStore = Common.GetIsolatedStorageFile())
        {
          var allrr = StorageRecordList.Where(x => x.UniqueID == mapId);
          // The next number is the highest stored one for this map plus one, or 1 when the map has
          // no records.
          var lastNum = allrr.Any() ? allrr.Select(x => x.RecNum).Max() : 0;
          var rr = new ChronologyRecord(lastNum + 1, DateTime.Now, mapId);
          var dir = HiddenStorage.GetDirByLevel(isoStore, 1, HiddenStorage.HStorageOpenMode.CreateDirAndOpen);
          // Each record gets its own file named by a new GUID, so writes never overwrite earlier
          // records.
          HiddenStorage.WriteText(isoStore, dir + Guid.NewGuid(), Cryptography.Encrypt(rr.ToString(), ""));
          return rr;
        }
      }
      finally
      {
        licMutex.ReleaseMutex();
      }
    }

    #endregion

    #region Nested type: ChronologyRecord

    private class ChronologyRecord
    {
      public string FileName;
      public int RecNum;
      public DateTime StartDateTime;
      public string UniqueID;

      #region Methods

      /// <summary>
      /// Serialised as "number#date#id", with the date in the "G" format of
      /// LicenseCollector.DefaultCulture. The constructor that takes a string parses this form.
      /// </summary>
      public override string ToString()
      {
        return RecNum + "#" + StartDateTime.ToString("G", LicenseCollector.DefaultCulture) + "#" + UniqueID;
      }

      #endregion

      public ChronologyRecord(int rn, DateTime dt, string orderMapID, string fName = "")
      {
        RecNum = rn;
        StartDateTime = dt;
        UniqueID = orderMapID;
        FileName = fName;
      }

      /// <summary>
      /// Tries each culture in LicenseCollector.CultureNames until the date parses. If none
      /// succeeds, StartDateTime stays DateTime.MinValue, and a number that doesn't parse gives
      /// RecNum 0.
      /// </summary>
      public ChronologyRecord(string data)
      {
        var s = data.Split('#');
        int.TryParse(s[0], out RecNum);
        foreach (var cn in LicenseCollector.CultureNames)
        {
          if (DateTime.TryParse(s[1], new System.Globalization.CultureInfo(cn),
                                System.Globalization.DateTimeStyles.None, out StartDateTime))
          {
            break;
          }
        }
        UniqueID = s[2];
      }

      #region Statics

      /// <summary>
      /// Ascending order by RecNum, as VerifyChronology requires.
      /// </summary>
      public static int SortByNum(ChronologyRecord x, ChronologyRecord y)
      {
        if (x.RecNum > y.RecNum)
        {
          return 1;
        }
        if (x.RecNum < y.RecNum)
        {
          return -1;
        }
        return 0;
      }

      #endregion
    }

    #endregion
  }
}
