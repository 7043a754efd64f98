using System.Collections.Generic;
using QWData;

namespace QWLib
{
    /// <summary>
    /// 道具管理
    /// </summary>
    public interface IPropsManager
    {

        #region 道具管理
        /// <summary>
        /// 请求道具清单
        /// </summary>
        void ReqPropsList();

        /// <summary>
        /// 道具合成
        /// </summary>
        void ReqItemCompound(PropsType propsType, PropsType targetPropsType, uint count);
        /// <summary>
        /// 使用道具
        /// </summary>
        /// <param name="itemTypeId">道具id</param>
        /// <param name="count">使用道具的数量</param>
        void ReqUseProps(uint itemTypeId, uint count);
        

        /// <summary>
        /// 发送雷达或者分裂道具类型
        /// </summary>
        void SendTorpedo(uint itemTypeId, List<uint> fishList);

        /// <summary>
        /// 请求道具赠送界面需要的信息
        /// </summary>
        void ReqPresentCondition();

        /// <summary>
        /// 请求赠送好友的信息
        /// </summary>
        void ReqUserInfo(uint uin);

        /// <summary>
        /// 请求验证密码
        /// </summary>
        void ReqPresentPropsCheck(uint torpedoCount,uint itemId);

        /// <summary>
        /// 道具赠送
        /// </summary>
        void ReqPresentProps(uint targetUin,uint torpedoCount,uint itemId,string pwd);
        /// <summary>
        /// 道具赠送记录
        /// </summary>
        void ReqPresentRecord(PresentRecodeType type);

        #endregion

    }
}
