/*
 * The drift bottle feature as request/response pairs: each Req call (condition, make, id query,
 * open, record, take back, change password) has a matching Recv method that takes the result.
 * Bottle ids and counts travel as strings, and several results are plain ints.
 */
using QWData;
using UnityEngine;

namespace QWLib
{
    public interface IDriftBottleManager
    {
        void ReqCondition();

        void RecvCondition(DriftBottleConditionModel data);

        void ReqMake(string num, string pwd);

        void RecvMake(int result, string id);

        void ReqIDQuery(string id);

        void RecvIDQuery(int result);

        void ReqOpen(string id, string pwd);

        void RecvOpen(DriftBottleOpenModel msg);

        void ReqRecord(uint type);

        void RecvRecord(RecordDataModel recordData);

        void ReqTakeBack(string id);

        void RecvTakeBack(int result);

        void ReqChangePwd(string id, string pwd);

        void RecvChangePwd(int result);
    }
}
