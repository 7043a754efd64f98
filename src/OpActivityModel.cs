/*
 * Plain data holders for operational activities: summary entries, a detail record with per-item
 * rows, and the payloads of notice, submit, history and reward responses. Receive handlers fill
 * them field by field from network structures. Detail records are also cached by type, while the
 * others only travel as event arguments.
 */
using System.Collections.Generic;
public class OpActivityInfoModel
{
    public uint ActivityId;
    public OpActivityType Type;
    public uint OpType;
    public string Title;
    public uint Priority;
    public OpActivityStatusType Status;
    public OpActivityEnterType enterType;
}


public class OperateActivityDataExModel
{
    public uint acti_id;
    public uint postion;
    public string note;
    public uint status;
    public string complete_value;
    public string target_value;
    public uint rewardid;
}

public class OpActivityDetailModel
{
    public uint acti_id;
    public OpActivityType type;
    public uint op_type;
    public OpActivityStatusType status;
    public string title;
    public string detial;
    public string rule_url;
    public uint begin_time;
    public uint end_time;
    public string extra;
    /// <summary>
    /// Created empty so the detail handler can append rows directly; a response with no rows leaves
    /// it empty rather than null.
    /// </summary>
    public List<OperateActivityDataExModel> acti_data = new List<OperateActivityDataExModel>();
}


public class OpActivityNoticeModel
{
    public uint acti_id;
    /// <summary>
    /// Unlike the two row lists in this file, this one starts null and is only ever set by
    /// assignment.
    /// </summary>
    public List<string> notice_list;
}

public class OpActivityDoModel
{
    public uint acti_id;
    public uint result;
    public string do_result;
}

public class OperateActivityResult
{
    public uint do_id;
    public uint do_time;
    public uint status;
    public string note;
    public uint rewardid;
}

public class OpActivityDoHistoryModel
{
    public uint acti_id;
    public string history_result;
    public List<OperateActivityResult> do_result = new List<OperateActivityResult>();
}

public class OpActivityRewardModel
{
    public uint acti_id;
    public string do_idlist;
    public uint result;
    public uint rewardId;
}
