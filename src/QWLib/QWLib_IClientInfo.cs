/*
 * Client environment data split into a write-only view (IClientInfoWriter, setters only) and a
 * read-only view (IClientInfo, getters only), both reached through IClientManager, which also
 * writes the config. Most fields exist in both views: IP, channel, app and version names, source,
 * device identifiers, and login and SDK flags. The writer also has isExitForce and
 * sdkCanChangeUser, which the reader lacks, while only the reader has WriteDebug.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;

namespace QWLib
{
    /// <summary>
    /// Setter-only, so a holder of this interface can write values but cannot read any of them back
    /// through it.
    /// </summary>
    public interface IClientInfoWriter
    {
        uint uIp { set; }              //来源IP

        string strIp { set; }       //IP字符串 可能为域名
        string appName { set; }     //appName

        string channel { set; }     //渠道名字

        uint verCode { set; }       //客户端版本号

        string verName { set; }     //客户端版本名

        uint source { set; }        //客户端来源

        string deviceId { set; }       //设备ID  Guid

        string imei { set; }           //手机类设备才有

        string dataEyesId { set; }      //获取的dataeye设备ID

        bool isMobile { set; }         //是否手机

        bool isTypesdk { set; }       //true For typesdk

        bool enableDebug { set; }     //允许内部调试功能

        bool enableSRDebug { set; }   //允许内部调试管理局

        int loginType { set; }      //记录登录类型

        bool isAlnonixLogin { set; }   //是否是通行证登录，只有通行证登录才能创建QQ账号

        /// <summary>
        /// Has no getter in IClientInfo, so it cannot be read through IClientManager.client.
        /// </summary>
        bool isExitForce { set; }  //退出强制退游戏

        bool isUseSdkAccount { set; }  //是否允许使用SDK账户登录

        bool isGameOrder { set; }   //是否使用第三方平台 游戏订单号

        int alnonixChannel { set; }    //渠道

        string alnonixChannelName { set; }

        int firstSdkAlnonixFrom { set; }

        int secondSdkAlnonixFrom { set; }

        /// <summary>
        /// Like isExitForce, this flag has no counterpart in IClientInfo.
        /// </summary>
        bool sdkCanChangeUser { set; }//标记MSDK是否可以切换个人

        string cpId { set; }

        string deviceInfo { set; }

        string idfa { set; }

        string oaid { set; }
    }

    /// <summary>
    /// Getter-only counterpart of the writer; a holder cannot change any value through it.
    /// </summary>
    public interface IClientInfo
    {
        
        uint uIp { get; }              //来源IP
        
        string strIp { get; }       //IP字符串 可能为域名
        string channel { get; }     //渠道名字
        string appName { get; }     //应用名
        uint verCode { get; }       //客户端版本号
        string verName { get; }     //客户端版本名
        uint source { get; }        //客户端来源

        string deviceId { get; }       //设备ID  Guid

        string imei { get; }           //手机类设备才有

        string dataEyesId { get; }

        bool isMobile { get; }         //是否手机

        bool isTypesdk { get; }       //true For typesdk

        bool enableDebug { get; }     //允许内部调试功能

        bool enableSRDebug { get; }   //允许内部调试管理局

        int loginType { get; }      //记录登录类型

        bool isAlnonixLogin { get; }   //是否是通行证登录，只有通行证登录才能创建QQ账号

        bool isUseSdkAccount { get; }  //是否允许使用SDK账户登录

        bool isGameOrder { get; }   //是否使用第三方平台 游戏订单号

        int alnonixChannel { get; }    //渠道

        string alnonixChannelName { get; }

        int firstSdkAlnonixFrom { get; }

        int secondSdkAlnonixFrom { get; }

        string cpId { get; }

        /// <summary>
        /// The only method in either view; the writer has nothing like it.
        /// </summary>
        void WriteDebug();

        string deviceInfo { get; }

        string idfa { get; }

        string oaid { get; }

    }

    /// <summary>
    /// Hands out both views: client for reading and clientWriter for setting.
    /// </summary>
    public interface IClientManager
    {
        IClientInfo client { get; }
        IClientInfoWriter clientWriter { get; }
        void WriteConfig();
    }
}
