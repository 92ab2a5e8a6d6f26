namespace Solnedor.NS.AppFinder
{
    /// <summary>
    /// 扫描器状态
    /// </summary>
    public enum DF719BatchAppSearcherState
    {
        /// <summary>
        /// new state
        /// </summary>
        NeverRun,
        /// <summary>
        /// running
        /// </summary>
        Running,
        /// <summary>
        /// 完成
        /// </summary>
        Completed,
        /// <summary>
        /// 停止
        /// </summary>
        Stopped
    }
}
