/*
 * Caches COMMON_INFO entries by id and hands them to callbacks, asking the game server for any
 * entry not yet cached. Callers waiting on the same id are joined into one multicast delegate in
 * _funcsDict, and each uncached request sends a packet. When the receive event delivers a list,
 * every entry is cached and its pending callbacks run once and are removed.
 */
using System.Collections.Generic;
using FishStructs;

namespace QWLib
{
    /*方法：
     * getDictCommen 根据指定ID获得对应的东西
     * 从本地缓存中获得，如果无 从服务器下载       
     * 
     */
    public class DictCommenManager : ManagerBase<DictCommenManager, IDictCommenManager>, IDictCommenManager
    {
        private  Dictionary<uint, COMMON_INFO> _commenDict = new Dictionary<uint, COMMON_INFO>();
        /// <summary>
        /// Callbacks waiting for a server reply, keyed by id and removed when that id arrives.
        /// </summary>
        private Dictionary<uint, OnRecDictCommenFunc> _funcsDict = new Dictionary<uint, OnRecDictCommenFunc>();


        public override void Init()
        {
            base.Init();
            EventSystem.Register(Event_Commen.recvDictCommen, onRecvDictCommen);
        }

        public void getDictCommen(uint typeId,OnRecDictCommenFunc func)
        {
            COMMON_INFO commen = getDictFromLocal(typeId);
            // A cached entry with a null callback falls through to getDictFromSever, which returns
            // on the cache hit without sending anything.
            if (commen != null && func != null)
            {
                func(commen);
                return;
            }
            getDictFromSever(typeId, func);
            
        }

       private  COMMON_INFO getDictFromLocal(uint typeId)
        {
            if (_commenDict.ContainsKey(typeId))
            {
                return _commenDict[typeId];
            }
            return null;
            
        }

       public void getDictFromSever(uint typeId, OnRecDictCommenFunc func = null)
       {
           if (_commenDict.ContainsKey(typeId))
           {
               COMMON_INFO commen = _commenDict[typeId];
               if (func != null)
               {
                   func(commen);
               }
              
               return;
           }
           // Duplicate requests for one id chain their callbacks so all of them fire on a single
           // reply, yet each request still sends its own packet.
           if (_funcsDict.ContainsKey(typeId))
           {
               _funcsDict[typeId] += func;
           }
           else
           {
               _funcsDict[typeId] = func;
           }
           QWPacket.ReqtDictCommen.sendReq(typeId);
       }

       private void onRecvDictCommen(int id, object parm)
       {
           // Only a payload of exactly List<COMMON_INFO> is processed; any other type is ignored.
           if (parm.GetType() != typeof(List<COMMON_INFO>))
           {
               return;
           }
           List<COMMON_INFO> list = parm as List<COMMON_INFO>;
           foreach (var item in list)
           {
               if (_commenDict == null)
               {
                   _commenDict = new Dictionary<uint, COMMON_INFO>();
               }
               _commenDict[item.id] = item;
               if (_funcsDict.ContainsKey(item.id))
               {
                   // The entry is removed before the callback runs, so each queued callback fires
                   // once per reply.
                   var func = _funcsDict[item.id];
                   _funcsDict.Remove(item.id);
                   if (func != null)
                   {
                       func(item);
                   }
               }
           }
       }
    }
}
