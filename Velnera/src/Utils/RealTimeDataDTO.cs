namespace Utils
{
    /// <summary>
    /// Live task and message counts with their content text. Unset counts are 0 and unset strings
    /// are null.
    /// </summary>
    public class RealTimeDataDTO
    {
        /// <summary>
        /// 已派标书数量
        /// </summary>
        public int assignTaskCount;
        /// <summary>
        /// 未派标书数量
        /// </summary>
        public int notAssignTaskCount;
        /// <summary>
        /// 未处理消息数量
        /// </summary>
        public int messageCount;
        /// <summary>
        /// 未派标书内容
        /// </summary>
        public string assignTaskContents;
        /// <summary>
        /// 消息内容
        /// </summary>
        public string messageContents;
    }
}
