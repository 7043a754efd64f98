/*
 * Plain data record of one queried account: identifiers, credentials, channel, source, vip and
 * coin values, and a QueryAccountType.
 */
using System;
using QWLib;

namespace ValbeRo
{
    public class QueryAccountInfo
    {
        public UInt32 uin;
        public string nick;
        public string account;
        public string passwd;
        public string channel;
        public UInt32 source;
        public UInt32 vip;
        public UInt32 coin;
        public QueryAccountType type;
    }
}
