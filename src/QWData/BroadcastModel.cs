using System.Collections.Generic;

namespace QWData
{
    // 广播信息
    public class BroadcastModel
    {
        // 播放的地方
        public int pos;
        // 播放的样式
        public BroadcastStyle style;
        // 播放的类型
        public BroadcastFunc func;
        // 播放的内容（富文本）
        public string content;
        // 具体文本列表
        public List<string> contentList;
    }
}
