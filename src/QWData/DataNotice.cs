/*
 * Holds the notice list for display: items are appended, counted, copied out as arrays and sorted
 * with the highest level first and, within a level, the newest date first. Each NoticeItem parses
 * its own date string on first request and caches the result.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace QWData
{
	public class NoticeItem
	{
    public int level;
    public string content;
    public string title;
    public string time;
    private DateTime _date;
    private bool _init;
    public DateTime getTime()
    {
      if (!_init)
      {

        // Set before parsing, so a string that fails is not retried and keeps returning DateTime's
        // default value.
        _init = true;

        string[] parts = null;

        // Expects year, month and day separated by '.' or '-'; with neither separator parts stays
        // null and the exception below is logged.
        if (time.Contains("."))
        {
          parts = time.Split(new char[]
          {
            '.'
          });
        }
        else if (time.Contains("-"))
        {
          parts = time.Split(new char[]
          {
            '-'
          });
        }

              try
              {
                  this._date = new DateTime(Convert.ToInt32(parts[0]), Convert.ToInt32(parts[1]), Convert.ToInt32(parts[2]), 0, 0, 0);

              }
              catch (Exception e)
              {
                  UnityEngine.Debug.LogError(e.Message);
              }
      }
      return this._date;
    }
    }
    public class DataNotice : DataModule<DataNotice>
    {
      private List<NoticeItem> _itemList = new List<NoticeItem>();

      public void add(NoticeItem item)
      {

        if (item == null)
        {
          return;
        }

        _itemList.Add(item);
      }

      public override void Clear()
      {

        _itemList.Clear();
      }

      public int getCount()
      {

        return _itemList.Count;
      }

      public NoticeItem[] getDataList()
      {

        return _itemList.ToArray();
      }

      public void Sort()
      {

        _itemList.Sort(compFunc);
      }

      /// <summary>
      /// Returns -1 when item1 has the higher level, so it sorts ahead; for equal levels
      /// DateTime.Compare is inverted so the later date comes first; otherwise 1.
      /// </summary>
      private static int compFunc(object item1, object item2)
      {

        if (((NoticeItem)item1).level > ((NoticeItem)item2).level)
        {

          return -1;
        }
        else
        {

          if (((NoticeItem)item1).level == ((NoticeItem)item2).level)
          {

            return DateTime.Compare(((NoticeItem)item1).getTime(), ((NoticeItem)item2).getTime()) * -1;
          }
        }

        return 1;
      }
    }
}
