/*
 * Sends prop requests to the server and loads the prop id lists. ReqPropsList clears DataProps,
 * then asks DictCommenManager for common dictionary entry 1041. Its callback parses the entry's
 * three comma-separated strings into the gun, torpedo and game torpedo id lists. The other public
 * methods each create one request object and send it with their arguments. The two present
 * requests wrap the count and item id in a list holding a single PresentInfo.
 */
using System.Collections.Generic;
using FishStructs;
using QWPacket;

namespace QWLib
{
    public class PropsManager : MonoManagerBase<PropsManager, IPropsManager>, IPropsManager
    {
        public void ReqPropsList()
        {
            // Clearing first keeps the AddRange calls in ParsingProps from stacking ids from
            // earlier loads, and makes the cached model lists rebuild on their next read.
            QWData.DataModule<QWData.DataProps>.Instance.Clear();
            ManagerBase<DictCommenManager, IDictCommenManager>.Instance.getDictCommen(1041u, new OnRecDictCommenFunc(OnRecvPropsDictCommen));
        }

        void ParsingProps(string strGunList, string strTorpedoList, string strGameTorpedoList)
        {
            // The three strings fill the three lists in the same order: param1 guns, param2
            // torpedoes, param3 game torpedoes.
            var gunList = GetItemTypeIds(strGunList);
            QWData.DataModule<QWData.DataProps>.Instance.GunIdList.AddRange(gunList);
            var torpedoList = GetItemTypeIds(strTorpedoList);
            QWData.DataModule<QWData.DataProps>.Instance.TorpedoIdList.AddRange(torpedoList);
            var gameTorpedoList = GetItemTypeIds(strGameTorpedoList);
            QWData.DataModule<QWData.DataProps>.Instance.GameTorpedoIdList.AddRange(gameTorpedoList);
        }

        void ReqItemCompoundInfo(List<uint> list)
        {
            ReqItemCompoundInfo reqItemCompoundInfo = new ReqItemCompoundInfo();
            reqItemCompoundInfo.Request(list);
        }

        List<uint> GetItemTypeIds(string str)
        {
            var value = new List<uint>();
            // Empty, non-numeric and zero parts are dropped, so "101,,abc,0,102" gives [101, 102]
            // and an empty string gives an empty list.
            var temp = str.Split(',');
            foreach (var s in temp)
            {
                uint id;
                if (uint.TryParse(s, out id) && id > 0)
                {
                    value.Add(id);
                }
            }

            return value;
        }

        public void ReqItemCompound(QWData.PropsType propsType, QWData.PropsType targetPropsType, uint count)
        {
            ReqItemCompoundV1 reqItemCompound = new ReqItemCompoundV1();
            reqItemCompound.Request(propsType, targetPropsType, count);
        }

        public void ReqUseProps(uint itemTypeId, uint count)
        {
            ReqUseProps reqUseProps = new ReqUseProps();
            reqUseProps.Request(itemTypeId, count);
        }

        public void SendTorpedo(uint itemTypeId, List<uint> fishList)
        {
            ReqSendTorpedo reqSendTorpedo = new ReqSendTorpedo();
            reqSendTorpedo.Request(itemTypeId, fishList);
        }

        public void ReqPresentCondition()
        {
            ReqPresentCond reqPresentCond = new ReqPresentCond();
            reqPresentCond.Request();
        }
        public void ReqUserInfo(uint uin)
        {
            ReqUserInfo reqUserInfo = new ReqUserInfo();
            reqUserInfo.Request(uin);
        }

        public void ReqPresentPropsCheck(uint torpedoCount, uint itemId)
        {
            // The check and the actual present use the same one-entry list layout and present type
            // Type_Props; only the present also carries the target uin and pwd.
            var presentInfoList = new List<PresentInfo>();
            PresentInfo presentInfo = new PresentInfo();
            presentInfo.num = torpedoCount;
            presentInfo.id = itemId;
            presentInfoList.Add(presentInfo);

            ReqPresentBarbetteCheck check = new ReqPresentBarbetteCheck();
            check.Request(presentInfoList, QWData.PresentType.Type_Props);
        }

        public void ReqPresentProps(uint targetUin, uint torpedoCount, uint itemId, string pwd)
        {
            var presentInfoList = new List<PresentInfo>();
            PresentInfo presentInfo = new PresentInfo();
            presentInfo.num = torpedoCount;
            presentInfo.id = itemId;
            presentInfoList.Add(presentInfo);

            ReqPresentBarbette present = new ReqPresentBarbette();
            present.Request(targetUin, presentInfoList, QWData.PresentType.Type_Props, pwd);
        }

        public void ReqPresentRecord(QWData.PresentRecodeType type)
        {
            ReqPresentRecord request = new ReqPresentRecord();
            request.Request(type);
        }

        void OnRecvPropsDictCommen(COMMON_INFO data)
        {
            // With null data nothing is parsed, so the id lists stay empty from the clear in
            // ReqPropsList.
            if (data == null)
                return;
            ParsingProps(data.param1, data.param2, data.param3);
        }
    }
}
